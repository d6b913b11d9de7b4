// Stand-in for java.sql.DatabaseMetaData: catalogs, tables, columns, keys and routines read from information_schema / ADO.NET schema.
using System.Data;
using Generic = global::System.Collections.Generic;

namespace java.sql
{
    internal sealed class AdoDatabaseMetaData : java.lang.Object, DatabaseMetaData
    {
        private readonly AdoConnection conn;
        internal AdoDatabaseMetaData(AdoConnection conn) { this.conn = conn; }
        private bool Pg => conn.IsPostgres;

        private Generic.List<object[]> Query(string sql, params object[] args)
        {
            var rows = new Generic.List<object[]>();
            try
            {
                using var cmd = conn.Command(SqlText.Native(sql, Pg, false));
                foreach (object a in args) { var p = cmd.CreateParameter(); SqlValues.Bind(p, a); cmd.Parameters.Add(p); }
                using var r = cmd.ExecuteReader();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                    rows.Add(row);
                }
            }
            catch (global::System.Exception e) { throw AdoConnection.Wrap(e); }
            return rows;
        }

        private static Col[] Cols(params (string, int)[] spec)
        {
            var cols = new Col[spec.Length];
            for (int i = 0; i < spec.Length; i++) cols[i] = new Col(spec[i].Item1, spec[i].Item2);
            return cols;
        }

        private const int S = Types.VARCHAR, I = Types.INTEGER, H = Types.SMALLINT, B = Types.BOOLEAN;
        private static string P(string pattern) => pattern ?? "%";
        private string Cat(string catalog) => catalog == null || catalog.Length == 0 ? null : catalog;
        private static short Sh(object o) => o == null ? (short)0 : global::System.Convert.ToInt16(o);
        private static int? In(object o) => o == null ? (int?)null : global::System.Convert.ToInt32(o);

        public Connection getConnection() => conn;
        public string getURL() => conn.url;
        public string getUserName() => conn.user ?? conn.Scalar(Pg ? "SELECT current_user" : "SELECT CURRENT_USER()");
        public string getDatabaseProductName() => Pg ? "PostgreSQL" : (conn.db.ServerVersion ?? "").IndexOf("MariaDB", global::System.StringComparison.OrdinalIgnoreCase) >= 0 ? "MariaDB" : "MySQL";
        public string getDatabaseProductVersion() => conn.db.ServerVersion;
        /// <summary>
        /// The driver name and the version methods below report the ADO.NET provider and its
        /// assembly version, not a JDBC driver's name and version.
        /// </summary>
        public string getDriverName() => conn.driver.Name;
        public string getDriverVersion() => conn.driver.Version;
        public int getDriverMajorVersion() => conn.driver.getMajorVersion();
        public int getDriverMinorVersion() => conn.driver.getMinorVersion();
        public string getIdentifierQuoteString() => Pg ? "\"" : "`";
        public bool usesLocalFilePerTable() => false;

        /// <summary>
        /// Joins every keyword the server catalog lists, whereas JDBC asks only for keywords that
        /// are not also SQL:2003 keywords; a failing query gives an empty string here instead of an
        /// SQLException.
        /// </summary>
        public string getSQLKeywords()
        {
            try
            {
                var words = Query(Pg ? "SELECT word FROM pg_get_keywords() WHERE catcode <> 'U' ORDER BY 1" : "SELECT WORD FROM information_schema.KEYWORDS WHERE RESERVED = 1 ORDER BY 1");
                var sb = new global::System.Text.StringBuilder();
                foreach (var w in words) { if (sb.Length > 0) sb.Append(','); sb.Append(w[0]); }
                return sb.ToString();
            }
            catch (SQLException) { return ""; }
        }

        public ResultSet getCatalogs() => RowsResultSet.Of(null, Cols(("TABLE_CAT", S)),
            Query(Pg ? "SELECT datname FROM pg_database WHERE datallowconn ORDER BY 1" : "SELECT schema_name FROM information_schema.schemata ORDER BY 1"));

        public ResultSet getSchemas() => RowsResultSet.Of(null, Cols(("TABLE_SCHEM", S), ("TABLE_CATALOG", S)),
            Pg ? Query("SELECT nspname, current_database() FROM pg_namespace WHERE nspname NOT LIKE 'pg\\_toast%' AND nspname NOT LIKE 'pg\\_temp%' ORDER BY 1") : new Generic.List<object[]>());

