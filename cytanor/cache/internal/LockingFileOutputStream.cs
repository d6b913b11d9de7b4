/*
 * Serializes writes to one file across threads and records the file length at the moment each
 * thread starts. A thread's first buffer write takes the stream's lock and records the length; the
 * thread keeps the lock through its later writes, so other writers wait. The lock is released when
 * getStartAndUnlock() returns the recorded length, which, with append set, is the offset where
 * that thread's bytes begin. Single-byte writes are rejected, so all output must go through
 * write(byte[], int, int).
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util.concurrent.locks;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    internal partial class LockingFileOutputStream : FilterOutputStream
    {
        /// <summary>
        /// Its length is read each time a thread acquires the lock.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private File file;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ReentrantLock fileLock;

        /// <summary>
        /// Length recorded when the lock was acquired. The field is shared, so it only means
        /// something to the thread currently holding the lock.
        /// </summary>
        private long fileLength;

        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(new byte[] { 159, 135, 130, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LockingFileOutputStream(File f)
            : this(f, false)
        {
        }

        // Opens the file for writing, appending when append is set; writes are guarded by a
        // per-stream lock (see write and getStartAndUnlock()).
        [Throws(new string[] { "java.io.IOException" })]
        internal LockingFileOutputStream(File f, bool append)
            : base(new java.io.FileOutputStream(f, append))
        {
            file = f;
            fileLock = new ReentrantLock();
        }

        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(53)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void write(int b)
        {
            // Rejected so that no bytes can bypass the locking in the buffer overload.
            throw new IllegalStateException("Not supported method call");
        }

        [Throws(new string[] { "java.io.IOException" })]
        [LineNumberTable(new byte[] { 159, 127, 98, 142, 254, 69, 227, 60, 98, 103, 105, 136, 146, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void write(byte[] b, int off, int len)
        {
            // The first write on a thread takes the lock and keeps it across later writes; it is
            // released only by getStartAndUnlock().
            if (!fileLock.isHeldByCurrentThread())
            {
                try
                {
                    fileLock.lockInterruptibly();
                }
                catch (InterruptedException ex)
                {
                    // An interruption while waiting becomes an InterruptedIOException with the
                    // cause kept, because the method may throw only IOException.
                    InterruptedIOException ex3 = new InterruptedIOException();
                    Throwable.instancehelper_initCause(ex3, ex);
                    throw ex3;
                }
                // Read after the lock is acquired, so no other thread writes through this stream
                // while the length is taken.
                fileLength = file.length();
            }
            // Writes straight to the wrapped stream. FilterOutputStream's default would send each
            // byte through write(int), which throws.
            @out.write(b, off, len);
        }

        [LineNumberTable(new byte[] { 159, 122, 66, 104, 110, 140 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual long getStartAndUnlock()
        {
            long num = fileLength;
            // write takes the lock only once per holding, so a single unlock releases it fully. A
            // thread that does not hold the lock just gets whatever length was last recorded.
            if (fileLock.isHeldByCurrentThread())
            {
                fileLock.unlock();
            }
            return num;
        }
    }
}
