/*
 * Writes the stored int into the structure output through writeIntAsString.
 */
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class IntegerLeaf : global::java.lang.Object, IPdfStructureWriter
	{
		public IntegerLeaf(int i)
		{
			this.value = i;
		}

		public virtual void WriteStructure(MemoryStream ms)
		{
			ms.writeIntAsString(this.value);
		}

		private int value;
	}
}
