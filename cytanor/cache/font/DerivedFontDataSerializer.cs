/*
 * Converts derived font data to and from a byte stream as two length-prefixed blocks: first the
 * persistence key as UTF-8 text, then the font attributes map in Java object serialization form.
 * write emits the blocks in that order, and read takes them back in the same order to rebuild the
 * key and the map. The untyped serializer-interface overloads only cast and forward to the typed
 * methods.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.lib.io;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using Object = java.lang.Object;

namespace cytanor.cache.font
{
	[SourceFile("SourceFile")]
	[Signature("Ljava/lang/Object;Lcom/solrivik/cache/SolrivikSerializer<Lcom/solrivik/cache/font/SerializableDerivedFontData;Lcom/solrivik/cache/font/DerivedFontDataSerializer;>;")]
	public class DerivedFontDataSerializer : Object, SolrivikSerializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(24)]
		public DerivedFontDataSerializer()
		{
		}

		/// <exception cref="IOException"></exception>
		[LineNumberTable(new byte[] {159, 130, 162, 136, 104, 104, 107, 141, 105, 106, 141, 153, 111, 159, 22, 31, 161, 39, 244, 61, 255, 49, 69, 255, 160, 212, 59, 255, 15, 69, 127, 123})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SerializableDerivedFontData read(InputStream @in)
		{
			// Each block is an int length followed by exactly that many bytes, and readFully
			// throws EOFException if the stream ends before a block is complete.
			DataInputStream dataInputStream = new DataInputStream(@in);
			int num = dataInputStream.readInt();
			byte[] array = new byte[num];
			dataInputStream.readFully(array, 0, num);
			string text = String.newhelper(array, StandardCharsets.UTF_8);
			int num2 = dataInputStream.readInt();
			byte[] array2 = new byte[num2];
			dataInputStream.readFully(array2, 0, num2);
			// A ClassNotFoundException raised while reading the map is wrapped in an IOException,
			// so callers only ever see IOException from this method.
			try
			{
				FastByteArrayInputStream fastByteArrayInputStream = new FastByteArrayInputStream(array2);
				try
				{
					ObjectStreams.CacheObjectInputStream objectInputStream = new ObjectStreams.CacheObjectInputStream(fastByteArrayInputStream);
					try
					{
						// The stored object must be a HashMap, or the cast throws
						// ClassCastException; both streams are still closed by the finally blocks.
						HashMap map = (HashMap)objectInputStream.readObject();
						return new SerializableDerivedFontData(PersistenceKey.create(text), map);
					}
					finally
					{
						objectInputStream.close();
					}
				}
				finally
				{
					fastByteArrayInputStream.close();
				}
			}
			catch (ClassNotFoundException exception)
			{
				throw new IOException(exception);
			}
		}

		/// <exception cref="IOException"></exception>
		[LineNumberTable(new byte[] {159, 135, 162, 136, 119, 105, 136, 103, 104, 141, 105, 106, 107})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void write(OutputStream @out, SerializableDerivedFontData serializable)
		{
			// The caller keeps ownership of @out, and nothing here closes it.
			DataOutputStream dataOutputStream = new DataOutputStream(@out);
			byte[] bytes = String.instancehelper_getBytes(serializable.getGeneralFontPersistenceKey().keyValue(), StandardCharsets.UTF_8);
			dataOutputStream.writeInt(bytes.Length);
			dataOutputStream.write(bytes);
			// The attributes are serialized into a memory buffer first because their byte length
			// has to be written before the bytes themselves.
			FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
			ObjectOutputStream objectOutputStream = new ObjectOutputStream(fastByteArrayOutputStream);
			objectOutputStream.writeObject(serializable.getFontAttributes());
			// Flushing moves the object stream's buffered data into the byte buffer, so
			// toByteArray sees the whole map.
			objectOutputStream.flush();
			byte[] bytes2 = fastByteArrayOutputStream.toByteArray();
			// For example, a 5-byte key gives 4+5 bytes, then a 4-byte map length and the map
			// bytes.
			dataOutputStream.writeInt(bytes2.Length);
			dataOutputStream.write(bytes2);
		}

		/// <summary>
		/// Lets callers holding only the interface get the typed result.
		/// </summary>
		SolrivikSerializable SolrivikSerializer.read(InputStream @is)
		{
			return this.read(@is);
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(24)]
		public virtual void write(OutputStream os, SolrivikSerializable @is)
		{
			// Throws ClassCastException if the object is not SerializableDerivedFontData.
			this.write(os, (SerializableDerivedFontData)@is);
		}
	}
}
