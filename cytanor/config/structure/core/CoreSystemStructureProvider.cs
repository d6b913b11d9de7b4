using cytanor.config.structure.provider;
using java.net;
using java.util;

namespace cytanor.config.structure.core
{
	/// <summary>
	/// The core provider of the configuration UI for the system settings: its translations (the
	/// bundle "i18n.ConfigStructure" beside this class) are shared by the configuration
	/// validators, the licence pages and user searches, and its class anchors the product logo
	/// resources. It adds no settings pages of its own in this build. Licence keys are only ever
	/// validated (see ConfigKeyParser); a trial key request is refused.
	/// </summary>
	public class CoreSystemStructureProvider : AbstractStructureProvider
	{
		public static readonly CoreSystemStructureProvider INSTANCE = new CoreSystemStructureProvider();

		// The same instance under the name user searches use.
		public static CoreSystemStructureProvider MSG => INSTANCE;

		protected internal CoreSystemStructureProvider()
		{
		}

		/// <summary>
		/// Asks for a trial licence key. This build has no licence server to ask, so the request is
		/// always refused with an IOException; no key is ever returned.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static string requestTrialLicenseKey()
		{
			throw new java.io.IOException("The trial license request was refused: no license server is available.");
		}

		/// <summary>
		/// The support address to show: the configured one, or when none is configured the
		/// application's default support address.
		/// </summary>
		public static string getSupportEmail(string configured, LicenseInfo license)
		{
			if (configured != null && configured.Trim().Length > 0)
			{
				return configured;
			}
			global::cytanor.plugin.ApplicationDescription description = (global::cytanor.plugin.ApplicationDescription)global::cytanor.plugin.ServerPluginManager.getInstance().getOptionalInstance(ikvm.@internal.ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value);
			return description == null ? configured : description.getDefaultSupportAddress();
		}

		// True when the server runs inside a Docker container.
		public static bool isDocker()
		{
			return new java.io.File("/.dockerenv").exists();
		}

		public override void addGroupsTo(Set set, bool advanced, ConfigStructureSettings settings)
		{
		}

		public override void addCategoriesTo(Set set, string key, bool advanced, ConfigStructureSettings settings)
		{
		}

		public override URL getCategoryIcon(string key)
		{
			return null;
		}

		public override void addPropertyGroupsTo(Set set, string key, bool advanced, ConfigStructureSettings settings)
		{
		}

		public override void addPropertiesTo(Set set, string key, bool advanced, ConfigStructureSettings settings)
		{
		}

		public override void validate(string key, ArrayList messages, ArrayList warnings, ConfigStructureSettings settings)
		{
		}
	}
}
