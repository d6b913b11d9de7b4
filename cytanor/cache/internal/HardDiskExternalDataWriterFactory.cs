/*
 * Creates hard-disk writers that store swapped values as files in one directory, and rolls to a
 * fresh writer once the current file grows past SWAP_FILE_SIZE. Construction cleans matching data
 * files out of the directory and checks its free space. Concurrent writes share the read lock.
 * Creating a writer, rolling over and shutting down take the write lock.
 */
using System;
using cytanor.cache;
using cytanor.cache.shutdown;

namespace cytanor.cache.@internal {
    public class HardDiskExternalDataWriterFactory : ExternalDataWriterFactory {
        public const int SWAP_FILE_SIZE = 5000000;

        /// <summary>
        /// Shared across instances, so factories on the same directory clean it only once. add
        /// returns false for a directory already seen.
        /// </summary>
        private static java.util.Set initializedDirs = java.util.concurrent.ConcurrentHashMap.newKeySet();
        private static java.io.File defaultDir;

        private java.io.File directory;
        private HardDiskExternalDataWriter writer;
        private java.util.concurrent.locks.ReentrantReadWriteLock rwLock = new java.util.concurrent.locks.ReentrantReadWriteLock();

        public HardDiskExternalDataWriterFactory(java.io.File directory) {
            if (directory == null) {
                directory = getDefaultDir();
            }
            this.directory = directory;
            initDirectory(directory);
        }

        /// <summary>
        /// getFreeSpace returns 0 for a path that does not exist, so the loop climbs to parents
        /// until one reports space; a missing /tmp/x/y falls back to /tmp. Returns 0 if none does.
        /// </summary>
        public static long freeSpace(java.io.File file) {
            long num = 0L;
            while (file != null && (num = file.getFreeSpace()) == 0L) {
                file = file.getParentFile();
            }
            return num;
        }

        public static java.io.File getDefaultDir() {
            if (defaultDir == null) {
                var tempDir = java.lang.System.getProperty("java.io.tmpdir");
                var userName = java.lang.System.getProperty("user.name");
                var file = new java.io.File(new java.io.File(tempDir), new java.lang.StringBuilder().append("cytanor.cache-").append(userName).toString());
                file.mkdirs();
                defaultDir = file;
            }
            return defaultDir;
        }

        private static void initDirectory(java.io.File f) {
            if (initializedDirs.add(f)) {
                java.io.File[] listFiles = f.listFiles();
                if (listFiles != null) {
                    foreach (var file in listFiles) {
                        var name = file.getName();
                        // Deletes only files with this prefix and the .data suffix; other files in
                        // the directory are kept.
                        if (java.lang.String.instancehelper_startsWith(name, "solrivik") && java.lang.String.instancehelper_endsWith(name, ".data"))
                            file.delete();
                    }
                }
                CacheManager.checkHardDiskSpace(f, MIN_REQUIRED_SPACE_MB, "hard disk cache");
            }
        }

        internal override ExternalData write(object key, object value) {
            // The outer check skips locking once a writer exists, and the inner check stops two
            // racing threads from both creating one. The completed flag releases the lock exactly
            // once: in finally only on failure.
            if (writer == null) {
                rwLock.writeLock().@lock();
                bool completed = false;
                try {
                    if (writer == null) {
                        writer = new HardDiskExternalDataWriter(directory);
                        cytanor.cache.shutdown.ShutdownManager.add(writer);
                    }
                    completed = true;
                } finally {
                    if (!completed)
                        rwLock.writeLock().unlock();
                }

                rwLock.writeLock().unlock();
            }

            // tryLock lets one thread roll over while the others skip it and keep writing to the
            // current file. The length is checked again under the lock because another thread may
            // already have rolled.
            if (writer.fileLength() > SWAP_FILE_SIZE && rwLock.writeLock().tryLock()) {
                bool rollCompleted = false;
                try {
                    if (writer.fileLength() > SWAP_FILE_SIZE) {
                        var old = writer;
                        writer = new HardDiskExternalDataWriter(directory);
                        cytanor.cache.shutdown.ShutdownManager.add(writer);
                        // The old writer is closed only after its replacement is installed, and
                        // the write lock guarantees that no write is still using it.
                        old.close();
                    }
                    rollCompleted = true;
                } finally {
                    if (!rollCompleted) {
                        rwLock.writeLock().unlock();
                    }
                }
                rwLock.writeLock().unlock();
            }
            rwLock.readLock().@lock();
            try {
                return writer.write(key, value);
            } finally {
                rwLock.readLock().unlock();
            }
        }

        /// <summary>
        /// Returns at once if nothing was ever written. The write lock waits for in-flight writes
        /// before onShutdown runs, and the writer is unregistered afterwards.
        /// </summary>
        internal override void shutdown() {
            var current = writer;
            if (current == null) {
                return;
            }
            rwLock.writeLock().@lock();
            try {
                current.onShutdown();
            } finally {
                rwLock.writeLock().unlock();
            }
            cytanor.cache.shutdown.ShutdownManager.remove(current);
        }
    }

}
