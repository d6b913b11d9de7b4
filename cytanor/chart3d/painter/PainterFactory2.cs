/*
 * Turns a plot's category dataset into sorted 3D shapes for drawing, and picks a face painter for
 * each chart style. CreatePainter maps a style to its painter. BuildBarShapes makes one box per
 * nonzero cell, and BuildSurfaceShapes joins neighbouring cells into ribbon or surface patches.
 * Both place cells with CellOrigin inside a cube from -1 to 1 on each axis and scale plot-range
 * values to heights of up to 2. Both then sort their list with a comparator that orders shapes by
 * one corner's Z after the caller's renderer transforms it.
 */
using cytanor.jfree.data.category;
using cytanor.jfree.data;
using cytanor.chart3d.geom;
using java.util;
using java.lang;
using cytanor.chart3d;

namespace cytanor.chart3d.painter
{
	public class PainterFactory2 : Object
	{
		/// <summary>
		/// Tests the style against each known style in turn with equals, and the first match wins.
		/// A style that matches none of them is retried as ChartStyle.DefaultStyle, so it gets
		/// whatever painter that style maps to.
		/// </summary>
		public static IFacePainter CreatePainter(ChartStyle cs)
		{
			if (cs.equals(ChartStyle.Block))
			{
				return new BlockFaceFactory();
			}
			if (cs.equals(ChartStyle.Bar))
			{
				return new BarFaceFactory();
			}
			if (cs.equals(ChartStyle.Wedge))
			{
				return new WedgeShapePainter();
			}
			if (cs.equals(ChartStyle.Cylinder))
			{
				return new CylinderPainter();
			}
			if (cs.equals(ChartStyle.Cylinder2))
			{
				return new CylinderPainter2();
			}
			if (cs.equals(ChartStyle.Box2))
			{
				return new BoxFacePainter2();
			}
			if (cs.equals(ChartStyle.PartialSurface))
			{
				return new PartialBoxPainter();
			}
			if (cs.equals(ChartStyle.Surface))
			{
				return new BoxPainter();
			}
			if (cs.equals(ChartStyle.ConditionalSurface))
			{
				return new ConditionalFacePainter();
			}
			if (cs.equals(ChartStyle.RowRibbon))
			{
				return new BoxFacePainter();
			}
			if (cs.equals(ChartStyle.ColumnRibbon))
			{
				return new FacePainter();
			}
			if (cs.equals(ChartStyle.ShadedBlock))
			{
				return new ShadedBlockFaceFactory();
			}
			return CreatePainter(ChartStyle.DefaultStyle);
		}