        /// <summary>
        /// A fixed list; pgjdbc also reports types such as INDEX, SEQUENCE and MATERIALIZED VIEW,
        /// none of which getTables here can return, as it reads only information_schema.tables.
        /// </summary>
        public ResultSet getTableTypes()
        {
            var rows = new Generic.List<object[]>();
            foreach (var t in Pg ? new[] { "FOREIGN TABLE", "LOCAL TEMPORARY", "SYSTEM TABLE", "SYSTEM VIEW", "TABLE", "VIEW" } : new[] { "LOCAL TEMPORARY", "SYSTEM TABLE", "SYSTEM VIEW", "TABLE", "VIEW" })
                rows.Add(new object[] { t });
            return RowsResultSet.Of(null, Cols(("TABLE_TYPE", S)), rows);
        }

        private string TableType(string schema, string infoType)
        {
            bool system = Pg ? schema == "pg_catalog" || schema == "information_schema" : schema is "information_schema" or "mysql" or "performance_schema" or "sys";
            return infoType switch
            {
                "BASE TABLE" => system ? "SYSTEM TABLE" : "TABLE",
                "VIEW" or "SYSTEM VIEW" => system ? "SYSTEM VIEW" : "VIEW",
                "FOREIGN" or "FOREIGN TABLE" => "FOREIGN TABLE",
                _ => infoType
            };
        }

        // Scope: PostgreSQL filters on schema (catalog is the connected database); MySQL's catalog is its database.
        private (string where, object[] args) Scope(string catalog, string schemaPattern, string schemaCol)
        {
            if (Pg) return (schemaCol + " LIKE ?", new object[] { P(schemaPattern) });
            return Cat(catalog) == null ? (schemaCol + " = DATABASE()", new object[0]) : (schemaCol + " = ?", new object[] { catalog });
        }

        public ResultSet getTables(string catalog, string schemaPattern, string tableNamePattern, string[] types)
        {
            var (where, args) = Scope(catalog, schemaPattern, "table_schema");
            var list = new Generic.List<object>(args) { P(tableNamePattern) };
            var raw = Query("SELECT table_catalog, table_schema, table_name, table_type, " + (Pg ? "obj_description((quote_ident(table_schema) || '.' || quote_ident(table_name))::regclass, 'pg_class')" : "table_comment")
                + " FROM information_schema.tables WHERE " + where + " AND table_name LIKE ?", list.ToArray());
            var wanted = types == null ? null : new Generic.HashSet<string>(types, global::System.StringComparer.OrdinalIgnoreCase);
            var rows = new Generic.List<object[]>();
            foreach (var r in raw)
            {
                string schema = (string)r[1], type = TableType(schema, (string)r[3]);
                if (wanted != null && !wanted.Contains(type)) continue;
                string remarks = r[4] as string;
                rows.Add(Pg ? new object[] { r[0], schema, r[2], type, remarks, null, null, null, null, null }
                            : new object[] { schema, null, r[2], type, remarks, null, null, null, null, null });
            }
            rows.Sort((a, b) => string.CompareOrdinal(string.Join("\u0001", a[3], a[0], a[1], a[2]), string.Join("\u0001", b[3], b[0], b[1], b[2])));
            return RowsResultSet.Of(null, Cols(("TABLE_CAT", S), ("TABLE_SCHEM", S), ("TABLE_NAME", S), ("TABLE_TYPE", S), ("REMARKS", S), ("TYPE_CAT", S),
                ("TYPE_SCHEM", S), ("TYPE_NAME", S), ("SELF_REFERENCING_COL_NAME", S), ("REF_GENERATION", S)), rows);
        }

