/*
 * Pairs a structure element with its number-tree key. WriteNode writes only the element's
 * reference, and the key is read through Number().
 */
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class ObjectReference : java.lang.Object, IPdfStructureNode
	{
		public virtual int Number()
		{
			return this.number;
		}

		internal ObjectReference(StructureElement element, int number)
		{
			this.number = number;
			this.element = element;
		}

		public virtual void WriteNode(MemoryStream ms)
		{
			ms.write(this.element.GetReference());
		}

		private StructureElement element;

		private int number;
	}
}
