/*
 * Implements a formula syntax tree node with three conditional forms, chosen by a kind: a two-way
 * IF, a SELECT that compares a selector against case values, and a MULTIIF that takes the result
 * of the first case condition that is true. Builders fill the child slots through the setters.
 * getValueType checks the children and caches their type codes, and Evaluate and CreateEvaluable
 * call it first when types are unresolved and the context is not optimized. Evaluate passes those
 * cached codes to FormulaBuiltins.EvaluateWithDebug. CreateEvaluable optimizes children in place
 * and, when the deciding values are constants, returns a single branch instead of the node.
 */
using cytanor.report.database.sql;
using cytanor.report.i18n;
using java.lang;
using java.util;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Runtime;
using cytanor.report.formula;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// One node class serves all three kinds, and every switch picks its branch through
	/// KindOrdinalMap. Case values and case results are parallel arrays matched by index, but their
	/// lengths are not tied together, so loops run to the larger length and treat a missing index
	/// as "no entry".
	/// </summary>
	[System.Serializable]
	public class ConditionalNode : AstNode, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Selects the branch in every switch. It is fixed at construction, and Reduce copies it.
		/// </summary>
		private ConditionalNode.ConditionalKind kind;

		private Evaluable condition;

		/// <summary>
		/// Cached type code of the condition. int.MinValue means "not computed yet", and the
		/// missing-condition checks in getValueType test this together with a null condition.
		/// </summary>
		private int conditionType;

		private Evaluable trueValue;

		private Evaluable falseValue;

		/// <summary>
		/// Set when getValueType runs, and copied by Reduce. Evaluate and CreateEvaluable skip
		/// their own getValueType call once it is true.
		/// </summary>
		private bool typesResolved;

		/// <summary>
		/// For IF, the true branch's type code, which Evaluate passes for both branches. For SELECT
		/// and MULTIIF, the code of the last non-null case result.
		/// </summary>
		private int valueType;

		private int falseValueType;

		/// <summary>
		/// SELECT compares the selector with these values. MULTIIF evaluates them as its
		/// conditions.
		/// </summary>
		private Evaluable[] caseValues;

		private Evaluable[] caseResults;

		private Evaluable defaultValue;

		/// <summary>
		/// Allocated by SetCaseValues with the same length as caseValues. Entries stay 0 until
		/// getValueType fills them.
		/// </summary>
		private int[] caseValueTypes;

		private int[] caseResultTypes;

		private int defaultValueType;

		/// <summary>
		/// Marks the condition, value and false-branch types as uncomputed. The case type arrays
		/// are created only by SetCaseValues and SetCaseResults, and defaultValueType starts at 0.
		/// </summary>
		public ConditionalNode(ConditionalNode.ConditionalKind kind)
			: base(null)
		{
			this.conditionType = int.MinValue;
			this.typesResolved = false;
			this.valueType = int.MinValue;
			this.falseValueType = int.MinValue;
			this.kind = kind;
		}

		/// <summary>
		/// A null slot counts as foldable, so an absent branch does not stop a constant context
		/// from folding the node into a DefaultValueNode.
		/// </summary>
		private bool IsFoldable(Evaluable e)
		{
			return e == null || e is ConstantNode || e is DefaultValueNode;
		}

		/// <summary>
		/// Validates the children for the node's kind, caches their type codes in the fields, and
		/// returns the node's result type. A child code of -1 makes the method return -1 at once,
		/// and caches for later children stay unfilled.
		/// </summary>
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			this.typesResolved = true;
			switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
			{
			// IF needs a condition and a true branch, or types cached earlier, and the condition's
			// code must be 8. Otherwise the error points at the condition's own position when it
			// has one.
			case 1:
				if (this.condition == null && this.conditionType == int.MinValue)
				{
					throw FormulaException.create(ReportErrorCode.VAL_IF_NO_CONDITION, this.getPosition(), new object[] { "if" });
				}
				if (this.trueValue == null && this.valueType == int.MinValue)
				{
					throw FormulaException.create(ReportErrorCode.VAL_IF_NO_COND_TRUE, this.getPosition(), new object[0]);
				}
				if (this.condition != null)
				{
					this.conditionType = this.condition.getValueType(formula);
				}
				if (this.conditionType != 8)
				{
					throw FormulaException.create(ReportErrorCode.VAL_IF_COND_BOOLEAN, FormulaBuiltins.ResolvePosition(this.condition, this.getPosition()), new object[0]);
				}
				if (this.trueValue != null)
				{
					this.valueType = this.trueValue.getValueType(formula);
				}
				if (this.valueType == -1)
				{
					return -1;
				}
				if (this.falseValue != null)
				{
					this.falseValueType = this.falseValue.getValueType(formula);
					if (this.falseValueType == -1)
					{
						return -1;
					}
					// Pairs 15/9 and 6/7 merge in either order. For example, true branch 6 and
					// false branch 7 returns 7, while valueType keeps 6. The merged code is only
					// returned.
					if ((this.valueType == 15 && this.falseValueType == 9) || (this.valueType == 9 && this.falseValueType == 15))
					{
						return 9;
					}
					if ((this.valueType == 6 && this.falseValueType == 7) || (this.valueType == 7 && this.falseValueType == 6))
					{
						return 7;
					}
					// A mismatch is an error only outside basic syntax and only when both codes
					// are below 1024. For example, 3 against 4 throws, while 3 against 1030
					// returns 3.
					if (!formula.isBasicSyntax() && this.valueType != this.falseValueType && this.valueType < 1024 && this.falseValueType < 1024)
					{
						throw FormulaException.create(ReportErrorCode.VAL_IF_TRUE_FALSE_NEQ, this.getPosition(), new object[0]);
					}
				}
				return this.valueType;
			// For SELECT the selector may be any type. The case value types are cached but never
			// compared with it.
			case 2:
			{
				if (this.condition == null && this.conditionType == int.MinValue)
				{
					throw FormulaException.create(ReportErrorCode.VAL_IF_NO_CONDITION, this.getPosition(), new object[] { "select" });
				}
				if (this.condition != null)
				{
					this.conditionType = this.condition.getValueType(formula);
				}
				if (this.conditionType == -1)
				{
					return -1;
				}
				if (this.caseValues != null)
				{
					for (int i = 0; i < this.caseValues.Length; i++)
					{
						if (this.caseValues[i] != null)
						{
							this.caseValueTypes[i] = this.caseValues[i].getValueType(formula);
						}
					}
				}
				// Starts at -1 and is overwritten by every non-null result, so the last one wins.
				// With results of types 4, null and 5 the type is 5, and with no results it stays
				// -1.
				this.valueType = -1;
				if (this.caseResults != null)
				{
					for (int j = 0; j < this.caseResults.Length; j++)
					{
						if (this.caseResults[j] != null)
						{
							this.caseResultTypes[j] = this.caseResults[j].getValueType(formula);
							this.valueType = this.caseResultTypes[j];
						}
					}
				}
				if (this.defaultValue != null)
				{
					int defaultType = this.defaultValue.getValueType(formula);
					this.defaultValueType = defaultType;
					// The default's type becomes the result only when there are no case values.
					// Its -1 check comes after that assignment.
					if (this.caseValues == null || this.caseValues.Length == 0)
					{
						this.valueType = defaultType;
					}
					if (defaultType == -1)
					{
						return -1;
					}
				}
				return this.valueType;
			}
			// Every non-null MULTIIF condition must have code 8. Unlike SELECT, valueType is not
			// reset first, so it keeps its earlier value when all results are null.
			case 3:
				for (int k = 0; k < this.caseValues.Length; k++)
				{
					if (this.caseValues[k] != null)
					{
						this.caseValueTypes[k] = this.caseValues[k].getValueType(formula);
						if (this.caseValueTypes[k] != 8)
						{
							throw FormulaException.create(ReportErrorCode.VAL_IF_COND_BOOLEAN, FormulaBuiltins.ResolvePosition(this.caseValues[k], this.getPosition()), new object[0]);
						}
					}
				}
				for (int l = 0; l < this.caseResults.Length; l++)
				{
					if (this.caseResults[l] != null)
					{
						this.caseResultTypes[l] = this.caseResults[l].getValueType(formula);
						this.valueType = this.caseResultTypes[l];
					}
					if (this.caseResultTypes[l] == -1)
					{
						return -1;
					}
				}
				if (this.defaultValue != null)
				{
					this.defaultValueType = this.defaultValue.getValueType(formula);
					if (this.defaultValueType == -1)
					{
						return -1;
					}
				}
				return this.valueType;
			// Reached when the kind's ordinal maps to 0 in KindOrdinalMap.
			default:
				return -1;
			}
		}

		/// <summary>
		/// Resolving types first fills the cached codes handed to EvaluateWithDebug. In an
		/// optimized context the method relies on the codes already being set.
		/// </summary>
		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			if (!this.typesResolved && !formula.IsOptimized())
			{
				this.getValueType(formula);
			}
			switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
			{
			case 1:
			{
				// A missing condition gives null only when the null behavior is 0. Otherwise
				// evaluation goes on with the null condition.
				if (this.condition == null && formula.getNullBehavior() == 0)
				{
					return null;
				}
				object conditionValue = FormulaBuiltins.EvaluateWithDebug(this.condition, this.getPosition(), this.conditionType, formula);
				// Any non-Boolean result, null included, takes the false branch, just as false
				// does.
				if (conditionValue is Boolean)
				{
					if (((Boolean)conditionValue).booleanValue())
					{
						return FormulaBuiltins.EvaluateWithDebug(this.trueValue, this.getPosition(), this.valueType, formula);
					}
					return FormulaBuiltins.EvaluateWithDebug(this.falseValue, this.getPosition(), this.valueType, formula);
				}
				return FormulaBuiltins.EvaluateWithDebug(this.falseValue, this.getPosition(), this.valueType, formula);
			}
			case 2:
			{
				// Walks to the larger of the two array lengths, or not at all when there are no
				// case values. Indexes past caseValues are skipped.
				int num = (this.caseValues == null) ? 0 : ((this.caseValues.Length > this.caseResults.Length) ? this.caseValues.Length : this.caseResults.Length);
				if (this.condition == null && formula.getNullBehavior() == 0)
				{
					return null;
				}
				object selector = FormulaBuiltins.EvaluateWithDebug(this.condition, this.getPosition(), this.conditionType, formula);
				// Whether the selector is a string is decided before numeric widening. Numbers are
				// then widened to Double, so an integer 3 and a long 3 both become 3.0 and compare
				// equal.
				bool isString = selector is string;
				if (selector is Number)
				{
					selector = new Double(((Number)selector).doubleValue());
				}
				for (int j = 0; j < num; j++)
				{
					if (j >= this.caseValues.Length)
					{
						continue;
					}
					object caseValue = FormulaBuiltins.EvaluateWithDebug(this.caseValues[j], this.getPosition(), this.caseValueTypes[j], formula);
					if (isString)
					{
						// A string selector matches only strings, ignoring case, so "abc" matches
						// "ABC" and range case values are never tried. A match with no result slot
						// returns null instead of falling to the default.
						if (!(caseValue is string) || !(selector is string) || !String.instancehelper_equalsIgnoreCase((string)selector, (string)caseValue))
						{
							continue;
						}
						if (j < this.caseResults.Length)
						{
							return FormulaBuiltins.EvaluateWithDebug(this.caseResults[j], this.getPosition(), this.caseResultTypes[j], formula);
						}
						return null;
					}
					if (selector != null)
					{
						if (caseValue is Number)
						{
							caseValue = new Double(((Number)caseValue).doubleValue());
						}
						// Plain equality is tried before range matching.
						if (Object.instancehelper_equals(selector, caseValue))
						{
							if (j < this.caseResults.Length)
							{
								return FormulaBuiltins.EvaluateWithDebug(this.caseResults[j], this.getPosition(), this.caseResultTypes[j], formula);
							}
							return null;
						}
						// The BinaryOperation with operator code 135 re-evaluates the condition
						// against the range node. Its result is compared by reference with
						// Boolean.TRUE.
						if (caseValue is FormulaRange)
						{
							SourceSpan position;
							if (this.caseValues[j] != null && this.caseValues[j] is IAstNode)
							{
								position = ((IAstNode)this.caseValues[j]).getPosition();
							}
							else
							{
								// A zero span is used when the case value is not an IAstNode that
								// can report its position.
								position = new SourceSpan(0, 0, 0, 0);
							}
							if (new BinaryOperation(135, this.condition, this.caseValues[j], position).Evaluate(formula) == Boolean.TRUE)
							{
								if (j < this.caseResults.Length)
								{
									return FormulaBuiltins.EvaluateWithDebug(this.caseResults[j], this.getPosition(), this.caseResultTypes[j], formula);
								}
								return null;
							}
						}
					}
					else if (caseValue == null)
					{
						if (j < this.caseResults.Length && this.caseResults[j] != null)
						{
							return FormulaBuiltins.EvaluateWithDebug(this.caseResults[j], this.getPosition(), this.caseResultTypes[j], formula);
						}
						return null;
					}
				}
				// When no case matches, the default is used if one is set, otherwise null.
				if (this.defaultValue != null)
				{
					return FormulaBuiltins.EvaluateWithDebug(this.defaultValue, this.getPosition(), this.defaultValueType, formula);
				}
				return null;
			}
			case 3:
			{
				// The first case condition that evaluates to true wins. Null or false moves on,
				// and results past the end of caseValues are never reached.
				int num2 = (this.caseValues.Length > this.caseResults.Length) ? this.caseValues.Length : this.caseResults.Length;
				for (int k = 0; k < num2; k++)
				{
					if (k >= this.caseValues.Length)
					{
						break;
					}
					Boolean matched = (Boolean)FormulaBuiltins.EvaluateWithDebug(this.caseValues[k], this.getPosition(), this.caseValueTypes[k], formula);
					if (matched != null && matched.booleanValue())
					{
						if (k < this.caseResults.Length)
						{
							return FormulaBuiltins.EvaluateWithDebug(this.caseResults[k], this.getPosition(), this.caseResultTypes[k], formula);
						}
						return null;
					}
				}
				if (this.defaultValue != null)
				{
					return FormulaBuiltins.EvaluateWithDebug(this.defaultValue, this.getPosition(), this.defaultValueType, formula);
				}
				return null;
			}
			default:
				return null;
			}
		}

		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			// Forwards the context check to each child slot that is set: condition, branches, case
			// values, case results, then default.
			if (this.condition != null)
			{
				this.condition.checkContext(formula, formulaType);
			}
			if (this.trueValue != null)
			{
				this.trueValue.checkContext(formula, formulaType);
			}
			if (this.falseValue != null)
			{
				this.falseValue.checkContext(formula, formulaType);
			}
			if (this.caseValues != null)
			{
				Evaluable[] array = this.caseValues;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					Evaluable evaluable = array[i];
					evaluable.checkContext(formula, formulaType);
				}
			}
			if (this.caseResults != null)
			{
				Evaluable[] array2 = this.caseResults;
				int num2 = array2.Length;
				for (int j = 0; j < num2; j++)
				{
					Evaluable evaluable2 = array2[j];
					evaluable2.checkContext(formula, formulaType);
				}
			}
			if (this.defaultValue != null)
			{
				this.defaultValue.checkContext(formula, formulaType);
			}
		}

		/// <summary>
		/// Returns the largest evaluate time among all children. Select and MultiIf skip null
		/// caseValues entries.
		/// </summary>
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
			{
			case 1:
			{
				int num = 0;
				int num2 = 0;
				int num3 = 0;
				if (this.condition != null)
				{
					num = this.condition.getEvaluateTime(formula);
				}
				if (this.trueValue != null)
				{
					num2 = this.trueValue.getEvaluateTime(formula);
				}
				if (this.falseValue != null)
				{
					num3 = this.falseValue.getEvaluateTime(formula);
				}
				// An unset child counts as 0. For example, condition 2, true branch 5 and an
				// absent false branch give 5.
				int num4 = global::System.Math.Max(num, num2);
				return global::System.Math.Max(num4, num3);
			}
			case 2:
			case 3:
			{
				// The condition is included for both SELECT and MULTIIF.
				int num5 = 0;
				if (this.condition != null)
				{
					num5 = this.condition.getEvaluateTime(formula);
				}
				int num6 = 0;
				if (this.caseValues != null)
				{
					for (int i = 0; i < this.caseValues.Length; i++)
					{
						if (this.caseValues[i] == null)
						{
							continue;
						}
						int evaluateTime = this.caseValues[i].getEvaluateTime(formula);
						if (evaluateTime > num6)
						{
							num6 = evaluateTime;
						}
					}
				}
				int num7 = 0;
				if (this.caseResults != null)
				{
					for (int j = 0; j < this.caseResults.Length; j++)
					{
						if (this.caseResults[j] != null)
						{
							int evaluateTime2 = this.caseResults[j].getEvaluateTime(formula);
							if (evaluateTime2 > num7)
							{
								num7 = evaluateTime2;
							}
						}
					}
				}
				int num8 = 0;
				if (this.defaultValue != null)
				{
					num8 = this.defaultValue.getEvaluateTime(formula);
				}
				int num9 = global::System.Math.Max(num8, num6);
				int num10 = global::System.Math.Max(num5, num7);
				return global::System.Math.Max(num9, num10);
			}
			default:
				return 0;
			}
		}

		public override string toString()
		{
			switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
			{
			// String.valueOf prints an absent child as "null".
			case 1:
				return new StringBuilder().append("IF(").append(String.valueOf(this.condition)).append(",").append(String.valueOf(this.trueValue)).append(",").append(String.valueOf(this.falseValue)).append(")")
					.toString();
			case 2:
			{
				// Prints each case value and result as a pair. An index missing from either array
				// prints "null", so values [a,b] with results [x] give a,x,b,null.
				int num = (this.caseValues == null) ? 0 : ((this.caseValues.Length > this.caseResults.Length) ? this.caseValues.Length : this.caseResults.Length);
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append("SELECT(").append(String.valueOf(this.condition));
				for (int i = 0; i < num; i++)
				{
					if (i > 0)
					{
						stringBuilder.append(',');
					}
					if (i < this.caseValues.Length && this.caseValues[i] != null)
					{
						stringBuilder.append(String.valueOf(this.caseValues[i]));
					}
					else
					{
						stringBuilder.append("null");
					}
					stringBuilder.append(',');
					if (i < this.caseResults.Length && this.caseResults[i] != null)
					{
						stringBuilder.append(String.valueOf(this.caseResults[i]));
					}
					else
					{
						stringBuilder.append("null");
					}
				}
				if (this.defaultValue != null)
				{
					// Only a ",default" marker is printed, not the default's content.
					stringBuilder.append(",default");
				}
				stringBuilder.append(")");
				return stringBuilder.toString();
			}
			case 3:
			{
				int num2 = (this.caseValues.Length > this.caseResults.Length) ? this.caseValues.Length : this.caseResults.Length;
				StringBuilder stringBuilder2 = new StringBuilder();
				// MULTIIF text leaves the default out entirely.
				stringBuilder2.append("MULTIIF (");
				for (int j = 0; j < num2; j++)
				{
					if (j > 0)
					{
						stringBuilder2.append(',');
					}
					if (j < this.caseValues.Length && this.caseValues[j] != null)
					{
						stringBuilder2.append(String.valueOf(this.caseValues[j]));
					}
					else
					{
						stringBuilder2.append("null");
					}
					stringBuilder2.append(',');
					if (j < this.caseResults.Length && this.caseResults[j] != null)
					{
						stringBuilder2.append(String.valueOf(this.caseResults[j]));
					}
					else
					{
						stringBuilder2.append("null");
					}
				}
				stringBuilder2.append(")");
				return stringBuilder2.toString();
			}
			default:
				return base.toString();
			}
		}

		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
			{
			// Only IF can become SQL, and only when both branches have type code 8. It is
			// rewritten as ((c AND t) OR ( NOT c AND f)), with the condition's SQL appearing
			// twice. The condition and true branch are converted before the false branch is
			// checked for null.
			case 1:
			{
				string text = this.condition.toSql(formula, syntax, isPlaceholder, false);
				string text2 = this.trueValue.toSql(formula, syntax, isPlaceholder, false);
				if (this.falseValue == null)
				{
					throw FormulaBuiltins.CreateFormulaException(this.getPosition());
				}
				string text3 = this.falseValue.toSql(formula, syntax, isPlaceholder, false);
				if (this.falseValue.getValueType(formula) == 8 && this.trueValue.getValueType(formula) == 8)
				{
					return new StringBuilder().append("((").append(text).append(" AND ").append(text2)
						.append(") OR ( NOT ")
						.append(text)
						.append(" AND ")
						.append(text3)
						.append("))")
						.toString();
				}
				// Branches of other types throw a ReportException with code -150.
				string message = ">If Then Else< is only executeable on Database if it return a Boolean. Formula will be validated after fetching data.";
				int code = -150;
				throw new ReportException(message, code);
			}
			// SELECT and MULTIIF always throw here.
			case 2:
				throw FormulaBuiltins.CreateFormulaException(this.getPosition());
			case 3:
				throw FormulaBuiltins.CreateFormulaException(this.getPosition());
			default:
				throw FormulaBuiltins.CreateFormulaException(this.getPosition());
			}
		}

		/// <summary>
		/// Builds a new node with copied case and type arrays but the same child objects. Replacing
		/// an array slot on one node does not show in the other, while the shared children do.
		/// </summary>
		internal override AstNode Reduce()
		{
			ConditionalNode copy = new ConditionalNode(this.kind);
			copy.caseResults = (this.caseResults == null) ? null : (Evaluable[])Arrays.copyOf(this.caseResults, this.caseResults.Length);
			copy.caseValues = (this.caseValues == null) ? null : (Evaluable[])Arrays.copyOf(this.caseValues, this.caseValues.Length);
			copy.caseResultTypes = ((this.caseResultTypes == null) ? null : Arrays.copyOf(this.caseResultTypes, this.caseResultTypes.Length));
			copy.caseValueTypes = ((this.caseValueTypes == null) ? null : Arrays.copyOf(this.caseValueTypes, this.caseValueTypes.Length));
			copy.condition = this.condition;
			copy.defaultValue = this.defaultValue;
			copy.falseValue = this.falseValue;
			copy.conditionType = this.conditionType;
			copy.defaultValueType = this.defaultValueType;
			copy.falseValueType = this.falseValueType;
			copy.valueType = this.valueType;
			copy.trueValue = this.trueValue;
			copy.typesResolved = this.typesResolved;
			return copy;
		}

		/// <summary>
		/// Resolves types, then replaces the condition, case results, case values and default with
		/// their optimized forms. It then tries to return a single branch for the kind, and returns
		/// this node when it cannot fold.
		/// </summary>
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext context)
		{
			if (!this.typesResolved && !context.IsOptimized())
			{
				this.getValueType(context);
			}
			if (this.condition != null)
			{
				this.condition = this.condition.optimize(context);
			}
			if (this.caseResults != null)
			{
				for (int i = 0; i < this.caseResults.Length; i++)
				{
					if (this.caseResults[i] != null)
					{
						this.caseResults[i] = this.caseResults[i].optimize(context);
					}
				}
			}
			if (this.caseValues != null)
			{
				for (int i = 0; i < this.caseValues.Length; i++)
				{
					if (this.caseValues[i] != null)
					{
						this.caseValues[i] = this.caseValues[i].optimize(context);
					}
				}
			}
			if (this.defaultValue != null)
			{
				this.defaultValue = this.defaultValue.optimize(context);
			}
			try
			{
				switch (KindOrdinalMap.OrdinalToCase[this.kind.ordinal()])
				{
				case 1:
				{
					if (this.condition != null)
					{
						this.condition = this.condition.optimize(context);
					}
					// A constant true or false condition picks the matching branch, optimized, or
					// null if that branch is absent. Any other constant falls through.
					if (this.condition is ConstantNode)
					{
						object value = ((ConstantNode)this.condition).Evaluate(context);
						if (Boolean.TRUE.equals(value))
						{
							return (this.trueValue != null) ? this.trueValue.optimize(context) : null;
						}
						if (Boolean.FALSE.equals(value))
						{
							return (this.falseValue != null) ? this.falseValue.optimize(context) : null;
						}
					}
					// In a constant context with a DefaultValueNode condition, two foldable
					// branches collapse into a DefaultValueNode of the node's result type.
					if (context.IsConstant() && this.condition is DefaultValueNode && this.IsFoldable((this.trueValue != null) ? this.trueValue.optimize(context) : null) && this.IsFoldable((this.falseValue != null) ? this.falseValue.optimize(context) : null))
					{
						return new DefaultValueNode(this.getValueType(context));
					}
					// With no condition, the false branch is returned.
					if (this.condition == null)
					{
						return (this.falseValue != null) ? this.falseValue.optimize(context) : null;
					}
					// The branches are only replaced by their optimized forms, and the node itself
					// is kept.
					if (this.falseValue != null)
					{
						this.falseValue = this.falseValue.optimize(context);
					}
					if (this.trueValue != null)
					{
						this.trueValue = this.trueValue.optimize(context);
					}
					break;
				}
				case 2:
				{
					// With no case values, a set default is returned directly.
					if ((this.caseValues == null || this.caseValues.Length == 0) && this.defaultValue != null)
					{
						return this.defaultValue;
					}
					// Folding goes on only for a ConstantNode selector, or for a DefaultValueNode
					// selector in a constant context.
					if (!(this.condition is ConstantNode) && (!context.IsConstant() || !(this.condition is DefaultValueNode)))
					{
						break;
					}
					if (this.caseValues == null)
					{
						break;
					}
					// Every case value and every present result must be foldable. Otherwise the
					// node stays.
					if (context.IsConstant() && this.condition is DefaultValueNode)
					{
						for (int i2 = 0; i2 < this.caseValues.Length; i2++)
						{
							if (!this.IsFoldable(this.caseValues[i2]))
							{
								return this;
							}
							if (this.caseResults.Length > i2 && !this.IsFoldable(this.caseResults[i2]))
							{
								return this;
							}
						}
						return new DefaultValueNode(this.getValueType(context));
					}
					// The selector is widened to Double as in Evaluate. Cases are scanned in
					// order, so a constant match ahead of the first non-constant case value still
					// folds.
					object selector = ((ConstantNode)this.condition).Evaluate(context);
					if (selector is Number)
					{
						selector = new Double(((Number)selector).doubleValue());
					}
					for (int j2 = 0; j2 < this.caseValues.Length; j2++)
					{
						if (!(this.caseValues[j2] is ConstantNode))
						{
							return this;
						}
						object caseValue = ((ConstantNode)this.caseValues[j2]).Evaluate(context);
						// A range case is tested through BinaryOperation.MatchesValue with the
						// syntax tree root and locale, and only Boolean.TRUE by reference counts
						// as a match.
						if (caseValue is FormulaRange)
						{
							if (BinaryOperation.MatchesValue(selector, caseValue, context.GetAstRoot(), context.GetLocale()) != Boolean.TRUE)
							{
								continue;
							}
							return (this.caseResults.Length <= j2) ? null : this.caseResults[j2];
						}
						if (caseValue is Number)
						{
							caseValue = new Double(((Number)caseValue).doubleValue());
						}
						if (Object.instancehelper_equals(selector, caseValue))
						{
							// A match past the end of caseResults folds to null.
							return (this.caseResults.Length <= j2) ? null : this.caseResults[j2];
						}
					}
					// With no match the default is returned, which may be null.
					return this.defaultValue;
				}
				case 3:
					// A case condition that is constant TRUE returns its result. Other constants
					// are skipped, and the first non-constant condition keeps the node.
					for (int k = 0; k < this.caseValues.Length; k++)
					{
						if (!(this.caseValues[k] is ConstantNode))
						{
							return this;
						}
						object value3 = ((ConstantNode)this.caseValues[k]).Evaluate(context);
						if (Boolean.TRUE.equals(value3))
						{
							return (this.caseResults.Length <= k) ? null : this.caseResults[k];
						}
					}
					return this.defaultValue;
				}
			}
			catch (global::System.Exception ex)
			{
				// Only exceptions that map to a Java exception are handled. In a constant context
				// they become report exceptions, otherwise folding is abandoned and this node is
				// returned.
				Exception exception = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				if (context.IsConstant())
				{
					throw FormulaBuiltins.ToReportException(exception, this);
				}
				return this;
			}
			return this;
		}

		/// <summary>
		/// Forwards the reference marking to each child that is set.
		/// </summary>
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (this.condition != null)
			{
				this.condition.setReferencing(formula);
			}
			if (this.trueValue != null)
			{
				this.trueValue.setReferencing(formula);
			}
			if (this.falseValue != null)
			{
				this.falseValue.setReferencing(formula);
			}
			if (this.caseValues != null)
			{
				for (int i = 0; i < this.caseValues.Length; i++)
				{
					if (this.caseValues[i] != null)
					{
						this.caseValues[i].setReferencing(formula);
					}
				}
			}
			if (this.caseResults != null)
			{
				for (int j = 0; j < this.caseResults.Length; j++)
				{
					if (this.caseResults[j] != null)
					{
						this.caseResults[j].setReferencing(formula);
					}
				}
			}
			if (this.defaultValue != null)
			{
				this.defaultValue.setReferencing(formula);
			}
		}

		public virtual void SetCondition(Evaluable e)
		{
			this.condition = e;
		}

		public virtual void SetTrueValue(Evaluable e)
		{
			this.trueValue = e;
		}

		public virtual void SetFalseValue(Evaluable e)
		{
			this.falseValue = e;
		}

		/// <summary>
		/// Replaces the type array with a new zeroed one of the same length, or length 0 for null.
		/// Cached case types must be recomputed by getValueType after a call.
		/// </summary>
		public virtual void SetCaseValues(Evaluable[] earr)
		{
			this.caseValues = earr;
			this.caseValueTypes = new int[(earr == null) ? 0 : earr.Length];
		}

		/// <summary>
		/// Same as SetCaseValues, for results. The two arrays may be given different lengths.
		/// </summary>
		public virtual void SetCaseResults(Evaluable[] earr)
		{
			this.caseResults = earr;
			this.caseResultTypes = new int[(earr == null) ? 0 : earr.Length];
		}

		public virtual void SetDefaultValue(Evaluable e)
		{
			this.defaultValue = e;
		}

		/// <summary>
		/// Gathers children in the order condition, true, false, default, case results, case
		/// values. It returns null rather than an empty array when nothing was collected.
		/// </summary>
		public override IAstNode[] GetChildren()
		{
			ArrayList arrayList = new ArrayList();
			this.CollectNodes(this.condition, arrayList);
			this.CollectNodes(this.trueValue, arrayList);
			this.CollectNodes(this.falseValue, arrayList);
			this.CollectNodes(this.defaultValue, arrayList);
			this.CollectNodes(this.caseResults, arrayList);
			this.CollectNodes(this.caseValues, arrayList);
			if (((List)arrayList).size() > 0)
			{
				return (IAstNode[])((List)arrayList).toArray(new IAstNode[((List)arrayList).size()]);
			}
			return null;
		}

		/// <summary>
		/// Restores state only through the base constructor. This class's fields are not read here.
		/// </summary>
		protected ConditionalNode(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Maps each kind's ordinal to the switch labels 1, 2 and 3. A slot left unset stays 0,
		/// which every switch sends to its default branch.
		/// </summary>
		internal class KindOrdinalMap : Object
		{
			internal static int[] OrdinalToCase;

			static KindOrdinalMap()
			{
				KindOrdinalMap.OrdinalToCase = new int[ConditionalNode.ConditionalKind.values().Length];
				try
				{
					KindOrdinalMap.OrdinalToCase[ConditionalNode.ConditionalKind.If.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					KindOrdinalMap.OrdinalToCase[ConditionalNode.ConditionalKind.Select.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					KindOrdinalMap.OrdinalToCase[ConditionalNode.ConditionalKind.MultiIf.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
			}
		}

		/// <summary>
		/// Enum-style type with exactly three instances, IF, SELECT and MULTIIF, with ordinals 0 to
		/// 2 matching __Enum.
		/// </summary>
		[System.Serializable]
		public sealed class ConditionalKind : Enum
		{
			internal static ConditionalNode.ConditionalKind If;

			internal static ConditionalNode.ConditionalKind Select;

			internal static ConditionalNode.ConditionalKind MultiIf;

			private static ConditionalNode.ConditionalKind[] allKinds;

			/// <summary>
			/// Returns a clone so that callers cannot change the shared array.
			/// </summary>
			public static ConditionalNode.ConditionalKind[] values()
			{
				return (ConditionalNode.ConditionalKind[])ConditionalNode.ConditionalKind.allKinds.Clone();
			}

			private ConditionalKind(string str, int i)
				: base(str, i)
			{
			}

			/// <summary>
			/// Looks up an instance by its name, such as "SELECT", through the enum base's valueOf.
			/// </summary>
			public static ConditionalNode.ConditionalKind valueOf(string name)
			{
				return (ConditionalNode.ConditionalKind)Enum.valueOf(ClassLiteral<ConditionalNode.ConditionalKind>.Value, name);
			}

			static ConditionalKind()
			{
				ConditionalNode.ConditionalKind.If = new ConditionalNode.ConditionalKind("IF", 0);
				ConditionalNode.ConditionalKind.Select = new ConditionalNode.ConditionalKind("SELECT", 1);
				ConditionalNode.ConditionalKind.MultiIf = new ConditionalNode.ConditionalKind("MULTIIF", 2);
				ConditionalNode.ConditionalKind.allKinds = new ConditionalNode.ConditionalKind[]
				{
					ConditionalNode.ConditionalKind.If,
					ConditionalNode.ConditionalKind.Select,
					ConditionalNode.ConditionalKind.MultiIf
				};
			}

			/// <summary>
			/// Public read access to the internal instance fields.
			/// </summary>
			public static ConditionalNode.ConditionalKind IfValue
			{
				get
				{
					return ConditionalNode.ConditionalKind.If;
				}
			}

			public static ConditionalNode.ConditionalKind SelectValue
			{
				get
				{
					return ConditionalNode.ConditionalKind.Select;
				}
			}

			public static ConditionalNode.ConditionalKind MultiIfValue
			{
				get
				{
					return ConditionalNode.ConditionalKind.MultiIf;
				}
			}

			/// <summary>
			/// Mirrors the three instances' ordinals as a plain enum.
			/// </summary>
			[System.Serializable]
			public enum __Enum
			{
				If = 0,
				Select = 1,
				MultiIf = 2
			}
		}
	}
}
