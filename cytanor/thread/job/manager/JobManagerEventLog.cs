/*
 * Defines six job-manager event kinds as Java-style enum constants, each able to write an entry to
 * one shared event log. The static constructor creates the constants in ordinal order, then fills
 * the array that values() copies, and registers the shared log under "jobmanager" last. Calling
 * log on a constant gathers the job's user account, id and job name when a job is given. It then
 * builds a localized message keyed by the constant's name and hands everything to the shared log.
 * The nested __Enum mirrors the same names and ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime;
using IKVM.Attributes;
using cytanor.id;
using cytanor.logging;
using cytanor.usersandgroups.api.user;
using java.lang;
using java.util;

namespace cytanor.thread.job.manager
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lcom/solrivik/thread/job/manager/JobManagerEventLog;>;")]
	[SourceFile("SourceFile")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class JobManagerEventLog : java.lang.Enum
	{
		/// <summary>
		/// Shared by every constant; the static constructor assigns it only after all constants
		/// exist, so it is null until static initialization has finished.
		/// </summary>
		[Signature("Lcom/solrivik/logging/EventLog<Lcom/solrivik/thread/job/manager/JobManagerEventLog;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static EventLog eventLog;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog jobQueued;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog jobStart;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog jobFailed;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog jobPaused;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog jobFinished;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static JobManagerEventLog memoryExceeded;

		/// <summary>
		/// Backing array for values(); its order matches the ordinals 0 to 5.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static JobManagerEventLog[] allValues;

		/// <summary>
		/// Read-only accessors that return the internal constant fields unchanged.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog JobQueued
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.jobQueued;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog JobStart
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.jobStart;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog JobFailed
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.jobFailed;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog JobPaused
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.jobPaused;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog JobFinished
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.jobFinished;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static JobManagerEventLog MemoryExceeded
		{
			[HideFromJava]
			get
			{
				return JobManagerEventLog.memoryExceeded;
			}
		}

		/// <summary>
		/// Has no body; calling it only ensures the static constructor has run before the type is
		/// used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void staticInit()
		{
		}

		/// <summary>
		/// When managedJob is null, the account, id and job name are all passed to the log as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 100, 104, 115, 104, 109,
			99, 99, 99, 131, 127, 19, 127, 1
		})]
		public void log([DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] ManageableJob managedJob, params object[] @params)
		{
			GUID userId;
			UserAccount userAccount;
			string uuid;
			string jobName;
			if (managedJob != null)
			{
				userId = managedJob.userAccountID();
				// The account is looked up only when the job carries a user id; a job without one
				// is logged with a null account.
				userAccount = ((userId != null) ? UserManager.getRecoveryEnabledInstance().getUserAccount(userId) : null);
				uuid = managedJob.uuid();
				jobName = managedJob.job().name();
			}
			else
			{
				userAccount = null;
				uuid = null;
				jobName = null;
			}
			// The key is "eventlog." plus the constant's name; for example, JobFailed.log(job, x)
			// looks up "eventlog.JobFailed" in the default locale and passes x along as the
			// message arguments.
			string msg = SystemEventLog.MSG.getMsg(Locale.getDefault(), "eventlog." + this.name(), @params);
			// The constant itself is passed as the event kind, the fourth argument is always null,
			// and uuid and jobName go in the trailing array in that order.
			JobManagerEventLog.eventLog.log(this, userAccount, msg, null, new object[]
			{
				uuid,
				jobName
			});
		}

		/// <summary>
		/// The name and ordinal go to java.lang.Enum; the static constructor below is the only
		/// caller shown.
		/// </summary>
		[Signature("()V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		private JobManagerEventLog(string str, int i) : base(str, i)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		public static JobManagerEventLog[] values()
		{
			// Returns a copy, so callers cannot reorder or replace entries in the shared array.
			return (JobManagerEventLog[])JobManagerEventLog.allValues.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(16)]
		public static JobManagerEventLog valueOf(string name)
		{
			// Matches the exact constant name, such as "JobStart"; java.lang.Enum.valueOf throws
			// IllegalArgumentException for an unknown name.
			return (JobManagerEventLog)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<JobManagerEventLog>.Value, name);
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 98, 113, 113, 113, 113, 113,
			241, 58, 255, 29, 73
		})]
		static JobManagerEventLog()
		{
			// These ordinals must stay equal to the matching __Enum values below.
			JobManagerEventLog.jobQueued = new JobManagerEventLog("JobQueued", 0);
			JobManagerEventLog.jobStart = new JobManagerEventLog("JobStart", 1);
			JobManagerEventLog.jobFailed = new JobManagerEventLog("JobFailed", 2);
			JobManagerEventLog.jobPaused = new JobManagerEventLog("JobPaused", 3);
			JobManagerEventLog.jobFinished = new JobManagerEventLog("JobFinished", 4);
			JobManagerEventLog.memoryExceeded = new JobManagerEventLog("MemoryExceeded", 5);
			JobManagerEventLog.allValues = new JobManagerEventLog[]
			{
				JobManagerEventLog.jobQueued,
				JobManagerEventLog.jobStart,
				JobManagerEventLog.jobFailed,
				JobManagerEventLog.jobPaused,
				JobManagerEventLog.jobFinished,
				JobManagerEventLog.memoryExceeded
			};
			// Registered after the constants, so no constant can log before this assignment.
			JobManagerEventLog.eventLog = EventLog.register("jobmanager");
		}

		/// <summary>
		/// .NET enum mirroring the constants: JobQueued is 0 and the rest count up to
		/// MemoryExceeded = 5.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			JobQueued = 0,
			JobStart,
			JobFailed,
			JobPaused,
			JobFinished,
			MemoryExceeded = 5
		}
	}
}
