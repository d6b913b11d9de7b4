/*
 * Declares the contract for search expression nodes: each node reports its kind and whether it is
 * empty. The nested Type is a Java-style enum whose four instances, Condition, Or, And and Pre,
 * are created once in the static constructor with ordinals 0 to 3. The nested __Enum mirrors those
 * same ordinals as a plain enum.
 */
using System;
using java.lang;

namespace cytanor.search.command
{
	public interface SearchExpression
	{
		SearchExpression.Type getType();

		bool isEmpty();

		[Serializable]
		public sealed class Type : java.lang.Enum
		{
			public static Type[] values()
			{
				// Returns a clone so callers cannot reorder or replace entries in the shared
				// array.
				return (Type[])allValues.Clone();
			}

			private Type(string text, int num)
				: base(text, num)
			{
				GC.KeepAlive(this);
			}

			public static Type valueOf(string @string)
			{
				// Looks up by exact constant name, e.g. "Or" yields orType; Java's Enum.valueOf
				// throws for an unknown name.
				return (Type)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<Type>.Value, @string);
			}

			static Type()
			{
				conditionType = new Type("Condition", 0);
				orType = new Type("Or", 1);
				andType = new Type("And", 2);
				preType = new Type("Pre", 3);
				allValues = new Type[] { conditionType, orType, andType, preType };
			}

			public static Type Condition
			{
				get
				{
					return conditionType;
				}
			}

			public static Type Or
			{
				get
				{
					return orType;
				}
			}

			public static Type And
			{
				get
				{
					return andType;
				}
			}

			public static Type Pre
			{
				get
				{
					return preType;
				}
			}

			[Serializable]
			public enum __Enum
			{
				Condition = 0,
				Or = 1,
				And = 2,
				Pre = 3
			}

			internal static Type conditionType;

			internal static Type orType;

			internal static Type andType;

			internal static Type preType;

			private static Type[] allValues;
		}
	}
}
