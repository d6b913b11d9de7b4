// Stand-in for JDBC statements: Statement/PreparedStatement/CallableStatement run as ADO.NET commands with positional parameters.
using System.Data;
using System.Data.Common;
using Generic = global::System.Collections.Generic;

namespace java.sql
{
    internal sealed class AdoStatement : java.lang.Object, CallableStatement
    {
        private readonly AdoConnection conn;
        private readonly string sql;
        private readonly int resultSetType;
        internal bool wantKeys, callable;
        private readonly Generic.List<object> parameters = new Generic.List<object>();
        private readonly Generic.List<object[]> batch = new Generic.List<object[]>();
        private readonly Generic.List<string> batchSql = new Generic.List<string>();
        private readonly Generic.List<int> outParams = new Generic.List<int>();
        private RowsResultSet current, keys, outRow;
        private int updateCount = -1, maxRows, fetchSize, queryTimeout;
        private bool closed, lastWasNull;
        private DbCommand running;

        internal AdoStatement(AdoConnection conn, string sql, int resultSetType)
        {
            this.conn = conn; this.sql = sql; this.resultSetType = resultSetType;
        }

        private void Check()
        {
            if (closed) throw new SQLException("Statement is closed");
            conn.Check();
        }

        private bool Run(string text, object[] args, bool wantKeysNow)
        {
            Check();
            current?.close(); current = null; keys = null; updateCount = -1;
            if (callable && conn.IsPostgres && outParams.Count > 0) (text, args) = DropOutPlaceholders(text, args);
            string native = SqlText.Native(text, conn.IsPostgres, callable);
            if (wantKeysNow && conn.IsPostgres && native.TrimStart().StartsWith("insert", global::System.StringComparison.OrdinalIgnoreCase)
                && native.IndexOf(" returning ", global::System.StringComparison.OrdinalIgnoreCase) < 0)
                native = native.TrimEnd().TrimEnd(';') + " RETURNING *";
            using var cmd = conn.Command(native);
            if (queryTimeout > 0) cmd.CommandTimeout = queryTimeout;
            if (args != null)
                foreach (object a in args)
                {
                    var p = cmd.CreateParameter();
                    SqlValues.Bind(p, a);
                    cmd.Parameters.Add(p);
                }
            running = cmd;
            try
            {
                using var reader = cmd.ExecuteReader();
                RowsResultSet first = null;
                int affected = 0;
                do
                {
                    if (reader.FieldCount > 0)
                    {
                        var rs = RowsResultSet.Read(reader, this, maxRows);
                        if (first == null) first = rs;
                    }
                } while (reader.NextResult());
                affected = reader.RecordsAffected;
                if (wantKeysNow)
                {
                    if (conn.IsPostgres) { keys = first; first = null; }
                    else if (cmd is MySqlConnector.MySqlCommand my)
                        keys = RowsResultSet.Of(this, new[] { new Col("GENERATED_KEY", Types.BIGINT) }, new Generic.List<object[]> { new object[] { my.LastInsertedId } });
                }
                if (callable && first != null && outParams.Count > 0) { outRow = first; outRow.next(); }
                current = first;
                updateCount = first == null ? global::System.Math.Max(affected, 0) : -1;
                return first != null;
            }
            catch (global::System.Exception e) { throw AdoConnection.Wrap(e); }
            finally { running = null; }
        }

        // PostgreSQL returns out parameters as the call's result row, so out-only placeholders are not sent.
        private (string, object[]) DropOutPlaceholders(string text, object[] args)
        {
            var sb = new global::System.Text.StringBuilder(text);
            var kept = new Generic.List<object>();
            int q = 0;
            char quote = '\0';
            for (int i = 0; i < sb.Length; i++)
            {
                char c = sb[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; continue; }
                if (c == '\'' || c == '"') { quote = c; continue; }
                if (c != '?') continue;
                q++;
                bool set = args != null && q <= args.Length && !(args[q - 1] is global::System.DBNull);
                if (!outParams.Contains(q) || set) { if (args != null && q <= args.Length) kept.Add(args[q - 1]); continue; }
                int end = i + 1;
                while (end < sb.Length && char.IsWhiteSpace(sb[end])) end++;
                int start = i;
                if (end < sb.Length && (sb[end] == ',' || sb[end] == '=')) end++;
                else
                {
                    int back = i - 1;
                    while (back >= 0 && char.IsWhiteSpace(sb[back])) back--;
                    if (back >= 0 && sb[back] == ',') start = back;
                }
                sb.Remove(start, end - start);
                i = start - 1;
            }
            return (sb.ToString(), kept.ToArray());
        }