        public ResultSet getColumns(string catalog, string schemaPattern, string tableNamePattern, string columnNamePattern)
        {
            var (where, args) = Scope(catalog, schemaPattern, "table_schema");
            var list = new Generic.List<object>(args) { P(tableNamePattern), P(columnNamePattern) };
            string typeCol = Pg ? "udt_name" : "column_type";
            string autoInc = Pg ? "CASE WHEN column_default LIKE 'nextval(%' OR is_identity = 'YES' THEN 'YES' ELSE 'NO' END" : "CASE WHEN extra LIKE '%auto_increment%' THEN 'YES' ELSE 'NO' END";
            string generated = Pg ? "CASE WHEN is_generated = 'ALWAYS' THEN 'YES' ELSE 'NO' END" : "CASE WHEN extra LIKE '%GENERATED%' THEN 'YES' ELSE 'NO' END";
            var raw = Query("SELECT table_catalog, table_schema, table_name, column_name, data_type, " + typeCol + ", character_maximum_length, numeric_precision, numeric_scale, "
                + "is_nullable, column_default, ordinal_position, character_octet_length, " + autoInc + ", " + generated + ", " + (Pg ? "datetime_precision" : "column_comment")
                + " FROM information_schema.columns WHERE " + where + " AND table_name LIKE ? AND column_name LIKE ? ORDER BY table_schema, table_name, ordinal_position", list.ToArray());
            var rows = new Generic.List<object[]>();
            foreach (var r in raw)
            {
                string typeName = (string)r[5];
                int jdbc = SqlValues.JdbcType(Pg ? typeName : (string)r[4], null);
                if (jdbc == Types.OTHER) jdbc = SqlValues.JdbcType((string)r[4], null);
                int? size = In(r[6]) ?? In(r[7]) ?? (jdbc is Types.DATE ? 10 : jdbc is Types.TIMESTAMP ? 29 : jdbc is Types.TIME ? 15 : (int?)null);
                bool nullable = "YES".Equals(r[9]);
                // REMARKS is null on PostgreSQL, unlike pgjdbc, which fills it with the column's
                // comment; on MySQL it carries column_comment.
                rows.Add(new object[]
                {
                    Pg ? r[0] : r[1], Pg ? r[1] : null, r[2], r[3], jdbc, Pg ? typeName : ((string)r[4]).ToUpperInvariant(), size, null, In(r[8]), In(r[7]) != null ? 10 : (int?)null,
                    nullable ? DatabaseMetaData.columnNullable : DatabaseMetaData.columnNoNulls, Pg ? null : r[15], r[10], null, null, In(r[12]), In(r[11]), nullable ? "YES" : "NO",
                    null, null, null, null, r[13], r[14]
                });
            }
            return RowsResultSet.Of(null, Cols(("TABLE_CAT", S), ("TABLE_SCHEM", S), ("TABLE_NAME", S), ("COLUMN_NAME", S), ("DATA_TYPE", I), ("TYPE_NAME", S),
                ("COLUMN_SIZE", I), ("BUFFER_LENGTH", I), ("DECIMAL_DIGITS", I), ("NUM_PREC_RADIX", I), ("NULLABLE", I), ("REMARKS", S), ("COLUMN_DEF", S),
                ("SQL_DATA_TYPE", I), ("SQL_DATETIME_SUB", I), ("CHAR_OCTET_LENGTH", I), ("ORDINAL_POSITION", I), ("IS_NULLABLE", S), ("SCOPE_CATALOG", S),
                ("SCOPE_SCHEMA", S), ("SCOPE_TABLE", S), ("SOURCE_DATA_TYPE", H), ("IS_AUTOINCREMENT", S), ("IS_GENERATEDCOLUMN", S)), rows);
        }

        public ResultSet getPrimaryKeys(string catalog, string schema, string table)
        {
            var (where, args) = Scope(catalog, schema, "k.table_schema");
            var list = new Generic.List<object>(args) { table };
            var raw = Query("SELECT k.table_catalog, k.table_schema, k.table_name, k.column_name, k.ordinal_position, k.constraint_name FROM information_schema.key_column_usage k "
                + "JOIN information_schema.table_constraints t ON t.constraint_name = k.constraint_name AND t.table_schema = k.table_schema AND t.table_name = k.table_name "
                + "WHERE t.constraint_type = 'PRIMARY KEY' AND " + where + " AND k.table_name = ? ORDER BY k.column_name", list.ToArray());
            var rows = new Generic.List<object[]>();
            foreach (var r in raw) rows.Add(new object[] { Pg ? r[0] : r[1], Pg ? r[1] : null, r[2], r[3], Sh(r[4]), r[5] });
            return RowsResultSet.Of(null, Cols(("TABLE_CAT", S), ("TABLE_SCHEM", S), ("TABLE_NAME", S), ("COLUMN_NAME", S), ("KEY_SEQ", H), ("PK_NAME", S)), rows);
        }

