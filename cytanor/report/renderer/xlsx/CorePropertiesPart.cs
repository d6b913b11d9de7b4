namespace cytanor.report.renderer.xlsx
{
	/// <summary>
	/// The core properties part (docProps/core.xml) that the package relationships and content
	/// types name; it carries no properties, only its namespaces.
	/// </summary>
	internal class CorePropertiesPart : PartWriterBase
	{
		internal CorePropertiesPart(XlsxWriter writer) : base(writer, "docProps/core.xml", "cp:coreProperties")
		{
		}

		protected internal override void WriteContent()
		{
			XlsxWriter writer = GetPartWriter();
			writer.WriteAttribute("xmlns:cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
			writer.WriteAttribute("xmlns:dc", "http://purl.org/dc/elements/1.1/");
			writer.WriteAttribute("xmlns:dcterms", "http://purl.org/dc/terms/");
		}
	}
}