		/// <summary>
		/// Builds one Bar3D for each cell whose value is nonzero and overlaps the plot range, sized
		/// to its cell and tagged with its raw value. The bars are sorted with BarDepthComparator.
		/// A bar starts at zero when zero lies inside the range, and otherwise at the range bound
		/// nearest zero.
		/// </summary>
		public static List BuildBarShapes(Chart3DRenderer s, Plot3D pd)
		{
			ArrayList arrayList = new ArrayList();
			CategoryDataset dataset = pd.getDataset();
			int rowCount = dataset.getRowCount();
			int columnCount = dataset.getColumnCount();
			double upperBound = (double)pd.getRange().getUpperBound();
			double lowerBound = (double)pd.getRange().getLowerBound();
			// Side length of the drawing cube. Each row takes 2/rowCount of depth and each column
			// 2/columnCount of width, so 4 rows give 0.5 each.
			double num = 2;
			double num2 = (double)(num / rowCount);
			double num3 = (double)(num / columnCount);
			// The builder chosen for the plot's style turns a cell origin and sizes into a Bar3D,
			// and the same builder serves every cell.
			BarBuilder styleGap = ChartStyle.getStyleGap(pd.getChartStyle());
			for (int i = 0; i < rowCount; i++)
			{
				for (int j = 0; j < columnCount; j++)
				{
					double value = (double)Chart3DHelper.GetValueOrZero(dataset, i, j);
					double num4 = value;
					if (num4 == 0)
					{
						continue;
					}
					double num5;
					if (num4 > 0)
					{
						// A positive bar is dropped when the range lies wholly at or below zero,
						// or wholly at or above the value. Otherwise it is clipped to the upper
						// bound.
						if (upperBound <= 0 || lowerBound >= num4)
						{
							continue;
						}
						num5 = (double)Math.min(num4, upperBound);
					}
					else
					{
						// Mirror of the positive case: a negative bar is dropped when the range
						// lies wholly at or above zero, or at or below the value. Otherwise it is
						// clipped to the lower bound.
						if (upperBound <= num4 || lowerBound >= 0)
						{
							continue;
						}
						num5 = (double)Math.max(num4, lowerBound);
					}
					Point4D d = CellOrigin(i, j, rowCount, columnCount);
					double num6;
					// Length of the visible part, measured from zero or from the range bound
					// nearest zero when zero is outside the range.
					if (num5 > 0)
					{
						num6 = (double)(num5 - Math.max(0, lowerBound));
					}
					else
					{
						num6 = (double)(Math.min(0, upperBound) - num5);
					}
					// Converts to cube units: in range [-10,10], value 5 gives num6 = 5 and b =
					// 2*5/20 = 0.5.
					double b = (double)(num * num6 / (upperBound - lowerBound));
					// CellOrigin puts every base at y = -1, the lower bound. A positive bar in
					// [-10,10] has its origin moved by 2*10/20 = 1, to the zero line. A negative
					// bar is moved so that it ends at min(0, upper): value -4 gives b = 0.4 and a
					// move of 2*(0+10-4)/20 = 0.6.
					if (num5 > 0)
					{
						if (lowerBound < 0)
						{
							d = d.OffsetY(num * Math.abs(lowerBound) / (upperBound - lowerBound));
						}
					}
					else
					{
						d = d.OffsetY(num * (Math.min(0, upperBound) - lowerBound - num6) / (upperBound - lowerBound));
					}
					Bar3D f = styleGap.CreateBar(i, j, d, num2, num3, b);
					// This style swaps the full bar for a short block at its value end.
					if (ChartStyle.ShadedBlock.equals(pd.getChartStyle()))
					{
						// Unlike the clipping above, a raw value outside the range drops the cell
						// entirely for this style.
						if (value > upperBound || value < lowerBound)
						{
							continue;
						}
						// Block height is 80% of the smaller cell side: with 5 rows and 4 columns
						// that is 0.8*min(0.4, 0.5) = 0.32.
						double num7 = (double)(Math.min(num2, num3) * 0.8);
						if (value > 0)
						{
							// The block's base sits num7 below corner 5's Y. If that falls under
							// the cube floor at -1, the base is pinned to -1 and the height
							// shrinks by the overshoot. For example, corner Y -0.9 gives a base of
							// -1.22, so the height becomes 0.32 - 0.22 = 0.10.
							double num8 = (double)(f.GetCorner(5).Y() - num7);
							if (num8 < -num / 2)
							{
								num7 -= -num / 2 - num8;
								num8 = (double)(-num / 2);
							}
							Point4D d2 = Point4D.FromCoords(d.X(), num8, d.Z());
							f = styleGap.CreateBar(i, j, d2, num2, num3, num7);
						}
						else
						{
							// Same pinning for negative values, measured from corner 1 instead of
							// corner 5.
							double num9 = (double)(f.GetCorner(1).Y() - num7);
							if (num9 < -num / 2)
							{
								num7 -= -num / 2 - num9;
								num9 = (double)(-num / 2);
							}
							Point4D d3 = Point4D.FromCoords(d.X(), num9, d.Z());
							f = styleGap.CreateBar(i, j, d3, num2, num3, num7);
						}
					}
					// For an inverted plot the bar is replaced by its CopyShifted form and the
					// stored value is negated. BarDepthComparator also switches corners for
					// inverted plots.
					if (pd.isInverted())
					{
						f = f.CopyShifted();
						value = -value;
					}
					f.setValue(value);
					arrayList.add(f);
				}
			}
			arrayList.sort(new BarDepthComparator(pd, s));
			return arrayList;
		}