        public ResultSet getProcedures(string catalog, string schemaPattern, string procedureNamePattern)
        {
            var (where, args) = Scope(catalog, schemaPattern, "routine_schema");
            var list = new Generic.List<object>(args) { P(procedureNamePattern) };
            var raw = Query("SELECT routine_catalog, routine_schema, routine_name, routine_type, data_type, specific_name FROM information_schema.routines WHERE "
                + where + " AND routine_name LIKE ? ORDER BY routine_schema, routine_name, specific_name", list.ToArray());
            var rows = new Generic.List<object[]>();
            foreach (var r in raw)
            {
                string dataType = r[4] as string;
                short type = (short)("PROCEDURE".Equals(r[3]) || dataType == null || dataType == "void" ? DatabaseMetaData.procedureNoResult : DatabaseMetaData.procedureReturnsResult);
                rows.Add(new object[] { Pg ? r[0] : r[1], Pg ? r[1] : null, r[2], null, null, null, null, type, r[5] });
            }
            return RowsResultSet.Of(null, Cols(("PROCEDURE_CAT", S), ("PROCEDURE_SCHEM", S), ("PROCEDURE_NAME", S), ("RESERVED1", S), ("RESERVED2", S), ("RESERVED3", S),
                ("REMARKS", S), ("PROCEDURE_TYPE", H), ("SPECIFIC_NAME", S)), rows);
        }

        public ResultSet getProcedureColumns(string catalog, string schemaPattern, string procedureNamePattern, string columnNamePattern)
        {
            var (where, args) = Scope(catalog, schemaPattern, "r.routine_schema");
            var list = new Generic.List<object>(args) { P(procedureNamePattern), P(columnNamePattern) };
            var raw = Query("SELECT r.routine_catalog, r.routine_schema, r.routine_name, p.parameter_name, p.parameter_mode, p.data_type, " + (Pg ? "p.udt_name" : "p.dtd_identifier")
                + ", p.numeric_precision, p.character_maximum_length, p.numeric_scale, p.ordinal_position, r.specific_name FROM information_schema.parameters p "
                + "JOIN information_schema.routines r ON r.specific_name = p.specific_name AND r.routine_schema = p.specific_schema WHERE "
                + where + " AND r.routine_name LIKE ? AND COALESCE(p.parameter_name, '') LIKE ? ORDER BY r.routine_schema, r.routine_name, r.specific_name, p.ordinal_position", list.ToArray());
            var rows = new Generic.List<object[]>();
            foreach (var r in raw)
            {
                short mode = (short)((r[4] as string) switch
                {
                    "IN" => DatabaseMetaData.procedureColumnIn,
                    "INOUT" => DatabaseMetaData.procedureColumnInOut,
                    "OUT" => DatabaseMetaData.procedureColumnOut,
                    _ => r[4] == null ? DatabaseMetaData.procedureColumnReturn : DatabaseMetaData.procedureColumnUnknown
                });
                int jdbc = SqlValues.JdbcType(Pg ? (string)r[6] : (string)r[5], null);
                rows.Add(new object[] { Pg ? r[0] : r[1], Pg ? r[1] : null, r[2], r[3] ?? "", mode, jdbc, Pg ? r[6] : r[5], In(r[7]) ?? In(r[8]), In(r[8]), Sh(r[9]), (short)10,
                    (short)2, null, null, null, null, null, In(r[10]), "", r[11] });
            }
            return RowsResultSet.Of(null, Cols(("PROCEDURE_CAT", S), ("PROCEDURE_SCHEM", S), ("PROCEDURE_NAME", S), ("COLUMN_NAME", S), ("COLUMN_TYPE", H), ("DATA_TYPE", I),
                ("TYPE_NAME", S), ("PRECISION", I), ("LENGTH", I), ("SCALE", H), ("RADIX", H), ("NULLABLE", H), ("REMARKS", S), ("COLUMN_DEF", S), ("SQL_DATA_TYPE", I),
                ("SQL_DATETIME_SUB", I), ("CHAR_OCTET_LENGTH", I), ("ORDINAL_POSITION", I), ("IS_NULLABLE", S), ("SPECIFIC_NAME", S)), rows);
        }

