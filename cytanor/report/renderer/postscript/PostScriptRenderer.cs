/*
 * Renders report tables, cell text, ruling lines and images as PostScript by writing into the
 * memory streams held by the RenderContext. The renderer switches between a primary mode and a
 * secondary mode. DrawBorder in primary mode records the table offset and fill color. The first
 * DrawText of a row switches to secondary mode and marks the current end of the content stream.
 * That row's background fills and overlay text are buffered in two private streams, which BeginRow
 * later splices into the content stream at the mark before returning to primary mode. Absolute
 * page coordinates are built by adding the context origin to up to three recorded offset pairs.
 */
using cytanor.font.layout;
using cytanor.report;
using cytanor.report.certificate;
using cytanor.report.layout;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;
using global::java.awt;
using global::java.awt.geom;
using global::java.lang;
using global::java.util;

namespace cytanor.report.renderer.postscript
{
	internal class PostScriptRenderer : Object, IDocumentRenderer, IDocumentPainter, IGraphicsSurface
	{
		private readonly RenderContext context;
		private readonly PostScriptBorderPainter borderPainter;
		/// <summary>
		/// Holds at most one item, the graphics object from the latest CreateGraphics call; it is
		/// cleared on each call and exposed through GetClipList.
		/// </summary>
		private ArrayList graphicsList;
		private readonly MemoryStream backgroundStream;
		/// <summary>
		/// Row background fills are written here while in secondary mode. Unlike the other streams,
		/// this one and the row overlay stream are created here rather than taken from the context,
		/// and BeginRow empties both after splicing them.
		/// </summary>
		private readonly MemoryStream rowBackgroundStream;
		private readonly MemoryStream overlayStream;
		private readonly MemoryStream rowOverlayStream;
		private readonly MemoryStream contentStream;
		private readonly MemoryStream graphicsStream;
		/// <summary>
		/// Holds the content-stream length at the first DrawText of the current row. It stays 0 if
		/// no DrawText ran since the last BeginRow, and then the buffered row output lands at the
		/// very start of the content stream.
		/// </summary>
		private int insertPosition = 0;
		/// <summary>
		/// These are the fill colors recorded by DrawBorder for each mode, and -1 means none. -1 is
		/// also a color DrawBorder never paints, because its top byte is all ones.
		/// </summary>
		private int primaryColor = -1;
		private int secondaryColor = -1;
		/// <summary>
		/// This is true from construction or BeginRow until the first DrawText of a row. It picks
		/// which offset pair, color and stream DrawBorder and DrawCellText use.
		/// </summary>
		private bool primary = true;
		private bool clipActive = false;
		/// <summary>
		/// Holds the absolute x, y, width and height of the latest formatted-text or image cell.
		/// The image case of DrawLayoutElement clips to it, and BeginCell zeroes it.
		/// </summary>
		private int[] cellBounds = new int[4];
		private int[] imageBounds = new int[4];
		[global::System.NonSerialized]
		private int offsetY;
		[global::System.NonSerialized]
		private int offsetX;
		[global::System.NonSerialized]
		private int textOffsetY;
		[global::System.NonSerialized]
		private int textOffsetX;
		/// <summary>
		/// Set to the x and y of the latest DrawText and reset to 0 by BeginRow.
		/// </summary>
		private int clipOffsetX;
		private int clipOffsetY;
		/// <summary>
		/// Taken from the latest DrawFormattedText and passed to the text writer when a text
		/// element is drawn; BeginCell resets both to 0.
		/// </summary>
		private int textIndent;
		private int textSpacing;

		protected internal virtual int GetTextOffsetY()
		{
			return this.textOffsetY;
		}

		protected internal virtual int GetTextOffsetX()
		{
			return this.textOffsetX;
		}

		protected internal virtual int GetOffsetX()
		{
			return this.offsetX;
		}

		protected internal virtual int GetOffsetY()
		{
			return this.offsetY;
		}

		protected internal virtual int GetClipOffsetX()
		{
			return this.clipOffsetX;
		}

		protected internal virtual int GetClipOffsetY()
		{
			return this.clipOffsetY;
		}

		internal virtual bool IsClipActive()
		{
			return this.clipActive;
		}

		private void SetOffsetX(int i)
		{
			this.offsetX = i;
		}

		private void SetOffsetY(int i)
		{
			this.offsetY = i;
		}

		private void SetClipOffsetX(int i)
		{
			this.clipOffsetX = i;
		}

		private void SetClipOffsetY(int i)
		{
			this.clipOffsetY = i;
		}

