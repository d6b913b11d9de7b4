/*
 * Draws a cross-tab into an offscreen buffered graphics that is queued on the document controller
 * as one draw command, and collects grid lines by format so each format is painted in a single
 * pass. BeginCrosstab creates the graphics. RenderCrossTab configures it and hands it to the
 * queued command, DrawGridLine adds geometry to per-format paths, and EndSummary paints those
 * paths, disposes the graphics and empties the map. Because the graphics field and the paths map
 * are shared across these calls, BeginCrosstab must come before any drawing and EndSummary after
 * the last grid line.
 */
#nullable disable
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.graphics.buffered;
using cytanor.lib.util;
using cytanor.report.renderer.doc.controller;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
    [SourceFile("SourceFile")]
    public class CrossTabGridRenderer : Object, ICrossTabGridController
    {
        private DocumentController controller;
        private BufferedGraphics2D graphics;
        /// <summary>
        /// One accumulated path per grid-line format; lines whose format keys are equal share a
        /// path, and the map is cleared only in EndSummary.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/HashMap<Lcom/solrivik/report/CrossTabGridLineFormat;Ljava/awt/geom/Gene" +
 "ralPath;>;")]
        private HashMap paths;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 66, 233, 58, 236, 71, 104 })]
        internal CrossTabGridRenderer(DocumentController controller) : base()
        {
          this.paths = new HashMap();
          this.controller = controller;
        }

        /// <summary>
        /// Builds the outline stroke for a stroked grid line with butt caps and miter joins. Style
        /// 3 dashes with dash and gap each five times the width, so width 2 gives 10 on and 10 off.
        /// Style 4 uses one entry equal to the width, giving dots as long as their gaps. Style 2
        /// and every other style give a solid stroke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 76, 66, 159, 0, 127, 1, 123, 131, 114, 
        123, 131, 112, 131, 176 })]
        private static Stroke CreateStroke(CrossTabGridLineFormat ctglf)
        {
          switch (ctglf.style)
          {
            case 3:
              float[] dashes = new float[2]
              {
                5 * ctglf.width,
                5 * ctglf.width
              };
              return new BasicStroke(ctglf.width, 0, 0, 10f, dashes, 0.0f);
            case 4:
              float[] dots = new float[1]{ ctglf.width };
              return new BasicStroke(ctglf.width, 0, 0, 10f, dots, 0.0f);
            case 2:
              return new BasicStroke(ctglf.width, 0, 0);
            default:
              return new BasicStroke(ctglf.width, 0, 0);
          }
        }

        /// <summary>
        /// Styles 1 and 2 are drawn as filled bands one line width thick; every other style is
        /// stroked as a line.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 121, 66, 179, 131 })]
        private static bool IsFilledStyle(int style)
        {
            int value = style;
            if (style == 1)
            {
                return true;
            }

            if (value == 2)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 124, 162, 122 })]
        public virtual void RenderElement([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] Element e) /*throws ReportException*/
        {
            controller.RenderElement(ElementRenderer.getElementState(e), e.getHeight(), null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 118, 130, 104, 136, 99, 111, 163, 168, 100, 
        100, 122, 100, 159, 26, 191, 24, 116, 101, 104, 144, 132, 100, 159, 
        6, 159, 4, 107, 99, 170, 104, 102, 100, 159, 16, 159, 14, 140 })]
        public virtual void DrawGridLine(Line2D ld, CrossTabGridLineFormat ctglf)
        {
          // Nothing is drawn here: the caller's Line2D is changed in place, and geometry is added
          // to the path for this format, which is painted in EndSummary.
          int style = ctglf.style;
          int width = ctglf.width;
          int horizontal = 0;
          // Only exactly equal y ends count as horizontal; anything else, a diagonal included, is
          // handled as vertical.
          if (ld.getY1() == ld.getY2())
            ++horizontal;
          int filled = CrossTabGridRenderer.IsFilledStyle(style) ? 1 : 0;
          int shiftX = 0;
          int shiftY = 0;
          int halfWidth;
          // Stroked lines are moved half their width down if horizontal or right if vertical,
          // truncated to an int, so width 3 moves by 1. Filled styles are not moved, because their
          // band starts at the original edge.
          if (filled == 0)
          {
            double num = 0.5 * width;
            halfWidth = ByteCodeHelper.d2i(num);
          }
          else
            halfWidth = 0;
          if (horizontal != 0)
            ld.setLine(ld.getX1() + shiftX, ld.getY1() + halfWidth + shiftY, ld.getX2() + shiftX, ld.getY2() + halfWidth + shiftY);
          else
            ld.setLine(ld.getX1() + shiftX + halfWidth, ld.getY1() + shiftY, ld.getX2() + halfWidth + shiftX, ld.getY2() + shiftY);
          GeneralPath path = (GeneralPath) this.paths.get(ctglf);
          if (path == null)
          {
            path = new GeneralPath();
            this.paths.put(ctglf, path);
          }
          // Filled styles add a rectangle one width thick, whose length is the end coordinate
          // minus the start coordinate.
          if (filled != 0)
          {
            Rectangle2D.Double rect;
            if (horizontal != 0)
            {
              double x1 = ld.getX1();
              double y1 = ld.getY1();
              double num1 = ld.getX2() - ld.getX1();
              double num2 = width;
              rect = new Rectangle2D.Double(x1, y1, num1, num2);
            }
            else
            {
              double x1 = ld.getX1();
              double y1 = ld.getY1();
              double num1 = width;
              double num2 = ld.getY2() - ld.getY1();
              rect = new Rectangle2D.Double(x1, y1, num1, num2);
            }
            path.append(rect, false);
          }
          else
            path.append(ld, false);
          // Only style 2 goes on from here. It adds a second band of the same thickness two widths
          // further down or right, leaving a one-width gap (width 1 at y 10 gives bands at 10 and
          // 12), and it also appends the line itself.
          if (style != 2)
            return;
          int gap = 2 * width;
          if (horizontal != 0)
            path.append(new Rectangle2D.Double(ld.getX1(), ld.getY1() + gap, ld.getX2() - ld.getX1(), width), false);
          else
            path.append(new Rectangle2D.Double(ld.getX1() + gap, ld.getY1(), width, ld.getY2() - ld.getY1()), false);
          path.append(ld, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 105, 162, 104, 101, 162, 106, 105, 105, 134, 
        136, 159, 1, 124, 108, 127, 8, 134, 125, 108, 127, 10, 166, 105, 
        105, 159, 34, 105, 106, 147, 122, 134, 127, 1, 131, 127, 2, 131, 
        127, 2, 131, 214, 106, 106, 4, 131, 227, 18, 234, 113 })]
        public virtual void DrawDescription(CrossTabDescriptionSection ctds, int sectionHeight, Adornment adornment, int offsetX, int offsetY) /*throws ReportException*/
        {
          // Each element is first made unable to grow. Lines and boxes are drawn straight through
          // the controller at absolute positions, while other types are shifted by the offsets,
          // measured or painted, and shifted back.
          int reportElementsCount = ctds.getReportElementsCount();
          if (reportElementsCount <= 0)
            return;
          for (int index = 0; index < reportElementsCount; ++index)
          {
            Element reportElement = ctds.getReportElement(index);
            if (!GeneralPropertyFormulas.IsSuppressed(reportElement))
            {
              reportElement.setCanGrow(false);
              switch (reportElement.getType())
              {
                case Element.LINE:
                  // The absolute y adds the element's y, offsetY and the parent section's y, but x
                  // adds only offsetX: element y 5, offsetY 100 and section y 20 start the line at
                  // 125.
                  int num1 = reportElement.getY() + offsetY + ((Section) reportElement.getParent()).getY();
                  int num2 = reportElement.getX() + offsetX;
                  this.controller.DrawLine(num2, num1, num2 + reportElement.getWidth(), num1 + reportElement.getHeight(), (Line) reportElement, false);
                  break;
                case Element.BOX:
                  int num3 = reportElement.getY() + offsetY + ((Section) reportElement.getParent()).getY();
                  int num4 = reportElement.getX() + offsetX;
                  this.controller.DrawLineElement(num4, num3, num4 + reportElement.getWidth(), num3 + reportElement.getHeight(), (AbstractLineElement) (Box) reportElement, false);
                  break;
                default:
                  // The finally block undoes both moves even when a ReportException is thrown, so
                  // the element keeps its original position.
                  try
                  {
                    ReportHelpers.MoveHorizontal(reportElement, offsetX);
                    ReportHelpers.MoveVertical(reportElement, offsetY);
                    switch(reportElement.getType())
                    {
                      case Element.TEXT:
                        Text text = (Text) reportElement;
                        // An empty text gets one paragraph holding an empty part, so the
                        // measurement has something to lay out.
                        if (text.getParagraphCount() == 0)
                          text.addParagraph().addTextPart("");
                        this.controller.MeasureText((cytanor.report.renderer.@base.TextRenderer) ElementRenderer.getElementState(text), sectionHeight);
                        break;
                      case Element.FIELD:
                        // The element has already been moved, so its y here includes offsetY, and
                        // the height passed on is the section height minus that shifted y.
                        this.controller.MeasureFieldElement((cytanor.report.renderer.@base.FieldFormatter) ElementRenderer.getElementState(reportElement), sectionHeight - reportElement.getY());
                        break;
                      case Element.PICTURE:
                        this.controller.MeasureElement(new cytanor.report.renderer.@base.PictureElementState(null, (Picture) reportElement), sectionHeight - reportElement.getY());
                        break;
                      case Element.DATABASE_PICTURE:
                        this.controller.ArrangeContent(new cytanor.report.renderer.@base.PictureElementState(null, (DatabasePicture) reportElement), sectionHeight - reportElement.getY());
                        break;
                      case Element.JAVABEAN:
                         this.controller.PaintBean((JavaBean) reportElement);
                         break;
                    }
                  }
                  finally
                  {
                    ReportHelpers.MoveHorizontal(reportElement, -offsetX);
                    ReportHelpers.MoveVertical(reportElement, -offsetY);
                  }
                  break;
              }
            }
          }
        }

        /// <summary>
        /// Fills directly on the buffered graphics, which only BeginCrosstab creates, so
        /// BeginCrosstab has to have run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 89, 66, 114, 111 })]
        public virtual void DrawShape(Shape s, int color)
        {
            graphics.setColor(ColorUtils.toJavaColor(color));
            graphics.fill(s);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 87, 98, 114, 126, 118, 112, 105, 105, 127, 
        2, 141 })]
        public virtual int RenderCrossTab(int x, int y, int width, int height, [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] CrossTab ct) /*throws ReportException*/
        {
            // The returned value is the bordered bottom minus y, which is the height the cross-tab
            // uses: y 100 with a bottom of 350 returns 250.
            int bottom = controller.ComputeBorderedHeight(ct, y, height);
            // This graphics instance is configured here and also given to the queued command;
            // shapes and grid paths drawn later, up to EndSummary, go into it.
            graphics.scale(0.06666666666666667, 0.06666666666666667);
            graphics.setDeviceClip(new Rectangle(x, y, width, height));
            graphics.translate(-x, -y);
            string url = GeneralPropertyFormulas.GetHyperlinkUrl(ct);
            string toolTip = GeneralPropertyFormulas.GetToolTipText(ct);
            ElementDrawCommand command = new ElementDrawCommand(x, y, width, height, controller.GetBorderInfo(ct), graphics, url, toolTip);
            controller.AddCommand(command);
            return bottom - y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 83, 130, 124 })]
        public virtual void BeginCrosstab()
        {
          // The static setup of the buffered graphics class is ensured before an instance is
          // built, and each cross-tab gets a fresh graphics that replaces any earlier one.
          BufferedGraphics2D.EnsureStaticInit();
          graphics = new BufferedGraphics2D(controller.getCapabilities());
        }

        [LineNumberTable(247)]
        public virtual void EndCrosstab()
        {
        }

        [LineNumberTable(255)]
        public virtual void BeginSummary()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 70, 66, 127, 10, 109, 141, 151, 100, 153, 
        105, 110, 151, 102, 108, 110 })]
        public virtual void EndSummary()
        {
            // HashMap iteration order is unspecified, so the order in which formats paint over
            // each other is not fixed.
            Iterator entries = paths.entrySet().iterator();
            while (true)
            {
                if (!entries.hasNext())
                {
                    break;
                }
                Map.Entry entry = (Map.Entry) entries.next();
                CrossTabGridLineFormat format = (CrossTabGridLineFormat) entry.getKey();
                int filled = CrossTabGridRenderer.IsFilledStyle(format.style) ? 1 : 0;
                graphics.setColor(ColorUtils.toJavaColor(format.color));
                // Only non-filled styles reach CreateStroke, so its style 2 branch is never taken
                // from here.
                if (filled != 0)
                    graphics.fill((Shape) entry.getValue());
                else
                {
                    Stroke stroke = CrossTabGridRenderer.CreateStroke(format);
                    graphics.setStroke(stroke);
                    graphics.draw((Shape) entry.getValue());
                }
            }
            // After these two calls the graphics cannot be used until BeginCrosstab creates a new
            // one, and the next cross-tab starts with no paths.
            graphics.dispose();
            paths.clear();
        }
    }
}
