/*
 * Builds a store map whose swapped-out data goes through a writer factory picked from the global
 * Persistence instance. A FilePersistence gets a subfolder, created under its persistence folder,
 * and any other kind writes to the resolved location. Finalization swaps all entries out.
 */
using System;
using cytanor.cache.@internal;
using cytanor.persistence;
using cytanor.persistence.file;
using java.io;

namespace cytanor.cache {
    public class PersistenceStoreMap : AbstractMap {
        public PersistenceStoreMap(string path) : this(createWriterFactory(path)) {
            GC.KeepAlive(this);
        }

        private PersistenceStoreMap(ExternalDataWriterFactory writerFactory) : base(writerFactory, CacheStrategy.Normal) {
            GC.KeepAlive(this);
        }

        protected override void finalize() {
            swapAll();
        }

        private static ExternalDataWriterFactory createWriterFactory(string str) {
            Persistence instance = Persistence.getInstance();
            if (instance is FilePersistence) {
                java.nio.file.Path persistenceFolder = ((FilePersistence)instance).getPersistenceFolder();
                // Drops the first character of the resolved path, so "/maps/a" becomes "maps/a"
                // and resolves inside the persistence folder.
                string text = java.lang.String.instancehelper_substring(instance.resolve(str).getPath(), 1);
                File file = persistenceFolder.resolve(text).toFile();
                file.mkdirs();
                return new FilePersistenceExternalDataWriterFactory(file, "persistence");
            }
            return new PersistenceExternalDataWriterFactory(instance.resolve(str));
        }
    }
}
