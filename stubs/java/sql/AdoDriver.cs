// Stand-in for JDBC drivers: java.sql.Driver/Connection/Statement handed on to ADO.NET (Npgsql, MySqlConnector) by JDBC URL.
using System.Data;
using System.Data.Common;
using SysString = global::System.String;
using Generic = global::System.Collections.Generic;

namespace java.sql
{
    internal sealed class AdoDriver : java.lang.Object, Driver
    {
        internal enum Kind { PostgreSql, MySql }
        internal readonly Kind kind;

        internal AdoDriver(Kind kind) { this.kind = kind; }

        public bool acceptsURL(string url)
        {
            if (url == null) throw new SQLException("url is null");
            return kind == Kind.PostgreSql ? url.StartsWith("jdbc:postgresql:", global::System.StringComparison.Ordinal)
                : url.StartsWith("jdbc:mysql:", global::System.StringComparison.Ordinal) || url.StartsWith("jdbc:mariadb:", global::System.StringComparison.Ordinal);
        }

        public Connection connect(string url, java.util.Properties info)
        {
            if (!acceptsURL(url)) return null;
            var props = ParseUrl(url, out string host, out int port, out string database);
            if (info != null)
            {
                // Only these keys of info are read; any other property, such as
                // allowPublicKeyRetrieval, takes effect only from the URL query, unlike JDBC
                // drivers, which accept their properties from info as well.
                foreach (var key in new[] { "user", "password", "currentSchema", "ssl", "sslmode", "useSSL", "connectTimeout", "ApplicationName" })
                {
                    string v = info.getProperty(key);
                    if (v != null) props[key] = v;
                }
            }
            DbConnection conn;
            if (kind == Kind.PostgreSql)
            {
                var b = new Npgsql.NpgsqlConnectionStringBuilder { Host = host ?? "localhost", Port = port > 0 ? port : 5432 };
                if (database != null) b.Database = database;
                if (props.TryGetValue("user", out var u)) b.Username = u;
                if (props.TryGetValue("password", out var p)) b.Password = p;
                if (props.TryGetValue("currentSchema", out var s)) b.SearchPath = s;
                if (props.TryGetValue("ApplicationName", out var an)) b.ApplicationName = an;
                if (props.TryGetValue("connectTimeout", out var ct) && int.TryParse(ct, out int cti) && cti > 0) b.Timeout = cti;
                if (props.TryGetValue("sslmode", out var sm) && global::System.Enum.TryParse(sm.Replace("-", ""), true, out Npgsql.SslMode mode)) b.SslMode = mode;
                else if (props.TryGetValue("ssl", out var ssl) && ssl == "true") b.SslMode = Npgsql.SslMode.Require;
                conn = new Npgsql.NpgsqlConnection(b.ConnectionString);
            }
            else
            {
                var b = new MySqlConnector.MySqlConnectionStringBuilder { Server = host ?? "localhost", Port = (uint)(port > 0 ? port : 3306), AllowUserVariables = true };
                if (database != null) b.Database = database;
                if (props.TryGetValue("user", out var u)) b.UserID = u;
                if (props.TryGetValue("password", out var p)) b.Password = p;
                if (props.TryGetValue("useSSL", out var ssl)) b.SslMode = ssl == "true" ? MySqlConnector.MySqlSslMode.Required : MySqlConnector.MySqlSslMode.None;
                if (props.TryGetValue("allowPublicKeyRetrieval", out var apk)) b.AllowPublicKeyRetrieval = apk == "true";
                if (props.TryGetValue("connectTimeout", out var ct) && uint.TryParse(ct, out uint cti) && cti > 0) b.ConnectionTimeout = global::System.Math.Max(1, cti / 1000);
                conn = new MySqlConnector.MySqlConnection(b.ConnectionString);
            }
            try { conn.Open(); }
            catch (global::System.Exception e)
            {
                conn.Dispose();
                SQLException ex = AdoConnection.Wrap(e);
                throw ex.getSQLState() != null ? ex : new SQLException(ex.getMessage(), "08001", e);
            }
            props.TryGetValue("user", out var user);
            return new AdoConnection(this, conn, url, user);
        }

