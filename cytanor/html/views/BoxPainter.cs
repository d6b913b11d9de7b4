/*
 * Computes and paints the CSS box decoration of an HTML view. Border widths, styles and colours,
 * padding and margins are resolved once from the element's style attributes in init and cached in
 * fields. Those fields then serve both the layout arithmetic (the gain and border-padding getters)
 * and painting. The static factories hand out painters: they cache per-descendant painters on the
 * parent view and substitute RenderContext's shared empty painter when nothing would be drawn or
 * added. paint draws the inherited background, then strokes each border side inside a trapezoid
 * clip, and finally restores the caller's clip and any insets it trimmed. The relevant flag is
 * refreshed only by init and updateRelevance, so after any setter, updateRelevance must run before
 * paint sees the change.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.lang;

namespace cytanor.html.views
{
	[Implements(new string[] { "cytanor.html.views.IBoxPainter" })]
	public class BoxPainter : BackgroundPainter, IBoxPainter, IBackgroundPainter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BoxView view;
		// Padding, border widths and margins come from view.getBaseInsets, keyed by the type codes
		// below; margins stay the shared empty instance for painters built for a descendant
		// element.
		private Insets padding;
		private Insets borderInsets;
		// Border styles per side, stored in an Insets purely as four ints; a side whose style is 0
		// or 9 has its border width forced to 0 by init.
		private Insets borderStyles;
		private Insets margins;
		// Side colours stay null when the side's style is invisible or no colour resolves; paint
		// then falls back to the COLOR attribute.
		private ColorValue borderTopColor;
		private ColorValue borderLeftColor;
		private ColorValue borderRightColor;
		private ColorValue borderBottomColor;
		// Type codes passed to getInsets: init reads border widths with 0, padding with 1 and
		// margins with 2.
		internal const int MODE_BORDER = 0;
		internal const int MODE_PADDING = 1;
		internal const int MODE_MARGIN = 2;
		// Cached result of isRelevant, checked first by paint so that an irrelevant painter draws
		// nothing at all, not even its background.
		private bool relevant;

		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			104,
			105,
			137
		})]
		public static IBoxPainter createBoxPainter(BoxView view)
		{
			// The painter resolves all its insets in the constructor, so relevance can be judged
			// right away; an irrelevant one is dropped in favour of the shared empty painter.
			BoxPainter boxPainter = new BoxPainter(view);
			if (!boxPainter.isRelevant())
			{
				return RenderContext.getEmptyBoxPainter();
			}
			return boxPainter;
		}

		[LineNumberTable((ushort)133)]
		protected internal static IBoxPainter createRootPainter(BoxView view)
		{
			// Unlike createBoxPainter(BoxView), this factory skips the relevance filter and always
			// returns a full painter with margins.
			return new BoxPainter(view);
		}

		[LineNumberTable(new byte[]
		{
			159,
			114,
			66,
			100,
			105,
			105,
			105,
			109,
			142,
			150,
			104,
			104
		})]
		public static IBoxPainter createBoxPainter(BoxView parent, ContentView paintRef, javax.swing.text.Element descendant)
		{
			if (descendant != null)
			{
				// Painters for a descendant are cached on the parent view, so repeated calls for
				// the same element reuse one instance, and its reference view is only set when it
				// is first created.
				object painter = parent.getBoxPainter(descendant);
				if (painter == null)
				{
					// A descendant painter is built without margins, so margins stay the shared
					// empty insets.
					painter = new BoxPainter(parent, descendant);
					((IBackgroundPainter)((BoxPainter)painter)).setReferenceView(paintRef);
					parent.addBoxPainter(descendant, (BoxPainter)painter);
				}
				IBoxPainter result;
				if (painter != null)
				{
					result = (painter as IBoxPainter);
					if (result != null)
					{
						return result;
					}
					// The cached object must implement IBoxPainter; anything else raises
					// IncompatibleClassChangeError.
					throw new IncompatibleClassChangeError();
				}
				else
					result = null;

				return result;
			}
			// With no descendant, the painter is bound to the parent's own element, includes
			// margins, is not cached and is returned even when irrelevant.
			BoxPainter boxPainter = new BoxPainter(parent);
			((IBackgroundPainter)boxPainter).setReferenceView(paintRef);
			return boxPainter;
		}

		[LineNumberTable(new byte[]
		{
			159,
			57,
			98,
			104,
			105,
			191,
			22,
			130,
			108,
			111,
			115,
			124,
			114,
			121,
			166,
			114,
			118,
			127,
			0,
			116,
			121,
			227,
			69,
			173,
			105,
			105,
			114,
			139
		})]
		protected internal static void drawBorderLine(Graphics2D g, float x, float y, float width, float height, int style, float lineWidth)
		{
			// The line runs from (x, y) to (x + width, y + height); callers pass 0 for one of
			// width or height, so the stroke is either horizontal or vertical.
			float endX = (float)(x + width);
			float endY = (float)(y + height);
			switch (style)
			{
				// Style 5 uses dash segments as long as the line is wide. For example, with width
				// 100 and lineWidth 4: lineLength is 96, dotCount is f2i(96 / 8) = 12, gap is (96
				// - 48) / 12 = 4, and the pattern becomes {4, 4}.
				case 5:
				{
					float lineLength = (float)(Math.max(width, height) - lineWidth);
					int dotCount = ByteCodeHelper.f2i(lineLength / (2f * lineWidth));
					// When the line is shorter than two segments the count truncates to 0, and the
					// gap is set to 0 so there is no division by zero.
					float gap = (dotCount == 0) ? 0f : ((lineLength - (lineWidth * (float)dotCount)) / (float)dotCount);
					float[] dash = new float[]
					{
						lineWidth,
						gap
					};
					BasicStroke basicStroke = new BasicStroke(lineWidth, BasicStroke.CAP_BUTT, BasicStroke.JOIN_BEVEL, 10f, dash, 0f);
					Stroke stroke = g.getStroke();
					g.setStroke(basicStroke);
					g.draw(new Line2D.Float(x, y, endX, endY));
					g.setStroke(stroke);
					return;
				}
				// Style 6 uses segments three times the line width. For example, with lineWidth 2
				// and width 100: the segment is 6, lineLength is 94, dashCount is f2i(94 / 12) =
				// 7, gap is (94 - 42) / 7 ≈ 7.43, and the pattern becomes {6, 7.43}.
				case 6:
				{
					float dashLength = 3f * lineWidth;
					float lineLength = Math.max(width, height) - dashLength;
					int dashCount = ByteCodeHelper.f2i(lineLength / (2f * dashLength));
					float gap = (dashCount == 0) ? 0f : ((lineLength - dashLength * (float)dashCount) / (float)dashCount);
					float[] dash = new float[]
					{
						dashLength,
						gap
					};
					BasicStroke basicStroke = new BasicStroke(lineWidth, BasicStroke.CAP_BUTT, BasicStroke.JOIN_BEVEL, 10f, dash, 0f);
					// The caller's stroke is saved and put back after drawing, so the dash pattern
					// does not leak into later painting.
					Stroke stroke = g.getStroke();
					g.setStroke(basicStroke);
					g.draw(new Line2D.Float(x, y, endX, endY));
					g.setStroke(stroke);
					return;
				}
				// Styles 0 and 9 draw nothing, matching isInVisibleStyle.
				case 0:
				case 9:
					return;
				// Every other style is drawn as a plain solid stroke with butt caps, so the line
				// ends exactly at its endpoints.
				default:
				{
					BasicStroke basicStroke = new BasicStroke(lineWidth, BasicStroke.CAP_BUTT, BasicStroke.JOIN_BEVEL);
					Stroke stroke = g.getStroke();
					g.setStroke(basicStroke);
					g.draw(new Line2D.Float(x, y, endX, endY));
					g.setStroke(stroke);
					return;
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			66,
			100,
			105,
			105,
			105,
			110,
			208,
			136,
			124,
			137
		})]
		public static IBoxPainter createBoxPainter(ContentView parent, javax.swing.text.Element descendant)
		{
			object painter;
			if (descendant != null)
			{
				painter = parent.getBoxPainter(descendant);
				if (painter == null)
				{
					painter = new BoxPainter(parent, descendant);
					if (((IBoxPainter)((BoxPainter)painter)).isRelevant())
					{
						parent.addBoxPainter(descendant, (BoxPainter)painter);
					}
				}
			}
			else
			{
				painter = new BoxPainter(parent);
			}
			IBoxPainter boxPainter;
			if (painter != null)
			{
				boxPainter = (painter as IBoxPainter);
				if (boxPainter == null)
				{
					throw new IncompatibleClassChangeError();
				}
			}
			else
			{
				boxPainter = null;
			}
			IBoxPainter result;
			if (!boxPainter.isRelevant())
			{
				result = RenderContext.getEmptyBoxPainter();
			}
			else
			{
				if (painter != null)
				{
					result = (painter as IBoxPainter);
					if (result == null)
					{
						throw new IncompatibleClassChangeError();
					}
				}
				else
				{
					result = null;
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			65,
			67,
			110,
			104,
			114,
			114,
			115,
			147,
			119,
			111,
			111,
			115,
			115,
			140,
			116,
			143,
			151,
			116,
			143,
			151,
			116,
			143,
			151,
			116,
			143,
			183,
			142,
			100,
			144,
			140,
			109
		})]
		private void init(bool useMargins)
		{
			int withMargins = useMargins ? 1 : 0;
			// Border widths are read first, so that sides with an invisible style can be zeroed
			// below.
			borderInsets = getInsets(0);
			javax.swing.text.Element element = getElement();
			// A missing style attribute counts as style 0, which is treated as invisible.
			BorderStyleValue topStyleValue = (BorderStyleValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_TOP_STYLE);
			BorderStyleValue leftStyleValue = (BorderStyleValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_LEFT_STYLE);
			BorderStyleValue bottomStyleValue = (BorderStyleValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_BOTTOM_STYLE);
			BorderStyleValue rightStyleValue = (BorderStyleValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_RIGHT_STYLE);
			BoxPainter boxPainter = this;
			int topStyle;
			if (topStyleValue != null)
			{
				topStyle = topStyleValue.getStyle();
			}
			else
			{
				topStyle = 0;
			}
			int leftStyle;
			if (leftStyleValue != null)
			{
				leftStyle = leftStyleValue.getStyle();
			}
			else
			{
				leftStyle = 0;
			}
			int bottomStyle;
			if (bottomStyleValue != null)
			{
				bottomStyle = bottomStyleValue.getStyle();
			}
			else
			{
				bottomStyle = 0;
			}
			int rightStyle;
			if (rightStyleValue != null)
			{
				rightStyle = rightStyleValue.getStyle();
			}
			else
			{
				rightStyle = 0;
			}
			boxPainter.borderStyles = new Insets(topStyle, leftStyle, bottomStyle, rightStyle);
			// An all-zero style set is swapped for the shared EMPTY_INSETS instance, which the
			// no-argument setBorderStyles recognises by identity.
			if (borderStyles.equals(IBoxPainter.EMPTY_INSETS))
			{
				borderStyles = IBoxPainter.EMPTY_INSETS;
			}
			// An invisible side contributes no width to layout or painting, and its colour lookup
			// is skipped, leaving the colour null.
			if (isInVisibleStyle(borderStyles.top))
			{
				borderInsets.top = 0;
			}
			else
			{
				borderTopColor = (ColorValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_TOP_COLOR);
			}
			if (isInVisibleStyle(borderStyles.left))
			{
				borderInsets.left = 0;
			}
			else
			{
				borderLeftColor = (ColorValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_LEFT_COLOR);
			}
			if (isInVisibleStyle(borderStyles.bottom))
			{
				borderInsets.bottom = 0;
			}
			else
			{
				borderBottomColor = (ColorValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_BOTTOM_COLOR);
			}
			if (isInVisibleStyle(borderStyles.right))
			{
				borderInsets.right = 0;
			}
			else
			{
				borderRightColor = (ColorValue)StyleResolver.getAttributeValue(element, AttributeFinder.BORDER_RIGHT_COLOR);
			}
			padding = getInsets(1);
			// Only painters created with useMargins true read margins; the others keep the shared
			// empty insets.
			if (withMargins != 0)
			{
				margins = getInsets(2);
			}
			else
			{
				margins = IBoxPainter.EMPTY_INSETS;
			}
			// Computed last because isRelevant reads margins, padding and every border field set
			// above.
			relevant = isRelevant();
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			98,
			235,
			45,
			232,
			84,
			104,
			106
		})]
		protected internal BoxPainter(BoxView view, javax.swing.text.Element bindToElement) : base(bindToElement, view)
		{
			// relevant starts true and is then overwritten with the real value at the end of init.
			this.relevant = true;
			this.view = view;
			// Passes false, so painters bound to an explicit element never carry margins.
			this.init(false);
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			246,
			57,
			232,
			72,
			104,
			106
		})]
		protected internal BoxPainter(BoxView view) : base((view == null) ? null : view.getElement(), view)
		{
			this.relevant = true;
			this.view = view;
			this.init(true);
		}

		[LineNumberTable(new byte[]
		{
			158,
			236,
			162,
			105,
			131,
			127,
			1,
			131,
			127,
			1,
			131,
			127,
			6,
			131,
			127,
			6,
			131,
			127,
			6,
			131,
			127,
			6,
			131
		})]
		public override bool isRelevant()
		{
			// A painter is relevant if the base reports something to paint, or if any margin or
			// padding is non-zero or relative on the view, or if any border side is visible. It
			// dereferences view, so a painter built with a null view cannot answer here.
			return base.isRelevant() || (!IBoxPainter.EMPTY_INSETS.equals(margins) || view.hasRelativeMargin()) || (!IBoxPainter.EMPTY_INSETS.equals(padding) || view.hasRelativePadding()) || this.isBorderVisible(borderLeftColor, borderInsets.left, borderStyles.left) || this.isBorderVisible(borderTopColor, borderInsets.top, borderStyles.top) || this.isBorderVisible(borderRightColor, borderInsets.right, borderStyles.right) || this.isBorderVisible(borderBottomColor, borderInsets.bottom, borderStyles.bottom);
		}

		[LineNumberTable((ushort)207)]
		private Insets getInsets(int type)
		{
			// The type code selects the inset kind, as listed at MODE_BORDER, resolved for this
			// painter's element.
			return view.getBaseInsets(type, 0, getElement());
		}

		[LineNumberTable((ushort)216)]
		protected internal virtual bool isInVisibleStyle(int style)
		{
			// Returns true for styles 0 and 9, the two that drawBorderLine does not paint.
			if (style != 0)
			{
				return style == 9;
			}
			return true;
		}

		[LineNumberTable((ushort)241)]
		public virtual Insets getBorderInsets()
		{
			return borderInsets;
		}

		[LineNumberTable((ushort)224)]
		public virtual Insets getPadding()
		{
			return padding;
		}

		[LineNumberTable((ushort)232)]
		public virtual Insets getMargins()
		{
			return margins;
		}

		[LineNumberTable(new byte[]
		{
			159,
			45,
			130,
			105,
			130,
			102,
			144,
			104,
			131,
			99,
			106,
			114,
			152,
			109,
			131,
			109,
			109,
			131,
			237,
			70,
			146,
			104,
			100,
			151,
			141,
			110,
			110,
			166,
			104,
			106,
			109,
			124,
			121,
			106,
			100,
			104,
			137,
			169,
			102,
			108,
			191,
			15,
			223,
			15,
			146,
			105,
			101,
			152,
			142,
			110,
			110,
			166,
			104,
			106,
			109,
			124,
			121,
			106,
			100,
			100,
			136,
			137,
			169,
			102,
			108,
			159,
			15,
			223,
			15,
			146,
			105,
			101,
			152,
			142,
			110,
			110,
			166,
			104,
			109,
			112,
			127,
			0,
			124,
			106,
			100,
			100,
			136,
			137,
			169,
			102,
			108,
			191,
			18,
			223,
			18,
			146,
			105,
			101,
			152,
			142,
			110,
			110,
			166,
			104,
			109,
			112,
			127,
			0,
			124,
			106,
			100,
			100,
			136,
			137,
			169,
			102,
			108,
			159,
			18,
			191,
			18,
			138,
			136,
			135,
			138
		})]
		public virtual void paint(Graphics g, int x, int y, int width, int height, int paintMode, BoxView paintRef)
		{
			// Checks the cached flag, not isRelevant, so setter changes take effect only after
			// updateRelevance.
			if (!relevant)
			{
				return;
			}
			// Mode 4 paints borders only; every other mode paints the background first.
			if (paintMode != 4)
			{
				paintBackground(g, x, y, width, height, paintRef);
			}
			Shape clip = g.getClip();
			Area area = null;
			Insets savedInsets;
			// Modes 1, 2 and 3 suppress side borders by zeroing them in borderInsets itself: 1
			// drops the right side, 2 both sides, and 3 the left side. The clone keeps the
			// original widths for restoring afterwards. Modes 0 and 4 draw every side.
			if (paintMode != 0 && paintMode != 4)
			{
				savedInsets = (Insets)borderInsets.clone();
				switch (paintMode)
				{
					case 1:
						borderInsets.right = 0;
						break;
					case 2:
						borderInsets.right = 0;
						borderInsets.left = 0;
						break;
					case 3:
						borderInsets.left = 0;
						break;
				}
			}
			else
			{
				savedInsets = null;
			}
			// Each side is a trapezoid between the outer edge and the inner edges. For example,
			// with x=0, y=0, width=100, left=3, right=5 and top=4, the top band is (0,0), (100,0),
			// (95,4), (3,4). Neighbouring sides therefore meet on the diagonals.
			if (borderInsets.top > 0)
			{
				ColorValue topColor = borderTopColor;
				if (topColor == null)
				{
					// Unlike the other sides, the top fallback colour is looked up through the
					// view and not through the element.
					topColor = (ColorValue)AttributeFinder.COLOR.getAttributeValue(view);
				}
				g.setColor(topColor.getValue());
				int topStyle = borderStyles.top;
				int top = borderInsets.top;
				float topLineWidth = (float)top;
				Polygon topPolygon = new Polygon();
				topPolygon.addPoint(x, y);
				topPolygon.addPoint(x + width, y);
				topPolygon.addPoint(x + width - borderInsets.right, y + top);
				topPolygon.addPoint(x + borderInsets.left, y + top);
				Area topArea = new Area(topPolygon);
				// The band is intersected with the caller's clip so the border never paints
				// outside it; the Area built from the clip is shared by all four sides.
				if (clip != null)
				{
					area = new Area(clip);
					topArea.intersect(area);
				}
				g.setClip(topArea);
				// Style 8 splits the width into thirds and draws two lines. For example, with
				// top=6 each line is 2 wide (2.02 after the 1% widening), centred at y+5 and y+1,
				// leaving the middle third unpainted.
				if (topStyle == 8)
				{
					topLineWidth = (float)(topLineWidth / 3f);
					BoxPainter.drawBorderLine((Graphics2D)g, (float)x, (float)(y + (float)(topLineWidth * 2.5f)), (float)width, 0f, topStyle, (float)(topLineWidth * 1.01f));
				}
				// The line runs along the centre of the band, widened by 1%; the trapezoid clip
				// trims anything beyond the band.
				BoxPainter.drawBorderLine((Graphics2D)g, (float)x, (float)(y + (float)(topLineWidth * 0.5f)), (float)width, 0f, topStyle, (float)(topLineWidth * 1.01f));
			}
			if (borderInsets.left > 0)
			{
				ColorValue leftColor = borderLeftColor;
				if (leftColor == null)
				{
					leftColor = (ColorValue)StyleResolver.getAttributeValue(getElement(), AttributeFinder.COLOR);
				}
				g.setColor(leftColor.getValue());
				int leftStyle = borderStyles.left;
				int left = borderInsets.left;
				float leftLineWidth = left;
				Polygon leftPolygon = new Polygon();
				leftPolygon.addPoint(x, y);
				leftPolygon.addPoint(x, y + height);
				leftPolygon.addPoint(x + left, y + height - borderInsets.bottom);
				leftPolygon.addPoint(x + left, y + borderInsets.top);
				Area leftArea = new Area(leftPolygon);
				if (clip != null)
				{
					if (area == null)
					{
						area = new Area(clip);
					}
					leftArea.intersect(area);
				}
				g.setClip(leftArea);
				if (leftStyle == 8)
				{
					leftLineWidth = (float)(leftLineWidth / 3f);
					BoxPainter.drawBorderLine((Graphics2D)g, (float)(x + (float)(leftLineWidth * 2.5f)), (float)y, 0f, (float)height, leftStyle, (float)(leftLineWidth * 1.01f));
				}
				// Vertical sides pass width 0 and the full height, so the line runs from y to y +
				// height and the trapezoid clip shapes its ends.
				BoxPainter.drawBorderLine((Graphics2D)g, (float)(x + (float)(leftLineWidth * 0.5f)), (float)y, 0f, (float)height, leftStyle, (float)(leftLineWidth * 1.01f));
			}
			if (borderInsets.bottom > 0)
			{
				ColorValue bottomColor = borderBottomColor;
				if (bottomColor == null)
				{
					bottomColor = (ColorValue)StyleResolver.getAttributeValue(getElement(), AttributeFinder.COLOR);
				}
				g.setColor(bottomColor.getValue());
				int bottomStyle = borderStyles.bottom;
				int bottom = borderInsets.bottom;
				float bottomLineWidth = bottom;
				Polygon bottomPolygon = new Polygon();
				bottomPolygon.addPoint(x, y + height);
				bottomPolygon.addPoint(x + width, y + height);
				bottomPolygon.addPoint(x + width - borderInsets.right, y + height - bottom);
				bottomPolygon.addPoint(x + borderInsets.left, y + height - bottom);
				Area bottomArea = new Area(bottomPolygon);
				if (clip != null)
				{
					if (area == null)
					{
						area = new Area(clip);
					}
					bottomArea.intersect(area);
				}
				g.setClip(bottomArea);
				if (bottomStyle == 8)
				{
					bottomLineWidth = (float)(bottomLineWidth / 3f);
					BoxPainter.drawBorderLine((Graphics2D)g, (float)x, (float)(y + height - (float)(bottomLineWidth * 2.5f)), (float)width, 0f, bottomStyle, (float)(bottomLineWidth * 1.01f));
				}
				// The bottom offsets are subtracted from y + height, so the lines stay inside the
				// box.
				BoxPainter.drawBorderLine((Graphics2D)g, (float)x, (float)(y + height - (float)(bottomLineWidth * 0.5f)), (float)width, 0f, bottomStyle, (float)(bottomLineWidth * 1.01f));
			}
			if (borderInsets.right > 0)
			{
				ColorValue rightColor = borderRightColor;
				if (rightColor == null)
				{
					rightColor = (ColorValue)StyleResolver.getAttributeValue(getElement(), AttributeFinder.COLOR);
				}
				g.setColor(rightColor.getValue());
				int rightStyle = borderStyles.right;
				int right = borderInsets.right;
				float rightLineWidth = right;
				Polygon rightPolygon = new Polygon();
				rightPolygon.addPoint(x + width, y);
				rightPolygon.addPoint(x + width, y + height);
				rightPolygon.addPoint(x + width - right, y + height - borderInsets.bottom);
				rightPolygon.addPoint(x + width - right, y + borderInsets.top);
				Area rightArea = new Area(rightPolygon);
				if (clip != null)
				{
					if (area == null)
					{
						area = new Area(clip);
					}
					rightArea.intersect(area);
				}
				g.setClip(rightArea);
				if (rightStyle == 8)
				{
					rightLineWidth = (float)(rightLineWidth / 3f);
					BoxPainter.drawBorderLine((Graphics2D)g, (float)(x + width - (float)(rightLineWidth * 2.5f)), (float)y, 0f, (float)height, rightStyle, (float)(rightLineWidth * 1.01f));
				}
				BoxPainter.drawBorderLine((Graphics2D)g, (float)(x + width - (float)(rightLineWidth * 0.5f)), (float)y, 0f, (float)height, rightStyle, (float)(rightLineWidth * 1.01f));
			}
			// This puts the unmodified clone back into the field, so after paint the field holds a
			// different Insets object than before.
			if (paintMode != 0 && paintMode != 4)
			{
				borderInsets = savedInsets;
			}
			// When area is null and a clip existed, no side replaced the clip, so it is left as
			// is; when the clip was null, it is reset to null.
			if (area != null || clip == null)
			{
				g.setClip(clip);
			}
		}

		[LineNumberTable((ushort)683)]
		private bool isBorderVisible(ColorValue color, int width, int style)
		{
			// A border counts as visible only with non-zero width, a non-zero style and a
			// colour that is either unset (paint falls back to the text colour) or non-transparent.
			return width != 0 && style != 0 && (color == null || !color.isTransparent());
		}

		[LineNumberTable((ushort)250)]
		public virtual Insets getBorderStyles()
		{
			return borderStyles;
		}

		[LineNumberTable(new byte[]
		{
			159,
			78,
			130,
			121,
			121,
			121
		})]
		public virtual int getTotalWidthGain()
		{
			// Horizontal space the box adds around its content. For example, border 1+1, padding
			// 2+2 and margins 5+5 give 16.
			int borderWidth = getBorderInsets().left + getBorderInsets().right;
			int paddingWidth = getPadding().left + getPadding().right;
			int marginWidth = getMargins().left + getMargins().right;
			return borderWidth + paddingWidth + marginWidth;
		}

		[LineNumberTable(new byte[]
		{
			159,
			75,
			98,
			121,
			121,
			121
		})]
		public virtual int getTotalHeightGain()
		{
			int borderHeight = getBorderInsets().top + getBorderInsets().bottom;
			int paddingHeight = getPadding().top + getPadding().bottom;
			int marginHeight = getMargins().top + getMargins().bottom;
			return borderHeight + paddingHeight + marginHeight;
		}

		[LineNumberTable((ushort)280)]
		public virtual int getLeftBorderPadding()
		{
			// Offset from the border box's outer left edge to the content, which excludes the
			// margin; the top, bottom and right variants below follow the same pattern.
			return getBorderInsets().left + getPadding().left;
		}

		[LineNumberTable((ushort)288)]
		public virtual int getTopBorderPadding()
		{
			return getBorderInsets().top + getPadding().top;
		}

		[LineNumberTable((ushort)296)]
		public virtual int getBottomBorderPadding()
		{
			return getBorderInsets().bottom + getPadding().bottom;
		}

		[LineNumberTable((ushort)304)]
		public virtual int getRightBorderPadding()
		{
			return getBorderInsets().right + getPadding().right;
		}

		[LineNumberTable((ushort)313)]
		public virtual int getTotalLeftGain()
		{
			// Offset from the margin edge to the content on the left, which adds the margin to
			// getLeftBorderPadding.
			return getBorderInsets().left + getPadding().left + getMargins().left;
		}

		[LineNumberTable((ushort)321)]
		public virtual int getTotalTopGain()
		{
			return getBorderInsets().top + getPadding().top + getMargins().top;
		}

		[LineNumberTable(new byte[]
		{
			159,
			47,
			130,
			127,
			6
		})]
		public virtual void paint(Graphics g, Rectangle r, int paintMode, BoxView paintRef)
		{
			// Unpacks the rectangle into the full paint overload.
			paint(g, r.x, r.y, r.width, r.height, paintMode, paintRef);
		}

		[LineNumberTable((ushort)576)]
		public virtual BoxView getView()
		{
			return view;
		}

		[LineNumberTable((ushort)584)]
		public virtual ColorValue getBorderTopColor()
		{
			return borderTopColor;
		}

		[LineNumberTable((ushort)593)]
		public virtual ColorValue getBorderLeftColor()
		{
			return borderLeftColor;
		}

		[LineNumberTable((ushort)602)]
		public virtual ColorValue getBorderRightColor()
		{
			return borderRightColor;
		}

		[LineNumberTable((ushort)611)]
		public virtual ColorValue getBorderBottomColor()
		{
			return borderBottomColor;
		}

		[LineNumberTable(new byte[]
		{
			158,
			244,
			162,
			104
		})]
		public virtual void setBorderBottomColor(ColorValue borderBottomColor)
		{
			this.borderBottomColor = borderBottomColor;
		}

		[LineNumberTable(new byte[]
		{
			158,
			242,
			162,
			104
		})]
		public virtual void setBorderLeftColor(ColorValue borderLeftColor)
		{
			this.borderLeftColor = borderLeftColor;
		}

		[LineNumberTable(new byte[]
		{
			158,
			240,
			162,
			104
		})]
		public virtual void setBorderRightColor(ColorValue borderRightColor)
		{
			this.borderRightColor = borderRightColor;
		}

		[LineNumberTable(new byte[]
		{
			158,
			238,
			162,
			104
		})]
		public virtual void setBorderTopColor(ColorValue borderTopColor)
		{
			this.borderTopColor = borderTopColor;
		}

		[LineNumberTable(new byte[]
		{
			158,
			226,
			162,
			109
		})]
		public virtual void updateRelevance()
		{
			// Call this after any setter so paint's early return reflects the new insets, styles
			// and colours.
			relevant = isRelevant();
		}

		[LineNumberTable(new byte[]
		{
			158,
			223,
			66,
			104
		})]
		public virtual void setBorderStyles(Insets borderStyles)
		{
			// The setters store the caller's object directly, without copying, and do not refresh
			// relevance.
			this.borderStyles = borderStyles;
		}

		[LineNumberTable(new byte[]
		{
			158,
			221,
			98,
			104
		})]
		public virtual void setBorderInsets(Insets borderInsets)
		{
			this.borderInsets = borderInsets;
		}

		[LineNumberTable(new byte[]
		{
			158,
			219,
			130,
			104
		})]
		public virtual void setPadding(Insets padding)
		{
			this.padding = padding;
		}

		[LineNumberTable(new byte[]
		{
			158,
			217,
			162,
			104
		})]
		public virtual void setMargins(Insets margins)
		{
			this.margins = margins;
		}

		[LineNumberTable(new byte[]
		{
			158,
			214,
			66,
			110,
			144
		})]
		public virtual Insets setBorderInsets()
		{
			// Returns the insets for in-place editing. If the field is still the shared
			// EMPTY_INSETS (matched by identity), it is first replaced with a fresh zero Insets,
			// so edits touch only this painter. The three overloads below do the same for styles,
			// margins and padding.
			if (borderInsets == IBoxPainter.EMPTY_INSETS)
			{
				borderInsets = new Insets(0, 0, 0, 0);
			}
			return borderInsets;
		}

		[LineNumberTable(new byte[]
		{
			158,
			211,
			66,
			110,
			144
		})]
		public virtual Insets setBorderStyles()
		{
			if (borderStyles == IBoxPainter.EMPTY_INSETS)
			{
				borderStyles = new Insets(0, 0, 0, 0);
			}
			return borderStyles;
		}

		[LineNumberTable(new byte[]
		{
			158,
			208,
			66,
			110,
			144
		})]
		public virtual Insets setMargins()
		{
			if (margins == IBoxPainter.EMPTY_INSETS)
			{
				margins = new Insets(0, 0, 0, 0);
			}
			return margins;
		}

		[LineNumberTable(new byte[]
		{
			158,
			205,
			66,
			110,
			144
		})]
		public virtual Insets setPadding()
		{
			if (padding == IBoxPainter.EMPTY_INSETS)
			{
				padding = new Insets(0, 0, 0, 0);
			}
			return padding;
		}

		[LineNumberTable((ushort)783)]
		public virtual bool useDefaultLookAndFeelBorder()
		{
			// True only when all four sides carry style 10; a null style set yields false.
			return borderStyles != null && borderStyles.left == 10 && borderStyles.right == 10 && borderStyles.top == 10 && borderStyles.bottom == 10;
		}
	}
}
