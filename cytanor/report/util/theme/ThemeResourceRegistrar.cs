namespace cytanor.report.util.theme
{
    /// <summary>
    /// Joins the HTML viewer's style sheet to the optional "theme" plugin. The plugin is not part of
    /// this program, and its service API (reached through cytanor.theme.ReflectionThemeService) is
    /// not known here, so every call reports that theme support is missing; callers only come here
    /// when a plugin with id "theme" is loaded, and log the failure as a warning.
    /// </summary>
    public class ThemeResourceRegistrar : java.lang.Object
    {
        /// <summary>
        /// Registers the viewer's theme resources with the theme plugin.
        /// </summary>
        public static void registerResources(global::cytanor.plugin.ServerPluginManager serverPluginManager)
        {
            throw new java.lang.UnsupportedOperationException("The theme plugin's viewer resources are not supported.");
        }

        /// <summary>
        /// The viewer style sheet of the active theme.
        /// </summary>
        public static string getStyleSheet(javax.servlet.http.HttpServletRequest request, javax.servlet.http.HttpServletResponse response)
        {
            throw new java.lang.UnsupportedOperationException("The theme plugin's viewer style sheet is not supported.");
        }

        /// <summary>
        /// When the theme last changed; no theme is served here, so never.
        /// </summary>
        public static long getLastModified()
        {
            return 0L;
        }

        private ThemeResourceRegistrar()
        {
        }
    }
}
