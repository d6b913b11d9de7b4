/*
 * Creates a fixed 1×1 BufferedImage of image type 2, so every instance holds exactly one pixel and
 * callers cannot choose the size or type.
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt.image;

namespace cytanor.cache.image
{
	[SourceFile("SourceFile")]
	public class DummyIntermediateImage : BufferedImage
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 138, 98, 108
		})]
		public DummyIntermediateImage()
			: base(1, 1, 2)
		{
		}
	}
}