        // Type information from the provider's own "DataTypes" schema collection.
        public ResultSet getTypeInfo()
        {
            DataTable table;
            try { table = conn.db.GetSchema("DataTypes"); }
            catch (global::System.Exception e) { throw AdoConnection.Wrap(e); }
            object Get(DataRow row, string col) => table.Columns.Contains(col) && !(row[col] is global::System.DBNull) ? row[col] : null;
            bool Flag(DataRow row, string col) => Get(row, col) is bool b && b;
            var rows = new Generic.List<object[]>();
            foreach (DataRow row in table.Rows)
            {
                string name = Get(row, "TypeName") as string;
                if (name == null) continue;
                string clrName = Get(row, "DataType") as string;
                int jdbc = SqlValues.JdbcType(name, clrName == null ? null : global::System.Type.GetType(clrName));
                object size = Get(row, "ColumnSize");
                rows.Add(new object[] { name, jdbc, size == null ? null : (object)global::System.Convert.ToInt32(global::System.Math.Min(global::System.Convert.ToInt64(size), int.MaxValue)),
                    Get(row, "LiteralPrefix"), Get(row, "LiteralSuffix"), Get(row, "CreateParameters"),
                    (short)(Flag(row, "IsNullable") ? DatabaseMetaData.columnNullable : DatabaseMetaData.columnNoNulls), Flag(row, "IsCaseSensitive"),
                    (short)(Flag(row, "IsSearchable") ? 3 : 0), Flag(row, "IsUnsigned"), Flag(row, "IsFixedPrecisionScale"), Flag(row, "IsAutoIncrementable"), name,
                    Get(row, "MinimumScale") == null ? (short)0 : Sh(Get(row, "MinimumScale")), Get(row, "MaximumScale") == null ? (short)0 : Sh(Get(row, "MaximumScale")), null, null, 10 });
            }
            rows.Sort((a, b) => ((int)a[1]).CompareTo((int)b[1]));
            return RowsResultSet.Of(null, Cols(("TYPE_NAME", S), ("DATA_TYPE", I), ("PRECISION", I), ("LITERAL_PREFIX", S), ("LITERAL_SUFFIX", S), ("CREATE_PARAMS", S),
                ("NULLABLE", H), ("CASE_SENSITIVE", B), ("SEARCHABLE", H), ("UNSIGNED_ATTRIBUTE", B), ("FIXED_PREC_SCALE", B), ("AUTO_INCREMENT", B), ("LOCAL_TYPE_NAME", S),
                ("MINIMUM_SCALE", H), ("MAXIMUM_SCALE", H), ("SQL_DATA_TYPE", I), ("SQL_DATETIME_SUB", I), ("NUM_PREC_RADIX", I)), rows);
        }

        // Neither PostgreSQL's nor MySQL's driver reports user-defined type attributes: an empty result with JDBC's columns.
        public ResultSet getAttributes(string catalog, string schemaPattern, string typeNamePattern, string attributeNamePattern) =>
            RowsResultSet.Of(null, Cols(("TYPE_CAT", S), ("TYPE_SCHEM", S), ("TYPE_NAME", S), ("ATTR_NAME", S), ("DATA_TYPE", I), ("ATTR_TYPE_NAME", S), ("ATTR_SIZE", I),
                ("DECIMAL_DIGITS", I), ("NUM_PREC_RADIX", I), ("NULLABLE", I), ("REMARKS", S), ("ATTR_DEF", S), ("SQL_DATA_TYPE", I), ("SQL_DATETIME_SUB", I),
                ("CHAR_OCTET_LENGTH", I), ("ORDINAL_POSITION", I), ("IS_NULLABLE", S), ("SCOPE_CATALOG", S), ("SCOPE_SCHEMA", S), ("SCOPE_TABLE", S), ("SOURCE_DATA_TYPE", H)),
                new Generic.List<object[]>());

        public object unwrap(java.lang.Class iface) => iface.isInstance(this) ? this : throw new SQLException("Cannot unwrap to " + iface.getName());
        public bool isWrapperFor(java.lang.Class iface) => iface.isInstance(this);
    }
}
