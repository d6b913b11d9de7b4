/*
 * Holds named data source configurations in several scopes and offers lookup, creation, removal,
 * import and export across them: system and user preferences, a temporary in-memory map, a
 * per-HTTP-session map, and an application store kept in persistence under "datasources". Every
 * lookup goes through GetConfigurationMap, which first calls RefreshConfigurations. That call
 * reloads a preference map at most once every 30 seconds, and only when the stored timestamp
 * changed; it also loads the application store once. Writes go through StoreConfiguration,
 * RemoveConfiguration or RemoveApplicationConfiguration. Creation, import, preference-side removal
 * and property changes are reported to the registered listeners in registration order. Application
 * entries are keyed by name but each key holds an array of configurations told apart by UID, and
 * scope 7 lookups show only those whose allowed groups include the current user.
 */
using cytanor.lib.util;
using cytanor.persistence;
using ikvm.runtime;
using java.lang;
using java.util;
using java.util.prefs;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System;

namespace cytanor.report.config.datasource
{
    /// <summary>
    /// Every member is static and the constructor is private, so all state lives in the static
    /// fields below and is filled by the static constructor before any method runs.
    /// </summary>
    public class DataSourceConfigurationManager : global::java.lang.Object
    {
        /// <summary>
        /// Stays null until the first addDataSourceConfigurationListener call, which is why every
        /// notification loop checks for null first.
        /// </summary>
        private static global::java.util.ArrayList listeners;
        /// <summary>
        /// Scope 0 means the configuration is built but kept nowhere; createDataSourceConfiguration
        /// returns it without storing it or telling listeners.
        /// </summary>
        public const int NO_STORE = 0;
        /// <summary>
        /// Scope values 1 and 2 are also the only ones RefreshConfigurations reloads from a
        /// preferences tree and the only ones SetPreferencesMap assigns.
        /// </summary>
        public const int SYSTEM_PREFERENCES = 1;
        public const int USER_PREFERENCES = 2;
        [global::System.Obsolete]
        public const int ALL_PREFERENCES = 3;
        /// <summary>
        /// Scope 4 is backed by an in-memory map that is never refreshed, and it is always readable
        /// and writable.
        /// </summary>
        public const int TEMPORARY_PREFERENCES = 4;
        /// <summary>
        /// Scope 6 lives in an attribute of the current HTTP session; outside a servlet call,
        /// reaching it throws IllegalStateException.
        /// </summary>
        public const int USER_SESSION = 6;
        /// <summary>
        /// Scope 7 entries are persisted one per UID and grouped in memory by configuration name.
        /// </summary>
        public const int APPLICATION = 7;
        /// <summary>
        /// Replaced wholesale by SetPreferencesMap whenever RefreshConfigurations reloads or resets
        /// scope 1, so callers must not keep a reference across refreshes.
        /// </summary>
        private static global::java.util.Map systemConfigurations;
        /// <summary>
        /// Replaced the same way for scope 2.
        /// </summary>
        private static global::java.util.Map userConfigurations;
        /// <summary>
        /// Created once in the static constructor and never replaced; GetConfigurationMap(4) hands
        /// out this live map.
        /// </summary>
        private static global::java.util.Map temporaryConfigurations;
        /// <summary>
        /// Maps a configuration name to an array of configurations with distinct UIDs. An array can
        /// become empty after a removal while its key stays.
        /// </summary>
        private static global::java.util.Map applicationConfigurations;
        /// <summary>
        /// Index 0 belongs to system preferences and index 1 to user preferences. Each slot holds
        /// the last timestamp read from that tree, and a mismatch triggers a reload. Both start at
        /// 0.
        /// </summary>
        private static long[] preferenceTimestamps = new long[2];
        /// <summary>
        /// Same indexing. Each slot holds the time of the last refresh check, in milliseconds; the
        /// initial 0 makes the first check run at once.
        /// </summary>
        private static long[] lastCheckTimes = new long[2];
        /// <summary>
        /// Assigned at the end of static initialisation.
        /// </summary>
        private static cytanor.report.config.datasource.DataSourceConfigurationManager instance;

        /// <summary>
        /// Created lazily by GetCallerId and reused afterwards.
        /// </summary>
        private static global::ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Searches the scopes in the priority order of getDataSource(string), so the name counts
        /// as existing if any reachable scope holds it, including a session or group-visible
        /// application entry.
        /// </summary>
        public static bool exists(string configurationName)
        {
            return getDataSource(configurationName) != null;
        }

        /// <summary>
        /// Creates a configuration in the given scope, stores it and then announces it to
        /// listeners. A name clash outside scope 7 is resolved with a numbered suffix.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration createDataSourceConfiguration(string configurationName, int scope)
        {
            // Scope 0 returns before the name checks, so a null or blank name is accepted here and
            // nothing is stored or reported.
            if (scope == 0)
            {
                return new global::cytanor.report.config.datasource.DataSourceConfiguration(configurationName, scope);
            }
            if (configurationName == null)
            {
                string text = "[DataSourceConfigurationManager - createDataSourceConfiguration(String, int)] The parameter 'configurationName' must not be  null.";
                throw new global::java.lang.NullPointerException(text);
            }
            // The name is trimmed before the empty check, so "   " fails with
            // IllegalArgumentException while " Sales " is stored as "Sales".
            configurationName = global::java.lang.String.instancehelper_trim(configurationName);
            if (global::java.lang.String.instancehelper_length(configurationName) == 0)
            {
                string text2 = "[DataSourceConfigurationManager - createDataSourceConfiguration(String, int)] The parameter 'configurationName' must not be empty.";
                throw new global::java.lang.IllegalArgumentException(text2);
            }
            // The merged view cannot own a configuration, so it is refused as a target.
            if (scope == 3)
            {
                string text3 = "[DataSourceConfigurationManager - createDataSourceConfiguration(String, int)] Invalid value for parameter 'preferenceScope'";
                throw new global::java.lang.IllegalArgumentException(text3);
            }
            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration;
            // In scope 7 several configurations may share a name; StoreConfiguration tells them
            // apart by UID, so no renaming is done.
            if (scope == 7)
            {
                dataSourceConfiguration = new global::cytanor.report.config.datasource.DataSourceConfiguration(configurationName, scope);
            }
            else
            {
                // The clash check uses the map of the target scope. For example, if "Sales"
                // already exists in user preferences, the new configuration becomes "Sales (1)",
                // or "Sales (2)" when that is also taken.
                global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration2 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(configurationName, scope);
                if (dataSourceConfiguration2 != null)
                {
                    configurationName = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getUniqueName(configurationName, scope);
                }
                dataSourceConfiguration = new global::cytanor.report.config.datasource.DataSourceConfiguration(configurationName, scope);
            }
            // Storing comes first. If it throws, for example a SecurityException for a
            // write-protected preferences node, no listener hears about the configuration.
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.StoreConfiguration(dataSourceConfiguration, scope);
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners != null)
            {
                for (int i = 0; i < global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.size(); i++)
                {
                    ((global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener)global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.get(i)).addedDataSourceConfiguration(dataSourceConfiguration);
                }
            }
            // The caller gets the same object that was stored, so later property changes on it go
            // through NotifyPropertyChanged for that stored configuration.
            return dataSourceConfiguration;
        }

        /// <summary>
        /// Exact-name lookup in one scope after a refresh. Scope 7 returns only the first
        /// group-visible entry per name, and scope 3 uses the merged view. An unknown scope value
        /// throws from RefreshConfigurations before any map is touched.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration getDataSourceConfiguration(string configurationName, int preferenceScope)
        {
            global::java.util.Map m = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(preferenceScope);
            return (global::cytanor.report.config.datasource.DataSourceConfiguration)m.get(configurationName);
        }

