namespace cytanor.report.renderer.html.h
{
	/// <summary>
	/// The paragraph properties of a block of HTML text, as the paragraph style registry
	/// (LineStyleRegistry) names them: indents and line spacing in twips, the alignment code
	/// (1 left, 2 centre, 3 right, 4 justified) and whether lines may not wrap.
	/// </summary>
	public class HtmlParagraphProperties : java.lang.Object
	{
		private readonly int leftIndent;

		private readonly int rightIndent;

		private readonly int firstLineIndent;

		private readonly int lineSpacingAbsolute;

		private readonly double lineSpacingRelative;

		private readonly int alignment;

		private readonly bool noWrap;

		public HtmlParagraphProperties(int leftIndent, int rightIndent, int firstLineIndent, int lineSpacingAbsolute, double lineSpacingRelative, int alignment, bool noWrap)
		{
			this.leftIndent = leftIndent;
			this.rightIndent = rightIndent;
			this.firstLineIndent = firstLineIndent;
			this.lineSpacingAbsolute = lineSpacingAbsolute;
			this.lineSpacingRelative = lineSpacingRelative;
			this.alignment = alignment;
			this.noWrap = noWrap;
		}

		/// <summary>The absolute line spacing, int.MinValue when the relative spacing applies.</summary>
		public virtual int getLineSpacingAbsolute()
		{
			return lineSpacingAbsolute;
		}

		public virtual double getLineSpacingRelative()
		{
			return lineSpacingRelative;
		}

		/// <summary>The left indent.</summary>
		public virtual int getLeftIndent()
		{
			return leftIndent;
		}

		/// <summary>The right indent.</summary>
		public virtual int getRightIndent()
		{
			return rightIndent;
		}

		/// <summary>The first-line indent.</summary>
		public virtual int getFirstLineIndent()
		{
			return firstLineIndent;
		}

		/// <summary>The alignment code.</summary>
		public virtual int getAlignment()
		{
			return alignment;
		}

		/// <summary>Whether the lines must not wrap.</summary>
		public virtual bool isNoWrap()
		{
			return noWrap;
		}
	}
}
