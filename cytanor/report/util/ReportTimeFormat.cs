using java.lang;
using java.text;
using java.util;

namespace cytanor.report.util
{
    /// <summary>
    /// Formats a time of day as a report's time settings say: a 12-hour clock (time base 0, with
    /// the AM/PM text after the time for order 1, before it otherwise) or a 24-hour one; hour,
    /// minute and second each as two digits (type 0), without padding (1) or left out (2), joined
    /// by the hour-minute and minute-second separators. Digits are written from the given zero
    /// digit on, as the date format does. Only formats; parsing is not supported.
    /// </summary>
    public class ReportTimeFormat : DateFormat
    {
        private readonly int timeBase;

        private readonly int amPmOrder;

        private readonly int hourType;

        private readonly int minuteType;

        private readonly int secondType;

        private readonly string hourMinuteSeparator;

        private readonly string minuteSecondSeparator;

        private readonly string amString;

        private readonly string pmString;

        private readonly char padChar;

        public ReportTimeFormat(int timeBase, int amPmOrder, int hourType, int minuteType, int secondType, string hourMinuteSeparator, string minuteSecondSeparator, string amString, string pmString, char padChar)
        {
            // Each instance owns its own calendar, and format() changes it.
            base.calendar = new GregorianCalendar();
            this.timeBase = timeBase;
            this.amPmOrder = amPmOrder;
            this.hourType = hourType;
            this.minuteType = minuteType;
            this.secondType = secondType;
            this.hourMinuteSeparator = hourMinuteSeparator;
            this.minuteSecondSeparator = minuteSecondSeparator;
            this.amString = amString;
            this.pmString = pmString;
            this.padChar = padChar;
        }

        public ReportTimeFormat(global::cytanor.report.renderer.doc.TimeFormatInfo info, char padChar)
            : this(info.getTimeBase(), info.getAmPmOrder(), info.getHourType(), info.getMinuteType(), info.getSecondType(), info.getHourMinuteSeparator(), info.getMinuteSecondSeparator(), info.getAmString(), info.getPmString(), padChar)
        {
        }

        public override StringBuffer format(Date date, StringBuffer @out, FieldPosition fieldPosition)
        {
            base.calendar.setTime(date);
            int hour = base.calendar.get(Calendar.HOUR_OF_DAY);
            bool twelveHour = timeBase == 0;
            string amPm = hour < 12 ? amString : pmString;
            if (twelveHour)
            {
                hour %= 12;
                if (hour == 0)
                {
                    hour = 12;
                }
                if (amPmOrder != 1 && amPm != null)
                {
                    @out.append(amPm).append(' ');
                }
            }
            bool written = AppendPart(@out, hour, hourType, null, false);
            written = AppendPart(@out, base.calendar.get(Calendar.MINUTE), minuteType, hourMinuteSeparator, written);
            AppendPart(@out, base.calendar.get(Calendar.SECOND), secondType, minuteSecondSeparator, written);
            if (twelveHour && amPmOrder == 1 && amPm != null)
            {
                @out.append(' ').append(amPm);
            }
            return @out;
        }

        /// <summary>
        /// Writes one part (with its separator when a part came before); true once any part is
        /// written.
        /// </summary>
        private bool AppendPart(StringBuffer @out, int value, int type, string separator, bool afterPart)
        {
            if (type != 0 && type != 1)
            {
                return afterPart;
            }
            if (afterPart && separator != null)
            {
                @out.append(separator);
            }
            FormatFactory.AppendPadded(@out, value, type == 0 ? 2 : 0, padChar);
            return true;
        }

        public override Date parse(string source, ParsePosition pos)
        {
            throw new java.lang.UnsupportedOperationException();
        }
    }
}
