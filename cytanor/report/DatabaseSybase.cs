/*
 * Adapts the shared Database behaviour to one SQL dialect by overriding how identifiers are
 * quoted, how tables and procedure parameters are read from JDBC metadata, and how column labels
 * are loaded from the catalog's column remarks. Methods that open their own connection use the
 * same pattern: they close it on success, and on failure they close it through closeAfterFailure
 * before rethrowing the original exception. The two procedure-parameter paths apply the same rule:
 * a column type of 0 becomes 5 for a parameter named RETURN_VALUE and 1 for any other.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.sql;
using java.util;
using cytanor.report.database;

#pragma warning disable 108, 162, 219, 436

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseSybase : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void PrimeStaticState()
		{
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseSybase()
		{
		}
        [LineNumberTable(42)]
        protected internal override string getSqlIdentifier(Datasource ds, string identifier, bool escapeEverything)
        {
            return identifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.sql.SQLException"})]
        [LineNumberTable(new byte[]
        {
            159,
            130,
            130,
            103,
            99,
            108,
            131,
            105,
            105,
            105,
            171,
            100,
            110,
            133,
            163,
            115,
            102
        })]
        protected internal override bool scanSourceTypeParameter(ResultSet rs, ParameterList parameters)
        {
            // Clearing first means a result set with no rows leaves the list empty and the method
            // returns false.
            parameters.clear();
            int found = 0;
            while (true)
            {
                if (!rs.next())
                {
                    break;
                }
                found = 1;
                string name = rs.getString(4);
                int columnType = rs.getInt(5);
                int dataType = rs.getInt(6);
                int scale = rs.getInt(10);
                // The name comparison here is case-sensitive, while getProcedureColumns compares
                // it ignoring case.
                if (columnType == 0)
                {
                    if (java.lang.String.instancehelper_equals(name, "RETURN_VALUE"))
                    {
                        columnType = 5;
                    }
                    else
                    {
                        columnType = 1;
                    }
                }

                // Columns 4, 5, 6 and 10 are read in that order into name, type, data type and
                // scale; isCursor is decided from the data type alone.
                parameters.AddEntry(name, columnType, dataType, scale, isCursor(dataType));
            }

            return found != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.sql.SQLException", "cytanor.report.ReportException"})]
        [LineNumberTable(new byte[]
        {
            159,
            119,
            130,
            106,
            127,
            3,
            95,
            28,
            63,
            22,
            39,
            142
        })]
        protected internal override ResultSet getTables(Datasource ds, string catalog)
        {
            Connection connection = ds.getConnection();
            ResultSet tables;
            try
            {
                // The metadata rows are wrapped in a ListResultSet before the connection is
                // closed, and that wrapper is what the caller receives.
                tables = new ListResultSet(connection.getMetaData().getTables(catalog, null, "%", null));
            }
            catch (System.Exception e)
            {
                // Any failure closes the connection and then rethrows the original exception
                // unchanged.
                closeAfterFailure(connection, e);
                throw;
            }

            if (connection != null)
            {
                connection.close();
            }
            return tables;
        }

        [LineNumberTable(82)]
        public override int getMaxAliasNameLength()
        {
            // Alias names longer than this are reported as exceeding the dialect limit.
            return 200;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.sql.SQLException", "cytanor.report.ReportException"})]
        [LineNumberTable(new byte[]
        {
            159, 116, 98, 109, 100, 131, 232, 73, 104, 111,
            111, 103, 118, 101, 108, 115, 141, 235, 55, 234, 77
        })]
        protected internal override ResultSet getProcedureColumns(Datasource ds, string catalog, string schema, string procedure)
        {
            // The base result is read into ListResultSet so its rows can be edited in place before
            // being returned.
            var resultSet = base.getProcedureColumns(ds, catalog, schema, procedure);
            if (resultSet == null) return null;

            var rows = new ListResultSet(resultSet);
            List list = rows.GetRows();
            for (int i = 0; i < list.size(); i++)
            {
                object[] array = (object[])list.get(i);
                object obj = array[4];
                // A null type counts as 0; non-numeric text makes parseInt throw, and that
                // exception leaves the method.
                int num = obj == null ? 0 : Integer.parseInt(obj.ToString());
                if (num == 0)
                {
                    string str = (string)array[3];
                    // The null check keeps a row without a name from failing the comparison; such
                    // a row becomes type 1.
                    if (str != null && java.lang.String.instancehelper_equalsIgnoreCase(str, "RETURN_VALUE"))
                    {
                        array[4] = Integer.valueOf(5);
                    }
                    else
                    {
                        array[4] = Integer.valueOf(1);
                    }
                }
            }

            return rows;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 107, 66, 142, 131})]
        protected internal override bool needQuote(string identifier)
        {
            // Only an exact, case-sensitive match on "message" is forced to be quoted; every other
            // identifier follows the base rule.
            if (java.lang.String.instancehelper_equals("message", identifier))
            {
                return true;
            }

            return base.needQuote(identifier);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 102, 162, 111, byte.MaxValue, 8, 89, byte.MaxValue, 160, 66,
            40, 130, 105, 109, 188, 127, 21, 138, 104, 139, 109, 104, 159, 44, 113, 101, 176,
            158, byte.MaxValue, 160, 77, 38, byte.MaxValue, 23, 90, 223, 160, 72, 227, 60, 99, 104, 168
        })]
        protected internal override void findColumnLabels(TableSource ts)
        {
            // The outer catch swallows every failure, logging it only in debug mode, so missing
            // labels never stop the caller.
            try
            {
                Connection connection = ts.getDatasource().getConnection();
                try
                {
                    // Only sources of type 1 are looked up; for other types the connection is
                    // opened and closed with no query.
                    if (ts.getType() == 1)
                    {
                        string text = ts.getDatabaseIdentifier();
                        if (java.lang.String.instancehelper_indexOf(text, '.') != -1)
                        {
                            // Keeps only the part after the last dot, so "dbo.orders" becomes
                            // "orders", because the catalog query matches the bare table name.
                            text = java.lang.String.instancehelper_substring(text, java.lang.String.instancehelper_lastIndexOf(text, '.') + 1, java.lang.String.instancehelper_length(text));
                        }

                        // Only columns with a non-null remark are returned, so columns without
                        // remarks keep their current label.
                        var text2 =
                            "SELECT column_name,table_name, C.remarks FROM SYS.SYSCOLUMN C,SYS.SYSTABLE T WHERE C.table_id=t.table_id AND NOT c.remarks is null and table_name = ?";

                        PreparedStatement statement = connection.prepareStatement(text2);
                        statement.setString(1, text);
                        ResultSet resultSet = statement.executeQuery();
                        var labelRows = new ListResultSet(resultSet);
                        if (BaseUtils.isDebug())
                            BaseUtils.debug("search column labels COLUMN_NAME\t\tTABLE_NAME\t\tCOMMENTS");
                        while (labelRows.next())
                        {
                            if (BaseUtils.isDebug())
                                BaseUtils.debug(labelRows.getString(1) + "\t\t" + labelRows.getString(2) + "\t\t" +
                                                labelRows.getString(3));
                            // Rows whose column name has no matching field on the source are
                            // skipped.
                            DatabaseField databaseField = ts.getDatabaseField(labelRows.getString(1));
                            if (databaseField != null)
                            {
                                databaseField.setColumnLabel(labelRows.getString(3));
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    closeAfterFailure(connection, e);
                    throw;
                }

                if (connection != null)
                {
                    connection.close();
                }
            }
            catch (System.Exception e)
            {
                if (BaseUtils.isDebug())
                    BaseUtils.debug(e);
            }
        }

        /// <summary>
        /// Close errors are attached to the original failure as suppressed exceptions, so the
        /// caller's rethrow still reports the first error; a null connection is ignored.
        /// </summary>
        private static void closeAfterFailure(Connection connection, System.Exception failure)
        {
            if (connection == null)
            {
                return;
            }
            try
            {
                connection.close();
            }
            catch (System.Exception closeError)
            {
                Throwable.instancehelper_addSuppressed(failure, closeError);
            }
        }
	}
}
