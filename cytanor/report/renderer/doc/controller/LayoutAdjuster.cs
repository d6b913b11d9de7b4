/*
 * Rounds report geometry to a 15-unit grid. SnapAllSections walks the sections in order, and
 * SnapSection snaps each element's y, height and row index. Cross-tabs are handed to SnapCrossTab,
 * which snaps the cross-tab's y, cell margins and grid line widths, and snaps header heights
 * through SnapHeaders. Every value passes through SnapToGrid, and each section ends up at least as
 * tall as the lowest snapped element bottom it contains.
 */
using System.Runtime.CompilerServices;
using cytanor.@report;
using IKVM.Attributes;
using java.util;
namespace cytanor.report.renderer.doc.controller
{
    [SourceFile("SourceFile")]
    public class LayoutAdjuster : java.lang.Object
    {
        [LineNumberTable(new byte[]
            {159, 137, 162, 104, 110, 50, 167})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SnapAllSections(ReportBase report)
        {
            ArrayList sections = report.GetSections();
            int i = 0;
            int size = sections.size();
            while (i < size)
            {
                object obj = sections.get(i);
                SnapSection((Section) obj);
                i++;
            }
        }
    
        [LineNumberTable(new byte[]
            {159, 124, 162, 104, 104, 101, 138, 159, 17})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int SnapY(Element element)
        {
            // Returns the snapped y even when it is negative; in that case the element keeps its
            // old y, but the caller still gets the negative value.
            int y = element.getY();
            int y2 = SnapToGrid(y);
            if (y2 >= 0)
            {
                element.setY(y2);
            }
            else
            {
                BaseUtils.error(new java.lang.StringBuilder().append("Element y < 0: ").append(y2).append(" - ").append(element).toString());
            }
            return y2;
        }
    
        [LineNumberTable(new byte[]
            {
                159, 112, 66, 111, 105, 104, 105, 136, 104, 105,
                102, 233, 55, 234, 76
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SnapHeaders(CrossTabHeaderList headers)
        {
            int i = 0;
            while (i < headers.size())
            {
                CrossTabHeader crossTabHeader = headers.get(i);
                // A header with no field element falls back to its text element, so one element
                // per header has its height resized.
                Element fieldElement = crossTabHeader.getFieldElement();
                if (fieldElement == null)
                {
                    fieldElement = crossTabHeader.getText();
                }
                int height = fieldElement.getHeight();
                int height2 = SnapToGrid(height);
                // Unlike SnapY and SnapSection, a negative snapped height is skipped here without
                // any error report.
                if (height2 >= 0)
                {
                    fieldElement.setHeight(height2);
                }
                i++;
            }
        }
    
        [LineNumberTable(91)]
        private static int SnapToGrid(int value)
        {
            // Rounds to the nearest multiple of 15, with ties going up: 22 gives 29/15=1, so 15,
            // and 23 gives 30/15=2, so 30. Integer division truncates toward zero, so inputs from
            // -21 to 7 all give 0, and only values of -22 or less come out negative.
            return (value + 7) / 15 * 15;
        }
    
        [LineNumberTable(new byte[]
            {159, 118, 162, 104, 104, 104, 146, 104, 104, 101,
                18, 231, 69, 108, 108, 106
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SnapCrossTab(CrossTab crossTab)
        {
            // The snapping steps run between the enable and disable calls, so the cross-tab is
            // left disabled afterwards whatever its earlier state was.
            ReportHelpers.SetCrossTabEnabled(crossTab, true);
            SnapY(crossTab);
            CrossTabOptions options = crossTab.getOptions();
            options.setCellMarginsY(SnapToGrid(options.getCellMarginsY()));
            CrossTabGridLineFormat[] crossTabGridLineFormat = crossTab.getCrossTabGridLineFormat();
            int i = 0;
            while (i < crossTabGridLineFormat.Length)
            {
                CrossTabGridLineFormat crossTabGridLineFormat2 = crossTabGridLineFormat[i];
                // Grid line widths are rounded to the same 15-unit grid as positions and heights.
                crossTabGridLineFormat2.width = SnapToGrid(crossTabGridLineFormat2.width);
                i++;
            }
            SnapHeaders(crossTab.getRows());
            SnapHeaders(crossTab.getColumns());
            ReportHelpers.SetCrossTabEnabled(crossTab, false);
        }
    
        [LineNumberTable(new byte[]
            {159, 134, 130, 99, 99, 113, 106, 191, 4, 106,
                106, 114, 105, 131, 109, 134, 106, 135, 106, 106, 102, 106,
                143, 191, 19, 106, 239, 37, 234, 94, 122
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SnapSection(Section section)
        {
            int num = 0;
            // A multi-section line sets this flag for itself only; it is cleared for each element,
            // so only that line's height is skipped.
            bool isMultiSection = false;
            int i = 0;
            int reportElementsCount = section.getReportElementsCount();
            while (i < reportElementsCount)
            {
                isMultiSection = false;
                Element reportElement = section.getReportElement(i);
                // Type codes 37 and 38 are handled as line elements and 49 as a cross-tab; every
                // other type gets only the shared y, height and row-index steps.
                int type = reportElement.getType();
                if (type != 37 && type != 38)
                {
                    if (type == 49)
                    {
                        SnapCrossTab((CrossTab) reportElement);
                        // Cross-tabs skip the height, row-index and bottom-tracking steps below,
                        // so they never raise num.
                        i++;
                        continue;
                    }
                }
                else
                {
                    AbstractLineElement line = (AbstractLineElement) reportElement;
                    int y2 = line.getY2();
                    // The line's y2 is snapped here, and its y is snapped by the shared SnapY call
                    // below.
                    line.setY2(SnapToGrid(y2));
                    isMultiSection = line.isMultiSectionElement();
                }
                int y = SnapY(reportElement);
                if (!isMultiSection)
                {
                    int height = reportElement.getHeight();
                    int height2 = SnapToGrid(height);
                    if (height2 >= 0)
                    {
                        reportElement.setHeight(height2);
                        // num tracks the lowest snapped bottom: an element at y 30 whose height of
                        // 22 snaps to 15 contributes 45.
                        num = java.lang.Math.max(num, y + height2);
                    }
                    else
                    {
                        BaseUtils.error(new java.lang.StringBuilder().append("Element height < 0: ").append(height2).append(" - ").append(reportElement).toString());
                    }
                }
                int height3 = ReportRuntimeSupport.GetRowIndex(reportElement);
                // The row index is snapped like a coordinate, with no check for negative values.
                ReportRuntimeSupport.SetRowIndex(reportElement, SnapToGrid(height3));
                i++;
            }
            // The section keeps its own snapped height unless an element reaches further down; for
            // example, a snapped height of 60 and a bottom of 75 give 75.
            section.setHeight(java.lang.Math.max(num, SnapToGrid(section.getHeight())));
        }
    }
}
