/*
 * Represents a report field bound to one column of a table source. setName parses a full name into
 * table and column parts, resolves the table through the definition's database tables, takes the
 * column's value type from it and notifies listeners. rename can instead merge this field with an
 * existing field that already has the new name. getValue works in two modes: with no row source it
 * yields the column identifier text, otherwise it reads the current row's object through a cached
 * field index.
 */
using System;

namespace cytanor.report
{
	[Serializable]
	public class DatabaseField : Field
	{
		internal int columnIndex;

		internal Field sourceField;

		internal TableSource tableSource;

		/// <summary>
		/// Never null, because the constructor and setColumnLabel store an empty string instead, so
		/// hasColumnLabel can trim it without a null check.
		/// </summary>
		private string columnLabel;

		internal string shortName;

		internal DatabaseField(ReportRendererBase ren)
		{
			this.tableSource = null;
			this.columnLabel = "";
			this.type = 14;
			this.Definition = ren;
		}

		public virtual string getColumnLabel()
		{
			// A label made only of whitespace counts as absent, so the short column name is
			// returned instead.
			if (!this.hasColumnLabel())
			{
				return this.getShortName();
			}
			return this.columnLabel;
		}

		public virtual string getShortName()
		{
			return this.shortName;
		}

		public virtual bool hasColumnLabel()
		{
			return global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(this.columnLabel)) > 0;
		}

		public virtual void setColumnLabel(string columnLabel)
		{
			if (columnLabel == null)
			{
				columnLabel = "";
			}
			this.columnLabel = columnLabel;
			Fields.NotifyRefreshSafely(this.Definition, this, 2);
		}

		public override void setName(string fullname)
		{
			if (fullname == null || global::java.lang.String.instancehelper_length(fullname) == 0)
			{
				string message = "The name of a database field cannot be empty.";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			string tableName;
			string columnName;
			try
			{
				// The delimiters are returned as tokens, so "My.T".C splits into ", My, ., T, ",
				// ., C; a quoted table name is rebuilt token by token up to the closing quote,
				// giving "My.T" with its quotes kept, and the column becomes C.
				global::java.util.StringTokenizer tokenizer = new global::java.util.StringTokenizer(fullname, "\".", true);
				tableName = tokenizer.nextToken();
				if (global::java.lang.String.instancehelper_equals(tableName, "\""))
				{
					string token;
					do
					{
						token = tokenizer.nextToken();
						tableName = new global::java.lang.StringBuilder().append(tableName).append(token).toString();
					}
					while (!global::java.lang.String.instancehelper_equals(token, "\""));
				}
				// Skips the dot between table and column; any later tokens, dots included, are
				// appended to the column name, so T.a.b yields column a.b.
				tokenizer.nextToken();
				columnName = tokenizer.nextToken();
				while (tokenizer.hasMoreTokens())
				{
					string part = tokenizer.nextToken();
					columnName = new global::java.lang.StringBuilder().append(columnName).append(part).toString();
				}
			}
			catch (global::java.lang.Exception)
			{
				// A name with no column part, such as T alone, makes nextToken throw; every parse
				// failure is reported as a report exception carrying the full name.
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fms, new object[]
				{
					fullname
				});
			}
			this.tableSource = this.Definition.GetDatabaseTables().getTablesource(tableName);
			int columnType = this.tableSource.GetColumnTypeByName(columnName);
			// A column type of -1 makes the method return without changing the name, short name or
			// value type and without notifying, although tableSource has already been replaced by
			// then.
			if (columnType == -1)
			{
				return;
			}
			this.name = fullname;
			this.shortName = columnName;
			this.valueType = columnType;
			Fields.NotifyRefreshSafely(this.Definition, this, 2);
		}

		public virtual TableSource getTableSource()
		{
			return this.tableSource;
		}

		public override void rename(string newName)
		{
			// When another field in the record list already has the new name, that field is
			// dropped from the record list and from its table source, this field moves into that
			// table source, and the dropped field's reference holders are carried over to this
			// one.
			if (this.Definition.GetRecordList().ContainsName(newName))
			{
				DatabaseField databaseField = this.Definition.GetRecordList().GetFieldByName(newName);
				this.Definition.GetRecordList().Remove(databaseField);
				TableSource tableSource = databaseField.tableSource;
				this.getTableSource().RemoveField(this);
				tableSource.AdoptField(this);
				tableSource.RemoveField(databaseField);
				ReferenceHolder[] referenceHolders = databaseField.getReferenceHolders();
				int num = referenceHolders.Length;
				for (int i = 0; i < num; i++)
				{
					ReferenceHolder holder = referenceHolders[i];
					this.addReferenceHolder(holder);
				}
			}
			int dotIndex = global::java.lang.String.instancehelper_indexOf(newName, ".");
			// The short name is the text after the first dot; with no dot indexOf gives -1 and the
			// whole name is kept.
			this.shortName = global::java.lang.String.instancehelper_substring(newName, dotIndex + 1);
			base.rename(newName);
		}

		internal override Field[] GetChildren(int i)
		{
			return new DatabaseField[i];
		}

		protected internal override void WriteContent(global::java.io.PrintWriter pw, int i)
		{
		}

		internal override void ApplyAttribute(int i, string str, ReportParser parser)
		{
			// Attribute code 174 sets the short name directly; all other codes go to the base
			// handler.
			if (i == 174)
			{
				this.shortName = str;
				return;
			}
			base.ApplyAttribute(i, str, parser);
		}

		internal override object getValue()
		{
			ReportRowProcessor rows = this.Definition.GetDataSource();
			// Without a row source there are no row values, so the column identifier is returned,
			// converted by the data factory when it is a Database; the field's own table source is
			// preferred, otherwise the first datasource of the database tables.
			if (rows.GetRowSource() == null)
			{
				Datasource datasource;
				if (this.tableSource != null)
				{
					datasource = this.tableSource.getDatasource();
				}
				else
				{
					datasource = this.Definition.GetDatabaseTables().getDatasource(0);
				}
				cytanor.report.database.DataFactory dataFactory = datasource.getDataFactory();
				if (dataFactory is Database)
				{
					return ((Database)dataFactory).convertIdentifier(datasource, this.name);
				}
				return this.name;
			}
			else
			{
				int index = this.GetSortIndex();
				// A negative sort index means the row position has not been looked up yet; it is
				// resolved once from the row processor and reused for later rows.
				if (index < 0)
				{
					this.SetSortIndex(rows.GetFieldIndex(this));
					index = this.GetSortIndex();
				}
				return rows.getObject(index);
			}
		}

		public override string toString()
		{
			return new global::java.lang.StringBuilder().append(base.toString()).append("_").append(this.columnLabel).append("_").append(this.shortName).append("_").append(this.columnIndex).toString();
		}
	}
}
