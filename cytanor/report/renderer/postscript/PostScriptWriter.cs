/*
 * Turns laid-out report text runs and list markers into PostScript drawing commands written into
 * memory streams. WriteElement and WriteListItem first set shared state (the cached color in
 * colorBuffer, the font buffer contents, the current font metrics and the first/last run flags),
 * then call WriteStringAt, which shifts coordinates by the context and renderer offsets and passes
 * them to WriteString. WriteString either shows the string itself or hands it to WriteRotatedText,
 * which handles stacked and rotated modes and feeds UpdateUnderline and UpdateStrikeout, which
 * merge the decorations of consecutive runs into one line. List markers of kinds other than 5 to 9
 * are only queued by AddBullet and drawn into the drawing buffer when DrawBullets is called.
 * WriteText is a separate entry that takes its font from the font resources instead of a layout
 * element.
 */
using cytanor.font.layout;
using cytanor.report.layout;
using cytanor.report.util;
using cytanor.shared.bidi;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using FontMetrics = cytanor.font.layout.FontMetrics;

namespace cytanor.report.renderer.postscript
{
	internal class PostScriptWriter : Object
	{
		/// <summary>
		/// Rebuilt by ApplyShear on every call; it only ever holds the most recent shear.
		/// </summary>
		private AffineTransform shearTransform;

		private RenderContext context;

		/// <summary>
		/// Taken from the render context; 3 or more enables font alias resolution and hex glyph
		/// strings for embedded fonts, lower levels always write literal strings.
		/// </summary>
		private int languageLevel;

		private PostScriptRenderer renderer;

		private PostScriptFontResources fontResources;

		private PostScriptColorWriter colorWriter;

		/// <summary>
		/// Set by WriteElement for each run; WriteRotatedText reads ascent, descent and widths from
		/// it, and the decoration trackers compare its GetSize() with the open run's.
		/// </summary>
		private FontMetrics currentMetrics;

		/// <summary>
		/// Holds the color commands written by UpdateColor; copied unchanged into every string
		/// output until the color changes.
		/// </summary>
		private readonly MemoryStream colorBuffer;

		/// <summary>
		/// -1 means no color has been written yet.
		/// </summary>
		private int currentColor;

		/// <summary>
		/// One reused buffer: callers empty it through ResetFontBuffer and fill it, and the string
		/// writers copy whatever it holds into the output.
		/// </summary>
		private readonly MemoryStream fontBuffer;

		/// <summary>
		/// Null until AddBullet queues the first marker; DrawBullets empties it and sets it back to
		/// null.
		/// </summary>
		private ArrayList bullets;

		/// <summary>
		/// Prefix of the last list item written as text by WriteListItem, without the trailing
		/// space.
		/// </summary>
		private string listPrefix;

		/// <summary>
		/// Restored from listPrefix at a beginning chunk and shortened by one level otherwise, in
		/// UpdatePrefix.
		/// </summary>
		private string currentPrefix;

		/// <summary>
		/// Copied from the current text run; UpdateUnderline and UpdateStrikeout start a new box on
		/// a first run.
		/// </summary>
		private bool isFirst;

		/// <summary>
		/// Set from the current text run; forces the open decoration box to be drawn after this run
		/// is added.
		/// </summary>
		private bool isLast;

		/// <summary>
		/// Bounds of the underline box being merged across runs; -1 in left and top means no box is
		/// open.
		/// </summary>
		[System.NonSerialized]
		private int underlineLeft;

		[System.NonSerialized]
		private int underlineTop;

		[System.NonSerialized]
		private int underlineRight;

		[System.NonSerialized]
		private int underlineBottom;

		/// <summary>
		/// Metrics of the font that last extended the underline box, used to detect a size change.
		/// </summary>
		private FontMetrics underlineMetrics;

		/// <summary>
		/// Bounds of the strikeout box, with the same -1 convention as the underline box.
		/// </summary>
		[System.NonSerialized]
		private int strikeLeft;

		[System.NonSerialized]
		private int strikeTop;

		[System.NonSerialized]
		private int strikeRight;

		[System.NonSerialized]
		private int strikeBottom;

		private FontMetrics strikeMetrics;

		/// <summary>
		/// Returns the live queue, not a copy; null before any marker is queued and again after
		/// DrawBullets.
		/// </summary>
		internal virtual ArrayList GetBullets()
		{
			return bullets;
		}

		/// <summary>
		/// Casts the element to TextRun, so any other element type throws InvalidCastException, and
		/// sends the run's text through WriteStringAt into ms.
		/// </summary>
		internal virtual void WriteElement(LayoutElement element, int x, int y, int alignment, int rotation, int textMode, MemoryStream ms)
		{
			TextRun textRun = (TextRun)element;
			// Color and the font buffer must be prepared before writing, because WriteString and
			// WriteRotatedText copy colorBuffer and fontBuffer into the output.
			UpdateColor(textRun.getColor());
			// WriteRotatedText only tells apart 0, 90 and 180; for decoration and per-character
			// offsets any other rotation takes the branches written for 270.
			int textRotation = (short)rotation;
			isFirst = textRun.isFirst();
			isLast = textRun.IsLast();
			fontResources.WriteTextDecorations(element, alignment, ResetFontBuffer());
			FontLayout fontLayout = textRun.GetFont();
			int style = fontLayout.GetStyle();
			// A FontModeWrapper is replaced by its inner font, so all measurements use the wrapped
			// font.
			currentMetrics = fontLayout.GetMetrics().GetTarget();
			FontModeWrapper wrapper;
			if (currentMetrics is FontModeWrapper)
			{
				wrapper = (FontModeWrapper)currentMetrics;
				currentMetrics = wrapper.GetInnerFont();
			}

			string text = textRun.getText();
			// Only strings holding right-to-left characters pass through
			// BidiString.getOrderedString; all others keep their order.
			if (BidiString.hasRightToLeftChars(text))
			{
				text = BidiString.getOrderedString(text, null, true);
			}

			// The name comes from the run's own metrics, not from currentMetrics; with the style
			// suffix it forms the key WriteString looks up.
			string fontName = textRun.GetMetrics().getName();
			if (languageLevel >= 3)
			{
				fontName = PostScriptFontResources.ResolveFontAlias(fontName);
			}

			WriteStringAt(text, x, y, (byte)alignment, textMode, (short)textRotation, fontName, style, ms);
		}

