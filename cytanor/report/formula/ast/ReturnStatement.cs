/*
 * A return statement in a formula, evaluated only for its side effects. When built with
 * exitFunction set, Evaluate throws ExitFunctionException, which ScopedExpression.Evaluate catches
 * and discards. Otherwise it halts an EvaluableSequence formula tree and flags the compiled AST to
 * exit, or raises an error when there is no compiled AST. The node has no children, reports type
 * and evaluate time 0, and refuses translation to SQL.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.formula.userfunctions;
using cytanor.report.i18n;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
namespace cytanor.report.formula.ast
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class ReturnStatement : AstNode, java.io.Serializable.__Interface
	{
		// Fixed at construction; selects between throwing ExitFunctionException and requesting an
		// exit through the runtime context.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool isExitFunction;

		[LineNumberTable(new byte[]
		{
			159, 136, 161, 67,
			138, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReturnStatement(SourceSpan position, bool exitFunction) : base(position)
		{
			int num = exitFunction ? 1 : 0;
			this.isExitFunction = (num != 0);
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 105,
			140, 118, 146, 105,
			143, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			if (this.isExitFunction)
			{
				throw new ExitFunctionException();
			}
			// The sequence is marked halted before the compiled AST is checked, so it stays halted
			// even when the error below is thrown.
			if (formula.GetFormulaTree() != null && formula.GetFormulaTree() is EvaluableSequence)
			{
				((EvaluableSequence)formula.GetFormulaTree()).SetHalted(true);
			}
			if (formula.GetCompiledAst() != null)
			{
				formula.GetCompiledAst().SetExitRequested(true);
			}
			else
			{
				// Without a compiled AST there is nothing to flag the exit on, so an error located
				// at this node is thrown instead.
				throw FormulaBuiltins.CreateErrorException(ReportErrorCode.ffm, this);
			}
			// The ConstantNode.NoValue marker, which ScopedExpression.Evaluate turns into null.
			return ConstantNode.NoValue;
		}

		[LineNumberTable(56)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			// A return carries no value of its own, so the type query answers 0 regardless of
			// context.
			return 0;
		}

		[LineNumberTable(65)]
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
		}

		[LineNumberTable(72)]
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(80)]
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			// A return has no SQL form, so any translation attempt raises a formula exception at
			// this node's position.
			throw FormulaBuiltins.CreateFormulaException(this.getPosition());
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(88)]
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			// Nothing to optimize; the node itself serves as its evaluable.
			return this;
		}

		[LineNumberTable(96)]
		internal override AstNode Reduce()
		{
			return this;
		}

		[LineNumberTable(105)]
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
		}

		[LineNumberTable(112)]
		public override IAstNode[] GetChildren()
		{
			// Null rather than an empty array, so tree walkers must handle null for this leaf.
			return null;
		}

		[HideFromJava]
		protected ReturnStatement(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
