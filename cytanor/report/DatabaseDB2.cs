/*
 * Adapts the report engine's SQL generation to DB2 by overriding the base Database dialect hooks.
 * Concatenation uses the concat keyword, casts wrap the value in char, int, double or date calls,
 * and timestamps are assembled from character pieces. Conversions from date parts and to time
 * throw a report exception. findColumnLabels copies column remarks from the SYSCAT.COLUMNS catalog
 * onto matching fields, and PlaceholderField is a Field whose value is null.
 */
using cytanor.report.database;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.sql;
using System;
using System.Runtime.Serialization;

namespace cytanor.report
{
    [Serializable]
    public class DatabaseDB2 : Database
    {
        public static void ClassInit()
        {
        }

        public DatabaseDB2()
        {
        }

        public override string getAddOp() => " concat ";

        /// <summary>
        /// The base implementation is used unless at least one operand is a string; for example
        /// sqlConcat("A", 5) yields A concat 5, with both operands written as given.
        /// </summary>
        public override string sqlConcat(object leftOperant, object rightOperant)
        {
            if (leftOperant is string || rightOperant is string)
                return new StringBuilder().append(leftOperant).append(" concat ").append(rightOperant).toString();
            return base.sqlConcat(leftOperant, rightOperant);
        }

        public override string convertToString(string parameter) => new StringBuilder().append("char(").append(parameter).append(")").toString();

        public override string convertToInt(string parameter) => new StringBuilder().append("int( ").append(parameter).append(")").toString();

        public override string convertToDouble(string parameter) => new StringBuilder().append("double( ").append(parameter).append(")").toString();

        public override string convertToDate(string date) => new StringBuilder().append("date( ").append(date).append(" )").toString();

        /// <summary>
        /// No SQL is produced from separate parts; the call fails with a ReportException, as do
        /// both convertToTime overloads below.
        /// </summary>
        public override string convertToDate(string year, string month, string day)
        {
            throw new ReportException("Not Executable on Database.", 150);
        }

        public override string convertToTime(string hour, string minute, string sec)
        {
            throw new ReportException("Not Executable on Database.", 150);
        }

        public override string convertToTime(string time)
        {
            throw new ReportException("Not Executable on Database.", 150);
        }

        public override string convertToTimeStamp(
          string year,
          string month,
          string day,
          string hour,
          string minute,
          string sec)
        {
            // Each part is cast with char() and joined with concat inside timestamp(); for parts
            // Y, M, D, H, N, S the text reads timestamp(char(Y) concat '-' concat char(M) ...
            // concat '.' concat char(S)).
            return new StringBuilder().append("timestamp(char(").append(year).append(") concat '-' concat char(").append(month).append(") concat '-' concat char(").append(day).append(") concat '-' concat char(").append(hour).append(") concat '.' concat char(").append(minute).append(") concat '.' concat char(").append(sec).append("))").toString();
        }

        public override int getMaxAliasNameLength() => 128;

        /// <summary>
        /// Only table sources of type 1 are handled; for any other type the method returns after
        /// opening the connection, which the finally block still closes.
        /// </summary>
        protected internal override void findColumnLabels(TableSource ts)
        {
            try
            {
                Connection connection = ts.getDatasource().getConnection();
                try
                {
                    if (ts.getType() != 1)
                        return;
                    string tableName = ts.getDatabaseIdentifier();
                    // TABNAME in the catalog holds the bare table name, so a qualified identifier
                    // such as SALES.ORDERS is cut after its last dot to ORDERS.
                    if (tableName.IndexOf('.') != -1)
                        tableName = tableName.Substring(tableName.LastIndexOf('.') + 1);
                    PreparedStatement statement = connection.prepareStatement("SELECT TABNAME,COLNAME,REMARKS FROM SYSCAT.COLUMNS WHERE TABNAME = ?");
                    statement.setString(1, tableName);
                    ListResultSet rs = new ListResultSet(statement.executeQuery());
                    if (BaseUtils.isDebug())
                        BaseUtils.debug("search column labels TABNAME\t\tCOLUMN_NAME\t\tCOMMENTS");
                    while (rs.next())
                    {
                        if (BaseUtils.isDebug())
                            BaseUtils.debug(new StringBuilder().append(rs.getString(1)).append("\t\t").append(rs.getString(2)).append("\t\t").append(rs.getString(3)).toString());
                        // Catalog rows whose COLNAME matches no field of the table source are
                        // skipped.
                        DatabaseField databaseField = ts.getDatabaseField(rs.getString(2));
                        if (databaseField != null)
                            databaseField.setColumnLabel(rs.getString(3));
                    }
                }
                finally
                {
                    if (connection != null)
                        connection.close();
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions that map to a java.lang.Exception are swallowed and only logged in
                // debug mode, leaving labels unset; any other exception is rethrown unchanged.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (exception == null)
                    throw;
                if (BaseUtils.isDebug())
                    BaseUtils.debug(exception);
            }
        }

        public override string toSQL92(string function, Field field)
        {
            // DAYOFMONTH is renamed to DAY before the base class maps the function.
            if ("DAYOFMONTH".Equals(function))
                function = "DAY";
            return base.toSQL92(function, field);
        }

        static DatabaseDB2() => Database.EnsureLoaded();

        protected DatabaseDB2(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

    [Serializable]
    internal sealed class PlaceholderField : Field
    {
        internal byte Kind;

        internal PlaceholderField()
        {
        }

        public override void setName(string newValue) => this.name = newValue;

        /// <summary>
        /// Returns an array of i null entries rather than real child fields.
        /// </summary>
        internal override Field[] GetChildren(int i) => new Field[i];

        protected internal override void WriteContent(PrintWriter pw, int i)
        {
            throw new java.lang.IllegalArgumentException("Internal error, please report.");
        }

        internal override object getValue() => null;

        private PlaceholderField(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
