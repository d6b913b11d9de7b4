/*
 * Collects structure elements in the order they are added and writes them as a PDF array of their
 * indirect references. WriteFlags emits that array. WriteNode emits only this object's own
 * reference, so a tree holding the list points at it instead of inlining it. The mcid given at
 * construction is kept unchanged and returned by GetMcid.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.structure
{
	/// <summary>
	/// Lists, in order, the structure elements that own marked content on one page. An element's
	/// index in the list equals the MCID written in its marker.
	/// </summary>
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.report.renderer.pdf.model.structure.IPdfStructureNode"
	})]
	public class ElementList : PdfObject, IPdfStructureNode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			128,
			162,
			110
		})]
		internal virtual void AddChild(StructureElement element)
		{
			// Appending keeps insertion order, so an element's position here is its place in the
			// written array.
			this.elements.@add(element);
		}

		[LineNumberTable(51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int Size()
		{
			return this.elements.size();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			111,
			108,
			104
		})]
		public ElementList(PdfContext context, PageObject page, int mcid) : base(context, PdfObject.ObjectKind.Indirect)
		{
			this.elements = new ArrayList();
			// NumberTree passes its current entry count here, which also becomes the page's
			// StructParents value.
			this.mcid = mcid;
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			105,
			127,
			2,
			109,
			99,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteFlags(MemoryStream ms)
		{
			// 91 and 93 are the ASCII codes of '[' and ']', so an empty list still writes "[]".
			ms.write(91);
			Iterator iterator = this.elements.iterator();
			while (iterator.hasNext())
			{
				PdfObject pdfObject = (PdfObject)iterator.next();
				// Each element goes in as a reference, in insertion order, with no separator added
				// here.
				ms.write(pdfObject.GetReference());
			}
			ms.write(93);
		}

		[LineNumberTable(67)]
		public virtual int GetMcid()
		{
			return this.mcid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			111
		})]
		public virtual void WriteNode(MemoryStream ms)
		{
			ms.write(this.GetReference());
		}

		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/pdf/model/structure/StructureElement;>;")]
		private List elements;

		private int mcid;
	}
}
