/*
 * Writes an inline OBJR dictionary holding the page's reference under /Pg and the stored reference
 * bytes, copied as given, under /Obj.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class ObjectRefDictionary : global::java.lang.Object, IPdfStructureWriter
	{
		protected internal ObjectRefDictionary(byte[] objectReference, PageObject page)
		{
			this.objectReference = objectReference;
			this.page = page;
		}

		public virtual void WriteStructure(MemoryStream ms)
		{
			ms.writeASCII("<</Type/OBJR/Pg ");
			ms.write(this.page.GetReference());
			ms.writeASCII("/Obj ");
			ms.write(this.objectReference);
			ms.writeASCII(">>");
		}

		private byte[] objectReference;

		private PageObject page;
	}
}
