/*
 * Formats dates for charts with a SimpleDateFormat whose pattern joins a date part and a time
 * part. Each part is either a style key (full, long, medium or short), which is turned into the
 * locale's built-in pattern, or literal pattern text used unchanged. The built formatter is
 * cached, and every setter clears it so the next format call rebuilds it from the current parts,
 * locale and time zone. saveProperties writes both parts as child value elements of a Format tag,
 * and readProperties reads them back through the setters.
 */
using System;

namespace cytanor.report.chart.format
{
	[Serializable]
	public class DateTimeFormat : java.text.DateFormat, ChartFormat, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Supplies the locale for style lookup and formatting, and the time zone; the constructor
		/// creates a default one and the setter rejects null, so it is not null when format runs.
		/// </summary>
		private FormatingProperties formatingProperties;

		/// <summary>
		/// Cached formatter; null means format must rebuild it from getPattern().
		/// </summary>
		private java.text.SimpleDateFormat dateFormat;

		/// <summary>
		/// A style key from PATTERN_CONSTANT_FULL to PATTERN_CONSTANT_SHORT, literal pattern text
		/// such as "MMMM yyyy", or null to leave the date part out.
		/// </summary>
		private string datePatternConstant;

		private string timePatternConstant;

		/// <summary>
		/// The four style keys are the only strings GetStyle recognizes; the DATE_ and TIME_
		/// constants below are literal patterns that getPattern copies as they are.
		/// </summary>
		public const string PATTERN_CONSTANT_FULL = "DateTimeFormat.PATTERN_FULL";

		public const string PATTERN_CONSTANT_LONG = "DateTimeFormat.PATTERN_LONG";

		public const string PATTERN_CONSTANT_MEDIUM = "DateTimeFormat.PATTERN_MEDIUM";

		public const string PATTERN_CONSTANT_SHORT = "DateTimeFormat.PATTERN_SHORT";

		public const string PATTERN_CONSTANT_DATE_D_MMMM_YYYY = "d. MMMM yyyy";

		public const string PATTERN_CONSTANT_DATE_YYYY = "yyyy";

		public const string PATTERN_CONSTANT_DATE_MMMM_YYYY = "MMMM yyyy";

		public const string PATTERN_CONSTANT_DATE_MMM_YY = "MMM yy";

		public const string PATTERN_CONSTANT_DATE_MMMM = "MMMM";

		public const string PATTERN_CONSTANT_DATE_EEEE = "EEEE";

		public const string PATTERN_CONSTANT_TIME_MM = "mm";

		public const string PATTERN_CONSTANT_TIME_SS = "ss";

		public DateTimeFormat()
		{
			formatingProperties = new FormatingProperties();
			// With both parts on the short style, a new instance formats as the locale's short
			// date pattern, a space, then its short time pattern.
			datePatternConstant = "DateTimeFormat.PATTERN_SHORT";
			timePatternConstant = "DateTimeFormat.PATTERN_SHORT";
		}

		/// <summary>
		/// Maps a style key to the java.text.DateFormat style number: FULL 0, LONG 1, MEDIUM 2,
		/// SHORT 3. Null or any other string gives -1, which getPattern reads as "use the string as
		/// literal pattern text".
		/// </summary>
		private static int GetStyle(string str)
		{
			if (str == null)
			{
				return -1;
			}
			if (java.lang.String.instancehelper_equals(str, "DateTimeFormat.PATTERN_FULL"))
			{
				return 0;
			}
			if (java.lang.String.instancehelper_equals(str, "DateTimeFormat.PATTERN_LONG"))
			{
				return 1;
			}
			if (java.lang.String.instancehelper_equals(str, "DateTimeFormat.PATTERN_MEDIUM"))
			{
				return 2;
			}
			if (java.lang.String.instancehelper_equals(str, "DateTimeFormat.PATTERN_SHORT"))
			{
				return 3;
			}
			return -1;
		}

		/// <summary>
		/// The cached formatter is not copied, so the copy builds its own on first format; the
		/// properties are cloned rather than shared.
		/// </summary>
		public virtual DateTimeFormat clone()
		{
			DateTimeFormat dateTimeFormat = new DateTimeFormat();
			dateTimeFormat.datePatternConstant = datePatternConstant;
			dateTimeFormat.timePatternConstant = timePatternConstant;
			dateTimeFormat.formatingProperties = (FormatingProperties)formatingProperties.clone();
			return dateTimeFormat;
		}

		public virtual string getDatePatternConstant()
		{
			return datePatternConstant;
		}

		protected internal virtual string getName()
		{
			return "DateTimeFormat";
		}

