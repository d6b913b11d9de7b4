using System.Runtime.CompilerServices;
using cytanor.plugin;
using IKVM.Attributes;

namespace cytanor.permissions.url
{
    /// <summary>
    /// Allows plugins that handle report URLs to check additional permissions.
    /// </summary>
    [SourceFile("SourceFile")]
    public interface PluginPermissionChecker
    {
        /// <summary>
        /// Checks if plugins can load a report from the specified location.
        /// </summary>
        /// <param name="url">
        /// location.
        /// </param>
        /// <returns> true if permission is granted.
        /// </returns>
        /// <exception cref="cytanor.permissions.AccessDeniedException">
        /// is thrown when permission is denied.
        /// </exception>
        [Throws(new string[] { "cytanor.permissions.AccessDeniedException" })]
        bool checkReportLocation(java.net.URL url);

        /// <summary>
        /// Checks if users can execute plugins for the specified location.
        /// </summary>
        /// <param name="url">
        /// location.
        /// </param>
        /// <returns> true if permission is granted.
        /// </returns>
        /// <exception cref="cytanor.permissions.AccessDeniedException">
        /// is thrown when permission is denied.
        /// </exception>
        [Throws(new string[] { "cytanor.permissions.AccessDeniedException" })]
        bool checkExecutePermission(java.net.URL url);
    }
}
