/*
 * Reads a structure into a SubFontIndex; ReadStructure may throw java.io.EOFException, as its
 * Throws attribute declares.
 */
using cytanor.font.layout;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;

namespace cytanor.font.type1.structs
{
	[SourceFile("SourceFile")]
	public interface IType1Parser
	{
		[Throws(new string[] { "java.io.EOFException" })]
		SubFontIndex ReadStructure();
	}
}
