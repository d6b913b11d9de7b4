/*
 * Takes a point-in-time copy of a ManageableJob and stores it as a JSON-tagged, serializable
 * record. The private constructor is reached only through the static from overloads. The
 * one-argument from copies name, state, user, progress, timing, resource figures, client address
 * and type. The two larger overloads call it first, then add either formatted thread stack traces
 * with a waiting-queue position, or the printed trace of a failure. Apart from setProgress, fields
 * are only read back through getters. A small exception type with no message is declared after the
 * class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using cytanor.annotations;
using cytanor.id;
using cytanor.thread.job.manager;
using cytanor.usersandgroups.api.user;

using IKVM.Attributes;

namespace cytanor.thread.job
{
    /// <summary>
    /// Two instances made from the same job at different times can differ. elapsedExecutionTime is
    /// computed against the clock when from runs, and state and progress are read at that moment.
    /// </summary>
    [Serializable]
    [JsonData]
    [Implements(new string[] { "java.io.Serializable" })]
    public class JobInfo : java.lang.Object, java.io.Serializable.__Interface, ISerializable
    {
        // Default for posInWaitingQueue, and the value stored when the caller passes a position
        // below 1.
        public const int NOT_IN_QUEUE = 100000;

        private string name;

        private string type;

        private ManageableJobState state;

        private int progress;

        private long submitDate;

        private long elapsedExecutionTime;

        private GUID userId;

        private string userName;
        private string uuid;

        // Stays null unless the overload taking stack traces built this JobInfo.
        [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
        private java.util.ArrayList stackTraces;

        // Stays null unless the overload taking a failure was given a non-null failure.
        private string failureTrace;

        private long memorySize;

        private long swapSize;

        private long objectHandles;

        private string clientaddress;

        private int posInWaitingQueue;

        // Sets userId to null and posInWaitingQueue to NOT_IN_QUEUE. Every other field keeps its
        // default of null or 0 until a from overload fills it.
        [LineNumberTable(new byte[]
        {
            159, 129,
            98, 233,
            45, 232,
            78, 236,
            70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private JobInfo()
        {
            userId = null;
            posInWaitingQueue = NOT_IN_QUEUE;
        }

        [LineNumberTable(new byte[]
        {
            159, 100,
            130, 103,
            104, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string exceptionAsStrings(Exception failure)
        {
            // Prints the full stack trace into an in-memory writer and returns the collected text
            // as one string.
            java.io.StringWriter stringWriter = new java.io.StringWriter();
            java.io.PrintWriter printWriter = new java.io.PrintWriter(stringWriter);
            java.lang.Throwable.instancehelper_printStackTrace(failure, printWriter);
            return stringWriter.toString();
        }

        [LineNumberTable(new byte[] {
            159, 120, 162, 135, 114, 109, 123, 140,
            104, 100, 104, 109, 100, 173, 114, 142,
            169, 109, 127, 19, 141, 114, 114, 114,
            109, 114
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/thread/job/manager/ManageableJob<**>;)Lcom/solrivik/thread/job/JobInfo;")]
        public static JobInfo from(cytanor.thread.job.manager.ManageableJob job)
        {
            // Each value is read separately from job or job.job(), with no lock taken here.
            JobInfo jobInfo = new JobInfo();
            jobInfo.name = job.job().name();
            jobInfo.state = job.manageableJobState();
            // A job in state STARTED that still has sub-jobs is reported as WAITING instead.
            if (jobInfo.state == ManageableJobState.STARTED && !job.getSubJobs().isEmpty())
            {
                jobInfo.state = ManageableJobState.WAITING;
            }

            // userId and userName are only set when the job has an account ID. userName also stays
            // null when the user manager finds no account for that ID.
            GUID val = job.userAccountID();
            if (val != null)
            {
                jobInfo.userId = val;
                UserAccount userAccount = UserManager.getInstance().getUserAccount(val);
                if (userAccount != null)
                {
                    jobInfo.userName = userAccount.getDisplayName();
                }
            }

            jobInfo.progress = job.job().progress();
            // Jobs in state FINISHED report 100 whatever progress the job itself returned.
            if (jobInfo.state == ManageableJobState.FINISHED)
            {
                jobInfo.progress = 100;
            }

            // Copied as returned, with no conversion.
            jobInfo.submitDate = job.submitDate();
            // startTime() is mapped through ElapsedTimeFunction when present, and 0 is used when
            // absent. For example, a start of 1000 with currentTimeMillis at 4500 gives 3500. The
            // value is frozen at this moment and does not grow afterwards.
            jobInfo.elapsedExecutionTime = ((java.lang.Long)job.startTime().map(new ElapsedTimeFunction()).orElse(java.lang.Long.valueOf(0L))).longValue();
            jobInfo.uuid = job.uuid();
            jobInfo.memorySize = job.job().memorySize();
            jobInfo.swapSize = job.job().swapSize();
            jobInfo.objectHandles = job.job().objectHandles();
            jobInfo.clientaddress = job.getClientIp();
            jobInfo.type = job.job().jobType();
            return jobInfo;
        }

        [LineNumberTable(113)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static java.lang.Long elapsedSince(java.lang.Long startTime)
        {
            // Subtracts the start from System.currentTimeMillis, so it only gives a duration when
            // startTime is in the same unit.
            return java.lang.Long.valueOf(java.lang.System.currentTimeMillis() - startTime.longValue());
        }

        [LineNumberTable(new byte[]
        {
            159, 97,
            130, 135,
            127, 0,
            103, 127,
            0, 126,
            59, 169,
            110, 134
        })]
        [Signature("(Ljava/util/List<Lcom/solrivik/thread/ThreadStackTrace;>;)Ljava/util/ArrayList<Ljava/lang/String;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static java.util.ArrayList stackTracesAsStrings(java.util.List stackTraces)
        {
            // Produces one string per ThreadStackTrace, in list order. An empty input list gives
            // an empty list.
            java.util.ArrayList arrayList = new java.util.ArrayList();
            java.util.Iterator iterator = stackTraces.iterator();
            while (iterator.hasNext())
            {
                ThreadStackTrace threadStackTrace = (ThreadStackTrace)iterator.next();
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                // A thread named "w" with two frames yields "THREAD NAME = w\nat <frame1>\nat
                // <frame2>\n". Every line, including the last, ends in '\n'.
                stringBuilder.append("THREAD NAME = ").append(threadStackTrace.name()).append('\n');

                java.lang.StackTraceElement[] array = threadStackTrace.elements();
                for (int i = 0; i < array.Length; i++)
                {
                    java.lang.StackTraceElement stackTraceElement = array[i];
                    stringBuilder.append("at ").append(stackTraceElement).append('\n');
                }

                arrayList.add(stringBuilder.toString());
            }

            return arrayList;
        }

        [LineNumberTable(new byte[]
        {
            159, 126,
            66, 104,
            109, 115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/thread/job/manager/ManageableJob<**>;Ljava/util/List<Lcom/solrivik/thread/ThreadStackTrace;>;I)Lcom/solrivik/thread/job/JobInfo;")]
        public static JobInfo from(cytanor.thread.job.manager.ManageableJob job, java.util.List stackTraces, int posInWaitingQueue)
        {
            // Starts from the plain snapshot, so the STARTED-to-WAITING and FINISHED-to-100 rules
            // apply here too.
            JobInfo jobInfo = from(job);
            jobInfo.stackTraces = stackTracesAsStrings(stackTraces);
            // Positions are kept only when 1 or more. For example, 3 stays 3, while 0 or -1 become
            // NOT_IN_QUEUE (100000).
            jobInfo.posInWaitingQueue = ((posInWaitingQueue >= 1) ? posInWaitingQueue : NOT_IN_QUEUE);
            return jobInfo;
        }

        [LineNumberTable(new byte[]
        {
            159, 123,
            98, 104,
            100, 173
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/thread/job/manager/ManageableJob<**>;Ljava/lang/Throwable;)Lcom/solrivik/thread/job/JobInfo;")]
        public static JobInfo from(cytanor.thread.job.manager.ManageableJob job, Exception failure)
        {
            // posInWaitingQueue stays NOT_IN_QUEUE and stackTraces stays null on this path.
            JobInfo jobInfo = from(job);
            if (failure != null)
            {
                jobInfo.failureTrace = exceptionAsStrings(failure);
            }

            return jobInfo;
        }

        [LineNumberTable(129)]
        public virtual int getProgress()
        {
            return progress;
        }

        [LineNumberTable(137)]
        public virtual long getMemorySize()
        {
            return memorySize;
        }

        [LineNumberTable(145)]
        public virtual long getSwapSize()
        {
            return swapSize;
        }

        [LineNumberTable(153)]
        public virtual long getObjectHandles()
        {
            return objectHandles;
        }

        [LineNumberTable(161)]
        public virtual string getClientaddress()
        {
            return clientaddress;
        }

        [LineNumberTable(201)]
        public virtual string getUuid()
        {
            return uuid;
        }

        [LineNumberTable(209)]
        public virtual ManageableJobState getState()
        {
            return state;
        }

        [LineNumberTable(217)]
        public virtual string getName()
        {
            return name;
        }

        [LineNumberTable(225)]
        public virtual string getUserName()
        {
            return userName;
        }

        [LineNumberTable(233)]
        public virtual GUID getUserId()
        {
            return userId;
        }

        [LineNumberTable(241)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // Gives "Job <name> <state>". A null name or state appears as "null" through
            // StringBuilder.append.
            return new java.lang.StringBuilder().append("Job ").append(name).append(" ").append(state)
                .toString();
        }

        [LineNumberTable(new byte[]
        {
            159,
            80,
            98,
            104
        })]
        public virtual void setProgress(int progress)
        {
            // The only mutator. Unlike from(), it does not apply the FINISHED-forces-100 rule.
            this.progress = progress;
        }

        [LineNumberTable(257)]
        public virtual int getPosInWaitingQueue()
        {
            // This is NOT_IN_QUEUE unless the overload taking a queue position got a value of 1 or
            // more.
            return posInWaitingQueue;
        }

        [LineNumberTable(265)]
        public virtual long getSubmitDate()
        {
            return submitDate;
        }

        [LineNumberTable(273)]
        public virtual long getElapsedExecutionTime()
        {
            return elapsedExecutionTime;
        }

        [LineNumberTable(283)]
        [Signature("()Ljava/util/ArrayList<Ljava/lang/String;>;")]
        public virtual java.util.ArrayList getStackTraces()
        {
            // Returns the stored list itself, not a copy, so a caller's changes show up in this
            // object. It is null for JobInfos built without stack traces.
            return stackTraces;
        }

        [LineNumberTable(291)]
        public virtual string getType()
        {
            return type;
        }

        [LineNumberTable(299)]
        public virtual string getFailureTrace()
        {
            return failureTrace;
        }

        [HideFromJava]
        public static implicit operator java.io.Serializable(JobInfo jobInfo)
        {
            // Wraps the reference in the Serializable value type by setting its __ref__, so a
            // JobInfo can be passed where the Java interface type is expected.
            java.io.Serializable serializable;
            serializable.__ref__ = jobInfo;
            return serializable;
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            this.GetObjectData(info, context);
        }

        [HideFromJava]
        protected JobInfo(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);

        // Function adapter for the Optional-style map in from. apply casts its argument to
        // java.lang.Long, so any other type would fail the cast. compose and andThen use the
        // interface's default behaviour.
        private sealed class ElapsedTimeFunction : java.util.function.Function
        {
            internal ElapsedTimeFunction()
            {
            }

            public object apply(object startTime) => JobInfo.elapsedSince((java.lang.Long)startTime);

            public java.util.function.Function compose(java.util.function.Function before) => java.util.function.Function.__DefaultMethods.compose(this, before);

            public java.util.function.Function andThen(java.util.function.Function after) => java.util.function.Function.__DefaultMethods.andThen(this, after);
        }
    }

    /// <summary>
    /// Carries no message or cause of its own. The second constructor exists so that .NET
    /// serialization can rebuild the exception through the base class.
    /// </summary>
    [Serializable]
    public class AlreadyFinishedException : java.lang.Exception
    {
        [LineNumberTable(9)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlreadyFinishedException()
        {
        }

        [HideFromJava]
        protected AlreadyFinishedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