		/// <summary>
		/// Shortens currentPrefix by one level for a chunk that is not a beginning: scanning
		/// backwards for the second-to-last '.' (code 46), it keeps everything up to and including
		/// it. Example: "1.2." has dots at 3 and 1 and becomes "1."; "1." has one dot, so the scan
		/// runs out and the prefix becomes empty. A null chunk changes nothing.
		/// </summary>
		internal virtual void UpdatePrefix(ListChunk chunk)
		{
			if (chunk == null)
			{
				return;
			}

			if (chunk.IsBeginning())
			{
				currentPrefix = listPrefix;
			}
			else
			{
				int lastDot = -1;
				int index = currentPrefix.Length - 1;
				while (true)
				{
					if (index < 0)
					{
						break;
					}
					if (currentPrefix[index] == 46)
					{
						if (lastDot > -1)
						{
							currentPrefix = currentPrefix.Substring(0, index + 1);
							break;
						}
						lastDot = index;
					}
					index += -1;
				}
				// index is -1 when fewer than two dots were found and 0 when the second dot is the
				// first character; both clear the prefix, so ".1." becomes "" and not ".".
				if (index <= 0)
				{
					currentPrefix = "";
				}
			}
		}

		/// <summary>
		/// Kinds 5 to 9 are written at once as text: the value formatted by ListChunk.FormatValue,
		/// a '.' and a space. Every other kind is only queued, and nothing appears for it until
		/// DrawBullets runs.
		/// </summary>
		internal virtual void WriteListItem(BulletChunk bullet, int x, int y, int alignment)
		{
			// Text markers go to the selected stream if there is one, else to the content stream;
			// queued markers end up in the drawing buffer instead.
			MemoryStream memoryStream = context.GetSelectedStream();
			if (memoryStream == null)
			{
				memoryStream = context.GetContentStream();
			}

			switch (bullet.GetOffset2())
			{
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			{
				FontLayout fontLayout = bullet.GetFont();
				string fontName = "SansSerif";
				int style = 0;
				string prefix = ListChunk.FormatValue(bullet.getValue(), bullet.GetOffset2()) + ".";
				// Kept without the trailing space so UpdatePrefix can restore and trim it.
				listPrefix = prefix;
				string itemText = prefix + " ";
				if (fontLayout != null)
				{
					FontMetrics metrics = fontLayout.GetMetrics();
					fontName = metrics.getName();
					if (languageLevel >= 3)
					{
						fontName = PostScriptFontResources.ResolveFontAlias(fontName);
					}

					style = fontLayout.GetStyle();
					// As in WriteElement, the font buffer is reset and filled before the string is
					// written.
					fontResources.WriteTextDecorations(bullet, alignment, ResetFontBuffer());
					UpdateColor(fontLayout.getColor());
				}
				else
				{
					// Without a font the marker uses "SansSerif", style 0 and color 0, and the
					// font buffer is not reset, so it still holds what the last call left there.
					UpdateColor(0);
				}

				// The text sits 100 units left of x; text mode 0 becomes mode 4 in WriteString and
				// rotation 0 keeps list numbers upright.
				WriteStringAt(itemText, x - 100, y, (byte)alignment, 0, 0, fontName, style, memoryStream);
				break;
			}
			default:
				AddBullet(bullet, x, y, bullet.GetOffset2());
				break;
			}
		}

		/// <summary>
		/// Draws every queued marker in the bullet color, then restores the previous fill color and
		/// drops the queue, so a second call without new markers does nothing. Each marker is
		/// placed 15 units above its recorded y and one ascent higher again.
		/// </summary>
		internal virtual void DrawBullets()
		{
			if (bullets != null)
			{
				Color color = colorWriter.GetFillColor();
				colorWriter.setColor(CCConstants.BULLET_COLOR);
				Iterator enumerator = bullets.iterator();
				while (enumerator.hasNext())
				{
					PlacedElement placed = (PlacedElement)enumerator.next();
					int x = placed.getX();
					int y = placed.getY() - 15;
					BulletChunk block = placed.GetBlock();
					int order = placed.GetOrder();
					// The kind stored at queue time picks the shape: 1 a filled 75-unit square, 2
					// a stroked 90-unit circle, anything else a filled 90-unit circle.
					switch (order)
					{
					default:
						FillCircle(x, y - block.GetAscent(), 90, 90);
						break;
					case 1:
						FillSquare(x, y - block.GetAscent(), 75, 75);
						break;
					case 2:
						DrawCircle(x, y - block.GetAscent(), 90, 90);
						break;
					}
				}

				bullets.clear();
				bullets = null;
				colorWriter.setColor(color);
			}
		}

		/// <summary>
		/// Decoration boxes and currentColor start at -1, so no box is open and the first
		/// UpdateColor writes. With a null context, context, fontResources, colorWriter and
		/// renderer stay null and languageLevel stays 0.
		/// </summary>
		internal PostScriptWriter(RenderContext renderContext)
		{
			shearTransform = null;
			currentMetrics = null;
			colorBuffer = new MemoryStream();
			currentColor = -1;
			fontBuffer = new MemoryStream();
			bullets = null;
			listPrefix = "";
			currentPrefix = "";
			isFirst = false;
			isLast = false;
			underlineLeft = -1;
			underlineTop = -1;
			underlineRight = -1;
			underlineBottom = -1;
			underlineMetrics = null;
			strikeLeft = -1;
			strikeTop = -1;
			strikeRight = -1;
			strikeBottom = -1;
			strikeMetrics = null;
			if (renderContext != null)
			{
				context = renderContext;
				languageLevel = renderContext.GetLevel();
				fontResources = renderContext.GetFontResources();
				colorWriter = renderContext.GetColorWriter();
				// The layout object must be a PostScriptRenderer, or this cast throws.
				renderer = (PostScriptRenderer)renderContext.getLayout();
			}
		}

		/// <summary>
		/// Full circles only: start angle 0 and end angle 360.
		/// </summary>
		private void DrawCircle(int x, int y, int width, int height)
		{
			drawArc(x, y, width, height, 0, 360);
		}

		private void FillCircle(int x, int y, int width, int height)
		{
			fillArc(x, y, width, height, 0, 360);
		}

