/*
 * Drives interactive debugging of report formulas by answering the evaluator's hooks: startEval
 * decides whether the debugger is active and prepares variable references, handleCall runs for
 * each evaluated node, and onDone and handleException close out evaluation or report errors.
 * handleCall records the node's position in shared fields, decides whether to pause (breakpoint,
 * step mode or a line change), and hands the callback a DebugPointContext. That context reads and
 * writes the same fields, so a stepping change made during a pause takes effect as soon as
 * stopOnSuspend returns. Watched variables are served from and written back to DebugReferences.
 */
using System;
using cytanor.report;
using cytanor.report.formula;
using cytanor.report.formula.ast;
using cytanor.report.formula.debug;
using cytanor.report.formula.userfunctions;
using java.lang;
using java.util;
namespace cytanor.report.formula.debug;

public class DefaultDebugger : java.lang.Object, IFormulaDebugger
{
    /// <summary>
    /// Passed to the callback at each pause; it reads position and formula from the owner at call
    /// time rather than keeping its own copy.
    /// </summary>
    internal class DebugPointContext : java.lang.Object, DebugPointControl
    {
        /// <summary>
        /// Attached to the engine that inspectCurrentTerm builds, so variable nodes resolve to the
        /// values DebugReferences holds for the paused formula, computed against the paused runner;
        /// NotSetValue becomes null.
        /// </summary>
        internal class ReferenceCallDebugger : java.lang.Object, IFormulaDebugger
        {
            internal DebugPointContext context;

            internal ReferenceCallDebugger(DebugPointContext context)
            {
                this.context = context;
            }

            public virtual object handleCall(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula)
            {
                DebugReferences.FormulaReference reference = context.Owner.debugReferences.getReferenceFor(e, context.Owner.GetDebugName());
                if (reference != null) {
                    object value = reference.ComputeValue(context.runner);
                    return value == DebugReferences.NotSetValue ? null : value;
                }
                return null;
            }

            public virtual bool isInitLocalVariablesAllowed()
            {
                return false;
            }

            public virtual void startEval(IFormulaData formula, IFormulaRuntimeContext runner)
            {
            }

            public virtual object onDone(object result, IFormulaData formula, IFormulaRuntimeContext runner)
            {
                return null;
            }

            public virtual bool isOptimizeAllowed(IFormulaData currentFmField)
            {
                return false;
            }

            /// <summary>
            /// Errors during inspection are rethrown (non-report exceptions wrapped) instead of
            /// opening a second pause.
            /// </summary>
            public virtual void handleException(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula, System.Exception ex)
            {
                if (ex is ReportException) {
                    throw (ReportException)ex;
                }
                throw ReportExceptionFactory.createReportExceptionWithCause(ex);
            }
        }

        private IFormulaRuntimeContext runner;

        private Engine reportEngine;

        internal DefaultDebugger Owner;

        public DebugPointContext(DefaultDebugger owner, IFormulaRuntimeContext runner, Engine engine)
        {
            this.Owner = owner;
            this.runner = runner;
            reportEngine = engine;
        }

        public virtual int getRecordNumber()
        {
            return runner.GetFieldKind().GetColumnCount();
        }

        /// <summary>
        /// Re-evaluates the paused node on a new formula with empty source that copies the runner's
        /// syntax, null behavior, default attribute and current field; formula type stays 0 when
        /// the runner has no formula field.
        /// </summary>
        public virtual object inspectCurrentTerm()
        {
            if (Owner.currentEvaluable != null) {
                var formulaType = 0;
                if (runner.GetFormulaField() != null) {
                    formulaType = runner.GetFormulaField().getFormulaType();
                }
                var inspectionEngine = Owner.formulaEngine.CreateFormula(string.Empty, runner.isBasicSyntax(), formulaType, runner.getNullBehavior(), runner.getDefaultAttribute(), runner.getCurrentField());
                inspectionEngine.AttachDebugger(new ReferenceCallDebugger(this));
                return Owner.currentEvaluable.Evaluate(inspectionEngine);
            }
            return null;
        }