		/// <summary>
		/// Joins the date part, one space, then the time part. Example: date
		/// "DateTimeFormat.PATTERN_SHORT" and time "mm" give the locale's short date pattern
		/// followed by " mm". If both parts are null the result is an empty pattern.
		/// </summary>
		private string getPattern()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			int num = GetStyle(datePatternConstant);
			int num2 = GetStyle(timePatternConstant);
			if (num != -1)
			{
				// The cast assumes the locale's date instance is a SimpleDateFormat, since
				// toPattern is needed.
				stringBuilder.append(((java.text.SimpleDateFormat)java.text.DateFormat.getDateInstance(num, formatingProperties.getLocale())).toPattern());
				// A style other than -1 implies a non-null constant, so the space is added exactly
				// when a time part is present.
				if (num2 != -1 || timePatternConstant != null)
				{
					stringBuilder.append(' ');
				}
			}
			else if (datePatternConstant != null)
			{
				// A non-null date part that is not a style key goes into the pattern as literal
				// text.
				stringBuilder.append(datePatternConstant);
				if (num2 != -1 || timePatternConstant != null)
				{
					stringBuilder.append(' ');
				}
			}
			if (num2 != -1)
			{
				stringBuilder.append(((java.text.SimpleDateFormat)java.text.DateFormat.getTimeInstance(num2, formatingProperties.getLocale())).toPattern());
			}
			else if (timePatternConstant != null)
			{
				stringBuilder.append(timePatternConstant);
			}
			return stringBuilder.toString();
		}

		public virtual string getTimePatternConstant()
		{
			return timePatternConstant;
		}

		public virtual void setDatePatternConstant(string patternConstant)
		{
			datePatternConstant = patternConstant;
			// Clearing the cache makes the next format call use the new date part.
			dateFormat = null;
		}

		public virtual void setTimePatternConstant(string patternConstant)
		{
			timePatternConstant = patternConstant;
			dateFormat = null;
		}

		/// <summary>
		/// Rejecting null keeps format and getPattern from dereferencing a missing properties
		/// object.
		/// </summary>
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
				// Built lazily so repeated format calls reuse one formatter; the time zone has to
				// be set separately because the constructor takes only pattern and locale.
				dateFormat = new java.text.SimpleDateFormat(getPattern(), formatingProperties.getLocale());
				dateFormat.setTimeZone(formatingProperties.getTimeZone());
			}
			return dateFormat.format(date, toAppendTo, fieldPosition);
		}

		public override java.util.Date parse(string source, java.text.ParsePosition pos)
		{
			string s = "Method not implemented.";
			throw new java.lang.RuntimeException(s);
		}

		/// <summary>
		/// Writes the Format start tag with getName() as its type, one value element per non-null
		/// part one level deeper, then the closing tag; a null part is simply omitted.
		/// </summary>
		public virtual void saveProperties(java.lang.StringBuilder buffer, int depth)
		{
			ChartXmlWriter.WriteStartTag(buffer, depth, "Format", "type", getName());
			if (getDatePatternConstant() != null)
			{
				ChartXmlWriter.WriteValueElement(buffer, depth + 1, "DatePatternConstant", getDatePatternConstant());
			}
			if (getTimePatternConstant() != null)
			{
				ChartXmlWriter.WriteValueElement(buffer, depth + 1, "TimePatternConstant", getTimePatternConstant());
			}
			ChartXmlWriter.WriteElementTag(buffer, depth, "Format", null, true);
		}

		/// <summary>
		/// Looks only at direct child elements; if an element repeats, the last one with a
		/// non-empty value wins, and empty values are ignored. Both setters run at the end, so a
		/// part missing from the XML becomes null rather than keeping its previous value, and the
		/// cache is cleared.
		/// </summary>
		public virtual void readProperties(org.w3c.dom.Element element)
		{
			org.w3c.dom.NodeList childNodes = element.getChildNodes();
			string datePatternConstant = null;
			string text = null;
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is org.w3c.dom.Element)
				{
					org.w3c.dom.Element element2 = (org.w3c.dom.Element)childNodes.item(i);
					if (java.lang.String.instancehelper_equals(element2.getNodeName(), "DatePatternConstant"))
					{
						string attribute = element2.getAttribute("value");
						if (java.lang.String.instancehelper_length(attribute) > 0)
						{
							datePatternConstant = attribute;
						}
					}
					else if (java.lang.String.instancehelper_equals(element2.getNodeName(), "TimePatternConstant"))
					{
						string attribute2 = element2.getAttribute("value");
						if (java.lang.String.instancehelper_length(attribute2) > 0)
						{
							text = attribute2;
						}
					}
				}
			}
			setDatePatternConstant(datePatternConstant);
			setTimePatternConstant(text);
		}

		/// <summary>
		/// The interface clone delegates to the typed clone above.
		/// </summary>
		ChartFormat ChartFormat.clone()
		{
			return clone();
		}
	}
}
