// Stand-in for the relocated chart library's colour helpers (cytanor.jfree.chart.plot.PlotUtilities): lighter/darker shades of a colour paint.
using System;
using java.awt;

namespace cytanor.jfree.chart.plot
{
    public sealed partial class PlotUtilities : java.lang.Object
    {
        private PlotUtilities() { }
        private static Paint Shade(Paint p, double factor, bool brighter)
        {
            if (!(p is Color c)) return p;
            int r = c.getRed(), g = c.getGreen(), b = c.getBlue(), a = c.getAlpha();
            int F(int v) => brighter ? (int)Math.Min(255, Math.Round(v + (255 - v) * (1 - factor))) : (int)Math.Max(0, Math.Round(v * factor));
            return new Color(F(r), F(g), F(b), a);
        }
        public static Paint getBrighter(Paint paint) => Shade(paint, 0.7, true);
        public static Paint getDarker(Paint paint) => Shade(paint, 0.7, false);
        public static Paint getLessBrighter(Paint paint) => Shade(paint, 0.85, true);
        public static Paint getLessDarker(Paint paint) => Shade(paint, 0.85, false);
    }
}