		/// <summary>
		/// Builds SurfacePatch polygons between neighbouring cells and sorts them with
		/// PolygonDepthComparator. Unlike bars, each height is measured from the lower bound after
		/// clamping the value into the range. In [0,100], 150 gives 2 and -5 gives 0.
		/// </summary>
		public static List BuildSurfaceShapes(Chart3DRenderer s, Plot3D pd)
		{
			ArrayList arrayList = new ArrayList();
			CategoryDataset dataset = pd.getDataset();
			int rowCount = dataset.getRowCount();
			int columnCount = dataset.getColumnCount();
			double upperBound = (double)pd.getRange().getUpperBound();
			double lowerBound = (double)pd.getRange().getLowerBound();
			double num = 2;
			double num2 = (double)(num / rowCount);
			double num3 = (double)(num / columnCount);
			ChartStyle chartStyle = pd.getChartStyle();
			BarBuilder styleGap = ChartStyle.getStyleGap(chartStyle);
			// Each patch joins cell (i, j) to (i+1, j). That gives rowCount-1 patches per column,
			// and none when there is a single row.
			if (chartStyle == ChartStyle.RowRibbon)
			{
				for (int i = 0; i < rowCount - 1; i++)
				{
					for (int j = 0; j < columnCount; j++)
					{
						double[] array = new double[2];
						array[0] = (double)Chart3DHelper.GetValueOrZero(dataset, i, j);
						double num4 = (double)Math.max(lowerBound, Math.min(upperBound, array[0]));
						double d = (double)(num * (num4 - lowerBound) / (upperBound - lowerBound));
						Point4D d2 = CellOrigin(i, j, rowCount, columnCount);
						Bar3D f = styleGap.CreateBar(i, j, d2, num2, num3, d);
						array[1] = (double)Chart3DHelper.GetValueOrZero(dataset, i + 1, j);
						double num5 = (double)Math.max(lowerBound, Math.min(upperBound, array[1]));
						double d3 = (double)(num * (num5 - lowerBound) / (upperBound - lowerBound));
						Point4D d4 = CellOrigin(i + 1, j, rowCount, columnCount);
						Bar3D f2 = styleGap.CreateBar(i + 1, j, d4, num2, num3, d3);
						// Corners 1, 2, 5 and 6 of both bars are moved half a bar depth along Z,
						// so the patch is a thin strip through the middle of the bars rather than
						// a box.
						double num6 = (double)(f.GetDepth() / 2);
						double num7 = (double)(f2.GetDepth() / 2);
						Point4D[] array2 = new Point4D[8];
						array2[0] = f.GetCorner(1).OffsetZ(num6);
						array2[1] = f2.GetCorner(1).OffsetZ(num7);
						array2[2] = f2.GetCorner(2).OffsetZ(num7);
						array2[3] = f.GetCorner(2).OffsetZ(num6);
						array2[4] = f.GetCorner(5).OffsetZ(num6);
						array2[5] = f2.GetCorner(5).OffsetZ(num7);
						array2[6] = f2.GetCorner(6).OffsetZ(num7);
						array2[7] = f.GetCorner(6).OffsetZ(num6);
						SurfacePatch patch = new SurfacePatch(array2, i, j);
						patch.AssignShapeCode(rowCount, columnCount);
						// The raw values decide this, not the clamped ones. A strip is kept when
						// either end is above the lower bound, so one lying wholly on the floor is
						// dropped.
						if (Math.max(array[0], array[1]) > lowerBound)
						{
							arrayList.add(patch);
						}
					}
				}
			}
			else
			{
				// Same as the row case, but each patch joins (k, l) to (k, l+1) along columns.
				if (chartStyle == ChartStyle.ColumnRibbon)
				{
					for (int k = 0; k < rowCount; k++)
					{
						for (int l = 0; l < columnCount - 1; l++)
						{
							double[] array3 = new double[2];
							array3[0] = (double)Chart3DHelper.GetValueOrZero(dataset, k, l);
							double num8 = (double)Math.max(lowerBound, Math.min(upperBound, array3[0]));
							double d5 = (double)(num * (num8 - lowerBound) / (upperBound - lowerBound));
							Point4D d6 = CellOrigin(k, l, rowCount, columnCount);
							Bar3D f3 = styleGap.CreateBar(k, l, d6, num2, num3, d5);
							array3[1] = (double)Chart3DHelper.GetValueOrZero(dataset, k, l + 1);
							double num9 = (double)Math.max(lowerBound, Math.min(upperBound, array3[1]));
							double d7 = (double)(num * (num9 - lowerBound) / (upperBound - lowerBound));
							Point4D d8 = CellOrigin(k, l + 1, rowCount, columnCount);
							Bar3D f4 = styleGap.CreateBar(k, l + 1, d8, num2, num3, d7);
							// Corners 0, 1, 4 and 5 are moved half a bar width along X, giving a
							// strip through the middle of each column pair.
							double num10 = (double)(f3.GetWidth() / 2);
							double num11 = (double)(f4.GetWidth() / 2);
							Point4D[] array4 = new Point4D[8];
							array4[0] = f3.GetCorner(0).OffsetX(num10);
							array4[1] = f3.GetCorner(1).OffsetX(num10);
							array4[2] = f4.GetCorner(1).OffsetX(num11);
							array4[3] = f4.GetCorner(0).OffsetX(num11);
							array4[4] = f3.GetCorner(4).OffsetX(num10);
							array4[5] = f3.GetCorner(5).OffsetX(num10);
							array4[6] = f4.GetCorner(5).OffsetX(num11);
							array4[7] = f4.GetCorner(4).OffsetX(num11);
							SurfacePatch patch2 = new SurfacePatch(array4, k, l);
							patch2.AssignShapeCode(rowCount, columnCount);
							if (Math.max(array3[0], array3[1]) > lowerBound)
							{
								arrayList.add(patch2);
							}
						}
					}
				}
				else
				{
					// Every other style joins 2x2 blocks of cells, giving
					// (rowCount-1)*(columnCount-1) candidate patches.
					for (int m = 0; m < rowCount - 1; m++)
					{
						for (int n = 0; n < columnCount - 1; n++)
						{
							// Cells are read in the order (m,n), (m+1,n), (m+1,n+1), (m,n+1),
							// walking around the square. The four bars go to SurfacePatch in that
							// order.
							double[] array5 = new double[4];
							array5[0] = (double)Chart3DHelper.GetValueOrZero(dataset, m, n);
							double num12 = (double)Math.max(lowerBound, Math.min(upperBound, array5[0]));
							double d9 = (double)(num * (num12 - lowerBound) / (upperBound - lowerBound));
							Point4D d10 = CellOrigin(m, n, rowCount, columnCount);
							Bar3D f5 = styleGap.CreateBar(m, n, d10, num2, num3, d9);
							array5[1] = (double)Chart3DHelper.GetValueOrZero(dataset, m + 1, n);
							double num13 = (double)Math.max(lowerBound, Math.min(upperBound, array5[1]));
							double d11 = (double)(num * (num13 - lowerBound) / (upperBound - lowerBound));
							Point4D d12 = CellOrigin(m + 1, n, rowCount, columnCount);
							Bar3D f6 = styleGap.CreateBar(m + 1, n, d12, num2, num3, d11);
							array5[2] = (double)Chart3DHelper.GetValueOrZero(dataset, m + 1, n + 1);
							double num14 = (double)Math.max(lowerBound, Math.min(upperBound, array5[2]));
							double d13 = (double)(num * (num14 - lowerBound) / (upperBound - lowerBound));
							Point4D d14 = CellOrigin(m + 1, n + 1, rowCount, columnCount);
							Bar3D f7 = styleGap.CreateBar(m + 1, n + 1, d14, num2, num3, d13);
							array5[3] = (double)Chart3DHelper.GetValueOrZero(dataset, m, n + 1);
							double num15 = (double)Math.max(lowerBound, Math.min(upperBound, array5[3]));
							double d15 = (double)(num * (num15 - lowerBound) / (upperBound - lowerBound));
							Point4D d16 = CellOrigin(m, n + 1, rowCount, columnCount);
							Bar3D f8 = styleGap.CreateBar(m, n + 1, d16, num2, num3, d15);
							SurfacePatch patch3 = new SurfacePatch(f5, f6, f7, f8);
							patch3.AssignShapeCode(rowCount, columnCount);
							double num16 = (double)Math.max(Math.max(array5[0], array5[1]), Math.max(array5[2], array5[3]));
							double num17 = (double)Math.min(Math.min(array5[0], array5[1]), Math.min(array5[2], array5[3]));
							// Surface and ConditionalSurface keep a patch when any corner's raw
							// value is above the lower bound. Styles other than these and
							// PartialSurface add no patches here.
							if (chartStyle == ChartStyle.Surface || chartStyle == ChartStyle.ConditionalSurface)
							{
								if (num16 > lowerBound)
								{
									arrayList.add(patch3);
								}
							}
							else
							{
								// PartialSurface also requires some corner below the upper bound,
								// dropping patches that lie wholly at or above the ceiling.
								if (chartStyle == ChartStyle.PartialSurface && num16 > lowerBound && num17 < upperBound)
								{
									arrayList.add(patch3);
								}
							}
						}
					}
				}
			}
			arrayList.sort(new PolygonDepthComparator(s));
			return arrayList;
		}

