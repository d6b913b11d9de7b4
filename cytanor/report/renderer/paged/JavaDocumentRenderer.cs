/*
 * Records a report's page content as drawing commands into section recorders supplied by
 * SectionStreamWriter objects, and collects an outline of bookmarks with their start and end
 * positions. Positions are tracked through a base origin (originX, originY) plus a mutable origin
 * Point saved and restored on a stack, so nested cells draw relative to their parent. DrawText
 * switches drawing to a nested writer built on the trailer recorder's resources, and BeginRow
 * writes that nested output back into the root trailer buffer and restores the root writer.
 * AddBookmark and EndRow must be called in matched pairs, as must each origin push and pop.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.font.layout;
using cytanor.graphics.encode;
using cytanor.report;
using cytanor.report.certificate;
using cytanor.report.layout;
using cytanor.report.renderer.doc;
using cytanor.report.util;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.util;
using javax.imageio;

namespace cytanor.report.renderer.paged
{
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.renderer.doc.r" })]
	public class JavaDocumentRenderer : Object, IDocumentRenderer, IDocumentPainter, IGraphicsSurface
	{
		// Writer whose trailer section receives drawing; it is replaced inside a text cell and
		// reset to rootWriter by BeginRow.
		private SectionStreamWriter currentWriter;
		private SectionStreamWriter rootWriter;
		// Graphics used for bullet shapes and as the template for CreateGraphics; it is
		// re-attached to whichever recorder is current.
		private RecordingGraphics pageGraphics;
		// Mode and options stored by DrawFormattedText and reused by every later text run until
		// the next call.
		private int textMode;
		[Signature("Ljava/util/Stack<Ljava/awt/Point;>;")]
		private Stack originStack;
		private int originX;
		private int originY;
		private int textOptions;
		private Point origin;
		// Offsets of the open text cell relative to the base origin; both zero means no cell is
		// open.
		private int cellOffsetX;
		private int cellOffsetY;
		// Trailer buffer size just before the last CreateGraphics call, used by DrawError to
		// discard that output.
		private int graphicsStart;
		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/java/d$a;>;")]
		private List outline;
		[Signature("Ljava/util/Stack<Lcom/solrivik/report/renderer/java/d$a;>;")]
		private Stack openEntries;
		// Vertical position stamped onto bookmark starts and ends.
		private int currentY;
		private int pageNumber;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 113, 98, 233, 47, 236, 72, 108, 140, 232, 
			71, 115, 119, 109, 123
		})]
		public JavaDocumentRenderer(SectionStreamWriter writer)
		{
			originStack = new Stack();
			outline = new ArrayList();
			openEntries = new Stack();
			pageNumber = 1;
			rootWriter = writer;
			currentWriter = writer;
			// Static setup runs before the first RecordingGraphics is constructed.
			RecordingGraphics.InitializeStatics();
			pageGraphics = new RecordingGraphics(writer.GetTrailerSection());
			origin = writer.GetOrigin();
			// Root outline entry: level 0, empty text, no target, y 0, page 1; its end values stay
			// 0 because it is never pushed onto openEntries.
			outline.add(new OutlineEntry(0, "", null, 0, 1));
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/java/d$a;>;")]
		[LineNumberTable(465)]
		public virtual List GetOutline()
		{
			return outline;
		}

		[LineNumberTable(new byte[]
		{
			159, 31, 130, 104, 104, 109, 109
		})]
		public virtual void SetOrigin(int x, int y)
		{
			// Updates both the base origin and the current origin Point so that later pushes are
			// computed from the new base.
			originX = x;
			originY = y;
			origin.x = x;
			origin.y = y;
		}

		[LineNumberTable(new byte[]
		{
			159,
			28,
			98,
			104
		})]
		public virtual void SetOutlineLevel(int page)
		{
			// Despite the parameter name, only the page number used by later bookmarks changes.
			pageNumber = page;
		}

		[LineNumberTable(new byte[]
		{
			159,
			24,
			66,
			109
		})]
		public virtual void startPage()
		{
			currentY = originY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 33, 98, 126
		})]
		private void PopOrigin()
		{
			// Copies the saved point into the existing origin object instead of replacing the
			// reference, so any holder of that Point sees the restored value.
			origin.setLocation((Point)originStack.pop());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 69, 130, 104, 104, 112, 130, 127, 18
		})]
		private void DrawTextRun(int x, int y, TextRun run, int baseline)
		{
			string text = run.getText();
			int width = run.getWidth();
			// Empty or missing text, or a non-positive width, records nothing.
			if (text == null || String.instancehelper_length(text) == 0 || width <= 0)
			{
				return;
			}
			currentWriter.GetTrailerSection().DrawString(text, x, y, baseline, width, width, textMode, run.getColor(), textOptions, run.GetFont());
		}

		[LineNumberTable(new byte[]
		{
			159, 80, 130, 255, 24, 70, 168, 127, 13, 124,
			100, 104, 145, 99, 137, 127, 5, 166, 107, 127,
			18, 134, 107, 127, 12, 131, 107, 191, 20
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawBullet(int x, int y, BulletChunk bullet, int baseline)
		{
			// The bullet kind chooses the shape: filled circle by default, outlined circle for 2,
			// filled square for 1, numbered label for 5 to 9. Shapes go through pageGraphics with
			// the origin added, while labels go to the recorder in local coordinates.
			switch (bullet.GetOffset2())
			{
			default:
			{
				int top = y - bullet.GetAscent();
				pageGraphics.fillArc(x + origin.x, top + origin.y, 90, 90, 0, 360);
				break;
			}
			case 2:
			{
				int top = y - bullet.GetAscent();
				pageGraphics.drawArc(x + origin.x, top + origin.y, 90, 90, 0, 360);
				break;
			}
			case 1:
			{
				int top = y - bullet.GetAscent();
				pageGraphics.fillRect(x + origin.x, top + origin.y, 75, 75);
				break;
			}
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			{
				FontLayout font = bullet.GetFont();
				// Label is the value formatted for the bullet kind followed by a period, for
				// example value 3 gives "<formatted 3>." and then a trailing space is appended.
				string text = new StringBuilder().append(ListChunk.FormatValue(bullet.getValue(), bullet.GetOffset2())).append(".").toString();
				string text2 = new StringBuilder().append(text).append(" ").toString();
				int color;
				int width;
				// Without a font the label falls back to colour 0 and the bullet's own width
				// rather than a measured width.
				if (font != null)
				{
					color = font.getColor();
					width = font.GetMetrics().stringWidth(text2);
				}
				else
				{
					color = 0;
					width = bullet.GetWidth();
				}
				currentWriter.GetTrailerSection().DrawString(text2, x, y, baseline, width, width, textMode, color, 0, font);
				break;
			}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 35, 98, 120, 126
		})]
		private void PushOrigin(int x, int y)
		{
			// Saves a copy of the origin, then places the new origin at (x, y) relative to the
			// base origin, not the current one.
			originStack.push(new Point(origin));
			origin.setLocation(x + originX, y + originY);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(127)]
		public virtual void SetTabStops(int index, int[] positions)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(132)]
		public virtual void EndTable()
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 109, 119, 102, 159, 0, 105, 149
		})]
		public virtual void DrawBorder(int x, int y, int width, int height, int backColor, bool flag)
		{
			// Pushes an origin that BeginTable later pops.
			PushOrigin(x + cellOffsetX, y + cellOffsetY);
			if (backColor != -1)
			{
				currentWriter.GetPrimarySection().DrawBox(0, 0, width, height, new BoxStyle(backColor), false, false);
			}
			// Only outside a text cell does the row height move the bookmark position, to the
			// bottom edge of this border.
			if (cellOffsetY == 0)
			{
				currentY = origin.y + height;
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 105, 130, 105
		})]
		public virtual void BeginTable()
		{
			// Pops the origin pushed by DrawBorder, so the two calls must balance.
			PopOrigin();
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 103, 66, 118, 118, 105, 104, 104, 109, 112,
			103, 110, 120, 111
		})]
		public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string toolTip)
		{
			// Converts x and y from the current origin into base-relative offsets; PushOrigin adds
			// the base back. Example: originX 100, origin.x 300, x 20 gives offsetX 220 and a new
			// origin.x of 320.
			int offsetX = x + (origin.x - originX);
			int offsetY = y + (origin.y - originY);
			PushOrigin(offsetX, offsetY);
			cellOffsetX = offsetX;
			cellOffsetY = offsetY;
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			recorder.DrawBox(0, 0, width, height, style, true, false);
			recorder.Reset();
			recorder.WriteText(0, 0, width, height, toolTip);
			// Further drawing goes to a nested writer over this recorder's resources until
			// BeginRow restores the root writer.
			currentWriter = new SectionStreamWriter(recorder.GetResources(), origin);
			pageGraphics.Attach(recorder);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 103, 113, 124, 109, 109, 103, 103,
			109, 104, 104
		})]
		public virtual void BeginRow()
		{
			// Undoes the push from DrawText, so each DrawText must be followed by one BeginRow.
			PopOrigin();
			currentWriter.GetTrailerSection().Reset();
			// Copies the nested writer's output into the root trailer buffer before switching
			// back, otherwise the cell's drawing would be lost.
			currentWriter.WriteTo(rootWriter.GetTrailerSection().GetBuffer());
			currentWriter = rootWriter;
			DrawingRecorder recorder = rootWriter.GetTrailerSection();
			recorder.Reset();
			recorder.WriteHeader();
			pageGraphics.Attach(recorder);
			cellOffsetX = 0;
			cellOffsetY = 0;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 96, 162, 110, 145, 118, 110, 110
		})]
		public virtual void AddBookmark(int level, string text, string target)
		{
			// Targets beginning with "instance" are cut to the part starting at the first '&'
			// character.
			if (String.instancehelper_startsWith(target, "instance"))
			{
				target = String.instancehelper_substring(target, String.instancehelper_indexOf(target, 38));
			}
			// The bookmark starts at the current vertical position and page, and is also left open
			// until EndRow.
			OutlineEntry entry = new OutlineEntry(level, text, target, currentY, pageNumber);
			openEntries.push(entry);
			outline.add(entry);
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 114, 110, 110
		})]
		public virtual void EndRow()
		{
			// Closes the most recently opened bookmark; calling it with no open bookmark makes the
			// java.util.Stack pop throw.
			OutlineEntry entry = (OutlineEntry)openEntries.pop();
			OutlineEntry.SetEndY(entry, currentY);
			OutlineEntry.SetEndPage(entry, pageNumber);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 91, 162, 109, 105, 105, 112, 101, 145, 112
		})]
		public virtual void DrawFormattedText(int x, int y, int width, int height, bool firstFlag, BoxStyle style, int mode, int options, string url, string toolTip, bool secondFlag)
		{
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			// Stored so that text runs and numbered bullets drawn afterwards use this mode;
			// bullets always pass 0 for options.
			textMode = mode;
			textOptions = options;
			recorder.DrawBox(x, y, width, height, style, true, true);
			// A hyperlink of kind 1 is recorded only when a URL is given, between the box and the
			// text entry.
			if (url != null)
			{
				recorder.WriteHyperlink(x, y, width, height, 1, url, toolTip);
			}
			recorder.WriteText(x, y, width, height, toolTip);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 87, 98, 159, 12, 113, 131, 104, 122, 106,
			9, 166, 131, 131, 113, 227, 69
		})]
		public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int baseline)
		{
			// The element kind picks the handler: 1 text run, 6 image, 3 bullet; kind 2 and any
			// other kind record nothing.
			switch (element.GetOffset())
			{
			case 1:
				DrawTextRun(x, y, (TextRun)element, baseline);
				break;
			case 6:
			{
				ImageElement imageElement = (ImageElement)element;
				// Image pixel sizes are multiplied by 15 for the recorded size, so a 10 by 4 image
				// is recorded as 150 by 60.
				currentWriter.GetTrailerSection().WriteRawImage(PNGEncoder.getPNGImageData(imageElement.getImage()), x, y, imageElement.getWidth() * 15, imageElement.getHeight() * 15);
				break;
			}
			case 3:
				DrawBullet(x, y, (BulletChunk)element, baseline);
				break;
			case 2:
				break;
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 66, 98, 109, 103, 103, 105
		})]
		public virtual void BeginCell()
		{
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			recorder.DrawLeftLine();
			recorder.DrawTopLine();
			recorder.WriteHeader();
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 64, 129, 68, 125, 114
		})]
		public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string url, string toolTip, bool useOptional)
		{
			// The flag picks the optional section instead of the trailer section for the box.
			DrawingRecorder recorder = (useOptional ? currentWriter.GetOptionalSection() : currentWriter.GetTrailerSection());
			recorder.DrawBox(x, y, width, height, style, false, false);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 62, 98, 126
		})]
		public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
		{
			// Records one line from the top-left corner to the opposite corner of the given box.
			currentWriter.GetTrailerSection().DrawLine(x, y, x + width, y + height, style);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(327)]
		public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificateInfo)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(332)]
		public virtual void EndCell()
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(338)]
		public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int level, string[] items, FontLayout font, string text)
		{
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 57, 161, 71, 120, 141, 112, 114, 110, 113,
			105
		})]
		public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string url, string toolTip, bool option1, bool option2)
		{
			// Builds a triangle image the size of the field in the style's foreground colour,
			// shaped by the two options, and records it as PNG data.
			BufferedImage bufferedImage = ImageUtils.CreateTriangleImage(width, height, RenderDataCache.toJavaColor(style.getForeColor()), option1, option2);
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			recorder.DrawBox(x, y, width, height, style, false, false);
			recorder.WriteRawImage(PNGEncoder.getPNGImageData((java.awt.Image)bufferedImage), x, y, width, height);
			recorder.WriteText(x, y, width, height, toolTip);
			// Field links use kind 2, while other links in this class use kind 1.
			recorder.WriteHyperlink(x, y, width, height, 2, url, toolTip);
			recorder.WriteHeader();
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 53, 98, 109, 101, 159, 8, 103, 163, 127,
			1, 133, 132, 223, 1, 227, 61, 98, 103, 163,
			136, 101, 159, 9, 127, 5, 127, 6, 103
		})]
		public virtual byte[] RenderImage(Image image, byte[] imageData, string format, Rectangle bounds, Rectangle imageBounds, BoxStyle style, string text, string url, string toolTip)
		{
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			// The box is recorded even when there is no image data and the method returns null.
			if (style != null)
			{
				recorder.DrawBox(bounds.x, bounds.y, bounds.width, bounds.height, style, true, false);
			}
			if (image == null && imageData == null)
			{
				return null;
			}
			byte[] pngData;
			// Data that already begins with the PNG signature bytes is passed through without
			// decoding; anything else is decoded and re-encoded as PNG.
			if (imageData != null && imageData[0] == 0x89 && imageData[1] == 80 && imageData[2] == 78 && imageData[3] == 71)
			{
				pngData = imageData;
			}
			else
			{
				if (image == null)
				{
					try
					{
						image = ImageIO.read(new ByteArrayInputStream(imageData));
					}
					catch (IOException ex)
					{
						// An unreadable stream is logged and yields null after the box has been
						// recorded.
						BaseUtils.error(ex);
						return null;
					}
				}
				// ImageIO.read returns null for formats it cannot decode, which also ends with
				// null.
				if (image == null)
				{
					return null;
				}
				pngData = PNGEncoder.getPNGImageData(image);
			}
			if (url != null)
			{
				recorder.WriteHyperlink(imageBounds.x, imageBounds.y, imageBounds.width, imageBounds.height, 1, url, toolTip);
			}
			// The image uses imageBounds while the tooltip text uses the outer bounds.
			recorder.WriteRawImage(pngData, imageBounds.x, imageBounds.y, imageBounds.width, imageBounds.height);
			recorder.WriteText(bounds.x, bounds.y, bounds.width, bounds.height, toolTip);
			recorder.WriteHeader();
			// Returns the PNG bytes actually recorded.
			return pngData;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 45, 130, 109, 114, 112, 101, 142, 101, 145,
			109, 136, 105, 106, 159, 16, 159, 64, 106, 169,
			123, 105
		})]
		public virtual Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string url, string toolTip)
		{
			DrawingRecorder recorder = currentWriter.GetTrailerSection();
			// Marks the buffer length before any output of this call so DrawError can truncate
			// back to it; a later call overwrites the mark.
			graphicsStart = recorder.GetBuffer().size();
			recorder.DrawBox(x, y, width, height, style, true, false);
			if (toolTip != null)
			{
				recorder.WriteText(x, y, width, height, toolTip);
			}
			if (url != null)
			{
				recorder.WriteHyperlink(x, y, width, height, 1, url, toolTip);
			}
			RecordingGraphics graphics = pageGraphics.CreateCopy();
			graphics.Attach(recorder);
			// Rounds each size down to a multiple of 15, for example width 100 becomes 90.
			int alignedWidth = width / 15 * 15;
			int alignedHeight = height / 15 * 15;
			// Graphics coordinates are scaled by 15 and moved to the base origin; the concatenated
			// translation then shifts by the cell position in unscaled units, for example x 30
			// with origin.x equal to originX moves by 2 units, or 30 after scaling.
			AffineTransform transform = new AffineTransform(15f, 0f, 0f, 15f, originX, originY);
			AffineTransform translation = new AffineTransform(1.0, 0.0, 0.0, 1.0, (x + origin.x - originX) / 15.0, (y + origin.y - originY) / 15.0);
			transform.concatenate(translation);
			graphics.ApplyTransform(transform);
			// Clip is measured in unscaled units with one extra unit, for example aligned width 90
			// gives a clip width of 7.
			Rectangle clip = new Rectangle(0, 0, alignedWidth / 15 + 1, alignedHeight / 15 + 1);
			graphics.setDeviceClip(clip);
			return graphics;
		}

		[LineNumberTable(new byte[]
		{
			159, 37, 66, 126
		})]
		public virtual void DrawError(Graphics2D graphics2D, Exception exception)
		{
			// Drops everything recorded since the last CreateGraphics, including its box, tooltip
			// and link, so a failed drawing leaves no partial output.
			currentWriter.GetTrailerSection().GetBuffer().setLength(graphicsStart);
		}

		// One bookmark in the outline, with start and end y positions and pages; the end values
		// stay 0 until EndRow sets them.
		internal class OutlineEntry : Object
		{
			internal int Level;
			private CharSequence target;
			private CharSequence text;
			private int startY;
			private int endY;
			private int startPage;
			private int endPage;

			internal OutlineEntry(int level, string text, string target, int startY, int startPage)
			{
				Level = level;
				this.text = CharSequence.Cast(text);
				this.target = CharSequence.Cast(target);
				this.startY = startY;
				this.startPage = startPage;
			}

			internal virtual void WriteTo(MemoryStream stream, int index)
			{
				// Writes the marker value 91, then the body, and finally inserts the body length
				// at the marker's end so a reader can skip the record.
				stream.writeUTF8Int(91);
				int start = stream.size();
				stream.writeUTF8Int(Level);
				// Kind 3 marks a non-root entry whose start and end are on the same page and y
				// position; all other entries are kind 2.
				stream.writeUTF8Int((Level > 0 && startPage == endPage && startY == endY) ? 3 : 2);
				stream.writeUTF8Int(index);
				stream.writeStringJava2(target);
				stream.writeStringJava2(text);
				stream.writeUTF8Int(startY);
				stream.writeUTF8Int(endY);
				stream.writeUTF8Int(startPage);
				stream.writeUTF8Int(endPage);
				// Length counts only the bytes written after the marker, before the inserted
				// length itself.
				stream.insertUTF8Int(start, stream.size() - start);
			}

			/// <summary>
			/// Returns the assigned value so the call can be used as an expression.
			/// </summary>
			internal static int SetEndY(OutlineEntry entry, int value)
			{
				entry.endY = value;
				return value;
			}

			internal static int SetEndPage(OutlineEntry entry, int value)
			{
				entry.endPage = value;
				return value;
			}
		}
	}
}
