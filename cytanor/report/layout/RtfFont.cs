/*
 * Pairs a font name with an integer index, both set once in the constructor; nothing in the class
 * changes them afterward, so the two getters always return the values the instance was built with.
 */
using System;


namespace cytanor.report.layout
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class RtfFont : java.lang.Object
	{
		private string name;

		private int fontIndex;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 98, 105, 104, 104
		})]
		internal RtfFont(string n, int fontIndex)
		{
			this.name = n;
			this.fontIndex = fontIndex;
		}

		[global::IKVM.Attributes.LineNumberTable(31)]
		internal virtual string getFontName()
		{
			return this.name;
		}

		[global::IKVM.Attributes.LineNumberTable(39)]
		internal virtual int GetFontIndex()
		{
			return this.fontIndex;
		}
	}
}
