using System.Collections.Generic;

namespace cytanor.shared.bidi
{
	/// <summary>
	/// A run that holds Arabic letters. Before display (glyphs up) the letters are shaped in
	/// logical order into their contextual presentation forms (isolated, final, initial, medial,
	/// and the lam-alef ligatures), since the output formats draw the glyphs one by one; after
	/// display the presentation forms are turned back into the plain letters.
	/// </summary>
	[System.Obsolete]
	public class BidiRunArabic : BidiRun
	{
		// Letter, isolated presentation form, number of forms (1: no joining, 2: joins to the
		// previous letter only, 4: joins on both sides). The forms follow the isolated one in the
		// order final, initial, medial.
		private static readonly int[] LETTERS =
		{
			0x0621, 0xFE80, 1, 0x0622, 0xFE81, 2, 0x0623, 0xFE83, 2, 0x0624, 0xFE85, 2,
			0x0625, 0xFE87, 2, 0x0626, 0xFE89, 4, 0x0627, 0xFE8D, 2, 0x0628, 0xFE8F, 4,
			0x0629, 0xFE93, 2, 0x062A, 0xFE95, 4, 0x062B, 0xFE99, 4, 0x062C, 0xFE9D, 4,
			0x062D, 0xFEA1, 4, 0x062E, 0xFEA5, 4, 0x062F, 0xFEA9, 2, 0x0630, 0xFEAB, 2,
			0x0631, 0xFEAD, 2, 0x0632, 0xFEAF, 2, 0x0633, 0xFEB1, 4, 0x0634, 0xFEB5, 4,
			0x0635, 0xFEB9, 4, 0x0636, 0xFEBD, 4, 0x0637, 0xFEC1, 4, 0x0638, 0xFEC5, 4,
			0x0639, 0xFEC9, 4, 0x063A, 0xFECD, 4, 0x0641, 0xFED1, 4, 0x0642, 0xFED5, 4,
			0x0643, 0xFED9, 4, 0x0644, 0xFEDD, 4, 0x0645, 0xFEE1, 4, 0x0646, 0xFEE5, 4,
			0x0647, 0xFEE9, 4, 0x0648, 0xFEED, 2, 0x0649, 0xFEEF, 2, 0x064A, 0xFEF1, 4,
			0x067E, 0xFB56, 4, 0x0686, 0xFB7A, 4, 0x0698, 0xFB8A, 2, 0x06A9, 0xFB8E, 4,
			0x06AF, 0xFB92, 4, 0x06CC, 0xFBFC, 4
		};

		// Alef variant and the isolated lam-alef ligature it forms with a preceding lam (the
		// final form follows it).
		private static readonly int[] LAM_ALEF = { 0x0622, 0xFEF5, 0x0623, 0xFEF7, 0x0625, 0xFEF9, 0x0627, 0xFEFB };

		private const char LAM = '\u0644';

		private const char TATWEEL = '\u0640';

		private static readonly Dictionary<char, int> letterIndex = new Dictionary<char, int>();

		private static readonly Dictionary<char, char> plainLetters = new Dictionary<char, char>();

		static BidiRunArabic()
		{
			for (int i = 0; i < LETTERS.Length; i += 3)
			{
				letterIndex[(char)LETTERS[i]] = i;
				for (int form = 0; form < LETTERS[i + 2]; form++)
				{
					plainLetters[(char)(LETTERS[i + 1] + form)] = (char)LETTERS[i];
				}
			}
		}

		internal BidiRunArabic(global::java.lang.StringBuffer charBuffer, int level) : base(charBuffer, level)
		{
		}

		// Marks (harakat) do not break the joining of the letters around them.
		private static bool isTransparent(char ch)
		{
			return (ch >= '\u064B' && ch <= '\u065F') || ch == '\u0670';
		}

		private static int forms(char ch)
		{
			int i;
			if (letterIndex.TryGetValue(ch, out i))
			{
				return LETTERS[i + 2];
			}
			return ch == TATWEEL ? 4 : 0;
		}

		private static int ligatureOf(char alef)
		{
			for (int i = 0; i < LAM_ALEF.Length; i += 2)
			{
				if (LAM_ALEF[i] == alef)
				{
					return LAM_ALEF[i + 1];
				}
			}
			return 0;
		}

		// The next non-transparent character after index i, or '\0'.
		private static char neighbour(string text, int i, int step)
		{
			for (int j = i + step; j >= 0 && j < text.Length; j += step)
			{
				if (!isTransparent(text[j]))
				{
					return text[j];
				}
			}
			return '\0';
		}

		/// <summary>
		/// Shapes the run (logical order) into presentation forms. extraCharacters is not used.
		/// </summary>
		internal virtual void preDisplayProcess(global::java.lang.StringBuffer extraCharacters)
		{
			string text = chars.toString();
			global::System.Text.StringBuilder shaped = new global::System.Text.StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				int count = forms(ch);
				if (count == 0 || ch == TATWEEL)
				{
					shaped.Append(ch);
					continue;
				}
				char previous = neighbour(text, i, -1);
				bool joinsPrevious = count > 1 && forms(previous) == 4;
				if (ch == LAM)
				{
					int next = i + 1;
					while (next < text.Length && isTransparent(text[next]))
					{
						next++;
					}
					int ligature = next < text.Length ? ligatureOf(text[next]) : 0;
					if (ligature != 0)
					{
						shaped.Append((char)(joinsPrevious ? ligature + 1 : ligature));
						shaped.Append(text, i + 1, next - i - 1);
						i = next;
						continue;
					}
				}
				char following = neighbour(text, i, 1);
				bool joinsNext = count == 4 && forms(following) >= 2;
				int isolated = LETTERS[letterIndex[ch] + 1];
				int form = joinsPrevious ? (joinsNext ? 3 : 1) : (joinsNext ? 2 : 0);
				shaped.Append((char)(isolated + form));
			}
			chars.setLength(0);
			chars.append(shaped.ToString());
		}

		/// <summary>
		/// Turns presentation forms and lam-alef ligatures back into the plain letters.
		/// extraCharacters is not used.
		/// </summary>
		internal virtual void postDisplayProcess(global::java.lang.StringBuffer extraCharacters)
		{
			string text = chars.toString();
			global::System.Text.StringBuilder plain = new global::System.Text.StringBuilder(text.Length);
			foreach (char ch in text)
			{
				char letter;
				if (ch >= '\uFEF5' && ch <= '\uFEFC')
				{
					plain.Append(LAM);
					plain.Append((char)LAM_ALEF[(ch - 0xFEF5) / 2 * 2]);
				}
				else if (plainLetters.TryGetValue(ch, out letter))
				{
					plain.Append(letter);
				}
				else
				{
					plain.Append(ch);
				}
			}
			chars.setLength(0);
			chars.append(plain.ToString());
		}
	}
}
