/*
 * Orders report row values, comparing strings with a per-thread java.text.Collator set up from the
 * collation config or from a plugin, and, for weights of 16 and above, in a natural order where
 * embedded numbers compare by value. Each thread lazily builds a CollatorState (locale plus
 * collator) through the static threadStore ThreadLocal. When the collation config reports a
 * change, that ThreadLocal is replaced, so every thread rebuilds its state on next use.
 * SortKeyBase values use their own comparison, EmptyMarker values compare themselves, and other
 * non-string values go to FormulaComparer.
 */
using System;
namespace cytanor.report.rowsource
{
	public class CollatingComparer : global::java.lang.Object, global::java.util.Comparator
	{
		static CollatingComparer()
		{
			// The config must exist before any state is built, because BuildState reads the three
			// registered keys from it.
			global::cytanor.report.rowsource.CollatingComparer.config = new global::cytanor.report.rowsource.CollatingComparer.CollationConfig();
			global::cytanor.report.rowsource.CollatingComparer.config.init(new global::cytanor.config.ConfigKey[]{cytanor.config.ConfigKey.COLLATION_LOCALE, cytanor.config.ConfigKey.COLLATION_STRENGTH, cytanor.config.ConfigKey.COLLATION_DEFAULTCOLLATION});
		}
		
		/// <summary>
		/// Equality follows comparison, not String.equals: with a collator the two strings only
		/// need to collate equal. A SortKeyBase on either side decides through its own equals.
		/// </summary>
		public static bool AreEqual(object obj1, object obj2)
		{
			if (obj1 is global::cytanor.report.rowsource.SortKeyBase)
				return global::java.lang.Object.instancehelper_equals(obj1, obj2);
			if (obj2 is global::cytanor.report.rowsource.SortKeyBase)
				return global::java.lang.Object.instancehelper_equals(obj2, obj1);
			return global::cytanor.report.rowsource.CollatingComparer.CompareRaw(obj1, obj2) != 0?false:true;
		}
		
		/// <summary>
		/// Mirrors CompareWeighted's rules for each side: when only the right side is a
		/// SortKeyBase, its result is negated so the sign still reads as left compared with right.
		/// The weight i is passed to SortKeyBase and MapCompareResult unchanged.
		/// </summary>
		public static int CompareWeighted(object obj1, object obj2, int i)
		{
			if (obj1 is global::cytanor.report.rowsource.SortKeyBase)
				return ((global::cytanor.report.rowsource.SortKeyBase) obj1).CompareValue(obj2, i);
			if (obj2 is global::cytanor.report.rowsource.SortKeyBase)
				return -1 * ((global::cytanor.report.rowsource.SortKeyBase) obj2).CompareValue(obj1, i);
			// Natural comparison here gets no cache, so both strings are split into SortKeys again
			// on every call; CompareWeightedCached reuses them.
			if (i >= 16 && obj1 is string && obj2 is string)
				return global::cytanor.report.rowsource.CollatingComparer.CompareNatural((string) obj1, (string) obj2, i, null);
			return global::cytanor.report.rowsource.SortKeyBase.MapCompareResult(i) * global::cytanor.report.rowsource.CollatingComparer.CompareRaw(obj1, obj2);
		}
		
		public CollatingComparer()
		{
		}
		
