using cytanor.report.renderer.doc;
using cytanor.shared.utils;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Writes one Word drawing shape (\shp) at a page position in twips: rectangles, rounded
	/// rectangles and ellipses for boxes, lines for rules, and the frame of a picture. The shape
	/// type call opens the shape, property calls add to it, and Close writes the fill and line of the
	/// box style and closes it.
	/// </summary>
	internal class RtfShapeWriter : java.lang.Object
	{
		private static readonly byte[] ShapeStart = BaseUtils.getBytes("{\\shp{\\*\\shpinst\\shpleft");

		private static readonly byte[] ShapeTop = BaseUtils.getBytes("\\shptop");

		private static readonly byte[] ShapeRight = BaseUtils.getBytes("\\shpright");

		private static readonly byte[] ShapeBottom = BaseUtils.getBytes("\\shpbottom");

		private static readonly byte[] ShapeAnchor = BaseUtils.getBytes("\\shpfhdr0\\shpbxpage\\shpbxignore\\shpbypage\\shpbyignore\\shpwr3\\shpwrk0\\shpfblwtxt0\\shpz0\\shplockanchor");

		private static readonly byte[] ShapeEnd = BaseUtils.getBytes("}}\n");

		/// <summary>Shape types of the drawing layer.</summary>
		private const int RectangleShape = 1;

		private const int LineShape = 20;

		private const int PictureFrameShape = 75;

		private readonly int left;

		private readonly int top;

		private readonly int width;

		private readonly int height;

		private readonly BoxStyle style;

		private readonly RtfDocumentWriter document;

		private readonly MemoryStream stream;

		private int shapeType;

		private bool filled;

		private bool behindText;

		private bool inCell;

		internal RtfShapeWriter(int left, int top, int width, int height, BoxStyle style, RtfDocumentWriter document, MemoryStream stream)
		{
			this.left = left;
			this.top = top;
			this.width = width;
			this.height = height;
			this.style = style;
			this.document = document;
			this.stream = stream;
			filled = true;
			behindText = false;
			inCell = false;
		}

		/// <summary>Whether the box draws nothing: no back colour and no visible line.</summary>
		internal virtual bool IsInvisible()
		{
			return style == null || (style.getBackColor() == -1 && !HasLine(style.GetLineStyle(true), style.getForeColor()));
		}

		/// <summary>Starts the shape in a fresh paragraph, so it is anchored at the page, not in a table row.</summary>
		internal virtual void StartParagraph()
		{
			stream.write(RtfTokens.ParagraphDefaultToken);
		}

		/// <summary>Whether the box is filled with the style's back colour; on by default.</summary>
		internal virtual void SetFilled(bool fill)
		{
			filled = fill;
		}

		/// <summary>Whether the shape lies behind the text of the page.</summary>
		internal virtual void SetBehindText(bool behind)
		{
			behindText = behind;
		}

		/// <summary>Whether the shape belongs to the table cell its row buffer writes.</summary>
		internal virtual void SetInCell(bool cell)
		{
			inCell = cell;
		}

		/// <summary>Opens the shape with its position and type: 1 rectangle, 2 rounded rectangle, 3 ellipse, 20 line, 75 picture frame.</summary>
		internal virtual void Open(int type)
		{
			shapeType = type;
			WriteStart(stream, left, top, width, height);
			WriteProperty(stream, "shapeType", type);
			if (inCell)
			{
				WriteProperty(stream, "fLayoutInCell", 1);
			}
		}

		/// <summary>Opens a picture frame shape.</summary>
		internal virtual void OpenPictureFrame()
		{
			Open(PictureFrameShape);
		}

		/// <summary>Adds a hyperlink target to the shape; null or empty adds nothing.</summary>
		internal virtual void AddHyperlink(string target)
		{
			if (target == null || target.Length == 0)
			{
				return;
			}
			stream.write(BaseUtils.getBytes("{\\sp{\\sn pihlShape}{\\sv {\\*\\hl{\\hlfr "));
			stream.write(BaseUtils.getBytes(target));
			stream.write(BaseUtils.getBytes("}{\\hlsrc "));
			stream.write(BaseUtils.getBytes(target));
			stream.write(BaseUtils.getBytes("}}}}"));
		}

		/// <summary>Writes the fill and the line of the box style and closes the shape.</summary>
		internal virtual void Close()
		{
			int backColor = style.getBackColor();
			if (filled && shapeType != LineShape && ColorTableWriter.ToRtfColor(backColor) != -1)
			{
				WriteProperty(stream, "fFilled", 1);
				WriteProperty(stream, "fillColor", ToShapeColor(backColor));
			}
			else
			{
				WriteProperty(stream, "fFilled", 0);
			}
			bool vertical = shapeType == LineShape && width == 0;
			WriteLine(stream, style.GetLineStyle(!vertical), style.getLineWidth(), style.getForeColor());
			if (style.HasShadow() && !style.IsShadowDisabled())
			{
				WriteProperty(stream, "fShadow", 1);
			}
			if (behindText)
			{
				WriteProperty(stream, "fBehindDocument", 1);
			}
			stream.write(ShapeEnd);
		}

		/// <summary>Ends the line of the page buffer after a box that text is written over.</summary>
		internal virtual void EndLine()
		{
			stream.write(10);
		}

		/// <summary>
		/// Writes a complete line shape from (x, y) over the width and height (one of them 0) with a
		/// line style (0 none, 1 single, 2 double, 3 dashed, 4 dotted), width and colour.
		/// </summary>
		internal static void WriteLineShape(int x, int y, int width, int height, int lineStyle, int thickness, int color, RtfDocumentWriter document, MemoryStream ms)
		{
			WriteStart(ms, x, y, width, height);
			WriteProperty(ms, "shapeType", LineShape);
			WriteProperty(ms, "fFilled", 0);
			WriteLine(ms, lineStyle, thickness, color);
			ms.write(ShapeEnd);
		}

		private static void WriteStart(MemoryStream ms, int left, int top, int width, int height)
		{
			ms.write(ShapeStart);
			ms.writeIntAsString(left);
			ms.write(ShapeTop);
			ms.writeIntAsString(top);
			ms.write(ShapeRight);
			ms.writeIntAsString(left + width);
			ms.write(ShapeBottom);
			ms.writeIntAsString(top + height);
			ms.write(ShapeAnchor);
		}

		/// <summary>Line width is in twips, the shape property in EMU (635 per twip).</summary>
		private static void WriteLine(MemoryStream ms, int lineStyle, int lineWidth, int color)
		{
			if (!HasLine(lineStyle, color))
			{
				WriteProperty(ms, "fLine", 0);
				return;
			}
			WriteProperty(ms, "fLine", 1);
			WriteProperty(ms, "lineColor", ToShapeColor(color));
			WriteProperty(ms, "lineWidth", lineWidth * 635);
			switch (lineStyle)
			{
				case 2:
					// msolineDouble
					WriteProperty(ms, "lineStyle", 1);
					break;
				case 3:
					// msolineDash
					WriteProperty(ms, "lineDashing", 1);
					break;
				case 4:
					// msolineDotSys
					WriteProperty(ms, "lineDashing", 3);
					break;
			}
		}

		private static bool HasLine(int lineStyle, int color)
		{
			return lineStyle != 0 && ColorTableWriter.ToRtfColor(color) != -1;
		}

		/// <summary>Shape colours are written as blue, green, red bytes: 0xBBGGRR.</summary>
		private static int ToShapeColor(int argb)
		{
			int rgb = ColorTableWriter.ToRtfColor(argb);
			int red = (rgb >> 16) & 255;
			int green = (rgb >> 8) & 255;
			int blue = rgb & 255;
			return red | (green << 8) | (blue << 16);
		}

		private static void WriteProperty(MemoryStream ms, string name, int value)
		{
			ms.write(BaseUtils.getBytes("{\\sp{\\sn "));
			ms.write(BaseUtils.getBytes(name));
			ms.write(BaseUtils.getBytes("}{\\sv "));
			ms.writeIntAsString(value);
			ms.write(BaseUtils.getBytes("}}"));
		}
	}
}