		private void SetTextOffsetY(int i)
		{
			this.textOffsetY = i;
		}

		private void SetTextOffsetX(int i)
		{
			this.textOffsetX = i;
		}

		protected internal virtual void SetPrimary(bool b)
		{
			this.primary = b;
		}

		internal PostScriptRenderer(RenderContext context)
		{
			this.context = context;
			this.borderPainter = new PostScriptBorderPainter(this);
			this.graphicsList = new ArrayList();
			this.backgroundStream = context.GetBackgroundStream();
			this.overlayStream = context.GetOverlayStream();
			this.contentStream = context.GetContentStream();
			this.graphicsStream = context.GetGraphicsStream();
			this.rowBackgroundStream = new MemoryStream();
			this.rowOverlayStream = new MemoryStream();
			this.insertPosition = 0;
			this.SetPrimary(true);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawBorder(int x, int y, int width, int height, int color, bool flag)
		{
			// The offsets and color are stored before the color test below, so a border whose fill
			// is skipped still shifts every later coordinate.
			MemoryStream stream;
			if (this.primary)
			{
				this.SetOffsetX(x);
				this.SetOffsetY(y);
				this.primaryColor = color;
				stream = this.backgroundStream;
			}
			else
			{
				this.SetTextOffsetX(x);
				this.SetTextOffsetY(y);
				this.secondaryColor = color;
				stream = this.rowBackgroundStream;
			}
			// True when the top byte of color is all ones. For example, -1 (0xFFFFFFFF) masked
			// gives -16777216, so the default "no color" value never produces a fill.
			if ((color & -16777216) == -16777216)
			{
				return;
			}
			int left = this.GetClipOffsetX();
			int top = this.GetClipOffsetY();
			// In secondary mode the rectangle is also shifted by the table offset. With offset
			// (100,200), clip offset (50,0), x=10, y=5 and origin (0,0), the fill starts at
			// (160,205).
			if (!this.primary)
			{
				left += this.GetOffsetX();
				top += this.GetOffsetY();
			}
			ItemList rectangle = PathSegment.CreateRectangle(x + this.context.GetOriginX() + left, y + this.context.GetOriginY() + top, width, height);
			PathSegment.WriteColoredFill(stream, rectangle, 1, color);
			this.context.SelectStream(stream);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void BeginTable()
		{
			if (this.primary)
			{
				this.primaryColor = -1;
			}
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawText(int x, int y, int width, int height, BoxStyle style, string text)
		{
			this.SetClipOffsetX(x);
			this.SetClipOffsetY(y);
			bool firstInRow = this.primary;
			// Every DrawText leaves the renderer in secondary mode until the next BeginRow, so
			// reading primary first is the only way to tell the first call in a row.
			this.SetPrimary(false);
			// Records where this row's content begins, so BeginRow can later insert the buffered
			// row backgrounds at this offset. Only the first DrawText call within a row sets the
			// mark, at the current end of the content stream.
			if (firstInRow)
			{
				this.insertPosition = this.contentStream.getLength();
			}
			MemoryStream stream = this.rowBackgroundStream;
			this.context.SelectStream(stream);
			// The border goes into the row buffer, not the content stream. Its position x minus
			// clip offset is always 0 here, because the clip offset was just set to x and y.
			this.borderPainter.PaintBorder(x - this.GetClipOffsetX(), y - this.GetClipOffsetY(), width, height, this.context.GetOriginX(), this.context.GetOriginY(), style, style.getBackColor(), true, stream);
			// The clip goes straight into the content stream at the absolute cell position.
			// BeginRow and BeginCell each write a restore-state command to that stream afterwards.
			PostScriptWriter2.WriteClipRectangle(x + this.context.GetOriginX() + this.GetOffsetX(), y + this.context.GetOriginY() + this.GetOffsetY(), width, height, this.contentStream);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void BeginRow()
		{
			PostScriptWriter2.WriteRestoreState(this.contentStream);
			this.SetClipOffsetX(0);
			this.SetClipOffsetY(0);
			this.SetTextOffsetX(0);
			this.SetTextOffsetY(0);
			this.secondaryColor = -1;
			this.SetPrimary(true);
			// Overlays are appended after the backgrounds. Inside the spliced block they therefore
			// come later and, under PostScript's painting order, cover the backgrounds. The whole
			// block still precedes the row's content.
			this.rowOverlayStream.writeTo(this.rowBackgroundStream);
			this.contentStream.insertBytes(this.insertPosition, this.rowBackgroundStream);
			// Both buffers and the mark are cleared only after the splice, so each row's output is
			// inserted exactly once.
			this.rowBackgroundStream.reset();
			this.rowOverlayStream.reset();
			this.insertPosition = 0;
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void AddBookmark(int level, string title, string anchor)
		{
		}

		/// <summary>
		/// Writes nothing; a row's buffered output is spliced in by the next BeginRow instead.
		/// </summary>
		public virtual void EndRow()
		{
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawCellText(int x, int y, int width, int height, BoxStyle style, string text, string link, bool overlay)
		{
			// Non-overlay text goes to the content stream. Overlay text goes to the page-wide
			// overlay stream in primary mode, and to the row overlay buffer in secondary mode so
			// it is spliced with that row.
			int useOverlay = overlay ? 1 : 0;
			MemoryStream memoryStream = this.contentStream;
			if (useOverlay != 0)
			{
				if (this.primary)
				{
					memoryStream = this.overlayStream;
				}
				else
				{
					memoryStream = this.rowOverlayStream;
				}
			}
			this.context.SelectStream(memoryStream);
			// This is the only PaintBorder call here that passes false for the flag argument.
			this.borderPainter.PaintBorder(x, y, width, height, this.context.GetOriginX(), this.context.GetOriginY(), style, (!this.primary) ? this.secondaryColor : this.primaryColor, false, memoryStream);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawFormattedText(int x, int y, int width, int height, bool option, BoxStyle style, int indent, int spacing, string text, string link, bool lastOption)
		{
			// Stored so that later text elements in this cell, drawn through DrawLayoutElement,
			// use the same indent and spacing.
			this.textIndent = indent;
			this.textSpacing = spacing;
			MemoryStream memoryStream = this.contentStream;
			this.context.SelectStream(memoryStream);
			this.borderPainter.PaintBorder(x, y, width, height, this.context.GetOriginX(), this.context.GetOriginY(), style, (!this.primary) ? this.secondaryColor : this.primaryColor, true, memoryStream);
			// The absolute position is the sum of x, the origin, the table, clip and text offsets.
			// For example, x=20, origin 0, offsets 100, 50 and 10 give 180.
			this.cellBounds[0] = x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX();
			this.cellBounds[1] = y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY();
			this.cellBounds[2] = width;
			this.cellBounds[3] = height;
			PostScriptWriter2.WriteClipRectangle(x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX(), y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY(), width, height, memoryStream);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void BeginCell()
		{
			// Resets the per-cell state so a cell without formatted text or an image starts with
			// zero indent and zero bounds.
			PostScriptWriter2.WriteRestoreState(this.contentStream);
			this.textIndent = 0;
			this.textSpacing = 0;
			this.cellBounds[0] = 0;
			this.cellBounds[1] = 0;
			this.cellBounds[2] = 0;
			this.cellBounds[3] = 0;
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawLayoutElement(LayoutElement element, int x, int y, int width)
		{
			// Falls back to the content stream so the text case always has a stream to write to.
			if (this.context.GetSelectedStream() == null)
			{
				this.context.SelectStream(this.context.GetContentStream());
			}
			// Dispatches on the element's GetOffset value; any value other than 1, 3, 4 or 6 draws
			// nothing.
			switch (element.GetOffset())
			{
			case 1:
			{
				MemoryStream memoryStream = this.context.GetSelectedStream();
				if (memoryStream == null)
				{
					memoryStream = this.context.GetContentStream();
				}
				this.context.GetTextWriter().WriteElement(element, x, y, width, this.textIndent, this.textSpacing, memoryStream);
				// Bullets queued by the text writer are drawn right after the element they belong
				// to.
				if (this.context.GetTextWriter().GetBullets() != null)
				{
					this.context.GetTextWriter().DrawBullets();
				}
				break;
			}
			case 4:
			{
				ListChunk list = (ListChunk)element;
				this.context.GetTextWriter().UpdatePrefix(list);
				break;
			}
			case 3:
			{
				BulletChunk bullet = (BulletChunk)element;
				this.context.GetTextWriter().WriteListItem(bullet, x, y, width);
				break;
			}
			case 6:
			{
				this.context.SelectStream(this.context.GetContentStream());
				ImageElement image = (ImageElement)element;
				// The x coordinate here leaves out the text offset while y includes it. That
				// differs from the cell bounds computed in DrawFormattedText.
				this.imageBounds[0] = x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX();
				this.imageBounds[1] = y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY();
				// Image dimensions are multiplied by 15; for example, a 40 by 20 image gives
				// bounds 600 by 300.
				this.imageBounds[2] = image.getWidth() * 15;
				this.imageBounds[3] = image.getHeight() * 15;
				// Clips to the last recorded cell bounds. After BeginCell with no formatted text
				// or image since, these are all zero.
				PostScriptWriter2.WriteClipRectangle(this.cellBounds[0], this.cellBounds[1], this.cellBounds[2], this.cellBounds[3], this.context.GetContentStream());
				this.context.GetContentStream().writeString(new StringBuilder().append(x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX()).append(" ").append(" ").append(y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY()).append(" m").append("\n").toString());
				int scale = 1;
				// scale is always 1, so true is passed.
				this.context.GetImageWriter().WriteImage(image.getImage(), this.imageBounds, this.context.GetContentStream(), null, scale != 0, false, null);
				PostScriptWriter2.WriteRestoreState(this.context.GetContentStream());
				break;
			}
			}
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawCell(int x, int y, int width, int height, BoxStyle style)
		{
			// A zero width marks a vertical line and a zero height a horizontal one. If both are
			// zero nothing is drawn. If neither is zero, both flags stay 0 and the line runs from
			// (x,y) to (x+width-1, y+height-1).
			int horizontal = 0;
			int vertical = 0;
			if (width == 0)
			{
				vertical = 1;
			}
			if (height == 0)
			{
				horizontal = 1;
			}
			if (vertical != 0 && horizontal != 0)
			{
				return;
			}
			this.context.SelectStream(this.contentStream);
			int shiftY = 0;
			int shiftX = 0;
			int lineWidth = style.getLineWidth();
			// Lines at least 20 units wide are shifted by half their width across their own
			// direction. For example, width 30 on a horizontal line moves it down by 15; thinner
			// lines are not shifted.
			if (lineWidth >= 20)
			{
				if (horizontal != 0)
				{
					shiftY = lineWidth / 2;
				}
				if (vertical != 0)
				{
					shiftX = lineWidth / 2;
				}
			}
			int lineColor = style.getForeColor();
			ItemList line = PathSegment.CreateLine(x + shiftX + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX(), y + shiftY + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY(), x + width - 1 + shiftX + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX(), y + height - 1 + shiftY + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY());
			PostScriptBorderPainter.WriteLineStroke(this.contentStream, line, lineColor, style, horizontal != 0);
			if (style.GetLineStyle(horizontal != 0) == 2)
			{
				// The gap is 2 times lineWidth divided by 15, then divided by 0.05, which is about
				// 2.67 times lineWidth. For lineWidth 15 it is about 40 before the cast truncates
				// it.
				int gap = (int)((float)(2 * lineWidth / 15f) / 0.05);
				ItemList secondLine;
				// The second line is offset by the gap from the unshifted coordinates, along x for
				// vertical lines and along y otherwise.
				if (vertical != 0)
				{
					secondLine = PathSegment.CreateLine(x + gap + this.GetClipOffsetX() + this.context.GetOriginX() + this.GetOffsetX() + this.GetTextOffsetX(), y + this.GetClipOffsetY() + this.context.GetOriginY() + this.GetOffsetY() + this.GetTextOffsetY(), x + width - 1 + gap + this.GetClipOffsetX() + this.context.GetOriginX() + this.GetOffsetX() + this.GetTextOffsetX(), y + height - 1 + this.GetClipOffsetY() + this.context.GetOriginY() + this.GetOffsetY() + this.GetTextOffsetY());
				}
				else
				{
					secondLine = PathSegment.CreateLine(x + this.GetClipOffsetX() + this.GetTextOffsetX() + this.context.GetOriginX() + this.GetOffsetX(), y + gap + this.GetClipOffsetY() + this.context.GetOriginY() + this.GetOffsetY() + this.GetTextOffsetY(), x + width - 1 + this.GetClipOffsetX() + this.context.GetOriginX() + this.GetOffsetX() + this.GetTextOffsetX(), y + height - 1 + gap + this.GetClipOffsetY() + this.context.GetOriginY() + this.GetOffsetY() + this.GetTextOffsetY());
				}
				PostScriptBorderPainter.WriteLineStroke(this.contentStream, secondLine, lineColor, style, horizontal != 0);
			}
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual byte[] RenderImage(Image image, byte[] data, string imageName, Rectangle bounds, Rectangle innerBounds, BoxStyle style, string text, string link, string tooltip)
		{
			this.context.SelectStream(this.context.GetGraphicsStream());
			// A style without a background color is changed in place to the current mode's color,
			// so the caller's style object keeps that color afterwards.
			if (style.getBackColor() == -1)
			{
				style.setBackColor((!this.primary) ? this.secondaryColor : this.primaryColor);
			}
			this.borderPainter.PaintBorder(bounds.x, bounds.y, bounds.width, bounds.height, this.context.GetOriginX(), this.context.GetOriginY(), style, (!this.primary) ? this.secondaryColor : this.primaryColor, true, this.context.GetContentStream());
			// The cell bounds come from the outer rectangle and the image bounds from the inner
			// one. Both are made absolute with the same sum of origin and offsets.
			this.cellBounds[0] = bounds.x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX();
			this.cellBounds[1] = bounds.y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY();
			this.cellBounds[2] = bounds.width;
			this.cellBounds[3] = bounds.height;
			this.imageBounds[0] = innerBounds.x + this.context.GetOriginX() + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX();
			this.imageBounds[1] = innerBounds.y + this.context.GetOriginY() + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY();
			this.imageBounds[2] = innerBounds.width;
			this.imageBounds[3] = innerBounds.height;
			MemoryStream memoryStream = this.context.GetContentStream();
			PostScriptWriter2.WriteClipRectangle(this.imageBounds[0], this.imageBounds[1], this.imageBounds[2], this.imageBounds[3], memoryStream);
			memoryStream.writeString(new StringBuilder().append(this.imageBounds[0]).append(" ").append(" ").append(this.imageBounds[1]).append(" m").append("\n").toString());
			if (image != null)
			{
				// A null image name is passed as true in the image writer's flag argument.
				this.context.GetImageWriter().WriteImage(image, this.imageBounds, memoryStream, imageName, imageName == null, false, null);
			}
			PostScriptWriter2.WriteRestoreState(memoryStream);
			// The input bytes are returned unchanged.
			return data;
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual Graphics2D CreateGraphics(int x, int y, int width, int height, BoxStyle style, string name, string link)
		{
			this.context.SelectStream(this.graphicsStream);
			this.borderPainter.PaintBorder(x, y, width, height, this.context.GetOriginX(), this.context.GetOriginY(), style, (!this.primary) ? this.secondaryColor : this.primaryColor, true, this.graphicsStream);
			PostScriptGraphics graphics = null;
			// When a clip is active, no graphics object is created and null is returned.
			if (!this.IsClipActive())
			{
				// Unlike other drawing here, the context origin is not added to these coordinates.
				graphics = new PostScriptGraphics(x + this.GetOffsetX() + this.GetClipOffsetX() + this.GetTextOffsetX(), y + this.GetOffsetY() + this.GetClipOffsetY() + this.GetTextOffsetY(), width, height, this.context);
				if (graphics != null)
				{
					// The clip uses integer division by 15, so width 1000 gives a clip width of
					// 66.
					Rectangle2D.Double shape = new Rectangle2D.Double(0.0, 0.0, width / 15, height / 15);
					graphics.setClip(shape);
				}
			}
			// The list is cleared on every call, so it never keeps graphics from an earlier
			// CreateGraphics.
			this.graphicsList.clear();
			if (graphics != null)
			{
				this.graphicsList.add(graphics);
			}
			return graphics;
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void SetTabStops(int count, int[] positions)
		{
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void EndTable()
		{
		}

		protected internal virtual bool IsPrimary()
		{
			return this.primary;
		}

		protected internal virtual int GetPrimaryColor()
		{
			return this.primaryColor;
		}

		protected internal virtual int GetSecondaryColor()
		{
			return this.secondaryColor;
		}

		protected internal virtual ArrayList GetClipList()
		{
			return this.graphicsList;
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawSignedCell(int x, int y, int width, int height, BoxStyle style, CertificateInfo certificate)
		{
			// Signed cells are rejected for this output format with a ReportException.
			throw new ReportException("Feature not supported for this format", 0);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void EndCell()
		{
			// EndCell always throws, so a layout that ends cells fails with this format.
			throw new ReportException("Feature not supported for this format", 0);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawList(int x, int y, int width, int height, BoxStyle style, int type, string[] items, FontLayout layout, string text)
		{
			throw new ReportException("Feature not supported for this format", 0);
		}

		///<exception cref="cytanor.report.ReportException"></exception>
		public virtual void DrawFieldBox(int x, int y, int width, int height, BoxStyle style, string text, string link, bool selected, bool enabled)
		{
		}

		/// <summary>
		/// Errors passed here produce no output.
		/// </summary>
		public virtual void DrawError(Graphics2D graphics, Exception exception)
		{
		}
	}
}
