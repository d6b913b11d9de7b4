/*
 * A node of the structure tree that keeps its kids in insertion order. Its constructor adds it to
 * its parent's kids, so a child is listed as soon as it is created. WriteBody writes the kids
 * under /K, and WriteStructure writes only this element's reference, so nested elements appear as
 * references.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class StructureElement : PdfDictionary, IPdfStructureWriter
	{
		public virtual void AddKid(IPdfStructureWriter kid)
		{
			this.kids.add(kid);
		}

		internal virtual void SetLabel(string str)
		{
			this.label = str;
		}

		internal StructureElement(PdfContext context, StructureElement parent, PdfObject.ObjectKind kind) : base(context, kind)
		{
			this.kids = new java.util.ArrayList();
			this.parent = parent;
			if (parent != null)
			{
				parent.AddKid(this);
			}
		}

		internal virtual string GetLabel()
		{
			return this.label;
		}

		/// <summary>
		/// No kids writes nothing, one kid is written bare, and two or more are wrapped in an
		/// array.
		/// </summary>
		protected internal override void WriteBody(MemoryStream ms)
		{
			int num = this.kids.size();
			if (num != 0)
			{
				ms.writeASCII("/K ");
				if (num != 1)
				{
					ms.write(91);
				}
				global::java.util.Iterator iterator = this.kids.iterator();
				while (iterator.hasNext())
				{
					((IPdfStructureWriter)iterator.next()).WriteStructure(ms);
				}
				if (num != 1)
				{
					ms.write(93);
				}
			}
		}

		public virtual StructureElement GetParent()
		{
			return this.parent;
		}

		public virtual void WriteStructure(MemoryStream ms)
		{
			ms.write(this.GetReference());
		}

		private global::java.util.List kids;

		private StructureElement parent;

		private string label;
	}
}
