/*
 * Flattens the look of bar charts. Applying the theme to a chart takes its plot and, for category
 * or XY plots, turns off shadows and gradient fills on every bar renderer and gives each a plain
 * bar painter. The public apply method checks the chart and hands its plot to the private per-plot
 * routine. Other plot and renderer kinds are left untouched.
 */
using java.lang;

namespace cytanor.report.chart
{
    public class RendererStyleTheme : java.lang.Object, cytanor.jfree.chart.ChartTheme
    {

        /// <summary>
        /// Renderer slots are walked by index from zero up to the plot's renderer count. An empty
        /// slot fails the type test and is skipped, so a plot with three slots where slot 1 is
        /// unset restyles only slots 0 and 2.
        /// </summary>
        private void ApplyToPlot(cytanor.jfree.chart.plot.Plot plot)
        {
            if (plot == null)
            {
                string message = "Null 'plot' argument.";
                throw new IllegalArgumentException(message);
            }
            if (plot is cytanor.jfree.chart.plot.CategoryPlot)
            {
                cytanor.jfree.chart.plot.CategoryPlot categoryPlot = (cytanor.jfree.chart.plot.CategoryPlot)plot;
                int rendererCount = categoryPlot.getRendererCount();
                int index = 0;
                while (true)
                {
                    if (index >= rendererCount)
                    {
                        break;
                    }
                    cytanor.jfree.chart.renderer.category.CategoryItemRenderer renderer = categoryPlot.getRenderer(index);
                    if (renderer is cytanor.jfree.chart.renderer.category.BarRenderer)
                    {
                        cytanor.jfree.chart.renderer.category.BarRenderer barRenderer = (cytanor.jfree.chart.renderer.category.BarRenderer)renderer;
                        barRenderer.setShadowVisible(false);
                        barRenderer.setGradientPaintTransformer(null);
                        barRenderer.setBarPainter(new cytanor.jfree.chart.renderer.category.StandardBarPainter());
                        // The 3D subclass also passes the bar test above, so its plain painter is
                        // replaced here with the 3D painter. The order of these two steps decides
                        // which painter it keeps.
                        if (barRenderer is cytanor.jfree.chart.renderer.category.BarRenderer3D)
                        {
                            barRenderer.setBarPainter(new cytanor.jfree.chart.renderer.category.StandardBarPainter3D());
                        }
                    }
                    index++;
                }
            }

            else

                if (plot is cytanor.jfree.chart.plot.XYPlot)
                {
                    cytanor.jfree.chart.plot.XYPlot xyPlot = (cytanor.jfree.chart.plot.XYPlot)plot;
                    int rendererCount = xyPlot.getRendererCount();
                    int index = 0;
                    while (true)
                    {
                        if (index >= rendererCount)
                        {
                            break;
                        }
                        cytanor.jfree.chart.renderer.xy.XYItemRenderer renderer = xyPlot.getRenderer(index);
                        // Only XY bar renderers are restyled. Line, scatter and other XY renderers
                        // on the same plot keep their own settings.
                        if (renderer is cytanor.jfree.chart.renderer.xy.XYBarRenderer)
                        {
                            cytanor.jfree.chart.renderer.xy.XYBarRenderer xyBarRenderer = (cytanor.jfree.chart.renderer.xy.XYBarRenderer)renderer;
                            xyBarRenderer.setShadowVisible(false);
                            xyBarRenderer.setGradientPaintTransformer(null);
                            xyBarRenderer.setBarPainter(new cytanor.jfree.chart.renderer.xy.StandardXYBarPainter());
                        }
                        index++;
                    }
                }
        }

        public RendererStyleTheme()
        {
        }

        public virtual void apply(cytanor.jfree.chart.JFreeChart chart)
        {
            if (chart == null)
            {
                string message = "Null 'chart' argument.";
                throw new IllegalArgumentException(message);
            }
            cytanor.jfree.chart.plot.Plot plot = chart.getPlot();
            // A chart without a plot is left as it is rather than raising, unlike a null chart.
            if (plot != null)
            {
                this.ApplyToPlot(plot);
            }
        }

    }

}
