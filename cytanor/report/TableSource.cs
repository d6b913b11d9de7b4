using cytanor.report.list;
using cytanor.report.parser;

namespace cytanor.report
{
	/// <summary>
	/// One source of rows of a <see cref="Datasource"/>: a table or view (type 1), a stored procedure (type 2) or an SQL
	/// command (type 3), known in the report under its alias. It keeps its columns (name, type, description) with a
	/// <see cref="DatabaseField"/> for each, reads them from the data factory (<see cref="refresh"/>), gives the SQL and
	/// result set the data factories read, and is written to and read from the report XML (TableSource element).
	/// </summary>
	[System.Serializable]
	public class TableSource : java.lang.Object, ReferenceHolder, NodeParser
	{
		public const int TYPE_TABLE = 1;
		public const int TYPE_PROCEDURE = 2;
		public const int TYPE_COMMAND = 3;

		/// <summary>The engine of the report the source belongs to.</summary>
		internal Engine engine;
		internal Datasource datasource;
		private string databaseIdentifier;
		private string alias;
		private string sql;
		private bool quoteStringPrompts = true;
		/// <summary>0 until known, else TYPE_*.</summary>
		private int type;
		private readonly java.util.ArrayList columnNames = new java.util.ArrayList();
		private readonly java.util.ArrayList columnTypes = new java.util.ArrayList();
		private readonly java.util.ArrayList columnDescriptions = new java.util.ArrayList();
		private readonly DatabaseFieldList fields = new DatabaseFieldList();
		private readonly ReferenceTracker referenceTracker;
		private string[] lines;
		private ParameterList parameters;
		[System.NonSerialized]
		private java.lang.StringBuilder sqlText;

		/// <summary>Class initialisation hook the creators call before a new source.</summary>
		internal static void InitializeTableSourceStatics()
		{
		}

		public TableSource(Engine engine, Datasource datasource)
		{
			this.engine = engine;
			this.datasource = datasource;
			this.referenceTracker = new ReferenceTracker(this);
		}

		public TableSource(string databaseIdentifier, string alias, Engine engine, Datasource datasource)
			: this(engine, datasource)
		{
			this.databaseIdentifier = databaseIdentifier;
			this.alias = alias;
		}

		public virtual Datasource getDatasource()
		{
			return this.datasource;
		}

		public virtual void setDatasource(Datasource datasource)
		{
			this.datasource = datasource;
		}

		public virtual string getAlias()
		{
			return this.alias;
		}

		internal virtual void SetAlias(string alias)
		{
			this.alias = alias;
		}

		public virtual string getDatabaseIdentifier()
		{
			return this.databaseIdentifier;
		}

		internal virtual void SetDatabaseIdentifier(string databaseIdentifier)
		{
			this.databaseIdentifier = databaseIdentifier;
		}

		/// <summary>Names another table, view or procedure: its type is found out again.</summary>
		public virtual void setDatabaseIdentifierName(string databaseIdentifier)
		{
			this.databaseIdentifier = databaseIdentifier;
			if (this.sql == null)
			{
				this.type = 0;
			}
		}

		/// <summary>The source name as the data factory parses it into catalog, schema and name.</summary>
		internal virtual string GetSourceName()
		{
			return this.databaseIdentifier;
		}

		public virtual string getSql()
		{
			return this.sql;
		}

		/// <summary>An SQL command makes the source type 3; null makes it a named table or procedure again.</summary>
		public virtual void setSql(string sql)
		{
			this.sql = sql;
			this.type = sql != null ? TYPE_COMMAND : 0;
		}

		public virtual void setQuoteStringPrompts(bool quoteStringPrompts)
		{
			this.quoteStringPrompts = quoteStringPrompts;
		}

		/// <summary>The SQL command with the prompt placeholders replaced by the prompt values, in the database's syntax.</summary>
		public virtual string getSqlWithPromptFieldValues()
		{
			if (this.sql == null)
			{
				return null;
			}
			cytanor.report.database.sql.SqlSyntax syntax = ((Database)this.datasource.getDataFactory()).getSqlSyntax();
			return new cytanor.report.database.sql.PromptPlaceholderReplacer(syntax).setQuoteStringPrompts(this.quoteStringPrompts).replace(this.sql, this.engine.getFields());
		}

		/// <summary>The type as far as it is known, without asking the database (0: not known yet).</summary>
		internal virtual int GetKnownType()
		{
			return this.type;
		}

		/// <summary>The type of the source; for a named source the data factory tells a procedure from a table.</summary>
		public virtual int getType()
		{
			if (this.type == 0)
			{
				if (this.sql != null)
				{
					this.type = TYPE_COMMAND;
				}
				else
				{
					cytanor.report.database.DataFactory factory = this.datasource.getDataFactory();
					if (factory is Database database && database.useJdbcDriver())
					{
						this.parameters = new ParameterList();
						this.type = database.scanSourceType(this, this.parameters, true) ? TYPE_PROCEDURE : TYPE_TABLE;
					}
					else
					{
						this.type = TYPE_TABLE;
					}
				}
			}
			return this.type;
		}

