using System;
using cytanor.lib.list;
using cytanor.report.database;
using cytanor.report.database.fetch;
using cytanor.report.i18n;

namespace cytanor.report
{
	[Serializable]
	public class DatabaseTables : java.lang.Object, java.io.Serializable.__Interface
	{
		/// <summary>A INNER JOIN Statement.</summary>
		/// <remarks>A INNER JOIN Statement.</remarks>
		/// <seealso cref="cytanor.report.Join.INNER"/>
		public const int JOINTYPE_INNER = 21;

		/// <summary>A RIGHT OUTER JOIN Statement.</summary>
		/// <remarks>A RIGHT OUTER JOIN Statement.</remarks>
		/// <seealso cref="cytanor.report.Join.RIGHT_OUTER"/>
		public const int JOINTYPE_RIGHT_OUTER = 22;

		/// <summary>A LEFT OUTER JOIN Statement.</summary>
		/// <remarks>A LEFT OUTER JOIN Statement.</remarks>
		/// <seealso cref="cytanor.report.Join.LEFT_OUTER"/>
		public const int JOINTYPE_LEFT_OUTER = 23;

		/// <summary>A FULL OUTER JOIN Statement.</summary>
		/// <remarks>A FULL OUTER JOIN Statement.</remarks>
		/// <seealso cref="cytanor.report.Join.FULL_OUTER"/>
		public const int JOINTYPE_FULL_OUTER = 24;

		/// <summary>A = Condition.</summary>
		/// <remarks>A = Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.EQUALS"/>
		public const int JOINLINK_EQUALS = 1;

		/// <summary>A > Condition.</summary>
		/// <remarks>A > Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.GREATER_THAN"/>
		public const int JOINLINK_GREATER_THAN = 2;

		/// <summary>A >= Condition.</summary>
		/// <remarks>A >= Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.GREATER_EQUALS_THAN"/>
		public const int JOINLINK_GREATER_EQUALS_THAN = 3;

		/// <summary>A &lt; Condition.</summary>
		/// <remarks>A &lt; Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.LESS_THAN"/>
		public const int JOINLINK_LESS_THAN = 4;

		/// <summary>A &lt;= Condition.</summary>
		/// <remarks>A &lt;= Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.LESS_EQUALS_THAN"/>
		public const int JOINLINK_LESS_EQUALS_THAN = 5;

		/// <summary>A != Condition.</summary>
		/// <remarks>A != Condition.</remarks>
		/// <seealso cref="cytanor.report.Join.NOT_EQUALS"/>
		public const int JOINLINK_NOT_EQUALS = 6;

		private readonly ReportRendererBase renderer;

		/// <summary>The defined datasources.</summary>
		/// <remarks>The defined datasources.</remarks>
		private java.util.ArrayList dataSources;

		/// <summary>The joins.</summary>
		/// <remarks>The joins.</remarks>
		private readonly java.util.List joins;

		/// <summary>The save password flag.</summary>
		/// <remarks>The save password flag.</remarks>
		private bool savePassword;

		private int maxRows;

		/// <summary>
		/// Watchdog Entry for TableSource when an execute should be done
		/// Default (0) value triggered an execute
		/// </summary>
		/// <remarks>
		/// Watchdog Entry for TableSource when an execute should be done
		/// Default (0) value triggered an execute
		/// </remarks>
		private int executionDepth;

		/// <summary>
		/// Takes a SQL statement string, finds the first whole word occurrence
		/// of 'where', 'group by' or 'order by' then inserts a 'where 1=0 and'
		/// directly before it.
		/// </summary>
		/// <remarks>
		/// Takes a SQL statement string, finds the first whole word occurrence
		/// of 'where', 'group by' or 'order by' then inserts a 'where 1=0 and'
		/// directly before it.
		/// <p>Cannot use String.indexOf or String.substring as this might cut a
		/// word in two if it contains keywords, e.g. wherein or hectares</p>
		/// </remarks>
		/// <param name="sqlStatement">the statement to be processed
		/// 	</param>
		/// <returns>a new SQL statement string, or the original string if appropriate</returns>
		public static string changeWhereToNoRows(string sqlStatement)
		{
			// Procedure calls cannot take a WHERE clause and are returned unchanged, including any
			// surrounding whitespace.
			string lowerCaseSqlStatement = sqlStatement.Trim().ToLower();
			// procedures can have no where clause
			if (lowerCaseSqlStatement.StartsWith("call", StringComparison.Ordinal) || lowerCaseSqlStatement.StartsWith("exec", StringComparison.Ordinal)
				 || lowerCaseSqlStatement.StartsWith("{call", StringComparison.Ordinal) || lowerCaseSqlStatement.StartsWith("{?=call", StringComparison.Ordinal))
			{
				return sqlStatement;
			}
			sqlStatement = sqlStatement.Trim();
			// Trailing semicolons are removed so an appended " WHERE 1=0" stays inside the
			// statement.
			while (sqlStatement.EndsWith(";", StringComparison.Ordinal))
			{
				sqlStatement = sqlStatement.Substring(0, sqlStatement.Length - 1);
			}
			string delimiters = " (){}[]\"\'.\n\r\t";
			char quoteChar = '\0';
			int curlyOpen = 0;
			int normalOpen = 0;
			int sqrOpen = 0;
			int end = 0;
			// Delimiters are returned as tokens too, so whole words are matched and offsets can be
			// counted exactly. A word such as "wherein" is never split.
			java.util.StringTokenizer tok = new java.util.StringTokenizer(sqlStatement, delimiters, true);
			while (tok.hasMoreTokens())
			{
				string nextToken = tok.nextToken();
				int tokenLength;
				bool processAgain;
				do
				{
					processAgain = false;
					tokenLength = nextToken.Length;
					switch (nextToken)
					{
						case " ":
						{
							break;
						}

						case "{":
						{
							if (quoteChar == '\0')
							{
								curlyOpen++;
							}
							break;
						}

						case "}":
						{
							if (quoteChar == '\0')
							{
								curlyOpen--;
							}
							break;
						}

						case "(":
						{
							if (quoteChar == '\0')
							{
								normalOpen++;
							}
							break;
						}

						case ")":
						{
							if (quoteChar == '\0')
							{
								normalOpen--;
							}
							break;
						}

						case "[":
						{
							if (quoteChar == '\0')
							{
								sqrOpen++;
							}
							break;
						}

						case "]":
						{
							if (quoteChar == '\0')
							{
								sqrOpen--;
							}
							break;
						}

						case "\"":
						case "\'":
						{
							char quoteToken = nextToken[0];
							if (quoteChar == '\0')
							{
								quoteChar = quoteToken;
							}
							else
							{
								if (quoteChar == quoteToken)
								{
									quoteChar = '\0';
								}
							}
							break;
						}

						default:
						{
							// Keywords count only at top level. Inside quotes, or inside (), {} or
							// [], they belong to subqueries, function calls, escapes or quoted
							// names and are skipped.
							if (quoteChar == '\0' && curlyOpen == 0 && normalOpen == 0 && sqrOpen == 0)
							{
								string tokenUpperCase = nextToken.ToUpper();
								if (tokenUpperCase == "WHERE")
								{
									// The WHERE token is replaced, so the existing condition
									// becomes "1=0 AND <condition>". For example "select a from t
									// where x=1" becomes "select a from t WHERE 1=0 AND x=1".
									return sqlStatement.Substring(0, end) + "WHERE 1=0 AND" + sqlStatement.Substring(end + tokenLength);
								}
								if (tokenUpperCase == "HAVING")
								{
									// A new WHERE is put before HAVING and the HAVING clause is
									// kept after it.
									return sqlStatement.Substring(0, end) + "WHERE 1=0 " + sqlStatement.Substring(end);
								}
								// ORDER or GROUP only counts when the next non-blank token is BY.
								// Otherwise that token is looked at again by the same switch, with
								// processAgain set, so it is not lost.
								if (tokenUpperCase == "ORDER" || tokenUpperCase == "GROUP")
								{
									int startOrderBy = end;
									// end has to move past the keyword and any blank tokens so
									// that positions stay in step if BY does not follow.
									end += tokenLength;
									// If nexttoken is empty, accept new tokens until non-empty has been found
									while (true)
									{
										if (!tok.hasMoreTokens())
										{
											// The statement ended right after ORDER or GROUP, so
											// the filter is appended at the end.
											return sqlStatement + " WHERE 1=0";
										}
										nextToken = tok.nextToken();
										if (nextToken.Trim().Length != 0)
										{
											break;
										}
										// Blank tokens such as tabs or newlines are added to end
										// here, because the loop-end update below only adds the
										// length of the token that is processed last.
										end += nextToken.Length;
									}
									if (nextToken.Equals("BY", StringComparison.OrdinalIgnoreCase))
									{
										return sqlStatement.Substring(0, startOrderBy) + "WHERE 1=0 " + sqlStatement.Substring(startOrderBy);
									}
									processAgain = true;
								}
							}
							break;
						}
					}
				}
				while (processAgain);
				// end is the character offset of the next token in the trimmed statement. Every
				// token, delimiters included, must add its length here, or the Substring cuts
				// above land at the wrong place.
				end += tokenLength;
			}
			// No top-level WHERE, HAVING, GROUP BY or ORDER BY was found, so the filter is
			// appended. This also covers an empty statement.
			return sqlStatement + " WHERE 1=0";
		}

