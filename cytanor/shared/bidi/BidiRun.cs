/*
 * A mutable run of characters tagged with a bidirectional level, which can be concatenated with
 * another run, reversed in place, or copied into a builder.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.text;
using java.util;

namespace cytanor.shared.bidi
{
	[Obsolete]
	[SourceFile("SourceFile")]
	[global::java.lang.Deprecated(new object[] { (byte)64, "Ljava/lang/Deprecated;" })]
	public class BidiRun : global::java.lang.Object
	{
		internal global::java.lang.StringBuffer chars;

		internal bool rtl;

		internal int level;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 162, 105, 104, 104 })]
		internal BidiRun(global::java.lang.StringBuffer charBuffer, int level)
		{
			// The caller's buffer is stored without copying, so later append or reverse calls also
			// change that buffer.
			chars = charBuffer;
			this.level = level;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 130, 115 })]
		internal virtual void append(BidiRun br)
		{
			chars.append(br.chars);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			99,
			111,
			101,
			110,
			121,
			110,
			101,
			101,
			99
		})]
		internal virtual void reverse()
		{
			// Swaps characters from both ends toward the middle, so "abc" becomes "cba" after one
			// swap. Lengths 0 and 1 skip the loop.
			int i = 0;
			int num = chars.length() - 1;
			while (i < num)
			{
				int value = chars.charAt(i);
				chars.setCharAt(i, chars.charAt(num));
				chars.setCharAt(num, (char)value);
				i++;
				num += -1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 66, 110 })]
		internal virtual void appendTo(global::java.lang.StringBuilder sb1, global::java.lang.StringBuffer sb2)
		{
			sb1.append(chars);
		}
	}
}
