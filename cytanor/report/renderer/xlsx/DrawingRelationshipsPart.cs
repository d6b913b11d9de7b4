/*
 * Writes the relationships part for one drawing, named from the index passed in; index 3 gives
 * "xl/drawings/_rels/drawing3.xml.rels". SetItems must run before the part is written. It keeps
 * the anchor and image lists and gives each captioned anchor a relation id. WriteContent then
 * emits an external hyperlink relationship for each captioned anchor. For each image, it emits a
 * hyperlink when the image has a name, plus one image relationship per distinct image number.
 */
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class DrawingRelationshipsPart : PartWriterBase
	{
		internal DrawingRelationshipsPart(XlsxWriter writer, int i) : base(writer, new StringBuilder().append("xl/drawings/_rels/drawing").append(i).append(".xml.rels").toString(), "Relationships")
		{
		}

		internal virtual void SetItems(ArrayList anchors, ArrayList images)
		{
			this.anchors = anchors;
			this.images = images;
			XlsxWriter writer = this.GetPartWriter();
			if (anchors != null && !anchors.isEmpty())
			{
				Iterator iterator = anchors.iterator();
				while (iterator.hasNext())
				{
					XlsxDrawingAnchor anchor = (XlsxDrawingAnchor)iterator.next();
					if (anchor.HasCaption())
					{
						// Ids come from the shared writer counter in list order. WriteContent
						// reads them back as "rId" plus the id, so it must see the same list.
						anchor.SetRelationId(writer.NextImageId());
						this.hasHyperlinks = true;
					}
				}
			}
		}

		protected internal override void WriteContent()
		{
			XlsxWriter writer = this.GetPartWriter();
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/relationships");
			if (this.anchors != null)
			{
				Iterator iterator = this.anchors.iterator();
				while (iterator.hasNext())
				{
					XlsxDrawingAnchor anchor = (XlsxDrawingAnchor)iterator.next();
					if (anchor.HasCaption())
					{
						writer.EmptyElement("Relationship");
						writer.WriteAttribute("Id", new StringBuilder().append("rId").append(anchor.GetRelationId()).toString());
						writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink");
						writer.WriteAttribute("Target", anchor.GetCaption());
						writer.WriteAttribute("TargetMode", "External");
					}
				}
			}
			if (this.images != null)
			{
				// Tracks the image numbers already written, so images that share a number produce
				// one image relationship. For example, two images numbered 2 give a single rId2
				// that targets ../media/image2.png.
				HashSet hashSet = new HashSet();
				Iterator iterator2 = this.images.iterator();
				while (iterator2.hasNext())
				{
					ExcelImage image = (ExcelImage)iterator2.next();
					if (image.HasName())
					{
						writer.EmptyElement("Relationship");
						writer.WriteAttribute("Id", new StringBuilder().append("rId").append(image.Slot()).toString());
						writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink");
						writer.WriteAttribute("Target", image.Name());
						writer.WriteAttribute("TargetMode", "External");
					}
					Integer integer = Integer.valueOf(image.Number());
					if (!hashSet.contains(integer))
					{
						writer.EmptyElement("Relationship");
						writer.WriteAttribute("Id", new StringBuilder().append("rId").append(image.Number()).toString());
						writer.WriteAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image");
						writer.WriteAttribute("Target", new StringBuilder().append("../media/image").append(image.Number()).append(".png").toString());
						hashSet.add(integer);
					}
				}
			}
		}

		private ArrayList anchors;

		private ArrayList images;

		private bool hasHyperlinks;
	}
}
