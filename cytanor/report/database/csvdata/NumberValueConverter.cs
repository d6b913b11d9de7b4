/*
 * Parses text into a Number using a format chosen by the number state merged in DataTypes. States
 * 2, 3 and 5 use German conventions, where the comma is the decimal mark; states 0, 1, 4 and 6 use
 * English ones. Any other state throws.
 */
namespace cytanor.report.database.csvdata
{
	public class NumberValueConverter : java.lang.Object, ValueConverter
	{
		private java.text.NumberFormat nf;

		public NumberValueConverter(DataTypes types)
		{
			switch (types.GetNumberType())
			{
				case 0:
				case 1:
				case 4:
				case 6:
					this.nf = java.text.NumberFormat.getNumberInstance(java.util.Locale.ENGLISH);
					break;
				case 2:
				case 3:
				case 5:
					this.nf = java.text.NumberFormat.getNumberInstance(java.util.Locale.GERMAN);
					break;
				default:
					string str = new java.lang.StringBuilder().append("Invalid Number Type:").append(types.GetNumberType()).toString();
					throw new java.lang.IllegalStateException(str);
			}
		}

		object ValueConverter.convert(string value)
		{
			return this.convert(value);
		}

		public virtual java.lang.Number convert(string value)
		{
			// A lone minus sign, like empty or null text, gives null instead of a parse error.
			if (value == null || java.lang.String.instancehelper_isEmpty(value) || java.lang.String.instancehelper_equals(value, "-"))
				return null;
			return this.nf.parse(value);
		}
	}
}
