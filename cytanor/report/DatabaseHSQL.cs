/*
 * A Database dialect whose static constructor runs Database.EnsureLoaded, and which names columns
 * by their alias for one kind of table.
 */
using System;
using System.Runtime.Serialization;

namespace cytanor.report
{

    [Serializable]
    public class DatabaseHSQL : Database
    {

        public static void EnsureHsqlLoaded()
        {
        }

        public DatabaseHSQL()
        {
        }

        protected internal override string getColumnName(string colName, string alias, int driverVersion, TableSource ts, int colIdx)
        {
            // Uses the alias only when the known type is 3 and the alias is non-blank after
            // trimming. The alias is returned untrimmed, so " Total " stays " Total ".
            return ts.GetKnownType() != 3 || alias == null || java.lang.String.instancehelper_trim(alias).Length <= 0 ? base.getColumnName(colName, alias, driverVersion, ts, colIdx) : alias;
        }

        static DatabaseHSQL() => Database.EnsureLoaded();

        protected DatabaseHSQL(SerializationInfo info, StreamingContext context) : 
                base(info, context)
        {
        }

    }

}
