using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// What the RTF export can render, and its fonts: every font used is measured through the
	/// document's font table, which also enters it there. With the user property editable=true the
	/// export writes flowing tables instead of positioned frames, and then has no rotated text.
	/// </summary>
	public class RtfCapabilities : FontMetricsBase
	{
		private readonly FontTableWriter fontTable;

		private bool editable;

		internal RtfCapabilities(FontTableWriter fontTable)
		{
			this.fontTable = fontTable;
		}

		public virtual void setUserProperties(java.util.Properties props)
		{
			editable = props != null && java.lang.Boolean.parseBoolean(props.getProperty("editable"));
		}

		public override SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
		{
			return SessionFontFlyweight.GetOrCreate(fontTable.CreateLayoutFont(fontName, style, size, text));
		}

		public override bool SupportsRotatedText()
		{
			return !editable;
		}
	}
}
