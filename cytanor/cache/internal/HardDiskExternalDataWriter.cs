/*
 * Stores cache entries in one temporary data file: write appends a serialized key and value
 * through a locking output stream and returns a HardDiskExternalData that records where the record
 * starts and how long it is. read later seeks to that offset through a separate RandomAccessFile
 * on the same file and deserializes the pair. The constructor creates the file and opens both
 * handles. close drops the output side, and onShutdown releases the lock and deletes the file.
 */
using System.Runtime.CompilerServices;
using static cytanor.classloader.ObjectStreams;
using cytanor.lib.io;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.nio.channels;


namespace cytanor.cache.@internal
{
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/ExternalDataWriter<TK;TV;>;")]
	[SourceFile("SourceFile")]
	internal class HardDiskExternalDataWriter : ExternalDataWriter
	{
		/// <summary>
		/// Set once by the constructor and cleared by onShutdown, which also uses it to tell
		/// whether shutdown has already run.
		/// </summary>
		private File tempFile;

		private RandomAccessFile randomAccessFile;

		private FileLock fileLock;

		private LockingFileOutputStream output;

		/// <summary>
		/// Passed to every HardDiskExternalData that write returns; close sets it to null.
		/// </summary>
		[Signature("Lcom/solrivik/cache/internal/f<TK;TV;>;")]
		private HardDiskExternalDataReader dataHandle;

		[LineNumberTable(new byte[] { 159, 117, 98, 131, 110, 141, 119, 114,
			104, 105, 223, 60, 227, 61, 99, 127,
			25, 144, 111, 132 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.cache.internal.CacheLoadException" })]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;J)TV;")]
		internal virtual object read(ExternalDataMapEntry edme, long position)
		{
			CacheObjectInputStream cacheObjectInputStream = null;
			object storedKey;
			object result;
			try
			{
				// Seeking and reading share the file pointer of randomAccessFile, so the lock
				// keeps concurrent readers from moving it between the seek and the two readObject
				// calls.
				lock (randomAccessFile)
				{
					randomAccessFile.seek(position);
					FileInputStream fileInputStream = new FileInputStream(randomAccessFile.getFD());
					cacheObjectInputStream = new CacheObjectInputStream(new FastBufferedInputStream(fileInputStream));
					// Records are laid out as the key object followed by the value object,
					// matching the order that write uses.
					storedKey = cacheObjectInputStream.readObject();
					result = cacheObjectInputStream.readObject();
				}
			}
			catch (System.Exception x)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				// When the stream was already built, the message adds the class it resolved last,
				// which points to the type that failed to deserialize.
				object failedKey = cacheObjectInputStream != null ? new StringBuilder().append(edme.getKey()).append(" on ").append(cacheObjectInputStream.lastResolvedClass()).toString() : edme.getKey();
				throw new CacheLoadException(failedKey, ex);
			}
			// A stored key that differs from the requested one means the offset does not hold this
			// entry's record; that raises CacheLoadException instead of returning the wrong value.
			if (edme.getKey().Equals(storedKey))
			{
				return result;
			}
			throw new CacheLoadException(edme.getKey(), storedKey);
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 162, 103, 137, 113, 191, 4,
			3, 162, 104, 109, 104, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onShutdown()
		{
			// The output stream is closed first. After that, the lock, its channel and the file
			// are released only while tempFile is still set, so a second call does nothing.
			close();
			if (tempFile != null)
			{
				try
				{
					fileLock.channel().close();
					fileLock.release();
				}
				catch (System.Exception x)
				{
					// Failures while releasing the lock are swallowed so that the file is still
					// deleted and the fields are cleared.
					if (ByteCodeHelper.MapException<Exception>(x, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
				}
				fileLock = null;
				tempFile.delete();
				tempFile = null;
				randomAccessFile = null;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 137, 190, 3, 162, 104,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void close()
		{
			// The null check makes repeated calls harmless, and an IOException on close is
			// ignored.
			if (output != null)
			{
				try
				{
					output.close();
				}
				catch (IOException)
				{
				}
				output = null;
				dataHandle = null;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 124, 104, 104, 103, 250,
			70, 109, 39, 110, 231, 58, 99, 127,
			6, 169, 109, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[Signature("(Ljava/lang/Object;Ljava/lang/Object;)Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
		public virtual ExternalData write(object key, object value)
		{
			long end;
			long start;
			try
			{
				// Each call wraps the shared output in a new 64 KiB buffered object stream and
				// flushes it. After the flush, the file length marks where this record ends.
				CacheObjectOutputStream cacheObjectOutputStream = new CacheObjectOutputStream(new FastBufferedOutputStream(output, 65536));
				cacheObjectOutputStream.writeObject(key);
				cacheObjectOutputStream.writeObject(value);
				cacheObjectOutputStream.flush();
				end = tempFile.length();
			}
			catch (System.Exception)
			{
				// The failing key is logged and the original exception is rethrown unchanged.
				MemoryObserver.logger.error(new StringBuilder().append("Failed to save harddisk cache value of key: ").append(key).toString());
				throw;
			}
			finally
			{
				// Start comes from output.getStartAndUnlock() in finally, including on failure.
				start = output.getStartAndUnlock();
			}
			// The length is the difference between the file end after the flush and the start
			// offset. For example, start 1000 and end 1450 give a 450-byte record at offset 1000.
			return new HardDiskExternalData(dataHandle, start, (int)(end - start));
		}

		[LineNumberTable(60)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual long fileLength()
		{
			// Reports the current size of the temporary file on disk, including every record
			// appended so far.
			return tempFile.length();
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 233, 56, 237, 73, 136,
			119, 114, 124, 223, 15, 227, 61, 98,
			108, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		internal HardDiskExternalDataWriter(File directory)
		{
			// The reader handle is created before any file work, so it exists even if the
			// constructor throws.
			dataHandle = new HardDiskExternalDataReader(this);
			directory.mkdirs();
			try
			{
				// The temporary file goes inside the given directory, which mkdirs creates when it
				// is missing.
				tempFile = File.createTempFile("solrivik", ".data", directory);
				output = new LockingFileOutputStream(tempFile);
				randomAccessFile = new RandomAccessFile(tempFile, "rw");
				// The lock is taken through the RandomAccessFile channel with the shared flag set.
				// That same channel is closed again in onShutdown.
				fileLock = randomAccessFile.getChannel().@lock(0L, 0L, true);
			}
			catch (IOException ex)
			{
				// Any IOException while creating or opening the file is logged as fatal and
				// rethrown as an unchecked IllegalStateException.
				MemoryObserver.logger.fatal(ex);
				throw new IllegalStateException(ex);
			}
		}
	}
}
