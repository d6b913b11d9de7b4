/*
 * Runs a stored procedure as a report data source and returns its result set. Parameter metadata
 * comes either from Initialize with a ParameterList or, lazily, from the procedure's catalogue
 * columns, and it sets hasReturnCursor. Execute then builds a "{?=call name(?,?)}" string,
 * prepares it, binds prompt values by parameter name and executes it. On Oracle connections the
 * rows may come from a cursor output parameter instead of the query result. The statement and
 * result set stay open until close or Dispose.
 */
using cytanor.report;
using cytanor.report.i18n;
using java.sql;
using java.util;

namespace cytanor.report.database
{
	public class StoredProcedureStatement : java.lang.Object, java.lang.AutoCloseable
	{
		public StoredProcedureStatement(JdbcData jdbcData, Connection connection, TableSource tableSource)
		{
			this.jdbcData = jdbcData;
			this.connection = connection;
			this.tableSource = tableSource;
			// Product names are compared in lower case, so any name containing "oracle" in any
			// casing turns on cursor handling in IsCursorType.
			this.isOracle = connection.getMetaData().getDatabaseProductName().ToLower().Contains("oracle");
		}

		/// <summary>
		/// Returns this so calls can be chained; a null array simply means no parameter gets a
		/// prompt value.
		/// </summary>
		public virtual StoredProcedureStatement SetPromptFields(PromptField[] pfarr)
		{
			this.promptFields = pfarr;
			return this;
		}

