/*
 * Holds the fixed set of mail authentication choices as a Java-style enum of four constants, each
 * carrying an integer id besides its name and ordinal. The static constructor builds the instances
 * once. It stores them in named fields, exposed through read-only properties, and in a hidden
 * ordered array. values() hands out copies of that array, fromID searches such a copy to turn a
 * stored number back into a constant, and valueOf resolves by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace cytanor.mail
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/mail/MailAuthenticationMethod;>;")]
	[Serializable]
	[Modifiers(Modifiers.Public | Modifiers.Super | Modifiers.Enum | Modifiers.Final)]
	public sealed class MailAuthenticationMethod : java.lang.Enum
	{
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			NONE = 0,
			SMTP = 1,
			POP3 = 2,
			POP3_AND_SMTP = 3
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailAuthenticationMethod noneValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailAuthenticationMethod smtpValue;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailAuthenticationMethod pop3Value;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MailAuthenticationMethod pop3AndSmtpValue;

		/// <summary>
		/// Numeric id used by fromID. It is set once in the constructor and here equals the
		/// ordinal, but lookup compares this field, not the ordinal.
		/// </summary>
		private int id;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static MailAuthenticationMethod[] allValues;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailAuthenticationMethod NONE
		{
			[HideFromJava]
			get
			{
				return noneValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailAuthenticationMethod SMTP
		{
			[HideFromJava]
			get
			{
				return smtpValue;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailAuthenticationMethod POP3
		{
			[HideFromJava]
			get
			{
				return pop3Value;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MailAuthenticationMethod POP3_AND_SMTP
		{
			[HideFromJava]
			get
			{
				return pop3AndSmtpValue;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 116, 106, 3,
			231, 69
		})]
		public static MailAuthenticationMethod fromID(int id)
		{
			// Linear scan of a fresh copy. The ids are distinct, so the first match is the only
			// one. Example: fromID(2) returns POP3, and fromID(3) returns POP3_AND_SMTP.
			MailAuthenticationMethod[] methods = values();
			for (int i = 0; i < methods.Length; i++)
			{
				MailAuthenticationMethod method = methods[i];
				if (method.id == id)
				{
					return method;
				}
			}
			// Any id outside 0 to 3, such as -1 or 4, ends here with an IllegalArgumentException
			// whose message begins with that id.
			throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(id).append(" is not a valid ID for a MailAuthenticationmethod!").toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 66, 107, 104 })]
		[Signature("(I)V")]
		private MailAuthenticationMethod(string name, int ordinal, int id) : base(name, ordinal)
		{
			this.id = id;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(7)]
		public static MailAuthenticationMethod[] values()
		{
			// Cloning keeps callers from reordering or replacing entries in the shared array that
			// fromID relies on.
			return (MailAuthenticationMethod[])allValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(7)]
		public static MailAuthenticationMethod valueOf(string name)
		{
			// Needs the exact constant name, such as "POP3_AND_SMTP"; unknown names throw.
			return (MailAuthenticationMethod)java.lang.Enum.valueOf(ClassLiteral<MailAuthenticationMethod>.Value, name);
		}

		[LineNumberTable(new byte[] { 159, 140, 66, 63, 38 })]
		static MailAuthenticationMethod()
		{
			noneValue = new MailAuthenticationMethod("NONE", 0, 0);
			smtpValue = new MailAuthenticationMethod("SMTP", 1, 1);
			pop3Value = new MailAuthenticationMethod("POP3", 2, 2);
			pop3AndSmtpValue = new MailAuthenticationMethod("POP3_AND_SMTP", 3, 3);
			// Array order must follow the ordinals given above, since values() and fromID expose
			// this order.
			allValues = new MailAuthenticationMethod[] { noneValue, smtpValue, pop3Value, pop3AndSmtpValue };
		}
	}
}
