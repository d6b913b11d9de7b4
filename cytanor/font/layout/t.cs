using cytanor.font.truetype;

namespace cytanor.font.layout
{
	/// <summary>
	/// A font embedded in the viewer's page stream (EmbeddedFontWriter): its subset, the id the
	/// text runs refer to it by (1-based, the record index + 1) and the glyph count it was last
	/// written with.
	/// </summary>
	public class t : java.lang.Object
	{
		public FontSubsetWriter cG;

		public int cH;

		public int cI;

		public t(FontSubsetWriter subset, int id, int glyphCount)
		{
			cG = subset;
			cH = id;
			cI = glyphCount;
		}
	}
}
