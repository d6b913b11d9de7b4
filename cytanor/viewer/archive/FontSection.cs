/*
 * Stores a list of font byte arrays as an archive entry named "fonts". The two-argument
 * constructor pulls the fonts from RenderData by consecutive ID. Write stores them as a count
 * followed by length-prefixed blobs, and Read parses that layout back into a fresh list.
 * getFontCount and getFontData then expose the list using the same 1-based IDs.
 */
namespace cytanor.viewer.archive
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public sealed class FontSection : global::cytanor.viewer.archive.ArchiveEntry
	{
		/// <summary>
		/// Font blobs in ID order, with index 0 holding ID 1. The parameterless constructor leaves
		/// this unset, so Read must run before any other member is used on such an instance.
		/// </summary>
		private global::java.util.ArrayList fonts;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 130, 110 })]
		public FontSection() : base("fonts")
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 124, 98, 101, 162, 132, 131, 136, 109, 164, 163, 103, 104, 201, 107, 163, 142, 
				100, 102
			})]
		private void LoadFonts(global::cytanor.viewer.RenderData rd, int i)
		{
			// -1 asks for no fonts; any other value below 1 also adds nothing because the loop
			// never runs.
			if (i == -1)
			{
				return;
			}
			// Checksum of the previously added font; -1 means none has been added yet.
			long num = -1L;
			for (int i2 = 1; i2 <= i; i2++)
			{
				global::cytanor.viewer.RenderData renderData = rd;
				int fontID = i2;
				byte[] fontData = renderData.getFontData(fontID);
				// A null result ends the scan early, so fewer than i fonts may be stored.
				if (fontData == null)
				{
					break;
				}
				global::java.util.zip.Adler32 ctx = new global::java.util.zip.Adler32();
				ctx.update(fontData);
				long num2 = ctx.getValue();
				// Stops when a font's Adler-32 equals the one just before it. For example, if IDs
				// 2 and 3 give the same checksum, only IDs 1 and 2 are kept. Only adjacent fonts
				// are compared.
				if (num != -1L && num == num2)
				{
					break;
				}
				fonts.add(fontData);
				num = num2;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 128, 66, 110, 108, 139 })]
		public FontSection(global::cytanor.viewer.RenderData rd, int i) : base("fonts")
		{
			fonts = new global::java.util.ArrayList();
			LoadFonts(rd, i);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(111)]
		public int getFontCount()
		{
			return fonts.size();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(121)]
		public byte[] getFontData(int fontID)
		{
			// Converts the 1-based ID to a list index, so ID 1 reads element 0.
			return (byte[])fonts.get(fontID - 1);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 110, 130, 114, 113, 120, 105, 232, 61, 231, 
				69, 105
			})]
		public override void Write(global::java.io.DataOutputStream dos)
		{
			// Layout: an int font count, then for each font an int byte length followed by its
			// bytes.
			dos.writeInt(fonts.size());
			for (int i = 0; i < fonts.size(); i++)
			{
				byte[] array = (byte[])fonts.get(i);
				dos.writeInt(array.Length);
				dos.write(array);
			}
			dos.flush();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 106, 98, 108, 104, 103, 104, 104, 106, 106, 
				105, 239, 58, 231, 72
			})]
		public override void Read(global::java.io.DataInputStream dis)
		{
			// Replaces any existing list so a repeated Read does not append to earlier fonts.
			fonts = new global::java.util.ArrayList();
			int num = dis.readInt();
			for (int i = 0; i < num; i++)
			{
				int count = dis.readInt();
				// Throws IOException for a negative length before anything is copied.
				if (count < 0)
				{
					throw new global::java.io.IOException("Invalid font data length in archive");
				}
				global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
				global::cytanor.viewer.archive.StreamCopier copier = new global::cytanor.viewer.archive.StreamCopier(dis, byteArrayOutputStream);
				copier.CopyStream(count);
				byte[] fontData = byteArrayOutputStream.toByteArray();
				fonts.add(fontData);
			}
		}
	}
}
