/*
 * Keeps an in-memory, temporary-scope configuration, plus helpers that name scopes, pick a default
 * scope and reach one shared manager. TempConfiguration holds every value in one Properties table,
 * stamps it with a TIMESTAMP entry on each change and reports changed keys through
 * fireModificationEvent. The stamp stays out of sight: getProperties, isEmpty and the key list
 * sent by clear all leave it out. ConfigurationUtils picks a default scope by probing the platform
 * and preference-node permissions. ConfigurationManager declares the storage operations, parses
 * "scope/name" strings, builds its single instance lazily and reports per-scope access.
 */
using IKVM.Attributes;
using System;

namespace cytanor.config
{
    public class TempConfiguration : ConfigurationImpl, java.lang.Comparable
    {
        private static string DESCRIPTION_KEY = "config.description";

        /// <summary>
        /// The only store for this configuration's values, the description and the TIMESTAMP stamp
        /// included.
        /// </summary>
        private java.util.Properties properties;

        public TempConfiguration(string name) : base(null, SCOPE_TEMP, name)
        {
            properties = new java.util.Properties();
        }

        public override string get(string key)
        {
            // Returns null for a missing key.
            return properties.getProperty(key);
        }

        public override string get(string key, string def)
        {
            return properties.getProperty(key, def);
        }

        public override string getDescription()
        {
            // The description is kept as an ordinary property, so it counts toward isEmpty and
            // travels with getProperties.
            return get(DESCRIPTION_KEY);
        }

        public override void setDescription(string description)
        {
            put(DESCRIPTION_KEY, description);
        }

        public override java.util.Properties getProperties()
        {
            // Properties.clone copies the table itself, so removing the stamp from the copy leaves
            // the live table untouched.
            java.util.Properties copy = (java.util.Properties)properties.clone();
            copy.remove(TIMESTAMP);
            return copy;
        }

        public override int getScope()
        {
            return SCOPE_TEMP;
        }

        public override void put(string key, string value)
        {
            // A null value deletes the key rather than storing null, which a Properties table
            // would reject.
            if (value == null)
            {
                properties.remove(key);
            }
            else
            {
                properties.put(key, value);
            }
            // Writing TIMESTAMP itself must not restamp the table, or the value just set would be
            // overwritten at once.
            if (!key.Equals(TIMESTAMP))
            {
                properties.put(TIMESTAMP, java.lang.String.valueOf(java.lang.System.currentTimeMillis()));
            }
            // Listeners get a one-element list naming only the key passed in, even when it was
            // deleted; the stamp change is not reported.
            fireModificationEvent(new ModifiedKeyList(this, key));
        }

        public override void putAll(java.util.Map map)
        {
            // Values go in as given, so a null value in the map fails here, as the underlying
            // Hashtable forbids nulls, unlike put, which treats null as a delete.
            properties.putAll(map);
            // The stamp is refreshed after the copy, so a TIMESTAMP entry in the map is
            // overwritten by the current time.
            properties.put(TIMESTAMP, java.lang.String.valueOf(java.lang.System.currentTimeMillis()));
            java.util.ArrayList keys = new java.util.ArrayList();
            java.util.Iterator iterator = map.keySet().iterator();
            while (iterator.hasNext())
            {
                // Every map key is reported, TIMESTAMP included when the map has it; a key that is
                // not a string fails the cast.
                keys.add((string)iterator.next());
            }
            fireModificationEvent(keys);
        }

        [Obsolete]
        public override void putAll(java.util.Map map, bool importDatasources)
        {
            cytanor.logging.LogManager.deprecatedMessage();
            // The import flag is ignored; only the deprecation notice differs from putAll(map).
            putAll(map);
        }

        public override string toString()
        {
            return ConfigurationUtils.toDisplayString(getScope(), getName());
        }