        // jdbc:postgresql://host:port/db?k=v&k=v, jdbc:postgresql:db, jdbc:mysql://host:port/db?k=v
        private Generic.Dictionary<string, string> ParseUrl(string url, out string host, out int port, out string database)
        {
            var props = new Generic.Dictionary<string, string>(global::System.StringComparer.Ordinal);
            string rest = url.Substring(url.IndexOf(':', 5) + 1);
            int q = rest.IndexOf('?');
            if (q >= 0)
            {
                foreach (var pair in rest.Substring(q + 1).Split('&', ';'))
                {
                    if (pair.Length == 0) continue;
                    int eq = pair.IndexOf('=');
                    string k = global::System.Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    props[k] = eq < 0 ? "" : global::System.Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
                rest = rest.Substring(0, q);
            }
            host = null; port = -1; database = null;
            if (rest.StartsWith("//", global::System.StringComparison.Ordinal))
            {
                rest = rest.Substring(2);
                int slash = rest.IndexOf('/');
                string hostPort = slash < 0 ? rest : rest.Substring(0, slash);
                database = slash < 0 ? null : rest.Substring(slash + 1);
                int at = hostPort.LastIndexOf('@');
                if (at >= 0)
                {
                    string cred = hostPort.Substring(0, at);
                    hostPort = hostPort.Substring(at + 1);
                    int colon = cred.IndexOf(':');
                    props["user"] = global::System.Uri.UnescapeDataString(colon < 0 ? cred : cred.Substring(0, colon));
                    if (colon >= 0) props["password"] = global::System.Uri.UnescapeDataString(cred.Substring(colon + 1));
                }
                // Only the first of several comma-separated hosts is kept, whereas pgjdbc and
                // Connector/J can try each listed host in turn.
                int comma = hostPort.IndexOf(',');
                if (comma >= 0) hostPort = hostPort.Substring(0, comma);
                int pc = hostPort.StartsWith("[", global::System.StringComparison.Ordinal) ? hostPort.IndexOf(':', hostPort.IndexOf(']')) : hostPort.LastIndexOf(':');
                if (pc >= 0)
                {
                    if (!int.TryParse(hostPort.Substring(pc + 1), out port)) throw new SQLException("Invalid port in URL " + url, "08001");
                    hostPort = hostPort.Substring(0, pc);
                }
                if (hostPort.Length > 0) host = hostPort.Trim('[', ']');
            }
            else if (rest.Length > 0) database = rest;
            if (database != null && database.Length == 0) database = null;
            return props;
        }

        /// <summary>
        /// Describes only user and password, while JDBC drivers describe every property they
        /// accept.
        /// </summary>
        public DriverPropertyInfo[] getPropertyInfo(string url, java.util.Properties info) => new[]
        {
            new DriverPropertyInfo("user", info?.getProperty("user")) { required = true, description = "Database user name" },
            new DriverPropertyInfo("password", info?.getProperty("password")) { required = false, description = "Database password" },
        };

        private global::System.Version AdoVersion => (kind == Kind.PostgreSql ? typeof(Npgsql.NpgsqlConnection) : typeof(MySqlConnector.MySqlConnection)).Assembly.GetName().Version;
        internal string Name => kind == Kind.PostgreSql ? "Npgsql" : "MySqlConnector";
        internal string Version => AdoVersion.ToString(3);
        public int getMajorVersion() => AdoVersion.Major;
        public int getMinorVersion() => AdoVersion.Minor;
        public bool jdbcCompliant() => false;
        /// <summary>
        /// Throws, whereas pgjdbc returns its parent Logger.
        /// </summary>
        public java.util.logging.Logger getParentLogger() => throw new SQLFeatureNotSupportedException("getParentLogger");
    }

    internal sealed class AdoSavepoint : java.lang.Object, Savepoint
    {
        private static int counter;
        internal readonly int id;
        internal readonly string name;
        internal AdoSavepoint(string name) { id = global::System.Threading.Interlocked.Increment(ref counter); this.name = name; }
        internal string SqlName => name ?? "JDBC_SAVEPOINT_" + id;
        public int getSavepointId() => name == null ? id : throw new SQLException("Cannot get ID of a named savepoint");
        public string getSavepointName() => name ?? throw new SQLException("Cannot get name of an unnamed savepoint");
    }

    internal sealed class AdoConnection : java.lang.Object, Connection
    {
        internal readonly AdoDriver driver;
        internal readonly DbConnection db;
        internal readonly string url, user;
        internal DbTransaction tx;
        private bool autoCommit = true, readOnly, closed;
        private int isolation = Connection.TRANSACTION_READ_COMMITTED;

