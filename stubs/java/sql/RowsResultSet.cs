// Stand-in for JDBC result sets: rows read from an ADO.NET reader (or built for metadata), kept in memory and scrollable.
using System.Data.Common;
using Generic = global::System.Collections.Generic;
using Invariant = global::System.Globalization.CultureInfo;

namespace java.sql
{
    internal sealed class Col
    {
        internal string name, label, typeName, table, schema, catalog, clrName;
        internal int jdbcType, size, precision, scale, nullable = ResultSetMetaData.columnNullableUnknown;
        internal bool autoIncrement, readOnly, caseSensitive;

        internal Col(string name, int jdbcType) { this.name = label = name; this.jdbcType = jdbcType; typeName = SqlValues.JavaClassName(jdbcType); }

        internal static Col[] FromReader(DbDataReader reader)
        {
            var cols = new Col[reader.FieldCount];
            Generic.IReadOnlyList<DbColumn> schema = null;
            try { schema = reader.GetColumnSchema(); } catch (global::System.Exception) { }
            for (int i = 0; i < cols.Length; i++)
            {
                string typeName = reader.GetDataTypeName(i);
                global::System.Type clr = null;
                try { clr = reader.GetFieldType(i); } catch (global::System.Exception) { }
                var c = new Col(reader.GetName(i), SqlValues.JdbcType(typeName, clr)) { typeName = typeName, clrName = clr?.Name };
                if (schema != null && i < schema.Count)
                {
                    var s = schema[i];
                    c.name = s.BaseColumnName ?? c.name;
                    c.table = s.BaseTableName ?? "";
                    c.schema = s.BaseSchemaName ?? "";
                    c.catalog = s.BaseCatalogName ?? "";
                    c.size = s.ColumnSize ?? 0;
                    c.precision = s.NumericPrecision ?? s.ColumnSize ?? 0;
                    c.scale = s.NumericScale ?? 0;
                    c.nullable = s.AllowDBNull == null ? ResultSetMetaData.columnNullableUnknown : s.AllowDBNull.Value ? ResultSetMetaData.columnNullable : ResultSetMetaData.columnNoNulls;
                    c.autoIncrement = s.IsAutoIncrement ?? false;
                    c.readOnly = s.IsReadOnly ?? false;
                }
                c.caseSensitive = c.jdbcType == Types.CHAR || c.jdbcType == Types.VARCHAR || c.jdbcType == Types.LONGVARCHAR;
                cols[i] = c;
            }
            return cols;
        }
    }

