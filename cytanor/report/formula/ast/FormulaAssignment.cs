/*
 * Builds and runs assignment nodes in a formula tree in three modes: plain value assignment, array
 * redimension with optional preservation of old items, and assignment into one array slot. The
 * constructor used picks the mode. getValueType checks the target and source types and records the
 * result type. CreateEvaluable runs that check once and optimizes source and index, and Evaluate
 * then computes the source and stores it through the target's node-value calls. resultType and
 * typeChecked carry state from type checking into evaluation, and ModeCaseMap turns each mode into
 * the case number every switch here uses.
 */
using cytanor.report.database.sql;
using cytanor.report.formula.number;
using cytanor.report.i18n;
using ikvm.@internal;
using java.lang;
using java.util;
using System.Runtime.Serialization;

namespace cytanor.report.formula.ast
{
	[System.Serializable]
	public class FormulaAssignment : AstNode, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Node written to; its value type drives every check, and Evaluate reads and stores its
		/// value through it.
		/// </summary>
		private IAstNode2 target;

		/// <summary>
		/// Expression whose value is assigned; in Redim mode its value is the new array length
		/// instead.
		/// </summary>
		private Evaluable source;

		/// <summary>
		/// Set to Value by the base constructor and overwritten by the Subscript and Redim
		/// constructors.
		/// </summary>
		private AssignmentMode mode;

		/// <summary>
		/// Only read in Redim mode, where it decides whether old items are copied into the new
		/// array.
		/// </summary>
		private bool preserve;

		/// <summary>
		/// Only set in Subscript mode; Evaluate treats its value as a 1-based position.
		/// </summary>
		private Evaluable index;

		private SourceSpan position;

		/// <summary>
		/// Holds int.MinValue until getValueType records a type; Evaluate passes it to
		/// EvaluateWithDebug as the expected type.
		/// </summary>
		private int resultType;

		/// <summary>
		/// Set by getValueType so CreateEvaluable does not repeat the full type check.
		/// </summary>
		private bool typeChecked;

		public override SourceSpan getPosition()
		{
			return position;
		}

		public virtual IAstNode2 GetTarget()
		{
			return target;
		}

		public virtual AssignmentMode GetMode()
		{
			return mode;
		}

		public FormulaAssignment(IAstNode2 target, Evaluable source, SourceSpan position)
			: base(position)
		{
			resultType = int.MinValue;
			typeChecked = false;
			mode = AssignmentMode.Value;
			this.target = target;
			this.source = source;
			this.position = position;
		}

		public virtual Evaluable GetSource()
		{
			return source;
		}

		/// <summary>
		/// With a null index, Evaluate only accepts a source that yields an object array, which
		/// replaces the whole target value.
		/// </summary>
		public FormulaAssignment(IAstNode2 target, Evaluable source, Evaluable index, SourceSpan position)
			: this(target, source, position)
		{
			mode = AssignmentMode.Subscript;
			this.index = index;
		}

