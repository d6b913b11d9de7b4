/*
 * Carries the time zone, locale and numeral-language number that chart formats read when they
 * build their formatters. A null time zone or locale given to the constructor is replaced by the
 * JVM default, so getLocale and getTimeZone return non-null values. clone relies on Object.clone,
 * a shallow copy that shares the same TimeZone and Locale objects.
 */
using System;

namespace cytanor.report.chart.format
{
	[Serializable]
	public class FormatingProperties : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		private java.util.TimeZone timeZone;

		private java.util.Locale locale;

		private int numeralLanguage = -1;

		public FormatingProperties(java.util.TimeZone timeZone, java.util.Locale locale, int numeralLanguage)
		{
			if (timeZone == null)
			{
				timeZone = java.util.TimeZone.getDefault();
			}
			this.timeZone = timeZone;
			if (locale == null)
			{
				locale = java.util.Locale.getDefault();
			}
			this.locale = locale;
			this.numeralLanguage = numeralLanguage;
		}

		/// <summary>
		/// Uses no field of this instance; the value comes from FormulaComparer.
		/// </summary>
		public virtual int getFirstDayOfWeek()
		{
			return cytanor.report.formula.FormulaComparer.getFirstDayOfWeek();
		}

		public virtual java.util.Locale getLocale()
		{
			return locale;
		}

		public virtual java.util.TimeZone getTimeZone()
		{
			return timeZone;
		}

		public FormatingProperties()
			: this(null, null, -1)
		{
		}

		/// <summary>
		/// Returns null instead of throwing if cloning is refused, so callers that cast the result
		/// would get null.
		/// </summary>
		public override object clone()
		{
			object result;
			try
			{
				result = base.clone();
			}
			catch (java.lang.CloneNotSupportedException)
			{
				return null;
			}
			return result;
		}

		public virtual int getNumeralLanguage()
		{
			return numeralLanguage;
		}
	}
}
