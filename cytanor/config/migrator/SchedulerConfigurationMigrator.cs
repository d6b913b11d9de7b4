/*
 * Adds active "taskplanner" and "taskplanner.reporting" entries to the activated-plugins JSON when
 * scheduler is set to true and taskplanner is absent. It then writes the updated JSON back and
 * logs it. In every other case the configuration is left unchanged.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.lib.json;
using cytanor.logging;
using java.lang;
using java.util;

namespace cytanor.config.migrator
{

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
			if (plugins != null)
			{
				// These substring checks are only a quick filter before parsing. Any text
				// containing "taskplanner" skips the migration, even if that text belongs to
				// another key.
				if (plugins.Contains("scheduler"))
				{
					if (!plugins.Contains("taskplanner"))
					{
						Map map;
						try
						{
							map = (Map)new Json().fromJson(plugins, ikvm.@internal.ClassLiteral<Map>.Value);
						}
						catch (RuntimeException ex)
						{
							// When parsing fails, the map is empty, so the scheduler check below
							// returns without writing anything.
							map = new HashMap();
							LogManager.getConfigLogger().error(ex);
						}
						if (!Boolean.TRUE.equals(map.get("scheduler")))
						{
							return;
						}
						// An existing taskplanner entry is kept as it is, even if it is false.
						if (map.get("taskplanner") != null)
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