		/// <summary>
		/// Recursively checks a value against a type code, returning silently or throwing a type
		/// mismatch. Null values pass, as does any value when basic syntax has just typed an
		/// untyped target. Nested checks use the target's type minus 384, 256 or 128, not the
		/// passed type.
		/// </summary>
		private void ValidateValueType(int type, object obj, IFormulaRuntimeContext formula)
		{
			if (obj == null)
			{
				return;
			}
			if (this.InferBasicSyntaxType(formula))
			{
				return;
			}
			// A lone value is wrapped in a one-item array so the loop covers both shapes; each
			// item must be a FormulaRange, and both ends are checked.
			if (FormulaEngine2.IsRangeArray(type))
			{
				if (!(obj is object[]))
				{
					obj = new object[] { obj };
				}
				for (int j = 0; j < ((object[])obj).Length; j++)
				{
					int yType = target.getValueType(formula) - 384;
					this.ValidateValueType(yType, ((FormulaRange)((object[])obj)[j]).getFrom(), formula);
					this.ValidateValueType(yType, ((FormulaRange)((object[])obj)[j]).getTo(), formula);
				}
			}
			else if (FormulaEngine2.isArray(type))
			{
				if (!(obj is object[]))
				{
					object value = obj;
					obj = new object[1];
					((object[])obj)[0] = value;
				}
				for (int j = 0; j < ((object[])obj).Length; j++)
				{
					// Each array item is checked against the target's type minus 256.
					this.ValidateValueType(target.getValueType(formula) - 256, ((object[])obj)[j], formula);
				}
			}
			else if (FormulaEngine2.isRange(type))
			{
				int yType = target.getValueType(formula) - 128;
				// A range may arrive alone or as an array of ranges; both ends of each are checked
				// the same way.
				if (obj is object[])
				{
					for (int j = 0; j < ((object[])obj).Length; j++)
					{
						this.ValidateValueType(yType, ((FormulaRange)((object[])obj)[j]).getFrom(), formula);
						this.ValidateValueType(yType, ((FormulaRange)((object[])obj)[j]).getTo(), formula);
					}
				}
				else
				{
					this.ValidateValueType(yType, ((FormulaRange)obj).getFrom(), formula);
					this.ValidateValueType(yType, ((FormulaRange)obj).getTo(), formula);
				}
			}
			else
			{
				// Each listed code accepts only the shown class. Code 6 rejects Numbers that
				// IsCurrencyValue flags, while 7 takes any Number. Unlisted codes always fall
				// through to the throw.
				switch (type)
				{
					case 8:
						if (obj is java.lang.Boolean) return;
						break;
					case 6:
						if (obj is Number && !FormulaNumber.IsCurrencyValue(obj)) return;
						break;
					case 7:
						if (obj is Number) return;
						break;
					case 11:
						if (obj is string) return;
						break;
					case 9:
						if (obj is java.sql.Date) return;
						break;
					case 10:
						if (obj is java.sql.Time) return;
						break;
					case 15:
						if (obj is java.util.Date) return;
						break;
				}
				throw FormulaBuiltins.CreateTypeMismatch(target.getValueType(formula), obj, this);
			}
		}

		/// <summary>
		/// Under basic syntax, a target whose type is -1 or 0 takes the source's type. Returns true
		/// only when it set a type, which ValidateValueType treats as passing.
		/// </summary>
		private bool InferBasicSyntaxType(IFormulaRuntimeContext formula)
		{
			if (target != null && formula != null && formula.isBasicSyntax())
			{
				int valueType = target.getValueType(formula);
				if (valueType == -1 || valueType == 0)
				{
					target.SetNodeType(source.getValueType(formula), formula);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks the assignment and returns its type, or -1 for an unmapped mode.
		/// </summary>
		public override int getValueType(IFormulaRuntimeContext formula)
		{
			if (target == null)
			{
				throw FormulaBuiltins.CreateErrorException(ReportErrorCode.fgv, this);
			}
			// A missing source is allowed only once an earlier call has recorded resultType.
			if (source == null && resultType == int.MinValue)
			{
				throw FormulaBuiltins.CreateErrorException(ReportErrorCode.fib, this);
			}
			InferBasicSyntaxType(formula);
			typeChecked = true;
			int valueType = target.getValueType(formula);
			target.Reset(formula);
			int num;
			if (source != null)
			{
				num = source.getValueType(formula);
				resultType = num;
			}
			else
			{
				num = resultType;
			}
			switch (ModeCaseMap.ModeCaseMap2[mode.ordinal()])
			{
				// Redim returns and records the target's own type; the source type read above is
				// not compared.
				case 2:
					resultType = valueType;
					return valueType;
				case 3:
					{
						// The index, if any, must be of type 6, the target must be an array, and
						// the source must equal the target type minus 256, e.g. target 262 needs
						// source 6.
						if (index != null && index.getValueType(formula) != 6)
						{
							throw FormulaBuiltins.CreateErrorException(ReportErrorCode.ffs, index);
						}
						if (!FormulaEngine2.isArray(valueType))
						{
							throw FormulaBuiltins.CreateErrorException(ReportErrorCode.ffr, source);
						}
						if (num != valueType - 256)
						{
							throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.ffq, this, new object[] { FormulaEngine2.getValueTypeString(valueType - 256) + "is required." });
						}
						return num;
					}
				case 1:
					{
						// An untyped target takes the source's type and returns it.
						if (valueType == 0 || valueType == -1 || valueType == 16384)
						{
							target.SetNodeType(num, formula);
							return num;
						}
						if (valueType == num)
						{
							return valueType;
						}
						// Rejects an array source into a non-array target, and any mix of range
						// and non-range.
						if (!FormulaEngine2.isArray(valueType) && FormulaEngine2.isArray(num) || FormulaEngine2.isRange(valueType) != FormulaEngine2.isRange(num))
						{
							throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.ffp, source, new object[] { FormulaEngine2.getValueTypeString(target.getValueType(formula)) });
						}
						// The -385 mask clears the 128 and 256 bits, so base types are compared:
						// target 263 and source 262 give 7 and 6.
						int num2 = valueType & -385;
						int num3 = num & -385;
						if (num3 != num2)
						{
							// These pairs are accepted, and the result takes the target's type, so
							// the 263/262 case returns 263.
							if ((num2 == 7 && num3 == 6) || (num2 == 15 && (num3 == 10 || num3 == 9)) || (FormulaEngine2.isArray(valueType) && FormulaEngine2.isArray(num) && num3 == 0))
							{
								resultType = valueType;
								return valueType;
							}
							throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.ffp, source, new object[] { FormulaEngine2.getValueTypeString(target.getValueType(formula)) });
						}
						resultType = valueType;
						return valueType;
					}
			}
			return -1;
		}