		public static int CompareStrings(string str1, string str2)
		{
			return global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator((global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.threadStore.get()).compare(str1, str2);
		}
		
		/// <summary>
		/// Uses the collation key's hash when a collator is present, so strings that collate equal
		/// hash the same. Without one, it upper-cases and then lower-cases in the thread locale,
		/// folding case before hashing.
		/// </summary>
		public static int GetCollationHash(string str)
		{
			global::cytanor.report.rowsource.CollatingComparer.CollatorState state = (global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.threadStore.get();
			if (global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator(state) != null)
				return global::java.lang.Object.instancehelper_hashCode(global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator(state).getCollationKey(str));
			return global::java.lang.String.instancehelper_hashCode(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_toUpperCase(str, global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetLocale(state)), global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetLocale(state)));
		}
		
		internal static global::cytanor.report.rowsource.CollatingComparer.CollatorState GetThreadState()
		{
			return global::cytanor.report.rowsource.CollatingComparer.BuildState();
		}
		
		/// <summary>
		/// EmptyMarker is checked on both sides, and its result is negated when it is on the right,
		/// the same pattern as SortKeyBase above.
		/// </summary>
		private static int CompareRaw(object obj1, object obj2)
		{
			if (obj1 is string && obj2 is string)
				return global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator((global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.threadStore.get()).compare((string) obj1, (string) obj2);
			if (obj1 is global::cytanor.report.rowsource.EmptyMarker)
				return ((global::cytanor.report.rowsource.EmptyMarker) obj1).compareTo(obj2);
			if (obj2 is global::cytanor.report.rowsource.EmptyMarker)
				return -1 * ((global::cytanor.report.rowsource.EmptyMarker) obj2).compareTo(obj1);
			return global::cytanor.report.formula.FormulaComparer.CompareValues(obj1, obj2);
		}
		
		/// <summary>
		/// Builds the per-thread state in three tiers: a plugin collator if one is registered, then
		/// a configured locale and strength, then the default locale with the case-insensitive
		/// collator.
		/// </summary>
		private static global::cytanor.report.rowsource.CollatingComparer.CollatorState BuildState()
		{
			global::cytanor.report.rowsource.CollatingComparer.CollatorState state = new global::cytanor.report.rowsource.CollatingComparer.CollatorState(null);
			global::java.util.List plugins = global::cytanor.plugin.ServerPluginManager.getInstance().get(global::ikvm.@internal.ClassLiteral<global::java.text.Collator>.Value);
			if (plugins.size() > 0)
			{
				global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetLocale(state, global::java.util.Locale.getDefault());
				// The plugin collator is cloned, so each thread gets its own instance rather than
				// sharing the registered one.
				global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetCollator(state, (global::java.text.Collator) ((global::java.text.Collator) plugins.get(0)).clone());
				return state;
			}
			string localeName = (string) global::cytanor.report.rowsource.CollatingComparer.config.get(cytanor.config.ConfigKey.COLLATION_LOCALE);
			string strengthName = (string) global::cytanor.report.rowsource.CollatingComparer.config.get(cytanor.config.ConfigKey.COLLATION_STRENGTH);
			bool useDefaultCollation = ((global::java.lang.Boolean) global::cytanor.report.rowsource.CollatingComparer.config.get(cytanor.config.ConfigKey.COLLATION_DEFAULTCOLLATION)).booleanValue();
			// The configured locale is used only when a name is set and default collation is off;
			// otherwise control falls through to the default tier at the end.
			if (localeName != null && !useDefaultCollation)
			{
				// The name is read by fixed positions: "de_AT" gives language "de" and country
				// "AT". A shorter name such as "fr" keeps the default locale's country.
				if (global::java.lang.String.instancehelper_length(localeName) >= 2)
				{
					string language = global::java.lang.String.instancehelper_substring(localeName, 0, 2);
					string country = global::java.lang.String.instancehelper_length(localeName) < 5 ? global::java.util.Locale.getDefault().getCountry() : global::java.lang.String.instancehelper_substring(localeName, 3, 5);
					global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetLocale(state, new global::java.util.Locale(language, country));
				}
				else
				{
					global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetLocale(state, global::java.util.Locale.US);
				}
				// String.valueOf turns a missing strength into the text "null", which matches no
				// case, so it falls to PRIMARY like any unknown name.
				string strength = global::java.lang.String.valueOf(strengthName);
				int collatorStrength;
				switch (strength)
				{
				case "SECONDARY":
					{
						collatorStrength = global::java.text.Collator.SECONDARY;
						break;
					}
				
				case "TERTIARY":
					{
						collatorStrength = global::java.text.Collator.TERTIARY;
						break;
					}
				
				case "IDENTICAL":
					{
						collatorStrength = global::java.text.Collator.IDENTICAL;
						break;
					}
				
				default:
					{
						collatorStrength = global::java.text.Collator.PRIMARY;
						break;
					}
				
				}
				global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetCollator(state, global::cytanor.report.formula.FormulaComparer.GetCollator(global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetLocale(state)));
				// Strength is applied after the locale collator is fetched; PRIMARY ignores case
				// and accent differences, while IDENTICAL distinguishes the most.
				global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator(state).setStrength(collatorStrength);
				return state;
			}
			global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetLocale(state, global::java.util.Locale.getDefault());
			global::cytanor.report.rowsource.CollatingComparer.CollatorState.SetCollator(state, global::cytanor.report.formula.FormulaComparer.GetCaseInsensitiveCollator());
			return state;
		}
		
		private static int CompareNatural(string str1, string str2, int i, global::java.util.Map cache)
		{
			global::cytanor.report.rowsource.CollatingComparer.SortKey first = global::cytanor.report.rowsource.CollatingComparer.GetSortKey(str1, cache);
			global::cytanor.report.rowsource.CollatingComparer.SortKey second = global::cytanor.report.rowsource.CollatingComparer.GetSortKey(str2, cache);
			// Returns the SortKey part comparison, with its sign adjusted by MapCompareResult for
			// the weight i.
			return global::cytanor.report.rowsource.SortKeyBase.MapCompareResult(i) * first.CompareParts(second);
		}
		
		private static global::cytanor.report.rowsource.CollatingComparer.SortKey GetSortKey(string str, global::java.util.Map cache)
		{
			// Null and empty strings are not cached; each call gets a new SortKey(""), so null and
			// "" sort as equal.
			global::cytanor.report.rowsource.CollatingComparer.SortKey cached = cache == null?null:(global::cytanor.report.rowsource.CollatingComparer.SortKey) cache.get(str);
			if (cached != null)
				return cached;
			if (str == null || global::java.lang.String.instancehelper_length(str) == 0)
				return new global::cytanor.report.rowsource.CollatingComparer.SortKey("");
			global::cytanor.report.rowsource.CollatingComparer.SortKey key = new global::cytanor.report.rowsource.CollatingComparer.SortKey(str);
			// Without a caller cache, the key goes into a new map that is dropped right away, so
			// nothing is kept between calls.
			global::java.util.Map target = cache == null?new global::java.util.HashMap():cache;
			target.put(str, key);
			return key;
		}
		
		/// <summary>
		/// Comparator entry point; it always uses weight 0, so natural number ordering never
		/// applies through this path.
		/// </summary>
		public virtual int compare(object o1, object o2)
		{
			return global::cytanor.report.rowsource.CollatingComparer.CompareWeighted(o1, o2, 0);
		}
		
		/// <summary>
		/// Same dispatch as CompareWeighted, but natural comparisons reuse SortKeys from this
		/// instance's keyCache. Entries are keyed by string and are never removed here.
		/// </summary>
		public virtual int CompareWeightedCached(object obj1, object obj2, int i)
		{
			if (obj1 is global::cytanor.report.rowsource.SortKeyBase)
				return ((global::cytanor.report.rowsource.SortKeyBase) obj1).CompareValue(obj2, i);
			if (obj2 is global::cytanor.report.rowsource.SortKeyBase)
				return -1 * ((global::cytanor.report.rowsource.SortKeyBase) obj2).CompareValue(obj1, i);
			if (i >= 16 && obj1 is string && obj2 is string)
			{
				if (this.keyCache == null)
					this.keyCache = new global::java.util.HashMap();
				return global::cytanor.report.rowsource.CollatingComparer.CompareNatural((string)obj1, (string)obj2, i, this.keyCache);
			}
			return global::cytanor.report.rowsource.SortKeyBase.MapCompareResult(i) * global::cytanor.report.rowsource.CollatingComparer.CompareRaw(obj1, obj2);
		}
		
		/// <summary>
		/// SortKey and its methods reach the thread state through this accessor, so they follow any
		/// ThreadLocal installed by SetThreadStore.
		/// </summary>
		internal static global::cytanor.report.rowsource.CollatingComparer.CollatorThreadLocal GetThreadStore()
		{
			return global::cytanor.report.rowsource.CollatingComparer.threadStore;
		}
		
		internal static global::cytanor.report.rowsource.CollatingComparer.CollatorThreadLocal SetThreadStore(global::cytanor.report.rowsource.CollatingComparer.CollatorThreadLocal store)
		{
			return global::cytanor.report.rowsource.CollatingComparer.threadStore = store;
		}
		
		/// <summary>
		/// These Comparator methods forward to java.util.Comparator's default implementations with
		/// this comparer as the receiver.
		/// </summary>
		public virtual global::java.util.Comparator thenComparing(global::java.util.Comparator u)
		{
			return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, u);
		}
		
		public virtual global::java.util.Comparator reversed()
		{
			return global::java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
		}
		
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function u, global::java.util.Comparator v)
		{
			return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, u, v);
		}
		