		/// <summary>
		/// Groups type codes into a few category codes. Any code not listed gives -1.
		/// </summary>
		public static int mapSqlTypeToCCType(int sqlType)
		{
			switch (sqlType)
			{
				case -150:
				case java.sql.Types.LONGVARBINARY:
				case java.sql.Types.VARBINARY:
				case java.sql.Types.BINARY:
				case java.sql.Types.NULL:
				case java.sql.Types.DATALINK:
				case java.sql.Types.OTHER:
				case java.sql.Types.JAVA_OBJECT:
				case java.sql.Types.DISTINCT:
				case java.sql.Types.STRUCT:
				case java.sql.Types.ARRAY:
				case java.sql.Types.BLOB:
				case java.sql.Types.REF:
				{
					return 14;
				}

				case -102:
				case -101:
				case java.sql.Types.TIMESTAMP:
				{
					return 15;
				}

				case java.sql.Types.LONGNVARCHAR:
				case java.sql.Types.NCHAR:
				case -11:
				case -10:
				case java.sql.Types.NVARCHAR:
				case java.sql.Types.ROWID:
				case java.sql.Types.LONGVARCHAR:
				case java.sql.Types.CHAR:
				case java.sql.Types.VARCHAR:
				case java.sql.Types.CLOB:
				case java.sql.Types.NCLOB:
				{
					return 11;
				}

				case java.sql.Types.BIT:
				case java.sql.Types.BOOLEAN:
				{
					return 8;
				}

				case java.sql.Types.TINYINT:
				case java.sql.Types.BIGINT:
				case java.sql.Types.NUMERIC:
				case java.sql.Types.DECIMAL:
				case java.sql.Types.INTEGER:
				case java.sql.Types.SMALLINT:
				case java.sql.Types.FLOAT:
				case java.sql.Types.REAL:
				case java.sql.Types.DOUBLE:
				{
					return 6;
				}

				case java.sql.Types.DATE:
				{
					return 9;
				}

				case java.sql.Types.TIME:
				{
					return 10;
				}

				default:
				{
					return -1;
				}
			}
		}

		internal virtual ReportRendererBase GetRenderer()
		{
			return renderer;
		}

		/// <summary>
		/// Returns a REPORT <code>Datasource</code>.
		/// </summary>
		/// <remarks>
		/// Returns a REPORT <code>Datasource</code>.
		/// </remarks>
		/// <seealso cref="createDatasource(string)"/>
		/// <param name="idx">the index of the <code>Datasource</code> to be returned</param>
		/// <returns>
		/// The REPORT <code>Datasource</code> at the index <code>idx</code>.
		/// </returns>
		public virtual Datasource getDatasource(int idx)
		{
			// The first access to index 0 of an empty list creates a default data source. If that
			// fails, the error is swallowed and the get below throws for the missing index.
			if (idx == 0 && dataSources.size() == 0)
			{
				try
				{
					// creates the default Datasource if there are no Datasource stored
					createDatasource(null);
				}
				catch (ReportException)
				{
					// the default Datasource could not be created
				}
			}
			return (Datasource)dataSources.get(idx);
		}

		/// <summary>Returns the size of the Datasources Collection.</summary>
		/// <remarks>Returns the size of the Datasources Collection.</remarks>
		/// <returns>the size of the Datasources Collection.</returns>
		public virtual int getDatasourceCount()
		{
			return dataSources.size();
		}