        internal AdoConnection(AdoDriver driver, DbConnection db, string url, string user)
        {
            this.driver = driver; this.db = db; this.url = url; this.user = user;
            if (driver.kind == AdoDriver.Kind.MySql) isolation = Connection.TRANSACTION_REPEATABLE_READ;
        }

        internal bool IsPostgres => driver.kind == AdoDriver.Kind.PostgreSql;

        internal static SQLException Wrap(global::System.Exception e)
        {
            if (e is SQLException s) return s;
            if (e is Npgsql.PostgresException pe) return new SQLException(pe.MessageText, pe.SqlState, 0, e);
            if (e is MySqlConnector.MySqlException me) return new SQLException(me.Message, me.SqlState, me.Number, e);
            if (e is DbException de) return new SQLException(de.Message, de.SqlState, de.ErrorCode, e);
            if (e is global::System.TimeoutException) return new SQLTimeoutException(e.Message, e);
            return new SQLException(e.Message, e);
        }

        internal void Check() { if (closed) throw new SQLException("Connection is closed", "08003"); }

        internal DbCommand Command(string sql)
        {
            Check();
            var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = tx;
            return cmd;
        }

        private void Begin()
        {
            var level = isolation switch
            {
                Connection.TRANSACTION_READ_UNCOMMITTED => IsolationLevel.ReadUncommitted,
                Connection.TRANSACTION_REPEATABLE_READ => IsolationLevel.RepeatableRead,
                Connection.TRANSACTION_SERIALIZABLE => IsolationLevel.Serializable,
                _ => IsolationLevel.ReadCommitted
            };
            try { tx = db.BeginTransaction(level); }
            catch (global::System.Exception e) { throw Wrap(e); }
        }

        public Statement createStatement() { Check(); return new AdoStatement(this, null, ResultSet.TYPE_FORWARD_ONLY); }
        public Statement createStatement(int resultSetType, int resultSetConcurrency) { Check(); return new AdoStatement(this, null, resultSetType); }
        public PreparedStatement prepareStatement(string sql) { Check(); return new AdoStatement(this, sql, ResultSet.TYPE_FORWARD_ONLY); }
        public PreparedStatement prepareStatement(string sql, int resultSetType, int resultSetConcurrency) { Check(); return new AdoStatement(this, sql, resultSetType); }
        public PreparedStatement prepareStatement(string sql, int autoGeneratedKeys) { Check(); return new AdoStatement(this, sql, ResultSet.TYPE_FORWARD_ONLY) { wantKeys = autoGeneratedKeys == Statement.RETURN_GENERATED_KEYS }; }
        public CallableStatement prepareCall(string sql) { Check(); return new AdoStatement(this, sql, ResultSet.TYPE_FORWARD_ONLY) { callable = true }; }
        public CallableStatement prepareCall(string sql, int resultSetType, int resultSetConcurrency) { Check(); return new AdoStatement(this, sql, resultSetType) { callable = true }; }
        public string nativeSQL(string sql) => SqlText.Native(sql, IsPostgres, false);

        public void setAutoCommit(bool value)
        {
            Check();
            if (value == autoCommit) return;
            if (value && tx != null)
            {
                try { tx.Commit(); } catch (global::System.Exception e) { throw Wrap(e); }
                tx.Dispose(); tx = null;
            }
            autoCommit = value;
            if (!value) Begin();
        }
        public bool getAutoCommit() { Check(); return autoCommit; }

        public void commit()
        {
            Check();
            if (autoCommit) throw new SQLException("Cannot commit when autoCommit is enabled.");
            try { tx.Commit(); } catch (global::System.Exception e) { throw Wrap(e); }
            tx.Dispose(); Begin();
        }

        public void rollback()
        {
            Check();
            if (autoCommit) throw new SQLException("Cannot rollback when autoCommit is enabled.");
            try { tx.Rollback(); } catch (global::System.Exception e) { throw Wrap(e); }
            tx.Dispose(); Begin();
        }

