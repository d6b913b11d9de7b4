/*
 * Acts as the base JDBC SQL dialect for report data sources. It builds ODBC escape-syntax
 * expressions such as {fn CONVERT ...} and {fn RIGHT ...}, and it quotes identifiers using the
 * configured quote string together with two keyword lists: a static SQL-92 list and a per-instance
 * driver list. It reads database metadata (tables, procedures, procedure columns, column types) to
 * decide whether a source is a table, a view or a procedure, and stores the answer in a static
 * cache that every instance shares. FillColumns maps result-set columns onto report fields and
 * sets up the row processor. Each metadata method opens its own connection and closes it through
 * CloseResource, which attaches a close failure to the error already being thrown instead of
 * hiding that error.
 */
using System;

namespace cytanor.report
{
	/// <summary>
	/// The SQL-building methods read options from getConfiguration(), and getSqlSyntax returns this
	/// same object, so a subclass changes the dialect by overriding members such as getAddOp,
	/// isCursor or the convert methods.
	/// </summary>
	[Serializable]
	public class Database : global::cytanor.report.database.JdbcData, global::cytanor.report.database.sql.SqlSyntax, global::java.io.Serializable.__Interface
	{
		
		/// <summary>
		/// The body is empty, but calling it still runs the static constructor first, because C#
		/// runs an explicit static constructor before any static member is used; that builds the
		/// keyword list and the metadata cache.
		/// </summary>
		public static void EnsureLoaded()
		{
		}
		
		/// <summary>
		/// Wraps the expression in an ODBC CONVERT to SQL_TIME, so "x" becomes "{fn
		/// CONVERT(x,SQL_TIME)}". Both convertToTime overloads use it.
		/// </summary>
		private string WrapConvertTime(string str)
		{
			return new global::java.lang.StringBuilder().append("{fn CONVERT(").append(str).append(",SQL_TIME)}").toString();
		}
		
		/// <summary>
		/// Wraps the expression in an ODBC CONVERT to the date type in the same shape as
		/// WrapConvertTime. convertToDate uses it for a single expression and for a year/month/day
		/// concatenation.
		/// </summary>
		private string WrapConvertDate(string str)
		{
			return new global::java.lang.StringBuilder().append("{fn CONVERT(").append(str).append(",SQL_Date)}").toString();
		}
		
		/// <summary>
		/// Fills driverKeywords from the driver's getSQLKeywords list. It returns at once when the
		/// list is non-null, so each instance loads at most once. A null datasource leaves the list
		/// null, and the next call tries again.
		/// </summary>
		internal virtual void LoadDriverKeywords(global::cytanor.report.Datasource d)
		{
			if (driverKeywords != null)
			{
				return ;
			}
			if (d != null)
			{
				// The list is assigned before the connection is opened, so a load that fails or
				// finds no keywords still counts as done and is never retried.
				driverKeywords = new global::java.util.ArrayList();
				// Only ReportException and SQLException are swallowed here, including one raised
				// when CloseResource closes the connection; any other exception propagates to the
				// caller.
				try
				{
					global::java.sql.Connection connection = d.getConnection();
					global::System.Exception primaryError = null;
					try
					{
						if (connection != null)
						{
							global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
							if (metaData != null)
							{
								string sqlKeywords = metaData.getSQLKeywords();
								if (sqlKeywords != null)
								{
									// The keywords arrive as one comma-separated string; each
									// token is lowercased so that isKeyword can compare it against
									// a lowercased identifier.
									global::java.util.StringTokenizer tokenizer = new global::java.util.StringTokenizer(sqlKeywords, ",");
									while (tokenizer.hasMoreElements())
									{
										string keyword = (string)tokenizer.nextElement();
										driverKeywords.add(global::java.lang.String.instancehelper_toLowerCase(keyword));
									}
								}
							}
						}
					}
					catch (global::System.Exception bodyError)
					{
						// Recording the body's error lets CloseResource attach a close failure to
						// it as suppressed, so the close failure does not replace it.
						primaryError = bodyError;
						throw;
					}
					finally
					{
						CloseResource(connection, primaryError);
					}
				}
				catch (global::cytanor.report.ReportException)
				{
				}
				catch (global::java.sql.SQLException)
				{
				}
			}
		}
		
		/// <summary>
		/// Folds the operands from the left: ConcatAll(a, b, c, d) is
		/// sqlConcat(sqlConcat(sqlConcat(a, b), c), d), which gives "a+b+c+d" with the default "+"
		/// operator.
		/// </summary>
		private string ConcatAll(string str1, string str2, params string[] strarr)
		{
			string str3 = this.sqlConcat(str1, str2);
			string[] array = strarr;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				string str4 = array[i];
				str3 = this.sqlConcat(str3, str4);
			}
			return str3;
		}
		
