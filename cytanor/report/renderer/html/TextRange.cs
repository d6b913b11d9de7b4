/*
 * Pairs an offset with a second integer stored as fontSize, both fixed at construction; getOffset
 * returns the first and GetLength returns the second.
 */
namespace cytanor.report.renderer.html;

public class TextRange : java.lang.Object
	{
		private int offset;

		private int fontSize;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 138, 66, 105, 104, 104
		})]
		internal TextRange(int offset, int fontSize) : base()
		{
			this.offset = offset;
			this.fontSize = fontSize;
		}

		[IKVM.Attributes.LineNumberTable(34)]
		internal virtual int GetLength()
		{
			return this.fontSize;
		}

		[IKVM.Attributes.LineNumberTable(26)]
		internal virtual int getOffset()
		{
			return this.offset;
		}
}
