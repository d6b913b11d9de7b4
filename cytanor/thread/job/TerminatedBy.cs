/*
 * Pairs a job-end reason (client, admin or timeout) with the login ID captured when the record is
 * made. The three public factories each pick a TYPE constant and hand it to the private create,
 * which reads the current login and builds the record. Since the constructor is private, outside
 * code gets instances only through those factories. Both fields are set once and have no setters.
 * equals and hashCode use both fields, so two records with the same reason and login ID compare
 * equal even when built at different times.
 */
using cytanor.authentication;

using IKVM.Attributes;

using java.lang;

namespace cytanor.thread.job
{
	/// <summary>
	/// Records why a job ended and which login was current on the thread that built this record.
	/// </summary>
	[SourceFile("SourceFile")]
	public class TerminatedBy : Object
	{
		/// <summary>
		/// The three reasons get ordinals 0 to 2 in declaration order (CLIENT, ADMIN, TIMEOUT).
		/// Code that stores or compares ordinals depends on that order staying fixed.
		/// </summary>
		[Signature("Ljava/lang/Enum<Lcom/solrivik/thread/job/TerminatedBy$TYPE;>;"), InnerClass(null, Modifiers.Public | Modifiers.Final | Modifiers.Static | Modifiers.Enum), Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), System.Serializable]
		public sealed class TYPE : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TerminatedBy.TYPE client;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TerminatedBy.TYPE admin;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static TerminatedBy.TYPE timeout;

			/// <summary>
			/// values() hands out clones of this array, so no caller can reorder or overwrite the
			/// constants seen by others.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static TerminatedBy.TYPE[] allValues;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(16)]
			public static TerminatedBy.TYPE[] values()
			{
				return (TerminatedBy.TYPE[])TerminatedBy.TYPE.allValues.Clone();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(16)]
			public static TerminatedBy.TYPE valueOf(string name)
			{
				// Looks a constant up by its exact name, so "ADMIN" yields admin. As with any Java
				// enum, an unknown name throws IllegalArgumentException rather than returning
				// null.
				return (TerminatedBy.TYPE)Enum.valueOf(ikvm.@internal.ClassLiteral<TerminatedBy.TYPE>.Value, name);
			}

			/// <summary>
			/// Only the static initializer calls this, so there is exactly one instance per
			/// constant. That is why references can be compared directly.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(16), Signature("()V")]
			private TYPE(string str, int i) : base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TerminatedBy.TYPE CLIENT
			{
				get
				{
					return TerminatedBy.TYPE.client;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TerminatedBy.TYPE ADMIN
			{
				get
				{
					return TerminatedBy.TYPE.admin;
				}
			}

			[HideFromJava, Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static TerminatedBy.TYPE TIMEOUT
			{
				get
				{
					return TerminatedBy.TYPE.timeout;
				}
			}

			[System.Serializable, HideFromJava]
			public enum __Enum
			{
				CLIENT,
				ADMIN,
				TIMEOUT
			}

			[LineNumberTable(new byte[]
			{
				159,
				137,
				66,
				241,
				69,
				241,
				69,
				241,
				50
			})]
			static TYPE()
			{
				// The ordinals follow declaration order, 0 to 2, and allValues must list the
				// constants in that same order.
				TerminatedBy.TYPE.client = new TerminatedBy.TYPE("CLIENT", 0);
				TerminatedBy.TYPE.admin = new TerminatedBy.TYPE("ADMIN", 1);
				TerminatedBy.TYPE.timeout = new TerminatedBy.TYPE("TIMEOUT", 2);
				TerminatedBy.TYPE.allValues = new TerminatedBy.TYPE[]
				{
					TerminatedBy.TYPE.client,
					TerminatedBy.TYPE.admin,
					TerminatedBy.TYPE.timeout
				};
			}
		}

		/// <summary>
		/// May be null when the thread had no current login.
		/// </summary>
		private string username;

		/// <summary>
		/// Holds one of the three TYPE constants when built through a factory. equals and hashCode
		/// still allow for null here.
		/// </summary>
		private TerminatedBy.TYPE type;

		/// <summary>
		/// The three factories differ only in the constant they pass to create, so a new reason
		/// needs a TYPE constant plus a factory that follows the same pattern.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			127,
			130,
			103
		})]
		public static TerminatedBy byAdmin()
		{
			TerminatedBy.TYPE tbtype = TerminatedBy.TYPE.admin;
			return TerminatedBy.create(tbtype);
		}

		[LineNumberTable(102)]
		public virtual TerminatedBy.TYPE getType()
		{
			return this.type;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			125,
			162,
			103
		})]
		public static TerminatedBy byTimeout()
		{
			TerminatedBy.TYPE tbtype = TerminatedBy.TYPE.timeout;
			return TerminatedBy.create(tbtype);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			129,
			98,
			103
		})]
		public static TerminatedBy byClient()
		{
			TerminatedBy.TYPE tbtype = TerminatedBy.TYPE.client;
			return TerminatedBy.create(tbtype);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			105,
			104,
			104
		})]
		private TerminatedBy(string username, TerminatedBy.TYPE type)
		{
			// Both fields are assigned only here and never changed afterwards. That keeps hashCode
			// stable while a record sits in a hash-based collection.
			this.username = username;
			this.type = type;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			99,
			103,
			100,
			136
		})]
		private static TerminatedBy create(TerminatedBy.TYPE tbtype)
		{
			// The username is taken from the thread that calls the factory method, not from the
			// job's thread. Build the record where the request arrives.
			string text = null;
			LoginProcessor current = LoginProcessor.getCurrent();
			if (current != null)
			{
				// Whatever getLoginID returns is stored as is, with no check. So username reflects
				// the login at creation time, not at the time of any later read.
				text = current.getLoginID();
			}
			return new TerminatedBy(text, tbtype);
		}

		[LineNumberTable(94)]
		public virtual string getUsername()
		{
			return this.username;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			115,
			130,
			100,
			99,
			125,
			125
		})]
		public override int hashCode()
		{
			// Standard 31-based combination, with a null field counting as 0. For example, with
			// both fields null the result is 31 * (31 * 1 + 0) + 0 = 961.
			int num2 = 1;
			// With type set and username null, the result is 31 * (31 + type.hashCode()). The
			// enum's hash is the Java default, so it may differ between runs and should not be
			// persisted.
			int num3 = 31 * num2 + ((this.type != null) ? this.type.hashCode() : 0);
			return 31 * num3 + ((this.username != null) ? java.lang.String.instancehelper_hashCode(this.username) : 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159,
			112,
			130,
			101,
			131,
			100,
			131,
			111,
			131,
			104,
			111,
			131,
			105,
			105,
			131,
			116,
			131
		})]
		public override bool equals(object obj)
		{
			// Equal only for the exact same runtime class with the same type and username. Two
			// null usernames count as equal.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// This compares exact classes rather than using a type test, so a subclass instance
			// never equals a base instance.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			TerminatedBy terminatedBy2 = (TerminatedBy)obj;
			// Identity comparison is enough because each constant exists as a single instance.
			if (this.type != terminatedBy2.type)
			{
				return false;
			}
			// A null username is handled on its own branch, since calling equals on it would fail.
			// The else branch relies on String.equals returning false for a null argument.
			if (this.username == null)
			{
				if (terminatedBy2.username != null)
				{
					return false;
				}
			}
			else if (!java.lang.String.instancehelper_equals(this.username, terminatedBy2.username))
			{
				return false;
			}
			return true;
		}
	}
}