		/// <summary>
		/// Writes driver and/or database name and version at info level and does nothing when info
		/// logging is off. The two flags choose which of the two lines are produced.
		/// </summary>
		internal static void LogDriverInfo(global::java.sql.DatabaseMetaData dmd, bool logDriver, bool logDatabase)
		{
			if (BaseUtils.isInfo())
			{
				string text = "unknown driver name";
				string text2 = "unknown driver version";
				string text3 = "unknown database product name";
				string text4 = "unknown database product version";
				if (logDriver)
				{
					// Each metadata call is guarded on its own, so a driver that cannot report one
					// value still reports the others. A failed value keeps its "unknown ..."
					// default, and the cause is written only at debug level.
					try
					{
						text = dmd.getDriverName();
					}
					catch (global::System.Exception ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new global::java.lang.StringBuilder().append("DatabaseMetaData did not return info about driver name, caused by: ").append(global::java.lang.Throwable.instancehelper_toString(ex)).toString());
						}
					}
					try
					{
						text2 = dmd.getDriverVersion();
					}
					catch (global::System.Exception ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new global::java.lang.StringBuilder().append("DatabaseMetaData did not return info about driver version, caused by: ").append(global::java.lang.Throwable.instancehelper_toString(ex)).toString());
						}
					}
				}
				if (logDatabase)
				{
					try
					{
						text3 = dmd.getDatabaseProductName();
					}
					catch (global::System.Exception ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new global::java.lang.StringBuilder().append("DatabaseMetaData did not return info about database product name, caused by: ").append(global::java.lang.Throwable.instancehelper_toString(ex)).toString());
						}
					}
					try
					{
						text4 = dmd.getDatabaseProductVersion();
					}
					catch (global::System.Exception ex)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new global::java.lang.StringBuilder().append("DatabaseMetaData did not return info about database product version, caused by: ").append(global::java.lang.Throwable.instancehelper_toString(ex)).toString());
						}
					}
				}
				// The info lines are written after all four lookups, so each line shows either the
				// value the driver returned or its default text.
				if (logDriver)
				{
					BaseUtils.info(new global::java.lang.StringBuilder().append("Driver Info  : ").append(text).append(" , Version: ").append(text2).toString());
				}
				if (logDatabase)
				{
					BaseUtils.info(new global::java.lang.StringBuilder().append("Database Info: ").append(text3).append(" , Version: ").append(text4).toString());
				}
			}
		}
		
		/// <summary>
		/// Turns a string into an SQL string literal by doubling every single quote (char 39) and
		/// adding surrounding quotes. For example, it's becomes 'it''s', and an empty string
		/// becomes ''.
		/// </summary>
		public virtual string convertStringToSQLSyntax(string s, bool isFunctionParam)
		{
			int num = global::java.lang.String.instancehelper_indexOf(s, 39);
			if (num >= 0)
			{
				int num2 = 0;
				char[] array = new char[global::java.lang.String.instancehelper_length(s)];
				global::java.lang.String.instancehelper_getChars(s, 0, global::java.lang.String.instancehelper_length(s), array, 0);
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(array.Length + 16);
				do
				{
					// Copies the text from the previous cut up to and including the current quote.
					stringBuilder.append(array, num2, num - num2 + 1);
					// The next copy starts at the quote itself rather than after it, so the quote
					// is written a second time; this is what doubles it. For "it's": the first
					// pass writes "it'", and the tail then writes "'s".
					num2 = num;
					num = global::java.lang.String.instancehelper_indexOf(s, 39, num2 + 1);
				}
				while (num >= 0);
				// Writes the rest of the text starting at the last quote, which adds the second
				// copy of that quote along with the characters after it.
				if (num2 < array.Length)
				{
					stringBuilder.append(array, num2, array.Length - num2);
				}
				s = stringBuilder.toString();
			}
			return new global::java.lang.StringBuilder().append("'").append(s).append('\'').toString();
		}
		
		/// <summary>
		/// Builds SQL that left-pads an expression with zeros to width i: it prefixes i zeros and
		/// keeps the rightmost i characters. ZeroPad(m, 2) gives {fn RIGHT( {fn CONCAT( '00' , m )
		/// }, 2) }, so a value of 7 becomes "007" and then "07".
		/// </summary>
		private string ZeroPad(string str, int i)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			for (int i2 = 0; i2 < i; i2++)
			{
				stringBuilder.append('0');
			}
			return new global::java.lang.StringBuilder().append("{fn RIGHT( {fn CONCAT( ").append(this.convertStringToSQLSyntax(stringBuilder.toString(), true)).append(" , ").append(str).append(" ) }, ").append(i).append(") }").toString();
		}
		
		/// <summary>
		/// The concatenation operator used by sqlConcat and therefore by every date and time
		/// builder; a dialect can override it.
		/// </summary>
		public virtual string getAddOp()
		{
			return "+";
		}
		
		/// <summary>
		/// Passes straight to the base class; it is kept as a point where a dialect can change how
		/// a result column is named.
		/// </summary>
		protected internal override string getColumnName(string colName, string alias, int driverVersion, global::cytanor.report.TableSource ts, int colIdx)
		{
			return base.getColumnName(colName, alias, driverVersion, ts, colIdx);
		}
		
		/// <summary>
		/// Reads the parameter and column metadata of a procedure on a connection of its own. A
		/// null datasource, connection or metadata object, or a failed metadata call, gives an
		/// empty procedure-columns result instead of an exception.
		/// </summary>
		protected internal override global::java.sql.ResultSet getProcedureColumns(global::cytanor.report.Datasource ds, string catalog, string schema, string procedure)
		{
			global::java.sql.Connection connection = ds == null ? null : ds.getConnection();
			global::System.Exception primaryError = null;
			try
			{
				if (connection != null)
				{
					global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
					if (metaData != null)
					{
						try
						{
							// The return value is built inside the try block, so it is wrapped in
							// a ListResultSet before the finally block closes the connection.
							return new global::cytanor.report.database.ListResultSet(metaData.getProcedureColumns(catalog, schema, procedure, null));
						}
						catch (global::System.Exception metaDataError)
						{
							// The failure is only printed; execution then falls through to the
							// empty result below.
							BaseUtils.printStackTrace(metaDataError);
						}
					}
				}
			}
			catch (global::System.Exception bodyError)
			{
				primaryError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(connection, primaryError);
			}
			return global::cytanor.report.DatabaseMetaDataFactory.BuildProcedureColumns(null, new string[0], new int[0], new int[0]);
		}
		
		/// <summary>
		/// Quotes a possibly dotted name. Each dot-separated part is quoted only when needQuote
		/// asks for it, unless escapeEverything is set. Driver keywords are loaded first so that
		/// isKeyword can take them into account.
		/// </summary>
		protected internal virtual string getSqlIdentifier(global::cytanor.report.Datasource ds, string identifier, bool escapeEverything)
		{
			int num = escapeEverything ? 1 : 0;
			this.LoadDriverKeywords(ds);
			int num2 = 0;
			string identifierQuoteString = this.getConfiguration().getIdentifierQuoteString();
			// A null, empty or single-space quote string means no quoting at all; the identifier
			// is returned unchanged even when escapeEverything is set.
			if (identifierQuoteString == null || global::java.lang.String.instancehelper_length(identifierQuoteString) == 0 || global::java.lang.String.instancehelper_equals(identifierQuoteString, " "))
			{
				return identifier;
			}
			if (num != 0)
			{
				// With escapeEverything the whole string is wrapped once, dots included, so a.b
				// becomes "a.b" rather than "a"."b".
				return new global::java.lang.StringBuilder().append(identifierQuoteString).append(identifier).append(identifierQuoteString).toString();
			}
			int num3 = global::java.lang.String.instancehelper_length(identifier);
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(num3 * 2);
			int num4;
			do
			{
				// Trace for dbo.order with quote ": the part "dbo" needs no quote and is followed
				// by '.'. The part "order" is an SQL-92 keyword and gets quoted, giving
				// dbo."order".
				num4 = global::java.lang.String.instancehelper_indexOf(identifier, 46, num2);
				string text;
				if (num4 != -1)
				{
					text = global::java.lang.String.instancehelper_substring(identifier, num2, num4);
				}
				else
				{
					text = global::java.lang.String.instancehelper_substring(identifier, num2);
				}
				bool flag = this.needQuote(text);
				if (flag)
				{
					stringBuilder.append(identifierQuoteString);
				}
				if (num4 != -1)
				{
					stringBuilder.append(text);
					if (flag)
					{
						stringBuilder.append(identifierQuoteString);
					}
					// Two dots in a row mean an empty middle part, which getSourceNameWithChange
					// produces when there is a catalog but no schema. Both dots are written
					// together, and the scan resumes after them.
					if (num3 > num4 + 1 && global::java.lang.String.instancehelper_charAt(identifier, num4 + 1) == '.')
					{
						stringBuilder.append("..");
						num2 = num4 + 2;
						// In a do-while loop, continue jumps to the condition; num4 is not -1
						// there, so the loop goes on with num2 already past both dots.
						continue;
					}
					stringBuilder.append('.');
				}
				else
				{
					stringBuilder.append(text);
					if (flag)
					{
						stringBuilder.append(identifierQuoteString);
					}
				}
				num2 = num4 + 1;
			}
			while (num4 != -1);
			return stringBuilder.toString();
		}
		
		/// <summary>
		/// The object acts as its own SqlSyntax, so overrides in a subclass are what the query
		/// builder sees.
		/// </summary>
		public override global::cytanor.report.database.sql.SqlSyntax getSqlSyntax()
		{
			return this;
		}
		
		/// <summary>
		/// ResetStatics clears static builder state before each new builder is made. The builder
		/// receives the current formulaTreeCache, which fetchData may have replaced.
		/// </summary>
		internal virtual global::cytanor.report.SqlSelectBuilder CreateQueryBuilder()
		{
			global::cytanor.report.SqlSelectBuilder.ResetStatics();
			return new global::cytanor.report.SqlSelectBuilder(this.getConfiguration(), this.getSqlSyntax(), this.formulaTreeCache);
		}
		
		/// <summary>
		/// formulaTreeCache is NonSerialized, so both the constructor and readObject call this
		/// method to recreate it.
		/// </summary>
		protected internal virtual void initTransient()
		{
			this.formulaTreeCache = new global::cytanor.report.database.fetch.FormulaTreeCache();
		}
		
		/// <summary>
		/// The base dialect treats no SQL type as a cursor; scanSourceTypeParameter stores this
		/// answer with each parameter.
		/// </summary>
		public virtual bool isCursor(int sqlType)
		{
			return false;
		}
		
		/// <summary>
		/// Compares in lowercase against the static SQL-92 list and then against the driver list,
		/// which stays null, and is skipped, until LoadDriverKeywords has filled it.
		/// </summary>
		protected internal virtual bool isKeyword(string identifier)
		{
			return keywords.contains(global::java.lang.String.instancehelper_toLowerCase(identifier)) || (driverKeywords != null && driverKeywords.contains(global::java.lang.String.instancehelper_toLowerCase(identifier)));
		}
		
		/// <summary>
		/// Returns true when an identifier part must be quoted. That is the case when the
		/// configuration quotes everything, when the part is a keyword, when it contains one of the
		/// listed special characters, or when it starts with a digit.
		/// </summary>
		protected internal virtual bool needQuote(string identifier)
		{
			if (this.getConfiguration().isUseQuoteLowerCase())
			{
				return true;
			}
			if (this.isKeyword(identifier))
			{
				return true;
			}
			// Scans from the last character to the first. A digit counts only at index 0, so
			// 2020sales needs quoting but sales2020 does not. Characters not listed, such as '_',
			// never force quoting.
			char[] array = global::java.lang.String.instancehelper_toCharArray(identifier);
			int num = array.Length;
			while (num-- > 0)
			{
				char c = array[num];
				switch (c)
				{
					case ' ':
					case '!':
					case '$':
					case '%':
					case '&':
					case '\'':
					case '(':
					case ')':
					case '-':
					case '.':
					case '/':
					case ':':
					case '=':
					case '@':
					case '\\':
					case '^':
					case '`':
					case '{':
					case '}':
					case '~':
					case '\u00B4':
						return true;
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						if (num == 0)
						{
							return true;
						}
						break;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Other methods read the returned array by index as catalog [0], schema [1] and object
		/// name [2].
		/// </summary>
		protected internal virtual string[] parseSourceName(string sqlSource)
		{
			return global::cytanor.report.database.DatabaseUtils.parseSourceName(this.getConfiguration(), sqlSource);
		}
		
		/// <summary>
		/// Clears the list and then adds one entry per row of a getProcedureColumns result. It
		/// returns true when there was at least one row.
		/// </summary>
		protected internal virtual bool scanSourceTypeParameter(global::java.sql.ResultSet rs, global::cytanor.report.ParameterList parameters)
		{
			parameters.clear();
			bool result = false;
			while (rs.next())
			{
				result = true;
				// These are the standard getProcedureColumns column positions: 4 COLUMN_NAME, 5
				// COLUMN_TYPE, 6 DATA_TYPE, 10 SCALE.
				string @string = rs.getString(4);
				int @int = rs.getInt(5);
				int int2 = rs.getInt(6);
				int int3 = rs.getInt(10);
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new global::java.lang.StringBuilder().append("Add parameter name ").append(@string).append(" type ").append(@int).append(" dataType ").append(int2).append(" scale ").append(int3).toString());
				}
				if (@string != null)
				{
					parameters.AddEntry(@string, @int, int2, int3, this.isCursor(int2));
				}
				else
				{
					// When the driver returns no parameter name, this fixed text is used as the
					// name so that the parameter is still recorded.
					parameters.AddEntry("der Treiber hat keinen Namen geliefert", @int, int2, int3, this.isCursor(int2));
				}
			}
			return result;
		}
		
		/// <summary>
		/// The operands are appended as text around getAddOp(), so sqlConcat("a", "b") gives "a+b"
		/// in the base dialect.
		/// </summary>
		public virtual string sqlConcat(object leftOperant, object rightOperant)
		{
			return new global::java.lang.StringBuilder().append(leftOperant).append(this.getAddOp()).append(rightOperant).toString();
		}
		
		/// <summary>
		/// Always true here; scanSourceType skips its metadata scan only when a subclass returns
		/// false.
		/// </summary>
		[global::System.Obsolete]
		public virtual bool useJdbcDriver()
		{
			return true;
		}
		
		/// <summary>Restores a serialized database description; the transient helpers are rebuilt by readObject.</summary>
		[global::IKVM.Attributes.HideFromJava]
		protected Database(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public Database()
		{
			// A null driver list marks the keywords as not yet loaded; the first getSqlIdentifier
			// call that has a datasource loads them.
			this.driverKeywords = null;
			this.formulaTreeCache = new global::cytanor.report.database.fetch.FormulaTreeCache();
			this.placeholderReplacer = new global::cytanor.report.database.sql.PromptPlaceholderReplacer(this);
			this.initTransient();
		}
		
		/// <summary>
		/// Decides whether a table source is a procedure and fills dataTypeScale with its
		/// parameters, using the shared metadata cache when it is enabled. It returns true when the
		/// source is a procedure.
		/// </summary>
		protected internal virtual bool scanSourceType(global::cytanor.report.TableSource ts, global::cytanor.report.ParameterList dataTypeScale, bool useMetaDataCache)
		{
			if (!this.useJdbcDriver())
			{
				return true;
			}
			bool isProcedure = false;
			global::cytanor.report.Datasource datasource = ts.getDatasource();
			string[] names = this.parseSourceName(ts.GetSourceName());
			// The catalog is replaced only when the parsed name has one. The schema is replaced
			// whenever it is unset, even if the name had none.
			if (datasource.IsCatalogUnset() && names[0] != null)
			{
				names[0] = datasource.getCatalog();
			}
			if (datasource.IsSchemaUnset())
			{
				names[1] = datasource.getSchema();
			}
			// Empty parts become null because JDBC metadata reads null as "do not filter" but
			// reads "" as "objects without a catalog or schema".
			if (names[0] != null && global::java.lang.String.instancehelper_length(names[0]) == 0)
			{
				names[0] = null;
			}
			if (names[1] != null && global::java.lang.String.instancehelper_length(names[1]) == 0)
			{
				names[1] = null;
			}
			if (names[2] != null && global::java.lang.String.instancehelper_length(names[2]) == 0)
			{
				names[2] = null;
			}
			if (BaseUtils.isInfo())
			{
				BaseUtils.info(new global::java.lang.StringBuilder().append(names[0]).append(" ").append(names[1]).append(" ").append(names[2]).append("  ").append(global::java.lang.Object.instancehelper_getClass(this)).toString());
			}
			global::cytanor.report.database.metadata.MetadataCacheKey cacheKey = null;
			global::cytanor.report.database.metadata.MetadataOptions cachedOptions = null;
			// The cache key combines the datasource with the three name parts. A hit is used only
			// when the caller allows it; otherwise the source is scanned again.
			if (((global::java.lang.Boolean)MetadataCacheEnabled.get()).booleanValue())
			{
				cacheKey = global::cytanor.report.database.metadata.MetadataCacheKey.Create(ts.getDatasource(), names[0], names[1], names[2]);
				cachedOptions = (global::cytanor.report.database.metadata.MetadataOptions)metadataMap.get(cacheKey);
				if (cachedOptions != null && useMetaDataCache)
				{
					dataTypeScale.load(cachedOptions.GetParameterList());
					return cachedOptions.IsEnabled();
				}
			}
			dataTypeScale.clear();
			global::java.sql.Connection connection = datasource.getConnection();
			global::System.Exception primaryError = null;
			try
			{
				// Without a connection the method returns false at once and stores nothing in the
				// cache.
				if (connection == null)
				{
					return false;
				}
				global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
				global::java.sql.ResultSet tables = null;
				// The value 4 stays when getTables finds no row or fails. TABLE, SYSTEM TABLE, a
				// null type or any other type give 1, and VIEW gives 2. Only the first row is
				// looked at.
				int sourceType = 4;
				try
				{
					tables = metaData.getTables(names[0], names[1], names[2], null);
					if (tables.next())
					{
						string tableType = tables.getString(4);
						if (tableType == null)
						{
							sourceType = 1;
						}
						else if (global::java.lang.String.instancehelper_equals(tableType, "TABLE"))
						{
							sourceType = 1;
						}
						else if (global::java.lang.String.instancehelper_equals(tableType, "VIEW"))
						{
							sourceType = 2;
						}
						else if (global::java.lang.String.instancehelper_equals(tableType, "SYSTEM TABLE"))
						{
							sourceType = 1;
						}
						else
						{
							sourceType = 1;
						}
					}
				}
				catch (global::java.sql.SQLException tablesError)
				{
					BaseUtils.warning(new global::java.lang.StringBuilder().append("metadata get tables failed: ").append(tablesError).toString());
					BaseUtils.printStackTrace(tablesError);
				}
				finally
				{
					try
					{
						// If getTables threw, tables is null, and the exception raised by this
						// call is swallowed by the catch block below.
						tables.close();
					}
					catch (global::System.Exception)
					{
					}
				}
				// Views and names that were not found are checked for procedure parameters; names
				// found as tables skip this step.
				if (sourceType > 1)
				{
					try
					{
						global::java.sql.ResultSet procedureColumns = this.getProcedureColumns(datasource, names[0], names[1], names[2]);
						bool hasParameters = this.scanSourceTypeParameter(procedureColumns, dataTypeScale);
						procedureColumns.close();
						// A name not found as a table counts as a procedure if it has parameter
						// rows; a view counts as one if it has input parameters.
						if (sourceType == 4 && hasParameters || sourceType == 2 && dataTypeScale.getInputCount() > 0)
						{
							isProcedure = true;
							sourceType++;
						}
						else if (!hasParameters && sourceType == 4)
						{
							// A name not found that has no parameter rows can still be a
							// parameterless procedure, so getProcedures is asked whether any row
							// matches.
							try
							{
								global::java.sql.ResultSet procedures = metaData.getProcedures(names[0], names[1], names[2]);
								isProcedure = procedures.next();
								procedures.close();
							}
							catch (global::System.Exception proceduresError)
							{
								BaseUtils.printStackTrace(proceduresError);
							}
						}
					}
					catch (global::System.Exception columnsError)
					{
						// If reading procedure columns fails, a name that was not found is not
						// treated as a procedure.
						if (sourceType == 4)
						{
							isProcedure = false;
						}
						BaseUtils.warning(new global::java.lang.StringBuilder().append("metadata get procedure columns failed: ").append(columnsError).toString());
						BaseUtils.printStackTrace(columnsError);
					}
				}
			}
			catch (global::System.Exception bodyError)
			{
				primaryError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(connection, primaryError);
			}
			// A clone of the parameter list is cached together with the result. When an entry
			// already existed (the case where the cache was bypassed), it is left unchanged.
			if (((global::java.lang.Boolean)MetadataCacheEnabled.get()).booleanValue() && cachedOptions == null)
			{
				global::cytanor.report.database.metadata.MetadataOptions options = new global::cytanor.report.database.metadata.MetadataOptions(isProcedure, dataTypeScale.clone());
				metadataMap.put(cacheKey, options);
			}
			return isProcedure;
		}
		
		/// <summary>
		/// Asks the driver for its identifier quote string and stores it in the datasource's
		/// configuration, then logs driver and database info. The connection is closed even if a
		/// step fails.
		/// </summary>
		protected internal virtual void scanIdentifierQuoteString(global::cytanor.report.Datasource dc)
		{
			global::java.sql.Connection connection = dc.getConnection();
			global::System.Exception primaryError = null;
			try
			{
				global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
				dc.getDataFactory().getConfiguration().setIdentifierQuoteString(metaData.getIdentifierQuoteString(), true);
				LogDriverInfo(metaData, true, true);
			}
			catch (global::System.Exception bodyError)
			{
				primaryError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(connection, primaryError);
			}
		}
		
		/// <summary>
		/// Returns true when a sort field has the same name as df, or when a formula sort field
		/// references df.
		/// </summary>
		internal static bool IsFieldUsed(global::cytanor.report.DatabaseField df, global::cytanor.report.ReportRendererBase u)
		{
			for (int i = 0; i < u.sortFields.Length; i++)
			{
				if (global::java.lang.String.instancehelper_equals(u.sortFields[i].name, df.name))
				{
					return true;
				}
			}
			for (int j = 0; u.sortFields != null && j < u.sortFields.Length; j++)
			{
				global::cytanor.report.SortField sortField = u.sortFields[j];
				if (sortField.getField() is global::cytanor.report.FormulaField)
				{
					// The referenced DatabaseFields are compared by reference below, not by name.
					global::java.util.ArrayList arrayList = global::cytanor.report.ReportRuntimeSupport.FindReferencedObjects((global::cytanor.report.FormulaField)sortField.getField(), global::ikvm.@internal.ClassLiteral<global::cytanor.report.DatabaseField>.Value, false);
					for (int k = 0; k < arrayList.size(); k++)
					{
						if (df == arrayList.get(k))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Finds the report type of a SQL expression. It runs the expression as a one-column SELECT
		/// whose WHERE clause is 1=0, so the query returns no rows and only its metadata is read.
		/// </summary>
		internal int GetColumnType(global::cytanor.report.DatabaseTables dt, global::cytanor.report.Datasource d, string str, global::java.sql.Connection c)
		{
			global::cytanor.report.SqlSelectBuilder builder = this.CreateQueryBuilder();
			builder.WithReportDefinition(dt.GetRenderer()).SetTableSources(d.GetTableSourceList());
			builder.SetJoinSet(global::java.util.Collections.emptySet());
			builder.SetJoins(new global::java.util.ArrayList());
			string text = builder.BuildSelect(str, "1=0", null, null);
			// Prompt placeholders are replaced before the query runs, so the statement that is
			// executed contains no placeholders.
			string text2 = new global::cytanor.report.database.sql.PromptPlaceholderReplacer(this.getSqlSyntax()).replace(global::java.lang.String.instancehelper_toString(text), dt.GetRenderer().getFields());
			global::java.sql.Statement statement = c.createStatement();
			global::System.Exception statementError = null;
			try
			{
				global::java.sql.ResultSet resultSet = global::cytanor.report.database.DatabaseUtils.executeQuery(statement, text2, null);
				global::System.Exception resultSetError = null;
				try
				{
					global::java.sql.ResultSetMetaData metaData = resultSet.getMetaData();
					// The expression must produce exactly one column; otherwise a report exception
					// naming the expression is thrown.
					if (metaData.getColumnCount() != 1)
					{
						throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fqs, new object[]
						{
							str
						});
					}
					return global::cytanor.report.DatabaseTables.mapSqlTypeToCCType(metaData.getColumnType(1));
				}
				catch (global::System.Exception queryError)
				{
					resultSetError = queryError;
					throw;
				}
				finally
				{
					// The result set is closed before the statement, inner resource first, and
					// each close failure is attached to any error already being thrown.
					CloseResource(resultSet, resultSetError);
				}
			}
			catch (global::System.Exception bodyError)
			{
				statementError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(statement, statementError);
			}
		}
		
		/// <summary>
		/// Rebuilds the source name using the datasource's catalog and schema when either is unset,
		/// then quotes it. With a catalog but no schema, [cat, null, orders] becomes "cat..orders",
		/// and getSqlIdentifier keeps the double dot.
		/// </summary>
		protected internal override string getSourceNameWithChange(global::cytanor.report.TableSource ts, bool escapeEverything)
		{
			int num = escapeEverything ? 1 : 0;
			global::cytanor.report.Datasource datasource = ts.getDatasource();
			string text = ts.getDatabaseIdentifier();
			if (datasource.IsSchemaUnset() || datasource.IsCatalogUnset())
			{
				string[] array = this.parseSourceName(text);
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
				if (datasource.IsCatalogUnset() && array[0] != null)
				{
					array[0] = datasource.getCatalog();
				}
				if (datasource.IsSchemaUnset())
				{
					array[1] = datasource.getSchema();
				}
				if (array[0] != null)
				{
					stringBuilder.append(array[0]);
				}
				if (stringBuilder.length() > 0)
				{
					stringBuilder.append('.');
				}
				if (array[1] != null)
				{
					stringBuilder.append(array[1]);
				}
				if (stringBuilder.length() > 0)
				{
					stringBuilder.append('.');
				}
				stringBuilder.append(array[2]);
				text = stringBuilder.toString();
			}
			// Both the rebuilt name and the unchanged name are quoted by getSqlIdentifier.
			return this.getSqlIdentifier(datasource, text, num != 0);
		}
		
		[global::System.Obsolete]
		public virtual void getReportData(global::cytanor.report.Engine engine, string dataSourceConfigurationName)
		{
		}
		
		/// <summary>
		/// Binds the columns of a result set to report fields and installs the row source on the
		/// report's row processor.
		/// </summary>
		internal void FillColumns(global::java.sql.ResultSet rs, global::cytanor.report.ReportRendererBase u)
		{
			try
			{
				global::java.sql.ResultSetMetaData metaData = rs.getMetaData();
				int columnCount = metaData.getColumnCount();
				global::cytanor.report.list.DatabaseFieldList knownFields = new global::cytanor.report.list.DatabaseFieldList();
				global::cytanor.report.DatabaseTables databaseTables = u.GetDatabaseTables();
				global::java.util.ArrayList fields = new global::java.util.ArrayList(columnCount);
				global::cytanor.report.TableSource tableSource = null;
				if (databaseTables.getDatasource(0).getTableSourceCount() > 0 && databaseTables.getDatasource(0).getTableSource(0) != null)
				{
					tableSource = databaseTables.getDatasource(0).getTableSource(0);
					// This also clears the configuration name of the first table source's
					// datasource.
					tableSource.getDatasource().setDataSourceConfigurationName(null);
				}
				// The value stays -1 when the driver version cannot be read; the column-name hook
				// receives it either way.
				int driverVersion = -1;
				try
				{
					global::java.sql.Connection connection = rs.getStatement().getConnection();
					driverVersion = connection.getMetaData().getDriverMajorVersion();
				}
				catch (global::System.Exception)
				{
				}
				for (int i = 0; i < columnCount; i++)
				{
					string columnName = metaData.getColumnName(i + 1);
					if (tableSource != null)
					{
						string columnLabel = metaData.getColumnLabel(i + 1);
						// Column positions in JDBC start at 1, while getColumnName receives the
						// 0-based index.
						columnName = this.getColumnName(columnName, columnLabel, driverVersion, tableSource, i);
					}
					string tableName = metaData.getTableName(i + 1);
					int num = -1;
					// Lookup order: first "table.column" among the report's records, then the full
					// name, then the short name, then the SQL fields ignoring case. If none match,
					// a new field is created.
					if (tableName != null && global::java.lang.String.instancehelper_length(tableName) > 0)
					{
						num = u.GetRecordList().IndexOfName(new global::java.lang.StringBuilder().append(tableName).append('.').append(columnName).toString());
					}
					if (num < 0)
					{
						num = u.GetRecordList().IndexOfName(columnName);
					}
					if (num < 0)
					{
						num = u.GetRecordList().IndexOfShortName(columnName);
					}
					if (num < 0)
					{
						bool matched = false;
						if (u.sqlFields != null)
						{
							for (int num2 = 0; num2 < u.sqlFields.Length; num2++)
							{
								if (global::java.lang.String.instancehelper_equalsIgnoreCase(u.sqlFields[num2].getName(), columnName))
								{
									fields.add(u.sqlFields[num2]);
									matched = true;
									break;
								}
							}
						}
						if (!matched)
						{
							// The new field uses the column name as both its name and its short
							// name.
							global::cytanor.report.DatabaseField databaseField = new global::cytanor.report.DatabaseField(u);
							databaseField.shortName = (databaseField.name = columnName);
							fields.add(databaseField);
						}
					}
					else
					{
						global::cytanor.report.DatabaseField databaseField = u.GetRecordList().GetField(num);
						fields.add(databaseField);
						// Only fields found in the record list are passed to the buffered row
						// source as known fields.
						knownFields.Add(databaseField);
					}
				}
				global::cytanor.report.ReportRowProcessor rowProcessor = u.GetDataSource();
				rowProcessor.SetFields(fields);
				rowProcessor.SetSortEnabled(true);
				rowProcessor.SetRowSource(null);
				global::cytanor.report.BufferRowSources.ApplyFetchSize(u, rs);
				// A negative reportFlags value installs an empty ArrayRowSource, so no rows are
				// read from rs.
				if (u.reportFlags >= 0)
				{
					rowProcessor.SetRowSource2(global::cytanor.report.BufferRowSources.CreateBufferedRowSource(rs, null, u, knownFields));
				}
				else
				{
					rowProcessor.SetRowSource2(new global::cytanor.report.rowsource.ArrayRowSource());
				}
				rowProcessor.SetCurrentRow(0);
			}
			finally
			{
				try
				{
					// The result set is closed only when UsesBufferRowSource reports false;
					// otherwise it is left open. A close failure is logged only in paranoid mode.
					if (!global::cytanor.report.BufferRowSources.UsesBufferRowSource(u))
					{
						rs.close();
					}
				}
				catch (global::System.Exception closeError)
				{
					if (BaseUtils.isParanoid())
					{
						BaseUtils.paranoid(closeError);
					}
				}
			}
		}
		
		/// <summary>
		/// Closes each datasource connection when the engine's CloseConnectionOnFinishing flag is
		/// set. A failure on one datasource is swallowed, and the loop goes on with the next one.
		/// </summary>
		internal static void CloseDatasources(global::cytanor.report.DatabaseTables dt)
		{
			int datasourceCount = dt.getDatasourceCount();
			for (int i = 0; i < datasourceCount; i++)
			{
				try
				{
					global::cytanor.report.Datasource datasource = dt.getDatasource(i);
					if (dt.GetRenderer().getEngine().CloseConnectionOnFinishing)
					{
						datasource.closeConnection();
					}
				}
				catch (global::System.Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Lists the tables in one catalog. A missing connection or missing metadata gives an empty
		/// result built by the factory.
		/// </summary>
		protected internal override global::java.sql.ResultSet getTables(global::cytanor.report.Datasource ds, string catalog)
		{
			global::java.sql.Connection connection = ds.getConnection();
			global::System.Exception primaryError = null;
			try
			{
				if (connection == null)
				{
					return global::cytanor.report.DatabaseMetaDataFactory.getTables(new string[0], catalog);
				}
				global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
				if (metaData == null)
				{
					return global::cytanor.report.DatabaseMetaDataFactory.getTables(new string[0], catalog);
				}
				// Null schema, name and type patterns mean no filtering beyond the catalog.
				return new global::cytanor.report.database.ListResultSet(metaData.getTables(catalog, null, null, null));
			}
			catch (global::System.Exception bodyError)
			{
				primaryError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(connection, primaryError);
			}
		}
		
		/// <summary>
		/// Like getTables, but lists procedures; it also accepts a null datasource and returns an
		/// empty result for it.
		/// </summary>
		protected internal override global::java.sql.ResultSet getProcedures(global::cytanor.report.Datasource ds, string catalog)
		{
			global::java.sql.Connection connection = ds == null ? null : ds.getConnection();
			global::System.Exception primaryError = null;
			try
			{
				if (connection == null)
				{
					return global::cytanor.report.DatabaseMetaDataFactory.BuildProcedures(new string[0], catalog);
				}
				global::java.sql.DatabaseMetaData metaData = connection.getMetaData();
				if (metaData == null)
				{
					return global::cytanor.report.DatabaseMetaDataFactory.BuildProcedures(new string[0], catalog);
				}
				return new global::cytanor.report.database.ListResultSet(metaData.getProcedures(catalog, null, null));
			}
			catch (global::System.Exception bodyError)
			{
				primaryError = bodyError;
				throw;
			}
			finally
			{
				CloseResource(connection, primaryError);
			}
		}
		
		/// <summary>
		/// The base dialect returns the type unchanged; a dialect can map cursor types here.
		/// </summary>
		protected internal virtual int getCursorType(int dataType)
		{
			return dataType;
		}
		
		/// <summary>
		/// Compares holders by reference. It returns true when every holder is ff, and also when
		/// there are no holders at all.
		/// </summary>
		internal static bool IsOnlyReferencedBy(global::cytanor.report.Field f, global::cytanor.report.FormulaField ff)
		{
			global::cytanor.report.ReferenceHolder[] referenceHolders = f.getReferenceHolders();
			for (int i = 0; i < referenceHolders.Length; i++)
			{
				if (referenceHolders[i] != ff)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// The longest alias name the base dialect allows; a dialect can override it.
		/// </summary>
		public virtual int getMaxAliasNameLength()
		{
			return 18;
		}
		
		/// <summary>
		/// ODBC CONVERT to SQL_CHAR, for example "{fn CONVERT( x, SQL_CHAR ) }"; the two methods
		/// below follow the same pattern for SQL_INTEGER and SQL_DOUBLE.
		/// </summary>
		public virtual string convertToString(string parameter)
		{
			return new global::java.lang.StringBuilder().append("{fn CONVERT( ").append(parameter).append(", SQL_CHAR ) }").toString();
		}
		
		public virtual string convertToInt(string parameter)
		{
			return new global::java.lang.StringBuilder().append("{fn CONVERT( ").append(parameter).append(", SQL_INTEGER ) }").toString();
		}
		
		public virtual string convertToDouble(string parameter)
		{
			return new global::java.lang.StringBuilder().append("{fn CONVERT( ").append(parameter).append(", SQL_DOUBLE ) }").toString();
		}
		
		public virtual string convertToTime(string time)
		{
			return this.WrapConvertTime(time);
		}
		
		public virtual string convertToDate(string date)
		{
			return this.WrapConvertDate(date);
		}
		
		/// <summary>
		/// Builds an ISO-style date string in SQL and converts it, for example {fn CONVERT(&lt;year
		/// padded to 4&gt;+'-'+&lt;month padded to 2&gt;+'-'+&lt;day padded to 2&gt;,SQL_Date)}.
		/// </summary>
		public virtual string convertToDate(string year, string month, string day)
		{
			string separator = this.convertStringToSQLSyntax("-", true);
			return this.WrapConvertDate(this.ConcatAll(this.ZeroPad(year, 4), separator, this.ZeroPad(month, 2), separator, this.ZeroPad(day, 2)));
		}
		
		/// <summary>
		/// Builds hh:mm:ss in the same way from parts padded to 2 digits, then converts it to
		/// SQL_TIME.
		/// </summary>
		public virtual string convertToTime(string hour, string minute, string sec)
		{
			string separator = this.convertStringToSQLSyntax(":", true);
			return this.WrapConvertTime(this.ConcatAll(this.ZeroPad(hour, 2), separator, this.ZeroPad(minute, 2), separator, this.ZeroPad(sec, 2)));
		}
		
		/// <summary>
		/// Joins a padded date, a quoted space and a padded time into one string and converts it to
		/// SQL_TIMESTAMP.
		/// </summary>
		public virtual string convertToTimeStamp(string year, string month, string day, string hour, string minute, string sec)
		{
			string dateSeparator = this.convertStringToSQLSyntax("-", true);
			string timeSeparator = this.convertStringToSQLSyntax(":", true);
			string space = this.convertStringToSQLSyntax(" ", true);
			return new global::java.lang.StringBuilder().append("{fn CONVERT( ").append(this.ConcatAll(this.ZeroPad(year, 4), dateSeparator, this.ZeroPad(month, 2), dateSeparator, this.ZeroPad(day, 2), space, this.ZeroPad(hour, 2), timeSeparator, this.ZeroPad(minute, 2), timeSeparator, this.ZeroPad(sec, 2))).append(",SQL_TIMESTAMP)}").toString();
		}
		
		/// <summary>
		/// Uses the % operator, so ("a", "b") gives "a%b".
		/// </summary>
		public virtual string convertModOperation(string dividend, string divisor)
		{
			return new global::java.lang.StringBuilder().append(dividend).append("%").append(divisor).toString();
		}
		
		/// <summary>
		/// These accessors keep no state of their own; each reads or writes the current
		/// configuration object, and the trailing flags are passed on as given.
		/// </summary>
		public virtual bool isUseOrderBy()
		{
			return this.getConfiguration().isUseOrderBy();
		}
		
		public virtual void setUseOrderBy(bool useOrderBy)
		{
			this.getConfiguration().setUseOrderBy(useOrderBy, true);
		}
		
		public virtual bool isUseParenthesiseForJoin()
		{
			return this.getConfiguration().isUseParenthesiseForJoin();
		}
		
		public virtual void setUseParenthesiseForJoin(bool useParenthesiseForJoin)
		{
			this.getConfiguration().setUseParenthesiseForJoin(useParenthesiseForJoin, true);
		}
		
		public virtual bool isUseQuoteLowerCase()
		{
			return this.getConfiguration().isUseQuoteLowerCase();
		}
		
		public virtual void setUseQuoteLowerCase(bool useQuoteLowerCase)
		{
			this.getConfiguration().setUseQuoteLowerCase(useQuoteLowerCase, true);
		}
		
		public virtual bool isUseSQL92syntax()
		{
			return this.getConfiguration().isUseSQL92syntax();
		}
		
		/// <summary>
		/// Unlike the other setters, this one passes an extra false before the true flag.
		/// </summary>
		public virtual void setUseSQL92syntax(bool useSQL92syntax)
		{
			this.getConfiguration().setUseSQL92syntax(useSQL92syntax, false, true);
		}
		
		public virtual bool isUseWhereClause()
		{
			return this.getConfiguration().isUseWhereClause();
		}
		
		public virtual void setUseWhereClause(bool useWhereClause)
		{
			this.getConfiguration().setUseWhereClause(useWhereClause, true);
		}
		
		[global::System.Obsolete]
		public virtual string getAliasToken()
		{
			return this.getConfiguration().getAliasToken();
		}
		
		[global::System.Obsolete]
		public virtual void setAliasToken(string aliasToken)
		{
			this.getConfiguration().setAliasToken(aliasToken, true);
		}
		
		public virtual string getIdentifierQuoteString()
		{
			return this.getConfiguration().getIdentifierQuoteString();
		}
		
		public virtual void setIdentifierQuoteString(string quoteString)
		{
			this.getConfiguration().setIdentifierQuoteString(quoteString, true);
		}
		
		public virtual bool isEscapeEverything()
		{
			return this.getConfiguration().isUseEscapeEverything();
		}
		
		public virtual void setUseEscapeEverything(bool escapeEvreything)
		{
			this.getConfiguration().setUseEscapeEverything(escapeEvreything, true);
		}
		
		/// <summary>
		/// The base dialect leaves this empty.
		/// </summary>
		protected internal virtual void findColumnLabels(global::cytanor.report.TableSource tableSource)
		{
		}
		
		/// <summary>
		/// Java serialization hook: after the default fields are read, the NonSerialized formula
		/// tree cache is recreated.
		/// </summary>
		private void readObject(global::java.io.ObjectInputStream stream)
		{
			stream.defaultReadObject();
			this.initTransient();
		}
		
		/// <summary>
		/// Wraps a field value in an ODBC scalar function call: with function UCASE and a field
		/// value x, the result is {fn UCASE(x)}.
		/// </summary>
		public virtual string toSQL92(string function, global::cytanor.report.Field @field)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append("{fn ").append(function).append('(').append(@field.getValue()).append(")}");
			return stringBuilder.toString();
		}
		
		/// <summary>
		/// Gives constant predicates, because the base dialect has no boolean literals.
		/// </summary>
		public virtual string convertToBoolean(bool value)
		{
			return value ? "(1=1)" : "(1=0)";
		}
		
		/// <summary>
		/// A non-zero value means true: without invert the result is "field &lt;&gt; 0", with
		/// invert it is "field = 0".
		/// </summary>
		public virtual string convertToBoolean(string fieldReference, bool invert)
		{
			return new global::java.lang.StringBuilder().append(fieldReference).append(invert ? " = 0" : " <> 0").toString();
		}
		
		/// <summary>
		/// Never quotes the whole name as one unit; dotted parts are quoted one by one.
		/// </summary>
		public virtual string convertIdentifier(global::cytanor.report.Datasource ds, string identifier)
		{
			return this.getSqlIdentifier(ds, identifier, false);
		}
		
		public override void fetchData(global::cytanor.report.Engine engine, global::cytanor.report.database.fetch.FetchTables fetchTables, global::cytanor.report.database.fetch.DataCollector dataCollector)
		{
			// The fetcher's static state is initialised before the fetcher is constructed.
			global::cytanor.report.JdbcTableFetcher.InitializeStatics();
			global::cytanor.report.JdbcTableFetcher fetcher = new global::cytanor.report.JdbcTableFetcher(engine.GetReportDocument());
			// The cast requires fetchTables to be a TableForest; any other implementation makes it
			// throw.
			global::cytanor.report.database.fetch.TableForest forest = (global::cytanor.report.database.fetch.TableForest)fetchTables;
			// The forest owner replaces formulaTreeCache, so query builders created afterwards use
			// it.
			this.formulaTreeCache = forest.GetOwner();
			fetcher.FetchForest(forest, dataCollector);
		}
		
		/// <summary>
		/// Returns the same store that metadataMap wraps, which lets the timeout setting reach it.
		/// </summary>
		internal static global::cytanor.cache.MemoryStoreMap GetMetadataCache()
		{
			return metadataStore;
		}
		
		/// <summary>
		/// Works like try-with-resources. Without a primary error, a close failure propagates. With
		/// a primary error, a close failure is added to it as suppressed, and the primary error
		/// keeps propagating. A null resource is skipped.
		/// </summary>
		private static void CloseResource(global::java.lang.AutoCloseable resource, global::System.Exception primaryError)
		{
			if (resource == null)
			{
				return;
			}
			if (primaryError == null)
			{
				resource.close();
				return;
			}
			try
			{
				resource.close();
			}
			catch (global::System.Exception closeError)
			{
				global::java.lang.Throwable.instancehelper_addSuppressed(primaryError, closeError);
			}
		}
		
		static Database()
		{
			// A lowercase SQL-92 reserved-word list, which isKeyword uses through the keywords
			// list.
			global::cytanor.report.Database.sql92Keywords = new string[]
			{
				"absolute",
				"action",
				"add",
				"all",
				"allocate",
				"alter",
				"and",
				"any",
				"are",
				"as",
				"asc",
				"assertion",
				"at",
				"authorization",
				"avg",
				"begin",
				"between",
				"bit",
				"bit_length",
				"both",
				"by",
				"cascade",
				"cascaded",
				"case",
				"cast",
				"catalog",
				"char",
				"character",
				"char_length",
				"character_length",
				"check",
				"close",
				"coalesce",
				"collate",
				"collation",
				"column",
				"commit",
				"connect",
				"connection",
				"constraint",
				"constraints",
				"continue",
				"convert",
				"corresponding",
				"count",
				"create",
				"cross",
				"current",
				"current_date",
				"current_time",
				"current_timestamp",
				"current_user",
				"cursor",
				"date",
				"day",
				"deallocate",
				"dec",
				"decimal",
				"declare",
				"default",
				"deferrable",
				"deferred",
				"delete",
				"desc",
				"describe",
				"descriptor",
				"diagnostics",
				"disconnect",
				"distinct",
				"domain",
				"double",
				"drop",
				"else",
				"end",
				"end-exec",
				"escape",
				"except",
				"exception",
				"exec",
				"execute",
				"exists",
				"external",
				"extract",
				"false",
				"fetch",
				"first",
				"float",
				"for",
				"foreign",
				"found",
				"from",
				"full",
				"get",
				"global",
				"go",
				"goto",
				"grant",
				"group",
				"having",
				"hour",
				"identity",
				"immediate",
				"in",
				"indicator",
				"initially",
				"inner",
				"input",
				"insensitive",
				"insert",
				"int",
				"integer",
				"intersect",
				"interval",
				"into",
				"is",
				"isolation",
				"join",
				"key",
				"language",
				"last",
				"leading",
				"left",
				"level",
				"like",
				"local",
				"lower",
				"match",
				"max",
				"min",
				"minute",
				"module",
				"month",
				"names",
				"national",
				"natural",
				"nchar",
				"next",
				"no",
				"not",
				"null",
				"nullif",
				"numeric",
				"octet_length",
				"of",
				"on",
				"only",
				"open",
				"option",
				"or",
				"order",
				"outer",
				"output",
				"overlaps",
				"pad",
				"partial",
				"position",
				"precision",
				"prepare",
				"preserve",
				"primary",
				"prior",
				"privileges",
				"procedure",
				"public",
				"read",
				"real",
				"references",
				"relative",
				"restrict",
				"revoke",
				"right",
				"rollback",
				"rows",
				"schema",
				"scroll",
				"second",
				"section",
				"select",
				"session",
				"session_user",
				"set",
				"size",
				"smallint",
				"some",
				"space",
				"sql",
				"sqlcode",
				"sqlerror",
				"sqlstate",
				"substring",
				"sum",
				"system_user",
				"table",
				"temporary",
				"then",
				"time",
				"timestamp",
				"timezone_hour",
				"timezone_minute",
				"to",
				"trailing",
				"transaction",
				"translate",
				"translation",
				"trim",
				"true",
				"union",
				"unique",
				"unknown",
				"update",
				"upper",
				"usage",
				"user",
				"using",
				"value",
				"values",
				"varchar",
				"varying",
				"view",
				"when",
				"whenever",
				"where",
				"with",
				"work",
				"write",
				"year",
				"zone"
			};
			// The words are copied into an ArrayList so that isKeyword can use contains.
			global::cytanor.report.Database.keywords = new global::java.util.ArrayList();
			for (int i = 0; i < global::cytanor.report.Database.sql92Keywords.Length; i++)
			{
				global::cytanor.report.Database.keywords.add(global::cytanor.report.Database.sql92Keywords[i]);
			}
			global::cytanor.report.Database.MetadataCacheEnabled = new global::cytanor.report.Database.MetadataCacheEnabledValue(global::cytanor.config.ConfigKey.METADATACACHE_ENABLED);
			global::cytanor.report.Database.metadataStore = new global::cytanor.cache.MemoryStoreMap();
			// metadataMap and metadataStore share one backing store; scanSourceType reads and
			// writes it only through this synchronized wrapper.
			global::cytanor.report.Database.metadataMap = global::java.util.Collections.synchronizedMap(global::cytanor.report.Database.metadataStore);
			global::cytanor.report.Database.metadataCacheTimeout = new global::cytanor.report.Database.MetadataCacheTimeoutValue(global::cytanor.config.ConfigKey.METADATACACHE_TIMEOUT);
		}
		
		/// <summary>
		/// The source array for keywords; after the static constructor it is not read again.
		/// </summary>
		private static string[] sql92Keywords;
		
		/// <summary>
		/// Lowercase SQL-92 words shared by all instances.
		/// </summary>
		private static global::java.util.ArrayList keywords;
		
		/// <summary>
		/// Lowercase driver keywords for this instance; null means not loaded yet.
		/// </summary>
		private global::java.util.ArrayList driverKeywords;
		
		/// <summary>
		/// Decides whether scanSourceType reads and writes metadataMap.
		/// </summary>
		internal static global::cytanor.config.ConfigValue MetadataCacheEnabled;
		
		/// <summary>
		/// The cache store behind metadataMap; its timeout is set by MetadataCacheTimeoutValue.
		/// </summary>
		private static global::cytanor.cache.MemoryStoreMap metadataStore;
		
		/// <summary>
		/// Maps MetadataCacheKey to MetadataOptions and is shared by every instance.
		/// </summary>
		internal static global::java.util.Map metadataMap;
		
		/// <summary>
		/// Setting this value updates the store's timeout as a side effect.
		/// </summary>
		private static global::cytanor.config.ConfigValue metadataCacheTimeout;
		
		/// <summary>
		/// Rebuilt by initTransient and replaced by fetchData; CreateQueryBuilder passes it to
		/// every new builder.
		/// </summary>
		[global::System.NonSerialized]
		private global::cytanor.report.database.fetch.FormulaTreeCache formulaTreeCache;
		
		[global::System.NonSerialized]
		internal global::cytanor.report.database.sql.PromptPlaceholderReplacer placeholderReplacer;
		
		/// <summary>
		/// Keeps the metadata cache switched off in the designer, whatever value is configured.
		/// </summary>
		internal sealed class MetadataCacheEnabledValue : global::cytanor.config.ConfigValue
		{
			
			internal MetadataCacheEnabledValue(global::cytanor.config.ConfigKey ck) : base(ck)
			{
			}
			
			protected internal override void setValue(string strValue)
			{
				// In the designer, any value is stored as "false".
				if (global::cytanor.report.util.EngineUtils.isDesigner())
				{
					base.setValue("false");
				}
				else
				{
					base.setValue(strValue);
				}
			}
		}
		
		/// <summary>
		/// Pushes the configured timeout to the metadata store whenever the value is set.
		/// </summary>
		internal sealed class MetadataCacheTimeoutValue : global::cytanor.config.ConfigValue
		{
			
			internal MetadataCacheTimeoutValue(global::cytanor.config.ConfigKey ck) : base(ck)
			{
			}
			
			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				// The parsed value is multiplied by 60 and truncated toward zero, so 1.5 becomes
				// 90 and 0.01 becomes 0.
				double num = (double)((global::java.lang.Double)this.get()).doubleValue();
				(global::cytanor.report.Database.GetMetadataCache()).setTimeout(global::IKVM.Runtime.ByteCodeHelper.d2i(num * 60.0), false);
			}
		}
	}
}
