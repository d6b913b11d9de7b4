/*
 * Holds the viewer's line spacing, tab width and font; the constructor sets nothing, so they start
 * as zero and null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using IKVM.Attributes;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public class ViewerOptions : java.lang.Object
	{
		internal int LineSpacing;

		internal int TabWidth;

		internal java.awt.Font ViewerFont;

		[LineNumberTable(5)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerOptions()
		{
		}
	}
}
