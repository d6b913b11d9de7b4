/*
 * Records the outcome of a check as one of five States, plus an optional payload describing the
 * problem. The constructor fixes both values, the getters expose them, and hasState tests the
 * stored state against a list of accepted states. States follows the Java enum pattern: a static
 * constructor builds the five shared instances in order, and callers reach them through the
 * upper-case properties, values or valueOf. Because each constant is a single shared object, the
 * class compares states by reference.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Security.Policy;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class Validity : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Never null when set by the public constructor, which refuses a null state.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Validity.States state;

		// Optional detail for the state, of any type; null is accepted and handed back unchanged
		// by getErrorData.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private object errorData;

		[LineNumberTable(new byte[]
		{
			159,
			137,
			130,
			105,
			100,
			145,
			104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Validity(Validity.States state, object data)
		{
			// Only the state is checked; data may be null.
			if (state == null)
			{
				throw new java.lang.IllegalArgumentException("Argument state is null.");
			}
			this.state = state;
			this.errorData = data;
		}

		[LineNumberTable(36)]
		public virtual Validity.States getState()
		{
			return this.state;
		}

		[LineNumberTable(45)]
		public virtual object getErrorData()
		{
			return this.errorData;
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			104,
			131,
			112,
			106,
			3,
			231,
			69
		})]
		public virtual bool hasState(params Validity.States[] allowedStates)
		{
			bool result;
			// A null or empty list means no state is accepted, so the result is false and no
			// exception is thrown.
			if (allowedStates == null || allowedStates.Length == 0)
			{
				result = false;
			}
			else
			{
				Validity.States[] array = allowedStates;
				int num = array.Length;
				int i = 0;
				// A linear scan by reference that returns at the first match, so duplicates in the
				// list are harmless. Example: with state ERROR and the list (WARNING, ERROR), the
				// second entry matches and the result is true.
				while (i < num)
				{
					Validity.States o = array[i];
					if (o == this.state)
					{
						result = true;
						return result;
					}
					i++;
				}
				result = false;
			}
			return result;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Passes field writing to the runtime's Serialization helper; the explicit interface
			// method below forwards here so a subclass can override this one.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected Validity(SerializationInfo info, StreamingContext context)
		{
			// Restores the fields through the same helper. This path does not pass through the
			// public constructor, so its null check on state does not run.
			Serialization.readObject(this, info);
		}

		[SignatureAttribute("Ljava/lang/Enum<Lcom/solrivik/report/Validity$States;>;")]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Serializable]
		[InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public sealed class States : java.lang.Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Validity.States ValidState;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Validity.States WarningState;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Validity.States ErrorState;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Validity.States DependingErrorState;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Validity.States UnknownState;

			/// <summary>
			/// Holds the constants in declaration order, where each index equals the constant's
			/// ordinal; callers only ever receive copies of it.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Validity.States[] allStates;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Validity.States VALID
			{
				[HideFromJava]
				get
				{
					return Validity.States.ValidState;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Validity.States WARNING
			{
				[HideFromJava]
				get
				{
					return Validity.States.WarningState;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Validity.States ERROR
			{
				[HideFromJava]
				get
				{
					return Validity.States.ErrorState;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Validity.States DEPENDING_ERROR
			{
				[HideFromJava]
				get
				{
					return Validity.States.DependingErrorState;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Validity.States UNKNOWN
			{
				[HideFromJava]
				get
				{
					return Validity.States.UnknownState;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitializeStatics()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(69)]
			public static Validity.States[] values()
			{
				// Returns a fresh copy on each call, so a caller that changes the returned array
				// cannot alter the shared list.
				return (Validity.States[])Validity.States.allStates.Clone();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(69)]
			[SignatureAttribute("()V")]
			private States(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(69)]
			public static Validity.States valueOf(string name)
			{
				// Looks the name up through java.lang.Enum.valueOf, which needs an exact constant
				// name such as "DEPENDING_ERROR" and throws for a name that matches no constant.
				return (Validity.States)java.lang.Enum.valueOf(ClassLiteral<Validity.States>.Value, name);
			}

			[LineNumberTable(new byte[]
			{
				159,
				125,
				162,
				145,
				145,
				145,
				145,
				241,
				54
			})]
			static States()
			{
				// Each name and ordinal pair fixes name() and ordinal(). The order here, from 0
				// for VALID to 4 for UNKNOWN, also sets the order of values() and matches the
				// order of __Enum.
				Validity.States.ValidState = new Validity.States("VALID", 0);
				Validity.States.WarningState = new Validity.States("WARNING", 1);
				Validity.States.ErrorState = new Validity.States("ERROR", 2);
				Validity.States.DependingErrorState = new Validity.States("DEPENDING_ERROR", 3);
				Validity.States.UnknownState = new Validity.States("UNKNOWN", 4);
				Validity.States.allStates = new Validity.States[]
				{
					Validity.States.ValidState,
					Validity.States.WarningState,
					Validity.States.ErrorState,
					Validity.States.DependingErrorState,
					Validity.States.UnknownState
				};
			}

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				VALID,
				WARNING,
				ERROR,
				DEPENDING_ERROR,
				UNKNOWN
			}
		}
	}
}
