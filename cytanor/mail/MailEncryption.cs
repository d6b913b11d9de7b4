/*
 * Lists the three mail connection encryption modes as a Java-style enum. The static constructor
 * builds the constants once and keeps them in named fields and in a hidden ordered array. Unlike
 * the authentication enum, these constants carry no extra id, so lookup is by name only. valueOf
 * is strict, while valueOfImpl turns unrecognized names into NONE.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.mail
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/mail/MailEncryption;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Enum | Modifiers.Final)]
	public sealed class MailEncryption : java.lang.Enum
	{
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			NONE = 0,
			STARTTLS = 1,
			SSL = 2
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailEncryption noneValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailEncryption startTlsValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailEncryption sslValue;

		/// <summary>
		/// Master array in declaration order. values() returns clones, so it cannot be altered from
		/// outside.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static MailEncryption[] allValues;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailEncryption NONE
		{
			[HideFromJava]
			get
			{
				return noneValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailEncryption STARTTLS
		{
			[HideFromJava]
			get
			{
				return startTlsValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailEncryption SSL
		{
			[HideFromJava]
			get
			{
				return sslValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public static MailEncryption valueOf(string name)
		{
			// Exact, case-sensitive name match delegated to java.lang.Enum; unknown names throw
			// IllegalArgumentException.
			return (MailEncryption)java.lang.Enum.valueOf(ClassLiteral<MailEncryption>.Value, name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 66, 125, 98
		})]
		public static MailEncryption valueOfImpl(string value)
		{
			// Lenient lookup: "SSL" yields SSL, but "ssl" or "TLS" yields NONE instead of failing.
			// Only IllegalArgumentException is caught, so a null value still throws
			// NullPointerException from Enum.valueOf.
			try
			{
				return valueOf(value);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return noneValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		[Signature("()V")]
		private MailEncryption(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public static MailEncryption[] values()
		{
			return (MailEncryption[])allValues.Clone();
		}

		[LineNumberTable(new byte[] { 159, 140, 162, 31, 18 })]
		static MailEncryption()
		{
			noneValue = new MailEncryption("NONE", 0);
			startTlsValue = new MailEncryption("STARTTLS", 1);
			sslValue = new MailEncryption("SSL", 2);
			// Order here must match the ordinals 0, 1 and 2 passed above.
			allValues = new MailEncryption[] { noneValue, startTlsValue, sslValue };
		}
	}
}
