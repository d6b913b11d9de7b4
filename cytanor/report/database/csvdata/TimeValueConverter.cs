/*
 * Converts time strings to java.sql.Time; a null or empty string gives null.
 */
using java.sql;

namespace cytanor.report.database.csvdata
{
	public class TimeValueConverter : ValueConverter
	{
		private readonly int type;

		public TimeValueConverter(DataTypes types)
		{
			type = types.GetMaxSeparatorCount();
		}

		public virtual Time convert(string value)
		{
			if ((value == null) || (java.lang.String.instancehelper_isEmpty(value)))
			{
				return null;
			}
			// With one separator the value is read as hour:minute with zero seconds, so "9:05"
			// gives 9, 5, 0. Otherwise Time.valueOf needs hh:mm:ss and throws on other text.
			if (type == 1)
			{
				int i = java.lang.String.instancehelper_indexOf(value, 58);
				int hour = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(value, 0, i));
				int minute = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(value, i + 1));
				return new Time(hour, minute, 0);
			}
			return Time.valueOf(value);
		}

		object ValueConverter.convert(string value)
		{
			return convert(value);
		}
	}
}
