/*
 * Declares what a formula parser profile answers: int-keyed checks for functions, variables and
 * lookups, flags for prefix operators, assignment and loops, a display name, and the error code to
 * report when a symbol is rejected. The nested SymbolKind is a Java-style enum. Its static
 * constructor builds the six constants in a fixed order and fills the array that values() copies.
 * __Enum mirrors those ordinals as a .NET enum.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.i18n;
using IKVM.Attributes;
using java.lang;
using Enum = java.lang.Enum;
using Object = java.lang.Object;

namespace cytanor.report.formula.parser.profiles
{
	[SourceFile("SourceFile")]
	public interface IParserProfile
	{
		/// <summary>
		/// Functions, variables and lookups are checked by an int rather than a name, so callers
		/// must already hold a numeric id for the symbol.
		/// </summary>
		bool SupportsFunction(int i);

		bool SupportsVariable(int i);

		bool UsesPrefixOperators();

		bool AllowsAssignment();

		bool AllowsLoops();

		bool SupportsLookup(int i);

		string GetProfileName();

		/// <summary>
		/// The kind says which category of symbol was rejected, so a profile can return a different
		/// code for each category.
		/// </summary>
		ReportErrorCode GetUnsupportedError(SymbolKind kind);

		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/formula/parser/profiles/b$a;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class SymbolKind : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind Function;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind Variable;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind Loop;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind UdfCall;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind UserFunctionCall;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SymbolKind FieldRef;

			/// <summary>
			/// Holds the constants in ordinal order, because static construction fills it from the
			/// fields in that order.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static SymbolKind[] allKinds;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeKinds()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			[LineNumberTable(12)]
			private SymbolKind(string text, int num) : base(text, num)
			{
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(12)]
			public static SymbolKind[] values()
			{
				// A clone is returned so that callers cannot overwrite or reorder the shared
				// array.
				return (SymbolKind[])allKinds.Clone();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(12)]
			public static SymbolKind valueOf(string str)
			{
				// Matches the name string given to the constructor, so the UdfCall constant is
				// found with "UDFCall" and not "UdfCall". An unknown name throws
				// IllegalArgumentException, as java.lang.Enum.valueOf does.
				return (SymbolKind)Enum.valueOf(ikvm.@internal.ClassLiteral<SymbolKind>.Value, str);
			}

			[LineNumberTable(new byte[]
			{
				159,
				139,
				98,
				63,
				66
			})]
			static SymbolKind()
			{
				// Ordinals 0 to 5 follow the order of these calls. They must stay aligned with
				// allKinds and with the __Enum members, which number the same constants 0 to 5.
				Function = new SymbolKind("Function", 0);
				Variable = new SymbolKind("Variable", 1);
				Loop = new SymbolKind("Loop", 2);
				UdfCall = new SymbolKind("UDFCall", 3);
				UserFunctionCall = new SymbolKind("UserFunctionCall", 4);
				FieldRef = new SymbolKind("FieldRef", 5);
				allKinds = new SymbolKind[]
				{
					Function,
					Variable,
					Loop,
					UdfCall,
					UserFunctionCall,
					FieldRef
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind FunctionValue
			{
				[HideFromJava]
				get
				{
					return Function;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind VariableValue
			{
				[HideFromJava]
				get
				{
					return Variable;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind LoopValue
			{
				[HideFromJava]
				get
				{
					return Loop;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind UdfCallValue
			{
				[HideFromJava]
				get
				{
					return UdfCall;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind UserFunctionCallValue
			{
				[HideFromJava]
				get
				{
					return UserFunctionCall;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SymbolKind FieldRefValue
			{
				[HideFromJava]
				get
				{
					return FieldRef;
				}
			}

			/// <summary>
			/// Each member's value equals the ordinal of the matching constant. For example,
			/// UdfCallIndex is 3, like UdfCall.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum : int
			{
				FunctionIndex,
				VariableIndex,
				LoopIndex,
				UdfCallIndex,
				UserFunctionCallIndex,
				FieldRefIndex
			}
		}
	}
}
