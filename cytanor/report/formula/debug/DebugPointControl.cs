/*
 * Defines the controls a formula debugger works through: position queries (start and end index,
 * line, record number), access to the engine and the current field, a way to choose the next
 * stepping mode, and a hook to inspect the current term. StepType supplies the five stepping modes
 * as single shared instances of a java.lang.Enum subclass, so callers can compare them by
 * reference and pass them to setStepping.
 */
namespace cytanor.report.formula.debug
{
	
	public interface DebugPointControl
	{
		int getEndIndex();
		
		Engine getCurrentEngine();
		
		int getStartIndex();
		
		int getRecordNumber();
		
		int getLine();
		
		IFormulaData getCurrentField();
		
		/// <summary>
		/// Takes one of the StepType instances; the interface sets no rule on how the mode is
		/// applied.
		/// </summary>
		void setStepping(DebugPointControl.StepType stepType);
		
		object inspectCurrentTerm();
		
		[global::System.Serializable]
		public sealed class StepType : global::java.lang.Enum
		{
			[global::IKVM.Attributes.HideFromJava]
			public enum __Enum
			{
				RUN,
				RUN_DESIGN,
				STEP,
				LINE,
				INTERRUPT
			}
			
			/// <summary>
			/// These public getters expose the internal fields, so every read returns the same
			/// instance and reference comparison holds.
			/// </summary>
			public static cytanor.report.formula.debug.DebugPointControl.StepType RUN
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return cytanor.report.formula.debug.DebugPointControl.StepType.RunMode;
				}
				
			}
			
			public static cytanor.report.formula.debug.DebugPointControl.StepType RUN_DESIGN
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return cytanor.report.formula.debug.DebugPointControl.StepType.RunDesignMode;
				}
				
			}
			
			public static cytanor.report.formula.debug.DebugPointControl.StepType STEP
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return cytanor.report.formula.debug.DebugPointControl.StepType.StepMode;
				}
				
			}
			
			public static cytanor.report.formula.debug.DebugPointControl.StepType LINE
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return cytanor.report.formula.debug.DebugPointControl.StepType.LineMode;
				}
				
			}
			
			public static cytanor.report.formula.debug.DebugPointControl.StepType INTERRUPT
			{
				[global::IKVM.Attributes.HideFromJava]
				get
				{
					return cytanor.report.formula.debug.DebugPointControl.StepType.InterruptMode;
				}
				
			}
			
			internal static readonly cytanor.report.formula.debug.DebugPointControl.StepType RunMode;
			
			internal static readonly cytanor.report.formula.debug.DebugPointControl.StepType RunDesignMode;
			
			internal static readonly cytanor.report.formula.debug.DebugPointControl.StepType StepMode;
			
			internal static readonly cytanor.report.formula.debug.DebugPointControl.StepType LineMode;
			
			internal static readonly cytanor.report.formula.debug.DebugPointControl.StepType InterruptMode;
			
			/// <summary>
			/// allValues is built last, after all five instances exist, so the array never holds a
			/// null entry.
			/// </summary>
			static StepType()
			{
				RunMode = new cytanor.report.formula.debug.DebugPointControl.StepType("RUN", 0);
				RunDesignMode = new cytanor.report.formula.debug.DebugPointControl.StepType("RUN_DESIGN", 1);
				StepMode = new cytanor.report.formula.debug.DebugPointControl.StepType("STEP", 2);
				LineMode = new cytanor.report.formula.debug.DebugPointControl.StepType("LINE", 3);
				InterruptMode = new cytanor.report.formula.debug.DebugPointControl.StepType("INTERRUPT", 4);
				allValues = new cytanor.report.formula.debug.DebugPointControl.StepType[]{RunMode, RunDesignMode, StepMode, LineMode, InterruptMode};
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(19)]
			private StepType(string name, int ordinal) : 
					base(name, ordinal)
			{
				global::System.GC.KeepAlive(this);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(19)]
			public static cytanor.report.formula.debug.DebugPointControl.StepType valueOf(string name)
			{
				return ((cytanor.report.formula.debug.DebugPointControl.StepType)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<cytanor.report.formula.debug.DebugPointControl.StepType>.Value, name));
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(19)]
			public static cytanor.report.formula.debug.DebugPointControl.StepType[] values()
			{
				return (cytanor.report.formula.debug.DebugPointControl.StepType[])allValues.Clone();
			}
			
			private static cytanor.report.formula.debug.DebugPointControl.StepType[] allValues;
			
		}
		
	}
	
}
