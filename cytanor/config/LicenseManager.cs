/*
 * Keeps a process-wide list of license listeners and, when asked, gives each one the current
 * license on a common-pool thread. Callers register through the shared instance, and each
 * notification pass reads the license once and hands it to every listener in the order they were
 * added.
 */
using java.lang;
using java.util;
using java.util.concurrent;

namespace cytanor.config
{
    public class LicenseManager : java.lang.Object
    {
        private sealed class NotifyTask : Runnable
        {
            private readonly LicenseManager owner;

            public void run() { owner.notifyListeners(); }

            internal NotifyTask(LicenseManager c) { owner = c; }
        }

        private static readonly LicenseManager instance;

        /// <summary>
        /// A copy-on-write list lets listeners be added while a pass is iterating, without that
        /// pass seeing the change.
        /// </summary>
        private readonly CopyOnWriteArrayList listeners;

        internal virtual void notifyListenersAsync()
        {
            // Returns before any listener runs, so callers cannot assume listeners have been told
            // yet.
            ForkJoinPool.commonPool().execute((Runnable)(new NotifyTask(this)));
        }

        public static LicenseManager getInstance()
        {
            return instance;
        }

        public LicenseManager()
        {
            listeners = new CopyOnWriteArrayList();
        }

        private void notifyListeners()
        {
            // Read once so every listener in one pass gets the same value.
            LicenseInfo current = ConfigKeyParser.getCurrent();
            Iterator iterator = listeners.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                LicenseListener val = (LicenseListener)iterator.next();
                // An exception here ends the pass and skips later listeners.
                val.licenseChanged(current);
            }
        }

        public virtual void addLicenseListener(LicenseListener listener)
        {
            listeners.add((object)listener);
        }

        static LicenseManager()
        {
            instance = new LicenseManager();
        }
    }
}
