/*
 * Stores configuration values in a java.util.prefs Preferences node and splits values longer than
 * 8192 characters into chunks. The first 8192 characters go under the key itself, and the
 * remainder goes in 8192-character pieces under key$1, key$2 and onward. get reassembles the
 * chunks when the stored base value is at least 8192 characters. put removes old chunks before
 * writing, and keys hides chunk entries so callers see only whole keys.
 */
namespace cytanor.config
{
    using System.Text.RegularExpressions;
    using java.lang;
    using java.util;
    using java.util.prefs;

    internal class PreferencesConfigurationHandler : Object, ConfigurationHandler
    {
        private readonly Preferences preferences;

        public virtual void remove(string key)
        {
            this.preferences.remove(key);
            // Chunk removal starts at index 1 and stops at the first index with no entry.
            this.removeChunks(key, 1);
        }

        private void removeChunks(string key, int index)
        {
            string text = new StringBuilder().append(key).append('$').append(index).toString();
            if (this.preferences.get(text, null) != null)
            {
                this.preferences.remove(text);
                this.removeChunks(key, index + 1);
            }
        }

        /// <summary>
        /// For a 10000-character remainder at index 1, key$1 gets 8192 characters and key$2 gets
        /// 1808.
        /// </summary>
        private void putChunks(string key, string rest, int index)
        {
            if (rest.Length > 8192)
            {
                this.preferences.put(new StringBuilder().append(key).append('$').append(index).toString(), rest.Substring(0, 8192));
                this.putChunks(key, rest.Substring(8192), index + 1);
            }
            else
            {
                this.preferences.put(new StringBuilder().append(key).append('$').append(index).toString(), rest);
            }
        }

        /// <summary>
        /// Continues only while each chunk is exactly 8192 characters. A shorter chunk, or an empty
        /// or missing one, ends the value. A 20000-character value reads the 8192-character base,
        /// then $1 with 8192 and $2 with 3616, and stops.
        /// </summary>
        private StringBuilder appendChunks(string key, StringBuilder sb, int index)
        {
            string chunk = this.preferences.get(new StringBuilder().append(key).append('$').append(index).toString(), "");
            if (chunk.Length == 0)
            {
                return sb;
            }
            sb.append(chunk);
            if (chunk.Length == 0x2000)
            {
                return this.appendChunks(key, sb, index + 1);
            }
            return sb;
        }

        internal PreferencesConfigurationHandler(Preferences p)
        {
            this.preferences = p;
        }

        public virtual string get(string key, string def)
        {
            string value = this.preferences.get(key, def);
            if (value == null)
            {
                return null;
            }
            // A value of exactly 8192 characters is stored whole by put, so reassembly finds no
            // key$1 and returns it unchanged.
            if (value.Length < 0x2000)
            {
                return value;
            }
            StringBuilder sb = new StringBuilder(value);
            return this.appendChunks(key, sb, 1).toString();
        }

        public virtual void put(string key, string value)
        {
            // Removing first matters when the new value ends on a full chunk. Without it,
            // replacing a 20000-character value with a 16384-character one would leave the stale
            // key$2, and get would append it.
            this.remove(key);
            if (value.Length <= 0x2000)
            {
                this.preferences.put(key, value);
            }
            else
            {
                this.preferences.put(key, value.Substring(0, 8192));
                this.putChunks(key, value.Substring(8192), 1);
            }
        }

        public virtual void clear()
        {
            this.preferences.clear();
        }

        public virtual void flush()
        {
            this.preferences.flush();
        }

        public virtual void sync()
        {
            this.preferences.sync();
        }

        public virtual string[] keys()
        {
            string[] array = this.preferences.keys();
            ArrayList list1 = new ArrayList();
            for (int i = 0; i < array.Length; i++)
            {
                string str = array[i];
                // Drops any key of the form name$digits, including one a caller stored directly
                // under such a name.
                if (!Regex.IsMatch(str, "^[^$]+\\$[0-9]+\\z"))
                {
                    list1.add(str);
                }
            }
            return (string[])list1.toArray(new string[0]);
        }
    }
}
