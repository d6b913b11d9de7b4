/*
 * Wraps one formula expression, the operand, with an optional named local variable whose assigned
 * value overrides the operand's result. Evaluate runs the operand, restores the context's current
 * value afterwards, logs FormulaErrorException and discards ExitFunctionException, then maps the
 * empty and NoValue markers to null. The result type is cached in valueType, where int.MinValue
 * means unknown. CreateEvaluable resolves that type when needed and optimizes the operand once.
 * ToSqlSplitByAnd splits chains of operator code 112 into parts, joins the parts it can translate
 * with AND, and keeps the rest as the new operand.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report;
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
	[Serializable]
	[SourceFile("SourceFile")]
	public class ScopedExpression : AstNode
	{
		/// <summary>
		/// May be null; evaluation then falls back to a default for valueType, and top-level SQL
		/// becomes the boolean false literal.
		/// </summary>
		private Evaluable operand;

		/// <summary>
		/// Cached result type; int.MinValue is the unknown sentinel, set by the constructor and
		/// restored before the constant-formula error in getValueType.
		/// </summary>
		private int valueType;

		/// <summary>
		/// Set by CreateEvaluable so the operand is optimized only once; copied by Reduce and
		/// ToSqlSplitByAnd.
		/// </summary>
		private bool optimized;

		/// <summary>
		/// Explicitly bound variable; when null, getValueType looks up "formula" and Evaluate looks
		/// up variableName in the context's local variables.
		/// </summary>
		private VariableNode localVariable;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string variableName;

		[LineNumberTable(314)]
		public virtual Evaluable GetOperand()
		{
			return this.operand;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 234,
			50, 140, 232, 78,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScopedExpression(SourceSpan position, string name) : base(position)
		{
			this.valueType = int.MinValue;
			this.optimized = false;
			// Case is folded here so Evaluate looks the variable up by its lower-case form, e.g.
			// "Total" becomes "total"; a null name turns the variable override off.
			this.variableName = ((name == null) ? null : name.ToLower());
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 66, 120,
			104, 110, 110, 99,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lcom/solrivik/report/formula/Evaluable;Ljava/util/List<Lcom/solrivik/report/formula/Evaluable;>;)V")]
		private void CollectAndOperands(Evaluable e, List l)
		{
			// In-order flattening: for (a op b) op c, with operator code 112 at both levels, the
			// list receives a, b, c; any other node, including a 112 node below a different
			// operator, is added whole.
			if (e is BinaryOperation && ((BinaryOperation)e).GetOperatorCode() == 112)
			{
				BinaryOperation operation = (BinaryOperation)e;
				this.CollectAndOperands(operation.GetLeftOperand(), l);
				this.CollectAndOperands(operation.GetRightOperand(), l);
			}
			else
			{
				l.add(e);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 162, 118,
			136, 105, 149, 137,
			140, 127, 8, 108,
			144, 105, 108, 223,
			1
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			// The cache is bypassed for constant formulas, so they recompute the type on every
			// call.
			if (this.valueType != int.MinValue && !formula.IsConstant())
			{
				return this.valueType;
			}
			if (this.operand != null)
			{
				this.valueType = this.operand.getValueType(formula);
			}
			else
			{
				// Without an operand the fixed type 11 is used, and the basic-syntax step below
				// may still replace it.
				this.valueType = 11;
			}
			if (formula.isBasicSyntax())
			{
				VariableNode variable = this.localVariable;
				if (variable == null)
				{
					// Without a bound variable this lookup uses the key "formula", not
					// variableName.
					variable = (VariableNode)formula.getLocalVariables().get("formula");
				}
				// In basic syntax a referenced variable's type overrides the operand's type.
				if (variable != null && variable.IsReferenced())
				{
					this.valueType = variable.getValueType(formula);
				}
				else if (formula.IsConstant())
				{
					// The cache is reset before throwing so a later call does not return the
					// unresolved type.
					this.valueType = int.MinValue;
					throw FormulaException.create(ReportErrorCode.fhk, new SourceSpan(0, 0, 1, 0), new object[0]);
				}
			}
			return this.valueType;
		}

		[LineNumberTable(new byte[]
		{
			159, 89, 129, 70,
			99, 105, 209
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			string result = null;
			if (this.operand != null)
			{
				result = this.operand.toSql(formula, syntax, isPlaceholder, isTopLevel);
			}
			// Only the top-level caller gets the false literal in place of null; nested callers
			// still see null.
			return (result == null && isTopLevel) ? syntax.convertToBoolean(false) : result;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 104
		})]
		public virtual void SetOperand(Evaluable e)
		{
			this.operand = e;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 105,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			if (this.operand != null)
			{
				this.operand.checkContext(formula, formulaType);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 99,
			108, 137, 255, 17,
			75, 104, 45, 104,
			234, 53, 99, 109,
			159, 14, 236, 70,
			104, 36, 99, 227,
			58, 227, 69, 104,
			99, 99, 142, 105,
			131, 181, 140, 127,
			10, 110, 140, 105,
			215, 113, 195
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			object obj = null;
			if (this.operand != null)
			{
				// Captures the context's current value so the finally block can put it back even
				// when the operand throws.
				object previous = formula.GetEvaluated(true);
				try
				{
					// A ReturnStatement with exitFunction ends the operand early; that exception
					// is discarded and obj stays null unless the variable override below supplies
					// a value.
					obj = FormulaBuiltins.EvaluateWithDebug(this.operand, this.getPosition(), this.valueType, formula);
				}
				catch (FormulaErrorException)
				{
					// A formula error is logged at info level with the formula field's name, or
					// "(unnamed formula)", and obj stays null, so the expression yields null
					// instead of failing.
					string str = Msg.getMsg(ReportErrorCode.fhg.name(), new object[]
					{
						(formula.GetFormulaField() == null) ? "(unnamed formula)" : formula.GetFormulaField().getName()
					});
					BaseUtils.info(str);
				}
				catch (ExitFunctionException)
				{
				}
				finally
				{
					formula.SetCurrentValue(previous);
				}
			}
			else
			{
				// With no operand, a known type yields its default value. In optimized mode the
				// method returns null at once and skips the variable override.
				if (this.valueType != int.MinValue)
				{
					if (formula.IsOptimized())
					{
						return null;
					}
					obj = FormulaBuiltins.GetDefaultValue(this.valueType, this.getPosition(), true, formula);
				}
			}
			if (this.variableName != null)
			{
				VariableNode variable = this.localVariable;
				if (variable == null)
				{
					variable = (VariableNode)formula.getLocalVariables().get(this.variableName);
				}
				// An assigned variable value replaces whatever the operand produced; in a constant
				// formula a missing or unassigned variable is an error.
				if (variable != null && variable.IsValueAssigned())
				{
					obj = variable.GetNodeValue(formula);
				}
				else if (formula.IsConstant())
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fhk, new object[0]);
				}
			}
			// Reference comparisons against the marker instances; both markers become null for
			// callers.
			if (obj == IAstNode.EmptyMarker || obj == ConstantNode.NoValue)
			{
				obj = null;
			}
			return obj;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 111, 66, 105,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			if (this.operand != null)
			{
				return this.operand.getEvaluateTime(formula);
			}
			return 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 66, 104
		})]
		public virtual void setValueType(int type)
		{
			this.valueType = type;
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 99, 66, 105,
			111, 104, 137, 105,
			147, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			if (!this.optimized)
			{
				// The type is resolved up front only when the context's null behavior is nonzero
				// and no type is cached yet.
				if (this.valueType == int.MinValue && formula.getNullBehavior() != 0)
				{
					this.getValueType(formula);
				}
				if (this.operand != null)
				{
					// The optimized operand replaces the original for all later evaluation and SQL
					// translation.
					this.operand = this.operand.optimize(formula);
				}
				this.optimized = true;
			}
			return this;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 130, 115,
			109, 109, 109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override AstNode Reduce()
		{
			// Shallow copy: the operand and the local variable are shared with this node, not
			// cloned.
			ScopedExpression copy = new ScopedExpression(this.getPosition(), this.variableName);
			copy.localVariable = this.localVariable;
			copy.optimized = this.optimized;
			copy.operand = this.operand;
			copy.valueType = this.valueType;
			return copy;
		}

		[LineNumberTable(new byte[]
		{
			159, 92, 162, 105,
			143
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (this.operand != null)
			{
				this.operand.setReferencing(formula);
			}
		}

		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 84, 161, 70,
			110, 109, 109, 109,
			109, 137, 108, 104,
			111, 142, 109, 104,
			159, 5, 110, 107,
			142, 255, 13, 71,
			227, 58, 99, 111,
			137, 105, 139, 102,
			107, 113, 163, 121,
			127, 6, 153, 120,
			113, 63, 32, 169,
			188, 142, 163, 191,
			6, 3, 99, 201
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ToSQLResult ToSqlSplitByAnd(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			// A snapshot of this node taken before this.operand may be replaced below; the
			// snapshot has no variable name.
			ScopedExpression original = new ScopedExpression(this.getPosition(), null);
			original.localVariable = this.localVariable;
			original.optimized = this.optimized;
			original.operand = this.operand;
			original.valueType = this.valueType;
			ToSQLResult toSQLResult = new ToSQLResult(syntax, original);
			if (this.operand != null)
			{
				ArrayList arrayList = new ArrayList();
				// For example, a 112 b 112 c yields three parts, while a lone expression yields
				// one part and takes the else branch.
				this.CollectAndOperands(this.operand, arrayList);
				if (arrayList.size() > 1)
				{
					StringBuilder stringBuilder = new StringBuilder("(");
					ArrayList notTranslated = new ArrayList();
					Iterator iterator = arrayList.iterator();
					while (iterator.hasNext())
					{
						Evaluable evaluable = (Evaluable)iterator.next();
						try
						{
							// The part is translated before the separator is appended, so a part
							// that throws leaves the builder unchanged.
							string text = evaluable.toSql(formula, syntax, isPlaceholder, isTopLevel);
							// Length above 1 means a part was already written, so separators go
							// only between parts; parts p and q give (p) AND (q).
							if (stringBuilder.length() > 1)
							{
								stringBuilder.append(") AND (");
							}
							string text2;
							if (text == null)
							{
								// A part with no SQL counts as false in the joined text.
								text2 = syntax.convertToBoolean(false);
							}
							else
							{
								text2 = text;
							}
							stringBuilder.append(text2);
						}
						catch (ReportException e)
						{
							// Only error code -150 marks a part as untranslatable; any other error
							// propagates.
							if (e.getErrorCode() != -150)
							{
								throw;
							}
							toSQLResult.addPartExceptions(e);
							notTranslated.add(evaluable);
						}
					}
					stringBuilder.append(')');
					// When no part translated, the result carries only the collected exceptions,
					// and the operand is left unchanged.
					if (notTranslated.size() == arrayList.size())
					{
						return toSQLResult;
					}
					switch (notTranslated.size())
					{
					case 0:
						ConstantNode.InitializeStatics();
						// Every part went to SQL, so the remaining in-memory operand becomes
						// Boolean TRUE.
						this.operand = new ConstantNode(java.lang.Boolean.TRUE, 8, new SourceSpan(0, 0, 0, 0));
						break;
					case 1:
						this.operand = (Evaluable)notTranslated.get(0);
						break;
					default:
						// Untranslated parts are rebuilt right-nested: a, b, c become a 112 (b 112
						// c), keeping their original order.
						Evaluable right = (Evaluable)notTranslated.get(notTranslated.size() - 1);
						for (int num = notTranslated.size() - 2; num >= 0; num += -1)
						{
							BinaryOperation.InitializeStatics();
							right = new BinaryOperation(112, (Evaluable)notTranslated.get(num), right, new SourceSpan(0, 0, 0, 0));
						}
						this.operand = right;
						break;
					}
					toSQLResult.setSqlResult(stringBuilder.toString());
				}
				else
				{
					try
					{
						// A single part goes through toSql, so a top-level null becomes false.
						// Every ReportException is recorded rather than rethrown, unlike the
						// multi-part path, which catches only -150.
						toSQLResult.setSqlResult(this.toSql(formula, syntax, isPlaceholder, isTopLevel));
					}
					catch (ReportException e2)
					{
						toSQLResult.addPartExceptions(e2);
					}
				}
			}
			return toSQLResult;
		}

		[HideFromJava]
		protected ScopedExpression(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(322)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			string result;
			if (this.operand != null)
			{
				result = this.operand.ToString();
			}
			else
			{
				result = "null";
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 60, 162, 104
		})]
		public virtual void SetLocalVariable(VariableNode variable)
		{
			this.localVariable = variable;
		}

		[LineNumberTable(new byte[]
		{
			159, 56, 162, 103,
			110, 106, 152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IAstNode[] GetChildren()
		{
			ArrayList arrayList = new ArrayList();
			// An empty collection yields null rather than an empty array, matching the leaf
			// behavior in ReturnStatement.
			this.CollectNodes(this.operand, arrayList);
			if (arrayList.size() > 0)
			{
				return (IAstNode[])arrayList.toArray(new IAstNode[arrayList.size()]);
			}
			return null;
		}
	}
}
