using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.lib.json;
using cytanor.logging;
using java.lang;
using java.util;

namespace cytanor.config.migrator
{

	/// <summary>
	/// Switches on task planning, with reporting, when the older scheduler plugin is active.
	/// </summary>
	[SourceFile("SourceFile")]
	public class SchedulerConfigurationMigrator : java.lang.Object, ConfigurationMigrator {
		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchedulerConfigurationMigrator() {
		}
		
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 114, 255, 40,
			71, 223, 17, 227, 61, 99,
			103, 173, 127, 48, 194, 127,
			12, 159, 12, 110, 115, 159, 7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void migrate(Configuration config) {
			string plugins = config.get(ConfigKey.PLUGINS_ACTIVATED.getKey());
			bool flag = plugins == null;
			if (!flag)
			{
				// A cheap text check skips parsing when the plugin names cannot be present.
				bool flag2 = plugins.Contains("scheduler");
				if (flag2)
				{
					bool flag3 = !plugins.Contains("taskplanner");
					if (flag3)
					{
						Map map;
						try
						{
							map = (Map)new Json().fromJson(plugins, ikvm.@internal.ClassLiteral<Map>.Value);
						}
						catch (RuntimeException ex)
						{
							// Unparsable plugin settings give an empty map, so the check below
							// returns without changes.
							map = new HashMap();
							LogManager.getConfigLogger().error(ex);
						}
						// Only an explicit true counts; a scheduler entry that is false or missing
						// leaves the setting untouched.
						bool flag4 = Boolean.TRUE.equals(map.get("scheduler"));
						if (!flag4)
						{
							return;
						}
						// Any existing taskplanner entry, even false, is kept, so a deliberate
						// choice is never overridden.
						bool flag5 = map.get("taskplanner") != null;
						if (flag5)
						{
							return;
						}
						map.put("taskplanner", Boolean.TRUE);
						map.put("taskplanner.reporting", Boolean.TRUE);
						string text3 = new Json().toJson(map);
						config.put(ConfigKey.PLUGINS_ACTIVATED.getKey(), text3);
						LogManager.getConfigLogger().info(new StringBuilder().append("Migrate scheduler plugin: ").append(text3).toString());
					}
				}
			}
		}
	}
}
