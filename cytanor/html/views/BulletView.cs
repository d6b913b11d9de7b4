/*
 * Draws a list marker sized from the line height of its element. setParent does all the sizing: it
 * derives the marker height, width and an optional indent, picks the text color and stores the
 * content size, and the layout overrides are left empty. paint places the shape vertically from
 * the font ascent and picks the shape from listType. The view maps to no model position and has no
 * text.
 */
namespace cytanor.html.views
{
	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using IKVM.Runtime;

	using Color = java.awt.Color;
	using Graphics = java.awt.Graphics;
	using Graphics2D = java.awt.Graphics2D;
	using Rectangle = java.awt.Rectangle;
	using Shape = java.awt.Shape;
	using Stroke = java.awt.Stroke;
	using RenderingHints = java.awt.RenderingHints;
	using BasicStroke = java.awt.BasicStroke;
	using AttributeFinder = cytanor.html.finder.AttributeFinder;
	using ListPositionValue = cytanor.html.parser.converter.ListPositionValue;
	using StyleResolver = cytanor.html.css.StyleResolver;
	using Rectangle2D = java.awt.geom.Rectangle2D;
	using ColorValue = cytanor.html.parser.converter.ColorValue;

	using BadLocationException = javax.swing.text.BadLocationException;
	using Element = javax.swing.text.Element;
	using Position = javax.swing.text.Position;
	using View = javax.swing.text.View;

	public class BulletView : ContentView
	{
		private static readonly Stroke CIRCLE_STROKE = new BasicStroke(1.0F, BasicStroke.CAP_ROUND, BasicStroke.JOIN_ROUND);
		private int height = 16;
		private int width = 8;
		private int offset = 0;
		private readonly int listType;
		private Color textColor;

		public override float getPreferredSpan(int axis)
		{
			if (axis == X_AXIS)
			{
				// Horizontal span is marker width plus indent; for example, width 4 with an inside
				// position gives 8.
				return width + offset;
			}
			else if (axis == 2)
			{
				return base.getPreferredSpan(axis);
			}
			return base.getPreferredSpan(axis);
		}

		public BulletView(Element elem, int listType, ViewPainter painter) : base(elem, painter)
		{
			this.listType = listType;
		}

		public BulletView(Element elem, int listType) : base(elem)
		{
			this.listType = listType;
		}

		public override void setParent(View parent)
		{
			base.setParent(parent);
			if (parent == null)
			{
				return;
			}
			// Calls the inherited pre-layout directly, because this class overrides
			// performPreLayout with an empty method.
			base.performPreLayout();
			float ph = base.getPreferredSpan(Y_AXIS);
			height = (int) ph;
			float fs = (float) getFontSize();
			// The cast truncates, so a fractional span such as 15.5 gives 15, which is below 15.5,
			// and the font size is used instead.
			if (height < ph)
			{
				height = (int) fs;
			}
			// Marker side is a quarter of the height rounded up: 16 gives 4, 15 gives 4, and 12
			// gives 3.
			width = (int) Math.Ceiling(height / 4.0);
			ListPositionValue posType = (ListPositionValue) StyleResolver.getAttributeValue(getElement(), AttributeFinder.LIST_STYLE_POSITION);
			// Position type 1 adds one marker width of indent; offset is recomputed on each
			// setParent call with a parent.
			offset = 0;
			if (posType != null && posType.getType() == ListPositionValue.INSIDE)
			{
				offset += width;
			}
			setContentWidth(width + offset);
			ColorValue color = (ColorValue) AttributeFinder.COLOR.getAttributeValue(this);
			if (color != null)
			{
				textColor = color.getValue();
			}
			else
			{
				textColor = Color.BLACK;
			}
			setSizeContent(width + offset, height);
		}

		/// <summary>
		/// Size is fixed in setParent, so layout does nothing and returns no rectangle.
		/// </summary>
		public override Rectangle performLayout(bool hard)
		{
			return null;
		}

		public override void performLayoutVAlign(int baseline)
		{
		}

		public override void performLayoutWidth()
		{
		}

		public override void performPreLayout()
		{
		}

		public override float getMinimumSpan(int axis)
		{
			return getPreferredSpan(axis);
		}

		public override bool isMarker()
		{
			return true;
		}

		public override void paint(Graphics g, Shape allocation)
		{
			// The allocation must be a Rectangle, or the cast throws.
			Rectangle a = (Rectangle) allocation;
			if (g.getClip() != null && !g.getClip().intersects(a))
			{
				return;
			}
			if (isCanceledByPainter(g, allocation))
			{
				return;
			}
			int x = a.x;
			int oh = (int) getPreferredSpan(2);
			// The top sits ascent/2.25 above oh, clamped so the marker bottom stays within oh.
			// With oh 16 and width 4, ascent 12 gives 16-6=10; ascent 4 gives 14, which is clamped
			// to 12.
			int offsetY = oh - (int) Math.Ceiling(getContentPainter().getAscent() / 2.25);
			if (offsetY > oh - width)
			{
				offsetY = oh - width;
			}
			int y = a.y + Math.Min(offsetY, offsetY);
			g.setColor(textColor);
			bool antiAliasing = false;
			object oldAntialias = null;
			// Only Graphics2D supports hints and strokes; the previous antialias hint is saved so
			// it can be put back after drawing.
			if (g is Graphics2D)
			{
				oldAntialias = ((Graphics2D) g).getRenderingHint(RenderingHints.KEY_ANTIALIASING);
				((Graphics2D) g).setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
				((Graphics2D) g).setStroke(CIRCLE_STROKE);
				antiAliasing = true;
			}
			// listType 1 draws an outlined circle, 2 a filled square, and any other value a filled
			// circle, each width pixels across.
			switch (listType)
			{
				case 1:
					g.drawOval(x, y, width, width);
					break;
				case 2:
					g.fillRect(x, y, width, width);
					break;
				default:
					g.fillOval(x, y, width, width);
					break;
			}
			// If there was no earlier hint, the default value is restored.
			if (antiAliasing)
			{
				((Graphics2D) g).setRenderingHint(RenderingHints.KEY_ANTIALIASING, oldAntialias != null ? oldAntialias : RenderingHints.VALUE_ANTIALIAS_DEFAULT);
			}
		}

		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			// A marker has no model position: modelToView gives null, viewToModel gives -1 and
			// getText gives null.
			return null;
		}

		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			return -1;
		}

		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		protected internal override string getText()
		{
			return null;
		}
	}
}
