/*
 * Formats a date as text from a fixed set of integer codes and separator strings, as a
 * java.text.DateFormat whose parsing is unsupported. Either constructor copies the settings into
 * fields and creates the inherited GregorianCalendar. format loads the date into that calendar,
 * then AppendDate builds the text: an optional leading day-of-week, the prefix, the year, month
 * and day pieces in the chosen order with separators, the suffix, and an optional trailing
 * day-of-week. The piece helpers all read the same calendar, so they must run only after format
 * has set its time.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.text;
using java.util;

#pragma warning disable 1591

namespace cytanor.report.util
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class ReportDateFormat : DateFormat
	{
		/// <summary>
		/// Has an empty body; calling it only makes the runtime run the static constructor, which
		/// creates IgnoredPosition, before the type is used.
		/// </summary>
		[LineNumberTable(77)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Stores each setting as given, but reserved1 and reserved2 are accepted and not kept. The
		/// calendar is created with its default time zone, and the locale argument is not applied
		/// to it; the locale only affects month and weekday names.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 124, 161, 68, 137, 108, 104, 104, 104, 105, 169, 105,
			105, 105, 105, 105, 105, 105, 105, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportDateFormat(int dateOrder, int yearType, int monthType, int dayType, int dayOfWeekType, int reserved1, int reserved2, string prefixSeparator, string firstSeparator, string secondSeparator, 
			string suffixSeparator, string dayOfWeekSeparator, int dayOfWeekPosition, int dayOfWeekEnclosure, Locale locale, char padChar)
		{
			base.calendar = new GregorianCalendar();
			this.dateOrder = dateOrder;
			this.yearType = yearType;
			this.monthType = monthType;
			this.dayType = dayType;
			this.dayOfWeekType = dayOfWeekType;
			this.prefixSeparator = prefixSeparator;
			this.firstSeparator = firstSeparator;
			this.secondSeparator = secondSeparator;
			this.suffixSeparator = suffixSeparator;
			this.dayOfWeekSeparator = dayOfWeekSeparator;
			this.dayOfWeekPosition = dayOfWeekPosition;
			this.dayOfWeekEnclosure = dayOfWeekEnclosure;
			this.locale = locale;
			this.padChar = padChar;
		}

		/// <summary>
		/// yearType 0 passes a pad width of 2 and 1 passes a width of 4, both with padChar. Any
		/// other code writes nothing.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 111, 162, 152, 118, 131, 118, 195 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuffer AppendYear(Calendar c, StringBuffer sb)
		{
			switch (this.yearType)
			{
			case 0:
				FormatFactory.AppendPadded(sb, c.get(Calendar.YEAR), 2, this.padChar);
				break;
			case 1:
				FormatFactory.AppendPadded(sb, c.get(Calendar.YEAR), 4, this.padChar);
				break;
			}
			return sb;
		}

		/// <summary>
		/// separatorFirst places dayOfWeekSeparator before the opening mark when the weekday
		/// follows the date, or after the closing mark when it precedes it. Codes above 1 return
		/// before writing anything, separator included. For example, enclosure 1, type 0 and
		/// separator " " with separatorFirst true give " (Mon)" in an English locale.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 94, 129, 67, 106, 163, 100, 238, 70, 159,
			1, 106, 131, 106, 163, 106, 163, 152, 127, 9, 131,
			127, 9, 195, 159, 1, 106, 131, 106, 163, 106, 195, 100, 174 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuffer AppendDayOfWeek(Calendar c, StringBuffer sb, bool separatorFirst)
		{
			if (this.dayOfWeekType > 1)
			{
				return sb;
			}
			if (separatorFirst)
			{
				sb.append(this.dayOfWeekSeparator);
			}
			int ch = 0;
			// Enclosure 1 opens with '(', 2 with '<', and 3 or 4 with '['. Any other code adds no
			// mark.
			switch (this.dayOfWeekEnclosure)
			{
			case 1:
				ch = 40;
				break;
			case 2:
				ch = 60;
				break;
			case 3:
			case 4:
				ch = 91;
				break;
			}
			if (ch != 0)
			{
				sb.append((char)ch);
			}
			// "EE" gives the short weekday name and "EEEE" the full name, both in this.locale.
			switch (this.dayOfWeekType)
			{
			case 0:
				new SimpleDateFormat("EE", this.locale).format(c.getTime(), sb, ReportDateFormat.IgnoredPosition);
				break;
			case 1:
				new SimpleDateFormat("EEEE", this.locale).format(c.getTime(), sb, ReportDateFormat.IgnoredPosition);
				break;
			}
			// The closing mark uses the same enclosure codes as the opening one, so the marks
			// always come in matching pairs.
			ch = 0;
			switch (this.dayOfWeekEnclosure)
			{
			case 1:
				ch = 41;
				break;
			case 2:
				ch = 62;
				break;
			case 3:
			case 4:
				ch = 93;
				break;
			}
			if (ch != 0)
			{
				sb.append((char)ch);
			}
			if (!separatorFirst)
			{
				sb.append(this.dayOfWeekSeparator);
			}
			return sb;
		}

		/// <summary>
		/// Calendar.MONTH counts from zero, hence the +1. Code 0 passes a width of 0 and code 1 a
		/// width of 2. Codes 2 and 3 write the short or full month name in this.locale, and other
		/// codes write nothing.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 106, 162, 159, 2, 120, 131, 120, 131, 127,
			9, 131, 127, 9, 195 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuffer AppendMonth(Calendar c, StringBuffer sb)
		{
			switch (this.monthType)
			{
			case 0:
				FormatFactory.AppendPadded(sb, c.get(Calendar.MONTH) + 1, 0, this.padChar);
				break;
			case 1:
				FormatFactory.AppendPadded(sb, c.get(Calendar.MONTH) + 1, 2, this.padChar);
				break;
			case 2:
				new SimpleDateFormat("MMM", this.locale).format(c.getTime(), sb, ReportDateFormat.IgnoredPosition);
				break;
			case 3:
				new SimpleDateFormat("MMMM", this.locale).format(c.getTime(), sb, ReportDateFormat.IgnoredPosition);
				break;
			}
			return sb;
		}

		/// <summary>
		/// Code 0 passes a width of 0 and code 1 a width of 2 to AppendPadded. Other codes write
		/// nothing.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 99, 98, 152, 118, 131, 118, 195 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuffer AppendDay(Calendar c, StringBuffer sb)
		{
			switch (this.dayType)
			{
			case 0:
				FormatFactory.AppendPadded(sb, c.get(Calendar.DAY_OF_MONTH), 0, this.padChar);
				break;
			case 1:
				FormatFactory.AppendPadded(sb, c.get(Calendar.DAY_OF_MONTH), 2, this.padChar);
				break;
			}
			return sb;
		}

		/// <summary>
		/// A separator is written only when a later piece will also appear, so an omitted piece
		/// leaves no doubled separator. In order 0, firstSeparator can follow only the year. In
		/// orders 1 and 2 it follows the first piece present. For example, order 0 with year 1,
		/// month 1, day 1, separators "-" and padChar '0' formats 5 March 2024 as "2024-03-05". An
		/// unknown dateOrder leaves only the prefix, the suffix and the weekday.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 75, 66, 105, 171, 238, 71, 159, 2, 114,
			106, 159, 5, 174, 115, 106, 114, 174, 106, 134, 114, 106,
			159, 5, 174, 115, 106, 114, 174, 106, 134, 115, 106, 159,
			4, 174, 114, 106, 114, 174, 106, 131, 106, 110, 170,
			142, 106, 171 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private StringBuffer AppendDate(Calendar c, StringBuffer sb)
		{
			// Position 0 puts the weekday before the prefix and position 1 puts it after the
			// suffix. Any other value omits it.
			if (this.dayOfWeekPosition == 0)
			{
				this.AppendDayOfWeek(c, sb, false);
			}
			sb.append(this.prefixSeparator);
			switch (this.dateOrder)
			{
			case 0:
				if (this.yearType == 0 || this.yearType == 1)
				{
					this.AppendYear(c, sb);
					if ((this.monthType >= 0 && this.monthType <= 3) || this.dayType == 0 || this.dayType == 1)
					{
						sb.append(this.firstSeparator);
					}
				}
				if (this.monthType >= 0 && this.monthType <= 3)
				{
					this.AppendMonth(c, sb);
					if (this.dayType == 0 || this.dayType == 1)
					{
						sb.append(this.secondSeparator);
					}
				}
				this.AppendDay(c, sb);
				break;
			case 1:
				if (this.dayType == 0 || this.dayType == 1)
				{
					this.AppendDay(c, sb);
					if ((this.monthType >= 0 && this.monthType <= 3) || this.yearType == 0 || this.yearType == 1)
					{
						sb.append(this.firstSeparator);
					}
				}
				if (this.monthType >= 0 && this.monthType <= 3)
				{
					this.AppendMonth(c, sb);
					if (this.yearType == 0 || this.yearType == 1)
					{
						sb.append(this.secondSeparator);
					}
				}
				this.AppendYear(c, sb);
				break;
			case 2:
				if (this.monthType >= 0 && this.monthType <= 3)
				{
					this.AppendMonth(c, sb);
					if (this.dayType == 0 || this.dayType == 1 || this.yearType == 0 || this.yearType == 1)
					{
						sb.append(this.firstSeparator);
					}
				}
				if (this.dayType == 0 || this.dayType == 1)
				{
					this.AppendDay(c, sb);
					if (this.yearType == 0 || this.yearType == 1)
					{
						sb.append(this.secondSeparator);
					}
				}
				this.AppendYear(c, sb);
				break;
			case 3:
				// Order 3 writes month, secondSeparator and year with no presence checks. It has
				// no day, and firstSeparator is unused.
				this.AppendMonth(c, sb);
				sb.append(this.secondSeparator);
				this.AppendYear(c, sb);
				break;
			}
			sb.append(this.suffixSeparator);
			if (this.dayOfWeekPosition == 1)
			{
				this.AppendDayOfWeek(c, sb, true);
			}
			return sb;
		}

		/// <summary>
		/// Takes the same values as the other constructor, but from a DateFormatSettings object.
		/// The two reserved values have no counterpart here.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 117, 129, 67, 105, 108, 109, 109, 109, 109,
			109, 109, 109, 109, 109, 109, 109, 109, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportDateFormat(cytanor.report.renderer.doc.DateFormatSettings settings, Locale locale, char padChar)
		{
			base.calendar = new GregorianCalendar();
			this.dateOrder = settings.getDateOrder();
			this.yearType = settings.getYearType();
			this.monthType = settings.getMonthType();
			this.dayType = settings.getDayType();
			this.dayOfWeekType = settings.getDayOfWeekType();
			this.prefixSeparator = settings.getDatePrefixSeparator();
			this.firstSeparator = settings.getDateFirstSeparator();
			this.secondSeparator = settings.getDateSecondSeparator();
			this.suffixSeparator = settings.getDateSuffixSeparator();
			this.dayOfWeekSeparator = settings.getDayOfWeekSeparator();
			this.dayOfWeekPosition = settings.getDayOfWeekPosition();
			this.dayOfWeekEnclosure = settings.getDayOfWeekEnclosure();
			this.locale = locale;
			this.padChar = padChar;
		}

		[LineNumberTable(new byte[] { 159, 55, 98, 109, 127, 10, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override StringBuffer format(Date date, StringBuffer @out, FieldPosition fieldPosition)
		{
			try
			{
				base.calendar.setTime(date);
				StringBuffer stringBuffer = this.AppendDate(base.calendar, @out);
				return stringBuffer;
			}
			catch (System.Exception x)
			{
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				return @out.append(new StringBuilder().append("(").append(ex).append(")").toString());
			}
		}

		/// <summary>
		/// This format is output-only, so every call throws.
		/// </summary>
		[LineNumberTable(361)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Date parse(string source, ParsePosition pos)
		{
			throw new UnsupportedOperationException();
		}

		[LineNumberTable(17)]
		static ReportDateFormat()
		{
			// A single shared FieldPosition is passed to each SimpleDateFormat.format call because
			// the position it reports is never read.
			ReportDateFormat.IgnoredPosition = new FieldPosition(0);
		}

		[HideFromJava]
		protected ReportDateFormat(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static FieldPosition IgnoredPosition;

		/// <summary>
		/// Order code: 0 year-month-day, 1 day-month-year, 2 month-day-year, 3 month-year.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dateOrder;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int yearType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int monthType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dayType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dayOfWeekType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string prefixSeparator;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string firstSeparator;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string secondSeparator;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string suffixSeparator;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string dayOfWeekSeparator;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dayOfWeekPosition;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int dayOfWeekEnclosure;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Locale locale;

		/// <summary>
		/// Passed to every AppendPadded call, for years, numeric months and days alike.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private char padChar;
	}
}