		/// <summary>
		/// Unlike the circles, the square is written through PathSegment with the bullet color
		/// passed explicitly, not the color set in colorWriter. It adds the same offset sum as
		/// WriteStringAt and shrinks each side by 15, so a 75-unit square becomes 60 by 60 at the
		/// shifted corner.
		/// </summary>
		private void FillSquare(int x, int y, int width, int height)
		{
			int ccColor = cytanor.lib.util.ColorUtils.toCcColor(CCConstants.BULLET_COLOR);
			int left = x + (context.GetOriginX() + renderer.GetOffsetX() + renderer.GetClipOffsetX() + renderer.GetTextOffsetX());
			int top = y + (context.GetOriginY() + renderer.GetOffsetY() + renderer.GetClipOffsetY() + renderer.GetTextOffsetY());
			int innerWidth = width + -15;
			int innerHeight = height + -15;
			ItemList path = PathSegment.CreateRectangle(left, top, innerWidth, innerHeight);
			PathSegment.WriteColoredFill(context.GetDrawingBuffer(), path, 1, ccColor);
		}

		/// <summary>
		/// Empties the shared buffer and returns it for the caller to fill; its contents stay, and
		/// are copied into each string written, until the next reset.
		/// </summary>
		private MemoryStream ResetFontBuffer()
		{
			fontBuffer.reset();
			return fontBuffer;
		}

		/// <summary>
		/// Merges the underlines of consecutive alignment-4 runs into one line: the box grows with
		/// each run and is drawn once, when the style drops bit 4, the font size changes or the run
		/// is the last. Other alignments return at once; WriteRotatedText draws their lines per
		/// run. Only left and top are reset after drawing; the start branch seeds right and bottom
		/// again, so stale values are not merged.
		/// </summary>
		private void UpdateUnderline(int style, byte alignment, float x, float y, int width, int height, MemoryStream ms)
		{
			if ((sbyte)alignment != 4)
			{
				return;
			}

			bool flush = false;
			// A run that is still open is drawn and closed first when the style no longer
			// underlines, or when the font's GetSize() value differs from the run's. This keeps runs
			// made with different fonts from merging into one line.
			if ((style & 4) > 0 && underlineMetrics != null && underlineMetrics.GetSize() != currentMetrics.GetSize() && underlineLeft != -1 && underlineTop != -1)
			{
				flush = true;
			}

			if ((style & 4) == 0 && underlineLeft != -1 && underlineTop != -1)
			{
				flush = true;
			}

			if (flush)
			{
				DrawDecorationLines(4, Math.min(underlineLeft, (float)underlineRight), Math.min(underlineTop, (float)underlineBottom), 0, 0, Math.abs(underlineRight - underlineLeft), Math.abs(underlineBottom - underlineTop), ms);
				underlineMetrics = null;
				underlineLeft = -1;
				underlineTop = -1;
				flush = false;
			}

			// A new box starts on a first run or when none is open; a run without bit 4 then adds
			// nothing.
			if (isFirst || underlineLeft == -1 && underlineTop == -1)
			{
				if ((style & 4) == 0)
				{
					return;
				}

				underlineLeft = (int)x;
				underlineRight = (int)x + width;
				underlineTop = (int)y;
				underlineBottom = (int)y + height;
			}

			// Example: an open box from 100 to 400 at y 500 and a run at x 400, width 200, height
			// 0 give right = max(400, 600) = 600; a flush then draws from 100 with dx 500 and dy
			// 0.
			underlineLeft = (int)Math.min(underlineLeft, Math.min(underlineRight, x));
			underlineRight = (int)Math.max(underlineRight, Math.max(x + width, x));
			underlineTop = (int)Math.min(underlineTop, Math.min(underlineBottom, y));
			underlineBottom = (int)Math.max(underlineBottom, Math.max(y + height, y));
			underlineMetrics = currentMetrics;
			// Drawing after the extension means the last run of a group is included in the line.
			if (isLast && underlineLeft != -1 && underlineTop != -1)
			{
				flush = true;
			}

			if (flush)
			{
				DrawDecorationLines(4, Math.min(underlineLeft, (float)underlineRight), Math.min(underlineTop, (float)underlineBottom), 0, 0, Math.abs(underlineRight - underlineLeft), Math.abs(underlineBottom - underlineTop), ms);
				underlineLeft = -1;
				underlineTop = -1;
				underlineMetrics = null;
			}
		}

		/// <summary>
		/// Each line is a newpath, a moveto to the start point, an rlineto by (dx, dy) and a
		/// stroke. Bit 4 starts at (x, y), bit 8 at (x, y) shifted by the strike offsets; a style
		/// with both bits draws both lines with the same length. The two trackers pass one bit each
		/// and zero offsets.
		/// </summary>
		private void DrawDecorationLines(int style, float x, float y, int strikeOffsetX, int strikeOffsetY, int dx, int dy, MemoryStream ms)
		{
			if ((style & 4) > 0)
			{
				ms.writeString((new StringBuilder().append(" [ ] 0 d 15 w newpath ").append(x).append(" ")
					.append(y)
					.append(" moveto ")
					.append(dx)
					.append(" ")
					.append(dy)
					.append(" rlineto stroke")
					.append("\n")
					.toString()) ?? "");
			}

			if ((style & 8) > 0)
			{
				ms.writeString((new StringBuilder().append(" [ ] 0 d 15 w newpath ").append((float)(x + strikeOffsetX)).append(" ")
					.append((float)(y + strikeOffsetY))
					.append(" moveto ")
					.append(dx)
					.append(" ")
					.append(dy)
					.append(" rlineto stroke")
					.append("\n")
					.toString()) ?? "");
			}
		}

		/// <summary>
		/// Creates the queue on first use; each entry keeps the marker, its position and its kind
		/// for DrawBullets.
		/// </summary>
		private void AddBullet(BulletChunk bullet, int x, int y, int order)
		{
			if (bullets == null)
			{
				bullets = new ArrayList();
			}

			bullets.add(new PlacedElement(bullet, x, y, order));
		}