		public virtual global::java.util.Comparator thenComparing(global::java.util.function.Function u)
		{
			return global::java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, u);
		}
		
		public virtual global::java.util.Comparator thenComparingInt(global::java.util.function.ToIntFunction u)
		{
			return global::java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, u);
		}
		
		public virtual global::java.util.Comparator thenComparingLong(global::java.util.function.ToLongFunction u)
		{
			return global::java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, u);
		}
		
		public virtual global::java.util.Comparator thenComparingDouble(global::java.util.function.ToDoubleFunction u)
		{
			return global::java.util.Comparator.__nf585929e0bbd59de4c59f838(this, u);
		}
		
		bool global::java.util.Comparator.equals(object u)
		{
			return this.equals(u);
		}
		
		/// <summary>
		/// Its initialValue runs BuildState once per thread on the first get(), so settings are
		/// read lazily and kept per thread until the ThreadLocal is replaced.
		/// </summary>
		internal class CollatorThreadLocal : global::java.lang.ThreadLocal
		{
			private CollatorThreadLocal()
			{
			}
			
			protected internal virtual global::cytanor.report.rowsource.CollatingComparer.CollatorState CreateState()
			{
				return global::cytanor.report.rowsource.CollatingComparer.GetThreadState();
			}
			
			protected override object initialValue()
			{
				return this.CreateState();
			}
			
			internal CollatorThreadLocal(global::cytanor.report.rowsource.CollatingComparer.CollationConfig owner) : this()
			{
			}
		}
		
		/// <summary>
		/// Splits a string into alternating text and number parts that always begin with text:
		/// texts[k] is part 2k and numbers[k] is part 2k+1. texts has the same length as numbers or
		/// one more.
		/// </summary>
		public class SortKey : global::java.lang.Object, global::java.lang.Comparable
		{
			private string[] texts;
			
			private double[] numbers;
			
			private int hash;
			
			public SortKey(string str)
			{
				this.texts = new string[]{str};
				this.numbers = new double[0];
				if (str == null || global::java.lang.String.instancehelper_length(str) == 0)
				{
					this.texts = new string[]{str};
					this.numbers = new double[0];
					return;
				}
				int hasNumber = 0;
				int pos;
				for (pos = 0; pos < global::java.lang.String.instancehelper_length(str); pos++)
				{
					int ch = global::java.lang.String.instancehelper_charAt(str, pos);
					// Characters 43 to 57 except 47 are '+', ',', '-', '.' and the digits, the
					// characters at which a number may start.
					if (ch >= 43 && ch <= 57 && ch != 47)
					{
						hasNumber = 1;
						break;
					}
				}
				// A string with none of those characters stays a single text part, and no number
				// format is looked up.
				if (hasNumber == 0)
				{
					this.texts = new string[]{str};
					this.numbers = new double[0];
					return;
				}
				// Numbers are parsed with the thread locale's format, so separators follow that
				// locale.
				global::java.text.NumberFormat format = global::cytanor.report.formula.FormatCache.GetNumberFormat(global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetLocale((global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.GetThreadStore().get()));
				global::java.text.ParsePosition position = new global::java.text.ParsePosition(0);
				global::java.util.ArrayList textParts = new global::java.util.ArrayList();
				global::java.util.ArrayList numberParts = new global::java.util.ArrayList();
				int textStart = 0;
				int index;
				for (index = 0; index < global::java.lang.String.instancehelper_length(str); index++)
				{
					int ch = global::java.lang.String.instancehelper_charAt(str, index);
					if (ch >= 43 && ch <= 57 && ch != 47)
					{
						position.setIndex(index);
						global::java.lang.Number number = format.parse(str, position);
						// NumberFormat.parse leaves the index unchanged when nothing parses, so an
						// unparsable candidate stays part of the current text. For "Item 10b" the
						// parse at index 5 reads 10 and stops at 7, giving texts "Item " and "b"
						// with number 10.
						if (position.getIndex() != index)
						{
							((global::java.util.List) textParts).add(global::java.lang.String.instancehelper_substring(str, textStart, index));
							((global::java.util.List) numberParts).add(number);
							textStart = position.getIndex();
							index = textStart;
						}
					}
				}
				// Text after the last number becomes the final text part; if the string ends in a
				// number, texts and numbers have equal length.
				if (textStart < global::java.lang.String.instancehelper_length(str))
					((global::java.util.List) textParts).add(global::java.lang.String.instancehelper_substring(str, textStart, global::java.lang.String.instancehelper_length(str)));
				this.texts = (string[]) ((global::java.util.List) textParts).toArray(new string[((global::java.util.List) textParts).size()]);
				this.numbers = new double[((global::java.util.List) numberParts).size()];
				int i;
				for (i = 0; i < ((global::java.util.List) numberParts).size(); i++)
					this.numbers[i] = ((global::java.lang.Number) ((global::java.util.List) numberParts).get(i)).doubleValue();
			}
			
			/// <summary>
			/// Compares part by part up to the shorter key's part count: texts by the thread
			/// collator and numbers by value. "Item 9" against "Item 10" has equal text, then 9 is
			/// less than 10, so it returns a negative result where plain character order would put
			/// "Item 10" first.
			/// </summary>
			public virtual int CompareParts(global::cytanor.report.rowsource.CollatingComparer.SortKey other)
			{
				global::java.text.Collator collator = global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetCollator((global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.GetThreadStore().get());
				int count = global::System.Math.Min(this.texts.Length + this.numbers.Length, other.texts.Length + other.numbers.Length);
				int part;
				for (part = 0; part < count; part++)
				{
					if (0 == part % 2)
					{
						string text = this.texts[part / 2];
						string otherText = other.texts[part / 2];
						if (text == null || otherText == null)
						{
							// A null text sorts before any non-null text, and two nulls are equal
							// at this part.
							return text != null?1:(otherText != null?-1:0);
						}
						int result = ((global::java.util.Comparator) collator).compare(text, otherText);
						if (result != 0)
						{
							return result;
						}
					}
					else
					{
						int result = global::java.lang.Double.compare(this.numbers[part / 2], other.numbers[part / 2]);
						if (result != 0)
						{
							return result;
						}
					}
				}
				// When all shared parts are equal, the key with fewer parts sorts first, so "Item
				// " comes before "Item 10".
				return global::java.lang.Integer.compare(this.texts.Length + this.numbers.Length, other.texts.Length + other.numbers.Length);
			}
			
			public override int hashCode()
			{
				// Zero means the hash is not computed yet. A true sum of zero is computed again
				// each time, which gives the same result because the sum restarts from the stored
				// zero.
				if (this.hash != 0)
					return this.hash;
				string[] parts = this.texts;
				int textCount = parts.Length;
				int i;
				for (i = 0; i < textCount; i++)
				{
					string text = parts[i];
					// Text hashes use String.hashCode, not the collator, and numbers use the same
					// bit folding as Double.hashCode.
					this.hash += global::java.lang.String.instancehelper_hashCode(text);
				}
				double[] values = this.numbers;
				int numberCount = values.Length;
				int j;
				for (j = 0; j < numberCount; j++)
				{
					double value = values[j];
					long bits = global::java.lang.Double.doubleToLongBits(value);
					this.hash += (int) (bits ^ bits >> 32);
				}
				return this.hash;
			}
			
			public override bool equals(object obj)
			{
				if (!(obj is global::cytanor.report.rowsource.CollatingComparer.SortKey))
					return false;
				// Equal means CompareParts returns zero under the current thread's collator, not
				// identical text.
				return this.CompareParts((global::cytanor.report.rowsource.CollatingComparer.SortKey) obj) != 0?false:true;
			}
			
			/// <summary>
			/// Rebuilds the string from its parts, formatting numbers with the thread locale's
			/// format, so the output can differ from the string the key was built from.
			/// </summary>
			public override string toString()
			{
				global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
				global::java.text.NumberFormat format = global::cytanor.report.formula.FormatCache.GetNumberFormat(global::cytanor.report.rowsource.CollatingComparer.CollatorState.GetLocale((global::cytanor.report.rowsource.CollatingComparer.CollatorState) global::cytanor.report.rowsource.CollatingComparer.GetThreadStore().get()));
				int count = this.texts.Length + this.numbers.Length;
				int part;
				for (part = 0; part < count; part++)
				{
					if (0 == part % 2)
					{
						builder.append(this.texts[part / 2]);
					}
					else
					{
						builder.append(format.format(this.numbers[part / 2]));
					}
				}
				return builder.toString();
			}
			
			public virtual int compareTo(object obj)
			{
				// The argument is expected to be another SortKey; it is cast without a check.
				return this.CompareParts((global::cytanor.report.rowsource.CollatingComparer.SortKey) obj);
			}
			
			int global::System.IComparable.CompareTo(object u)
			{
				return this.compareTo(u);
			}
		}
		
		/// <summary>
		/// Holds one thread's collator and locale; the static accessors let the outer class read
		/// and set them.
		/// </summary>
		internal class CollatorState : global::java.lang.Object
		{
			private global::java.text.Collator collator;
			
			private global::java.util.Locale locale;
			
			internal CollatorState(global::cytanor.report.rowsource.CollatingComparer.CollationConfig owner) : this()
			{
			}
			
			internal static global::java.util.Locale GetLocale(global::cytanor.report.rowsource.CollatingComparer.CollatorState state)
			{
				return state.locale;
			}
			
			internal static global::java.text.Collator SetCollator(global::cytanor.report.rowsource.CollatingComparer.CollatorState state, global::java.text.Collator c)
			{
				return state.collator = c;
			}
			
			internal static global::java.util.Locale SetLocale(global::cytanor.report.rowsource.CollatingComparer.CollatorState state, global::java.util.Locale l)
			{
				return state.locale = l;
			}
			
			internal static global::java.text.Collator GetCollator(global::cytanor.report.rowsource.CollatingComparer.CollatorState state)
			{
				return state.collator;
			}
			
			private CollatorState()
			{
			}
		}
		
		internal sealed class CollationConfig : global::cytanor.config.ConfigValues
		{
			internal CollationConfig()
			{
			}
			
			/// <summary>
			/// Installs a new ThreadLocal so each thread rebuilds its collator from the updated
			/// settings on its next access; earlier per-thread states are no longer reached through
			/// threadStore.
			/// </summary>
			protected internal override void changed()
			{
				global::cytanor.report.rowsource.CollatingComparer.SetThreadStore(new global::cytanor.report.rowsource.CollatingComparer.CollatorThreadLocal(null));
			}
		}
		
		/// <summary>
		/// Created on first natural comparison in CompareWeightedCached and kept for the life of
		/// this comparer.
		/// </summary>
		private global::java.util.Map keyCache;
		
		/// <summary>
		/// Replaced as a whole by CollationConfig.changed, rather than updated thread by thread.
		/// </summary>
		private static global::cytanor.report.rowsource.CollatingComparer.CollatorThreadLocal threadStore;
		
		private static global::cytanor.config.ConfigValues config;
	}
}
