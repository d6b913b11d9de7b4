/*
 * Draws report boxes, borders, shadows, rules, ellipses, images, clips and links into PDF content
 * streams, taking coordinates in twips measured down from the top-left of the content area.
 * ConvertX and ConvertY add margins and the current offset, divide by 20 into points and flip Y to
 * PDF's bottom-up space; ToUnitsX and ToUnitsY invert them. Output goes to a number of layer
 * writers, each with its own list of link annotations; SelectLayer chooses which pair the drawing
 * calls use. WriteLayers or MergeLayers later concatenates the layers in index order, and
 * FlushElements hands the collected annotations to the page, so annotations reach the page only at
 * flush time.
 */
using cytanor.lib.util;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.structure;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf
{
	public class PdfCanvas : Object
	{
		/// <summary>
		/// One content writer per layer, indexed in parallel with layerElements; lower indexes are
		/// written first by WriteLayers.
		/// </summary>
		private PdfContentWriter[] layers;

		private Collection[] layerElements;

		/// <summary>
		/// Always the entries at the same index of layers and layerElements, set together by
		/// SelectLayer and the constructor.
		/// </summary>
		private PdfContentWriter currentLayer;

		private Collection currentElements;

		private PageObject page;

		private PdfContext context;

		/// <summary>
		/// Offsets, margins and page height are all in twips and feed every coordinate conversion.
		/// </summary>
		private int offsetX;

		private int offsetY;

		private int marginLeft;

		private int pageHeight;

		private int marginTop;

		public virtual PdfContentWriter CurrentLayer()
		{
			return currentLayer;
		}

		/// <summary>
		/// Fills only the part of the shifted copy of the box that lies outside the box itself, by
		/// subtracting one Area from the other. Shadow positions 1 to 4 move it 75 twips
		/// right-down, left-down, left-up and right-up (y grows downward in twips); any other value
		/// throws. The copy is also pushed by half the line width.
		/// </summary>
		private void DrawShadow(int x, int y, int width, int height, BoxStyle style, int radiusX, int radiusY)
		{
			PdfContentWriter writer = CurrentLayer();
			int shiftX;
			int shiftY;
			switch (style.GetShadowPosition())
			{
			case 2:
				shiftX = -75;
				shiftY = 75;
				break;
			case 3:
				shiftX = -75;
				shiftY = -75;
				break;
			case 1:
				shiftX = 75;
				shiftY = 75;
				break;
			case 4:
				shiftX = 75;
				shiftY = -75;
				break;
			default:
				throw new IllegalArgumentException();
			}
			// RoundRectangle2D wants its bottom-left corner in PDF space, hence ConvertY of the
			// box's bottom edge.
			java.awt.geom.Area box = new java.awt.geom.Area(new RoundRectangle2D.Double(ConvertX(x), ConvertY(y + height), TwipsToPoints(width), TwipsToPoints(height), TwipsToPoints(radiusX), TwipsToPoints(radiusY)));
			int lineWidth = Math.max(style.getLineWidth(), 10);
			java.awt.geom.Area shadow = new java.awt.geom.Area(new RoundRectangle2D.Double(ConvertX(x + shiftX + lineWidth / 2), ConvertY(y + shiftY + lineWidth / 2 + height), TwipsToPoints(width), TwipsToPoints(height), TwipsToPoints(radiusX), TwipsToPoints(radiusY)));
			shadow.subtract(box);
			writer.WriteComment("shadow [[");
			SetColor(ColorUtils.getShadowColor(style.getForeColor()));
			writer.AppendShape(shadow);
			writer.FillPath(false);
			writer.WriteComment("]] shadow");
		}

		/// <summary>
		/// Besides answering whether a side with this style value is drawn, sets the dash pattern
		/// on the current layer as a side effect: values 1 and 2 draw solid, 3 draws dashes five
		/// line widths long, 4 dashes one line width long, and any other value, including 0,
		/// returns false with the dash state untouched.
		/// </summary>
		public virtual bool HasBorderSide(int side, BoxStyle style)
		{
			if (side == 1)
			{
				CurrentLayer().ResetDashPattern();
				return true;
			}
			if (side == 3)
			{
				CurrentLayer().SetDashPattern(0f, new float[]
				{
					5f * TwipsToPoints(Math.max(style.getLineWidth(), 10))
				});
				return true;
			}
			if (side == 4)
			{
				CurrentLayer().SetDashPattern(0f, new float[]
				{
					TwipsToPoints(Math.max(style.getLineWidth(), 10))
				});
				return true;
			}
			if (side == 2)
			{
				CurrentLayer().ResetDashPattern();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Style 2 strokes the outer coordinates as a second line before the inner one; other drawn
		/// styles stroke only the inner line.
		/// </summary>
		private void DrawBorderLine(int side, BoxStyle style, int x1, int y1, int x2, int y2, int outerX1, int outerY1, int outerX2, int outerY2)
		{
			PdfContentWriter writer = CurrentLayer();
			if (HasBorderSide(side, style))
			{
				if (side == 2)
				{
					writer.MoveTo(ConvertX(outerX1), ConvertY(outerY1));
					writer.LineTo(ConvertX(outerX2), ConvertY(outerY2));
					writer.Stroke();
				}
				writer.MoveTo(ConvertX(x1), ConvertY(y1));
				writer.LineTo(ConvertX(x2), ConvertY(y2));
				writer.Stroke();
			}
		}

		/// <summary>
		/// Each layer is appended whole, so content of a higher index paints over lower ones.
		/// </summary>
		public virtual void WriteLayers(PdfContentWriter target)
		{
			PdfContentWriter[] allLayers = layers;
			int count = allLayers.Length;
			for (int index = 0; index < count; index++)
			{
				PdfContentWriter layer = allLayers[index];
				target.WriteComment("## LAYER ##");
				layer.AppendTo(target);
			}
		}

		/// <summary>
		/// A plain rectangle starts at the converted top-left with negative height so it extends
		/// downward in PDF space; the rounded form starts from the bottom-left instead.
		/// </summary>
		private void AppendBoxPath(int x, int y, int width, int height, int radiusX, int radiusY)
		{
			PdfContentWriter writer = CurrentLayer();
			if (radiusX == 0 && radiusY == 0)
			{
				writer.AppendRectangle(ConvertX(x), ConvertY(y), TwipsToPoints(width), -TwipsToPoints(height));
			}
			else
			{
				writer.WriteComment("rounded rect");
				writer.AppendShape(new RoundRectangle2D.Double(ConvertX(x), ConvertY(y + height), TwipsToPoints(width), TwipsToPoints(height), TwipsToPoints(radiusX), TwipsToPoints(radiusY)));
			}
		}

		private void FillBackground(int x, int y, int width, int height, BoxStyle style, int radiusX, int radiusY)
		{
			PdfContentWriter writer = CurrentLayer();
			writer.WriteComment("");
			SetColor(style.getBackColor());
			AppendBoxPath(x, y, width, height, radiusX, radiusY);
			writer.FillPath(false);
			writer.WriteComment("");
		}

		/// <summary>
		/// The annotation is only queued on the current layer's list; it reaches the page through
		/// FlushElements or a target canvas through MergeLayers.
		/// </summary>
		public virtual LinkAnnotation CreateLink(int x, int y, int width, int height, string url)
		{
			LinkAnnotation link = new LinkAnnotation(context, url, ConvertX(x), ConvertY(y), ConvertX(x + width), ConvertY(y + height));
			currentElements.add(link);
			return link;
		}

		/// <summary>
		/// Line widths below 10 twips are raised to 10, that is 0.5 point, the same floor every
		/// border and rule uses.
		/// </summary>
		public virtual void SetStrokeWidth(BoxStyle style)
		{
			currentLayer.SetLineWidth(TwipsToPoints(Math.max(style.getLineWidth(), 10)));
		}

		public virtual double ConvertX(int x)
		{
			return TwipsToPoints(x + marginLeft + offsetX);
		}

		public virtual double ConvertY(int y)
		{
			// Example: pageHeight 16000, marginTop 1000, offsetY 0 and y 2000 give 13000 twips, or
			// 650 points above the bottom edge.
			return TwipsToPoints(pageHeight - offsetY - y - marginTop);
		}

		/// <summary>
		/// Sets both stroke and fill color; unless the renderer flag is set, also selects the
		/// page's graphics state for the color's alpha, so transparency follows the color.
		/// </summary>
		public virtual void SetColor(int color)
		{
			currentLayer.SetStrokeColor(color);
			currentLayer.SetFillColor(color);
			if (!context.GetRenderer().GetFlagOne())
			{
				int alpha = ColorUtils.getAlpha(color);
				currentLayer.SetExtGState(page.GetGraphicsStates().GetAlphaStateName(alpha));
			}
		}

		public static float TwipsToPoints(int twips)
		{
			return twips / 20f;
		}

		/// <summary>
		/// layerCount must be at least one, since layer 0 becomes the current layer.
		/// </summary>
		public PdfCanvas(PageObject page, int layerCount, int offsetX, int offsetY, int marginLeft, int marginTop, int pageHeight)
		{
			this.page = page;
			this.offsetX = offsetX;
			this.offsetY = offsetY;
			this.marginLeft = marginLeft;
			this.marginTop = marginTop;
			this.pageHeight = pageHeight;
			context = page.GetContext();
			layers = new PdfContentWriter[layerCount];
			layerElements = new LinkedList[layerCount];
			for (int index = 0; index < layerCount; index++)
			{
				PdfContentWriter.EnsureInitialized();
				layers[index] = new PdfContentWriter(page.GetContext(), PdfObject.ObjectKind.Direct);
				layerElements[index] = new LinkedList();
			}
			currentLayer = layers[0];
			currentElements = layerElements[0];
		}

		public virtual void SelectLayer(int index)
		{
			currentLayer = layers[index];
			currentElements = layerElements[index];
		}

		/// <summary>
		/// Adjusts the box so borders land outside it when outer is true or inside it otherwise,
		/// then draws shadow, background, border and link in that order. The writer state is saved
		/// and restored around the drawing, so dash, width and color changes do not leak into later
		/// content.
		/// </summary>
		public virtual void DrawBox(int x, int y, int width, int height, BoxStyle style, string url, string tooltip, bool outer)
		{
			PdfContentWriter writer = CurrentLayer();
			writer.WriteComment("PDFCanvas.drawBox() " + x + "/" + y + " " + width + "/" + height + " url:" + (url ?? "null") + " tp:" + (tooltip ?? "null") + "  outer: " + (outer ? "true" : "false") + " [[");
			int top = style.getTopStyle();
			int right = style.getRightStyle();
			int bottom = style.getBottomStyle();
			int left = style.getLeftStyle();
			bool hasBorder = style.getForeColor() != -1 && (left != 0 || right != 0 || bottom != 0 || top != 0);
			int lineWidth = Math.max(style.getLineWidth(), 10);
			// Outer boxes grow by 15 twips plus the line width on each bordered side, and on the
			// right and bottom for a shadow; with line width 20 each such side moves out 35 twips.
			if (outer)
			{
				int outset = 15 + lineWidth;
				if (top != 0)
				{
					y -= outset;
					height += outset;
				}
				if (right != 0 || style.HasShadow())
				{
					width += outset;
				}
				if (bottom != 0 || style.HasShadow())
				{
					height += outset;
				}
				if (left != 0)
				{
					x -= outset;
					width += outset;
				}
			}
			int radiusX = style.GetArcWidth();
			int radiusY = style.GetArcHeight();
			// For inner boxes this is minus half the line width, so a bordered box shrinks by half
			// a stroke per side and the stroke stays inside the original area; for outer boxes it
			// is zero.
			int halfLine = lineWidth / 2 * (outer ? 0 : -1);
			if (hasBorder)
			{
				width += halfLine * 2;
				height += halfLine * 2;
				x -= halfLine;
				y -= halfLine;
			}
			if (width < 0)
			{
				width = 0;
			}
			if (height < 0)
			{
				height = 0;
			}
			// Gap to the second line of a double (style 2) border: two line widths outward for
			// outer boxes, inward for inner ones. The outer rectangle differs from the inner one
			// only on sides whose style is 2.
			int doubleGap = 2 * lineWidth * (outer ? 1 : -1);
			int outerX = x;
			int outerY = y;
			int outerWidth = width;
			int outerHeight = height;
			if (top == 2)
			{
				outerY -= doubleGap;
				outerHeight += doubleGap;
			}
			if (right == 2)
			{
				outerWidth += doubleGap;
			}
			if (bottom == 2)
			{
				outerHeight += doubleGap;
			}
			if (left == 2)
			{
				outerX -= doubleGap;
				outerWidth += doubleGap;
			}
			if (outerWidth < 0)
			{
				width = -outerWidth;
				outerWidth = 0;
			}
			if (outerHeight < 0)
			{
				height = -outerHeight;
				outerHeight = 0;
			}
			writer.SaveGraphicsState();
			if (style.GetShadowPosition() != 0)
			{
				DrawShadow(outer ? outerX : x, outer ? outerY : y, outer ? outerWidth : width, outer ? outerHeight : height, style, radiusX, radiusY);
			}
			if (style.getBackColor() != -1)
			{
				// Taking the larger corner and smaller size fills the inner of the two rectangles,
				// so the background never spreads under the second line of a double border.
				FillBackground(Math.max(x, outerX), Math.max(y, outerY), Math.min(width, outerWidth), Math.min(height, outerHeight), style, radiusX, radiusY);
			}
			if (hasBorder)
			{
				writer.WriteComment("border [[");
				SetStrokeWidth(style);
				SetColor(style.getForeColor());
				writer.SetLineCap(PdfContentWriter.LineCap.ButtCapInstance);
				// When all four sides share one style the border is stroked as one closed path,
				// which keeps rounded corners; the double form also widens the outer radius by
				// doubleGap when the radius is nonzero. Mixed styles fall back to four straight
				// segments with square corners.
				if (top == right && right == bottom && bottom == left && left == top)
				{
					if (HasBorderSide(left, style))
					{
						if (left == 2)
						{
							AppendBoxPath(outerX, outerY, outerWidth, outerHeight, radiusX + ((radiusX != 0) ? doubleGap : 0), radiusY + ((radiusY != 0) ? doubleGap : 0));
							writer.Stroke();
						}
						AppendBoxPath(x, y, width, height, radiusX, radiusY);
						writer.Stroke();
					}
				}
				else
				{
					DrawBorderLine(top, style, x, y, x + width, y, outerX, outerY, outerX + outerWidth, outerY);
					DrawBorderLine(right, style, x + width, y, x + width, y + height, outerX + outerWidth, outerY, outerX + outerWidth, outerY + outerHeight);
					DrawBorderLine(bottom, style, x, y + height, x + width, y + height, outerX, outerY + outerHeight, outerX + outerWidth, outerY + outerHeight);
					DrawBorderLine(left, style, x, y, x, y + height, outerX, outerY, outerX, outerY + outerHeight);
				}
				writer.WriteComment("]] border");
			}
			writer.RestoreGraphicsState();
			// The link uses the adjusted box, so it covers the area the border was drawn around.
			if (url != null)
			{
				LinkAnnotation link = CreateLink(x, y, width, height, url);
				StructureWriter structure = context.GetStructureRoot();
				if (structure != null)
				{
					structure.WriteLayoutElement(link);
				}
			}
			writer.WriteComment("]] PDFCanvas.drawBox()");
		}

		/// <summary>
		/// Inverse of ConvertX with rounding: with zero margin and offset, 5.0 points gives 100
		/// twips, and ConvertX(100) gives 5.0 back.
		/// </summary>
		public virtual int ToUnitsX(double d)
		{
			return (int)Math.round(20.0 * d) - marginLeft - offsetX;
		}

		public virtual int ToUnitsY(double d)
		{
			return pageHeight - offsetY - marginTop - (int)Math.round(20.0 * d);
		}

		/// <summary>
		/// The returned Graphics2D draws into the current layer with its origin at the box's
		/// converted top-left and a negative height.
		/// </summary>
		public virtual Graphics2D CreateGraphics(int x, int y, int width, int height)
		{
			GraphicsPdf.InitializeTypes();
			return new GraphicsPdf(page, CurrentLayer(), ConvertX(x), ConvertY(y), TwipsToPoints(width), -TwipsToPoints(height), this);
		}

		/// <summary>
		/// 0.75 is 72 points per inch over 96 pixels per inch.
		/// </summary>
		public static float PixelsToPoints(int pixels)
		{
			return pixels * 0.75f;
		}

		/// <summary>
		/// Appends all layers into the target's current layer and moves every queued annotation
		/// into the target's current list, flattening this canvas's layering into one target layer.
		/// </summary>
		public virtual void MergeLayers(PdfCanvas target)
		{
			WriteLayers(target.CurrentLayer());
			Collection[] elementLists = layerElements;
			int count = elementLists.Length;
			for (int index = 0; index < count; index++)
			{
				Iterator iterator = elementLists[index].iterator();
				while (iterator.hasNext())
				{
					Annotation annotation = (Annotation)iterator.next();
					target.currentElements.add(annotation);
				}
			}
		}

		public virtual void FlushElements()
		{
			Collection[] elementLists = layerElements;
			int count = elementLists.Length;
			for (int index = 0; index < count; index++)
			{
				Iterator iterator = elementLists[index].iterator();
				while (iterator.hasNext())
				{
					Annotation annotation = (Annotation)iterator.next();
					page.AddAnnotation(annotation);
				}
			}
		}

		/// <summary>
		/// The matrix maps the image's unit square onto the bounds, anchored at their bottom-left
		/// corner in PDF space; empty bounds draw nothing.
		/// </summary>
		public virtual void DrawImage(PdfImage image, Rectangle bounds)
		{
			if (bounds.isEmpty())
			{
				return;
			}
			currentLayer.WriteComment("drawImage [[ ");
			currentLayer.SaveGraphicsState();
			currentLayer.SetTransformMatrix(TwipsToPoints(bounds.width), 0.0, 0.0, TwipsToPoints(bounds.height), ConvertX(bounds.x), ConvertY(bounds.y + bounds.height));
			currentLayer.DrawXObject(image.getKey());
			currentLayer.RestoreGraphicsState();
			currentLayer.WriteComment("]] drawImage ");
		}

		/// <summary>
		/// Draws a horizontal rule when height is below 1 and a vertical one otherwise. The line is
		/// moved half a stroke down or right so its full width lies on the near side of the given
		/// edge, and style 2 adds a parallel line two line widths further on.
		/// </summary>
		public virtual void DrawRule(int x, int y, int width, int height, BoxStyle style)
		{
			currentLayer.SaveGraphicsState();
			SetStrokeWidth(style);
			SetColor(style.getForeColor());
			int lineStyle = style.GetLineStyle(true);
			if (HasBorderSide(lineStyle, style))
			{
				int lineWidth = Math.max(style.getLineWidth(), 10);
				if (height < 1)
				{
					y += lineWidth / 2;
				}
				else
				{
					x += lineWidth / 2;
				}
				currentLayer.MoveTo(ConvertX(x), ConvertY(y));
				currentLayer.LineTo(ConvertX(x + width), ConvertY(y + height));
				currentLayer.Stroke();
				if (lineStyle == 2)
				{
					if (height < 1)
					{
						currentLayer.MoveTo(ConvertX(x), ConvertY(y + 2 * lineWidth));
						currentLayer.LineTo(ConvertX(x + width), ConvertY(y + height + 2 * lineWidth));
					}
					else
					{
						currentLayer.MoveTo(ConvertX(x + 2 * lineWidth), ConvertY(y));
						currentLayer.LineTo(ConvertX(x + width + 2 * lineWidth), ConvertY(y + height));
					}
					currentLayer.Stroke();
				}
			}
			currentLayer.RestoreGraphicsState();
		}

		/// <summary>
		/// The ellipse helpers and FillRect set only colors, not the alpha graphics state that
		/// SetColor selects.
		/// </summary>
		public virtual void StrokeEllipse(int x, int y, int width, int height, int color, double lineWidth)
		{
			currentLayer.SetStrokeColor(color);
			currentLayer.SetLineWidth(lineWidth);
			currentLayer.AppendShape(new Ellipse2D.Double(ConvertX(x), ConvertY(y + height), TwipsToPoints(width), TwipsToPoints(height)));
			currentLayer.Stroke();
		}

		public virtual void FillEllipse(int x, int y, int width, int height, int color)
		{
			currentLayer.SetFillColor(color);
			currentLayer.AppendShape(new Ellipse2D.Double(ConvertX(x), ConvertY(y + height), TwipsToPoints(width), TwipsToPoints(height)));
			currentLayer.FillPath(false);
		}

		public virtual void FillRect(int x, int y, int width, int height, int color)
		{
			currentLayer.SetFillColor(color);
			currentLayer.AppendRectangle(ConvertX(x), ConvertY(y + height), TwipsToPoints(width), TwipsToPoints(height));
			currentLayer.FillPath(false);
		}

		/// <summary>
		/// The path ends without painting, so only the clip takes effect; it stays active until the
		/// caller restores a saved graphics state.
		/// </summary>
		public virtual void ClipRect(int x, int y, int width, int height)
		{
			currentLayer.WriteComment("clip " + x + "/" + y + " " + width + "/" + height + " [[");
			currentLayer.AppendRectangle(ConvertX(x), ConvertY(y), TwipsToPoints(width), -TwipsToPoints(height));
			currentLayer.Clip();
			currentLayer.EndPath();
			currentLayer.WriteComment("]] clip");
		}

		/// <summary>
		/// Affects only conversions made after the call; content already written keeps the old
		/// offset.
		/// </summary>
		public virtual void SetOffset(int x, int y)
		{
			offsetX = x;
			offsetY = y;
		}
	}
}
