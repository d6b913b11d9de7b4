/*
 * A font resource: Load takes a name, and GetEntries returns object entries.
 */
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.font
{
	[SourceFile("SourceFile")]
	public interface IFontResource
	{
		object[] GetEntries();

		void Load(string name);
	}
}
