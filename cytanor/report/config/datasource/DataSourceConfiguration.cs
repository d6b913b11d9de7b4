using java.lang;
using java.util;

namespace cytanor.report.config.datasource
{
    /// <summary>
    /// A named data source configuration: a set of string properties (JDBC driver, URL, user,
    /// password, catalog, the data factory class, and driver-specific settings such as host or file)
    /// kept in one scope of <see cref="DataSourceConfigurationManager"/> (1 system, 2 user, 4 temporary,
    /// 6 session, 7 application; 0 for one embedded in a report). Changes are announced to the
    /// manager's listeners unless the configuration is quiet; <see cref="save"/> stores it in its scope.
    /// </summary>
    public class DataSourceConfiguration : java.lang.Object
    {
        internal const string KEY_URL = "url";
        internal const string KEY_DRIVER = "driverClassName";
        internal const string KEY_DATABASE_CLASS = "databaseClassName";
        internal const string KEY_USER = "user";
        internal const string KEY_PASSWORD = "password";
        internal const string KEY_CATALOG = "catalog";
        internal const string KEY_SAVE_PASSWORD = "savePassword";
        internal const string KEY_NEED_PASSWORD = "needPassword";
        internal const string KEY_DRIVER_LIBRARY = "driverLibrary";
        internal const string KEY_VALIDATION_QUERY = "validationQuery";
        internal const string KEY_QUOTE_STRING = "identifierQuoteString";
        internal const string KEY_ALLOWED_GROUPS = "allowedUserGroups";

        /// <summary>
        /// The keys every configuration understands; all others are handed to the driver.
        /// </summary>
        private static readonly string[] StandardKeys =
        {
            KEY_URL, KEY_DRIVER, KEY_DATABASE_CLASS, KEY_USER, KEY_PASSWORD, KEY_CATALOG, KEY_SAVE_PASSWORD,
            KEY_NEED_PASSWORD, KEY_DRIVER_LIBRARY, KEY_VALIDATION_QUERY, KEY_QUOTE_STRING, KEY_ALLOWED_GROUPS
        };

        private readonly string configurationName;

        private readonly int scope;

        private readonly global::cytanor.id.GUID uid;

        private readonly Properties properties;

        private bool quiet;

        private global::cytanor.report.DatabaseConfiguration databaseConfiguration;

        public DataSourceConfiguration(string configurationName)
            : this(configurationName, 0)
        {
        }

        public DataSourceConfiguration(string configurationName, int scope)
            : this(configurationName, scope, null)
        {
        }

        /// <summary>
        /// A null uid gives the configuration a new one.
        /// </summary>
        public DataSourceConfiguration(string configurationName, int scope, global::cytanor.id.GUID uid)
        {
            this.configurationName = configurationName;
            this.scope = scope;
            this.uid = uid ?? global::cytanor.id.GUID.generateNew();
            properties = new Properties();
        }

        public virtual string getConfigurationName()
        {
            return configurationName;
        }

        public virtual int getScope()
        {
            return scope;
        }

        public virtual global::cytanor.id.GUID getUID()
        {
            return uid;
        }

        /// <summary>
        /// While quiet, property changes are not announced (used while a stored configuration is
        /// read back).
        /// </summary>
        public virtual void setQuiet(bool quiet)
        {
            this.quiet = quiet;
        }

        /// <summary>
        /// The value of a property, "" when it is not set.
        /// </summary>
        public virtual string getProperty(string key)
        {
            return properties.getProperty(key, "");
        }

        /// <summary>
        /// Sets a property; a null value removes it.
        /// </summary>
        public virtual void addProperty(string key, string value)
        {
            string oldValue = properties.getProperty(key);
            if (value == null)
            {
                properties.remove(key);
            }
            else
            {
                properties.setProperty(key, value);
            }
            if (KEY_QUOTE_STRING.Equals(key))
            {
                databaseConfiguration = null;
            }
            if (!quiet)
            {
                DataSourceConfigurationManager.NotifyPropertyChanged(this, key, oldValue, value);
            }
        }