		public FormulaAssignment(IAstNode2 target, Evaluable source, bool preserve, SourceSpan position)
			: this(target, source, position)
		{
			mode = AssignmentMode.Redim;
			this.preserve = preserve;
		}

		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			// With null behavior 2, a missing target or source is an error before any evaluation.
			if (formula.getNullBehavior() == 2)
			{
				if (target == null)
				{
					throw FormulaErrorException.Create(ReportErrorCode.fhe, FormulaBuiltins.ResolvePosition(target, position), new object[0]);
				}
				if (source == null)
				{
					throw FormulaErrorException.Create(ReportErrorCode.fhe, FormulaBuiltins.ResolvePosition(source, position), new object[0]);
				}
			}
			InferBasicSyntaxType(formula);
			switch (ModeCaseMap.ModeCaseMap2[GetMode().ordinal()])
			{
				// Only reached for a mode ordinal that ModeCaseMap leaves at 0.
				default:
					return null;
				case 1:
					{
						object value = FormulaBuiltins.EvaluateWithDebug(source, position, resultType, formula);
						int valueType = target.getValueType(formula);
						ValidateValueType(valueType, value, formula);
						// An array target never stores a bare scalar; it is wrapped as a one-item
						// array.
						if (FormulaEngine2.isArray(valueType) && !(value is object[]))
						{
							value = new object[] { value };
						}
						target.SetNodeValue(value, formula);
						return value;
					}
				case 2:
					{
						// Old length is read before the target is replaced, for the preserve copy
						// below.
						int num3 = ((object[])target.GetNodeValue(formula)).Length;
						object obj = FormulaBuiltins.EvaluateWithDebug(source, position, resultType, formula);
						int num2 = ((Number)obj).intValue();
						if (num2 < 0)
						{
							throw new NumberFormatException(new StringBuilder().append("array dimension negative").append(num2).toString());
						}
						object[] array = new object[num2];
						int valueType = target.getValueType(formula);
						// The & -257 mask clears the 256 bit to get the item type's default;
						// EmptyMarker means no fill, leaving null items.
						object value = FormulaBuiltins.GetDefaultValue(valueType & -257, position, true, formula);
						if (value != IAstNode.EmptyMarker)
						{
							Arrays.fill(array, value);
						}
						if (preserve)
						{
							// Copies min(old, new) items, so shrinking 5 to 3 keeps items 0 to 2.
							int num = Math.min(num3, num2);
							if (num > 0)
							{
								java.lang.System.arraycopy(target.GetNodeValue(formula), 0, array, 0, num);
							}
						}
						else
						{
							// Without preserve, the target's evaluable is swapped for the source,
							// evaluated, then restored.
							Evaluable value2 = target.GetChildNode(formula);
							target.SetNodeEvaluable(source, formula);
							target.Evaluate2(formula);
							target.SetNodeEvaluable(value2, formula);
						}
						target.SetNodeValue(array, formula);
						return array;
					}
				case 3:
					{
						object obj2 = FormulaBuiltins.EvaluateWithDebug(source, position, resultType, formula);
						// A whole array with no index replaces the target's value outright.
						if (obj2 is object[] && index == null)
						{
							target.SetNodeValue(obj2, formula);
						}
						else
						{
							if (index == null)
							{
								throw FormulaException.create(ReportErrorCode.fgl, position, new object[0]);
							}
							// Turns the 1-based index to 0-based, so index 1 writes slot 0 and
							// index 0 fails with value 0 reported.
							int num4 = ((Number)FormulaBuiltins.EvaluateWithDebug(index, position, 6, formula)).intValue() - 1;
							if (num4 < 0)
							{
								throw FormulaException.create(ReportErrorCode.fgm, position, new object[1] { Integer.valueOf(num4 + 1) });
							}
							if (target.GetNodeValue(formula) == null ||
								((object[])target.GetNodeValue(formula)).Length - 1 < num4)
							{
								// A missing or too short array gets one Evaluate2 call before the
								// bounds check is repeated.
								target.Evaluate2(formula);
								if (target.GetNodeValue(formula) == null ||
									((object[])target.GetNodeValue(formula)).Length - 1 < num4)
								{
									throw FormulaException.create(ReportErrorCode.fgm, position, new object[1] { Integer.valueOf(num4 + 1) });
								}
							}
							((object[])target.GetNodeValue(formula))[num4] = obj2;
						}
						return obj2;
					}
			}
		}

		/// <summary>
		/// Only the source is passed on for the context check; target and index are not.
		/// </summary>
		public override void checkContext(IFormulaRuntimeContext formula, int formulaType)
		{
			if (source != null)
			{
				source.checkContext(formula, formulaType);
			}
		}

		/// <summary>
		/// Returns the latest evaluate time among target, source and index, each counting 0 when
		/// absent.
		/// </summary>
		public override int getEvaluateTime(IFormulaRuntimeContext formula)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			if (target != null)
			{
				num = target.getEvaluateTime(formula);
			}
			if (source != null)
			{
				num2 = source.getEvaluateTime(formula);
			}
			if (index != null)
			{
				num3 = index.getEvaluateTime(formula);
			}
			int num4 = Math.max(num, num2);
			return Math.max(num4, num3);
		}

		public override string toString()
		{
			// Prints Redim as DIM with the preserve flag, and Subscript with the index in
			// brackets.
			switch (ModeCaseMap.ModeCaseMap2[mode.ordinal()])
			{
				case 1:
					return new StringBuilder().append("(").append(target).append(" := ").append(source)
						.append(")")
						.toString();
				case 2:
					return new StringBuilder().append("(").append(target).append(" := DIM ")
						.append(source)
						.append(":")
						.append(preserve)
						.append(")")
						.toString();
				case 3:
					return new StringBuilder().append("(").append(target).append("[")
						.append(index)
						.append("] := ")
						.append(source)
						.append(")")
						.toString();
				default:
					return base.toString();
			}
		}

		/// <summary>
		/// Assignments have no SQL form, so this always throws.
		/// </summary>
		public override string toSql(IFormulaRuntimeContext formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			throw FormulaBuiltins.CreateFormulaException(getPosition());
		}

		/// <summary>
		/// Runs the full type check unless it already ran or the context is optimized, then
		/// optimizes the source and index in place; source must be non-null here.
		/// </summary>
		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			if (!typeChecked && !formula.IsOptimized())
			{
				getValueType(formula);
			}
			else
			{
				InferBasicSyntaxType(formula);
			}
			source = source.optimize(formula);
			if (index != null)
			{
				index = index.optimize(formula);
			}
			return this;
		}

		internal override AstNode Reduce()
		{
			// The Subscript constructor is used only to pass the index; mode is then overwritten.
			// The copy shares target, source and index with this node.
			FormulaAssignment copy = new FormulaAssignment(target, source, index, position);
			copy.preserve = preserve;
			copy.resultType = resultType;
			copy.mode = mode;
			copy.typeChecked = typeChecked;
			return copy;
		}

		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (target != null)
			{
				target.setReferencing(formula);
			}
			if (source != null)
			{
				source.setReferencing(formula);
			}
			if (index != null)
			{
				index.setReferencing(formula);
			}
		}

		public override void setPosition(SourceSpan position)
		{
			this.position = position;
		}

		/// <summary>
		/// Target is always listed, even when null; source and index only when they are IAstNode
		/// instances.
		/// </summary>
		public override IAstNode[] GetChildren()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.add(target);
			if (source is IAstNode)
			{
				arrayList.add((IAstNode)source);
			}
			if (index is IAstNode)
			{
				arrayList.add((IAstNode)index);
			}
			return (IAstNode[])arrayList.toArray(new IAstNode[arrayList.size()]);
		}

		protected FormulaAssignment(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Maps each mode's ordinal to case 1 for Value, 2 for Redim and 3 for Subscript; an
		/// unmapped ordinal stays 0.
		/// </summary>
		internal class ModeCaseMap : Object
		{
			internal static int[] ModeCaseMap2;

			static ModeCaseMap()
			{
				ModeCaseMap2 = new int[AssignmentMode.values().Length];
				ModeCaseMap2[AssignmentMode.Value.ordinal()] = 1;
				ModeCaseMap2[AssignmentMode.Redim.ordinal()] = 2;
				ModeCaseMap2[AssignmentMode.Subscript.ordinal()] = 3;
			}
		}

		/// <summary>
		/// Enum-style class with exactly three instances, built once in its static constructor.
		/// </summary>
		[System.Serializable]
		public sealed class AssignmentMode : java.lang.Enum
		{
			internal static AssignmentMode Value;

			internal static AssignmentMode Redim;

			internal static AssignmentMode Subscript;

			private static AssignmentMode[] allValues;

			public static AssignmentMode ValueMode
			{
				get
				{
					return Value;
				}
			}

			public static AssignmentMode RedimMode
			{
				get
				{
					return Redim;
				}
			}

			public static AssignmentMode SubscriptMode
			{
				get
				{
					return Subscript;
				}
			}

			[System.Serializable]
			public enum __Enum
			{
				Value,
				Redim,
				Subscript
			}

			/// <summary>
			/// Returns a copy so callers cannot change the shared array.
			/// </summary>
			public static AssignmentMode[] values()
			{
				return (AssignmentMode[])allValues.Clone();
			}

			private AssignmentMode(string name, int ordinal)
				: base(name, ordinal)
			{
				System.GC.KeepAlive(this);
			}

			public static AssignmentMode valueOf(string name)
			{
				// Looks a mode up by its Java name, such as "REDIM", not by the C# field name.
				return (AssignmentMode)java.lang.Enum.valueOf(ClassLiteral<AssignmentMode>.Value, name);
			}

			static AssignmentMode()
			{
				Value = new AssignmentMode("VALUE", 0);
				Redim = new AssignmentMode("REDIM", 1);
				Subscript = new AssignmentMode("SUBSCRIPT", 2);
				allValues = new AssignmentMode[3]
				{
					Value,
					Redim,
					Subscript
				};
			}
		}
	}
}
