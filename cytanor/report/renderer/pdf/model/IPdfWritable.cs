using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>An indirect object a page lists by reference (its annotations).</summary>
	public interface IPdfWritable
	{
		void Serialize(MemoryStream ms);
	}
}
