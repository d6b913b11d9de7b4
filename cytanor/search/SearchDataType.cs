/*
 * Defines the six kinds of searchable data (String, Integer, Long, ID, IntegerMap, StringMap) as a
 * Java-style enum built on java.lang.Enum. The static constructor creates one shared instance per
 * kind with a fixed ordinal and records them in a private array. values() and valueOf give array
 * and name-based access over that array. The public properties and the nested __Enum give .NET
 * callers the same constants in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.search
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/search/SearchDataType;>;")]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class SearchDataType : java.lang.Enum
	{
		/// <summary>
		/// The six constants are only assigned in the static constructor; the public properties
		/// below return these fields.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType stringType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType integerType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType longType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType idType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType integerMapType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SearchDataType stringMapType;

		/// <summary>
		/// Holds the constants in ordinal order, 0 to 5. It is the single shared copy, so it is
		/// never handed out directly.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static SearchDataType[] allValues;

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SearchDataType[] values()
		{
			// A fresh clone is returned each call, so a caller that writes into the result cannot
			// reorder or replace the shared constants.
			return (SearchDataType[])SearchDataType.allValues.Clone();
		}

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		private SearchDataType(string str, int i)
			: base(str, i)
		{
			GC.KeepAlive(this);
		}

		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SearchDataType valueOf(string name)
		{
			// The lookup goes through java.lang.Enum.valueOf, which matches the exact names passed
			// to the constructors: "ID" and "IntegerMap" resolve, "Id" or "integer" throw
			// IllegalArgumentException.
			return (SearchDataType)java.lang.Enum.valueOf(ClassLiteral<SearchDataType>.Value, name);
		}

		[LineNumberTable(new byte[]
		{
			159,
			141,
			162,
			113,
			113,
			113,
			113,
			113,
			241,
			58
		})]
		static SearchDataType()
		{
			// Construction order fixes each ordinal: String is 0 and StringMap is 5. Inserting a
			// constant in the middle shifts every later ordinal and has to be repeated in
			// allValues and __Enum.
			SearchDataType.stringType = new SearchDataType("String", 0);
			SearchDataType.integerType = new SearchDataType("Integer", 1);
			SearchDataType.longType = new SearchDataType("Long", 2);
			SearchDataType.idType = new SearchDataType("ID", 3);
			SearchDataType.integerMapType = new SearchDataType("IntegerMap", 4);
			SearchDataType.stringMapType = new SearchDataType("StringMap", 5);
			SearchDataType.allValues = new SearchDataType[]
			{
				SearchDataType.stringType,
				SearchDataType.integerType,
				SearchDataType.longType,
				SearchDataType.idType,
				SearchDataType.integerMapType,
				SearchDataType.stringMapType
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType String
		{
			[HideFromJava]
			get
			{
				return SearchDataType.stringType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType Integer
		{
			[HideFromJava]
			get
			{
				return SearchDataType.integerType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType Long
		{
			[HideFromJava]
			get
			{
				return SearchDataType.longType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType ID
		{
			[HideFromJava]
			get
			{
				return SearchDataType.idType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType IntegerMap
		{
			[HideFromJava]
			get
			{
				return SearchDataType.integerMapType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SearchDataType StringMap
		{
			[HideFromJava]
			get
			{
				return SearchDataType.stringMapType;
			}
		}

		/// <summary>
		/// Lists the same names in the same order as the constructor calls, so casting a member to
		/// int gives the matching constant's ordinal, e.g. ID is 3.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			String,
			Integer,
			Long,
			ID,
			IntegerMap,
			StringMap
		}
	}
}
