/*
 * Describes one table-like database source: an optional catalog and schema, a required table name
 * and a type code. It also computes a dot-joined qualified name from those parts once, at
 * construction.
 */
using System;
using System.Text;
using cytanor.logging;
using IKVM.Attributes;
using Object = java.lang.Object;

namespace cytanor.report.database
{
	[SourceFile("SourceFile")]
	public class TableSourceInfo : Object
	{
		private readonly string catalog;

		private readonly string schema;

		private readonly string table;

		private readonly string name;

		private readonly int type;

		public const int TYPE_TABLE = 0;

		public const int TYPE_SYSTEM_TABLE = 1;

		public const int TYPE_VIEW = 10;

		public const int TYPE_SPROC = 20;

		public TableSourceInfo(string catalog, string schema, string table, int type)
		{
			// Builds the qualified name from the trimmed parts, adding a dot only when both the
			// text so far and the next part are non-empty. For example, catalog "db ", schema null
			// and table " t" give "db.t", and an empty schema between "c" and "t" gives "c.t". A
			// null catalog or schema stays null in the fields.
			StringBuilder text = new StringBuilder();
			if (catalog != null)
			{
				catalog = catalog.Trim();
				text.Append(catalog);
			}
			if (schema != null)
			{
				schema = schema.Trim();
				if (text.Length > 0 && schema.Length > 0)
				{
					text.Append('.');
				}
				text.Append(schema);
			}
			if (table == null)
			{
				throw new java.lang.IllegalArgumentException("null argument 'table'");
			}
			table = table.Trim();
			if (text.Length > 0 && table.Length > 0)
			{
				text.Append('.');
			}
			text.Append(table);
			this.catalog = catalog;
			this.schema = schema;
			this.table = table;
			this.name = text.ToString();
			this.type = type;
		}

		public virtual string getName()
		{
			return this.name;
		}

		/// <summary>
		/// procType is ignored; this overload only adds a deprecation message.
		/// </summary>
		[Obsolete]
		public TableSourceInfo(string catalog, string schema, string table, int type, int procType) : this(catalog, schema, table, type)
		{
			LogManager.deprecatedMessage();
		}

		public virtual string getCatalog()
		{
			return this.catalog;
		}

		public virtual string getSchema()
		{
			return this.schema;
		}

		public virtual string getTable()
		{
			return this.table;
		}

		public virtual int getType()
		{
			return this.type;
		}

		[Obsolete]
		public virtual int getProcedureType()
		{
			LogManager.deprecatedMessage();
			return 0;
		}
	}
}