        /// <summary>
        /// Scope 7 is checked against the raw application map without the group filter, so this
        /// returns true even when the current user cannot see the entry. A key whose array was
        /// emptied by a removal counts as absent.
        /// </summary>
        public static bool exists(string configurationName, int preferenceScope)
        {
            if (preferenceScope == 7)
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.get(configurationName);
                return array != null && array.Length > 0;
            }
            // All other scopes go through the refreshed, filtered lookup, so scope 6 outside an
            // HTTP session throws IllegalStateException.
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(configurationName, preferenceScope) != null;
        }

        /// <summary>
        /// Removes by name within one scope through RemoveConfiguration. Unknown names return
        /// quietly. Scope 7 ends in the IllegalArgumentException from CanWrite once a visible entry
        /// is found; application entries are removed through the overload that takes the
        /// configuration.
        /// </summary>
        [global::System.Obsolete]
        public static void removeDatasourceConfiguration(string configurationName, int preferenceScope)
        {
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.RemoveConfiguration(configurationName, preferenceScope);
        }

        /// <summary>
        /// Returns a copy, so a caller changing the array does not change the registered listeners;
        /// with none registered it returns an empty array.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener[] getDataSourceConfigurationListeners()
        {
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners == null)
            {
                return new global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener[0];
            }
            return (global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener[])global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.toArray(new global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener[global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.size()]);
        }

        /// <summary>
        /// Finds a free name in the given scope. The base is cut to 80 characters and trimmed, then
        /// " (n)" is appended with n counting up from 1 until getDataSourceConfiguration finds
        /// nothing.
        /// </summary>
        public static string getUniqueName(string configurationName, int preferenceScope)
        {
            int num = 1;
            string text = configurationName;
            // Names longer than 80 characters are cut first, so even a free name comes back
            // shortened and trimmed.
            if (global::java.lang.String.instancehelper_length(text) > 80)
            {
                text = global::java.lang.String.instancehelper_substring(text, 0, 80);
            }
            string text2 = global::java.lang.String.instancehelper_trim(text);
            string text3 = text2;
            // The trimmed base itself is tried first; only on a clash do the numbered candidates
            // start.
            while (global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(text3, preferenceScope) != null)
            {
                string str = new global::java.lang.StringBuilder().append(" (").append(num).append(")").toString();
                // The base is shortened so that base plus suffix fits in 80 characters. For an
                // 80-character base and " (1)" (4 characters) the base becomes 76 characters. The
                // shortened base is kept for later rounds, and " (10)" shortens it by one more
                // character.
                if (global::java.lang.String.instancehelper_length(text2) + global::java.lang.String.instancehelper_length(str) > 80)
                {
                    text2 = global::java.lang.String.instancehelper_substring(text2, 0, 80 - global::java.lang.String.instancehelper_length(str));
                }
                text3 = new global::java.lang.StringBuilder().append(text2).append(str).toString();
                num++;
            }
            return text3;
        }

        /// <summary>
        /// Checks write access on the root data source preferences path. Scope 3 is false, scope 4
        /// is true, scope 6 is true only inside an HTTP session, and scope 7 or any undefined value
        /// throws IllegalArgumentException.
        /// </summary>
        public static bool isWriteable(int preferenceScope)
        {
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.CanWrite(preferenceScope, "/com/solrivik/report/config/datasource");
        }

        /// <summary>
        /// Opens the file and hands the stream to the stream overload, which writes the XML through
        /// DataSourceConfigurationXMLFileStore.
        /// </summary>
        public static void exportDataSourceConfigurations(global::cytanor.report.config.datasource.DataSourceConfiguration[] configs, global::java.io.File exportFile)
        {
            try
            {
                // A missing file is handed to ReportExceptionFactory. The result of that call is
                // thrown.
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.exportDataSourceConfigurations(configs, new global::java.io.FileOutputStream(exportFile));
            }
            catch (global::java.io.FileNotFoundException ex)
            {
                // The only checked failure here is the file not being openable; it is wrapped into
                // a ReportException with the original as its cause.
                throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        /// <summary>
        /// Removes each configuration by name in the scope given here, not the scope recorded in
        /// each configuration. Names not found are skipped without error, and a null array throws
        /// NullPointerException.
        /// </summary>
        public static void removeDatasourceConfigurations(global::cytanor.report.config.datasource.DataSourceConfiguration[] configs, int preferenceScope)
        {
            for (int i = 0; i < configs.Length; i++)
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.removeDatasourceConfiguration(configs[i].getConfigurationName(), preferenceScope);
            }
        }

        /// <summary>
        /// Registers a listener at the end of the list. Adding the same listener twice means it is
        /// notified twice, and ArrayList.remove later drops only the first occurrence.
        /// </summary>
        public static void addDataSourceConfigurationListener(global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener dscl)
        {
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners == null)
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners = new global::java.util.ArrayList();
            }
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.add(dscl);
        }

        /// <summary>
        /// Returns all configurations of one scope as a new array. Scope 7 flattens every array in
        /// the application map with no group filter and no refresh; the other scopes use the
        /// refreshed map from GetConfigurationMap.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration[] getDataSourceConfigurations(int scope)
        {
            object obj;
            if (scope == 7)
            {
                obj = new global::java.util.ArrayList();
                global::java.util.Iterator iterator = global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.values().iterator();
                while (iterator.hasNext())
                {
                    global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])iterator.next();
                    foreach (global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration in array)
                    {
                        ((global::java.util.ArrayList)obj).add(dataSourceConfiguration);
                    }
                }
            }
            else
            {
                // For scope 3 these are the values of the freshly merged map, so only one
                // configuration per name survives, the one put last in GetConfigurationMap.
                obj = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(scope).values();
            }
            // The array is sized from the collection first and then filled by toArray, so it holds
            // exactly the collection's elements.
            global::cytanor.report.config.datasource.DataSourceConfiguration[] array2 = new global::cytanor.report.config.datasource.DataSourceConfiguration[((global::java.util.Collection)obj).size()];
            global::java.util.Collection collection = (global::java.util.Collection)obj;
            object[] array3 = array2;
            collection.toArray(array3);
            return array2;
        }

        /// <summary>
        /// Reports read access for a scope. Scope 7 has no case here and falls to the default, so
        /// it throws IllegalArgumentException.
        /// </summary>
        public static bool isReadable(int preferenceScope)
        {
            switch (preferenceScope)
            {
                case 1:
                    return global::cytanor.lib.util.PreferencesUtils.isSystemReadable("/com/solrivik/report/config/datasource");
                case 2:
                    return global::cytanor.lib.util.PreferencesUtils.isUserReadable("/com/solrivik/report/config/datasource");
                case 4:
                    return true;
                case 3:
                    // The merged view counts as readable only when both preference trees are.
                    return global::cytanor.lib.util.PreferencesUtils.isSystemReadable("/com/solrivik/report/config/datasource") && global::cytanor.lib.util.PreferencesUtils.isUserReadable("/com/solrivik/report/config/datasource");
                case 6:
                    try
                    {
                        // Getting the session map also creates and attaches it on first use, so
                        // this check has that side effect. Outside an HTTP session the
                        // IllegalStateException is caught and the scope is reported unreadable.
                        return global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(preferenceScope) != null;
                    }
                    catch (global::java.lang.IllegalStateException)
                    {
                    }
                    return false;
                default:
                    {
                        string text = new global::java.lang.StringBuilder().append("Invalid value for scope: ").append(global::java.lang.String.valueOf(preferenceScope)).toString();
                        throw new global::java.lang.IllegalArgumentException(text);
                    }
            }
        }

        /// <summary>
        /// Puts a configuration into its backing store. Scopes 1 and 2 write preferences and then
        /// fall through to the in-memory map, scopes 4 and 6 only update the map, and scope 7
        /// persists the entry and updates the name-keyed array.
        /// </summary>
        internal static void StoreConfiguration(global::cytanor.report.config.datasource.DataSourceConfiguration dsc, int scope)
        {
            switch (scope)
            {
                case 1:
                case 2:
                    // SaveToPreferences throws SecurityException when the node is not writable,
                    // and then the in-memory map is left unchanged.
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.SaveToPreferences(dsc, scope);
                    break;
                case 4:
                case 6:
                    break;
                case 7:
                    {
                        global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
                        // The configuration is serialised to XML into the builder. The builder's
                        // content is then stored under datasources/<UID>, so each UID has its own
                        // persisted value and equal names do not overwrite each other.
                        global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore.saveToReportXMLFile(dsc, stringBuilder, 0);
                        global::cytanor.persistence.Persistence.getRecoveryEnabledInstance().resolve("datasources").resolve(dsc.getUID().toString()).setString(stringBuilder.toString());
                        // The reload event is sent before the in-memory array is updated.
                        global::cytanor.report.config.datasource.DataSourceSynchronizer.SendReloadEvent();
                        // A name seen for the first time yields an empty array here, so the loop
                        // below finds nothing and the configuration is appended as the only
                        // element.
                        global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.getOrDefault(dsc.getConfigurationName(), new global::cytanor.report.config.datasource.DataSourceConfiguration[0]);
                        for (int j = 0; j < array.Length; j++)
                        {
                            // When the UID is already present, the element is replaced inside the
                            // array object already in the map, so no put is needed.
                            if (dsc.getUID().equals(array[j].getUID()))
                            {
                                array[j] = dsc;
                                return;
                            }
                        }
                        int length = array.Length;
                        // Otherwise the array grows by one and is put back. For example, an array
                        // of length 2 becomes length 3 with the new configuration at index 2.
                        global::cytanor.report.config.datasource.DataSourceConfiguration[] array2 = (global::cytanor.report.config.datasource.DataSourceConfiguration[])global::java.util.Arrays.copyOf(array, length + 1);
                        array2[length] = dsc;
                        global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.put(dsc.getConfigurationName(), array2);
                        return;
                    }
                default:
                    {
                        string text = new global::java.lang.StringBuilder().append("Invalid value for parameter 'scope': ").append(scope).toString();
                        throw new global::java.lang.IllegalArgumentException(text);
                    }
            }
            // Reached only for scopes 1, 2, 4 and 6. The map comes through GetConfigurationMap, so
            // scope 6 outside an HTTP session throws IllegalStateException here.
            global::java.util.Map map = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(scope);
            // An object already held as a value is not put again. Any other object replaces
            // whatever entry carries the same name.
            if (!map.containsValue(dsc))
            {
                map.put(dsc.getConfigurationName(), dsc);
            }
        }

        /// <summary>
        /// Forwards a property change to the listeners, but only for a configuration that this
        /// manager holds and only when the value really changed.
        /// </summary>
        internal static void NotifyPropertyChanged(global::cytanor.report.config.datasource.DataSourceConfiguration dsc, string property, string oldValue, string newValue)
        {
            // The nested checks return early unless the configuration is a value in the temporary,
            // user or system map, or its name is a key of the application map. A configuration
            // held only in the session map passes only through that last name check.
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations == null || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations.containsValue(dsc))
            {
                if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations == null || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations.containsValue(dsc))
                {
                    if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations == null || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations.containsValue(dsc))
                    {
                        if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations == null || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.containsKey(dsc.getConfigurationName()))
                        {
                            return;
                        }
                    }
                }
            }
            // When the name is an application key, the configuration must also equal one element
            // of that name's array. A user-scope configuration that shares its name with an
            // application entry is therefore reported only if equals matches one of the array's
            // elements.
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations != null && global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.containsKey(dsc.getConfigurationName()))
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.get(dsc.getConfigurationName());
                int num = 0;
                int num2 = 0;
                while (num2 < array.Length)
                {
                    global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = array[num2];
                    if (dataSourceConfiguration.equals(dsc))
                    {
                        num = 1;
                        break;
                    }
                    num2++;
                }
                if (num == 0)
                {
                    return;
                }
            }
            // Null old and new values are treated as "". A change from null to "" is seen as no
            // change and is not reported.
            if (oldValue == null)
            {
                oldValue = "";
            }
            if (newValue == null)
            {
                newValue = "";
            }
            // Equal values produce no event, so calls that repeat the current value stay silent.
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners != null && !global::java.lang.String.instancehelper_equals(oldValue, newValue))
            {
                for (int i = 0; i < global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.size(); i++)
                {
                    ((global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener)global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.get(i)).propertyChanged(dsc, property, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Rebuilds the application map from persistence. Each child under "datasources" is parsed
        /// into a configuration, the results are grouped by configuration name, and every name's
        /// array is replaced.
        /// </summary>
        internal static void LoadFromPersistence()
        {
            global::java.util.HashMap hashMap = new global::java.util.HashMap();
            global::cytanor.persistence.PersistenceEntry persistenceEntry = global::cytanor.persistence.Persistence.getRecoveryEnabledInstance().resolve("datasources");
            global::java.util.Iterator iterator = persistenceEntry.getChildren().iterator();
            while (iterator.hasNext())
            {
                global::cytanor.persistence.PersistenceEntry persistenceEntry2 = (global::cytanor.persistence.PersistenceEntry)iterator.next();
                string name = persistenceEntry2.getName();
                global::cytanor.id.GUID guid;
                try
                {
                    // The child's name is read as the UID. If parsing fails, the XML reader is
                    // given null instead of stopping the load.
                    guid = global::cytanor.id.GUID.valueOf(name);
                }
                catch (global::java.lang.Exception)
                {
                    guid = null;
                }
                global::java.io.InputStream inputStream = persistenceEntry2.getInputStream();
                // Children without a stored value are skipped.
                if (inputStream != null)
                {
                    try
                    {
                        global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = new global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore().ReadDataSourceConfiguration(inputStream, 7, guid);
                        string configurationName = dataSourceConfiguration.getConfigurationName();
                        global::java.util.ArrayList arrayList = (global::java.util.ArrayList)hashMap.get(configurationName);
                        if (arrayList == null)
                        {
                            arrayList = new global::java.util.ArrayList();
                            hashMap.put(configurationName, arrayList);
                        }
                        arrayList.add(dataSourceConfiguration);
                    }
                    catch (global::cytanor.report.ReportException ex)
                    {
                        global::cytanor.report.BaseUtils.printStackTrace(ex);
                    }
                }
            }
            // Names no longer present in persistence are dropped. The map is a ConcurrentHashMap,
            // whose iterators allow removal of keys while iterating.
            global::java.util.Iterator keyIterator = global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.keySet().iterator();
            while (keyIterator.hasNext())
            {
                string text = (string)keyIterator.next();
                if (!hashMap.containsKey(text))
                {
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.remove(text);
                }
            }
            // Every surviving name gets a fresh array built from persistence, so in-memory
            // elements for that name are replaced rather than merged.
            global::java.util.Iterator entryIterator = hashMap.entrySet().iterator();
            while (entryIterator.hasNext())
            {
                global::java.util.Map.Entry entry = (global::java.util.Map.Entry)entryIterator.next();
                global::java.util.ArrayList arrayList2 = (global::java.util.ArrayList)entry.getValue();
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])arrayList2.toArray(new global::cytanor.report.config.datasource.DataSourceConfiguration[arrayList2.size()]);
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.put(entry.getKey(), array);
            }
        }

        private DataSourceConfigurationManager()
        {
        }

        /// <summary>
        /// Decides write access for a scope and a preferences path. Scope 3 is never writable, and
        /// scope 7 and undefined values throw IllegalArgumentException.
        /// </summary>
        private static bool CanWrite(int scope, string path)
        {
            switch (scope)
            {
                case 1:
                    return global::cytanor.lib.util.PreferencesUtils.isSystemWriteable(path);
                case 2:
                    return global::cytanor.lib.util.PreferencesUtils.isUserWriteable(path);
                case 4:
                    return true;
                case 3:
                    return false;
                case 6:
                    try
                    {
                        // Like isReadable, this creates the session map on first use and reports
                        // false outside an HTTP session.
                        return global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(scope) != null;
                    }
                    catch (global::java.lang.IllegalStateException)
                    {
                    }
                    return false;
                default:
                    {
                        string text = new global::java.lang.StringBuilder().append("Invalid value for scope: ").append(global::java.lang.String.valueOf(scope)).toString();
                        throw new global::java.lang.IllegalArgumentException(text);
                    }
            }
        }

        /// <summary>
        /// Installs a new map for scope 1 or 2. Other scope values are ignored without error.
        /// </summary>
        private static void SetPreferencesMap(int scope, global::java.util.Map m)
        {
            switch (scope)
            {
                case 1:
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations = m;
                    break;
                case 2:
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations = m;
                    break;
            }
        }

        /// <summary>
        /// Removes one application configuration by UID. Other configurations with the same name
        /// stay, the persisted value for that UID is deleted, and a reload event is sent. No
        /// listener is called here.
        /// </summary>
        private static void RemoveApplicationConfiguration(global::cytanor.report.config.datasource.DataSourceConfiguration dsc)
        {
            string configurationName = dsc.getConfigurationName();
            // With a null name the in-memory filtering is skipped, but the persisted value is
            // still deleted by UID.
            if (configurationName != null)
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array = (global::cytanor.report.config.datasource.DataSourceConfiguration[])global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.getOrDefault(configurationName, new global::cytanor.report.config.datasource.DataSourceConfiguration[0]);
                global::java.util.List list = global::java.util.Arrays.asList(array);
                // The filter keeps every element whose UID differs from the removed one. For
                // example, [A(u1), B(u2)] with u1 removed becomes [B]. The key stays even when the
                // result is empty.
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array2 = (global::cytanor.report.config.datasource.DataSourceConfiguration[])list.stream().filter(new global::cytanor.report.config.datasource.DataSourceConfigurationManager.UidMatchPredicate(dsc)).toArray(new global::cytanor.report.config.datasource.DataSourceConfigurationManager.ConfigurationArrayFactory());
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.put(configurationName, array2);
            }
            global::cytanor.persistence.Persistence.getRecoveryEnabledInstance().resolve("datasources").resolve(dsc.getUID().toString()).deleteValue();
            global::cytanor.report.config.datasource.DataSourceSynchronizer.SendReloadEvent();
        }

        /// <summary>
        /// Predicate body for the removal filter: true keeps the candidate, so only the matching
        /// UID is dropped.
        /// </summary>
        private static bool HasDifferentUid(global::cytanor.report.config.datasource.DataSourceConfiguration removed, global::cytanor.report.config.datasource.DataSourceConfiguration candidate)
        {
            return !candidate.getUID().equals(removed.getUID());
        }

        /// <summary>
        /// Stores each configuration and notifies listeners per configuration. Existing names in
        /// scopes other than 7 are skipped when ignoreIfExist is set, and renamed otherwise.
        /// </summary>
        private static void AddConfigurations(global::cytanor.report.config.datasource.DataSourceConfiguration[] configs, int scope, bool ignoreIfExist)
        {
            int num = (ignoreIfExist ? 1 : 0);
            for (int j = 0; j < configs.Length; j++)
            {
                // Scope 7 is exempt from the name check, because StoreConfiguration tells its
                // entries apart by UID.
                if (scope != 7 && global::cytanor.report.config.datasource.DataSourceConfigurationManager.exists(configs[j].getConfigurationName(), scope))
                {
                    if (num != 0)
                    {
                        continue;
                    }
                    // On a clash a new configuration with a unique name is created and the
                    // properties are copied into it. The new object then replaces the array
                    // element, so callers such as the stream import get back what was actually
                    // stored.
                    global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = new global::cytanor.report.config.datasource.DataSourceConfiguration(global::cytanor.report.config.datasource.DataSourceConfigurationManager.getUniqueName(configs[j].getConfigurationName(), scope), scope);
                    dataSourceConfiguration.addProperties(configs[j].getProperties());
                    configs[j] = dataSourceConfiguration;
                }

                // Each configuration is stored before its listeners run. A failure part way
                // through the loop leaves the earlier configurations stored.
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.StoreConfiguration(configs[j], scope);
                if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners != null)
                {
                    for (int k = 0; k < global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.size(); k++)
                    {
                        ((global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener)global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.get(k)).addedDataSourceConfiguration(configs[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one configuration's properties to its own child node under the scope's
        /// preferences root and stamps the root with a new timestamp.
        /// </summary>
        private static void SaveToPreferences(global::cytanor.report.config.datasource.DataSourceConfiguration dsc, int scope)
        {
            // Both the root path and the node for this name must be writable; otherwise a
            // SecurityException is thrown before anything is written.
            if (!global::cytanor.report.config.datasource.DataSourceConfigurationManager.isWriteable(scope) || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.CanWrite(scope, new global::java.lang.StringBuilder().append("/com/solrivik/report/config/datasource/").append(dsc.getConfigurationName()).toString()))
            {
                string text = new global::java.lang.StringBuilder().append("Preferences node for data source '").append(dsc.getConfigurationName()).append("' was write protected!").toString();
                throw new global::java.lang.SecurityException(text);
            }
            // With write access the node is non-null for scopes 1 and 2, the only scopes
            // StoreConfiguration sends here.
            global::java.util.prefs.Preferences preferences = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetPreferencesNode(scope, true);
            if (preferences != null)
            {
                global::java.util.prefs.Preferences preferences2 = preferences.node(dsc.getConfigurationName());
                global::java.util.Properties properties = dsc.getProperties();
                int num = (dsc.isSavePassword() ? 1 : 0);
                global::java.util.Enumeration enumeration = properties.keys();
                while (enumeration.hasMoreElements())
                {
                    string text2 = (string)enumeration.nextElement();
                    string property = properties.getProperty(text2);
                    // The "password" key is stored encrypted when saving passwords is enabled.
                    // Otherwise it is removed from the node, so a previously saved password does
                    // not stay behind.
                    if (global::java.lang.String.instancehelper_equals(text2, "password"))
                    {
                        if (num != 0)
                        {
                            property = global::cytanor.lib.util.Encryption.encrypt(property);
                        }
                        else
                        {
                            preferences2.remove(text2);
                            continue;
                        }
                    }
                    // Properties with an empty key are not written.
                    if (global::java.lang.String.instancehelper_length(text2) > 0)
                    {
                        preferences2.put(text2, property);
                    }
                }
                // The new timestamp lets RefreshConfigurations in other readers see a change on
                // their next check, which happens at most 30 seconds later.
                preferences.put("timestamp", global::java.lang.String.valueOf(global::java.lang.System.currentTimeMillis()));
                try
                {
                    // A flush failure is only logged; StoreConfiguration still puts the
                    // configuration into the in-memory map afterwards.
                    preferences.flush();
                }
                catch (global::java.util.prefs.BackingStoreException)
                {
                    if (global::cytanor.report.BaseUtils.isError())
                    {
                        global::cytanor.report.BaseUtils.error("[DataSourceConfigurationManager] save configuration failed");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the map for a scope after refreshing it. Scopes 1, 2, 4 and 6 return live maps;
        /// scopes 3 and 7 return new maps built on each call, so writing to those does not change
        /// any stored configuration.
        /// </summary>
        private static global::java.util.Map GetConfigurationMap(int scope)
        {
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(scope);
            switch (scope)
            {
                case 1:
                    return global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations;
                case 2:
                    return global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations;
                case 3:
                    {
                        // The merge order decides duplicates, because later putAll calls overwrite
                        // earlier ones. The order is system, user, temporary, visible application
                        // and then session. A "Sales" held in both system and temporary scope
                        // shows the temporary one.
                        global::java.util.HashMap hashMap = new global::java.util.HashMap();
                        hashMap.putAll(global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations);
                        hashMap.putAll(global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations);
                        hashMap.putAll(global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations);
                        // Going through scope 7 applies the group filter, so the merged view shows
                        // only application entries the current user may see.
                        hashMap.putAll(global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(7));
                        try
                        {
                            global::javax.servlet.http.HttpSession httpSession = global::cytanor.http.servlet.SessionStore.getHttpSession();
                            if (httpSession != null)
                            {
                                global::java.util.Map map;
                                try
                                {
                                    // An invalidated session throws IllegalStateException on
                                    // getAttribute; the merged view then goes on without session
                                    // entries.
                                    map = (global::java.util.Map)httpSession.getAttribute("/com/solrivik/report/config/datasource");
                                }
                                catch (global::java.lang.IllegalStateException ex)
                                {
                                    if (global::cytanor.report.BaseUtils.isDebug())
                                    {
                                        global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("Can't use session datasources: ").append(global::java.lang.Throwable.instancehelper_getMessage(ex)).toString());
                                    }
                                    map = null;
                                }
                                if (map != null && map.size() > 0)
                                {
                                    hashMap.putAll(map);
                                }
                            }
                        }
                        catch (global::java.lang.NoClassDefFoundError)
                        {
                        }
                        return hashMap;
                    }
                case 4:
                    // This is the live temporary map, so changes a caller makes to it change the
                    // stored temporary configurations.
                    return global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations;
                case 6:
                    {
                        global::java.util.Map sessionMap;
                        try
                        {
                            global::javax.servlet.http.HttpSession httpSession = global::cytanor.http.servlet.SessionStore.getHttpSession();
                            if (httpSession == null)
                            {
                                string text = "No HttpSession avialable. You use the scope USER_SESSION outside of a servlet call.";
                                throw new global::java.lang.IllegalStateException(text);
                            }
                            sessionMap = (global::java.util.Map)httpSession.getAttribute("/com/solrivik/report/config/datasource");
                            // The first access in a session creates a concurrent map and attaches
                            // it to the session, so session configurations live as long as the
                            // session.
                            if (sessionMap == null)
                            {
                                sessionMap = new global::java.util.concurrent.ConcurrentHashMap();
                                httpSession.setAttribute("/com/solrivik/report/config/datasource", sessionMap);
                            }
                        }
                        catch (global::java.lang.NoClassDefFoundError)
                        {
                            string text = "No HttpSession avialable. You use the scope USER_SESSION outside of a servlet call.";
                            throw new global::java.lang.IllegalStateException(text);
                        }
                        return sessionMap;
                    }
                case 7:
                    {
                        global::java.util.HashMap hashMap2 = new global::java.util.HashMap();
                        global::cytanor.usersandgroups.api.groups.UserGroupManager userGroupManager = global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance();
                        global::cytanor.usersandgroups.api.user.UserAccount currentUserAccount = global::cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getCurrentUserAccount();
                        global::java.util.Iterator iterator = global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.entrySet().iterator();
                        while (iterator.hasNext())
                        {
                            global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
                            bool found = false;
                            // For each name, the first array element visible to the user wins and
                            // later elements with that name are ignored.
                            foreach (global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration in ((global::cytanor.report.config.datasource.DataSourceConfiguration[])entry.getValue()))
                            {
                                global::java.util.Iterator groupIterator = dataSourceConfiguration.getAllowedUserGroups().iterator();
                                while (groupIterator.hasNext())
                                {
                                    global::cytanor.id.GUID guid = (global::cytanor.id.GUID)groupIterator.next();
                                    // An element is visible when any of its allowed groups is the
                                    // all-users group. It is also visible when a group exists, is
                                    // active and has the current user as a member. With no current
                                    // user, only the all-users group counts.
                                    if (global::cytanor.usersandgroups.UsersAndGroups.GROUPID_ALLUSERS.equals(guid) || (currentUserAccount != null && userGroupManager.getGroup(guid) != null && userGroupManager.getGroup(guid).isActive() && userGroupManager.getGroup(guid).hasMember(currentUserAccount.getID())))
                                    {
                                        hashMap2.put(entry.getKey(), dataSourceConfiguration);
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    break;
                                }
                            }
                        }
                        return hashMap2;
                    }
                default:
                    {
                        string text2 = new global::java.lang.StringBuilder().append("Invalid value for scope: ").append(global::java.lang.String.valueOf(scope)).toString();
                        throw new global::java.lang.IllegalArgumentException(text2);
                    }
            }
        }

        /// <summary>
        /// Returns the key set of the scope's map as a new array, so scope 3 yields each merged
        /// name once.
        /// </summary>
        private static string[] GetConfigurationNames(int scope)
        {
            global::java.util.Map map = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(scope);
            string[] array = new string[map.size()];
            map.keySet().toArray(array);
            return array;
        }

        /// <summary>
        /// Builds a fresh map of configurations from the scope's preferences tree, one
        /// configuration per child node. When the tree is unreadable it logs a warning and returns
        /// an empty map.
        /// </summary>
        private static global::java.util.Map LoadFromPreferences(int scope)
        {
            global::java.util.concurrent.ConcurrentHashMap concurrentHashMap = new global::java.util.concurrent.ConcurrentHashMap();
            if (!global::cytanor.report.config.datasource.DataSourceConfigurationManager.isReadable(scope))
            {
                global::cytanor.report.BaseUtils.warning("can not read from Preferences to get datasource info!");
                return concurrentHashMap;
            }
            global::java.util.prefs.Preferences preferences = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetPreferencesNode(scope, false);
            try
            {
                string[] array = preferences.childrenNames();
                if (array.Length > 0)
                {
                    for (int j = 0; j < array.Length; j++)
                    {
                        string text = array[j];
                        global::java.util.prefs.Preferences preferences2 = preferences.node(text);
                        // Each child node is synced before reading so that changes written by
                        // other processes are seen.
                        preferences2.sync();
                        string[] array2 = preferences2.keys();
                        // A child node without keys holds no configuration, so it is removed from
                        // the tree. A failure in that removal is only logged.
                        if (array2.Length == 0)
                        {
                            try
                            {
                                preferences2.removeNode();
                                preferences2.flush();
                            }
                            catch (global::System.Exception ex)
                            {
                                global::cytanor.report.BaseUtils.printStackTrace(ex);
                            }
                        }
                        else
                        {
                            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = new global::cytanor.report.config.datasource.DataSourceConfiguration(text, scope);
                            // Quiet mode is switched on while the stored properties are added and
                            // switched off afterwards.
                            dataSourceConfiguration.setQuiet(true);
                            concurrentHashMap.put(text, dataSourceConfiguration);
                            for (int k = 0; k < array2.Length; k++)
                            {
                                string text2 = preferences2.get(array2[k], "");
                                if (global::java.lang.String.instancehelper_equals(array2[k], "password"))
                                {
                                    // Stored passwords are decrypted, the reverse of the
                                    // encryption applied in SaveToPreferences.
                                    text2 = global::cytanor.lib.util.Encryption.decrypt(text2);
                                }
                                dataSourceConfiguration.addProperty(array2[k], text2);
                            }
                            dataSourceConfiguration.setQuiet(false);
                        }
                    }
                }
                else
                {
                    string text3;
                    if (global::cytanor.report.BaseUtils.isDebug())
                    {
                        // Only the debug message uses this text; any scope other than 1 is called
                        // "user".
                        text3 = ((scope == 1) ? " system " : " user ");
                        global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("no datasource configuration for").append(text3).append("scope").toString());
                    }
                }
            }
            catch (global::java.util.prefs.BackingStoreException)
            {
                if (global::cytanor.report.BaseUtils.isError())
                {
                    global::cytanor.report.BaseUtils.error("[DataSourceConfigurationManager] - load configuration failed");
                }
            }
            return concurrentHashMap;
        }

        /// <summary>
        /// Keeps the preference maps current and loads the application map on first use. Scopes 4
        /// and 6 need no refresh, and an undefined scope value throws.
        /// </summary>
        private static void RefreshConfigurations(int scope)
        {
            int num;
            switch (scope)
            {
                case 1:
                    num = 0;
                    break;
                case 2:
                    num = 1;
                    break;
                case 3:
                    // The merged view refreshes both preference trees and returns, because its map
                    // is built by the caller.
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(1);
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(2);
                    return;
                case 4:
                case 6:
                    return;
                case 7:
                    // The application map is loaded once, when it is still null; later reloads are
                    // not triggered from here.
                    if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations == null)
                    {
                        global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations = new global::java.util.concurrent.ConcurrentHashMap();
                        global::cytanor.report.config.datasource.DataSourceConfigurationManager.LoadFromPersistence();
                    }
                    return;
                default:
                    throw global::cytanor.report.ExceptionFactory.InvalidIntArgumentException(scope, "preferenceScope", null);
            }
            // Each preference scope is checked at most once every 30000 ms. For example, after a
            // check at time T, calls before T + 30000 reuse the current map unchanged.
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.lastCheckTimes[num] + 30000L < global::java.lang.System.currentTimeMillis())
            {
                try
                {
                    // The check time is recorded before reading, so a failing read also waits 30
                    // seconds before the next attempt.
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.lastCheckTimes[num] = global::java.lang.System.currentTimeMillis();
                    if (!global::cytanor.report.config.datasource.DataSourceConfigurationManager.isReadable(scope))
                    {
                        // An unreadable tree leaves the scope with an empty map rather than the
                        // previous one.
                        global::cytanor.report.config.datasource.DataSourceConfigurationManager.SetPreferencesMap(scope, new global::java.util.concurrent.ConcurrentHashMap());
                    }
                    else
                    {
                        global::java.util.prefs.Preferences preferences = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetPreferencesNode(scope, false);
                        preferences.sync();
                        // A missing timestamp reads as "-1". That differs from the initial slot
                        // value 0, so the first check on a tree without a timestamp still loads
                        // it.
                        string text = preferences.get("timestamp", "-1");
                        long num2 = global::java.lang.Long.parseLong(text);
                        // The map is reloaded only when the stored timestamp differs from the one
                        // last seen. SaveToPreferences and RemoveConfiguration write a new
                        // timestamp on each change.
                        if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.preferenceTimestamps[num] != num2)
                        {
                            global::cytanor.report.config.datasource.DataSourceConfigurationManager.preferenceTimestamps[num] = num2;
                            global::java.util.Map map;
                            try
                            {
                                map = global::cytanor.report.config.datasource.DataSourceConfigurationManager.LoadFromPreferences(scope);
                            }
                            catch (global::System.Exception ex)
                            {
                                if (global::cytanor.report.BaseUtils.isWarning())
                                {
                                    global::cytanor.report.BaseUtils.warning(ex);
                                }
                                map = new global::java.util.concurrent.ConcurrentHashMap();
                                // When loading fails, the scope gets an empty map. The check time
                                // is set to this literal, whose sum with 30000 exceeds current
                                // clock values, so later calls skip the reload for this scope.
                                global::cytanor.report.config.datasource.DataSourceConfigurationManager.lastCheckTimes[num] = 9223372036854475807L;
                            }
                            global::cytanor.report.config.datasource.DataSourceConfigurationManager.SetPreferencesMap(scope, map);
                        }
                    }
                }
                catch (global::java.util.prefs.BackingStoreException ex2)
                {
                    // Backing store and security failures also replace the scope's map with an
                    // empty one and log the stack trace.
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.SetPreferencesMap(scope, new global::java.util.concurrent.ConcurrentHashMap());
                    global::cytanor.report.BaseUtils.printStackTrace(ex2);
                }
                catch (global::java.lang.SecurityException ex3)
                {
                    global::cytanor.report.config.datasource.DataSourceConfigurationManager.SetPreferencesMap(scope, new global::java.util.concurrent.ConcurrentHashMap());
                    global::cytanor.report.BaseUtils.printStackTrace(ex3);
                }
            }
        }

        /// <summary>
        /// Array factory used by the stream in RemoveApplicationConfiguration, so toArray yields a
        /// DataSourceConfiguration array of the exact size.
        /// </summary>
        private static global::cytanor.report.config.datasource.DataSourceConfiguration[] CreateConfigurationArray(int size)
        {
            return new global::cytanor.report.config.datasource.DataSourceConfiguration[size];
        }

        /// <summary>
        /// Writes the given configurations as XML to the stream through
        /// DataSourceConfigurationXMLFileStore.
        /// </summary>
        public static void exportDataSourceConfigurations(global::cytanor.report.config.datasource.DataSourceConfiguration[] configs, global::java.io.OutputStream stream)
        {
            new global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore().saveDataSourceConfigurationToXML(configs, stream);
        }

        /// <summary>
        /// Resolves a name across scopes in priority order: session (only inside an HTTP session
        /// when the servlet API is present), temporary, group-visible application, user and then
        /// system. A "Sales" held in both user and system scope returns the user one.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration getDataSource(string name)
        {
            if (global::cytanor.plugin.ServerPluginManager.IS_SERVLET_API && global::cytanor.http.servlet.SessionStore.getHttpSession() != null)
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 6);
                if (dataSourceConfiguration != null)
                {
                    return dataSourceConfiguration;
                }
            }
            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration2 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 4);
            if (dataSourceConfiguration2 != null)
            {
                return dataSourceConfiguration2;
            }
            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration3 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 7);
            if (dataSourceConfiguration3 != null)
            {
                return dataSourceConfiguration3;
            }
            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration4 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 2);
            if (dataSourceConfiguration4 != null)
            {
                return dataSourceConfiguration4;
            }
            // The system scope is last, so its result, possibly null, is returned as is.
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 1);
        }

        /// <summary>
        /// Opens the file and delegates to the stream import. A file that cannot be opened is
        /// rethrown as a ReportException with the original as cause.
        /// </summary>
        public static void importDataSourceConfigurations(int preferenceScope, global::java.io.File importFile, bool ignoreIfExist)
        {
            int num = (ignoreIfExist ? 1 : 0);
            try
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.importDataSourceConfigurations(preferenceScope, new global::java.io.FileInputStream(importFile), num != 0);
            }
            catch (global::java.io.FileNotFoundException ex)
            {
                throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        /// <summary>
        /// Replaces configurations by name. For each name read from the file, every configuration
        /// the lookup finds in the target scope is removed first, and then all read configurations
        /// are added.
        /// </summary>
        public static void forceImportDataSourceConfigurations(int preferenceScope, global::java.io.File fileToImport)
        {
            try
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore dataSourceConfigurationXMLFileStore = new global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore();
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array = dataSourceConfigurationXMLFileStore.readDataSourceConfigurationFromXML(new global::java.io.FileInputStream(fileToImport), preferenceScope);
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array2 = array;
                int num = array2.Length;
                for (int i = 0; i < num; i++)
                {
                    global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = array2[i];
                    // The lookup repeats after each removal until it finds nothing. In scope 7
                    // this removes one visible UID per round; entries the current user cannot see
                    // are not found and stay.
                    for (; ; )
                    {
                        global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration2 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(dataSourceConfiguration.getConfigurationName(), preferenceScope);
                        if (dataSourceConfiguration2 == null)
                        {
                            break;
                        }
                        // Removal goes through the found configuration's own scope, so application
                        // entries take the UID-based path.
                        global::cytanor.report.config.datasource.DataSourceConfigurationManager.removeDatasourceConfiguration(dataSourceConfiguration2);
                    }
                }
                // Every clashing name was cleared above, so ignoreIfExist only affects names that
                // became taken again during the loop.
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.AddConfigurations(array, preferenceScope, true);
            }
            catch (global::java.lang.Exception ex)
            {
                throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        /// <summary>
        /// Imports with renaming: clashing names get a numbered suffix instead of being skipped.
        /// </summary>
        public static void importDataSourceConfigurations(int preferenceScope, global::java.io.File importFile)
        {
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.importDataSourceConfigurations(preferenceScope, importFile, false);
        }

        /// <summary>
        /// Same renaming behaviour for a stream, returning what was stored.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration[] importDataSourceConfigurations(int preferenceScope, global::java.io.InputStream importStream)
        {
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.importDataSourceConfigurations(preferenceScope, importStream, false);
        }

        /// <summary>
        /// Reads the configurations from XML into the given scope and adds them. The returned array
        /// holds the stored objects, including renamed replacements when ignoreIfExist is false.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration[] importDataSourceConfigurations(int preferenceScope, global::java.io.InputStream importStream, bool ignoreIfExist)
        {
            int num = (ignoreIfExist ? 1 : 0);
            global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore dataSourceConfigurationXMLFileStore = new global::cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore();
            global::cytanor.report.config.datasource.DataSourceConfiguration[] array = dataSourceConfigurationXMLFileStore.readDataSourceConfigurationFromXML(importStream, preferenceScope);
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.AddConfigurations(array, preferenceScope, num != 0);
            return array;
        }

        /// <summary>
        /// Returns the preferences root for scope 1 or 2. Scopes 4 and 6 get null for write access,
        /// which SaveToPreferences and RemoveConfiguration treat as having no preferences to touch.
        /// Every other call, including a read of scope 4 or 6, throws.
        /// </summary>
        private static global::java.util.prefs.Preferences GetPreferencesNode(int scope, bool writeAccess)
        {
            int num = (writeAccess ? 1 : 0);
            switch (scope)
            {
                case 1:
                    return global::cytanor.lib.util.PreferencesUtils.systemRoot().node("/com/solrivik/report/config/datasource");
                case 2:
                    return global::cytanor.lib.util.PreferencesUtils.userRoot().node("/com/solrivik/report/config/datasource");
                case 4:
                case 6:
                    if (num != 0)
                    {
                        return null;
                    }
                    break;
            }
            throw global::cytanor.report.ExceptionFactory.InvalidIntArgumentException(scope, "preferenceScope", null);
        }

        /// <summary>
        /// Removes a configuration using the scope it carries: scope 7 goes through the UID-based
        /// application removal, and every other scope goes through the name-based
        /// RemoveConfiguration.
        /// </summary>
        public static void removeDatasourceConfiguration(global::cytanor.report.config.datasource.DataSourceConfiguration dsc)
        {
            if (dsc == null)
            {
                string text = "[DataSourceConfigurationManager - removeDatasourceConfiguration(DatasourceConfiguration)] The parameter 'dsc' must not be null";
                throw new global::java.lang.IllegalArgumentException(text);
            }
            if (dsc.getScope() == 7)
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.RemoveApplicationConfiguration(dsc);
            }
            else
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.RemoveConfiguration(dsc.getConfigurationName(), dsc.getScope());
            }
        }

        /// <summary>
        /// Uses the merged view, so names from every readable scope appear once.
        /// </summary>
        public static string[] getDataSourceConfigurationNames()
        {
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationNames(3);
        }

        public static string[] getDataSourceConfigurationNames(int preferenceScope)
        {
            return global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationNames(preferenceScope);
        }

        /// <summary>
        /// Removes a configuration by name from a scope's preferences node and map, then tells the
        /// listeners.
        /// </summary>
        private static void RemoveConfiguration(string configurationName, int scope)
        {
            if (configurationName == null || global::java.lang.String.instancehelper_length(configurationName) == 0)
            {
                string text = "[DataSourceConfigurationManager - removeDatasourceConfiguration(String, int)] The parameter 'configurationName' must not be empty or null";
                throw new global::java.lang.IllegalArgumentException(text);
            }
            // An unknown name returns quietly. This happens before the scope 3 check, so an
            // unknown name in scope 3 does not throw.
            global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = global::cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(configurationName, scope);
            if (dataSourceConfiguration == null)
            {
                return;
            }
            if (scope == 3)
            {
                string text2 = "Invalid value for parameter 'preferenceScope'";
                throw new global::java.lang.IllegalArgumentException(text2);
            }
            // Both the root path and the named node must be writable, as in SaveToPreferences;
            // otherwise a SecurityException is thrown and nothing is removed.
            if (!global::cytanor.report.config.datasource.DataSourceConfigurationManager.isWriteable(scope) || !global::cytanor.report.config.datasource.DataSourceConfigurationManager.CanWrite(scope, new global::java.lang.StringBuilder().append("/com/solrivik/report/config/datasource/").append(dataSourceConfiguration.getConfigurationName()).toString()))
            {
                string text3 = new global::java.lang.StringBuilder().append("Preferences node for data source '").append(dataSourceConfiguration.getConfigurationName()).append("' was write protected!").toString();
                throw new global::java.lang.SecurityException(text3);
            }
            // The map is fetched before the preferences change, so the in-memory entry removed
            // below belongs to the same refresh state as the lookup above.
            global::java.util.Map map = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetConfigurationMap(scope);
            global::java.util.prefs.Preferences preferences2 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetPreferencesNode(scope, true);
            if (global::cytanor.report.BaseUtils.isDebug())
            {
                global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("[DataSourceConfigurationManager] remove configuration \"").append(configurationName).append("\"").toString());
            }
            // Only scopes 1 and 2 have a preferences node. The node is removed and the root gets a
            // new timestamp so that other readers reload.
            if (preferences2 != null)
            {
                try
                {
                    global::java.util.prefs.Preferences preferences3 = preferences2.node(dataSourceConfiguration.getConfigurationName());
                    preferences3.removeNode();
                    preferences2.put("timestamp", global::java.lang.String.valueOf(global::java.lang.System.currentTimeMillis()));
                    preferences2.flush();
                }
                catch (global::java.util.prefs.BackingStoreException)
                {
                    if (global::cytanor.report.BaseUtils.isError())
                    {
                        global::cytanor.report.BaseUtils.error("[DataSourceConfigurationManager] remove configuration failed");
                    }
                }
            }
            // For scopes 4 and 6 this acts on the live temporary or session map, so the
            // configuration disappears from later lookups at once.
            map.remove(dataSourceConfiguration.getConfigurationName());
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners != null)
            {
                for (int j = 0; j < global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.size(); j++)
                {
                    // Null entries in the listener list are skipped here.
                    if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.get(j) != null)
                    {
                        ((global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener)global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.get(j)).removedDataSourceConfiguration(dataSourceConfiguration);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first registration of this listener. Doing so with no listener list, or with
        /// a listener not registered, does nothing.
        /// </summary>
        public static void removeDataSourceConfigurationListener(global::cytanor.report.config.datasource.DataSourceConfigurationChangeListener dscl)
        {
            if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners == null)
            {
                return;
            }
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.listeners.remove(dscl);
        }

        /// <summary>
        /// Finds a configuration by UID, searching temporary, user and system maps in that order
        /// and then every application array without the group filter. Session configurations are
        /// not searched. A null UID returns null.
        /// </summary>
        public static global::cytanor.report.config.datasource.DataSourceConfiguration getDataSource(global::cytanor.id.GUID uid)
        {
            if (uid == null)
            {
                return null;
            }
            // The fields are read directly, with no refresh, so a preference change made elsewhere
            // shows up only after some other call has refreshed that scope.
            global::java.util.Collection[] array = new global::java.util.Collection[]
            {
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations.values(),
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.userConfigurations.values(),
                global::cytanor.report.config.datasource.DataSourceConfigurationManager.systemConfigurations.values()
            };
            global::java.util.Collection[] array2 = array;
            int num = array2.Length;
            for (int i = 0; i < num; i++)
            {
                global::java.util.Collection collection = array2[i];
                global::java.util.Iterator iterator = collection.iterator();
                while (iterator.hasNext())
                {
                    global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration = (global::cytanor.report.config.datasource.DataSourceConfiguration)iterator.next();
                    if (uid.equals(dataSourceConfiguration.getUID()))
                    {
                        return dataSourceConfiguration;
                    }
                }
            }
            global::java.util.Iterator iterator2 = global::cytanor.report.config.datasource.DataSourceConfigurationManager.applicationConfigurations.values().iterator();
            while (iterator2.hasNext())
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration[] array3 = (global::cytanor.report.config.datasource.DataSourceConfiguration[])iterator2.next();
                foreach (global::cytanor.report.config.datasource.DataSourceConfiguration dataSourceConfiguration2 in array3)
                {
                    if (uid.equals(dataSourceConfiguration2.getUID()))
                    {
                        return dataSourceConfiguration2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs once before first use. It creates the temporary map, loads both preference trees
        /// and creates the engine class reflectively. It then loads the application store and
        /// registers a DataSourceSynchronizer with persistence.
        /// </summary>
        static DataSourceConfigurationManager()
        {
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.temporaryConfigurations = new global::java.util.concurrent.ConcurrentHashMap();
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(1);
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(2);
            try
            {
                // The engine class is loaded by name and built through its String constructor with
                // a null argument. Any failure is only logged, so initialisation goes on without
                // it.
                global::cytanor.classloader.LoaderUtils.classForName("cytanor.report.Engine", global::ikvm.@internal.ClassLiteral<global::cytanor.report.config.datasource.DataSourceConfigurationManager>.Value).getConstructor(new global::java.lang.Class[]
                {
                    global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
                }, global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetCallerId()).newInstance(new object[]
                {
                    null
                }, global::cytanor.report.config.datasource.DataSourceConfigurationManager.GetCallerId());
            }
            catch (global::System.Exception ex)
            {
                global::cytanor.report.BaseUtils.error(ex);
            }
            // The application store is loaded after the engine attempt, so that lookup runs
            // whether or not the engine was created.
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.RefreshConfigurations(7);
            global::cytanor.persistence.Persistence.getRecoveryEnabledInstance().registerListener(new global::cytanor.report.config.datasource.DataSourceSynchronizer());
            global::cytanor.report.config.datasource.DataSourceConfigurationManager.instance = new global::cytanor.report.config.datasource.DataSourceConfigurationManager();
        }

		/// <summary>
		/// Creates the caller object on first use and returns the same one afterwards; both
		/// reflective calls in the static constructor use it.
		/// </summary>
		internal static global::ikvm.@internal.CallerID GetCallerId()
		{
			if (global::cytanor.report.config.datasource.DataSourceConfigurationManager.callerId == null)
			{
				global::cytanor.report.config.datasource.DataSourceConfigurationManager.callerId = new global::cytanor.report.config.datasource.DataSourceConfigurationManager.CallerIdImpl();
			}
			return global::cytanor.report.config.datasource.DataSourceConfigurationManager.callerId;
		}

        /// <summary>
        /// Filter for RemoveApplicationConfiguration. It captures the configuration being removed,
        /// and test keeps every element whose UID differs from it.
        /// </summary>
        private sealed class UidMatchPredicate : global::java.util.function.Predicate
        {
            internal UidMatchPredicate(global::cytanor.report.config.datasource.DataSourceConfiguration configuration)
            {
                this.configuration = configuration;
            }

            public bool test(object o)
            {
                // The cast expects DataSourceConfiguration elements, which the application arrays
                // always hold.
                return cytanor.report.config.datasource.DataSourceConfigurationManager.HasDifferentUid(this.configuration, (cytanor.report.config.datasource.DataSourceConfiguration)o);
            }

            public global::java.util.function.Predicate and(global::java.util.function.Predicate predicate)
            {
                return global::java.util.function.Predicate.__DefaultMethods.and(this, predicate);
            }

            public global::java.util.function.Predicate negate()
            {
                return global::java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public global::java.util.function.Predicate or(global::java.util.function.Predicate predicate)
            {
                return global::java.util.function.Predicate.__DefaultMethods.or(this, predicate);
            }

            private readonly global::cytanor.report.config.datasource.DataSourceConfiguration configuration;
        }

        /// <summary>
        /// Passed to Stream.toArray so that the filtered stream produces a DataSourceConfiguration
        /// array instead of an Object array.
        /// </summary>
        private sealed class ConfigurationArrayFactory : global::java.util.function.IntFunction
        {
            internal ConfigurationArrayFactory()
            {
            }

            public object apply(int value)
            {
                return cytanor.report.config.datasource.DataSourceConfigurationManager.CreateConfigurationArray(value);
            }
        }

		/// <summary>
		/// Has no members of its own; GetCallerId hands an instance of it to getConstructor and
		/// newInstance.
		/// </summary>
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
    }
}
