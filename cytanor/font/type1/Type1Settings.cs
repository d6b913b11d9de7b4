/*
 * Holds process-wide static settings: an Enabled flag and a CurrentStrength choice among three
 * CacheStrength constants. The static constructor sets these to true and Strong. Both fields are
 * public and mutable, so any caller can change them at any time. IsStrong and IsModerate test
 * CurrentStrength against the constants. CacheStrength is a Java-style enum with three single
 * instances built once in its static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.font.type1
{
	[SourceFile("SourceFile")]
	public class Type1Settings : object
	{
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/font/type1/b$a;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class CacheStrength : java.lang.Enum
		{
			/// <summary>
			/// The numbers 0–2 match the ordinals given to the three instances in the static
			/// constructor below.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				Weak = 0,
				Moderate = 1,
				Strong = 2
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CacheStrength Weak;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CacheStrength Moderate;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static CacheStrength Strong;

			/// <summary>
			/// Holds the constants in ordinal order. It stays private and is copied in values(), so
			/// callers cannot reorder or replace its entries.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static CacheStrength[] allValues;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CacheStrength WeakInstance
			{
				[HideFromJava]
				get
				{
					return Weak;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CacheStrength ModerateInstance
			{
				[HideFromJava]
				get
				{
					return Moderate;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static CacheStrength StrongInstance
			{
				[HideFromJava]
				get
				{
					return Strong;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("()V")]
			[LineNumberTable(36)]
			private CacheStrength(string str, int i)
				: base(str, i)
			{
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeEnum()
			{
			}

			[LineNumberTable(new byte[] { 159, 133, 98, 63, 18 })]
			static CacheStrength()
			{
				// valueOf matches these upper-case names exactly. "STRONG" resolves, but "Strong"
				// or "StrongInstance" does not, and java.lang.Enum.valueOf throws for unknown
				// names.
				Weak = new CacheStrength("WEAK", 0);
				Moderate = new CacheStrength("MODERATE", 1);
				Strong = new CacheStrength("STRONG", 2);
				allValues = new CacheStrength[3] { Weak, Moderate, Strong };
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CacheStrength[] values()
			{
				// A new array is returned on each call, so writing to it leaves allValues
				// unchanged.
				return (CacheStrength[])allValues.Clone();
			}

			[LineNumberTable(36)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static CacheStrength valueOf(string name)
			{
				return (CacheStrength)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CacheStrength>.Value, name);
			}
		}

		public static bool Enabled;

		/// <summary>
		/// If this is set to Weak or null, both IsStrong and IsModerate return false.
		/// </summary>
		public static CacheStrength CurrentStrength;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(113)]
		public static bool IsStrong()
		{
			// A reference comparison is enough here, because each constant exists as exactly one
			// instance created in CacheStrength's static constructor.
			return CurrentStrength == CacheStrength.Strong;
		}

		[LineNumberTable(122)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsModerate()
		{
			return CurrentStrength == CacheStrength.Moderate;
		}

		[LineNumberTable(new byte[] { 159, 135, 98, 231, 75 })]
		static Type1Settings()
		{
			Enabled = true;
			CurrentStrength = CacheStrength.Strong;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(106)]
		internal Type1Settings()
			: base()
		{
			GC.KeepAlive(this);
		}
	}
}
