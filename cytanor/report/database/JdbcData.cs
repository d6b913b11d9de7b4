/*
 * Supplies table, view, procedure and column metadata for a report data source over JDBC, leaving
 * the listing of tables and procedures, procedure columns, source-name quoting and SQL syntax to
 * subclasses. getTableSourceInfos merges the rows of getTables and getProcedures into one map
 * keyed by name, and an existing entry is never replaced by a procedure of the same name.
 * getColumns opens a connection from the table source, runs either a query that returns no rows or
 * a stored procedure limited to one row, and passes the result set to ReadColumns, which turns the
 * result metadata into ColumnInfo entries. A SQLException leaving the public methods is wrapped in
 * a report exception. Each connection, statement, result set and procedure these methods open is
 * closed, and a close failure is attached as a suppressed exception to any failure already in
 * flight.
 */
using System;
namespace cytanor.report.database
{
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class JdbcData : cytanor.report.database.BaseDataFactory
	{
		[global::IKVM.Attributes.Throws("java.sql.SQLException", "cytanor.report.ReportException")]
		protected internal abstract global::java.sql.ResultSet getProcedures(cytanor.report.Datasource d, string str);

		protected internal abstract string getSourceNameWithChange(cytanor.report.TableSource ts, bool b);

		[global::IKVM.Attributes.Throws("java.sql.SQLException", "cytanor.report.ReportException")]
		protected internal abstract global::java.sql.ResultSet getTables(cytanor.report.Datasource d, string str);

		[global::IKVM.Attributes.Throws("java.sql.SQLException", "cytanor.report.ReportException")]
		protected internal abstract global::java.sql.ResultSet getProcedureColumns(cytanor.report.Datasource d, string str1, string str2, string str3);

		public abstract global::cytanor.report.database.sql.SqlSyntax getSqlSyntax();
		
		[global::IKVM.Attributes.Signature("(Ljava/sql/ResultSet;Ljava/util/List<Lcom/solrivik/report/database/ColumnInfo;>;ILcom/solrivik/report/TableSource;)V")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("java.sql.SQLException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 95, 66, 104, 104, 103, 105, 106, 114, 111, 241, 59, 234, 71
		})]
		private void ReadColumns(global::java.sql.ResultSet rs, global::java.util.List l, int i, cytanor.report.TableSource ts)
		{
			// Appends one ColumnInfo per result column in metadata order, so entries already in
			// the list stay in front. JDBC column indexes are 1-based but getColumnName receives a
			// 0-based index; for example, the third column gives num2 = 3 and colIdx = 2.
			global::java.sql.ResultSetMetaData resultSetMetaData = rs.getMetaData();
			int num = resultSetMetaData.getColumnCount();
			for (int num2 = 1; num2 <= num; num2++)
			{
				string @string = resultSetMetaData.getColumnName(num2);
				string string2 = resultSetMetaData.getColumnLabel(num2);
				// The driver version, table source and index are passed so that an override of
				// getColumnName can choose between the name and the label.
				string string3 = this.getColumnName(@string, string2, i, ts, num2 - 1);
				int ccType = global::cytanor.report.DatabaseTables.mapSqlTypeToCCType(resultSetMetaData.getColumnType(num2));
				l.add(new global::cytanor.report.database.ColumnInfo(string3, ccType));
			}
		}

