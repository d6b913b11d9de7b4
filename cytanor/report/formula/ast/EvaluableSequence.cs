/*
 * Runs a list of child evaluables in order and keeps the result of the latest one that returned
 * something other than ConstantNode.NoValue. getValueType fills a per-item type array and a cached
 * overall type. Evaluate and CreateEvaluable compute these on first use unless the formula is
 * optimized, and Add invalidates them by resetting both to int.MinValue. Context checks,
 * referencing, evaluate-time, SQL and child collection walk the items in order. Evaluation stops
 * early once the halted flag is set through SetHalted.
 */
using System;
using System.Collections;
using System.Text;
namespace cytanor.report.formula.ast
{
	using ReportException = cytanor.report.ReportException;
	using SqlSyntax = cytanor.report.database.sql.SqlSyntax;
	using FormulaException = cytanor.report.formula.FormulaException;
	using Formula = cytanor.report.formula.IFormulaRuntimeContext;
	using Position = cytanor.report.formula.SourceSpan;
	using Token = cytanor.report.formula.parser.Token;
	
	/// <summary>
	/// Block of statements run in order. The result is the value of the last statement that
	/// produced something other than the ConstantNode.NoValue marker.
	/// </summary>
	[System.Serializable]
	public class EvaluableSequence:AstNode
	{
		/// <summary>
		/// Returns the live backing array, not a copy; Add replaces the array, so a reference held
		/// across Add goes stale.
		/// </summary>
		public virtual Evaluable[] GetItems()
		{
			return items;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EvaluableSequence():base(null)
		{
			// int.MinValue marks the overall type as not yet computed; Evaluate and
			// CreateEvaluable test for it before calling getValueType.
			this.valueType = int.MinValue;
			this.items = new Evaluable[0];
			this.valueTypes = new int[0];
			this.value = null;
			this.halted = false;
		}
		public virtual void  SetStrictTypes(bool b)
		{
			strictTypes = b;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override object Evaluate(Formula formula)
		{
			// Cleared on each call so a halt from an earlier run does not stop this one; an item
			// may set it during the loop.
			halted = false;
			object obj = null;
			// Fills valueTypes before the loop, because the debug path below passes valueTypes[i]
			// for each item.
			if (valueType == int.MinValue && !formula.IsOptimized())
			{
				getValueType(formula);
			}
			for (int i = 0; i < items.Length; i++)
			{
				Evaluable o = items[i];
				// Once halted, the loop returns at the next item, so the check below has already
				// stored the result of the item that halted.
				if (!halted)
				{
					if (o != null)
					{
						if (formula.isBasicSyntax())
						{
							obj = o.Evaluate(formula);
						}
						else
						{
							// Items that are not IAstNode fall back to the sequence's own position
							// for debug reporting.
							Position position = !(o is IAstNode)?getPosition():((IAstNode) o).getPosition();
							obj = FormulaBuiltins.EvaluateWithDebug(o, position, valueTypes[i], formula);
						}
					}
				}
				else
					return value;
				// NoValue results leave the previous value in place, so items yielding 5 then
				// NoValue give 5; a null item leaves obj unchanged and re-stores the previous
				// item's result.
				if (obj != ConstantNode.NoValue)
					value = obj;
			}
			return value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void  checkContext(Formula formula, int formulaType)
		{
			if (items != null)
			{
				Evaluable[] oArray = items;
				int length = oArray.Length;
				
				int index = 0;
				while (index < length)
				{
					Evaluable o = oArray[index];
					if (o != null)
					{
						o.checkContext(formula, formulaType);
					}
					index++;
				}
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int getEvaluateTime(Formula formula)
		{
			// Returns the largest evaluate time of the non-null items, stopping as soon as it
			// reaches 2 so later items are not queried; no items gives 0.
			int i = 0;
			if (items == null)
				return 0;
			int stLength = items.Length;
			for (int j = 0; j < stLength; j++)
			{
				Evaluable o = items[j];
				if (o != null)
				{
					int time = o.getEvaluateTime(formula);
					if (time > i)
					{
						i = time;
					}
					if (i == 2)
					{
						return i;
					}
				}
			}
			return i;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void  Add(Evaluable e)
		{
			// Grows the array by one on every call, copying all existing items.
			Evaluable[] evaluableArray = new Evaluable[items.Length + 1];
			System.Array.Copy(items, 0, evaluableArray, 0, items.Length);
			evaluableArray[items.Length] = e;
			this.items = evaluableArray;
			// Adding an item invalidates cached type data: every per-item type and the overall
			// type go back to int.MinValue, so the next getValueType recomputes them.
			this.valueTypes = new int[items.Length];
			java.util.Arrays.fill(this.valueTypes, 0, this.valueTypes.Length, System.Int32.MinValue);
			this.valueType = int.MinValue;
		}
		public virtual int Size()
		{
			return items.Length;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int getValueType(Formula formula)
		{
			// The cache is bypassed whenever the formula is in constant mode, so the null-value
			// checks below run each time there.
			if (valueType != int.MinValue && !formula.IsConstant())
			{
				return valueType;
			}
			int i = - 1;
			// Stores -1 up front, so an early -1 return below also leaves -1 cached.
			valueType = i;
			Evaluable o = null;
			int conflict = 0;
			int j;
			for (j = 0; j < items.Length; j++)
			{
				if (items[j] == null)
				{
					return - 1;
				}
				int type = items[j].getValueType(formula);
				valueTypes[j] = type;
				// Type 0 only sets the result when nothing has been seen yet, and any nonzero type
				// overrides it; for item types 0, 4, 0 the result is 4.
				if (i == - 1)
				{
					i = type;
				}
				if (type == - 1)
				{
					return - 1;
				}
				if (type != 0)
				{
					// conflict records a nonzero-typed item that follows a null-valued item found
					// by the check below.
					if (o != null)
					{
						conflict = 1;
					}
					i = type;
				}
				// In constant mode, an item of type code 8 that FormulaBuiltins reports as
				// null-valued is remembered for the check after the loop.
				if (formula.IsConstant() && type == 8)
				{
					if (FormulaBuiltins.IsNullValued(items[j]))
					{
						o = items[j];
					}
				}
			}
			// Throws when a null-valued item was found and either a later item had a nonzero type
			// or strict typing is on.
			if (o != null)
				if (conflict != 0 || strictTypes)
				{
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fhs, ((BinaryOperation) o).getPosition(), new object[0]);
				}
			// An empty sequence has type 0.
			if (items.Length == 0)
				i = 0;
			this.valueType = i;
			return i;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void  setReferencing(Formula formula)
		{
			if (items == null)
				return ;

			for (int i = 0; i < (items.Length); i++)
			{
				items[i].setReferencing(formula);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append('(');
			// Each item is followed by a semicolon and newline inside parentheses, so items a and
			// b give "(a;\nb;\n)".
			for (int i = 0;i < items.Length;i++)
			{
				stringBuilder.Append(items[i]).Append(";\n");
			}
			stringBuilder.Append(')');
			return stringBuilder.ToString();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.String toSql(Formula formula, SqlSyntax syntax, bool isPlaceholder, bool isTopLevel)
		{
			// Only the last item's SQL is returned; earlier items are still converted, and every
			// item is converted as not top-level.
			int i = isPlaceholder ? 1 : 0;
			System.String str = "";
			for (int j = 0;j < items.Length;j++)
			{
				str = items[j].toSql(formula, syntax, i != 0, false);
			}
			return str;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override Evaluable CreateEvaluable(Formula l)
		{
			int i = items.Length;
			// Computes types before optimizing, as Evaluate does, then replaces each non-null item
			// in place with its optimized form.
			if (valueType == int.MinValue && !l.IsOptimized())
			{
				getValueType(l);
			}
			int j = 0;
			for (int k = 0; k < i; k++)
			{
				Evaluable o = items[k];
				if (o != null)
				{
					items[k] = o.optimize(l);
					if (items[k] != null)
					{
						j = 0;
					}
				}
			}
			return j == 0?this:null;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override AstNode Reduce()
		{
			// The copy gets its own items and valueTypes arrays but shares the item objects and
			// the stored value with this sequence.
			AstNode copy = new EvaluableSequence();
			((EvaluableSequence) copy).halted = this.halted;
			((EvaluableSequence) copy).items = this.items == null?null:(Evaluable[]) java.util.Arrays.copyOf(this.items, items.Length);
			((EvaluableSequence) copy).valueType = this.valueType;
			((EvaluableSequence) copy).valueTypes = this.valueTypes == null?null:java.util.Arrays.copyOf(this.valueTypes, valueTypes.Length);
			((EvaluableSequence) copy).value = this.value;
			return copy;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override IAstNode[] GetChildren()
		{
			java.util.ArrayList arrayList = new java.util.ArrayList();
			this.CollectNodes(items, arrayList);
			// Returns null rather than an empty array when no child nodes were collected.
			if (arrayList.size() > 0)
			{
				return (IAstNode[]) arrayList.toArray(new IAstNode[arrayList.size()]);
			}
			else
				return null;
		}
		internal virtual void SetHalted(bool b)
		{
			halted = b;
		}
		protected internal Evaluable[] items;
		/// <summary>
		/// Last non-NoValue result; it is not cleared at the start of Evaluate, so it carries over
		/// between calls.
		/// </summary>
		protected internal object value;
		protected internal bool halted;
		/// <summary>
		/// Per-item types, same length as items, filled by getValueType.
		/// </summary>
		protected internal int[] valueTypes;
		protected internal int valueType;
		/// <summary>
		/// When set, a null-valued item found in constant mode raises an error even without a type
		/// conflict.
		/// </summary>
		protected internal bool strictTypes;
		protected EvaluableSequence(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