        public virtual void addProperties(Properties props)
        {
            Iterator iterator = props.entrySet().iterator();
            while (iterator.hasNext())
            {
                Map.Entry entry = (Map.Entry)iterator.next();
                addProperty((string)entry.getKey(), (string)entry.getValue());
            }
        }

        /// <summary>
        /// A copy of all properties; changing it does not change the configuration.
        /// </summary>
        public virtual Properties getProperties()
        {
            Properties copy = new Properties();
            copy.putAll(properties);
            return copy;
        }

        /// <summary>
        /// The names of the properties that are not among the standard keys, i.e. those passed on to
        /// the JDBC driver and filled into the URL template.
        /// </summary>
        public virtual string[] getDriverSpecificProperties()
        {
            ArrayList list = new ArrayList();
            Iterator iterator = properties.keySet().iterator();
            while (iterator.hasNext())
            {
                string key = (string)iterator.next();
                if (System.Array.IndexOf(StandardKeys, key) < 0)
                {
                    list.add(key);
                }
            }
            return (string[])list.toArray(new string[list.size()]);
        }

        public virtual string getUrl()
        {
            return getProperty(KEY_URL);
        }

        public virtual void setUrl(string url)
        {
            addProperty(KEY_URL, url);
        }

        public virtual string getDriverClassname()
        {
            return getProperty(KEY_DRIVER);
        }

        public virtual void setDriverClassname(string driver)
        {
            addProperty(KEY_DRIVER, driver);
        }

        public virtual string getDatabaseClassname()
        {
            return getProperty(KEY_DATABASE_CLASS);
        }

        public virtual void setDatabaseClassname(string databaseClass)
        {
            addProperty(KEY_DATABASE_CLASS, databaseClass);
        }

        public virtual string getUser()
        {
            return getProperty(KEY_USER);
        }

        public virtual void setUser(string user)
        {
            addProperty(KEY_USER, user);
        }

        public virtual string getPassword()
        {
            return getProperty(KEY_PASSWORD);
        }

        public virtual void setPassword(string password)
        {
            addProperty(KEY_PASSWORD, password);
        }

        public virtual string getCatalog()
        {
            return getProperty(KEY_CATALOG);
        }

        public virtual void setCatalog(string catalog)
        {
            addProperty(KEY_CATALOG, catalog);
        }

        public virtual bool isSavePassword()
        {
            return "true".Equals(getProperty(KEY_SAVE_PASSWORD));
        }

        public virtual void setSavePassword(bool savePassword)
        {
            addProperty(KEY_SAVE_PASSWORD, savePassword ? "true" : "false");
        }

        /// <summary>
        /// True unless the configuration says the database takes no password.
        /// </summary>
        public virtual bool isNeedPassword()
        {
            return !"false".Equals(getProperty(KEY_NEED_PASSWORD));
        }

        public virtual string getDriverLibrary()
        {
            return getProperty(KEY_DRIVER_LIBRARY);
        }

        public virtual string getValidationQuery()
        {
            return getProperty(KEY_VALIDATION_QUERY);
        }

        public virtual string getIdentifierQuoteString()
        {
            return getDatabaseConfiguration().getIdentifierQuoteString();
        }

        /// <summary>
        /// The SQL settings of this data source; a quote string given in the properties counts as
        /// set by the user, otherwise the data factory detects it from the database.
        /// </summary>
        public virtual global::cytanor.report.DatabaseConfiguration getDatabaseConfiguration()
        {
            if (databaseConfiguration == null)
            {
                global::cytanor.report.DatabaseConfiguration config = new global::cytanor.report.DatabaseConfiguration();
                string quote = getProperty(KEY_QUOTE_STRING);
                if (quote.Length > 0)
                {
                    config.setIdentifierQuoteString(quote, true);
                }
                databaseConfiguration = config;
            }
            return databaseConfiguration;
        }

