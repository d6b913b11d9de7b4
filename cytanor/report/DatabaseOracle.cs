/*
 * Adapts the shared report database layer to a SQL dialect that joins strings with ||, builds
 * dates with to_date and converts with to_char and mod. Identifiers and parsed source names are
 * upper-cased before they reach the base class, unless the configuration keeps lower case.
 * scanSourceType probes JDBC metadata to decide whether a table source is a stored procedure,
 * fills its parameter list and caches the outcome in the shared Database.metadataMap. Each
 * metadata listing method takes a connection from the datasource, copies the rows and closes the
 * connection before it returns, attaching any close failure to the error already in flight.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.report.database.metadata;
using java.lang;
using java.sql;
using java.util;
using Exception = System.Exception;
using Object = System.Object;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class DatabaseOracle : Database
	{
		public const int TYPE_TIMESTAMP_WITH_TIME_ZONE = -101;

		public const int TYPE_TIMESTAMP_WITH_LOCAL_TIME_ZONE = -102;

		[LineNumberTable(350)]
		public override bool isCursor(int sqlType)
		{
			// Accepts the code that getCursorType returns as well as Types.OTHER, so a column
			// reported either way counts as a cursor.
			return ((sqlType == -10 || sqlType == Types.OTHER) ? 1 : 0) != 0;
		}

		[LineNumberTable(18)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DatabaseOracle()
		{
		}

		/// <summary>
		/// Turns null into the JDBC pattern wildcard "%", so a missing schema or procedure name
		/// matches everything; an empty string passes through unchanged.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 58, 98, 100, 135 })]
		private string WildcardIfNull(string str)
		{
			if ((object)str == null)
			{
				return "%";
			}
			return str;
		}

		/// <summary>
		/// Upper-cases in Locale.US but keeps ß, because a plain upper-casing would turn it into
		/// "SS" and change the identifier's length and spelling. For example, "straße" becomes
		/// "stra=e", then "STRA=E", then "STRAßE". Null is returned as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 49, 130, 100, 100, 108, 111, 109, 146, 174
		})]
		private string ToUpperCaseKeepSharpS(string str)
		{
			if ((object)str != null)
			{
				// The '=' placeholder only round-trips when the input has no '=' of its own;
				// otherwise the string is upper-cased plainly and any ß becomes "SS".
				if (java.lang.String.instancehelper_indexOf(str, '=') < 0)
				{
					string replaced = java.lang.String.instancehelper_replace(str, 'ß', '=');
					string upper = java.lang.String.instancehelper_toUpperCase(replaced, Locale.US);
					str = java.lang.String.instancehelper_replace(upper, '=', 'ß');
				}
				else
				{
					str = java.lang.String.instancehelper_toUpperCase(str, Locale.US);
				}
			}
			return str;
		}

		/// <summary>
		/// Upper-cases the identifier before base quoting unless isUseQuoteLowerCase is set, so
		/// unquoted names match how the database stores them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 133, 65, 67, 206, 237, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getSqlIdentifier(Datasource ds, string identifer, bool isNotQualified)
		{
			if (getConfiguration().isUseQuoteLowerCase())
			{
				return base.getSqlIdentifier(ds, identifer, isNotQualified);
			}
			return base.getSqlIdentifier(ds, ToUpperCaseKeepSharpS(identifer), isNotQualified);
		}

		/// <summary>
		/// Expects the base parser to return at least three parts, indexed as catalog, schema and
		/// object name, and upper-cases all three unless lower case is configured.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 109, 98, 105, 110, 109, 109, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string[] parseSourceName(string sqlSource)
		{
			string[] parts = base.parseSourceName(sqlSource);
			if (!getConfiguration().isUseQuoteLowerCase())
			{
				parts[0] = ToUpperCaseKeepSharpS(parts[0]);
				parts[1] = ToUpperCaseKeepSharpS(parts[1]);
				parts[2] = ToUpperCaseKeepSharpS(parts[2]);
			}
			return parts;
		}

		/// <summary>
		/// Uses the same upper-casing rule as getSqlIdentifier, so converted and quoted names stay
		/// consistent.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 206, 236, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string convertIdentifier(Datasource ds, string identifer)
		{
			if (getConfiguration().isUseQuoteLowerCase())
			{
				return base.convertIdentifier(ds, identifer);
			}
			return base.convertIdentifier(ds, ToUpperCaseKeepSharpS(identifer));
		}

		[LineNumberTable(74)]
		public override string getAddOp()
		{
			return "||";
		}

		/// <summary>
		/// When either operand is a string, it is placed verbatim beside the || operator (the same
		/// one getAddOp returns), with no quoting added; other operand types go to the base
		/// implementation.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 113, 159, 5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string sqlConcat(object leftOperant, object rightOperant)
		{
			if (leftOperant is string || rightOperant is string)
			{
				return new StringBuilder().append(leftOperant).append("||").append(rightOperant).toString();
			}
			return base.sqlConcat(leftOperant, rightOperant);
		}

		/// <summary>
		/// Rebuilds the qualified name from the parsed parts, taking schema and catalog from the
		/// datasource when it reports them unset, then quotes the result through getSqlIdentifier.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 119, 97, 67, 104, 136, 105, 168, 105, 138,
			105, 202, 117, 108, 107, 171, 117, 108, 107, 171,
			108, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getSourceNameWithChange(TableSource ts, bool escapeEverything)
		{
			Datasource ds = ts.getDatasource();
			string identifier = ts.getDatabaseIdentifier();
			string[] parts = parseSourceName(identifier);
			StringBuilder name = new StringBuilder();
			if (ds.IsSchemaUnset())
			{
				parts[1] = ds.getSchema();
			}
			if (ds.IsCatalogUnset())
			{
				parts[0] = ds.getCatalog();
			}
			// Schema comes first and catalog second, and blank parts are skipped: parts
			// {"P","S","T"} give "S.P.T", while {null,"S","T"} give "S.T".
			if ((object)parts[1] != null && java.lang.String.instancehelper_trim(parts[1]).Length != 0)
			{
				name.append(parts[1]);
				if (name.length() > 0)
				{
					name.append('.');
				}
			}
			if ((object)parts[0] != null && java.lang.String.instancehelper_trim(parts[0]).Length != 0)
			{
				name.append(parts[0]);
				if (name.length() > 0)
				{
					name.append('.');
				}
			}
			name.append(parts[2]);
			string sourceName = name.toString();
			return getSqlIdentifier(ds, sourceName, escapeEverything);
		}

		/// <summary>
		/// Returns true when the source is judged a procedure and leaves its parameters in
		/// dataTypeScale. The work happens in three stages: a table lookup classifies the name, a
		/// procedure-column scan checks for parameters, and a name-shape fallback runs last.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 106, 161, 67, 99, 104, 109, 99, 143, 105,
			171, 116, 148, 104, 255, 59, 74, 100, 100, 151,
			154, 148, 136, 142, 169, 135, 108, 170, 100, 205,
			147, 109, 107, 101, 102, 111, 102, 111, 102, 111,
			134, 196, 219, 239, 123, 255, 52, 2, 99, 120,
			246, 124, 255, 37, 8, 169, 115, 108, 136, 120,
			99, 137, 234, 69, 210, 106, 131, 187, 255, 5,
			94, 255, 68, 32, 99, 255, 4, 95, 255, 41,
			42, 238, 58, 99, 102, 131, 120, 246, 87, 255,
			37, 45, 111, 100, 107, 104, 110, 100, 227, 60,
			233, 71, 101, 165, 112, 241, 69, 95, 34, 255,
			43, 159, 167, 239, 160, 89, 159, 28, 219, 143,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		protected internal override bool scanSourceType(TableSource ts, ParameterList dataTypeScale, bool useMetaDataCache)
		{
			bool isProcedure = false;
			Datasource ds = ts.getDatasource();
			DatabaseTables tables = ds.getEngine().getDatabaseTables();
			string[] names = parseSourceName(ts.getDatabaseIdentifier());
			if (ds.IsSchemaUnset())
			{
				names[1] = ds.getSchema();
			}
			// The metadata calls get empty strings instead of nulls, but the cache key is still
			// built from the raw name parts.
			string catalog = ((object)names[0] != null ? names[0] : "");
			string schema = ((object)names[1] != null ? names[1] : "");
			if (BaseUtils.isInfo())
			{
				BaseUtils.info(new StringBuilder().append("catalog, schema, proc:").append(catalog).append(", ")
					.append(schema)
					.append(", ")
					.append(names[2])
					.append("  ")
					.append(java.lang.Object.instancehelper_getClass(this))
					.toString());
			}
			MetadataCacheKey cacheKey = null;
			MetadataOptions cached = null;
			// A cache hit returns early without opening a connection, but only when
			// useMetaDataCache is true; otherwise the scan runs afresh even if an entry exists.
			if (((java.lang.Boolean)Database.MetadataCacheEnabled.@get()).booleanValue())
			{
				cacheKey = MetadataCacheKey.Create(ts.getDatasource(), names[0], names[1], names[2]);
				cached = (MetadataOptions)Database.metadataMap.@get(cacheKey);
				if (cached != null && useMetaDataCache)
				{
					dataTypeScale.load(cached.GetParameterList());
					return cached.IsEnabled();
				}
			}
			// Clears the list so parameters from an earlier use of this list do not mix with those
			// scanSourceTypeParameter adds.
			dataTypeScale.clear();
			Connection connection = ds.getConnection();
			Exception primary = null;
			try
			{
				DatabaseMetaData metaData = connection.getMetaData();
				// The value 4 stays when no table row is found or the table lookup is skipped; a
				// table row sets 1, or 2 for a view, and a confirmed procedure later raises 4 to 5
				// or 2 to 3.
				int type = 4;
				// The table lookup runs only when there is no catalog part, so a name with a
				// catalog goes straight to the procedure checks with type 4.
				if (catalog.Length == 0)
				{
					try
					{
						// An SQLException here is recorded as the engine's error message and the
						// scan goes on with type unchanged.
						ResultSet tableResult = metaData.getTables(catalog, schema, names[2], null);
						if (tableResult.next())
						{
							string tableType = tableResult.getString(4);
							if ((object)tableType == null)
							{
								type = 1;
							}
							else if (java.lang.String.instancehelper_equals(tableType, "TABLE"))
							{
								type = 1;
							}
							else if (java.lang.String.instancehelper_equals(tableType, "VIEW"))
							{
								type = 2;
							}
							else if (java.lang.String.instancehelper_equals(tableType, "SYSTEM TABLE"))
							{
								type = 1;
							}
							else
							{
								type = 1;
							}
						}
						tableResult.close();
					}
					catch (SQLException e)
					{
						tables.GetRenderer().getEngine().setErrorMsg(e.getMessage());
						BaseUtils.printStackTrace(e);
					}
				}
				// Plain tables (type 1) skip the procedure checks and return false.
				if (type > 1)
				{
					try
					{
						ResultSet columns = metaData.getProcedureColumns(catalog, schema, names[2], null);
						bool hasParameters = scanSourceTypeParameter(columns, dataTypeScale);
						columns.close();
						// An unmatched name with any parameter rows becomes a procedure (type 5);
						// a view becomes one only if it has at least one input parameter (type 3).
						if ((type == 4 && hasParameters) || (type == 2 && dataTypeScale.getInputCount() > 0))
						{
							isProcedure = true;
							type++;
						}
						else if (!hasParameters && type == 4)
						{
							try
							{
								ResultSet procedures = metaData.getProcedures(catalog, schema, names[2]);
								if (!procedures.next())
								{
									isProcedure = false;
								}
								procedures.close();
							}
							catch (Exception e)
							{
								BaseUtils.printStackTrace(e);
							}
						}
					}
					catch (Exception e)
					{
						// A failure in the procedure-column scan is recorded as the engine's error
						// message rather than thrown, and an unmatched name is then treated as not
						// a procedure before the fallback below.
						if (type == 4)
						{
							isProcedure = false;
						}
						tables.GetRenderer().getEngine().setErrorMsg(Throwable.instancehelper_getMessage(e));
						BaseUtils.printStackTrace(e);
					}
					// Fallback for an unmatched name with no procedure columns: it still counts as
					// a procedure when all three name parts are non-empty, or when the catalog
					// part is non-blank.
					if (type == 4 && !isProcedure)
					{
						bool allNamesSet = true;
						foreach (string name in names)
						{
							if ((object)name == null || name.Length == 0)
							{
								allNamesSet = false;
								break;
							}
						}
						if (allNamesSet)
						{
							isProcedure = true;
						}
						else if (java.lang.String.instancehelper_trim(catalog).Length > 0)
						{
							isProcedure = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				primary = e;
				throw;
			}
			finally
			{
				// The connection is always closed. If the body threw, a close failure is added as
				// suppressed to that first exception, which is the one rethrown.
				if (connection != null)
				{
					if (primary != null)
					{
						try
						{
							connection.close();
						}
						catch (Exception closeError)
						{
							Throwable.instancehelper_addSuppressed(primary, closeError);
						}
					}
					else
					{
						connection.close();
					}
				}
			}
			// Results are stored only when no entry existed, so a forced rescan leaves an existing
			// cache entry untouched; a thrown scan never reaches this point.
			if (((java.lang.Boolean)Database.MetadataCacheEnabled.@get()).booleanValue() && cached == null)
			{
				MetadataOptions entry = new MetadataOptions(isProcedure, dataTypeScale.clone());
				Database.metadataMap.put(cacheKey, entry);
			}
			return isProcedure;
		}

		/// <summary>
		/// Lists every table through a copied result set; the connection is closed afterwards in
		/// the same way as in scanSourceType.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 68, 66, 106, 127, 7, 95, 28, 63, 22,
			39, 142
		})]
		protected internal override ResultSet getTables(Datasource ds, string catalog)
		{
			Connection connection = ds.getConnection();
			Exception primary = null;
			try
			{
				// The catalog argument is ignored. The lookup covers every schema and table.
				// The rows are copied, so the caller can read them after the connection is closed.
				return new cytanor.report.database.ListResultSet(connection.getMetaData().getTables(null, "%", "%", null));
			}
			catch (Exception e)
			{
				primary = e;
				throw;
			}
			finally
			{
				if (connection != null)
				{
					if (primary != null)
					{
						try
						{
							connection.close();
						}
						catch (Exception closeError)
						{
							Throwable.instancehelper_addSuppressed(primary, closeError);
						}
					}
					else
					{
						connection.close();
					}
				}
			}
		}

		/// <summary>
		/// Lists every procedure in all schemas and ignores the catalog argument, closing the
		/// connection afterwards in the same way as in scanSourceType.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 66, 162, 106, 127, 6, 95, 28, 63, 22,
			39, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		protected internal override ResultSet getProcedures(Datasource ds, string catalog)
		{
			Connection connection = ds.getConnection();
			Exception primary = null;
			try
			{
				// The rows are copied, so the caller can read them after the connection is closed.
				return new cytanor.report.database.ListResultSet(connection.getMetaData().getProcedures(null, "%", "%"));
			}
			catch (Exception e)
			{
				primary = e;
				throw;
			}
			finally
			{
				if (connection != null)
				{
					if (primary != null)
					{
						try
						{
							connection.close();
						}
						catch (Exception closeError)
						{
							Throwable.instancehelper_addSuppressed(primary, closeError);
						}
					}
					else
					{
						connection.close();
					}
				}
			}
		}

		/// <summary>
		/// Lists the parameter columns of the matching procedures with the column pattern "%".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException", "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 62, 66, 106, 196, 136, 127, 16, 95, 28,
			63, 22, 231, 57, 238, 72
		})]
		protected internal override ResultSet getProcedureColumns(Datasource ds, string catalog, string schema, string procedure)
		{
			Connection connection = ds.getConnection();
			Exception primary = null;
			try
			{
				// A null catalog becomes an empty string rather than a wildcard, unlike schema and
				// procedure, which WildcardIfNull turns into "%".
				if ((object)catalog == null)
				{
					catalog = "";
				}
				// The rows are copied, so the caller can read them after the connection is closed.
				return new cytanor.report.database.ListResultSet(connection.getMetaData().getProcedureColumns(catalog, WildcardIfNull(schema), WildcardIfNull(procedure), "%"));
			}
			catch (Exception e)
			{
				primary = e;
				throw;
			}
			finally
			{
				if (connection != null)
				{
					if (primary != null)
					{
						try
						{
							connection.close();
						}
						catch (Exception closeError)
						{
							Throwable.instancehelper_addSuppressed(primary, closeError);
						}
					}
					else
					{
						connection.close();
					}
				}
			}
		}

		/// <summary>
		/// Always returns the same code, whatever dataType is passed, and isCursor accepts that
		/// code.
		/// </summary>
		[LineNumberTable(365)]
		protected internal override int getCursorType(int dataType)
		{
			return -10;
		}

		/// <summary>
		/// Aliases longer than 30 characters are not allowed for this database.
		/// </summary>
		[LineNumberTable(396)]
		public override int getMaxAliasNameLength()
		{
			return 30;
		}

		/// <summary>
		/// Joins the three SQL expressions with '/' and parses them with a matching mask: arguments
		/// y, m and d give to_date(y||'/'||m||'/'||d,'YYYY/mm/dd').
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(406)]
		public override string convertToDate(string year, string month, string day)
		{
			return new StringBuilder().append("to_date(").append(year).append("||'/'||")
				.append(month)
				.append("||'/'||")
				.append(day)
				.append(",'YYYY/mm/dd')")
				.toString();
		}

		/// <summary>
		/// Converting a single date expression is not supported here and always fails with error
		/// code -150.
		/// </summary>
		[LineNumberTable(415)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public override string convertToDate(string date)
		{
			string message = "Not Executable on Database.";
			int errorCode = -150;
			throw new ReportException(message, errorCode);
		}

		/// <summary>
		/// Prefixes a fixed day and joins the parts with '/', not ':', so the format mask
		/// 'HH24/MI/SS' matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(424)]
		public override string convertToTime(string hour, string minute, string sec)
		{
			return new StringBuilder().append("to_date('1970-01-01 '||").append(hour).append("||'/'||")
				.append(minute)
				.append("||'/'||")
				.append(sec)
				.append(",'yyyy-mm-dd HH24/MI/SS')")
				.toString();
		}

		/// <summary>
		/// The time expression must already use '/' between hour, minute and second to match the
		/// mask.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(432)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string convertToTime(string time)
		{
			return new StringBuilder().append("to_date('1970-01-01 '||").append(time).append(",'yyyy-mm-dd HH24/MI/SS')")
				.toString();
		}

		/// <summary>
		/// Same layout as convertToDate plus a space and the '/'-separated time, parsed with
		/// 'YYYY/mm/dd HH24/MI/SS'.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(440)]
		public override string convertToTimeStamp(string year, string month, string day, string hour, string minute, string sec)
		{
			return new StringBuilder().append("to_date(").append(year).append("||'/'||")
				.append(month)
				.append("||'/'||")
				.append(day)
				.append("|| ' ' || ")
				.append(hour)
				.append("||'/'||")
				.append(minute)
				.append("||'/'||")
				.append(sec)
				.append(",'YYYY/mm/dd HH24/MI/SS')")
				.toString();
		}

		/// <summary>
		/// Wraps the expression as to_char(parameter) with no format mask.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(449)]
		public override string convertToString(string parameter)
		{
			return new StringBuilder().append("to_char(").append(parameter).append(")").toString();
		}

		/// <summary>
		/// Emits mod(dividend,divisor) instead of an operator form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(458)]
		public override string convertModOperation(string dividend, string divisor)
		{
			return new StringBuilder().append("mod(").append(dividend).append(",")
				.append(divisor)
				.append(")")
				.toString();
		}

		/// <summary>
		/// Overridden with an empty body, so nothing is done here for this database.
		/// </summary>
		[LineNumberTable(469)]
		protected internal override void findColumnLabels(TableSource ts)
		{
		}

		[LineNumberTable(476)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getColumnName(string colName, string alias, int driverVersion, TableSource ts, int colIdx)
		{
			return base.getColumnName(colName, alias, driverVersion, ts, colIdx);
		}

		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void Initialize()
		{
		}

		/// <summary>
		/// Runs Database.EnsureLoaded before this class is first used.
		/// </summary>
		[HideFromJava]
		static DatabaseOracle()
		{
			Database.EnsureLoaded();
		}

		/// <summary>
		/// Deserialisation constructor; all state is restored by the base class.
		/// </summary>
		[HideFromJava]
		protected DatabaseOracle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