		/// <summary>
		/// Writes text either in a stacked mode (1 to 3), showing each character on its own and
		/// moving the pen after each, or in mode 4 as one string, then handles decorations. Every
		/// offset comes from currentMetrics, so they must belong to this text. colorBuffer and
		/// fontBuffer go out first, followed by a newline.
		/// </summary>
		private void WriteRotatedText(string text, float x, float y, byte alignment, int textMode, short rotation, string fontKey, int style, MemoryStream ms)
		{
			int rotationValue = rotation;
			int alignmentValue = (sbyte)alignment;
			int textRotation = rotationValue;
			char[] chars = text.ToCharArray();
			int ascent = currentMetrics.getAscent();
			int descent = currentMetrics.getDescent();
			int textWidth = currentMetrics.stringWidth(text);
			// ascentHeight equals ascent. totalHeight spans all characters but one: ascent 800,
			// descent 200 and "ABC" give lineHeight 1000, ascentHeight 800 and totalHeight 2000.
			int lineHeight = ascent + descent;
			int ascentHeight = lineHeight - descent;
			int totalHeight = lineHeight * (chars.Length - 1);
			int textOffsetX = 0;
			int textOffsetY = 0;
			int decoWidth = 0;
			int decoHeight = 0;
			int strikeOffsetX = 0;
			int strikeOffsetY = 0;
			int decoOffsetX = 0;
			int decoOffsetY = 0;
			colorBuffer.writeTo(ms);
			fontBuffer.writeTo(ms);
			ms.write(10);
			// Sets only the glyph rotation and decoration geometry. In modes 1 to 3 the lengths
			// are negative at rotation 0 and in the 270 branch, because the line is measured back
			// from the pen position reached after the last character.
			switch (textMode)
			{
			// With the numbers above at rotation 0: textRotation -90, decoWidth -3000,
			// strikeOffsetY -400; the pen ends 3000 right of its start and the line runs 3000 back
			// to it.
			case 1:
				if (rotationValue == 180)
				{
					x -= lineHeight;
				}

				if (rotationValue == 270)
				{
					textRotation = 180;
				}
				else
				{
					textRotation = (short)(rotationValue - 90);
				}

				if (rotationValue == 0)
				{
					decoWidth -= totalHeight + lineHeight;
					strikeOffsetY -= ascentHeight / 2;
					break;
				}

				if (rotationValue == 90)
				{
					decoHeight = totalHeight + lineHeight;
					strikeOffsetX -= ascentHeight / 2;
					break;
				}

				if (rotationValue == 180)
				{
					decoOffsetX = lineHeight;
					decoWidth = totalHeight + lineHeight;
					strikeOffsetY = ascentHeight / 2;
					break;
				}

				decoHeight -= totalHeight + lineHeight;
				strikeOffsetX = ascentHeight / 2;
				break;
			// Turns glyphs by rotation + 90 (0 for 270) and moves x left by descent at 0 and by
			// lineHeight at 180 before drawing; strike offsets add half the descent.
			case 2:
				if (rotationValue == 0)
				{
					x -= descent;
				}

				if (rotationValue == 180)
				{
					x -= lineHeight;
				}

				if (rotationValue == 270)
				{
					textRotation = 0;
				}
				else
				{
					textRotation = (short)(rotationValue + 90);
				}

				if (rotationValue == 0)
				{
					decoWidth -= totalHeight + lineHeight;
					strikeOffsetY -= ascentHeight / 2 + descent / 2;
					break;
				}

				if (rotationValue == 90)
				{
					decoHeight = totalHeight + lineHeight;
					strikeOffsetX -= ascentHeight / 2 + descent / 2;
					break;
				}

				if (rotationValue == 180)
				{
					decoOffsetX = lineHeight;
					decoWidth = totalHeight + lineHeight;
					strikeOffsetY = ascentHeight / 2 + descent / 2;
					break;
				}

				decoHeight -= totalHeight + lineHeight;
				decoOffsetX = ascentHeight + descent;
				strikeOffsetX = ascentHeight / 2 + descent / 2 - decoOffsetX;
				break;
			// Turns glyphs by rotation + 180; 270 gives 450, the same angle as 90. Decoration
			// offsets here use ascent minus descent.
			case 3:
				if (rotationValue == 270)
				{
					textRotation = (short)(textRotation + 180);
				}
				else
				{
					textRotation = (short)(rotationValue + 180);
				}

				if (rotationValue == 0)
				{
					decoWidth -= totalHeight + lineHeight;
					decoOffsetY -= ascent - descent;
					strikeOffsetY = lineHeight / 2 + descent;
					break;
				}

				if (rotationValue == 90)
				{
					decoHeight = totalHeight + lineHeight;
					decoOffsetX -= ascent - descent;
					strikeOffsetX = lineHeight / 2 + descent;
					break;
				}

				if (rotationValue == 180)
				{
					decoWidth = totalHeight + lineHeight + lineHeight;
					decoOffsetY = ascent - descent;
					strikeOffsetY -= lineHeight / 2 + descent;
					break;
				}

				decoHeight -= totalHeight + lineHeight;
				decoOffsetX = ascent - descent;
				strikeOffsetX -= lineHeight / 2;
				break;
			// Keeps the glyph rotation unchanged and measures decorations by stringWidth: at
			// rotation 0 with the numbers above and width 2400, decoWidth is 2400, decoOffsetY 100
			// and strikeOffsetY -300.
			case 4:
				if (rotationValue == 270)
				{
					y += descent / 2;
				}

				if (rotationValue == 0)
				{
					decoWidth = textWidth;
					decoOffsetY = descent / 2;
					strikeOffsetY -= lineHeight / 2 - descent;
					break;
				}

				if (rotationValue == 90)
				{
					decoHeight = textWidth;
					decoOffsetX = descent / 2;
					decoOffsetY -= textWidth;
					strikeOffsetX -= lineHeight / 2 - descent / 2;
					break;
				}

				if (rotationValue == 180)
				{
					decoWidth = textWidth;
					decoOffsetX -= textWidth;
					decoOffsetY -= descent / 2;
					strikeOffsetY = lineHeight / 2 - descent;
					break;
				}

				decoHeight = textWidth;
				decoOffsetX -= descent / 2;
				strikeOffsetX = lineHeight / 2 - descent / 2;
				break;
			}

			// One q ... show Q group for the whole string; decorations then go only to the two
			// trackers, which ignore every alignment but 4.
			if (textMode == 4)
			{
				ms.writeString("q ");
				int fontIndex = -1;
				if (languageLevel < 3)
				{
					ms.writeString((new StringBuilder().append(" (").append(text).append(") ")
						.toString()) ?? "");
				}
				else
				{
					ArrayList fontKeys = fontResources.GetFontKeys();
					if (fontKeys != null && fontKeys.contains(fontKey))
					{
						fontIndex = fontResources.GetFontKeys().indexOf(fontKey);
						ArrayList glyphIndexes = (ArrayList)fontResources.GetGlyphIndexLists().get(fontIndex);
						ArrayList glyphNames = (ArrayList)fontResources.GetGlyphNameLists().get(fontIndex);
						string hexText = "";
						for (int i = 0; i < chars.Length; i++)
						{
							string glyph = PostScriptFontResources.RegisterFontIndex(chars[i], glyphIndexes, glyphNames);
							if (glyph == null)
							{
								glyph = "0000";
							}

							hexText = hexText + glyph ?? "";
						}

						ms.writeString((new StringBuilder().append(" < ").append(hexText).append(" > ")
							.toString()) ?? "");
					}
					else
					{
						ms.writeString((new StringBuilder().append(" (").append(text).append(") ")
							.toString()) ?? "");
					}
				}

				ms.writeString((new StringBuilder().append((float)(x + textOffsetX)).append(" ").append((float)(y + textOffsetY))
					.append(" m ")
					.toString()) ?? "");
				ms.writeString(" 1 -1 scale ");
				ms.writeIntAsString(textRotation);
				ms.writeString(" rotate ");
				if (languageLevel >= 3 && fontIndex > -1)
				{
					ArrayList slantFlags = fontResources.GetSyntheticBoldFlags();
					if (slantFlags != null && slantFlags.get(fontIndex) != null)
					{
						Boolean flag = (Boolean)fontResources.GetSyntheticBoldFlags().get(fontIndex);
						if (flag.booleanValue())
						{
							ApplyShear(ms);
							// With the shear, the strikeout moves by half the descent: toward +x
							// at 90 and -x at 270.
							if ((style & 8) > 0)
							{
								if (rotationValue == 90)
								{
									strikeOffsetX += descent / 2;
								}
								else if (rotationValue == 270)
								{
									strikeOffsetX -= descent / 2;
								}
							}
						}
					}
				}

				ms.writeString(" show Q\n");
				// The trackers get the start position plus offsets, since the pen does not move in
				// this mode.
				UpdateUnderline(style, (byte)alignmentValue, x + decoOffsetX, y + decoOffsetY, decoWidth, decoHeight, ms);
				UpdateStrikeout(style, (byte)alignmentValue, x + decoOffsetX + strikeOffsetX, y + decoOffsetY + strikeOffsetY, decoWidth, decoHeight, ms);
				return;
			}

			// Each character becomes its own q ... show Q group so it can be placed and turned
			// alone. The font key is looked up here at any language level, unlike in mode 4.
			for (int i = 0; i < chars.Length; i++)
			{
				ms.writeString("q ");
				ArrayList fontKeys = fontResources.GetFontKeys();
				if (fontKeys != null && fontKeys.contains(fontKey))
				{
					int fontIndex = fontResources.GetFontKeys().indexOf(fontKey);
					ArrayList glyphIndexes = (ArrayList)fontResources.GetGlyphIndexLists().get(fontIndex);
					ArrayList glyphNames = (ArrayList)fontResources.GetGlyphNameLists().get(fontIndex);
					string glyph = PostScriptFontResources.RegisterFontIndex(chars[i], glyphIndexes, glyphNames);
					if (glyph == null)
					{
						glyph = "0000";
					}

					ms.writeString((new StringBuilder().append(" < ").append(glyph).append(" > ")
						.toString()) ?? "");
				}
				else
				{
					ms.writeString((new StringBuilder().append(" (").append(chars[i] == '(' || chars[i] == ')' || chars[i] == '\\' ? "\\" : "").append(chars[i]).append(") ")
						.toString()) ?? "");
				}

				// Offsets are computed afresh for each character from its own width and do not
				// carry over to the next.
				int charOffsetX = 0;
				int charOffsetY = 0;
				switch (textMode)
				{
				case 1:
					if (rotationValue == 0)
					{
						charOffsetX = descent;
						charOffsetY -= currentMetrics.GetCharWidth(chars[i]) / 2 + ascent / 2;
					}
					else
					{
						if (rotationValue == 90)
						{
							charOffsetY -= descent;
							if (chars.Length > 0)
							{
								charOffsetX -= currentMetrics.GetCharWidth(chars[i]) / 2 + ascent / 2;
							}
						}
						else
						{
							if (rotationValue == 180)
							{
								charOffsetX = lineHeight - descent;
								if (chars.Length > 0)
								{
									charOffsetY = currentMetrics.GetCharWidth(chars[i]) / 2 + ascent / 2;
								}
							}
							else
							{
								charOffsetY = descent;
								if (chars.Length > 0)
								{
									charOffsetX = currentMetrics.GetCharWidth(chars[i]) / 2 + ascent / 2;
								}
							}
						}
					}

					break;
				case 2:
					if (rotationValue == 0)
					{
						charOffsetX += lineHeight;
						if (chars.Length > 0)
						{
							charOffsetY = currentMetrics.GetCharWidth(chars[i]) / 2 - lineHeight / 2;
						}
					}
					else
					{
						if (rotationValue == 90)
						{
							charOffsetY -= lineHeight - descent;
							if (chars.Length > 0)
							{
								charOffsetX = currentMetrics.GetCharWidth(chars[i]) / 2 - lineHeight / 2;
							}
						}
						else
						{
							if (rotationValue == 180)
							{
								charOffsetX = descent;
								if (chars.Length > 0)
								{
									charOffsetY -= currentMetrics.GetCharWidth(chars[i]) / 2 - lineHeight / 2;
								}
							}
							else
							{
								charOffsetY = lineHeight - descent;
								if (chars.Length > 0)
								{
									charOffsetX -= currentMetrics.GetCharWidth(chars[i]) / 2 - lineHeight / 2;
								}
							}
						}
					}

					break;
				case 3:
					if (rotationValue == 0)
					{
						charOffsetY -= lineHeight / 2;
						if (chars.Length > 0)
						{
							charOffsetX = currentMetrics.GetCharWidth(chars[i]);
						}
					}
					else
					{
						if (rotationValue == 90)
						{
							charOffsetX -= lineHeight / 2;
							if (chars.Length > 0)
							{
								charOffsetY -= currentMetrics.GetCharWidth(chars[i]);
							}
						}
						else
						{
							if (rotationValue == 180)
							{
								charOffsetY = lineHeight / 2;
								if (chars.Length > 0)
								{
									charOffsetX -= currentMetrics.GetCharWidth(chars[i]);
								}
							}
							else
							{
								charOffsetX = lineHeight / 2;
								if (chars.Length > 0)
								{
									charOffsetY = currentMetrics.GetCharWidth(chars[i]);
								}
							}
						}
					}

					break;
				}
				ms.writeString((new StringBuilder().append((float)(x + charOffsetX)).append(" ").append((float)(y + charOffsetY))
					.append(" m ")
					.toString()) ?? "");
				ms.writeString(" 1 -1 scale ");
				ms.writeIntAsString(textRotation);
				ms.writeString(" rotate  show Q");
				ms.write(10);
				// Modes 1 and 2 move the pen one lineHeight per character (+x at 0, -y at 90, -x
				// at 180, +y otherwise); mode 3 moves it by the character's width.
				switch (textMode)
				{
				case 1:
				case 2:
					if (rotationValue == 0)
					{
						x += lineHeight;
					}
					else
					{
						if (rotationValue == 90)
						{
							y -= lineHeight;
						}
						else
						{
							if (rotationValue == 180)
							{
								x -= lineHeight;
							}
							else
							{
								y += lineHeight;
							}
						}
					}

					break;
				case 3:
					if (rotationValue == 0)
					{
						x += currentMetrics.GetCharWidth(chars[i]);
					}
					else
					{
						if (rotationValue == 90)
						{
							y -= currentMetrics.GetCharWidth(chars[i]);
						}
						else
						{
							if (rotationValue == 180)
							{
								x -= currentMetrics.GetCharWidth(chars[i]);
							}
							else
							{
								y += currentMetrics.GetCharWidth(chars[i]);
							}
						}
					}

					break;
				}
			}

			// x and y now hold the end pen position. Alignment 4 merges decorations across runs;
			// any other alignment draws the set bits now with the offsets computed above.
			if (alignmentValue == 4)
			{
				UpdateUnderline(style, (byte)alignmentValue, x + decoOffsetX, y + decoOffsetY, decoWidth, decoHeight, ms);
				UpdateStrikeout(style, (byte)alignmentValue, x + decoOffsetX + strikeOffsetX, y + decoOffsetY + strikeOffsetY, decoWidth, decoHeight, ms);
			}
			else
			{
				if ((style & 0xC) > 0)
				{
					DrawDecorationLines(style, x + decoOffsetX, y + decoOffsetY, strikeOffsetX, strikeOffsetY, decoWidth, decoHeight, ms);
				}
			}
		}

