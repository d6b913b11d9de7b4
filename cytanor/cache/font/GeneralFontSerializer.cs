/*
 * Converts a SerializableGeneralFont to bytes and back using a length-prefixed layout. The layout
 * is a big-endian int count of font bytes, then the font bytes, then a big-endian int count of key
 * bytes, then the persistence key in UTF-8. read consumes the fields in exactly the order write
 * emits them, so a change to one must be mirrored in the other. Calls made through the untyped
 * serializer interface are routed to the typed read and write.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.cache;
using IKVM.Attributes;
using java.awt;
using java.io;
using java.nio.charset;

namespace cytanor.cache.font
{
	/// <summary>
	/// Serializer for <see cref="T:cytanor.cache.font.SerializableGeneralFont" />.
	/// </summary>
	[SourceFile("GeneralFontSerializer.java")]
	public class GeneralFontSerializer : java.lang.Object, SolrivikSerializer
	{
		[LineNumberTable(17)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeneralFontSerializer()
		{
		}

		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 66, 136, 104, 104, 139, 104, 105, 108,
			175, 127, 15, 99
		})]
		public virtual SerializableGeneralFont read(InputStream @in)
		{
			// readFully waits until each declared length is filled and fails with an end-of-file
			// error if the stream ends first, so a truncated entry yields an exception rather than
			// partial data.
			DataInputStream dataInputStream = new DataInputStream(@in);
			int fontDataLength = dataInputStream.readInt();
			byte[] fontData = new byte[fontDataLength];
			dataInputStream.readFully(fontData, 0, fontDataLength);
			int keyLength = dataInputStream.readInt();
			byte[] keyBytes = new byte[keyLength];
			dataInputStream.readFully(keyBytes, 0, keyLength);
			string keyValue = java.lang.String.newhelper(keyBytes, StandardCharsets.UTF_8);
			try
			{
				return new SerializableGeneralFont(fontData, PersistenceKey.create(keyValue));
			}
			catch (FontFormatException ex)
			{
				// A font parsing failure is rethrown as IOException with the original exception as
				// its cause, so callers deal with a single checked exception type.
				throw new IOException(ex);
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 66, 136, 104, 105, 136, 119, 105, 106 })]
		public virtual void write(OutputStream @out, SerializableGeneralFont serializable)
		{
			// The wrapper is neither flushed nor closed, so the caller's stream stays open. For
			// 1000 font bytes and a 3-byte key, the entry is 4 + 1000 + 4 + 3 = 1011 bytes.
			DataOutputStream dataOutputStream = new DataOutputStream(@out);
			byte[] fontData = serializable.getFontData();
			dataOutputStream.writeInt(fontData.Length);
			dataOutputStream.write(fontData);
			byte[] bytes = java.lang.String.instancehelper_getBytes(serializable.getPersistenceKey().keyValue(), StandardCharsets.UTF_8);
			dataOutputStream.writeInt(bytes.Length);
			dataOutputStream.write(bytes);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[HideFromJava]
		[EditorBrowsable(EditorBrowsableState.Never)]
		SolrivikSerializable SolrivikSerializer.read(InputStream input)
		{
			return this.readSerializable(input);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[HideFromJava]
		[LineNumberTable(17)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual SolrivikSerializable readSerializable(InputStream input)
		{
			return this.read(input);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[HideFromJava]
		[LineNumberTable(17)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void write(OutputStream os, SolrivikSerializable serializable)
		{
			// Passing any other serializable type here fails at this cast.
			this.write(os, (SerializableGeneralFont)serializable);
		}
	}
}
