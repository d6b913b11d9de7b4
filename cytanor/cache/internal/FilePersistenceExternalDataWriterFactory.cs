/*
 * Creates a file-backed writer for persistence keys and serializable values, owns it, and passes
 * every write and attach call on to it. The constructor first checks free disk space, then builds
 * the store and registers it with ShutdownManager. shutdown() shuts the store down and then
 * deregisters it. The untyped write casts its arguments and calls the typed write, so both entry
 * points reach the same store.
 */
using cytanor.cache.shutdown;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Signature("Lcom/solrivik/cache/internal/ExternalDataWriterFactory<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
    public class FilePersistenceExternalDataWriterFactory : ExternalDataWriterFactory
    {
        /// <summary>
        /// Set once in the constructor, and shared by every write, attach and shutdown call on this
        /// factory.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FilePersistenceExternalDataWriter store;

        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(40)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;)Lcom/solrivik/cache/internal/ExternalData<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        internal virtual ExternalData write(PersistenceKey pk, SolrivikSerializable @is)
        {
            // Returns whatever the store returns, and the Nullable annotation allows that to be
            // null.
            return store.write(pk, @is);
        }

        /// <summary>
        /// directory and baseFileName go to the store unchanged; an IOException from the disk check
        /// or from building the store leaves the constructor before anything is registered.
        /// </summary>
        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(new byte[] { 159, 135, 66, 105, 113, 110, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilePersistenceExternalDataWriterFactory(File directory, string baseFileName)
        {
            // Checks the free disk space before any files are created.
            CacheManager.checkHardDiskSpace(directory, MIN_REQUIRED_SPACE_MB, "persistence cache");
            store = new FilePersistenceExternalDataWriter(directory, baseFileName);
            // Registration comes only after the store is built, so a failed construction leaves
            // nothing registered.
            ShutdownManager.add(store);
        }

        [LineNumberTable(new byte[] { 159, 130, 66, 108, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void shutdown()
        {
            store.onShutdown();
            // This runs only after onShutdown returns, so if onShutdown throws, the store stays
            // registered.
            ShutdownManager.remove(store);
        }

        [LineNumberTable(new byte[] { 159, 128, 130, 191, 0, 3, 98, 141 })]
        [Signature("(Lcom/solrivik/cache/internal/ExternalDataMap<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void attach(ExternalDataMap edm)
        {
            // Only IOException is wrapped; any other exception from the store passes through
            // unchanged.
            try
            {
                store.attach(edm);
            }
            catch (IOException ex)
            {
                // IOException is rethrown unchecked because this override declares no checked
                // exception.
                throw new IllegalStateException(ex);
            }
        }

        /// <summary>
        /// Both write overloads end at the same single store call.
        /// </summary>
        [Throws(new string[] { "java.lang.Exception" })]
        [Modifiers(Modifiers.Synthetic | Modifiers.Bridge)]
        [LineNumberTable(17)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        internal override ExternalData write(object key, object value)
        {
            // Bridge from the untyped form; arguments of other types fail with a cast exception.
            return write((PersistenceKey)key, (SolrivikSerializable)value);
        }
    }
}