		/// <summary>
		/// Builds the font key from the name and one of four suffixes chosen by style &amp; 3,
		/// escapes text for fonts without a key, and then either hands off to WriteRotatedText with
		/// only the decoration bits (style &amp; 0xC) or writes the string, moveto, color, flip,
		/// rotation, optional shear and font buffer itself. The string operand is pushed first and
		/// show comes last.
		/// </summary>
		private void WriteString(string text, float x, float y, byte alignment, int textMode, short rotation, string fontName, int style, MemoryStream ms, bool absolute)
		{
			int alignmentValue = (sbyte)alignment;
			int rotationValue = rotation;
			int styleIndex = style & 3;
			// Mode 0 means mode 4, the whole-string mode.
			if (textMode == 0)
			{
				textMode = 4;
			}

			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(fontName);
			stringBuilder.append(PostScriptFontResources.styleSuffixes[styleIndex]);
			string fontKey = stringBuilder.toString();
			// Text drawn in a font that is not embedded is sent as a literal string. The euro sign
			// becomes 'E', any other character above 255 becomes 0, and '(', ')' and '\' get a
			// backslash so the PostScript string stays well formed (in the stacked modes, which show
			// each character in a literal of its own, WriteRotatedText adds it there).
			if (fontResources.GetFontNames() == null || fontResources.GetFontNames() != null && !fontResources.GetFontKeys().contains(fontKey))
			{
				StringBuilder escaped = new StringBuilder();
				for (int i = 0; i < text.Length; i++)
				{
					int ch = text[i];
					if (ch == 8364 || ch == 8364)
					{
						ch = 69;
					}

					if (ch > 255)
					{
						ch = 0;
					}

					switch (ch)
					{
					case 41:
					case 40:
					case 92:
						if (textMode == 4)
						{
							escaped.append("\\");
						}
						break;
					}

					escaped.append((char)ch);
				}

				text = escaped.toString();
			}

			// Modes other than 4 go to WriteRotatedText, and so does mode 4 with alignment 4,
			// since only that path merges decorations across runs.
			if (textMode != 4)
			{
				WriteRotatedText(text, x, y, (byte)alignmentValue, textMode, (short)rotationValue, fontKey, style & 0xC, ms);
				return;
			}

			if (textMode == 4 && alignmentValue == 4)
			{
				WriteRotatedText(text, x, y, (byte)alignmentValue, textMode, (short)rotationValue, fontKey, style & 0xC, ms);
				return;
			}

			// Only non-absolute calls open with "q " here; the closing " show Q" below is written
			// either way.
			if (!absolute)
			{
				ms.writeString("q ");
			}

			int fontIndex = -1;
			// Below level 3 the text is a literal string; from level 3 a known font key gives a
			// hex string of RegisterFontIndex codes, with "0000" for characters it returns null
			// for.
			if (languageLevel < 3)
			{
				ms.writeString((new StringBuilder().append(" (").append(text).append(") ")
					.toString()) ?? "");
			}
			else
			{
				ArrayList fontKeys = fontResources.GetFontKeys();
				if (fontKeys != null && fontKeys.contains(fontKey))
				{
					fontIndex = fontResources.GetFontKeys().indexOf(fontKey);
					ArrayList glyphIndexes = (ArrayList)fontResources.GetGlyphIndexLists().get(fontIndex);
					ArrayList glyphNames = (ArrayList)fontResources.GetGlyphNameLists().get(fontIndex);
					string hexText = "";
					char[] chars = text.ToCharArray();
					for (int i = 0; i < chars.Length; i++)
					{
						string glyph = PostScriptFontResources.RegisterFontIndex(chars[i], glyphIndexes, glyphNames);
						if (glyph == null)
						{
							glyph = "0000";
						}

						hexText = hexText + glyph ?? "";
					}

					ms.writeString((new StringBuilder().append(" < ").append(hexText).append(" > ")
						.toString()) ?? "");
				}
				else
				{
					ms.writeString((new StringBuilder().append(" (").append(text).append(") ")
						.toString()) ?? "");
				}
			}

			switch (alignmentValue)
			{
			case 1:
			case 4:
				PostScriptWriter2.WriteDoublePair(ms, (double)x, (double)y, " m ");
				break;
			case 2:
				// The layout has already placed the run (x is its left edge), so centre and right
				// alignment subtract no width: "+0 2 div" / "0" leave x as it is.
				ms.writeString((new StringBuilder().append("+0 2 div ").append(x).append(" ex sub ")
					.append(y)
					.append(" m ")
					.toString()) ?? "");
				break;
			case 3:
				ms.writeString((new StringBuilder().append("0 ").append(x).append(" ex sub ")
					.append(y)
					.append(" m ")
					.toString()) ?? "");
				break;
			default:
				PostScriptWriter2.WriteDoublePair(ms, (double)x, (double)y, " m ");
				break;
			}
			// Color follows the moveto here, while WriteRotatedText writes both buffers before the
			// string.
			colorBuffer.writeTo(ms);
			ms.writeString(" 1 -1 scale ");
			ms.writeIntAsString(rotationValue);
			ms.writeString(" rotate ");
			// The shear is added only at level 3 for a known key whose entry in
			// GetSyntheticBoldFlags is a true Boolean; a null list or entry skips it.
			if (languageLevel >= 3 && fontIndex > -1)
			{
				ArrayList slantFlags = fontResources.GetSyntheticBoldFlags();
				if (slantFlags != null && slantFlags.get(fontIndex) != null)
				{
					Boolean flag = (Boolean)fontResources.GetSyntheticBoldFlags().get(fontIndex);
					if (flag.booleanValue())
					{
						ApplyShear(ms);
					}
				}
			}

			fontBuffer.writeTo(ms);
			ms.writeString(" show Q\n");
		}

