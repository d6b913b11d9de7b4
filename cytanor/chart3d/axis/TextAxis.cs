/*
 * Draws one label per category key along a row or column axis, and the axis title in a bottom
 * corner of the plot view. The constructor accepts only the row or column type, and it anchors
 * column labels left and row labels right. For each key, DrawLabels asks Chart3DHelper for that
 * tick's line, shifts it with OffsetLine and draws the key at the line's midpoint. Row-axis labels
 * are shortened so they fit between that point and the view's left edge.
 */
using cytanor.chart3d.geom;
using cytanor.jfree.data.category;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using org.jfree.text;
using org.jfree.ui;

namespace cytanor.chart3d.axis
{
	public class TextAxis : Axis3D
	{
		public TextAxis(string str, java.lang.Integer i)
			: base(str, i)
		{
			// The base constructor has already run when this throws, and both summary types are
			// rejected.
			if (i != Axis3D.RowAxisTypeValue && i != Axis3D.ColumnAxisTypeValue)
			{
				throw new IllegalArgumentException("'type' is not legal argument!");
			}
			SetAnchor(IsColumnAxis() ? "TICK_LABELS_ANCHOR_LEFT" : "TICK_LABELS_ANCHOR_RIGHT");
		}

		protected internal virtual Point2D GetMidpoint(Line2D ld)
		{
			double deltaX = ld.getX2() - ld.getX1();
			double deltaY = ld.getY2() - ld.getY1();
			double x = ld.getX1() + deltaX / 2.0;
			double y = ld.getY1() + deltaY / 2.0;
			return new Point2D.Double(x, y);
		}

		public override void DrawLabels(Chart3DRenderer renderer, PlotView view)
		{
			Plot3D plot3D = GetPlot();
			CategoryDataset dataset = plot3D.getDataset();
			renderer.setFont(GetLabelFont());
			renderer.setPaint(GetLabelPaint());
			// A column axis labels the dataset's row keys, and a row axis labels its column keys.
			List keys = IsColumnAxis() ? dataset.getRowKeys() : dataset.getColumnKeys();
			int size = keys.size();
			for (int index = 0; index < size; index++)
			{
				Line2D ld = Chart3DHelper.GetTickLine(renderer, this, index, size);
				OffsetLine(ld);
				Point2D point2D = this.GetMidpoint(ld);
				string text = java.lang.String.valueOf(keys.get(index));
				TextAnchor textAnchor = (IsColumnAxis() ? TextAnchor.HALF_ASCENT_LEFT : TextAnchor.HALF_ASCENT_RIGHT);
				if (IsRowAxis())
				{
					double available = point2D.getX() - view.Bounds().getMinX();
					Graphics2D graphics2D = renderer.GetGraphics();
					FontMetrics fontMetrics = graphics2D.getFontMetrics();
					double width = fontMetrics.getStringBounds(text, graphics2D).getWidth();
					if (width > available)
					{
						// Drops one character at a time and appends "..". For example, "Alpha"
						// tries "Alph..", "Alp..", "Al.." and "A..". If even the one-character
						// form is too wide, the full text is drawn unchanged.
						for (int length = text.Length - 1; length >= 1; length--)
						{
							string shortened = text.Substring(0, length) + "..";
							if (fontMetrics.getStringBounds(shortened, graphics2D).getWidth() <= available)
							{
								text = shortened;
								break;
							}
						}
					}
				}
				TextUtilities.drawAlignedString(text, renderer.GetGraphics(), (float)point2D.getX(), (float)point2D.getY(), textAnchor);
			}
		}

		public override void DrawTitle(Chart3DRenderer renderer, PlotView view)
		{
			string text = GetTitle();
			renderer.setFont(GetTitleFont());
			renderer.setPaint(GetTitlePaint());
			Rectangle2D rectangle2D = view.Bounds();
			// The title sits 3 units in from the bottom edge, in the right corner for a column
			// axis and the left corner for a row axis.
			TextAnchor textAnchor = (IsColumnAxis() ? TextAnchor.BOTTOM_RIGHT : TextAnchor.BOTTOM_LEFT);
			Point2D.Double @double = new Point2D.Double();
			double margin = 3.0;
			double y = rectangle2D.getMaxY() - margin;
			double x;
			if (IsColumnAxis())
			{
				x = rectangle2D.getMaxX() - margin;
			}
			else
			{
				x = rectangle2D.getMinX() + margin;
			}
			@double.setLocation(x, y);
			TextUtilities.drawAlignedString(text, renderer.GetGraphics(), (float)@double.getX(), (float)@double.getY(), textAnchor);
		}
	}
}
