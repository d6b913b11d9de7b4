/*
 * Converts an older single log-level setting into a JSON map of levels per logger. migrate reads
 * the old level and the log-server flag, then parses the levels map from the LOG_LEVELS value or
 * its default. It writes the level to every core logger, and to "Jetty" when the flag is true,
 * then stores the map back as JSON.
 */
using System;
using cytanor.config;
using cytanor.lib.json;
using cytanor.lib.util;
using ikvm.lang;
using ConfigKey = cytanor.config.ConfigKey;
using ConfigurationMigrator = cytanor.config.ConfigurationMigrator;

namespace cytanor.logging.impl
{
	public class LogLevelMigrator : java.lang.Object, ConfigurationMigrator
	{
		/// <summary> Migrate the old single log level and log server settings to the log levels setting of the core loggers 
		/// 
		/// </summary>
        public virtual void migrate(Configuration config)
        {
            // Runs only when LOG_LEVELS is unset and LOG_LEVEL is set, so a later call finds
            // LOG_LEVELS present and returns.
            if (config.get(ConfigKey.LOG_LEVELS.getKey()) != null || config.get(ConfigKey.LOG_LEVEL.getKey()) == null)
                return;
            var str1 = config.get(ConfigKey.LOG_LEVEL.getKey(),
                ConfigKey.LOG_LEVEL.getDefault());
            var str2 = config.get(ConfigKey.LOG_SERVER.getKey(),
                ConfigKey.LOG_SERVER.getDefault());
            var str3 = config.get(ConfigKey.LOG_LEVELS.getKey(),
                ConfigKey.LOG_LEVELS.getDefault());
            var logLevelsDefaults =
                (LogLevelsDefaults) new Json().fromJson(str3, typeof(LogLevelsDefaults));
            try
            {
                var integer = java.lang.Integer.valueOf(str1);
                // Caps the level at 4: "7" becomes 4, while "2" stays 2.
                if (integer.intValue() > 4)
                    integer = java.lang.Integer.valueOf(4);
                var iterator = CoreLoggers.CORE_LOGGERS.iterator();
                while (iterator.hasNext())
                {
                    var key = (string) iterator.next();
                    logLevelsDefaults.put(key, integer);
                }

                if (java.lang.Boolean.parseBoolean(str2))
                    logLevelsDefaults.put("Jetty", integer);
            }
            catch (java.lang.NumberFormatException)
            {
            }

            // Even when the old level is not a number, the map is still written, so this migration
            // will not run again.
            config.put(ConfigKey.LOG_LEVELS.getKey(),
                new Json().toJson(logLevelsDefaults));
        }
    }
}
