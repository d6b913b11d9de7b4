/*
 * Represents one report datasource. It holds an override Properties map layered over an optional
 * stored DataSourceConfiguration, the DataFactory that produces the SQL dialect, its TableSources,
 * and a lazily opened pooled connection. Getters such as getCatalog, getUsername and getPassword
 * read the override map first and fall back to the configuration. CreateConnection feeds those
 * values into the driver URL template and the driver properties. getConnection reuses a live
 * connection, borrows one from an equal datasource of the parent renderer, or creates a new one,
 * and then syncs the catalog and detects the dialect. Individual host, catalog, user and password
 * values are turned into a saved named configuration by EnsureStoredConfiguration.
 */
namespace cytanor.report {
    [System.Serializable]
    [IKVM.Attributes.SourceFile("SourceFile")]
    [IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
    public class Datasource : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        // Override values under keys such as "datasource_name", "datasource_catalog",
        // "datasource_schema", "datasource_host", "datasource_url", "user" and "password". The map
        // is cleared when a configuration is applied without keeping properties, and equals
        // compares it.
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private java.util.Properties connectionProperties;
        // The applied configuration. It is null when the configuration name is unknown to the
        // manager.
        private cytanor.report.config.datasource.DataSourceConfiguration configuration;
        // Not serialized. It stays null until getConnection or setConnection runs, and
        // hasValidConnection resets it to null once the connection is found closed.
        [System.NonSerialized]
        private cytanor.report.pool.PoolConnection connection;
        // Set on the datasource whose connection another datasource borrowed in getConnection.
        // While it is true, closeConnection leaves the connection open for the borrower.
        [System.NonSerialized]
        private bool connectionShared;
        // Set to null while a configuration is being applied, then filled by a plugin, a named
        // class, a default Database or the dialect detected from a live connection.
        private cytanor.report.database.DataFactory dataFactory;
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private TablesourceList tableSources;
        [IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        private Engine engine;
        // Record that setCatalog or setSchema was called explicitly. ApplyConfiguration clears
        // them when it replaces the properties.
        private bool catalogSet;
        private bool schemaSet;
        // True while the factory is the generic default. In that state getConnection replaces it
        // with the dialect detected from the connection.
        private bool useDefaultFactory;
        // True for datasources built from individual host, catalog, user and password values. It
        // makes EnsureStoredConfiguration convert them into a named configuration, and it changes
        // where requestPasswordIfNeeded reads the password.
        private bool legacyConnectionInfo;
        // Created on first use by GetCallerId and passed when a DataFactory class is instantiated
        // by name.
        private static ikvm.@internal.CallerID callerId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual java.sql.Connection getConnection() {
            // Every path that returns a connection raises its use count by one. That is why
            // callers such as ResolveDataFactory and findColumnLabels close what they receive.
            if (!hasValidConnection()) {
                // A custom factory that does not use a JDBC driver gets no connection here, so
                // callers must handle a null result.
                if (!IsDefaultFactory() && !cytanor.report.database.DatabaseUtils.useJdbcDriver(dataFactory)) {
                    return null;
                }
                // Looks for another datasource of the parent renderer with equal properties and
                // configuration and a live connection. If one is found, this datasource reuses
                // that connection, and the owner is marked shared so its closeConnection does not
                // close it.
                ReportRendererBase parent = engine.ReportModel.GetParentRenderer();
                if (parent != null) {
                    DatabaseTables tables = parent.GetDatabaseTables();
                    int count = tables.getDatasourceCount();
                    for (int i = 0; i < count; i++) {
                        Datasource other = tables.getDatasource(i);
                        if (other.connection != null && equals(other) && other.hasValidConnection()) {
                            connection = other.connection;
                            other.connectionShared = true;
                            connection.incUseCount();
                        }
                    }
                }
                // No connection could be borrowed. A configuration name that exists only as text
                // is resolved first: an unknown name fails with that name, and no name at all
                // fails with error code 0.
                if (connection == null) {
                    if (configuration == null) {
                        string name = getDataSourceConfigurationName();
                        if ((object)name != null && java.lang.String.instancehelper_length(name) > 0) {
                            ApplyConfigurationName(name, legacyConnectionInfo);
                            if (configuration == null) {
                                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqy, new object[] { name });
                            }
                        }
                        if (configuration == null) {
                            string message = new java.lang.StringBuilder().append("No connection created for datasource: ").append(this).toString();
                            throw new ReportException(message, 0);
                        }
                    }
                    connection = CreateConnection();
                    connection.incUseCount();
                }
                try {
                    // The catalog is switched only when one is set and it differs from the
                    // connection's current catalog. A failure is only logged in paranoid mode, and
                    // the connection is still returned.
                    if (java.lang.String.instancehelper_length(getCatalog()) > 0 && !java.lang.String.instancehelper_equals(getCatalog(), connection.getCatalog())) {
                        connection.setCatalog(getCatalog());
                    }
                } catch (System.Exception e) {
                    if (BaseUtils.isParanoid()) {
                        BaseUtils.paranoid(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("] set catalog to ").append(getCatalog()).append(" failed.").toString());
                    }
                    if (BaseUtils.isParanoid()) {
                        BaseUtils.paranoid(e);
                    }
                }
                // Replaces the generic default factory with the dialect detected from the freshly
                // obtained connection.
                if (useDefaultFactory) {
                    UpdateDataFactory();
                }
                // Runs after the dialect is known, because the scan goes through the Database
                // factory.
                ScanIdentifierQuoteString();
            } else {
                // The connection is already open, so the only work left is counting one more user.
                connection.incUseCount();
            }
            return connection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void closeConnection() {
            // A borrowed connection stays open. Otherwise the field is cleared before closeAll, so
            // the next getConnection creates a fresh connection even if closing fails.
            if (connectionShared) {
                return;
            }
            cytanor.report.pool.PoolConnection old = connection;
            connection = null;
            if (old != null) {
                old.closeAll();
            }
        }

        internal virtual TablesourceList GetTableSourceList() {
            return tableSources;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool IsSchemaUnset() {
            // Returns true when setSchema was called or when the effective configuration has a
            // non-empty "datasource_schema". It returns false when there is no configuration.
            if (schemaSet) {
                return true;
            }
            cytanor.report.config.datasource.DataSourceConfiguration config = getDataSourceConfiguration();
            return config != null && java.lang.String.instancehelper_length(config.getProperty("datasource_schema")) > 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual bool IsCatalogUnset() {
            // Returns true when setCatalog was called or when the effective configuration has a
            // non-empty "datasource_catalog".
            if (catalogSet) {
                return true;
            }
            cytanor.report.config.datasource.DataSourceConfiguration config = getDataSourceConfiguration();
            return config != null && java.lang.String.instancehelper_length(config.getProperty("datasource_catalog")) > 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getCatalog() {
            // Precedence is the override property, then the configuration's "datasource_catalog"
            // property, then the configuration's own catalog. For example, with no override and an
            // empty property, configuration.getCatalog() is used.
            string catalog = connectionProperties.getProperty("datasource_catalog", "");
            if (java.lang.String.instancehelper_length(catalog) == 0 && configuration != null) {
                catalog = configuration.getProperty("datasource_catalog");
                if (java.lang.String.instancehelper_length(catalog) == 0) {
                    catalog = configuration.getCatalog();
                }
            }
            // Null from the configuration becomes an empty string, so callers can take the length
            // without a null check.
            if ((object)catalog == null) {
                return "";
            }
            return catalog;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual cytanor.report.database.DataFactory getDataFactory() {
            // Passing true may open and close a connection so that the default factory is replaced
            // by the detected dialect.
            return ResolveDataFactory(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getSchema() {
            // An explicitly set schema wins even when it is empty. Otherwise the effective
            // configuration's value is used, and the override map is the last fallback.
            if (schemaSet) {
                return connectionProperties.getProperty("datasource_schema", "");
            }
            cytanor.report.config.datasource.DataSourceConfiguration config = getDataSourceConfiguration();
            if (config != null) {
                return config.getProperty("datasource_schema");
            }
            return connectionProperties.getProperty("datasource_schema", "");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual TableSource getTableSource(int idx) {
            return (TableSource)tableSources.get(idx);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int getTableSourceCount() {
            return tableSources.size();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setDataSourceConfigurationName(string dataSourceConfigurationName) {
            ApplyConfigurationName(dataSourceConfigurationName, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string[] getAliasList() {
            // Aliases are returned in table source order, and an empty list gives an empty array.
            cytanor.lib.list.StringList aliases = new cytanor.lib.list.StringList(getTableSourceCount());
            for (int i = 0; i < getTableSourceCount(); i++) {
                TableSource ts = getTableSource(i);
                aliases.addElement(ts.getAlias());
            }
            return aliases.toArray();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual cytanor.report.database.DataFactory ResolveDataFactory(bool detect) {
            // With reference state 2 and a default factory, a connection is opened and closed at
            // once only so that getConnection's dialect detection runs. A ReportException here is
            // ignored and a SQLException is printed.
            if (detect) {
                try {
                    if (engine.GetReferenceState() == 2 && IsDefaultFactory()) {
                        java.sql.Connection con = getConnection();
                        if (con != null) {
                            con.close();
                        }
                    }
                } catch (ReportException) {
                } catch (java.sql.SQLException e) {
                    BaseUtils.printStackTrace(e);
                }
            }
            // Falls back to the generic Database dialect so this method never returns null.
            if (dataFactory == null) {
                dataFactory = new Database();
            }
            return dataFactory;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Datasource(string dataSourceConfigurationName, [IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Engine engine) {
            // The map and flags are set before setDataSourceConfigurationName, which writes
            // "datasource_name" into the map and may clear the flags.
            connectionProperties = new java.util.Properties();
            tableSources = new TablesourceList();
            catalogSet = false;
            schemaSet = false;
            useDefaultFactory = true;
            this.engine = engine;
            setDataSourceConfigurationName(dataSourceConfigurationName);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Datasource(string dsDll, string dsHost, string dsSchema, string dsCatalog, string dsUsername, string dsPassword, Engine engine) : this(dsDll, engine) {
            // dsDll is used as the configuration name, and only the non-null values are stored as
            // overrides.
            if ((object)dsHost != null) {
                connectionProperties.put("datasource_host", dsHost);
            }
            if ((object)dsSchema != null) {
                connectionProperties.put("datasource_schema", dsSchema);
            }
            if ((object)dsCatalog != null) {
                connectionProperties.put("datasource_catalog", dsCatalog);
            }
            if ((object)dsUsername != null) {
                connectionProperties.put("user", dsUsername);
            }
            if ((object)dsPassword != null) {
                connectionProperties.put("password", dsPassword);
            }
            // Marked as legacy even when every value is null.
            legacyConnectionInfo = true;
            // Conversion to a stored configuration happens only in the designer and only when
            // host, catalog, user or password is given. A schema alone does not trigger it.
            if ((object)dsHost == null && (object)dsCatalog == null && (object)dsUsername == null && (object)dsPassword == null) {
                return;
            }
            if (cytanor.report.util.EngineUtils.isDesigner()) {
                EnsureStoredConfiguration();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource getTableSource(string @alias) {
            // A missing alias is reported as error -1058 instead of returning null.
            TableSource ts = getTableSourceIfExist(@alias);
            if (ts == null) {
                string message = new java.lang.StringBuilder().append("There is no table source defined with alias \"").append(@alias).append("\"").toString();
                throw new ReportException(message, -1058);
            }
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual TableSource getTableSourceIfExist(string @alias) {
            for (int i = 0; i < getTableSourceCount(); i++) {
                TableSource ts = getTableSource(i);
                // Matches on the table source's toString() and returns the first match in list
                // order.
                if (java.lang.String.instancehelper_equals(ts.toString(), @alias)) {
                    return ts;
                }
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool hasValidConnection() {
            // Has a side effect: a closed connection is dropped, so the next getConnection opens a
            // new one.
            if (connection != null) {
                if (connection.isClosed()) {
                    connection = null;
                    return false;
                }
                return true;
            }
            return false;
        }

        internal virtual void SetCatalogFlag(bool value) {
            catalogSet = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual TableSource GetOrCreateTableSource(string identifier, string @alias) {
            // getTableSource throws when the alias is missing, so the empty catch is the "not
            // found" path that falls through to creation.
            try {
                TableSource existing = getTableSource(@alias);
                if (existing != null) {
                    return existing;
                }
            } catch (ReportException) {
            }
            // The TableSource statics must be initialised before the first TableSource is
            // constructed.
            TableSource.InitializeTableSourceStatics();
            TableSource ts = new TableSource(engine, this);
            ts.SetDatabaseIdentifier(identifier);
            ts.SetAlias(@alias);
            AddTableSource(ts);
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setCatalog(string dsCatalog) {
            // Writes the override property, logs the resulting effective catalog, and sets the
            // flag so IsCatalogUnset and the catalog sync see an explicit choice.
            SetCatalogProperty(dsCatalog);
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setCatalog ").append(getCatalog()).toString());
            }
            catalogSet = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setConnection([IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] java.sql.Connection newConnection) {
            try {
                // The old connection is closed only when it is neither the new connection nor the
                // object it unwraps to, so re-setting the same connection keeps it open. A
                // SQLException from the close is only logged.
                if (hasValidConnection() && connection != newConnection && connection.unwrap(ikvm.@internal.ClassLiteral<java.sql.Connection>.Value) != newConnection) {
                    connection.close();
                }
            } catch (java.sql.SQLException e) {
                if (BaseUtils.isDebug()) {
                    BaseUtils.debug(e);
                }
            }
            // A plain JDBC connection is wrapped in a PoolConnection, so the use counting in
            // getConnection and closeConnection works the same for both kinds.
            if (newConnection is cytanor.report.pool.PoolConnection) {
                connection = (cytanor.report.pool.PoolConnection)(object)newConnection;
            } else {
                connection = new cytanor.report.pool.PoolConnection(newConnection);
            }
            connection.incUseCount();
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("] Used connection ").append(connection).append("  is valid:").append(hasValidConnection()).toString());
            }
            // Unlike getConnection, this always re-detects the dialect, even when the factory was
            // set explicitly.
            UpdateDataFactory();
            ScanIdentifierQuoteString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setDataFactory(cytanor.report.database.DataFactory newFactory) {
            // Without a configuration name, "database directly" is recorded as the name so
            // getDataSourceConfigurationName is not empty. Clearing useDefaultFactory stops
            // getConnection from replacing this factory.
            if (java.lang.String.instancehelper_length(getDataSourceConfigurationName()) == 0) {
                connectionProperties.put("datasource_name", "database directly");
            }
            dataFactory = newFactory;
            useDefaultFactory = false;
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("] used DataFactory ").append(newFactory).toString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setDataSourceConfiguration(cytanor.report.config.datasource.DataSourceConfiguration dsc) {
            ApplyConfiguration(dsc, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setPassword(string dsPassword) {
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setPassword *****").toString());
            }
            // Null removes the override, so getPassword falls back to the stored meta property or
            // the configuration.
            if ((object)dsPassword == null) {
                connectionProperties.remove("password");
            } else {
                connectionProperties.put("password", dsPassword);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setSchema(string dsSchema) {
            SetSchemaProperty(dsSchema);
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setSchema").append(getSchema()).toString());
            }
            schemaSet = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setUrl(string dsUrl) {
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setUrl ").append(dsUrl).toString());
            }
            // Null is stored as an empty string. An empty override still takes precedence over the
            // configuration's URL in getUrl.
            if ((object)dsUrl == null) {
                dsUrl = "";
            }
            connectionProperties.put("datasource_url", dsUrl);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setUsername(string dsUsername) {
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setUserName ").append(dsUsername).toString());
            }
            if ((object)dsUsername == null) {
                connectionProperties.remove("user");
            } else {
                connectionProperties.put("user", dsUsername);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getDataSourceConfigurationName() {
            // A non-empty name from the applied configuration wins over the "datasource_name"
            // override.
            if (configuration != null) {
                string name = configuration.getConfigurationName();
                if (!java.lang.String.instancehelper_isEmpty(name)) {
                    return name;
                }
            }
            return connectionProperties.getProperty("datasource_name", "");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Obsolete]
        [java.lang.Deprecated]
        public virtual void setDatabase(Database newDatabase) {
            setDataFactory(newDatabase);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual cytanor.report.config.datasource.DataSourceConfiguration getDataSourceConfiguration() {
            // Prefers the manager's current configuration for the name (requested with 3) over the
            // instance held here. It returns the held instance, possibly null, when the name is
            // not registered.
            if (cytanor.report.config.datasource.DataSourceConfigurationManager.exists(getDataSourceConfigurationName())) {
                return cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(getDataSourceConfigurationName(), 3);
            }
            return configuration;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void MoveTableSource(TableSource ts, Datasource target) {
            // The source is removed from this list with a refresh event and then attached to the
            // target, which also resets its datasource back-reference.
            tableSources.removeWithRefreshEvent(ts);
            target.AddTableSource(ts);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual int GetDatasourceIndex() {
            // Returns the position in the report's datasource list, or 0 when the datasource is
            // not registered. That result cannot be told apart from the first entry; toString uses
            // -1 instead.
            DatabaseTables tables = engine.ReportModel.GetDatabaseTables();
            int count = tables.getDatasourceCount();
            for (int i = 0; i < count; i++) {
                if (tables.getDatasource(i) == this) {
                    return i;
                }
            }
            return 0;
        }

        [IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
        internal virtual Engine getEngine() {
            return engine;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getPassword() {
            // Lookup order is the override, then the engine meta property "designer.<configuration
            // name>" after decryption, then the configuration, and finally an empty string.
            string password = connectionProperties.getProperty("password");
            if ((object)password == null && getEngine() != null) {
                string stored = getEngine().getMetaProperties().getProperty(new java.lang.StringBuilder().append("designer.").append(getDataSourceConfigurationName()).toString());
                if ((object)stored != null) {
                    password = DecryptPassword(stored);
                }
            }
            // A failed decryption yields null here, so the configuration's password is used
            // instead.
            if ((object)password == null && configuration != null) {
                return configuration.getPassword();
            }
            if ((object)password == null) {
                return "";
            }
            return password;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Obsolete]
        [java.lang.Deprecated]
        internal virtual void SetDllName(string dll) {
            // The effective user and password are read before the name is applied and written back
            // as overrides afterwards, so they survive a configuration that carries other
            // credentials.
            if ((object)dll == null) {
                dll = "";
            }
            string user = getUsername();
            string password = getPassword();
            ApplyConfigurationName(dll, true);
            setUsername(user);
            setPassword(password);
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setDll ").append(dll).toString());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource createTableSource(string databaseIdentifier, string aliasName) {
            // A null alias delegates to the overload that generates a unique alias.
            if ((object)aliasName == null) {
                return createTableSource(databaseIdentifier);
            }
            TableSource.InitializeTableSourceStatics();
            TableSource ts = new TableSource(databaseIdentifier, aliasName, engine, this);
            // When an equal source already exists, the existing one registered under the alias is
            // returned and the new instance is discarded.
            if (tableSources.contains(ts)) {
                return getTableSource(aliasName);
            }
            AddTableSource(ts);
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void WriteXml(java.lang.StringBuilder sb, int indent) {
            // Nothing is written for a datasource with no configuration, no table sources and no
            // name.
            if (configuration != null || tableSources.size() > 0 || java.lang.String.instancehelper_length(getDataSourceConfigurationName()) > 0) {
                // Runs first so legacy connection values are saved as a named configuration before
                // they are referenced in the XML.
                EnsureStoredConfiguration();
                sb.append(BaseUtils.getIndent(indent));
                sb.append("<").append("Datasource").append(">\n").append("\n");
                indent++;
                // The full configuration is embedded only when the report is set to save
                // datasources. Otherwise only an empty element carrying the configuration name is
                // written.
                if (configuration != null && engine.ReportModel.getReportProperties().isSaveDatasource()) {
                    cytanor.report.config.datasource.DataSourceConfigurationXMLFileStore.saveToReportXMLFile(configuration, sb, indent);
                } else {
                    string name = getDataSourceConfigurationName();
                    if (java.lang.String.instancehelper_length(name) > 0) {
                        sb.append(BaseUtils.getIndent(indent));
                        sb.append("<").append("DataSourceConfiguration").append(XmlHelper.FormatAttribute("name", name)).append(">\n").append("\n");
                        sb.append(BaseUtils.getIndent(indent));
                        sb.append("<").append("/").append("DataSourceConfiguration").append(">\n").append("\n");
                    }
                }
                for (int i = 0; i < tableSources.size(); i++) {
                    ((TableSource)tableSources.get(i)).AppendXml(sb, indent);
                }
                // Restores the caller's indent level for the closing tag.
                indent--;
                sb.append(BaseUtils.getIndent(indent));
                sb.append("<").append("/").append("Datasource").append(">\n").append("\n");
            }
        }

        internal virtual void SetSchemaFlag(bool value) {
            schemaSet = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual void removeTableSource(TableSource ts) {
            // Joins, prompt fields and fields that point to the source are removed before the
            // source leaves the list.
            RemoveReferences(ts);
            tableSources.removeWithRefreshEvent(ts);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void setHost(string dsHost) {
            if (BaseUtils.isDebug()) {
                BaseUtils.debug(new java.lang.StringBuilder().append("[Datasource#").append(GetDatasourceIndex()).append("]setHost ").append(dsHost).toString());
            }
            if ((object)dsHost == null) {
                dsHost = "";
            }
            connectionProperties.put("datasource_host", dsHost);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getHost() {
            return connectionProperties.getProperty("datasource_host", "");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getUrl() {
            string url = connectionProperties.getProperty("datasource_url");
            if ((object)url == null && configuration != null) {
                return configuration.getUrl();
            }
            if ((object)url == null) {
                return "";
            }
            return url;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string getUsername() {
            string user = connectionProperties.getProperty("user");
            if ((object)user == null && configuration != null) {
                return configuration.getUser();
            }
            if ((object)user == null) {
                return "";
            }
            return user;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void SetCatalogProperty(string catalog) {
            if ((object)catalog == null) {
                catalog = "";
            }
            connectionProperties.put("datasource_catalog", catalog);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string DecryptPassword(string stored) {
            // The first character marks the format. With "N" the rest is the plain password.
            // Otherwise the rest is hex of AES ciphertext decrypted with a key built from the
            // literal in the code.
            if (java.lang.String.instancehelper_startsWith(stored, "N")) {
                return java.lang.String.instancehelper_substring(stored, 1);
            }
            // Any failure, such as bad hex or a wrong padding, is logged in debug mode and returns
            // null, and getPassword then falls back.
            try {
                byte[] data = HexToBytes(java.lang.String.instancehelper_substring(stored, 1));
                javax.crypto.spec.SecretKeySpec key = new javax.crypto.spec.SecretKeySpec(java.lang.String.instancehelper_getBytes("REPLACE_WITH_KEY"), "AES");
                javax.crypto.Cipher cipher = javax.crypto.Cipher.getInstance("AES");
                cipher.init(javax.crypto.Cipher.DECRYPT_MODE, key);
                return java.lang.String.newhelper(cipher.doFinal(data));
            } catch (System.Exception e) {
                if (BaseUtils.isDebug()) {
                    BaseUtils.debug(e);
                }
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] HexToBytes(string hex) {
            // Each pair of hex digits becomes one byte shifted down by 128: "80" gives 0, "ff"
            // gives 127 and "00" gives -128. An odd length makes the last substring throw, which
            // DecryptPassword turns into null.
            byte[] result = new byte[java.lang.String.instancehelper_length(hex) / 2];
            for (int i = 0; i < java.lang.String.instancehelper_length(hex); i += 2) {
                string pair = java.lang.String.instancehelper_substring(hex, i, i + 2);
                result[i / 2] = (byte)(java.lang.Integer.parseInt(pair, 16) - 128);
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void SetSchemaProperty(string schema) {
            if ((object)schema == null) {
                schema = "";
            }
            connectionProperties.put("datasource_schema", schema);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string Capitalize(string text) {
            // Only a lowercase first character is changed, so "srv" becomes "Srv" while "" and
            // "Srv" are returned unchanged.
            if (java.lang.String.instancehelper_length(text) > 0 && java.lang.Character.isLowerCase(java.lang.String.instancehelper_charAt(text, 0))) {
                return new java.lang.StringBuilder().append(java.lang.String.instancehelper_toUpperCase(java.lang.String.instancehelper_substring(text, 0, 1))).append(java.lang.String.instancehelper_substring(text, 1)).toString();
            }
            return text;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyConfiguration(cytanor.report.config.datasource.DataSourceConfiguration dsc, bool keepProperties) {
            // Without keepProperties, all overrides and the explicit catalog, schema and legacy
            // flags are reset, so only the new configuration supplies values.
            if (!keepProperties) {
                legacyConnectionInfo = false;
                catalogSet = false;
                schemaSet = false;
                connectionProperties.clear();
            }
            string databaseClass = dsc.getDatabaseClassname();
            string driverClass = dsc.getDriverClassname();
            try {
                // The driver class is loaded only when its name is not blank.
                if ((object)driverClass != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(driverClass)) > 0) {
                    cytanor.classloader.LoaderUtils.classForName(driverClass, this);
                }
            } catch (System.Exception e) {
                // A ClassNotFoundException whose message ends with the layout driver class name is
                // ignored silently. Every other failure is logged in debug mode.
                if (!(e is java.lang.ClassNotFoundException) || (object)java.lang.Throwable.instancehelper_getMessage(e) == null || !java.lang.String.instancehelper_endsWith(java.lang.Throwable.instancehelper_getMessage(e), "cytanor.designer.layout.jdbc.LayoutDriver")) {
                    if (BaseUtils.isDebug()) {
                        BaseUtils.debug("load Driver class from DataSourceConfiguration failed.");
                    }
                    if (BaseUtils.isDebug()) {
                        BaseUtils.debug(e);
                    }
                }
            }
            try {
                // The factory is reset first. If loading fails below, it stays null with the
                // default flag set, and ResolveDataFactory later supplies a default Database.
                dataFactory = null;
                useDefaultFactory = true;
                if (java.lang.String.instancehelper_length(databaseClass) > 0) {
                    // A registered DataFactory plugin whose class name equals the configured name
                    // takes priority over creating a new instance.
                    java.util.List factories = cytanor.plugin.ServerPluginManager.getInstance().get(ikvm.@internal.ClassLiteral<cytanor.report.database.DataFactory>.Value);
                    java.util.Iterator it = factories.iterator();
                    while (it.hasNext()) {
                        cytanor.report.database.DataFactory factory = (cytanor.report.database.DataFactory)it.next();
                        if (java.lang.String.instancehelper_equals(java.lang.Object.instancehelper_getClass(factory).getName(), databaseClass)) {
                            dataFactory = factory;
                            useDefaultFactory = false;
                            break;
                        }
                    }
                    // Without a matching plugin, the class is loaded by name and instantiated with
                    // this class's caller id.
                    if (dataFactory == null) {
                        java.lang.Class factoryClass = cytanor.classloader.LoaderUtils.classForName(databaseClass, this);
                        dataFactory = (cytanor.report.database.DataFactory)factoryClass.newInstance(GetCallerId());
                        useDefaultFactory = false;
                    }
                }
                // An empty database class name keeps the generic default dialect.
                if (useDefaultFactory) {
                    dataFactory = new Database();
                }
                // The dialect receives the configuration's database settings, whichever way the
                // factory was found.
                dataFactory.setConfiguration(dsc.getDatabaseConfiguration());
            } catch (System.Exception e) {
                if (BaseUtils.isDebug()) {
                    BaseUtils.debug("load Database class from DataSourceConfiguration failed.");
                    BaseUtils.debug(e);
                }
            }
            // The configuration is assigned even after a failed driver or factory load.
            configuration = dsc;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ResolveUrl(string url, java.util.Properties properties, Datasource datasource) {
            string template = url;
            int start = 0;
            while (java.lang.String.instancehelper_indexOf(url, '{', start) != -1) {
                if (BaseUtils.isDebug()) {
                    BaseUtils.debug(new java.lang.StringBuilder().append("[DataSourceConfiguration] adapt driver URL. ").append(template).toString());
                }
                int open = java.lang.String.instancehelper_indexOf(url, '{', start);
                int close = java.lang.String.instancehelper_indexOf(url, '}', start);
                // A '}' found before the next '{' ends the scan and leaves the rest unchanged.
                if (open > close) {
                    break;
                }
                string key = java.lang.String.instancehelper_substring(url, open + 1, close);
                string value = properties.getProperty(key);
                // Non-numeric keys and numbers outside 0 to 4 leave the value null.
                if ((object)value == null) {
                    try {
                        switch (java.lang.Integer.parseInt(key)) {
                        case 0:
                            value = datasource.getHost();
                            break;
                        case 1:
                            value = datasource.getCatalog();
                            break;
                        case 2:
                            value = datasource.getUsername();
                            break;
                        case 3:
                            value = datasource.getPassword();
                            break;
                        case 4:
                            value = datasource.getSchema();
                            break;
                        }
                    } catch (java.lang.NumberFormatException) {
                    }
                }
                // An empty value still counts, so the placeholder is removed entirely.
                if ((object)value != null) {
                    if (BaseUtils.isDebug()) {
                        BaseUtils.debug(new java.lang.StringBuilder().append("[DataSourceConfiguration] adapt driver URL. replace \"{").append(key).append("}\"").toString());
                    }
                    properties.remove(key);
                    url = new java.lang.StringBuilder().append(java.lang.String.instancehelper_substring(url, 0, open)).append(value).append(java.lang.String.instancehelper_substring(url, close + 1, java.lang.String.instancehelper_length(url))).toString();
                } else {
                    // An unresolved placeholder stays in the URL and the scan continues after it.
                    start = close + 1;
                }
            }
            return url;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void AddTableSource(TableSource ts) {
            // Adding a source that is already in the list does nothing. Otherwise the
            // back-reference is set before the add event fires.
            if (tableSources.contains(ts)) {
                return;
            }
            ts.setDatasource(this);
            tableSources.addWithRefreshEvent(ts);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        private void RemoveReferences(TableSource ts) {
            // Columns, joins, prompt fields and database fields that point to the source are
            // detached, then one refresh event with code 3 is raised.
            Fields fields = engine.ReportModel.getFields();
            // canRemoveColumn is checked for every column before any column is removed. Its return
            // value is ignored, so it only matters when it throws, which aborts with nothing
            // removed.
            for (int i = 0; i < ts.getColumnCount(); i++) {
                ts.canRemoveColumn(ts.getColumnName(i));
            }
            for (int i = 0; i < ts.getColumnCount(); i++) {
                ts.removeColumn(ts.getColumnName(i));
            }
            java.util.List joins = engine.ReportModel.GetDatabaseTables().GetJoins();
            // Joins are walked backwards so removing one does not shift the entries still to be
            // visited.
            for (int i = joins.size() - 1; i >= 0; i--) {
                Join join = (Join)joins.get(i);
                if (join.getSourceTableSource() == ts || join.getTargetTableSource() == ts) {
                    joins.remove(i);
                }
            }
            // A prompt that referenced the source is detached and removed once no real references
            // remain. i-- re-checks the entry that moved into the freed index.
            for (int i = 0; i < fields.getPromptFieldsCount(); i++) {
                PromptField prompt = fields.getPromptField(i);
                if (prompt.tableSource == ts) {
                    prompt.storedProcParameterName = null;
                    prompt.removeReferenceHolder(ts);
                    prompt.tableSource = null;
                    if (prompt.getRealReferenceCount() == 0) {
                        fields.removePromptField(i);
                        i--;
                    }
                }
            }
            // Fields of the removed source are deleted, and i-- keeps the loop from skipping the
            // field that shifts down.
            for (int i = 0; i < fields.getDatabaseFieldsCount(); i++) {
                DatabaseField field = fields.getDatabaseField(i);
                if (field.tableSource == ts) {
                    fields.removeDatabaseField(i);
                    i--;
                }
            }
            ts.resetReferences();
            // The refresh event is raised once after all removals, not for each field.
            engine.ReportModel.getFields().RaiseRefreshEvent(null, 3);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource createTableSource(string databaseIdentifier) {
            // The alias comes from MakeUniqueAlias across all datasources. getDataFactory may
            // connect first so the detected dialect takes part in alias generation.
            string @alias = engine.ReportModel.GetDatabaseTables().MakeUniqueAlias(databaseIdentifier, getDataFactory());
            // With a JDBC driver, the two-argument overload sets the identifier. Otherwise only
            // the identifier name is set on a bare TableSource.
            if (cytanor.report.database.DatabaseUtils.useJdbcDriver(dataFactory)) {
                return createTableSource(databaseIdentifier, @alias);
            }
            TableSource.InitializeTableSourceStatics();
            TableSource ts = new TableSource(engine, this);
            ts.setDatabaseIdentifierName(databaseIdentifier);
            ts.SetAlias(@alias);
            if (tableSources.contains(ts)) {
                return getTableSource(@alias);
            }
            AddTableSource(ts);
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource createTableSourceCommand(string aliasName, string sql, bool quoteStringPrompts) {
            // Aliases must be unique across the report's datasources, and a duplicate fails with
            // code 1111.
            if (engine.ReportModel.GetDatabaseTables().HasAlias(aliasName)) {
                string message = new java.lang.StringBuilder().append("There already exists a TableSource with the alias name >").append(aliasName).append("<").toString();
                throw new ReportException(message, 1111);
            }
            TableSource.InitializeTableSourceStatics();
            TableSource ts = new TableSource(aliasName, aliasName, engine, this);
            ts.setSql(sql);
            ts.setQuoteStringPrompts(quoteStringPrompts);
            ts.setDatasource(this);
            // The SQL is refreshed before the source is added, so a command that fails is never
            // listed. A ReportException also resets the references it created, and a SQLException
            // is wrapped.
            try {
                ts.refresh();
            } catch (ReportException) {
                ts.resetReferences();
                throw;
            } catch (java.sql.SQLException e) {
                throw ReportExceptionFactory.createReportExceptionWithCause(e);
            }
            AddTableSource(ts);
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyConfigurationName(string name, bool keepProperties) {
            // Null is treated as an empty name.
            if ((object)name == null) {
                name = "";
            }
            if (cytanor.report.config.datasource.DataSourceConfigurationManager.exists(name)) {
                ApplyConfiguration(cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(name, 3), keepProperties);
            } else {
                // An unknown name drops the configuration but keeps the overrides.
                configuration = null;
            }
            // The name is written after ApplyConfiguration clears the map, so it always survives
            // as "datasource_name".
            connectionProperties.put("datasource_name", name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool equals(object obj) {
            // Two datasources are equal when their runtime types match, their override maps are
            // equal, and both configurations are null or equal. getConnection uses this to decide
            // whether it can share a connection.
            if (obj == null) {
                return false;
            }
            if (GetType() != obj.GetType()) {
                return false;
            }
            Datasource other = (Datasource)obj;
            if (connectionProperties.equals(other.connectionProperties)) {
                if (configuration == null) {
                    return other.configuration == null;
                }
                return configuration.equals(other.configuration);
            }
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ScanIdentifierQuoteString() {
            try {
                // Scans only when the configuration defines no quote string. A factory that is not
                // a Database fails the cast, and that exception, like any other here, is ignored.
                if (configuration == null || (object)configuration.getIdentifierQuoteString() == null || java.lang.String.instancehelper_length(configuration.getIdentifierQuoteString()) == 0) {
                    ((Database)dataFactory).scanIdentifierQuoteString(this);
                    BaseUtils.info(new java.lang.StringBuilder().append("IdentifierQuoteString: >").append(dataFactory.getConfiguration().getIdentifierQuoteString()).append("<").toString());
                }
            } catch (System.Exception) {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private java.util.Properties CreateConnectionProperties() {
            java.util.Properties props = new java.util.Properties();
            // Starts from the configuration's driver-specific properties, so a configuration must
            // be applied before this is called.
            string[] keys = configuration.getDriverSpecificProperties();
            for (int i = 0; i < keys.Length; i++) {
                string key = keys[i];
                string value = configuration.getProperty(key);
                props.put(key, value);
            }
            // User, password and catalog are added only when non-empty. An empty value never
            // overrides a driver default.
            string user = getUsername();
            if ((object)user != null && !java.lang.String.instancehelper_isEmpty(user)) {
                props.put("user", user);
            }
            string password = getPassword();
            if ((object)password != null && !java.lang.String.instancehelper_isEmpty(password)) {
                props.put("password", password);
            }
            string catalog = getCatalog();
            if ((object)catalog != null && java.lang.String.instancehelper_length(catalog) > 0) {
                props.put("catalog", catalog);
            }
            return props;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        private cytanor.report.pool.PoolConnection CreateConnection() {
            return CreateConnection(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        private cytanor.report.pool.PoolConnection CreateConnection(bool retryOnInitFailure) {
            // Only prints a warning stack trace when called on the event dispatch thread; the
            // connection is still opened.
            if (java.awt.EventQueue.isDispatchThread()) {
                BaseUtils.printStackTrace(new java.lang.Throwable("WARNING: connecting to the DB on the event dispatch thread!"));
            }
            engine.EnsureLoaded();
            // When unknown datasources are not permitted, a name missing from the manager fails
            // with error frk before any connection is attempted.
            if (java.lang.Object.instancehelper_equals(cytanor.config.ConfigKey.PERMISSION_ALLOW_UNKNOWN_DATASOURCE.getCurrent(), java.lang.Boolean.FALSE) && !cytanor.report.config.datasource.DataSourceConfigurationManager.exists(getDataSourceConfigurationName())) {
                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.frk, new object[] { getDataSourceConfigurationName() });
            }
            try {
                // A JdbcConnectionFactory supplies its own connection, which is wrapped without
                // URL resolution or init SQL.
                if (dataFactory is cytanor.report.database.JdbcConnectionFactory) {
                    java.sql.Connection con = ((cytanor.report.database.JdbcConnectionFactory)(object)dataFactory).getConnection(this);
                    return new cytanor.report.pool.PoolConnection(con);
                }
                string url = getUrl();
                java.util.Properties props = CreateConnectionProperties();
                // Resolving the URL also removes every consumed key from props, so values used in
                // the URL are not sent to the driver again.
                string resolvedUrl = ResolveUrl(url, props, this);
                java.util.Iterator it = props.entrySet().iterator();
                while (it.hasNext()) {
                    java.util.Map.Entry entry = (java.util.Map.Entry)it.next();
                    string value = (string)entry.getValue();
                    // Empty and null values are stripped so the driver sees only real settings.
                    if ((object)value == null || java.lang.String.instancehelper_isEmpty(value)) {
                        it.remove();
                    }
                }
                BaseUtils.info(new java.lang.StringBuilder().append("try connection: ").append(configuration.getConfigurationName()).append(" / ").append(url).toString());
                // initSQL is kept away from the driver; it is read from the configuration and
                // executed below instead.
                props.remove("initSQL");
                // The pool hands out connections keyed by driver class, resolved URL and the
                // remaining properties.
                cytanor.report.pool.PoolConnection pooled = cytanor.report.pool.PoolManager.getDefault().getConnection(configuration.getDriverClassname(), resolvedUrl, props);
                if (BaseUtils.isInfo()) {
                    BaseUtils.info(new java.lang.StringBuilder().append("creating connection:").append(pooled).append(" for engine: ").append(engine.ReportModel.subreportId).toString());
                }
                // The init SQL is preferred. If it is empty, the validation query is run instead,
                // and "kind" names the one used in log messages.
                string initSql = configuration.getProperty("initSQL");
                string kind = "initSQL";
                if (java.lang.String.instancehelper_isEmpty(initSql)) {
                    initSql = configuration.getValidationQuery();
                    kind = "validationQuery";
                }
                if ((object)initSql != null && !java.lang.String.instancehelper_isEmpty(initSql)) {
                    try {
                        if (BaseUtils.isDebug()) {
                            BaseUtils.debug(new java.lang.StringBuilder().append("executing ").append(kind).append(" command: ").append(initSql).toString());
                        }
                        pooled.createStatement().execute(initSql);
                    } catch (java.sql.SQLException e) {
                        if (BaseUtils.isDebug()) {
                            BaseUtils.debug(new java.lang.StringBuilder().append("executing ").append(kind).append(" failed").toString());
                            BaseUtils.debug(e);
                        }
                        // A failed init statement closes the native connection and retries exactly
                        // once with retries disabled. A second failure is rethrown and wrapped as
                        // a ReportException.
                        pooled.closeNativeConnection();
                        if (!retryOnInitFailure) {
                            throw;
                        }
                        pooled = CreateConnection(false);
                    }
                }
                return pooled;
            } catch (java.sql.SQLException e) {
                throw ReportExceptionFactory.createReportExceptionWithCause(e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateDataFactory() {
            // Detects the dialect from the live connection.
            Database detected = cytanor.report.database.@base.DatabaseFactory.getInstance().createDatabaseClass((java.sql.Connection)connection);
            // The factory is replaced only when there is none or the detected dialect has a
            // different class. An explicit factory of the same class keeps its settings.
            if (dataFactory == null || (object)detected != null && (object)((object)dataFactory).GetType() != (object)((object)detected).GetType()) {
                dataFactory = detected;
                cytanor.report.config.datasource.DataSourceConfiguration config = getDataSourceConfiguration();
                if ((object)config != null) {
                    dataFactory.setConfiguration(config.getDatabaseConfiguration());
                }
            }
            // Always cleared, so detection is not repeated on the next connection.
            useDefaultFactory = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal virtual void EnsureStoredConfiguration() {
            // Only legacy connection values with an applied configuration are converted.
            if (!legacyConnectionInfo || (object)configuration == null) {
                return;
            }
            // Only the host is capitalized in every branch. Catalog and user are capitalized in
            // the named branches but not in the generic one.
            string host = Capitalize(getHost());
            string catalog = getCatalog();
            string user = getUsername();
            string password = getPassword();
            bool savePassword = engine.ReportModel.GetDatabaseTables().isSavePassword();
            java.lang.StringBuilder nameBuilder = new java.lang.StringBuilder();
            string dll = getDataSourceConfigurationName();
            // Known dll names produce fixed name patterns, for example "pdsodbc.dll" with host
            // "srv" and user "u1" gives "Srv(U1)".
            if (java.lang.String.instancehelper_equals("pdsodbc.dll", dll)) {
                nameBuilder.append(host);
                if (java.lang.String.instancehelper_length(user) > 0) {
                    nameBuilder.append('(').append(Capitalize(user)).append(')');
                }
            } else if (java.lang.String.instancehelper_equals("pdssql.dll", dll)) {
                nameBuilder.append("MS SQL(");
                nameBuilder.append(host).append(',');
                nameBuilder.append(Capitalize(catalog)).append(',');
                nameBuilder.append(Capitalize(user)).append(')');
            } else if (java.lang.String.instancehelper_equals("pdsora7.dll", dll)) {
                nameBuilder.append("Oracle(");
                nameBuilder.append(host).append(',');
                nameBuilder.append(Capitalize(user)).append(')');
            } else if (java.lang.String.instancehelper_equals("core.dll", dll)) {
                nameBuilder.append("Core");
            } else {
                // Other names drop ".dll" and are capitalized, so "mydb.dll" with host srv,
                // catalog sales and user u1 gives "Mydb(Srv,sales,u1)".
                if (java.lang.String.instancehelper_endsWith(dll, ".dll")) {
                    string baseName = java.lang.String.instancehelper_substring(dll, 0, java.lang.String.instancehelper_length(dll) - 4);
                    dll = Capitalize(baseName);
                }
                nameBuilder.append(dll).append('(');
                nameBuilder.append(host).append(',');
                nameBuilder.append(catalog).append(',');
                nameBuilder.append(user).append(')');
            }
            // The generated name is cut to 80 characters, so different long settings can produce
            // the same name and share one stored configuration.
            if (nameBuilder.length() > 80) {
                nameBuilder.setLength(80);
            }
            string configName = nameBuilder.toString();
            try {
                // An existing configuration with the generated name is reused as is. Only a
                // missing one is created (with 4), filled and saved.
                cytanor.report.config.datasource.DataSourceConfiguration stored = cytanor.report.config.datasource.DataSourceConfigurationManager.getDataSourceConfiguration(configName, 3);
                if (stored == null) {
                    stored = cytanor.report.config.datasource.DataSourceConfigurationManager.createDataSourceConfiguration(configName, 4);
                    stored.addProperties(configuration.getProperties());
                    java.util.Properties props = CreateConnectionProperties();
                    string url = getUrl();
                    string driver = configuration.getDriverClassname();
                    string newUrl;
                    // Recognised driver class and legacy URL template pairs are rewritten to named
                    // placeholders, and the positional values are copied into named properties.
                    if (java.lang.String.instancehelper_equals("sun.jdbc.odbc.JdbcOdbcDriver", driver) && java.lang.String.instancehelper_equals("jdbc:odbc:{0}", url)) {
                        newUrl = "jdbc:odbc:{datasource}";
                        stored.addProperty("datasource", host);
                    } else if (java.lang.String.instancehelper_equals("cytanor.tds.TdsDriver", driver) && java.lang.String.instancehelper_equals("jdbc:inetdae7:{0}?database={1}", url)) {
                        newUrl = "jdbc:inetdae7";
                        stored.addProperty("host", host);
                        stored.addProperty("database", catalog);
                    } else if (java.lang.String.instancehelper_equals("cytanor.ora.OraDriver", driver) && java.lang.String.instancehelper_equals("jdbc:inetora:{0}", url)) {
                        newUrl = "jdbc:inetora";
                        // A colon-separated host is split in order into host, port and sid, so
                        // "h:p:s" fills all three and "h" fills only host.
                        java.util.StringTokenizer tokens = new java.util.StringTokenizer(host, ":");
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("host", tokens.nextToken());
                        }
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("port", tokens.nextToken());
                        }
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("sid", tokens.nextToken());
                        }
                    } else if (java.lang.String.instancehelper_equals("com.mysql.jdbc.Driver", driver) && java.lang.String.instancehelper_equals("jdbc:mysql://{0}/{1}", url)) {
                        newUrl = "jdbc:mysql://{host}:{port}/{database}";
                        java.util.StringTokenizer tokens = new java.util.StringTokenizer(host, ":");
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("host", tokens.nextToken());
                        }
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("port", tokens.nextToken());
                        }
                        stored.addProperty("database", catalog);
                    } else if (java.lang.String.instancehelper_equals("org.postgresql.Driver", driver) && java.lang.String.instancehelper_equals("jdbc:postgresql://{0}/{1}", url)) {
                        newUrl = "jdbc:postgresql://{host}:{port}/{database}";
                        java.util.StringTokenizer tokens = new java.util.StringTokenizer(host, ":");
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("host", tokens.nextToken());
                        }
                        if (tokens.hasMoreTokens()) {
                            stored.addProperty("port", tokens.nextToken());
                        }
                        stored.addProperty("database", catalog);
                    } else {
                        // Any other pair has its template resolved fully with the current values.
                        newUrl = ResolveUrl(url, props, this);
                    }
                    stored.setUrl(newUrl);
                    stored.setCatalog(catalog);
                    stored.setUser(user);
                    stored.setPassword(password);
                    stored.setSavePassword(savePassword);
                    stored.save();
                }
                // ApplyConfiguration resets useDefaultFactory, so it is saved and restored to keep
                // dialect detection as it was.
                bool defaultFactory = useDefaultFactory;
                ApplyConfiguration(stored, false);
                useDefaultFactory = defaultFactory;
                legacyConnectionInfo = false;
                // ApplyConfiguration cleared the overrides. A password the configuration does not
                // save is therefore kept as an in-memory override.
                if (!savePassword) {
                    setPassword(password);
                }
            } catch (System.Exception e) {
                // Any failure during conversion is only logged as a warning, and the legacy values
                // stay in use.
                if (BaseUtils.isWarning()) {
                    BaseUtils.warning(e);
                }
            }
        }

        internal virtual bool IsDefaultFactory() {
            // With no factory, the default flag is forced on so getConnection will detect a
            // dialect.
            if (dataFactory == null) {
                useDefaultFactory = true;
            }
            return useDefaultFactory;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string toString() {
            // Renders as "#index (configuration name)", with -1 when the datasource is not
            // registered, for example "#0 (Sales)".
            DatabaseTables tables = engine.ReportModel.GetDatabaseTables();
            int count = tables.getDatasourceCount();
            int index = -1;
            for (int i = 0; i < count; i++) {
                if (tables.getDatasource(i) == this) {
                    index = i;
                    break;
                }
            }
            return new java.lang.StringBuilder().append("#").append(index).append(" (").append(getDataSourceConfigurationName()).append(")").toString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool containsOnlyTables() {
            // An empty datasource counts as containing only tables. A table source whose type
            // cannot be determined makes the result false.
            for (int i = 0; i < getTableSourceCount(); i++) {
                try {
                    if (getTableSource(i).getType() != 1) {
                        return false;
                    }
                } catch (ReportException) {
                    return false;
                }
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource removeTableSourceAt(int idx) {
            // Goes through removeTableSource, so references are cleaned up exactly as when
            // removing by object.
            TableSource ts = (TableSource)tableSources.get(idx);
            removeTableSource(ts);
            return ts;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual TableSource createTableSourceCommand(string aliasName, string sql) {
            return createTableSourceCommand(aliasName, sql, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException", "java.sql.SQLException" })]
        [IKVM.Attributes.Signature("(Z)Ljava/util/List<Ljava/lang/String;>;")]
        public virtual java.util.List getSql(bool keepPromptNames) {
            // The SQL is built by a DataFetcher configured with SQL joins, and keepPromptNames is
            // passed through to it.
            return new cytanor.report.database.fetch.DataFetcher(engine.GetReportDocument()).WithSqlJoins(keepPromptNames).GetDatasourceSql(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void addConnectionProperty(string property, string value) {
            connectionProperties.put(property, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void removeConnectionProperty(string property) {
            connectionProperties.remove(property);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual java.util.Properties getConnectionProperties() {
            // Returns a copy, so callers cannot change the overrides without going through the
            // setters.
            return (java.util.Properties)connectionProperties.clone();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool requestPasswordIfNeeded(java.awt.Frame owner) {
            cytanor.report.config.datasource.DataSourceConfiguration config = getDataSourceConfiguration();
            string password;
            bool savePassword;
            bool needPassword;
            string name;
            // For a non-legacy datasource the effective configuration is applied again, which
            // clears the overrides, before its password settings are read. Legacy datasources
            // always count as needing a password.
            if (!legacyConnectionInfo) {
                setDataSourceConfiguration(config);
                password = config.getPassword();
                savePassword = config.isSavePassword();
                needPassword = config.isNeedPassword();
                name = config.getConfigurationName();
            } else {
                password = getPassword();
                savePassword = engine.ReportModel.GetDatabaseTables().isSavePassword();
                needPassword = true;
                name = getDataSourceConfigurationName();
            }
            // A prompt is considered only when no password is known, it is not saved and one is
            // needed.
            if (((object)password == null || java.lang.String.instancehelper_length(password) == 0) && !savePassword && needPassword) {
                try {
                    // A test connection is tried first. Only when it fails is the user asked.
                    CreateConnection().close();
                } catch (System.Exception) {
                    // An entered password goes into both the configuration and the override. A
                    // cancelled dialog returns false.
                    string entered = cytanor.report.config.datasource.swing.PasswordDialog.execute(owner, name);
                    if ((object)entered != null) {
                        if (config != null) {
                            config.setPassword(entered);
                        }
                        setPassword(entered);
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
        public virtual bool isUsed() {
            // The datasource is used when any table source is used or any SQL expression field
            // points to it.
            java.util.Iterator it = tableSources.iterator();
            while (it.hasNext()) {
                TableSource ts = (TableSource)it.next();
                if (ts.isUsed()) {
                    return true;
                }
            }
            Fields fields = getEngine().getFields();
            for (int i = 0; i < fields.getSQLExpressionFieldsCount(); i++) {
                SQLField sqlField = fields.getSQLExpressionField(i);
                if (sqlField.getDatasource() == this) {
                    return true;
                }
            }
            return false;
        }

        internal static ikvm.@internal.CallerID GetCallerId() {
            // Created on first call and then reused for every later factory instantiation.
            if (callerId == null) {
                callerId = new Datasource.CallerIdentity();
            }
            return callerId;
        }

        [IKVM.Attributes.HideFromJava]
        public static implicit operator java.io.Serializable(Datasource value) {
            return java.io.Serializable.Cast(value);
        }

        // Serialization goes through the runtime's Java-style writer. The connection and the
        // shared flag are not serialized, so a restored datasource connects again on demand.
        [System.Security.SecurityCritical]
        [IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            this.GetObjectData(info, context);
        }

        // Restores the fields through the runtime's Java-style reader, which matches
        // GetObjectData.
        [IKVM.Attributes.HideFromJava]
        protected Datasource(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

        private sealed class CallerIdentity : ikvm.@internal.CallerID {
            internal CallerIdentity() {
            }
        }
    }
}
