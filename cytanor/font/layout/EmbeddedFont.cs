using cytanor.font.truetype;

namespace cytanor.font.layout
{
	/// <summary>
	/// A font embedded in the viewer's page stream (EmbeddedFontWriter): its subset, the id the
	/// text runs refer to it by (1-based, the record index + 1) and the glyph count it was last
	/// written with.
	/// </summary>
	public class EmbeddedFont : java.lang.Object
	{
		public FontSubsetWriter subset;

		public int id;

		public int glyphCount;

		public EmbeddedFont(FontSubsetWriter subset, int id, int glyphCount)
		{
			this.subset = subset;
			this.id = id;
			this.glyphCount = glyphCount;
		}
	}
}
