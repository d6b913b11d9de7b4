/*
 * Layout element marking a line or paragraph break, carrying flags for soft, spaced, keep-lines,
 * break-before and suppressed breaks, plus the text and font of a text run applied to it.
 * Paragraph metrics come from an optional ParagraphLayout. When none is given, indents fall back
 * to 0, relative spacing to 1.0 and absolute spacing to int.MinValue. LineFlowLayout reads
 * IsSoftBreak on a break found at the start of a line to decide whether that break adds an extra
 * line of height.
 */
using System;
using System.Runtime.Serialization;

namespace cytanor.report.layout
{
	[Serializable]
	public class LineBreak : LayoutElement
	{
		protected LineBreak(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public virtual string GetText()
		{
			return this.text;
		}

		public virtual bool IsBreakBefore()
		{
			return this.breakBefore;
		}

		public virtual bool IsSoftBreak()
		{
			return this.softBreak;
		}

		public virtual bool IsSpaced()
		{
			return this.spaced;
		}

		public virtual int getFirstLineIndent()
		{
			bool flag = this.paragraph == null;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				result = this.paragraph.getFirstLineIndent();
			}
			return result;
		}

		public virtual int getLineSpacingAbsolute()
		{
			bool flag = this.paragraph == null;
			int result;
			if (flag)
			{
				// LineFlowLayout treats int.MinValue together with a nonzero relative spacing as a
				// case where a line reporting zero spacing reuses the previous line's spacing.
				result = -2147483648;
			}
			else
			{
				result = this.paragraph.getLineSpacingAbsolute();
			}
			return result;
		}

		public virtual double getLineSpacingRelative()
		{
			bool flag = this.paragraph == null;
			double result;
			if (flag)
			{
				result = 1.0;
			}
			else
			{
				result = this.paragraph.getLineSpacingRelative();
			}
			return result;
		}

		public virtual cytanor.font.layout.FontLayout GetFontLayout()
		{
			return this.fontLayout;
		}

		public virtual int getLeftIndent()
		{
			bool flag = this.paragraph == null;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				result = this.paragraph.getLeftIndent();
			}
			return result;
		}

		public virtual int getRightIndent()
		{
			bool flag = this.paragraph == null;
			int result;
			if (flag)
			{
				result = 0;
			}
			else
			{
				result = this.paragraph.getRightIndent();
			}
			return result;
		}

		public virtual bool IsKeepLines()
		{
			return this.keepLines;
		}

		public virtual void SetSoftBreak(bool b)
		{
			int num = b ? 1 : 0;
			this.softBreak = (num != 0);
		}

		public virtual void SetSuppressed(bool b)
		{
			int num = b ? 1 : 0;
			this.suppressed = (num != 0);
		}

		public virtual void SetSpaced(bool b)
		{
			int num = b ? 1 : 0;
			this.spaced = (num != 0);
		}

		public LineBreak(ParagraphLayout nextBlock)
		{
			this.text = "";
			this.softBreak = false;
			this.suppressed = false;
			// offset is an inherited field that break elements set to 2; a new break starts as a
			// hard break with empty text.
			this.offset = 2;
			this.paragraph = nextBlock;
		}

		public virtual void ApplyTextRun(TextRun run)
		{
			this.text = run.getText();
			this.fontLayout = run.GetFont();
		}

		public virtual void SetBreakBefore(bool b)
		{
			int num = b ? 1 : 0;
			this.breakBefore = (num != 0);
		}

		public override string toString()
		{
			// Returns literal backslash-n pairs: one for a soft break, two for a hard break.
			return this.softBreak ? "\\n" : "\\n\\n";
		}

		public virtual void SetKeepLines(bool b)
		{
			int num = b ? 1 : 0;
			this.keepLines = (num != 0);
		}

		private bool breakBefore = false;

		private string text;

		private cytanor.font.layout.FontLayout fontLayout;

		private bool spaced = false;

		private bool keepLines = false;

		private ParagraphLayout paragraph;

		private bool softBreak;

		private bool suppressed;
	}
}
