/*
 * Provides pure static unit conversions that keep no state.
 */
namespace cytanor.report.util
{
    public class UnitConverter : java.lang.Object
    {
        /// <summary>
        /// There are 20 twips per point, so 240 twips gives 12.0.
        /// </summary>
        public static double TwipsToPoints(int i)
        {
            return i / 20.0;
        }

        /// <summary>
        /// The cast truncates toward zero, so 1.07 gives 16.
        /// </summary>
        public static int ScaleBy15(double d)
        {
            return (int)(d * 15.0);
        }

        public static int ScaleBy20(double d)
        {
            return (int)(d * 20.0);
        }

        internal UnitConverter()
        {
        }
    }
}
