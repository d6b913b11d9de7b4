/*
 * Presents a handler-backed store as a named, scoped configuration. Reads go straight to the
 * handler. Writes update the handler, stamp the current time under "timestamp", and then notify
 * listeners through the ConfigurationManager singleton cast to ConfigurationManagerImplBase. The
 * stamp is stripped from getProperties and ignored by isEmpty, so a configuration holding only its
 * stamp counts as empty. Handler failures on reads are logged at debug level and replaced by null,
 * the default or an empty result.
 */
namespace cytanor.config
{
    using cytanor.logging;
    using java.lang;
    using java.util;
    using java.util.prefs;

    /// <summary>
    /// Default implementation of a configuration backed by a configuration handler.
    /// </summary>
    public class ConfigurationImpl : Object, Configuration, Comparable
    {
        /// <summary>
        /// Keys that are stored internally and left out of the properties.
        /// </summary>
        private static readonly ArrayList hiddenKeys;
        /// <summary>
        /// Key under which the description of a configuration is stored.
        /// </summary>
        private static string descriptionKey;
        /// <summary>
        /// Configuration handler to read/write configuration values from/to underlying system.
        /// </summary>
        private ConfigurationHandler handler;
        /// <summary>
        /// Name of this configuration.
        /// </summary>
        private readonly string name;
        /// <summary>
        /// Scope of this configuration.
        /// </summary>
        private readonly int scope;
        /// <summary>
        /// Value for scope variable which denotes application wide configuration.
        /// </summary>
        public const int SCOPE_SYSTEM = 1;
        /// <summary>
        /// Value for scope variable which denotes user specific configuration.
        /// </summary>
        public const int SCOPE_USER = 2;
        /// <summary>
        /// Value for scope variable which denotes temporary configuration.
        /// </summary>
        public const int SCOPE_TEMP = 4;
        /// <summary>
        /// Name of temporary configuration.
        /// </summary>
        public const string NAME_TEMP = "<temp copy>";
        /// <summary>
        /// Key to store timestamp about last modification inside configuration values.
        /// </summary>
        internal const string TIMESTAMP = "timestamp";

        /// <summary>
        /// Used by clear with TYPE_CLEAR; the cast fails if the manager singleton is not a
        /// ConfigurationManagerImplBase.
        /// </summary>
        protected internal virtual void fireEvent(int eventType)
        {
            ((ConfigurationManagerImplBase) ConfigurationManager.getInstance()).fireConfigurationChangeEvent(this, eventType);
        }

        /// <summary>
        /// Called by put and putAll with the keys they wrote.
        /// </summary>
        protected internal virtual void fireModificationEvent(List changedProps)
        {
            ((ConfigurationManagerImplBase) ConfigurationManager.getInstance()).fireConfigurationModificationEvent(this, changedProps, true);
        }

        /// <summary>
        /// A null default means a missing key yields null, and an IllegalStateException from the
        /// handler yields null too, so callers cannot tell the two apart.
        /// </summary>
        public virtual string get(string key)
        {
            try
            {
                return this.handler.get(key, null);
            }
            catch (IllegalStateException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }

            return null;
        }

        public virtual string getDescription()
        {
            return this.get(descriptionKey);
        }

        public virtual string getName()
        {
            return this.name;
        }

        /// <summary>
        /// Builds a fresh snapshot on each call: every handler key is read with an empty-string
        /// default, then the hidden keys are removed.
        /// </summary>
        public virtual Properties getProperties()
        {
            Properties properties = new Properties();
            try
            {
                try
                {
                    string[] array = this.handler.keys();
                    for (int i = 0; i < array.Length; i++)
                    {
                        string value = array[i];
                        properties.put(value, this.handler.get(value, ""));
                    }
                }
                catch (BackingStoreException exception)
                {
                    // A failure while listing or reading keys keeps whatever was copied before it
                    // and still continues to strip the hidden keys.
                    LogManager.getConfigLogger().debug(exception);
                }
                // Removing the hidden keys after copying keeps the timestamp out of the result,
                // and so out of equals comparisons as well.
                Iterator iterator = hiddenKeys.iterator();
                while (iterator.hasNext())
                {
                    properties.remove((string) iterator.next());
                }
            }
            catch (IllegalStateException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }

            return properties;
        }

        public virtual int getScope()
        {
            return this.scope;
        }

        public virtual void put(string key, string value)
        {
            // Reads without a default so that a missing key compares as null.
            string text = this.handler.get(key, null);
            // Unchanged values return early with no timestamp and no event. For example, put("a",
            // null) when "a" is absent does nothing.
            if (value == null ? text == null : value.Equals(text))
            {
                return;
            }
            // A null value deletes the key rather than storing null.
            if (value == null)
            {
                this.handler.remove(key);
            }
            else
            {
                this.handler.put(key, value);
            }
            // The stamp is rewritten only after a real change.
            this.handler.put(TIMESTAMP, String.valueOf(java.lang.System.currentTimeMillis()));
            // A null key still reaches the handler above, but no modification event is fired for
            // it.
            if (key != null)
            {
                this.fireModificationEvent(Arrays.asList(new string[] { key }));
            }
        }

