/*
 * Draws a TextRun through an ITextElementSink, splitting it into pieces when some characters need
 * a different glyph layout. DrawLayoutText builds a map from character code to GlyphLayout from
 * two sources: the per-character layouts of an embedded subset font, and an EUDC layout from the
 * font cache. It then walks the text and groups neighbouring characters that share a layout. Each
 * group goes to DrawSegment, which emits a measured run and moves the pen along the current
 * rotation. The pen position is kept in nextX and nextY, which DrawLayoutText reads back to place
 * the next group.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.report.layout;
using cytanor.shared.bidi;
using ikvm.runtime;
using java.lang;
using java.util;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc
{
	[SourceFile("SourceFile")]
	public class RotatedTextRenderer : java.lang.Object
	{
		public interface ITextElementSink
		{
			void DrawElement(TextRun run, int x, int y, int baseline);
		}
		/// <summary>
		/// Angle in degrees. DrawSegment moves the pen only for 0, 90, 180 and 270, and any other
		/// value leaves the pen where it is.
		/// </summary>
		private int rotation;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool fontFallback;
		/// <summary>
		/// Pen position after the last DrawSegment call. DrawLayoutText copies it back into its own
		/// x and y.
		/// </summary>
		private int nextX;
		private int nextY;
		/// <summary>
		/// Passed to the font cache when it looks up the EUDC layout.
		/// </summary>
		private FontResolver fontResolver;
		[LineNumberTable(new byte[]
		{
			159, 131, 65, 67,
			105, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RotatedTextRenderer(bool fontFallback, FontResolver fontResolver)
		{
			bool flag = fontFallback;
			this.fontFallback = flag;
			this.fontResolver = fontResolver;
		}
		[LineNumberTable(new byte[]
		{
			159, 89, 66, 126,
			107, 104, 172, 105,
			104, 107, 104, 110,
			104, 110, 134, 104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawSegment(int x, int y, int baseline, RotatedTextRenderer.ITextElementSink sink, FontLayout font, string str, FontMetrics metrics)
		{
			// The segment keeps the original color and style but uses the metrics of its own
			// layout. Its width is measured with those metrics, so the sink receives the width it
			// really has.
			TextRun run = new TextRun(str, new FontLayout(metrics, font.getColor(), font.GetStyle()));
			int num = metrics.stringWidth(str);
			run.setWidth(num);
			sink.DrawElement(run, x, y, baseline);
			// Example: with rotation 90, y of 100 and a width of 30, nextY becomes 70. With 270 it
			// becomes 130, and with 180 x moves left by 30.
			if (this.rotation == 0)
			{
				x += num;
			}
			else
			{
				if (this.rotation == 90)
				{
					y -= num;
				}
				else
				{
					if (this.rotation == 180)
					{
						x -= num;
					}
					else
					{
						if (this.rotation == 270)
						{
							y += num;
						}
					}
				}
			}
			this.nextX = x;
			this.nextY = y;
		}
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 136
		})]
		public virtual void SetRotation(int i)
		{
			this.rotation = i;
		}
		[LineNumberTable(new byte[]
		{
			159, 125, 98, 137,
			111, 162, 136, 109,
			99, 99, 104, 173,
			124, 147, 106, 104,
			103, 127, 10, 113,
			112, 101, 139, 101,
			112, 112, 145, 140,
			198, 124, 101, 110,
			114, 100, 135, 247,
			59, 233, 76, 103,
			136, 228, 71, 105,
			234, 69, 113, 107,
			132, 118, 113, 142,
			133, 181, 122, 107,
			104, 240, 76, 106,
			119, 105, 105, 169,
			101, 134, 133, 107,
			101, 235, 22, 236,
			111, 106, 119, 105,
			233, 69, 131, 239,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void DrawLayoutText([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] TextRun run, int x, int y, int baseline, RotatedTextRenderer.ITextElementSink sink)
		{
			if (!this.fontFallback)
			{
				sink.DrawElement(run, x, y, baseline);
			}
			else
			{
				FontLayout font = run.GetFont();
				FontMetrics metrics = run.GetMetrics().GetTarget();
				HashMap fallbackLayouts = null;
				string text = run.getText();
				FontCache fontCache = FontProvider2.GetInstance().CreateFontCache();
				// Only an embedded GlyphLayout contributes per-character layouts. Its TrueTypeFont
				// is cast to FontSubsetWriter here.
				bool flag = metrics is GlyphLayout && ((GlyphLayout)metrics).isEmbedded();
				if (flag)
				{
					FontSubsetWriter subset = (FontSubsetWriter)((GlyphLayout)metrics).GetTrueTypeFont();
					Map layoutsByChar = subset.GetLayoutsByChar();
					bool flag2 = layoutsByChar != null;
					if (flag2)
					{
						fallbackLayouts = new HashMap();
						Iterator iterator = layoutsByChar.keySet().iterator();
						while (iterator.hasNext())
						{
							Integer key = (Integer)iterator.next();
							TrueTypeFont.StyleLayouts styleLayouts = (TrueTypeFont.StyleLayouts)layoutsByChar.@get(key);
							// The layout for the run's style is preferred, and style 0 is the
							// fallback. A layout at another size is rescaled and stored back into
							// styleLayouts, so later lookups get the rescaled one.
							GlyphLayout layout = styleLayouts.GetLayout(metrics.getStyle());
							flag = (layout == null);
							if (flag)
							{
								layout = styleLayouts.GetLayout(0);
							}
							flag = (layout != null);
							if (flag)
							{
								flag = (layout.GetSize() != metrics.GetSize());
								if (flag)
								{
									layout = layout.AtSize(metrics.GetSize());
									styleLayouts.SetLayout(layout, layout.getStyle());
								}
								fallbackLayouts.put(key, layout);
							}
						}
					}
				}
				// An EUDC entry replaces any subset entry for the same character, because put
				// overwrites an existing key.
				GlyphLayout eudcLayout = fontCache.GetEudcLayout(metrics.GetSize(), metrics.getStyle(), this.fontResolver);
				flag = (eudcLayout != null);
				if (flag)
				{
					int i4 = 0;
					while (i4 < text.Length)
					{
						bool flag2 = eudcLayout.canDisplay(text[i4]);
						if (flag2)
						{
							flag = (fallbackLayouts == null);
							if (flag)
							{
								fallbackLayouts = new HashMap();
							}
							fallbackLayouts.put(Integer.valueOf(text[i4]), eudcLayout);
						}
						i4++;
					}
				}
				// Without any fallback layouts, the whole run is drawn once as it is.
				bool flag3 = fallbackLayouts != null;
				if (flag3)
				{
					StringBuilder stringBuilder = new StringBuilder();
					FontMetrics current = metrics;
					// Right-to-left text is reordered before grouping, so segments are emitted and
					// advanced in the reordered sequence.
					bool flag4 = BidiString.hasRightToLeftChars(text);
					if (flag4)
					{
						text = BidiString.getOrderedString(text, null, true);
					}
					for (int i4 = 0; i4 < text.Length; i4++)
					{
						char c = text[i4];
						int lowSurrogate;
						int codePoint;
						// A surrogate pair is combined into one code point for lookup, and both
						// chars are appended together so a pair is never split. A high surrogate
						// in the last position is treated as a single char.
						bool flag5 = i4 < text.Length - 1 && Character.isHighSurrogate(c);
						if (flag5)
						{
							i4++;
							char c2 = text[i4];
							codePoint = Character.toCodePoint(c, c2);
							lowSurrogate = c2;
						}
						else
						{
							codePoint = c;
							lowSurrogate = 0;
						}
						GlyphLayout charLayout = (GlyphLayout)fallbackLayouts.@get(Integer.valueOf(codePoint));
						// Example: for "ab€c" where only € has a layout L, "ab" is drawn with the
						// base metrics, then "€" with L, and "c" in the final flush.
						flag = (current.equals(charLayout) || (charLayout == null && current.equals(metrics)));
						if (flag)
						{
							stringBuilder.append(c);
							bool flag6 = lowSurrogate != 0;
							if (flag6)
							{
								stringBuilder.append((char)lowSurrogate);
							}
						}
						else
						{
							flag = (stringBuilder.length() != 0);
							if (flag)
							{
								// Flushes the pending group, then continues from the returned pen
								// position so the segments join up.
								this.DrawSegment(x, y, baseline, sink, font, stringBuilder.ToString(), current);
								x = this.nextX;
								y = this.nextY;
								stringBuilder.setLength(0);
							}
							flag = (charLayout == null);
							if (flag)
							{
								current = metrics;
							}
							else
							{
								current = charLayout;
							}
							stringBuilder.append(c);
							bool flag7 = lowSurrogate != 0;
							if (flag7)
							{
								stringBuilder.append((char)lowSurrogate);
							}
						}
					}
					// Flushes the last group, which leaves its end position in nextX and nextY.
					flag = (stringBuilder.length() != 0);
					if (flag)
					{
						this.DrawSegment(x, y, baseline, sink, font, stringBuilder.ToString(), current);
					}
				}
				else
				{
					sink.DrawElement(run, x, y, baseline);
				}
			}
		}
	}
}
