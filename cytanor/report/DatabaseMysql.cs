/*
 * Adapts the generic Database SQL dialect to MySQL. It wraps expressions in MySQL functions for
 * integer conversion, string conversion and concatenation, forces quoting of identifiers that
 * contain '#', and caps alias length at 200. For some table sources it returns the column alias as
 * the column name. It also reads column comments with a SHOW FULL COLUMNS query and stores them as
 * labels on the matching fields of a table source.
 */
namespace cytanor.report
{
    using cytanor.report.database;
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java.lang;
    using java.sql;
    using System;
    using System.Runtime.Serialization;

    [SourceFile("SourceFile"), Serializable]
    public class DatabaseMysql : Database
    {
        /// <summary>
        /// Takes the base split of the source name and clears its first entry, so callers get null
        /// in slot 0; the other entries are returned as the base produced them.
        /// </summary>
        protected internal override string[] parseSourceName(string sqlSource)
        {
            string[] strArray = base.parseSourceName(sqlSource);
            strArray[0] = null;
            return strArray;
        }

        /// <summary>
        /// Example: parameter "price" yields "Truncate( price,0)", which drops the fractional part.
        /// </summary>
        public override string convertToInt(string parameter) => 
            new java.lang.StringBuilder().append("Truncate( ").append(parameter).append(",0)").toString();

        /// <summary>
        /// Only sources whose getType() is 1 are queried; others return at once, and the finally
        /// block still closes the connection. Java exceptions raised during the lookup are
        /// swallowed and logged only in debug mode, so missing labels do not abort the caller.
        /// Exceptions that are not Java exceptions are rethrown.
        /// </summary>
        protected internal override void findColumnLabels(TableSource ts)
        {
            try
            {
                Connection connection = ts.getDatasource().getConnection();
                try
                {
                    if (ts.getType() != 1)
                    {
                        return;
                    }
                    string databaseIdentifier = ts.getDatabaseIdentifier();
                    // A qualified name keeps only the part after the last '.', e.g. "shop.orders"
                    // becomes "orders", because the query below is built from this bare name.
                    if (java.lang.String.instancehelper_indexOf(databaseIdentifier, 0x2e) != -1)
                    {
                        databaseIdentifier = java.lang.String.instancehelper_substring(databaseIdentifier, java.lang.String.instancehelper_lastIndexOf(databaseIdentifier, 0x2e) + 1, java.lang.String.instancehelper_length(databaseIdentifier));
                    }
                    ListResultSet resultSet = new ListResultSet(DatabaseUtils.executeQuery(connection.createStatement(), new java.lang.StringBuilder().append("show full columns from ").append(databaseIdentifier).toString(), null));
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug("search column labels COLUMN_NAME\t\tTABLE_NAME\t\tCOMMENTS");
                    }
                    // The defaults expect columns named COLUMN_NAME and COLUMN_COMMENT. If the
                    // result has a Field column, the SHOW FULL COLUMNS names Field and Comment are
                    // used instead. If findColumn throws, the defaults stay in place.
                    string columnName = "COLUMN_NAME";
                    string alias = "COLUMN_COMMENT";
                    try
                    {
                        if (resultSet.findColumn("Field") >= 1)
                        {
                            columnName = "Field";
                            alias = "Comment";
                        }
                    }
                    catch (SQLException)
                    {
                    }
                    while (resultSet.next())
                    {
                        if (BaseUtils.isDebug())
                        {
                            BaseUtils.debug(new java.lang.StringBuilder().append(resultSet.getString(columnName)).append("\t\t").append(databaseIdentifier).append("\t\t").append(resultSet.getString(alias)).toString());
                        }
                        // Rows whose column has no matching field in the table source are skipped.
                        DatabaseField databaseField = ts.getDatabaseField(resultSet.getString(columnName));
                        if (databaseField != null)
                        {
                            databaseField.setColumnLabel(resultSet.getString(alias));
                        }
                    }
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.close();
                    }
                }
            }
            catch (global::System.Exception exception)
            {
                // MapException returns null for exceptions that are not Java exceptions, and those
                // are rethrown unchanged.
                java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
                if (mapped == null)
                {
                    throw;
                }
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug(mapped);
                }
            }
        }

        /// <summary>
        /// Identifiers containing '#' always get quoted; all others follow the base rule.
        /// </summary>
        protected internal override bool needQuote(string identifier)
        {
            if (java.lang.String.instancehelper_indexOf(identifier, 0x23) > -1)
            {
                return true;
            }
            return base.needQuote(identifier);
        }

        /// <summary>
        /// For sources of known type 2 or 3 on driver version 5 or higher, a non-blank alias is
        /// used as the column name. For example, alias " " is empty after trimming and falls
        /// through to the base.
        /// </summary>
        protected internal override string getColumnName(string colName, string alias, int driverVersion, TableSource ts, int colIdx)
        {
            if (((ts.GetKnownType() == 3) || (ts.GetKnownType() == 2)) && ((driverVersion >= 5) && ((alias != null) && (java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(alias)) > 0))))
            {
                return alias;
            }
            return base.getColumnName(colName, alias, driverVersion, ts, colIdx);
        }

        [HideFromJava]
        protected DatabaseMysql(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public static void InitializeDriver()
        {
        }

        public DatabaseMysql()
        {
        }

        public override int getMaxAliasNameLength() => 
            200;

        /// <summary>
        /// When either operand is a string, e.g. ("a", 1), the result is " concat(a,1)". Two
        /// non-string operands use the base concatenation.
        /// </summary>
        public override string sqlConcat(object leftOperant, object rightOperant)
        {
            if ((leftOperant is string) || (rightOperant is string))
            {
                return new java.lang.StringBuilder(20).append(" concat(").append(leftOperant).append(",").append(rightOperant).append(")").toString();
            }
            return base.sqlConcat(leftOperant, rightOperant);
        }

        /// <summary>
        /// Example: "id" becomes "Concat(id)".
        /// </summary>
        public override string convertToString(string parameter) => 
            new java.lang.StringBuilder().append("Concat(").append(parameter).append(")").toString();

        [HideFromJava]
        static DatabaseMysql()
        {
            Database.EnsureLoaded();
        }
    }
}