        public Savepoint setSavepoint() => setSavepoint(null);
        public Savepoint setSavepoint(string name)
        {
            Check();
            if (autoCommit) throw new SQLException("Cannot establish a savepoint in auto-commit mode.");
            var sp = new AdoSavepoint(name);
            try { tx.Save(sp.SqlName); } catch (global::System.Exception e) { throw Wrap(e); }
            return sp;
        }
        public void rollback(Savepoint savepoint)
        {
            Check();
            try { tx.Rollback(((AdoSavepoint)savepoint).SqlName); } catch (global::System.Exception e) { throw Wrap(e); }
        }
        public void releaseSavepoint(Savepoint savepoint)
        {
            Check();
            try { tx.Release(((AdoSavepoint)savepoint).SqlName); } catch (global::System.Exception e) { throw Wrap(e); }
        }

        public bool isClosed() => closed || db.State == ConnectionState.Closed || db.State == ConnectionState.Broken;

        public bool isValid(int timeout)
        {
            if (timeout < 0) throw new SQLException("timeout < 0");
            if (isClosed()) return false;
            try
            {
                using var cmd = Command("SELECT 1");
                if (timeout > 0) cmd.CommandTimeout = timeout;
                cmd.ExecuteScalar();
                return true;
            }
            catch (global::System.Exception) { return false; }
        }

        public DatabaseMetaData getMetaData() { Check(); return new AdoDatabaseMetaData(this); }

        public void setReadOnly(bool value)
        {
            Check();
            readOnly = value;
            Execute(IsPostgres ? "SET SESSION CHARACTERISTICS AS TRANSACTION " + (value ? "READ ONLY" : "READ WRITE")
                : "SET SESSION TRANSACTION " + (value ? "READ ONLY" : "READ WRITE"));
        }
        public bool isReadOnly() { Check(); return readOnly; }

        public void setCatalog(string catalog)
        {
            Check();
            if (catalog == null || IsPostgres) return; // PostgreSQL cannot switch databases on an open connection, like its JDBC driver.
            try { db.ChangeDatabase(catalog); } catch (global::System.Exception e) { throw Wrap(e); }
        }
        public string getCatalog() { Check(); return IsPostgres ? db.Database : Scalar("SELECT DATABASE()"); }

        public void setSchema(string schema)
        {
            Check();
            if (schema == null) return;
            if (IsPostgres) Execute("SET search_path TO " + SqlText.QuoteIdent(schema, '"'));
            else setCatalog(schema);
        }
        public string getSchema() { Check(); return IsPostgres ? Scalar("SELECT current_schema()") : null; }

        public void setTransactionIsolation(int level)
        {
            Check();
            string name = level switch
            {
                Connection.TRANSACTION_READ_UNCOMMITTED => "READ UNCOMMITTED",
                Connection.TRANSACTION_READ_COMMITTED => "READ COMMITTED",
                Connection.TRANSACTION_REPEATABLE_READ => "REPEATABLE READ",
                Connection.TRANSACTION_SERIALIZABLE => "SERIALIZABLE",
                _ => throw new SQLException("Unsupported transaction isolation level " + level)
            };
            isolation = level;
            if (tx != null)
            {
                try { tx.Rollback(); } catch (global::System.Exception e) { throw Wrap(e); }
                tx.Dispose(); Begin();
            }
            else Execute((IsPostgres ? "SET SESSION CHARACTERISTICS AS TRANSACTION ISOLATION LEVEL " : "SET SESSION TRANSACTION ISOLATION LEVEL ") + name);
        }
        public int getTransactionIsolation() { Check(); return isolation; }

        /// <summary>
        /// Always null: server notices never become SQLWarnings here, unlike pgjdbc, which reports
        /// them as warnings.
        /// </summary>
        public SQLWarning getWarnings() { Check(); return null; }
        public void clearWarnings() => Check();

        internal void Execute(string sql)
        {
            try { using var cmd = Command(sql); cmd.ExecuteNonQuery(); }
            catch (global::System.Exception e) { throw Wrap(e); }
        }

        internal string Scalar(string sql)
        {
            try
            {
                using var cmd = Command(sql);
                object v = cmd.ExecuteScalar();
                return v == null || v is global::System.DBNull ? null : global::System.Convert.ToString(v, global::System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (global::System.Exception e) { throw Wrap(e); }
        }

        public void close()
        {
            if (closed) return;
            closed = true;
            try { tx?.Dispose(); db.Dispose(); }
            catch (global::System.Exception e) { throw Wrap(e); }
        }
        void global::System.IDisposable.Dispose() => close();

        public object unwrap(java.lang.Class iface)
        {
            if (iface.isInstance(this)) return this;
            if (iface.getType().IsInstanceOfType(db)) return db;
            throw new SQLException("Cannot unwrap to " + iface.getName());
        }
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this) || iface.getType().IsInstanceOfType(db);
        public override string toString() => url;
    }

