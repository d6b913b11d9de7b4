/*
 * Keeps a list of entries whose position in the list is their key, and writes them as a /Nums
 * array. AddEntry appends one element reference. GetOrCreatePage appends one ElementList per page
 * until ClearCurrentPage resets it.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
namespace cytanor.report.renderer.pdf.model.structure
{
	public class NumberTree : PdfDictionary
	{
		public NumberTree(PdfContext context) : base(context, PdfObject.ObjectKind.IndirectFoot)
		{
			this.entries = new java.util.ArrayList();
		}

		public virtual void ClearCurrentPage()
		{
			this.currentPage = null;
		}

		/// <summary>
		/// The key is the list size before appending, so the first entry gets 0.
		/// </summary>
		public virtual ObjectReference AddEntry(StructureElement element)
		{
			ObjectReference reference = new ObjectReference(element, this.entries.size());
			this.entries.add(reference);
			return reference;
		}

		/// <summary>
		/// The first call after a reset appends a new list and passes its GetMcid to the page;
		/// later calls reuse it.
		/// </summary>
		public virtual ElementList GetOrCreatePage(PageObject page)
		{
			if (this.currentPage == null)
			{
				this.currentPage = new ElementList(this.GetContext(), page, this.entries.size());
				this.entries.add(this.currentPage);
				page.SetStructParent(this.currentPage.GetMcid());
			}
			return this.currentPage;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.writeASCII("/Nums[");
			// Counts the pairs on the current line, so a line break comes before the 5th, 9th and
			// later pairs.
			int num = 0;
			int i = 0;
			while (i < this.entries.size())
			{
				if (num == 4)
				{
					num = 0;
					ms.write(10);
				}
				ms.write(32);
				ms.writeIntAsString(i);
				ms.write(32);
				((IPdfStructureNode)this.entries.get(i)).WriteNode(ms);
				i++;
				num++;
			}
			ms.write(93);
		}

		private global::java.util.List entries;

		private ElementList currentPage;
	}
}
