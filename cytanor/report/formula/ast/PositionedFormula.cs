/*
 * Wraps another Evaluable and records the source span it came from, so that formula errors can
 * point back to their place in the formula text. Each Evaluable operation is forwarded unchanged
 * to the wrapped object. If that call throws a FormulaException, the wrapper stamps its span onto
 * the exception, and also its formula data when that is non-null. It then rethrows the same
 * exception object. Any other exception passes through untouched.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.i18n;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.formula.ast
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	public class PositionedFormula : AstNode
	{
		/// <summary>
		/// The wrapped evaluable that every Evaluable call below is forwarded to; it is set once,
		/// in the constructor.
		/// </summary>
		private Evaluable inner;

		/// <summary>
		/// Span reported by getPosition and copied onto any FormulaException raised by the wrapped
		/// evaluable.
		/// </summary>
		private SourceSpan position;

		/// <summary>
		/// Attached to escaping exceptions only when non-null; the shown constructor does not set
		/// it.
		/// </summary>
		private IFormulaData formulaData;

		/// <summary>
		/// Mutates the caught exception in place and returns that same instance, so callers can
		/// `throw` it and keep its original type and message while adding location details.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 127, 66, 109, 105, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private FormulaException executionErrorException(FormulaException fe)
		{
			fe.setPosition(position);
			if (formulaData != null)
			{
				fe.setFormulaField(formulaData);
			}
			return fe;
		}

		[LineNumberTable(new byte[] { 159, 136, 130, 105, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PositionedFormula(Evaluable evaluable, SourceSpan position)
		{
			inner = evaluable;
			this.position = position;
		}

		/// <summary>
		/// Borrows the wrapped node's children when the inner evaluable is also an AST node;
		/// otherwise it reports no children by returning null.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 130, 66, 110, 148 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IAstNode[] GetChildren()
		{
			if (inner is IAstNode)
			{
				return ((IAstNode)inner).GetChildren();
			}
			return null;
		}

		/// <summary>
		/// Only FormulaException is caught and enriched; a ReportException of any other type
		/// reaches the caller without a position.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 124, 98, 127, 4, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			try
			{
				return inner.Evaluate(formula);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 121, 98, 127, 4, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			try
			{
				return inner.getValueType(formula);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 118, 98, 223, 1, 227, 61, 98, 174 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			try
			{
				inner.checkContext(formula, formulaType);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 115, 130, 127, 4, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			try
			{
				return inner.getEvaluateTime(formula);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		/// <summary>
		/// All four arguments reach the inner evaluable as given; the wrapper adds nothing to the
		/// generated SQL.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 112, 161, 70, 127, 7, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			try
			{
				return inner.toSql(formula, syntax, isPlaceholder, isTopLevel);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 108, 66, 223, 0, 227, 61, 98, 174 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			try
			{
				inner.setReferencing(formula);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		/// <summary>
		/// Returns the inner evaluable's optimized form directly rather than rewrapping it, so the
		/// result no longer carries this span.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 105, 98, 127, 4, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Evaluable optimize(IFormulaRuntimeContext formula)
		{
			try
			{
				return inner.optimize(formula);
			}
			catch (FormulaException fe)
			{
				throw executionErrorException(fe);
			}
		}

		/// <summary>
		/// Returns null instead of a reduced node.
		/// </summary>
		[LineNumberTable(162)]
		internal override AstNode Reduce()
		{
			return null;
		}

		/// <summary>
		/// Returns null; this node produces no new evaluable itself and stands in for the one it
		/// was given.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(171)]
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			return null;
		}

		[LineNumberTable(179)]
		public override SourceSpan getPosition()
		{
			return position;
		}

		[HideFromJava]
		protected PositionedFormula(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
