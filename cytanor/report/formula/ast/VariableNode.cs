/*
 * Holds a named formula variable whose value starts as a default chosen by its type code and can
 * later be replaced by assignment. The constructor rejects base types it does not support.
 * Evaluate2 resets the value, either as a range or as an array whose length comes from the size
 * expression, and Evaluate returns the value, copying arrays. SetNodeType changes the type and
 * triggers Evaluate2. SetNodeValue overwrites the value and marks it assigned until the next
 * Evaluate2. Scope decides the evaluation time and whether toSql may inline the value as a
 * constant.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report;
using cytanor.report.database.sql;
using cytanor.report.formula;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.formula.ast
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.formula.ast.IAstNode2", "java.io.Serializable" })]
	public class VariableNode : AstNode, IAstNode2, IAstNode, Evaluable, java.io.Serializable.__Interface
	{
		// Type code; Evaluate2 adds 256 for array variables, and bits 256 and 128 are masked off
		// before a default is chosen.
		private int valueType;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string name;

		private object value;

		private bool isArray;

		// Evaluated by Evaluate2 to get the array length; it is the only child that checkContext
		// and setReferencing pass on to.
		private Evaluable sizeExpression;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int scope;

		private bool isReferenced;

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/FormulaField;>;")]
		private ArrayList formulaFields;

		// Set by SetNodeValue and cleared by every Evaluate2, so it is true only while an assigned
		// value has not been reset.
		private bool valueAssigned;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 84, 162, 99, 104, 133, 154, 35, 162 })]
		public virtual void SetNodeType(int type, IFormulaRuntimeContext formula)
		{
			// Re-initialising only on a real change keeps an assigned value when the same type is
			// set again.
			int oldType = valueType;
			valueType = type;
			if (oldType != type)
			{
				try
				{
					Evaluate2(formula);
				}
				catch (ReportException)
				{
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 78, 130, 104, 104 })]
		public virtual void SetNodeValue(object obj, IFormulaRuntimeContext formula)
		{
			valueAssigned = true;
			value = obj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 104, 110, 105, 127, 45, 108, 102,
			108, 99, 108, 99, 108, 99, 108, 99, 108, 99,
			108, 99, 108, 99, 136, 110, 159, 4, 108, 99,
			105, 115, 100, 168, 105, 105, 44, 169, 105, 110,
			179
		})]
		public virtual void Evaluate2(IFormulaRuntimeContext formula)
		{
			valueAssigned = false;
			// The masks -257 and -129 clear bits 256 and 128, so type 263 (7 plus 256) picks the
			// same default as type 7.
			int baseType = valueType & -257;
			switch (baseType & -129)
			{
			case 6:
				value = DefaultValueNode.ZeroCurrency;
				break;
			case 7:
				value = DefaultValueNode.ZeroNumber;
				break;
			case 8:
				value = java.lang.Boolean.FALSE;
				break;
			case 9:
				value = DefaultValueNode.ZeroDate;
				break;
			case 11:
				value = "";
				break;
			case 15:
				value = DefaultValueNode.ZeroTimestamp;
				break;
			case 10:
				value = DefaultValueNode.ZeroTime;
				break;
			case 0:
				value = "";
				break;
			default:
				value = null;
				break;
			}
			// isRange is checked on the full type code, not the masked one, and the default
			// becomes both ends of the range.
			if (FormulaEngine2.isRange(valueType))
			{
				value = new RangeExpression(value, value, true, true, new SourceSpan(0, 0, 0, 0));
			}
			if (!isArray)
			{
				return;
			}
			// A missing size expression or a null result gives a zero-length array.
			int size = 0;
			if (sizeExpression != null)
			{
				object obj = sizeExpression.Evaluate(formula);
				Number number = (Number)obj;
				if (number != null)
				{
					size = number.intValue();
				}
			}
			// Every slot refers to the same default object rather than a separate copy.
			object[] array = new object[size];
			for (int index = 0; index < size; index++)
			{
				array[index] = value;
			}
			value = array;
			// Example: type 7 with size 3 gives three default entries and valueType 263; a code
			// already at 256 or above is left unchanged.
			if (valueType < 256)
			{
				valueType += 256;
			}
		}

		[LineNumberTable(267)]
		public virtual object GetNodeValue(IFormulaRuntimeContext formula)
		{
			return value;
		}

		[LineNumberTable(250)]
		public virtual string getName()
		{
			return name;
		}

		[LineNumberTable(297)]
		public virtual int getScope()
		{
			return scope;
		}

		[LineNumberTable(110)]
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			return valueType;
		}

		[LineNumberTable(274)]
		public virtual bool IsArray()
		{
			return isArray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 161, 67, 234, 46, 232, 70, 236, 77,
			104, 104, 104, 105, 110, 105, 255, 45, 74, 99,
			191, 17
		})]
		public VariableNode(int type, string variableName, bool arrayVariable, int variableScope) : base(null)
		{
			isReferenced = false;
			formulaFields = new ArrayList();
			isArray = arrayVariable;
			valueType = type;
			name = variableName;
			scope = variableScope;
			// The same masks as in Evaluate2 apply, so the flag bits never cause a rejection;
			// 16384 is accepted by the outer switch, and 0, 6 to 11 and 15 by the inner one.
			int withoutArrayFlag = valueType & -257;
			int baseType = withoutArrayFlag & -129;
			switch (baseType)
			{
			default:
				switch (baseType)
				{
				default:
					if (baseType != 0)
					{
						// Example: base type 12 reaches this throw, while base type 0 passes.
						string message = new StringBuilder().append("The value type ").append(baseType).append(" cannot be used for variables")
							.toString();
						throw new IllegalArgumentException(message);
					}
					break;
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 15:
					break;
				}
				break;
			case 16384:
				break;
			}
		}

		[LineNumberTable(new byte[] { 159, 72, 130, 104 })]
		public virtual void SetNodeEvaluable(Evaluable evaluable, IFormulaRuntimeContext formula)
		{
			sizeExpression = evaluable;
		}

		[LineNumberTable(290)]
		public virtual Evaluable GetChildNode(IFormulaRuntimeContext formula)
		{
			return sizeExpression;
		}

		[Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/FormulaField;>;")]
		[LineNumberTable(304)]
		public virtual ArrayList GetFormulaFields()
		{
			return formulaFields;
		}

		[LineNumberTable(314)]
		public virtual bool IsReferenced()
		{
			return isReferenced;
		}

		[LineNumberTable(323)]
		public virtual bool IsValueAssigned()
		{
			return valueAssigned;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 119, 145, 99, 131, 115, 101, 120,
			113, 131, 201, 100, 104, 131, 136, 102, 163, 104,
			106, 163
		})]
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			if (isArray && value != null)
			{
				// A non-array value, for example one stored by SetNodeValue, is returned wrapped
				// in a one-element array.
				if (!(value is object[]))
				{
					object[] array = new object[1];
					array[0] = value;
					return array;
				}
				// The flag toggles on each empty pass. The first empty array triggers one
				// Evaluate2 and a retry, which also drops any assigned value; a second empty array
				// ends the loop.
				int retried = 1;
				int length;
				while (true)
				{
					length = ((object[])value).Length;
					if (length > 0)
					{
						// The shallow copy means callers who change the returned array do not
						// alter the stored one.
						object[] copy = new object[((object[])value).Length];
						java.lang.System.arraycopy(value, 0, copy, 0, copy.Length);
						return copy;
					}
					retried = ((retried == 0) ? 1 : 0);
					if (retried != 0)
					{
						break;
					}
					Evaluate2(formula);
				}
				return new object[0];
			}
			return value;
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 98, 98, 106, 131 })]
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			// Scope 2 reports evaluation time 2; every other scope reports 0, which is the only
			// case toSql accepts.
			if (scope == 2)
			{
				return 2;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 101, 162, 105, 144 })]
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			if (sizeExpression != null)
			{
				sizeExpression.checkContext(formula, formulaType);
			}
		}

		[LineNumberTable(188)]
		public override string ToString()
		{
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 93, 65, 70, 106, 150
		})]
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			bool flag = isPlaceholder;
			bool flag2 = isTopLevel;
			// Variables that are evaluated later cannot be rendered to SQL, so this throws with
			// code -150.
			if (getEvaluateTime(formula) != 0)
			{
				string text = "Use of variables is not executable on the database.";
				int num = -150;
				throw new ReportException(text, num);
			}
			ConstantNode.InitializeStatics();
			// The current value and type are wrapped in a ConstantNode at this node's position, so
			// the SQL uses the value as it stands now.
			return new ConstantNode(value, valueType, getPosition()).toSql(formula, syntax, flag, flag2);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(207)]
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			return this;
		}

		[LineNumberTable(215)]
		internal override AstNode Reduce()
		{
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 86, 66, 105, 130, 111 })]
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (sizeExpression != null)
			{
				sizeExpression.setReferencing(formula);
			}
		}

		[LineNumberTable(new byte[] { 159, 60, 162, 104 })]
		public virtual void Reset(IFormulaRuntimeContext formula)
		{
			isReferenced = true;
		}

		[LineNumberTable(339)]
		public override IAstNode[] GetChildren()
		{
			// Callers must cope with null here rather than an empty array; the size expression is
			// reached through GetChildNode instead.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(347)]
		public override int hashCode()
		{
			// Example: with scope 0 and type 7 the result is name hash × 1 × 7; type 0 uses
			// 1000003 so the product is not zeroed.
			return java.lang.String.instancehelper_hashCode(name) * (scope + 1) * ((valueType == 0) ? 1000003 : valueType);
		}

		[LineNumberTable(355)]
		public override bool equals(object obj)
		{
			// Equality is identity, which stays consistent with hashCode because only the same
			// instance can be equal.
			return obj == this;
		}

		[HideFromJava]
		protected VariableNode(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
