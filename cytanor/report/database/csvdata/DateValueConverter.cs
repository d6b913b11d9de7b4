/*
 * Converts text to a SQL date type using the first pattern left in the parser of a scanned
 * DataTypes, together with that pattern's locale. The DataTypes must have a parser holding at
 * least one pattern, or the constructor fails.
 */
namespace cytanor.report.database.csvdata
{
	public class DateValueConverter : java.lang.Object, ValueConverter
	{
		private bool dateTime;
		private java.text.SimpleDateFormat dateFormat;

		object ValueConverter.convert(string value)
		{
			return this.convert(value);
		}

		public DateValueConverter(DataTypes types)
		{
			LocaleDateParser dateTimeScanner = types.getDateTimeScanner();
			LocaleDateParser.PatternKey patternKey = (LocaleDateParser.PatternKey) dateTimeScanner.GetPatterns().get(0);
			string pattern = patternKey.getPattern();
			java.util.Locale locale = patternKey.getLocale();
			// A colon after the first character marks a pattern with a time of day.
			this.dateTime = java.lang.String.instancehelper_indexOf(pattern, 58) > 0;
			this.dateFormat = new java.text.SimpleDateFormat(pattern, locale);
		}

		public virtual bool isDateTime()
		{
			return this.dateTime;
		}

		public virtual java.util.Date convert(string value)
		{
			if (value == null || java.lang.String.instancehelper_isEmpty(value))
				return null;
			// Text that does not match the pattern makes SimpleDateFormat.parse throw
			// ParseException.
			java.util.Date date1 = this.dateFormat.parse(value);
			java.util.Date date2;
			// Time patterns return java.sql.Timestamp; others return java.sql.Date.
			if (this.dateTime)
			{
				date2 = new java.sql.Timestamp(date1.getTime());
			}
			else
			{
				date2 = new java.sql.Date(date1.getTime());
			}
			return date2;
		}
	}
}