        /// <summary>
        /// Unlike put, values are not compared with the old ones, so the stamp and event happen
        /// even when nothing changed. Null values are passed to handler.put instead of removing the
        /// key.
        /// </summary>
        public virtual void putAll(Map map)
        {
            ArrayList list1 = new ArrayList();
            Iterator iterator1 = map.keySet().iterator();
            while (iterator1.hasNext())
            {
                object obj2 = iterator1.next();
                // Keys and values are cast to string, so a non-string entry throws
                // InvalidCastException partway through the loop, leaving earlier entries written.
                this.handler.put((string) obj2, (string) map.get(obj2));
                if (obj2 != null)
                {
                    list1.add((string) obj2);
                }
            }
            this.handler.put(TIMESTAMP, String.valueOf(java.lang.System.currentTimeMillis()));
            // Fires even for an empty map, with an empty key list.
            this.fireModificationEvent(list1);
        }

        public ConfigurationImpl(ConfigurationHandler handler, int scope, string name)
        {
            this.name = name;
            this.scope = scope;
            this.handler = handler;
        }

        /// <summary>
        /// def is returned both for a missing key and when the handler throws
        /// IllegalStateException.
        /// </summary>
        public virtual string get(string key, string def)
        {
            try
            {
                return this.handler.get(key, def);
            }
            catch (IllegalStateException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }

            return def;
        }

        public override string toString()
        {
            return ConfigurationUtils.toDisplayString(this.getScope(), this.getName());
        }

        [global::System.Obsolete]
        public virtual void putAll(Map map, bool importDatasources)
        {
            // The importDatasources flag is ignored; the call behaves exactly like putAll(map)
            // after logging a deprecation message.
            LogManager.deprecatedMessage();
            this.putAll(map);
        }

        public virtual void setDescription(string description)
        {
            // The description is an ordinary entry under "config.description", so it also appears
            // in getProperties. Passing null removes it through put.
            this.put(descriptionKey, description);
        }

        public override bool equals(object obj)
        {
            if (!(obj is Configuration))
            {
                return false;
            }
            Configuration config = (Configuration)obj;
            // Checks run in order and short-circuit, so the costly property snapshots of both
            // sides are built only when scope, name and description match. Description uses
            // null-tolerant string.Equals.
            return ((((config.getScope() == this.getScope()) && config.getName().Equals(this.getName())) && string.Equals(config.getDescription(), this.getDescription())) && config.getProperties().equals(this.getProperties()));
        }

        /// <summary>
        /// Orders by name alone, using ordinal comparison: "B" sorts before "a". Two configurations
        /// with equal names compare as 0 even when scope or contents differ. A non-Configuration
        /// argument is compared by its ToString text.
        /// </summary>
        public virtual int compareTo(object arg0)
        {
            if (!(arg0 is Configuration))
            {
                return string.CompareOrdinal(this.getName(), arg0.ToString());
            }
            Configuration config = (Configuration)arg0;
            return string.CompareOrdinal(this.getName(), config.getName());
        }

        public virtual void clear()
        {
            try
            {
                this.handler.clear();
                // The clear event fires only if the handler's clear did not throw. Clearing also
                // removes the timestamp.
                this.fireEvent(ConfigurationChangeEvent.TYPE_CLEAR);
            }
            catch (BackingStoreException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }
        }

        public virtual bool isEmpty()
        {
            try
            {
                string[] array = this.handler.keys();
                // Keys ["timestamp"] give true; ["timestamp", "a"] give false.
                return ((array.Length == 0) || ((array.Length == 1) && TIMESTAMP.Equals(array[0])));
            }
            catch (BackingStoreException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }
            catch (IllegalStateException exception)
            {
                LogManager.getConfigLogger().debug(exception);
            }

            // A failure while listing keys reports the configuration as empty.
            return true;
        }

        public virtual void flush()
        {
            // Scope is compared by equality, not as a bit flag, so only a scope of exactly
            // SCOPE_TEMP (4) skips the handler.
            if (this.getScope() != SCOPE_TEMP)
            {
                this.handler.flush();
            }
        }

        internal virtual void sync()
        {
            if (this.getScope() != SCOPE_TEMP)
            {
                this.handler.sync();
            }
        }

        static ConfigurationImpl()
        {
            // Only the timestamp is hidden; the description key stays visible in properties.
            hiddenKeys = new ArrayList();
            hiddenKeys.add(TIMESTAMP);
            descriptionKey = "config.description";
        }

        /// <summary>
        /// These four members forward to the Configuration interface's shared default
        /// implementations.
        /// </summary>
        public virtual string get(ConfigKey f) => Configuration.__DefaultMethods.get(this, f);
        public virtual object getValue(ConfigKey f) => Configuration.__DefaultMethods.getValue(this, f);
        public virtual void put(ConfigKey f, string g) => Configuration.__DefaultMethods.put(this, f, g);
        public virtual void putValue(ConfigKey f, object g) => Configuration.__DefaultMethods.putValue(this, f, g);

        /// <summary>
        /// Explicit IComparable implementation so that .NET sorting uses compareTo.
        /// </summary>
        int global::System.IComparable.CompareTo(object f) => this.compareTo(f);
    }
}
