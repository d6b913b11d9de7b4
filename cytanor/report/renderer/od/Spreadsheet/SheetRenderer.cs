/*
 * Lays out one spreadsheet sheet on a GridLayout and writes it as table rows. The Add* methods
 * place typed value cells, text, styles and border changes into the grid. CreateGraphics and
 * AddImage build a HyperlinkGroup that CreateBorderedGroup sizes for borders and shadow and
 * CreateDrawGroup attaches to the grid node under its top-left corner. LayoutRows must run after
 * all content is added: BuildCells turns each grid segment into a TableRow held in rows, then
 * WriteElement leads to WriteAttributes writing those rows. groupCounter gives each graphic group
 * created by this renderer the next sequence number.
 */
using cytanor.graphics.encode;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class SheetRenderer : StyledElement
	{
		/// <summary>
		/// Grid built from the column and row edges passed to the constructor. Every Add* call and
		/// both layout passes read or change it.
		/// </summary>
		private GridLayout grid;

		/// <summary>
		/// Sheet name written, quoted if needed, at the front of each graphic group's end-cell
		/// label.
		/// </summary>
		private string sheetName;

		/// <summary>
		/// TableRow objects appended by BuildCells and written in order by WriteAttributes.
		/// </summary>
		[IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/report/renderer/od/Spreadsheet/TableRow;>;")]
		private global::java.util.List rows;

		/// <summary>
		/// Added to every row number in the end-cell labels, so labels count rows from this offset.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int rowOffset;

		/// <summary>
		/// Incremented after each HyperlinkGroup is created, so groups from this renderer get
		/// numbers 0, 1, 2 and so on.
		/// </summary>
		private int groupCounter;

		/// <summary>
		/// Builds the rows first, because WriteElement writes from rows and writes nothing if
		/// BuildCells has not run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			235,
			98,
			103,
			105
		})]
		internal virtual void LayoutRows()
		{
			BuildCells();
			WriteElement();
		}

		/// <summary>
		/// Creates a bordered group for the box and returns a RecordingGraphics tied to the writer
		/// and that group, so that drawing calls on it end up inside the group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			75,
			66,
			115
		})]
		internal virtual global::java.awt.Graphics2D CreateGraphics(int x, int y, int width, int height, int background, CellBorders borders, string link)
		{
			HyperlinkGroup group = CreateBorderedGroup(x, y, width, height, background, borders, link);
			return new RecordingGraphics(GetWriter(), group);
		}

		/// <summary>
		/// Hands the box and alignment to grid.SetStyleByKey and adds nothing else.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			196,
			162,
			117
		})]
		internal virtual void AddCellStyleRange(int x, int y, int width, int height, TableCellStyle.TextAlignment alignment)
		{
			grid.SetStyleByKey(x, y, width, height, alignment);
		}

		/// <summary>
		/// Passes the rule settings through to grid.ApplyBorder unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			242,
			162,
			121
		})]
		internal virtual void AddRuleRange(int x, int y, int length, CellBorders.BorderStyle style, int lineWidth, int color, int position)
		{
			grid.ApplyBorder(x, y, length, style, lineWidth, color, position);
		}

		/// <summary>
		/// Stores the text and flag on the grid at (x, y) through grid.SetText.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			190,
			97,
			68,
			114
		})]
		internal virtual void AddTextSpan(int x, int y, string text, bool flag)
		{
			grid.SetText(x, y, text, flag);
		}

		/// <summary>
		/// Builds the bordered group from borderRect, truncating each double to int. It then places
		/// the image relative to that group's margins. When image is null the group still gets its
		/// border, shadow and background drawing, but no picture. The image is encoded with
		/// PNGEncoder from the image object itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			71,
			162,
			99,
			127,
			3,
			49,
			167,
			104,
			191,
			28,
			103,
			124,
			124,
			116,
			149,
			109,
			137,
			105,
			106,
			108,
			117,
			139
		})]
		internal virtual void AddImage(global::java.awt.Image image, byte[] imageData, global::java.awt.geom.Rectangle2D borderRect, global::java.awt.geom.Rectangle2D imageRect, int background, CellBorders borders, string link)
		{
			HyperlinkGroup group = CreateBorderedGroup(ByteCodeHelper.d2i(borderRect.getX()), ByteCodeHelper.d2i(borderRect.getY()), ByteCodeHelper.d2i(borderRect.getWidth()), ByteCodeHelper.d2i(borderRect.getHeight()), background, borders, link);
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new global::java.lang.StringBuilder().append("addImage borderRect[").append(borderRect).append("|imageRect[")
					.append(imageRect)
					.append("]")
					.toString());
			}
			if (image != null)
			{
				// The image position is the group's left and top margin plus imageRect's own
				// offset. For example, margin 30 and imageRect x 45 give 75 before
				// ScaleFromFifteen is applied.
				float imageX = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(ByteCodeHelper.d2i(group.GetMarginLeft() + imageRect.getX()));
				float imageY = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(ByteCodeHelper.d2i(group.GetMarginTop() + imageRect.getY()));
				float imageWidth = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(ByteCodeHelper.d2i(imageRect.getWidth()));
				float imageHeight = cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(ByteCodeHelper.d2i(imageRect.getHeight()));
				global::java.awt.geom.Rectangle2D.Float bounds = new global::java.awt.geom.Rectangle2D.Float(imageX, imageY, imageWidth, imageHeight);
				byte[] pngData = PNGEncoder.getPNGImageData(image);
				OdsWriter writer = GetWriter();
				// An empty graphic style is created and passed through CacheElement, and the
				// cached result is the one given to the image element.
				GraphicStyle emptyStyle = writer.CreateEmptyElement();
				GraphicStyle cachedStyle = writer.CacheElement(emptyStyle);
				ImageElement element = new ImageElement(writer, cachedStyle, null, pngData, bounds, null, link, 0);
				group.AddChild(element);
			}
		}

		/// <summary>
		/// Creates a BooleanStyle cell with no style yet and sets its border and background. It
		/// then merges it over the width by height region at (x, y) in the grid. BuildCells later
		/// gives it a style from these parts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			130,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual BooleanStyle AddBooleanElement(global::java.lang.Boolean value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			BooleanStyle cell = new BooleanStyle(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Same steps as the other value cells, but the CurrencyCell also carries the given
		/// NumberFormatSettings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			66,
			104,
			108,
			105,
			105,
			117
		})]
		internal virtual CurrencyCell AddFormattedNumber(global::java.lang.Number value, string text, cytanor.report.renderer.doc.NumberFormatSettings format, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			CurrencyCell cell = new CurrencyCell(writer, null, value, text, format);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Wraps the number in a PercentageCell. Otherwise this follows the same border, background
		/// and merge steps as AddNumberCell.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual PercentageCell AddNumberElement(global::java.lang.Number value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			PercentageCell cell = new PercentageCell(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Puts the date in a DateValueElement, set up and merged the same way as the other value
		/// cells.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			97,
			98,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual DateValueElement AddDateElement(global::java.util.Date value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			DateValueElement cell = new DateValueElement(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Passes the rotation for the box to grid.SetStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			199,
			162,
			117
		})]
		internal virtual void AddCellStyleBorder(int x, int y, int width, int height, TableCellStyle.TextRotation rotation)
		{
			grid.SetStyle(x, y, width, height, rotation);
		}

		/// <summary>
		/// Creates an empty TextCell whose border comes from writer.GetCurrentSheet() rather than
		/// from a parameter. No background is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			81,
			66,
			104,
			105,
			109,
			110,
			137,
			114
		})]
		internal virtual TextCell AddLinkElement(int x, int y, int width, int height, string url)
		{
			OdsWriter writer = GetWriter();
			TextCell cell = new TextCell(writer, null);
			cell.SetBorder(writer.GetCurrentSheet());
			// A null or empty url leaves the cell without a link.
			if (url != null && !global::java.lang.String.instancehelper_isEmpty(url))
			{
				cell.setUrl(url);
			}
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Passes the same kind of arguments as AddRuleRange, but to grid.RemoveBorder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			237,
			98,
			121
		})]
		internal virtual void AddRuleBand(int x, int y, int length, CellBorders.BorderStyle style, int lineWidth, int color, int position)
		{
			grid.RemoveBorder(x, y, length, style, lineWidth, color, position);
		}

		/// <summary>
		/// Puts the number in a FloatValueElement and merges it over the region. BuildCells later
		/// reads its border and background to build the cell style.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual FloatValueElement AddNumberCell(global::java.lang.Number value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			FloatValueElement cell = new FloatValueElement(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Puts the date in a DateCell, set up the same way as AddDateElement but with a different
		/// cell type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			92,
			162,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual DateCell AddDateCell(global::java.util.Date value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			DateCell cell = new DateCell(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Puts the date in a DateValueElement2 for the region, with the usual border, background
		/// and merge steps.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			86,
			130,
			104,
			107,
			104,
			105,
			117
		})]
		internal virtual DateValueElement2 AddTimeCell(global::java.util.Date value, string text, NumberStyle2 border, TextPropertiesStyle background, int x, int y, int width, int height)
		{
			OdsWriter writer = GetWriter();
			DateValueElement2 cell = new DateValueElement2(writer, null, value, text);
			cell.SetBorder(border);
			cell.SetBackground(background);
			grid.MergeRegion(x, y, width, height, cell);
			return cell;
		}

		/// <summary>
		/// Delegates to grid.AdjustCellWidth with the box and value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			205,
			162,
			117
		})]
		internal virtual void MergeCells(int x, int y, int width, int height, int value)
		{
			grid.AdjustCellWidth(x, y, width, height, value);
		}

		/// <summary>
		/// Delegates to grid.SetBorderWidth with the box and value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			202,
			162,
			117
		})]
		internal virtual void SplitCells(int x, int y, int width, int height, int value)
		{
			grid.SetBorderWidth(x, y, width, height, value);
		}

		/// <summary>
		/// Delegates to grid.ClearRowAt.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			186,
			98,
			111
		})]
		internal virtual void MarkRowBreak(int position)
		{
			grid.ClearRowAt(position);
		}

		/// <summary>
		/// Delegates to grid.ResetRowAt.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			184,
			98,
			111
		})]
		internal virtual void MarkColumnBreak(int position)
		{
			grid.ResetRowAt(position);
		}

		/// <summary>
		/// Delegates to grid.ClearOuterBorders for the box.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			193,
			130,
			115
		})]
		internal virtual void AddRegion(int x, int y, int width, int height)
		{
			grid.ClearOuterBorders(x, y, width, height);
		}

		/// <summary>
		/// The base class gets the writer and a null style. The grid is built once here from
		/// columnEdges and rowEdges, and CreateDrawGroup later reads the same edge arrays back from
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			235,
			51,
			236,
			78,
			137,
			110,
			105
		})]
		internal SheetRenderer(OdsWriter writer, int[] columnEdges, int[] rowEdges, string sheetName, int rowOffset) : base(writer, null)
		{
			rows = new global::java.util.ArrayList();
			this.rowOffset = rowOffset;
			grid = new GridLayout(columnEdges, rowEdges);
			this.sheetName = sheetName;
		}

		/// <summary>
		/// Builds the style of one table cell. When a cell object exists, its border is the base
		/// for the style and its background becomes the content style if it has one. Explicit
		/// borders take precedence over the node's own borders. The background color and alignments
		/// always come from the node. The method returns what CacheTableStyle gives back, not the
		/// object it built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			213,
			98,
			99,
			101,
			105,
			137,
			105,
			100,
			136,
			99,
			169,
			100,
			138,
			141,
			109,
			105,
			38,
			166
		})]
		private TableCellStyle BuildCellStyle(OdsWriter writer, RenderNode node, CellBorders borders, TableCell cell)
		{
			NumberStyle2 border;
			TableCellStyle style;
			if (cell != null)
			{
				border = cell.GetBorder();
				style = writer.CreateTableCellStyle(border);
				TextPropertiesStyle background = cell.GetBackground();
				if (background != null)
				{
					style.SetContentStyle(background);
				}
			}
			else
			{
				style = writer.CreateTableCellStyle(null);
			}
			if (borders != null)
			{
				style.SetBorders(borders);
			}
			else
			{
				style.SetBorders(node.GetBorders());
			}
			style.SetBackgroundColor(node.GetBackgroundColor());
			style.ApplyRotation(node.GetVerticalAlign(), node.GetHorizontalAlign());
			return writer.CacheTableStyle(style);
		}

		/// <summary>
		/// Draws one border side as a line in group coordinates. The end points and the line width
		/// are scaled with ScaleFromFifteen, and the line's own bounds become the element bounds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			10,
			130,
			105,
			105,
			162,
			104,
			101,
			110,
			38,
			135,
			137,
			99,
			112,
			117,
			116,
			107
		})]
		private void DrawBorderLine(HyperlinkGroup group, float x1, float y1, float x2, float y2, CellBorders.BorderSide side)
		{
			CellBorders.BorderStyle style = side.getStyle();
			// Sides with style None draw nothing.
			if (style == CellBorders.BorderStyle.None)
			{
				return;
			}
			OdsWriter writer = GetWriter();
			GraphicStyle lineStyle = writer.CreateBorderedElement(style, cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(side.getLineWidth()), side.getColor());
			GraphicStyle cachedStyle = writer.CacheElement(lineStyle);
			global::java.awt.geom.Line2D.Float line = new global::java.awt.geom.Line2D.Float(cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(x1), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(y1), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(x2), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(y2));
			LineElement element = new LineElement(writer, cachedStyle, line, line.getBounds(), null);
			group.AddChild(element);
		}

		/// <summary>
		/// Adds a filled rectangle to the group. The color value goes to CreateIndexElement, and
		/// position and size are scaled with ScaleFromFifteen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			25,
			98,
			104,
			223,
			61,
			104,
			99,
			112,
			116,
			106,
			105,
			114,
			107
		})]
		private void FillRectangle(HyperlinkGroup group, int x, int y, int width, int height, int background)
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new global::java.lang.StringBuilder().append("fillRectangle[posX:").append(x).append("|posY:").append(y)
					.append("|width:")
					.append(width)
					.append("|height:")
					.append(height)
					.append("]")
					.toString());
			}
			OdsWriter writer = GetWriter();
			global::java.awt.geom.Rectangle2D.Float rect = new global::java.awt.geom.Rectangle2D.Float(cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(x), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(y), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(width), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(height));
			GraphicStyle fillStyle = writer.CreateIndexElement(background);
			GraphicStyle cachedStyle = writer.CacheElement(fillStyle);
			RectangleElement element = new RectangleElement(writer, cachedStyle, rect, rect.getBounds(), null);
			group.AddChild(element);
		}

		/// <summary>
		/// Draws a rectangle outline using one border side's style, width and color. It is used
		/// when all four sides match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			19,
			162,
			105,
			105,
			162,
			104,
			127,
			53,
			58,
			198,
			104,
			99,
			112,
			148,
			101,
			110,
			38,
			135,
			138,
			115,
			107
		})]
		private void DrawRectangle(HyperlinkGroup group, int x, int y, int width, int height, CellBorders.BorderSide side)
		{
			CellBorders.BorderStyle style = side.getStyle();
			// Sides with style None draw nothing, and no debug output is written for them.
			if (style == CellBorders.BorderStyle.None)
			{
				return;
			}
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new global::java.lang.StringBuilder().append("drawRectangle[posX:").append(x).append("|posY:").append(y)
					.append("|width:")
					.append(width)
					.append("|height:")
					.append(height)
					.append("|lineWidth:")
					.append(side.getLineWidth())
					.append("]")
					.toString());
			}
			OdsWriter writer = GetWriter();
			global::java.awt.geom.Rectangle2D.Float rect = new global::java.awt.geom.Rectangle2D.Float(cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(x), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(y), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(width), cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(height));
			GraphicStyle lineStyle = writer.CreateBorderedElement(style, cytanor.report.renderer.od.OdFormatter.ScaleFromFifteen(side.getLineWidth()), side.getColor());
			GraphicStyle cachedStyle = writer.CacheElement(lineStyle);
			RectangleElement element = new RectangleElement(writer, cachedStyle, rect, rect.getBounds(), null);
			group.AddChild(element);
		}

		/// <summary>
		/// Grows the box so that borders and shadow fit, creates the draw group, and then adds the
		/// shadow, background and border drawings as children. Each side with a line width above 0
		/// adds that width plus 15. For example, box (100, 200, 300 by 150) with every side width
		/// 10 and a special style gives sides of 25 each. The group is then (75, 175, 425 by 275)
		/// and the inner box is 350 by 200. Without borders the group equals the box and nothing is
		/// drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			59,
			98,
			104,
			144,
			105,
			105,
			105,
			138,
			105,
			102,
			136,
			105,
			102,
			136,
			105,
			102,
			136,
			106,
			102,
			136,
			99,
			99,
			100,
			100,
			100,
			196,
			103,
			103,
			108,
			173,
			102,
			132,
			102,
			132,
			147,
			106,
			106,
			103,
			199,
			101,
			164,
			106,
			106,
			106,
			170,
			168,
			104,
			103,
			100,
			101,
			184,
			103,
			104,
			103,
			100,
			184,
			102,
			147,
			159,
			12,
			115,
			114,
			106,
			159,
			6,
			166,
			101,
			101,
			104,
			104,
			119,
			111,
			106,
			191,
			8,
			119,
			111,
			106,
			191,
			8,
			119,
			111,
			106,
			191,
			8,
			119,
			111,
			106,
			223,
			8
		})]
		private HyperlinkGroup CreateBorderedGroup(int x, int y, int width, int height, int background, CellBorders borders, string link)
		{
			int shadow;
			CellBorders.BorderSide topBorder;
			CellBorders.BorderSide bottomBorder;
			CellBorders.BorderSide leftBorder;
			CellBorders.BorderSide rightBorder;
			int topSize;
			int bottomSize;
			int leftSize;
			int rightSize;
			if (borders != null)
			{
				// A shadow adds 75 to the group's width and height when borders.HasSpecialStyle() is true, and
				// 0 otherwise. The inner box is later taken back out of that total.
				shadow = borders.HasSpecialStyle() ? 75 : 0;
				topBorder = borders.GetTop();
				bottomBorder = borders.GetBottom();
				leftBorder = borders.GetLeft();
				rightBorder = borders.GetRight();
				topSize = topBorder.getLineWidth();
				if (topSize > 0)
				{
					topSize += 15;
				}
				bottomSize = bottomBorder.getLineWidth();
				if (bottomSize > 0)
				{
					bottomSize += 15;
				}
				leftSize = leftBorder.getLineWidth();
				if (leftSize > 0)
				{
					leftSize += 15;
				}
				rightSize = rightBorder.getLineWidth();
				if (rightSize > 0)
				{
					rightSize += 15;
				}
			}
			else
			{
				shadow = 0;
				topSize = 0;
				bottomSize = 0;
				leftSize = 0;
				rightSize = 0;
			}
			int groupX = x - leftSize;
			int groupY = y - topSize;
			int groupWidth = width + leftSize + rightSize + shadow;
			int groupHeight = height + topSize + bottomSize + shadow;
			// The origin is clamped to 0 but the width and height are not reduced. A box near the
			// top-left edge therefore extends past its border area by the clamped amount.
			if (groupX < 0)
			{
				groupX = 0;
			}
			if (groupY < 0)
			{
				groupY = 0;
			}
			HyperlinkGroup group = CreateDrawGroup(groupX, groupY, groupWidth, groupHeight, link);
			int originX = group.GetMarginLeft();
			int originY = group.GetMarginTop();
			int innerWidth = groupWidth - shadow;
			int innerHeight = groupHeight - shadow;
			// With null borders the group is returned empty and the background is not filled
			// either.
			if (borders == null)
			{
				return group;
			}
			CellBorders.BorderSide topSide = borders.GetTop();
			CellBorders.BorderSide bottomSide = borders.GetBottom();
			CellBorders.BorderSide leftSide = borders.GetLeft();
			CellBorders.BorderSide rightSide = borders.GetRight();
			// Two shadow strips are drawn, one at the right and one along the bottom. In the
			// example they are a strip at (originX+350, originY+75) sized 75 by 200, and a strip
			// at (originX+75, originY+200) sized 325 by 75, where 325 is the width plus the bottom
			// size.
			if (shadow > 0)
			{
				FillRectangle(group, originX + innerWidth, originY + shadow, shadow, innerHeight, borders.GetSpecialStyle());
				FillRectangle(group, originX + shadow, originY + innerHeight, width + bottomSize, shadow, borders.GetSpecialStyle());
			}
			// -1 means no background fill.
			if (background != -1)
			{
				FillRectangle(group, originX, originY, innerWidth, innerHeight, background);
			}
			// When all four sides are equal, one rectangle outline is drawn instead of four lines.
			if (leftSide.equals(rightSide) && rightSide.equals(bottomSide) && bottomSide.equals(topSide))
			{
				DrawRectangle(group, originX, originY, innerWidth, innerHeight, leftSide);
				// For style baC a second, larger rectangle is drawn around the first. With line
				// width 10 it starts at (originX-10, originY-20) and is 30 wider and 30 taller
				// than the inner box.
				if (leftSide.getStyle() == CellBorders.BorderStyle.baC)
				{
					int lineWidth = leftSide.getLineWidth();
					DrawRectangle(group, originX - lineWidth, originY - 2 * lineWidth, innerWidth + 3 * lineWidth, innerHeight + 3 * lineWidth, leftSide);
				}
			}
			else
			{
				// When the sides differ, each side is drawn as its own line. A side whose style is
				// None is skipped inside DrawBorderLine.
				int left = originX;
				int top = originY;
				int right = originX + innerWidth;
				int bottom = originY + innerHeight;
				DrawBorderLine(group, left, top, left, bottom, leftSide);
				// For baC sides a second parallel line is drawn 2 line widths outside the side,
				// and it runs one line width past each end.
				if (leftSide.getStyle() == CellBorders.BorderStyle.baC)
				{
					int lineWidth = leftSide.getLineWidth();
					DrawBorderLine(group, left - 2 * lineWidth, top - lineWidth, left - 2 * lineWidth, bottom + lineWidth, leftSide);
				}
				DrawBorderLine(group, right, top, right, bottom, rightSide);
				if (rightSide.getStyle() == CellBorders.BorderStyle.baC)
				{
					int lineWidth = rightSide.getLineWidth();
					DrawBorderLine(group, right + 2 * lineWidth, top - lineWidth, right + 2 * lineWidth, bottom + lineWidth, rightSide);
				}
				DrawBorderLine(group, left, bottom, right, bottom, bottomSide);
				if (bottomSide.getStyle() == CellBorders.BorderStyle.baC)
				{
					int lineWidth = bottomSide.getLineWidth();
					DrawBorderLine(group, left - 2 * lineWidth, bottom + lineWidth, right + 2 * lineWidth, bottom + lineWidth, bottomSide);
				}
				DrawBorderLine(group, left, top, right, top, topSide);
				if (topSide.getStyle() == CellBorders.BorderStyle.baC)
				{
					int lineWidth = topSide.getLineWidth();
					DrawBorderLine(group, left - 2 * lineWidth, top - lineWidth, right + 2 * lineWidth, top - lineWidth, topSide);
				}
			}
			return group;
		}

		/// <summary>
		/// Attaches a new group to the grid node found at (x, y), and throws
		/// IllegalArgumentException when no node covers that point. The group's position is the
		/// node origin plus the offset inside it, and its extent is widened by that offset. It is
		/// labelled with the cell that holds its far corner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			2,
			66,
			104,
			223,
			60,
			111,
			100,
			191,
			33,
			104,
			136,
			101,
			102,
			102,
			136,
			104,
			223,
			28,
			102,
			135,
			112,
			176,
			106,
			115,
			159,
			22,
			110,
			107,
			110,
			139,
			105,
			191,
			14,
			106,
			106,
			138,
			137
		})]
		private HyperlinkGroup CreateDrawGroup(int x, int y, int width, int height, string link)
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new global::java.lang.StringBuilder().append("createDrawGroup[x:").append(x).append("|y:").append(y).append("|width:")
					.append(width)
					.append("|height:")
					.append(height)
					.append("]")
					.toString());
			}
			RenderNode node = grid.CellAtPoint(x, y);
			if (node == null)
			{
				string message = new global::java.lang.StringBuilder().append("Graphic position not found!(Position[x:").append(x).append("|y:")
					.append(y)
					.append("])")
					.toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			// The node's GetRow and GetSheetStartRow values serve as the cell's x and y origin.
			// For example, x 130 in a node starting at 100 gives offsetX 30, and a width of 200
			// becomes an extent of 230.
			int cellX = node.GetRow();
			int cellY = node.GetSheetStartRow();
			int offsetX = x - cellX;
			int offsetY = y - cellY;
			int extentWidth = width + offsetX;
			int extentHeight = height + offsetY;
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(new global::java.lang.StringBuilder().append("Offset in cell[x:").append(offsetX).append("|y:")
					.append(offsetY)
					.append("]")
					.toString());
			}
			// The end point is found with grid.RowIndexAt on x and grid.ColumnIndexAt on y. The
			// row label is endRow + 1 + rowOffset, so endRow 4 with offset 10 gives "15".
			int endX = x + width;
			int endY = y + height;
			int endColumn = grid.RowIndexAt(endX);
			int endRow = grid.ColumnIndexAt(endY);
			string columnName = FormatHelper.ToColumnName(endColumn);
			string rowName = global::java.lang.String.valueOf(endRow + 1 + rowOffset);
			string endCell = new global::java.lang.StringBuilder().append(cytanor.report.renderer.od.OdFormatter.QuoteIfNeeded(sheetName)).append(".").append(columnName)
				.append(rowName)
				.toString();
			// The end offsets are the far corner's distance from the start edge of its column and
			// of its row.
			int[] columnEdges = grid.GetColumnEdges();
			int endOffsetX = endX - columnEdges[endColumn];
			int[] rowEdges = grid.GetRowEdges();
			int endOffsetY = endY - rowEdges[endRow];
			OdsWriter writer = GetWriter();
			HyperlinkGroup group = new HyperlinkGroup(writer, cellX, cellY, extentWidth, extentHeight, offsetX, offsetY, link, groupCounter++);
			group.SetLabel(endCell);
			group.SetOffsetX(endOffsetX);
			group.SetOffsetY(endOffsetY);
			node.AddChild(group);
			return group;
		}

		/// <summary>
		/// Turns the grid into table rows. Each segment becomes a TableRow with its height and two
		/// counts, and each node in it becomes one cell. Each call appends to rows.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			233,
			98,
			168,
			109,
			111,
			110,
			123,
			143,
			105,
			100,
			111,
			177,
			104,
			127,
			7,
			107,
			163,
			106,
			104,
			106,
			106,
			106,
			105,
			156,
			112,
			138,
			131,
			106,
			111,
			107,
			99,
			170,
			106,
			106,
			101,
			138,
			106,
			103,
			230,
			20,
			234,
			110
		})]
		internal virtual void BuildCells()
		{
			OdsWriter writer = GetWriter();
			global::java.util.ArrayList segments = grid.GetRows();
			int segmentIndex = 0;
			while (true)
			{
				if (segmentIndex >= segments.size())
				{
					break;
				}
				RangeSegment segment = (RangeSegment)segments.@get(segmentIndex);
				TableRow row = new TableRow(writer, segment.getHeight(), segment.GetFirstCount(), segment.GetSecondCount());
				rows.@add(row);
				global::java.util.ArrayList cells = segment.GetCells();
				int cellIndex = 0;
				while (true)
				{
					if (cellIndex >= cells.size())
					{
						break;
					}
					RenderNode node = (RenderNode)cells.@get(cellIndex);
					global::java.util.ArrayList children = new global::java.util.ArrayList();
					// Every child of the node is cast to HyperlinkGroup and handed to the cell, so
					// children of any other type would make the cast fail.
					global::java.util.Iterator iterator = node.GetChildren().iterator();
					HyperlinkGroup child;
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						child = (HyperlinkGroup)iterator.next();
						((global::java.util.List)children).@add(child);
					}
					TableCell cell = node.GetCellStyle();
					int columnSpan;
					int rowSpan;
					TableCellStyle style;
					CellBorders borders;
					TableCellStyle newStyle;
					// There are three cases. A cell that already has a style keeps it. A cell
					// without one gets a style whose borders come from grid.ComputeFormat over its
					// span, passed as span minus one. A node with no cell and no parent element
					// gets a new TableCell styled from the node. Any other node becomes a
					// CoveredTableCell.
					if (cell != null)
					{
						columnSpan = cell.GetColumnSpan();
						rowSpan = cell.GetRowSpan();
						if (cell.GetStyle() == null)
						{
							borders = grid.ComputeFormat(node.GetSpan(), node.GetSheetEndRow(), columnSpan - 1, rowSpan - 1);
							style = BuildCellStyle(writer, node, borders, cell);
							cell.SetStyle(style);
						}
					}
					else if (node.GetParentElement() == null)
					{
						newStyle = BuildCellStyle(writer, node, null, cell);
						cell = new TableCell(writer, newStyle);
					}
					else
					{
						cell = new CoveredTableCell(writer, 1);
					}
					cell.SetChildren(children);
					// The node's text, when not null, is attached as the cell's annotation.
					string text = node.GetText();
					if (text != null)
					{
						cell.SetAnnotation(text);
					}
					row.AddCell(cell);
					cellIndex++;
				}
				segmentIndex++;
			}
		}

		/// <summary>
		/// Writes nothing itself, because all output comes from the rows.
		/// </summary>
		[LineNumberTable(718)]
		[IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override void WriteOpen()
		{
		}

		/// <summary>
		/// Writes each row built by BuildCells in list order, so the output follows the grid's
		/// segment order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			217,
			98,
			127,
			2,
			103,
			99
		})]
		internal override void WriteAttributes()
		{
			global::java.util.Iterator iterator = rows.iterator();
			while (iterator.hasNext())
			{
				TableRow row = (TableRow)iterator.next();
				row.WriteElement();
			}
		}
	}
}
