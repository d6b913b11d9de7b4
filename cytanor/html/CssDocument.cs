using cytanor.html.css;


using javax.swing.text;
namespace cytanor.html
{
	/// <summary>
	/// A document for css styles.
	/// </summary>
	public interface CssDocument : javax.swing.text.Document
	{
		/// <summary>
		/// Get the StyleResolver
		/// </summary>
		/// <returns>the StyleResolver</returns>
		StyleResolver getStyleResolver();

		/// <summary>
		/// Creates a branch element that wraps the given element without a tag of its own in the
		/// markup.
		/// </summary>
		AbstractDocument.BranchElement createAnnonymousElement( Element e );

		/// <summary>
		/// Count of sites held by this document.
		/// </summary>
		int getSiteCount();

		/// <summary>
		/// Revision counter of the style data, for telling whether cached lookups are stale.
		/// </summary>
		int getRevision();

		/// <summary>
		/// Whether styles are read for virtual tags, which have no element in the source markup.
		/// </summary>
		bool readStylesOfVirtualTags();
	}
}
