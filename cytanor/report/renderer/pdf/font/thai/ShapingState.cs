namespace cytanor.report.renderer.pdf.font.thai
{
	/// <summary>
	/// One step of the Thai shaping state machine ThaiShaper runs over a text: for the state
	/// left by the previous character and the class of the next one, the rule that places the
	/// next character's glyph (GetRule) and the state after it (GetNextState).
	/// States: 0 no base; 1 a consonant (or a dotted circle) with nothing above; 2 an ascender
	/// consonant (ป ฝ ฟ) with nothing above; 3 a descender consonant (ญ ฎ ฏ ฐ) with nothing
	/// above; 4 a consonant with an above vowel or mark; 5 an ascender consonant with an above
	/// vowel or mark; 6 a consonant with its tone mark; 7 an ascender consonant with its tone mark.
	/// </summary>
	public sealed class ShapingState : java.lang.Object
	{
		private const int StateCount = 8;

		private static readonly ShapingState[,] table = Build();

		private readonly ShapingRuleKind rule;

		private readonly int next;

		private ShapingState(ShapingRuleKind rule, int next)
		{
			this.rule = rule;
			this.next = next;
		}

		/// <summary>The transition from a state for a character class; states out of range count as 0.</summary>
		public static ShapingState Get(byte state, ThaiCharClass charClass)
		{
			int s = (sbyte)state;
			if (s < 0 || s >= StateCount)
			{
				s = 0;
			}
			return table[s, charClass.ordinal()];
		}

		/// <summary>The rule that places the character.</summary>
		public ShapingRuleKind GetRule()
		{
			return rule;
		}

		/// <summary>The state after the character.</summary>
		public int GetNextState()
		{
			return next;
		}

		private static ShapingState[,] Build()
		{
			ThaiCharClass[] classes = ThaiCharClass.values();
			ShapingState[,] t = new ShapingState[StateCount, classes.Length];
			for (int s = 0; s < StateCount; s++)
			{
				foreach (ThaiCharClass c in classes)
				{
					t[s, c.ordinal()] = Transition(s, c);
				}
			}
			return t;
		}

		private static ShapingState Of(ShapingRuleKind rule, int next)
		{
			return new ShapingState(rule, next);
		}

		private static ShapingState Transition(int s, ThaiCharClass c)
		{
			bool ascender = s == 2 || s == 5 || s == 7;
			if (c == ThaiCharClass.CON)
			{
				return Of(ShapingRuleKind.None, 1);
			}
			if (c == ThaiCharClass.COA)
			{
				return Of(ShapingRuleKind.None, 2);
			}
			if (c == ThaiCharClass.COD)
			{
				return Of(ShapingRuleKind.None, 3);
			}
			if (c == ThaiCharClass.NON || c == ThaiCharClass.LVO || c == ThaiCharClass.FV2 || c == ThaiCharClass.FV3)
			{
				return Of(ShapingRuleKind.None, 0);
			}
			if (c == ThaiCharClass.FV1)
			{
				// Sara am without a base gets a dotted circle; after an ascender consonant or a
				// tone mark its nikhahit is placed again (dza), which makes ThaiShaper split it.
				if (s == 0)
				{
					return Of(ShapingRuleKind.dzi, 0);
				}
				return Of(s == 2 || s == 6 || s == 7 ? ShapingRuleKind.dza : ShapingRuleKind.None, 0);
			}
			if (c == ThaiCharClass.BV1 || c == ThaiCharClass.BV2 || c == ThaiCharClass.BDI)
			{
				if (s == 0)
				{
					return Of(ShapingRuleKind.dzh, 1);
				}
				// Below a descender consonant the consonant loses its descender or the vowel is
				// lowered.
				return Of(s == 3 ? ShapingRuleKind.dzg : ShapingRuleKind.dzb, s);
			}
			if (c == ThaiCharClass.AV1 || c == ThaiCharClass.AV2 || c == ThaiCharClass.AV3)
			{
				switch (s)
				{
					case 0:
						return Of(ShapingRuleKind.dzh, 4);
					case 1:
					case 3:
						return Of(ShapingRuleKind.dza, 4);
					case 2:
						return Of(ShapingRuleKind.dzc, 5);
					default:
						return Of(ShapingRuleKind.dzh, ascender ? 5 : 4);
				}
			}
			// Nikhahit and maitaikhu take the above-vowel place: shifted left on an ascender
			// consonant.
			if (c == ThaiCharClass.NIK || c == ThaiCharClass.AD2)
			{
				switch (s)
				{
					case 0:
						return Of(ShapingRuleKind.dzh, 4);
					case 1:
					case 3:
						return Of(ShapingRuleKind.dza, 4);
					case 2:
						return Of(ShapingRuleKind.dze, 5);
					default:
						return Of(ShapingRuleKind.dzh, ascender ? 5 : 4);
				}
			}
			// Tone marks and the other above diacritics: low when nothing is above the consonant,
			// shifted left on an ascender consonant, unchanged above an above vowel.
			switch (s)
			{
				case 0:
					return Of(ShapingRuleKind.dzh, 6);
				case 1:
				case 3:
					return Of(ShapingRuleKind.dzf, 6);
				case 2:
					return Of(ShapingRuleKind.dze, 7);
				case 4:
					return Of(ShapingRuleKind.dzb, 6);
				case 5:
					return Of(ShapingRuleKind.dzd, 7);
				default:
					return Of(ShapingRuleKind.dzh, s);
			}
		}

		/// <summary>
		/// How ThaiShaper places a character (see its RuleSwitchMap): dzc above vowel shifted left,
		/// dzd tone mark shifted left above a vowel, dze mark shifted left and low, dzf mark low,
		/// dzg below a descender consonant, dzh dotted circle first, dzi dotted circle before a
		/// baseless sara am, dza and dzb unchanged (marks on a plain consonant), None unchanged.
		/// </summary>
		public sealed class ShapingRuleKind : java.lang.Enum
		{
			public static readonly ShapingRuleKind None = new ShapingRuleKind("None", 0);

			public static readonly ShapingRuleKind dza = new ShapingRuleKind("dza", 1);

			public static readonly ShapingRuleKind dzb = new ShapingRuleKind("dzb", 2);

			public static readonly ShapingRuleKind dzc = new ShapingRuleKind("dzc", 3);

			public static readonly ShapingRuleKind dzd = new ShapingRuleKind("dzd", 4);

			public static readonly ShapingRuleKind dze = new ShapingRuleKind("dze", 5);

			public static readonly ShapingRuleKind dzf = new ShapingRuleKind("dzf", 6);

			public static readonly ShapingRuleKind dzg = new ShapingRuleKind("dzg", 7);

			public static readonly ShapingRuleKind dzh = new ShapingRuleKind("dzh", 8);

			public static readonly ShapingRuleKind dzi = new ShapingRuleKind("dzi", 9);

			private static readonly ShapingRuleKind[] all = { None, dza, dzb, dzc, dzd, dze, dzf, dzg, dzh, dzi };

			private ShapingRuleKind(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static ShapingRuleKind[] values()
			{
				return (ShapingRuleKind[])all.Clone();
			}
		}
	}
}
