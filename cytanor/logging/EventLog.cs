/*
 * Keeps named, application-wide event logs that record enum events together with the acting user
 * account, a message, data and extra columns. register creates a log and adds it to a shared set
 * in which the name alone decides uniqueness, and each log owns a dispatcher with itself
 * registered as listener. log packs the fields into an EventData and hands a WriteEventAction to
 * that dispatcher, whose accept ends in write, which opens the log's persistence lazily and stores
 * the record. The shutdown and maintenance handlers set up by the static constructor both close
 * every registered persistence, after which the next write opens it again.
 */
using cytanor.cache.shutdown;
using cytanor.persistence;
using cytanor.plugin;
using cytanor.thread;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.function;
using ByteCodeHelper = IKVM.Runtime.ByteCodeHelper;
using JSystem = java.lang.System;

namespace cytanor.logging
{
    [Signature("<EVENT:Ljava/lang/Enum<*>;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public class EventLog : Object
    {
        /// <summary>
        /// Every log made by register, compared by name through equals and hashCode; being a
        /// concurrent key set, it can be iterated by closePersistences while register adds to it.
        /// </summary>
        [Signature("Ljava/util/Set<Lcom/solrivik/logging/EventLog<*>;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Set eventLogs;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})]
        private string name;

        /// <summary>
        /// Created per log in the constructor with this log as its listener; log passes each record
        /// through it instead of calling write directly.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lcom/solrivik/thread/EventDispatcher<Lcom/solrivik/logging/EventLog<*>;>;")]
        private EventDispatcher dispatcher;

        /// <summary>
        /// Opened lazily by write on first use and set back to null by closePersistences; unlike
        /// name and dispatcher it is not final, because it changes after construction.
        /// </summary>
        private EventLogPersistence persistence;

        [LineNumberTable(new byte[] {159, 133, 66, 203, 235, 74, 237, 74})]
        static EventLog()
        {
            // The set and both handlers are set up once, when the class is first used; because
            // register is static, they exist before any log can be registered.
            EventLog.eventLogs = ConcurrentHashMap.newKeySet();
            ShutdownManager.add(new EventLog.ShutdownHandler());
            MaintenanceMode.addListener(new EventLog.MaintenanceHandler());
        }

        [LineNumberTable(new byte[] {159, 111, 130, 108, 113, 245, 69, 227, 61, 98, 163, 109})]
        [Signature("(TEVENT;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/Object;)V")]
        public virtual void log([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] Enum @event, [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nullable;"})] string message, [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nullable;"})] string data, params object[] extraColumns)
        {
            // Finds the acting account through UserManager and then delegates to the overload that
            // takes an explicit account. The master account and any failure during the lookup both
            // end as a null account, so a failed lookup does not stop the event from being logged.
            UserAccount userAccount;
            try
            {
                userAccount = UserManager.getInstance().getCurrentUserAccount();
                // An account whose ID equals the master account id is recorded as no account.
                if (userAccount != null && userAccount.getID() == UserManager.MASTER_ACCOUNT_ID)
                {
                    userAccount = null;
                }
            }
            catch (System.Exception throwable)
            {
                // The mapped exception is discarded; only the fallback to a null account matters
                // here.
                ByteCodeHelper.MapException<System.Exception>(throwable, ByteCodeHelper.MapFlags.None);
                userAccount = null;
            }
            log(@event, userAccount, message, data, extraColumns);
        }

        [LineNumberTable(new byte[] {159, 120, 162, 127, 4, 104, 136, 100, 222, 3, 99, 141, 102})]
        private static void closePersistences()
        {
            // Closes the persistence of every registered log, logging a failed close and moving on
            // to the next log so that one broken persistence does not keep the rest open.
            Iterator iterator = eventLogs.iterator();
            while (iterator.hasNext())
            {
                EventLog eventLog = (EventLog)iterator.next();
                EventLogPersistence eventLogPersistence = eventLog.persistence;
                // The field is cleared before close is called, so even if close throws, the log
                // opens a fresh persistence on its next write instead of reusing the failed one.
                eventLog.persistence = null;
                try
                {
                    if (eventLogPersistence != null)
                    {
                        eventLogPersistence.close();
                    }
                }
                catch (System.Exception exception)
                {
                    Exception thrown = ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.None);
                    // A failure that can't be mapped to a java.lang.Exception is rethrown, which
                    // ends the loop before the remaining logs are closed.
                    if (thrown == null) throw;
                    Exception e = thrown;
                    LogManager.getConfigLogger().error(e);
                }
            }
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(34)]
        internal static void shutdownAll()
        {
            // Shared entry point for ShutdownHandler and MaintenanceHandler; it only closes
            // persistences and leaves the logs registered, so a later write reopens the
            // persistence.
            closePersistences();
        }

        [LineNumberTable(new byte[] {159, 123, 162, 104, 110, 159, 7, 109})]
        [Signature("<EVENT:Ljava/lang/Enum<*>;>(Ljava/lang/String;)Lcom/solrivik/logging/EventLog<TEVENT;>;")]
        [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})]
        public static EventLog register([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] string name)
        {
            // A new EventLog is built first only to test membership, since equality depends on the
            // name alone; registering "audit" twice throws on the second call with the message
            // "Duplicate event log: audit". A null name is rejected by the constructor before the
            // set is consulted.
            EventLog eventLog = new EventLog(name);

            if (EventLog.eventLogs.contains(eventLog))
            {
                throw new IllegalStateException(new StringBuilder().append("Duplicate event log: ").append(name).toString());
            }
            EventLog.eventLogs.add(eventLog);
            return eventLog;
        }

