using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model
{
	/// <summary>A value that can be written into a pdf object (an object, a reference or a name).</summary>
	public interface IPdfStreamWriter
	{
		void WriteTo(MemoryStream ms);
	}
}
