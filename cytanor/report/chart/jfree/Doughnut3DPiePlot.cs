/*
 * Draws a pie dataset as a three-dimensional doughnut. drawPie sizes an outer and an inner
 * ellipse, plus copies of them lowered by a depth, moves the origin to the plot centre and passes
 * everything to DrawSections. DrawSections turns each positive value into an angular
 * PieSectionSegment and cuts it at the 180/360 degree line into back pieces and front pieces. It
 * sorts each group and draws every back piece before any front piece, so nearer surfaces cover
 * farther ones. Each face is built from java.awt.geom.Area operations and painted through the
 * doughnutPainter field; labels are drawn last, after the unsplit sections are grouped into left
 * and right halves.
 */
using IKVM.Runtime;
using cytanor.jfree.chart.plot;
using cytanor.jfree.chart.renderer.category;
using cytanor.jfree.data;
using cytanor.jfree.data.general;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using javax.swing;
using org.jfree.text;
using org.jfree.ui;

namespace cytanor.report.chart.jfree
{
  using Area = java.awt.geom.Area;
  /// <summary>
  /// Pie plot that paints each slice as a ring segment with top, bottom, inner wall, outer wall and
  /// cut-end faces, leaving colouring of every face to a StandardDoughnutPainter.
  /// </summary>
  public class Doughnut3DPiePlot : SolrivikPiePlot
  {
    /// <summary>
    /// Painter that colours every face; created in the constructor and replaceable only through
    /// SetDoughnutPainter, which refuses null, so it is never null.
    /// </summary>
    private StandardDoughnutPainter doughnutPainter;

    public Doughnut3DPiePlot(cytanor.jfree.data.general.PieDataset pd)
    : base(pd)
    {
      this.doughnutPainter = new StandardDoughnutPainter();
    }

    /// <summary>
    /// Returns percent per cent of absPercent, e.g. Percent(400, 60) = 240.
    /// </summary>
    private double Percent(double absPercent, double percent) => (double) absPercent * (double) percent / 100.0;

    /// <summary>
    /// Offset that moves an exploded slice outward along angle; its length is the vertical gap
    /// between the tops of the two ellipses times shift.
    /// </summary>
    private Point2D ExplodeOffset(
      double angle,
      double shift,
      Ellipse2D pieArea,
      Ellipse2D pieDistortion)
    {
      // Example: outer top at -120 and inner top at -84 give a gap of 36; a shift of 0.5 yields a
      // distance of 18.
      double num1 = (double) (pieDistortion.getMinY() - pieArea.getMinY()) * (double) shift;
      double num2 = (double) (num1 * java.lang.Math.cos(java.lang.Math.toRadians((double) angle)));
      double num3 = (double) (num1 * java.lang.Math.sin(java.lang.Math.toRadians((double) angle)));
      // Y is negated because screen y grows downward, so angle 90 moves the slice up: (0, -18) in
      // the example above.
      return new Point2D.Double(num2, -num3);
    }

    /// <summary>
    /// Returns the four corners of the radial cut at angle ang: the outer-ellipse point, the
    /// matching inner-ellipse point on the same ray, and both of them lowered by the depth. cut
    /// only changes the order. With cut: [inner lowered, inner, outer, outer lowered]. Without:
    /// [inner, outer, outer lowered, inner lowered]. Both orders walk round the quadrilateral, so
    /// CreatePolygon yields the cut face either way. The two draw methods index into the array by
    /// position, so changing the order breaks them.
    /// </summary>
    internal virtual Point2D[] SectionCorners(
      double ang,
      bool cut,
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Arc2D pieArea,
      Arc2D pieDistortion)
    {
      int num = cut ? 1 : 0;
      Point2D[] corners = new Point2D[4];
      Point2D point2D1 = this.PointOnBounds(ellipseArea, ang);
      Point2D point2D2 = this.ClipToEdge(ellipseArea, ellipseDistortion, point2D1);
      // Depth of the doughnut: the lowered inner frame sits this far below the inner ellipse.
      double num1 = (double) (pieDistortion.getMinY() - ellipseDistortion.getMinY());
      if (num != 0)
      {
        Point2D.Double point = new Point2D.Double(point2D2.getX(), point2D2.getY() + num1);
        Point2D.Double point2 = new Point2D.Double(point2D1.getX(), point2D1.getY() + num1);
        corners[0] = point;
        corners[1] = point2D2;
        corners[2] = point2D1;
        corners[3] = point2;
      }
      else
      {
        Point2D.Double point = new Point2D.Double(point2D1.getX(), point2D1.getY() + num1);
        Point2D.Double point2 = new Point2D.Double(point2D2.getX(), point2D2.getY() + num1);
        corners[0] = point2D2;
        corners[1] = point2D1;
        corners[2] = point;
        corners[3] = point2;
      }
      return corners;
    }

    /// <summary>
    /// Builds one unsplit segment per item whose value is positive, in item order, laying the
    /// slices out by percentage of total. A value that is null, zero or negative gets no segment
    /// and uses up no angle.
    /// </summary>
    private ArrayList CreateSections(PieDataset pd, double total)
    {
      int itemCount = pd.getItemCount();
      ArrayList arrayList = new ArrayList(itemCount);
      // Only the start angle's remainder modulo 360 is kept as the offset added to every angle.
      double mod = (double) (this.getStartAngle() % 360.0);
      double num = 0.0;
      for (int index = 0; index < itemCount; ++index)
      {
        Number number = ((Values) pd).getValue(index);
        // A null value becomes -1 so the positivity test below drops it.
        double num1 = number != null ? number.doubleValue() : -1.0;
        if (num1 > 0.0)
        {
          // The last item takes whatever percentage is still left, so rounding errors do not leave
          // a gap, provided that last item is itself positive.
          double p1 = (double) (index != itemCount - 1 ? 100.0 * num1 / total : 100.0 - num);
          // Angles run backward from 360: the slice spans from 360 - (done + p) * 3.6 to 360 -
          // done * 3.6, plus the offset. Example: start angle 90 and values 30, 70 give 342..450
          // for the first slice and 90..342 for the second. Ends above 360 are allowed here and
          // split later.
          double num2 = (double) (360.0 - (num + p1) * 3.6);
          double num3 = (double) (360.0 - num * 3.6);
          double from = (double) (num2 + mod);
          double to = (double) (num3 + mod);
          System.IComparable key = pd.getKey(index);
          PieSectionSegment segment = new PieSectionSegment(from, to, key);
          // The paint returned by this call is not used here.
          this.lookupSectionPaint(key, true);
          arrayList.add(segment);
          num = (double) (num + p1);
        }
      }
      return arrayList;
    }

