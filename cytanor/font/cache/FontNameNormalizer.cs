/*
 * Turns a font name and style into a lower-case lookup key that ends with the style digit 0..3.
 * For plain style the key is simply the lowered name followed by '0'. For bold or italic,
 * StripStyleKeywords removes one bold word and one italic word from the name and ORs the styles
 * they imply into the digit. That result is memoized in a static map, and each read or write of
 * the map is done under a lock on it.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
namespace cytanor.font.cache
{
	[SourceFile("SourceFile")]
	public class FontNameNormalizer : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[][] styleKeywords;

		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private static java.util.HashMap normalizedNames;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void RunClassInit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 66, 101, 152, 100, 170, 114, 100, 163,
			105, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string NormalizeFontName(string fontName, int style)
		{
			int styleBits = style & 3;
			// The memo key keeps the caller's casing, so names that differ only in case are
			// computed and stored separately.
			string key = new java.lang.StringBuilder().append(fontName).append(styleBits).toString();
			// Plain style skips keyword stripping, so 'Arial Bold' with style 0 gives 'arial
			// bold0' and not 'arial1'.
			if (styleBits == 0)
			{
				return java.lang.String.instancehelper_toLowerCase(key);
			}

			string cached;
			// The lookup and the store take the lock separately, so two threads can both compute
			// the same name; both then store the same result.
			lock (normalizedNames)
			{
				cached = (string)normalizedNames.get(key);
			}
			if (cached != null)
			{
				return cached;
			}

			string normalized = StripStyleKeywords(fontName, styleBits);
			lock (normalizedNames)
			{
				normalizedNames.put(key, normalized);
			}
			return normalized;
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 99, 111, 99, 99, 112, 118, 115,
			227, 61, 233, 70, 101, 122, 119, 231, 52, 234,
			79, 123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string StripStyleKeywords([DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string fontName, int style)
		{
			// foundStyle adds group + 1 for each group that matches, which is 1 for a bold word
			// and 2 for an italic word.
			int foundStyle = 0;
			int group = 0;
			int start;
			int end;
			int keyword;
			while (true)
			{
				if (group >= styleKeywords.Length)
				{
					break;
				}

				start = -1;
				end = -1;
				keyword = 0;
				while (true)
				{
					if (keyword >= styleKeywords[group].Length)
					{
						break;
					}

					// Only the first keyword in the group's list that occurs is used, and only its
					// first occurrence is removed.
					if ((start = java.lang.String.instancehelper_indexOf(fontName, styleKeywords[group][keyword])) != -1)
					{
						end = start + java.lang.String.instancehelper_length(styleKeywords[group][keyword]);
						break;
					}

					keyword++;
				}

				if (start != -1)
				{
					// Both sides are trimmed and joined without a space; for example, 'Times New
					// Roman Bold Italic' becomes 'Times New RomanItalic' and then 'Times New
					// Roman', with foundStyle 3.
					fontName = new java.lang.StringBuilder().append(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(fontName, 0, start))).append(java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(fontName, end))).toString();
					foundStyle += group + 1;
				}

				group++;
			}

			// The two style values are ORed, so style 2 combined with a found bold word gives 3;
			// the result is 'times new roman3' in the example above.
			string result = new java.lang.StringBuilder().append(fontName).append(style | foundStyle).toString();
			return java.lang.String.instancehelper_toLowerCase(result);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 98, 255, 119, 73
		})]
		static FontNameNormalizer()
		{
			// Group order matters: index 0 gives bit 1 (bold) and index 1 gives bit 2 (italic).
			// Matching is case-sensitive, so one word appears in two casings, and ' Negrita'
			// includes its leading space.
			styleKeywords = new string[][]
			{
				new string[]
				{
					"Bold", "Fett", "Negreta", "fed", " Negrita", "Lihavoitu", "Gras"
				},
				new string[]
				{
					"Italic", "Cursiva", "kurzíva", "kursiv", "Kursiv", "Kursivoitu", "Italique", "Corsivo"
				}
			};
			normalizedNames = new java.util.HashMap();
		}
	}
}
