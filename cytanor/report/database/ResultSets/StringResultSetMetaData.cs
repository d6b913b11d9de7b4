/*
 * Describes the columns of a result set whose columns are known only by name. Column count, names
 * and labels come from the array passed to the constructor, the table name is always null and the
 * column type is always 0. Every other ResultSetMetaData or Wrapper method throws SQLException, so
 * callers that ask for more than names and count will fail.
 */
using java.lang;
using java.sql;

namespace cytanor.report.database.ResultSets
{
	public class StringResultSetMetaData : Object, ResultSetMetaData, Wrapper
	{
		/// <summary>
		/// Held as passed, not copied; array position i describes JDBC column i + 1.
		/// </summary>
		private readonly string[] columnNames;

		public StringResultSetMetaData(string[] columnNames)
		{
			this.columnNames = columnNames;
		}

		/// <summary>
		/// Throws instead of returning, so callers cannot probe for wrapped interfaces here.
		/// </summary>
		public virtual object unwrap(Class iface)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isWrapperFor(Class iface)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		/// <summary>
		/// A null array makes this throw NullReferenceException.
		/// </summary>
		public virtual int getColumnCount()
		{
			return this.columnNames.Length;
		}

		public virtual bool isAutoIncrement(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isCaseSensitive(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isSearchable(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isCurrency(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual int isNullable(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isSigned(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual int getColumnDisplaySize(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		/// <summary>
		/// JDBC columns are 1-based, so column 1 reads columnNames[0]; column 0 or a number above
		/// the count throws IndexOutOfRangeException rather than SQLException.
		/// </summary>
		public virtual string getColumnLabel(int column)
		{
			return this.columnNames[column - 1];
		}

		/// <summary>
		/// Same lookup as getColumnLabel, so a label and a name never differ.
		/// </summary>
		public virtual string getColumnName(int column)
		{
			return this.columnNames[column - 1];
		}

		public virtual string getSchemaName(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual int getPrecision(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual int getScale(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		/// <summary>
		/// No table is known for these columns, so null is returned instead of throwing.
		/// </summary>
		public virtual string getTableName(int column)
		{
			return null;
		}

		public virtual string getCatalogName(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		/// <summary>
		/// Returns 0 for every column, the value java.sql.Types defines as NULL, so no column
		/// carries a real SQL type.
		/// </summary>
		public virtual int getColumnType(int column)
		{
			return 0;
		}

		public virtual string getColumnTypeName(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isReadOnly(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isWritable(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual bool isDefinitelyWritable(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}

		public virtual string getColumnClassName(int column)
		{
			string message = "unsupported method call";
			throw new SQLException(message);
		}
	}
}
