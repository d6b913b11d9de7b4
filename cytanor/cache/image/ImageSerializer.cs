/*
 * Reads and writes SerializableImage values through the cache serializer interface using Java
 * object serialization. read first tries object deserialization. If that fails and the stream
 * supports mark, it rewinds and parses an older layout: a length-prefixed encoded image decoded
 * with ImageIO. write only emits the object form, and the interface methods cast and forward to
 * the typed read and write.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using cytanor.logging;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.image;
using java.io;
using java.lang;
using javax.imageio;
using javax.imageio.stream;
using Exception = System.Exception;
using Object = java.lang.Object;

namespace cytanor.cache.image
{
	[Signature("Ljava/lang/Object;Lcom/solrivik/cache/SolrivikSerializer<Lcom/solrivik/cache/image/SerializableImage;Lcom/solrivik/cache/image/ImageSerializer;>;")]
	[SourceFile("SourceFile")]
	public class ImageSerializer : Object, SolrivikSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 105, 237, 69, 104, 127,
			3, 98, 105, 112, 173, 103, 137, 106,
			106, 142, 116, 127, 6, 131, 105, 141,
			105, 141, 105, 141
		})]
		[Throws(new string[] { "java.io.IOException" })]
		public virtual SerializableImage read(InputStream @in)
		{
			// Marks before deserializing so the legacy fallback can rewind; the read limit is the
			// byte count available at this moment.
			if (@in.markSupported())
			{
				@in.mark(@in.available());
			}
			Exception ex;
			cytanor.classloader.ObjectStreams.CacheObjectInputStream objectInputStream;
			try
			{
				objectInputStream = new cytanor.classloader.ObjectStreams.CacheObjectInputStream(@in);
				return (SerializableImage)objectInputStream.readObject();
			}
			catch (Exception ex2)
			{
				// Any failure, including one from the stream constructor, is kept so it can be
				// rethrown if the fallback also fails.
				ex = ByteCodeHelper.MapException<Exception>(ex2, ByteCodeHelper.MapFlags.None);
			}
			Exception exception = ex;
			if (!@in.markSupported())
			{
				LogManager.getApplicationLogger().debug("Failed to deserialize legacy Image since the input stream does not support mark.");
				throw new IOException(exception);
			}
			try
			{
				@in.reset();
				DataInputStream dataInputStream = new DataInputStream(@in);
				// Legacy layout is a big-endian int length followed by that many bytes of image
				// data, for example 1024 then 1024 bytes; the raw bytes are kept in the result
				// alongside the decoded image.
				int num = dataInputStream.readInt();
				byte[] array = new byte[num];
				dataInputStream.readFully(array, 0, num);
				BufferedImage bimg = ImageIO.read(new MemoryCacheImageInputStream(new ByteArrayInputStream(array)));
				return new SerializableImage(bimg, array);
			}
			catch (Exception)
			{
			}
			// The fallback's own error is discarded. The original deserialization error is
			// rethrown: RuntimeException, Error and IOException as they are, and anything else
			// wrapped in IOException.
			if (exception is java.lang.RuntimeException)
			{
				throw (java.lang.RuntimeException)exception;
			}
			if (exception is Error)
			{
				throw (Error)exception;
			}
			if (exception is IOException)
			{
				throw (IOException)exception;
			}
			throw new IOException(exception);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 104, 104, 105
		})]
		public virtual void write(OutputStream @out, SerializableImage serializable)
		{
			// Flushes but does not close, so the caller keeps ownership of the underlying stream.
			ObjectOutputStream objectOutputStream = new ObjectOutputStream(@out);
			objectOutputStream.writeObject(serializable);
			objectOutputStream.flush();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(22)]
		public ImageSerializer()
		{
		}

		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		SolrivikSerializable SolrivikSerializer.read(InputStream @is)
		{
			return read(@is);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(22)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void write(OutputStream os, SolrivikSerializable @is)
		{
			// A value that is not a SerializableImage fails the cast with ClassCastException.
			write(os, (SerializableImage)@is);
		}
	}
}
