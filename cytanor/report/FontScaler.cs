/*
 * Picks a font size for a Text element so that its paragraphs, wrapped at the element width, fit
 * within its height. Metrics are measured once at a base size of 240 and scaled linearly for other
 * sizes. CalculateFontSize first derives a maximum size from the height per paragraph and the
 * widest character, then steps up from the minimum size in increments of 10 while the estimated
 * wrapped height stays below the element height. The metrics must exist before estimation; they
 * are set by the renderer-based constructor or lazily by ComputeHeightScale.
 */
using IKVM.Runtime;

namespace cytanor.report
{
	public class FontScaler : java.lang.Object
	{
		private static int baseFontSize;

		private cytanor.font.layout.FontMetrics metrics;

		private int maxFontSize;

		/// <summary>
		/// Starts at 1.0; ComputeHeightScale overwrites it and ComputeWidthScale can only lower it.
		/// </summary>
		private double scale;

		private static string fontName;

		private static int fontStyle;

		private int width;

		private int height;

		private cytanor.font.layout.StandardFontEncoding fontFactory;

		private int minFontSize;

		internal FontScaler(int elementWidth, int elementHeight, int minSize)
		{
			this.scale = 1.0;
			// Only a zero width or height is refused; negative values pass these checks.
			if (minSize < 0)
			{
				string message = "min size of the scaled font must be nonnegative";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (elementWidth == 0)
			{
				string message = "element width 0 is not allowed";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (elementHeight == 0)
			{
				string message = "element height 0 is not allowed";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			this.width = elementWidth;
			this.height = elementHeight;
			this.minFontSize = minSize;
		}

		internal virtual int CountWrappedLines(string str, cytanor.font.layout.FontMetrics fontMetrics, double factor)
		{
			int lineWidth = 0;
			int lines = 0;
			for (int index = 0; index < global::java.lang.String.instancehelper_length(str); index++)
			{
				int ch = global::java.lang.String.instancehelper_charAt(str, index);
				// Each width is scaled by the size factor and by 4/3 before it is truncated to
				// int.
				int charWidth = ByteCodeHelper.d2i((fontMetrics.GetCharWidth(ch) * factor * 4.0) / 3.0);
				// Wrapping is greedy and per character: with width 100 and each character 40 wide,
				// abc places a and b, then c starts a second line, giving 2. An empty string gives
				// 0 lines.
				if (lineWidth + charWidth <= this.width)
				{
					lineWidth += charWidth;
				}
				else
				{
					lines++;
					lineWidth = charWidth;
				}
			}
			if (lineWidth > 0)
			{
				lines++;
			}
			return lines;
		}

		internal virtual int EstimateTextHeight(global::java.util.List texts, int fontSize)
		{
			// A font size of 120 gives factor 0.5, which halves the base line height; that height
			// is truncated to int before it is multiplied by each text's line count.
			double factor = 1.0 * fontSize / baseFontSize;
			int lineHeight = ByteCodeHelper.d2i(factor * this.GetLineHeight(this.metrics));
			int total = 0;
			global::java.util.Iterator iterator = texts.iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				total += this.CountWrappedLines(text, this.metrics, factor) * lineHeight;
			}
			return total;
		}

		private int GetLineHeight(cytanor.font.layout.FontMetrics fontMetrics)
		{
			return fontMetrics.getAscent() + fontMetrics.getDescent() + fontMetrics.getLeading();
		}

		private void ComputeHeightScale(int lineCount)
		{
			// Integer division: a height of 1200 over 3 paragraphs gives 400 per line, and with a
			// base line height of 300 the scale is 1.333.
			int lineHeight = this.height / lineCount;
			if (this.metrics == null)
			{
				this.metrics = this.fontFactory.MetricsAt(baseFontSize);
			}
			float fontHeight = this.GetLineHeight(this.metrics);
			this.scale = 1.0 * lineHeight / (double)fontHeight;
		}

		private void ComputeWidthScale(global::java.util.List texts)
		{
			// widest is a running maximum across all texts, and maxFontSize is recomputed after
			// each text from the possibly lowered scale, so a scale of 1.333 gives 320.
			int widest = 0;
			for (int i = 0; i < texts.size(); i++)
			{
				string text = (string)texts.get(i);
				for (int j = 0; j < global::java.lang.String.instancehelper_length(text); j++)
				{
					int charWidth = this.metrics.GetCharWidth(global::java.lang.String.instancehelper_charAt(text, j));
					if (widest < charWidth)
					{
						widest = charWidth;
					}
				}
				// This is floating-point division. A width of 500 with a widest character
				// of 240 gives 2.08.
				double widthScale = (double)this.width / widest;
				this.scale = global::java.lang.Math.min(this.scale, widthScale);
				this.maxFontSize = ByteCodeHelper.d2i(baseFontSize * this.scale);
			}
		}

		private string CollectText(Element e)
		{
			global::java.lang.StringBuilder text = new global::java.lang.StringBuilder();
			// Only Text elements contribute; the labels of every paragraph are joined with no
			// separator, and any other element yields an empty string.
			if (e is Text)
			{
				Text textElement = (Text)e;
				for (int p = 0; p < textElement.paragraphs.Length; p++)
				{
					Paragraph paragraph = textElement.paragraphs[p];
					for (int k = 0; k < paragraph.Elements.Length; k++)
					{
						AbstractFontElement part = paragraph.Elements[k];
						text.append(part.Label);
					}
				}
			}
			return text.toString();
		}

		public FontScaler(ReportRendererBase renderer, Element e, int minSize) : this(e.getWidth(), e.getHeight(), minSize)
		{
			string text = this.CollectText(e);
			// Metrics are created once at the base size, for the element's whole text.
			this.metrics = renderer.CreateLayout(fontName, fontStyle, baseFontSize, text);
		}

		internal virtual int CalculateFontSize(Element e)
		{
			if (e.getType() != 35)
			{
				string message = "Scaled font size can be calculated for Text element only";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			global::java.util.ArrayList texts = new global::java.util.ArrayList();
			Text textElement = (Text)e;
			int paragraphCount = textElement.paragraphs.Length;
			for (int p = 0; p < paragraphCount; p++)
			{
				Paragraph paragraph = textElement.paragraphs[p];
				AbstractFontElement[] parts = paragraph.Elements;
				// Paragraphs without elements add no text but are still counted in lineCount
				// below.
				if (parts.Length > 0)
				{
					string text = parts[0].Label;
					for (int k = 1; k < parts.Length; k++)
					{
						text = new global::java.lang.StringBuilder().insert(0, text).append(parts[k].Label).toString();
					}
					texts.add(text);
				}
			}
			if (texts.size() == 0)
			{
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("font scale failed: text not found");
				}
				return baseFontSize;
			}
			// lineCount is at least 1 here because a non-empty texts list needs a paragraph, so
			// ComputeHeightScale never divides by zero.
			int lineCount = textElement.paragraphs.Length;
			// This must run before ComputeWidthScale, which reads the metrics this call may create
			// and lowers the scale it sets.
			this.ComputeHeightScale(lineCount);
			this.ComputeWidthScale(texts);
			// A minimum size of 0 skips this check; otherwise text that is already too tall at the
			// minimum size is an error rather than being shrunk.
			if (this.minFontSize > 0)
			{
				float minHeight = this.EstimateTextHeight(texts, this.minFontSize);
				if (minHeight > this.height)
				{
					string message = new global::java.lang.StringBuilder().append("The element is too small to contain the signature description: minimal height with the same width is ").append(minHeight).append(" twips").toString();
					throw new global::java.lang.IllegalArgumentException(message);
				}
			}
			int step = 10;
			int fontSize = this.minFontSize;
			// The size grows only while the next step still fits strictly below the height, so
			// with minimum 80, text that fits at 100 but not at 110 gives 100; going past
			// maxFontSize clamps to it and stops.
			while (this.EstimateTextHeight(texts, fontSize + step) < this.height)
			{
				fontSize += step;
				if (fontSize > this.maxFontSize)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("calculated font size > max font size");
					}
					fontSize = this.maxFontSize;
					break;
				}
			}
			return fontSize;
		}

		static FontScaler()
		{
			baseFontSize = 240;
			fontName = "SansSerif";
			fontStyle = 0;
		}
	}
}
