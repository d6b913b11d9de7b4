/*
 * Contract for any source of a matching pair of HTML strings wrapped around highlighted text.
 */
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.search
{
	[SourceFile("com/solrivik/shared/search/HtmlHighlightingTags.java")]
	public interface HtmlHighlightingTags
	{
		string getOpeningTag();

		string getClosingTag();
	}
}