		/// <summary>
		/// Forwards with text mode 0, which WriteString turns into mode 4.
		/// </summary>
		private void WriteString(string text, float x, float y, byte alignment, short rotation, string fontName, int style, MemoryStream ms, bool absolute)
		{
			int alignmentValue = (sbyte)alignment;
			int rotationValue = rotation;
			WriteString(text, x, y, (byte)alignmentValue, 0, (short)rotationValue, fontName, style, ms, absolute);
		}

		/// <summary>
		/// Adds the context origin and the renderer's offset, clip offset and text offset on each
		/// axis: x 500 with origin 100, offset 20, clip 0 and text offset 5 gives 625. absolute is
		/// false, so the direct path opens with "q ".
		/// </summary>
		private void WriteStringAt(string text, int x, int y, byte alignment, int textMode, short rotation, string fontName, int style, MemoryStream ms)
		{
			int alignmentValue = (sbyte)alignment;
			int rotationValue = rotation;
			int left = x + (context.GetOriginX() + renderer.GetOffsetX() + renderer.GetClipOffsetX() + renderer.GetTextOffsetX());
			int top = y + (context.GetOriginY() + renderer.GetOffsetY() + renderer.GetClipOffsetY() + renderer.GetTextOffsetY());
			WriteString(text, left, top, (byte)alignmentValue, textMode, (short)rotationValue, fontName, style, ms, false);
		}

