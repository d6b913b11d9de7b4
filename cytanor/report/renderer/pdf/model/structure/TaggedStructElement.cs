/*
 * Writes one structure element as a PDF StructElem dictionary: its role, page, optional parent and
 * optional label, followed by whatever the base class writes. Where it is referenced from
 * elsewhere, it writes only its own indirect reference.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.renderer.pdf.model.structure;
using cytanor.shared.utils;
using IKVM.Attributes;

namespace cytanor.report.renderer.pdf.model.structure
{
	[SourceFile("SourceFile")]
	public class TaggedStructElement : StructureElement
	{
		/// <summary>
		/// Always created as an indirect object, so parents and kids can point to it by reference.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			112,
			104,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TaggedStructElement(PdfContext context, StructureElement parent, StructTreeRoot.StructureRole role, PageObject page) : base(context, parent, PdfObject.ObjectKind.Indirect)
		{
			this.role = role;
			this.page = page;
		}

		/// <summary>
		/// /P is written only when a parent exists. base.WriteBody runs last, so its entries follow
		/// these keys in the same dictionary.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			108,
			108,
			114,
			108,
			114,
			104,
			100,
			108,
			173,
			105,
			108,
			105,
			109,
			105,
			105,
			108,
			105,
			109,
			105,
			137,
			106
		})]
		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.writeASCII("/Type/StructElem");
			ms.writeASCII("/S/");
			ms.writeASCII(this.role.toString());
			ms.writeASCII("/Pg ");
			ms.write(this.page.GetReference());
			StructureElement parentElement = this.GetParent();
			if (parentElement != null)
			{
				ms.writeASCII("/P ");
				ms.write(parentElement.GetReference());
			}
			// When a label exists, it is written both as the actual text and as the alternate
			// text, as a UTF-16BE hex string.
			if (this.GetLabel() != null)
			{
				ms.writeASCII("/ActualText ");
				TaggedStructElement.WriteTextString(ms, this.GetLabel());
				ms.write(10);
				ms.writeASCII("/Alt ");
				TaggedStructElement.WriteTextString(ms, this.GetLabel());
				ms.write(10);
			}
			base.WriteBody(ms);
		}

		/// <summary>
		/// Writes only the reference, so a kids list points to this element instead of inlining its
		/// dictionary.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			111
		})]
		public override void WriteStructure(MemoryStream ms)
		{
			ms.write(this.GetReference());
		}

		/// <summary>
		/// "&lt;FEFF" opens a hex string with the UTF-16BE byte-order mark, and the final byte
		/// closes it with "&gt;". For example, "A" is written as &lt;FEFF0041&gt;.
		/// </summary>
		private static void WriteTextString(MemoryStream ms, string text)
		{
			ms.writeASCII("<FEFF");
			ms.writeBytesAsHexString(System.Text.Encoding.BigEndianUnicode.GetBytes(text));
			ms.write(62);
		}

		private StructTreeRoot.StructureRole role;

		private PageObject page;
	}
}
