/*
 * Provides two ASCII folding passes that copy the input lazily: a StringBuilder is created only at
 * the first replaced character, and copiedUpTo marks how far the unchanged text has been copied.
 * flattenToAscii decomposes to NFD and drops combining marks, turning ß into "ss". replaceUmlauts
 * maps a fixed set of characters to "ae", "oe", "ue", "ss" or "e". Both return the input string
 * itself when nothing is replaced.
 */
using ikvm.extensions;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.text;

namespace cytanor.search.utils
{
	[SourceFile("SourceFile")]
	public class UmlautsUtils : Object
	{
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 159, 1, 99, 100, 105, 109, 139,
			106, 106, 118, 131, 136, 100, 135, 127, 6, 106,
			231, 49, 236, 82, 100, 127, 6, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string flattenToAscii(string str)
		{
			CharSequence chars = str;
			Normalizer.Form nfd = Normalizer.Form.NFD;
			// NFD splits an accented letter into base letter plus combining mark, so "Café"
			// becomes "Cafe" once the marks are dropped.
			str = Normalizer.normalize(chars, nfd);
			chars = str;
			StringBuilder stringBuilder = null;
			int copiedUpTo = 0;
			int length = str.length();
			for (int i = 0; i < length; i++)
			{
				char ch = str.charAt(i);
				string value;
				// ß has no decomposition, so it is replaced explicitly.
				if (ch == '\u00DF')
				{
					value = "ss";
				}
				else
				{
					// Only marks in the U+0300 to U+036F block are removed; any other character
					// passes through unchanged.
					if (ch < '\u0300' || ch > '\u036F')
					{
						continue;
					}
					value = "";
				}
				if (stringBuilder == null)
				{
					stringBuilder = new StringBuilder();
				}
				// Copies the unchanged run since the last replacement; the end index i is
				// exclusive.
				stringBuilder.append(chars, copiedUpTo, i);
				stringBuilder.append(value);
				copiedUpTo = i + 1;
			}
			if (stringBuilder != null)
			{
				// Copies whatever follows the last replacement.
				stringBuilder.append(chars, copiedUpTo, length);
				return stringBuilder.toString();
			}
			return str;
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 162, 99, 99, 104, 138, 106, 191, 80,
			104, 163, 104, 163, 104, 131, 104, 163, 104, 131,
			131, 100, 135, 127, 6, 106, 229, 33, 234, 97,
			100, 127, 6, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string replaceUmlauts(string str)
		{
			CharSequence chars = str;
			StringBuilder stringBuilder = null;
			int copiedUpTo = 0;
			int length = str.length();
			for (int i = 0; i < length; i++)
			{
				// Only the listed code points are replaced; every other character is copied
				// unchanged.
				int c = str.charAt(i);
				string value;
				if (c == 196 || c == 228)
				{
					value = "ae";
				}
				else if (c == 214 || c == 246)
				{
					value = "oe";
				}
				else if (c == 220 || c == 252)
				{
					value = "ue";
				}
				else if (c == 223)
				{
					value = "ss";
				}
				else if (c == 201 || c == 233)
				{
					value = "e";
				}
				else
				{
					continue;
				}
				if (stringBuilder == null)
				{
					stringBuilder = new StringBuilder();
				}
				stringBuilder.append(chars, copiedUpTo, i);
				stringBuilder.append(value);
				copiedUpTo = i + 1;
			}
			if (stringBuilder != null)
			{
				stringBuilder.append(chars, copiedUpTo, length);
				return stringBuilder.toString();
			}
			return str;
		}
	}
}