        public override bool equals(object obj)
        {
            if (!(obj is TempConfiguration))
            {
                return false;
            }
            TempConfiguration other = (TempConfiguration)obj;
            // Descriptions are compared with string.Equals so two null descriptions match;
            // properties are compared without the stamp, so two copies differing only in
            // modification time are equal.
            return other.getScope() == getScope()
                && other.getName().Equals(getName())
                && string.Equals(other.getDescription(), getDescription())
                && other.getProperties().equals(getProperties());
        }

        public override int hashCode()
        {
            // Hashes only the name, which stays consistent with equals because equal objects
            // always share a name.
            return java.lang.String.instancehelper_hashCode(getName());
        }

        /// <summary>
        /// Ordinal order compares character codes, so "Zeta" sorts before "alpha" because 'Z' (90)
        /// is below 'a' (97).
        /// </summary>
        public override int compareTo(object obj)
        {
            if (!(obj is Configuration))
            {
                // Any other object is ordered by its ToString text against this name; a null
                // argument fails here.
                return string.CompareOrdinal(getName(), obj.ToString());
            }
            Configuration other = (Configuration)obj;
            return string.CompareOrdinal(getName(), other.getName());
        }

        int IComparable.CompareTo(object obj)
        {
            return compareTo(obj);
        }

        public override void clear()
        {
            java.util.ArrayList keys = new java.util.ArrayList();
            // Keys are collected before the table is emptied, because afterwards there would be
            // nothing to report.
            java.util.Iterator iterator = properties.keySet().iterator();
            while (iterator.hasNext())
            {
                keys.add((string)iterator.next());
            }
            // The stamp is taken out of the reported keys, and clear leaves no new stamp behind.
            keys.remove(TIMESTAMP);
            properties.clear();
            fireModificationEvent(keys);
        }

        public override bool isEmpty()
        {
            // A table holding only the stamp counts as empty, since the stamp alone carries no
            // settings.
            return properties.isEmpty() || properties.size() == 1 && properties.containsKey(TIMESTAMP);
        }

        /// <summary>
        /// Lets put send its change event with the source configuration and the single changed key,
        /// while still acting as the plain key list that putAll and clear pass.
        /// </summary>
        internal class ModifiedKeyList : java.util.ArrayList
        {
            internal string key;
            internal TempConfiguration configuration;

            internal ModifiedKeyList(TempConfiguration configuration, string key)
            {
                this.configuration = configuration;
                this.key = key;
                add(key);
            }
        }
    }

    public class ConfigurationUtils : java.lang.Object
    {
        public const string PREF_NODE_PATH = "/com/solrivik/report/config/cc";

        private ConfigurationUtils()
        {
        }

        internal static string toDisplayString(int scope, string name)
        {
            // For example, scope SCOPE_USER with name "myConfig" gives "User::myConfig"; an
            // unknown scope gives "::myConfig", since getScopeName then returns an empty string.
            return ConfigurationManager.getScopeName(scope) + "::" + name;
        }

        public static void stop()
        {
            ConfigurationManager.stop();
        }

