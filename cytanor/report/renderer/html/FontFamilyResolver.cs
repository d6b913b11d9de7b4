/*
 * Rewrites generic font names that follow font-family declarations in markup text into family
 * names installed on the local machine. The static constructor runs once, before any other member
 * is used, and fills resolvedFamilies by checking each group of candidate names against the
 * lowercased list of installed fonts. FindFamilyRanges scans a lowercased copy of the text and
 * records where a known alias starts and which of three groups it belongs to. ReplaceFontFamilies
 * then splices in the resolved names, using GetMatchedLength to measure how much text to cut.
 * FindResolvedFamily maps one whole alias string to its resolved family.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.image;
using java.lang;
using java.util;

namespace cytanor.report.renderer.html
{
	[SourceFile("SourceFile")]
	public class FontFamilyResolver : Object
	{
		/// <summary>
		/// Lowercase aliases, grouped by index modulo 3, so entry 3 ("sans serif") shares group 0
		/// with "sansserif".
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] aliases;

		/// <summary>
		/// Row j lists the names tried for group j in order of preference; the first is the
		/// fallback.
		/// </summary>
		private static string[][] familyCandidates;

		/// <summary>
		/// One name per alias group, filled by the static constructor and read by group index in
		/// every lookup.
		/// </summary>
		private static string[] resolvedFamilies;

		/// <summary>
		/// The body is empty, but because the type declares a static constructor, a call still
		/// forces the font lookup to run first.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void Initialize()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 98, 99, 104, 101, 137 })]
		internal static string FindResolvedFamily(string str)
		{
			string result = null;
			// The index returned is the alias group, not the alias position.
			int index = FindAliasIndex(str);
			if (index != -1)
			{
				// Example: "Sans Serif" lowercases to entry 3, which is group 0, so the result is
				// resolvedFamilies[0].
				result = resolvedFamilies[index];
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 104, 103, 113, 110, 104, 137, byte.MaxValue,
			34, 59, 234, 72
		})]
		internal static string ReplaceFontFamilies(string str)
		{
			List list = FindFamilyRanges(str);
			if (list != null)
			{
				// Walking from the last range backwards keeps earlier offsets valid while each
				// splice changes the string length.
				for (int index = list.size() - 1; index >= 0; index--)
				{
					TextRange range = (TextRange)list.get(index);
					int offset = range.getOffset();
					int family = range.GetLength();
					// Example: at "sans serif" the range holds group 0, and the second alias in
					// that group matches, giving length 10.
					int matchLength = GetMatchedLength(str, offset, family);
					str = new StringBuilder().append(String.instancehelper_substring(str, 0, offset)).append(resolvedFamilies[family]).append(String.instancehelper_substring(str, offset + matchLength)).toString();
				}
			}
			return str;
		}

		private static int GetMatchedLength(string str, int offset, int family)
		{
			string text = String.instancehelper_toLowerCase(str);
			// Steps by 3 so only aliases of the same group are tried, in array order.
			for (int i = family; i < aliases.Length; i += 3)
			{
				if (String.instancehelper_startsWith(text, aliases[i], offset))
				{
					return String.instancehelper_length(aliases[i]);
				}
			}
			// Reached only when no alias of the group starts at offset.
			return String.instancehelper_length(aliases[family]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 104, 108, 112, 14, 231, 69
		})]
		private static int FindAliasIndex(string str)
		{
			string text = String.instancehelper_toLowerCase(str);
			for (int i = 0; i < aliases.Length; i++)
			{
				if (String.instancehelper_equals(aliases[i], text))
				{
					// Needs an exact match of the whole lowercased input; a partial match returns
					// -1.
					return i % 3;
				}
			}
			return -1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/report/renderer/html/l;>;")]
		[LineNumberTable(new byte[]
		{
			159, 118, 98, 99, 136, 99, 131, 118, 144, 101,
			107, 107, 106, 103, 103, 163, 100, 230, 55, 233,
			77, 107, 107, 106, 131, 103, 233, 58, 233, 75,
			132, 113, 115, 100, 135, 124, 123, 227, 57, 236,
			74, 103, 134
		})]
		private static List FindFamilyRanges(string str)
		{
			ArrayList arrayList = null;
			string text = String.instancehelper_toLowerCase(str);
			int searchFrom = 0;
			while (true)
			{
				// Searching the lowercased copy makes the keyword and alias match
				// case-insensitive, while offsets are applied to the original text.
				int found = String.instancehelper_indexOf(text, "font-family", searchFrom);
				if (found == -1)
				{
					break;
				}
				int valueStart = found + String.instancehelper_length("font-family");
				int pos;
				bool invalid = false;
				for (pos = valueStart; pos < String.instancehelper_length(text); pos++)
				{
					int c = String.instancehelper_charAt(text, pos);
					if (!Character.isWhitespace((char)c))
					{
						// 58 is ':'; pos moves past it so the value scan starts after the colon.
						if (c == 58)
						{
							pos++;
						}
						else
						{
							invalid = true;
						}
						break;
					}
				}
				if (invalid)
				{
					// Any other character after the keyword rejects this occurrence, and the
					// search resumes just after the keyword.
					searchFrom = valueStart;
					continue;
				}
				for (; pos < String.instancehelper_length(text); pos++)
				{
					int c2 = String.instancehelper_charAt(text, pos);
					if (Character.isWhitespace((char)c2))
					{
						continue;
					}
					// 34 is '"'; one opening double quote is skipped, and the closing quote stays
					// in the text.
					if (c2 != 34)
					{
						break;
					}
					pos++;
					break;
				}
				int matchLength = 0;
				// This is a prefix test, so "serif" also matches at "serifs".
				for (int i = 0; i < aliases.Length; i++)
				{
					if (String.instancehelper_startsWith(text, aliases[i], pos))
					{
						if (arrayList == null)
						{
							arrayList = new ArrayList();
						}
						((List)arrayList).add(new TextRange(pos, i % 3));
						// The skip uses the length of the group's first alias, so a "sans serif"
						// match advances 9 characters.
						matchLength = String.instancehelper_length(aliases[i % 3]);
						break;
					}
				}
				// With no alias matched, matchLength is 0 and the search continues from the value
				// start.
				searchFrom = pos + matchLength;
			}
			// Null, not an empty list, when nothing matched.
			return arrayList;
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 66, 159, 13, 191, 72, 172, 108, 104,
			44, 231, 69, 111, 113, 113, 106, 110, 113, 227,
			61, 233, 71, 241, 55, 42, 234, 77
		})]
		static FontFamilyResolver()
		{
			aliases = new string[4] { "sansserif", "serif", "monospaced", "sans serif" };
			familyCandidates = new string[3][]
			{
				new string[3] { "Arial", "Helvetica", "sans-serif" },
				new string[3] { "Times New Roman", "Times", "serif" },
				new string[2] { "Courier New", "monospace" }
			};
			resolvedFamilies = new string[3];
			string[] availableFontFamilyNames = java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getAvailableFontFamilyNames();
			for (int i = 0; i < availableFontFamilyNames.Length; i++)
			{
				availableFontFamilyNames[i] = String.instancehelper_toLowerCase(availableFontFamilyNames[i]);
			}
			for (int j = 0; j < familyCandidates.Length; j++)
			{
				for (int k = 0; k < familyCandidates[j].Length; k++)
				{
					string text = String.instancehelper_toLowerCase(familyCandidates[j][k]);
					bool found = false;
					for (int n = 0; n < availableFontFamilyNames.Length; n++)
					{
						if (String.instancehelper_equals(availableFontFamilyNames[n], text))
						{
							resolvedFamilies[j] = familyCandidates[j][k];
							found = true;
							break;
						}
					}
					if (found)
					{
						break;
					}
					// Each miss writes the first candidate and a later hit overwrites it. Example:
					// with only Helvetica installed, group 0 ends as "Helvetica".
					resolvedFamilies[j] = familyCandidates[j][0];
				}
			}
		}

		internal FontFamilyResolver()
		{
		}
	}
}
