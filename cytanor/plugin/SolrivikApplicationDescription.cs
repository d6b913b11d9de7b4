/*
 * Describes the main application to the plugin framework: its name, version, default port, license
 * reading and remote GUI details. The version is parsed once in the constructor and returned by
 * getVersion. getRemoteGuiInformation builds a new object on each call from getApplicationName and
 * a logo resource. Several members defer to the ApplicationDescription interface defaults.
 * FenneroServerPlugin registers an instance only when it is the core plugin.
 */
namespace cytanor.plugin
{
    /// <summary>
    /// The main application description.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class SolrivikApplicationDescription : global::java.lang.Object, global::cytanor.plugin.ApplicationDescription
    {
        /// <summary>
        /// Constructor
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 139, 130, 137
        })]
        public SolrivikApplicationDescription() : base()
        {
            // Built once per instance from a fixed string, so every getVersion call on the same
            // instance returns the same object.
            this.version = new global::cytanor.shared.utils.Version("5.2");
        }

        [global::IKVM.Attributes.LineNumberTable(31)]
        public virtual string getApplicationName()
        {
            // Also used as the title passed into RemoteGuiInformation below.
            return "solrivik Enterprise";
        }

        [global::IKVM.Attributes.LineNumberTable(23)]
        public virtual global::cytanor.shared.utils.Version getVersion()
        {
            return this.version;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 133, 162, 114, 114, 114
        })]
        [global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lcom/solrivik/config/LicenseInfo;")]
        public virtual global::cytanor.config.LicenseInfo validate(global::java.util.Map licenseProperties)
        {
            // No key is required, since a missing key yields null for that argument. A value of
            // another type under one of these keys makes the string cast throw. The whole map is
            // passed into LicenseInfo as well.
            string text = (string)licenseProperties.get("displayname");
            string text2 = (string)licenseProperties.get("licensee");
            string text3 = (string)licenseProperties.get("error");
            return new global::cytanor.config.LicenseInfo(text, text2, text3, licenseProperties);
        }

        [global::IKVM.Attributes.LineNumberTable(50)]
        public virtual void appendTrialLicenseParameters(global::java.lang.StringBuilder licenseURL, global::cytanor.config.structure.provider.ConfigStructureSettings settings)
        {
        }

        [global::IKVM.Attributes.LineNumberTable(57)]
        public virtual string getDefaultSupportAddress()
        {
            // There is no default support address, so callers receive null.
            return null;
        }

        [global::IKVM.Attributes.LineNumberTable(65)]
        public virtual int getDefaultPort()
        {
            // The standard HTTP port.
            return 80;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 124, 98, 114, 118
        })]
        public virtual global::cytanor.plugin.RemoteGuiInformation getRemoteGuiInformation()
        {
            // Each call creates a new RemoteGuiInformation with a new ModulePriority. The logo is
            // looked up as a resource relative to the CoreSystemStructureProvider class, and
            // getResource gives null if the image is not found.
            global::cytanor.plugin.RemoteGuiInformation remoteGuiInformation = new global::cytanor.plugin.RemoteGuiInformation(new global::cytanor.config.ModulePriority(), this.getApplicationName());
            remoteGuiInformation.setLogoURL(global::ikvm.@internal.ClassLiteral<global::cytanor.config.structure.core.CoreSystemStructureProvider>.Value.getResource("company_info_48.png"));
            return remoteGuiInformation;
        }

        /// <summary>
        /// This and the members below delegate to the interface defaults, passing this instance so
        /// the defaults can call back into the methods above.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual global::cytanor.config.LicenseInfo getActiveLicenseInfo(global::java.util.List licenseInfos)
        {
            return global::cytanor.plugin.ApplicationDescription.__DefaultMethods.getActiveLicenseInfo(this, licenseInfos);
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual string getTrialLicenseBrowserURL()
        {
            return global::cytanor.plugin.ApplicationDescription.__DefaultMethods.getTrialLicenseBrowserURL(this);
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual bool supportsMultipleConfigurations()
        {
            return global::cytanor.plugin.ApplicationDescription.__DefaultMethods.supportsMultipleConfigurations(this);
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual int getDefaultNumberOfJobs()
        {
            return global::cytanor.plugin.ApplicationDescription.__DefaultMethods.getDefaultNumberOfJobs(this);
        }

        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual global::java.net.URL getHelpPrintReport()
        {
            return global::cytanor.plugin.ApplicationDescription.__DefaultMethods.getHelpPrintReport(this);
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
        private global::cytanor.shared.utils.Version version;
    }
}
