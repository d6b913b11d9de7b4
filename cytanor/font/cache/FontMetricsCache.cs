/*
 * Caches one FontMetrics per Font in a shared concurrent map and asks the default toolkit only on
 * a miss. Hits are served by a lock-free read, and misses are resolved under a lock on the map
 * itself.
 */
using System;

namespace cytanor.font.cache
{
    public class FontMetricsCache : global::java.lang.Object
    {
        private static global::java.util.Map _fonts;

        public static global::java.awt.FontMetrics getFontMetrics(global::java.awt.Font font)
        {
            global::java.awt.FontMetrics metrics = (global::java.awt.FontMetrics)_fonts.get(font);
            if (metrics == null)
            {
                global::java.util.Map obj;
                // A miss re-checks under the lock, so two threads missing on the same font compute
                // and store it only once. All misses share this single lock.
                System.Threading.Monitor.Enter(obj = global::cytanor.font.cache.FontMetricsCache._fonts);
                try
                {
                    metrics = (global::java.awt.FontMetrics)_fonts.get(font);
                    if (metrics == null)
                    {
                        metrics = global::java.awt.Toolkit.getDefaultToolkit().getFontMetrics(font);
                        _fonts.put(font, metrics);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(obj);
                }
            }
            return metrics;
        }

        static FontMetricsCache()
        {
            // ConcurrentHashMap rejects null keys, so a null font fails at the first get.
            global::cytanor.font.cache.FontMetricsCache._fonts = (global::java.util.Map)(object)new global::java.util.concurrent.ConcurrentHashMap(128);
        }

        internal FontMetricsCache() { }
    }
}
