/*
 * Formats numbers with a DecimalFormat pattern, starting as "###,##0.00": grouped digits and
 * exactly two decimals. Both format overloads go through FormatValue, which builds the formatter
 * for the current locale on first use and caches it. setPattern and setFormatingProperties clear
 * the cache, and the XML methods save and restore only the pattern.
 */
using System;

namespace cytanor.report.chart.format
{
	[Serializable]
	public class PatternNumberFormat : java.text.NumberFormat, ChartFormat, java.io.Serializable.__Interface
	{
		private FormatingProperties formatingProperties;

		/// <summary>
		/// Cached formatter; null means FormatValue must rebuild it.
		/// </summary>
		private java.text.DecimalFormat decimalFormat;

		private string pattern;

		public const string DEFAULT_PATTERN = "###,##0.00";

		public PatternNumberFormat()
		{
			formatingProperties = new FormatingProperties();
			pattern = "###,##0.00";
		}

		public virtual void setPattern(string pattern)
		{
			if (pattern == null)
			{
				throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("pattern");
			}
			this.pattern = pattern;
			decimalFormat = null;
		}

		/// <summary>
		/// Takes the locale's number instance for its decimal and grouping symbols, then replaces
		/// its pattern. Example: with the default pattern and a German locale, 1234.5 becomes
		/// "1.234,50". The cast assumes the locale's instance is a DecimalFormat.
		/// </summary>
		private java.lang.StringBuffer FormatValue(double d, java.lang.StringBuffer sb, java.text.FieldPosition fp)
		{
			if (decimalFormat == null)
			{
				decimalFormat = (java.text.DecimalFormat)java.text.NumberFormat.getInstance(formatingProperties.getLocale());
				decimalFormat.applyPattern(pattern);
			}
			return decimalFormat.format(d, sb, fp);
		}

		/// <summary>
		/// The cache is not copied, and the properties are cloned rather than shared.
		/// </summary>
		public virtual PatternNumberFormat clone()
		{
			PatternNumberFormat patternNumberFormat = new PatternNumberFormat();
			patternNumberFormat.pattern = pattern;
			patternNumberFormat.formatingProperties = (FormatingProperties)formatingProperties.clone();
			return patternNumberFormat;
		}

		protected internal virtual string getName()
		{
			return "PatternNumberFormat";
		}

		public virtual string getPattern()
		{
			return pattern;
		}

		public virtual void setFormatingProperties(FormatingProperties properties)
		{
			if (properties == null)
			{
				string s = "Parameter 'properties' is null.";
				throw new java.lang.IllegalArgumentException(s);
			}
			formatingProperties = properties;
			decimalFormat = null;
		}

		public override java.lang.StringBuffer format(double number, java.lang.StringBuffer toAppendTo, java.text.FieldPosition pos)
		{
			return FormatValue(number, toAppendTo, pos);
		}

		public override java.lang.StringBuffer format(long number, java.lang.StringBuffer toAppendTo, java.text.FieldPosition pos)
		{
			// The long is passed on as a double, so both overloads share one formatter and one
			// path.
			return FormatValue(number, toAppendTo, pos);
		}

		public override java.lang.Number parse(string source, java.text.ParsePosition parsePosition)
		{
			string s = "Method not implemented.";
			throw new java.lang.RuntimeException(s);
		}

		/// <summary>
		/// Only the pattern and type name are written; the locale is not part of the saved form.
		/// </summary>
		public virtual void saveProperties(java.lang.StringBuilder buffer, int depth)
		{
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
