/*
 * Writes the workbook parts when constructed. For each level from 1 to GetLevel that has the
 * outline flag and any cells or images, it writes the drawing relationships part and then the
 * drawing part, both numbered by level. It then registers images and writes comments, workbook
 * relationships, styles and the workbook. A ReportException is logged through BaseUtils.error
 * rather than thrown, and the parts after the failure are not written.
 */
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class XlsxPartsWriter : Object
	{
		private void WriteParts()
		{
			int levelCount = this.writer.GetLevel();
			int i = 1;
			while (i <= levelCount)
			{
				if (this.writer.HasOutlineFlag(i))
				{
					ArrayList cells = this.writer.GetCellRow(i);
					// The full image list is passed for every level, so each drawing's
					// relationships list all images.
					ArrayList images = this.writer.GetImages();
					if (cells != null || images != null)
					{
						DrawingRelationshipsPart relationships = new DrawingRelationshipsPart(this.writer, i);
						// SetItems assigns the relation ids for captioned anchors before the part
						// is written.
						relationships.SetItems(cells, images);
						relationships.WritePart();
						DrawingPart drawing = new DrawingPart(this.writer, i);
						drawing.SetShapes(cells);
						drawing.WritePart();
					}
				}
				i++;
			}
			new ImageRegistrar(this.writer).RegisterImages();
			new SheetCommentsWriter(this.writer);
			new WorkbookRelationshipsPart(this.writer).WritePart();
			this.writer.GetStyleBuilder().WritePart();
			new WorkbookPart(this.writer).WritePart();
		}

		internal XlsxPartsWriter(XlsxWriter writer)
		{
			this.writer = writer;
			try
			{
				this.WriteParts();
			}
			catch (ReportException ex)
			{
				BaseUtils.error(ex);
			}
		}

		private XlsxWriter writer;
	}
}
