/*
 * Keeps one summary state machine per used SummaryField and drives them all through a pass over
 * the report data. Add builds each state, init starts fresh states running, and ApplyValue feeds
 * the current row to running states. AccumulateValue closes every state, so its function result
 * lands in its store and the state becomes finished. GetStore hands out a store only for a
 * finished state and asks the calculator to Attach a state that is still uninitialized. The
 * comparator and compatibility level are static and shared by all trackers.
 */
namespace cytanor.report.summary
{
	using System;
	using BaseUtils = cytanor.report.BaseUtils;
	using ConfigKey = cytanor.config.ConfigKey;
	using ConfigValue = cytanor.config.ConfigValue;
	using Field = cytanor.report.Field;
	using IReportDataView = cytanor.report.IReportDataView;
	using PromptField = cytanor.report.PromptField;
	using ReportExceptionFactory = cytanor.report.ReportExceptionFactory;
	using SummaryField = cytanor.report.SummaryField;
	using ReportErrorCode = cytanor.report.i18n.ReportErrorCode;
	using cytanor.report.rowsource;
	using Enum = java.lang.Enum;
	using Exception = java.lang.Exception;
	using Integer = java.lang.Integer;
	using Object = java.lang.Object;
	using StringBuilder = java.lang.StringBuilder;
	using Comparator = java.util.Comparator;
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using Map = java.util.Map;

	public class SummaryTracker : Object, ISummaryAccumulator
	{
		private static ConfigValue compatibilityLevel;

		/// <summary>
		/// Builds a fresh map from each SummaryField to its store without checking phases. Unlike
		/// GetStore, it also returns stores of states that are still running or uninitialized.
		/// </summary>
		public virtual Map GetStoresByField()
		{
			HashMap hashMap = new HashMap(this.states.size());
			for (Iterator iterator = this.states.values().iterator(); iterator.hasNext();)
			{
				SummaryState state = (SummaryState)iterator.next();
				hashMap.put(SummaryState.GetSummaryField(state), state.store);
			}
			return hashMap;
		}

		private ISummaryCalculator calculator;

		private Map states;

		private int mode;

		/// <summary>
		/// Only the calculator and mode are kept; Add passes mode to every state's accumulator and
		/// store.
		/// </summary>
		public SummaryTracker(ISummaryCalculator calculator, cytanor.report.formula.FormulaComparer comparer, bool flag, int mode) 
		{
			this.states = new HashMap();
			this.calculator = calculator;
			this.mode = mode;
		}

		public virtual void Add(SummaryField sf, int i1, int i2) // throws ReportException
		{
			// Null fields, fields without a source field and unused fields get no state, so
			// GetStore later returns null for them. Adding the same field twice replaces its
			// earlier state.
			if (sf == null || sf.getField() == null || !sf.isUsed())
			{
				return;
			}
			SummaryState state = SummaryState.Create(sf, this, i1, i2, mode);
			states.put(sf, state);
		}

		public virtual void init()
		{
			// Only uninitialized states start running; finished states stay finished until reset.
			for (Iterator iterator = states.values().iterator(); iterator.hasNext();)
			{
				SummaryState state = (SummaryState)iterator.next();
				state.init();
			}
		}

		public virtual void ApplyValue(int i) // throws ReportException, RowSourceException
		{
			// Once the calculator reports that it has printed, a further row is refused before any
			// state sees it.
			if (calculator.IsPrinted())
			{
				throw new RowSourceException();
			}
			for (Iterator iterator = states.values().iterator(); iterator.hasNext();)
			{
				SummaryState state = (SummaryState)iterator.next();
				if (state.IsRunning())
				{
					state.ApplyValue(i);
				}
			}
		}

		public virtual void AccumulateValue(int i)
		{
			for (Iterator iterator = states.values().iterator(); iterator.hasNext();)
			{
				SummaryState state = (SummaryState)iterator.next();
				// Every state is closed here whatever its phase: each variant stores its current
				// result and is marked finished.
				state.AccumulateValue(i);
			}
		}

		public virtual SummaryFieldBase GetStore(SummaryField sf) // throws ReportException
		{
			// A null result means the state is still uninitialized, so the calculator gets the
			// state through Attach and GetResult is asked again. That second call returns null if
			// the state is still uninitialized, or throws if it was left running.
			SummaryState state = (SummaryState)states.@get(sf);
			if (state != null)
			{
				SummaryFieldBase result = state.GetResult();
				if (result != null)
				{
					return result;
				}
				calculator.Attach(state);
				return state.GetResult();
			}
			else
			{
				return null;
			}
		}

		public virtual void reset()
		{
			for (Iterator iterator = states.values().iterator(); iterator.hasNext();)
			{
				SummaryState state = (SummaryState)iterator.next();
				state.reset();
			}
		}

