/*
 * Writes the relationships part for one worksheet, stored at xl/worksheets/_rels/sheetN.xml.rels,
 * where N is the sheet index given to the constructor. WriteContent reads that sheet's flag entry
 * and style map from the writer. It emits a comments and VML drawing pair, a drawing link, and one
 * external hyperlink per map entry. The relationship ids written here are the ones the sheet XML
 * refers to, so fixed ids and map-supplied ids must not collide.
 */
#pragma warning disable 1591

namespace cytanor.report.renderer.xlsx
{
	internal class SheetRelationshipsPart : PartWriterBase
	{
		/// <summary>
		/// The part path is built from sheetIndex, so sheet 3 writes
		/// xl/worksheets/_rels/sheet3.xml.rels with root element Relationships.
		/// </summary>
		internal SheetRelationshipsPart(XlsxWriter writer, int sheetIndex) : base(writer, new java.lang.StringBuilder().append("xl/worksheets/_rels/sheet").append(sheetIndex).append(".xml.rels").toString(), "Relationships")
		{
			this.sheetIndex = sheetIndex;
			// Nothing in this class changes this value, so the drawing relationship is always
			// written as rId2.
			this.drawingRelationId = 2;
		}

		protected internal override void WriteContent()
		{
			XlsxWriter writer = GetPartWriter();
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
			FlagHolder flags = writer.GetSheetEntry(this.sheetIndex);
			// The comments and VML drawing relationships are written together under fixed ids rId3
			// and rId4. Their targets go up one level from the worksheets folder, for example
			// ../comments3.xml for sheet 3.
			if (flags.GetThirdFlag())
			{
				writer.EmptyElement("Relationship");
				writer.WriteAttribute("Id", "rId3");
				writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/comments");
				writer.WriteAttribute("Target", new java.lang.StringBuilder().append("../comments").append(this.sheetIndex).append(".xml").toString());
				writer.EmptyElement("Relationship");
				writer.WriteAttribute("Id", "rId4");
				writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing");
				writer.WriteAttribute("Target", new java.lang.StringBuilder().append("../drawings/vmlDrawing").append(this.sheetIndex).append(".vml").toString());
			}
			if (flags.GetFirstFlag())
			{
				writer.EmptyElement("Relationship");
				writer.WriteAttribute("Id", new java.lang.StringBuilder().append("rId").append(this.drawingRelationId).toString());
				writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing");
				writer.WriteAttribute("Target", new java.lang.StringBuilder().append("../drawings/drawing").append(this.sheetIndex).append(".xml").toString());
			}
			// Each entry maps a target string (the key) to a relationship number (the value), so a
			// value of 5 is written as rId5. A null map means the sheet has no hyperlinks and adds
			// nothing.
			java.util.Map map = writer.GetStyleMap(this.sheetIndex);
			if (map != null)
			{
				java.util.Iterator iterator = map.entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					writer.EmptyElement("Relationship");
					writer.WriteAttribute("Id", new java.lang.StringBuilder().append("rId").append(entry.getValue()).toString());
					// Hyperlinks point outside the package, so TargetMode is External and the key
					// is written verbatim as the Target.
					writer.WriteAttribute("TargetMode", "External");
					writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink");
					writer.WriteAttribute("Target", (string)entry.getKey());
				}
			}
		}

		private int sheetIndex;

		private int drawingRelationId;
	}
}
