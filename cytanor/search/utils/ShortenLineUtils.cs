/*
 * Builds shortened previews of text lines, with an ellipsis marking each cut. shortenResultLine
 * folds the line to lowercase ASCII through UmlautsUtils and finds the last matched value at a
 * word start with getStartIndex. It then chooses a window: either around the tail of a long match,
 * or by growing the match range with expandRange, whose findStart and findEnd snap edges to
 * separators. The window is applied to a copy of the original where replaceWithPlaceMakers pads
 * umlauts and ß, so positions line up, and the padding is stripped afterwards. shortenIfNecessary
 * is a separate cut at spaces.
 */
using ikvm.extensions;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using cytanor.shared.search;
using java.lang;
using java.util;

namespace cytanor.search.utils
{
	[SourceFile("SourceFile")]
	public class ShortenLineUtils : Object
	{
		/// <summary>
		/// Padding character inserted after umlauts and ß so index positions line up; it is removed
		/// again from the finished preview.
		/// </summary>
		public const string SPACE_MAKER = "‗";

		public const char CHAR_SPACE_MAKER = '‗';

		public const char ELLIPSIS_CHARACTER = '…';

		[LineNumberTable(new byte[] { 159, 70, 162, 127, 11, 127, 0, 127, 0, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string replaceWithPlaceMakers(string line)
		{
			// Each of these becomes two letters in UmlautsUtils.replaceUmlauts, so one marker
			// after it keeps this string as long as the folded line: "Müller" becomes "mü‗ller",
			// seven characters like "mueller".
			line = line.replaceAll("ä", "ä‗").replaceAll("ö", "ö‗").replaceAll("ü", "ü‗").replaceAll("ß", "ß‗").replaceAll("Ä", "Ä‗").replaceAll("Ü", "Ü‗")
				.replaceAll("Ö", "Ö‗");
			return line;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 161, 67, 106, 121, 101, 131, 159, 6 })]
		public static string shortenIfNecessary(string textLine, bool mayLeaveMoreCharactersThanAllowed, int maxNumberOfCharactersInResultLine)
		{
			if (textLine.length() > maxNumberOfCharactersInResultLine)
			{
				// Cuts at a space: for "hello world foo" and a limit of 8, the strict search finds
				// the space at 5 and gives "hello…", while the lenient search finds the space at
				// 11 and gives "hello world…".
				int cutIndex = (!mayLeaveMoreCharactersThanAllowed) ? textLine.lastIndexOf(32, maxNumberOfCharactersInResultLine) : textLine.indexOf(32, maxNumberOfCharactersInResultLine);
				if (cutIndex == -1)
				{
					// No suitable space, so the cut falls exactly at the limit, possibly mid-word.
					cutIndex = maxNumberOfCharactersInResultLine;
				}
				// The ellipsis comes on top of the kept text, so the result can be one character
				// longer than the limit.
				return new StringBuilder().append(textLine.substring(0, cutIndex)).append('…').toString();
			}
			return textLine;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 106, 171, 104, 104, 136, 149, 170,
			143, 133, 107, 136, 167, 114, 104, 135, 112, 131,
			115, 140, 106, 202, 104, 105, 101, 142, 115, 107,
			142, 159, 34
		})]
		[Signature("(Ljava/lang/String;Ljava/util/List<Ljava/lang/String;>;I)Lcom/solrivik/search/utils/ShortenedLineHolder;")]
		public static ShortenedLineHolder shortenResultLine(string resultLine, List matchedValues, int maxNumberOfCharactersInResultLine)
		{
			// A null range tells the caller the line was left whole.
			if (resultLine.length() <= maxNumberOfCharactersInResultLine)
			{
				return new ShortenedLineHolder(resultLine, null);
			}
			string withoutUmlauts = UmlautsUtils.replaceUmlauts(resultLine);
			string flattened = UmlautsUtils.flattenToAscii(withoutUmlauts);
			string lowerLine = flattened.toLowerCase();
			// Only the last matched value drives the window; an empty list makes get(-1) throw.
			string matchedValue = (string)matchedValues.get(matchedValues.size() - 1);
			int startIndex = ShortenLineUtils.getStartIndex(lowerLine, matchedValue);
			int left;
			int right;
			// Example: match at 10 of length 30, limit 20, line length 50 gives overflow 10 and
			// shiftedStart 20. shiftedEnd is 40, the match end, and tail is 3, so the window is 23
			// to 43: the match's last 17 characters plus 3 after it.
			if (matchedValue.length() >= maxNumberOfCharactersInResultLine)
			{
				int overflow = matchedValue.length() - maxNumberOfCharactersInResultLine;
				int shiftedStart = startIndex + overflow;
				int shiftedEnd = shiftedStart + maxNumberOfCharactersInResultLine;
				int tail = Math.min(lowerLine.length() - shiftedEnd, 3);
				left = shiftedStart + tail;
				right = left + maxNumberOfCharactersInResultLine;
				right = Math.min(right, lowerLine.length());
			}
			else
			{
				PositiveIntRange matchRange = new PositiveIntRange(startIndex, startIndex + matchedValue.length());
				PositiveIntRange range = ShortenLineUtils.expandRange(lowerLine, matchRange, maxNumberOfCharactersInResultLine);
				left = range.getLeft();
				right = range.getRight();
			}
			StringBuilder stringBuilder = new StringBuilder();
			// The window was computed on the folded line; the padded copy has matching positions,
			// which the raw line lacks wherever an umlaut became two letters.
			resultLine = ShortenLineUtils.replaceWithPlaceMakers(resultLine);
			if (left != 0)
			{
				stringBuilder.append('…');
			}
			stringBuilder.append(resultLine.substring(left, right));
			if (resultLine.length() != right)
			{
				stringBuilder.append('…');
			}
			// Removing the markers restores the original spelling inside the kept slice.
			string shortened = stringBuilder.toString().replace(SPACE_MAKER, "");
			// The range refers to positions in the folded, padded text, not the raw line.
			return new ShortenedLineHolder(shortened, new PositiveIntRange(left, right));
		}

