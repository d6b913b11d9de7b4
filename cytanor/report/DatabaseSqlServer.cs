/*
 * Adapts the generic Database SQL generation to SQL Server. The conversion helpers return T-SQL
 * convert(...) expressions as text and never run them. Names ending in ";1" keep that suffix
 * outside identifier quoting and count as valid sources. Names already starting with "[" are not
 * quoted again. String literals used outside function parameters get an N prefix. Only
 * findColumnLabels talks to the database: it opens its own connection, reads column descriptions
 * from the system tables into the table source's fields, and closes the connection on every path.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.database;
using java.lang;
using java.sql;
using Exception = System.Exception;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseSqlServer : Database
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public DatabaseSqlServer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(120)]
		public override string convertToDate(string year, string month, string day)
		{
			// Each part is zero-padded by prepending zeros and keeping the rightmost characters,
			// so a year of 987 becomes '0987' and a month of 3 becomes '03'. The eight-character
			// result is then converted to datetime.
			return new StringBuilder().append("convert(datetime, right( '0000' + convert(varchar,").append(year).append("),4) + right( '00' + convert(varchar,").append(month)
				.append("), 2) + right( '00' + convert(varchar,")
				.append(day)
				.append("), 2))")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(141)]
		public override string convertToTime(string hour, string minute, string sec)
		{
			// Hour, minute and second are each padded to two digits and joined with ':' into
			// 'hh:mm:ss', which is converted to datetime with style 8.
			return new StringBuilder().append("convert(datetime, right( '00' + convert(varchar,").append(hour)
				.append("),2)+ ':'+ right( '00' + convert(varchar,")
				.append(minute)
				.append("), 2) +':'+ right( '00' + convert(varchar,")
				.append(sec)
				.append("),2),8)")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 137, 97, 67, 109, 54 })]
		protected internal override bool scanSourceType(TableSource ts, ParameterList dataTypeScale, bool useMetaDataCache)
		{
			int u = useMetaDataCache ? 1 : 0;
			// The base scan always runs first. A source whose name ends in ";1" counts as found
			// even when the base scan returns false.
			return (!(base.scanSourceType(ts, dataTypeScale, u != 0) || java.lang.String.instancehelper_endsWith(ts.GetSourceName(), ";1")) ? 0 : 1) != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 129, 67, 110, 159, 21 })]
		protected internal override string getSqlIdentifier(Datasource ds, string identifier, bool escapeEverything)
		{
			int u = escapeEverything ? 1 : 0;
			// The ";1" suffix is cut off before the base class quotes the name and is appended
			// again afterwards, so it stays outside the quotes: "proc;1" becomes the quoted form
			// of "proc" followed by ";1".
			if (java.lang.String.instancehelper_endsWith(identifier, ";1"))
			{
				return new StringBuilder().append(base.getSqlIdentifier(ds, java.lang.String.instancehelper_substring(identifier, 0, java.lang.String.instancehelper_length(identifier) - 2), u != 0)).append(";1")
					.toString();
			}
			return base.getSqlIdentifier(ds, identifier, u != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 130, 110, 131 })]
		protected internal override bool needQuote(string identifier)
		{
			// A leading "[" marks the identifier as already bracket-quoted, so no further quoting
			// is added. All other identifiers follow the base rule.
			if (java.lang.String.instancehelper_startsWith(identifier, "["))
			{
				return false;
			}
			return base.needQuote(identifier);
		}

		[LineNumberTable(64)]
		public override int getMaxAliasNameLength()
		{
			// Generated alias names must fit in 128 characters.
			return 128;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(73)]
		public override string convertToString(string parameter)
		{
			// Wraps the expression in convert(varchar, ...). The parameter is inserted as raw SQL
			// text, not as a literal.
			return new StringBuilder().append("convert(varchar,").append(parameter).append(")")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(81)]
		public override string convertToInt(string parameter)
		{
			return new StringBuilder().append("convert(int,").append(parameter).append(")")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(90)]
		public override string convertToTime(string time)
		{
			// Splits the value into ODBC escape calls for hour, minute and second and reuses the
			// three-argument overload, so the padding logic is kept in one place.
			return convertToTime(new StringBuilder().append("{fn HOUR(").append(time).append(")}")
				.toString(), new StringBuilder().append("{fn MINUTE(").append(time).append(")}")
				.toString(), new StringBuilder().append("{fn SECOND(").append(time)
				.append(")}")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(99)]
		public override string convertToDate(string date)
		{
			// Uses the YEAR, MONTH and DAYOFMONTH escape functions as the three parts and passes
			// them to the three-argument convertToDate.
			return convertToDate(new StringBuilder().append("{fn YEAR(").append(date).append(")}")
				.toString(), new StringBuilder().append("{fn MONTH(").append(date).append(")}")
				.toString(), new StringBuilder().append("{fn DAYOFMONTH(").append(date).append(")}")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(163)]
		public override string convertToTimeStamp(string year, string month, string day, string hour, string minute, string sec)
		{
			// Builds 'yyyy-mm-dd hh:mm:ss' from six zero-padded parts and converts it with style
			// 20. The year is padded to four digits and every other part to two.
			return new StringBuilder().append("convert(datetime, right( '0000' + convert(varchar,").append(year)
				.append("),4) + '-' + right( '00' + convert(varchar,")
				.append(month)
				.append("), 2) + '-' +right( '00' + convert(varchar,")
				.append(day)
				.append("),2)+' '+right( '00' + convert(varchar,")
				.append(hour)
				.append("),2)+ ':'+ right( '00' + convert(varchar,")
				.append(minute)
				.append("), 2) +':'+ right( '00' + convert(varchar,")
				.append(sec)
				.append("),2),20)")
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 97, 130, 111, byte.MaxValue, 8, 89, byte.MaxValue, 160, 66, 40, 130, 105, 109, 188, 127, 21, 138, 104, 139, 109, 104, 159, 44, 113, 101, 176, 158, byte.MaxValue, 160, 77, 38, 
			byte.MaxValue, 23, 90, 223, 160, 72, 227, 60, 99, 104, 191, 2 })]
		protected internal override void findColumnLabels(TableSource ts)
		{
			// Starts as null so the finally block can test whether a connection was actually
			// obtained.
			java.sql.Connection connection = null;
			try
			{
				connection = ts.getDatasource().getConnection();
				try
				{
					// Only sources of type 1 are looked up. Every other type returns at once, and
					// the finally block still closes the connection.
					if (ts.getType() != 1)
					{
						return;
					}
					string text = ts.getDatabaseIdentifier();
					// Character 46 is '.'. Only the part after the last dot is kept, so
					// "db.dbo.Orders" is matched as "Orders".
					if (java.lang.String.instancehelper_indexOf(text, 46) != -1)
					{
						text = java.lang.String.instancehelper_substring(text, java.lang.String.instancehelper_lastIndexOf(text, 46) + 1, java.lang.String.instancehelper_length(text));
					}
					// Joins columns to their table by object id and to their extended property by
					// column order. It keeps only the 'MS_Description' property and binds the
					// table name as the single parameter. Each row holds column name, table name
					// and description.
					java.sql.PreparedStatement statement = connection.prepareStatement("select syscolumns.name ,sysobjects.name , sysproperties.value from syscolumns, sysobjects,sysproperties where syscolumns.id = sysobjects.id and sysobjects.id=sysproperties.id and syscolumns.colorder=sysproperties.smallid and sysproperties.name = 'MS_Description' and sysobjects.name = ?");
					statement.setString(1, text);
					java.sql.ResultSet resultSet = statement.executeQuery();
					ListResultSet rows = new ListResultSet(resultSet);
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("search column labels COLUMN_NAME\t\tTABLE_NAME\t\tCOMMENTS");
					}
					while (rows.next())
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new StringBuilder().append(rows.getString(1)).append("\t\t").append(rows.getString(2))
								.append("\t\t")
								.append(rows.getString(3))
								.toString());
						}
						// Rows whose column is not a field of this table source return null and
						// are skipped.
						cytanor.report.DatabaseField databaseField = ts.getDatabaseField(rows.getString(1));
						if (databaseField != null)
						{
							databaseField.setColumnLabel(rows.getString(3));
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
			catch (java.lang.Exception ex)
			{
				// Any failure, including a failed connection, is only logged in debug mode. The
				// labels then stay as they were and no error reaches the caller.
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new StringBuilder().append("unable to fetch column labels: ").append(ex).toString());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 87, 65, 67, 100, 159, 6 })]
		public override string convertStringToSQLSyntax(string s, bool isFunctionParam)
		{
			int num = (isFunctionParam ? 1 : 0);
			// For a plain literal the base result gets an N prefix: if the base returns 'abc',
			// this returns N'abc'. Function parameters get the base result unchanged.
			if (num == 0)
			{
				return new StringBuilder().append("N").append(base.convertStringToSQLSyntax(s, num != 0)).toString();
			}
			return base.convertStringToSQLSyntax(s, num != 0);
		}

		/// <summary>
		/// Makes sure the Database base class is loaded before this subclass is initialised.
		/// </summary>
		[HideFromJava]
		static DatabaseSqlServer() => global::cytanor.report.Database.EnsureLoaded();

		[HideFromJava]
		protected DatabaseSqlServer(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
