/*
 * Defines one line of takeout data: a label, an array of values, a type tag and a priority. The
 * nested TakeoutDataType is a Java-style enum class with five constants, text, zip, image, url and
 * tableheader, created in that order by its static constructor. Each constant sits in an internal
 * static field and is exposed to C# callers through a read-only static property of the same name;
 * values and valueOf give the usual enum lookups.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using InnerClassAttribute = IKVM.Attributes.InnerClassAttribute;

namespace cytanor.usersandgroups.api.takeout
{
	[SourceFile("SourceFile")]
	public interface TakeoutDataEntry
	{
		string getLabel();

		object[] getData();

		TakeoutDataEntry.TakeoutDataType getType();

		int getPriority();

		[Signature("Ljava/lang/Enum<Lcom/solrivik/usersandgroups/api/takeout/TakeoutDataEntry$TakeoutDataType;>;")]
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
		public sealed class TakeoutDataType : global::java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static TakeoutDataEntry.TakeoutDataType textValue;

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static TakeoutDataEntry.TakeoutDataType zipValue;

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static TakeoutDataEntry.TakeoutDataType imageValue;

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static TakeoutDataEntry.TakeoutDataType urlValue;

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			internal static TakeoutDataEntry.TakeoutDataType tableheaderValue;

			/// <summary>
			/// Constants in declaration order, shared by the class; values hands out copies so this
			/// array itself is never exposed.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
			private static TakeoutDataEntry.TakeoutDataType[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void __clinit__()
			{
			}

			[LineNumberTable(11)]
			[Signature("()V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private TakeoutDataType(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(11)]
			public static TakeoutDataEntry.TakeoutDataType[] values()
			{
				// Clone makes a new array on each call, so a caller reordering or overwriting the
				// result leaves allValues unchanged.
				return (TakeoutDataEntry.TakeoutDataType[])TakeoutDataEntry.TakeoutDataType.allValues.Clone();
			}

			[LineNumberTable(11)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static TakeoutDataEntry.TakeoutDataType valueOf(string name)
			{
				// Looks a constant up by its exact name, such as "url"; java.lang.Enum.valueOf
				// throws IllegalArgumentException for a name that matches no constant and
				// NullPointerException for null.
				return (TakeoutDataEntry.TakeoutDataType)(object)global::java.lang.Enum.valueOf(ClassLiteral<TakeoutDataEntry.TakeoutDataType>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159,
				139,
				66,
				63,
				50
			})]
			static TakeoutDataType()
			{
				// Ordinals follow creation order: text 0, zip 1, image 2, url 3, tableheader 4,
				// and allValues repeats that order.
				TakeoutDataEntry.TakeoutDataType.textValue = new TakeoutDataEntry.TakeoutDataType("text", 0);
				TakeoutDataEntry.TakeoutDataType.zipValue = new TakeoutDataEntry.TakeoutDataType("zip", 1);
				TakeoutDataEntry.TakeoutDataType.imageValue = new TakeoutDataEntry.TakeoutDataType("image", 2);
				TakeoutDataEntry.TakeoutDataType.urlValue = new TakeoutDataEntry.TakeoutDataType("url", 3);
				TakeoutDataEntry.TakeoutDataType.tableheaderValue = new TakeoutDataEntry.TakeoutDataType("tableheader", 4);
				TakeoutDataEntry.TakeoutDataType.allValues = new TakeoutDataEntry.TakeoutDataType[]
				{
					TakeoutDataEntry.TakeoutDataType.textValue,
					TakeoutDataEntry.TakeoutDataType.zipValue,
					TakeoutDataEntry.TakeoutDataType.imageValue,
					TakeoutDataEntry.TakeoutDataType.urlValue,
					TakeoutDataEntry.TakeoutDataType.tableheaderValue
				};
			}

			/// <summary>
			/// These properties are the public way to reach the constants, since their backing
			/// fields are internal.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static TakeoutDataEntry.TakeoutDataType text
			{
				[HideFromJava]
				get
				{
					return TakeoutDataEntry.TakeoutDataType.textValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static TakeoutDataEntry.TakeoutDataType zip
			{
				[HideFromJava]
				get
				{
					return TakeoutDataEntry.TakeoutDataType.zipValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static TakeoutDataEntry.TakeoutDataType image
			{
				[HideFromJava]
				get
				{
					return TakeoutDataEntry.TakeoutDataType.imageValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static TakeoutDataEntry.TakeoutDataType url
			{
				[HideFromJava]
				get
				{
					return TakeoutDataEntry.TakeoutDataType.urlValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
			public static TakeoutDataEntry.TakeoutDataType tableheader
			{
				[HideFromJava]
				get
				{
					return TakeoutDataEntry.TakeoutDataType.tableheaderValue;
				}
			}

			/// <summary>
			/// Lists the same five names in ordinal order, so (int)__Enum.url is 3, the same as the
			/// url constant's ordinal.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				text,
				zip,
				image,
				url,
				tableheader
			}
		}
	}
}
