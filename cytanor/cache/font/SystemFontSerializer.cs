/*
 * Converts a SerializableSystemFont to bytes and back with a fixed layout: a big-endian int byte
 * count, the font name in UTF-8, then style and size as big-endian ints. read takes the fields in
 * exactly the order write produces them, so both must change together. The untyped interface
 * methods forward to these typed ones.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.cache;
using IKVM.Attributes;
using java.io;
using java.nio.charset;

namespace cytanor.cache.font
{
	/// <summary>
	/// Serializer for <see cref="T:cytanor.cache.font.SerializableSystemFont" />.
	/// </summary>
	[SourceFile("SystemFontSerializer.java")]
	public class SystemFontSerializer : java.lang.Object, SolrivikSerializer
	{
		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SystemFontSerializer()
		{
		}

		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 162, 136, 104, 104, 107, 141, 105, 137 })]
		public virtual SerializableSystemFont read(InputStream @in)
		{
			DataInputStream dataInputStream = new DataInputStream(@in);
			// For example, the name "Serif" is stored as the int 5 followed by five bytes, so with
			// style and size the entry takes 4 + 5 + 4 + 4 = 17 bytes.
			int nameLength = dataInputStream.readInt();
			byte[] nameBytes = new byte[nameLength];
			dataInputStream.readFully(nameBytes, 0, nameLength);
			string name = java.lang.String.newhelper(nameBytes, StandardCharsets.UTF_8);
			// Style and size are read back as raw ints and passed unchanged to the constructor; no
			// range check happens here.
			int style = dataInputStream.readInt();
			int size = dataInputStream.readInt();
			return new SerializableSystemFont(name, style, size);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 136, 114, 105, 136, 109, 141, 105 })]
		public virtual void write(OutputStream @out, SerializableSystemFont serializable)
		{
			DataOutputStream dataOutputStream = new DataOutputStream(@out);
			byte[] bytes = java.lang.String.instancehelper_getBytes(serializable.getName(), StandardCharsets.UTF_8);
			dataOutputStream.writeInt(bytes.Length);
			dataOutputStream.write(bytes);
			dataOutputStream.writeInt(serializable.getStyle());
			dataOutputStream.writeInt(serializable.getSize());
			// The flush is passed on to the caller's stream, which is left open.
			dataOutputStream.flush();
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
		[LineNumberTable(15)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual SolrivikSerializable readSerializable(InputStream input)
		{
			return this.read(input);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[HideFromJava]
		[LineNumberTable(15)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void write(OutputStream os, SolrivikSerializable serializable)
		{
			// Passing any other serializable type here fails at this cast.
			this.write(os, (SerializableSystemFont)serializable);
		}
	}
}
