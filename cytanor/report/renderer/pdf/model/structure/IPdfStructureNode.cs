using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.structure
{
	/// <summary>A value of the structure parent tree (a page's marked-content list or an object reference).</summary>
	public interface IPdfStructureNode
	{
		void WriteNode(MemoryStream ms);
	}
}
