/*
 * Describes a paragraph's indents, alignment and line spacing, with a spacing kind that says which
 * of the two spacing values counts. ClassifySpacing turns a pair of spacing values into that kind:
 * 0 when neither applies, 1 for relative spacing and 2 for absolute spacing. GetKind fills in the
 * kind lazily when the constructor received -1. Matches compares a candidate against this format
 * and checks only the spacing value that the candidate's kind selects.
 */
namespace cytanor.report.renderer.html;

public class ParagraphFormat : java.lang.Object
	{
		private string text;

		private readonly int leftIndent;

		private readonly int rightIndent;

		private readonly int firstLineIndent;

		private readonly int lineSpacingAbsolute;

		private readonly double lineSpacingRelative;

		private readonly int alignment;

		/// <summary>
		/// This field is not readonly because GetKind may replace a -1 from the constructor with
		/// the classified kind.
		/// </summary>
		private int spacingKind;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 162, 105, 104, 104, 104, 105, 105, 105,
			107, 105
		})]
		public ParagraphFormat(string text, int type, int leftIndent, int rightIndent, int firstLineIndent, int lineSpacingAbsolute, double lineSpacingRelative, int align) : base()
		{
			this.text = text;
			this.spacingKind = type;
			this.leftIndent = leftIndent;
			this.rightIndent = rightIndent;
			this.firstLineIndent = firstLineIndent;
			this.lineSpacingAbsolute = lineSpacingAbsolute;
			this.lineSpacingRelative = lineSpacingRelative;
			this.alignment = align;
		}

		[IKVM.Attributes.LineNumberTable(144)]
		public virtual string GetName()
		{
			return this.text;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 162, 159, 17, 163, 147, 123, 195, 107,
			195
		})]
		public virtual bool Matches(int spacingKind, int leftIndent, int rightIndent, int firstLineIndent, int lineSpacingAbsolute, double lineSpacingRelative, int alignment)
		{
			// This reads the stored field directly rather than calling GetKind, so a format still
			// holding -1 matches only a caller that also passes -1.
			bool flag = this.alignment != alignment || this.leftIndent != leftIndent || this.rightIndent != rightIndent || this.firstLineIndent != firstLineIndent || this.spacingKind != spacingKind;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				// Kind 1 compares relative spacing with a 0.05 tolerance, so a stored 1.5 against
				// 1.53 differs by 0.03 and still matches. Kind 2 needs the absolute spacing to be
				// exactly equal. Any other kind ignores both spacing values.
				int num2 = spacingKind;
				bool flag2 = num2 == 1;
				if (flag2)
				{
					bool flag3 = System.Math.Abs(this.lineSpacingRelative - lineSpacingRelative) > 0.05;
					if (flag3)
					{
						return false;
					}
				}
				else
				{
					bool flag4 = num2 == 2;
					if (flag4)
					{
						bool flag5 = this.lineSpacingAbsolute != lineSpacingAbsolute;
						if (flag5)
						{
							return false;
						}
					}
				}
				result = true;
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 102, 130, 99, 105, 121, 197, 131
		})]
		public static int ClassifySpacing(int lineSpacingAbsolute, double lineSpacingRelative)
		{
			int result = 0;
			// When the absolute value is int.MinValue, the relative value decides: (MinValue, 1.5)
			// gives 1, while (MinValue, 1.02) lies within 0.05 of 1.0 and gives 0. Any other
			// absolute value, such as 12, gives 2 whatever the relative value is.
			bool flag = lineSpacingAbsolute == -2147483648;
			if (flag)
			{
				bool flag2 = System.Math.Abs(lineSpacingRelative - 1.0) > 0.05;
				if (flag2)
				{
					result = 1;
				}
			}
			else
			{
				result = 2;
			}
			return result;
		}

		[IKVM.Attributes.LineNumberTable(72)]
		public virtual int getFirstLineIndent()
		{
			return this.firstLineIndent;
		}

		[IKVM.Attributes.LineNumberTable(80)]
		public virtual int getLeftIndent()
		{
			return this.leftIndent;
		}

		[IKVM.Attributes.LineNumberTable(88)]
		public virtual int getLineSpacingAbsolute()
		{
			return this.lineSpacingAbsolute;
		}

		[IKVM.Attributes.LineNumberTable(96)]
		public virtual double getLineSpacingRelative()
		{
			return this.lineSpacingRelative;
		}

		[IKVM.Attributes.LineNumberTable(104)]
		public virtual int getRightIndent()
		{
			return this.rightIndent;
		}

		[IKVM.Attributes.LineNumberTable(152)]
		public virtual int GetAlignment()
		{
			return this.alignment;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 98, 162, 106, 152
		})]
		public virtual int GetKind()
		{
			bool flag = this.spacingKind == -1;
			if (flag)
			{
				// The result is stored back, so classification runs at most once for each
				// instance.
				this.spacingKind = cytanor.report.renderer.html.ParagraphFormat.ClassifySpacing(this.lineSpacingAbsolute, this.lineSpacingRelative);
			}
			return this.spacingKind;
		}
}