		/// <summary>The source as it stands in a FROM clause: the command in brackets or the source name.</summary>
		internal virtual string GetFromClauseSource()
		{
			if (this.sql != null)
			{
				return new java.lang.StringBuilder().append("(").append(this.getSqlWithPromptFieldValues()).append(")").toString();
			}
			return this.databaseIdentifier;
		}

		/// <summary>
		/// The statement that reads the whole source: the command, the call of a procedure (its input parameters as
		/// prompt placeholders) or a select of the table.
		/// </summary>
		internal virtual string GetReadAllStatement(bool force)
		{
			switch (this.getType())
			{
				case TYPE_COMMAND:
					return this.getSqlWithPromptFieldValues();
				case TYPE_PROCEDURE:
				{
					java.lang.StringBuilder call = new java.lang.StringBuilder().append("{call ").append(this.databaseIdentifier);
					java.util.List inputs = this.getInputParameters();
					if (inputs.size() > 0)
					{
						call.append("(");
						for (int i = 0; i < inputs.size(); i++)
						{
							if (i > 0)
							{
								call.append(", ");
							}
							call.append("{?").append(((PromptField)inputs.get(i)).getName()).append("}");
						}
						call.append(")");
					}
					string text = call.append("}").toString();
					cytanor.report.database.sql.SqlSyntax syntax = ((Database)this.datasource.getDataFactory()).getSqlSyntax();
					return new cytanor.report.database.sql.PromptPlaceholderReplacer(syntax).setQuoteStringPrompts(this.quoteStringPrompts).replace(text, this.engine.getFields());
				}
				default:
					return new java.lang.StringBuilder().append("SELECT * FROM ").append(this.databaseIdentifier).toString();
			}
		}

		/// <summary>The rows of the source, read through the datasource's connection.</summary>
		public virtual java.sql.ResultSet getResultSet()
		{
			java.sql.Connection connection = this.datasource.getConnection();
			java.sql.Statement statement = connection.createStatement();
			return cytanor.report.database.DatabaseUtils.executeQuery(statement, this.GetReadAllStatement(false), null);
		}

		/// <summary>The prompts that feed the input parameters of this stored procedure.</summary>
		public virtual java.util.List getInputParameters()
		{
			java.util.ArrayList inputs = new java.util.ArrayList();
			Fields reportFields = this.engine.getFields();
			for (int i = 0; i < reportFields.getPromptFieldsCount(); i++)
			{
				PromptField prompt = reportFields.getPromptField(i);
				if (prompt.tableSource == this)
				{
					inputs.add(prompt);
				}
			}
			return inputs;
		}

		/// <summary>Reads the columns anew from the data factory; fields of columns that stay keep their objects.</summary>
		public virtual void refresh()
		{
			java.util.List columns = this.datasource.getDataFactory().getColumns(this);
			java.util.ArrayList oldNames = new java.util.ArrayList(this.columnNames);
			DatabaseFieldList oldFields = (DatabaseFieldList)this.fields.clone();
			this.columnNames.clear();
			this.columnTypes.clear();
			this.columnDescriptions.clear();
			this.fields.clear();
			for (int i = 0; i < columns.size(); i++)
			{
				cytanor.report.database.ColumnInfo column = (cytanor.report.database.ColumnInfo)columns.get(i);
				int old = oldNames.indexOf(column.getName());
				if (old >= 0)
				{
					DatabaseField field = oldFields.GetField(old);
					field.valueType = column.getColumnType();
					this.columnNames.add(column.getName());
					this.columnTypes.add(java.lang.Integer.valueOf(column.getColumnType()));
					this.columnDescriptions.add(null);
					this.fields.Add(field);
				}
				else
				{
					this.addColumn(column.getName(), column.getColumnType());
				}
			}
		}

		public virtual int getColumnCount()
		{
			return this.columnNames.size();
		}

		public virtual string getColumnName(int index)
		{
			return (string)this.columnNames.get(index);
		}

		public virtual string[] getColumnNames()
		{
			return (string[])this.columnNames.toArray(new string[this.columnNames.size()]);
		}

		public virtual int getColumnType(int index)
		{
			return ((java.lang.Integer)this.columnTypes.get(index)).intValue();
		}

		/// <summary>The type of the named column, -1 when the source has no such column.</summary>
		internal virtual int GetColumnTypeByName(string columnName)
		{
			int index = this.columnNames.indexOf(columnName);
			return index < 0 ? -1 : this.getColumnType(index);
		}

