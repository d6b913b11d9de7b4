/*
 * A call to a user-defined formula function. getValueType checks the supplied arguments against
 * the function's declared parameters and caches their types. Evaluate binds argument or default
 * values into the caller's local variables, runs the function's tree in a temporarily reset
 * runtime context, and then restores the caller's overwritten locals. CreateEvaluable optimises
 * the arguments in place and folds the call into a ConstantNode or a DefaultValueNode when its
 * arguments allow it. toSql succeeds only when such folding happens. The cached argument types are
 * shared between getValueType, Evaluate and Reduce.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.formula.userfunctions;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.sql;
using Console = System.Console;
using Exception = System.Exception;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// A function call to a user defined function.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	public class UserFunctionCall : AstNode
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Evaluable[] arguments;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private FormulaUserFunction function;

		/// <summary>
		/// Per-argument type codes used when evaluating each argument. getValueType fills them,
		/// Evaluate zero-fills them as a fallback, and Reduce copies them.
		/// </summary>
		private int[] argTypes;

		/// <summary>
		/// Returns the function that is called.
		/// </summary>
		/// <returns> the function </returns>
		[LineNumberTable(359)]
		public virtual FormulaUserFunction GetFunction()
		{
			return function;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 106,
			104, 115
		})]
		public UserFunctionCall(FormulaUserFunction function, Evaluable[] arguments, SourceSpan position) : base(position)
		{
			this.function = function;
			// A null argument array is replaced by an empty one, so this constructor never leaves
			// arguments null.
			this.arguments = arguments == null ? new Evaluable[0] : arguments;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 129, 162, 145,
			106, 139, 179, 110,
			236, 69, 110, 108,
			110, 163, 104, 109,
			131, 127, 6, 117,
			133, 100, 135, 180,
			127, 0, 138, 137,
			102, 110, 104, 146,
			108, 159, 24, 159,
			2, 118, 112, 101,
			141, 104, byte.MaxValue, 38,
			70, 112, 101, 235,
			43, 236, 89, 147,
			121, 101, 159, 8,
			212, 110, 105, 169,
			byte.MaxValue, 50, 78, 105,
			105, 110, 253, 61,
			105, 105, 110, 234,
			48, 99, 110, 110,
			233, 74, 105, 105,
			110, 230, 52, 99,
			233, 72, 105, 105,
			110, 230, 54, 99,
			233, 70, 105, 105,
			110, 230, 56, 99,
			112, 110, 137, 105,
			105, 110, 162, 100,
			127, 6, 122, 195
		})]
		public override object Evaluate(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// Argument types are needed before any argument is evaluated; if getValueType has not
			// run, they are computed now or left as zeros, depending on the null behaviour.
			if (arguments != null && argTypes == null)
			{
				if (formula.getNullBehavior() == 1)
				{
					// Initialize the argument types in case of an error in Evaluate()
					getValueType(formula);
				}
				else
				{
					argTypes = new int[arguments.Length];
				}
			}
			// The function's tree is built lazily by verify; if it still does not exist after
			// verifying, the call evaluates to null.
			if (function.getFormulaTree() == null)
			{
				function.verify();
			}
			if (function.getFormulaTree() == null)
			{
				// verification failed, check for detailed error message
				function.verify();
				if (function.getFormulaTree() == null)
				{
					return null;
				}
			}
			// Function locals share the caller's local map by name. A caller variable that already
			// holds a name is saved so it can be put back afterwards, and a missing name gets a
			// fresh variable.
			cytanor.report.formula.VariableMap localVars = formula.getLocalVariables();
			cytanor.report.formula.VariableMap fvars = function.getLocalVariables();
			java.util.HashMap args = null;
			// save original references
			java.util.Iterator iterator = fvars.values().iterator();
			while (iterator.hasNext())
			{
				VariableNode fvar = (VariableNode) iterator.next();
				VariableNode arg = (VariableNode) localVars.get(fvar.getName());
				if (arg != null)
				{
					if (args == null)
					{
						args = new java.util.HashMap();
					}
					((java.util.Map) args).put(arg, arg.GetNodeValue(formula));
				}
				else
				{
					// The new variable copies the function variable's type, name and array flag
					// and is evaluated once to give it an initial value.
					VariableNode local = new VariableNode(fvar.getValueType(formula), fvar.getName(), fvar.IsArray(), 0);
					localVars.AddVariable(local);
					local.Evaluate2(formula);
				}
			}
			// Parameters are bound by position. With 3 parameters and 2 arguments, indexes 0 and 1
			// take the evaluated arguments and index 2 takes its default expression, evaluated
			// with the parameter's declared type.
			java.util.List parameterDescriptions = function.getParameterDescriptions();
			if (parameterDescriptions != null)
			{
				int i = 0;
				while (i < parameterDescriptions.size())
				{
					object value;
					if (i >= arguments.Length)
					{
						value = FormulaBuiltins.EvaluateWithDebug(((FormulaUserFunction.ParameterDescriptor) parameterDescriptions.get(i)).GetDefaultExpression(), getPosition(),
							((FormulaUserFunction.ParameterDescriptor) parameterDescriptions.get(i)).getValueType(), formula);
					}
					else
					{
						value = FormulaBuiltins.EvaluateWithDebug(arguments[i], getPosition(), argTypes[i], formula);
					}
					// The value goes into the caller-side local of the parameter's name (a missing
					// one only logs a warning) and also into the function's own variable of that
					// name.
					string name = ((FormulaUserFunction.ParameterDescriptor) parameterDescriptions.get(i)).getName();
					VariableNode localVar = (VariableNode) localVars.get(name);
					if (localVar != null)
					{
						localVar.SetNodeValue(value, formula);
					}
					else
					{
						if (BaseUtils.isWarning())
						{
							BaseUtils.warning("Inconsistent function call to '" + function.getName() +
							                  "': paramter '" + name +
							                  "' not found in declared variables.");
						}
					}
					VariableNode f = (VariableNode) fvars.get(name);
					if (f != null)
					{
						f.SetNodeValue(value, formula);
					}
					i++;
				}
			}
			// For syntax 1002 the function's own name is a local that holds the return value. It
			// is created if missing, otherwise overwritten with function.GetBufferSize().
			if (function.getSyntax() == 1002)
			{
				// procedural code, store return value in local variables
				VariableNode localVar = (VariableNode) localVars.get(function.getName());
				if (localVar == null)
				{
					localVars.AddVariable(new VariableNode(function.GetBufferSize(), function.getName(), false, 0));
				}
				else
				{
					localVar.SetNodeValue(function.GetBufferSize(), formula);
				}
			}

			// The runtime's current AST and root evaluable belong to the calling formula. They are
			// saved here and restored in the finally block, so the caller keeps evaluating its own
			// tree after the nested call.
			formula.InitializeFormula(true, getPosition());
			LoopExpression reportDataPointer = formula.GetCompiledAst();
			Evaluable thisCall = formula.GetFormulaTree();
			object result;
			// FormulaExceptions gain this call's position and the function. Access-denied and stop
			// signals pass through unchanged, and any other ReportException is wrapped in a
			// FormulaException.
			try
			{
				result = FormulaBuiltins.EvaluateWithDebug(function.getFormulaTree(), getPosition(), function.getValueType(), formula);
			}
			catch (FormulaException ex)
			{
				ex.setPosition(getPosition());
				ex.setFormulaField(function);
				throw ex;
			}
			catch (cytanor.permissions.AccessDeniedException)
			{
				// this exception must be thrown
				throw;
			}
			catch (FormulaStopSignal)
			{
				// never wrap broken report interrupt request
				throw;
			}
			catch (ReportException ex)
			{
				FormulaException e = new FormulaException(ex, getPosition());
				e.setFormulaField(function);
				throw e;
			}
			finally
			{
				formula.SetAst(reportDataPointer);
				formula.SetRootEvaluable(thisCall);
				formula.InitializeFormula(false, getPosition());
			}
			// restore original references
			if (args != null)
			{
				java.util.Iterator iterator2 = ((java.util.Map) args).entrySet().iterator();
				while (iterator2.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry) iterator2.next();
					((VariableNode) entry.getKey()).SetNodeValue(entry.getValue(), formula);
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 142,
			222, 227, 61, 98,
			109, 168, 140, 115,
			109, 55, 167, 99,
			127, 14, 107, 106,
			134, 191, 23, 114,
			159, 32, 101, 102,
			115, 108, 191, 27
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override int getValueType(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// Verifying first lets a failure report this call's position instead of the
			// function's.
			if (function.getFormulaTree() == null)
			{
				try
				{
					function.verify();
				}
				catch (FormulaException e2)
				{
					e2.setPosition(getPosition());
					throw e2;
				}
			}
			if (arguments != null)
			{
				// Each argument's type is computed and cached here, and Evaluate reuses the cache.
				argTypes = new int[arguments.Length];
				int i = 0;
				while (i < arguments.Length)
				{
					argTypes[i] = arguments[i].getValueType(formula);
					i++;
				}
				int argCount = 0;
				java.util.Iterator iterator = function.getParameterDescriptions().iterator();
				cytanor.report.formula.userfunctions.UserFunction.ParameterDescription pdescr;
				// Parameters are matched in order. A missing argument is allowed only if its
				// parameter is optional, and the first such parameter ends the check. A missing
				// required parameter raises an error carrying its 1-based index. Types must be
				// equal; no conversion is tried.
				while (iterator.hasNext())
				{
					pdescr = (cytanor.report.formula.userfunctions.UserFunction.ParameterDescription) iterator.next();
					if (argCount >= arguments.Length)
					{
						if (pdescr.isOptional())
						{
							break;
						}
						throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffk, getPosition(),
							new object[]
							{
								function.getName(), Integer.toString(argCount + 1)
							});
					}

					if (argTypes[argCount] != pdescr.getValueType())
					{
						throw FormulaBuiltins.BuildTypeMismatchError(argCount + 1, new int[]
						{
							pdescr.getValueType()
						}, argTypes[argCount], ((IAstNode) arguments[argCount]).getPosition(), this,
							cytanor.report.formula.FormulaComparer.TypeMismatchKind.FunctionMismatch);
					}
					argCount++;
				}
				// Surplus arguments are rejected after the loop. For example, with 2 parameters
				// and 3 arguments both parameters pass the check, and then the error reports a
				// count of 3.
				int paramCount = function.getParameterDescriptions().size();
				if (arguments.Length > paramCount)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgt, getPosition(),
						new object[]
						{
							Integer.toString(arguments.Length), function.getName()
						});
				}
			}
			return function.getValueType();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 89, 98, 105,
			117, 41, 199
		})]
		public override void checkContext(cytanor.report.formula.IFormulaRuntimeContext formula, int formulaType)
		{
			if (arguments != null)
			{
				Evaluable[] array = arguments;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					Evaluable arg = array[i];
					arg.checkContext(formula, formulaType);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 86, 98, 99,
			115, 118, 101, 16,
			231, 70
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override int getEvaluateTime(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// The call is ready as soon as its latest argument is; with no arguments, or only null
			// ones, the result is 0.
			int evaluateTime = 0;
			if (arguments != null && arguments.Length > 0)
			{
				Evaluable[] array = arguments;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					Evaluable arg = array[i];
					if (arg != null)
					{
						evaluateTime = java.lang.Math.max(evaluateTime, arg.getEvaluateTime(formula));
					}
				}
			}
			return evaluateTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 82, 98, 127,
			5, 116, 127, 5
		})]
		internal override AstNode Reduce()
		{
			// The copies are shallow. The new call gets its own arrays, so CreateEvaluable
			// replacing arguments in place on one call does not alter the other, while the
			// argument nodes themselves are shared.
			Evaluable[] argumentsClone = arguments == null? null: (Evaluable[]) (object) java.util.Arrays.copyOf(arguments, arguments.Length);
			UserFunctionCall fcall = new UserFunctionCall(function, argumentsClone, getPosition());
			fcall.argTypes = argTypes == null? null: java.util.Arrays.copyOf(argTypes, argTypes.Length);
			return fcall;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 79, 66, 110,
			108, 110, 125, 172,
			99, 99, 108, 109,
			119, 111, 112, 99,
			112, 227, 58, 234,
			75, 132, 159, 7,
			132, 153
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override Evaluable CreateEvaluable(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			// The function's tree is built and optimised once and then marked optimised; toSql
			// relies on that mark.
			if (function.getFormulaTree() == null)
			{
				function.verify();
				if (function.getFormulaTree() != null)
				{
					function.setFormulaTree(function.getFormulaTree().optimize(formula));
					function.setOptimized();
				}
			}
			// The first flag stays true only if every argument is a ConstantNode. The second stays
			// true only if every argument is a ConstantNode or a DefaultValueNode.
			bool allargsareconstants = true;
			bool allargsareconstantsFalse = true;
			if (arguments != null)
			{
				for (int i = 0; i < arguments.Length; i++)
				{
					arguments[i] = arguments[i].optimize(formula);
					arguments[i].setReferencing(formula);
					if (!(arguments[i] is ConstantNode))
					{
						allargsareconstants = false;
						if (!(arguments[i] is DefaultValueNode))
						{
							allargsareconstantsFalse = false;
						}
					}
				}
			}
			// With all arguments constant, or with no arguments at all, the function is evaluated
			// now and its result is fixed in a ConstantNode.
			if (allargsareconstants)
			{
				ConstantNode.InitializeStatics();
				return new ConstantNode(Evaluate(formula), function.getValueType(), getPosition());
			}
			// This is reached only when at least one argument is a DefaultValueNode and the rest
			// are constants. The result keeps only the function's type, because no real value is
			// available.
			if (allargsareconstantsFalse)
			{
				DefaultValueNode.EnsureLoaded();
				return new DefaultValueNode(function.getValueType());
			}
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 70, 162, 114,
			106, 115, 109, 101,
			138, 106, 240, 59,
			231, 71, 138, 106
		})]
		public override string toString()
		{
			// For name f and arguments a and b the text is "f( a, b )", and with no arguments it
			// is "f()".
			StringBuilder buf = new StringBuilder(function.getName());
			buf.append('(');
			if (arguments != null && arguments.Length != 0)
			{
				for (int i = 0; i < arguments.Length; i++)
				{
					if (i > 0)
					{
						buf.append(',');
					}
					buf.append(' ');
					buf.append(arguments[i]);
				}
				buf.append(' ');
			}
			buf.append(')');
			return buf.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 64, 65, 70,
			110, 140, 110, 105,
			113, 174
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override string toSql(cytanor.report.formula.IFormulaRuntimeContext formula, cytanor.report.database.sql.SqlSyntax syntax,
			bool isPlaceholder, bool isTopLevel)
		{
			if (function.getFormulaTree() == null)
			{
				function.verify();
			}
			// Only a function not yet marked optimised can be converted, and only if optimising
			// this call folds it to a constant or default-value node, which then renders itself.
			if (!function.isOptimized())
			{
				Evaluable optimizedFormula = optimize(formula);
				if (optimizedFormula is ConstantNode || optimizedFormula is DefaultValueNode)
				{
					return
						optimizedFormula.toSql(formula, syntax, isPlaceholder, isTopLevel);
				}
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fhr, getPosition(), new object[]
			{
				cytanor.report.i18n.Msg.getMsg("UserFunctionNotConvertable", new object[0])
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 60, 98, 105,
			117, 40, 199, 105,
			101, 144
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public override void setReferencing(cytanor.report.formula.IFormulaRuntimeContext formula)
		{
			if (arguments != null)
			{
				Evaluable[] array = arguments;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					Evaluable arg = array[i];
					arg.setReferencing(formula);
				}
			}
			// Arguments are registered first. The function then records the current reference
			// holder, if any, as a user of itself.
			ReferenceHolder currentReferenceHolder = formula.GetReferenceHolder();
			if (currentReferenceHolder != null)
			{
				function.addReferenceHolder(currentReferenceHolder);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 56, 98, 103,
			110, 106, 152
		})]
		public override IAstNode[] GetChildren()
		{
			// Only the argument nodes count as children, and an empty result becomes null,
			// matching the leaf convention.
			java.util.ArrayList children = new java.util.ArrayList();
			CollectNodes(arguments, children);
			if (children.size() > 0)
			{
				return (IAstNode[]) children.toArray(new IAstNode[children.size()]);
			}
			return null;
		}

		[HideFromJava]
		protected UserFunctionCall(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
