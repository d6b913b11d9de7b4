/*
 * Supplies a prompt's list of values filtered by the current value of a parent prompt. The parent
 * prompt and the parent source, which names the column to filter on, come from the constructor or
 * from a parsed "cascading parent" Reference element. getSQL turns the parent's value, and
 * recursively the values of the parent's own cascading parents, into an AND-joined condition
 * through AppendParentCondition. It then hands that condition to the inherited BuildQuery.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.database.sql;
using cytanor.report.formula.ast;
using cytanor.report.parser;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.HasCascadingParent"
	})]
	[Serializable]
	public class CascadingValueProvider : FieldValueProvider, HasCascadingParent
	{
		[HideFromJava]
		protected CascadingValueProvider(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		// Routes both arguments through the setters, so a null parent or parent source throws
		// IllegalArgumentException during construction.
		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			110,
			104,
			106
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public CascadingValueProvider(PromptField parent, CascadingSource parentSource, DatabaseField values, DatabaseField descriptions, int sortType) : base(values, descriptions, sortType)
		{
			this.setParent(parent);
			this.setParentSource(parentSource);
		}

		// Leaves parent and parent source unset, so parseElement or the setters must fill them
		// before getSQL runs.
		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			105
		}), MethodImpl(MethodImplOptions.NoInlining)]
		internal CascadingValueProvider()
		{
		}

		[LineNumberTable(66)]
		public virtual PromptField getParent()
		{
			return this.parent;
		}

		[LineNumberTable(180)]
		public virtual CascadingSource getParentSource()
		{
			return this.parentSource;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		}), LineNumberTable(new byte[]
		{
			159,
			113,
			162,
			103,
			105,
			119,
			105,
			146,
			178,
			105,
			139,
			159,
			3,
			100,
			143,
			109,
			106,
			137,
			171,
			106,
			105,
			237,
			70,
			105,
			105,
			114,
			183
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private void AppendParentCondition(Database d, java.lang.StringBuilder sb, string str, PromptField pf)
		{
			// A null column name adds no condition at this level, but the recursion at the end
			// still runs for the parent's own parents.
			if (str != null)
			{
				object value = pf.getValue();
				// An empty selection adds the always-false 1=0, so the query returns no rows
				// rather than being left unfiltered.
				if (value is object[] && ((object[])value).Length == 0)
				{
					// Only the first condition in the builder omits the AND prefix.
					if (sb.length() == 0)
					{
						sb.append("1=0 ");
					}
					else
					{
						sb.append("AND 1=0 ");
					}
				}
				else
				{
					if (sb.length() == 0)
					{
						sb.append(str);
					}
					else
					{
						sb.append("AND " + str);
					}
					// For example, column REGION with a null value gives "REGION IS NULL ", while
					// a single value gives "REGION IN (" plus the converted text plus ") ".
					if (value == null)
					{
						sb.append(" IS NULL ");
					}
					else
					{
						sb.append(" IN ");
						string text = ConstantNode.toSqlValue(value, null, d);
						// Array values have their converted text appended as is, with no
						// parentheses added here.
						if (value is object[])
						{
							sb.append(text);
						}
						else
						{
							sb.append('(');
							sb.append(text);
							sb.append(") ");
						}
					}
				}
			}
			// Walks up the chain: if the parent is itself cascading, its parent's column and
			// prompt are ANDed in too, so C under B under A filters on both B and A.
			DynamicValueProvider defaultValueProvider = pf.getDefaultValueProvider();
			if (defaultValueProvider is CascadingValueProvider)
			{
				string fieldRefName = ((CascadingValueProvider)defaultValueProvider).getParentSource().getFieldRefName();
				this.AppendParentCondition(d, sb, fieldRefName, ((CascadingValueProvider)defaultValueProvider).getParent());
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			123,
			98,
			100,
			145,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setParent(PromptField parent)
		{
			if (parent == null)
			{
				throw new java.lang.IllegalArgumentException("A cascading prompt must have a parent.");
			}
			this.parent = parent;
		}

		[LineNumberTable(new byte[]
		{
			159,
			101,
			162,
			100,
			145,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setParentSource(CascadingSource parentSource)
		{
			if (parentSource == null)
			{
				throw new java.lang.IllegalArgumentException("A cascading prompt must have a parent source, e.g. a FieldValueProvider.");
			}
			this.parentSource = parentSource;
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			109,
			104,
			109,
			108,
			110,
			241,
			69,
			127,
			13,
			127,
			26,
			99,
			168,
			3,
			99,
			136
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override string getSQL()
		{
			string result;
			try
			{
				TableSource tableSource = this.getValues().tableSource;
				Datasource datasource = tableSource.getDatasource();
				Database database = (Database)datasource.getDataFactory();
				java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder("");
				string fieldRefName = this.parentSource.getFieldRefName();
				this.AppendParentCondition(database, stringBuilder, fieldRefName, this.parent);
				// num is 1 only when the parent source is a FieldValueProvider reading from a
				// different table source than this provider's values; any other parent source
				// gives 0.
				int num = (!(this.parentSource is FieldValueProvider) || ((FieldValueProvider)this.parentSource).getValues().tableSource == tableSource) ? 0 : 1;
				result = this.BuildQuery(stringBuilder.ToString(), num != 0, true);
				return result;
			}
			catch (ReportException ex)
			{
				// On a ReportException or SQLException the trace is printed and an empty string is
				// returned instead of a query.
				BaseUtils.printStackTrace(ex);
			}
			catch (java.sql.SQLException ex2)
			{
				BaseUtils.printStackTrace(ex2);
			}
			return "";
		}

		[Throws(new string[]
		{
			"cytanor.report.parser.FatalParserException"
		}), LineNumberTable(new byte[]
		{
			159,
			95,
			130,
			113,
			109,
			113,
			109,
			120,
			111,
			105,
			105,
			106,
			106,
			142,
			222,
			35,
			131
		}), MethodImpl(MethodImplOptions.NoInlining), Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		public override NodeParser parseElement(XMLTag group, string tag, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap)
		{
			try
			{
				// Handles a Reference element whose name is "cascading parent", resolving its
				// value as a field name in the current engine's report document.
				if (java.lang.String.instancehelper_equals(tag, "Reference") && java.lang.String.instancehelper_equals("cascading parent", atts.getValue("name")))
				{
					string value = atts.getValue("value");
					Engine engine = (Engine)parserMap.get(PromptField.ParserKey.CurrentEngine.name());
					Field field = engine.GetReportDocument().FindField(false, value);
					PromptField promptField = (PromptField)field;
					this.setParent(promptField);
					DynamicValueProvider defaultValueProvider = promptField.getDefaultValueProvider();
					// The parent source is only replaced when the parent's default provider is a
					// CascadingSource; otherwise any earlier one is kept.
					if (defaultValueProvider is CascadingSource)
					{
						this.setParentSource((CascadingSource)defaultValueProvider);
					}
					// Returning null means the element was consumed here. A ReportException from
					// the lookup instead falls through to the base parser.
					return null;
				}
			}
			catch (ReportException)
			{
			}
			return base.parseElement(group, tag, atts, parserMap);
		}

		private PromptField parent;

		private CascadingSource parentSource;
	}
}