        public virtual int getLine()
        {
            return Owner.line;
        }

        public virtual int getStartIndex()
        {
            return Owner.startIndex;
        }

        /// <summary>
        /// Exclusive end: start 10 with length 4 gives 14.
        /// </summary>
        public virtual int getEndIndex()
        {
            return Owner.startIndex + Owner.length;
        }

        public virtual IFormulaData getCurrentField()
        {
            return Owner.currentFormula;
        }

        /// <summary>
        /// handleCall checks stepType right after stopOnSuspend returns, so setting InterruptMode
        /// here aborts the evaluation with FormulaStopException.
        /// </summary>
        public virtual void setStepping(DebugPointControl.StepType stepping)
        {
            Owner.stepType = stepping;
        }

        public virtual Engine getCurrentEngine()
        {
            return reportEngine;
        }
    }

    /// <summary>
    /// Keys match on formula reference identity plus line; hashCode adds the line to the formula's
    /// hash.
    /// </summary>
    internal class BreakPointKey : java.lang.Object
    {
        private int line;

        private IFormulaData formula;

        public BreakPointKey(IFormulaData formula, int line)
        {
            this.formula = formula;
            this.line = line;
        }

        public override bool equals(object obj)
        {
            if (obj is BreakPointKey) {
                BreakPointKey other = (BreakPointKey)obj;
                if (line == other.line && formula == other.formula) {
                    return true;
                }
            }
            return false;
        }

        public override int hashCode()
        {
            return Objects.hashCode(formula) + line;
        }
    }

    private DebugReferences debugReferences;

    private DebugPointControl.StepType stepType;

    /// <summary>
    /// Starts at -1, so line mode pauses on the first node that is not skipped.
    /// </summary>
    private int line;

    private int startIndex;

    /// <summary>
    /// Cleared by startEval when nothing could pause, which turns handleCall and handleException
    /// into no-ops.
    /// </summary>
    private bool active;

    private IFormulaData currentFormula;

    private DebugExecutionCallback callback;

    private Evaluable currentEvaluable;

    private int length;

    private FormulaEngine2 formulaEngine;

    private BreakPointProvider breakPoints;

    private Engine reportEngine;

    /// <summary>
    /// If the same exception object is passed in again, it is reported only once.
    /// </summary>
    private System.Exception lastException;

    /// <summary>
    /// Maps each (formula, line) to the first node that reached a breakpoint there; only that node
    /// pauses later, so a line with several nodes stops once per pass.
    /// </summary>
    private Map breakPointHits;

    /// <summary>
    /// Same condition under which startEval deactivates: no breakpoint in the formula, run mode,
    /// and no break on exception.
    /// </summary>
    public virtual bool isOptimizeAllowed(IFormulaData currentFmField)
    {
        return !(this.breakPoints.hasBreakPoint(currentFmField) || stepType != DebugPointControl.StepType.RunMode || this.breakPoints.isBreakOnException()) ?
            true : false;
    }

    /// <summary>
    /// The breakpoint lookup uses the currentFormula and line fields, which handleCall has already
    /// set to the values passed here.
    /// </summary>
    private bool IsBreakPointHit(IFormulaData formula, int line, Evaluable evaluable)
    {
        if (this.breakPoints.isBreakPoint(this.currentFormula, this.line)) {
            // A sequence whose first item starts on the same line defers the stop to that item.
            if (evaluable is EvaluableSequence) {
                var array = ((EvaluableSequence)evaluable).GetItems();
                if (array.Length > 0) {
                    var first = array[0];
                    if (first is IAstNode && ((IAstNode)first).getPosition().getLine() == line) {
                        return false;
                    }
                }
            }
            if (evaluable is ast.VariableNode) {
                return false;
            }
            BreakPointKey key = new BreakPointKey(formula, line);
            Evaluable stored = (Evaluable)breakPointHits.get(key);
            if (stored == evaluable) {
                return true;
            }
            if (stored == null) {
                breakPointHits.put(key, evaluable);
                return true;
            }
        }
        return false;
    }