		internal virtual object GetFieldValue(Field field) // throws ReportException
		{
			if (field is PromptField)
			{
				PromptField promptField = (PromptField)field;
				// For a multi-valued prompt, the entry at the current index is taken. With a
				// column count of 3, the third value is returned.
				if (promptField.getAllowMultipleValues())
				{
					object[] values = (object[])promptField.getValue();
					return values[calculator.GetColumnCount() - 1];
				}
				return promptField.getValue();
			}
			// Any other field is read through the calculator, which must also be an
			// IReportDataView or this cast fails.
			return ((IReportDataView)calculator).GetFieldValue(false, field);
		}

		private int CurrentIndex()
		{
			return calculator.GetColumnCount() - 1;
		}

		internal static Comparator GetComparer()
		{
			return comparer;
		}

		private static Comparator comparer;

		internal static ConfigValue GetCompatibilityLevel()
		{
			return compatibilityLevel;
		}

		internal static int IndexOf(SummaryTracker tracker)
		{
			return tracker.CurrentIndex();
		}

		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		public static void InitializeStatics()
		{
		}

		static SummaryTracker()
		{
			compatibilityLevel = new ConfigValue(ConfigKey.COMPATIBILITY_LEVEL);
			comparer = new CollatingComparer();
		}

		/// <summary>
		/// Each state moves from uninitialized to running in init, then to finished in
		/// AccumulateValue, and back to uninitialized in reset. Its store is readable only when the
		/// state is finished.
		/// </summary>
		internal abstract class SummaryState : Object, ISummaryAccumulator
		{
			private SummaryField summaryField;

			internal SummaryFieldBase store;

			internal SummaryAccumulator function;

			private ChangeEvaluator changeEvaluator;

			private ChangeEvaluator resetEvaluator;

			internal Field field;

			internal Field field2nd;

			internal SummaryTracker owner;

			private SummaryPhase phase = SummaryPhase.Uninitialized;

			public abstract void ApplyValue(int i);

			private SummaryState()
			{
			}

			public static SummaryState Create(SummaryField sf, SummaryTracker tracker, int i1, int i2, int i3) // throws ReportException
			{
				SummaryState state;
				// A running total watches the change field through changeEvaluator and the reset
				// field through resetEvaluator. Otherwise, a change field or a group makes a group
				// state whose change field drives resetEvaluator, and anything else becomes a
				// simple state.
				if (sf.getRunningTotal())
				{
					state = new RunningTotalState(null);
					((RunningTotalState)state).changeEvaluator = ChangeEvaluator.Create(tracker, sf.getChangeField(), i1);
					((RunningTotalState)state).resetEvaluator = ChangeEvaluator.Create(tracker, sf.getResetField(), i2);
				}
				else
				{
					if (sf.getChangeField() != null || sf.getGroup() != null)
					{
						state = new GroupSummaryState(null);
						((GroupSummaryState)state).resetEvaluator = ChangeEvaluator.Create(tracker, sf.getChangeField(), i1);
					}
					else
					{
						state = new SimpleSummaryState(null);
					}
				}
				state.owner = tracker;
				state.summaryField = sf;
				state.field = sf.getField();
				state.field2nd = sf.getField2nd();
				state.function = SummaryAccumulator.Create(sf.getSummaryOperation(), sf.getSummaryNth(), i3, !sf.getRunningTotal(), false, SummaryTracker.GetComparer());
				// At compatibility level 8 or lower, the store falls back to the function's empty
				// result; above that, it has no default. The config value must hold an Integer or
				// the cast fails.
				bool flag = (((Integer)SummaryTracker.GetCompatibilityLevel().get()).intValue() <= 8);
				state.store = SummaryFieldBase.Create(sf, i3, !flag ? null : state.function.EmptyResult());
				if (BaseUtils.isParanoid())
				{
					BaseUtils.paranoid(new StringBuilder().append("### Created Summary State Machine for field '").append(sf.getName()).append("' ###").toString());
					BaseUtils.paranoid(new StringBuilder().append("State type is   : ").append(Object.instancehelper_getClass(state).getSimpleName()).toString());
					BaseUtils.paranoid(new StringBuilder().append("ResetEvaluator  : ").append(state.resetEvaluator).toString());
					BaseUtils.paranoid(new StringBuilder().append("ChangeEvaluator : ").append(state.changeEvaluator).toString());
					BaseUtils.paranoid(new StringBuilder().append("Using Store type: ").append(state.store == null ? null : Object.instancehelper_getClass(state.store).getSimpleName()).toString());
					BaseUtils.paranoid(new StringBuilder().append("Function type is: ").append(state.function == null ? null : Object.instancehelper_getClass(state.function).getSimpleName()).toString());
				}
				state.store.Update(state.function.Result(), 0);
				return state;
			}

			public virtual void reset()
			{
				this.phase = SummaryPhase.Uninitialized;
				this.store.reset();
			}

			public virtual void AccumulateValue(int i)
			{
				this.phase = SummaryPhase.Finished;
			}

			public virtual void init()
			{
				if (this.phase == SummaryPhase.Uninitialized)
				{
					this.phase = SummaryPhase.Running;
				}
			}

			public virtual bool IsRunning()
			{
				return this.phase == SummaryPhase.Running;
			}

