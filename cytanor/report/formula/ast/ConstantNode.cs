using System;
using cytanor.report.database.sql;
using IKVM.Attributes;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// A literal in a formula: a value of one of the Evaluable type codes, an array literal of
	/// element nodes, or a marker constant (2400: empty statement, 2500: empty formula).
	/// </summary>
	[Serializable]
	public class ConstantNode : AstNode
	{
		/// <summary>The marker a statement returns when it yields no value.</summary>
		public static readonly object NoValue = new java.lang.Object();

		internal object value;

		internal int type;

		private Evaluable[] elements;

		private bool constant;

		/// <summary>A literal of a value and its type code; type 0 (a number literal of the parser) takes its value's type.</summary>
		public ConstantNode(object value, int type, SourceSpan position) : base(position)
		{
			this.value = value;
			this.type = type == 0 && value is java.lang.Number ? Evaluable.NUMBER : type;
		}

		/// <summary>A marker constant without a value.</summary>
		public ConstantNode(int type, SourceSpan position) : base(position)
		{
			this.type = type;
		}

		/// <summary>An array literal; its elements are evaluated each time.</summary>
		public ConstantNode(Evaluable[] elements, SourceSpan position) : base(position)
		{
			this.elements = elements;
			this.type = Evaluable.ARRAY;
		}

		protected ConstantNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		/// <summary>Empty: calling one of these runs the static constructor first.</summary>

		public static void InitializeStatics()
		{
		}

		/// <summary>Marks a constant the compiler made itself (not written in the formula text).</summary>
		public virtual void setConstant(bool constant)
		{
			this.constant = constant;
		}

		/// <summary>The type code of this constant.</summary>
		public virtual int GetConstantType()
		{
			return type;
		}

		public override object Evaluate(IFormulaRuntimeContext context)
		{
			if (elements == null)
			{
				return value;
			}
			object[] values = new object[elements.Length];
			for (int i = 0; i < elements.Length; i++)
			{
				values[i] = elements[i].Evaluate(context);
			}
			return values;
		}

		public override int getValueType(IFormulaRuntimeContext context)
		{
			if (elements != null && elements.Length > 0 && type == Evaluable.ARRAY)
			{
				// The array takes the type of its first element.
				return Evaluable.ARRAY | (elements[0].getValueType(context) & ~Evaluable.ARRAY);
			}
			return type;
		}

		public override void checkContext(IFormulaRuntimeContext context, int evaluateTime)
		{
			if (elements != null)
			{
				foreach (Evaluable e in elements)
				{
					e.checkContext(context, evaluateTime);
				}
			}
		}

		public override int getEvaluateTime(IFormulaRuntimeContext context)
		{
			int time = 0;
			if (elements != null)
			{
				foreach (Evaluable e in elements)
				{
					time = java.lang.Math.max(time, e.getEvaluateTime(context));
				}
			}
			return time;
		}

		public override string toSql(IFormulaRuntimeContext context, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			if (elements != null)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder("(");
				for (int i = 0; i < elements.Length; i++)
				{
					if (i > 0)
					{
						sb.append(", ");
					}
					sb.append(elements[i].toSql(context, syntax, isPlaceholder, false));
				}
				return sb.append(")").toString();
			}
			return toSqlValue(value, context, syntax);
		}

		public override void setReferencing(IFormulaRuntimeContext context)
		{
			if (elements != null)
			{
				foreach (Evaluable e in elements)
				{
					e.setReferencing(context);
				}
			}
		}

		public override IAstNode[] GetChildren()
		{
			if (elements == null)
			{
				return null;
			}
			java.util.ArrayList nodes = new java.util.ArrayList();
			CollectNodes(elements, nodes);
			return (IAstNode[])nodes.toArray(new IAstNode[nodes.size()]);
		}

		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext context)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					elements[i] = elements[i].optimize(context);
				}
			}
			return this;
		}

		internal override AstNode Reduce()
		{
			return this;
		}

		public override string toString()
		{
			return value == null ? null : java.lang.Object.instancehelper_toString(value);
		}

		/// <summary>The SQL literal of a value (null, text, number, boolean, date, time, timestamp, range, array).</summary>
		public static string toSqlValue(object value, IFormulaRuntimeContext context, SqlSyntax syntax)
		{
			if (value == null)
			{
				return "NULL";
			}
			if (value is string)
			{
				return syntax.convertStringToSQLSyntax((string)value, false);
			}
			if (value is java.lang.Boolean)
			{
				return syntax.convertToBoolean(((java.lang.Boolean)value).booleanValue());
			}
			if (value is java.lang.Number)
			{
				return java.lang.Object.instancehelper_toString(value);
			}
			if (value is cytanor.report.FormulaRange)
			{
				return ((cytanor.report.FormulaRange)value).toSql(context, syntax, false, false);
			}
			if (value is java.util.Date)
			{
				java.util.Calendar c = java.util.Calendar.getInstance();
				c.setTime((java.util.Date)value);
				string y = java.lang.String.valueOf(c.get(java.util.Calendar.YEAR));
				string mo = java.lang.String.valueOf(c.get(java.util.Calendar.MONTH) + 1);
				string d = java.lang.String.valueOf(c.get(java.util.Calendar.DAY_OF_MONTH));
				string h = java.lang.String.valueOf(c.get(java.util.Calendar.HOUR_OF_DAY));
				string mi = java.lang.String.valueOf(c.get(java.util.Calendar.MINUTE));
				string s = java.lang.String.valueOf(c.get(java.util.Calendar.SECOND));
				if (value is java.sql.Time)
				{
					return syntax.convertToTime(h, mi, s);
				}
				if (value is java.sql.Timestamp)
				{
					return syntax.convertToTimeStamp(y, mo, d, h, mi, s);
				}
				return syntax.convertToDate(y, mo, d);
			}
			if (value is object[])
			{
				object[] items = (object[])value;
				java.lang.StringBuilder sb = new java.lang.StringBuilder("(");
				for (int i = 0; i < items.Length; i++)
				{
					if (i > 0)
					{
						sb.append(", ");
					}
					sb.append(toSqlValue(items[i], context, syntax));
				}
				return sb.append(")").toString();
			}
			return syntax.convertStringToSQLSyntax(java.lang.Object.instancehelper_toString(value), false);
		}

	}
}
