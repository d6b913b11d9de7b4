/*
 * Reads multi-byte integers in little-endian order from a wrapped stream, alongside
 * DataInputStream's big-endian readers.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using Runtime = IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.lib.swing.ico
{
	[SourceFile("LittleEndianInputStream.java")]
	public class LittleEndianInputStream : java.io.DataInputStream
	{
		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 132, 162, 104, 104, 104, 136, 101, 172 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int readIntLE()
		{
			// Combines four bytes lowest first: bytes 01 02 03 04 give 0x04030201. Only the last
			// read is tested for end of stream, which raises EOFException.
			int i = read();
			int j = read();
			int k = read();
			int l = read();
			if (l < 0)
			{
				
				throw new java.io.EOFException();
			}
			else
			{
				return l << 24 | k << 16 | j << 8 | i << 0;
			}
		}

		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 159, 136, 162, 104, 136, 101, 172 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual short readShortLE()
		{
			// Reads two bytes, low byte first: 34 12 gives 0x1234, and the short cast makes FF FF
			// read as -1.
			int i = read();
			int j = read();
			if (j < 0)
			{
				
				throw new java.io.EOFException();
			}
			else
			{
				return (short)(j << 8 | i << 0);
			}
		}

		[LineNumberTable(new byte[] { 159, 138, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LittleEndianInputStream(java.io.InputStream @in) : base(@in)
		{
		}
	}
}
