/*
 * Compiles one formula with itself attached as the debugger and evaluates it on demand. The
 * constructor builds and prepares the formula, seeds its local variables from the shared debug
 * references, then registers the formula's references. run reports either the value or the caught
 * report exception to onDone, so it can be handed to a thread as a Runnable.
 */
using java.lang;

namespace cytanor.report.formula.debug
{
	public class FormulaExecutor : DefaultDebugger, Runnable
	{
		private FormulaEngine compiledFormula;

		public FormulaExecutor(FormulaContext formula, Engine engine, DebugReferences references, BreakPointProvider breakPointProvider, DebugExecutionCallback l, DebugPointControl.StepType stepping) : base(engine, references, breakPointProvider, l, stepping)
		{
			// The listener is checked only after the base constructor has already received it.
			if (l == null)
			{
				throw new IllegalArgumentException("Listener parameter must not be null");
			}
			// Clears the cached tree on the source before CreateFormula builds a fresh one from
			// the formula text.
			formula.getSource().setFormulaTree(null);
			compiledFormula = ReportBase.GetFormulaEvaluatorFor(engine).CreateFormula(formula.getFormula(), formula.isBasic(), formula.getFormulaType(), formula.getNullType(), formula.getDefaultAttribute(), formula.getCurrentField());
			compiledFormula.SetFormulaData(formula.getSource());
			compiledFormula.SetSkipEvaluation(false);
			compiledFormula.SetOptimizable(true);
			// The debugger is attached before Prepare is called.
			compiledFormula.AttachDebugger(this);
			compiledFormula.Prepare();
			VariableMap localVariables = compiledFormula.getLocalVariables();
			if (localVariables != null)
			{
				global::java.util.Iterator iterator = localVariables.values().iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.formula.ast.VariableNode formulaVariable = (global::cytanor.report.formula.ast.VariableNode)iterator.next();
					// A variable with no stored reference, or whose reference computes to
					// NotSetValue, keeps whatever value Prepare gave it.
					DebugReferences.FormulaReference referenceFor = references.getReferenceFor(formulaVariable, formula.getName());
					if (referenceFor == null)
					{
						continue;
					}
					object obj = referenceFor.ComputeValue(null);
					if (obj == DebugReferences.NotSetValue)
					{
						continue;
					}
					formulaVariable.SetNodeValue(obj, null);
				}
			}
			// Runs after seeding, so the references are collected from the prepared formula tree.
			references.CollectReferences(compiledFormula, formula.getName(), compiledFormula.getFormulaTree());
		}

		public virtual void run()
		{
			object result;
			try
			{
				result = compiledFormula.GetValue();
			}
			catch (global::cytanor.report.ReportException exception)
			{
				result = exception;
			}
			onDone(result, GetCurrentFormula(), compiledFormula);
		}

		/// <summary>
		/// Always false; the constructor has already set local variable values from the debug
		/// references.
		/// </summary>
		public override bool isInitLocalVariablesAllowed()
		{
			return false;
		}
	}
}
