/*
 * Declares the callback contract a debug run reports to: completion, errors, the start of
 * evaluation and suspension at a step. It also offers a shared sentinel object and a helper that
 * compiles and evaluates a formula string in one pass.
 */
using System;
using java.lang;

namespace cytanor.report.formula.debug
{
	public abstract class DebugExecutionCallback : global::java.lang.Object
	{
		public const string ENGINE_META_KEY = "DebugExecutionCallback";

		/// <summary>
		/// Created once in the static constructor, so every read of RETURN_THROW_EXCEPTION yields
		/// the same instance.
		/// </summary>
		internal static object throwSentinel;

		public abstract object onDone(object obj);

		public abstract object onError(DebugPointControl dpc, global::System.Exception t);

		public abstract void onStartEval(IFormulaData ifd);

		public abstract object stopOnSuspend(DebugPointControl.StepType dpcst, DebugPointControl dpc);

		/// <summary>
		/// Empty; calling any static member forces the static constructor to run, which creates the
		/// sentinel.
		/// </summary>
		public static void EnsureStaticInit()
		{
		}

		public DebugExecutionCallback()
		{
		}

		protected internal object inlineEvaluate(Engine e, string formula)
		{
			// Compiles, prepares, attaches null as the debugger, counts references and only then
			// reads the value; CompileFormula is called with false, 0 and two nulls.
			IFormulaExpression formulaExpression = ReportBase.GetFormulaEvaluatorFor(e).CompileFormula(formula, false, 0, null, null);
			formulaExpression.Prepare();
			formulaExpression.AttachDebugger(null);
			formulaExpression.CountReferences(false);
			return formulaExpression.GetValue();
		}

		static DebugExecutionCallback()
		{
			throwSentinel = new global::java.lang.Object();
		}

		public static object RETURN_THROW_EXCEPTION
		{
			get
			{
				return throwSentinel;
			}
		}
	}
}
