/*
 * Holds one search suggestion: a display name, one of three kinds, and a string key built from
 * both in the constructor. The fields are set only there, and only the key and the kind decide
 * equality, hash code and sort order, while the display name is kept for showing. The nested kind
 * type follows the Java enum pattern, with its three instances made once in its static constructor
 * in a fixed order that sorting relies on. The Java-style and the .NET comparison entry points
 * both end in the typed compareTo.
 */
using ikvm.extensions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.i18n;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.search
{
	[Signature("Ljava/lang/Object;Lcom/solrivik/lib/i18n/DisplayableKey<Ljava/lang/String;>;Ljava/lang/Comparable<Lcom/solrivik/search/SuggestedValue;>;")]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.lib.i18n.DisplayableKey", "java.lang.Comparable" })]
	public class SuggestedValue : java.lang.Object, DisplayableKey, Comparable
	{
		[InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum)]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/search/SuggestedValue$SuggestedValueType;>;")]
		[Serializable]
		public sealed class SuggestedValueType : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SuggestedValueType fieldValueType;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SuggestedValueType fieldType;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static SuggestedValueType valueType;

			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static SuggestedValueType[] allValues;

			[Signature("()V")]
			[LineNumberTable(19)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SuggestedValueType(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[LineNumberTable(19)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static SuggestedValueType[] values()
			{
				// Returns a fresh copy on each call, so a caller that writes into the array cannot
				// change the stored one.
				return (SuggestedValueType[])allValues.Clone();
			}

			[LineNumberTable(19)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static SuggestedValueType valueOf(string name)
			{
				// Matches the constant names given in the static constructor, such as "FIELD". A
				// name with no match makes Enum.valueOf throw an IllegalArgumentException.
				return (SuggestedValueType)java.lang.Enum.valueOf(ClassLiteral<SuggestedValueType>.Value, name);
			}

			[LineNumberTable(new byte[] { 159, 137, 98, 145, 145, 241, 58 })]
			static SuggestedValueType()
			{
				// The ordinals 0, 1 and 2 given here are what compareTo on the outer type sorts
				// by, so changing this order changes how suggestions sort.
				fieldValueType = new SuggestedValueType("FIELDVALUE", 0);
				fieldType = new SuggestedValueType("FIELD", 1);
				valueType = new SuggestedValueType("VALUE", 2);
				allValues = new SuggestedValueType[]
				{
					fieldValueType,
					fieldType,
					valueType
				};
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SuggestedValueType FIELDVALUE
			{
				[HideFromJava]
				get
				{
					return SuggestedValueType.fieldValueType;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SuggestedValueType FIELD
			{
				[HideFromJava]
				get
				{
					return SuggestedValueType.fieldType;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static SuggestedValueType VALUE
			{
				[HideFromJava]
				get
				{
					return SuggestedValueType.valueType;
				}
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				/// <summary>
				/// These numbers equal the ordinals passed in the static constructor.
				/// </summary>
				FIELDVALUE = 0,
				FIELD = 1,
				VALUE = 2
			}
		}

		private SuggestedValueType type;

		private string displayName;

		private string key;

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 105, 104, 104, 104, 104, 127, 45
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SuggestedValue(string displayName, SuggestedValueType type)
		{
			// A null argument throws a NullPointerException before any field is assigned, so the
			// key is never built from null.
			Objects.requireNonNull(displayName);
			Objects.requireNonNull(type);
			this.type = type;
			this.displayName = displayName;
			// A FIELD key ends with ':'. The key of FIELDVALUE and VALUE both starts with
			// "value:". Example: display name "Name" gives "field:Name:" or "value:Name".
			key = ((type != SuggestedValueType.FIELD) ? new StringBuilder().append("value:").append(displayName).toString() : new StringBuilder().append("field:").append(displayName).append(':').toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 130, 115, 100, 147 })]
		public virtual int compareTo(SuggestedValue o)
		{
			// Entries are ordered first by type in declaration order (FIELDVALUE, FIELD, VALUE)
			// and then by key, ignoring case. Because of that, two keys that differ only in case
			// compare as 0 but are not equal.
			int result = type.compareTo(o.type);
			if (result == 0)
			{
				// Example: "value:abc" and "value:ABD" of the same type give a negative result,
				// because c sorts before d once case is ignored.
				result = key.compareToIgnoreCase(o.key);
			}
			return result;
		}

		[LineNumberTable(73)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual string getKey()
		{
			return key;
		}

		[LineNumberTable(54)]
		public virtual SuggestedValueType getType()
		{
			return type;
		}

		// The interface version returns the same key string as getKey.
		IComparable DisplayableKey.getKey()
		{
			return getKey();
		}

		[Obsolete]
		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DeprecatedAttribute(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
		public virtual bool isField()
		{
			// This is derived from the key, so it is true only for the FIELD type.
			return key.startsWith("field:");
		}

		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[LineNumberTable(82)]
		public virtual string getDisplayName()
		{
			// Returns the name as given, unlike getKey, which adds a prefix.
			return displayName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 115, 130, 101, 131, 100, 131, 111, 131, 104 })]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// An exact runtime type check, so a subclass instance never equals a base instance.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			SuggestedValue other = (SuggestedValue)obj;
			// A FIELDVALUE and a VALUE with the same display name share the same key, so comparing
			// the type as well keeps them unequal.
			return Objects.equals(type, other.type) && Objects.equals(key, other.key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(102)]
		public override int hashCode()
		{
			// This is consistent with equals, because both use only type and key.
			return type.hashCode() + key.hashCode();
		}

		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Volatile | Modifiers.Synthetic)]
		public virtual int compareTo(object obj)
		{
			// A non-SuggestedValue argument throws an InvalidCastException.
			return compareTo((SuggestedValue)obj);
		}

		int IComparable.CompareTo(object obj)
		{
			// Routes .NET comparisons through the object overload, so the same cast and ordering
			// rules apply.
			return compareTo(obj);
		}
	}
}
