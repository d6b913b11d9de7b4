/*
 * Builds preset date-range prompts (year to date, this and last year, month and week) and lists of
 * week numbers and recent years for date prompt choices, and widens a date format's year field.
 * BuildDatePrompts works out each period's bounds on one shared Calendar and hands each pair of
 * Dates to CreateRangePrompt, which wraps them in a RangePromptValue. The int passed through both
 * decides whether a range ends on the next period's first day or one day earlier.
 */
using cytanor.viewer.i18n;
using java.util;

namespace cytanor.viewer
{
	public class DatePromptFactory : java.lang.Object
	{
		/// <summary>
		/// Low bound is always inclusive; the high bound is inclusive only when the code is 9,
		/// matching BuildDatePrompts, which pulls end dates back one day only for 9. A null
		/// description leaves the prompt's default in place.
		/// </summary>
		internal static RangePromptValue CreateRangePrompt(string str, Date d1, Date d2, int i)
		{
			RangePromptValue prompt;
			if (str != null)
			{
				prompt = new RangePromptValue(i);
				prompt.setDescription(str);
			}
			else
			{
				prompt = new RangePromptValue(i);
			}

			prompt.setIncludeHigh(i == 9);
			prompt.setIncludeLow(true);
			prompt.setOnlyDescription(true);
			Calendar start = Calendar.getInstance();
			start.setTime(d1);
			Calendar end = Calendar.getInstance();
			end.setTime(d2);
			prompt.setStartValue(new SinglePromptValue(start, null, i));
			prompt.setEndValue(new SinglePromptValue(end, null, i));
			return prompt;
		}

		public static void ClearTimeOfDay(Calendar c)
		{
			c.set(Calendar.HOUR_OF_DAY, 0);
			c.set(Calendar.MINUTE, 0);
			c.set(Calendar.SECOND, 0);
			c.set(Calendar.MILLISECOND, 0);
		}

		internal static java.lang.Integer[] GetWeeksInYear(int i)
		{
			Calendar c = Calendar.getInstance();
			c.set(Calendar.YEAR, i);
			c.set(Calendar.MONTH, Calendar.DECEMBER);
			c.set(Calendar.DAY_OF_MONTH, 31);
			// When December 31 falls in week 1 of the following year, the count falls back to 52;
			// otherwise it is 52 or 53. The array holds 1 to that count, so a count of 53 gives 53
			// entries, 1 through 53.
			int num = c.get(Calendar.WEEK_OF_YEAR);
			if (num == 1)
			{
				num = 52;
			}

			java.lang.Integer[] array = new java.lang.Integer[num];
			int i2 = 1;
			while (true)
			{
				if (i2 > num)
				{
					break;
				}

				array[i2 - 1] = new java.lang.Integer(i2);
				i2++;
			}

			return array;
		}

		/// <summary>
		/// Counts back from the current year, newest first: with i = 3 and current year Y the
		/// result is Y, Y-1, Y-2. A zero i gives an empty array.
		/// </summary>
		internal static java.lang.Integer[] GetRecentYears(int i)
		{
			java.lang.Integer[] array = new java.lang.Integer[i];
			int num = Calendar.getInstance().get(Calendar.YEAR);
			int j = 0;
			while (true)
			{
				if (j >= i)
				{
					break;
				}

				array[j] = new java.lang.Integer(num - j);
				j++;
			}

			return array;
		}

		internal static Vector BuildDatePrompts(int i)
		{
			Calendar c = Calendar.getInstance();
			Vector vector = new Vector();
			// The current instant is saved so each period can be recomputed from "now", since
			// later steps move the same Calendar.
			long timeInMillis = c.getTimeInMillis();
			int num = c.get(Calendar.DAY_OF_YEAR);
			Date time = c.getTime();
			ClearTimeOfDay(c);
			c.set(Calendar.DAY_OF_YEAR, 1);
			Date time2 = c.getTime();
			// Year to date ends at the current moment, not midnight, because time was captured
			// before the clock was cleared.
			vector.add(
				CreateRangePrompt(Messages.getMsg("prompt.YearToDate"), time2, time, i));
			// Later periods start from January 1 and add one period. With code 9 the end steps
			// back a day to the period's last day; otherwise it is the next period's first day.
			c.setTime(time2);
			c.add(Calendar.YEAR, 1);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time3 = c.getTime();
			vector.add(CreateRangePrompt(Messages.getMsg("prompt.ThisYear"),
				time2, time3, i));
			c.setTime(time2);
			c.add(Calendar.YEAR, -1);
			Date time4 = c.getTime();
			c.add(Calendar.YEAR, 1);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time5 = c.getTime();
			vector.add(CreateRangePrompt(Messages.getMsg("prompt.LastYear"),
				time4, time5, i));
			c.setTimeInMillis(timeInMillis);
			ClearTimeOfDay(c);
			c.set(Calendar.DAY_OF_YEAR, num);
			c.set(Calendar.DAY_OF_MONTH, 1);
			Date time6 = c.getTime();
			c.add(Calendar.MONTH, 1);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time7 = c.getTime();
			vector.add(CreateRangePrompt(Messages.getMsg("prompt.ThisMonth"),
				time6, time7, i));
			c.setTime(time6);
			c.add(Calendar.MONTH, -1);
			Date time8 = c.getTime();
			c.add(Calendar.MONTH, 1);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time9 = c.getTime();
			vector.add(CreateRangePrompt(Messages.getMsg("prompt.LastMonth"),
				time8, time9, i));
			c.setTimeInMillis(timeInMillis);
			ClearTimeOfDay(c);
			// Moves back to the locale's first day of the week, so week ranges follow the default
			// locale.
			c.set(Calendar.DAY_OF_WEEK, c.getFirstDayOfWeek());
			Date time10 = c.getTime();
			c.add(Calendar.DAY_OF_YEAR, 7);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time11 = c.getTime();
			vector.add(
				CreateRangePrompt(Messages.getMsg("prompt.ThisWeek"), time10, time11, i));
			c.setTime(time10);
			c.add(Calendar.WEEK_OF_YEAR, -1);
			Date time12 = c.getTime();
			c.add(Calendar.DAY_OF_YEAR, 7);
			if (i == 9)
			{
				c.add(Calendar.DAY_OF_YEAR, -1);
			}

			Date time13 = c.getTime();
			vector.add(
				CreateRangePrompt(Messages.getMsg("prompt.LastWeek"), time12, time13, i));
			c.setTimeInMillis(timeInMillis);
			return vector;
		}

		/// <summary>
		/// When the pattern has "yy" but no "yyyy", a second "yy" goes in at the first "yy":
		/// "MM/dd/yy" becomes "MM/dd/yyyy". Other DateFormat types are left unchanged.
		/// </summary>
		public static void EnsureTwoDigitYear(java.text.DateFormat df)
		{
			if (df is java.text.SimpleDateFormat)
			{
				string pattern = ((java.text.SimpleDateFormat)df).toPattern();
				if (java.lang.String.instancehelper_indexOf(pattern, "yyyy") == -1)
				{
					int num = java.lang.String.instancehelper_indexOf(pattern, "yy");
					if (num != -1)
					{
						string str =
							new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(pattern, 0, num))
								.append("yy").append(java.lang.String.instancehelper_substring(pattern, num))
								.toString();
						((java.text.SimpleDateFormat)df).applyPattern(str);
					}
				}
			}
		}
	}
}