		public virtual void addColumn(string name, int columnType)
		{
			this.addColumn(name, columnType, null);
		}

		/// <summary>Adds a column and its field (named alias.column); a column already there is left as it is.</summary>
		public virtual void addColumn(string name, int columnType, string description)
		{
			if (this.columnNames.contains(name))
			{
				return;
			}
			DatabaseField field = new DatabaseField(this.engine.ReportModel);
			field.shortName = name;
			field.name = new java.lang.StringBuilder().append(this.alias).append(".").append(name).toString();
			field.valueType = columnType;
			field.tableSource = this;
			this.columnNames.add(name);
			this.columnTypes.add(java.lang.Integer.valueOf(columnType));
			this.columnDescriptions.add(description);
			this.fields.Add(field);
			this.engine.ReportModel.GetRecordList().Add(field);
		}

		/// <summary>Throws when a field of the column is still used in the report.</summary>
		public virtual bool canRemoveColumn(string name)
		{
			DatabaseField field = this.getDatabaseField(name);
			if (field != null && field.isUsed())
			{
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqa, new object[] { field.getName(), this.alias });
			}
			return true;
		}

		public virtual void removeColumn(string name)
		{
			int index = this.columnNames.indexOf(name);
			if (index < 0)
			{
				return;
			}
			this.columnNames.remove(index);
			this.columnTypes.remove(index);
			this.columnDescriptions.remove(index);
			DatabaseField field = this.getDatabaseField(name);
			if (field != null)
			{
				this.fields.Remove(field);
				this.engine.ReportModel.GetRecordList().Remove(field);
			}
		}

		public virtual DatabaseField getDatabaseField(int index)
		{
			return this.fields.GetField(index);
		}

		/// <summary>The field of the column of that (short) name, null when there is none.</summary>
		public virtual DatabaseField getDatabaseField(string columnName)
		{
			int index = this.fields.IndexOfShortName(columnName);
			return index < 0 ? null : this.fields.GetField(index);
		}

		public virtual DatabaseField[] getDatabaseFields()
		{
			return this.fields.ToArray();
		}

		/// <summary>Takes a field over into this source (its column is added when missing).</summary>
		internal virtual void AdoptField(DatabaseField field)
		{
			if (!this.columnNames.contains(field.shortName))
			{
				this.columnNames.add(field.shortName);
				this.columnTypes.add(java.lang.Integer.valueOf(field.valueType));
				this.columnDescriptions.add(null);
				this.fields.Add(field);
			}
			else
			{
				this.ReplaceField(field);
			}
			field.tableSource = this;
		}

		/// <summary>Puts the field in the place of the field of the same column.</summary>
		internal virtual void ReplaceField(DatabaseField field)
		{
			int index = this.fields.IndexOfShortName(field.shortName);
			if (index < 0)
			{
				this.AdoptField(field);
				return;
			}
			this.fields.SetField(field, index);
			field.tableSource = this;
		}

		/// <summary>Lets go of the field (its column stays).</summary>
		internal virtual void RemoveField(DatabaseField field)
		{
			this.fields.Remove(field);
		}

		/// <summary>Drops a field that a renamed field has replaced: from this source and from the report's field list.</summary>
		internal virtual void DropReplacedField(DatabaseField field)
		{
			this.fields.Remove(field);
			if (this.engine.ReportModel.GetRecordList() != null)
			{
				this.engine.ReportModel.GetRecordList().Remove(field);
			}
		}

		/// <summary>
		/// The fields the select of this source reads: with all set every column, else the used ones and those the
		/// joins name.
		/// </summary>
		internal virtual DatabaseFieldList GetSelectedFields(java.util.List joins, bool all)
		{
			DatabaseFieldList result = new DatabaseFieldList();
			for (int i = 0; i < this.fields.Size(); i++)
			{
				DatabaseField field = this.fields.GetField(i);
				if (all || field.isUsed() || IsJoined(joins, field))
				{
					result.Add(field);
				}
			}
			return result;
		}

		private static bool IsJoined(java.util.List joins, DatabaseField field)
		{
			if (joins == null)
			{
				return false;
			}
			for (int i = 0; i < joins.size(); i++)
			{
				Join join = (Join)joins.get(i);
				if (join.getSourceTableSource() == field.tableSource && NamesColumn(join.getConditionSourceColumns(), field.shortName))
				{
					return true;
				}
				if (join.getTargetTableSource() == field.tableSource && NamesColumn(join.getConditionTargetColumns(), field.shortName))
				{
					return true;
				}
			}
			return false;
		}