        /// <summary>
        /// The user groups that may use this application-scope configuration: the comma separated
        /// group ids of the property, or the all-users group when the property is not set.
        /// </summary>
        public virtual List getAllowedUserGroups()
        {
            ArrayList groups = new ArrayList();
            string value = getProperty(KEY_ALLOWED_GROUPS);
            if (value.Length == 0)
            {
                groups.add(global::cytanor.usersandgroups.UsersAndGroups.GROUPID_ALLUSERS);
                return groups;
            }
            StringTokenizer tokens = new StringTokenizer(value, ",");
            while (tokens.hasMoreTokens())
            {
                string id = tokens.nextToken().Trim();
                if (id.Length > 0)
                {
                    groups.add(global::cytanor.id.GUID.valueOf(id));
                }
            }
            return groups;
        }

        /// <summary>
        /// Takes the driver, URL template and every default value of a driver stylesheet.
        /// </summary>
        public virtual void putStylesheetDefaultValues(global::cytanor.report.config.datasource.widget.DriverStyleSheet styleSheet)
        {
            setDriverClassname(styleSheet.getDriverClassName());
            setUrl(styleSheet.getUrl());
            for (int i = 0; i < styleSheet.getPropertyCount(); i++)
            {
                global::cytanor.report.config.datasource.widget.DriverProperty property = styleSheet.getDriverProperty(i);
                string defaultValue = property.getDefaultValue();
                if (defaultValue != null)
                {
                    addProperty(property.getName(), defaultValue);
                }
            }
        }

        /// <summary>
        /// Stores the configuration in its scope.
        /// </summary>
        public virtual void save()
        {
            DataSourceConfigurationManager.StoreConfiguration(this, scope);
        }

        /// <summary>
        /// Stores the configuration in the given scope (1 system, 2 user, 4 temporary, 6 session,
        /// 7 application).
        /// </summary>
        public virtual void save(int scope)
        {
            DataSourceConfigurationManager.StoreConfiguration(this, scope);
        }

        /// <summary>
        /// Opens a connection with this configuration and reads its tables; throws when that fails.
        /// </summary>
        public virtual java.sql.SQLWarning validate()
        {
            return global::cytanor.report.database.DataSourceValidator.validate(this);
        }

        /// <summary>
        /// Fills the "{name}" placeholders of a driver URL template with the properties of that name
        /// (which are then removed, as they are part of the URL); unknown placeholders stay.
        /// </summary>
        public static string adaptUrl(string url, Properties props)
        {
            if (url == null)
            {
                return null;
            }
            int start = 0;
            while (true)
            {
                int open = url.IndexOf('{', start);
                if (open < 0)
                {
                    break;
                }
                int close = url.IndexOf('}', open);
                if (close < 0)
                {
                    break;
                }
                string key = url.Substring(open + 1, close - open - 1);
                string value = props.getProperty(key);
                if (value != null)
                {
                    props.remove(key);
                    url = url.Substring(0, open) + value + url.Substring(close + 1);
                    start = open + value.Length;
                }
                else
                {
                    start = close + 1;
                }
            }
            return url;
        }

        /// <summary>
        /// The JDBC driver of that class: a registered one, else a new instance of the class; null
        /// when the class can't be found or is no driver.
        /// </summary>
        public static java.sql.Driver getDriverObject(string driverClassName)
        {
            Enumeration drivers = java.sql.DriverManager.getDrivers();
            while (drivers.hasMoreElements())
            {
                java.sql.Driver driver = (java.sql.Driver)drivers.nextElement();
                if (java.lang.Object.instancehelper_getClass(driver).getName().Equals(driverClassName))
                {
                    return driver;
                }
            }
            try
            {
                return getDriverObject(global::cytanor.classloader.LoaderUtils.classForName(driverClassName, typeof(DataSourceConfiguration)));
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public static java.sql.Driver getDriverObject(java.lang.Class driverClass)
        {
            try
            {
                return driverClass.newInstance() as java.sql.Driver;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public override string toString()
        {
            return configurationName;
        }
    }
}
