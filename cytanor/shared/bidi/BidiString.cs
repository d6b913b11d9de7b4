/*
 * Classifies characters by fixed code point ranges and punctuation lists, counts them, strips
 * optional marks, and reorders mixed-direction text for display. Two reordering paths exist.
 * reorder asks java.text.Bidi for runs, wraps each in a RunSpan and lets Bidi.reorderVisually sort
 * them. The obsolete getOrderedString builds its own BidiRun list through addRun, lets Arabic runs
 * process themselves, then merges and lowers runs level by level before joining them. The range
 * checks feed both the counters and the choice between BidiRunArabic and BidiRun.
 */
using System;
using java.lang;
using java.text;
using java.util;

namespace cytanor.shared.bidi
{
	public class BidiString : java.lang.Object
	{
		private const bool useDigitsAsStarkType = false;

		/// <summary>
		/// Returns true at the first character inside isArabic's ranges, and false for an empty
		/// string.
		/// </summary>
		public static bool hasArabicCharacters(string row_text)
		{
			for (int pos = 0; pos < row_text.Length; pos++)
			{
					if (isArabic(row_text[pos]))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Does the same scan as hasArabicCharacters but with isRightToLeftChar's ranges;
		/// getOrderedString uses it to return text that has none unchanged.
		/// </summary>
		public static bool hasRightToLeftChars(string row_text)
		{
			for (int pos = 0; pos < row_text.Length; pos++)
			{
					if (isRightToLeftChar(row_text[pos]))
					return true;
			}
			return false;
		}

		/// <summary>
		/// True for the range 0x064B–0x0652, the range 0xFC5E–0xFC62 and three single characters;
		/// removeOptionalCharacters strips exactly these.
		/// </summary>
		public static bool isArabicOptionalCharacter(char ch)
		{
					int c = ch;
					if ((c >= 0x064B && c <= 0x0652) || (c >= 0xFC5E && c <= 0xFC62) || ch == '\uE818' || ch == '\u200C' || ch == '\u200D')
					return true;
					return false;
		}

		/// <summary>
		/// Digits, whitespace and ISO control characters count as neutral here along with the
		/// punctuation in isNeutralTypeCharacter, so getNumberOfLeftChar never counts a digit.
		/// </summary>
		public static bool isNeutralType(char ch)
		{
				int c = ch;
					if (java.lang.Character.isWhitespace(c) || java.lang.Character.isDigit(c) || java.lang.Character.isISOControl(c) || isNeutralTypeCharacter((char) c))
					return true;
					return false;
		}

		/// <summary>
		/// Starts at 0x0590, below isArabic's lower bound of 0x0600, and stops at 0xFEFC instead of
		/// 0xFEFF; unlike isArabic it leaves out 0xE818.
		/// </summary>
		public static bool isRightToLeftChar(char ch)
		{
			int c = ch;
			if ((c >= 0x0590 && c <= 0x06ff) || (c >= 0xfb50 && c <= 0xfdff) || (c >= 0xFE70 && c <= 0xFEFC))
				return true;
			return false;
		}

		private static bool isArabic(char ch)
		{
				int c = ch;
			if ((c >= 0x0600 && c <= 0x06ff) || (c >= 0xfb50 && c <= 0xfdff) || (c >= 0xFE70 && c <= 0xFEFF) || c == 0xE818)
				return true;
			return false;
		}

		private static bool isHindi(char ch)
		{
				int c = ch;

			if (c >= 0x0900 && c <= 0x097F /*Devanagari*/) return true;
			return false;
		}
		/// <summary>
		/// Only these ten ASCII punctuation marks return true; other symbols such as '-' or '('
		/// fall through to false.
		/// </summary>
		private static bool isNeutralTypeCharacter(char ch)
		{
				int c = ch;
				switch (c)
				{
						case '!':
						case '"':
						case '\'':
						case ',':
						case '.':
						case '/':
						case ':':
						case ';':
						case '?':
						case '\\':
								return true;
						default:
								return false;
				}
		}

		/// <summary>
		/// Text without Arabic characters comes back as the same string. Otherwise the distinct
		/// optional characters are collected first, so each one is removed by a single replaceAll
		/// pass over the whole result, with the character wrapped in a one-character class.
		/// </summary>
		public static string removeOptionalCharacters(string text)
		{
				string result = text;
				if (hasArabicCharacters(text))
				{
						HashSet set = new HashSet();
						for (int i = 0; i < text.Length; i++)
						{
								if (isArabicOptionalCharacter(text[i]))
										set.add(java.lang.Character.valueOf(text[i]));
						}
						Iterator it = set.iterator();
						while (it.hasNext())
						{
								Character ch = (Character) it.next();
								result = java.lang.String.instancehelper_replaceAll(result, "[" + ch + "]", "");
						}
				}
				return result;
		}

		/// <summary>
		/// Null, empty, or text without right-to-left characters is returned as is. Otherwise the
		/// text is split into runs of equal level, Arabic runs adjust themselves and
		/// extraCharacters, and the runs are folded level by level and then concatenated.
		/// isGlyphsUp decides both the mirroring in addRun and whether folded groups are reversed.
		/// </summary>
		[Obsolete]
		public static string getOrderedString(string row_text, StringBuffer extraCharacters, bool isGlyphsUp)
		{
			if (row_text == null || row_text.Length == 0 || !hasRightToLeftChars(row_text))
				return row_text;

			byte[] levels = BidiLevelsCalculator.getLevels(row_text, -1);
			// getLevels yields one level per character, so the indexes below line up with
			// row_text.
			if (levels.Length != row_text.Length)
			{
				throw new IllegalStateException("invalid level data"); //$NON-NLS-1$
			}
			ArrayList runList = new ArrayList();
			{
					// Grows each run while the next level matches, and flags it Arabic if any of
					// its characters passes isArabic; for example, levels 0,0,1,1,0 give the runs
					// [0,2), [2,4) and [4,5).
					for (int idx = 0; idx < levels.Length;)
					{
							bool containsRToLChar = isArabic(row_text[idx]);
							int level = (sbyte) levels[idx];
							int end = idx + 1;
							while (end < levels.Length)
							{
									if ((sbyte) levels[end] != level)
											break;
									if (!containsRToLChar)
											containsRToLChar = isArabic(row_text[end]);
									end++;
							}
							addRun(idx, end, level, containsRToLChar, row_text, runList, isGlyphsUp);
							idx = end;
					}
			}

			if (runList != null)
			{
				for (int i = 0; i < runList.size(); i++)
				{
					object obj = runList.get(i);
					// Only BidiRunArabic instances get the pre- or post-display step; plain runs
					// are left as they are for the folding below.
					BidiRunArabic arabicRun = obj is BidiRunArabic ? (BidiRunArabic) obj : null;
					if (arabicRun != null)
					{
						if (isGlyphsUp)
						{
								arabicRun.preDisplayProcess(extraCharacters);
						}
						else
						{
								arabicRun.postDisplayProcess(extraCharacters);
						}
					}
				}

			}

			int maxLevel = getMaxLevel(runList);
			BidiRun run = null;
			// Each pass merges neighbouring runs at the current level into the first of them,
			// nulls the absorbed slots, and lowers the group by one so it joins the next pass. For
			// levels 0,1,2,1,0 the level-2 run closes at index 3; at level 1 the three middle runs
			// merge and close at index 4, ending at level 0.
			for (int level = maxLevel; level > 0; level--)
			{
				for (int i = 0; i < runList.size(); i++)
				{
					BidiRun run1 = (BidiRun)runList.get(i);
					// Absorbed slots are skipped rather than ending the group, so a group stays
					// open across them.
					if (run1 == null)
							continue;
					if (run1.level == level)
					{
									if (run != null)
									{
											run.append(run1);
											runList.set(i, null);
									}
									else
									{
											run = run1;
									}
					}
					else
					{
						if (run != null)
						{
								if (isGlyphsUp)
								{
									//Special Arabic part, won't be display correct when we remove this part :(.
									//http://fileadmin.cs.lth.se/cs/education/edaf65-cnvo/H14/unicode/uni-SaudiSysReqsSpec.pdf
										run.reverse();
								}
								run.level--;
								run = null;
						}
					}
				}

				// Closes a group that reaches the end of the list, where no differing run follows
				// to close it.
				if (run != null)
				{
					if (isGlyphsUp)
					{
						//Special Arabic part, won't be display correct when we remove this part :(.
						//http://fileadmin.cs.lth.se/cs/education/edaf65-cnvo/H14/unicode/uni-SaudiSysReqsSpec.pdf
						run.reverse();
					}
					run.level--;
					run = null;
				}
			}

			// Nulls mark absorbed runs; the remaining runs are written in list order.
			StringBuilder res = new StringBuilder();
			for (int i = 0; i < runList.size(); i++)
			{
				BidiRun run1 = (BidiRun) runList.get(i);
				if (run1!=null)
					run1.appendTo(res, extraCharacters);
			}
			                
			return res.ToString();
		}

		public static long getNumberOfRightChar(string text)
		{
				long result = 0;
				for (int i = 0; i < text.Length; i++)
				{
						if (isRightToLeftChar(text[i]))
						{
								result = result + 1;
						}
				}
				return result;
		}

		/// <summary>
		/// A character counts here only if it is neither right-to-left nor neutral.
		/// </summary>
		public static long getNumberOfLeftChar(string text)
		{
				long result = 0;
				for (int i = 0; i < text.Length; i++)
				{
						if (!isRightToLeftChar(text[i]) && !isNeutralType(text[i]))
						{
								result = result + 1;
						}
				}
				return result;
		}

		public static long getNumberOfNeutralChar(string text)
		{
				long result = 0;
				for (int i = 0; i < text.Length; i++)
				{
						if (isNeutralType(text[i]))
						{
								result = result + 1;
						}
				}
				return result;
		}
		public static bool hasHindiCharacters(string row_text)
		{
				for (int pos = 0; pos < row_text.Length; pos++)
				{
						if (isHindi(row_text[pos]))
								return true;
				}
				return false;
		}

		/// <summary>
		/// Metohd to String reorder a string
		/// </summary>
		/// <param name="content">the string to reorder</param>
		/// <returns>the reordered string</returns>
		public static string reorder(string content)
		{
				// Analyses the text left-to-right first. If there are several runs and either the
				// first run or the last character sits at an odd level, the analysis is redone
				// with a right-to-left default. createLineBidi over the last character alone gives
				// that character's level.
				Bidi bidi = new Bidi(content, Bidi.DIRECTION_LEFT_TO_RIGHT);
				if (bidi.getRunCount() > 1 && (
						bidi.getRunLevel(0) % 2 != 0  //First run should be even
						|| bidi.createLineBidi(content.Length - 1, content.Length).getRunLevel(0) % 2 != 0 //And the last run
								// should be even
				)) {
						// error -> we want to reorder from right to left
						bidi = new Bidi(content, Bidi.DIRECTION_DEFAULT_RIGHT_TO_LEFT);
				}

				StringBuilder sb = new StringBuilder(content.Length);
				int numOfRuns = bidi.getRunCount();

				// Each run is wrapped in a RunSpan holding its span and whether it is odd, then the
				// wrappers are put into visual order by their levels.
				if (numOfRuns > 1) {
						RunSpan[] runSpans = new RunSpan[bidi.getRunCount()];
						// One level byte per run lets reorderVisually sort runSpans into display
						// order.
						byte[] levels = new byte[bidi.getRunCount()];
						for (int i = 0; i < numOfRuns; ++i) {
								int level = bidi.getRunLevel(i);
								// Odd levels mark right-to-left runs, which RunSpan writes
								// reversed.
								runSpans[i] = new RunSpan(content, bidi.getRunStart(i), bidi.getRunLimit(i), level % 2 == 1);
								levels[i] = (byte) level;
						}

						Bidi.reorderVisually(levels, 0, runSpans, 0, numOfRuns);

						for (int i = 0; i < numOfRuns; i++) {
								runSpans[i].add(sb);
						}
				} else {
						// A single run still goes through RunSpan so that all-right-to-left text gets
						// reversed.
						new RunSpan(content, 0, content.Length, bidi.getRunLevel(0) % 2 == 1).add(sb);
				}

				return sb.ToString();
		}

		[Obsolete]
		private static void addRun(int start, int end, int level, bool containsRToLChar, string str, ArrayList runList, bool up)
		{
				if (runList == null)
				{
						throw new IllegalArgumentException("run list is null"); //$NON-NLS-1$
				}
				// An empty span adds no run.
				if (start >= end)
						return;
				// Characters are swapped for their mirrored counterparts only in odd-level runs
				// when isGlyphsUp is set.
				bool mirrored = level % 2 != 0 && up;
				StringBuffer sb = new StringBuffer(end - start);
				for (int i = start; i < end; i++)
				{
						int ch0 = str[i];

						if (mirrored)
						{
								ch0 = UnicodeMirroredCharsTable.getMirroredChar((char) ch0);
						}
						sb.append((char) ch0);
				}
				// containsRToLChar comes from isArabic in getOrderedString, so only runs with an
				// Arabic character become BidiRunArabic.
				BidiRun run = containsRToLChar ? new BidiRunArabic(sb, level) : new BidiRun(sb, level);
				runList.add(run);
		}

		[Obsolete]
		private static int getMaxLevel(ArrayList runList)
		{
			// Starts at 0, so a list holding only level-0 runs makes the folding loop in
			// getOrderedString do nothing.
			int maxLevel = 0;

			for (int i = 0; i < runList.size(); i++)
			{
				BidiRun run = (BidiRun)runList.get(i);
				if (run.level > maxLevel)
					maxLevel = run.level;
			}

			return maxLevel;
		}

				/// <summary>
				/// Holds the slice [start, end) of str and whether to write it reversed.
				/// </summary>
				internal class RunSpan : java.lang.Object
		{
			private string str;
			private int start;
			private int end;
			private bool mirroring;

			public RunSpan(string str, int start, int end, bool mirroring)
			{
				this.str = str;
				this.start = start;
				this.end = end;
				this.mirroring = mirroring;
			}

			public virtual void add(StringBuilder sb)
			{
				if (mirroring)
				{
					//Define default LtoR as false
					bool _isLastCharLeftOrNumber = false;
					for (int i = end - 1; i >= start; i--)
					{
						char ch = this.str[i];

						if (java.lang.Character.isMirrored(ch))
						{
								if (!_isLastCharLeftOrNumber)
										sb.append('\u202D');
								_isLastCharLeftOrNumber = true;
						}
						else
						{
								if (_isLastCharLeftOrNumber)
										sb.append('\u202C');
								_isLastCharLeftOrNumber = false;
						}

						sb.append(ch);
					}
				}
				else
						sb.append(this.str, start, end);
			}
		}
	}

}
