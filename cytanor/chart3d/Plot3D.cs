/*
 * Draws a three-dimensional category chart into a Java2D graphics context and holds the styling,
 * dataset and axis settings that the drawing code reads. draw checks the area and the data, trims
 * insets, saves the graphics state and calls DrawPlot. DrawPlot fits the plot into the view, then
 * draws walls and grid, then axes, then series, so later layers paint over earlier ones. One
 * renderer instance is shared by every drawing step and carries the current graphics and paint
 * between them. Series colours come from getPaint, which fills a cache from the drawing supplier
 * on first use; replacing the supplier empties that cache.
 */
using System;
using System.Runtime.Serialization;
using cytanor.jfree.data.category;
using cytanor.jfree.data;
using cytanor.jfree.chart.plot;
using java.awt;
using java.awt.geom;
using java.text;
using java.lang;
using java.util;
using Range = cytanor.jfree.data.Range;
using org.jfree.ui;
using Double = java.lang.Double;
using List = java.util.List;
using Math = java.lang.Math;
using Object = System.Object;

namespace cytanor.chart3d {
    [IKVM.Attributes.SourceFile("SourceFile")]
    [Serializable]
    public class Plot3D : Plot {
        /// <summary>
        /// Shared by all drawing methods. DrawPlot hands it the graphics for each draw, and each
        /// later step sets its own paint on it before filling or drawing.
        /// </summary>
        private geom.Chart3DRenderer renderer;

        /// <summary>
        /// Axes are keyed by the value of their GetAxisType, so there is at most one axis per type;
        /// calling setAxis again with an existing type replaces the earlier axis.
        /// </summary>
        [IKVM.Attributes.Signature("Ljava/util/Hashtable<Ljava/lang/Integer;Lcom/solrivik/chart3d/axis/a;>;")]
        private Hashtable axes;

        /// <summary>
        /// Paint cache keyed by the decimal string of a row or column index, plus the extra key
        /// "-1". getPaint fills it and setDrawingSupplier empties it.
        /// </summary>
        [IKVM.Attributes.Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/awt/Paint;>;")]
        private Hashtable paints;

        private bool gridLinesVisible;
        private Paint gridLinesPaint;
        private Paint floorPaint;
        private Paint wallPaint;
        private Paint rowAxisPaint;
        private Paint columnAxisPaint;
        private Paint summaryAxisPaint;
        private bool drawOutline;
        private bool colorByRows;
        /// <summary>
        /// Holds the caller's dataset wrapped in an InvertibleCategoryDataset, or null. The row and
        /// column inversion methods rely on that wrapper when they cast it.
        /// </summary>
        private CategoryDataset dataset;
        private bool summaryValuesVisible;
        private bool summaryValuesLabelsVisible;
        private Font summaryValuesFont;
        private Paint summaryValuesPaint;
        private NumberFormat summaryValuesFormatter;
        private ChartStyle chartStyle;
        /// <summary>
        /// Value range used for the grid spacing and the zero plane. It stays null until setRange
        /// sets it or getRange computes it.
        /// </summary>
        private Range range;
        private bool autoSummaryAxisFormatting;
        /// <summary>
        /// divisionsCount and stepWidth are alternatives: setting either one to a non-null value
        /// clears the other.
        /// </summary>
        private Integer divisionsCount;
        private Double stepWidth;
        /// <summary>
        /// When true, DrawZeroPlane places the plane at 2 minus its normal offset.
        /// </summary>
        private bool inverted;

        [IKVM.Attributes.LineNumberTable(new byte[]
            {159, 106, 98, 105, 104, 108, 108, 108, 104, 108, 123, 123, 123, 123, 123, 104, 104, 104, 104, 108, 108,
                113, 108, 104, 104, 110})]
        public Plot3D(CategoryDataset dataset) {
            // setDataset runs first, so the constructor wraps the dataset and resets the range the
            // same way later calls do.
            this.setDataset(dataset);
            this.renderer = new geom.Chart3DRenderer();
            this.axes = new Hashtable();
            // The paint cache must exist before setDrawingSupplier runs at the end, because that
            // method clears it.
            this.paints = new Hashtable();
            this.gridLinesVisible = true;
            this.gridLinesPaint = Color.LIGHT_GRAY;
            this.floorPaint = new Color(180, 180, 180);
            this.wallPaint = new Color(230, 230, 230);
            this.rowAxisPaint = new Color(221, 221, 221);
            this.columnAxisPaint = new Color(221, 221, 221);
            this.summaryAxisPaint = new Color(221, 221, 221);
            this.drawOutline = false;
            this.colorByRows = true;
            this.summaryValuesVisible = false;
            this.summaryValuesLabelsVisible = false;
            this.summaryValuesFont = axis.Axis3D.DefaultSmallFont;
            this.summaryValuesPaint = Color.BLACK;
            // The "#" pattern formats summary values with no decimals, so 12.6 is shown as 13.
            this.summaryValuesFormatter = new DecimalFormat("#");
            this.chartStyle = ChartStyle.DefaultStyle;
            this.autoSummaryAxisFormatting = true;
            this.inverted = false;
            // Installs the supplier type that getPaint casts to. Any other supplier type would
            // make that cast fail.
            this.setDrawingSupplier(new report.chart.jfree.CustomDrawingSupplier());
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 15, 162, 104, 116})]
        public virtual void setAxis(axis.Axis3D axis) {
            // The axis gets a reference back to this plot before it is stored, so it can read plot
            // settings when it renders.
            axis.SetPlot(this);
            ((Map) this.axes).put(axis.GetAxisType(), axis);
        }


