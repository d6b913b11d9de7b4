/*
 * A static factory for plugin permissions. Each shorter overload fills in a default and delegates
 * down the chain until the six-argument form runs. The defaults are no parent key, sort position
 * 10000, and the default category's key. The six-argument form derives the structure bundle name
 * from the plugin class's package.
 */
using java.lang;

namespace cytanor.permissions
{

	public class SystemPermissionManager : java.lang.Object
	{
		public static Permission @add(string key, string categoryKey, string parentKey, int sortId, bool isPlusLicense, java.lang.Class plugin)
		{
			int forceLicense = isPlusLicense ? 1 : 0;
			string name = plugin.getName();
			int num = name.LastIndexOf('.');
			// For plugin "a.b.Plugin" this gives "a.b.structure.i18n.ConfigStructure". For a class
			// with no package, LastIndexOf returns -1 and the name is just
			// "structure.i18n.ConfigStructure".
			string structureResourceBundleName = new StringBuilder().append(name.Substring(0, num + 1)).append("structure.i18n.ConfigStructure").toString();
			// The plugin class is passed as the final argument along with the derived bundle name.
			return new Permission(key, categoryKey, parentKey, sortId, forceLicense != 0, structureResourceBundleName, ((object)plugin));
		}

		public static Permission @add(string key, string categoryKey, string parentKey, bool isPlusLicense, java.lang.Class plugin)
		{
			int sortId = isPlusLicense ? 1 : 0;
			return SystemPermissionManager.add(key, categoryKey, parentKey, 10000, sortId != 0, plugin);
		}

		public static Permission @add(string key, string categoryKey, bool isPlusLicense, java.lang.Class plugin)
		{
			int num = isPlusLicense ? 1 : 0;
			return SystemPermissionManager.add(key, categoryKey, null, num != 0, plugin);
		}

		private SystemPermissionManager()
		{
		}

		public static Permission @add(string key, bool isPlusLicense, java.lang.Class plugin)
		{
			int num = isPlusLicense ? 1 : 0;
			return SystemPermissionManager.add(key, PermissionCategory.defaultCategory.getKey(), num != 0, plugin);
		}
	}
}