		[LineNumberTable(new byte[] { 159, 109, 65, 67, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool isSeparator(char ch)
		{
			string separators = "\n\r\t\u00A0 .!?_<>§$%&,:#'´`^|+*~\"/\\()[]={};@-";
			return separators.contains(String.valueOf(ch));
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 66, 135, 135, 108, 110, 138, 107, 228,
			59, 231, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int indexOfFirstSeparator(string str)
		{
			string separators = "\n\r\t\u00A0 .!?_<>§$%&,:#'´`^|+*~\"/\\()[]={};@-";
			// The sentinel stays int.MaxValue only if no separator occurs, which is then reported
			// as -1.
			int first = int.MaxValue;
			for (int i = 0; i < separators.length(); i++)
			{
				string separator = String.valueOf(separators.charAt(i));
				int index = str.indexOf(separator);
				if (index != -1 && index < first)
				{
					first = index;
				}
			}
			return (first != int.MaxValue) ? first : (-1);
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 130, 101, 148, 120, 163, 106, 136, 103,
			138, 139, 109, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int findEnd(string str, int start, int count)
		{
			int wantedEnd = start + count;
			int end = ((wantedEnd <= str.length()) ? wantedEnd : str.length());
			// The end already lies on a word boundary, so no snapping is needed.
			if (end == str.length() || ShortenLineUtils.isSeparator(str.charAt(end)))
			{
				return end;
			}
			string part = str.substring(start, end);
			int lastSeparator = ShortenLineUtils.indexOfLastSeparator(part);
			bool noSeparator = lastSeparator == -1;
			bool atBeginning = lastSeparator == 0;
			bool inSecondHalf = lastSeparator > (end - start) / 2;
			// The end moves back to a separator only if that keeps more than half the span.
			// Example: "abc def ghij", start 0, count 10 gives end 10 mid-word; the last separator
			// at 7 exceeds 5, so 7 is returned and "abc def" remains.
			if (noSeparator || atBeginning || !inSecondHalf)
			{
				return end;
			}
			return start + lastSeparator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 162, 138, 101, 163, 104, 111, 197, 101,
			132, 108, 135, 113, 102, 101, 137, 112, 135, 113,
			131, 144, 108, 135, 177
		})]
		private static PositiveIntRange expandRange(string str, PositiveIntRange pir, int i)
		{
			// The characters still needed beyond the match itself to reach the target length i.
			int missing = i - pir.getLength();
			if (missing <= 0)
			{
				return pir;
			}
			int charsBefore = pir.getLeft();
			int charsAfter = str.length() - pir.getRight();
			int half = missing / 2;
			int left;
			int right;
			// With too few characters on one side, that side is taken whole and the rest of the
			// budget goes to the other side.
			if (charsBefore <= half)
			{
				left = 0;
				int usedBefore = pir.getLeft() - left;
				int remaining = missing - usedBefore;
				right = ShortenLineUtils.findEnd(str, pir.getRight(), remaining);
			}
			else if (charsAfter <= half)
			{
				right = str.length();
				int usedAfter = str.length() - pir.getRight();
				int remaining = missing - usedAfter;
				left = ShortenLineUtils.findStart(str, pir.getLeft(), remaining);
			}
			else
			{
				// Both sides have room: the left side gets half. The right side gets the rest,
				// including any characters findStart gave up by snapping. Example: match 40 to 50,
				// i 30: missing 20, left 30, right at most 60.
				left = ShortenLineUtils.findStart(str, pir.getLeft(), half);
				int usedBefore = pir.getLeft() - left;
				int remaining = missing - usedBefore;
				right = ShortenLineUtils.findEnd(str, pir.getRight(), remaining);
			}
			return new PositiveIntRange(left, right);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 75, 98, 135, 131, 108, 110, 138, 102, 228,
			59, 231, 72
		})]
		private static int indexOfLastSeparator(string str)
		{
			string separators = "\n\r\t\u00A0 .!?_<>§$%&,:#'´`^|+*~\"/\\()[]={};@-";
			int last = -1;
			for (int i = 0; i < separators.length(); i++)
			{
				string separator = String.valueOf(separators.charAt(i));
				int index = str.lastIndexOf(separator);
				if (index > last)
				{
					last = index;
				}
			}
			return last;
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 66, 101, 138, 116, 163, 106, 136, 103,
			110, 139, 109, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int findStart(string str, int end, int count)
		{
			int wantedStart = end - count;
			int start = ((wantedStart >= 0) ? wantedStart : 0);
			// Starts at the line begin or right after a separator are kept unchanged.
			if (start == 0 || ShortenLineUtils.isSeparator(str.charAt(start - 1)))
			{
				return start;
			}
			string part = str.substring(start, end);
			int firstSeparator = ShortenLineUtils.indexOfFirstSeparator(part);
			bool noSeparator = firstSeparator == -1;
			bool atEnd = firstSeparator == part.length() - 1;
			bool inFirstHalf = firstSeparator < (end - start) / 2;
			// The start moves forward past a separator only if it lies in the first half. Example:
			// "abcd efgh ijk", end 11, count 9 gives start 2; the space at part index 2 is below
			// 4, so 5 is returned and the window starts at "efgh".
			if (noSeparator || atEnd || !inFirstHalf)
			{
				return start;
			}
			return start + firstSeparator + 1;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 162, 105, 165, 163, 100, 117, 101, 106,
			131, 106, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static int getStartIndex(string line, string matchedValue)
		{
			// Occurrences inside a word are skipped. For "bread and ad" with "ad", the hit at 3
			// follows 'e', so the search resumes and returns 10.
			int index = line.indexOf(matchedValue);
			if (index == -1)
			{
				return 0;
			}
			if (index != 0)
			{
				while (index != -1)
				{
					if (ShortenLineUtils.isSeparator(line.charAt(index - 1)))
					{
						break;
					}
					int from = index + 1;
					if (from >= line.length())
					{
						// Falls back to 0, like the not-found and no-word-start cases, rather than
						// to the first raw occurrence.
						return 0;
					}
					index = line.indexOf(matchedValue, from);
				}
			}
			return (index != -1) ? index : 0;
		}
	}
}