        public ResultSet executeQuery(string text)
        {
            // Unlike JDBC, this overload runs the given text even on a prepared or callable
            // statement; JDBC's PreparedStatement and CallableStatement throw SQLException when
            // executeQuery is called with an SQL string.
            if (!Run(text, null, false)) throw new SQLException("No results were returned by the query.", "02000");
            return current;
        }
        /// <summary>
        /// A statement that returns rows gives 0 here, whereas JDBC's executeUpdate throws
        /// SQLException when the SQL produces a result set.
        /// </summary>
        public int executeUpdate(string text) { Run(text, null, false); return global::System.Math.Max(updateCount, 0); }
        public int executeUpdate(string text, int autoGeneratedKeys) { Run(text, null, autoGeneratedKeys == Statement.RETURN_GENERATED_KEYS); return global::System.Math.Max(updateCount, 0); }
        public bool execute(string text) => Run(text, null, false);
        public bool execute(string text, int autoGeneratedKeys) => Run(text, null, autoGeneratedKeys == Statement.RETURN_GENERATED_KEYS);

        private object[] Args() => parameters.ToArray();
        private string Sql => sql ?? throw new SQLException("No SQL was prepared");

        public ResultSet executeQuery()
        {
            if (!Run(Sql, Args(), wantKeys)) throw new SQLException("No results were returned by the query.", "02000");
            return current;
        }
        public int executeUpdate() { Run(Sql, Args(), wantKeys); return global::System.Math.Max(updateCount, 0); }
        public bool execute() => Run(Sql, Args(), wantKeys);

        public ResultSet getResultSet() { Check(); return current; }
        public int getUpdateCount() { Check(); return updateCount; }
        /// <summary>
        /// This always returns false and drops the current result, whereas JDBC moves to the next
        /// result and returns true when it is a result set. Run keeps only the first result set the
        /// reader yields, so any later ones are already gone.
        /// </summary>
        public bool getMoreResults() { Check(); current?.close(); current = null; updateCount = -1; return false; }
        public ResultSet getGeneratedKeys() { Check(); return keys ?? RowsResultSet.Of(this, new Col[0], new Generic.List<object[]>()); }

        public void cancel()
        {
            try { running?.Cancel(); } catch (global::System.Exception e) { throw AdoConnection.Wrap(e); }
        }

        public bool isClosed() => closed;
        public void close()
        {
            if (closed) return;
            current?.close();
            closed = true;
        }
        void global::System.IDisposable.Dispose() => close();

        public Connection getConnection() => conn;
        /// <summary>
        /// This stub always returns null, so no database warning reaches the caller; JDBC returns
        /// the first warning reported on the statement, or null only when there is none.
        /// </summary>
        public SQLWarning getWarnings() { Check(); return null; }
        public void clearWarnings() => Check();
        public void setFetchSize(int rows) { if (rows < 0) throw new SQLException("Fetch size must be >= 0"); fetchSize = rows; }
        public int getFetchSize() => fetchSize;
        public void setMaxRows(int max) { if (max < 0) throw new SQLException("Max rows must be >= 0"); maxRows = max; }
        public int getMaxRows() => maxRows;
        public void setQueryTimeout(int seconds) { if (seconds < 0) throw new SQLException("Query timeout must be >= 0"); queryTimeout = seconds; }
        public int getQueryTimeout() => queryTimeout;

        public void addBatch(string text) { Check(); batchSql.Add(text); }
        public void addBatch() { Check(); batch.Add(Args()); }
        public void clearBatch() { batch.Clear(); batchSql.Clear(); }
        public int[] executeBatch()
        {
            Check();
            var counts = new Generic.List<int>();
            try
            {
                foreach (string s in batchSql) { Run(s, null, false); counts.Add(updateCount < 0 ? Statement.SUCCESS_NO_INFO : updateCount); }
                foreach (object[] a in batch) { Run(Sql, a, false); counts.Add(updateCount < 0 ? Statement.SUCCESS_NO_INFO : updateCount); }
            }
            finally { clearBatch(); }
            return counts.ToArray();
        }

        public void clearParameters() => parameters.Clear();

        private void Set(int index, object value)
        {
            Check();
            if (index < 1) throw new SQLException("Parameter index out of range: " + index, "22023");
            while (parameters.Count < index) parameters.Add(global::System.DBNull.Value);
            parameters[index - 1] = value;
        }