		private static bool NamesColumn(string[] columns, string name)
		{
			foreach (string column in columns)
			{
				if (java.lang.String.instancehelper_equals(column, name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The value lines read with the source from an old report file (set by SetValueLines).</summary>
		internal virtual string[] GetValueLines()
		{
			return this.lines;
		}

		internal virtual void SetValueLines(string[] lines)
		{
			this.lines = lines;
		}

		/// <summary>True when a field of the source is used in the report.</summary>
		public virtual bool isUsed()
		{
			for (int i = 0; i < this.fields.Size(); i++)
			{
				if (this.fields.GetField(i).isUsed())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Rows can be read when the source's columns are known.</summary>
		internal virtual bool CanReadRows()
		{
			return this.getColumnCount() > 0;
		}

		public virtual void addReferencedObject(ReferencedObject referencedObject)
		{
			this.referenceTracker.addReferencedObject(referencedObject);
		}

		public virtual void removeReferencedObject(ReferencedObject referencedObject)
		{
			this.referenceTracker.removeReferencedObject(referencedObject);
		}

		public virtual int getReferencedObjectCount()
		{
			return this.referenceTracker.getReferencedObjectCount();
		}

		public virtual int getRealReferencedObjectCount()
		{
			return this.referenceTracker.getRealReferencedObjectCount();
		}

		public virtual ReferencedObject[] getReferencedObjects()
		{
			return this.referenceTracker.getReferencedObjects();
		}

		/// <summary>The prompts feeding the procedure's parameters are referenced by this source.</summary>
		public virtual void setReferences()
		{
			java.util.List inputs = this.getInputParameters();
			for (int i = 0; i < inputs.size(); i++)
			{
				((PromptField)inputs.get(i)).addReferenceHolder(this);
			}
		}

		public virtual void resetReferences()
		{
			this.referenceTracker.resetReferences();
		}

		/// <summary>Writes the TableSource element: alias, identifier, the SQL command and the columns.</summary>
		internal virtual void AppendXml(java.lang.StringBuilder sb, int indent)
		{
			string pad = BaseUtils.getIndent(indent);
			string inner = BaseUtils.getIndent(indent + 1);
			sb.append(pad).append("<").append(XMLTag.TableSource.name()).append(XmlHelper.FormatAttribute("alias", this.alias)).append(XmlHelper.FormatAttribute("databaseIdentifier", this.databaseIdentifier)).append(">\n");
			if (this.sql != null)
			{
				sb.append(inner).append("<Sql").append(XmlHelper.FormatAttribute("quoteStringPrompts", this.quoteStringPrompts ? "true" : "false")).append(">").append(XmlHelper.FormatTextElement(this.sql)).append("</Sql>\n");
			}
			for (int i = 0; i < this.columnNames.size(); i++)
			{
				sb.append(inner).append("<Column").append(XmlHelper.FormatAttribute("name", this.getColumnName(i))).append(XmlHelper.FormatAttribute("type", XmlHelper.IntToString(this.getColumnType(i))));
				string description = (string)this.columnDescriptions.get(i);
				if (description != null && description.Length > 0)
				{
					sb.append(XmlHelper.FormatAttribute("description", description));
				}
				sb.append("/>\n");
			}
			sb.append(pad).append("</").append(XMLTag.TableSource.name()).append(">\n");
		}

		public virtual NodeParser parseElement(XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
		{
			if ("Column".Equals(tag))
			{
				string name = atts.getValue("name");
				string columnType = atts.getValue("type");
				if (name != null && columnType != null)
				{
					this.addColumn(name, java.lang.Integer.parseInt(columnType), atts.getValue("description"));
				}
			}
			else if ("Sql".Equals(tag))
			{
				this.sqlText = new java.lang.StringBuilder();
				this.quoteStringPrompts = !"false".Equals(atts.getValue("quoteStringPrompts"));
			}
			return null;
		}

		public virtual void parseText(string text, java.util.Map parserMap)
		{
			if (this.sqlText != null)
			{
				this.sqlText.append(text);
			}
		}

		public virtual void parseEndElement(XMLTag group, string tag, java.util.Map parserMap)
		{
			if ("Sql".Equals(tag) && this.sqlText != null)
			{
				this.setSql(this.sqlText.toString());
				this.sqlText = null;
			}
		}

		public virtual bool isDOMParser()
		{
			return false;
		}

		public virtual void parseDOM(org.w3c.dom.Node node, java.util.Map parserMap)
		{
		}

		/// <summary>Sources are the same when their aliases are.</summary>
		public override bool equals(object obj)
		{
			return obj is TableSource other && java.lang.String.instancehelper_equals(this.alias ?? "", other.alias ?? "");
		}

		public override int hashCode()
		{
			return this.alias == null ? 0 : java.lang.String.instancehelper_hashCode(this.alias);
		}

		/// <summary>The alias (Datasource finds a source by it).</summary>
		public override string toString()
		{
			return this.alias;
		}
	}
}
