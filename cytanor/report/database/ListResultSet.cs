/*
 * Rows reach the set through the constructors or addRow, and next() passes over them once. Every
 * value getter goes through getObject(int), which reads currentRow. The by-name getters resolve a
 * column with findColumn, then call the index form. consumedRows and currentRow together form the
 * cursor: getRowCount, next and addRow all rely on the rule that list slots below consumedRows
 * have already been read. Numeric and boolean getters convert through the value's toString, so the
 * stored type matters only through its text.
 */
namespace cytanor.report.database
{
	/// <summary>
	/// Holds report rows in memory behind the JDBC ResultSet interface. Column lookup by name
	/// ignores case, the cursor moves forward only, and each row is released after it is read.
	/// Reading, numeric conversion and metadata are supported; most positioning, update and typed
	/// getters throw SQLException("unsupported method call").
	/// </summary>
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[] { "java.sql.ResultSet" })]
	public class ListResultSet : global::java.lang.Object, global::java.sql.ResultSet, global::java.sql.Wrapper, global::java.lang.AutoCloseable
	{
		// Names exactly as given, or as reported by the source metadata. Only getMetaData reads
		// them, and they are null when the no-argument constructor was used.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private string[] columnNames;

		// Lookup index for findColumn: the entry at position i is the upper-cased name of column i
		// + 1.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private global::java.util.List upperColumnNames;

		// Unread rows occupy indices consumedRows through size() - 1. Each is an object[] whose
		// position j holds column j + 1.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		[global::IKVM.Attributes.Signature("Ljava/util/List<[Ljava/lang/Object;>;")]
		private global::java.util.List rows;

		// Number of rows handed out by next() since the list was last compacted by addRow.
		private int consumedRows;

		// The row returned by the last successful next(); null before the first call and after the
		// end.
		private object[] currentRow;

		// strarr must be non-null because its Length is read first. Example: {"id", "Name"} gives
		// upper names ["ID", "NAME"], so findColumn("name") returns 2. The rows list may start
		// empty and be filled through addRow.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("([Ljava/lang/String;Ljava/util/List<[Ljava/lang/Object;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 127, 66, 105, 100, 104, 109, 104, 53, 167,
			104
		})]
		public ListResultSet(string[] strarr, global::java.util.List rows)
		{
			// num serves only as the initial capacity of the upper-case list.
			int num = strarr.Length;
			// The array is kept as given; upperColumnNames is built alongside it, so both have the
			// same length and order.
			this.columnNames = strarr;
			this.upperColumnNames = new global::java.util.ArrayList(num);
			for (int num2 = 0; num2 < strarr.Length; num2++)
			{
				// Upper-casing uses the same no-argument toUpperCase as findColumn, so both sides
				// of a lookup are converted by the same rule.
				this.upperColumnNames.add(global::java.lang.String.instancehelper_toUpperCase(strarr[num2]));
			}
			// The caller's list is kept, not copied. next() overwrites its slots with null and
			// addRow removes its consumed prefix, so the caller sees these changes.
			this.rows = rows;
		}

		// The row array is stored by reference, and its length is not compared with the column
		// count. A short row fails only when getObject asks for a position it lacks.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 111, 130, 106, 120, 136, 110
		})]
		public virtual void addRow(object[] row)
		{
			// Before appending, drop the prefix of rows already consumed (now null slots) and
			// reset the counter, so that the next unread row sits at index 0 again. Example: with
			// 5 rows of which 2 are consumed, the list shrinks to 3 and then grows to 4, and
			// consumedRows goes from 2 to 0; getRowCount gives 3 before and 4 after. The row
			// already returned by next() stays readable because currentRow holds it directly.
			if (this.consumedRows > 0)
			{
				// Clearing a subList view removes those elements from the backing list itself. The
				// list given to the constructor must therefore allow removal as well as set and
				// add.
				this.rows.subList(0, this.consumedRows).clear();
				this.consumedRows = 0;
			}
			// Appending at the end keeps list order equal to arrival order, which is the order
			// next() returns rows in.
			this.rows.add(row);
		}

		// Example: with columns {"id", "Name"}, both "NAME" and "name" become "NAME", found at
		// list index 1, so the result is 2. "x" throws SQLException with the message Column 'x'
		// does not exist.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 226, 98, 115, 101, 159, 22
		})]
		public virtual int findColumn(string columnName)
		{
			// Both the stored names and the lookup name are upper-cased, so matching ignores case.
			// When names repeat, indexOf returns the first match, and later columns with the same
			// name cannot be reached by name.
			int num = this.upperColumnNames.indexOf(global::java.lang.String.instancehelper_toUpperCase(columnName));
			if (num == -1)
			{
				global::java.sql.SQLException ex = new global::java.sql.SQLException(new global::java.lang.StringBuilder().append("Column '").append(columnName).append("' does not exist").toString());
				throw ex;
			}
			// JDBC column indices are 1-based, so list position 0 becomes column 1.
			return 1 + num;
		}

		// Boolean.TRUE and the string "TRUE" both read as true, since each has the text "true"
		// when case is ignored.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 25, 66, 105
		})]
		public virtual bool getBoolean(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			// A null value reads as false. Otherwise the text of the value counts as true only
			// when it equals "true" ignoring case, so "1" or "yes" give false.
			return @object != null && global::java.lang.Boolean.parseBoolean(global::java.lang.Object.instancehelper_toString(@object));
		}

		// Any value type works as long as its text parses. Integer 7 gives 7.0, and a BigDecimal
		// "1.50" gives 1.5. Leading and trailing white space is accepted by parseDouble.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 44, 66, 105
		})]
		public virtual double getDouble(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			double result;
			// SQL null becomes 0.0, following the JDBC getter convention. Non-null values are
			// parsed from their toString(), so text that is not a number throws
			// NumberFormatException, not SQLException.
			if (@object == null)
			{
				result = 0.0;
			}
			else
			{
				result = global::java.lang.Double.parseDouble(global::java.lang.Object.instancehelper_toString(@object));
			}
			return result;
		}

		// Text is parsed straight to float, so precision beyond float is lost. A magnitude above
		// the float range, such as "1e40", gives Infinity rather than an exception.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 42, 98, 105
		})]
		public virtual float getFloat(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			float result;
			// Null gives 0; any other value is parsed from its text, and unparsable text throws
			// NumberFormatException.
			if (@object == null)
			{
				result = 0f;
			}
			else
			{
				result = global::java.lang.Float.parseFloat(global::java.lang.Object.instancehelper_toString(@object));
			}
			return result;
		}

		// Example: "42" and "-7" parse, while a Long 3000000000 throws NumberFormatException
		// because it lies outside int range.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 40, 130, 105
		})]
		public virtual int getInt(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			int result;
			// Null gives 0. Otherwise the value's text must be a whole number in int range: "1.5",
			// or a Double whose text is "2.0", throws NumberFormatException.
			if (@object == null)
			{
				result = 0;
			}
			else
			{
				result = global::java.lang.Integer.parseInt(global::java.lang.Object.instancehelper_toString(@object));
			}
			return result;
		}

		// Example: an Integer 12 reads as 12L. "9223372036854775807" is the largest accepted text;
		// one more throws NumberFormatException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 38, 162, 105
		})]
		public virtual long getLong(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			long result;
			// Null gives 0. Whole-number text only, within long range; a value like "3.0" throws.
			if (@object == null)
			{
				result = 0L;
			}
			else
			{
				result = global::java.lang.Long.parseLong(global::java.lang.Object.instancehelper_toString(@object));
			}
			return result;
		}

		// The stored object is returned as is, with no copy or conversion, so every typed getter
		// starts from the same value.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 245, 98, 105, 145
		})]
		public virtual object getObject(int columnIndex)
		{
			// currentRow is null before the first next() and after next() has returned false.
			if (this.currentRow == null)
			{
				global::java.sql.SQLException ex = new global::java.sql.SQLException("Cursor position is not in a valid row");
				throw ex;
			}
			// columnIndex is 1-based. A value of 0 or one past the row width fails with the
			// array's index exception, not with SQLException.
			return this.currentRow[columnIndex - 1];
		}

		// next() depends on this count reaching 0 to report the end. A row added by addRow after
		// the end therefore makes next() return true again.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			147
		})]
		public virtual int getRowCount()
		{
			// This is the number of rows not yet read, not the total loaded. Example: 10 rows
			// after 4 next() calls gives 6.
			return this.rows.size() - this.consumedRows;
		}

		// Example: "300" reads as 300, while "40000" throws NumberFormatException because it
		// exceeds the short range.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 35, 66, 105
		})]
		public virtual short getShort(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			short result;
			// Null gives 0. The text must fit the range -32768..32767, or parseShort throws
			// NumberFormatException.
			if (@object == null)
			{
				result = 0;
			}
			else
			{
				result = global::java.lang.Short.parseShort(global::java.lang.Object.instancehelper_toString(@object));
			}
			return result;
		}

		// Example: an Integer 5 gives "5". Any other type gives whatever its own toString
		// produces.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 236, 66, 105
		})]
		public virtual string getString(int columnIndex)
		{
			object @object = this.getObject(columnIndex);
			string result;
			// Null stays null rather than becoming the text "null".
			if (@object == null)
			{
				result = null;
			}
			else
			{
				result = global::java.lang.Object.instancehelper_toString(@object);
			}
			return result;
		}

		// Starts with a new empty list owned by this object, so rows come only from addRow.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 130, 162, 111
		})]
		public ListResultSet(string[] strarr) : this(strarr, new global::java.util.ArrayList())
		{
		}

		// A column count of 0 is allowed: each source row becomes an empty array, and next() still
		// returns true once per source row. If reading the metadata or a row throws, the exception
		// propagates after the source has been closed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 162, 137, 104, 104, 109, 109, 103, 108,
			107, 244, 61, 231, 69, 108, 105, 105, 105, 48,
			169, 105, 166, 187, 3, 163, 228, 60, 187, 3,
			163, 99
		})]
		public ListResultSet(global::java.sql.ResultSet rs)
		{
			// Every row is copied into memory up front, so the source can be closed as soon as
			// this constructor finishes.
			try
			{
				global::java.sql.ResultSetMetaData metaData = rs.getMetaData();
				int columnCount = metaData.getColumnCount();
				this.columnNames = new string[columnCount];
				this.upperColumnNames = new global::java.util.ArrayList(columnCount);
				for (int i = 0; i < columnCount; i++)
				{
					// Names come from getColumnName, 1-based, and are stored alongside an
					// upper-cased copy at the same position for findColumn.
					string columnName = metaData.getColumnName(i + 1);
					this.columnNames[i] = columnName;
					this.upperColumnNames.add(global::java.lang.String.instancehelper_toUpperCase(columnName));
				}
				this.rows = new global::java.util.ArrayList();
				// Reads until the source is exhausted, so all rows are held in memory at once.
				while (rs.next())
				{
					// Each row is a fresh array, since rs.getObject values must not share storage
					// across rows.
					object[] array = new object[columnCount];
					for (int j = 0; j < columnCount; j++)
					{
						// Values are kept as the source driver returned them. Conversion happens
						// later, in the typed getters, through toString.
						array[j] = rs.getObject(j + 1);
					}
					// consumedRows is still 0 here, so addRow only appends.
					this.addRow(array);
				}
			}
			finally
			{
				// The source is closed even when reading fails. An error from close itself is
				// dropped so that it cannot mask an exception from the try block.
				try
				{
					rs.close();
				}
				catch (global::java.sql.SQLException)
				{
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 116, 130, 105, 104, 104, 108
		})]
		public ListResultSet()
		{
			// Without column names, findColumn and the by-name getters fail on the null list, and
			// getMetaData receives null. Rows added here can only be read by index.
			this.columnNames = null;
			this.upperColumnNames = null;
			this.rows = new global::java.util.ArrayList();
		}

		// l1 must contain only strings, since toArray into a string array fails on other element
		// types. l2 is kept by reference, exactly as in the array constructor.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<[Ljava/lang/Object;>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 113, 130, 127, 1
		})]
		public ListResultSet(global::java.util.List l1, global::java.util.List l2) : this((string[])l1.toArray(new string[l1.size()]), l2)
		{
		}

		// Example: after 2 of 5 rows have been read, the returned list still has size 5, with null
		// at indices 0 and 1, until the next addRow compacts it.
		[global::IKVM.Attributes.Signature("()Ljava/util/List<[Ljava/lang/Object;>;")]
		[global::IKVM.Attributes.LineNumberTable(138)]
		public virtual global::java.util.List GetRows()
		{
			// Returns the live list, including null slots for rows already read, not a copy.
			// Changes made through it affect what next() returns.
			return this.rows;
		}

		// Throws on every call, so the concurrency mode cannot be queried.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(155)]
		public virtual int getConcurrency()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, and setFetchDirection throws too, so the direction can be neither read nor
		// changed. Rows always come out in list order.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(163)]
		public virtual int getFetchDirection()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(171)]
		public virtual int getFetchSize()
		{
			// Fetch size has no meaning for rows already in memory; 0 is reported and setFetchSize
			// is ignored.
			return 0;
		}

		// Throws on every call. The nearest internal count, consumedRows, restarts at 0 whenever
		// addRow compacts the list, so it cannot serve as a row number.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(179)]
		public virtual int getRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Returns the same type code whatever the rows or the cursor state. The cursor still moves
		// only through next().
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(187)]
		public virtual int getType()
		{
			return 1004;
		}

		// Throws. The end is reached only by calling next() until it returns false.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(195)]
		public virtual void afterLast()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. Rows already read have been set to null by next(), so the set cannot be rewound
		// and read a second time.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(203)]
		public virtual void beforeFirst()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. There are no pending row changes to cancel, since every updateX method either
		// throws or does nothing.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(211)]
		public virtual void cancelRowUpdates()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Does nothing and succeeds, even though getWarnings throws. No warning state exists in
		// this class.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(219)]
		public virtual void clearWarnings()
		{
		}

		// Does nothing. Rows and cursor stay as they are, next() and the getters keep working
		// afterwards, and isClosed keeps returning false. Dispose calls this method.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(226)]
		public virtual void close()
		{
		}

		// Throws. A row leaves the set only by being read with next(), which nulls its slot.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(233)]
		public virtual void deleteRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. New rows enter only through addRow or the constructors.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(241)]
		public virtual void insertRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as does moveToInsertRow, so there is no insert row to move away from.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(249)]
		public virtual void moveToCurrentRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(257)]
		public virtual void moveToInsertRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. The values are a fixed snapshot, and when they were copied from another
		// ResultSet, that source has already been closed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(265)]
		public virtual void refreshRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. The array held in currentRow cannot be written back through this interface.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(273)]
		public virtual void updateRow()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, like last, absolute and relative. Each would need a random-access cursor, while
		// this one only moves forward through next().
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(281)]
		public virtual bool first()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. After next() has returned false, the same state shows up as getObject throwing
		// the invalid-cursor SQLException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(289)]
		public virtual bool isAfterLast()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws on every call, like isFirst and isLast below, so the cursor answers no position
		// queries.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(297)]
		public virtual bool isBeforeFirst()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(305)]
		public virtual bool isFirst()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. getRowCount returning 0 after a successful next() shows the same condition: the
		// current row is the last one added so far.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(313)]
		public virtual bool isLast()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(321)]
		public virtual bool last()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Example with two rows: the first call returns row 0, sets slot 0 to null and makes
		// consumedRows 1. The second call returns row 1. The third returns false and clears
		// currentRow. An addRow after that compacts the list down to the new row alone, and the
		// next call returns true with that row.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 60, 98, 106, 104, 131, 125, 127, 2
		})]
		public virtual bool next()
		{
			bool result;
			// Remaining rows are counted, not total rows, so this is false once every row has been
			// consumed. On that path currentRow is cleared, and later getters throw the
			// invalid-cursor SQLException instead of repeating the last row.
			if (this.getRowCount() <= 0)
			{
				this.currentRow = null;
				result = false;
			}
			else
			{
				// Rows are handed out in list order starting at consumedRows. Nothing ever moves
				// the cursor back, so each row is read at most once.
				this.currentRow = (object[])this.rows.get(this.consumedRows);
				// Null the consumed slot so the list stops holding the row once it has been handed
				// out. currentRow keeps its own reference, so the row stays readable until the
				// next call. Every slot below consumedRows is therefore null.
				this.rows.set(this.consumedRows++, null);
				result = true;
			}
			return result;
		}

		// Throws. The slot of the previous row is already null, so it could not be returned.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(344)]
		public virtual bool previous()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as do rowInserted and rowUpdated, since rows are never marked as changed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(352)]
		public virtual bool rowDeleted()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(360)]
		public virtual bool rowInserted()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(368)]
		public virtual bool rowUpdated()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. Because the numeric getters return 0 for SQL null, null can be told apart only
		// by calling getObject or getString and testing the result.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(376)]
		public virtual bool wasNull()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws without reading the row, unlike getShort and getInt, which parse the value's
		// text.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(384)]
		public virtual byte getByte(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws for every direction, including forward.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(437)]
		public virtual void setFetchDirection(int direction)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Ignored for every value, negatives included, so it never throws.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(445)]
		public virtual void setFetchSize(int rows)
		{
		}

		// Throws, so a column cannot be set to null through this interface.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(452)]
		public virtual void updateNull(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws for every row number, including 1.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(460)]
		public virtual bool absolute(int row)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws even for a move of 0 or 1.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(477)]
		public virtual bool relative(int rowsToMove)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. A stored byte[] can still be obtained as an object through getObject.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(485)]
		public virtual byte[] getBytes(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. Together with updateDouble, updateFloat, updateInt, updateLong, updateShort,
		// updateBoolean and updateBytes below, this means no primitive value can be written into a
		// row.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(493)]
		public virtual void updateByte(int columnIndex, byte x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(501)]
		public virtual void updateDouble(int columnIndex, double x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(509)]
		public virtual void updateFloat(int columnIndex, float x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(517)]
		public virtual void updateInt(int columnIndex, int x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(525)]
		public virtual void updateLong(int columnIndex, long x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(533)]
		public virtual void updateShort(int columnIndex, short x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(541)]
		public virtual void updateBoolean(int columnIndex, bool x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(549)]
		public virtual void updateBytes(int columnIndex, byte[] x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as do getBinaryStream, getUnicodeStream and getCharacterStream. No stream access
		// to values exists, even when the stored value is a string.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(557)]
		public virtual global::java.io.InputStream getAsciiStream(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(565)]
		public virtual global::java.io.InputStream getBinaryStream(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(573)]
		public virtual global::java.io.InputStream getUnicodeStream(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// These stream updates that take an int length throw. The overloads that take a long
		// length or no length, further down, do nothing.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(581)]
		public virtual void updateAsciiStream(int columnIndex, global::java.io.InputStream x, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(589)]
		public virtual void updateBinaryStream(int columnIndex, global::java.io.InputStream x, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(597)]
		public virtual global::java.io.Reader getCharacterStream(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(605)]
		public virtual void updateCharacterStream(int columnIndex, global::java.io.Reader x, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as does the overload with a scale, whatever the scale value.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(624)]
		public virtual void updateObject(int columnIndex, object x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(632)]
		public virtual void updateObject(int columnIndex, object x, int scale)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws. No database cursor stands behind the in-memory rows.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(640)]
		public virtual string getCursorName()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(657)]
		public virtual void updateString(int columnIndex, string x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws before any lookup, so an unknown column name gets the unsupported-call message
		// rather than Column 'x' does not exist.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(665)]
		public virtual byte getByte(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(673)]
		public virtual double getDouble(string columnName)
		{
			// Name lookup throws SQLException for an unknown column before any value is read.
			return this.getDouble(this.findColumn(columnName));
		}

		// Resolves the name with findColumn, then reads by index. For example, "Price" in the
		// second column reads column 2, whatever the case of the argument.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(681)]
		public virtual float getFloat(string columnName)
		{
			return this.getFloat(this.findColumn(columnName));
		}

		// An unknown name throws SQLException from findColumn. A known one can still throw
		// NumberFormatException from the value's text.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(701)]
		public virtual int getInt(string columnName)
		{
			return this.getInt(this.findColumn(columnName));
		}

		// Null reads as 0 here, just as in the index form, since this method adds only the lookup.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(709)]
		public virtual long getLong(string columnName)
		{
			return this.getLong(this.findColumn(columnName));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(717)]
		public virtual short getShort(string columnName)
		{
			return this.getShort(this.findColumn(columnName));
		}

		// Throws without resolving the name, like the other by-name update methods that throw.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(725)]
		public virtual void updateNull(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// The lookup ignores case and the text comparison is the same as in the index form, so a
		// column "Active" holding "True" reads as true.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(733)]
		public virtual bool getBoolean(string columnName)
		{
			return this.getBoolean(this.findColumn(columnName));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(741)]
		public virtual byte[] getBytes(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(749)]
		public virtual void updateByte(string columnName, byte x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(757)]
		public virtual void updateDouble(string columnName, double x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(765)]
		public virtual void updateFloat(string columnName, float x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(773)]
		public virtual void updateInt(string columnName, int x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(781)]
		public virtual void updateLong(string columnName, long x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(789)]
		public virtual void updateShort(string columnName, short x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(797)]
		public virtual void updateBoolean(string columnName, bool x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(805)]
		public virtual void updateBytes(string columnName, byte[] x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as do the other BigDecimal overloads. A stored BigDecimal is returned as is by
		// getObject, and getDouble converts its text.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(813)]
		public virtual global::java.math.BigDecimal getBigDecimal(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// The scale is never applied, because the call throws first.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(821)]
		public virtual global::java.math.BigDecimal getBigDecimal(int columnIndex, int scale)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(829)]
		public virtual void updateBigDecimal(int columnIndex, global::java.math.BigDecimal x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(837)]
		public virtual global::java.net.URL getURL(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as do getBlob, getClob and getRef and their update counterparts. Values of these
		// kinds reach callers only through getObject.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(845)]
		public virtual global::java.sql.Array getArray(int i)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(853)]
		public virtual void updateArray(int columnIndex, global::java.sql.Array x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(861)]
		public virtual global::java.sql.Blob getBlob(int i)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(869)]
		public virtual void updateBlob(int columnIndex, global::java.sql.Blob x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(877)]
		public virtual global::java.sql.Clob getClob(int i)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(885)]
		public virtual void updateClob(int columnIndex, global::java.sql.Clob x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Throws, as do the getTime and getTimestamp overloads, with or without a Calendar. A
		// stored date or time object is returned unchanged by getObject, and getString gives its
		// toString text.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(893)]
		public virtual global::java.sql.Date getDate(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(901)]
		public virtual void updateDate(int columnIndex, global::java.sql.Date x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(909)]
		public virtual global::java.sql.Ref getRef(int i)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(917)]
		public virtual void updateRef(int columnIndex, global::java.sql.Ref x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// The column count reported comes from columnNames, not from the width of the rows, so
		// rows added with another length are not reflected in it.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(925)]
		public virtual global::java.sql.ResultSetMetaData getMetaData()
		{
			// Metadata is rebuilt from the stored names on each call.
			return new global::cytanor.report.database.ResultSets.StringResultSetMetaData(this.columnNames);
		}

		// Throws on every call, even though nothing in this class records a warning.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(933)]
		public virtual global::java.sql.SQLWarning getWarnings()
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(941)]
		public virtual global::java.sql.Statement getStatement()
		{
			// No Statement produced these rows, so there is none to return.
			return null;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(949)]
		public virtual global::java.sql.Time getTime(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(957)]
		public virtual void updateTime(int columnIndex, global::java.sql.Time x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(965)]
		public virtual global::java.sql.Timestamp getTimestamp(int columnIndex)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(973)]
		public virtual void updateTimestamp(int columnIndex, global::java.sql.Timestamp x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// The by-name stream getters throw before looking up the name, so they fail the same way
		// for known and unknown columns.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(981)]
		public virtual global::java.io.InputStream getAsciiStream(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(989)]
		public virtual global::java.io.InputStream getBinaryStream(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(997)]
		public virtual global::java.io.InputStream getUnicodeStream(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1005)]
		public virtual void updateAsciiStream(string columnName, global::java.io.InputStream x, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1013)]
		public virtual void updateBinaryStream(string columnName, global::java.io.InputStream x, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1021)]
		public virtual global::java.io.Reader getCharacterStream(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1029)]
		public virtual void updateCharacterStream(string columnName, global::java.io.Reader reader, int length)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1037)]
		public virtual object getObject(string columnName)
		{
			// Same case-insensitive lookup as findColumn; the first column with a matching name
			// wins.
			return this.getObject(this.findColumn(columnName));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1045)]
		public virtual void updateObject(string columnName, object x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1053)]
		public virtual void updateObject(string columnName, object x, int scale)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// An SQL null stays null through the by-name form too. The name lookup is the only added
		// source of a SQLException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1061)]
		public virtual string getString(string columnName)
		{
			return this.getString(this.findColumn(columnName));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1069)]
		public virtual void updateString(string columnName, string x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1077)]
		public virtual global::java.math.BigDecimal getBigDecimal(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1085)]
		public virtual global::java.math.BigDecimal getBigDecimal(string columnName, int scale)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1093)]
		public virtual void updateBigDecimal(string columnName, global::java.math.BigDecimal x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1101)]
		public virtual global::java.net.URL getURL(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1109)]
		public virtual global::java.sql.Array getArray(string colName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1117)]
		public virtual void updateArray(string columnName, global::java.sql.Array x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1125)]
		public virtual global::java.sql.Blob getBlob(string colName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1133)]
		public virtual void updateBlob(string columnName, global::java.sql.Blob x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1141)]
		public virtual global::java.sql.Clob getClob(string colName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1149)]
		public virtual void updateClob(string columnName, global::java.sql.Clob x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1157)]
		public virtual global::java.sql.Date getDate(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1165)]
		public virtual void updateDate(string columnName, global::java.sql.Date x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// The Calendar is never read; the call throws before using it.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1173)]
		public virtual global::java.sql.Date getDate(int columnIndex, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1181)]
		public virtual global::java.sql.Ref getRef(string colName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1189)]
		public virtual void updateRef(string columnName, global::java.sql.Ref x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1197)]
		public virtual global::java.sql.Time getTime(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1205)]
		public virtual void updateTime(string columnName, global::java.sql.Time x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1213)]
		public virtual global::java.sql.Time getTime(int columnIndex, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1221)]
		public virtual global::java.sql.Timestamp getTimestamp(string columnName)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1229)]
		public virtual void updateTimestamp(string columnName, global::java.sql.Timestamp x)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1237)]
		public virtual global::java.sql.Timestamp getTimestamp(int columnIndex, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Neither the name nor the Calendar is used; the call throws at once.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1245)]
		public virtual global::java.sql.Date getDate(string columnName, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1253)]
		public virtual global::java.sql.Time getTime(string columnName, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1261)]
		public virtual global::java.sql.Timestamp getTimestamp(string columnName, global::java.util.Calendar cal)
		{
			global::java.sql.SQLException ex = new global::java.sql.SQLException("unsupported method call");
			throw ex;
		}

		// Returns 0 on every call. The value does not depend on close or on any setting.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1269)]
		public virtual int getHoldability()
		{
			return 0;
		}

		// Returns null for any index and cursor state without reading the row, so neither an
		// invalid cursor nor an invalid index is reported here.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1277)]
		public virtual global::java.io.Reader getNCharacterStream(int columnIndex)
		{
			return null;
		}

		// The label is not resolved, so any label, even null, gives null.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1286)]
		public virtual global::java.io.Reader getNCharacterStream(string columnLabel)
		{
			return null;
		}

		// Returns null whatever value is stored; getObject gives the stored value itself.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1295)]
		public virtual global::java.sql.NClob getNClob(int columnIndex)
		{
			return null;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1304)]
		public virtual global::java.sql.NClob getNClob(string columnLabel)
		{
			return null;
		}

		// Returns null even when the column holds text, unlike getString, which returns the
		// value's toString.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1313)]
		public virtual string getNString(int columnIndex)
		{
			return null;
		}

		// The name is not looked up, so an unknown column also gives null rather than the
		// SQLException from findColumn.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1321)]
		public virtual string getNString(string columnLabel)
		{
			return null;
		}

		// Returns null without consulting the row or the map. Only the single-argument getObject
		// reads stored values.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("(ILjava/util/Map<Ljava/lang/String;Ljava/lang/Class<*>;>;)Ljava/lang/Object;")]
		[global::IKVM.Attributes.LineNumberTable(1329)]
		public virtual object getObject(int columnIndex, global::java.util.Map map)
		{
			return null;
		}

		// Returns null for every requested type, so typed retrieval through this overload never
		// yields a value.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(ILjava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(1337)]
		public virtual object getObject(int columnIndex, global::java.lang.Class type)
		{
			return null;
		}

		// Neither the label nor the map is read, and the result is always null.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Class<*>;>;)Ljava/lang/Object;")]
		[global::IKVM.Attributes.LineNumberTable(1345)]
		public virtual object getObject(string columnLabel, global::java.util.Map map)
		{
			return null;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(1353)]
		public virtual object getObject(string columnLabel, global::java.lang.Class type)
		{
			return null;
		}

		// Returns null for any column, since rows carry no row identifiers.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1361)]
		public virtual global::java.sql.RowId getRowId(int columnIndex)
		{
			return null;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1369)]
		public virtual global::java.sql.RowId getRowId(string columnLabel)
		{
			return null;
		}

		// Returns null whether or not the column holds XML text.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1377)]
		public virtual global::java.sql.SQLXML getSQLXML(int columnIndex)
		{
			return null;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1385)]
		public virtual global::java.sql.SQLXML getSQLXML(string columnLabel)
		{
			return null;
		}

		// Always false, since close() changes no state.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1393)]
		public virtual bool isClosed()
		{
			return false;
		}

		// Accepted and ignored, like every update overload from here to the end of the update
		// methods. The stream is not read, and the row does not change.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1401)]
		public virtual void updateAsciiStream(int columnIndex, global::java.io.InputStream x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1408)]
		public virtual void updateAsciiStream(string columnLabel, global::java.io.InputStream x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1415)]
		public virtual void updateAsciiStream(int columnIndex, global::java.io.InputStream x, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1422)]
		public virtual void updateAsciiStream(string columnLabel, global::java.io.InputStream x, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1429)]
		public virtual void updateBinaryStream(int columnIndex, global::java.io.InputStream x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1436)]
		public virtual void updateBinaryStream(string columnLabel, global::java.io.InputStream x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1443)]
		public virtual void updateBinaryStream(int columnIndex, global::java.io.InputStream x, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1450)]
		public virtual void updateBinaryStream(string columnLabel, global::java.io.InputStream x, long length)
		{
		}

		// The input stream is neither read nor closed, so it stays the caller's to close.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1457)]
		public virtual void updateBlob(int columnIndex, global::java.io.InputStream inputStream)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1464)]
		public virtual void updateBlob(string columnLabel, global::java.io.InputStream inputStream)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1471)]
		public virtual void updateBlob(int columnIndex, global::java.io.InputStream inputStream, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1478)]
		public virtual void updateBlob(string columnLabel, global::java.io.InputStream inputStream, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1485)]
		public virtual void updateCharacterStream(int columnIndex, global::java.io.Reader x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1492)]
		public virtual void updateCharacterStream(string columnLabel, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1499)]
		public virtual void updateCharacterStream(int columnIndex, global::java.io.Reader x, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1506)]
		public virtual void updateCharacterStream(string columnLabel, global::java.io.Reader reader, long length)
		{
		}

		// Does nothing, whereas updateClob(int, Clob) above throws. The overload chosen decides
		// between silence and an exception.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1513)]
		public virtual void updateClob(int columnIndex, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1520)]
		public virtual void updateClob(string columnLabel, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1527)]
		public virtual void updateClob(int columnIndex, global::java.io.Reader reader, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1534)]
		public virtual void updateClob(string columnLabel, global::java.io.Reader reader, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1541)]
		public virtual void updateNCharacterStream(int columnIndex, global::java.io.Reader x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1548)]
		public virtual void updateNCharacterStream(string columnLabel, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1555)]
		public virtual void updateNCharacterStream(int columnIndex, global::java.io.Reader x, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1562)]
		public virtual void updateNCharacterStream(string columnLabel, global::java.io.Reader reader, long length)
		{
		}

		// Does nothing for every column, including indices beyond the row width, since no index is
		// checked.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1569)]
		public virtual void updateNClob(int columnIndex, global::java.sql.NClob nClob)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1576)]
		public virtual void updateNClob(string columnLabel, global::java.sql.NClob nClob)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1583)]
		public virtual void updateNClob(int columnIndex, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1590)]
		public virtual void updateNClob(string columnLabel, global::java.io.Reader reader)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1597)]
		public virtual void updateNClob(int columnIndex, global::java.io.Reader reader, long length)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1604)]
		public virtual void updateNClob(string columnLabel, global::java.io.Reader reader, long length)
		{
		}

		// Does nothing, whereas updateString throws. In both cases the row keeps its value.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1611)]
		public virtual void updateNString(int columnIndex, string nString)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1618)]
		public virtual void updateNString(string columnLabel, string nString)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1625)]
		public virtual void updateRowId(int columnIndex, global::java.sql.RowId x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1632)]
		public virtual void updateRowId(string columnLabel, global::java.sql.RowId x)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1639)]
		public virtual void updateSQLXML(int columnIndex, global::java.sql.SQLXML xmlObject)
		{
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1646)]
		public virtual void updateSQLXML(string columnLabel, global::java.sql.SQLXML xmlObject)
		{
		}

		// Returns false for every interface, consistent with unwrap, which returns null instead of
		// throwing.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)Z")]
		[global::IKVM.Attributes.LineNumberTable(1653)]
		public virtual bool isWrapperFor(global::java.lang.Class iface)
		{
			return false;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.sql.SQLException"
		})]
		[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)TT;")]
		[global::IKVM.Attributes.LineNumberTable(1661)]
		public virtual object unwrap(global::java.lang.Class iface)
		{
			return null;
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Code)]
		public virtual void updateObject(int b, object c, global::java.sql.SQLType d, int e)
		{
			// Delegates to the default method that the ResultSet interface supplies for this
			// overload.
			global::java.sql.ResultSet.__na40e6986bcdc442f47163b81(this, b, c, d, e);
		}

		// Like the other SQLType overloads, this passes the call to the interface's default
		// implementation. The JDBC default for these update methods throws
		// SQLFeatureNotSupportedException.
		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Code)]
		public virtual void updateObject(string b, object c, global::java.sql.SQLType d, int e)
		{
			global::java.sql.ResultSet.__na40e6986bcdc442f47163b81(this, b, c, d, e);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Code)]
		public virtual void updateObject(int b, object c, global::java.sql.SQLType d)
		{
			global::java.sql.ResultSet.__na40e6986bcdc442f47163b81(this, b, c, d);
		}

		[global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace | global::IKVM.Attributes.HideFromJavaFlags.Code)]
		public virtual void updateObject(string b, object c, global::java.sql.SQLType d)
		{
			global::java.sql.ResultSet.__na40e6986bcdc442f47163b81(this, b, c, d);
		}

		void global::System.IDisposable.Dispose()
		{
			// Lets the object be used in a C# using block; disposal runs the no-op close().
			this.close();
		}
	}
}
