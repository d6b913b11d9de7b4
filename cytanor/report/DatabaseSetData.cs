/*
 * Serves report table data from result sets supplied in memory instead of through a JDBC driver.
 * Callers register a ResultSet, or columns and rows wrapped in a ListResultSet, under a table
 * alias. getTableSourceData then looks that alias up by the table source's database identifier, so
 * the two must match.
 */
using cytanor.report.database;
using java.sql;
using java.util;
using System;
using System.Runtime.Serialization;

namespace cytanor.report
{
    [Serializable]
    public class DatabaseSetData : Database
    {
        private readonly HashMap resultSets;

        public static void ClassInit()
        {
        }

        public DatabaseSetData()
        {
            this.resultSets = new HashMap();
        }

        /// <summary>
        /// HashMap put replaces any result set registered earlier under the same alias.
        /// </summary>
        public virtual void setData(string tableAlias, ResultSet rs) => this.resultSets.put(tableAlias, rs);

        public virtual void setData(string tableAlias, string[] columns, object[][] rows)
        {
            ListResultSet u = new ListResultSet(columns);
            u.GetRows().addAll(Arrays.asList(rows));
            this.setData(tableAlias, u);
        }

        public override bool useJdbcDriver() => false;

        protected internal override bool scanSourceType(
          TableSource ts,
          ParameterList dataTypeScale,
          bool useMetaDataCache)
        {
            return true;
        }

        public override TableData getTableSourceData(TableSource ts)
        {
            string u = ts.getDatabaseIdentifier();
            ResultSet cq = (ResultSet)this.resultSets.get(u);
            if (cq != null)
                return new TableData(cq);
            // An unregistered identifier raises the fqv report error with the identifier as its
            // argument.
            throw ReportExceptionFactory.createReportException(i18n.ReportErrorCode.fqv, new object[1]
            {
                u
            });
        }

        static DatabaseSetData() => Database.EnsureLoaded();

        protected DatabaseSetData(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }
}
