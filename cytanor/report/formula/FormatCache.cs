/*
 * Caches java.text and java.util formatting objects per thread and per Locale, so formula code can
 * reuse them instead of building a new one on each call. Each getter reads the calling thread's
 * HashMap from a static ThreadLocal and looks up the Locale. The named and pattern variants then
 * look up the format string in a second map. On a miss the getter creates the object, stores it
 * and returns it. Some getters change the cached object on every call, so a caller should finish
 * with one result before asking again on the same thread.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.lang;
using java.text;
using java.util;

namespace cytanor.report.formula
{
	[SourceFile("SourceFile")]
	public class FormatCache : java.lang.Object
	{
		/// <summary>
		/// Has an empty body; a call only ensures the static constructor has run, since C# runs it
		/// before the first use of any static member.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Warmup()
		{
		}

		/// <summary>
		/// Returns the locale's general number format, created with NumberFormat.getInstance on
		/// this thread's first request and returned as the same instance afterwards, so any change
		/// a caller makes to it persists in the cache.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 56, 98, 113, 105, 100, 104, 106,
			131
		})]
		public static NumberFormat GetNumberFormat(Locale l)
		{
			var hashMap = (HashMap)numberFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var numberFormat = NumberFormat.getInstance(l);
				hashMap.put(l, numberFormat);
				return numberFormat;
			}

			return (NumberFormat)obj;
		}

		/// <summary>
		/// Returns this thread's cached Calendar for the locale; the same instance comes back on
		/// each call, so its fields keep whatever an earlier caller set, apart from the time zone
		/// reset below.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 128, 98, 124, 100, 104, 152, 108
		})]
		public static Calendar GetCalendar(Locale l)
		{
			var calendar = (Calendar)((HashMap)calendars.get()).get(l);
			if (calendar == null)
			{
				calendar = Calendar.getInstance(l);
				((HashMap)calendars.get()).put(l, calendar);
			}

			// Runs on cache hits too, so every call re-aligns the shared Calendar with the current
			// default time zone even if that zone changed after the Calendar was created.
			calendar.setTimeZone(java.util.TimeZone.getDefault());
			return calendar;
		}

		/// <summary>
		/// Caches one currency format per locale and switches its currency on each call, so two
		/// calls on the same thread with different currencies return the same object, now set to
		/// the second currency.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 61, 66, 113, 110, 100, 104, 138,
			100, 141, 106, 136
		})]
		public static NumberFormat GetCurrencyFormat(Locale l, Currency currency)
		{
			var hashMap = (HashMap)currencyFormats.get();
			var numberFormat = (NumberFormat)hashMap.get(l);
			if (numberFormat == null)
			{
				numberFormat = NumberFormat.getCurrencyInstance(l);
				hashMap.put(l, numberFormat);
			}

			// A null currency falls back to XXX, the ISO 4217 code for no currency, so a cached
			// format does not keep a currency left by an earlier call.
			if (currency == null)
			{
				currency = Currency.getInstance("XXX");
			}

			if (currency != numberFormat.getCurrency())
			{
				numberFormat.setCurrency(currency);
			}

			return numberFormat;
		}

		/// <summary>
		/// Looks up a date format by name or pattern in a two-level cache: locale first, then the
		/// exact string as given.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 98, 66, 131, 113, 110, 100, 144,
			103, 170, 103, 136, 110, 107, 110, 107,
			110, 171, 211, 138
		})]
		public static DateFormat GetNamedDateFormat(string str, Locale l)
		{
			DateFormat dateFormat = null;
			var hashMap = (HashMap)namedDateFormats.get();
			var hashMap2 = (HashMap)hashMap.get(l);
			// A missing inner map for the locale is created and registered at once, so the store
			// further down needs no second check.
			if (hashMap2 != null)
			{
				dateFormat = (DateFormat)hashMap2.get(str);
			}
			else
			{
				hashMap2 = new HashMap();
				hashMap.put(l, hashMap2);
			}

			// The cache key is case-sensitive while the name match below is not, so "Short" and
			// "short" are cached as separate but equivalent entries.
			if (dateFormat == null)
			{
				var text = str.ToLower();
				if (text == "short")
				{
					dateFormat = DateFormat.getDateInstance(3, l);
				}
				else if (text == "medium")
				{
					dateFormat = DateFormat.getDateInstance(2, l);
				}
				else if (text == "long")
				{
					// Style 0 is DateFormat.FULL, while GetNamedTimeFormat maps "long" to style 1,
					// DateFormat.LONG.
					dateFormat = DateFormat.getDateInstance(0, l);
				}
				else
				{
					// Any string other than the three style names is treated as a pattern and
					// rewritten by ConvertPattern before SimpleDateFormat parses it.
					dateFormat = new SimpleDateFormat(ConvertPattern(str), l);
				}

				hashMap2.put(str, dateFormat);
			}

			return dateFormat;
		}

		/// <summary>
		/// Uses the same two-level cache as GetNamedDateFormat, but for time-only styles and in a
		/// separate map.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 84, 162, 131, 113, 110, 100, 144,
			103, 138, 109, 136, 110, 107, 110, 107,
			110, 235, 69, 211, 138
		})]
		internal static DateFormat GetNamedTimeFormat(string str, Locale l)
		{
			DateFormat dateFormat = null;
			var hashMap = (HashMap)namedTimeFormats.get();
			var hashMap2 = (HashMap)hashMap.get(l);
			if (hashMap2 != null)
			{
				dateFormat = (DateFormat)hashMap2.get(str);
			}
			else
			{
				hashMap2 = new HashMap();
				hashMap.put(l, hashMap2);
			}

			// A null name skips creation and returns null; nothing is stored for it, so each later
			// null lookup does the same.
			if (dateFormat == null && str != null)
			{
				var text = str.ToLower();
				if (text == "short")
				{
					dateFormat = DateFormat.getTimeInstance(3, l);
				}
				else if (text == "medium")
				{
					dateFormat = DateFormat.getTimeInstance(2, l);
				}
				else if (text == "long")
				{
					dateFormat = DateFormat.getTimeInstance(1, l);
				}
				else
				{
					dateFormat = new SimpleDateFormat(ConvertPattern(str), l);
				}

				hashMap2.put(str, dateFormat);
			}

			return dateFormat;
		}

		/// <summary>
		/// Uses the same two-level cache for combined date and time, applying one style to both
		/// parts.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 74, 162, 131, 113, 110, 100, 144,
			103, 202, 103, 136, 110, 111, 110, 111,
			110, 175, 100, 142, 114, 102, byte.MaxValue, 13,
			60, 233, 71, 202, 138
		})]
		internal static DateFormat GetDateTimeFormat(string str, Locale l)
		{
			DateFormat dateFormat = null;
			var hashMap = (HashMap)dateTimeFormats.get();
			var hashMap2 = (HashMap)hashMap.get(l);
			if (hashMap2 != null)
			{
				dateFormat = (DateFormat)hashMap2.get(str);
			}
			else
			{
				hashMap2 = new HashMap();
				hashMap.put(l, hashMap2);
			}

			if (dateFormat == null)
			{
				var text = str.ToLower();
				if (text == "short")
				{
					dateFormat = DateFormat.getDateTimeInstance(3, 3, l);
				}
				else if (text == "medium")
				{
					dateFormat = DateFormat.getDateTimeInstance(2, 2, l);
				}
				else if (text == "long")
				{
					dateFormat = DateFormat.getDateTimeInstance(0, 0, l);
				}
				else
				{
					// This loop is the same replacement pass that ConvertPattern performs, written
					// inline.
					var text2 = str;
					var i = 0;
					while (true)
					{
						if (i >= patternReplacements.Length)
						{
							break;
						}

						if (text2.IndexOf(patternReplacements[i], StringComparison.Ordinal) != -1)
						{
							text2 = (string)FormulaComparer.ReplaceSubstringDefault(text2, patternReplacements[i], patternReplacements[i + 1], new Integer(0), new Integer(1));
						}

						i += 2;
					}

					dateFormat = new SimpleDateFormat(text2, l);
				}

				hashMap2.put(str, dateFormat);
			}

			return dateFormat;
		}

		/// <summary>
		/// Caches DecimalFormat objects per locale and string; keyword names map to fixed patterns,
		/// and any other string is used as a pattern itself.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 52, 130, 131, 113, 110, 100, 144,
			103, 170, 100, 131, 104, 105, 135, 137,
			103, 105, 111, 114, 111, 114, 111, 111,
			111, 111, 111, 175, 233, 69, 107
		})]
		internal static DecimalFormat GetDecimalFormat(string str, Locale l)
		{
			DecimalFormat decimalFormat = null;
			var hashMap = (HashMap)decimalFormats.get();
			var hashMap2 = (HashMap)hashMap.get(l);
			if (hashMap2 != null)
			{
				decimalFormat = (DecimalFormat)hashMap2.get(str);
			}
			else
			{
				hashMap2 = new HashMap();
				hashMap.put(l, hashMap2);
			}

			// A hit returns the stored instance, so changes a caller makes to it are seen by later
			// calls on this thread.
			if (decimalFormat != null)
			{
				return decimalFormat;
			}

			var numberFormat = NumberFormat.getInstance(l);
			// Uses the locale's NumberFormat when it is a DecimalFormat, which keeps that locale's
			// symbols; otherwise it uses a DecimalFormat for the default locale.
			var decimalFormat2 = (numberFormat is DecimalFormat) ? ((DecimalFormat)numberFormat) : new DecimalFormat();
			// A null str leaves the locale's default pattern in place and is cached under the null
			// key, which HashMap allows.
			if (str != null)
			{
				var text = str.ToLower();
				if (text == "integer")
				{
					decimalFormat2.applyPattern("0");
				}
				else if (text == "decimal")
				{
					decimalFormat2.applyPattern("########0.00");
				}
				else if (text == "percent")
				{
					decimalFormat2.applyPattern("##0%");
				}
				else if (text == "scientific")
				{
					decimalFormat2.applyPattern("0.###E0");
				}
				else if (text == "engineer")
				{
					decimalFormat2.applyPattern("##0.#####E0");
				}
				else
				{
					// applyPattern throws IllegalArgumentException for a malformed pattern; the
					// entry is then never stored, so the same string fails again on each call.
					decimalFormat2.applyPattern(str);
				}
			}

			hashMap2.put(str, decimalFormat2);
			return decimalFormat2;
		}

		/// <summary>
		/// The fixed-style getters below share one shape: one map per style, keyed only by locale
		/// and filled on first use; style 3 is DateFormat.SHORT and 2 is MEDIUM.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 120, 130, 113, 105, 100, 105, 106,
			131
		})]
		public static DateFormat GetShortDateFormat(Locale l)
		{
			var hashMap = (HashMap)shortDateFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getDateInstance(3, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 113, 105, 100, 105, 106,
			131
		})]
		internal static DateFormat GetShortTimeFormat(Locale l)
		{
			var hashMap = (HashMap)shortTimeFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getTimeInstance(3, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 66, 113, 105, 100, 105, 106,
			131
		})]
		internal static DateFormat GetMediumTimeFormat(Locale l)
		{
			var hashMap = (HashMap)mediumTimeFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getTimeInstance(2, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		/// <summary>
		/// Styles 3 and 3 give a short date with a short time.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 113, 105, 100, 106, 106,
			131
		})]
		public static DateFormat GetShortDateTimeFormat(Locale l)
		{
			var hashMap = (HashMap)shortDateTimeFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getDateTimeInstance(3, 3, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		/// <summary>
		/// Styles 3 and 2 give a short date with a medium time.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 103, 130, 113, 105, 100, 106, 106,
			131
		})]
		internal static DateFormat GetShortDateMediumTimeFormat(Locale l)
		{
			var hashMap = (HashMap)shortDateMediumTimeFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getDateTimeInstance(3, 2, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 113, 105, 100, 106, 106,
			131
		})]
		public static DateFormat GetMediumDateTimeFormat(Locale l)
		{
			var hashMap = (HashMap)mediumDateTimeFormats.get();
			var obj = hashMap.get(l);
			if (obj == null)
			{
				var dateFormat = DateFormat.getDateTimeInstance(2, 2, l);
				hashMap.put(l, dateFormat);
				return dateFormat;
			}

			return (DateFormat)obj;
		}

		/// <summary>
		/// Walks patternReplacements two entries at a time: entry i is the text to find and entry i
		/// + 1 its substitute, so the eight entries give four pairs at i = 0, 2, 4 and 6. The pairs
		/// are tried in array order. FormulaComparer.ReplaceSubstringDefault is called only when
		/// the text occurs, and each pair works on the output of the one before it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 89, 130, 99, 140, 111, 101, byte.MaxValue,
			10, 60, 231, 71
		})]
		private static string ConvertPattern(string str)
		{
			var text = str;
			var i = 0;
			while (true)
			{
				if (i >= patternReplacements.Length)
				{
					break;
				}

				// An ordinal search keeps the match exact and independent of culture.
				if (text.IndexOf(patternReplacements[i], StringComparison.Ordinal) != -1)
				{
					text = (string)FormulaComparer.ReplaceSubstringDefault(text, patternReplacements[i], patternReplacements[i + 1], new Integer(0), new Integer(1));
				}

				i += 2;
			}

			return text;
		}

		/// <summary>
		/// Creates every cache holder before any getter can run; each holder then gives each thread
		/// its own HashMap on first get.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 108, 108, 108, 108, 108,
			108, 108, 108, 236, 70, 108, 108, 108,
			172
		})]
		static FormatCache()
		{
			calendars = new HashMapThreadLocal(null);
			mediumDateTimeFormats = new HashMapThreadLocal(null);
			shortDateFormats = new HashMapThreadLocal(null);
			shortTimeFormats = new HashMapThreadLocal(null);
			mediumTimeFormats = new HashMapThreadLocal(null);
			shortDateTimeFormats = new HashMapThreadLocal(null);
			shortDateMediumTimeFormats = new HashMapThreadLocal(null);
			currencyFormats = new HashMapThreadLocal(null);
			numberFormats = new HashMapThreadLocal(null);
			namedDateFormats = new HashMapThreadLocal(null);
			namedTimeFormats = new HashMapThreadLocal(null);
			dateTimeFormats = new HashMapThreadLocal(null);
			decimalFormats = new HashMapThreadLocal(null);
			// Each longer key comes before the shorter key it contains, "dddd" before "ddd" and
			// "tt" before "t", so the longer key is tried first.
			patternReplacements = new string[]
			{
				"dddd", "EEEE", "ddd", "EEE", "tt", "a", "t", "a"
			};
		}

		/// <summary>
		/// Maps Locale to Calendar for each thread; the Signature attribute records the element
		/// types that the raw ThreadLocal field type does not show.
		/// </summary>
		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/util/Calendar;>;>;")]
		private static ThreadLocal calendars;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal mediumDateTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal shortDateFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal shortTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal mediumTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal shortDateTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/DateFormat;>;>;")]
		private static ThreadLocal shortDateMediumTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/NumberFormat;>;>;")]
		private static ThreadLocal currencyFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/text/NumberFormat;>;>;")]
		private static ThreadLocal numberFormats;

		/// <summary>
		/// Maps each Locale to an inner map from name or pattern to DateFormat, one outer map per
		/// thread.
		/// </summary>
		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/util/HashMap<Ljava/lang/String;Ljava/text/DateFormat;>;>;>;")]
		private static ThreadLocal namedDateFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/util/HashMap<Ljava/lang/String;Ljava/text/DateFormat;>;>;>;")]
		private static ThreadLocal namedTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/util/HashMap<Ljava/lang/String;Ljava/text/DateFormat;>;>;>;")]
		private static ThreadLocal dateTimeFormats;

		[Signature("Ljava/lang/ThreadLocal<Ljava/util/HashMap<Ljava/util/Locale;Ljava/util/HashMap<Ljava/lang/String;Ljava/text/DecimalFormat;>;>;>;")]
		private static ThreadLocal decimalFormats;

		/// <summary>
		/// Holds the find and substitute pairs read by ConvertPattern and GetDateTimeFormat; its
		/// length must stay even, since both loops read index i + 1.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] patternReplacements;

		/// <summary>
		/// Its initial value for each thread is an empty HashMap from CreateMap, so get does not
		/// return null and callers can cast and use the map directly.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		[Signature("<T:Ljava/util/HashMap<**>;>Ljava/lang/ThreadLocal<TT;>;")]
		internal class HashMapThreadLocal : ThreadLocal
		{
			[Signature("()TT;")]
			[LineNumberTable(417)]
			protected internal virtual HashMap CreateMap()
			{
				return new HashMap();
			}

			[Modifiers(Modifiers.Protected | Modifiers.Synthetic)]
			[LineNumberTable(409)]
			protected override object initialValue()
			{
				return CreateMap();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void WarmupHashMapCache()
			{
			}

			[LineNumberTable(409)]
			private HashMapThreadLocal()
				: base()
			{
			}

			/// <summary>
			/// Lets the static constructor reach the private constructor; it is always called with
			/// a null tag, which the body ignores.
			/// </summary>
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(409)]
			internal HashMapThreadLocal(ConstructorTag tag)
				: this()
			{
			}
		}

		/// <summary>
		/// Has no members and serves only as the parameter type of the constructor above.
		/// </summary>
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[SpecialName]
		internal class ConstructorTag : java.lang.Object
		{
		}
	}
}