        [IKVM.Attributes.LineNumberTable(new byte[] {159, 20, 130, 104})]
        public virtual void setChartStyle(ChartStyle chartStyle) {
            this.chartStyle = chartStyle;
        }

        [IKVM.Attributes.LineNumberTable(528)]
        public virtual axis.Axis3D getAxis(Integer type) {
            // Returns null when no axis of that type has been set.
            return (axis.Axis3D) ((Map) this.axes).get(type);
        }


        [IKVM.Attributes.LineNumberTable(423)]
        public virtual CategoryDataset getDataset() {
            return this.dataset;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 183, 65, 67, 104})]
        public virtual void setAutoSummaryAxisFormatting(bool autoSummaryAxisFormatting) {
            bool flag = autoSummaryAxisFormatting;
            this.autoSummaryAxisFormatting = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 227, 65, 67, 104})]
        public virtual void setColorByRows(bool colorByRows) {
            bool flag = colorByRows;
            this.colorByRows = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 205, 162, 104})]
        public virtual void setColumnAxisPaint(Paint columnAxisPaint) {
            this.columnAxisPaint = columnAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 165, 97, 67, 116})]
        public virtual void setColumnInverted(bool columnInverted) {
            // Forwards to the wrapped dataset, so a dataset must be set first. The flag lives on
            // the wrapper, so it is lost when setDataset wraps a new dataset.
            bool inverted = columnInverted;
            ((InvertibleCategoryDataset) this.getDataset()).setColumnInverted(inverted);
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 180, 66, 104, 100, 136})]
        public virtual void setDivisionsCount(Integer divisionsCount) {
            Integer integer = divisionsCount;
            this.divisionsCount = integer;
            // Only a non-null count clears the step width. Passing null leaves any step width in
            // place, and DrawGridAndWalls uses a positive step width in preference to the count.
            if (integer != null) {
                this.stepWidth = null;
            }
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 197, 129, 67, 104})]
        public virtual void setDrawOutline(bool drawOutline) {
            bool flag = drawOutline;
            this.drawOutline = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 214, 130, 104})]
        public virtual void setFloorPaint(Paint floorPaint) {
            this.floorPaint = floorPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 223, 130, 104})]
        public virtual void setGridLinesPaint(Paint gridLinesPaint) {
            this.gridLinesPaint = gridLinesPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 3, 65, 67, 104})]
        public virtual void setGridLinesVisible(bool b) {
            bool flag = b;
            this.gridLinesVisible = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 158, 97, 67, 104})]
        public virtual void setInverted(bool inverted) {
            bool flag = inverted;
            this.inverted = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 189, 162, 104})]
        public virtual void setRange(Range range) {
            this.range = range;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 209, 98, 104})]
        public virtual void setRowAxisPaint(Paint rowAxisPaint) {
            this.rowAxisPaint = rowAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 170, 161, 67, 116})]
        public virtual void setRowInverted(bool rowInverted) {
            // Same as setColumnInverted, but for rows: a dataset is required, and the flag lives
            // on the current wrapper.
            bool inverted = rowInverted;
            ((InvertibleCategoryDataset) this.getDataset()).setRowInverted(inverted);
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 173, 162, 104, 100, 136})]
        public virtual void setStepWidth(Double stepWidth) {
            Double @double = stepWidth;
            this.stepWidth = @double;
            // Mirrors setDivisionsCount. A non-null width clears the count, and null changes
            // nothing else.
            if (@double != null) {
                this.divisionsCount = null;
            }
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 195, 162, 104})]
        public virtual void setSummaryAxisPaint(Paint summaryAxisPaint) {
            this.summaryAxisPaint = summaryAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 242, 66, 104})]
        public virtual void setSummaryValuesFont(Font summaryValuesFont) {
            this.summaryValuesFont = summaryValuesFont;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 233, 130, 104})]
        public virtual void setSummaryValuesFormatter(NumberFormat formatter) {
            this.summaryValuesFormatter = formatter;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 247, 129, 67, 104})]
        public virtual void setSummaryValuesLabelsVisible(bool b) {
            bool flag = b;
            this.summaryValuesLabelsVisible = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 237, 66, 104})]
        public virtual void setSummaryValuesPaint(Paint summaryValuesPaint) {
            this.summaryValuesPaint = summaryValuesPaint;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 252, 97, 67, 104})]
        public virtual void setSummaryValuesVisible(bool b) {
            bool flag = b;
            this.summaryValuesVisible = flag;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 98, 98, 111})]
        public virtual void setViewParams(geom.ViewParams viewParams) {
            // View parameters live in the renderer, not in a field of this plot, and getViewParams
            // reads them back from there.
            this.renderer.setViewParams(viewParams);
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 218, 66, 104})]
        public virtual void setWallPaint(Paint wallPaint) {
            this.wallPaint = wallPaint;
        }
        

        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 76, 66, 103, 127, 6, 127, 6, 159, 6, 142, 105, 114, 109, 141, 105, 114, 109, 135, 105, 114, 114, 146,
            105, 114, 114, 146, 108, 114, 114, 114, 114, 114, 146, 119, 127, 2, 114, 111, 111, 111, 100, 109, 103,
            134, 118, 113, 113, 113, 112, 240, 54, 236, 76, 102, 116, 105, 114, 113, 109, 113, 113, 113, 112, 240, 59,
            236, 76, 112
        })]
        protected internal virtual void DrawGridAndWalls(cytanor.chart3d.PlotView view) {
            // Corners 0 to 3 form the floor, and corners 4, 5 and 6 pair with 0, 1 and 2 along the
            // vertical summary edges drawn below.
            geom.Point4D[] corners = cytanor.chart3d.Chart3DHelper.CubeCorners;
            geom.Polygon3D floor = new geom.Polygon3D(new geom.Point4D[4] {
                corners[0],
                corners[1],
                corners[2],
                corners[3]
            });
            // The two walls share the edge from corner 1 to corner 5, so they meet at the back
            // corner of the cube.
            geom.Polygon3D firstWall = new geom.Polygon3D(new geom.Point4D[4]
            {
                corners[0],
                corners[4],
                corners[5],
                corners[1]
            });
            geom.Polygon3D secondWall = new geom.Polygon3D(new geom.Point4D[4]
            {
                corners[1],
                corners[5],
                corners[6],
                corners[2]
            });
            // The renderer's paint is saved here and restored at the end, because each section
            // below overwrites it.
            Paint paint = this.renderer.getPaint();
            // Each section is skipped when its paint is null, so setting a paint to null hides
            // that element.
            if (this.getWallPaint() != null) {
                this.renderer.setPaint(this.getWallPaint());
                this.renderer.FillPolygon(firstWall);
                this.renderer.FillPolygon(secondWall);
            }

            if (this.getFloorPaint() != null) {
                this.renderer.setPaint(this.getFloorPaint());
                this.renderer.FillPolygon(floor);
                // The zero plane is drawn right after the floor fill, and only when a floor paint
                // is set.
                this.DrawZeroPlane();
            }
            if (this.getRowAxisPaint() != null) {
                this.renderer.setPaint(this.getRowAxisPaint());
                this.renderer.DrawLine(corners[0], corners[3]);
                this.renderer.DrawLine(corners[1], corners[2]);
            }
            if (this.getColumnAxisPaint() != null) {
                this.renderer.setPaint(this.getColumnAxisPaint());
                this.renderer.DrawLine(corners[0], corners[1]);
                this.renderer.DrawLine(corners[3], corners[2]);
            }

            // Besides the three vertical edges, this section also draws the top edges of both
            // walls.
            if (this.getSummaryAxisPaint() != null) {
                this.renderer.setPaint(this.getSummaryAxisPaint());
                this.renderer.DrawLine(corners[0], corners[4]);
                this.renderer.DrawLine(corners[1], corners[5]);
                this.renderer.DrawLine(corners[2], corners[6]);
                this.renderer.DrawLine(corners[4], corners[5]);
                this.renderer.DrawLine(corners[5], corners[6]);
            }

            if (this.isGridLinesVisible() && this.getGridLinesPaint() != null) {
                // A positive step width takes precedence over the division count. This loop reads
                // the range field directly, so setRange or getRange must already have filled it.
                if (this.stepWidth != null && this.stepWidth.doubleValue() > 0) {
                    this.renderer.setPaint(this.getGridLinesPaint());
                    double num = this.range.getLowerBound();
                    double num2 = this.range.getUpperBound();
                    double num3 = this.stepWidth.doubleValue();
                    for (int j = 1; num + j * num3 < num2; j++) {
                        // The cube is two units tall, so a value step maps to 2 / (upper - lower)
                        // * step. For range 0..100 and step 25 that is 0.5, giving lines at
                        // offsets 0.5, 1.0 and 1.5. No line is drawn at 100 because the loop test
                        // is strict.
                        double num4 = 2.0 / (num2 - num) * num3;
                        geom.Point4D d2 = corners[0].OffsetY(num4 * j);
                        geom.Point4D d3 = corners[1].OffsetY(num4 * j);
                        geom.Point4D d4 = corners[2].OffsetY(num4 * j);
                        // Each grid line runs along both walls at the same height, from corner 0
                        // to corner 1 and from corner 1 to corner 2.
                        this.renderer.DrawLine(d2, d3);
                        this.renderer.DrawLine(d3, d4);
                    }
                } else {
                    // Otherwise the helper decides the number of divisions. With 4 divisions the
                    // lines sit at offsets 0.5, 1.0 and 1.5, and a count of 0 or 1 draws no lines.
                    int num5 = cytanor.chart3d.Chart3DHelper.GetDivisionCount(this.renderer, view.Plot());
                    if (num5 > 1) {
                        this.renderer.setPaint(this.getGridLinesPaint());
                        double num6 = 2.0 / num5;
                        for (int j = 1; j < num5; j++) {
                            geom.Point4D d5 = corners[0].OffsetY(num6 * j);
                            geom.Point4D d6 = corners[1].OffsetY(num6 * j);
                            geom.Point4D d7 = corners[2].OffsetY(num6 * j);
                            this.renderer.DrawLine(d5, d6);
                            this.renderer.DrawLine(d6, d7);
                        }
                    }
                }
            }

            this.renderer.setPaint(paint);
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 83, 130, 109, 145, 137, 109, 110, 104, 136, 110, 104, 136, 125, 104, 127, 2
        })]
        protected internal virtual void DrawPlot(Graphics2D g2, Rectangle2D area) {
            // The renderer draws onto this graphics in every later step of this call.
            this.renderer.SetGraphics(g2);
            this.renderer.setPaint(Color.BLACK);
            cytanor.chart3d.PlotView view = new cytanor.chart3d.PlotView(this, area);
            // Insets are trimmed from a copy, so the area passed in keeps its size. The view was
            // created with the untrimmed area and gets the trimmed copy as its bounds.
            Rectangle2D rectangle2D = (Rectangle2D)area.clone();
            RectangleInsets rectangleInsets = cytanor.chart3d.Chart3DHelper.ComputeInsets(this.renderer, view);
            rectangleInsets.trim(rectangle2D);
            view.SetViewBounds(rectangle2D);
            // The point returned here is reversed by the negative translate at the end of this
            // method, after the series are drawn.
            Point2D point2D = cytanor.chart3d.Chart3DHelper.FitPlotToView(this.renderer, view);

            this.DrawGridAndWalls(view);
            this.DrawAxes(view);

            // Foreground alpha is applied only at this point, so walls, grid and axes use the
            // incoming composite and only the series become translucent. draw restores the
            // composite afterwards.
            this.renderer.GetGraphics().setComposite(AlphaComposite.getInstance(AlphaComposite.SRC_OVER, this.getForegroundAlpha()));
            this.DrawSeries(view);

            this.renderer.GetGraphics().translate(-point2D.getX(), -point2D.getY());
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 57, 98, 109, 105, 130, 110, 110, 113, 130, 119, 105, 142, 104, 127, 35, 127, 6, 144
        })]
        private void DrawZeroPlane() {
            // A painter is created only to test its kind, because the zero plane is drawn for
            // line-painter styles only.
            painter.IFacePainter m = cytanor.chart3d.painter.PainterFactory2.CreatePainter(this.getChartStyle());
            if (!(m is painter.ILinePainter))
                return;
            double lowerBound = this.range.getLowerBound();
            double upperBound = this.range.getUpperBound();
            // Nothing is drawn unless zero lies strictly inside the range, so a range that starts
            // or ends at zero draws no plane.
            if (lowerBound >= 0 || upperBound <= 0)
                return;
            // This is the height of zero above the floor in the two-unit cube. For range -50..150
            // it is 2 * 50 / 200 = 0.5, or 1.5 when the plot is inverted.
            double num = 2 * Math.abs(lowerBound) / (upperBound - lowerBound);
            if (this.isInverted())
                num = 2 - num;
            geom.Point4D[] corners = cytanor.chart3d.Chart3DHelper.CubeCorners;
            geom.Polygon3D faceToFill = new geom.Polygon3D(new geom.Point4D[4]
            {
                corners[0].OffsetY(num),
                corners[1].OffsetY(num),
                corners[2].OffsetY(num),
                corners[3].OffsetY(num)
            });
            // Alpha 128 makes the plane half transparent. The renderer keeps this paint
            // afterwards, so later sections set their own paint, and DrawGridAndWalls restores the
            // saved paint at its end.
            this.renderer.setPaint(new Color(200, 200, 200, 128));
            this.renderer.FillPolygon(faceToFill);
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 51, 162, 112, 154})]
        protected internal virtual void DrawAxes(cytanor.chart3d.PlotView view) {
            // Axes render in the hashtable's iteration order, which need not match the order in
            // which they were set.
            Iterator iterator = this.getAxes();
            while (iterator.hasNext()) {
                axis.Axis3D axis3D = (axis.Axis3D) iterator.next();
                axis3D.Render(this.renderer, view);
            }
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 48, 130, 104, 109, 104, 104, 108, 111, 111, 113, 117, 103, 241, 60, 233, 71, 107, 111, 111, 63, 2, 201
        })]
        protected internal virtual void DrawSeries(cytanor.chart3d.PlotView view) {
            Plot3D plot3D = view.Plot();
            // The painter is chosen from the style of the view's plot, and the shapes are built
            // from that plot. When DrawPlot is the caller, that plot is this one.
            painter.IFacePainter m = cytanor.chart3d.painter.PainterFactory2.CreatePainter(plot3D.getChartStyle());
            int flag = this.isSummaryValuesVisible() ? 1 : 0;
            int flag2 = this.isSummaryValuesLabelsVisible() ? 1 : 0;
            // Line painters draw bar shapes with optional summary values and labels. Polygon
            // painters draw surface patches without labels. Any other painter kind draws no
            // series.
            if (m is painter.ILinePainter) {
                List list = cytanor.chart3d.painter.PainterFactory2.BuildBarShapes(this.renderer, plot3D);

                for (int i = 0; i < list.size(); i++) {
                    geom.Bar3D f = (geom.Bar3D) list.get(i);
                    ((painter.ILinePainter) m).Paint(f, this.renderer, view);
                    // The label helper receives both flags, so it is called when either the value
                    // or its label is to be shown.
                    if ((flag != 0 || flag2 != 0))
                        cytanor.chart3d.painter.ShapePainter.DrawSummaryLabel(f, this.renderer, view, flag != 0, flag2 != 0);
                }
            } else if (m is painter.IPolygonPainter) {
                List list2 =
                    cytanor.chart3d.painter.PainterFactory2.BuildSurfaceShapes(this.renderer, plot3D);
                for (int j = 0; j < list2.size(); j++)
                    ((painter.IPolygonPainter) m).Paint((geom.SurfacePatch) list2.get(j), this.renderer, view);
            }
        }

        [IKVM.Attributes.LineNumberTable(546)]
        public virtual Iterator getAxes() {
            // Iterates over the axis values only; the axis type keys are not exposed.
            return ((Map) this.axes).values().iterator();
        }

        [IKVM.Attributes.LineNumberTable(499)]
        public virtual ChartStyle getChartStyle() {
            return this.chartStyle;
        }

        [IKVM.Attributes.LineNumberTable(766)]
        public virtual Paint getColumnAxisPaint() {
            return this.columnAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(729)]
        public virtual Paint getFloorPaint() {
            return this.floorPaint;
        }

        [IKVM.Attributes.LineNumberTable(693)]
        public virtual Paint getGridLinesPaint() {
            return this.gridLinesPaint;
        }

        [IKVM.Attributes.LineNumberTable(748)]
        public virtual Paint getRowAxisPaint() {
            return this.rowAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(784)]
        public virtual Paint getSummaryAxisPaint() {
            return this.summaryAxisPaint;
        }

        [IKVM.Attributes.LineNumberTable(711)]
        public virtual Paint getWallPaint() {
            return this.wallPaint;
        }

        [IKVM.Attributes.LineNumberTable(673)]
        public virtual bool isColorByRows() {
            return this.colorByRows;
        }

        [IKVM.Attributes.LineNumberTable(566)]
        public virtual bool isGridLinesVisible() {
            return this.gridLinesVisible;
        }

        [IKVM.Attributes.LineNumberTable(952)]
        public virtual bool isInverted() {
            return this.inverted;
        }

        [IKVM.Attributes.LineNumberTable(596)]
        public virtual bool isSummaryValuesLabelsVisible() {
            return this.summaryValuesLabelsVisible;
        }

        [IKVM.Attributes.LineNumberTable(575)]
        public virtual bool isSummaryValuesVisible() {
            return this.summaryValuesVisible;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 41, 98, 115})]
        public virtual void setDataset(CategoryDataset dataset) {
            // Wrapping gives the inversion methods the InvertibleCategoryDataset they cast to, and
            // clearing range makes getRange recompute it from the new data. The paint cache is not
            // cleared, so the old colours stay, and getPaint fills in missing indices on demand.
            this.dataset = dataset != null ? new InvertibleCategoryDataset(dataset) : (CategoryDataset) null;
            this.range = null;
        }


        [IKVM.Attributes.LineNumberTable(new byte[] {159, 39, 98, 104, 110})]
        public override void setDrawingSupplier(DrawingSupplier supplier) {
            // The cached paints came from the old supplier, so the cache is emptied and getPaint
            // rebuilds it from the new supplier on next use.
            base.setDrawingSupplier(supplier);
            ((Map) this.paints).clear();
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 108, 98, 106})]
        public Plot3D()
            : this(null) {
        }

        [IKVM.Attributes.LineNumberTable(186)]
        public virtual geom.ViewParams getViewParams() {
            return this.renderer.getViewParams();
        }

        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 94, 162, 118, 118, 109, 106, 100, 139, 162, 179, 104, 168, 169, 105, 105, 137, 168, 169, 105, 105, 139
        })]
        public override void draw(Graphics2D g2, Rectangle2D area, Point2D anchor, PlotState parentState,
            PlotRenderingInfo info) {
            // Areas 100 units or less in either dimension are skipped without drawing anything.
            // The no-data message appears only when the dataset is empty or null.
            bool flag = area.getWidth() <= 100.0;
            bool flag2 = area.getHeight() <= 100.0;
            bool flag3 = cytanor.jfree.data.general.DatasetUtilities.isEmptyOrNull(this.getDataset());
            if (flag || flag2 || flag3) {
                if (flag3)
                    this.drawNoDataMessage(g2, area);
            } else {
                g2.setStroke(new BasicStroke(1f, BasicStroke.CAP_BUTT, BasicStroke.JOIN_ROUND));

                RectangleInsets rectangleInsets = this.getInsets();
                // trim changes the passed rectangle itself, so both the background and DrawPlot
                // use the area with insets removed.
                rectangleInsets.trim(area);
                this.drawBackground(g2, area);
                // Clip, composite and transform are saved because DrawPlot clips, changes the
                // composite and translates the graphics; all three are restored after it returns.
                Shape shape = g2.getClip();
                
                Composite composite = g2.getComposite();
                
                AffineTransform affineTransform = g2.getTransform();
                
                g2.clip(area);
                this.DrawPlot(g2, area);
                g2.setClip(shape);
                g2.setComposite(composite);
                g2.setTransform(affineTransform);
            }
        }


        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 34, 162, 113, 108, 125, 141, 103, 104, 105, 240, 61, 231, 70, 105, 105, 102, 159, 6, 213, 116, 117,
            101, 110, 145
        })]
        public virtual Paint getPaint(int row, int column) {
            // The cache is built only once, when it is empty and a dataset exists. With no
            // dataset, every call falls through to the fill-on-miss step below.
            if (this.paints.isEmpty() && this.dataset != null) {
                // One paint is stored per index up to the larger of row and column count, so the
                // same keys serve both colorByRows modes. With 3 rows and 5 columns, keys 0 to 4
                // take the supplier's next five paints.
                int num = Math.max(this.dataset.getRowCount(), this.dataset.getColumnCount());
                // Requires the drawing supplier to be a CustomDrawingSupplier, as installed by the
                // constructor.
                report.chart.jfree.CustomDrawingSupplier supplier = (report.chart.jfree.CustomDrawingSupplier) this.getDrawingSupplier();
                for (int index = 0; index < num; index++) {
                    string string1 = java.lang.String.valueOf(index);
                    Paint paint = supplier.getNextPaint();
                    ((Map) this.paints).put(string1, paint);
                }

                string str = java.lang.String.valueOf(-1);
                // Key -1 gets one extra paint. If the supplier has no more paints than the indices
                // used, key -1 reuses the paint under key paintCount - 1; with 4 paints and 5
                // indices that is the paint of key 3. Otherwise it takes the supplier's next
                // paint.
                int paintCount = supplier.GetPaintCount();
                if (paintCount <= num)
                    ((Map) this.paints).put(str,
                        ((Map)this.paints).get(java.lang.String.valueOf(paintCount - 1)));
                else
                    ((Map) this.paints).put(str, supplier.getNextPaint());
            }

            // colorByRows picks the key: the row index when true, the column index otherwise. The
            // other index is ignored.
            string str2 = java.lang.String.valueOf(!this.isColorByRows() ? column : row);
            Paint result = (Paint) ((Map) this.paints).get(str2);
            // An index beyond the cached ones gets the supplier's next paint. That paint is
            // stored, so later calls for the same index return the same colour.
            if (result == null) {
                result = this.getDrawingSupplier().getNextPaint();
                ((Map) this.paints).put(str2, result);
            }
            return result;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {159, 8, 98, 110})]
        public virtual void removeAxis(Integer type) {
            ((Map) this.axes).remove(type);
        }

        [IKVM.Attributes.LineNumberTable(615)]
        public virtual Font getSummaryValuesFont() {
            return this.summaryValuesFont;
        }

        [IKVM.Attributes.LineNumberTable(635)]
        public virtual Paint getSummaryValuesPaint() {
            return this.summaryValuesPaint;
        }

        [IKVM.Attributes.LineNumberTable(653)]
        public virtual NumberFormat getSummaryValuesFormatter() {
            return this.summaryValuesFormatter;
        }

        [IKVM.Attributes.LineNumberTable(796)]
        public virtual bool isDrawOutline() {
            return this.drawOutline;
        }

        [IKVM.Attributes.LineNumberTable(472)]
        public override Paint getOutlinePaint() {
            // Asks the supplier for its next outline paint on every call instead of keeping one,
            // so repeated calls can return different paints.
            return this.getDrawingSupplier().getNextOutlinePaint();
        }

        [IKVM.Attributes.LineNumberTable(481)]
        public override Stroke getOutlineStroke() {
            // Same pattern as getOutlinePaint, applied to the outline stroke.
            return this.getDrawingSupplier().getNextOutlineStroke();
        }

        [IKVM.Attributes.LineNumberTable(new byte[] {158, 192, 66, 113, 146})]
        public virtual Range getRange() {
            // The range is computed once from the dataset and cached. Setting a new dataset or
            // calling setRange resets it.
            if (this.range == null && this.dataset != null) {
                // With no dataset and no range set, the field stays null and this method returns
                // null.
                this.range = cytanor.chart3d.Chart3DHelper.ComputeRange(this.dataset);
            }
            return this.range;
        }

        [IKVM.Attributes.LineNumberTable(851)]
        public virtual bool isAutoSummaryAxisFormatting() {
            return this.autoSummaryAxisFormatting;
        }

        [IKVM.Attributes.LineNumberTable(884)]
        public virtual Integer getDivisionsCount() {
            return this.divisionsCount;
        }

        [IKVM.Attributes.LineNumberTable(893)]
        public virtual Double getStepWidth() {
            return this.stepWidth;
        }

        [IKVM.Attributes.LineNumberTable(924)]
        public virtual bool isRowInverted() {
            // Requires a dataset, because the flag is read from the wrapper that setDataset
            // creates.
            return ((InvertibleCategoryDataset) this.getDataset()).isRowInverted();
        }

        [IKVM.Attributes.LineNumberTable(942)]
        public virtual bool isColumnInverted() {
            return ((InvertibleCategoryDataset) this.getDataset()).isColumnInverted();
        }

        [IKVM.Attributes.LineNumberTable(969)]
        public override string getPlotType() {
            return "Plot3D";
        }

        [IKVM.Attributes.HideFromJava]
        static Plot3D() {
            // Runs the base class's static setup when this type is first used.
            Plot.__clinit__();
        }

        /// <summary>
        /// Passes the serialised state to the base constructor; no field of this class is set here.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected Plot3D(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }
}
