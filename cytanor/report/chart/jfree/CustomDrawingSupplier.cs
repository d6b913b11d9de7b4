/*
 * Supplies series paints, strokes and shapes to a chart, returning any value configured through
 * the setters and otherwise deferring to the base supplier. Series paint is chosen in order from
 * the palette, then the paint sequence, then the base defaults, all driven by one shared
 * paintIndex that every getNextPaint call advances. Outline paint, strokes and a fixed shape, once
 * set, are returned unchanged on every call. IsDefaultConfiguration reports whether none of these
 * settings differs from the plot defaults.
 */
using cytanor.jfree.chart.plot;
using cytanor.lib.util;
using System;
namespace cytanor.report.chart.jfree
{
	[Serializable]
	public class CustomDrawingSupplier : DefaultDrawingSupplier
	{
		private java.awt.Paint[] paintSequence;

		private PaintPalette seriesPaintSource;

		/// <summary>
		/// Position of the next series paint; it grows by one on every getNextPaint call, whichever
		/// source supplies the paint.
		/// </summary>
		private int paintIndex = 0;

		private java.awt.Paint outlinePaint;

		private java.awt.Stroke stroke;

		private java.awt.Stroke outlineStroke;

		private java.awt.Shape fixedShape;

		private java.lang.Double scaleFactor;

		/// <summary>
		/// Any set scale factor, palette, paint sequence or fixed shape makes the configuration
		/// non-default, as does an outline paint that is null, not a Color, or a Color other than
		/// the default outline color.
		/// </summary>
		public virtual bool IsDefaultConfiguration()
		{
			if (scaleFactor != null)
			{
				return false;
			}
			if (seriesPaintSource != null)
			{
				return false;
			}
			java.awt.Paint paint = outlinePaint;
			if (paint is java.awt.Color)
			{
				java.awt.Color c = (java.awt.Color)paint;
				if (ColorUtils.toCcColor(c) != cytanor.report.chart.plot.AbstractPlot.DefaultOutlineColorValue)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
			if (paintSequence != null)
			{
				return false;
			}
			if (fixedShape != null)
			{
				return false;
			}
			// Both strokes must equal this line stroke; a stroke that is not equal to it makes the
			// configuration non-default.
			java.awt.Stroke s = ChartAxisUtil.GetLineStroke(1, 20);
			if (!java.lang.Object.instancehelper_equals(s, outlineStroke) || !java.lang.Object.instancehelper_equals(s, stroke))
			{
				return false;
			}
			return true;
		}

		public CustomDrawingSupplier()
		{
		}

		public virtual void SetPaintSequence(java.awt.Paint[] paints)
		{
			paintSequence = paints;
		}

		public virtual void SetSeriesPaintSource(PaintPalette palette)
		{
			seriesPaintSource = palette;
		}

		public virtual void SetOutlinePaint(java.awt.Paint paint)
		{
			outlinePaint = paint;
		}

		public virtual void setStroke(java.awt.Stroke stroke)
		{
			this.stroke = stroke;
		}

		public virtual void SetOutlineStroke(java.awt.Stroke s)
		{
			outlineStroke = s;
		}

		public virtual void SetFixedShape(java.awt.Shape shape)
		{
			fixedShape = shape;
		}

		public virtual void SetScaleFactor(java.lang.Double factor)
		{
			scaleFactor = factor;
		}

		public override java.awt.Paint getNextPaint()
		{
			// The palette is used only where it has an entry for the current index; otherwise the
			// sequence or the base supplier is used for that call.
			if (seriesPaintSource != null && seriesPaintSource.ContainsIndex(paintIndex))
			{
				return seriesPaintSource.GetPaint(paintIndex++);
			}
			if (paintSequence != null)
			{
				java.awt.Paint[] array = paintSequence;
				// The sequence wraps around: with three paints, calls at indices 0 to 4 pick
				// entries 0, 1, 2, 0, 1.
				java.awt.Paint paint = array[paintIndex % array.Length];
				paintIndex++;
				return paint;
			}
			// The index still advances here, so a palette entry at a later index is picked up by
			// the matching series.
			paintIndex++;
			return base.getNextPaint();
		}

		public override java.awt.Paint getNextOutlinePaint()
		{
			if (outlinePaint != null)
			{
				return outlinePaint;
			}
			return base.getNextOutlinePaint();
		}

		public override java.awt.Stroke getNextStroke()
		{
			if (stroke != null)
			{
				return stroke;
			}
			return base.getNextStroke();
		}

		public override java.awt.Stroke getNextOutlineStroke()
		{
			if (outlineStroke != null)
			{
				return outlineStroke;
			}
			return base.getNextOutlineStroke();
		}

		public override java.awt.Shape getNextShape()
		{
			if (fixedShape != null)
			{
				return fixedShape;
			}
			java.awt.Shape nextShape = base.getNextShape();
			// A fixed shape skips scaling; the scale is uniform about the origin, so a factor of 2
			// doubles both width and height.
			if (scaleFactor != null && nextShape != null)
			{
				double dbl = scaleFactor.doubleValue();
				java.awt.geom.AffineTransform scaleInstance = java.awt.geom.AffineTransform.getScaleInstance(dbl, dbl);
				nextShape = scaleInstance.createTransformedShape(nextShape);
			}
			return nextShape;
		}

		/// <summary>
		/// Counts only the paint sequence or the base default sequence; palette entries are not
		/// included.
		/// </summary>
		public virtual int GetPaintCount()
		{
			if (paintSequence != null)
			{
				return paintSequence.Length;
			}
			return DEFAULT_PAINT_SEQUENCE.Length;
		}
	}
}