		/// <summary>
		/// Builds a horizontal shear (x gains a multiple of y, y is unchanged) and writes its six
		/// values through WriteConcatMatrix; getMatrix overwrites all six entries, so the array's
		/// starting values do not matter.
		/// </summary>
		private void ApplyShear(MemoryStream ms)
		{
			shearTransform = AffineTransform.getShearInstance(0.2617993877991494, 0.0);
			double[] matrix = new[]
			{
				1.0, 0.0, 1.0, 0.0, 0.0, 0.0
			};
			shearTransform.getMatrix(matrix);
			PostScriptWriter2.WriteConcatMatrix(ms, matrix);
		}

		/// <summary>
		/// Same merging as UpdateUnderline, on the strike box and style bit 8; the y passed in
		/// already holds the strike offset.
		/// </summary>
		private void UpdateStrikeout(int style, byte alignment, float x, float y, int width, int height, MemoryStream ms)
		{
			if ((sbyte)alignment != 4)
			{
				return;
			}

			bool flush = false;
			if ((style & 8) > 0 && strikeMetrics != null && strikeMetrics.GetSize() != currentMetrics.GetSize() && strikeLeft != -1 && strikeTop != -1)
			{
				flush = true;
			}

			if ((style & 8) == 0 && strikeLeft != -1 && strikeTop != -1)
			{
				flush = true;
			}

			if (flush)
			{
				DrawDecorationLines(8, Math.min(strikeLeft, (float)strikeRight), Math.min(strikeTop, (float)strikeBottom), 0, 0, Math.abs(strikeRight - strikeLeft), Math.abs(strikeBottom - strikeTop), ms);
				strikeMetrics = null;
				strikeLeft = -1;
				strikeTop = -1;
				flush = false;
			}

			// As for underlines, a first run or a closed box restarts the box, and a run without
			// bit 8 adds nothing.
			if (isFirst || strikeLeft == -1 && strikeTop == -1)
			{
				if ((style & 8) == 0)
				{
					return;
				}

				strikeLeft = (int)x;
				strikeRight = (int)x + width;
				strikeTop = (int)y;
				strikeBottom = (int)y + height;
			}

			strikeLeft = (int)Math.min(strikeLeft, Math.min(strikeRight, x));
			strikeRight = (int)Math.max(strikeRight, Math.max(x + width, x));
			strikeTop = (int)Math.min(strikeTop, Math.min(strikeBottom, y));
			strikeBottom = (int)Math.max(strikeBottom, Math.max(y + height, y));
			strikeMetrics = currentMetrics;
			if (isLast && strikeLeft != -1 && strikeTop != -1)
			{
				flush = true;
			}

			if (flush)
			{
				DrawDecorationLines(8, Math.min(strikeLeft, (float)strikeRight), Math.min(strikeTop, (float)strikeBottom), 0, 0, Math.abs(strikeRight - strikeLeft), Math.abs(strikeBottom - strikeTop), ms);
				strikeLeft = -1;
				strikeTop = -1;
				strikeMetrics = null;
			}
		}

