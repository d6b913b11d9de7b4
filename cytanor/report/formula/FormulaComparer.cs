/*
 * Compares, formats and describes formula values for reports. Every comparison path (compare,
 * CompareObjects, CompareWithCollation and the static CompareValues) ends in CompareInternal.
 * CompareInternal orders nulls, strings, ranges, times, comparables, numbers and dates, and
 * compares strings with per-thread collators built from a cached, tailored US collator. Formatting
 * goes from FormatObject to FormatNumber or FormatRange, and FormatRange tries
 * FormatSpecialRange's calendar labels before it falls back to a from/to phrase. These methods
 * take their locales and currency from the ILocaleContext passed to the constructor.
 * GetSectionBounds turns a date and a period code into a half-open start/end pair, and static
 * helpers replace substrings and build formula exceptions.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using System;
using System.Runtime.Serialization;
using System.Security;

using cytanor.report;
using cytanor.report.formula.ast;
using cytanor.report.formula.number;
using cytanor.report.i18n;
using cytanor.report.summary;
using java.text;
using java.util;

namespace cytanor.report.formula
{
	[Implements(new string[] {
		"java.io.Serializable",
		"java.util.Comparator"
	})]
	[Serializable]
	[Signature("Ljava/lang/Object;Ljava/io/Serializable;Ljava/util/Comparator<Ljava/lang/Object;>;")]
	[SourceFile("SourceFile")]
	public class FormulaComparer : java.io.Serializable.__Interface, java.util.Comparator, ISerializable
	{
		// Cache of tailored collators per locale, filled by GetCollator. The cached entries are
		// masters that are never handed out directly, because GetCollator returns clones.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/concurrent/ConcurrentHashMap<Ljava/util/Locale;Ljava/text/RuleBasedCollator;>;")]
		private static java.util.concurrent.ConcurrentHashMap Collators;

		// Per-thread collator at strength 1 (secondary), created on first use in each thread by
		// CaseInsensitiveCollatorSupplier. Case differences are ignored but accent differences
		// count, and it is used for string comparison when caseSensitive is false.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/lang/ThreadLocal<Ljava/text/RuleBasedCollator;>;")]
		private static java.lang.ThreadLocal SecondaryCollator;

		// Per-thread collator at strength 2 (tertiary), created by AccentCollatorSupplier. It
		// distinguishes case as well as accents, and is used when caseSensitive is true and by
		// CompareAccentInsensitive.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/lang/ThreadLocal<Ljava/text/RuleBasedCollator;>;")]
		private static java.lang.ThreadLocal TertiaryCollator;

		// Supplies the formatting locale, the fallback locale, the currency and the runtime
		// context. It is set once by the constructor.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ILocaleContext localeContext;

		// Stays null until GetSummaryFactory first creates it, then is reused.
		private SummaryFunctionFactory summaryFactory;

		public static void ResetState()
		{
		}

		/// <summary>
		/// Formats the passed object according to the localized format.
		/// null is returned as null.
		/// </summary>
		/// <param name="obj">The object to format</param>
		/// <param name="shortFormat">True to format times with the short format, otherwise with the medium format</param>
		/// <returns>The formatted string of obj</returns>
		[LineNumberTable(new byte[]
		{
			159, 63, 161, 67, 100, 131, 105, 154,
			105, 100, 154, 186, 105, 100, 154, 186,
			105, 159, 6, 105, 182, 137, 144, 105,
			137
		})]
		public virtual string FormatObject(object obj, bool shortFormat)
		{
			if (obj == null)
			{
				return null;
			}
			// java.sql.Date and java.sql.Time both extend java.util.Date, so they must be tested
			// before the java.util.Date branch below or they would get date-time formatting.
			if (obj is java.sql.Date)
			{
				return (FormatCache.GetShortDateFormat(this.localeContext.GetFallbackLocale())).format(obj);
			}
			if (obj is java.sql.Time)
			{
				if (shortFormat)
				{
					return (FormatCache.GetShortTimeFormat(this.localeContext.GetFallbackLocale())).format(obj);
				}
				return (FormatCache.GetMediumTimeFormat(this.localeContext.GetFallbackLocale())).format(obj);
			}
			else
			{
				if (obj is java.util.Date)
				{
					if (shortFormat)
					{
						return (FormatCache.GetShortDateTimeFormat(this.localeContext.GetFallbackLocale())).format(obj);
					}
					return (FormatCache.GetShortDateMediumTimeFormat(this.localeContext.GetFallbackLocale())).format(obj);
				}
				else
				{
					// Currency values are tested before the generic Number branch, which would
					// otherwise format them as plain two-decimal numbers.
					if (FormulaNumber.IsCurrencyValue(obj))
					{
						return (FormatCache.GetCurrencyFormat(this.localeContext.GetFallbackLocale(), this.localeContext.GetCurrency())).format(obj);
					}
					if (obj is java.lang.Number)
					{
						// Plain numbers always get exactly two fraction digits, so 3 is shown as
						// 3.00 under a locale that uses a decimal point.
						return this.FormatNumber((java.lang.Number)obj, java.lang.Integer.valueOf(2));
					}
					if (obj is FormulaRange)
					{
						return this.FormatRange((FormulaRange)obj);
					}
					// EmptyMarker is matched by reference and shown as an empty string instead of
					// its toString text.
					if (obj == IAstNode.EmptyMarker)
					{
						return "";
					}
				}
			}
			// Anything else, strings included, is shown through its own toString.
			return java.lang.Object.instancehelper_toString(obj);
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 161, 67
		})]
		public int CompareWithCollation(object obj1, object obj2, bool caseSensitive)
		{
			// Passes this instance so that range checks use the context locale. caseSensitive
			// chooses the tertiary collator over the secondary one for strings.
			return FormulaComparer.CompareInternal(obj1, obj2, this, caseSensitive);
		}

		[LineNumberTable(166)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static int CompareValues(object obj1, object obj2)
		{
			// Without a comparer, range checks in CompareInternal use the default locale, and
			// strings are compared case-insensitively.
			return FormulaComparer.CompareInternal(obj1, obj2, null, false);
		}

		[LineNumberTable(176)]
		public int CompareObjects(object obj1, object obj2)
		{
			// Compares case-insensitively, using this instance's locale for range checks.
			// compare() wraps this method so that a ClassCastException becomes a RuntimeException.
			return FormulaComparer.CompareInternal(obj1, obj2, this, false);
		}

		// Finds the section that contains value for a period code: 0 day, 1 week, 2 two weeks, 3
		// half month, 4 month, 5 quarter, 6 half year, 7 year, 8 second, 9 minute, 10 hour, 11
		// half day. It returns {start, end}, where end is the first instant of the next section,
		// so start <= value < end. A null value gives null, any other code throws
		// UnsupportedOperationException, and non-Date values go through ToDate, which may throw
		// FormulaException.
		[Throws(new string[] {"cytanor.report.formula.FormulaException"})]
		[LineNumberTable(new byte[]
		{
			158, 183, 98, 100, 131, 114, 105, 143,
			142, 106, 99, 99, 159, 29, 127, 7,
			104, 106, 104, 166, 127, 14, 104, 106,
			104, 166, 106, 104, 106, 104, 166, 127,
			14, 104, 106, 104, 166, 127, 0, 104,
			105, 104, 166, 119, 121, 104, 105, 104,
			166, 110, 110, 112, 135, 111, 122, 104,
			105, 104, 166, 127, 9, 104, 106, 104,
			166, 121, 104, 105, 104, 166, 106, 102,
			102, 102, 102, 103, 134, 133, 116, 104,
			105, 104, 166, 127, 1, 104, 105, 104,
			163, 115, 104, 105, 104, 163, 191, 7
		})]
		public Date[] GetSectionBounds(int period, object value)
		{
			if (value == null)
			{
				return null;
			}
			// In cases 1 and 2 the day arithmetic can produce day 0 or below, which a lenient
			// calendar rolls back into the previous month.
			Calendar calendar = FormatCache.GetCalendar(this.localeContext.GetLocale());
			if (value is Date)
			{
				calendar.setTime((Date)value);
			}
			else
			{
				calendar.setTime(this.ToDate(value));
			}
			// Milliseconds are cleared once here because calendar.set(year, month, day, hour,
			// minute, second) leaves the millisecond field as it was.
			calendar.set(Calendar.MILLISECOND, 0);
			Date start;
			Date end;
			switch (period)
			{
				case 0:
				{
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), calendar.get(Calendar.DAY_OF_MONTH), 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.DAY_OF_MONTH, 1);
					end = calendar.getTime();
					break;
				}
				case 1:
				{
					// Weeks start on Sunday, since GetDayOfWeek gives 1 for Sunday through 7 for
					// Saturday. Wednesday the 10th (4) gives day 10 - 4 + 1 = 7, the Sunday
					// before, and adding one WEEK_OF_MONTH then moves seven days.
					int day = calendar.get(Calendar.DAY_OF_MONTH) - FormulaComparer.GetDayOfWeek(calendar.getTime()) + 1;
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), day, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.WEEK_OF_MONTH, 1);
					end = calendar.getTime();
					break;
				}
				case 2:
				{
					// Two-week sections start on the Sunday of an odd week of the year, so in an
					// even week seven extra days are subtracted. Wednesday the 17th in week 4
					// gives dayOfWeek 4 + 7 = 11 and day 17 - 11 + 1 = 7, the Sunday of week 3.
					int weekOfYear = FormulaComparer.GetWeekOfYear(calendar.getTime());
					int dayOfWeek = FormulaComparer.GetDayOfWeek(calendar.getTime());
					if (weekOfYear % 2 == 0)
					{
						dayOfWeek += 7;
					}
					int day = calendar.get(Calendar.DAY_OF_MONTH) - dayOfWeek + 1;
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), day, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.WEEK_OF_MONTH, 2);
					end = calendar.getTime();
					break;
				}
				case 3:
				{
					// Half months run 1 to 15 and 16 to month end; the end is the 16th for the
					// first half and the next month's 1st for the second half.
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), (calendar.get(Calendar.DAY_OF_MONTH) >= 16) ? 16 : 1, 0, 0, 0);
					start = calendar.getTime();
					// The day was just set to 1 or 16, so this tests which half was chosen. Adding
					// 15 days to the 1st lands on the 16th.
					if (calendar.get(Calendar.DAY_OF_MONTH) == 16)
					{
						calendar.set(Calendar.DAY_OF_MONTH, 1);
						calendar.add(Calendar.MONTH, 1);
					}
					else
					{
						calendar.add(Calendar.DAY_OF_YEAR, 15);
					}
					end = calendar.getTime();
					break;
				}
				case 4:
				{
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), 1, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.MONTH, 1);
					end = calendar.getTime();
					break;
				}
				case 5:
				{
					// Months are zero-based, so May (4) falls in the quarter that starts at month
					// 3, April, and the end is three months later, on 1 July.
					int month = calendar.get(Calendar.MONTH);
					int quarterStart;
					if (month < 3)
					{
						quarterStart = 0;
					}
					else
					{
						if (month < 6)
						{
							quarterStart = 3;
						}
						else
						{
							if (month < 9)
							{
								quarterStart = 6;
							}
							else
							{
								quarterStart = 9;
							}
						}
					}
					calendar.set(calendar.get(Calendar.YEAR), quarterStart, 1, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.MONTH, 3);
					end = calendar.getTime();
					break;
				}
				case 6:
				{
					// Months 0 to 5 start the first half year in January, and months 6 to 11 start
					// the second half in July.
					calendar.set(calendar.get(Calendar.YEAR), (calendar.get(Calendar.MONTH) >= 6) ? 6 : 0, 1, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.MONTH, 6);
					end = calendar.getTime();
					break;
				}
				case 7:
				{
					calendar.set(calendar.get(Calendar.YEAR), 0, 1, 0, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.YEAR, 1);
					end = calendar.getTime();
					break;
				}
				case 8:
				{
					// Milliseconds were already cleared above, so the section runs from the
					// value's own second to the next second.
					calendar.set(Calendar.MILLISECOND, 0);
					start = calendar.getTime();
					calendar.add(Calendar.SECOND, 1);
					end = calendar.getTime();
					break;
				}
				case 9:
				{
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), calendar.get(Calendar.DAY_OF_MONTH), calendar.get(Calendar.HOUR_OF_DAY), calendar.get(Calendar.MINUTE), 0);
					start = calendar.getTime();
					calendar.add(Calendar.MINUTE, 1);
					end = calendar.getTime();
					break;
				}
				case 10:
				{
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), calendar.get(Calendar.DAY_OF_MONTH), calendar.get(Calendar.HOUR_OF_DAY), 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.HOUR_OF_DAY, 1);
					end = calendar.getTime();
					break;
				}
				case 11:
				{
					// The half day starts at 00:00 for an AM value and at 12:00 for a PM value,
					// and the end is found by adding one AM_PM unit.
					calendar.set(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH), calendar.get(Calendar.DAY_OF_MONTH), (calendar.get(Calendar.AM_PM) == Calendar.AM) ? 0 : 12, 0, 0);
					start = calendar.getTime();
					calendar.add(Calendar.AM_PM, 1);
					end = calendar.getTime();
					break;
				}
				default:
				{
					throw new java.lang.UnsupportedOperationException("Unsupported sectionWillBePrinted: " + period);
				}
			}
			return new Date[]
			{
				start,
				end
			};
		}

		// Converts any value that FormulaFunctions accepts into a Date, using the context's
		// runtime context. GetSectionBounds calls it for non-Date values.
		[Throws(new string[] {"cytanor.report.formula.FormulaException"})]
		[LineNumberTable(308)]
		public Date ToDate(object obj)
		{
			return FormulaFunctions.ToDateTime(obj, this.localeContext.GetRuntimeContext());
		}

		// Tries to name a date range by a calendar unit: a whole month, a quarter, a calendar week
		// or a whole year, tested in that order. It returns null when no unit fits or when the
		// range's value type is not 137. Exclusive limits are first moved inward by one day, so
		// the tests look at the first and last included days. Most tests add a day to the end to
		// check that the next day starts a new unit, then take that day back before the next test.
		[LineNumberTable(new byte[]
		{
			159, 52, 162, 131, 219, 227, 61, 130,
			167, 108, 114, 115, 115, 105, 105, 138,
			104, 106, 105, 170, 107, 107, 107, 107,
			107, 107, 107, 235, 70, 102, 202, 120,
			159, 4, 234, 72, 123, 202, 127, 4,
			105, 100, 156, 104, 131, 104, 131, 104,
			131, 168, 159, 5, 234, 74, 111, 138,
			123, 139, 109, 110, 223, 27, 202, 121,
			106, 108, 121, 56, 199, 170
		})]
		public virtual string FormatSpecialRange(FormulaRange fr)
		{
			int valueType = -1;
			try
			{
				// A ReportException is logged and leaves valueType at -1, so the method then
				// returns null.
				valueType = fr.getValueType(null);
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			if (valueType == 137)
			{
				// Both limits are cast to Date, so this branch expects date limits.
				long fromTime = ((Date)fr.getFrom()).getTime();
				long toTime = ((Date)fr.getTo()).getTime();
				Calendar calendar = FormatCache.GetCalendar(this.localeContext.GetLocale());
				calendar.setTimeInMillis(fromTime);
				if (!fr.isLowLimitIncluded())
				{
					calendar.add(Calendar.DAY_OF_MONTH, 1);
				}
				// The end calendar comes from Calendar.getInstance with the default locale and
				// zone, not from FormatCache.
				Calendar end = Calendar.getInstance();
				end.setTimeInMillis(toTime);
				if (!fr.isHighLimitIncluded())
				{
					end.add(Calendar.DAY_OF_MONTH, -1);
				}
				// These fields are read after the limit adjustments and before any trial
				// additions, so every later check compares against the first and last included
				// days.
				int startDay = calendar.get(Calendar.DAY_OF_MONTH);
				int startWeekday = calendar.get(Calendar.DAY_OF_WEEK);
				int startWeek = calendar.get(Calendar.WEEK_OF_YEAR);
				int startMonth = calendar.get(Calendar.MONTH);
				int startYear = calendar.get(Calendar.YEAR);
				int endWeek = end.get(Calendar.WEEK_OF_YEAR);
				int endMonth = end.get(Calendar.MONTH);
				int endYear = end.get(Calendar.YEAR);
				// Whole month: 1 March to 31 March passes because the day after the end is 1 April
				// and both limits share month and year. The label uses the MMMM yyyy pattern in
				// the fallback locale.
				if (startDay == 1)
				{
					end.add(Calendar.DAY_OF_MONTH, 1);
					if (end.get(Calendar.DAY_OF_MONTH) == 1 && startMonth == endMonth && startYear == endYear)
					{
						return FormatCache.GetNamedDateFormat("MMMM yyyy", this.localeContext.GetFallbackLocale()).format(calendar.getTime());
					}
					end.add(Calendar.DAY_OF_MONTH, -1);
				}
				if (startDay == 1)
				{
					// Quarter: the start must be the 1st of month 0, 3, 6 or 9, and the end must
					// be the last day of the month two later. For example, 1 April (3) to 30 June
					// (5) gives quarter 3 / 3 + 1 = 2, the 2ndQuarterOfYear message and the start
					// year.
					if (startMonth % 3 == 0)
					{
						end.add(Calendar.DAY_OF_MONTH, 1);
						if (end.get(Calendar.DAY_OF_MONTH) == 1 && startMonth + 2 == endMonth && startYear == endYear)
						{
							int quarter = startMonth / 3 + 1;
							string msgKey = null;
							switch (quarter)
							{
								case 1:
									msgKey = "1stQuarterOfYear";
									break;
								case 2:
									msgKey = "2ndQuarterOfYear";
									break;
								case 3:
									msgKey = "3rdQuarterOfYear";
									break;
								case 4:
									msgKey = "4thQuarterOfYear";
									break;
							}
							return Msg.getMsg(this.localeContext.GetFallbackLocale(), msgKey, new object[]
							{
								java.lang.Integer.toString(startYear)
							});
						}
						end.add(Calendar.DAY_OF_MONTH, -1);
					}
				}
				// Calendar week: the start falls on the calendar's first day of the week, the day
				// after the end is again a first day of the week, and both limits carry the same
				// week number. Together these mean the range spans exactly one week.
				if (startWeekday == calendar.getFirstDayOfWeek())
				{
					end.add(Calendar.DAY_OF_MONTH, 1);
					if (end.get(Calendar.DAY_OF_WEEK) == calendar.getFirstDayOfWeek() && startWeek == endWeek)
					{
						// Stepping back seven days from the day after the end reaches the start,
						// and its year must equal the start year. For week 1 the end's year is
						// reported, so a week 1 that begins in December is labelled with the
						// following year.
						end.add(Calendar.DAY_OF_MONTH, -7);
						if (end.get(Calendar.YEAR) == startYear)
						{
							int year;
							if (startWeek == 1)
							{
								year = endYear;
							}
							else
							{
								year = startYear;
							}
							return Msg.getMsg("CalendarWeekOfYear", new object[]
							{
								java.lang.Integer.valueOf(startWeek),
								java.lang.String.valueOf(year)
							});
						}
					}
					end.add(Calendar.DAY_OF_MONTH, -1);
				}
				// Whole year: the range runs from 1 January to a day in December of the same year.
				// It is accepted only if the day after the end is a 1st, which means the end is 31
				// December.
				if (startDay == 1 && startMonth == 0 && endMonth == 11 && endYear == startYear)
				{
					end.add(Calendar.DAY_OF_MONTH, 1);
					if (end.get(Calendar.DAY_OF_MONTH) == 1)
					{
						return Msg.getMsg("RangeYear", new object[]
						{
							FormatCache.GetNamedDateFormat("yyyy", this.localeContext.GetFallbackLocale()).format(calendar.getTime())
						});
					}
					end.add(Calendar.DAY_OF_MONTH, -1);
				}
			}
			return null;
		}

		[LineNumberTable(763)]
		public virtual object EvaluateSummary(int i1, object[] objarr1, object[] objarr2, int i2, int i3, int i4)
		{
			// Passes all arguments unchanged to the SummaryFunctionFactory, which is created on
			// first use.
			return this.GetSummaryFactory().Compute(i1, objarr1, objarr2, i2, i3, i4);
		}

		[LineNumberTable(new byte[]
		{
			158, 138, 130, 100, 137
		})]
		public static bool AreFormulaFieldsEqual(FormulaField ff1, FormulaField ff2)
		{
			// Two nulls are equal and a single null is not. Otherwise the fields match exactly
			// when their formula strings are equal.
			if (ff1 == null)
			{
				return ff2 == null;
			}
			return ff2 != null && java.lang.String.instancehelper_equals(ff1.getFormula(), ff2.getFormula());
		}

		// Comparator entry point. A ClassCastException from CompareObjects, such as a number
		// compared with a string, is logged with both classes. It is then rethrown as a
		// RuntimeException carrying the localized InvalidDataType message, while other exceptions
		// pass through unchanged.
		[LineNumberTable(new byte[]
		{
			158, 201, 66, 127, 5, 98, 127, 37
		})]
		public virtual int compare(object o1, object o2)
		{
			int result;
			try
			{
				result = this.CompareObjects(o1, o2);
			}
			catch (System.Exception ex)
			{
				java.lang.ClassCastException castException = ByteCodeHelper.MapException<java.lang.ClassCastException>(ex, ByteCodeHelper.MapFlags.None);
				if (castException == null)
				{
					throw;
				}
				BaseUtils.error("Objects: " + java.lang.Object.instancehelper_getClass(o1).toString() + " <-> " + java.lang.Object.instancehelper_getClass(o2).toString());
				string msg = Msg.getMsg("InvalidDataType", new object[]
				{
					o1,
					o2
				});
				throw new java.lang.RuntimeException(msg, castException);
			}
			return result;
		}

		// Joins two formatted limits with the lowercased localized words for "to" and "from". With
		// both limits the result is from, a space, the to-word, a space and to. Without from, only
		// the to-word and to remain, and without to the result is the from-word followed by from.
		[LineNumberTable(new byte[]
		{
			158, 235, 98, 100, 159, 66
		})]
		private string FormatFromTo(string from, string to)
		{
			if (to != null)
			{
				return new java.lang.StringBuilder().append((from == null) ? "" : (from + " ")).append(java.lang.String.instancehelper_toLowerCase(Msg.getMsg("to", new object[0]))).append(" ").append(to).toString();
			}
			return new java.lang.StringBuilder().append(java.lang.String.instancehelper_toLowerCase(Msg.getMsg("from", new object[0]))).append(" ").append(from).toString();
		}

		// Builds a ReportException for the error code with its cause and arguments, then attaches
		// a source position. When the cause is a FormulaException, the result is rewrapped with a
		// new SourceSpan built from the created exception's row, column, length and start index.
		// Otherwise an AST node source contributes its own position, and with neither the plain
		// ReportException is returned.
		[LineNumberTable(new byte[]
		{
			158, 194, 66, 106, 105, 104, 159, 13,
			105, 149
		})]
		public static ReportException CreateFormulaError(ReportErrorCode rec, System.Exception cause, Evaluable source, params object[] objarr)
		{
			ReportException ex = ReportExceptionFactory.createReportExceptionWithCause(cause, rec, objarr);
			if (cause is FormulaException)
			{
				FormulaException formulaException = (FormulaException)ex;
				ReportException re = ex;
				SourceSpan.InitializeStatics();
				return new FormulaException(re, new SourceSpan(formulaException.getRow(), formulaException.getColumn(), formulaException.getLength(), formulaException.getStartIndex()));
			}
			if (source is IAstNode)
			{
				return new FormulaException(ex, ((IAstNode)source).getPosition());
			}
			return ex;
		}

		// Formats n1 with exactly n2.intValue() fraction digits in the fallback locale's number
		// format. For example, n1 = 1.5 and n2 = 2 gives 1.50 under a point-decimal locale, and a
		// null n1 gives null.
		[LineNumberTable(new byte[]
		{
			159, 18, 162, 100, 131, 104, 114, 104,
			136
		})]
		public virtual string FormatNumber(java.lang.Number n1, java.lang.Number n2)
		{
			if (n1 == null)
			{
				return null;
			}
			int digits = n2.intValue();
			java.text.NumberFormat numberFormat = FormatCache.GetNumberFormat(this.localeContext.GetFallbackLocale());
			// Minimum and maximum are set to the same value, so trailing zeros are kept and any
			// extra digits are rounded away.
			numberFormat.setMaximumFractionDigits(digits);
			numberFormat.setMinimumFractionDigits(digits);
			return numberFormat.format(n1);
		}

		// Shared comparison behind every public compare method, where comparer only supplies the
		// locale for range checks and may be null. For nulls, strings, times, comparables, numbers
		// and dates the result is an ordering sign. For arrays, ranges and unmatched types it is a
		// match test that returns 0 on a match and 1 otherwise, never -1.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			159, 92, 97, 67, 101, 131, 113, 131,
			100, 131, 113, 131, 100, 131, 104, 104,
			108, 141, 105, 110, 108, 107, 120, 3,
			233, 70, 163, 105, 159, 7, 142, 100,
			155, 159, 27, 99, 148, 105, 120, 127,
			1, 105, 120, 127, 1, 180, 127, 30,
			99, 104, 136, 131, 109, 238, 69, 108,
			111, 105, 159, 17, 111, 103, 131, 103,
			131, 227, 73, 113, 122, 103, 131, 103,
			131, 227, 71
		})]
		private static int CompareInternal(object obj1, object obj2, FormulaComparer comparer, bool caseSensitive)
		{
			// The same reference, including two nulls, is equal.
			if (obj1 == obj2)
			{
				return 0;
			}
			// Null and the empty string count as equal in either order, and any other null sorts
			// first.
			if (obj1 == null && java.lang.String.instancehelper_equals("", obj2))
			{
				return 0;
			}
			if (obj1 == null)
			{
				return -1;
			}
			if (obj2 == null && java.lang.String.instancehelper_equals("", obj1))
			{
				return 0;
			}
			if (obj2 == null)
			{
				return 1;
			}
			java.lang.Class type1 = java.lang.Object.instancehelper_getClass(obj1);
			java.lang.Class type2 = java.lang.Object.instancehelper_getClass(obj2);
			if (type1 == ClassLiteral<java.lang.String>.Value)
			{
				// Trailing spaces are removed from the string before any comparison, so "ab  "
				// matches "ab".
				string str = FormulaComparer.TrimTrailingSpaces((string)obj1);
				// A string against an array is a membership test. The result is 0 if any element,
				// once trimmed, equals the string exactly, but the elements are searched only when
				// the first one is a string. The result is 1 otherwise, including for an empty
				// array.
				if (obj2 is object[])
				{
					object[] array = (object[])obj2;
					if (array.Length > 0 && array[0] is string)
					{
						for (int i = 0; i < array.Length; i++)
						{
							if (java.lang.String.instancehelper_equals(str, FormulaComparer.TrimTrailingSpaces((string)array[i])))
							{
								return 0;
							}
						}
					}
					return 1;
				}
				// Any other type on the right of a string throws ClassCastException, which
				// compare() turns into a RuntimeException.
				if (type2 != ClassLiteral<java.lang.String>.Value)
				{
					throw new java.lang.ClassCastException("can not compare string and " + type2.toString());
				}
				string str2 = FormulaComparer.TrimTrailingSpaces((string)obj2);
				try
				{
					if (caseSensitive)
					{
						// The collators receive the trimmed str and str2, like the fallback and
						// the array match, so trailing spaces do not take part.
						return ((RuleBasedCollator)FormulaComparer.TertiaryCollator.get()).compare(str, str2);
					}
					// The default is case-insensitive, because the secondary-strength collator
					// treats "Abc" and "abc" as equal.
					return ((RuleBasedCollator)FormulaComparer.SecondaryCollator.get()).compare(str, str2);
				}
				catch (System.Exception ex)
				{
					// If the collator throws a Java exception, the two strings are compared
					// through their lowercase forms with String.compareTo instead.
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					return java.lang.String.instancehelper_compareTo(java.lang.String.instancehelper_toLowerCase(str), java.lang.String.instancehelper_toLowerCase(str2));
				}
			}
			// Ranges are recognised by exact class, not by subclass. A value inside the range
			// gives 0 and anything else gives 1, with the locale taken from the comparer, or the
			// default locale when called from CompareValues.
			if (type1 == ClassLiteral<FormulaRange>.Value)
			{
				Locale locale;
				if (comparer == null)
				{
					locale = Locale.getDefault();
				}
				else
				{
					locale = comparer.localeContext.GetLocale();
				}
				int result;
				if (java.lang.Object.instancehelper_equals(BinaryOperation.IsWithinRange(obj2, (FormulaRange)obj1, locale), java.lang.Boolean.TRUE))
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				return result;
			}
			// Same membership test, with the range on the right.
			if (type2 == ClassLiteral<FormulaRange>.Value)
			{
				Locale locale2;
				if (comparer == null)
				{
					locale2 = Locale.getDefault();
				}
				else
				{
					locale2 = comparer.localeContext.GetLocale();
				}
				int result2;
				if (java.lang.Object.instancehelper_equals(BinaryOperation.IsWithinRange(obj1, (FormulaRange)obj2, locale2), java.lang.Boolean.TRUE))
				{
					result2 = 0;
				}
				else
				{
					result2 = 1;
				}
				return result2;
			}
			// Two java.sql.Time values are ordered by the sign of their difference in seconds, so
			// a difference of -90 becomes -1. If computing the difference fails, a warning is
			// logged when warnings are enabled and 1 is returned.
			if (type1 == ClassLiteral<java.sql.Time>.Value && type2 == ClassLiteral<java.sql.Time>.Value)
			{
				try
				{
					return ByteCodeHelper.f2i(java.lang.Math.signum(BinaryOperation.DifferenceInSeconds((java.sql.Time)obj1, (java.sql.Time)obj2)));
				}
				catch (System.Exception ex3)
				{
					java.lang.Exception ex4 = ByteCodeHelper.MapException<java.lang.Exception>(ex3, ByteCodeHelper.MapFlags.None);
					if (ex4 == null)
					{
						throw;
					}
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning(ex4);
					}
					return 1;
				}
			}
			// Values of the same class that implement Comparable use their own compareTo, which is
			// why this check comes before the number and date branches.
			if (obj1 is IComparable && type1 == type2)
			{
				return java.lang.Comparable.__Helper.compareTo((IComparable)obj1, obj2);
			}
			// Numbers of different classes are compared as doubles, so Integer 2 against Double
			// 2.5 gives -1. A right side that is not a number throws ClassCastException.
			if (obj1 is java.lang.Number)
			{
				double num = ((java.lang.Number)obj1).doubleValue();
				if (!(obj2 is java.lang.Number))
				{
					throw new java.lang.ClassCastException("Type error: trying to compare a number to a " + type2.toString() + ".");
				}
				double num2 = ((java.lang.Number)obj2).doubleValue();
				if (num < num2)
				{
					return -1;
				}
				if (num > num2)
				{
					return 1;
				}
				return 0;
			}
			else if (obj1 is Date && obj2 is Date)
			{
				// Dates of different classes, such as a java.util.Date against a java.sql.Date,
				// are ordered by epoch milliseconds, and only the sign of the difference is used.
				long difference = ((Date)obj1).getTime() - ((Date)obj2).getTime();
				if (difference < 0L)
				{
					return -1;
				}
				if (difference > 0L)
				{
					return 1;
				}
				return 0;
			}
			else
			{
				int result3;
				// Every other pair is only tested for equality, giving 0 when equals holds and 1
				// otherwise.
				if (java.lang.Object.instancehelper_equals(obj1, obj2))
				{
					result3 = 0;
				}
				else
				{
					result3 = 1;
				}
				return result3;
			}
		}

		// Restores fields through IKVM's Java serialization bridge. GetObjectData below writes
		// them back the same way.
		[HideFromJava]
		protected FormulaComparer(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// Delegates to the object's own equals for Comparator equality.
		bool java.util.Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}

		// Creates the shared collator cache and the two thread-locals. Each thread builds its own
		// collators on its first get, so collator instances are never shared between threads.
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 235, 71, 245, 71
		})]
		static FormulaComparer()
		{
			FormulaComparer.Collators = new java.util.concurrent.ConcurrentHashMap();
			FormulaComparer.SecondaryCollator = java.lang.ThreadLocal.withInitial(new FormulaComparer.CaseInsensitiveCollatorSupplier());
			FormulaComparer.TertiaryCollator = java.lang.ThreadLocal.withInitial(new FormulaComparer.AccentCollatorSupplier());
		}

		// Replaces occurrences of search in text, starting at the 1-based position start and
		// stopping after count replacements, where -1 means all. The result begins at start, so
		// characters before it are dropped, and a nonzero compareMode makes matching
		// case-insensitive. A null text, search or replacement gives null, and arguments that are
		// not strings throw ArithmeticException.
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			158, 231, 130, 106, 131, 127, 3, 99,
			110, 110, 100, 163, 99, 105, 109, 101,
			131, 111, 173, 99, 106, 110, 104, 131,
			101, 163, 167, 127, 11, 103, 100, 132,
			105, 105, 132, 106, 104, 100, 103, 100,
			132, 212, 156, 101, 120, 107, 104, 103,
			101, 132, 135, 136, 127, 14, 101, 131,
			102, 137
		})]
		public static object ReplaceSubstring(object text, object search, object replacement, object start, object count, object compareMode)
		{
			if (text == null || search == null || replacement == null)
			{
				return null;
			}
			if (text is string && search is string && replacement is string)
			{
				int ignoreCase = 0;
				if (compareMode != null && compareMode is java.lang.Number)
				{
					ignoreCase = ((java.lang.Number)compareMode).intValue();
					if (ignoreCase != 0)
					{
						ignoreCase = 1;
					}
				}
				// start is clamped to the range 1 to the text length, and a start that is not a
				// number keeps 1.
				int startPos = 1;
				if (start is java.lang.Number)
				{
					startPos = ((java.lang.Number)start).intValue();
					if (startPos <= 0)
					{
						startPos = 1;
					}
					if (startPos > java.lang.String.instancehelper_length((string)text))
					{
						startPos = java.lang.String.instancehelper_length((string)text);
					}
				}
				int remaining = -1;
				if (count is java.lang.Number)
				{
					remaining = ((java.lang.Number)count).intValue();
					// A count of 0 from position 1 returns text untouched. Counts below -1 are
					// treated as -1, meaning no limit.
					if (remaining == 0 && startPos == 1)
					{
						return text;
					}
					if (remaining < -1)
					{
						remaining = -1;
					}
				}
				string tail;
				try
				{
					// For empty text with a numeric start, startPos is clamped to 0, so
					// substring(-1) fails and the original text is returned.
					tail = java.lang.String.instancehelper_substring((string)text, startPos - 1);
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<java.lang.StringIndexOutOfBoundsException>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
					return text;
				}
				if (remaining == 0)
				{
					return tail;
				}
				string searchText = (string)search;
				string replaceText = (string)replacement;
				int position = 1;
				int searchLength = java.lang.String.instancehelper_length(searchText);
				// An empty search string would match everywhere, so the tail is returned without
				// replacements.
				if (searchLength == 0)
				{
					return tail;
				}
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
				int passes = 0;
				// Trace for text "abcabc", search "b", replacement "X", start 1 and count -1: the
				// matches at 2 and 5 append "a"+"X" and "ca"+"X". The third search finds nothing,
				// the remainder "c" is appended, and the result is "aXcaXc". With start 3 the tail
				// is "cabc" and the result is "caXc".
				for (; ; )
				{
					if (remaining == 0)
					{
						break;
					}
					int found;
					if (ignoreCase == 0)
					{
						// indexOf is 0-based and returns -1 on failure, so adding 1 makes found a
						// 1-based position where 0 means no match.
						found = java.lang.String.instancehelper_indexOf(tail, searchText, position - 1) + 1;
					}
					else
					{
						found = java.lang.String.instancehelper_indexOf(java.lang.String.instancehelper_toLowerCase(tail), java.lang.String.instancehelper_toLowerCase(searchText), position - 1) + 1;
					}
					if (found != 0)
					{
						stringBuilder.append(java.lang.String.instancehelper_substring(tail, position - 1, found - 1)).append(replaceText);
						position = found + searchLength;
						remaining--;
					}
					else
					{
						// If the first pass finds no match, the tail is returned as it is.
						if (passes == 0)
						{
							return tail;
						}
					}
					passes++;
					if (found == 0 || remaining == 0)
					{
						try
						{
							// Appends whatever follows the last match, which is an empty string
							// when a match ends the text.
							stringBuilder.append(java.lang.String.instancehelper_substring(tail, position - 1));
						}
						catch (System.Exception ex3)
						{
							if (ByteCodeHelper.MapException<java.lang.StringIndexOutOfBoundsException>(ex3, ByteCodeHelper.MapFlags.None) == null)
							{
								throw;
							}
						}
						break;
					}
				}
				return stringBuilder.toString();
			}
			throw new java.lang.ArithmeticException(new java.lang.StringBuilder().append("Replace: Strings are required here: ").append(text).append(" ").append(search).append(" ").append(replacement).toString());
		}

		// Uses FormatSpecialRange's calendar label when it has one. Otherwise both limits are
		// formatted by FormatObject in the non-short form and joined by FormatFromTo, and a null
		// limit formats to null.
		[LineNumberTable(new byte[]
		{
			159, 22, 162, 105, 100, 163
		})]
		public virtual string FormatRange(FormulaRange fr)
		{
			string text = this.FormatSpecialRange(fr);
			if (text != null)
			{
				return text;
			}
			return this.FormatFromTo(this.FormatObject(fr.getFrom(), false), this.FormatObject(fr.getTo(), false));
		}

		// Removes only trailing U+0020 spaces, not tabs or other whitespace. "ab  " becomes "ab",
		// a string of only spaces becomes empty, and leading spaces stay.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[LineNumberTable(new byte[]
		{
			159, 105, 130, 104, 114, 135
		})]
		private static string TrimTrailingSpaces(string str)
		{
			int length = java.lang.String.instancehelper_length(str);
			while (length > 0 && java.lang.String.instancehelper_charAt(str, length - 1) == ' ')
			{
				length--;
			}
			return java.lang.String.instancehelper_substring(str, 0, length);
		}

		// Returns Calendar.DAY_OF_WEEK, 1 for Sunday through 7 for Saturday, in the default zone,
		// and setFirstDayOfWeek does not change these values. A null date throws
		// NullPointerException.
		[LineNumberTable(new byte[]
		{
			158, 151, 66, 100, 145, 103, 108, 104
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int GetDayOfWeek(Date d)
		{
			if (d == null)
			{
				throw new java.lang.NullPointerException("Parameter 'x' is null");
			}
			Calendar calendar = Calendar.getInstance();
			calendar.setFirstDayOfWeek(FormulaComparer.getFirstDayOfWeek());
			calendar.setTime(d);
			return calendar.get(Calendar.DAY_OF_WEEK);
		}

		// Numbers weeks that start on Sunday, with the week containing 1 January as week 1 because
		// the minimal days setting is 1. If 1 January is a Saturday, 2 January is already in week
		// 2. Time fields are cleared first, and a null date throws NullPointerException.
		[LineNumberTable(new byte[]
		{
			158, 148, 162, 100, 145, 103, 104, 105,
			105, 105, 105, 108, 104, 137
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int GetWeekOfYear(Date d)
		{
			if (d == null)
			{
				throw new java.lang.NullPointerException("Parameter 'x' is null");
			}
			Calendar calendar = Calendar.getInstance();
			calendar.setTime(d);
			calendar.clear(Calendar.HOUR);
			calendar.clear(Calendar.HOUR_OF_DAY);
			calendar.clear(Calendar.MINUTE);
			calendar.clear(Calendar.SECOND);
			calendar.setFirstDayOfWeek(FormulaComparer.getFirstDayOfWeek());
			calendar.setMinimalDaysInFirstWeek(1);
			return calendar.get(Calendar.WEEK_OF_YEAR);
		}

		// 1 is Calendar.SUNDAY, which GetDayOfWeek and GetWeekOfYear pass to setFirstDayOfWeek.
		[LineNumberTable(1054)]
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static int getFirstDayOfWeek()
		{
			return 1;
		}

		// Builds, caches and returns a copy of a collator for the locale by extending the locale's
		// own rules with a tailoring. After the reset character, the tailoring orders a group of
		// space and line-break characters, then a group of hyphen and dash characters, then the
		// comma, with ';' making members of a group differ only at secondary strength. The cached
		// master is never returned; callers get a clone they may change, for example with
		// setStrength.
		[LineNumberTable(new byte[]
		{
			159, 115, 98, 114, 103, 237, 71, 168,
			252, 75, 104, 255, 3, 70, 227, 59,
			99, 110, 136, 172
		})]
		public static RuleBasedCollator GetCollator(Locale locale)
		{
			RuleBasedCollator ruleBasedCollator = (RuleBasedCollator)FormulaComparer.Collators.get(locale);
			if (ruleBasedCollator == null)
			{
				RuleBasedCollator baseCollator = (RuleBasedCollator)Collator.getInstance(locale);
				string rules = baseCollator.getRules() + "&¯<' ';'\u00A0';'\u2000';'\u2001';'\u2002';'\u2003';'\u2004';'\u2005';'\u2006';'\u2007';'\u2008';'\u2009';'\u200A';'\u3000';'\uFEFF';'\r';'\t';'\n';'\u000C';'\u000B'<'-';'\u00AD';'‐';'‑';'‒';'–';'—';'―';'−'<','";
				try
				{
					ruleBasedCollator = new RuleBasedCollator(rules);
					FormulaComparer.Collators.put(locale, ruleBasedCollator);
				}
				catch (ParseException ex)
				{
					// A tailoring that fails to parse falls back to the US collator, and if the US
					// rules themselves fail, the ParseException is thrown.
					if (Locale.US.equals(locale))
					{
						cytanor.error.ErrorCode.throwAny(ex);
					}
					return FormulaComparer.GetCollator(Locale.US);
				}
			}
			return (RuleBasedCollator)ruleBasedCollator.clone();
		}

		[LineNumberTable(new byte[]
		{
			158, 206, 162, 105, 140
		})]
		private SummaryFunctionFactory GetSummaryFactory()
		{
			// Created once per instance and reused by later summary calls.
			if (this.summaryFactory == null)
			{
				this.summaryFactory = new SummaryFunctionFactory();
			}
			return this.summaryFactory;
		}

		// US-based tailored collator at strength 2 (Collator.TERTIARY), which separates case and
		// accent differences. Because GetCollator returns a clone, setting the strength leaves the
		// cached master unchanged.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 108, 104
		})]
		private static RuleBasedCollator CreateTertiaryCollator()
		{
			RuleBasedCollator ruleBasedCollator = FormulaComparer.GetCollator(Locale.US);
			ruleBasedCollator.setStrength(2);
			return ruleBasedCollator;
		}

		// Same collator at strength 1 (Collator.SECONDARY), where accent differences count and
		// case differences do not.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 108, 104
		})]
		private static RuleBasedCollator CreateSecondaryCollator()
		{
			RuleBasedCollator ruleBasedCollator = FormulaComparer.GetCollator(Locale.US);
			ruleBasedCollator.setStrength(1);
			return ruleBasedCollator;
		}

		[LineNumberTable(new byte[]
		{
			159, 120, 162, 105, 104
		})]
		public FormulaComparer(ILocaleContext localeContext)
		{
			this.localeContext = localeContext;
		}

		// Returns the calling thread's own secondary collator, not a copy, so changing it affects
		// that thread's later string comparisons.
		[LineNumberTable(100)]
		public static RuleBasedCollator GetCaseInsensitiveCollator()
		{
			return (RuleBasedCollator)FormulaComparer.SecondaryCollator.get();
		}

		// Same as ReplaceSubstring with a null compareMode, so matching is case-sensitive.
		[LineNumberTable(667)]
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static object ReplaceSubstringDefault(object text, object search, object replacement, object start, object count)
		{
			return FormulaComparer.ReplaceSubstring(text, search, replacement, start, count, null);
		}

		// Covers the whole of objarr1: i2 and i3 become 0 and its length (0 for null), and this
		// method's i2 is passed on as i4.
		[LineNumberTable(749)]
		public virtual object EvaluateSummaryDefault(int i1, object[] objarr1, object[] objarr2, int i2)
		{
			return this.EvaluateSummary(i1, objarr1, objarr2, 0, (objarr1 == null) ? 0 : objarr1.Length, i2);
		}

		// Uses the cause's message as the single message argument, or its toString when the
		// message is null. A null cause passes null.
		[LineNumberTable(new byte[]
		{
			158, 198, 162, 126
		})]
		public static ReportException CreateFormulaErrorFromException(ReportErrorCode rec, System.Exception cause, Evaluable source)
		{
			string str;
			if (cause == null)
			{
				str = null;
			}
			else
			{
				if (java.lang.Throwable.instancehelper_getMessage(cause) == null)
				{
					str = java.lang.Throwable.instancehelper_toString(cause);
				}
				else
				{
					str = java.lang.Throwable.instancehelper_getMessage(cause);
				}
			}
			return FormulaComparer.CreateFormulaError(rec, cause, source, new object[]
			{
				str
			});
		}

		[LineNumberTable(837)]
		public static FormulaException WrapAsFormulaException(ReportException re, SourceSpan position)
		{
			return new FormulaException(re, position);
		}

		// Builds the report exception from the code and arguments without a cause, and binds it to
		// the given source position.
		[LineNumberTable(new byte[]
		{
			158, 186, 98, 105
		})]
		public static FormulaException CreateFormulaExceptionAt(ReportErrorCode rec, SourceSpan position, params object[] objarr)
		{
			ReportException exception = ReportExceptionFactory.createReportException(rec, objarr);
			return new FormulaException(exception, position);
		}

		// Compares with the thread's tertiary-strength collator, so strings that differ in case or
		// in accents compare unequal.
		[LineNumberTable(1027)]
		public virtual int CompareAccentInsensitive(string str1, string str2)
		{
			return ((RuleBasedCollator)FormulaComparer.TertiaryCollator.get()).compare(str1, str2);
		}

		// Java-style enum of three type-mismatch kinds, each holding the message resource key that
		// GetLabel returns. The static properties and __Enum expose the same constants with
		// ordinals 0 to 2.
		[Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/formula/e$a;>;")]
		public sealed class TypeMismatchKind : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TypeMismatchKind FunctionMismatch;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TypeMismatchKind OperationMismatch;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TypeMismatchKind ArrayMismatch;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private string resourceKey;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static TypeMismatchKind[] AllValues;

			public static void ResetConstants()
			{
			}

			[LineNumberTable(57)]
			public string GetLabel()
			{
				return this.resourceKey;
			}

			[Signature("(Ljava/lang/String;)V")]
			[LineNumberTable(new byte[]
			{
				159, 130, 98, 107, 104
			})]
			private TypeMismatchKind(string name, int ordinal, string resourceKey) : base(name, ordinal)
			{
				this.resourceKey = resourceKey;
			}

			/// <summary>
			/// Returns a copy, so callers cannot reorder or replace the shared AllValues array.
			/// </summary>
			[LineNumberTable(39)]
			public static TypeMismatchKind[] values()
			{
				return (TypeMismatchKind[])TypeMismatchKind.AllValues.Clone();
			}

			/// <summary>
			/// Looks constants up by the Java names given in the static constructor (function,
			/// operation, array) and throws for any other name.
			/// </summary>
			[LineNumberTable(39)]
			public static TypeMismatchKind valueOf(string name)
			{
				return (TypeMismatchKind)java.lang.Enum.valueOf(ClassLiteral<TypeMismatchKind>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159, 132, 66, 118, 118, 246, 61
			})]
			static TypeMismatchKind()
			{
				TypeMismatchKind.FunctionMismatch = new TypeMismatchKind("function", 0, "TypeMissmatchFuntion");
				TypeMismatchKind.OperationMismatch = new TypeMismatchKind("operation", 1, "TypeMissmatchOperation");
				TypeMismatchKind.ArrayMismatch = new TypeMismatchKind("array", 2, "TypeMissmatchArray");
				TypeMismatchKind.AllValues = new TypeMismatchKind[]
				{
					TypeMismatchKind.FunctionMismatch,
					TypeMismatchKind.OperationMismatch,
					TypeMismatchKind.ArrayMismatch
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TypeMismatchKind Function
			{
				[HideFromJava]
				get
				{
					return TypeMismatchKind.FunctionMismatch;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TypeMismatchKind Operation
			{
				[HideFromJava]
				get
				{
					return TypeMismatchKind.OperationMismatch;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TypeMismatchKind Array
			{
				[HideFromJava]
				get
				{
					return TypeMismatchKind.ArrayMismatch;
				}
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				Function = 0,
				Operation = 1,
				Array = 2
			}
		}

		// ThreadLocal supplier, called once per thread on the first get of SecondaryCollator.
		private sealed class CaseInsensitiveCollatorSupplier : java.util.function.Supplier
		{
			internal CaseInsensitiveCollatorSupplier()
			{
			}

			public object get()
			{
				return FormulaComparer.CreateSecondaryCollator();
			}
		}

		// ThreadLocal supplier, called once per thread on the first get of TertiaryCollator.
		private sealed class AccentCollatorSupplier : java.util.function.Supplier
		{
			internal AccentCollatorSupplier()
			{
			}

			public object get()
			{
				return FormulaComparer.CreateTertiaryCollator();
			}
		}
	}
}