		internal static int ParseJoinType(string str)
		{
			// Codes are compared without regard to case, and anything unknown means an inner join.
			if (str.Equals("inn", StringComparison.OrdinalIgnoreCase))
			{
				return JOINTYPE_INNER;
			}
			if (str.Equals("foj", StringComparison.OrdinalIgnoreCase))
			{
				return JOINTYPE_FULL_OUTER;
			}
			if (str.Equals("loj", StringComparison.OrdinalIgnoreCase))
			{
				return JOINTYPE_LEFT_OUTER;
			}
			if (str.Equals("roj", StringComparison.OrdinalIgnoreCase))
			{
				return JOINTYPE_RIGHT_OUTER;
			}
			return JOINTYPE_INNER;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		internal virtual void ApplySqlToDatasource(string sql, string alias, Datasource d, bool forceSyncSQL)
		{
			// If the first table source already holds SQL, only its statement is replaced and
			// refreshed. No new table source is created and no aliases change.
			if (d.getTableSourceCount() >= 1)
			{
				TableSource tableSource = d.getTableSource(0);
				if (tableSource.getSql() != null && tableSource.getSql().Length != 0)
				{
					tableSource.setSql(sql);
					try
					{
						tableSource.refresh();
					}
					catch (java.sql.SQLException e)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("Set SQL not successful");
							BaseUtils.debug(e);
						}
						throw ReportExceptionFactory.createReportExceptionWithCause(e);
					}
					return;
				}
			}
			GetRenderer().getEngine().EnsureLoaded();
			try
			{
				if (BaseUtils.isInfo())
				{
					BaseUtils.info("Set SQL statement: " + sql);
				}
				CreateSqlTableSource(alias, d, sql, forceSyncSQL);
			}
			catch (Exception rex1)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Set SQL not successful");
					BaseUtils.debug(rex1);
				}
				throw ReportExceptionFactory.createReportExceptionWithCause(rex1);
			}
		}

		/// <exception cref="cytanor.report.ReportException"/>
		internal virtual string GetDefaultSql(bool forceSyncSQL, Datasource d)
		{
			DataFactory df = d.ResolveDataFactory(false);
			if (!DatabaseUtils.useJdbcDriver(df))
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("Call of getDefaultSql from non JDBC database class.");
				}
				return string.Empty;
			}
			JdbcData jdbcData = (JdbcData)df;
			if (d.getTableSourceCount() == 0)
			{
				return string.Empty;
			}
			if (d.getTableSourceCount() == 1)
			{
				if (d.getTableSource(0).getSql() != null)
				{
					return d.getTableSource(0).getSql();
				}
			}
			else
			{
				// SQL for several tables cannot be worked out when any of them is a SQL-defined
				// source. Later, type 2 is rejected in the same way.
				for (int i = 0; i < d.getTableSourceCount(); i++)
				{
					if (d.getTableSource(i).getSql() != null)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.CANNOT_CALCULATE_EXISTING_RESULTSET
							, new object[] { d.getTableSource(i).getAlias() });
					}
				}
			}
			// With no record list, a single space is returned rather than an empty string. An
			// empty string is returned above for non-JDBC factories and for a data source with no
			// tables.
			if (renderer.GetRecordList() == null)
			{
				return " ";
			}
			// Execution is held back while the SQL is being built. A depth above 0 makes Execute
			// return at once, and it is reset to 0 before every later return or error.
			executionDepth = 2;
			try
			{
				java.sql.Connection connection = d.getConnection();
				try
				{
					if (connection != null)
					{
						if (d.getTableSourceCount() == 1)
						{
							if (d.getTableSource(0).getType() == 2)
							{
								string asSql = d.getTableSource(0).GetReadAllStatement(forceSyncSQL);
								executionDepth = 0;
								return asSql;
							}
						}
						else
						{
							for (int i = 0; i < d.getTableSourceCount(); i++)
							{
								if (d.getTableSource(i).getType() == 2)
								{
									throw ReportExceptionFactory.createReportException(ReportErrorCode.CANNOT_CALCULATE_EXISTING_RESULTSET
										, new object[] { d.getTableSource(i).getAlias() });
								}
							}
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
			catch (java.sql.SQLException e)
			{
				// Failures while probing the connection are only logged, so building the SQL from
				// joins below still runs.
				BaseUtils.warning(e);
			}
			catch (ReportException e)
			{
				BaseUtils.warning(e);
				// Only the cannot-calculate error for a result set source stops the build.
				if (e.getErrorCode() == ReportErrorCode.CANNOT_CALCULATE_EXISTING_RESULTSET.getErrorCodeNumber())
				{
					executionDepth = 0;
					throw;
				}
			}
			try
			{
				java.util.List stmts = new DataFetcher(renderer).WithSqlJoins(forceSyncSQL).BuildSqlStatements(jdbcData, d);
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				java.util.Iterator iterator = stmts.iterator();
				while (iterator.hasNext())
				{
					string stmt = (string)iterator.next();
					if (sb.Length > 0)
					{
						sb.Append("\n");
					}
					sb.Append(stmt);
				}
				string sql = sb.ToString();
				// Callers get " " rather than an empty result when no statements were built.
				if (sql == null || sql.Trim().Length == 0)
				{
					sql = " ";
				}
				return sql;
			}
			catch (Exception e)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(e);
			}
			finally
			{
				executionDepth = 0;
			}
		}

		/// <summary>Creates a new data source with the passed data source configuration.</summary>
		/// <remarks>
		/// Creates a new data source with the passed data source configuration.
		/// If there are several data sources and the first one has no data source configuration,
		/// the first one is used instead.
		/// </remarks>
		/// <param name="dataSourceConfigurationName">the name of the data source configuration</param>
		/// <returns>the new created data Source configuration.</returns>
		/// <exception cref="cytanor.report.ReportException">if the data source configuration does not exist
		/// or the data source can not be added.
		/// 	</exception>
		public virtual Datasource createDatasource(string dataSourceConfigurationName)
		{
			// check if new data source configuration can be added
			if (dataSourceConfigurationName != null && dataSourceConfigurationName.Length != 0
				 && !cytanor.report.config.datasource.DataSourceConfigurationManager.exists(dataSourceConfigurationName))
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.INVALID_DATASOURCE_CONFIGURATION_NAME
					, new object[] { dataSourceConfigurationName });
			}
			// if there are several datasources and the first one doesn't have a configuration name ...
			if (dataSources.size() > 1 && getDatasource(0).getDataSourceConfigurationName().Length == 0)
			{
				// ... we use it for the newly created one
				Datasource result = getDatasource(0);
				result.setDataSourceConfigurationName(dataSourceConfigurationName);
				return result;
			}
			// ... otherwise we create a new one
			Datasource datasource = new Datasource(dataSourceConfigurationName, GetRenderer().getEngine());
			AddDatasource(datasource);
			return datasource;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		internal virtual void AddDatasource(Datasource d)
		{
			// When SQL fields exist, a second data source is only allowed if the existing single
			// one has no configuration name.
			if (GetRenderer().sqlFields != null && GetRenderer().sqlFields.Length > 0 && dataSources.size() > 0)
			{
				if (dataSources.size() != 1 || ((Datasource)dataSources.get(0)).getDataSourceConfigurationName().Length > 0)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.CANNOT_CREATE_NEW_DATASOURCE_COMPONENT
						, new object[0]);
				}
			}
			dataSources.add(d);
		}

		/// <summary>
		/// Returns a <code>Collection</code> of all <code>TableSource</code>s.
		/// </summary>
		/// <remarks>
		/// Returns a <code>Collection</code> of all <code>TableSource</code>s.
		/// If no <code>TableSource</code>
		/// s are defined an empty Collection is returned.
		/// </remarks>
		/// <returns>a <code>Collection</code> of all <code>TableSource</code>s.</returns>
		internal virtual TablesourceList GetTableSources()
		{
			TablesourceList st = new TablesourceList();
			for (int i = 0; i < dataSources.size(); i++)
			{
				st.addAll(((Datasource)dataSources.get(i)).GetTableSourceList());
			}
			return st;
		}

		/// <returns>the list with the <code>Join</code>-objects.</returns>
		internal virtual java.util.List GetJoins()
		{
			return joins;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		internal virtual string[] GetQueryColumns(bool forceSyncSQL)
		{
			Engine engine = renderer.getEngine();
			Datasource datasource = engine.getDatabaseTables().getDatasource(0);
			try
			{
				java.sql.Connection connection = datasource.getConnection();
				try
				{
					// This holds back Execute while the statements are gathered, and the finally
					// block sets it back to 0.
					executionDepth = 2;
					DataFetcher fetcher = new DataFetcher(renderer);
					fetcher.WithSqlJoins(forceSyncSQL);
					return (string[])fetcher.GetJdbcStatements().toArray(new string[0]);
				}
				finally
				{
					if (connection != null)
					{
						connection.close();
					}
				}
			}
			catch (java.lang.Exception e)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(e);
			}
			finally
			{
				executionDepth = 0;
			}
		}

		/// <exception cref="cytanor.report.ReportException"/>
		public virtual void setSavePassword(bool save)
		{
			GetRenderer().getEngine().EnsureLoaded();
			if (BaseUtils.isInfo())
			{
				BaseUtils.info("Set Save Password: " + (save ? "true" : "false"));
			}
			savePassword = save;
		}

		internal DatabaseTables(ReportRendererBase renderer)
		{
			dataSources = new java.util.ArrayList();
			executionDepth = 0;
			this.renderer = renderer;
			joins = new java.util.ArrayList();
		}

		internal virtual void SetExecutionDepth(int i)
		{
			executionDepth = i;
		}

		internal virtual int GetMaxRows()
		{
			return maxRows;
		}

		internal virtual int GetTableSourceCount()
		{
			int ret = 0;
			for (int i = 0; i < dataSources.size(); i++)
			{
				ret += ((Datasource)dataSources.get(i)).getTableSourceCount();
			}
			return ret;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		internal void Execute()
		{
			BaseUtils.info("Start Execute");
			// Any non-zero depth means a SQL build or probe is running, so no data is loaded.
			if (executionDepth > 0)
			{
				return;
			}
			LoadReportData();
		}

		internal virtual bool HasAlias(string alias)
		{
			for (int i = 0; i < dataSources.size(); i++)
			{
				Datasource ds = (Datasource)dataSources.get(i);
				for (int j = 0; j < ds.getTableSourceCount(); j++)
				{
					TableSource ts = ds.getTableSource(j);
					if (ts.getAlias().Equals(alias, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}
			}
			return false;
		}

		public virtual java.util.Vector getJoinsEntries()
		{
			if (GetJoins() == null)
			{
				return new java.util.Vector();
			}
			return new java.util.Vector(GetJoins());
		}

		/// <summary>
		/// Returns the
		/// <see cref="TableSource"/>
		/// with an <code>alias</code> name
		/// like the passed one.
		/// </summary>
		/// <remarks>
		/// Returns the
		/// <see cref="TableSource"/>
		/// with an <code>alias</code> name
		/// like the passed one.
		/// </remarks>
		/// <param name="alias">the <code>alias</code> name of the TableSource to find.</param>
		/// <returns>the found TableSource if one could be found.</returns>
		/// <exception cref="cytanor.report.ReportException">
		/// if no
		/// <see cref="TableSource"/>
		/// with
		/// the specified name can be found.
		/// </exception>
		/// <seealso cref="TableSource"/>
		public virtual TableSource getTablesource(string alias)
		{
			// A null or empty alias is always "not found".
			if (alias == null || alias.Length == 0)
			{
				throw new ReportException("There is no table source defined with alias \"" + alias + "\"", -1058);
			}
			// loop through the tables aliases
			for (int k = 0; k < dataSources.size(); k++)
			{
				Datasource ds = (Datasource)dataSources.get(k);
				for (int j = 0; j < ds.getTableSourceCount(); j++)
				{
					TableSource current = ds.getTableSource(j);
					if (current.getAlias().Equals(alias))
					{
						return current;
					}
				}
			}
			// maybe ignore case is necessary, so check this
			for (int k = 0; k < dataSources.size(); k++)
			{
				Datasource ds = (Datasource)dataSources.get(k);
				// The second, case-insensitive search is skipped for a data source whose
				// configuration uses lower-case quoting. There the exact search above is the only
				// match.
				bool toLower = ds.getDataFactory().getConfiguration().isUseQuoteLowerCase();
				for (int j = 0; !toLower && j < ds.getTableSourceCount(); j++)
				{
					TableSource current = ds.getTableSource(j);
					if (current.getAlias().Equals(alias, StringComparison.OrdinalIgnoreCase))
					{
						return current;
					}
				}
			}
			throw new ReportException("There is no table source defined with alias \"" + alias + "\"", -1058);
		}

		/// <summary>
		/// Returns the first <code>Datasource</code> that is defined with the datasource configuration
		/// given as argument.
		/// </summary>
		/// <remarks>
		/// Returns the first <code>Datasource</code> that is defined with the datasource configuration
		/// given as argument.
		/// </remarks>
		/// <param name="name">the name of the datasource configuration.
		/// 	</param>
		/// <returns>the found datasource or <code>null</code>.</returns>
		public virtual Datasource getDatasource(string name)
		{
			for (int i = 0; i < getDatasourceCount(); i++)
			{
				Datasource ds = getDatasource(i);
				if (ds.getDataSourceConfigurationName().Equals(name))
				{
					return ds;
				}
			}
			return null;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		[Obsolete]
		internal virtual Datasource AddDatasourceWithConnection(string dllName, string host, string schema, string catalog
			, string user, string password)
		{
			if (dataSources.size() > 1 && getDatasource(0).getDataSourceConfigurationName().Length == 0)
			{
				Datasource datasource = getDatasource(0);
				datasource.SetDllName(dllName);
				datasource.setHost(host);
				datasource.setSchema(schema);
				datasource.SetSchemaFlag(false);
				datasource.setCatalog(catalog);
				datasource.SetCatalogFlag(false);
				datasource.setUsername(user);
				datasource.setPassword(password);
				return datasource;
			}
			Datasource created = new Datasource(dllName, host, schema, catalog, user, password, GetRenderer().getEngine());
			AddDatasource(created);
			return created;
		}

		/// <exception cref="cytanor.report.ReportException"/>
		private void RemoveTableSourceByAlias(string str)
		{
			for (int i = 0; i < dataSources.size(); i++)
			{
				Datasource current = (Datasource)dataSources.get(i);
				for (int j = 0; j < current.getTableSourceCount(); j++)
				{
					TableSource anTableSource = current.getTableSource(j);
					if (anTableSource.getAlias().Equals(str, StringComparison.OrdinalIgnoreCase))
					{
						current.removeTableSource(anTableSource);
						return;
					}
				}
			}
		}

		/// <summary>
		/// The Join and Link elements for all joins are written, with Link one level deeper than
		/// Join. str is reset to the level-i indent after the first join.
		/// </summary>
		private string AppendJoinsXml(int i, string str, java.lang.StringBuilder sb)
		{
			if (GetJoins() != null)
			{
				for (int j = 0; j < GetJoins().size(); j++)
				{
					Join current = (Join)GetJoins().get(j);
					if (j != 0)
					{
						sb.append('\n');
					}
					sb.append(str);
					sb.append("<Join from=\"" + current.getSourceAlias() + "\" to=\"" + current.getTargetAlias
						() + "\" type=\"" + JoinTypeToString(current.getJoinType()) + "\">");
					string strIndent = BaseUtils.getIndent(i + 1);
					for (int k = 0; k < current.getConditionCount(); k++)
					{
						sb.append('\n');
						sb.append(strIndent);
						sb.append("<Link from=\"" + current.getConditionSourceColumn(k) + "\" to=\"" + current
							.getConditionTargetColumn(k) + "\" type=\"" + LinkTypeToString(current.getConditionLinkType(k))
							 + "\"/>");
					}
					str = BaseUtils.getIndent(i);
					sb.append('\n');
					sb.append(str);
					sb.append("</Join>");
					sb.append('\n');
				}
			}
			return str;
		}

		private static string GetLinkOperator(Join j, int i)
		{
			switch (j.getConditionLinkType(i))
			{
				case JOINLINK_EQUALS:
				{
					// For equals links on outer joins, the (+) outer-join marker is put on the
					// optional side.
					if (j.getJoinType() == JOINTYPE_LEFT_OUTER)
					{
						return "=(+)";
					}
					if (j.getJoinType() == JOINTYPE_RIGHT_OUTER)
					{
						return "(+)=";
					}
					return "=";
				}

				case JOINLINK_GREATER_THAN:
				{
					return ">";
				}

				case JOINLINK_LESS_THAN:
				{
					return "<";
				}

				case JOINLINK_GREATER_EQUALS_THAN:
				{
					return ">=";
				}

				case JOINLINK_LESS_EQUALS_THAN:
				{
					return "<=";
				}

				case JOINLINK_NOT_EQUALS:
				{
					return "!=";
				}

				default:
				{
					// An unknown link type shows as "??" and does not fail.
					return "??";
				}
			}
		}

		/// <exception cref="cytanor.report.ReportException"/>
		private void CreateSqlTableSource(string tsalias, Datasource d, string anSql, bool forceSyncSQL)
		{
			try
			{
				int columnCnt;
				string[] columnNames;
				int[] columnTypes;
				// In test mode the statement is run through a temporary "QueryTest" source to read
				// its real columns. Every column must have a name, and its index is reported if
				// not.
				if (forceSyncSQL)
				{
					TableSource sqlSource = d.GetOrCreateTableSource("QueryTest", "QueryTest");
					sqlSource.setSql(anSql);
					sqlSource.setDatasource(d);
					sqlSource.refresh();
					columnCnt = sqlSource.getColumnCount();
					columnNames = new string[columnCnt];
					columnTypes = new int[columnCnt];
					for (int i = 0; i < columnCnt; i++)
					{
						columnNames[i] = sqlSource.getColumnName(i);
						if (columnNames[i].Length == 0)
						{
							throw ReportExceptionFactory.createReportException(ReportErrorCode.RESULTSET_SQL_ERROR_NOCOLNAME
								, new object[] { java.lang.Integer.valueOf(i) });
						}
						columnTypes[i] = sqlSource.getColumnType(i);
					}
				}
				else
				{
					// collect the distinct columns of all table sources
					StringList col = new StringList();
					IntList typ = new IntList();
					for (int i = 0; i < getDatasourceCount(); i++)
					{
						Datasource d2 = getDatasource(i);
						for (int j = 0; j < d2.getTableSourceCount(); j++)
						{
							TableSource ts = d2.getTableSource(j);
							for (int k = 0; k < ts.getColumnCount(); k++)
							{
								string name = ts.getColumnName(k);
								int t = ts.getColumnType(k);
								if (!col.contains(name))
								{
									col.addElement(name);
									typ.addElement(t);
								}
							}
						}
					}
					columnCnt = col.size();
					columnNames = col.toArray();
					columnTypes = typ.toArray();
				}
				TableSource createdTableSource = d.createTableSource(tsalias, tsalias);
				createdTableSource.setSql(anSql);
				for (int i = 0; i < columnCnt; i++)
				{
					createdTableSource.addColumn(columnNames[i], columnTypes[i]);
				}
				// If fields cannot be moved to the new alias, the new source is removed again
				// before the error is passed on, so no half-made source is left.
				try
				{
					GetRenderer().getFields().changeAllAliases(tsalias, d);
				}
				catch (ReportException)
				{
					try
					{
						d.removeTableSource(createdTableSource);
					}
					catch (ReportException e2)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(e2);
						}
					}
					throw;
				}
				// remove the other sources
				string[] aliases = getSqlAliasNames();
				for (int i = 0; i < aliases.Length; i++)
				{
					if (!aliases[i].Equals(createdTableSource.getAlias(), StringComparison.OrdinalIgnoreCase))
					{
						removeSqlSource(aliases[i]);
					}
				}
			}
			catch (java.sql.SQLException e)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(e);
			}
			finally
			{
				// Whatever the outcome, renderer.rowSourceSettings is closed if it is still open and then
				// cleared. A failure to close leaves the field set.
				if (renderer.rowSourceSettings != null)
				{
					try
					{
						if (!renderer.rowSourceSettings.isClosed())
						{
							renderer.rowSourceSettings.close();
						}
						renderer.rowSourceSettings = null;
					}
					catch (java.sql.SQLException e)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns a table identifier into an alias that is unique among all table sources, matched
		/// without regard to case. The alias holds only A-Z, a-z, 0-9 and '_', and for a Database
		/// it stays within its maximum alias length.
		/// </summary>
		internal string MakeUniqueAlias(string str, DataFactory df)
		{
			string original = str;
			int maxLength;
			if (df is Database)
			{
				Database db = (Database)df;
				maxLength = db.getMaxAliasNameLength();
				// The rightmost characters are kept when cutting to the database's limit. The
				// table name sits at the end of a qualified identifier, so this keeps it.
				if (str.Length > maxLength)
				{
					str = str.Substring(str.Length - maxLength);
				}
			}
			else
			{
				maxLength = int.MaxValue;
			}
			int lastIndexOfDot;
			// With escape-everything on, dots belong to the name and are not treated as qualifier
			// separators.
			if (df.getConfiguration().isUseEscapeEverything())
			{
				lastIndexOfDot = -1;
			}
			else
			{
				lastIndexOfDot = str.LastIndexOf('.');
			}
			if (lastIndexOfDot != -1)
			{
				str = str.Substring(lastIndexOfDot + 1);
			}
			if (str.Length > 0)
			{
				// A leading underscore or digit is dropped once. If the next character is also an
				// underscore or digit, "Z" is put in front, so the alias never starts with a digit
				// after this step. For example "1_x" becomes "_x", which then becomes "Z_x".
				if (str[0] == '_' || (str[0] >= '0' && str[0] <= '9'))
				{
					str = str.Substring(1);
					if (str[0] == '_' || (str[0] >= '0' && str[0] <= '9'))
					{
						str = "Z" + str;
					}
				}
			}
			else
			{
				int hash = 0;
				foreach (char c in original)
				{
					hash = unchecked(31 * hash + c);
				}
				char[] chars = hash.ToString(System.Globalization.CultureInfo.InvariantCulture).ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					if (chars[i] == '-')
					{
						chars[i] = 'z';
					}
					else
					{
						chars[i] = (char)(chars[i] + 49);
					}
				}
				return MakeUniqueAlias(new string(chars), df);
			}
			char[] strChars = str.ToCharArray();
			bool hasSpecialChars = false;
			for (int i_1 = 0; i_1 < strChars.Length; i_1++)
			{
				int specialChar = strChars[i_1];
				if (specialChar < 'A' || specialChar > 'Z')
				{
					if (specialChar < 'a' || specialChar > 'z')
					{
						if (specialChar < '0' || specialChar > '9')
						{
							if (specialChar != '_')
							{
								strChars[i_1] = '_';
								hasSpecialChars = true;
							}
						}
					}
				}
			}
			string strResult = !hasSpecialChars ? str : new string(strChars);
			// After special characters are replaced, a leading '_' means no usable name is left,
			// so a fixed alias is used instead. A clash with that fixed alias is still resolved by
			// the suffix loop below.
			if (strChars.Length > 0 && strChars[0] == '_')
			{
				strResult = "tableAlias";
			}
			string strFinal = strResult;
			// if alias is keyword then concat the result with underscore
			if (df is Database && ((Database)df).isKeyword(strResult))
			{
				// A keyword gets a trailing underscore. When the keyword already fills maxLength,
				// its last character is dropped first so the length limit still holds.
				if (strResult.Length == maxLength)
				{
					strResult = strResult.Substring(0, strResult.Length - 1);
				}
				strResult = strResult + "_";
			}
			// Numbered suffixes start at 2, so a second "orders" becomes "orders_2", then
			// "orders_3". The base is cut so that base + "_" + number still fits maxLength, and
			// the cut base is kept for later rounds.
			int iModifier = 2;
			while (HasAlias(strResult))
			{
				int i3 = iModifier;
				iModifier++;
				string ending = i3.ToString(System.Globalization.CultureInfo.InvariantCulture);
				// This only fails when the number alone is longer than the allowed alias length,
				// since no base would then fit.
				if (ending.Length > maxLength)
				{
					throw new java.lang.IllegalStateException("can not find the alias name for table: modifier=" + ending);
				}
				if (strFinal.Length + 1 + ending.Length > maxLength)
				{
					strFinal = strFinal.Substring(0, maxLength - 1 - ending.Length);
				}
				strResult = strFinal + "_" + ending;
			}
			return strResult;
		}

		/// <summary>Defines a join between two tables.</summary>
		/// <remarks>Defines a join between two tables.</remarks>
		/// <param name="fromTableSource">the source tableSource.</param>
		/// <param name="fromColumn">the source field of the source table.</param>
		/// <param name="toTableSource">the target tableSource.</param>
		/// <param name="toColumn">the target field of the target table.</param>
		/// <param name="joinType">
		/// the type of the join. can be
		/// <see cref="JOINTYPE_FULL_OUTER"/>
		/// ,
		/// <see cref="JOINTYPE_INNER"/>
		/// or
		/// <see cref="JOINTYPE_LEFT_OUTER"/>
		/// </param>
		/// <param name="linkType">
		/// the type of the link such as equals, greater than or
		/// similar.
		/// </param>
		/// <returns>
		/// the join definition.
		/// </returns>
		/// <exception cref="cytanor.report.ReportException">something goes wrong.</exception>
		/// <seealso cref="JOINLINK_EQUALS"/>
		/// <seealso cref="JOINLINK_GREATER_EQUALS_THAN"/>
		/// <seealso cref="JOINLINK_GREATER_THAN"/>
		/// <seealso cref="JOINLINK_LESS_EQUALS_THAN"/>
		/// <seealso cref="JOINLINK_LESS_THAN"/>
		/// <seealso cref="JOINLINK_NOT_EQUALS"/>
		/// <seealso cref="JOINTYPE_FULL_OUTER"/>
		/// <seealso cref="JOINTYPE_INNER"/>
		/// <seealso cref="JOINTYPE_LEFT_OUTER"/>
		public virtual Join addJoin(TableSource fromTableSource, DatabaseField fromColumn
			, TableSource toTableSource, DatabaseField toColumn, int joinType, int linkType)
		{
			switch (joinType)
			{
				case JOINTYPE_INNER:
				case JOINTYPE_RIGHT_OUTER:
				case JOINTYPE_LEFT_OUTER:
				case JOINTYPE_FULL_OUTER:
				{
					break;
				}

				default:
				{
					throw ExceptionFactory.InvalidPropertyException("joinType", joinType, null);
				}
			}
			switch (linkType)
			{
				case JOINLINK_EQUALS:
				case JOINLINK_GREATER_THAN:
				case JOINLINK_GREATER_EQUALS_THAN:
				case JOINLINK_LESS_THAN:
				case JOINLINK_LESS_EQUALS_THAN:
				case JOINLINK_NOT_EQUALS:
				{
					break;
				}

				default:
				{
					throw ExceptionFactory.InvalidPropertyException("linkType", linkType, null);
				}
			}
			// Both columns must belong to their own table sources, and a table cannot be joined to
			// itself. Checks are by reference.
			if (fromTableSource != null && toTableSource != null && fromTableSource != toTableSource
				 && fromColumn != null && toColumn != null && fromColumn.tableSource == fromTableSource
				 && toColumn.tableSource == toTableSource)
			{
				// A join already defined between the same ordered pair of sources gets the extra
				// condition instead of a second Join. Its type is overwritten with the new
				// joinType, and an identical field pair is rejected.
				for (int i = 0; i < GetJoins().size(); i++)
				{
					Join j = (Join)GetJoins().get(i);
					if (j.getSourceTableSource() == fromTableSource && j.getTargetTableSource() == toTableSource)
					{
						DatabaseField[] sources = j.getConditionSourceFields();
						DatabaseField[] targets = j.getConditionTargetFields();
						for (int k = 0; k < sources.Length; k++)
						{
							if (sources[k] == fromColumn && targets[k] == toColumn)
							{
								throw ExceptionFactory.JoinAlreadyExistsException(fromColumn.getName(), toColumn.getName(), null);
							}
						}
						j.addCondition(fromColumn, toColumn, linkType);
						j.setJoinType(joinType);
						return j;
					}
				}
				Join full = new Join(GetRenderer(), joinType, fromTableSource, toTableSource);
				full.addCondition(fromColumn, toColumn, linkType);
				GetJoins().add(full);
				return full;
			}
			object[] args = new object[] { string.Empty + fromColumn + "->" + toColumn };
			throw ReportExceptionFactory.createReportException(ReportErrorCode.JOIN_NOT_VALID, args);
		}

		/// <summary>
		/// Unknown join types are written as "inn". ParseJoinType reads unknown text back as inner,
		/// so a round trip always gives a valid type.
		/// </summary>
		private static string JoinTypeToString(int i)
		{
			switch (i)
			{
				case JOINTYPE_INNER:
				{
					return "inn";
				}

				case JOINTYPE_FULL_OUTER:
				{
					return "foj";
				}

				case JOINTYPE_LEFT_OUTER:
				{
					return "loj";
				}

				case JOINTYPE_RIGHT_OUTER:
				{
					return "roj";
				}

				default:
				{
					return "inn";
				}
			}
		}

		/// <summary>
		/// Unknown link types are written as "eq". ParseLinkType is case-sensitive and reads
		/// unknown text as equals.
		/// </summary>
		private static string LinkTypeToString(int i)
		{
			switch (i)
			{
				case JOINLINK_EQUALS:
				{
					return "eq";
				}

				case JOINLINK_GREATER_EQUALS_THAN:
				{
					return "ge";
				}

				case JOINLINK_GREATER_THAN:
				{
					return "gt";
				}

				case JOINLINK_LESS_EQUALS_THAN:
				{
					return "le";
				}

				case JOINLINK_LESS_THAN:
				{
					return "lt";
				}

				case JOINLINK_NOT_EQUALS:
				{
					return "ne";
				}

				default:
				{
					return "eq";
				}
			}
		}

		/// <summary>Forces an execution of the current QueryEngine.</summary>
		/// <remarks>Forces an execution of the current QueryEngine.</remarks>
		/// <exception cref="cytanor.report.ReportException">something goes wrong</exception>
		internal void LoadReportData()
		{
			Datasource d = getDatasource(0);
			try
			{
				java.sql.Connection connection = d.getConnection();
				try
				{
					DataFactory df = d.getDataFactory();
					string dsName = d.getDataSourceConfigurationName();
					// A subreport fetches through the renderer's fetcher only when its data is not
					// kept per instance. Subquery processing is turned on just for that fetch. A
					// main report loads through DatabaseUtils.
					if (!renderer.IsMainReport())
					{
						if (!df.getReportDataPerInstance())
						{
							DataFetcher fetchEngine = GetRenderer().GetDatabaseFetch();
							fetchEngine.SetProcessSubqueries(true);
							fetchEngine.FetchData();
							fetchEngine.SetProcessSubqueries(false);
							GetRenderer().GetDataSource().SetFormulaFilterEnabled(true);
						}
					}
					else
					{
						DatabaseUtils.getReportData(df, renderer.getEngine(), dsName);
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
			catch (java.sql.SQLException e)
			{
				throw ReportExceptionFactory.createReportExceptionWithCause(e);
			}
		}

		/// <summary>
		/// Null is returned instead of an exception when the alias is unknown.
		/// </summary>
		public virtual string[] getColumnNames(string alias)
		{
			try
			{
				TableSource tableSource = getTablesource(alias);
				string[] colNames = new string[tableSource.getColumnCount()];
				for (int i = 0; i < colNames.Length; i++)
				{
					colNames[i] = tableSource.getColumnName(i);
				}
				return colNames;
			}
			catch (ReportException)
			{
				return null;
			}
		}

		public virtual string[] getSqlAliasNames()
		{
			StringList sqlAliases = new StringList();
			for (int i = 0; i < dataSources.size(); i++)
			{
				Datasource current = (Datasource)dataSources.get(i);
				for (int j = 0; j < current.getTableSourceCount(); j++)
				{
					sqlAliases.addElement(current.getTableSource(j).getAlias());
				}
			}
			return sqlAliases.toArray();
		}

		public virtual void removeJoin(TableSource fromTableSource, DatabaseField fromColumn
			, TableSource toTableSource, DatabaseField toColumn)
		{
			if (GetJoins() != null)
			{
				if (fromTableSource == null)
				{
					throw ExceptionFactory.InvalidArgumentException(null, "fromTableSource", null);
				}
				if (toTableSource == null)
				{
					throw ExceptionFactory.InvalidArgumentException(null, "toTableSource", null);
				}
				if (fromTableSource == toTableSource)
				{
					throw ExceptionFactory.InvalidArgumentException("is same as fromTableSource", "toTableSource", null);
				}
				if (fromColumn == null)
				{
					throw ExceptionFactory.InvalidArgumentException(null, "fromColumn", null);
				}
				if (toColumn == null)
				{
					throw ExceptionFactory.InvalidArgumentException(null, "toColumn", null);
				}
				if (fromColumn.tableSource != fromTableSource)
				{
					throw ExceptionFactory.InvalidArgumentException("is not fromTableSource", "fromColumn", null);
				}
				if (toColumn.tableSource != toTableSource)
				{
					throw ExceptionFactory.InvalidArgumentException("is not toTableSource", "toColumn", null);
				}
				for (int i = 0; i < GetJoins().size(); i++)
				{
					Join join = (Join)GetJoins().get(i);
					if (join.getSourceTableSource() == fromTableSource && join.getTargetTableSource
						() == toTableSource)
					{
						DatabaseField[] sources = join.getConditionSourceFields();
						DatabaseField[] targets = join.getConditionTargetFields();
						for (int j = 0; j < sources.Length; j++)
						{
							if (sources[j] == fromColumn && targets[j] == toColumn)
							{
								// Removing the last condition removes the whole Join. A call that
								// matches nothing does nothing and does not fail.
								if (sources.Length == 1)
								{
									GetJoins().remove(i);
								}
								else
								{
									join.removeCondition(j);
								}
								return;
							}
						}
					}
				}
			}
		}

		/// <exception cref="cytanor.report.ReportException"/>
		public virtual void removeSqlSource(string alias)
		{
			if (HasAlias(alias))
			{
				RemoveTableSourceByAlias(alias);
			}
			else
			{
				object[] args = new object[] { alias };
				throw ReportExceptionFactory.createReportException(ReportErrorCode.SQLSOURCE_NO_ALIAS, args);
			}
		}

		internal virtual void SetMaxRows(int i)
		{
			maxRows = i;
		}

		internal virtual void SetSavePasswordInternal(bool b)
		{
			savePassword = b;
		}

		/// <returns>the state of the save password flag.</returns>
		public virtual bool isSavePassword()
		{
			return savePassword;
		}

		/// <summary>
		/// Returns the database identifiers of all table sources.
		/// </summary>
		/// <remarks>
		/// Returns the database identifiers of all table sources.
		/// </remarks>
		/// <returns>the database identifiers of all table sources.</returns>
		public virtual string[] getSqlSourcesView()
		{
			StringList sqlSources = new StringList();
			for (int i = 0; i < dataSources.size(); i++)
			{
				Datasource current = (Datasource)dataSources.get(i);
				for (int j = 0; j < current.getTableSourceCount(); j++)
				{
					sqlSources.addElement(current.getTableSource(j).getDatabaseIdentifier());
				}
			}
			return sqlSources.toArray();
		}

		/// <summary>
		/// Specifies if all of the tables have a join to an other table.
		/// </summary>
		/// <remarks>
		/// Specifies if all of the tables have a join to an other table.
		/// </remarks>
		/// <returns>if all of the tables have a join to an other table.</returns>
		public virtual bool areAllTablesJoined()
		{
			try
			{
				// No data sources and a single table both count as joined.
				if (getDatasourceCount() == 0)
				{
					return true;
				}
				int sqlAliasCount = GetTableSourceCount();
				//only one table so OK
				if (sqlAliasCount == 1)
				{
					return true;
				}
				// Every table is joined when counting the trees over the join graph gives the
				// table count. Errors count as joined.
				return new DataFetcher(renderer).CountRootTrees() == sqlAliasCount;
			}
			catch (ReportException d)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(d);
				}
				return true;
			}
		}

		/// <summary>Returns if the joins contain a cycle.</summary>
		/// <remarks>Returns if the joins contain a cycle.</remarks>
		/// <returns>if the joins contain a cycle.</returns>
		public virtual bool joinsContainCycle()
		{
			// With fewer than three tables or three joins no cycle is possible, so the graph is
			// not built.
			if (GetTableSourceCount() < 3 || GetJoins().size() < 3)
			{
				//2 joined sql's have no cycle for sure
				return false;
			}
			JoinGraph g = new JoinGraph(this);
			return CycleDetector.containsUnidirectionalCycle(g);
		}

		public virtual int getSqlAliasCount()
		{
			return GetTableSourceCount();
		}

		/// <summary>
		/// Null is returned instead of an exception when the alias is unknown.
		/// </summary>
		public virtual int[] getColumnTypes(string alias)
		{
			try
			{
				TableSource tableSource = getTablesource(alias);
				int[] colTypes = new int[tableSource.getColumnCount()];
				for (int i = 0; i < colTypes.Length; i++)
				{
					colTypes[i] = tableSource.getColumnType(i);
				}
				return colTypes;
			}
			catch (ReportException)
			{
				return null;
			}
		}

		/// <summary>Defines a join between two tables.</summary>
		/// <remarks>Defines a join between two tables.</remarks>
		/// <param name="fromTableAlias">the alias name of the source table.</param>
		/// <param name="fromColumn">the column name of the source table.</param>
		/// <param name="toTableAlias">the alias name of the target table.</param>
		/// <param name="toColumn">the column name of the target table.</param>
		/// <param name="joinType">
		/// the type of the join. can be
		/// <see cref="JOINTYPE_FULL_OUTER"/>
		/// ,
		/// <see cref="JOINTYPE_INNER"/>
		/// or
		/// <see cref="JOINTYPE_LEFT_OUTER"/>
		/// </param>
		/// <param name="linkType">
		/// the type of the link such as equals, greater than or
		/// similar.
		/// </param>
		/// <returns>
		/// the join definition.
		/// </returns>
		/// <exception cref="cytanor.report.ReportException">something goes wrong.</exception>
		/// <seealso cref="JOINLINK_EQUALS"/>
		/// <seealso cref="JOINLINK_GREATER_EQUALS_THAN"/>
		/// <seealso cref="JOINLINK_GREATER_THAN"/>
		/// <seealso cref="JOINLINK_LESS_EQUALS_THAN"/>
		/// <seealso cref="JOINLINK_LESS_THAN"/>
		/// <seealso cref="JOINLINK_NOT_EQUALS"/>
		/// <seealso cref="JOINTYPE_FULL_OUTER"/>
		/// <seealso cref="JOINTYPE_INNER"/>
		/// <seealso cref="JOINTYPE_LEFT_OUTER"/>
		public virtual Join addJoin(string fromTableAlias, string fromColumn
			, string toTableAlias, string toColumn, int joinType, int linkType)
		{
			// Alias comparison here is case-sensitive, but getTablesource may still match without
			// regard to case.
			if (fromTableAlias != null && fromTableAlias.Length > 0 && toTableAlias != null && toTableAlias.Length > 0
				 && fromColumn != null && fromColumn.Length > 0 && toColumn != null && toColumn.Length > 0
				 && !fromTableAlias.Equals(toTableAlias))
			{
				TableSource fromTS = getTablesource(fromTableAlias);
				DatabaseField fromField = fromTS.getDatabaseField(fromColumn);
				TableSource toTS = getTablesource(toTableAlias);
				DatabaseField toField = toTS.getDatabaseField(toColumn);
				return addJoin(fromTS, fromField, toTS, toField, joinType, linkType);
			}
			object[] args = new object[] { fromTableAlias + "." + fromColumn + "->" + toTableAlias
				+ "." + toColumn };
			throw ReportExceptionFactory.createReportException(ReportErrorCode.JOIN_NOT_VALID, args);
		}

		/// <summary>Removes a join between two tables.</summary>
		/// <remarks>Removes a join between two tables.</remarks>
		/// <param name="fromTableAlias">the alias name of the source table.</param>
		/// <param name="fromColumn">the column name of the source table.</param>
		/// <param name="toTableAlias">the alias name of the target table.</param>
		/// <param name="toColumn">the column name of the target table.</param>
		/// <exception cref="cytanor.report.ReportException">something goes wrong.</exception>
		public virtual void removeJoin(string fromTableAlias, string fromColumn, string toTableAlias
			, string toColumn)
		{
			if (fromTableAlias != null && fromTableAlias.Length > 0 && toTableAlias != null && toTableAlias.Length > 0
				 && fromColumn != null && fromColumn.Length > 0 && toColumn != null && toColumn.Length > 0
				 && !fromTableAlias.Equals(toTableAlias))
			{
				TableSource fromTS = getTablesource(fromTableAlias);
				DatabaseField fromField = fromTS.getDatabaseField(fromColumn);
				TableSource toTS = getTablesource(toTableAlias);
				DatabaseField toField = toTS.getDatabaseField(toColumn);
				removeJoin(fromTS, fromField, toTS, toField);
			}
			else
			{
				object[] args = new object[] { fromTableAlias + "." + fromColumn + "->" + toTableAlias
					+ "." + toColumn };
				throw ReportExceptionFactory.createReportException(ReportErrorCode.JOIN_NOT_VALID, args);
			}
		}

		/// <returns>A Vector with the Strings representing the joins.</returns>
		public virtual java.util.Vector getJoinsView()
		{
			StringList joinStrings = new StringList();
			if (GetJoins() != null)
			{
				for (int i = 0; i < GetJoins().size(); i++)
				{
					Join j = (Join)GetJoins().get(i);
					for (int k = 0; k < j.getConditionCount(); k++)
					{
						joinStrings.addElement(j.getSourceAlias() + "." + j.getConditionSourceColumn(k) + " "
							 + GetLinkOperator(j, k) + " " + j.getTargetAlias() + "." + j.getConditionTargetColumn(k));
					}
				}
			}
			return joinStrings.toVector();
		}

		internal void WriteXml(java.io.PrintWriter pw, int i)
		{
			string strIndent = BaseUtils.getIndent(i);
			++i;
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			// Data source XML is written before the Database element, one indent level deeper.
			for (int j = 0; j < dataSources.size(); j++)
			{
				((Datasource)dataSources.get(j)).WriteXml(sb, i);
			}
			sb.append(strIndent + "<Database>\n");
			AppendJoinsXml(i, strIndent, sb);
			--i;
			string strIndent1 = BaseUtils.getIndent(i);
			sb.append(strIndent1 + "</Database>\n");
			pw.print(sb);
		}

		internal void LoadFromProperties(java.util.Properties pp, ReportParser parser
			, int prgMajorVersion, int prgMinorVersion)
		{
			// Only files from program version 5.3 or earlier carry data source settings in
			// properties. Newer ones return at once.
			if (prgMajorVersion > 5 || (prgMajorVersion == 5 && prgMinorVersion > 3))
			{
				return;
			}
			string defStr = string.Empty;
			// read datasource from legacy properties
			string host = pp.getProperty("host", defStr);
			string catalog = pp.getProperty("catalog", defStr);
			string user = pp.getProperty("user", defStr);
			string password = pp.getProperty("password", defStr);
			// A stored password turns on savePassword before it is decrypted. A decryption error
			// is recorded on the parser, and the still-encrypted value goes on to the connection.
			if (password != null && password.Length != 0)
			{
				savePassword = true;
				try
				{
					password = cytanor.lib.util.Encryption.decrypt(password);
				}
				catch (java.lang.Exception rex)
				{
					parser.AddError(rex);
				}
			}
			string schema = pp.getProperty("schema", null);
			string dll = pp.getProperty("dll", defStr);
			parser.ReadIntProperty(pp, "type", 0);
			try
			{
				// Do not create a data source in case of default one
				if (prgMajorVersion == 5 && prgMinorVersion == 3 && ReferenceEquals(dll, defStr) && ReferenceEquals(host, defStr))
				{
					return;
				}
				AddDatasourceWithConnection(dll, host, schema, catalog, user, password);
			}
			catch (ReportException)
			{
			}
		}

		/// <summary>
		/// Returns the column names of all table sources.
		/// </summary>
		/// <remarks>
		/// Returns the column names of all table sources.
		/// </remarks>
		/// <returns>all the columns defined for the table sources.</returns>
		public virtual string[] getAllAvailableColumns()
		{
			StringList returner = new StringList();
			string[] sq = getSqlAliasNames();
			for (int i = 0; i < sq.Length; i++)
			{
				// This relies on every listed alias being found by getColumnNames, which returns
				// null when it is not.
				string[] dummy = getColumnNames(sq[i]);
				for (int j = 0; j < dummy.Length; j++)
				{
					returner.addElement(dummy[j]);
				}
			}
			return returner.toArray();
		}

		internal static int ParseLinkType(string comp)
		{
			if (comp.Equals("eq"))
			{
				return JOINLINK_EQUALS;
			}
			if (comp.Equals("gt"))
			{
				return JOINLINK_GREATER_THAN;
			}
			if (comp.Equals("ge"))
			{
				return JOINLINK_GREATER_EQUALS_THAN;
			}
			if (comp.Equals("lt"))
			{
				return JOINLINK_LESS_THAN;
			}
			if (comp.Equals("le"))
			{
				return JOINLINK_LESS_EQUALS_THAN;
			}
			if (comp.Equals("ne"))
			{
				return JOINLINK_NOT_EQUALS;
			}
			return JOINLINK_EQUALS;
		}

		/// <summary>Removes a Datasource.</summary>
		/// <remarks>Removes a Datasource. If not tables defined, only.</remarks>
		/// <param name="ds">the Datasource to remove</param>
		/// <exception cref="cytanor.report.ReportException">is a field of the datasource in use or datasource has table sources.
		/// 	</exception>
		public virtual void removeDatasource(Datasource ds)
		{
			Fields fds = renderer.getEngine().getFields();
			for (int i = 0; i < fds.getSQLExpressionFieldsCount(); i++)
			{
				SQLField f = fds.getSQLExpressionField(i);
				if (f.getDatasource() == ds && f.isUsed())
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.DATASOURCE_USE_BY_FIELD, new object[0]);
				}
			}
			// Removal is refused while any used SQL expression field points at this data source,
			// or while it still has table sources.
			if (ds.getTableSourceCount() == 0)
			{
				dataSources.remove(ds);
			}
			else
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.DATASOURCE_DELETE_NOT_EMPTY, new object[0]);
			}
		}

		/// <summary>
		/// Returns the <see cref="TableSource"/> with the passed alias name or creates a new one
		/// without a datasource.
		/// </summary>
		/// <param name="aDatabaseIdentifier">the database identifier of a new TableSource.</param>
		/// <param name="anAliasName">the alias name of the TableSource.</param>
		/// <returns>the found or the new TableSource.</returns>
		[Obsolete]
		internal virtual TableSource createTableSource(string aDatabaseIdentifier, string anAliasName)
		{
			try
			{
				// An alias that already exists returns that source. Otherwise a new source is made
				// that is attached to no data source and is never added to the list.
				if (HasAlias(anAliasName))
				{
					// if we found one, life is easy
					return getTablesource(anAliasName);
				}
			}
			catch (ReportException)
			{
			}
			TableSource createdTableSource = new TableSource(GetRenderer().getEngine(), null);
			createdTableSource.SetDatabaseIdentifier(aDatabaseIdentifier);
			createdTableSource.SetAlias(anAliasName);
			return createdTableSource;
		}

		internal virtual int GetExecutionDepth()
		{
			return executionDepth;
		}

		[Serializable]
		internal sealed class DataAvailability : java.lang.Enum
		{
			public static DataAvailability Full;

			public static DataAvailability Partial;

			public static DataAvailability Cannot;

			public static DataAvailability Empty;

			private static DataAvailability[] allValues;

			private DataAvailability(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static DataAvailability[] values()
			{
				// A copy is returned so callers cannot change the shared array.
				return (DataAvailability[])allValues.Clone();
			}

			public static DataAvailability valueOf(string name)
			{
				foreach (DataAvailability value in allValues)
				{
					if (value.name().Equals(name))
					{
						return value;
					}
				}
				throw new java.lang.IllegalArgumentException("No enum constant " + name);
			}

			static DataAvailability()
			{
				Full = new DataAvailability("full", 0);
				Partial = new DataAvailability("partial", 1);
				Cannot = new DataAvailability("cannot", 2);
				Empty = new DataAvailability("empty", 3);
				allValues = new DataAvailability[] { Full, Partial, Cannot, Empty };
			}
		}

		internal class JoinGraph : java.lang.Object, CycleDetector.Graph
		{
			internal DatabaseTables tables;

			internal JoinGraph(DatabaseTables tables)
			{
				this.tables = tables;
			}

			public virtual TableSource GetSourceTableSource(Join j)
			{
				return j.getSourceTableSource();
			}

			public virtual TableSource GetTargetTableSource(Join j)
			{
				return j.getTargetTableSource();
			}

			/// <summary>
			/// Only left and right outer joins count as one-way edges for cycle detection. Inner
			/// and full outer joins count as two-way edges.
			/// </summary>
			public virtual bool IsOuterJoin(Join j)
			{
				return j.getJoinType() == JOINTYPE_LEFT_OUTER || j.getJoinType() == JOINTYPE_RIGHT_OUTER;
			}

			public virtual java.util.List getAllEdges()
			{
				return tables.GetJoins();
			}

			public virtual bool isUnidirectional(object obj)
			{
				return IsOuterJoin((Join)obj);
			}

			public virtual object getTargetNode(object obj)
			{
				return GetTargetTableSource((Join)obj);
			}

			public virtual object getSourceNode(object obj)
			{
				return GetSourceTableSource((Join)obj);
			}
		}
	}
}
