/*
 * Registers the reporting feature with the server plugin manager: its servlets, help pages,
 * configuration structure provider, theme resources, viewer script extensions and error-page
 * handler. The static constructor creates the "reports" permission category and the reporting
 * permission before any instance exists. The constructor flag, stored in reportingEnabled, decides
 * whether the configuration migrator is added and whether the flag-gated registrations run.
 * registerExtension calls RegisterServlets only when the servlet API class can be loaded. The
 * default decoders and the error handler are registered whatever the flag is.
 */
using System;
using cytanor.plugin;
using cytanor.plugin.help;
using cytanor.config;
using cytanor.permissions;
using cytanor.report.servlets;
using cytanor.report.jsonrpc;
using cytanor.report.encode;
using cytanor.http.error;
using cytanor.report.plugins.structure;
using cytanor.report.util;
using cytanor.report.util.theme;
using cytanor.config.structure.provider;
using cytanor.http;
using cytanor.logging;

namespace cytanor.report.plugins {

    [PluginInfo(id = "reporting", packages = "cytanor.report;cytanor.viewer;com.sun.java.help;cytanor.font", group = "reporting", flags = "core", version = "18.1")]
    public abstract class AbstractReportingServerPlugin : java.lang.Object, ServerPlugin {

        /// <summary>
        /// Set once by the static constructor and read through PERMISSION_EXECUTE_ALL_REPORTS.
        /// </summary>
        internal static Permission ReportingPermission;

        private bool reportingEnabled = false;

        /// <summary>
        /// Filled by GetCallerId, which creates it on the first call and returns the same instance
        /// afterwards.
        /// </summary>
        private static ikvm.@internal.CallerID callerId;

        public static Permission PERMISSION_EXECUTE_ALL_REPORTS
        {
            get { return ReportingPermission; }
        }

        static AbstractReportingServerPlugin()
        {
            // The category is created first, so the "reports" category named in the add call below
            // already exists.
            Permission.createCategory("reports", 5000, "cytanor.report.plugins.structure.i18n.ConfigStructure", typeof(AbstractReportingServerPlugin));
            ReportingPermission = SystemPermissionManager.add("reporting", "reports", null, 5200, false, typeof(AbstractReportingServerPlugin));
        }


        /// <summary>
        /// The flag is read later by registerHelp, RegisterServlets and registerExtension. With
        /// false, the only registrations left are the JSON-RPC servlet, the default decoders and
        /// the error-page handler.
        /// </summary>
        public AbstractReportingServerPlugin(bool initReportingPlugin)
        {
            if (initReportingPlugin)
            {
                ConfigurationManager.getInstance().addConfigurationMigrator(new ReportingConfigMigrator());
            }
            this.reportingEnabled = initReportingPlugin;
        }


        private void RegisterServlets(ServerPluginManager serverPluginManager)
        {
            if (this.reportingEnabled)
            {
                serverPluginManager.register(typeof(PluginServlet), new ReportPluginServlet());
            }
            serverPluginManager.register(typeof(PluginServlet), new JsonRpcServlet());
        }


        public AbstractReportingServerPlugin()
            : this(true)
        {
        }

        internal class ReportingHelpProvider : ConfigHelpProvider
        {

            internal AbstractReportingServerPlugin plugin;


            internal ReportingHelpProvider(AbstractReportingServerPlugin abstractReport, string str, string str2, int i, Permission psmsValue)
                : base(str, str2, i, psmsValue)
            {
                plugin = abstractReport;
            }


            /// <summary>
            /// Hides the help page whose key equals "security", ignoring case, while
            /// AbstractStructureProvider.isDesigner() is true. Every other page defers to the base
            /// visibility check.
            /// </summary>
            public override bool isVisible(HelpPage helpPage)
            {
                if (AbstractStructureProvider.isDesigner() && helpPage.getKey().Equals("security", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                return base.isVisible(helpPage);
            }
        }

        public virtual void registerHelp(HelpProviderContainer helpProviderContainer)
        {
            if (this.reportingEnabled)
            {
                helpProviderContainer.add(new ReportingHelpProvider(this, "com/solrivik/report/plugins/help", "configuration.hs", 4050, null), new string[0]);
            }
        }

        public virtual void registerExtension(ServerPluginManager serverPluginManager)
        {
            DecoderFactory.registerDefaultDecoders(serverPluginManager);
            try
            {
                // Probes for the servlet API. If the class is absent, the ClassNotFoundException
                // is swallowed and no servlet is registered. Any other exception is logged, and
                // the remaining registrations still continue.
                java.lang.Class.forName("javax.servlet.http.HttpServlet", GetCallerId());
                RegisterServlets(serverPluginManager);
            }
            catch (java.lang.ClassNotFoundException)
            {
            }
            catch (Exception e)
            {
                BaseUtils.error(e);
            }
            if (this.reportingEnabled)
            {
                serverPluginManager.register(typeof(ConfigStructureProvider), new ReportingStructureProvider());
                // Theme resources are added only when the "theme" plugin is loaded. A failure
                // there is logged as two warnings and does not stop the viewer script registration
                // below.
                if (serverPluginManager.isPluginLoaded("theme"))
                {
                    try
                    {
                        ThemeResourceRegistrar.registerResources(serverPluginManager);
                    }
                    catch (Exception e2)
                    {
                        LogManager.getConfigLogger().warn("Theme resources not registered for htmlviewer.");
                        LogManager.getConfigLogger().warn(e2);
                    }
                }
                RenderDataUtils.registerViewerScriptExtensions(serverPluginManager);
            }
            // Registered whether or not reporting is enabled and whether or not the servlet API
            // was found.
            serverPluginManager.register(typeof(ServletErrorHandlerProvider), new ServletErrorPageHandler());
        }


        public virtual void init(ServerPluginManager serverPluginManager)
        {
        }


        public virtual void reset()
        {
        }


        public virtual void restart()
        {
        }


        public virtual void uninstall(bool z)
        {
            ServerPlugin.__DefaultMethods.uninstall(this, z);
        }


        internal static ikvm.@internal.CallerID GetCallerId()
        {
            if (callerId == null)
            {
                callerId = new DefaultCallerId();
            }
            return callerId;
        }


        private sealed class DefaultCallerId : ikvm.@internal.CallerID
        {
        }

    }
}
