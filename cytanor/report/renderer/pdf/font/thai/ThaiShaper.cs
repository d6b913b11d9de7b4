/*
 * Rewrites a string character by character into the code points a particular font variant expects.
 * DetectFontVariant probes a font subset for a few glyphs to choose a variant number. ShapeText
 * passes each character through ApplyRule, which looks up a ShapingState from the previous state
 * byte and the character's ThaiCharClass, then may swap the code point for one from a lookup-table
 * row chosen by the variant. RuleSwitchMap turns that state's rule enum into the small integers
 * ApplyRule branches on. Between characters, the only carried data are the state byte and, in
 * ShapeText, where the last consonant-class character ended.
 */
using System.Runtime.CompilerServices;
using global::java.lang;

namespace cytanor.report.renderer.pdf.font.thai
{
	public class ThaiShaper : global::java.lang.Object
	{
		static ThaiShaper()
		{
			// Rows are indexed by variant, and columns by offset from the first code point of the
			// range a rule handles. For example, code 3636 under rule 1 reads column 3636 - 3633 =
			// 3.
			AboveVowelGlyphs = new char[][]
			{
				new char[] { '\u0E61', 'า', 'ำ', '\u0E64', '\u0E65', '\u0E66', '\u0E67' },
				new char[] { '\uF710', 'า', 'ำ', '\uF701', '\uF702', '\uF703', '\uF704' },
				new char[] { '\uF884', 'า', 'ำ', '\uF885', '\uF886', '\uF887', '\uF888' },
				new char[] { 'ั', 'า', 'ำ', 'ิ', 'ี', 'ึ', 'ื' }
			};
			ToneMarkGlyphs = new char[][]
			{
				new char[] { '\u0E68', '\u0E69', '\u0E6A', '\u0E6B', '\u0E6C', '\u0E6D', '\u0E6E' },
				new char[] { '็', '\uF70A', '\uF70B', '\uF70C', '\uF70D', '\uF70E', 'ํ' },
				new char[] { '็', '\uF88B', '\uF88E', '\uF891', '\uF894', '\uF897', 'ํ' },
				new char[] { '็', '่', '้', '๊', '๋', '์', 'ํ' }
			};
			ToneMarkLeftGlyphs = new char[][]
			{
				new char[] { '\u0E76', '\u0E77', '\u0E78', '\u0E79', '\u0E7A', '\u0E7B', '\u0E7C' },
				new char[] { '\uF712', '\uF705', '\uF706', '\uF707', '\uF708', '\uF709', '\uF711' },
				new char[] { '\uF889', '\uF88C', '\uF88F', '\uF892', '\uF895', '\uF898', '\uF899' },
				new char[] { '็', '่', '้', '๊', '๋', '์', 'ํ' }
			};
			ToneMarkLowGlyphs = new char[][]
			{
				new char[] { '\u0E6F', '\u0E70', '\u0E71', '\u0E72', '\u0E73', '\u0E74', '\u0E75' },
				new char[] { '\uF712', '\uF713', '\uF714', '\uF715', '\uF716', '\uF717', '\uF711' },
				new char[] { '\uF889', '\uF88A', '\uF88D', '\uF890', '\uF893', '\uF896', '\uF899' },
				new char[] { '็', '่', '้', '๊', '๋', '์', 'ํ' }
			};
			// Three columns, matching codes 3640 to 3642 under rule 5 when the preceding character
			// was not replaced.
			BelowVowelGlyphs = new char[][]
			{
				new char[] { '\u0E3C', '\u0E3D', '\u0E3E' },
				new char[] { '\uF718', '\uF719', '\uF71A' },
				new char[] { 'ุ', 'ู', 'ฺ' },
				new char[] { 'ุ', 'ู', 'ฺ' }
			};
			// Four columns, matching a preceding character from 3597 to 3600 that rule 5 rewrites
			// in place.
			DescenderConsonantGlyphs = new char[][]
			{
				new char[] { '\u0E60', 'ฎ', 'ฏ', '\u0E63' },
				new char[] { '\uF70F', 'ฎ', 'ฏ', '\uF700' },
				new char[] { 'ญ', 'ฎ', 'ฏ', 'ฐ' },
				new char[] { 'ญ', 'ฎ', 'ฏ', 'ฐ' }
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void NoOperation()
		{
		}

		public static byte DetectFontVariant(cytanor.font.truetype.FontSubsetWriter subset)
		{
			if (!subset.HasGlyph('\u0E01'))
			{
				return byte.MaxValue;
			}
			if (subset.HasGlyph('\u0E64'))
			{
				return 0;
			}
			if (subset.HasGlyph('\uF701'))
			{
				return 1;
			}
			if (subset.HasGlyph('\uF885'))
			{
				return 2;
			}
			return byte.MaxValue;
		}

		public static string ShapeText(string str, byte b)
		{
			int variant = (sbyte)b;
			// These three remember the shaping state, input index and builder length right after
			// the most recent consonant-class character; -1 means none has been seen yet.
			int markState = -1;
			int markIndex = -1;
			int markLength = -1;
			int state = 0;
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < str.Length; i++)
			{
				int ch = str[i];
				ThaiCharClass charClass = ThaiCharClass.ForChar((char)ch);
				// Code 3635 gets special handling only once a consonant-class character has
				// occurred earlier in the string.
				if (ch == 3635 && markState != -1)
				{
					int rule = RuleSwitchMap.OrdinalMap[ShapingState.Get((byte)state, ThaiCharClass.ForChar((char)ch)).GetRule().ordinal()];
					if (rule == 1 || rule == 2 || rule == 3 || rule == 4 || rule == 5 || rule == 8 || rule == 9)
					{
						// Truncation discards everything emitted after that consonant, so 'ํ' is
						// shaped from the consonant's saved state. The characters in between are
						// then re-shaped after it, and 3634 is shaped in place of 3635. For input
						// consonant, tone mark, 3635: the builder is cut to length 1, then 'ํ' is
						// added, then the tone mark, then 3634.
						stringBuilder.setLength(markLength);
						state = (sbyte)ApplyRule('ํ', (byte)markState, (byte)variant, stringBuilder);
						for (int j = markIndex + 1; j < i; j++)
						{
							int next = str[j];
							state = (sbyte)ApplyRule((char)next, (byte)state, (byte)variant, stringBuilder);
						}
						ch = 3634;
					}
				}
				state = (sbyte)ApplyRule((char)ch, (byte)state, (byte)variant, stringBuilder);
				// The test uses the class of the original input character, even when 3635 was
				// rewritten to 3634 above.
				if (charClass.getValue() >= ThaiCharClass.CON.getValue() && charClass.getValue() <= ThaiCharClass.COD.getValue())
				{
					markState = state;
					markIndex = i;
					markLength = stringBuilder.length();
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Appends one character (or two, with a '◌' first) to sb and returns the next state byte.
		/// The appended character may be substituted according to the rule tied to the state for
		/// (b1, class of ch).
		/// </summary>
		private static byte ApplyRule(char ch, byte b1, byte b2, StringBuilder sb)
		{
			int previousState = (sbyte)b1;
			int code = ch;
			int variant = (sbyte)b2;
			ShapingState shapingState = ShapingState.Get((byte)previousState, ThaiCharClass.ForChar((char)code));
			// Rules that are not in OrdinalMap come out as 0, and the character is appended
			// unchanged.
			int rule = RuleSwitchMap.OrdinalMap[shapingState.GetRule().ordinal()];
			if (rule != 1)
			{
				if (rule != 2)
				{
					if (rule != 3)
					{
						if (rule != 4)
						{
							if (rule != 5)
							{
								if (rule != 6)
								{
									if (rule == 7)
									{
										if (code == 3635)
										{
											// Under rule 7, only code 3635 is preceded by '◌'.
											sb.append('◌');
										}
									}
								}
								else
								{
									// Under rule 6, '◌' always comes before the character, which
									// is then appended as is.
									sb.append('◌');
								}
							}
							else
							{
								// Rule 5 looks back at the last emitted character. This assumes sb
								// is not empty.
								int last = sb.charAt(sb.length() - 1);
								int replacement = last;
								if (last >= 3597)
								{
									if (last <= 3600)
									{
										replacement = DescenderConsonantGlyphs[variant][last - 3597];
									}
								}
								// When the consonant was replaced, the mark is appended once, at
								// the end of the method.
								if (last != replacement)
								{
									sb.setCharAt(sb.length() - 1, (char)replacement);
								}
								else if (code >= 3640)
								{
									if (code <= 3642)
									{
										code = BelowVowelGlyphs[variant][code - 3640];
									}
								}
							}
						}
						else if (code >= 3655)
						{
							if (code <= 3661)
							{
								code = ToneMarkLowGlyphs[variant][code - 3655];
							}
						}
					}
					else if (code >= 3655)
					{
						if (code <= 3661)
						{
							code = ToneMarkLeftGlyphs[variant][code - 3655];
						}
					}
				}
				else if (code >= 3655)
				{
					if (code <= 3661)
					{
						code = ToneMarkGlyphs[variant][code - 3655];
					}
				}
			}
			else if (code >= 3633)
			{
				if (code <= 3639)
				{
					code = AboveVowelGlyphs[variant][code - 3633];
				}
			}
			else if (code == 3662 && variant == 0)
			{
				code = 3710;
			}
			sb.append((char)code);
			// The state comes from the ShapingState lookup, regardless of which branch ran.
			return (byte)(sbyte)shapingState.GetNextState();
		}

		internal ThaiShaper()
		{
		}

		private static char[][] AboveVowelGlyphs;

		private static char[][] ToneMarkGlyphs;

		private static char[][] ToneMarkLeftGlyphs;

		private static char[][] ToneMarkLowGlyphs;

		private static char[][] BelowVowelGlyphs;

		private static char[][] DescenderConsonantGlyphs;

		internal class RuleSwitchMap : global::java.lang.Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void NoOperation()
			{
			}

			static RuleSwitchMap()
			{
				// Each slot starts at 0; only the nine enum constants assigned below get the
				// values 1 to 9.
				OrdinalMap = new int[ShapingState.ShapingRuleKind.values().Length];
				// Each assignment is guarded separately, so a missing enum constant leaves its
				// slot at 0 without stopping the remaining ones.
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzc.ordinal()] = 1;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzd.ordinal()] = 2;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dze.ordinal()] = 3;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzf.ordinal()] = 4;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzg.ordinal()] = 5;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzh.ordinal()] = 6;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzi.ordinal()] = 7;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dza.ordinal()] = 8;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[ShapingState.ShapingRuleKind.dzb.ordinal()] = 9;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
			}

			internal RuleSwitchMap()
			{
			}

			/// <summary>
			/// Indexed by ShapingRuleKind ordinal; both ShapeText and ApplyRule read it to get the
			/// rule number they compare against.
			/// </summary>
			internal static int[] OrdinalMap;
		}
	}
}