    // JDBC SQL text to the provider's: escapes ({call}, {d}, {ts}, {fn}, {oj}) and `?` to Npgsql's $n.
    internal static class SqlText
    {
        internal static string QuoteIdent(string name, char q) => q + name.Replace(q.ToString(), new SysString(q, 2)) + q;

        internal static string Native(string sql, bool postgres, bool callable)
        {
            var sb = new global::System.Text.StringBuilder(sql.Length + 16);
            int param = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || (c == '`' && !postgres))
                {
                    int end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == c) { if (end + 1 < sql.Length && sql[end + 1] == c) { end += 2; continue; } break; }
                        if (sql[end] == '\\' && !postgres) end++;
                        end++;
                    }
                    end = global::System.Math.Min(end, sql.Length - 1);
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    int end = sql.IndexOf('\n', i);
                    if (end < 0) end = sql.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, global::System.StringComparison.Ordinal);
                    end = end < 0 ? sql.Length - 1 : end + 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '$' && postgres && i + 1 < sql.Length && (sql[i + 1] == '$' || char.IsLetter(sql[i + 1])) && (i == 0 || !char.IsLetterOrDigit(sql[i - 1])))
                {
                    int close = sql.IndexOf('$', i + 1);
                    string tag = close < 0 ? null : sql.Substring(i, close - i + 1);
                    int end = tag == null ? -1 : sql.IndexOf(tag, close + 1, global::System.StringComparison.Ordinal);
                    if (tag == null || end < 0 || !IsTag(tag)) { sb.Append(c); continue; }
                    end += tag.Length - 1;
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                }
                else if (c == '?' && postgres)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == '?') { sb.Append('?'); i++; }
                    else sb.Append('$').Append(++param);
                }
                else if (c == '{')
                {
                    int close = sql.IndexOf('}', i);
                    if (close < 0) { sb.Append(c); continue; }
                    string inner = sql.Substring(i + 1, close - i - 1).Trim();
                    string conv = Escape(inner, postgres);
                    if (conv == null) { sb.Append(c); continue; }
                    sb.Append(Native(conv, postgres, callable));
                    param += Count(conv);
                    i = close;
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        private static bool IsTag(string tag)
        {
            for (int i = 1; i < tag.Length - 1; i++) if (!char.IsLetterOrDigit(tag[i]) && tag[i] != '_') return false;
            return true;
        }

        private static int Count(string s)
        {
            int n = 0;
            foreach (char ch in s) if (ch == '?') n++;
            return n;
        }

        private static string Escape(string inner, bool postgres)
        {
            string lower = inner.ToLowerInvariant();
            bool ret = false;
            if (lower.StartsWith("?", global::System.StringComparison.Ordinal))
            {
                int eq = inner.IndexOf('=');
                if (eq < 0) return null;
                inner = inner.Substring(eq + 1).Trim();
                lower = inner.ToLowerInvariant();
                ret = true;
            }
            if (lower.StartsWith("call ", global::System.StringComparison.Ordinal))
            {
                string call = inner.Substring(5).Trim();
                if (!postgres) return "CALL " + call;
                if (!call.Contains('(')) call += "()";
                return (ret ? "SELECT " : "SELECT * FROM ") + call + (ret ? " AS result" : " AS result");
            }
            if (lower.StartsWith("d ", global::System.StringComparison.Ordinal)) return "DATE " + inner.Substring(2).Trim();
            if (lower.StartsWith("t ", global::System.StringComparison.Ordinal)) return "TIME " + inner.Substring(2).Trim();
            if (lower.StartsWith("ts ", global::System.StringComparison.Ordinal)) return "TIMESTAMP " + inner.Substring(3).Trim();
            // The function text passes through unchanged, whereas pgjdbc and Connector/J translate
            // escape functions such as ucase or curdate into native SQL.
            if (lower.StartsWith("fn ", global::System.StringComparison.Ordinal)) return inner.Substring(3).Trim();
            if (lower.StartsWith("oj ", global::System.StringComparison.Ordinal)) return inner.Substring(3).Trim();
            if (lower.StartsWith("escape ", global::System.StringComparison.Ordinal)) return "ESCAPE " + inner.Substring(7).Trim();
            return null;
        }
    }
}