    /// <summary>
    /// Draws one back-half piece (between 0 and 180 degrees). Faces are painted from farthest to
    /// nearest: outer back wall, bottom, cut ends, inner wall, top. Each face's outline follows it
    /// when section outlines are visible, and later faces overdraw earlier ones. The corner arrays
    /// come from SectionCorners in cut order. Index 2 is the outer top point, 1 the inner top, 0
    /// the inner lowered and 3 the outer lowered.
    /// </summary>
    protected internal virtual void DrawSectionSurface(
      PieSectionSegment slice,
      Graphics2D g2,
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Arc2D pieArea,
      Arc2D pieDistortion)
    {
      int num = this.getSectionOutlinesVisible() ? 1 : 0;
      Paint nextOutlinePaint = this.getDrawingSupplier().getNextOutlinePaint();
      Stroke outlineStroke = this.getDrawingSupplier().getNextOutlineStroke();
      Stroke stroke = g2.getStroke();
      System.IComparable key = slice.GetKey();
      double from = (double) slice.GetStartAngle();
      double to = (double) slice.GetEndAngle();
      double explodePercent = (double) this.getExplodePercent(key);
      Point2D pd1 = null;
      // An exploded slice shifts the whole graphics context by the offset of the parent's
      // mid-angle. This way every piece of a split slice moves together; the shift is undone at
      // the end.
      if (explodePercent != 0.0)
      {
        pd1 = this.ExplodeOffset(slice.GetParentSection().GetMidAngle(), explodePercent, ellipseArea, ellipseDistortion);
        g2.translate(pd1.getX(), pd1.getY());
      }
      Point2D[] pointsFrom = this.SectionCorners(from, true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      Point2D[] pointsTo = this.SectionCorners(to, true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      double num1 = (double) (pieDistortion.getMinY() - ellipseDistortion.getMinY());
      // Polygon of the end-angle cut; the next polygon is the start-angle cut.
      Point2D[] pdarr1 = new Point2D[4]{pointsTo[0], pointsTo[1], pointsTo[2], pointsTo[3]};
      Shape s1 = this.CreatePolygon(pdarr1);
      Point2D[] pdarr2 = new Point2D[4]{pointsFrom[0], pointsFrom[1], pointsFrom[2], pointsFrom[3]};
      Shape s2 = this.CreatePolygon(pdarr2);
      // Pie wedge on the outer ellipse between the outer top corners, minus the inner ellipse,
      // gives the ring-shaped top face.
      Arc2D.Double double1 = new Arc2D.Double(Arc2D.PIE);
      double1.setFrame(ellipseArea.getBounds2D());
      double1.setAngles(pointsFrom[2], pointsTo[2]);
      Area area1 = new Area(double1);
      area1.subtract(new Area(ellipseDistortion));
      // Inner ellipse extended downward by the depth, minus the upper half of the lowered inner
      // ellipse, leaves the visible strip of the hole's wall. It is then clipped to this piece's
      // horizontal span, 0.1 short of the lowered centre line.
      Area area2 = new Area(ellipseDistortion);
      Rectangle2D.Double s3 = new Rectangle2D.Double(((RectangularShape) ellipseDistortion).getMinX(), ((RectangularShape) ellipseDistortion).getCenterY(), ((Ellipse2D) ellipseDistortion).getWidth(), num1);
      area2.add(new Area(s3));
      area2.subtract(new Area(pieDistortion));
      double x1 = (double) pointsTo[0].getX();
      double minY1 = (double) ellipseArea.getMinY();
      double num2 = (double) (pointsFrom[0].getX() - x1);
      double num3 = (double) (pieDistortion.getCenterY() - ellipseArea.getMinY());
      Rectangle2D.Double s4 = new Rectangle2D.Double(x1, minY1, num2, num3 - 0.1);
      area2.intersect(new Area(s4));
      // Bottom face is the top face moved down by the depth.
      Area s5 = (Area) area1.clone();
      AffineTransform affineTransform = new AffineTransform();
      affineTransform.translate(affineTransform.getTranslateX(), affineTransform.getTranslateY() + num1);
      s5.transform(affineTransform);
      // Outer ellipse extended downward by the depth, minus the lowered outer ellipse, leaves the
      // crescent of outer wall above it. It is clipped to the piece's span between the outer top
      // corners.
      Area s6 = new Area(ellipseArea);
      Rectangle2D.Double s7 = new Rectangle2D.Double(((RectangularShape) ellipseArea).getMinX(), ((RectangularShape) ellipseArea).getCenterY(), ((Ellipse2D) ellipseArea).getWidth() + 1f, num1);
      s6.add(new Area(s7));
      Rectangle2D bounds2D = ellipseArea.getBounds2D();
      Ellipse2D.Double s8 = new Ellipse2D.Double(((RectangularShape) bounds2D).getX(), ((RectangularShape) bounds2D).getY() + num1, ((RectangularShape) bounds2D).getWidth(), ((RectangularShape) bounds2D).getHeight());
      s6.subtract(new Area(s8));
      double x2 = (double) pointsTo[2].getX();
      double minY2 = (double) ellipseArea.getMinY();
      double num4 = (double) (pointsFrom[2].getX() - x2);
      double num5 = (double) (pieDistortion.getCenterY() - ellipseArea.getMinY());
      // other is the same object as s6, so the intersect narrows s6 itself, and s6 is what gets
      // painted as the back face.
      Area other = s6;
      other.intersect(new Area(new Rectangle2D.Double(x2, minY2, num4, num5)));
      Point2D startPoint = double1.getStartPoint();
      Point2D endPoint = double1.getEndPoint();
      // startPoint and endPoint are the ends of the top wedge's arc and go to the painter with the
      // curved faces.
      this.PaintFace(g2, s6, key, Face.Back, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        // Edges that lie on a divider are left out: a divider marks where a slice was cut at
        // 180/360 rather than a real slice boundary.
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[2], pointsFrom[3]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[2], pointsTo[3]));
        g2.setStroke(stroke);
      }
      this.PaintFace(g2, s5, key, Face.Bottom, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[3], pointsFrom[0]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[3], pointsTo[0]));
        Arc2D.Double double2 = new Arc2D.Double(Arc2D.OPEN);
        Rectangle2D frame = ellipseArea.getFrame();
        double2.setFrame(new Rectangle2D.Double(frame.getX(), frame.getY() + num1, frame.getWidth(), frame.getHeight()));
        double2.setAngles(pointsFrom[3], pointsTo[3]);
        g2.draw(double2);
        g2.setStroke(stroke);
      }
      // Right-side pieces paint the end cut first, left-side pieces the start cut first, so the
      // cut nearer the viewer's centre line is painted last.
      if (slice.IsRightHalf())
      {
        if (!slice.HasEndDivider())
          this.PaintFace(g2, s1, key, Face.Left, null, null);
        if (!slice.HasStartDivider())
          this.PaintFace(g2, s2, key, Face.Right, null, null);
      }
      else
      {
        if (!slice.HasStartDivider())
          this.PaintFace(g2, s2, key, Face.Right, null, null);
        if (!slice.HasEndDivider())
          this.PaintFace(g2, s1, key, Face.Left, null, null);
      }
      this.PaintFace(g2, area2, key, Face.Front, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[1], pointsFrom[0]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[1], pointsTo[0]));
        Arc2D.Double double3 = new Arc2D.Double(Arc2D.OPEN);
        double3.setFrame(pieDistortion.getFrame());
        double3.setAngles(pointsFrom[0], pointsTo[0]);
        g2.draw(double3);
        g2.setStroke(stroke);
      }
      // For a split slice the top face receives the outer top corners of the whole parent slice
      // instead of this piece's own arc ends.
      if (slice.HasEndDivider() || slice.HasStartDivider())
      {
        PieSectionSegment parent = slice.GetParentSection();
        Point2D[] pointsFrom1 = this.SectionCorners(parent.GetStartAngle(), true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
        Point2D[] pointsTo1 = this.SectionCorners(parent.GetEndAngle(), true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
        startPoint = pointsFrom1[2];
        endPoint = pointsTo1[2];
      }
      this.PaintFace(g2, area1, key, Face.Top, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        Arc2D.Double double4 = new Arc2D.Double(Arc2D.OPEN);
        double4.setFrame(ellipseDistortion.getFrame());
        double4.setAngles(pointsFrom[1], pointsTo[1]);
        Arc2D.Double double5 = new Arc2D.Double(Arc2D.OPEN);
        double5.setFrame(ellipseArea.getFrame());
        double5.setAngles(pointsFrom[2], pointsTo[2]);
        g2.draw(double4);
        g2.draw(double5);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[1], pointsFrom[2]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[1], pointsTo[2]));
        g2.setStroke(stroke);
      }
      // Without explode there was no translation to undo.
      if (pd1 == null)
        return;
      g2.translate(-pd1.getX(), -pd1.getY());
    }

    /// <summary>
    /// All faces go through GetDoughnutPainter, so an override of that getter changes the painter
    /// used.
    /// </summary>
    private void PaintFace(
      Graphics2D g2,
      Shape s,
      System.IComparable key,
      Face face,
      Point2D startPoint,
      Point2D endPoint)
    {
      this.GetDoughnutPainter().paintSection(g2, this, key, s, face, startPoint, endPoint);
    }

    /// <summary>
    /// Splits and sorts the sections, paints back pieces before front pieces, then draws labels.
    /// Labels use the unsplit sections, so each key gets one label.
    /// </summary>
    protected internal virtual void DrawSections(
      Graphics2D g2,
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Arc2D pieArea,
      Arc2D pieDistortion,
      Rectangle2D pieInnerDistortion)
    {
      ArrayList arrayList1 = new ArrayList(5);
      ArrayList arrayList2 = new ArrayList(5);
      PieDataset dataset = this.getDataset();
      double total = (double) cytanor.jfree.data.general.DatasetUtilities.calculatePieDatasetTotal(dataset);
      ArrayList arrayList3 = this.CreateSections(dataset, total);
      for (int index1 = 0; index1 < arrayList3.size(); ++index1)
      {
        // One section becomes one to three pieces, each keeping the original as its parent.
        ArrayList arrayList4 = PieSectionSegment.SplitAcrossQuadrants((PieSectionSegment) arrayList3.get(index1));
        for (int index2 = 0; index2 < arrayList4.size(); ++index2)
        {
          PieSectionSegment segment = (PieSectionSegment) arrayList4.get(index2);
          if (segment.IsBackHalf())
            arrayList1.add(segment);
          else
            arrayList2.add(segment);
        }
      }
      // Sorting uses PieSectionSegment.compareTo; each list holds pieces of one half only, which
      // is what that comparison relies on.
      Collections.sort(arrayList1);
      Collections.sort(arrayList2);
      // Back pieces use DrawSectionSurface and front pieces DrawMirroredSection, whose corner
      // order and face shapes are set up for their half.
      for (int index = 0; index < arrayList1.size(); ++index)
        this.DrawSectionSurface((PieSectionSegment) arrayList1.get(index), g2, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      for (int index = 0; index < arrayList2.size(); ++index)
        this.DrawMirroredSection((PieSectionSegment) arrayList2.get(index), g2, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      // Plain source-over is set on g2 before labels, so they are drawn with ordinary blending.
      g2.setComposite(AlphaComposite.getInstance(AlphaComposite.SRC_OVER));
      this.DrawLabels(arrayList3, total, g2, ellipseArea, ellipseDistortion, pieArea, pieDistortion, pieInnerDistortion);
    }

    /// <summary>
    /// Finds where the ray from the origin through point meets the inner ellipse, which is centred
    /// on the origin like every shape drawn here. It solves x²/a² + y²/b² = 1 with y = x·tanθ.
    /// Example: a = 140, b = 84 and a point at 45 degrees give x = y ≈ 72.03.
    /// </summary>
    internal virtual Point2D ClipToEdge(
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Point2D point)
    {
      double x1 = (double) point.getX();
      double y1 = (double) point.getY();
      // Uses |y|, so the angle is between 0 and 180 degrees and the signs of the result are
      // restored from point afterwards.
      double radians = (double) java.lang.Math.toDegrees(java.lang.Math.atan2(java.lang.Math.abs(y1), x1));
      double num1 = (double) (ellipseDistortion.getWidth() / 2.0);
      double num2 = (double) (ellipseDistortion.getHeight() / 2.0);
      if (radians == 90.0)
        return new Point2D.Double(0.0, -num2);
      if (radians == -90.0)
        return new Point2D.Double(0.0, num2);
      double num3 = (double) java.lang.Math.tan(java.lang.Math.toRadians(radians));
      double num4 = num3 * num3;
      // x = a / sqrt(1 + a²·tan²θ / b²), always positive before the sign fix.
      double x2 = (double) (num1 / java.lang.Math.sqrt((double) ((1.0 + num1 * num1 * num4 / (num2 * num2)))));
      double d = x2 * num3;
      if (x1 < 0.0)
        x2 = -x2;
      double y2 = (double) java.lang.Math.abs(d);
      if (y1 < 0.0)
        y2 = -y2;
      return new Point2D.Double(x2, y2);
    }

    /// <summary>
    /// Point on the ellipse bounded by rs at absPercent degrees: cosine and sine scaled by half the
    /// width and height around the centre. Y is subtracted so larger angles go up on screen.
    /// </summary>
    internal virtual Point2D PointOnBounds(RectangularShape rs, double absPercent)
    {
      Rectangle2D bounds2D = rs.getBounds2D();
      double radians = (double) java.lang.Math.toRadians(absPercent);
      double x = (double) (bounds2D.getCenterX() + java.lang.Math.cos(radians) * 0.5 * bounds2D.getWidth());
      double y = (double) (bounds2D.getCenterY() - java.lang.Math.sin(radians) * 0.5 * bounds2D.getHeight());
      return new Point2D.Double(x, y);
    }

    /// <summary>
    /// Draws the optional centre total, then the section labels in two groups. Sections whose
    /// mid-angle lies between 90 and 270 go on the left, the rest on the right. Each group is keyed
    /// by section key with its mid-angle in degrees.
    /// </summary>
    protected internal virtual void DrawLabels(
      ArrayList mutableModelIndices,
      double total,
      Graphics2D g2,
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Arc2D pieArea,
      Arc2D pieDistortion,
      Rectangle2D pieInnerDistortion)
    {
      g2.setPaint(this.getLabelPaint());
      // IsCenterLabelVisible returns false in this class, so the total is drawn only when a
      // subclass overrides it. The text is centred on the inner ellipse in a 16-point bold form of
      // the label font.
      if (this.IsCenterLabelVisible())
      {
        g2.setFont(this.getLabelFont().deriveFont(Font.BOLD, 16f));
        string str = java.lang.String.valueOf(total);
        int num = SwingUtilities.computeStringWidth(g2.getFontMetrics(), str);
        g2.drawString(str, ByteCodeHelper.d2i((ellipseDistortion.getCenterX() - num / 2.0)), ByteCodeHelper.d2i((ellipseDistortion.getCenterY() + g2.getFontMetrics().getHeight() / 2.0)));
      }
      // With no label generator, only the centre label can appear.
      if (this.getLabelGenerator() == null)
        return;
      g2.setFont(this.getLabelFont());
      float maximumLabelWidth = (float) (this.getMaximumLabelWidth() * pieInnerDistortion.getWidth());
      DefaultKeyedValues kv1 = new DefaultKeyedValues();
      DefaultKeyedValues kv2 = new DefaultKeyedValues();
      for (int index = 0; index < mutableModelIndices.size(); ++index)
      {
        PieSectionSegment segment = (PieSectionSegment) mutableModelIndices.get(index);
        if (segment.IsLeftHalf())
        {
          DefaultKeyedValues defaultKeyedValues = kv1;
          System.IComparable comparable = segment.GetKey();
          defaultKeyedValues.addValue(comparable, new java.lang.Double(segment.GetMidAngle()));
        }
        else
        {
          DefaultKeyedValues defaultKeyedValues = kv2;
          System.IComparable comparable = segment.GetKey();
          defaultKeyedValues.addValue(comparable, new java.lang.Double(segment.GetMidAngle()));
        }
      }
      this.DrawLabelGroup(true, kv1, maximumLabelWidth, total, g2, ellipseArea, pieArea, pieInnerDistortion);
      this.DrawLabelGroup(false, kv2, maximumLabelWidth, total, g2, ellipseArea, pieArea, pieInnerDistortion);
    }

    /// <summary>
    /// Positions and draws one side's labels. Each label's starting height is its slice's mid-angle
    /// projected onto the outer ellipse. PieLabelDistributor then spreads the labels vertically
    /// within the plot less half the interior gap at top and bottom. Each label is placed outside
    /// the outer ellipse's left or right edge.
    /// </summary>
    protected internal virtual void DrawLabelGroup(
      bool left,
      KeyedValues kv,
      float maxLabelWidth,
      double total,
      Graphics2D g2,
      Ellipse2D.Double ellipseArea,
      Arc2D pieArea,
      Rectangle2D pieInnerDistortion)
    {
      int num = left ? 1 : 0;
      PieLabelDistributor pieLabelDistributor = new PieLabelDistributor(kv.getItemCount());
      for (int index = 0; index < kv.getItemCount(); ++index)
      {
        System.IComparable key = kv.getKey(index);
        double radians = (double) java.lang.Math.toRadians((double) ((Values) kv).getValue(index).doubleValue());
        double num1 = (double) (pieInnerDistortion.getWidth() * this.getLabelGap());
        double num2 = (double) (ellipseArea.getHeight() / 2.0);
        string str = this.getLabelGenerator().generateSectionLabel(this.getDataset(), kv.getKey(index));
        if (str != null)
        {
          TextBlock textBlock = TextUtilities.createTextBlock(str, this.getLabelFont(), this.getLabelPaint(), (float) (this.getMaximumLabelWidth() * pieInnerDistortion.getWidth()), new G2TextMeasurer(g2));
          TextBox label = new TextBox(textBlock);
          label.setBackgroundPaint(this.getLabelBackgroundPaint());
          label.setOutlinePaint(this.getLabelOutlinePaint());
          label.setOutlineStroke(this.getLabelOutlineStroke());
          label.setShadowPaint(this.getLabelShadowPaint());
          // The value stored with each key is the mid-angle in degrees; it is converted to
          // radians, and the radians go into the record.
          double allocatedY = (double) (ellipseArea.getCenterY() - java.lang.Math.sin(radians) * num2);
          double height = (double) label.getHeight(g2);
          // The factor is the cosine turned positive for the side, so the gap runs from 0 up to
          // the full labelGap width. Example: a full gap of 20 gives 20 at 180 degrees and 15 at
          // 120 degrees on the left.
          double num3 = (double) (num != 0 ? -java.lang.Math.cos(radians) : java.lang.Math.cos(radians));
          pieLabelDistributor.addPieLabelRecord(new PieLabelRecord(key, radians, allocatedY, label, height, (num1 / 2.0 + num1 / 2.0 * num3), 0.0));
        }
      }
      // Vertical band for the labels: the inner area minus half the interior gap at top and
      // bottom.
      double num4 = (double) (((RectangularShape) pieInnerDistortion).getMinY() + ((RectangularShape) pieInnerDistortion).getHeight() * this.getInteriorGap() / 2.0);
      double num5 = (double) (((RectangularShape) pieInnerDistortion).getMaxY() - ((RectangularShape) pieInnerDistortion).getHeight() * this.getInteriorGap() / 2.0);
      pieLabelDistributor.distributeLabels(num4, num5 - num4);
      for (int labelIndex = 0; labelIndex < pieLabelDistributor.getItemCount(); ++labelIndex)
      {
        PieLabelRecord pieLabelRecord = pieLabelDistributor.getPieLabelRecord(labelIndex);
        // x is the outer ellipse's side edge; the label sits gap further out, anchored by its
        // right side on the left and its left side on the right.
        double x = (double) (num != 0 ? ellipseArea.getMinX() : ellipseArea.getMaxX());
        double lx = (double) (x + (num != 0 ? -pieLabelRecord.getGap() : pieLabelRecord.getGap()));
        double allocatedY = (double) pieLabelRecord.getAllocatedY();
        // Link lines go from the edge x at the slice point's height, first to the point on the
        // ellipse at the label angle, then to the label's position.
        if (this.getLabelLinksVisible())
        {
          double angle = (double) pieLabelRecord.getAngle();
          double num1 = (double) (ellipseArea.getCenterX() + java.lang.Math.cos(angle) * ellipseArea.getWidth() / 2.0);
          double num2 = (double) (ellipseArea.getCenterY() - java.lang.Math.sin(angle) * ellipseArea.getHeight() / 2.0);
          double angle1 = num2;
          g2.setPaint(this.getLabelLinkPaint());
          g2.setStroke(this.getLabelLinkStroke());
          g2.draw(new Line2D.Double(x, angle1, num1, num2));
          g2.draw(new Line2D.Double(x, angle1, lx, allocatedY));
        }
        TextBox label = pieLabelRecord.getLabel();
        label.draw(g2, (float) lx, (float) allocatedY, num != 0 ? RectangleAnchor.RIGHT : RectangleAnchor.LEFT);
      }
    }

    /// <summary>
    /// Closed path through the given points in order; at least one point is needed, since the first
    /// is read unchecked.
    /// </summary>
    private Shape CreatePolygon(params Point2D[] pdarr)
    {
      GeneralPath generalPath = new GeneralPath();
      Point2D point2D = pdarr[0];
      generalPath.moveTo((float) point2D.getX(), (float) point2D.getY());
      for (int index = 1; index < pdarr.Length; ++index)
      {
        Point2D point = pdarr[index];
        generalPath.lineTo((float) point.getX(), (float) point.getY());
      }
      generalPath.closePath();
      return generalPath;
    }

    /// <summary>
    /// Draws one front-half piece (between 180 and 360 degrees) in the same far-to-near face order
    /// as DrawSectionSurface: inner back wall, bottom, cut ends, outer front wall, top. Here the
    /// corners come in non-cut order: 0 inner top, 1 outer top, 2 outer lowered, 3 inner lowered.
    /// </summary>
    protected internal virtual void DrawMirroredSection(
      PieSectionSegment slice,
      Graphics2D g2,
      Ellipse2D.Double ellipseArea,
      Ellipse2D.Double ellipseDistortion,
      Arc2D pieArea,
      Arc2D pieDistortion)
    {
      int num = this.getSectionOutlinesVisible() ? 1 : 0;
      Paint nextOutlinePaint = this.getDrawingSupplier().getNextOutlinePaint();
      Stroke outlineStroke = this.getDrawingSupplier().getNextOutlineStroke();
      Stroke stroke = g2.getStroke();
      System.IComparable key = slice.GetKey();
      double from = (double) slice.GetStartAngle();
      double to = (double) slice.GetEndAngle();
      double explodePercent = (double) this.getExplodePercent(key);
      Point2D pd1 = null;
      if (explodePercent != 0.0)
      {
        pd1 = this.ExplodeOffset(slice.GetParentSection().GetMidAngle(), explodePercent, ellipseArea, ellipseDistortion);
        g2.translate(pd1.getX(), pd1.getY());
      }
      Point2D[] pointsFrom = this.SectionCorners(from, false, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      Point2D[] pointsTo = this.SectionCorners(to, false, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
      // Depth again, taken from the lowered outer frame against the outer ellipse.
      double num1 = (double) (pieArea.getMaxY() - ellipseArea.getMaxY());
      Point2D[] pdarr1 = new Point2D[4]{pointsFrom[0], pointsFrom[1], pointsFrom[2], pointsFrom[3]};
      Shape s1 = this.CreatePolygon(pdarr1);
      Point2D[] pdarr2 = new Point2D[4]{pointsTo[0], pointsTo[1], pointsTo[2], pointsTo[3]};
      Shape s2 = this.CreatePolygon(pdarr2);
      Arc2D.Double double1 = new Arc2D.Double(Arc2D.PIE);
      double1.setFrame(ellipseArea.getBounds2D());
      double1.setAngles(pointsFrom[1], pointsTo[1]);
      Area area1 = new Area(double1);
      area1.subtract(new Area(ellipseDistortion));
      // Lower half of the lowered outer ellipse plus a depth-high band from the outer centre line,
      // minus the outer ellipse, leaves the visible front outer wall. It is then clipped to the
      // span between the outer top corners.
      Area area2 = new Area(pieArea);
      Rectangle2D.Double s3 = new Rectangle2D.Double(((RectangularShape) ellipseArea).getMinX(), ((RectangularShape) ellipseArea).getCenterY(), ((Ellipse2D) ellipseArea).getWidth() + 1f, num1);
      area2.add(new Area(s3));
      area2.subtract(new Area(ellipseArea));
      double x1 = (double) pointsFrom[1].getX();
      double centerY1 = (double) ellipseArea.getCenterY();
      double num2 = (double) (pointsTo[1].getX() - x1);
      double num3 = (double) (pieArea.getMaxY() - ellipseArea.getCenterY());
      Rectangle2D.Double s4 = new Rectangle2D.Double(x1, centerY1, num2, num3);
      area2.intersect(new Area(s4));
      Area s5 = (Area) area1.clone();
      AffineTransform affineTransform = new AffineTransform();
      affineTransform.translate(affineTransform.getTranslateX(), affineTransform.getTranslateY() + num1);
      s5.transform(affineTransform);
      Rectangle2D bounds2D = ellipseDistortion.getBounds2D();
      Ellipse2D.Double s6 = new Ellipse2D.Double(((RectangularShape) bounds2D).getX(), ((RectangularShape) bounds2D).getY() + num1, ((RectangularShape) bounds2D).getWidth(), ((RectangularShape) bounds2D).getHeight());
      double x2 = (double) pointsFrom[0].getX();
      double centerY2 = (double) ellipseArea.getCenterY();
      double num4 = (double) (pointsTo[0].getX() - x2);
      double num5 = (double) (pieArea.getMaxY() - ellipseArea.getCenterY());
      // Lowered inner ellipse plus a depth-high band, minus the inner ellipse, leaves the far wall
      // of the hole as seen over the front rim. It is clipped in place to the inner corners' span
      // and painted as the back face.
      Area s7 = new Area(s6);
      Rectangle2D.Double s8 = new Rectangle2D.Double(((RectangularShape) ellipseDistortion).getMinX(), ((RectangularShape) ellipseDistortion).getCenterY(), ((Ellipse2D) ellipseDistortion).getWidth(), num1);
      s7.add(new Area(s8));
      s7.subtract(new Area(ellipseDistortion));
      Area s9 = s7;
      s9.intersect(new Area(new Rectangle2D.Double(x2, centerY2, num4, num5)));
      Point2D startPoint = double1.getStartPoint();
      Point2D endPoint = double1.getEndPoint();
      this.PaintFace(g2, s7, key, Face.Back, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[0], pointsFrom[3]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[0], pointsTo[3]));
        // A piece starting exactly at 180 or ending at 360 touches the ellipse's side edge. A
        // vertical depth-high line closes the silhouette there, on the inner ellipse here and on
        // the outer ellipse after the front face.
        if ((double) slice.GetStartAngle() == 180.0)
          g2.draw((Shape) new Line2D.Double(((RectangularShape) ellipseDistortion).getMinX(), ((RectangularShape) ellipseDistortion).getCenterY(), ((RectangularShape) ellipseDistortion).getMinX(), ((RectangularShape) ellipseDistortion).getCenterY() + num1));
        if ((double) slice.GetEndAngle() == 360.0)
          g2.draw((Shape) new Line2D.Double(((RectangularShape) ellipseDistortion).getMaxX(), ((RectangularShape) ellipseDistortion).getCenterY(), ((RectangularShape) ellipseDistortion).getMaxX(), ((RectangularShape) ellipseDistortion).getCenterY() + num1));
        g2.setStroke(stroke);
      }
      this.PaintFace(g2, s5, key, Face.Bottom, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[3], pointsFrom[2]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[3], pointsTo[2]));
        Arc2D.Double double2 = new Arc2D.Double(Arc2D.OPEN);
        Rectangle2D frame = ellipseDistortion.getFrame();
        double2.setFrame(new Rectangle2D.Double(frame.getX(), frame.getY() + num1, frame.getWidth(), frame.getHeight()));
        double2.setAngles(pointsFrom[3], pointsTo[3]);
        g2.draw(double2);
        g2.setStroke(stroke);
      }
      // Left-side pieces paint the start cut first and right-side pieces the end cut first, so the
      // cut nearer the centre line ends up on top.
      if (slice.IsLeftHalf())
      {
        if (!slice.HasStartDivider())
          this.PaintFace(g2, s1, key, Face.Left, null, null);
        if (!slice.HasEndDivider())
          this.PaintFace(g2, s2, key, Face.Right, null, null);
      }
      else
      {
        if (!slice.HasEndDivider())
          this.PaintFace(g2, s2, key, Face.Right, null, null);
        if (!slice.HasStartDivider())
          this.PaintFace(g2, s1, key, Face.Left, null, null);
      }
      this.PaintFace(g2, area2, key, Face.Front, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[1], pointsFrom[2]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[1], pointsTo[2]));
        Arc2D.Double double3 = new Arc2D.Double(Arc2D.OPEN);
        double3.setFrame(pieArea.getFrame());
        double3.setAngles(pointsFrom[2], pointsTo[2]);
        g2.draw(double3);
        if ((double) slice.GetStartAngle() == 180.0)
          g2.draw((Shape) new Line2D.Double(((RectangularShape) ellipseArea).getMinX(), ((RectangularShape) ellipseArea).getCenterY(), ((RectangularShape) ellipseArea).getMinX(), ((RectangularShape) ellipseArea).getCenterY() + num1));
        if ((double) slice.GetEndAngle() == 360.0)
          g2.draw((Shape) new Line2D.Double(((RectangularShape) ellipseArea).getMaxX(), ((RectangularShape) ellipseArea).getCenterY(), ((RectangularShape) ellipseArea).getMaxX(), ((RectangularShape) ellipseArea).getCenterY() + num1));
        g2.setStroke(stroke);
      }
      if (slice.HasEndDivider() || slice.HasStartDivider())
      {
        PieSectionSegment parent = slice.GetParentSection();
        Point2D[] pointsFrom1 = this.SectionCorners(parent.GetStartAngle(), true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
        Point2D[] pointsTo1 = this.SectionCorners(parent.GetEndAngle(), true, ellipseArea, ellipseDistortion, pieArea, pieDistortion);
        startPoint = pointsFrom1[2];
        endPoint = pointsTo1[2];
      }
      this.PaintFace(g2, area1, key, Face.Top, startPoint, endPoint);
      if (num != 0)
      {
        g2.setPaint(nextOutlinePaint);
        g2.setStroke(outlineStroke);
        Arc2D.Double double4 = new Arc2D.Double(Arc2D.OPEN);
        double4.setFrame(ellipseDistortion.getFrame());
        double4.setAngles(pointsFrom[0], pointsTo[0]);
        Arc2D.Double double5 = new Arc2D.Double(Arc2D.OPEN);
        double5.setFrame(ellipseArea.getFrame());
        double5.setAngles(pointsFrom[1], pointsTo[1]);
        g2.draw(double4);
        g2.draw(double5);
        if (!slice.HasStartDivider())
          g2.draw(new Line2D.Double(pointsFrom[0], pointsFrom[1]));
        if (!slice.HasEndDivider())
          g2.draw(new Line2D.Double(pointsTo[0], pointsTo[1]));
        g2.setStroke(stroke);
      }
      if (pd1 == null)
        return;
      g2.translate(-pd1.getX(), -pd1.getY());
    }

    /// <summary>
    /// Adds 1 to odd values so that halving the sizes in drawPie with integer division stays exact;
    /// -3 becomes -2 as well.
    /// </summary>
    private int RoundUpToEven(int i)
    {
      int num = i & 1;
      return i + num;
    }

    /// <summary>
    /// Controls the centre total in DrawLabels; subclasses can override.
    /// </summary>
    public virtual bool IsCenterLabelVisible() => false;

    public virtual StandardDoughnutPainter GetDoughnutPainter() => this.doughnutPainter;

    /// <summary>
    /// Computes the doughnut geometry for area and draws it centred there, returning without
    /// drawing when either side is under 50.
    /// </summary>
    protected override void drawPie(
      Graphics2D g,
      Rectangle2D area,
      PlotRenderingInfo info)
    {
      if (java.lang.Math.min(area.getWidth(), area.getHeight()) < 50.0)
        return;
      // Fraction of the width kept free for labels: label gap, maximum label width and link
      // margin, or nothing without a label generator.
      double num1 = this.getLabelGenerator() != null ? this.getLabelGap() + this.getMaximumLabelWidth() + this.getLabelLinkMargin() : 0.0;
      int num2 = ByteCodeHelper.d2i((area.getWidth() * (1.0 - (double) this.getInteriorGap() - num1)));
      int num3 = ByteCodeHelper.d2i((area.getHeight() * (1.0 - (double) this.getInteriorGap())));
      int num4 = ByteCodeHelper.d2i(area.getCenterX());
      int num5 = ByteCodeHelper.d2i(area.getCenterY());
      int num6 = num2;
      // Caps the width so the outer height, 60% of the width, still fits. Example: a width of 450
      // and height of 225 give 225 < 292.5, so the width becomes 346.
      if (num3 < num6 * 0.65)
        num6 = ByteCodeHelper.d2i(num3 / 0.65);
      // From a width of 400: outer height 240, inner width 280, inner height 168, and depth 34% of
      // (240 - 168) = 24.48, truncated to 24.
      int s1 = ByteCodeHelper.d2i(this.Percent(num6, 60.0));
      int s2 = ByteCodeHelper.d2i(this.Percent(num6, 70.0));
      int s3 = ByteCodeHelper.d2i(this.Percent(s1, 70.0));
      int s4 = ByteCodeHelper.d2i(this.Percent(s1 - s3, 34.0));
      int i1 = this.RoundUpToEven(num4);
      int i2 = this.RoundUpToEven(num5);
      int Width1 = this.RoundUpToEven(num6);
      int Height1 = this.RoundUpToEven(s1);
      int Width2 = this.RoundUpToEven(s2);
      int Height2 = this.RoundUpToEven(s3);
      int i = this.RoundUpToEven(s4);
      // The origin moves to the centre and up by half the depth, so the ring and its lowered copy
      // are centred together vertically.
      g.translate(i1, i2 - i / 2);
      Rectangle2D bounds2D = area.getBounds2D();
      // area is re-expressed in the new coordinates and restored from bounds2D after drawing.
      area.setFrame(-bounds2D.getWidth() / 2.0, ((double) -bounds2D.getHeight() + i) / 2.0, bounds2D.getWidth(), bounds2D.getHeight());
      Ellipse2D.Double pieArea = new Ellipse2D.Double(-Width1 / 2, -Height1 / 2, Width1, Height1);
      Ellipse2D.Double pieDistortion = new Ellipse2D.Double(-Width2 / 2, -Height2 / 2, Width2, Height2);
      Rectangle2D.Double rectangle2D1 = new Rectangle2D.Double(-Width1 / 2, -Height1 / 2 + i, Width1, Height1);
      Rectangle2D.Double rectangle2D2 = new Rectangle2D.Double(-Width2 / 2, -Height2 / 2 + i, Width2, Height2);
      // Lower half (180..360) of the lowered outer ellipse and upper half (0..180) of the lowered
      // inner ellipse. These are passed as the pieArea and pieDistortion arcs.
      Arc2D.Double double1 = new Arc2D.Double(rectangle2D1, 180.0, 180.0, Arc2D.OPEN);
      Arc2D.Double double2 = new Arc2D.Double(rectangle2D2, 0.0, 180.0, Arc2D.OPEN);
      this.DrawSections(g, pieArea, pieDistortion, double1, double2, area);
      // Reverses the translation so the caller's graphics state is unchanged.
      g.translate(-i1, -i2 + i / 2);
      area.setFrame(bounds2D);
    }

    public virtual void SetDoughnutPainter(StandardDoughnutPainter doughnutPainter)
    {
      if (doughnutPainter == null)
      {
        string msg = "Parameter 'painter' is null";
        throw new IllegalArgumentException(msg);
      }
      this.doughnutPainter = doughnutPainter;
    }

    /// <summary>
    /// An angular span of one slice, or a piece of it, in degrees, with its item key. half is 0 for
    /// an unsplit slice, 1 for a back piece (0..180) and 2 for a front piece (180..360).
    /// </summary>
    public class PieSectionSegment : Object, Comparable
    {
      private double startAngle;
      private double endAngle;
      private System.IComparable key;
      private PieSectionSegment parentSection;
      private int half;
      /// <summary>
      /// 0 for no divider, 1 for a cut at the start, 2 for a cut at the end, 3 for both.
      /// </summary>
      private int dividers;

      internal PieSectionSegment(double from, double to, System.IComparable key)
      : this(from, to, 0, (PieSectionSegment) null, key)
      {
      }

      /// <summary>
      /// Cuts a slice at every multiple of 180 it crosses and marks each cut side with a divider.
      /// Example: 342..450 gives [342,360] with an end divider and [0,90] with a start divider.
      /// 90..450 (a full ring) gives [90,180], [180,360] with both, and [0,90].
      /// </summary>
      public static ArrayList SplitAcrossQuadrants(PieSectionSegment slice)
      {
        ArrayList arrayList = new ArrayList(1);
        System.IComparable key = slice.GetKey();
        double num1 = (double) slice.GetStartAngle();
        double num2 = (double) slice.GetEndAngle();
        // A slice starting in the back half: kept whole if it ends by 180, otherwise cut at 180
        // and again at 360 if needed.
        if (num1 < 180.0)
        {
          if (num2 <= 180.0)
          {
            arrayList.add(new PieSectionSegment(num1, num2, 1, slice, key));
          }
          else
          {
            PieSectionSegment segment1 = new PieSectionSegment(num1, 180.0, 1, slice, key);
            segment1.AddDivider(2);
            arrayList.add(segment1);
            if (num2 <= 360.0)
            {
              PieSectionSegment segment2 = new PieSectionSegment(180.0, num2, 2, slice, key);
              segment2.AddDivider(1);
              arrayList.add(segment2);
            }
            else
            {
              PieSectionSegment segment2 = new PieSectionSegment(180.0, 360.0, 2, slice, key);
              segment2.AddDivider(3);
              PieSectionSegment segment3 = new PieSectionSegment(0.0, num2 - 360.0, 1, slice, key);
              segment3.AddDivider(1);
              arrayList.add(segment2);
              arrayList.add(segment3);
            }
          }
        }
        else if (num2 <= 360.0)
        {
          arrayList.add(new PieSectionSegment(num1, num2, 2, slice, key));
        }
        else
        {
          // A front-half slice running past 360 is cut there; the wrapped part continues from 0,
          // and is cut again at 180 when it ends past 540.
          PieSectionSegment segment1 = new PieSectionSegment(num1, 360.0, 2, slice, key);
          segment1.AddDivider(2);
          arrayList.add(segment1);
          if (num2 <= 540.0)
          {
            PieSectionSegment segment2 = new PieSectionSegment(0.0, num2 - 360.0, 1, slice, key);
            segment2.AddDivider(1);
            arrayList.add(segment2);
          }
          else
          {
            PieSectionSegment segment2 = new PieSectionSegment(0.0, 180.0, 1, slice, key);
            segment2.AddDivider(3);
            PieSectionSegment segment3 = new PieSectionSegment(180.0, num2 - 360.0, 2, slice, key);
            segment3.AddDivider(1);
            arrayList.add(segment2);
            arrayList.add(segment3);
          }
        }
        return arrayList;
      }

      public virtual double GetStartAngle() => this.startAngle;

      public virtual double GetEndAngle() => this.endAngle;

      public virtual bool IsBackHalf() => this.half == 1;

      public virtual System.IComparable GetKey() => this.key;

      /// <summary>
      /// Average of start and end, brought under 360. Example: 342..450 gives 396, reported as 36.
      /// </summary>
      public virtual double GetMidAngle()
      {
        double num = (double) ((this.GetEndAngle() + this.GetStartAngle()) / 2.0);
        return num < 360.0 ? num : num - 360.0;
      }

      public virtual bool IsRightHalf() => !this.IsLeftHalf();

      /// <summary>
      /// Strictly between 90 and 270; a mid-angle of exactly 90 or 270 counts as right.
      /// </summary>
      public virtual bool IsLeftHalf()
      {
        double midAngle = this.GetMidAngle();
        return 90.0 < midAngle && midAngle < 270.0;
      }

      public virtual PieSectionSegment GetParentSection() => this.parentSection;

      public virtual bool HasStartDivider() => this.dividers == 1 || this.dividers == 3;

      public virtual bool HasEndDivider() => this.dividers == 2 || this.dividers == 3;

      /// <summary>
      /// Requires 0 &lt;= from &lt; to &lt;= 720, half between 0 and 2 and a non-null key, and
      /// throws IllegalArgumentException otherwise. A span starting at 360 or more is shifted down
      /// by 360 as a whole.
      /// </summary>
      internal PieSectionSegment(double from, double to, int half, PieSectionSegment parent, System.IComparable key)
      {
        this.half = 0;
        this.dividers = 0;
        if ((double) from < 0.0 || (double) to > 720.0 || (double) to <= (double) from)
        {
          string msg = "not meet requirements: 0.0 <= from < to <= 360.0 !";
          throw new IllegalArgumentException(msg);
        }
        if (half < 0 || half > 2)
        {
          string msg = new java.lang.StringBuilder().append("illegal state ").append(half).append(" !").toString();
          throw new IllegalArgumentException(msg);
        }
        if (key == null)
        {
          string msg = "The item key is null";
          throw new IllegalArgumentException(msg);
        }
        if ((double) from >= 360.0)
        {
          from -= 360.0;
          to -= 360.0;
        }
        this.startAngle = (double) from;
        this.endAngle = (double) to;
        this.half = half;
        this.parentSection = parent;
        this.key = key;
      }

      /// <summary>
      /// Combines dividers: once 3, the value stays 3. Adding 1 to 2 or 2 to 1 gives 3. Any other
      /// value replaces the current one, and anything outside 0..3 throws.
      /// </summary>
      public virtual void AddDivider(int divider)
      {
        if (divider < 0 || divider > 3)
        {
          string msg = new java.lang.StringBuilder().append("illegal divider ").append(divider).append(" !").toString();
          throw new IllegalArgumentException(msg);
        }
        if (this.dividers == 3)
          return;
        if (divider == 1 && this.dividers == 2)
          this.dividers = 3;
        else if (divider == 2 && this.dividers == 1)
          this.dividers = 3;
        else
          this.dividers = divider;
      }

      /// <summary>
      /// Orders pieces for drawing so that those nearer the viewer sort later and are painted over
      /// the rest. Only this piece's half selects the rule, so both pieces must be in the same
      /// half, as DrawSections ensures.
      /// </summary>
      public virtual int compareTo(object o)
      {
        PieSectionSegment other = (PieSectionSegment) o;
        double num1;
        double num2;
        if (this.IsBackHalf())
        {
          // Back half: distance from 90 degrees, measured from the nearer edge; a piece straddling
          // 90 gets a negative value and is drawn first.
          num1 = !(this.endAngle <= 90.0) ? this.startAngle - 90.0 : 90.0 - this.endAngle;
          num2 = !(other.GetEndAngle() <= 90.0) ? other.GetStartAngle() - 90.0 : 90.0 - other.GetEndAngle();
        }
        else
        {
          // Front half: the larger of the two distances is used. A piece below 270 measures start
          // - 180, one above measures 360 - end, so [250,270] (70) sorts after [180,200] (0).
          double num3 = !(this.endAngle <= 270.0) ? 360.0 - this.endAngle : this.startAngle - 180.0;
          double num4 = !(this.startAngle <= 270.0) ? 360.0 - this.endAngle : this.startAngle - 180.0;
          num1 = java.lang.Math.max(num3, num4);
          double num5 = !(other.GetEndAngle() <= 270.0) ? 360.0 - other.GetEndAngle() : other.GetStartAngle() - 180.0;
          double num6 = !(other.startAngle <= 270.0) ? 360.0 - other.endAngle : other.startAngle - 180.0;
          num2 = java.lang.Math.max(num5, num6);
        }
        return java.lang.Double.compare(num1, num2);
      }

      /// <summary>
      /// Lets .NET sorting use the same ordering as compareTo.
      /// </summary>
      int System.IComparable.CompareTo(object d) => this.compareTo(d);
    }
  }
}
