/*
 * Supplies stored-procedure metadata for an Interbase datasource by asking the JDBC
 * DatabaseMetaData of a connection taken from the datasource. Both lookups follow the same steps:
 * get a connection, return an empty result from DatabaseMetaDataFactory when there is none or it
 * is closed, otherwise wrap the driver's result set in a ListResultSet. In every case the
 * connection goes to CloseConnection on the way out, which keeps the first exception as the one
 * that propagates.
 */
using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::IKVM.Attributes;
using global::IKVM.Runtime;
using global::java.lang;

namespace cytanor.report
{
    /// <summary>
    /// Serializable subclass of Database that overrides only the two procedure lookups; everything
    /// else is inherited.
    /// </summary>
    [global::System.Serializable]
    [SourceFile("SourceFile")]
    public class DatabaseInterbase : global::cytanor.report.Database
    {
        [LineNumberTable(14)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseInterbase() : 
                base()
        {
        }
        
        [LineNumberTable(new byte[] { 
            159, 137, 162, 112, 108, 253, 69, 95, 33, 255, 
            22, 59, 131, 105, 159, 0, 95, 29, 31, 22, 232, 
            59, 238, 71
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.sql.SQLException",
            "cytanor.report.ReportException"
        })]
        protected internal override global::java.sql.ResultSet getProcedures(global::cytanor.report.Datasource ds, string catalog)
        {
            // A null datasource is handled like an unavailable connection, so the method returns
            // an empty result instead of failing.
            global::java.sql.Connection connection = ds != null ? ds.getConnection() : null;
            // Holds an exception thrown in the try block, so the finally step can attach close
            // failures to it instead of replacing it.
            global::System.Exception primary = null;
            try
            {
                // An absent or closed connection gives an empty procedure list for the requested
                // catalog. The finally block still runs, so a closed but non-null connection is
                // passed to close again.
                if (connection == null || connection.isClosed())
                {
                    return cytanor.report.DatabaseMetaDataFactory.BuildProcedures(new global::System.String[0], catalog);
                }
                global::java.sql.DatabaseMetaData metadata = connection.getMetaData();
                // A null schema pattern means schemas do not narrow the search in JDBC, and "%"
                // matches every procedure name. The driver result is wrapped before the finally
                // block closes the connection.
                return new global::cytanor.report.database.ListResultSet(metadata.getProcedures(catalog, null, "%"));
            }
            catch (global::System.Exception e)
            {
                primary = e;
                throw;
            }
            finally
            {
                CloseConnection(connection, primary);
            }
        }
        
        [LineNumberTable(new byte[] { 
            159, 132, 66, 112, 108, 255, 10, 69, 95, 33, 255, 
            22, 59, 131, 105, 159, 2, 95, 29, 31, 22, 232, 
            59, 238, 71
         })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "java.sql.SQLException",
            "cytanor.report.ReportException"
        })]
        protected internal override global::java.sql.ResultSet getProcedureColumns(global::cytanor.report.Datasource ds, string catalog, string schema, string procedure)
        {
            global::java.sql.Connection connection = ds != null ? ds.getConnection() : null;
            global::System.Exception primary = null;
            try
            {
                if (connection == null || connection.isClosed())
                {
                    // The empty fallback passes no names and zero-length type arrays, which gives
                    // a column result with no rows.
                    return cytanor.report.DatabaseMetaDataFactory.BuildProcedureColumns(null, new global::System.String[0], new int[0], new int[0]);
                }
                global::java.sql.DatabaseMetaData metadata = connection.getMetaData();
                // The procedure name is used as a JDBC pattern, so "%" or "_" inside it act as
                // wildcards. The final "%" selects every column.
                return new global::cytanor.report.database.ListResultSet(metadata.getProcedureColumns(catalog, schema, procedure, "%"));
            }
            catch (global::System.Exception e)
            {
                primary = e;
                throw;
            }
            finally
            {
                CloseConnection(connection, primary);
            }
        }
        
        /// <summary>
        /// Closes the connection after a lookup and ignores a null connection. With no pending
        /// exception, a close failure propagates normally. With one, the close failure is added to
        /// it as suppressed, so the caller still sees the original error.
        /// </summary>
        private static void CloseConnection(global::java.sql.Connection connection, global::System.Exception primary)
        {
            if (connection == null)
            {
                return;
            }
            if (primary != null)
            {
                try
                {
                    connection.close();
                }
                catch (global::System.Exception suppressed)
                {
                    global::java.lang.Throwable.instancehelper_addSuppressed(primary, suppressed);
                }
            }
            else
            {
                connection.close();
            }
        }
        
        [IKVM.Attributes.HideFromJava]
        static DatabaseInterbase()
        {
            // Runs the base class's loading hook before this type is used.
            global::cytanor.report.Database.EnsureLoaded();
        }
        
        [IKVM.Attributes.HideFromJava]
        protected DatabaseInterbase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void Initialize()
        {
        }
    }
}
