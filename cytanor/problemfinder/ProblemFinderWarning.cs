/*
 * Declares the contract for a problem report: its severity, its message, the rule that raised it,
 * the object it points at, and any actions that can repair it. It also nests two Java-style
 * enumerations. Each enumeration builds its fixed instances once in a static constructor and keeps
 * them in a private array that values() hands out as a copy. Each instance is exposed through a
 * read-only property. Warnings are Comparable, so collections of them can be sorted, and each
 * implementation decides the order.
 */
using cytanor.problemfinder.rules;
using IKVM.Attributes;
using ikvm.@internal;
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.lang.annotation;
using java.util;
using javax.@swing;
namespace cytanor.problemfinder
{
	[Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/problemfinder/ProblemFinderWarning;>;")]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"java.lang.Comparable"
	})]
	public interface ProblemFinderWarning : Comparable
	{
		// Typed form of the Comparable contract. ProblemFinderWarningImpl orders by severity, then
		// by rule class name, then by message, and its untyped compareTo casts and forwards here.
		int compareTo(ProblemFinderWarning pfw);

		// In ProblemFinderWarningImpl this is true whenever an action array was passed to the
		// constructor, even an empty one.
		bool canAutoFix();

		// Each element is a Swing AbstractAction. The list can be empty even when canAutoFix
		// returns true.
		[Signature("()Ljava/util/List<Ljavax/swing/AbstractAction;>;")]
		List getAutoFixActions();

		ProblemFinderWarning.Type getWarningType();

		string getMessage();

		ProblemFinderRule getTriggeringRule();

		// The object the warning points at; its type is left open. The formula-array rule passes
		// either the referencing element or the paragraph text.
		object getSource();

		// Text describing the source; the formula-array rule fills it with the field name.
		string getSourceMessage();

		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/problemfinder/ProblemFinderWarning$Type;>;")]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class Type : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type ErrorInstance;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type WarningInstance;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type InfoInstance;

			/// <summary>
			/// Every instance in ordinal order. It is filled once by the static constructor and
			/// never handed out directly.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Type[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void EnsureInitialized()
			{
			}

			[LineNumberTable(58)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private Type(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(58)]
			public static Type[] values()
			{
				// Returns a copy, so a caller that writes into the array cannot change the shared
				// list of instances.
				return (Type[])ProblemFinderWarning.Type.allValues.Clone();
			}

			[LineNumberTable(58)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Type valueOf(string name)
			{
				// Looks the constant up by its exact upper-case name. java.lang.Enum.valueOf
				// throws IllegalArgumentException for an unknown name, so toString output such as
				// "error" does not round-trip.
				return (Type)java.lang.Enum.valueOf(ClassLiteral<Type>.Value, name);
			}

			[LineNumberTable(71)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				// Lower-cases the constant name for display, so ERROR prints as "error"; name()
				// still returns the upper-case form.
				return java.lang.String.instancehelper_toLowerCase(base.name());
			}

			[LineNumberTable(new byte[]
			{
				159,
				127,
				66,
				145,
				145,
				241,
				58
			})]
			static Type()
			{
				// The instances must exist before allValues is built below; reversing the order
				// would fill the array with nulls.
				Type.ErrorInstance = new Type("ERROR", 0);
				Type.WarningInstance = new Type("WARNING", 1);
				Type.InfoInstance = new Type("INFO", 2);
				ProblemFinderWarning.Type.allValues = new Type[]
				{
					Type.ErrorInstance,
					Type.WarningInstance,
					Type.InfoInstance
				};
			}

			/// <summary>
			/// Public read-only access to the internal instance fields. Each getter returns the
			/// same object on every call, so comparing severities by reference is valid.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type ERROR
			{
				[HideFromJava]
				get => ErrorInstance;
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type WARNING
			{
				[HideFromJava]
				get => WarningInstance;
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type INFO
			{
				[HideFromJava]
				get => InfoInstance;
			}

			/// <summary>
			/// Plain .NET enum with the same names, in the same order, as the instances above.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				ERROR,
				WARNING,
				INFO
			}
		}

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/problemfinder/ProblemFinderWarning$Sources;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class Sources : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Sources DataTableInstance;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Sources DatabaseInstance;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Sources[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void EnsureInitialized()
			{
			}

			[LineNumberTable(48)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			private Sources(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(48)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Sources[] values()
			{
				// Copies the array, as Type.values does, so the shared array stays unchanged.
				return (Sources[])ProblemFinderWarning.Sources.allValues.Clone();
			}

			[LineNumberTable(48)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Sources valueOf(string name)
			{
				return (Sources)java.lang.Enum.valueOf(ClassLiteral<Sources>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159,
				130,
				130,
				145,
				241,
				60
			})]
			static Sources()
			{
				Sources.DataTableInstance = new Sources("DATATABLE", 0);
				Sources.DatabaseInstance = new Sources("DATABASE", 1);
				ProblemFinderWarning.Sources.allValues = new Sources[]
				{
					Sources.DataTableInstance,
					Sources.DatabaseInstance
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Sources DATATABLE
			{
				[HideFromJava]
				get => DataTableInstance;
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Sources DATABASE
			{
				[HideFromJava]
				get => DatabaseInstance;
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				DATATABLE,
				DATABASE
			}
		}
	}
}
