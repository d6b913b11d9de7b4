using cytanor.config.structure.provider;
using java.net;
using java.util;

namespace cytanor.config.structure.core
{
	/// <summary>
	/// The core provider of the configuration UI for the security settings; its translations (the
	/// bundle "i18n.ConfigStructure" beside this class) name the guest login. It adds no settings
	/// pages of its own in this build.
	/// </summary>
	public class CoreSecurityStructureProvider : AbstractStructureProvider
	{
		public static readonly CoreSecurityStructureProvider INSTANCE = new CoreSecurityStructureProvider();

		protected internal CoreSecurityStructureProvider()
		{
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