		/// <summary>
		/// Strokes an ellipse in the box at (x, y) after adding the WriteStringAt offsets; the
		/// centre is the corner plus half the size, so width 90 at x 1000 gives radius 45 and
		/// centre 1045. Angles are written as 360 minus angle2 and 360 minus angle1.
		/// </summary>
		private void drawArc(int x, int y, int width, int height, int angle1, int angle2)
		{
			x += context.GetOriginX() + renderer.GetOffsetX() + renderer.GetClipOffsetX() + renderer.GetTextOffsetX();
			y += context.GetOriginY() + renderer.GetOffsetY() + renderer.GetClipOffsetY() + renderer.GetTextOffsetY();
			double radiusY = height / 2.0;
			double radiusX = width / 2.0;
			double centerX = x + radiusX;
			double centerY = y + radiusY;
			MemoryStream stream = context.GetDrawingBuffer();
			// The line width is written into the drawing buffer before every path this method
			// strokes.
			PostScriptWriter2.WriteLineWidth(15.0, stream);
			// For a full circle, a partial ellipse from 90 (radius up to 45) or from 45 (radius up
			// to 130) to 0 is stroked before the full one; larger radii get only the full one. The
			// 90-unit bullet circles, radius 45, take the first branch.
			if (angle2 == 360)
			{
				if (radiusX <= 45.0)
				{
					stream.writeString((new StringBuilder().append("n ").append(centerX).append(" ")
						.append(centerY)
						.append(" ")
						.append(radiusX)
						.append(" ")
						.append(radiusY)
						.append(" ")
						.append(90.0)
						.append(" ")
						.append(360.0 - angle2)
						.append(" ellipse S")
						.append("\n")
						.toString()) ?? "");
				}
				else if (radiusX <= 130.0)
				{
					stream.writeString((new StringBuilder().append("n ").append(centerX).append(" ")
						.append(centerY)
						.append(" ")
						.append(radiusX)
						.append(" ")
						.append(radiusY)
						.append(" ")
						.append(45.0)
						.append(" ")
						.append(360.0 - angle2)
						.append(" ellipse S")
						.append("\n")
						.toString()) ?? "");
				}
			}

			stream.writeString((new StringBuilder().append("n ").append(centerX).append(" ")
				.append(centerY)
				.append(" ")
				.append(radiusX)
				.append(" ")
				.append(radiusY)
				.append(" ")
				.append(360.0 - angle2)
				.append(" ")
				.append(360.0 - angle1)
				.append(" ellipse S")
				.append("\n")
				.toString()) ?? "");
		}

		/// <summary>
		/// Same geometry as drawArc, but one ellipse ending in the fill operator and no line width.
		/// </summary>
		private void fillArc(int x, int y, int width, int height, int angle1, int angle2)
		{
			x += context.GetOriginX() + renderer.GetOffsetX() + renderer.GetClipOffsetX() + renderer.GetTextOffsetX();
			y += context.GetOriginY() + renderer.GetOffsetY() + renderer.GetClipOffsetY() + renderer.GetTextOffsetY();
			double radiusY = height / 2.0;
			double radiusX = width / 2.0;
			double centerX = x + radiusX;
			double centerY = y + radiusY;
			context.GetDrawingBuffer().writeString((new StringBuilder().append("n ").append(centerX).append(" ").append(centerY)
				.append(" ")
				.append(radiusX)
				.append(" ")
				.append(radiusY)
				.append(" ")
				.append(360.0 - angle2)
				.append(" ")
				.append(360.0 - angle1)
				.append(" ellipse f")
				.append("\n")
				.toString()) ?? "");
		}

		/// <summary>
		/// Rewrites colorBuffer only on a change, so runs sharing a color reuse the same bytes; the
		/// initial -1 makes the first call write unless it passes -1.
		/// </summary>
		private void UpdateColor(int color)
		{
			if (color != currentColor)
			{
				currentColor = color;
				colorBuffer.reset();
				PostScriptColorWriter.WriteRgbColor(colorBuffer, color);
			}
		}

		/// <summary>
		/// Draws text in the font held by the font resources, not a layout run. Non-absolute
		/// coordinates get the origin, offset and clip offsets but, unlike WriteStringAt, no text
		/// offset.
		/// </summary>
		protected internal virtual void WriteText(string text, float x, float y, bool absolute)
		{
			if (!absolute)
			{
				x += context.GetOriginX() + renderer.GetOffsetX() + renderer.GetClipOffsetX();
				y += context.GetOriginY() + renderer.GetOffsetY() + renderer.GetClipOffsetY();
			}

			Font font = fontResources.getFont();
			string name = font.getName();
			string fontName;
			if (languageLevel >= 3 && fontResources.GetFontKeys().contains(name + PostScriptFontResources.styleSuffixes[font.getStyle()]))
			{
				// Embedded font names include the style suffix, so they match the font keys used
				// for embedded glyph lookup; a standard font's name already carries its style.
				string styledName = name + PostScriptFontResources.styleSuffixes[font.getStyle()];
				fontName = PostScriptFontResources.StripFontNameSpaces(styledName);
			}
			else
			{
				fontName = PostScriptFontResources.StripFontNameSpaces(name);
			}

			// The definition fills the font buffer that WriteString copies after the rotate, and
			// the current fill color becomes the text color.
			PostScriptFontResources.WriteFontDefinition(ResetFontBuffer(), fontName, font.getSize());
			UpdateColor(cytanor.lib.util.ColorUtils.toCcColor(colorWriter.GetFillColor()));
			// Alignment 1 and text mode 0, which becomes 4, keep this on WriteString's direct
			// path, never WriteRotatedText.
			WriteString(text, x, y, 1, 0, font.getName(), font.getStyle(), context.GetDrawingBuffer(), absolute);
		}
	}
}
