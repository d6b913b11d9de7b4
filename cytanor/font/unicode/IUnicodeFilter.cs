/*
 * A filter that decides which UnicodeBlock values pass, with an IsDefault flag.
 */
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.font.unicode
{
	[SourceFile("SourceFile")]
	public interface IUnicodeFilter
	{
		bool Accepts(UnicodeBlock block);

		bool IsDefault();
	}
}
