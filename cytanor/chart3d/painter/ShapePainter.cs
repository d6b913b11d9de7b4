/*
 * Holds shared drawing helpers for the 3D painters: a text label above a bar, and filling
 * projected polygons in depth order. PaintPolygons can sort the caller's array in place with
 * DepthComparator, which ranks polygons by the projected Z of their position point. It then fills
 * and outlines them in that order, so later polygons cover earlier ones.
 */
namespace cytanor.chart3d.painter;

public class ShapePainter
{
	internal ShapePainter()
	{
	}

	public static void DrawSummaryLabel(geom.Bar3D bar, geom.Chart3DRenderer renderer, PlotView view, bool showValue, bool showKeys)
	{
		int num = (showValue ? 1 : 0);
		int num2 = (showKeys ? 1 : 0);
		Plot3D plot3D = view.Plot();
		cytanor.jfree.data.category.CategoryDataset dataset = plot3D.getDataset();
		// With both flags set, keys Q1/Sales and value 12, the text reads " Q1 Sales 12". With
		// keys only it reads "Q1 Sales ", and with neither flag an empty string is still drawn.
		string text = "";
		if (num != 0)
		{
			double value = Chart3DHelper.GetValueOrZero(dataset, bar.getRow(), bar.getColumn());
			text = plot3D.getSummaryValuesFormatter().format(value);
		}
		if (num2 != 0)
		{
			string text2 = dataset.getColumnKey(bar.getColumn()).ToString();
			string text3 = dataset.getRowKey(bar.getRow()).ToString();
			text = ((num != 0) ? " " : "") + text2 + " " + text3 + " " + text;
		}
		// The width is measured with the summary font so the text is centred on the projected bar
		// top, and its baseline sits 3 pixels above that point.
		int num3 = renderer.GetGraphics().getFontMetrics(plot3D.getSummaryValuesFont()).stringWidth(text);
		geom.Point4D d = renderer.TransformPoint(bar.GetTopCenter());
		int x = IKVM.Runtime.ByteCodeHelper.d2i(d.X()) - num3 / 2;
		int y = IKVM.Runtime.ByteCodeHelper.d2i(d.Y()) - 3;
		renderer.setFont(plot3D.getSummaryValuesFont());
		renderer.setPaint(plot3D.getSummaryValuesPaint());
		((java.awt.Graphics)renderer.GetGraphics()).drawString(text, x, y);
	}

	private static void SortByDepth(geom.Chart3DRenderer renderer, geom.Polygon3D[] arr)
	{
		// The sort works in place, so callers see their own array reordered.
		java.util.Arrays.sort(arr, new DepthComparator(renderer));
	}

	public static void PaintPolygons(geom.Polygon3D[] arr, geom.Chart3DRenderer renderer, PlotView view, bool sort)
	{
		int num = (sort ? 1 : 0);
		if (num != 0)
		{
			SortByDepth(renderer, arr);
		}
		java.awt.Paint outlinePaint = view.Plot().getOutlinePaint();
		java.awt.Stroke stroke = renderer.getStroke();
		java.awt.Stroke outlineStroke = view.Plot().getOutlineStroke();
		// After each outline the original stroke is restored, so the renderer ends with the stroke
		// it had.
		int num2 = (view.Plot().isDrawOutline() ? 1 : 0);
		for (int i = 0; i < arr.Length; i++)
		{
			renderer.setPaint(arr[i].getPaint());
			renderer.FillPolygon(arr[i]);
			if (num2 != 0)
			{
				renderer.setPaint(outlinePaint);
				renderer.setStroke(outlineStroke);
				renderer.DrawPolygon(arr[i]);
				renderer.setStroke(stroke);
			}
		}
	}

	public static void PaintPolygons(geom.Polygon3D[] arr, geom.Chart3DRenderer renderer, PlotView view)
	{
		PaintPolygons(arr, renderer, view, true);
	}

	internal sealed class DepthComparator : object, java.util.Comparator
	{
		internal geom.Chart3DRenderer Projection;

		internal DepthComparator(geom.Chart3DRenderer renderer)
		{
			Projection = renderer;
		}

		public int compare(object arg0, object arg1)
		{
			// Each comparison projects both position points again. The arguments are compared in
			// reverse, so the polygon with the larger projected Z comes first and is painted
			// first.
			double value = Projection.TransformPoint(((geom.Polygon3D)arg0).GetPosition()).Z();
			double value2 = Projection.TransformPoint(((geom.Polygon3D)arg1).GetPosition()).Z();
			return java.lang.Double.compare(value2, value);
		}

		/// <summary>
		/// These members pass this comparator on to the Comparator helpers as the first ordering.
		/// </summary>
		public java.util.Comparator thenComparing(java.util.Comparator other)
		{
			return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, other);
		}

		public java.util.Comparator reversed()
		{
			return java.util.Comparator.__n0fc25931f46fc65a052dbe47(this);
		}

		public java.util.Comparator thenComparing(java.util.function.Function keyExtractor, java.util.Comparator keyComparator)
		{
			return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor, keyComparator);
		}

		public java.util.Comparator thenComparing(java.util.function.Function keyExtractor)
		{
			return java.util.Comparator.__n992a14a2cb15bee3f22bad92(this, keyExtractor);
		}

		public java.util.Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
		{
			return java.util.Comparator.__nb04b953c84fde04b7646fdaf(this, keyExtractor);
		}

		public java.util.Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
		{
			return java.util.Comparator.__na9863834c1fecd6e3862a9ac(this, keyExtractor);
		}

		public java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
		{
			return java.util.Comparator.__nf585929e0bbd59de4c59f838(this, keyExtractor);
		}

		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