    internal sealed class RowsMetaData : java.lang.Object, ResultSetMetaData
    {
        private readonly Col[] cols;
        internal RowsMetaData(Col[] cols) { this.cols = cols; }
        private Col C(int column) => column >= 1 && column <= cols.Length ? cols[column - 1] : throw new SQLException("Column index out of range: " + column, "22023");
        public int getColumnCount() => cols.Length;
        public bool isAutoIncrement(int column) => C(column).autoIncrement;
        public bool isCaseSensitive(int column) => C(column).caseSensitive;
        public bool isSearchable(int column) { C(column); return true; }
        public bool isCurrency(int column) => C(column).typeName?.ToLowerInvariant() == "money";
        public int isNullable(int column) => C(column).nullable;
        public bool isSigned(int column)
        {
            var c = C(column);
            bool numeric = c.jdbcType is Types.TINYINT or Types.SMALLINT or Types.INTEGER or Types.BIGINT or Types.REAL or Types.FLOAT or Types.DOUBLE or Types.NUMERIC or Types.DECIMAL;
            return numeric && (c.typeName ?? "").IndexOf("unsigned", global::System.StringComparison.OrdinalIgnoreCase) < 0;
        }
        public int getColumnDisplaySize(int column) { var c = C(column); return c.size > 0 ? c.size : c.precision > 0 ? c.precision : 0; }
        public string getColumnLabel(int column) => C(column).label;
        public string getColumnName(int column) => C(column).name;
        public string getSchemaName(int column) => C(column).schema ?? "";
        public int getPrecision(int column) => C(column).precision;
        public int getScale(int column) => C(column).scale;
        public string getTableName(int column) => C(column).table ?? "";
        public string getCatalogName(int column) => C(column).catalog ?? "";
        public int getColumnType(int column) => C(column).jdbcType;
        public string getColumnTypeName(int column) => C(column).typeName;
        public bool isReadOnly(int column) => C(column).readOnly;
        public bool isWritable(int column) => !C(column).readOnly;
        public bool isDefinitelyWritable(int column) { C(column); return false; }
        public string getColumnClassName(int column) => SqlValues.JavaClassName(C(column).jdbcType);
        public object unwrap(java.lang.Class iface) => iface.isInstance(this) ? this : throw new SQLException("Cannot unwrap to " + iface.getName());
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this);
    }

    internal sealed partial class RowsResultSet : java.lang.Object, ResultSet
    {
        private readonly Statement statement;
        private readonly Col[] cols;
        private readonly Generic.List<object[]> rows;
        private int cursor; // 0 = before first, rows.Count + 1 = after last
        private bool closed, lastNull;
        private int fetchDirection = ResultSet.FETCH_FORWARD, fetchSize;

        private RowsResultSet(Statement statement, Col[] cols, Generic.List<object[]> rows) { this.statement = statement; this.cols = cols; this.rows = rows; }

        internal static RowsResultSet Of(Statement statement, Col[] cols, Generic.List<object[]> rows) => new RowsResultSet(statement, cols, rows);

        internal static RowsResultSet Read(DbDataReader reader, Statement statement, int maxRows)
        {
            var cols = Col.FromReader(reader);
            var rows = new Generic.List<object[]>();
            while ((maxRows <= 0 || rows.Count < maxRows) && reader.Read())
            {
                var row = new object[cols.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    object v;
                    try { v = reader.GetValue(i); }
                    catch (global::System.Exception e) when (e is global::System.InvalidCastException || e is global::System.OverflowException || e is global::System.NotSupportedException)
                    {
                        // Values .NET cannot hold (numeric beyond decimal, infinite timestamps...) are kept as the provider's text.
                        try { v = reader.GetString(i); }
                        catch (global::System.Exception) { v = global::System.Convert.ToString(reader.GetProviderSpecificValue(i), global::System.Globalization.CultureInfo.InvariantCulture); }
                    }
                    row[i] = v is global::System.DBNull ? null : v;
                }
                rows.Add(row);
            }
            return new RowsResultSet(statement, cols, rows);
        }

        private void Check() { if (closed) throw new SQLException("ResultSet is closed"); }

        private object Value(int columnIndex)
        {
            Check();
            if (cursor < 1 || cursor > rows.Count) throw new SQLException("ResultSet not positioned properly, perhaps you need to call next.", "24000");
            if (columnIndex < 1 || columnIndex > cols.Length) throw new SQLException("The column index is out of range: " + columnIndex + ", number of columns: " + cols.Length + ".", "22023");
            object v = rows[cursor - 1][columnIndex - 1];
            lastNull = v == null;
            return v;
        }

        private int Type(int columnIndex) => cols[columnIndex - 1].jdbcType;

        public int findColumn(string columnName)
        {
            Check();
            for (int i = 0; i < cols.Length; i++) if (string.Equals(cols[i].label, columnName, global::System.StringComparison.OrdinalIgnoreCase)) return i + 1;
            // If no label matches, the base column names are also tried, so a column renamed with
            // AS can still be found by its table name; JDBC findColumn matches only the label.
            for (int i = 0; i < cols.Length; i++) if (string.Equals(cols[i].name, columnName, global::System.StringComparison.OrdinalIgnoreCase)) return i + 1;
            throw new SQLException("The column name " + columnName + " was not found in this ResultSet.", "42703");
        }

        // Navigation
        public bool next() { Check(); if (cursor <= rows.Count) cursor++; return cursor <= rows.Count; }
        public bool previous() { Scroll(); if (cursor > 0) cursor--; return cursor >= 1; }
        public bool first() { Scroll(); cursor = 1; if (rows.Count == 0) cursor = 0; return rows.Count > 0; }
        public bool last() { Scroll(); cursor = rows.Count; return rows.Count > 0; }
        public void beforeFirst() { Scroll(); cursor = 0; }
        public void afterLast() { Scroll(); cursor = rows.Count + 1; }
        public bool absolute(int row)
        {
            Scroll();
            int target = row >= 0 ? row : rows.Count + 1 + row;
            cursor = global::System.Math.Max(0, global::System.Math.Min(target, rows.Count + 1));
            return cursor >= 1 && cursor <= rows.Count;
        }
        public bool relative(int n) { Scroll(); return absolute(global::System.Math.Max(0, cursor + n)); }
        private void Scroll() => Check();
        public bool isBeforeFirst() { Check(); return cursor == 0 && rows.Count > 0; }
        public bool isAfterLast() { Check(); return cursor > rows.Count && rows.Count > 0; }
        public bool isFirst() { Check(); return cursor == 1 && rows.Count > 0; }
        public bool isLast() { Check(); return cursor == rows.Count && rows.Count > 0; }
        public int getRow() { Check(); return cursor >= 1 && cursor <= rows.Count ? cursor : 0; }

        /// <summary>
        /// wasNull, getFetchDirection and getFetchSize answer even after close, where the JDBC
        /// contract throws SQLException for a closed result set.
        /// </summary>
        public bool wasNull() => lastNull;
        public ResultSetMetaData getMetaData() { Check(); return new RowsMetaData(cols); }
        public Statement getStatement() { Check(); return statement; }
        public SQLWarning getWarnings() { Check(); return null; }
        public void clearWarnings() => Check();
        public string getCursorName() => throw new SQLFeatureNotSupportedException("getCursorName");
        public int getType() => ResultSet.TYPE_SCROLL_INSENSITIVE;
        public int getConcurrency() => ResultSet.CONCUR_READ_ONLY;
        public int getHoldability() => ResultSet.HOLD_CURSORS_OVER_COMMIT;
        public int getFetchDirection() => fetchDirection;
        public void setFetchDirection(int direction) { Check(); fetchDirection = direction; }
        /// <summary>
        /// The fetch size and direction are only stored: Read has already loaded every row, up to
        /// maxRows, into memory, so neither value changes what is fetched or how.
        /// </summary>
        public int getFetchSize() => fetchSize;
        public void setFetchSize(int rows) { Check(); if (rows < 0) throw new SQLException("Fetch size must be >= 0"); fetchSize = rows; }
        public bool isClosed() => closed;
        public void close() => closed = true;
        void global::System.IDisposable.Dispose() => close();
        public bool rowUpdated() => false;
        public bool rowInserted() => false;
        public bool rowDeleted() => false;

        // Getters by index
        public string getString(int i) => SqlValues.ToJavaString(Value(i), Type(i));
        public string getNString(int i) => getString(i);
        public object getObject(int i) { object v = Value(i); return v is byte[] b && Type(i) == Types.BLOB ? new BytesBlob(b) : SqlValues.ToJava(v, Type(i)); }
        /// <summary>
        /// The type map is ignored, whereas JDBC uses it to map SQL structured and distinct types
        /// to custom classes.
        /// </summary>
        public object getObject(int i, java.util.Map map) => getObject(i);

        public object getObject(int i, java.lang.Class type)
        {
            if (type == null) throw new SQLException("type is null");
            global::System.Type t = type.getType();
            if (t == typeof(string)) return getString(i);
            object v = getObject(i);
            if (v == null) return null;
            if (t.IsInstanceOfType(v)) return v;
            if (t == typeof(java.lang.Integer)) return java.lang.Integer.valueOf(getInt(i));
            if (t == typeof(java.lang.Long)) return java.lang.Long.valueOf(getLong(i));
            if (t == typeof(java.lang.Short)) return java.lang.Short.valueOf(getShort(i));
            if (t == typeof(java.lang.Double)) return java.lang.Double.valueOf(getDouble(i));
            if (t == typeof(java.lang.Float)) return java.lang.Float.valueOf(getFloat(i));
            if (t == typeof(java.lang.Boolean)) return java.lang.Boolean.valueOf(getBoolean(i));
            if (t == typeof(java.math.BigDecimal)) return getBigDecimal(i);
            if (t == typeof(Timestamp)) return getTimestamp(i);
            if (t == typeof(Date)) return getDate(i);
            if (t == typeof(Time)) return getTime(i);
            if (t == typeof(byte[])) return getBytes(i);
            throw new SQLException("Conversion to " + type.getName() + " is not supported", "22000");
        }

        private SQLException Bad(int i, string target) => new SQLException("Cannot convert the column of type " + cols[i - 1].typeName + " to requested type " + target + ".", "22003");

        private decimal Dec(int i, string target)
        {
            object v = Value(i);
            try
            {
                switch (v)
                {
                    case null: return 0;
                    case bool b: return b ? 1 : 0;
                    case string s: return decimal.Parse(s.Trim(), global::System.Globalization.NumberStyles.Float, Invariant.InvariantCulture);
                    case global::System.IConvertible c: return c.ToDecimal(Invariant.InvariantCulture);
                    default: throw Bad(i, target);
                }
            }
            catch (global::System.Exception e) when (!(e is SQLException)) { throw new SQLException("Bad value for type " + target + " : " + v, "22003", e); }
        }

        private double Dbl(int i, string target)
        {
            object v = Value(i);
            switch (v)
            {
                case null: return 0;
                case double d: return d;
                case float f: return f;
                case bool b: return b ? 1 : 0;
                case string s:
                    if (double.TryParse(s.Trim(), global::System.Globalization.NumberStyles.Float, Invariant.InvariantCulture, out double r)) return r;
                    throw new SQLException("Bad value for type " + target + " : " + s, "22003");
                case global::System.IConvertible c: return c.ToDouble(Invariant.InvariantCulture);
                default: throw Bad(i, target);
            }
        }

        private long Lng(int i, string target, long min, long max)
        {
            object v = Value(i);
            if (v is double || v is float || v is decimal || v is string)
            {
                decimal d = global::System.Math.Truncate(Dec(i, target));
                if (d < min || d > max) throw new SQLException("Bad value for type " + target + " : " + v, "22003");
                return (long)d;
            }
            long l = v == null ? 0 : v is bool b ? (b ? 1 : 0) : v is global::System.IConvertible c ? c.ToInt64(Invariant.InvariantCulture) : throw Bad(i, target);
            if (l < min || l > max) throw new SQLException("Bad value for type " + target + " : " + v, "22003");
            return l;
        }

        public bool getBoolean(int i)
        {
            object v = Value(i);
            switch (v)
            {
                case null: return false;
                case bool b: return b;
                case string s:
                    string t = s.Trim().ToLowerInvariant();
                    if (t is "true" or "t" or "1" or "yes" or "y" or "on") return true;
                    if (t is "false" or "f" or "0" or "no" or "n" or "off") return false;
                    throw new SQLException("Cannot cast to boolean: \"" + s + "\"", "22018");
                default: return Dbl(i, "boolean") != 0;
            }
        }

        public byte getByte(int i) => (byte)(sbyte)Lng(i, "byte", sbyte.MinValue, sbyte.MaxValue);
        public short getShort(int i) => (short)Lng(i, "short", short.MinValue, short.MaxValue);
        public int getInt(int i) => (int)Lng(i, "int", int.MinValue, int.MaxValue);
        public long getLong(int i) => Lng(i, "long", long.MinValue, long.MaxValue);
        public float getFloat(int i) => (float)Dbl(i, "float");
        public double getDouble(int i) => Dbl(i, "double");

        public java.math.BigDecimal getBigDecimal(int i)
        {
            object v = Value(i);
            if (v == null) return null;
            if (v is double d) return new java.math.BigDecimal(java.lang.Double.toString(d));
            if (v is float f) return new java.math.BigDecimal(java.lang.Float.toString(f));
            return new java.math.BigDecimal(Dec(i, "BigDecimal").ToString(Invariant.InvariantCulture));
        }
        public java.math.BigDecimal getBigDecimal(int i, int scale)
        {
            object v = Value(i);
            if (v == null) return null;
            decimal d = global::System.Math.Round(Dec(i, "BigDecimal"), scale, global::System.MidpointRounding.ToZero);
            return new java.math.BigDecimal(d.ToString("F" + scale, Invariant.InvariantCulture));
        }

        public byte[] getBytes(int i)
        {
            object v = Value(i);
            return v switch
            {
                null => null,
                byte[] b => b,
                string s => global::System.Text.Encoding.UTF8.GetBytes(s),
                _ => global::System.Text.Encoding.UTF8.GetBytes(getString(i))
            };
        }

        private global::System.DateTime? When(int i, string target)
        {
            object v = Value(i);
            switch (v)
            {
                case null: return null;
                case global::System.DateTime dt: return dt;
                case global::System.DateTimeOffset dto: return dto.UtcDateTime;
                case global::System.DateOnly d: return d.ToDateTime(global::System.TimeOnly.MinValue);
                case global::System.TimeSpan t: return new global::System.DateTime(1970, 1, 1).Add(t);
                case global::System.TimeOnly to: return new global::System.DateTime(1970, 1, 1).Add(to.ToTimeSpan());
                case string s:
                    if (global::System.DateTime.TryParse(s, Invariant.InvariantCulture, global::System.Globalization.DateTimeStyles.None, out var p)) return p;
                    throw new SQLException("Bad value for type " + target + " : " + s, "22007");
                default: throw Bad(i, target);
            }
        }

        public Timestamp getTimestamp(int i) { var w = When(i, "timestamp"); return w.HasValue ? SqlValues.ToTimestamp(w.Value) : null; }
        public Date getDate(int i) { var w = When(i, "date"); return w.HasValue ? (w.Value.Kind == global::System.DateTimeKind.Utc ? new Date(SqlValues.Millis(w.Value)) : SqlValues.ToDate(w.Value)) : null; }
        public Time getTime(int i) { var w = When(i, "time"); return w.HasValue ? SqlValues.ToTime(w.Value.Kind == global::System.DateTimeKind.Utc ? w.Value.ToLocalTime().TimeOfDay : w.Value.TimeOfDay) : null; }
        /// <summary>
        /// The Calendar is ignored, so no other time zone is applied; JDBC uses the calendar's zone
        /// to build the value when the database stores no zone.
        /// </summary>
        public Date getDate(int i, java.util.Calendar cal) => getDate(i);
        public Time getTime(int i, java.util.Calendar cal) => getTime(i);
        public Timestamp getTimestamp(int i, java.util.Calendar cal) => getTimestamp(i);

        public java.io.InputStream getBinaryStream(int i) { byte[] b = getBytes(i); return b == null ? null : new BytesInput(b); }
        public java.io.InputStream getAsciiStream(int i) { string s = getString(i); return s == null ? null : new BytesInput(global::System.Text.Encoding.ASCII.GetBytes(s)); }
        public java.io.InputStream getUnicodeStream(int i) { string s = getString(i); return s == null ? null : new BytesInput(global::System.Text.Encoding.BigEndianUnicode.GetBytes(s)); }
        public java.io.Reader getCharacterStream(int i) { string s = getString(i); return s == null ? null : new CharsInput(s); }
        public java.io.Reader getNCharacterStream(int i) => getCharacterStream(i);
        public Blob getBlob(int i) { byte[] b = getBytes(i); return b == null ? null : new BytesBlob(b); }
        public Clob getClob(int i) { string s = getString(i); return s == null ? null : new StringClob(s); }
        public NClob getNClob(int i) { string s = getString(i); return s == null ? null : new StringClob(s); }
        public Array getArray(int i) { object v = Value(i); return v == null ? null : v is global::System.Array a && !(v is byte[]) ? new ArrayValue(a) : throw Bad(i, "Array"); }
        public Ref getRef(int i) => throw new SQLFeatureNotSupportedException("getRef");
        public RowId getRowId(int i) => throw new SQLFeatureNotSupportedException("getRowId");
        public SQLXML getSQLXML(int i) => throw new SQLFeatureNotSupportedException("getSQLXML");
        /// <summary>
        /// Nothing here turns a malformed URL into an SQLException: whatever the URL constructor
        /// throws reaches the caller, while JDBC getURL reports a malformed URL as SQLException.
        /// </summary>
        public java.net.URL getURL(int i) { string s = getString(i); return s == null ? null : new java.net.URL(s); }

        // Getters by label
        public string getString(string c) => getString(findColumn(c));
        public string getNString(string c) => getNString(findColumn(c));
        public object getObject(string c) => getObject(findColumn(c));
        public object getObject(string c, java.util.Map map) => getObject(findColumn(c), map);
        public object getObject(string c, java.lang.Class type) => getObject(findColumn(c), type);
        public bool getBoolean(string c) => getBoolean(findColumn(c));
        public byte getByte(string c) => getByte(findColumn(c));
        public short getShort(string c) => getShort(findColumn(c));
        public int getInt(string c) => getInt(findColumn(c));
        public long getLong(string c) => getLong(findColumn(c));
        public float getFloat(string c) => getFloat(findColumn(c));
        public double getDouble(string c) => getDouble(findColumn(c));
        public java.math.BigDecimal getBigDecimal(string c) => getBigDecimal(findColumn(c));
        public java.math.BigDecimal getBigDecimal(string c, int scale) => getBigDecimal(findColumn(c), scale);
        public byte[] getBytes(string c) => getBytes(findColumn(c));
        public Date getDate(string c) => getDate(findColumn(c));
        public Time getTime(string c) => getTime(findColumn(c));
        public Timestamp getTimestamp(string c) => getTimestamp(findColumn(c));
        public Date getDate(string c, java.util.Calendar cal) => getDate(findColumn(c), cal);
        public Time getTime(string c, java.util.Calendar cal) => getTime(findColumn(c), cal);
        public Timestamp getTimestamp(string c, java.util.Calendar cal) => getTimestamp(findColumn(c), cal);
        public java.io.InputStream getBinaryStream(string c) => getBinaryStream(findColumn(c));
        public java.io.InputStream getAsciiStream(string c) => getAsciiStream(findColumn(c));
        public java.io.InputStream getUnicodeStream(string c) => getUnicodeStream(findColumn(c));
        public java.io.Reader getCharacterStream(string c) => getCharacterStream(findColumn(c));
        public java.io.Reader getNCharacterStream(string c) => getNCharacterStream(findColumn(c));
        public Blob getBlob(string c) => getBlob(findColumn(c));
        public Clob getClob(string c) => getClob(findColumn(c));
        public NClob getNClob(string c) => getNClob(findColumn(c));
        public Array getArray(string c) => getArray(findColumn(c));
        public Ref getRef(string c) => getRef(findColumn(c));
        public RowId getRowId(string c) => getRowId(findColumn(c));
        public SQLXML getSQLXML(string c) => getSQLXML(findColumn(c));
        public java.net.URL getURL(string c) => getURL(findColumn(c));

        public object unwrap(java.lang.Class iface) => iface.isInstance(this) ? this : throw new SQLException("Cannot unwrap to " + iface.getName());
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this);

        // The result set is read-only (ResultSet.CONCUR_READ_ONLY): every update method refuses, as the drivers do.
        private static SQLException ReadOnly() => new SQLException("ResultSet is not updateable. The query that generated this result set must select only one table, and the result set must be CONCUR_UPDATABLE.", "24000");
    }
}
