/*
 * Copies bytes from an input stream to an output stream, either up to a byte limit or until the
 * input ends. The constructor throws IllegalArgumentException if either stream is null, and
 * CopyAll is CopyStream with no limit.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using java.io;
using java.lang;

namespace cytanor.viewer.archive
{
	[SourceFile("SourceFile")]
	public class StreamCopier : Object
	{
		private InputStream input;

		private OutputStream output;

		[LineNumberTable(new byte[] { 159, 135, 162, 233, 61, 104, 168, 104, 104, 113, 145 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StreamCopier(InputStream @is, OutputStream os)
		{
			input = null;
			output = null;
			input = @is;
			output = os;
			if (input == null || output == null)
			{
				string text = "The passed InputStream/OutputStream was null";
				throw new IllegalArgumentException(text);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 107, 102, 227, 69, 100, 236, 69,
			106, 137, 110, 179, 226, 69, 100, 162, 189, 3,
			163, 133, 131, 111, 134, 105
		})]
		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CopyStream(long l)
		{
			// -1 means no limit. The 3072-byte buffer shrinks to the remaining count, so with a
			// limit of 5000 a full first read leaves 1928 and the second read asks for exactly
			// 1928.
			long num = long.MaxValue;
			if (l != -1L)
			{
				num = l;
			}
			int num2 = 10;
			byte[] array = new byte[3072];
			do
			{
				if (num < 3072L)
				{
					array = new byte[(int)num];
				}
				int num3 = input.read(array);
				switch (num3)
				{
					default:
						output.write(array, 0, num3);
						num -= num3;
						break;
					// A zero-byte read sleeps 10 ms and retries. Ten retries are allowed across
					// the whole copy, and the next zero read ends it.
					case 0:
						if (num2 == 0)
						{
							return;
						}
						try
						{
							Thread.sleep(10L);
						}
						catch (InterruptedException)
						{
						}
						num2--;
						break;
					case -1:
						return;
				}
			}
			while (num != 0);
		}

		[LineNumberTable(new byte[] { 159, 131, 162, 107 })]
		[Throws(new string[] { "java.io.IOException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CopyAll()
		{
			CopyStream(-1L);
		}
	}
}
