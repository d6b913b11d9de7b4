/*
 * Builds DNS wire-format bytes in the inherited in-memory buffer. writeName splits a dotted name
 * into labels, writes each through writeLengthAndUTF as a count byte plus encoded characters, and
 * ends the name with a zero byte. writeShort and writeInt write big-endian integers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.util;
using java.util.concurrent;

#pragma warning disable 1717, 0162, 0219, 0668

namespace cytanor.mdns
{
	[SourceFile("SourceFile")]
	public class MDNSOutputStream : ByteArrayOutputStream
	{
		/// <summary>
		/// Each pass writes the text before the next dot, then drops it and one following dot; for
		/// "a.b." the labels "a" and "b" are written, and the empty rest writes the terminating
		/// zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 124, 162, 131, 106, 101, 136, 101, 106, 130, 138, 111, 105, 110, 137 })]
		public virtual void writeName(string name)
		{
			string str2 = name;
			do
			{
				int num = String.instancehelper_indexOf(str2, 46);
				if (num < 0)
				{
					num = String.instancehelper_length(str2);
				}
				// An empty rest, a leading dot or two dots in a row make a zero-length label,
				// which ends the name.
				if (num <= 0)
				{
					write(0);
					return;
				}
				string str3 = String.instancehelper_substring(str2, 0, num);
				writeLengthAndUTF(str3, 0, String.instancehelper_length(str3));
				str2 = String.instancehelper_substring(str2, num);
				if (String.instancehelper_startsWith(str2, "."))
				{
					str2 = String.instancehelper_substring(str2, 1);
				}
			}
			while (true);
		}

		/// <summary>
		/// Writes the high byte first, so 0x1234 gives 0x12 then 0x34.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 66, 106, 106 })]
		public virtual void writeShort(int value)
		{
			write((int)((uint)value >> 8));
			write(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(10)]
		public MDNSOutputStream() : base()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 98, 107, 106 })]
		public virtual void writeInt(int value)
		{
			writeShort((int)((uint)value >> 16));
			writeShort(value);
		}

		/// <summary>
		/// The first loop sums the encoded size for the single length byte. The second writes
		/// characters 1 to 127 as one byte, those above 2047 as three, and the rest as two, so
		/// character 0 becomes C0 80.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{ 159, 133, 98, 99, 103, 107, 106, 135, 105, 135, 
			229, 56, 231, 77, 136, 106, 108, 108, 142, 106, 
			117, 116, 150, 116, 244, 53, 234, 79
		})]
		public virtual void writeLengthAndUTF(string str, int off, int len)
		{
			int num = 0;
			int num2 = 0;
			while (num2 < len)
			{
				int num3 = String.instancehelper_charAt(str, off + num2);
				if (num3 >= 1 && num3 <= 127)
				{
					num++;
				}
				else if (num3 > 2047)
				{
					num += 3;
				}
				else
				{
					num += 2;
				}
				num2++;
			}
			write(num);
			for (int i = 0; i < len; i++)
			{
				int c = String.instancehelper_charAt(str, off + i);
				if (c >= 1 && c <= 127)
				{
					write(c);
				}
				else if (c > 2047)
				{
					write((224 | (c >> 12 & 15)));
					write((128 | (c >> 6 & 63)));
					write((128 | (c >> 0 & 63)));
				}
				else
				{
					write((192 | (c >> 6 & 31)));
					write((128 | (c >> 0 & 63)));
				}
			}
		}
	}
}