		/// <summary>
		/// Returns a cell's corner on the cube floor (y = -1). Columns run along X from -1, and
		/// rows run along Z with row 0 at the +Z end. With 4 rows and 5 columns, cell (0, 2) gives
		/// x = -1 + 2*2/5 = -0.2 and z = -1 + 2*3/4 = 0.5.
		/// </summary>
		private static Point4D CellOrigin(int i1, int i2, int i3, int i4)
		{
			double num = 2;
			double num2 = (double)(num * (i3 - 1 - i1) / i3);
			double num3 = (double)(num * i2 / i4);
			double x = -1 + num3;
			double y = -1;
			double z = -1 + num2;
			return Point4D.FromCoords(x, y, z);
		}

		internal PainterFactory2()
		{
		}

		/// <summary>
		/// Orders bars by one corner's Z after the renderer's TransformPoint. It uses corner 1
		/// normally and corner 5 when the plot is inverted, and it reads the plot's inversion on
		/// each compare.
		/// </summary>
		internal sealed class BarDepthComparator : Object, Comparator
		{
			internal Plot3D plot;

			internal Chart3DRenderer projector;

			internal BarDepthComparator(Plot3D plot, Chart3DRenderer projector)
			{
				this.plot = plot;
				this.projector = projector;
			}

			public int compare(object o1, object o2)
			{
				int v1 = (!this.plot.isInverted()) ? 1 : 5;
				Point4D p1 = this.projector.TransformPoint(((Bar3D)o1).GetCorner(v1));
				Point4D p2 = this.projector.TransformPoint(((Bar3D)o2).GetCorner(v1));
				// Arguments are swapped so the sort is descending: a bar whose corner projects to
				// Z 3 comes before one at Z 1.
				return Double.compare(p2.Z(), p1.Z());
			}

