/*
 * Sets a window's icon list from an ICO resource and, on macOS, also puts the widest of those
 * images on the dock. setApplicationIcon decodes the file and hands the list to setDockIconImage,
 * which returns at once on other systems. Failures in decoding or in the dock calls are printed
 * and never thrown to the caller.
 */
using cytanor.lib.core;
using cytanor.lib.swing.ico;
using ikvm.@internal;

namespace cytanor.lib.swing
{

    public class WindowIcon : java.lang.Object
    {

        /// <summary>
        /// Holds the result of com.apple.eawt.Application.getApplication, fetched once and reused
        /// on later calls before Java 9.
        /// </summary>
        private static object application;

        public WindowIcon()
        {
        }

        public static void setApplicationIcon(java.awt.Window window, java.net.URL iconUrl)
        {
            // A null URL or an IOException from decoding leaves the window's icons unchanged.
            if (iconUrl == null)
                return;
            java.util.List images;
            try
            {
                images = ICODecoder.read(iconUrl);
            }
            catch (java.io.IOException ex)
            {
                java.lang.Throwable.instancehelper_printStackTrace(ex);
                return;
            }
            window.setIconImages(images);
            WindowIcon.setDockIconImage(images);
        }

        public static void setDockIconImage(java.util.List icons)
        {
            if (!OS.isMac())
                return;
            java.awt.Image image1 = null;
            int num1 = 0;
            // Picks the widest image, and on a tie the first one is kept. A width of 0 or below is
            // never chosen, so an empty list returns with nothing set. For example, widths 16, 32,
            // 32 pick the second image.
            for (int index = 0; index < icons.size(); ++index)
            {
                java.awt.Image image2 = (java.awt.Image)icons.get(index);
                int width = image2.getWidth(null);
                if (width > num1)
                {
                    num1 = width;
                    image1 = image2;
                }
            }
            if (image1 == null)
                return;
            try
            {
                // Both dock APIs are reached by reflection and class name, so the code never
                // refers to either class directly: java.awt.Taskbar from Java 9 on, and the Apple
                // class before that.
                if (cytanor.shared.utils.Version.getJavaVersion().getMajor() >= 9)
                {
                    java.lang.Class taskbarClass = java.lang.Class.forName("java.awt.Taskbar");
                    object taskbar = taskbarClass.getMethod("getTaskbar", new java.lang.Class[0]).invoke(null, new object[0]);
                    taskbarClass.getMethod("setIconImage", new java.lang.Class[] { ClassLiteral<java.awt.Image>.Value }).invoke(taskbar, new object[] { image1 });
                }
                else
                {
                    if (WindowIcon.application == null)
                    {
                        java.lang.Class forName = java.lang.Class.forName("com.apple.eawt.Application");
                        java.lang.reflect.Method method1 = forName.getMethod("getApplication", null);
                        WindowIcon.application = method1.invoke(forName, new object[0]);
                    }
                    java.lang.reflect.Method method2 = java.lang.Object.instancehelper_getClass(WindowIcon.application).getMethod("setDockIconImage", new java.lang.Class[] { ClassLiteral<java.awt.Image>.Value });
                    method2.invoke(WindowIcon.application, new object[1]
                    {
                        image1
                    });
                }
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable.instancehelper_printStackTrace(ex);
            }
        }
    }
}
