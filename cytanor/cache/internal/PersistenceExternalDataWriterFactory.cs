/*
 * Builds one persistence writer from an entry and sends every write, attach and shutdown of the
 * map's storage to it. Writes cast keys to PersistenceKey and values to SolrivikSerializable, so
 * other types throw at the cast.
 */
using cytanor.persistence;

namespace cytanor.cache.@internal {
    /// <summary>
    /// Writer factory backed by a persistence entry; one writer serves every value stored through
    /// this factory.
    /// </summary>
    public class PersistenceExternalDataWriterFactory : ExternalDataWriterFactory {
        private PersistenceExternalDataWriter writer;
        private PersistenceEntry entry;

        public PersistenceExternalDataWriterFactory(PersistenceEntry path) {
            writer = new PersistenceExternalDataWriter(path);
            entry = path;
        }

        internal virtual ExternalData create(PersistenceKey pk, SolrivikSerializable @is) => writer.write(pk, @is);

        internal override void shutdown() {
            // The writer finishes its shutdown work before it is removed from ShutdownManager.
            writer.onShutdown();
            cytanor.cache.shutdown.ShutdownManager.remove(writer);
        }

        internal override void attach(ExternalDataMap edm) {
            // Checked I/O failures come back as IllegalStateException, so the AbstractMap
            // constructor that calls attach needs no I/O handling.
            try {
                writer.attach(edm);
                return;
            } catch (java.io.IOException ex) {
                throw new java.lang.IllegalStateException(ex);
            }
        }

        internal override ExternalData write(object key, object value) => create((PersistenceKey)key, (SolrivikSerializable)value);
    }
}
