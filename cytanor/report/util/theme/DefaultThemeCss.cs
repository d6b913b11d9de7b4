namespace cytanor.report.util.theme
{
    /// <summary>
    /// The HTML viewer's style sheet when no theme plugin styles it: the default theme file that
    /// the reporting plugin registers ("htmlviewerdefaulttheme.css", see
    /// RenderDataUtils.registerViewerScriptExtensions).
    /// </summary>
    public class DefaultThemeCss : java.lang.Object
    {
        public static string getStyleSheet()
        {
            return global::cytanor.report.util.RenderDataUtils.getViewerResource("htmlviewerdefaulttheme.css");
        }

        private DefaultThemeCss()
        {
        }
    }
}