		/// <summary>
		/// The default ignores alias, driverVersion, ts and colIdx and returns colName unchanged,
		/// so an aliased column keeps its underlying name unless a subclass overrides this.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(252)]
		protected internal virtual string getColumnName(string colName, string alias, int driverVersion, cytanor.report.TableSource ts, int colIdx)
		{
			return colName;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(32)]
		public JdbcData()
		{
			
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] {
			64, 
			"Ljavax/annotation/Nonnull;"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 132, 98, 127, 3, 98
		})]
		public override global::cytanor.report.database.TableData getTableSourceData(cytanor.report.TableSource ts)
		{
			try
			{
				// Wraps the table source's result set directly, and a SQLException raised while
				// fetching it becomes a report exception.
				global::cytanor.report.database.TableData result = new global::cytanor.report.database.TableData(ts.getResultSet());
				return result;
			}
			catch (global::java.sql.SQLException ex)
			{
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		[global::IKVM.Attributes.LineNumberTable(52)]
		public override bool getReportDataPerInstance()
		{
			// Returns a constant true; nothing about the instance is inspected.
			return true;
		}

		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/Datasource;Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/database/TableSourceInfo;>;")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] {
			64, 
			"Ljavax/annotation/Nonnull;"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 127, 98, 135, 106, 104, 100, 103, 106, 136, 
			167, 105, 106, 106, 138, 111, 103, 111, 102, 111, 
			228, 69, 111, 113, 140, 199, 139, 106, 107, 107, 
			107, 112, 112, 145, 102, 221, 253, 61, 131, 223, 
			22, 3, 99, 142
		})]
		public override global::java.util.Map getTableSourceInfos(cytanor.report.Datasource ds, string catalog)
		{
			// Keyed by TableSourceInfo.getName(). A later table row with the same name replaces an
			// earlier one, but a procedure is added only under a name that is still free.
			global::java.util.HashMap hashMap = new global::java.util.HashMap();
			try
			{
				global::java.sql.ResultSet tables = this.getTables(ds, catalog);
				bool hasRow = tables.next();
				// If the catalog-filtered listing yields no rows, it is closed and retried with a
				// null catalog, so an unmatched catalog still produces an unfiltered list.
				if (!hasRow)
				{
					tables.close();
					tables = this.getTables(ds, null);
					hasRow = tables.next();
				}
				if (hasRow)
				{
					do
					{
						// The first four columns are read by position; the fourth is the type text
						// that is compared below.
						string @string = tables.getString(1);
						string string2 = tables.getString(2);
						string string3 = tables.getString(3);
						string string4 = tables.getString(4);
						int num;
						// VIEW maps to 10, TABLE to 0 and SYSTEM TABLE to 1. Any other type text
						// is skipped by continue, which in this do-while still evaluates
						// tables.next().
						if ("VIEW".Equals(string4))
						{
							num = 10;
						}
						else if ("TABLE".Equals(string4))
						{
							num = 0;
						}
						else
						{
							if (!"SYSTEM TABLE".Equals(string4))
							{
								continue;
							}
							num = 1;
						}
						global::cytanor.report.database.TableSourceInfo tableSourceInfo = new global::cytanor.report.database.TableSourceInfo(@string, string2, string3, num);
						hashMap.put(tableSourceInfo.getName(), tableSourceInfo);
					}
					while (tables.next());
				}
				tables.close();
				// The procedure listing has its own catch. Any Java exception from it,
				// SQLException included, is only logged at info level, and the tables gathered so
				// far are still returned. Only non-Java exceptions propagate.
				try
				{
					global::java.sql.ResultSet procedures = this.getProcedures(ds, catalog);
					while (procedures.next())
					{
						string string5 = procedures.getString(1);
						string string6 = procedures.getString(2);
						string string7 = procedures.getString(3);
						// Procedures get kind 20.
						global::cytanor.report.database.TableSourceInfo tableSourceInfo2 = new global::cytanor.report.database.TableSourceInfo(string5, string6, string7, 20);
						if (hashMap.get(tableSourceInfo2.getName()) == null)
						{
							hashMap.put(tableSourceInfo2.getName(), tableSourceInfo2);
						}
					}
					procedures.close();
				}
				catch (global::System.Exception exception)
				{
					global::java.lang.Exception ex = global::ikvm.runtime.Util.mapException(exception) as global::java.lang.Exception;
					if (ex == null)
					{
						throw;
					}
					global::cytanor.report.BaseUtils.info("procedures not supported by this datasource: " + ex.toString());
				}
			}
			catch (global::java.sql.SQLException exception3)
			{
				// Only SQL failures from the table listing reach this catch, because procedure
				// failures are absorbed by the inner catch.
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(exception3);
			}
			return hashMap;
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[] {
			64, 
			"Ljavax/annotation/Nonnull;"
		})]
		[global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/solrivik/report/TableSource;)Ljava/util/List<Lcom/solrivik/report/database/ColumnInfo;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 111, 98, 111, 141, 104, 186, 136, 101, 105, 
			140, 117, 159, 9, 140, 255, 14, 69, 255, 82, 
			60, 99, 104, 191, 68, 112, 127, 19, 31, 161, 
			48, 159, 103, 127, 161, 104, 255, 160, 172, 53, 
			255, 61, 75, 127, 160, 213, 134, 110, 116, 105, 
			170, 106, 255, 3, 69, 255, 88, 60, 99, 116, 
			191, 67, 255, 160, 172, 51, 255, 61, 77, 127, 
			160, 213, 131, 159, 58, 101, 63, 98, 255, 0, 
			16, 255, 14, 113, 127, 118
		})]
		public override global::java.util.List getColumns(cytanor.report.TableSource ts)
		{
			try
			{
				// This method opens the connection and closes it in the finally below, whichever
				// branch runs.
				global::java.sql.Connection connection = ts.getDatasource().getConnection();
				global::System.Exception ex = null;
				global::java.util.List result;
				try
				{
					// The driver major version travels through ReadColumns to getColumnName, so an
					// override can vary naming by driver.
					int driverMajorVersion = connection.getMetaData().getDriverMajorVersion();
					int type = ts.getType();
					global::java.util.List columns;
					switch (type)
					{
					// Types 1 and 3 both run a query that returns no rows, so only the metadata is
					// read. Type 3 takes the source's SQL with prompt values filled in and
					// rewrites it with changeWhereToNoRows. Type 1 selects from the source name
					// with WHERE 1=0.
					case 1:
					case 3:
					{
						columns = new global::java.util.ArrayList();
						string text;
						if (type == 3)
						{
							string sqlWithPromptFieldValues = ts.getSqlWithPromptFieldValues();
							text = global::cytanor.report.DatabaseTables.changeWhereToNoRows(sqlWithPromptFieldValues);
						}
						else
						{
							// The escaping flag comes from the configuration and is passed to
							// getSourceNameWithChange along with the table source.
							string sourceNameWithChange = this.getSourceNameWithChange(ts, base.getConfiguration().isUseEscapeEverything());
							text = "SELECT * FROM " + sourceNameWithChange + " WHERE 1=0";
						}
						global::java.sql.Statement statement = connection.createStatement();
						global::System.Exception ex2 = null;
						try
						{
							try
							{
								// If the driver rejects setMaxRows, the failure is only logged in
								// debug mode and the query still runs without the row limit.
								statement.setMaxRows(1);
							}
							catch (global::java.sql.SQLException maxRowsException)
							{
								if (global::cytanor.report.BaseUtils.isDebug())
								{
									global::cytanor.report.BaseUtils.debug(maxRowsException);
								}
							}
							global::java.sql.ResultSet resultSet = DatabaseUtils.executeQuery(statement, text, null);
							// ex3 records the first failure, so that an exception from close is
							// attached to it as suppressed instead of replacing it. The same
							// pattern repeats for the statement, the procedure and the connection.
							global::System.Exception ex3 = null;
							try
							{
								this.ReadColumns(resultSet, columns, driverMajorVersion, ts);
							}
							catch (global::System.Exception readException)
							{
								ex3 = readException;
								throw;
							}
							finally
							{
								if (resultSet != null)
								{
									if (ex3 != null)
									{
										try
										{
											resultSet.close();
										}
										catch (global::System.Exception closeException)
										{
											global::java.lang.Throwable.instancehelper_addSuppressed(ex3, closeException);
										}
									}
									else
									{
										resultSet.close();
									}
								}
							}
						}
						catch (global::System.Exception statementException)
						{
							ex2 = statementException;
							throw;
						}
						finally
						{
							if (statement != null)
							{
								if (ex2 != null)
								{
									try
									{
										statement.close();
									}
									catch (global::System.Exception closeException2)
									{
										global::java.lang.Throwable.instancehelper_addSuppressed(ex2, closeException2);
									}
								}
								else
								{
									statement.close();
								}
							}
						}
						break;
					}
					case 2:
					{
						// Type 2 is a stored procedure. Prompt fields taken from the table data
						// are bound before execution, and at most one row is requested.
						StoredProcedureStatement procedure = new StoredProcedureStatement(this, connection, ts);
						global::System.Exception ex5 = null;
						try
						{
							procedure.SetPromptFields(global::cytanor.report.ReportHelpers.GetPromptFields(global::cytanor.report.ReportHelpers.GetTableData(ts)));
							procedure.SetMaxRows(1);
							// columns starts from the procedure's own column list, and ReadColumns
							// appends the result-set columns after those entries.
							columns = procedure.GetColumns();
							try
							{
								global::java.sql.ResultSet procedureColumns = procedure.Execute();
								this.ReadColumns(procedureColumns, columns, driverMajorVersion, ts);
							}
							catch (global::cytanor.report.ReportException ex7)
							{
								// A ReportException whose code equals ReportErrorCode.flo is
								// swallowed, which leaves only the columns returned by GetColumns.
								// Any other code is rethrown.
								if (ex7.getErrorCode() != global::cytanor.report.i18n.ReportErrorCode.flo.getErrorCodeNumber())
								{
									throw;
								}
							}
						}
						catch (global::System.Exception procedureException)
						{
							ex5 = procedureException;
							throw;
						}
						finally
						{
							if (procedure != null)
							{
								if (ex5 != null)
								{
									try
									{
										procedure.close();
									}
									catch (global::System.Exception closeException3)
									{
										global::java.lang.Throwable.instancehelper_addSuppressed(ex5, closeException3);
									}
								}
								else
								{
									procedure.close();
								}
							}
						}
						break;
					}
					default:
						// Any other type, for example 0, throws before columns is assigned, and
						// the connection is still closed by the finally below.
						throw new global::java.lang.IllegalStateException("Not supported source type: " + type);
					}
					result = columns;
				}
				catch (global::System.Exception connectionException)
				{
					ex = connectionException;
					throw;
				}
				finally
				{
					if (connection != null)
					{
						if (ex != null)
						{
							try
							{
								connection.close();
							}
							catch (global::System.Exception closeException4)
							{
								global::java.lang.Throwable.instancehelper_addSuppressed(ex, closeException4);
							}
						}
						else
						{
							connection.close();
						}
					}
				}
				return result;
			}
			catch (global::java.sql.SQLException sqlException)
			{
				// SQLExceptions from opening the connection, reading metadata, running queries or
				// closing resources become report exceptions here. Other exceptions pass through
				// unchanged.
				throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(sqlException);
			}
		}

		/// <summary>
		/// The serialization constructor hands the state to the base class; this class declares no
		/// fields of its own.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected JdbcData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
