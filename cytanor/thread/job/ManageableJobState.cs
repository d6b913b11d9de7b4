/*
 * Defines ten job states as a Java-style enum whose instances carry a name and an ordinal from 0
 * to 9. The static constructor builds each instance once and records all of them, in ordinal
 * order, in a private array. values hands out copies of that array, valueOf maps a constant name
 * back to its instance, and public upper-case properties expose each instance. The nested __Enum
 * repeats the same names with the same numbers as a plain integer enum.
 */
using System;

namespace cytanor.thread.job
{
	/// <summary>
	/// Instances are compared by identity and ordered by ordinal through the Enum base, so READY
	/// (0) sorts before FAILED (9).
	/// </summary>
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/thread/job/ManageableJobState;>;")]
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class ManageableJobState : global::java.lang.Enum
	{
		/// <summary>
		/// These fields hold the instances; the static constructor assigns each exactly once and
		/// the upper-case properties below return them.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState ready;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState starting;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState started;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState waiting;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState pausing;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState paused;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState terminating;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState terminated;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState finished;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::cytanor.thread.job.ManageableJobState failed;
		/// <summary>
		/// Master list of all instances in ordinal order; it stays private so callers cannot
		/// reorder or overwrite it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::cytanor.thread.job.ManageableJobState[] valuesArray;
		/// <summary>
		/// Returns a fresh shallow clone on every call, so a caller may sort the result or null out
		/// entries without affecting later calls; the instances inside are shared.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		public static global::cytanor.thread.job.ManageableJobState[] values()
		{
			return (global::cytanor.thread.job.ManageableJobState[])valuesArray.Clone();
		}
		
		/// <summary>
		/// Private, and called only from the static constructor, so the ten static instances are
		/// the whole set; the name and ordinal go to the Enum base, which serves them through
		/// name() and ordinal().
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(17)]
		private ManageableJobState(string str, int i) : base(str, i)
		{
			global::System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Matches the exact name given to the constructor, which is upper-case: valueOf("PAUSED")
		/// returns PAUSED, while valueOf("paused") fails because the Enum base throws
		/// IllegalArgumentException for an unknown name.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		public static global::cytanor.thread.job.ManageableJobState valueOf(string name)
		{
			return (global::cytanor.thread.job.ManageableJobState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::cytanor.thread.job.ManageableJobState>.Value, name);
		}
		
		/// <summary>
		/// Each instance must exist before valuesArray is built, or the array would hold nulls; the
		/// second constructor argument sets the ordinal, which matches both the array position and
		/// the __Enum number.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 98, 241, 69, 209, 241, 71, 241, 69, 241, 69, 241, 70, 241, 69, 
		209, 241, 69, 242, 14 })]
		static ManageableJobState()
		{
			{
				global::cytanor.thread.job.ManageableJobState.ready = new global::cytanor.thread.job.ManageableJobState("READY", 0);
				global::cytanor.thread.job.ManageableJobState.starting = new global::cytanor.thread.job.ManageableJobState("STARTING", 1);
				global::cytanor.thread.job.ManageableJobState.started = new global::cytanor.thread.job.ManageableJobState("STARTED", 2);
				global::cytanor.thread.job.ManageableJobState.waiting = new global::cytanor.thread.job.ManageableJobState("WAITING", 3);
				global::cytanor.thread.job.ManageableJobState.pausing = new global::cytanor.thread.job.ManageableJobState("PAUSING", 4);
				global::cytanor.thread.job.ManageableJobState.paused = new global::cytanor.thread.job.ManageableJobState("PAUSED", 5);
				global::cytanor.thread.job.ManageableJobState.terminating = new global::cytanor.thread.job.ManageableJobState("TERMINATING", 6);
				global::cytanor.thread.job.ManageableJobState.terminated = new global::cytanor.thread.job.ManageableJobState("TERMINATED", 7);
				global::cytanor.thread.job.ManageableJobState.finished = new global::cytanor.thread.job.ManageableJobState("FINISHED", 8);
				global::cytanor.thread.job.ManageableJobState.failed = new global::cytanor.thread.job.ManageableJobState("FAILED", 9);
				// Listed in ordinal order, so valuesArray[i].ordinal() equals i; for example index
				// 5 is PAUSED and index 9 is FAILED.
				global::cytanor.thread.job.ManageableJobState.valuesArray = new global::cytanor.thread.job.ManageableJobState[]{global::cytanor.thread.job.ManageableJobState.ready, global::cytanor.thread.job.ManageableJobState.starting, global::cytanor.thread.job.ManageableJobState.started, global::cytanor.thread.job.ManageableJobState.waiting, global::cytanor.thread.job.ManageableJobState.pausing, global::cytanor.thread.job.ManageableJobState.paused, global::cytanor.thread.job.ManageableJobState.terminating, global::cytanor.thread.job.ManageableJobState.terminated, global::cytanor.thread.job.ManageableJobState.finished, global::cytanor.thread.job.ManageableJobState.failed};
			}
		}
		
		/// <summary>
		/// The properties give the instances their public upper-case names while the backing fields
		/// stay internal.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState READY { [global::IKVM.Attributes.HideFromJava] get { return ready; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState STARTING { [global::IKVM.Attributes.HideFromJava] get { return starting; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState STARTED { [global::IKVM.Attributes.HideFromJava] get { return started; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState WAITING { [global::IKVM.Attributes.HideFromJava] get { return waiting; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState PAUSING { [global::IKVM.Attributes.HideFromJava] get { return pausing; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState PAUSED { [global::IKVM.Attributes.HideFromJava] get { return paused; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState TERMINATING { [global::IKVM.Attributes.HideFromJava] get { return terminating; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState TERMINATED { [global::IKVM.Attributes.HideFromJava] get { return terminated; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState FINISHED { [global::IKVM.Attributes.HideFromJava] get { return finished; } }

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::cytanor.thread.job.ManageableJobState FAILED { [global::IKVM.Attributes.HideFromJava] get { return failed; } }

		/// <summary>
		/// Integer mirror of the instances: each member has the same name and the same number as
		/// the matching ordinal, for example TERMINATED = 7. A new state has to be added here and
		/// in the static constructor at the same position to keep the numbers matched.
		/// </summary>
		[Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// READY has the smallest number, 0, matching its place first in valuesArray.
			/// </summary>
			READY = 0,
			STARTING = 1,
			STARTED = 2,
			WAITING = 3,
			PAUSING = 4,
			PAUSED = 5,
			TERMINATING = 6,
			TERMINATED = 7,
			FINISHED = 8,
			/// <summary>
			/// FAILED has the largest number, 9, matching its place last in valuesArray.
			/// </summary>
			FAILED = 9,
		}
	}
}
