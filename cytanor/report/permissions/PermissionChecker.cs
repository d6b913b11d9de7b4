/*
 * Static entry points delegate to one instance that the static constructor creates, together with
 * a config flag and the plugin checkers fetched from the server plugin manager. Administrators
 * pass at once. Everyone else must pass the report location check, after which the config flag
 * decides whether more checks run. Access is then granted by the first plugin checker that accepts
 * the URL, by the global execute-all right for .rpt and .dataview files, or by folder permissions.
 * If none of these grants access, AccessDeniedException is thrown.
 */
using System;
using cytanor.config;
using cytanor.error;
using cytanor.permissions;
using cytanor.permissions.url;
using cytanor.plugin;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.plugins;
using java.io;

namespace cytanor.report.permissions
{
    /// <summary>
    /// This class checks access permissons for Report-Engine.
    /// </summary>
	[SourceFile("SourceFile")]
	public class PermissionChecker : java.lang.Object
    {
        /// <summary>
        /// Assigned once in the static constructor and never replaced, so getInstance always
        /// returns this same object.
        /// </summary>
        private static PermissionChecker instance;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static cytanor.config.ConfigValue systemPermissionEnabled;
        /// <summary>
        /// Consulted in order. The first checker that returns true ends the execute check with
        /// access granted.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Ljava/util/List<Lcom/solrivik/permissions/url/PluginPermissionChecker;>;")]
        private static java.util.List pluginCheckers;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.permissions.AccessDeniedException"
        })]
        [LineNumberTable(new byte[]
        {
            159, 120, 130, 110
        })]
        public static void checkExecuteRight(java.net.URL url)
        {
            getInstance().checkExecutePermission(url);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.permissions.AccessDeniedException"
        })]
        [LineNumberTable(new byte[]
        {
            159, 126, 66, 110
        })]
        public static void checkReportLocation(java.net.URL url)
        {
            getInstance().checkReportLocationPermission(url);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
                                              {
                                                  159, 133, 162, 105
                                              })]
        private PermissionChecker() : base()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.permissions.AccessDeniedException"
        })]
        [LineNumberTable(new byte[]
        {
            159, 117, 66, 140, 113, 194, 167, 119, 194, 127, 
            1, 138, 130, 227, 69, 114, 135, 115, 138, 106, 191, 4, 
            3, 99, 136, 131, 105, 213, 104, 171, 109, 106, 125, 226, 
            69, 104, 139, 132, 191, 3, 3, 99, 168, 111, 130, 104, 
            139
        })]
        public virtual void checkExecutePermission(java.net.URL url)
        {
            // Administrators skip every check, the location check included. A null account counts
            // as non-administrator and later selects the not-logged-in error.
            UserAccount userAccount = UserManager.getInstance().getCurrentUserAccount();
            if (userAccount != null && userAccount.getAccountType() == UserAccountType.Administrator)
            {
                return;
            }
            // The location check runs first and signals denial by throwing. When the config flag
            // is off, this check is the only one for non-administrators.
            checkReportLocation(url);
            if (!((java.lang.Boolean) systemPermissionEnabled.get()).booleanValue())
            {
                return;
            }
            java.util.Iterator iterator = pluginCheckers.iterator();
            PluginPermissionChecker pluginPermissionChecker;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                pluginPermissionChecker = (PluginPermissionChecker) iterator.next();
                if (pluginPermissionChecker.checkExecutePermission(url))
                {
                    return;
                }
            }
            // The file name is needed for the extension test. For file URLs it comes from
            // File.getName; otherwise it is the text after the last slash, so
            // /reports/sales/Q1.rpt gives Q1.rpt, and a path with no slash is used whole since -1
            // + 1 is 0.
            var bool2 = java.lang.String.instancehelper_equals(url.getProtocol(), "file");
            string fileName;
            if (bool2)
            {
                File file1 = new File(url.getPath());
                fileName = file1.getName();
                try
                {
                    var file2 = file1.getCanonicalFile();
                    file2.toURL();
                }
                catch (IOException e)
                {
                    BaseUtils.printStackTrace(e);
                }
            }
            else
            {
                var uRLString = url.getPath();
                fileName = uRLString.Substring(uRLString.LastIndexOf('/') + 1);
            }
            if (BaseUtils.isParanoid())
            {
                BaseUtils.paranoid("Checking global permissions...");
            }
            // The execute-all right covers only names ending in .rpt or .dataview, compared after
            // lowercasing, so SALES.RPT passes. Other file types fall through to the folder
            // permissions.
            if (SystemPermissionChecker.checkAccess(ReportingServerPlugin.PERMISSION_EXECUTE_ALL_REPORTS))
            {
                var fileName2 = java.lang.String.instancehelper_toLowerCase(fileName);
                if (fileName2.EndsWith(".rpt", StringComparison.Ordinal) || fileName2.EndsWith(".dataview", StringComparison.Ordinal))
                {
                    return;
                }
            }
            if (BaseUtils.isParanoid())
            {
                BaseUtils.paranoid("Checking folder permissions...");
            }
            PermissionUrlObject permissionUrlObject1 = null;
            try
            {
                // If reading folder permissions fails, the error is logged and the permission
                // stays null, which leads to denial below.
                permissionUrlObject1 = FilePermissions.getPermission(url);
            }
            catch (System.Exception exception)
            {
                var exception1 = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
                if (exception1 == null)
                    throw;
                BaseUtils.printStackTrace(exception1);
            }
            if (permissionUrlObject1 != null && permissionUrlObject1.checkAccess(1))
            {
                return;
            }
            if (BaseUtils.isParanoid())
            {
                BaseUtils.paranoid("Access denied!");
            }
            // Logged-in users get the access-denied-or-missing error and anonymous callers get the
            // not-logged-in error. The URL is the message argument.
            var errorCode = (userAccount != null) ? BaseErrorCode.AccessDeniedOrFileNotExists : BaseErrorCode.UserNotLoggedIn;
            var textArray1 = new object[]
            {
                url
            };
            throw new AccessDeniedException(errorCode, textArray1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.permissions.AccessDeniedException"
        })]
        [LineNumberTable(new byte[]
        {
            159, 124, 98, 140, 113, 194, 105
        })]
        public virtual void checkReportLocationPermission(java.net.URL url)
        {
            // Administrators are let through. Every other account is checked by
            // URLPermissionChecker.
            UserAccount userAccount = UserManager.getInstance().getCurrentUserAccount();
            if (userAccount != null && userAccount.getAccountType() == UserAccountType.Administrator)
            {
                return;
            }
            URLPermissionChecker.checkReportLocation(url);
        }
        [LineNumberTable(47)]
        public static PermissionChecker getInstance()
        {
            return instance;
        }
        [LineNumberTable(new byte[]
        {
            159, 135, 130, 139, 149
        })]
        static PermissionChecker()
        {
            // A static constructor finishes before any static member is used, so all three fields
            // are set before checkExecuteRight or getInstance can run.
            instance = new PermissionChecker();
            systemPermissionEnabled = new ConfigValue(cytanor.config.ConfigKey.SYSTEMPERMISSION_ENABLED);
            pluginCheckers = ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<PluginPermissionChecker>.Value);
        }
    }
}
