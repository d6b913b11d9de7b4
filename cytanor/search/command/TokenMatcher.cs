/*
 * Interface for matchers that turn a search phrase into search expressions and supply display
 * values for suggestions. It extends SuggestedTag and adds a nested Java-style enum, Type, with
 * the two kinds Condition and Filter. The enum keeps its constants in a private array that
 * values() clones and valueOf searches by exact name.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.search.index;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using java.util.function;

namespace cytanor.search.command
{
	[Implements(new string[]
	{
		"cytanor.search.index.SuggestedTag"
	})]
	[SourceFile("SourceFile")]
	public interface TokenMatcher : SuggestedTag
	{
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/search/command/TokenMatcher$Type;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		public sealed class Type : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type condition;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Type filter;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Type[] allValues;

			[LineNumberTable(20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Type[] values()
			{
				return (Type[])allValues.Clone();
			}

			[Signature("()V")]
			[LineNumberTable(20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Type(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(20)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Type valueOf(string name)
			{
				return (Type)java.lang.Enum.valueOf(ClassLiteral<Type>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159,
				137,
				98,
				63,
				2
			})]
			static Type()
			{
				Type.condition = new Type("Condition", 0);
				Type.filter = new Type("Filter", 1);
				// Condition gets ordinal 0 and Filter gets ordinal 1 from the constructor order.
				// The nested __Enum lists them in the same order, so its int values match these
				// ordinals.
				Type.allValues = new Type[]
				{
					Type.condition,
					Type.filter
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type Condition
			{
				[HideFromJava]
				get
				{
					return Type.condition;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Type Filter
			{
				[HideFromJava]
				get
				{
					return Type.filter;
				}
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				Condition,
				Filter
			}
		}

		// Implementations return an iterator over display values that begin at startsWith and are
		// narrowed by filter. The Nonnull annotation marks the iterator as never null.
		[Modifiers(Modifiers.Public)]
		[Signature("<T:Ljava/lang/Object;>(Ljava/lang/String;Ljava/util/function/Predicate;)Ljava/util/Iterator<TT;>;")]
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		Iterator createDisplayValuesIterator(string startsWith, Predicate filter);

		string getDisplayName();

		// Also annotated Nonnull, so every implementation has to return Condition or Filter.
		[DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		Type getType();

		// Declared again here with public modifiers, beside the declaration inherited from
		// SuggestedTag.
		[Modifiers(Modifiers.Public)]
		bool isSuggestedTag();
	}
}
