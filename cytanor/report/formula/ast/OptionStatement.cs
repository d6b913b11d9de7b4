/*
 * Holds an OPTION setting, made of the option token and its value, and applies it to the formula
 * runtime when evaluated. It has no children and no type, needs no context checks, reduces and
 * optimizes to itself, and cannot be turned into SQL.
 */
using System;
using System.Text;
namespace cytanor.report.formula.ast
{
	using ReportException = cytanor.report.ReportException;
	using SqlSyntax = cytanor.report.database.sql.SqlSyntax;
	using Formula = cytanor.report.formula.IFormulaRuntimeContext;
	using Token = cytanor.report.formula.parser.Token;
	using Position = cytanor.report.formula.SourceSpan;
	
	[System.Serializable]
	public class OptionStatement:AstNode
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public OptionStatement(Token t, object obj, Position l):base(l)
		{
			this.option = t;
			this.value = obj;
		}
		public override void  checkContext(Formula formula, int formulaType)
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object Evaluate(Formula formula)
		{
			// Token type 432 changes the null mode and 352 the syntax mode; a value that is not a
			// java.lang.Number is ignored, and intValue drops any fraction.
			if (option.getType() == 432 && value is java.lang.Number)
			{
				formula.SetNullMode(((java.lang.Number) value).intValue());
			}
			if (option.getType() == 352 && value is java.lang.Number)
			{
				formula.SetSyntaxMode(((java.lang.Number) value).intValue());
			}
			// Returns null rather than ConstantNode.NoValue, so inside an EvaluableSequence it
			// becomes the sequence's current value.
			return null;
		}
		public override int getEvaluateTime(Formula formula)
		{
			return 0;
		}
		public override int getValueType(Formula formula)
		{
			return 0;
		}
		internal override AstNode Reduce()
		{
			return this;
		}
		internal override Evaluable CreateEvaluable(Formula l)
		{
			return this;
		}
		public override void  setReferencing(Formula formula)
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toSql(Formula formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			// Always throws, so a formula containing an option cannot be converted to SQL.
			throw FormulaBuiltins.CreateFormulaException(getPosition());
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			// Produces the word OPTION, the token text and the value, separated by spaces.
			return new java.lang.StringBuilder().append("OPTION ").append(option.GetText()).append(" ").append(value).ToString();
		}
		public override IAstNode[] GetChildren()
		{
			return null;
		}
		protected internal Token option;
		protected internal object value;
		protected OptionStatement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