        public void setNull(int i, int sqlType) => Set(i, new SqlValues.TypedNull(sqlType));
        public void setBoolean(int i, bool x) => Set(i, x);
        public void setByte(int i, byte x) => Set(i, (short)(sbyte)x);
        public void setShort(int i, short x) => Set(i, x);
        public void setInt(int i, int x) => Set(i, x);
        public void setLong(int i, long x) => Set(i, x);
        public void setFloat(int i, float x) => Set(i, x);
        public void setDouble(int i, double x) => Set(i, x);
        public void setBigDecimal(int i, java.math.BigDecimal x) => Set(i, x);
        public void setString(int i, string x) => Set(i, x);
        public void setBytes(int i, byte[] x) => Set(i, x);
        public void setDate(int i, Date x) => Set(i, x);
        public void setTime(int i, Time x) => Set(i, x);
        public void setTimestamp(int i, Timestamp x) => Set(i, x);
        public void setBinaryStream(int i, java.io.InputStream x, int length) => Set(i, x == null ? null : SqlValues.ReadAll(x, length));
        public void setBinaryStream(int i, java.io.InputStream x) => Set(i, x == null ? null : SqlValues.ReadAll(x, -1));
        public void setObject(int i, object x) => Set(i, x);
        public void setObject(int i, object x, int targetSqlType) => Set(i, x == null ? new SqlValues.TypedNull(targetSqlType) : x);

        public ResultSetMetaData getMetaData()
        {
            Check();
            if (current != null) return current.getMetaData();
            try
            {
                using var cmd = conn.Command(SqlText.Native(Sql, conn.IsPostgres, callable));
                foreach (object a in Args()) { var p = cmd.CreateParameter(); SqlValues.Bind(p, a); cmd.Parameters.Add(p); }
                using var reader = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                return reader.FieldCount == 0 ? null : new RowsMetaData(Col.FromReader(reader));
            }
            catch (global::System.Exception e) { throw AdoConnection.Wrap(e); }
        }

        /// <summary>
        /// The count here is the highest index set so far, not the number of markers in the SQL as
        /// in JDBC, so a statement with no values set reports zero parameters.
        /// </summary>
        public ParameterMetaData getParameterMetaData() => new ParamsMetaData(parameters.ToArray());

        // CallableStatement: out parameters are read from the first row the call returns, in registration order.
        public void registerOutParameter(int i, int sqlType) { Check(); outParams.Add(i); }

        private object Out(int i)
        {
            Check();
            if (outRow == null) throw new SQLException("No out parameters were returned");
            int col = outParams.IndexOf(i) + 1;
            if (col < 1) throw new SQLException("Parameter " + i + " was not registered as an out parameter");
            return col;
        }

        public bool wasNull() => outRow != null ? outRow.wasNull() : lastWasNull;
        public string getString(int i) => outRow_(i).getString((int)Out(i));
        public bool getBoolean(int i) => outRow_(i).getBoolean((int)Out(i));
        public short getShort(int i) => outRow_(i).getShort((int)Out(i));
        public int getInt(int i) => outRow_(i).getInt((int)Out(i));
        public long getLong(int i) => outRow_(i).getLong((int)Out(i));
        public float getFloat(int i) => outRow_(i).getFloat((int)Out(i));
        public double getDouble(int i) => outRow_(i).getDouble((int)Out(i));
        public byte[] getBytes(int i) => outRow_(i).getBytes((int)Out(i));
        public Date getDate(int i) => outRow_(i).getDate((int)Out(i));
        public Time getTime(int i) => outRow_(i).getTime((int)Out(i));
        public Timestamp getTimestamp(int i) => outRow_(i).getTimestamp((int)Out(i));
        public object getObject(int i) => outRow_(i).getObject((int)Out(i));
        public java.math.BigDecimal getBigDecimal(int i) => outRow_(i).getBigDecimal((int)Out(i));
        public Blob getBlob(int i) => outRow_(i).getBlob((int)Out(i));
        public Clob getClob(int i) => outRow_(i).getClob((int)Out(i));
        public java.net.URL getURL(int i) => outRow_(i).getURL((int)Out(i));
        private RowsResultSet outRow_(int i) { Out(i); return outRow; }

        public object unwrap(java.lang.Class iface) => iface.isInstance(this) ? this : throw new SQLException("Cannot unwrap to " + iface.getName());
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this);
        public override string toString() => sql ?? base.toString();
    }

    internal sealed class ParamsMetaData : java.lang.Object, ParameterMetaData
    {
        private readonly object[] values;
        internal ParamsMetaData(object[] values) { this.values = values; }
        public int getParameterCount() => values.Length;
        public int getParameterType(int param) => values[param - 1] is SqlValues.TypedNull n ? n.type : SqlValues.TypeOfJava(values[param - 1]);
        /// <summary>
        /// This stub gives 0 for every parameter, while JDBC gives the declared column size and
        /// uses 0 only where size does not apply.
        /// </summary>
        public int getPrecision(int param) => 0;
        public int getScale(int param)
        {
            if (!(values[param - 1] is java.math.BigDecimal b)) return 0;
            string t = java.lang.Object.instancehelper_toString(b);
            int dot = t.IndexOf('.');
            return dot < 0 ? 0 : t.Length - dot - 1;
        }
        public object unwrap(java.lang.Class iface) => iface.isInstance(this) ? this : throw new SQLException("Cannot unwrap to " + iface.getName());
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this);
    }
}
