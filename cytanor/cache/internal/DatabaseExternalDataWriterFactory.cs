/*
 * Wraps a database-backed writer so that many writes can run at once while shutdown runs alone.
 * The constructor builds the writer and registers it with ShutdownManager. write() forwards each
 * key/value pair while holding the read side of a shared ReentrantReadWriteLock. shutdown() takes
 * the write side, so it waits until in-flight writes release theirs, calls onShutdown, and then
 * unregisters the writer. The static initializer sets HOST_ID once, when the class loads.
 */
using cytanor.cache.shutdown;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;
using java.util.concurrent.locks;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/ExternalDataWriterFactory<TK;TV;>;")]
    public class DatabaseExternalDataWriterFactory : ExternalDataWriterFactory
    {
        /// <summary>
        /// Every call goes to this one writer. The constructor creates it and registers it with
        /// ShutdownManager, and only shutdown() removes it again.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [DynamicAnnotation(new object[]
        {
           (byte)64,
           "Ljavax/annotation/Nonnull;"
        })]
        [Signature("Lcom/solrivik/cache/internal/b<TK;TV;>;")]
        private DatabaseExternalDataWriter store;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ReentrantReadWriteLock rwLock;

        /// <summary>
        /// Hash code of the local host address, set once by the static initializer. If the lookup
        /// fails, the class cannot initialize.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static int HOST_ID;

        [Throws(new string[] { "java.sql.SQLException" })]
        [LineNumberTable(new byte[]
        {
           159,
           131,
           98,
           233,
           45,
           236,
           84,
           110,
           110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatabaseExternalDataWriterFactory(ConnectionFactory connectionFactory, string table)
        {
            rwLock = new ReentrantReadWriteLock();
            // The constructor declares java.sql.SQLException. If building the writer throws, the
            // registration below is never reached.
            store = new DatabaseExternalDataWriter(connectionFactory, table);
            // The store is registered for shutdown so it is closed even if shutdown() is never called.
            ShutdownManager.add(store);
        }

        [Throws(new string[]
        {
           "java.lang.Exception"
        })]
        [LineNumberTable(new byte[]
        {
           159,
           128,
           66,
           145,
           147,
           113,
           36,
           3
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TK;TV;)Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
        [DynamicAnnotation(new object[]
        {
           (byte)64,
           "Ljavax/annotation/Nullable;"
        })]
        internal override ExternalData write(object key, object value)
        {
            // Writes share the read lock, so many can run at once while shutdown() waits for
            // them to finish.
            rwLock.readLock().@lock();
            try
            {
                return store.write(key, value);
            }
            finally
            {
                rwLock.readLock().unlock();
            }
        }

        [LineNumberTable(new byte[]
        {
           159,
           125,
           98,
           145,
           144,
           113,
           36,
           99,
           99,
           108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void shutdown()
        {
            // Blocks until every write holding the read lock has released it, and keeps new writes
            // waiting until onShutdown returns.
            rwLock.writeLock().@lock();
            try
            {
                store.onShutdown();
            }
            finally
            {
                rwLock.writeLock().unlock();
            }
            // This runs after the finally block, not inside it, so an exception from onShutdown
            // leaves the store registered with ShutdownManager.
            ShutdownManager.remove(store);
        }

        [LineNumberTable(new byte[]
        {
           159, 135, 162, 223, 3, 227, 61, 98, 108, 146
        })]
        static DatabaseExternalDataWriterFactory()
        {
            try
            {
                HOST_ID = InetAddress.getLocalHost().hashCode();
            }
            catch (System.Exception x)
            {
                // Any lookup failure is logged as fatal and rethrown as NoClassDefFoundError, so
                // the class is unusable afterwards.
                System.Exception ex2 = ByteCodeHelper.MapException<System.Exception>(x, ByteCodeHelper.MapFlags.None);
                MemoryObserver.logger.fatal(ex2);
                throw new NoClassDefFoundError(Throwable.instancehelper_toString(ex2));
            }
        }
    }
}
