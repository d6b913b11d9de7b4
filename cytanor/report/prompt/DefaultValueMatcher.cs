/*
 * Decides which dynamic default values of a prompt field to offer for an optional filter string,
 * and builds a LocalizedKey for each accepted value. The constructor sets the matching strategy
 * once, from the field's value type and description-only flag: digit comparison, lowercase text
 * comparison, or comparison of numeric parts for date and time values. MatchDefaultKey checks each
 * value's type and builds its display text through a detached field element. It then tries the
 * configured strategies in turn and returns null when none matches. All state is set in the
 * constructor, so one instance serves one filter.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.config.structure.model;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.prompt;
using cytanor.report.util;
using java.util;
using java.util.function;
using java.util.regex;
using javax.annotation;
using IKVM.Attributes;

#pragma warning disable 1718

namespace cytanor.report.prompt
{
	
	internal class DefaultValueMatcher : global::java.lang.Object
	{
		
		/// <summary>
		/// Filter in the same form that valueNormalizer produces, either digits only or lowercase
		/// text.
		/// </summary>
		private string normalizedFilter;
		
		private string lowerCaseFilter;
		
		/// <summary>
		/// Prompt value type; its numbers choose the matching strategy in the constructor and the
		/// date split in SplitIntoParts.
		/// </summary>
		private int valueType;
		
		private bool descriptionOnly;
		
		private ReportRendererBase renderer;
		
		private FieldElement fieldElement;
		
		/// <summary>
		/// Applied to the raw value before comparing it with normalizedFilter; when it is null that
		/// step is skipped.
		/// </summary>
		[Signature("Ljava/util/function/Function<Ljava/lang/Object;Ljava/lang/String;>;")]
		private Function valueNormalizer;
		
		/// <summary>
		/// Non-null only when a non-empty filter was given; MatchDefaultKey accepts every value
		/// while it is null.
		/// </summary>
		[Signature("Ljava/util/function/Function<Ljava/lang/Object;Ljava/lang/String;>;")]
		private Function textNormalizer;
		
		private Pattern separatorPattern;
		
		/// <summary>
		/// Numeric pieces of the filter used for date and time matching; null when that strategy is
		/// off or the filter split into nothing.
		/// </summary>
		private string[] filterParts;
		
		[LineNumberTable(178)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Nonnull]
		internal virtual string FormatValue(object obj)
		{
			// Renders a value the way the detached field element shows it in the report, including
			// an empty result.
			return ElementUtil.ResolveValue(this.fieldElement, this.renderer, obj);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 95, 66, 105, 100, 131,
			112, 106, 104, 126, 3, 231,
			69, 227, 57, 234, 73
		})]
		private bool MatchesAllParts([javax.annotation.Nullable] object obj)
		{
			// Every filter part must occur as a substring of some value part, in any order.
			// Example: filter "2023/4" gives ["2023","4"] and the date 2023-04-15 gives
			// ["2023","4","15"], so the value matches.
			string[] array = this.SplitIntoParts(obj);
			if (array == null)
			{
				return false;
			}
			for (int i = 0; i < this.filterParts.Length; i++)
			{
				string text = this.filterParts[i];
				bool found = false;
				for (int j = 0; j < array.Length; j++)
				{
					string text2 = array[j];
					if (text2.Contains(text))
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 89, 66, 100, 131, 116, 127, 4, 138, 108, 104,
			159, 9, 106, 117, 113, 236, 61, 226, 69, 106, 117,
			113, 111, 111, 111, 236, 58, 226, 72, 106, 111, 111, 236,
			61, 226, 70
		})]
		[javax.annotation.Nullable]
		private string[] SplitIntoParts([javax.annotation.Nullable] object obj)
		{
			if (obj == null)
			{
				return null;
			}
			// Strings are split on every non-digit character, so "12:30" gives ["12","30"].
			if (obj.GetType() == typeof(string))
			{
				Pattern pattern = this.separatorPattern;
				global::java.lang.CharSequence input = global::java.lang.CharSequence.Cast(obj);
				string[] array = pattern.split(input);
				if (array.Length != 0)
				{
					return array;
				}
				return null;
			}
			else if (obj is Date)
			{
				// java.util.Date reports the year minus 1900 and a zero-based month, hence the
				// adjustments; the parts are not zero-padded.
				Date date = (Date)obj;
				int num = this.valueType;
				if (num == 9)
				{
					return new string[]
					{
						global::java.lang.Integer.toString(date.getYear() + 1900),
						global::java.lang.Integer.toString(date.getMonth() + 1),
						global::java.lang.Integer.toString(date.getDate())
					};
				}
				if (num == 10)
				{
					return new string[]
					{
						global::java.lang.Integer.toString(date.getHours()),
						global::java.lang.Integer.toString(date.getMinutes()),
						global::java.lang.Integer.toString(date.getSeconds())
					};
				}
				if (num == 15)
				{
					return new string[]
					{
						global::java.lang.Integer.toString(date.getYear() + 1900),
						global::java.lang.Integer.toString(date.getMonth() + 1),
						global::java.lang.Integer.toString(date.getDate()),
						global::java.lang.Integer.toString(date.getHours()),
						global::java.lang.Integer.toString(date.getMinutes()),
						global::java.lang.Integer.toString(date.getSeconds())
					};
				}
			}
			// Other types, and dates whose value type is none of the three handled, give null, so
			// MatchesAllParts fails.
			return null;
		}
		
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 100, 135, 109, 110, 111, 9, 231,
			69
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static string StripNonDigits(object obj)
		{
			// Null becomes an empty string, so the comparisons never receive null.
			if (obj == null)
			{
				return "";
			}
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.Object.instancehelper_toString(obj));
			// Walks from the end, so deleting a character never shifts a position that still has
			// to be checked.
			for (int i = stringBuilder.length() - 1; i >= 0; i--)
			{
				if (!global::java.lang.Character.isDigit(stringBuilder.charAt(i)))
				{
					stringBuilder.deleteCharAt(i);
				}
			}
			return stringBuilder.toString();
		}
		
		[LineNumberTable(74)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static string ToLowerText(object obj)
		{
			if (obj != null)
			{
				return global::java.lang.String.instancehelper_toLowerCase(global::java.lang.Object.instancehelper_toString(obj));
			}
			return "";
		}
		
		[LineNumberTable(new byte[]
		{
			159, 101, 130, 120
		})]
		[Nonnull]
		private LocalizedKey CreateKey(object obj, string str)
		{
			// A null value gets a fixed key instead of being passed to parsePrompt.
			string key = (obj != null) ? PromptUtils.parsePrompt(obj, this.valueType) : "formula:null";
			return new LocalizedKey(key, str);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 128, 162, 105, 109, 111, 114, 109, 141, 109, 141, 105, 194, 113,
			152, 108, 159, 25, 109, 109, 195, 241, 76, 120, 195, 113, 110, 195
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DefaultValueMatcher([Nonnull] PromptField pf, [javax.annotation.Nullable] string str, [Nonnull] Engine e)
		{
			this.renderer = ReportRuntimeSupport.GetEngineHolder(e);
			Section section = e.getArea(0).getSection(0);
			// The element is added to the first section of the first area and then removed,
			// leaving a detached element that FormatValue uses for rendering.
			this.fieldElement = section.addFieldElement(pf, 0, 0, 0, 0);
			section.remove(this.fieldElement);
			this.fieldElement.setCurrencySymbolType(0);
			this.valueType = pf.getValueType();
			this.descriptionOnly = pf.isDescriptionOnly();
			// With no filter both normalizers stay null, and MatchDefaultKey accepts every value
			// of the right type.
			if (StringFunctions.isEmpty(str))
			{
				return;
			}
			this.textNormalizer = new LowerCaseFunction();
			this.lowerCaseFilter = (string)this.textNormalizer.apply(str);
			// Description-only fields are compared on their display text alone.
			if (!this.descriptionOnly)
			{
				int num = this.valueType;
				// Types 6 and 7 compare digits, 9, 10 and 15 compare numeric parts, and 11
				// compares lowercase raw text; any other type uses the display text only.
				if (num != 6)
				{
					if (num != 7)
					{
						if (num != 9)
						{
							if (num != 10)
							{
								if (num != 11)
								{
									if (num != 15)
									{
										return;
									}
								}
								else
								{
									this.valueNormalizer = this.textNormalizer;
									this.normalizedFilter = this.lowerCaseFilter;
									return;
								}
							}
						}
						this.separatorPattern = Pattern.compile("[^\\d]");
						this.filterParts = this.SplitIntoParts(str);
						return;
					}
				}
				this.valueNormalizer = new DigitsFunction();
				// Example: filter "12-34" becomes "1234", which is found in a value whose digits
				// are "512345".
				this.normalizedFilter = (string)this.valueNormalizer.apply(str);
				// A filter with no digits, such as "abc", would give an empty string that every
				// value contains, so digit matching is turned off.
				if (this.normalizedFilter.Length == 0)
				{
					this.valueNormalizer = null;
				}
			}
		}
		
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 104, 116, 127, 22, 131, 136, 105, 145, 100,
			105, 105, 133, 159, 3, 99, 169, 105, 172, 127, 26, 140,
			127, 23, 172, 114, 172
		})]
		[Nonnull]
		internal virtual LocalizedKey MatchDefaultKey(DefaultValue dv)
		{
			object value = dv.getValue();
			// Values of the wrong type are logged and skipped.
			if (!PromptUtils.checkValueType(dv.getValue(), this.valueType))
			{
				BaseUtils.error("Dynamic default value '" + value + "' has not the correct data type for value type " + this.valueType);
				return null;
			}
			string text = dv.getDescription();
			string text2;
			// Display text is the description alone for description-only fields; otherwise it is
			// "formatted - description", or whichever of the two exists.
			if (this.descriptionOnly)
			{
				text2 = ((text == null) ? this.FormatValue(value) : text);
			}
			else if (text != null)
			{
				string str = this.FormatValue(value);
				if (StringFunctions.isEmpty(str))
				{
					text2 = text;
				}
				else
				{
					text2 = str + " - " + text;
				}
			}
			else
			{
				text2 = this.FormatValue(value);
			}
			if (this.textNormalizer == null)
			{
				return this.CreateKey(value, text2);
			}
			// Raw-value matching is tried first, then the lowercase display text, then the date
			// and time parts.
			if (this.valueNormalizer != null)
			{
				string value2 = (string)this.valueNormalizer.apply(value);
				if (value2.Contains(this.normalizedFilter))
				{
					return this.CreateKey(value, text2);
				}
			}
			string value3 = global::java.lang.String.instancehelper_toLowerCase((string)this.textNormalizer.apply(text2));
			if (value3.Contains(this.lowerCaseFilter))
			{
				return this.CreateKey(value, text2);
			}
			if (this.filterParts != null && this.MatchesAllParts(value))
			{
				return this.CreateKey(value, text2);
			}
			return null;
		}
		
		[SpecialName]
		private sealed class LowerCaseFunction : Function
		{
			
			internal LowerCaseFunction()
			{
			}
			
			/// <summary>
			/// Adapts ToLowerText to the Function interface so it can be stored as textNormalizer.
			/// </summary>
			public object apply(object value)
			{
				return DefaultValueMatcher.ToLowerText(value);
			}
			
			[SpecialName]
			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}
			
			[SpecialName]
			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}
		
		[SpecialName]
		private sealed class DigitsFunction : Function
		{
			
			internal DigitsFunction()
			{
			}
			
			/// <summary>
			/// Adapts StripNonDigits to the Function interface so it can be stored as
			/// valueNormalizer.
			/// </summary>
			public object apply(object value)
			{
				return DefaultValueMatcher.StripNonDigits(value);
			}
			
			[SpecialName]
			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}
			
			[SpecialName]
			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