    public virtual void handleException(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula, System.Exception ex)
    {
        // Declarations only refresh references; any other node records its position so the context
        // reports where the error occurred.
        if (active && lastException != ex && breakPoints.isBreakOnException()) {
            lastException = ex;
            if (e is VariableDeclarations) {
                debugReferences.RefreshAfterChange((VariableDeclarations)e, GetDebugName(), formula);
                return;
            }
            currentEvaluable = e;
            line = pos.getLine();
            startIndex = pos.getStartIndex();
            length = pos.getLength();
            callback.onError(new DebugPointContext(this, formula, reportEngine), ex);
        }
    }

    private string GetDebugName()
    {
        return (currentFormula == null) ? "inline" : currentFormula.getName();
    }

    public DefaultDebugger(Engine engine, DebugReferences references, BreakPointProvider breaks, DebugExecutionCallback listener, DebugPointControl.StepType stepping)
    {
        stepType = DebugPointControl.StepType.RunMode;
        line = -1;
        active = true;
        breakPointHits = new HashMap();
        reportEngine = engine;
        breakPoints = breaks;
        // Every pause and completion goes through the callback, so a null listener is rejected.
        if (listener == null) {
            throw new IllegalArgumentException("Listener parameter must not be null");
        }
        callback = listener;
        debugReferences = references;
        // Engine used by inspectCurrentTerm to build inspection formulas.
        formulaEngine = ReportBase.GetFormulaEvaluatorFor(engine);
        stepType = stepping;
    }

    /// <summary>
    /// Returns null when it supplies no value; a reference whose computed value is null is returned
    /// as IFormulaDebugger.RETURN_NULL instead.
    /// </summary>
    public virtual object handleCall(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula)
    {
        if (!active || pos == null) {
            return null;
        }
        currentEvaluable = e;
        int previousLine = line;
        line = pos.getLine();
        startIndex = pos.getStartIndex();
        length = pos.getLength();
        int breakHit = IsBreakPointHit(currentFormula, line, e) ? 1 : 0;
        // Nodes of these kinds that are not breakpoints never pause, and restoring the line keeps
        // line mode measuring from the last node that could pause.
        if (breakHit == 0) {
            if (e is ConstantNode || e is EvaluableSequence || e is ScopedExpression || e is ast.VariableNode) {
                line = previousLine;
                return null;
            }
        }
        // Declarations refresh references and never pause, even on a breakpoint.
        if (e is VariableDeclarations) {
            debugReferences.RefreshAfterChange((VariableDeclarations)e, GetDebugName(), formula);
            line = previousLine;
            return null;
        }
        object result = null;
        // Line mode pauses only when the line differs from the one of the previous call that was
        // not skipped above; the line
        // starts at -1, so the first call always pauses.
        if (breakHit != 0 || stepType == DebugPointControl.StepType.StepMode || (stepType == DebugPointControl.StepType.LineMode && previousLine != line)) {
            result = callback.stopOnSuspend(stepType, new DebugPointContext(this, formula, reportEngine));
        }
        // Checked after the suspend so that a pause which switched to interrupt mode stops
        // evaluation before any value is returned.
        if (stepType == DebugPointControl.StepType.InterruptMode) {
            throw new FormulaStopException();
        }
        if (result != null) {
            return result;
        }
        // A tracked node gets its value from the reference rather than from the evaluator;
        // NotSetValue maps to null.
        DebugReferences.FormulaReference referenceFor = debugReferences.getReferenceFor(e, GetDebugName());
        if (referenceFor != null) {
            object value = referenceFor.ComputeValue(formula);
            if (value != null) {
                if (value != DebugReferences.NotSetValue) {
                    return value;
                }
                return null;
            }
            return IFormulaDebugger.RETURN_NULL;
        }
        // Assignments to a tracked target are evaluated here so the reference can be updated in
        // the same step; a ReportException goes through handleException and yields null.
        if (e is FormulaAssignment) {
            FormulaAssignment assignment = (FormulaAssignment)e;
            IAstNode2 target = assignment.GetTarget();
            DebugReferences.FormulaReference referenceFor2 = debugReferences.getReferenceFor(target, GetDebugName());
            if (referenceFor2 != null) {
                object evaluated;
                try {
                    evaluated = e.Evaluate(formula);
                } catch (ReportException ex) {
                    handleException(e, assignment.getPosition(), recentValueType, formula, ex);
                    return null;
                }
                FormulaAssignment.AssignmentMode mode = assignment.GetMode();
                // Value mode stores the evaluated result; subscript and redim change the target
                // itself, so its node value is read back after evaluation.
                if (mode == FormulaAssignment.AssignmentMode.Value) {
                        referenceFor2.AssignValue(evaluated, formula);
                } else if (mode == FormulaAssignment.AssignmentMode.Subscript || mode == FormulaAssignment.AssignmentMode.Redim) {
                        referenceFor2.setValue(target.GetNodeValue(formula));
                }
                return evaluated;
            }
        }
        return null;
    }

