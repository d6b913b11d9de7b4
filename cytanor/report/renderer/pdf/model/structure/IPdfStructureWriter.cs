using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.structure
{
	/// <summary>A kid of a structure element in the tagged-pdf structure tree.</summary>
	public interface IPdfStructureWriter
	{
		void WriteStructure(MemoryStream ms);
	}
}
