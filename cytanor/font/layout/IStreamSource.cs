/*
 * A single-method source that hands out a MemoryStream from OpenStream.
 */
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.font.layout
{
	[SourceFile("SourceFile")]
	public interface IStreamSource
	{
		MemoryStream OpenStream();
	}
}
