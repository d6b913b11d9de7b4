/*
 * A leaf formula node that holds only a type code and stands in for a constant of that type;
 * UserFunctionCall.CreateEvaluable builds one when every argument is a constant or such a node and
 * at least one is such a node. Evaluate maps the type code to one shared placeholder value created
 * in the static constructor, so repeated evaluations return the same instances. The node has no
 * children and no context or reference work, reports evaluate time 0, and returns itself when
 * reduced or made evaluable. For SQL it emits a marker text instead of a literal.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.database.sql;
using cytanor.report.formula.number;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.sql;
using Console = System.Console;
using Exception = System.Exception;
using Object = java.lang.Object;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// Represents a constant value with a dummy return value.
	/// Required by optimization if constant expression are folded.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	public class DefaultValueNode : AstNode
	{
		/// <summary>
		/// The type code chosen at construction; it selects the placeholder in Evaluate and is
		/// reported unchanged by getValueType.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int valueType;

		/// <summary>
		/// Shared placeholders set once in the static constructor and handed out by reference from
		/// Evaluate.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static object ZeroNumber;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static object ZeroDate;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static object ZeroTimestamp;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static object ZeroTime;

		internal static object ZeroCurrency;

		/// <summary>
		/// A plain new Object, so a value returned for an unrecognised type code is equal to no
		/// real value.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static object UnknownTypeDefault;

		/// <summary>
		/// The body is empty, but calling a static method makes the runtime run the static
		/// constructor first if it has not run, so the placeholders are set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureLoaded()
		{
		}

		/// <summary>
		/// No source position is passed to the base, because this node is synthesised rather than
		/// parsed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 106,
			104
		})]
		public DefaultValueNode(int valueType) : base(null)
		{
			this.valueType = valueType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 66, 127,
			25, 103, 103, 103,
			103, 103, 103, 103
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override object Evaluate(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			object result;
			// Only these seven codes have a typed placeholder, and every other code falls through
			// to UnknownTypeDefault.
			switch (valueType)
			{
				case 8:
				{
					result = java.lang.Boolean.FALSE;
					break;
				}
				case 7:
				{
					result = ZeroNumber;
					break;
				}
				case 9:
					result = ZeroDate;
					break;
				case 15:
					result = ZeroTimestamp;
					break;
				case 10:
					result = ZeroTime;
					break;
				case 6:
					result = ZeroCurrency;
					break;
				// Code 11 yields the empty string rather than a shared object.
				case 11:
					result = "";
					break;
				default:
				{
					result = UnknownTypeDefault;
					break;
				}
			}
			return result;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(61)]
		public override int getValueType(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			return valueType;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(69)]
		public override void checkContext(cytanor.report.formula.IFormulaRuntimeContext formula, int formulaType)
		{
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(76)]
		public override int getEvaluateTime(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// With no children and a fixed value, nothing makes this node depend on a later
			// evaluation time.
			return 0;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(84)]
		internal override Evaluable CreateEvaluable(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// The node is already in final form, so it serves as its own evaluable.
			return this;
		}

		[LineNumberTable(92)]
		internal override AstNode Reduce()
		{
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(100)]
		public override string toSql(cytanor.report.formula.IFormulaRuntimeContext formula, SqlSyntax syntax,
			bool isPlaceholder, bool isTopLevel)
		{
			// For a type string s this builds "#" + s in upper case + " CONSTANT#", a marker
			// rather than a SQL literal.
			return new StringBuilder().append("#").append(
					String.instancehelper_toUpperCase(cytanor.report.formula.FormulaEngine2.getValueTypeString(valueType)))
				.append(" CONSTANT#")
				.toString();
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(108)]
		public override void setReferencing(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
		}

		[LineNumberTable(115)]
		public override IAstNode[] GetChildren()
		{
			// A leaf has no children, so callers get null rather than an empty array.
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 145,
			142, 146, 110, 113
		})]
		static DefaultValueNode()
		{
			// ZeroNumber and ZeroCurrency are both made from 0.0 and differ only in the second
			// argument to FromDouble.
			ZeroNumber = FormulaNumber.FromDouble(0.0, true);
			// The date, timestamp and time placeholders are built from all-zero constructor
			// fields.
			ZeroDate = new Date(0, 0, 0);
			ZeroTimestamp = new Timestamp(0, 0, 0, 0, 0, 0, 0);
			ZeroTime = new Time(0, 0, 0);
			ZeroCurrency = FormulaNumber.FromDouble(0.0, false);
			UnknownTypeDefault = new Object();
		}

		[HideFromJava]
		protected DefaultValueNode(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Gives read access to the shared ZeroCurrency instance.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static object ZeroCurrencyValue
		{
			[HideFromJava]
			get => ZeroCurrency;
		}
	}
}
