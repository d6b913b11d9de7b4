/*
 * Formats dates as fixed-layout strings using SimpleDateFormat in the default time zone. It also
 * converts zero-based column indexes into spreadsheet-style letter names.
 */
using System;

namespace cytanor.report.renderer.od.Spreadsheet
{
    
    
    internal class FormatHelper : java.lang.Object
    {
        internal static string FormatDate(global::java.util.Date d)
        {
            global::java.text.SimpleDateFormat simpleDateFormat = new global::java.text.SimpleDateFormat("yyyy-MM-dd");
            return simpleDateFormat.format(d);
        }
        
        internal static string FormatDuration(global::java.util.Date d)
        {
            // Only the date's hour of day, minutes and seconds are written, so the hour field
            // stays within 00 to 23.
            global::java.text.SimpleDateFormat simpleDateFormat = new global::java.text.SimpleDateFormat("\'PT\'HH\'H\'mm\'M\'ss\'S\'");
            return simpleDateFormat.format(d);
        }
        
        internal static string FormatIsoDateTime(global::java.util.Date d)
        {
            global::java.text.SimpleDateFormat simpleDateFormat = new global::java.text.SimpleDateFormat("yyyy-MM-dd\'T\'HH:mm:ss");
            return simpleDateFormat.format(d);
        }
        
        /// <summary>
        /// Bijective base 26: 0 gives "A", 25 gives "Z", 26 gives "AA" and 27 gives "AB". Negative
        /// input returns null.
        /// </summary>
        internal static string ToColumnName(int i)
        {
            global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
            if ((i < 0))
            {
                return null;
            }
            for (
            ; (i >= 0); 
            )
            {
                int num = (i % 26);
                int num2 = (ushort)(num + 65);
                stringBuilder.append((char)num2);
                // The minus one makes the next digit zero-based. For example, 26 yields 'A' and
                // then i=0, which yields another 'A'.
                i = ((i / 26) - 1);
            }
            // Digits are produced least significant first, so the builder is reversed.
            global::java.lang.StringBuilder stringBuilder2 = stringBuilder.reverse();
            return stringBuilder2.toString();
        }
        
        internal FormatHelper()
        {
        }
    }
}
