/*
 * Parses text into a Boolean, ignoring case for "true" and "false". Null or empty text yields
 * null, and any other text throws IllegalArgumentException carrying the value.
 */
namespace cytanor.report.database.csvdata
{
	public class BooleanValueConverter : java.lang.Object, ValueConverter
	{
		public BooleanValueConverter()
		{
		}

		/// <summary>
		/// Callers holding only a ValueConverter reach the typed overload through this forwarder.
		/// </summary>
		object ValueConverter.convert(string value)
		{
			return this.convert(value);
		}

		public virtual java.lang.Boolean convert(string value)
		{
			if (value == null || java.lang.String.instancehelper_isEmpty(value))
				return null;
			if (java.lang.String.instancehelper_equalsIgnoreCase(value, "true"))
				return java.lang.Boolean.TRUE;
			if (java.lang.String.instancehelper_equalsIgnoreCase(value, "false"))
				return java.lang.Boolean.FALSE;
			string str = value;
			throw new java.lang.IllegalArgumentException(str);
		}
	}
}