        public static int getDefaultConfigScope(string configName)
        {
            // 0 marks that no scope has been chosen yet; later steps run only while it stays 0.
            int scope = 0;
            if (cytanor.lib.core.OS.isWindows())
            {
                try
                {
                    string userName = java.lang.System.getProperty("user.name").ToUpper();
                    // An upper-cased account name ending in "$" and starting with the local host
                    // name, as a Windows machine account's name does, selects system scope; a
                    // failed lookup is swallowed and leaves scope at 0.
                    if (userName.EndsWith("$", StringComparison.Ordinal) && userName.StartsWith(java.net.InetAddress.getLocalHost().getHostName().ToUpper(), StringComparison.Ordinal))
                    {
                        scope = Configuration.SCOPE_SYSTEM;
                    }
                    else if (cytanor.lib.util.DotNetUtils.isDotNet() && userName.Equals("SYSTEM"))
                    {
                        scope = Configuration.SCOPE_SYSTEM;
                    }
                }
                catch (Exception)
                {
                }
            }
            if (scope == 0)
            {
                try
                {
                    // An existing user-scope node with this name wins when the user node is
                    // writeable, so configurations already saved per user keep their scope.
                    if (cytanor.lib.util.PreferencesUtils.isUserWriteable(PREF_NODE_PATH) && cytanor.lib.util.PreferencesUtils.userRoot().node(PREF_NODE_PATH).nodeExists(configName))
                    {
                        return Configuration.SCOPE_USER;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Not inside a try, so a failure here propagates. This check runs even when scope is
            // already SYSTEM; if that account's system node is not writeable, the steps below are
            // skipped and TEMP is returned.
            if (cytanor.lib.util.PreferencesUtils.isSystemWriteable(PREF_NODE_PATH))
            {
                return Configuration.SCOPE_SYSTEM;
            }
            if (scope == 0)
            {
                try
                {
                    // Last choice before temp: any writeable user node, even with no saved
                    // configuration of this name.
                    if (cytanor.lib.util.PreferencesUtils.isUserWriteable(PREF_NODE_PATH))
                    {
                        return Configuration.SCOPE_USER;
                    }
                }
                catch (Exception)
                {
                }
            }
            return Configuration.SCOPE_TEMP;
        }
    }

    public abstract class ConfigurationManager : java.lang.Object
    {
        internal const string NAME_TEMP = "Temp";
        internal const string NAME_USER = "User";
        internal const string NAME_SYSTEM = "System";

        /// <summary>
        /// Created on first use by getInstance and never replaced in the code shown.
        /// </summary>
        private static ConfigurationManager instance;
        private static bool recoveryMode;
        private static bool helpCenterMode;
        private static string recoveryConfiguration;

        public static string NAME_DEFAULT = "Default";
        public const string NAME_TEMP_DEFAULT = "<temporary default>";
        public const string COMMAND_LINE_CONFIG_PROPERTY = "clearreports.config";
        public static bool ISINIT;

        public ConfigurationManager()
        {
        }

        public abstract void addConfigurationChangeListener(ConfigurationChangeListener listener);

        public abstract Configuration getCurrent();

        public abstract java.net.InetAddress[] getAvailableIPAddresses();

        public abstract Configuration get(int scope, string name);

        public abstract void copy(int fromScope, string fromName, int toScope, string toName);

        public abstract Configuration create(int scope, string name);

        public abstract void delete(Configuration configuration);

        public abstract void delete(int scope, string name);

        public abstract void exportToStream(int scope, string name, java.io.OutputStream output);

        public abstract Configuration[] getAll(int scope);

        public abstract void setCurrent(Configuration configuration);

        public abstract void importFromStream(int scope, string name, java.io.InputStream input);

        public abstract void put(int scope, string name, Configuration configuration);

        public abstract void rename(int fromScope, string fromName, int toScope, string toName);

        public abstract Configuration setTemporaryProperties(java.util.Properties properties);

        public abstract Configuration setTemporaryPropertiesFromURL(java.net.URL url);

        public abstract void removeConfigurationChangeListener(ConfigurationChangeListener listener);

        public abstract void addConfigurationMigrator(ConfigurationMigrator migrator);

        public abstract void removeConfigurationMigrator(ConfigurationMigrator migrator);

        internal abstract void stopImpl();

        public virtual Configuration get(string fullName)
        {
            // Splits at the first slash only, so "User/a/b" gives scope name "User" and
            // configuration name "a/b".
            int index = fullName.IndexOf('/');
            if (index < 0)
            {
                throw new java.lang.IllegalArgumentException("The configuration name must be in the format scope/name, e.g. User/myConfig");
            }
            string scopeName = fullName.Substring(0, index);
            string name = fullName.Substring(index + 1);
            // Matching is case-insensitive, so "user/x" works; any other prefix leaves -1, which
            // is passed on to get(scope, name) as is.
            int scope = -1;
            if (scopeName.Equals(NAME_USER, StringComparison.OrdinalIgnoreCase))
            {
                scope = Configuration.SCOPE_USER;
            }
            else if (scopeName.Equals(NAME_SYSTEM, StringComparison.OrdinalIgnoreCase))
            {
                scope = Configuration.SCOPE_SYSTEM;
            }
            else if (scopeName.Equals(NAME_TEMP, StringComparison.OrdinalIgnoreCase))
            {
                scope = Configuration.SCOPE_TEMP;
            }
            return get(scope, name);
        }

        public static ConfigurationManager getInstance()
        {
            if (instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each building a manager.
                lock (typeof(ConfigurationManager))
                {
                    if (instance == null)
                    {
                        instance = new ConfigurationManagerImpl();
                    }
                }
            }
            return instance;
        }

        public static string getScopeName(int scope)
        {
            // Only one branch can match, so the result is one scope name or "" for an unknown
            // scope.
            java.lang.StringBuffer buffer = new java.lang.StringBuffer();
            if (scope == Configuration.SCOPE_SYSTEM)
            {
                buffer.append(NAME_SYSTEM);
            }
            if (scope == Configuration.SCOPE_USER)
            {
                buffer.append(NAME_USER);
            }
            if (scope == Configuration.SCOPE_TEMP)
            {
                buffer.append(NAME_TEMP);
            }
            return buffer.toString();
        }

        internal static void stop()
        {
            // Calling stop before any getInstance does nothing, as no manager exists yet.
            if (instance != null)
            {
                instance.stopImpl();
            }
        }

        public static bool isReadable(int scope)
        {
            try
            {
                switch (scope)
                {
                    case Configuration.SCOPE_SYSTEM:
                        return cytanor.lib.util.PreferencesUtils.isSystemReadable(ConfigurationUtils.PREF_NODE_PATH);
                    case Configuration.SCOPE_USER:
                        return cytanor.lib.util.PreferencesUtils.isUserReadable(ConfigurationUtils.PREF_NODE_PATH);
                    case Configuration.SCOPE_TEMP:
                        return true;
                    default:
                        // This exception is not a SecurityException, so an unknown scope reaches
                        // the caller instead of returning false.
                        throw new java.lang.IllegalArgumentException(java.lang.String.valueOf(scope));
                }
            }
            catch (java.lang.SecurityException)
            {
                // A denied permission check means "not readable" rather than an error.
                return false;
            }
        }

        public static bool isWriteable(int scope)
        {
            try
            {
                switch (scope)
                {
                    case Configuration.SCOPE_SYSTEM:
                        return cytanor.lib.util.PreferencesUtils.isSystemWriteable(ConfigurationUtils.PREF_NODE_PATH);
                    case Configuration.SCOPE_USER:
                        return cytanor.lib.util.PreferencesUtils.isUserWriteable(ConfigurationUtils.PREF_NODE_PATH);
                    case Configuration.SCOPE_TEMP:
                        return true;
                    default:
                        throw new java.lang.IllegalArgumentException(java.lang.String.valueOf(scope));
                }
            }
            catch (java.lang.SecurityException)
            {
                // As with isReadable, a denied check means "not writeable"; temp scope always
                // qualifies because it lives only in memory.
                return false;
            }
        }

        public static bool isRecoveryMode()
        {
            // These mode flags and the recovery configuration name are plain static values with no
            // other logic here.
            return recoveryMode;
        }

        public static void setRecoveryMode(bool mode)
        {
            recoveryMode = mode;
        }

        public static bool isHelpCenterMode()
        {
            return helpCenterMode;
        }

        public static void setHelpCenterMode(bool mode)
        {
            helpCenterMode = mode;
        }

        public static string getRecoveryConfiguration()
        {
            return recoveryConfiguration;
        }

        public static void setRecoveryConfiguration(string configuration)
        {
            recoveryConfiguration = configuration;
        }
    }

}