			/// <summary>
			/// This and the members below forward the composition methods to static helpers on
			/// Comparator, passing this comparator first.
			/// </summary>
			public Comparator thenComparing(Comparator s)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s);
			}

			public Comparator reversed()
			{
				return Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			public Comparator thenComparing(java.util.function.Function s, Comparator t)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s, t);
			}

			public Comparator thenComparing(java.util.function.Function s)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s);
			}

			public Comparator thenComparingInt(java.util.function.ToIntFunction s)
			{
				return Comparator.__nb04b953c84fde04b7646fdaf(this, s);
			}

			public Comparator thenComparingLong(java.util.function.ToLongFunction s)
			{
				return Comparator.__na9863834c1fecd6e3862a9ac(this, s);
			}

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction s)
			{
				return Comparator.__nf585929e0bbd59de4c59f838(this, s);
			}

			/// <summary>
			/// Equality is delegated to Object's equality helper.
			/// </summary>
			bool Comparator.equals(object s)
			{
				return Object.instancehelper_equals(this, s);
			}
		}

		/// <summary>
		/// Orders patches the same way, by the transformed Z of CornerAt(1), larger Z first. It
		/// does not depend on inversion.
		/// </summary>
		internal sealed class PolygonDepthComparator : Object, Comparator
		{
			internal Chart3DRenderer projector;

			internal PolygonDepthComparator(Chart3DRenderer projector)
			{
				this.projector = projector;
			}

			public int compare(object o1, object o2)
			{
				Point4D p1 = this.projector.TransformPoint(((SurfacePatch)o1).CornerAt(1));
				Point4D p2 = this.projector.TransformPoint(((SurfacePatch)o2).CornerAt(1));
				return Double.compare(p2.Z(), p1.Z());
			}

			public Comparator thenComparing(Comparator s)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s);
			}

			public Comparator reversed()
			{
				return Comparator.__n0fc25931f46fc65a052dbe47(this);
			}

			public Comparator thenComparing(java.util.function.Function s, Comparator t)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s, t);
			}

			public Comparator thenComparing(java.util.function.Function s)
			{
				return Comparator.__n992a14a2cb15bee3f22bad92(this, s);
			}

			public Comparator thenComparingInt(java.util.function.ToIntFunction s)
			{
				return Comparator.__nb04b953c84fde04b7646fdaf(this, s);
			}

			public Comparator thenComparingLong(java.util.function.ToLongFunction s)
			{
				return Comparator.__na9863834c1fecd6e3862a9ac(this, s);
			}

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction s)
			{
				return Comparator.__nf585929e0bbd59de4c59f838(this, s);
			}

			/// <summary>
			/// Equality is delegated to Object's equality helper, as in BarDepthComparator.
			/// </summary>
			bool Comparator.equals(object s)
			{
				return Object.instancehelper_equals(this, s);
			}
		}
	}
}
