/*
 * Builds in-memory JDBC-style metadata result sets from plain name and type arrays, so callers can
 * answer table, column and procedure metadata queries without a live database catalog. Each
 * builder creates a ListResultSet over one of four static header arrays, then adds one row per
 * input name, filling the known fields and leaving the rest null.
 */
using cytanor.report.database;
using java.lang;
using java.sql;

namespace cytanor.report
{
	public class DatabaseMetaDataFactory : Object
	{
		/// <summary>
		/// Header for getTables rows; its ten names match the ten values each row supplies.
		/// </summary>
		private static string[] tableColumns;

		/// <summary>
		/// Header for getColumns rows; twenty-two names, matching the five values plus seventeen
		/// nulls per row.
		/// </summary>
		private static string[] columnColumns;

		private static string[] procedureColumns;

		private static string[] procedureColumnColumns;

		/// <summary>
		/// columnNames drives the loop while columnTypes and dataTypes are read at the same index,
		/// so either being shorter throws; an empty columnNames yields a result set with headers
		/// but no rows.
		/// </summary>
		internal static ResultSet BuildProcedureColumns(string procedureName, string[] columnNames, int[] columnTypes, int[] dataTypes)
		{
			ListResultSet resultSet = new ListResultSet(procedureColumnColumns);
			int i = 0;
			while (i < columnNames.Length)
			{
				resultSet.addRow(new object[]
				{
					null, null, procedureName, columnNames[i], new Integer(columnTypes[i]), new Integer(dataTypes[i]),
					null, null, null, null, null, null, null
				});
				i += 1;
			}
			return resultSet;
		}

		internal static ResultSet BuildProcedures(string[] procedureNames, string catalog)
		{
			ListResultSet resultSet = new ListResultSet(procedureColumns);
			int i = 0;
			while (i < procedureNames.Length)
			{
				// The 2 in PROCEDURE_TYPE is JDBC's DatabaseMetaData.procedureReturnsResult; every
				// procedure is reported that way.
				resultSet.addRow(new object[]
				{
					catalog, null, procedureNames[i], null, null, null, null, new Integer(2), null
				});
				i += 1;
			}
			return resultSet;
		}

		public static ResultSet getTables(string[] tableNames, string catalog)
		{
			ListResultSet resultSet = new ListResultSet(tableColumns);
			int i = 0;
			while (i < tableNames.Length)
			{
				// Every name is reported with TABLE_TYPE "TABLE" and the same catalog; the schema
				// is always null.
				resultSet.addRow(new object[]
				{
					catalog, null, tableNames[i], "TABLE", null, null, null, null, null, null
				});
				i += 1;
			}
			return resultSet;
		}

		public static ResultSet getColumns(string[] columnNames, int[] columnTypes)
		{
			ListResultSet resultSet = new ListResultSet(columnColumns);
			int i = 0;
			while (i < columnNames.Length)
			{
				resultSet.addRow(new object[]
				{
					null, null, null, columnNames[i], new Integer(columnTypes[i]),
					null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null
				});
				i += 1;
			}
			return resultSet;
		}

		public DatabaseMetaDataFactory()
		{
		}

		/// <summary>
		/// Runs before any static builder, so the header arrays are never null when a result set is
		/// created.
		/// </summary>
		static DatabaseMetaDataFactory()
		{
			tableColumns = new string[]
			{
				"TABLE_CAT", "TABLE_SCHEM", "TABLE_NAME", "TABLE_TYPE", "REMARKS", "TYPE_CAT", "TYPE_SCHEM", "TYPE_NAME",
				"SELF_REFERENCING_COL_NAME", "REF_GENERATION"
			};
			columnColumns = new string[]
			{
				"TABLE_CAT", "TABLE_SCHEM", "TABLE_NAME", "COLUMN_NAME", "DATA_TYPE", "TYPE_NAME", "COLUMN_SIZE", "BUFFER_LENGTH",
				"DECIMAL_DIGITS", "NUM_PREC_RADIX", "NULLABLE", "REMARKS", "COLUMN_DEF", "SQL_DATA_TYPE", "SQL_DATETIME_SUB",
				"CHAR_OCTET_LENGTH", "ORDINAL_POSITION", "IS_NULLABLE", "SCOPE_CATALOG", "SCOPE_SCHEMA", "SCOPE_TABLE", "SOURCE_DATA_TYPE"
			};
			procedureColumns = new string[]
			{
				"PROCEDURE_CAT", "PROCEDURE_SCHEM", "PROCEDURE_NAME", "reserved for future use 1", "reserved for future use 2",
				"reserved for future use 3", "REMARKS", "PROCEDURE_TYPE", "SPECIFIC_NAME"
			};
			procedureColumnColumns = new string[]
			{
				"PROCEDURE_CAT", "PROCEDURE_SCHEM", "PROCEDURE_NAME", "COLUMN_NAME", "COLUMN_TYPE", "DATA_TYPE", "TYPE_NAME",
				"PRECISION", "LENGTH", "SCALE", "RADIX", "NULLABLE", "REMARKS", "COLUMN_DEF", "SQL_DATA_TYPE", "SQL_DATETIME_SUB",
				"CHAR_OCTET_LENGTH", "ORDINAL_POSITION", "IS_NULLABLE", "SPECIFIC_NAME"
			};
		}
	}
}