    public virtual void startEval(IFormulaData formula, IFormulaRuntimeContext runner)
    {
        // Deactivating here skips all per-node work for formulas that cannot pause.
        if (!breakPoints.hasBreakPoint(formula) && stepType == DebugPointControl.StepType.RunMode && !breakPoints.isBreakOnException()) {
            active = false;
            return;
        }
        active = true;
        currentFormula = formula;
        Evaluable evaluable = null;
        // Without a formula, the tree comes from the runner when it is a FormulaEngine; otherwise
        // it stays null.
        evaluable = ((formula != null) ? formula.getFormulaTree() : (runner as FormulaEngine)?.getFormulaTree());
        if (formula is FormulaUserFunction) {
            FormulaUserFunction userFunction = (FormulaUserFunction)formula;
            // For user functions, references are created only for parameters found among the
            // runner's local variables.
            for (Iterator iterator = userFunction.getParameterDescriptions().iterator(); iterator.hasNext();) {
                FormulaUserFunction.ParameterDescriptor descriptor = (FormulaUserFunction.ParameterDescriptor)iterator.next();
                ast.VariableNode variable = (ast.VariableNode)runner.getLocalVariables().get(descriptor.getName());
                if (variable != null) {
                    debugReferences.getReferenceFor(variable, userFunction.getName());
                }
            }
        } else {
            try {
                debugReferences.CollectReferences(runner, GetDebugName(), evaluable);
            } catch (ReportException ex) {
                // Failures while collecting references are logged only when error logging is on,
                // and evaluation still starts.
                if (BaseUtils.isError()) {
                    BaseUtils.error(ex);
                }
            }
        }
        callback.onStartEval(currentFormula);
    }

    protected internal virtual IFormulaData GetCurrentFormula()
    {
        return currentFormula;
    }

    public virtual object onDone(object result, IFormulaData formula, IFormulaRuntimeContext runner)
    {
        // Resets currentFormula to the runner's formula field before references are updated.
        currentFormula = runner.GetFormulaField();
        if (formula is UserFunction) {
            debugReferences.update(new FormulaContext((UserFunction)formula));
        } else if (formula is FormulaField) {
            debugReferences.update(new FormulaContext((FormulaField)formula, runner.getDefaultAttribute(), runner.getCurrentField()));
        }
        // The callback's return value replaces the evaluation result.
        object result2 = callback.onDone(result);
        return result2;
    }

    public virtual bool isInitLocalVariablesAllowed()
    {
        // Returns true, whereas the inspection debugger returns false.
        return true;
    }
}