			public virtual SummaryFieldBase GetResult() // throws ReportException
			{
				// Reading a running state is an error; only a finished state exposes its store.
				if (this.phase == SummaryPhase.Uninitialized)
				{
					return null;
				}
				if (this.phase == SummaryPhase.Running)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fpi, new object[0]);
				}
				return this.store;
			}

			public virtual bool ShouldReset(int i) // throws ReportException
			{
				return this.resetEvaluator != null && this.resetEvaluator.HasChanged(i);
			}

			public virtual bool ShouldClose(int i) // throws ReportException
			{
				// True only when a change evaluator exists and reports no change, so a state
				// without one never skips a row.
				return this.changeEvaluator != null && !this.changeEvaluator.HasChanged(i);
			}

			internal static SummaryField GetSummaryField(SummaryState state)
			{
				return state.summaryField;
			}

			/// <summary>
			/// Subclasses chain through this constructor because the parameterless one is private,
			/// and they pass null for the tag.
			/// </summary>
			internal SummaryState(AccessTag tag) : this()
			{
			}

			[Serializable]
			internal sealed class SummaryPhase : Enum
			{
				public static SummaryPhase Uninitialized;

				public static SummaryPhase Running;

				public static SummaryPhase Finished;

				private static SummaryPhase[] allPhases;

				private SummaryPhase(string str, int i) : base(str, i)
				{
				}

				public static SummaryPhase[] values()
				{
					return (SummaryPhase[])allPhases.Clone();
				}

				public static SummaryPhase valueOf(string name)
				{
					return (SummaryPhase)Enum.valueOf(ikvm.@internal.ClassLiteral<SummaryPhase>.Value, name);
				}

				static SummaryPhase()
				{
					Uninitialized = new SummaryPhase("uninitialized", 0);
					Running = new SummaryPhase("running", 1);
					Finished = new SummaryPhase("finished", 2);
					allPhases = new SummaryPhase[]
					{
						Uninitialized,
						Running,
						Finished
					};
				}
			}
		}

		internal class RunningTotalState : SummaryState
		{
			public override void ApplyValue(int i) // throws ReportException
			{
				// Reset is checked before close. On a row that both resets and closes, the store
				// still receives the cleared function's result at the current index, while a row
				// that only closes leaves function and store untouched. Every other row is
				// accumulated, and the running result is written at the current index.
				bool wasReset = false;
				if (ShouldReset(i))
				{
					function.reset();
					wasReset = true;
				}
				if (ShouldClose(i))
				{
					if (wasReset)
					{
						store.Update(function.Result(), SummaryTracker.IndexOf(owner));
					}
					return;
				}
				function.Accumulate(owner.GetFieldValue(field), field2nd == null ? null : owner.GetFieldValue(field2nd));
				store.Update(function.Result(), SummaryTracker.IndexOf(owner));
			}

			public override void AccumulateValue(int i)
			{
				// The final result is written at i, then the function is cleared for the next
				// pass.
				base.AccumulateValue(i);
				store.Update(function.Result(), i);
				function.reset();
			}

			internal RunningTotalState(AccessTag tag) : this()
			{
			}

			private RunningTotalState() : base(null)
			{
			}
		}

		internal class SimpleSummaryState : SummaryState
		{
			public override void ApplyValue(int i) // throws ReportException
			{
				// Rows only accumulate here; the store is written once, when AccumulateValue
				// closes the state.
				function.Accumulate(owner.GetFieldValue(field), field2nd == null ? null : owner.GetFieldValue(field2nd));
			}

			public override void AccumulateValue(int i)
			{
				base.AccumulateValue(i);
				store.Update(function.Result(), i);
				function.reset();
			}

			internal SimpleSummaryState(AccessTag tag) : this()
			{
			}

			private SimpleSummaryState() : base(null)
			{
			}
		}

		internal class AccessTag : Object
		{
		}

		internal class GroupSummaryState : SummaryState
		{
			private int groupIndex = 0;

			public override void ApplyValue(int i) // throws ReportException
			{
				// A reset ends the open group: its result is written at groupIndex, where that
				// group began, and the function is cleared. groupIndex then moves to the current
				// index before the row is accumulated into the new group. Example: for a group
				// starting at index 0 and a reset at index 2, the first group's result is stored
				// at 0 and the next group starts at 2.
				if (ShouldReset(i))
				{
					store.Update(function.Result(), groupIndex);
					function.reset();
					groupIndex = SummaryTracker.IndexOf(owner);
				}
				function.Accumulate(owner.GetFieldValue(field), field2nd == null ? null : owner.GetFieldValue(field2nd));
			}

			public override void AccumulateValue(int i)
			{
				base.AccumulateValue(i);
				// When i equals groupIndex the store is left as it is; otherwise the open group's
				// result goes to groupIndex.
				if (i != groupIndex)
				{
					store.Update(function.Result(), groupIndex);
				}
				function.reset();
			}

			public override void reset()
			{
				base.reset();
				// The next pass starts its first group at index 0 again.
				groupIndex = 0;
			}

			internal GroupSummaryState(AccessTag tag) : this()
			{
			}

			private GroupSummaryState() : base(null)
			{
			}
		}
	}
}
