/*
 * Holds a run of text with the FontLayout it is drawn in, and passes metrics and color requests to
 * that font; setText recomputes width from the font's metrics, while Append adds widths together.
 */
using System;
using System.Runtime.Serialization;

using IKVM.Attributes;

using cytanor.font.layout;
using java.lang;

namespace cytanor.report.layout
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class TextRun : LayoutElement
	{
		private string runText;

		private FontLayout font;

		public virtual FontMetrics GetMetrics()
		{
			return font.GetMetrics();
		}

		public virtual FontLayout GetFont()
		{
			return font;
		}

		public virtual string getText()
		{
			return runText;
		}

		public TextRun(string str, FontLayout font)
		{
			offset = 1;
			runText = str;
			this.font = font;
		}

		public virtual int getColor()
		{
			return font.getColor();
		}

		public virtual void AppendText(string str)
		{
			runText = runText + str;
		}

		public override string toString()
		{
			return new StringBuilder().append(runText).append("(").append(getWidth()).append(")")
				.toString();
		}

		/// <summary>
		/// Joins the other run's text and adds its already-measured width instead of measuring the
		/// joined string again.
		/// </summary>
		public virtual void Append(TextRun other)
		{
			runText = runText + other.runText;
			width += other.getWidth();
		}

		public virtual void setText(string text)
		{
			runText = text;
			width = font.GetMetrics().stringWidth(text);
		}

		/// <summary>
		/// Moves one leading space to the end, so " ab" becomes "ab " and the length stays the
		/// same; width is not recomputed.
		/// </summary>
		internal virtual void TrimLeadingSpace()
		{
			if (runText.Length > 0 && runText[0] == ' ')
			{
				runText = runText.Substring(1) + " ";
			}
		}

		[HideFromJava]
		protected TextRun(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
