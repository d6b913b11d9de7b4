/*
 * Paints the borders of a table cell box and sets up its padding from the surrounding table. The
 * constructor records which padding sides the cell's own style defines and copies the border
 * insets into paintInsets. It fills undefined padding sides from the table's cell padding, and
 * gives a bordered table a default one-pixel border when the cell has none. paintBorders draws
 * each side as a clipped trapezoid sized by paintInsets. In collapse mode it first grows the box
 * by half of each inset, except on sides whose table-border flag is set. Those flags and the
 * collapse mode only take effect through their setters before paintBorders is called.
 */
#pragma warning disable 109, 1591

namespace cytanor.html.views
{
	public class TableBoxPainter : cytanor.html.views.BoxPainter
	{
		/// <summary>
		/// Set through setCollapseMode. When true, paintBorders grows the box outward by half of
		/// each inset before drawing.
		/// </summary>
		private bool isCollapseMode;
		/// <summary>
		/// Each of these four flags, when true, keeps paintBorders from growing the box on that
		/// side in collapse mode.
		/// </summary>
		private bool leftIsTableBorder;
		private bool rightIsTableBorder;
		private bool topIsTableBorder;
		private bool bottomIsTableBorder;
		/// <summary>
		/// Holds 1 on a side whose padding the cell's element defines and 0 otherwise. A side
		/// holding 1 is never overwritten by the table's cell padding.
		/// </summary>
		private java.awt.Insets paddingDefined;
		/// <summary>
		/// The insets paintBorders reads its side widths from, copied from the border insets in the
		/// constructor.
		/// </summary>
		private java.awt.Insets paintInsets;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 129, 98, 234, 45, 104, 104, 104, 104, 232, 80, 113, 114, 127, 6, 125, 125, 127, 6, 102, 127, 4, 124, 124, 159, 6, 119, 113, 109, 
109, 115, 104, 106, 100, 100, 100, 100, 127, 5, 127, 4, 120, 120, 99, 117, 117, 117, 181, 111, 142, 111, 142, 111, 142, 111, 174, 255, 46, 70, 112, 112, 176, 157, 105, 150, 105, 150, 105, 159, 2, 105, 223, 
4 })]
		public TableBoxPainter(cytanor.html.views.BoxView view)
		: base(view)
		{
			this.isCollapseMode = false;
			this.leftIsTableBorder = false;
			this.rightIsTableBorder = false;
			this.topIsTableBorder = false;
			this.bottomIsTableBorder = false;
			// In a CSS document only the element's own, non-inherited padding attributes count;
			// otherwise the static StyleResolver lookup decides.
			if (view.getDocument() is cytanor.html.CssDocument)
			{
				cytanor.html.css.StyleResolver styleResolver = ((cytanor.html.CssDocument)view.getDocument()).getStyleResolver();
				// The Insets constructor takes top, left, bottom, right, so each flag lands on the
				// side of the attribute tested.
				this.paddingDefined = new global::java.awt.Insets(styleResolver.getAttributeValueNonInherit(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_TOP) == null ? 0 : 1, styleResolver.getAttributeValueNonInherit(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_LEFT) == null ? 0 : 1, styleResolver.getAttributeValueNonInherit(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_BOTTOM) == null ? 0 : 1, styleResolver.getAttributeValueNonInherit(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_RIGHT) == null ? 0 : 1);
			}
			else
			{
				this.paddingDefined = new global::java.awt.Insets(global::cytanor.html.css.StyleResolver.getAttributeValue(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_TOP) == null ? 0 : 1, global::cytanor.html.css.StyleResolver.getAttributeValue(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_LEFT) == null ? 0 : 1, global::cytanor.html.css.StyleResolver.getAttributeValue(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_BOTTOM) == null ? 0 : 1, global::cytanor.html.css.StyleResolver.getAttributeValue(this.getView().getElement(), global::cytanor.html.finder.AttributeFinder.PADDING_RIGHT) == null ? 0 : 1);
			}
			// The copy is taken before the table defaults below, so the default-border test sees
			// the cell's own border widths.
			this.paintInsets = (global::java.awt.Insets)this.getBorderInsets().clone();
			// Table cell padding and the default border apply only when the parent view is a
			// TableView.
			if (view.getParent() is cytanor.html.views.TableView)
			{
				cytanor.html.views.TableView view2 = (cytanor.html.views.TableView)view.getParent();
				global::javax.swing.text.Element element = view.getParent().getElement();
				global::cytanor.html.parser.converter.MultiIntegerValue multiIntegerValue = (global::cytanor.html.parser.converter.MultiIntegerValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.CELL_PADDING);
				if (multiIntegerValue != null)
				{
					global::java.util.List values = multiIntegerValue.getValues();
					int num = 0;
					int num2 = 0;
					int num3 = 0;
					int num4 = 0;
					// Cell padding values map to sides by count. One value sets all four sides.
					// Two values give left and right from the first, and top and bottom from the
					// second. Four values give left, right, top, bottom in that order. Any other
					// count leaves every side at 0.
					switch (values.size())
					{
						case 1:
						{
							int num7 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(0)).getInt();
							num4 = num7;
							num3 = num7;
							num2 = num7;
							num = num7;
							break;
						}
						case 2:
							// For example, values 4 and 2 give left = right = 4 and top = bottom =
							// 2.
							num = (num2 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(0)).getInt());
							num4 = (num3 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(1)).getInt());
							break;
						case 4:
							num = ((global::cytanor.html.parser.converter.IntegerValue)values.get(0)).getInt();
							num2 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(1)).getInt();
							num3 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(2)).getInt();
							num4 = ((global::cytanor.html.parser.converter.IntegerValue)values.get(3)).getInt();
							break;
					}
					// Each side takes the table's value only when the cell does not define its own
					// padding for it.
					if (this.paddingDefined.left != 1)
					{
						this.setPadding().left = num;
					}
					if (this.paddingDefined.right != 1)
					{
						this.setPadding().right = num2;
					}
					if (this.paddingDefined.top != 1)
					{
						this.setPadding().top = num3;
					}
					if (this.paddingDefined.bottom != 1)
					{
						this.setPadding().bottom = num4;
					}
				}
				// Only a table with a positive border value, whose cell has zero border width on
				// all four sides, gets the default border.
				if (view2.getHTMLBorderValue() > 0 && this.paintInsets.left == 0 && this.paintInsets.right == 0 && this.paintInsets.top == 0 && this.paintInsets.bottom == 0)
				{
					// Both the painting copy and the box's border insets become 1 pixel on every
					// side, with style 7 on each.
					this.paintInsets.set(1, 1, 1, 1);
					this.setBorderInsets(new global::java.awt.Insets(1, 1, 1, 1));
					this.setBorderStyles(new global::java.awt.Insets(7, 7, 7, 7));
					// num5 is 1 for a collapsed table with border value 1. In that case missing
					// bottom and right colors default to dark like top and left, instead of light.
					int num5 = view2.getLayout().isBorderCollapse() && view2.getHTMLBorderValue() == 1 ? 1 : 0;
					// Colors already set on a side are kept; only missing ones are filled.
					if (this.getBorderTopColor() == null)
					{
						this.setBorderTopColor(new global::cytanor.html.parser.converter.ColorValue(global::cytanor.html.utils.ColorUtils.get3DDark()));
					}
					if (this.getBorderLeftColor() == null)
					{
						this.setBorderLeftColor(new global::cytanor.html.parser.converter.ColorValue(global::cytanor.html.utils.ColorUtils.get3DDark()));
					}
					if (this.getBorderBottomColor() == null)
					{
						this.setBorderBottomColor(new global::cytanor.html.parser.converter.ColorValue((num5 == 0) ? global::cytanor.html.utils.ColorUtils.get3DLight() : global::cytanor.html.utils.ColorUtils.get3DDark()));
					}
					if (this.getBorderRightColor() == null)
					{
						this.setBorderRightColor(new global::cytanor.html.parser.converter.ColorValue((num5 == 0) ? global::cytanor.html.utils.ColorUtils.get3DLight() : global::cytanor.html.utils.ColorUtils.get3DDark()));
					}
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 58, 65, 67, 104 })]
		public virtual void setCollapseMode(bool isCollapseMode)
		{
			int num = isCollapseMode ? 1 : 0;
			this.isCollapseMode = num != 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 105, 66, 109, 104, 99, 131, 108, 127, 13, 123, 127, 13, 155, 103, 103, 107, 107, 100, 121, 137, 99, 100, 232, 69, 159, 9, 105, 101, 152, 142, 110, 110, 166, 104, 106, 109, 124, 121, 106, 100, 137, 105, 163, 102, 108, 191, 15, 223, 15, 159, 9, 105, 
101, 147, 142, 110, 110, 166, 104, 106, 109, 124, 121, 106, 100, 137, 105, 163, 102, 108, 159, 15, 223, 15, 159, 9, 105, 101, 147, 142, 110, 110, 166, 104, 109, 112, 127, 0, 124, 106, 100, 137, 105, 163, 102, 108, 191, 18, 223, 18, 
159, 9, 110, 101, 147, 142, 110, 110, 166, 104, 109, 112, 127, 0, 124, 106, 100, 137, 105, 163, 102, 108, 159, 18, 191, 18, 100, 138 })]
		public virtual void paintBorders(global::java.awt.Graphics g, int x, int y, int width, int height)
		{
			// The original clip is saved, because every drawn side replaces it and it must be put
			// back at the end.
			global::javax.swing.text.Element element = this.getView().getElement();
			global::java.awt.Shape clip = g.getClip();
			global::java.awt.geom.Area area = null;
			int num = 0;
			// area, once set, limits every side's trapezoid. It stays null when the Graphics has
			// no clip.
			if (this.isCollapseMode)
			{
				// Top and left grow by the rounded-up half of their inset, and bottom and right by
				// the truncated half. With insets of 3 the box grows by 2 on the top and 1 on the
				// bottom. A side flagged as table border grows by 0.
				int num2 = !this.topIsTableBorder ? global::IKVM.Runtime.ByteCodeHelper.d2i(global::java.lang.Math.ceil((double)(float)((float)this.paintInsets.top / 2f))) : 0;
				int num3 = !this.bottomIsTableBorder ? global::IKVM.Runtime.ByteCodeHelper.f2i((float)this.paintInsets.bottom / 2f) : 0;
				int num4 = !this.leftIsTableBorder ? global::IKVM.Runtime.ByteCodeHelper.d2i(global::java.lang.Math.ceil((double)(float)((float)this.paintInsets.left / 2f))) : 0;
				int num5 = !this.rightIsTableBorder ? global::IKVM.Runtime.ByteCodeHelper.f2i((float)this.paintInsets.right / 2f) : 0;
				x -= num4;
				y -= num2;
				width += num4 + num5;
				height += num2 + num3;
				if (clip != null)
				{
					// In collapse mode the limit is the grown box intersected with the clip's
					// bounding rectangle, not the clip shape itself.
					global::java.awt.Rectangle rect = new global::java.awt.Rectangle(x, y, width, height).intersection(clip.getBounds());
					area = new global::java.awt.geom.Area(rect);
				}
			}
			else if (clip != null)
			{
				// Outside collapse mode the box is not grown and the full clip shape is kept as
				// the limit.
				area = new global::java.awt.geom.Area(clip);
			}
			// A side is drawn only when its inset is positive and isInVisibleStyle returns false
			// for its style.
			if (this.paintInsets.top > 0 && !this.isInVisibleStyle(this.getBorderStyles().top))
			{
				global::cytanor.html.parser.converter.ColorValue colorValue = this.getBorderTopColor();
				if (colorValue == null)
				{
					// Without a top color, the COLOR attribute looked up for the view is used.
					colorValue = (global::cytanor.html.parser.converter.ColorValue)global::cytanor.html.finder.AttributeFinder.COLOR.getAttributeValue(this.getView());
				}
				g.setColor(colorValue.getValue());
				int top = this.getBorderStyles().top;
				int top2 = this.paintInsets.top;
				float num6 = top2;
				// The trapezoid spans the outer edge and narrows toward the inner edge by the left
				// and right insets, so neighbouring sides meet on a diagonal. With x = 0, y = 0,
				// width = 100, top 4, left 2 and right 3, its points are (0,0), (100,0), (97,4),
				// (2,4).
				global::java.awt.Polygon polygon = new global::java.awt.Polygon();
				polygon.addPoint(x, y);
				polygon.addPoint(x + width, y);
				polygon.addPoint(x + width - this.paintInsets.right, y + top2);
				polygon.addPoint(x + this.paintInsets.left, y + top2);
				global::java.awt.geom.Area area2 = new global::java.awt.geom.Area(polygon);
				if (area != null)
				{
					area2.intersect(area);
				}
				// Clipping to the trapezoid keeps the line drawn below inside this side's share of
				// the box.
				g.setClip(area2);
				num = 1;
				// Style 8 splits the inset into thirds and adds a line at 2.5 thirds from the
				// edge. An inset of 3 gives two 1.01-wide lines centred at y + 0.5 and y + 2.5.
				if (top == 8)
				{
					num6 /= 3f;
					global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, x, (float)((float)y + (float)(num6 * 2.5f)), width, 0f, top, num6 * 1.01f);
				}
				// With num6 still the full inset, this draws one line centred halfway in, 1.01
				// times the inset thick. After the style 8 split, it draws the outer third
				// instead.
				global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, x, (float)((float)y + (float)(num6 * 0.5f)), width, 0f, top, num6 * 1.01f);
			}
			if (this.paintInsets.left > 0 && !this.isInVisibleStyle(this.getBorderStyles().left))
			{
				global::cytanor.html.parser.converter.ColorValue colorValue2 = this.getBorderLeftColor();
				if (colorValue2 == null)
				{
					// Unlike the top side, a missing left color falls back to the element's COLOR
					// attribute via StyleResolver.
					colorValue2 = (global::cytanor.html.parser.converter.ColorValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.COLOR);
				}
				g.setColor(colorValue2.getValue());
				int left = this.getBorderStyles().left;
				int left2 = this.paintInsets.left;
				float num7 = left2;
				global::java.awt.Polygon polygon2 = new global::java.awt.Polygon();
				polygon2.addPoint(x, y);
				// Same trapezoid turned to run down the outer left edge, narrowing inward by the
				// top and bottom insets.
				polygon2.addPoint(x, y + height);
				polygon2.addPoint(x + left2, y + height - this.paintInsets.bottom);
				polygon2.addPoint(x + left2, y + this.paintInsets.top);
				global::java.awt.geom.Area area3 = new global::java.awt.geom.Area(polygon2);
				if (area != null)
				{
					area3.intersect(area);
				}
				g.setClip(area3);
				num = 1;
				if (left == 8)
				{
					num7 /= 3f;
					// Mirrors the top side's double line along the x axis, at 0.5 and 2.5 thirds
					// in from x.
					global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, (float)((float)x + (float)(num7 * 2.5f)), y, 0f, height, left, num7 * 1.01f);
				}
				global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, (float)((float)x + (float)(num7 * 0.5f)), y, 0f, height, left, num7 * 1.01f);
			}
			if (this.paintInsets.bottom > 0 && !this.isInVisibleStyle(this.getBorderStyles().bottom))
			{
				global::cytanor.html.parser.converter.ColorValue colorValue3 = this.getBorderBottomColor();
				if (colorValue3 == null)
				{
					colorValue3 = (global::cytanor.html.parser.converter.ColorValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.COLOR);
				}
				g.setColor(colorValue3.getValue());
				int bottom = this.getBorderStyles().bottom;
				int bottom2 = this.paintInsets.bottom;
				float num8 = bottom2;
				global::java.awt.Polygon polygon3 = new global::java.awt.Polygon();
				// The bottom side mirrors the top, with its outer edge at y + height and its inner
				// edge bottom2 above it.
				polygon3.addPoint(x, y + height);
				polygon3.addPoint(x + width, y + height);
				polygon3.addPoint(x + width - this.paintInsets.right, y + height - bottom2);
				polygon3.addPoint(x + this.paintInsets.left, y + height - bottom2);
				global::java.awt.geom.Area area4 = new global::java.awt.geom.Area(polygon3);
				if (area != null)
				{
					area4.intersect(area);
				}
				g.setClip(area4);
				num = 1;
				if (bottom == 8)
				{
					num8 /= 3f;
					// Offsets are subtracted from y + height, so both lines stay inside the box.
					global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, x, (float)((float)y + (float)height - (float)(num8 * 2.5f)), width, 0f, bottom, num8 * 1.01f);
				}
				global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, x, (float)((float)y + (float)height - (float)(num8 * 0.5f)), width, 0f, bottom, num8 * 1.01f);
			}
			if (this.paintInsets.right > 0 && !this.isInVisibleStyle(this.getBorderStyles().right))
			{
				global::cytanor.html.parser.converter.ColorValue colorValue4 = this.getBorderRightColor();
				if (colorValue4 == null)
				{
					colorValue4 = (global::cytanor.html.parser.converter.ColorValue)global::cytanor.html.css.StyleResolver.getAttributeValue(element, global::cytanor.html.finder.AttributeFinder.COLOR);
				}
				g.setColor(colorValue4.getValue());
				int right = this.getBorderStyles().right;
				int right2 = this.paintInsets.right;
				float num9 = right2;
				global::java.awt.Polygon polygon4 = new global::java.awt.Polygon();
				// The right side mirrors the left, with its outer edge at x + width and its inner
				// edge right2 to its left.
				polygon4.addPoint(x + width, y);
				polygon4.addPoint(x + width, y + height);
				polygon4.addPoint(x + width - right2, y + height - this.paintInsets.bottom);
				polygon4.addPoint(x + width - right2, y + this.paintInsets.top);
				global::java.awt.geom.Area area5 = new global::java.awt.geom.Area(polygon4);
				if (area != null)
				{
					area5.intersect(area);
				}
				g.setClip(area5);
				num = 1;
				if (right == 8)
				{
					num9 /= 3f;
					// Offsets are subtracted from x + width, placing the lines at 2.5 and 0.5
					// thirds in from the right edge.
					global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, (float)((float)x + (float)width - (float)(num9 * 2.5f)), y, 0f, height, right, num9 * 1.01f);
				}
				global::cytanor.html.views.BoxPainter.drawBorderLine((global::java.awt.Graphics2D)g, (float)((float)x + (float)width - (float)(num9 * 0.5f)), y, 0f, height, right, num9 * 1.01f);
			}
			// num records that some side replaced the clip. A call that draws no side never
			// touches the clip or the color.
			if (num != 0)
			{
				g.setClip(clip);
			}
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(135)]
		public virtual global::java.awt.Insets getPaintInsets()
		{
			// Returns the field itself, so any change a caller makes to it affects later painting.
			return this.paintInsets;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 54, 97, 67, 104 })]
		public virtual void setLeftIsTableBorder(bool leftIsTableBorder)
		{
			// Takes effect only on the next paintBorders call in collapse mode.
			int num = leftIsTableBorder ? 1 : 0;
			this.leftIsTableBorder = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 52, 97, 67, 104 })]
		public virtual void setRightIsTableBorder(bool rightIsTableBorder)
		{
			int num = rightIsTableBorder ? 1 : 0;
			this.rightIsTableBorder = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 50, 97, 67, 104 })]
		public virtual void setTopIsTableBorder(bool topIsTableBorder)
		{
			int num = topIsTableBorder ? 1 : 0;
			this.topIsTableBorder = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 48, 97, 67, 104 })]
		public virtual void setBottomIsTableBorder(bool bottomIsTableBorder)
		{
			int num = bottomIsTableBorder ? 1 : 0;
			this.bottomIsTableBorder = num != 0;
		}

		/// <summary>
		/// The body is empty, so a paint call on this painter draws nothing.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(329)]
		public override void paint(global::java.awt.Graphics g, int x, int y, int width, int height, int paintMode, cytanor.html.views.BoxView paintRef)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(345)]
		public virtual global::java.awt.Insets getPaddingDefined()
		{
			// Returns the stored flags: 1 where the cell defines its own padding, 0 elsewhere.
			return this.paddingDefined;
		}
	}
}
