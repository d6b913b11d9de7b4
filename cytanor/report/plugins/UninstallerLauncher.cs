/*
 * Describes a reporting server application to the plugin framework and runs its uninstaller from
 * the command line. The description supplies the application name, its version, license map
 * parsing, trial-license URL building, the web modules for the remote GUI and a default job count.
 * main first chooses a configuration and makes it current on the ConfigurationManager singleton,
 * then builds a ReportUninstaller, runs it and exits the process. The configuration comes from the
 * "clearreports.config" system property when it parses and names a writeable scope; otherwise a
 * proposer built around the name "Default" supplies it. The only other shared state is a caller id
 * that is created lazily and held in a static field.
 */
using System;
using System.Runtime.CompilerServices;

using cytanor.config;
using cytanor.config.setup;
using cytanor.plugin;
using cytanor.plugin.uninstall;

using ikvm.@internal;

using IKVM.Attributes;

using java.net;
using java.nio.file;
using java.util;
using java.util.function;

namespace cytanor.report.plugins
{
    [SourceFile("SourceFile")]
    internal class ReportApplicationDescription : global::java.lang.Object, ApplicationDescription
    {
        /// <summary>
        /// Set once in the constructor from BaseUtils.getVersion() and never reassigned; getVersion
        /// returns it, and its major part goes into the trial-license browser URL.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })]
        private cytanor.shared.utils.Version version;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 201, 103, 48
        })]
        internal ReportApplicationDescription()
        {
            version = new global::cytanor.shared.utils.Version(BaseUtils.getVersion());
        }

        [LineNumberTable(50)]
        [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })]
        public virtual string getApplicationName()
        {
            return "Clear Reports";
        }

        [LineNumberTable(41)]
        [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })]
        public virtual cytanor.shared.utils.Version getVersion() => version;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lcom/solrivik/config/LicenseInfo;")]
        [LineNumberTable(new byte[]
        {
            159, 128, 162, 146, 114, 100, 114, 100, 210, 114,
            147
        })]
        [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })]
        public virtual global::cytanor.config.LicenseInfo validate(Map licenseProperties)
        {
            // Absent keys come back as null and are passed to LicenseInfo unchanged, along with
            // the whole map.
            string text = (string)licenseProperties.get("displayname");
            string text2 = (string)licenseProperties.get("expires");
            string value;
            // java.sql.Date.valueOf accepts only year-month-day text and throws
            // IllegalArgumentException for anything else, so a malformed "expires" value makes
            // validate throw instead of returning a LicenseInfo.
            if (text2 != null)
            {
                value = global::java.text.DateFormat.getDateInstance().format(global::java.sql.Date.valueOf(text2));
                if (text != null)
                {
                    // The display name is used as a MessageFormat pattern: {0} becomes the expiry
                    // date formatted in the default locale's date style, and single quotes in the
                    // name act as quote characters. Without an "expires" key the name is kept as
                    // it is.
                    text = global::java.text.MessageFormat.format(text, new object[] { value });
                }
            }
            string text3 = (string)licenseProperties.get("licensee");
            string text4 = (string)licenseProperties.get("error");
            return new global::cytanor.config.LicenseInfo(text, text3, text4, licenseProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 122, 66, 141, 100, 149, 159, 117, 103, 131,
            103, 131, 103, 125, 163, 167, 115
        })]
        public virtual void appendTrialLicenseParameters([DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })] global::java.lang.StringBuilder licenseURL, [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nonnull;"
        })] global::cytanor.config.structure.provider.ConfigStructureSettings settings)
        {
            // The chosen trial type is stored as a settings key, not a plain type name.
            string text = settings.getValue("license.generateTrial.select");
            if (text == null)
            {
                // With nothing selected, a Docker setup defaults to the domain trial and any other
                // setup to the plus trial.
                text = (global::cytanor.config.structure.core.CoreSystemStructureProvider.isDocker() ? "license.generateTrial.domain" : "license.generateTrial.plus");
            }
            string text2 = text;
            int num = -1;
            // Maps the key to an index and then the index to a type name. A key that matches none
            // of the four cases leaves num at -1 and falls to the default branch, so it yields
            // "Standard" like the explicit standard key.
            switch (text2)
            {
                case "license.generateTrial.plus":
                    num = 0;
                    break;
                case "license.generateTrial.domain":
                    num = 1;
                    break;
                case "license.generateTrial.cloud":
                    num = 2;
                    break;
                case "license.generateTrial.standard":
                    num = 3;
                    break;
            }
            string value;
            switch (num)
            {
                case 0:
                    value = "Plus";
                    break;
                case 1:
                    value = "Domain";
                    break;
                case 2:
                    value = "Cloud";
                    // Only Cloud adds a host name, and it goes in before the type. For example,
                    // fqdn "host.example" produces "&fqdn=host.example&type=Cloud". If that
                    // setting is null, StringBuilder appends the text "null".
                    licenseURL.append("&fqdn=").append(settings.getValue("license.generateTrial.fqdn"));
                    break;
                default:
                    value = "Standard";
                    break;
            }
            // For example, with no selection on Docker the builder gets "&type=Domain".
            licenseURL.append("&type=").append(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 115, 98, 108, 149, 118, 118, 122, 247, 61
        })]
        public virtual string getTrialLicenseBrowserURL()
        {
            InetAddress[] array = ConfigurationManager.getInstance().getAvailableIPAddresses();
            // The first address the configuration manager reports is used. With none, an empty
            // string is sent, so the ip parameter is present but blank.
            string text = ((array.Length != 0) ? array[0].getHostAddress() : "");
            // The type is fixed to Plus here whatever the settings hold. The ip and os values are
            // URL-encoded, and the version contributes only its major number.
            return new global::java.lang.StringBuilder().append("https://www.sytavel.example/products/clear-reports/trial-license-request?type=Plus&version=").append(version.getMajor()).append("&ip=").append(global::cytanor.lib.util.EncodingFunctions.encodeUrlParameter(text))
                .append("&os=")
                .append(global::cytanor.lib.util.EncodingFunctions.encodeUrlParameter(global::java.lang.System.getProperty("os.name")))
                .toString();
        }

        [LineNumberTable(123)]
        public virtual string getDefaultSupportAddress()
        {
            return "clearreports@sytavel.example";
        }

        [LineNumberTable(131)]
        public virtual int getDefaultPort()
        {
            return 9000;
        }

        [LineNumberTable(139)]
        public virtual bool supportsMultipleConfigurations()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 106, 162, 103, 103, 103, 104, 109, 109, 109,
            143, 109, 109, 109, 141, 104, 104, 110, 119, 119,
            119, 119
        })]
        public virtual RemoteGuiInformation getRemoteGuiInformation()
        {
            cytanor.config.ModulePriority modulePriority = new cytanor.config.ModulePriority();
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
            global::java.util.ArrayList arrayList2 = new global::java.util.ArrayList();
            // Recovery mode lists the configuration, maintenance and datasource modules first.
            // Normal mode lists the designer, ad hoc and repository browser modules instead.
            if (global::cytanor.config.ConfigurationManager.isRecoveryMode())
            {
                arrayList.add("/configmanager");
                arrayList.add("/maintenance");
                arrayList.add("/datasource");
                // Both modes give an empty string as the only "other" module.
                arrayList2.add("");
            }
            else
            {
                arrayList.add("/remotedesigner");
                arrayList.add("/adhoc");
                arrayList.add("/repositorybrowser");
                arrayList2.add("");
            }
            modulePriority.setPriorityModules(arrayList);
            modulePriority.setOtherModules(arrayList2);
            RemoteGuiInformation remoteGuiInformation = new RemoteGuiInformation(modulePriority, getApplicationName());
            // The leading slash makes each path absolute on the classpath. A missing image makes
            // getResource return null, and that null is passed to the setter.
            remoteGuiInformation.setLogoURL(global::java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/report/images/crlogo.png"));
            remoteGuiInformation.setAuthenticationIconURL(global::java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/report/images/crauthentication.png"));
            remoteGuiInformation.setFaviconURL(global::java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/report/images/favicon.ico"));
            remoteGuiInformation.setFavIcnsURL(global::java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/report/images/favicon.icns"));
            return remoteGuiInformation;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 98, 66, 103, 104, 123
        })]
        public virtual int getDefaultNumberOfJobs()
        {
            global::java.lang.Runtime runtime = global::java.lang.Runtime.getRuntime();
            // totalMemory is the heap size the JVM currently holds, not its maximum, so the result
            // can differ between calls.
            int num = runtime.availableProcessors();
            int num2 = (int)(runtime.totalMemory() / 1024 / 1024 / 100);
            // Integer division turns bytes into whole megabytes and then into hundreds of
            // megabytes. Example: 8 cores and 2048 MB give min(8, 20) = 8; 2 cores give min(2, 20)
            // = 2, which is raised to the floor of 5.
            return global::java.lang.Math.max(5, global::java.lang.Math.min(num, num2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(188)]
        [DynamicAnnotation(new object[]
        {
            (byte)64,
            "Ljavax/annotation/Nullable;"
        })]
        public virtual URL getHelpPrintReport()
        {
            // The name has no leading slash, so it resolves against this class's package. It
            // returns null when the report is not packaged, which matches the Nullable annotation.
            return ClassLiteral<global::cytanor.report.plugins.ReportApplicationDescription>.Value.getResource("print/help.rpt");
        }

        /// <summary>
        /// Adds no logic of its own and hands the list to the interface's default implementation.
        /// </summary>
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual LicenseInfo getActiveLicenseInfo(List licenses) => ApplicationDescription.__DefaultMethods.getActiveLicenseInfo(this, licenses);
    }

    /// <summary>
    /// Entry point for uninstalling; its static helpers pick the configuration before the
    /// uninstaller runs.
    /// </summary>
    [SourceFile("SourceFile")]
    public class UninstallerLauncher : global::java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(22)]
        public UninstallerLauncher()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 130, 130, 140, 108, 108, 138, 105, 110, 116,
            131, 104, 106, 148
        })]
        private static void SelectConfigurationToUninstall()
        {
            // The checker gets this filter so that it accepts a configuration only when its scope
            // is writeable under ConfigurationManager.isWriteable.
            IntPredicate configNameFilter = new WriteableConfigPredicate();
            // The property may be unset (null); what the checker does in that case decides whether
            // the proposer path below runs.
            string clearReportsConfigValue = global::java.lang.System.getProperty("clearreports.config");
            FullConfigurationNameParser parser = new FullConfigurationNameParser();
            ConfigurationApplicabilityChecker checker = new ConfigurationApplicabilityChecker(parser);
            Optional parseResult = checker.parseIfCanRunWithThatConfig(clearReportsConfigValue, configNameFilter);
            if (parseResult.isPresent())
            {
                ConfigInfo configInfo = (ConfigInfo)parseResult.get();
                ActivateConfiguration(configInfo.scope(), configInfo.name());
            }
            else
            {
                // The fallback is the proposer built with the name "Default". If it proposes
                // nothing, the current configuration stays as it was.
                CRDefaultConfigurationProposer proposer = new CRDefaultConfigurationProposer();
                Optional toUninstall = proposer.proposeDefaultConfigurationToUninstall();
                toUninstall.ifPresent(new ConfigInfoConsumer());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 124, 66, 103, 106, 114, 138
        })]
        private static void ActivateConfiguration(int scope, string name)
        {
            ConfigurationManager configManager = ConfigurationManager.getInstance();
            // A scope and name pair with no matching configuration gives null, and the current
            // configuration is left unchanged.
            Configuration selected = configManager.get(scope, name);
            // setCurrent is called only when the selection differs from the current configuration,
            // so selecting the active one again does nothing.
            if (selected != null && !configManager.getCurrent().equals(selected))
            {
                configManager.setCurrent(selected);
            }
        }

        /// <summary>
        /// Takes a ConfigInfo and unpacks its scope and name for the two-argument overload; the
        /// consumer calls it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(63)]
        private static void ActivateConfiguration(ConfigInfo ci)
        {
            ActivateConfiguration(ci.scope(), ci.name());
        }

        /// <summary>
        /// Wraps the static writeability check so the predicate class can call it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(50)]
        private static bool IsWriteable(int scope)
        {
            return ConfigurationManager.isWriteable(scope);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 135, 66, 134, 247, 72, 99, 123, 142, 105
        })]
        public static void main(string[] args)
        {
            // This runs before the uninstaller is built, so the chosen configuration is already
            // current when uninstall starts.
            SelectConfigurationToUninstall();
            UninstallerLauncher.ReportUninstaller uninstaller = new UninstallerLauncher.ReportUninstaller(args, new ReportApplicationDescription().getApplicationName(), ServerPluginManager.getInstance());
            // Class loader resource names have no leading slash, unlike the getClass().getResource
            // paths used in the description.
            URL extraImageURL = ClassLiteral<UninstallerLauncher>.Value.getClassLoader(GetCallerId()).getResource("com/solrivik/report/images/crlogo.png");
            uninstaller.uninstall(new ReportingServerPlugin(), extraImageURL, null);
            // The process ends with status 0 once uninstall returns, even if other non-daemon
            // threads are still running. This is not reached if uninstall throws.
            global::java.lang.System.exit(0);
        }

        /// <summary>
        /// Creates the caller id on the first call and returns the same instance afterwards.
        /// </summary>
        internal static CallerID GetCallerId()
        {
            if (callerId == null)
            {
                callerId = new LauncherCallerId();
            }
            return callerId;
        }

        /// <summary>
        /// Changes only how the installation directory is removed; everything else comes from
        /// Uninstaller.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, "main", "([Ljava.lang.String;)V")]
        internal sealed class ReportUninstaller : Uninstaller
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(30)]
            internal ReportUninstaller(string[] args, string appName, ServerPluginManager spm) : base(args, appName, spm)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 134, 130, 126 })]
            protected internal override void removeAllFilesFromInstallDir()
            {
                // An empty path made absolute is the process working directory. The whole tree
                // removed is therefore wherever the launcher was started from.
                removeFileOrDir(Paths.get("", new string[0]).toAbsolutePath());
            }
        }

        private sealed class LauncherCallerId : CallerID
        {
            internal LauncherCallerId()
            {
            }
        }

        /// <summary>
        /// Accepts a configuration scope number exactly when that scope is writeable. The and,
        /// negate and or methods forward to the interface defaults.
        /// </summary>
        [SpecialName]
        private sealed class WriteableConfigPredicate : IntPredicate
        {
            internal WriteableConfigPredicate()
            {
            }

            public bool test(int c)
            {
                return UninstallerLauncher.IsWriteable(c);
            }

            [SpecialName]
            public IntPredicate and(IntPredicate c)
            {
                return IntPredicate.__DefaultMethods.and(this, c);
            }

            [SpecialName]
            public IntPredicate negate()
            {
                return IntPredicate.__DefaultMethods.negate(this);
            }

            [SpecialName]
            public IntPredicate or(IntPredicate c)
            {
                return IntPredicate.__DefaultMethods.or(this, c);
            }
        }

        /// <summary>
        /// Casts each proposed value to ConfigInfo and activates it. A value of any other type
        /// throws ClassCastException.
        /// </summary>
        [SpecialName]
        private sealed class ConfigInfoConsumer : Consumer
        {
            internal ConfigInfoConsumer()
            {
            }

            public void accept(object c)
            {
                UninstallerLauncher.ActivateConfiguration((ConfigInfo)c);
            }

            [SpecialName]
            public Consumer andThen(Consumer c)
            {
                return Consumer.__DefaultMethods.andThen(this, c);
            }
        }

        /// <summary>
        /// Filled in on demand by GetCallerId; it stays null until main needs the class loader.
        /// </summary>
        [SpecialName]
        private static CallerID callerId;
    }

    /// <summary>
    /// The default-configuration proposer used when the system property yields no usable
    /// configuration; its base gets the name "Default".
    /// </summary>
    [SourceFile("SourceFile")]
    public class CRDefaultConfigurationProposer : DefaultConfigurationProposer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 138, 66, 110
        })]
        public CRDefaultConfigurationProposer() : base("Default")
        {
        }

        public const string DEFAULT_CONFIG_NAME = "Default";
    }
}
