/*
 * Compiles, optimizes, translates to SQL and evaluates a report formula. The parsed tree, local
 * variables and syntax live on a bound IFormulaData object or, when none is bound, in the engine's
 * own fields. A caller binds data with SetFormulaData or sets text with SetFormulaString. Prepare
 * then parses it, checkContext and getEvaluateTime validate timing, Finish optimizes, and GetValue
 * evaluates the tree with the engine as its runtime context. During evaluation the tree calls
 * SetFormulaBody and InitializeFormula, which enforce the call and nesting limits, and handleCall
 * and handleException, which let an attached debugger intercept. GetEvaluated and SetCurrentValue
 * snapshot and restore the limits and binding.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.permissions;
using cytanor.report.database.sql;
using cytanor.report.formula.ast;
using cytanor.report.formula.debug;
using cytanor.report.formula.parser;
using cytanor.report.formula.parser.profiles;
using cytanor.report.formula.userfunctions;
using cytanor.report.i18n;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace cytanor.report.formula
{
	[System.Serializable]
	public abstract class FormulaEngine : Object, IFormulaExpression, IFieldContext, ILocaleContext, IFormulaRuntimeContext, Serializable.__Interface, ISerializable
	{
		internal class SyntheticConstructorTag : Object
		{
		}

		/// <summary>
		/// Snapshot of the engine's binding, syntax flag, null behavior, call limit, depth limit
		/// and call count. GetEvaluated produces it and SetCurrentValue writes it back.
		/// </summary>
		internal class FormulaEngineState : Object
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void Apply(FormulaEngineState state)
			{
				state.Restore();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FormulaEngineState(FormulaEngine t, FormulaField ff, int i, int i2, int i3, bool b, int i4)
			{
				bool flag = b;
				this.engine = t;
				this.maxCalls = 100000;
				this.callCount = 0;
				this.formulaField = ff;
				this.maxCalls = i;
				this.maxDepth = i2;
				this.callCount = i3;
				this.basicSyntax = flag;
				this.nullBehavior = i4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void Restore()
			{
				// SetFormulaData runs first, so formulaData becomes the saved FormulaField, or
				// null if none was saved. The later assignments write the engine's own fields
				// directly.
				this.engine.SetFormulaData(this.formulaField);
				FormulaEngine.AssignBasicSyntax(this.engine, this.basicSyntax);
				FormulaEngine.AssignNullBehavior(this.engine, this.nullBehavior);
				FormulaEngine.AssignMaxCalls(this.engine, this.maxCalls);
				FormulaEngine.AssignMaxDepth(this.engine, this.maxDepth);
				FormulaEngine.AssignCallCount(this.engine, this.callCount);
			}

			[System.NonSerialized]
			private FormulaField formulaField;

			private int maxCalls;

			private int callCount;

			private bool basicSyntax;

			private int nullBehavior;

			private int maxDepth;

			internal FormulaEngine engine;
		}

		/// <summary>
		/// When non-null, the tree, local variables, syntax and formula text are read from and
		/// written to this object instead of the engine's own fields.
		/// </summary>
		[System.NonSerialized]
		private IFormulaData formulaData;

		/// <summary>
		/// Set only when the bound data is a FormulaField, or cleared by a null binding. It
		/// supplies null behavior and is handed to the compile context before parsing.
		/// </summary>
		[System.NonSerialized]
		private FormulaField formulaField;

		/// <summary>
		/// Replaced on every ToSql call with the caller's filter or a fresh one, and exposed
		/// through GetFieldFilter.
		/// </summary>
		[System.NonSerialized]
		private FieldFilter fieldFilter;

		/// <summary>
		/// Parsed tree used only while no formulaData is bound.
		/// </summary>
		[System.NonSerialized]
		private Evaluable formulaTree;

		private bool basicSyntax;

		/// <summary>
		/// Upper bound on SetFormulaBody calls. It is 100000 by default, changed by SetNullMode,
		/// and reset to 100000 by GetEvaluated(true).
		/// </summary>
		private int maxCalls;

		/// <summary>
		/// Incremented by SetFormulaBody. It is reset only by GetEvaluated(true) or by restoring a
		/// snapshot.
		/// </summary>
		private int callCount;

		/// <summary>
		/// Nesting limit checked by InitializeFormula. It is 25 by default and changed by
		/// SetSyntaxMode.
		/// </summary>
		private int maxDepth;

		/// <summary>
		/// Current nesting level, raised and lowered by InitializeFormula. It is not part of a
		/// FormulaEngineState snapshot.
		/// </summary>
		private int depth;

		private LoopExpression compiledAst;

		private Evaluable rootEvaluable;

		/// <summary>
		/// Set through SetSkipEvaluation and read by IsConstant. When true, checkContext rejects a
		/// required evaluate time later than the one FormulaEngine2 reports.
		/// </summary>
		private bool constant;

		private bool optimizable;

		/// <summary>
		/// When non-null, it can veto optimization and local-variable initialization, observes each
		/// evaluation, and takes over handleCall and handleException.
		/// </summary>
		private IFormulaDebugger debugger;

		private IFormulaCompileContext compileContext;

		private FormulaBuiltins builtins;

		[System.NonSerialized]
		private VariableMap localVariables;

		private object defaultAttribute = null;

		private Field currentField;

		private int formulaType;

		private string formulaText;

		private int nullBehavior;

		private FormulaNodeBuilder nodeBuilder = null;

		private ProfileChecker profileChecker = ProfileRegistry.DefaultProfileInstance;

		private IVariableScopes variableScopes;

		private bool summaryContext = true;

		/// <summary>
		/// Holds the user function handleCall is evaluating under a debugger. It is non-null only
		/// during that call, so nested user-function calls do not replace it.
		/// </summary>
		private FormulaUserFunction currentUserFunction;

		public abstract Field GetField(bool p0, string p1, bool p2);

		public abstract Set GetFieldIndexes();

		public abstract Currency GetCurrency();

		public abstract Locale GetFallbackLocale();

		public abstract Locale GetLocale();

		public abstract string GetGroupName();

		public abstract int GetCurrentIndex();

		public abstract double GetNumericValue();

		public abstract int GetRowCount();

		public abstract string GetTableName();

		public abstract string GetSourceName();

		public abstract bool IsGrouped();

		public abstract Date GetDateValue();

		public abstract int GetRecordNumber();

		public abstract IGroupedRows GetFieldKind();

		public abstract SummaryInfo getSummaryInfo();

		public abstract object GetFieldValue(bool p0, Field p1);

		public abstract Field CreateField(bool p0, int p1, string p2, string p3, string p4, int p5, int p6);

		public abstract SpecialField getSpecialField(int p0);

		public abstract URL getReportFile();

		public abstract string GetSpecialFieldName(int p0);

		public abstract bool isAfterLast();

		public abstract ResourceBundle GetResourceBundle(Locale p0);

		public abstract string GetAliasName();

		public abstract string GetCurrentValue();

		public abstract void SetFieldName(string p0);

		public abstract bool IsDeterminate();

		public abstract Map GetCache();

		public abstract bool IsErrorHandled();

		public abstract void SetDebugMode(bool p0);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ToSQLResult ToSql(SqlSyntax ss, bool b1, bool b2, FieldFilter ff)
		{
			bool flag = b2;
			bool flag2 = b1;
			Evaluable formulaTree = this.getFormulaTree();
			ToSQLResult toSQLResult = null;
			if (formulaTree != null)
			{
				// Set before translation starts; the tree receives this engine, and the filter is
				// exposed through GetFieldFilter.
				this.fieldFilter = (ff == null) ? new FieldFilter() : ff;
				toSQLResult = new ToSQLResult(ss, formulaTree);
				if (!flag)
				{
					try
					{
						toSQLResult.setSqlResult(formulaTree.toSql(this, ss, flag2, flag));
					}
					catch (ReportException ex)
					{
						toSQLResult.addPartExceptions(ex);
					}
				}
				else if (formulaTree is ScopedExpression)
				{
					toSQLResult = ((ScopedExpression)formulaTree).ToSqlSplitByAnd(this, ss, flag2, flag);
					if (!toSQLResult.hasNonDBPart())
					{
						this.setFormulaTree(null);
					}
				}
				else
				{
					try
					{
						toSQLResult.setSqlResult(formulaTree.toSql(this, ss, flag2, flag));
						this.setFormulaTree(null);
					}
					catch (ReportException ex)
					{
						toSQLResult.addPartExceptions(ex);
					}
				}
			}
			return toSQLResult;
		}

		public virtual void SetSkipEvaluation(bool b)
		{
			bool flag = b;
			this.constant = flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int CountReferences(bool b)
		{
			bool flag = b;
			this.summaryContext = flag;
			Evaluable evaluable = this.getFormulaTree();
			int result;
			if (evaluable == null)
			{
				result = 11;
			}
			else
			{
				string text = (this.GetFormulaText() == null) ? "formula" : this.GetFormulaText();
				if (this.isBasicSyntax() && this.getLocalVariables().get(text) == null)
				{
					int valueType = 16384;
					if (this.formulaData is FormulaUserFunction)
					{
						valueType = ((FormulaUserFunction)this.formulaData).GetBufferSize();
					}
					this.getLocalVariables().AddVariable(new VariableNode(valueType, text, false, 0));
				}
				// Called in both syntax modes, before the basic-syntax variable is looked up
				// again.
				int valueType2 = evaluable.getValueType(this);
				if (this.isBasicSyntax())
				{
					VariableNode variable = (VariableNode)this.getLocalVariables().get(text);
					// Throws fjm naming the variable if it is no longer in the map.
					if (variable == null)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fjm, new object[]
						{
							text
						});
					}
					result = variable.getValueType(null);
				}
				else
				{
					result = valueType2;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void checkContext()
		{
			Evaluable evaluable = this.getFormulaTree();
			if (evaluable == null)
			{
				return;
			}
			evaluable.checkContext(this, this.formulaType);
			int num = FormulaEngine2.GetEvaluateTime(evaluable);
			int num2 = evaluable.getEvaluateTime(this);
			if (this.formulaType == 3 && 2 > num2)
			{
				num2 = 2;
			}
			if (this.IsConstant() && num != -1 && num < num2)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fjn, new object[]
				{
					FormulaEngine2.GetEvaluateTimeName(num2),
					FormulaEngine2.GetEvaluateTimeName(num)
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Evaluable getFormulaTree()
		{
			Evaluable result;
			if (this.formulaData != null)
			{
				result = this.formulaData.getFormulaTree();
			}
			else
			{
				result = this.formulaTree;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isEmpty()
		{
			// Parses on demand, so this can propagate a FormulaException from Prepare.
			if (this.getFormulaTree() == null)
			{
				this.Prepare();
			}
			return this.getFormulaTree() == null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Prepare()
		{
			Evaluable formulaTree = this.getFormulaTree();
			if (formulaTree != null)
			{
				return;
			}
			try
			{
				// The formula field goes to the compile context only when no IVariableScopes
				// override was set through SetOptions.
				if (this.formulaField != null && this.variableScopes == null)
				{
					this.compileContext.SetFormulaField(this.formulaField);
				}
				FormulaParserBase formulaParser = this.compileContext.GetParser(this.isBasicSyntax());
				IdentifierResolver resolver = new IdentifierResolver(this, this.nodeBuilder, this.profileChecker);
				Evaluable formulaTree2 = formulaParser.ParseText((this.formulaData == null) ? this.formulaText : this.formulaData.getFormula(), resolver);
				this.setFormulaTree(formulaTree2);
			}
			catch (FormulaException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug((new StringBuilder()).append("Formula '").append((this.formulaData == null) ? "unbound formula" : this.formulaData.getName()).append("' with error is:").toString());
					BaseUtils.debug((this.formulaData == null) ? this.formulaText : this.formulaData.getFormula());
				}
				// The bound data, possibly null, is attached to the exception before it
				// propagates.
				ex.setFormulaField(this.formulaData);
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Finish()
		{
			if (!this.isOptimizeAllowed(this.GetFormulaField()))
			{
				this.CountReferences(true);
				return;
			}
			Evaluable formulaTree = this.getFormulaTree();
			if (formulaTree != null)
			{
				Evaluable optimizedTree;
				try
				{
					optimizedTree = formulaTree.optimize(this);
				}
				catch (FormulaException ex)
				{
					if (this.GetFormulaField() != null)
					{
						ex.setFormulaField(this.GetFormulaField());
					}
					throw;
				}
				this.setFormulaTree(optimizedTree);
			}
			if (this.formulaData != null)
			{
				this.formulaData.setOptimized();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateReferences()
		{
			// Only bound formulas with a parsed tree register references.
			if (this.formulaData != null && this.getFormulaTree() != null)
			{
				this.getFormulaTree().setReferencing(this);
			}
		}

		/// <summary>
		/// A FormulaField binding also sets formulaField, and a null binding clears it. Any other
		/// IFormulaData leaves the previous formulaField in place, so null behavior still comes
		/// from it.
		/// </summary>
		public virtual void SetFormulaData(IFormulaData ifd)
		{
			this.formulaData = ifd;
			if (ifd is FormulaField)
			{
				this.formulaField = (FormulaField)ifd;
			}
			else if (ifd == null)
			{
				this.formulaField = null;
			}
		}

		public virtual void SetOptions(IVariableScopes k)
		{
			this.variableScopes = k;
		}

		public virtual void SetOptimizable(bool b)
		{
			bool flag = b;
			this.optimizable = flag;
		}

		public virtual void AttachDebugger(IFormulaDebugger ifd)
		{
			this.debugger = ifd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual VariableMap getLocalVariables()
		{
			VariableMap result;
			if (this.formulaData != null)
			{
				result = this.formulaData.getLocalVariables();
			}
			else
			{
				if (this.localVariables == null)
				{
					this.localVariables = new VariableMap();
				}
				result = this.localVariables;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetValue()
		{
			Evaluable formulaTree = this.getFormulaTree();
			// Local variables are resolved at scope 0 before startEval, unless the debugger opts
			// out.
			if (this.debugger == null || this.debugger.isInitLocalVariablesAllowed())
			{
				this.getLocalVariables().ResolveScope(this, 0);
			}
			if (this.debugger != null)
			{
				this.debugger.startEval(this.formulaData, this);
			}
			object obj = null;
			try
			{
				if (formulaTree != null)
				{
					obj = formulaTree.Evaluate(this);
				}
				if (this.debugger != null)
				{
					// A non-null debugger result replaces the computed value; null keeps it.
					object obj2 = this.debugger.onDone(obj, this.formulaData, this);
					if (obj2 != null)
					{
						obj = obj2;
					}
				}
				return obj;
			}
			catch (AccessDeniedException)
			{
				// Access denials and stop signals propagate without being wrapped.
				throw;
			}
			catch (FormulaStopSignal)
			{
				throw;
			}
			catch (System.Exception value)
			{
				// IKVM maps the .NET exception to its Java form; one with no mapping is rethrown
				// as it is.
				java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(value, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				ReportException reportException;
				// NullPointerException becomes fhq, any other non-formula exception becomes fhj,
				// and a FormulaException is kept. A FormulaException is then tagged with the bound
				// data.
				if (ex is NullPointerException)
				{
					reportException = FormulaComparer.CreateFormulaErrorFromException(ReportErrorCode.fhq, ex, formulaTree);
				}
				else if (ex is FormulaException)
				{
					reportException = (FormulaException)ex;
				}
				else
				{
					reportException = FormulaComparer.CreateFormulaErrorFromException(ReportErrorCode.fhj, ex, formulaTree);
				}
				if (reportException is FormulaException)
				{
					((FormulaException)reportException).setFormulaField(this.formulaData);
				}
				if (this.debugger != null)
				{
					this.debugger.onDone(obj, this.formulaData, this);
					// With a debugger attached, an interrupted evaluation returns the localized
					// "FormulaInterrupted" message instead of throwing.
					if (ex is FormulaStopException)
					{
						return Msg.getMsg("FormulaInterrupted", new object[0]);
					}
				}
				BaseUtils.printStackTrace(reportException);
				throw reportException;
			}
		}

		public virtual void SetAst(LoopExpression fmAttr)
		{
			this.compiledAst = fmAttr;
		}

		public virtual void SetRootEvaluable(Evaluable e)
		{
			this.rootEvaluable = e;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void clear()
		{
			this.setFormulaTree(null);
			this.SetRootEvaluable(null);
			this.SetAst(null);
			if (this.formulaField != null)
			{
				this.formulaField.resetReferences();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNullBehavior()
		{
			int result;
			if (this.formulaField != null)
			{
				result = this.formulaField.getNullBehavior();
			}
			else
			{
				result = this.nullBehavior;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isBasicSyntax()
		{
			bool result;
			if (this.formulaData != null)
			{
				result = (this.formulaData.getSyntax() == 1002);
			}
			else
			{
				result = this.basicSyntax;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isOptimizeAllowed(IFormulaData field)
		{
			// With no debugger, optimization is always allowed.
			return this.debugger == null || this.debugger.isOptimizeAllowed(field);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFormulaTree(Evaluable fmTree)
		{
			if (this.formulaData != null)
			{
				this.formulaData.setFormulaTree(fmTree);
			}
			else
			{
				this.formulaTree = fmTree;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string GetFormulaText()
		{
			string result;
			if (this.formulaData is UserFunction)
			{
				result = this.formulaData.getName();
			}
			else
			{
				result = null;
			}
			return result;
		}

		public virtual FormulaField GetFormulaField()
		{
			return this.formulaField;
		}

		public virtual bool IsConstant()
		{
			return this.constant;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormulaEngine(IFormulaCompileContext compileContext, FormulaBuiltins builtins, FormulaNodeBuilder nodeBuilder, object obj, Field field)
		{
			this.fieldFilter = new FieldFilter();
			this.maxCalls = 100000;
			this.callCount = 0;
			this.maxDepth = 25;
			this.depth = 0;
			this.constant = false;
			this.optimizable = false;
			this.nullBehavior = 0;
			this.nodeBuilder = null;
			this.profileChecker = ProfileRegistry.DefaultProfileInstance;
			this.summaryContext = true;
			this.compileContext = compileContext;
			this.builtins = builtins;
			this.nodeBuilder = nodeBuilder;
			this.defaultAttribute = obj;
			this.currentField = field;
			this.debugger = ((compileContext == null) ? null : compileContext.GetDebugger());
		}

		public virtual Evaluable GetFormulaTree()
		{
			return this.rootEvaluable;
		}

		public virtual UserFunction GetUserFunction()
		{
			return this.currentUserFunction;
		}

		public virtual LoopExpression GetCompiledAst()
		{
			return this.compiledAst;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object GetEvaluated(bool b)
		{
			bool flag = b;
			FormulaEngineState result = new FormulaEngineState(this, this.formulaField, this.maxCalls, this.maxDepth, this.callCount, this.isBasicSyntax(), this.getNullBehavior());
			if (flag)
			{
				this.maxCalls = 100000;
				this.callCount = 0;
			}
			return result;
		}

		public virtual FormulaBuiltins GetAstRoot()
		{
			return this.builtins;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SummaryField CreateSummaryField(FieldNode node, SourceSpan span)
		{
			return this.compileContext.CreateSummaryField(node, span);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IVariableScopes GetSettings()
		{
			IVariableScopes result;
			if (this.variableScopes != null)
			{
				result = this.variableScopes;
			}
			else
			{
				result = this.compileContext.GetLocalVariableStore();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object handleCall(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula)
		{
			if (this.debugger != null)
			{
				if (this.currentUserFunction == null && e is UserFunctionCall)
				{
					this.currentUserFunction = ((UserFunctionCall)e).GetFunction();
					object obj = null;
					object obj2;
					try
					{
						obj = FormulaBuiltins.EvaluateWithDebug(e, pos, recentValueType, formula);
					}
					finally
					{
						obj2 = this.debugger.onDone(obj, this.currentUserFunction, formula);
						this.currentUserFunction = null;
					}
					return (obj2 == null) ? obj : obj2;
				}
				if (this.currentUserFunction != null && e is ScopedExpression)
				{
					this.debugger.startEval(this.currentUserFunction, formula);
				}
				return this.debugger.handleCall(e, pos, recentValueType, formula);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void handleException(Evaluable e, SourceSpan pos, int recentValueType, IFormulaRuntimeContext formula, System.Exception ex)
		{
			if (this.debugger != null)
			{
				this.debugger.handleException(e, pos, recentValueType, formula, ex);
			}
			else
			{
				if (ex is ReportException)
				{
					throw ex;
				}
				if (ex is RuntimeException)
				{
					throw ex;
				}
				if (ex is Error)
				{
					throw ex;
				}
				throw ReportExceptionFactory.createReportExceptionWithCause(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFormulaBody(SourceSpan span)
		{
			this.callCount++;
			if (this.callCount > this.maxCalls)
			{
				throw FormulaComparer.CreateFormulaExceptionAt(ReportErrorCode.fhm, span, new object[]
				{
					new Integer(this.maxCalls)
				});
			}
		}

		public virtual void SetSyntaxMode(int p0)
		{
			this.maxDepth = p0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void InitializeFormula(bool b, SourceSpan span)
		{
			bool flag = b;
			if (flag)
			{
				this.depth++;
			}
			else
			{
				this.depth--;
			}
			if (this.depth > this.maxDepth)
			{
				throw FormulaComparer.CreateFormulaExceptionAt(ReportErrorCode.ffh, span, new object[]
				{
					new Integer(this.maxDepth)
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetBasicSyntax(bool b)
		{
			bool flag = b;
			if (this.formulaData != null)
			{
				this.formulaData.setSyntax(flag ? 1002 : 1001);
			}
			this.basicSyntax = flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsOptimized()
		{
			bool result;
			if (this.formulaField != null)
			{
				result = (this.formulaField.getNullBehavior() == 0);
			}
			else
			{
				result = true;
			}
			return result;
		}

		public virtual bool isDebug()
		{
			return this.debugger != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Evaluable CreateFieldReference(FormulaField ff)
		{
			this.compileContext.CreateFormula(ff, null, null);
			return ff.getFormulaTree();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetCurrentValue(object obj)
		{
			if (obj is FormulaEngineState)
			{
				FormulaEngineState.Apply((FormulaEngineState)obj);
			}
		}

		public virtual void SetNullMode(int p0)
		{
			this.maxCalls = p0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clearLocalVariables()
		{
			if (this.formulaData != null)
			{
				this.formulaData.clearLocalVariables();
			}
			else if (this.localVariables != null)
			{
				this.localVariables.clear();
			}
		}

		public virtual bool IsSummaryContext()
		{
			return this.summaryContext;
		}

		public virtual object getDefaultAttribute()
		{
			return this.defaultAttribute;
		}

		public virtual Field getCurrentField()
		{
			return this.currentField;
		}

		public virtual void setFormulaType(int formulaType)
		{
			this.formulaType = formulaType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFormulaString(string str)
		{
			if (this.formulaData != null)
			{
				this.formulaData.setFormula(str);
			}
			this.formulaTree = null;
			this.formulaText = str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getEvaluateTime()
		{
			try
			{
				Evaluable formulaTree = this.getFormulaTree();
				int result;
				if (formulaTree == null)
				{
					result = 0;
				}
				else
				{
					result = formulaTree.getEvaluateTime(this);
				}
				return result;
			}
			catch (FormulaException ex)
			{
				if (this.formulaData != null)
				{
					ex.setFormulaField(this.formulaData);
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool HasErrors()
		{
			Evaluable formulaTree = this.getFormulaTree();
			if (formulaTree is ScopedExpression)
			{
				formulaTree = ((ScopedExpression)formulaTree).GetOperand();
			}
			return formulaTree is ConstantNode;
		}

		public virtual void setNullBehavior(int nullBehavior)
		{
			this.nullBehavior = nullBehavior;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string str;
			if (this.getFormulaTree() != null)
			{
				StringBuilder stringBuilder2 = stringBuilder.append("FormulaEngine for parsed formula: ");
				Evaluable formulaTree = this.getFormulaTree();
				str = stringBuilder2.append(formulaTree).toString();
			}
			else
			{
				StringBuilder stringBuilder3 = stringBuilder.append("FormulaEngine for formula string: ");
				string text;
				if (this.formulaData == null)
				{
					text = this.formulaText;
				}
				else
				{
					text = this.formulaData.getFormula();
				}
				str = stringBuilder3.append(text).toString();
			}
			return str;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetFormulaName(string flavor)
		{
			this.profileChecker = ProfileRegistry.GetProfile(flavor);
			this.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IFormulaRuntimeContext GetRuntimeContext()
		{
			return this.compileContext.GetRuntimeContext();
		}

		public virtual int GetDepth()
		{
			int result;
			if (this.formulaData is UserFunction)
			{
				result = 602;
			}
			else
			{
				result = 601;
			}
			return result;
		}

		public virtual bool IsCached()
		{
			return this.formulaData is UserFunction;
		}

		public virtual ReferenceHolder GetReferenceHolder()
		{
			ReferenceHolder result;
			if (this.formulaData is ReferenceHolder)
			{
				result = (ReferenceHolder)this.formulaData;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public virtual bool IsCompiled()
		{
			return this.optimizable;
		}

		public virtual FieldFilter GetFieldFilter()
		{
			return this.fieldFilter;
		}

		/// <summary>
		/// These helpers let FormulaEngineState write the engine's private fields during a restore;
		/// each returns the value it set.
		/// </summary>
		internal static bool AssignBasicSyntax(FormulaEngine engine, bool value)
		{
			engine.basicSyntax = value;
			return value;
		}

		internal static int AssignNullBehavior(FormulaEngine engine, int value)
		{
			engine.nullBehavior = value;
			return value;
		}

		internal static int AssignMaxCalls(FormulaEngine engine, int value)
		{
			engine.maxCalls = value;
			return value;
		}

		internal static int AssignMaxDepth(FormulaEngine engine, int value)
		{
			engine.maxDepth = value;
			return value;
		}

		internal static int AssignCallCount(FormulaEngine engine, int value)
		{
			engine.callCount = value;
			return value;
		}

		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected FormulaEngine(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