		/// <summary>
		/// The result set is closed before its statement. Close failures are only logged, and both
		/// fields are cleared so a second close does nothing.
		/// </summary>
		public virtual void close()
		{
			if (this.resultSet != null)
			{
				try
				{
					this.resultSet.close();
				}
				catch (SQLException ex)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(ex);
					}
				}
				this.resultSet = null;
			}
			if (this.statement != null)
			{
				try
				{
					this.statement.close();
				}
				catch (SQLException ex2)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(ex2);
					}
				}
				this.statement = null;
			}
		}

		/// <summary>
		/// Only values above zero are applied in Execute; zero or less leaves the driver's row
		/// limit alone.
		/// </summary>
		public virtual void SetMaxRows(int maxRows)
		{
			this.maxRows = maxRows;
		}

		/// <summary>
		/// Loads metadata from the catalogue only when Initialize has not already supplied columns.
		/// </summary>
		public virtual List GetColumns()
		{
			if (this.columns == null)
			{
				this.LoadColumns();
			}
			return this.columns;
		}

		public virtual ResultSet Execute()
		{
			// Fetching the columns first also settles hasReturnCursor, which BuildCallSql and
			// BindParameters read.
			List list = this.GetColumns();
			this.BuildCallSql();
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(this.callSql);
			}
			this.statement = this.connection.prepareCall(this.callSql);
			if (this.maxRows > 0)
			{
				// A driver that rejects the row limit is tolerated: the error is logged and the
				// call goes ahead without it.
				try
				{
					this.statement.setMaxRows(this.maxRows);
				}
				catch (SQLException ex)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(ex);
					}
				}
			}
			this.BindParameters();
			this.resultSet = this.statement.executeQuery();
			if (this.jdbcData is DatabaseOracle)
			{
				DatabaseOracle databaseOracle = (DatabaseOracle)this.jdbcData;
				if (this.hasReturnCursor)
				{
					// With a return cursor, output slot 1 holds the rows, replacing whatever
					// executeQuery returned.
					this.resultSet = (ResultSet)this.statement.getObject(1);
				}
				else
				{
					int num = 0;
					while (num < list.size())
					{
						ColumnInfo columnInfo = (ColumnInfo)list.get(num);
						// Takes the first cursor-typed column whose output at position num+1 is
						// actually a ResultSet; if none matches, the executeQuery result is kept.
						if (databaseOracle.isCursor(columnInfo.getSqlType()) && this.statement.getObject(num + 1) is ResultSet)
						{
							this.resultSet = (ResultSet)this.statement.getObject(num + 1);
							break;
						}
						num++;
					}
				}
			}
			return this.resultSet;
		}

		/// <summary>
		/// Builds the column list from a caller-supplied ParameterList instead of the catalogue, so
		/// LoadColumns is then skipped.
		/// </summary>
		public virtual StoredProcedureStatement Initialize(ParameterList pl)
		{
			ArrayList obj = new ArrayList(pl.paramCount());
			for (int i = 0; i < pl.paramCount(); i++)
			{
				ParameterList.ParameterEntry entry = pl.elementAt(i);
				int dataType = entry.getDataType();
				int num = entry.GetKind();
				// Cursor parameters other than the return kind (5) become output-only (kind 4)
				// with SQL type -10, matching how BindParameters registers cursors.
				if (this.IsCursorType(dataType) && num != 5)
				{
					num = 4;
					dataType = -10;
				}
				int num2 = DatabaseTables.mapSqlTypeToCCType(dataType);
				obj.add(new ColumnInfo(entry.GetName(), num2, num, dataType, entry.getScale()));
			}
			this.columns = obj;
			this.hasReturnCursor = pl.hasReturnCursor();
			return this;
		}

		/// <summary>
		/// Turns a value, which may be a string or a typed object, into the setter that matches
		/// sqlType. Strings are parsed, so "12" with INTEGER is bound with setInt(12), and an
		/// unparseable string throws the parser's exception.
		/// </summary>
		private void SetParameter(int index, object value, int sqlType, int scale)
		{
			if (BaseUtils.isInfo())
			{
				BaseUtils.info("set SP Parameter( No. " + index + ", Value: " + value + ", DataType: " + sqlType + ", Scale: " + scale + ")");
			}
			// A null value is bound as SQL NULL of the declared type, whatever that type is.
			if (value == null)
			{
				this.statement.setNull(index, sqlType);
				return;
			}
			switch (sqlType)
			{
			case Types.TINYINT:
				if (value is string)
				{
					this.statement.setByte(index, java.lang.Byte.parseByte((string)value));
				}
				else
				{
					this.statement.setByte(index, ((java.lang.Number)value).byteValue());
				}
				break;
			case Types.BIT:
				if (value is string)
				{
					this.statement.setBoolean(index, java.lang.Boolean.valueOf((string)value).booleanValue());
				}
				else
				{
					this.statement.setBoolean(index, ((java.lang.Boolean)value).booleanValue());
				}
				break;
			case Types.BIGINT:
				if (value is string)
				{
					this.statement.setLong(index, java.lang.Long.parseLong((string)value));
				}
				else
				{
					this.statement.setLong(index, ((java.lang.Number)value).longValue());
				}
				break;
			case Types.NUMERIC:
			case Types.DECIMAL:
				if (value is string)
				{
					this.statement.setBigDecimal(index, new java.math.BigDecimal((string)value));
				}
				else
				{
					// Non-string numbers go through double and are rounded half-up to the column
					// scale; for example 1.5 with scale 0 becomes 2.
					this.statement.setBigDecimal(index, new java.math.BigDecimal(((java.lang.Number)value).doubleValue()).setScale(scale, java.math.BigDecimal.ROUND_HALF_UP));
				}
				break;
			case Types.INTEGER:
				if (value is string)
				{
					this.statement.setInt(index, java.lang.Integer.parseInt((string)value));
				}
				else
				{
					this.statement.setInt(index, ((java.lang.Number)value).intValue());
				}
				break;
			case Types.SMALLINT:
				if (value is string)
				{
					this.statement.setShort(index, java.lang.Short.parseShort((string)value));
				}
				else
				{
					this.statement.setShort(index, ((java.lang.Number)value).shortValue());
				}
				break;
			case Types.FLOAT:
			case Types.REAL:
				if (value is string)
				{
					this.statement.setFloat(index, java.lang.Float.parseFloat((string)value));
				}
				else
				{
					this.statement.setFloat(index, ((java.lang.Number)value).floatValue());
				}
				break;
			case Types.DOUBLE:
				if (value is string)
				{
					this.statement.setDouble(index, java.lang.Double.parseDouble((string)value));
				}
				else
				{
					this.statement.setDouble(index, ((java.lang.Number)value).doubleValue());
				}
				break;
			case -102:
			case -101:
			case Types.DATE:
			case Types.TIME:
			case Types.TIMESTAMP:
				// Timestamp, java.sql.Date and Time all extend java.util.Date, so they must be
				// tested before the generic java.util.Date branch, which would otherwise catch
				// them and bind them as a date.
				if (value is Timestamp)
				{
					this.statement.setTimestamp(index, (Timestamp)value);
				}
				else if (value is java.sql.Date)
				{
					this.statement.setDate(index, (java.sql.Date)value);
				}
				else if (value is Time)
				{
					this.statement.setTime(index, (Time)value);
				}
				else if (value is java.util.Date)
				{
					this.statement.setDate(index, new java.sql.Date(((java.util.Date)value).getTime()));
				}
				else
				{
					// The error names the expected type and shows the value together with its
					// runtime class.
					string typeName = (sqlType != Types.TIMESTAMP) ? ((sqlType != Types.TIME) ? " DATE " : " TIME ") : " TIMESTAMP ";
					string format = value + "/" + ikvm.runtime.Util.getClassFromObject(value);
					throw ReportExceptionFactory.createReportException(ReportErrorCode.frb, new object[] { typeName, format });
				}
				break;
			default:
				this.statement.setString(index, value.ToString());
				break;
			}
		}

		/// <summary>
		/// Kinds 1 and 2 are bound as inputs and kinds 2 and 4 are registered as outputs; every
		/// other kind, including the return kind 5, gets no placeholder in the call.
		/// </summary>
		private static bool IsCallParameter(ColumnInfo ci)
		{
			switch (ci.getColumnType())
			{
			case 1:
			case 2:
			case 4:
				return true;
			default:
				return false;
			}
		}

		private bool IsCursorType(int i)
		{
			// The cast to Database is reached only after isOracle is true, so other drivers never
			// need that type.
			return this.isOracle && ((Database)this.jdbcData).isCursor(i);
		}

		private void LoadColumns()
		{
			this.columns = new ArrayList();
			// The source name is split into three parts, with index 2 used as the procedure name
			// and indexes 0 and 1 passed before it to the lookup.
			string[] array = DatabaseUtils.parseSourceName(this.jdbcData.getConfiguration(), this.tableSource.getDatabaseIdentifier());
			string procedureName = array[2];
			ResultSet procedureColumns = this.jdbcData.getProcedureColumns(this.tableSource.getDatasource(), array[0], array[1], procedureName);
			while (procedureColumns.next())
			{
				string name = procedureColumns.getString(4);
				int num = procedureColumns.getInt(5);
				int num2 = procedureColumns.getInt(6);
				int scale = procedureColumns.getInt(10);
				int mapSqlTypeToCCType = DatabaseTables.mapSqlTypeToCCType(num2);
				// A cursor of the return kind marks the call as returning a cursor; any other
				// cursor is treated as output-only.
				if (this.IsCursorType(num2))
				{
					if (num == 5)
					{
						this.hasReturnCursor = true;
					}
					else
					{
						num = 4;
					}
				}
				this.columns.add(new ColumnInfo(name, mapSqlTypeToCCType, num, num2, scale));
			}
			procedureColumns.close();
		}

		/// <summary>
		/// Example: hasReturnCursor is true and the columns have kinds 5, 1 and 4, giving "{?=call
		/// NAME(?,?)}". The return column gets no placeholder because the leading "?=" already
		/// stands for it.
		/// </summary>
		private void BuildCallSql()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			stringBuilder.append('{');
			try
			{
				if (this.hasReturnCursor)
				{
					stringBuilder.append("?=");
				}
			}
			catch (java.lang.Exception ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
			}
			string sourceNameWithChange = this.jdbcData.getSourceNameWithChange(this.tableSource, this.jdbcData.getConfiguration().isUseEscapeEverything());
			stringBuilder.append("call ").append(sourceNameWithChange);
			if (!this.columns.isEmpty())
			{
				stringBuilder.append('(');
				bool flag = true;
				Iterator iterator = this.columns.iterator();
				while (iterator.hasNext())
				{
					ColumnInfo ci = (ColumnInfo)iterator.next();
					if (StoredProcedureStatement.IsCallParameter(ci))
					{
						if (!flag)
						{
							stringBuilder.append(',');
						}
						stringBuilder.append('?');
						flag = false;
					}
				}
				stringBuilder.append(')');
			}
			stringBuilder.append('}');
			this.callSql = stringBuilder.toString();
		}

		private void BindParameters()
		{
			// Placeholder indexes are 1-based and shift by one when the leading return cursor
			// takes index 1.
			int num = 1;
			if (this.hasReturnCursor)
			{
				if (BaseUtils.isInfo())
				{
					BaseUtils.info("output parameter ( " + num + "," + (-10) + ")");
				}
				this.statement.registerOutParameter(num, -10);
				num++;
			}
			Iterator iterator = this.columns.iterator();
			while (iterator.hasNext())
			{
				ColumnInfo columnInfo = (ColumnInfo)iterator.next();
				if (!StoredProcedureStatement.IsCallParameter(columnInfo))
				{
					continue;
				}
				object value = null;
				bool found = false;
				if (this.promptFields != null)
				{
					// A prompt field matches only when its first table source is this same
					// TableSource instance and its first parameter name equals the column name.
					// The first match wins, and a match counts as found even if its value is null.
					for (int i = 0; i < this.promptFields.Length; i++)
					{
						PromptField promptField = this.promptFields[i];
						TableSource[] tableSources = promptField.getTableSources();
						if (tableSources != null)
						{
							string[] storedProceduresParameterNames = promptField.getStoredProceduresParameterNames();
							if (storedProceduresParameterNames != null)
							{
								if (tableSources[0] == this.tableSource && columnInfo.getName().Equals(storedProceduresParameterNames[0]))
								{
									value = promptField.getValue();
									found = true;
									break;
								}
							}
						}
					}
				}
				int sqlType = columnInfo.getSqlType();
				// Cursor and OTHER types are never prompted: they are marked found with a null
				// value, so an in/out cursor is bound as NULL and then registered as an output.
				if (sqlType == Types.OTHER || sqlType == -10)
				{
					sqlType = -10;
					found = true;
				}
				int columnType = columnInfo.getColumnType();
				if (columnType == 1 || columnType == 2)
				{
					if (!found)
					{
						// An input parameter with no matching prompt field stops execution and
						// reports the parameter's name.
						throw ReportExceptionFactory.createReportException(ReportErrorCode.flo, new object[] { columnInfo.getName() });
					}
					this.SetParameter(num, value, sqlType, columnInfo.getScale());
				}
				if (columnType == 2 || columnType == 4)
				{
					this.statement.registerOutParameter(num, sqlType);
				}
				// The index advances once for each placeholder, matching the order in which
				// BuildCallSql wrote them.
				num++;
			}
		}

		void System.IDisposable.Dispose()
		{
			this.close();
		}

		private JdbcData jdbcData;

		private Connection connection;

		private TableSource tableSource;

		/// <summary>
		/// Procedure columns in catalogue order; null until LoadColumns or Initialize runs.
		/// </summary>
		private List columns;

		private PromptField[] promptFields;

		/// <summary>
		/// Set by LoadColumns or Initialize; it adds the "?=" slot and shifts every parameter index
		/// by one.
		/// </summary>
		private bool hasReturnCursor;

		private string callSql;

		/// <summary>
		/// Created by Execute and released by close, together with resultSet.
		/// </summary>
		private CallableStatement statement;

		private ResultSet resultSet;

		private int maxRows;

		private bool isOracle;
	}
}
