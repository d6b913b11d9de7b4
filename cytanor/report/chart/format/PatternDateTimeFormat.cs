/*
 * Formats dates with one SimpleDateFormat pattern, starting as DEFAULT_PATTERN, using the locale
 * and time zone of its FormatingProperties. The formatter is built on the first format call, and
 * setPattern or setFormatingProperties clear it so it is rebuilt with the new values.
 * saveProperties and readProperties pass the pattern to and from XML through ChartXmlWriter,
 * tagged with getName().
 */
using System;

namespace cytanor.report.chart.format
{
	[Serializable]
	public class PatternDateTimeFormat : java.text.DateFormat, ChartFormat, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Cache built on first format call from pattern, locale and time zone; null means it must be rebuilt.
		/// </summary>
		private java.text.SimpleDateFormat dateFormat;

		private string pattern;

		/// <summary>
		/// Kept non-null: the constructor creates one and the setter rejects null.
		/// </summary>
		private FormatingProperties formatingProperties;

		public const string DEFAULT_PATTERN = "dd.MM.yy HH:mm:ss";

		/// <summary>
		/// Pattern starts as DEFAULT_PATTERN until setPattern is called.
		/// </summary>
		public PatternDateTimeFormat()
		{
			pattern = DEFAULT_PATTERN;
			formatingProperties = new FormatingProperties();
		}

		/// <summary>
		/// Copies the pattern and a clone of the properties but not the cached formatter, so the
		/// copy builds its own.
		/// </summary>
		public virtual PatternDateTimeFormat clone()
		{
			PatternDateTimeFormat patternDateTimeFormat = new PatternDateTimeFormat();
			patternDateTimeFormat.pattern = pattern;
			patternDateTimeFormat.formatingProperties = (FormatingProperties)formatingProperties.clone();
			return patternDateTimeFormat;
		}

		protected internal virtual string getName()
		{
			return "PatternDateTimeFormat";
		}

		public virtual string getPattern()
		{
			return pattern;
		}

		/// <summary>
		/// Null is rejected so format never builds a SimpleDateFormat from a null pattern;
		/// readProperties also goes through this check.
		/// </summary>
		public virtual void setPattern(string pattern)
		{
			if (pattern == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("pattern");
			}
			this.pattern = pattern;
			dateFormat = null;
		}

		public virtual void setFormatingProperties(FormatingProperties properties)
		{
			if (properties == null)
			{
				string s = "Parameter 'properties' is null.";
				throw new java.lang.IllegalArgumentException(s);
			}
			formatingProperties = properties;
			dateFormat = null;
		}

		public override java.lang.StringBuffer format(java.util.Date date, java.lang.StringBuffer toAppendTo, java.text.FieldPosition fieldPosition)
		{
			if (dateFormat == null)
			{
				// The locale controls month and day names; the time zone decides which wall-clock
				// time a Date is shown as.
				dateFormat = new java.text.SimpleDateFormat(pattern, formatingProperties.getLocale());
				dateFormat.setTimeZone(formatingProperties.getTimeZone());
			}
			return dateFormat.format(date, toAppendTo, fieldPosition);
		}

		public override java.util.Date parse(string source, java.text.ParsePosition pos)
		{
			string s = "Method not implemented.";
			throw new java.lang.RuntimeException(s);
		}

		public virtual void saveProperties(java.lang.StringBuilder buffer, int depth)
		{
			// Writes only the pattern and the type name; the properties are not saved.
			ChartXmlWriter.WritePatternElement(buffer, depth, getPattern(), getName());
		}

		public virtual void readProperties(org.w3c.dom.Element element)
		{
			setPattern(ChartXmlWriter.ReadPatternText(element));
		}

		ChartFormat ChartFormat.clone()
		{
			return clone();
		}
	}
}