        [LineNumberTable(185)]
        public override int hashCode()
        {
            // Hash and equality both use only the name, which is what makes the duplicate check in
            // register work.
            return String.instancehelper_hashCode(name);
        }

        [LineNumberTable(new byte[] {159, 94, 98, 101, 131, 114, 131})]
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            else
            {
                // Compares exact runtime types, so an object of any other class is never equal
                // even if it has the same name.
                if (obj == null || this.GetType() != obj.GetType())
                {
                    return false;
                }
                else
                {
                    return name.Equals((object)((EventLog)obj).name);
                }
            }
        }

        [LineNumberTable(new byte[] {159, 115, 98, 233, 20, 237, 109, 104, 104, 111})]
        private EventLog([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] string name)
        {
            this.dispatcher = new EventDispatcher(false);
            Objects.requireNonNull(name);
            this.name = name;
            // Registering itself here means each dispatched WriteEventAction can be given this
            // log, which accept casts back to EventLog.
            dispatcher.registerListener(this);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static void EnsureStaticInit()
        {
        }

        /// <summary>
        /// Stores one record, opening the persistence on first use. Errors of any kind, whether
        /// from the wait, the lookup or the write itself, are logged to the config logger and the
        /// record is dropped rather than retried.
        /// </summary>
        [LineNumberTable(new byte[] {159, 101, 66, 105, 104, 109, 163, 233, 59, 231, 71, 151, 191, 0, 3, 98, 140})]
        private void write([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] EventData eled)
        {
            try
            {
                if (persistence == null)
                {
                    // With no persistence open yet, it polls up to 100 times at 100 ms intervals,
                    // about 10 seconds at most, for the core plugin id to appear; the lookup below
                    // runs whether or not the id ever did.
                    for (int i = 0; i < 100; i++)
                    {
                        if (ServerPluginManager.getInstance().getCorePluginId() != null)
                        {
                            break;
                        }
                        Thread.sleep(100L);
                    }
                    // Looked up by this log's name and kept for every later write until
                    // closePersistences clears it.
                    persistence = Persistence.getInstance().getEventLogPersistence(name);
                }
                persistence.write(eled);
            }
            catch (System.Exception throwable)
            {
                System.Exception e = ByteCodeHelper.MapException<System.Exception>(throwable, ByteCodeHelper.MapFlags.None);
                LogManager.getConfigLogger().error(e);
            }
        }

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(154)]
        private static void writeTo(EventData eled, EventLog eventLog)
        {
            eventLog.write(eled);
        }

        [LineNumberTable(new byte[] {159, 106, 162, 103, 109, 105, 110, 105, 106, 106, 121})]
        [Signature("(TEVENT;Lcom/solrivik/usersandgroups/api/user/UserAccount;Ljava/lang/String;Ljava/lang/String;[Ljava/lang/Object;)V")]
        public virtual void log([DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nonnull;"})] Enum @event, [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nullable;"})] UserAccount account, [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nullable;"})] string message, [DynamicAnnotation(new object[]{(byte)64, "Ljavax/annotation/Nullable;"})] string data, params object[] extraColumns)
        {
            // Builds the record on the calling thread, so the timestamp is taken when log is
            // called, not when the record is written. A null event fails at name() before anything
            // is dispatched.
            EventData eventData = new EventData();
            EventData.setTimeMillis(eventData, JSystem.currentTimeMillis());
            EventData.setAccount(eventData, account);
            // Stored by its enum constant name, so a constant LOGIN is recorded as the text
            // "LOGIN".
            EventData.setEvent(eventData, @event.name());
            EventData.setMessage(eventData, message);
            EventData.setData(eventData, data);
            // The array is kept by reference, not copied, so changes the caller makes to it before
            // the write happens show up in the stored record.
            EventData.setExtraColumns(eventData, extraColumns);
            dispatcher.dispatchEvent(new EventLog.WriteEventAction(eventData));
        }

        /// <summary>
        /// Holds one record's fields. It is filled through the internal static setters, each of
        /// which assigns the value and returns it, and the getters are the only public access to
        /// those fields.
        /// </summary>
        public class EventData : Object
        {
            private long timeMillis;

            private UserAccount account;

            private string @event;

            private string message;

            private string data;

            /// <summary>
            /// Whatever array the caller passed, stored as is; it may be empty when no extra
            /// columns were given.
            /// </summary>
            private object[] extraColumns;

            [LineNumberTable(205)]
            public EventData()
            {
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static long setTimeMillis(EventData eled, long timeMillis)
            {
                eled.timeMillis = timeMillis;
                return timeMillis;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static UserAccount setAccount(EventData eled, UserAccount account)
            {
                eled.account = account;
                return account;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static string setEvent(EventData eled, string @event)
            {
                eled.@event = @event;
                return @event;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static object[] setExtraColumns(EventData eled, object[] extraColumns)
            {
                eled.extraColumns = extraColumns;
                return extraColumns;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static string setMessage(EventData eled, string message)
            {
                eled.message = message;
                return message;
            }

            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            internal static string setData(EventData eled, string data)
            {
                eled.data = data;
                return data;
            }

            [LineNumberTable(224)]
            public virtual long getTimeMillis()
            {
                return timeMillis;
            }

            [LineNumberTable(233)]
            public virtual UserAccount getAccount()
            {
                return account;
            }

            [LineNumberTable(242)]
            public virtual string getEvent()
            {
                return @event;
            }

            [LineNumberTable(251)]
            public virtual string getMessage()
            {
                return message;
            }

            [LineNumberTable(260)]
            public virtual string getData()
            {
                return data;
            }

            [LineNumberTable(269)]
            public virtual object[] getExtraColumns()
            {
                return extraColumns;
            }
        }

        /// <summary>
        /// Added to ShutdownManager by the static constructor; at shutdown it closes every
        /// persistence. order returns 100, and comparison with other finalizers is left to the
        /// ShutdownFinalizer default compareTo.
        /// </summary>
        [Implements(new string[]{"cytanor.cache.shutdown.ShutdownFinalizer"})]
        internal sealed class ShutdownHandler : Object, ShutdownFinalizer, Comparable
        {
            [LineNumberTable(new byte[] {159, 132, 162, 104})]
            public void onShutdown()
            {
                EventLog.shutdownAll();
            }

            [LineNumberTable(47)]
            public int order()
            {
                return 100;
            }

            [LineNumberTable(40)]
            internal ShutdownHandler()
            {
            }

            [HideFromJava]
            public int compareTo(object obj0)
            {
                return ShutdownFinalizer.__DefaultMethods.compareTo(this, obj0);
            }

            [HideFromJava]
            public int compareTo(ShutdownFinalizer shutdownFinalizer0)
            {
                return ShutdownFinalizer.__DefaultMethods.compareTo(this, shutdownFinalizer0);
            }

            // Lets .NET comparison use the same result as the Java-style compareTo.
            int System.IComparable.CompareTo(object obj)
            {
                return compareTo(obj);
            }
        }

        /// <summary>
        /// Registered with MaintenanceMode by the static constructor; its shutdown closes every
        /// persistence in the same way as ShutdownHandler, while prepare and finish keep the
        /// interface defaults.
        /// </summary>
        [Implements(new string[]{"cytanor.persistence.MaintenanceModeListener"})]
        internal sealed class MaintenanceHandler : Object, MaintenanceModeListener, Comparable
        {
            [LineNumberTable(new byte[] {159, 129, 98, 104})]
            public void shutdown()
            {
                EventLog.shutdownAll();
            }

            [LineNumberTable(50)]
            internal MaintenanceHandler()
            {
            }

            [LineNumberTable(57)]
            public int order()
            {
                return 100;
            }

            [HideFromJava]
            public int compareTo(object obj0)
            {
                return MaintenanceModeListener.__DefaultMethods.compareTo(this, obj0);
            }

            [HideFromJava]
            public int compareTo(MaintenanceModeListener maintenanceModeListener0)
            {
                return MaintenanceModeListener.__DefaultMethods.compareTo(this, maintenanceModeListener0);
            }

            [HideFromJava]
            public void prepare()
            {
                MaintenanceModeListener.__DefaultMethods.prepare(this);
            }

            [HideFromJava]
            public void finish()
            {
                MaintenanceModeListener.__DefaultMethods.finish(this);
            }

            int System.IComparable.CompareTo(object obj)
            {
                return compareTo(obj);
            }
        }

        /// <summary>
        /// Carries one record through the dispatcher. accept casts the object it is given to
        /// EventLog, which holds for the log that registered itself as listener; any other object
        /// would fail the cast.
        /// </summary>
        private sealed class WriteEventAction : Consumer
        {
            private readonly EventData eventData;

            internal WriteEventAction(EventData eventData)
            {
                this.eventData = eventData;
            }

            public void accept(object obj)
            {
                EventLog.writeTo(eventData, (EventLog)obj);
            }

            public Consumer andThen(Consumer after)
            {
                return Consumer.__DefaultMethods.andThen(this, after);
            }
        }
    }
}
