/*
 * Hands out consecutive object numbers and writes the matching cross-reference table and trailer.
 * A section built from another continues the numbering where the previous one stopped and shares
 * its offset table, and the sections are chained by /Prev. Objects must receive their numbers
 * through AssignObjectNumber and have their offsets recorded in the shared PdfOffsetTable before
 * WriteSection runs, unless reset is true. The file offset and startxref value must be set before
 * writing, because they appear in this or the next trailer.
 */
using cytanor.font;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using java.lang;
using java.text;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class XrefSection : Object
	{
		private int firstObject;

		private int nextObject;

		private PdfOffsetTable offsetTable;

		private XrefSection previous;

		private int fileOffset;

		private PdfObject root;

		private byte[] fileIdentifier;

		private int startXref;

		private int entriesOffset;

		private DocumentInfo info;

		private PdfObject encrypt;

		public virtual void WriteSection(MemoryStream ms, bool reset)
		{
			// Only a section that starts at object 1 counts as first. It opens its subsection at 0
			// and adds the free entry for object 0.
			bool isFirstSection = firstObject == 1;
			int start = ms.size();
			ms.writeASCII("xref\n");
			if (isFirstSection)
			{
				ms.writeASCII("0 ");
			}
			else
			{
				ms.writeIntAsString(firstObject);
				ms.write(32);
			}
			// For a first section with objects 1 to 9 assigned, nextObject is 10 and the count is
			// 10, including object 0. A later section covering objects 10 to 14 writes "10 5".
			int count = nextObject - firstObject + (isFirstSection ? 1 : 0);
			ms.writeIntAsString(count);
			ms.write(10);
			// This offset is measured from the start of the section, and GetEntriesOffset adds the
			// section's file offset to make it absolute.
			entriesOffset = ms.size() - start;
			if (isFirstSection)
			{
				ms.writeASCII("0000000000 65535 f \n");
			}
			for (int i = firstObject; i < nextObject; i++)
			{
				// With reset, every entry is written with offset 0 and the offset table is not
				// consulted. Without it, an object number missing from the table throws.
				int offset = (reset ? 0 : offsetTable.GetOffsetById(i));
				string value = ((DecimalFormat)PdfSyntax.PaddedNumberFormatData.get()).format(offset);
				ms.write(FontMapper.getBytes(value));
				ms.write(PdfSyntax.XrefInUseEntryData);
			}
			ms.writeASCII("trailer\n<<\n/Size ");
			// A section with no predecessor uses its entry count as /Size. A chained section uses
			// nextObject and adds /Prev pointing at the previous section's file offset.
			if (previous == null)
			{
				ms.writeIntAsString(count);
				ms.write(10);
			}
			else
			{
				ms.writeIntAsString(nextObject);
				ms.writeASCII("\n/Prev ");
				PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, previous.fileOffset);
				ms.write(10);
			}
			if (root != null)
			{
				ms.writeASCII("/Root ");
				root.WriteTo(ms);
			}
			if (info != null)
			{
				ms.writeASCII("/Info ");
				info.WriteTo(ms);
			}
			if (encrypt != null)
			{
				ms.writeASCII("/Encrypt ");
				encrypt.WriteTo(ms);
			}
			if (fileIdentifier != null)
			{
				// The same identifier is written as both elements of the ID array.
				ms.write(PdfSyntax.IdKeyData);
				ms.write(FontMapper.getBytes("[<"));
				ms.writeBytesAsHexString(fileIdentifier);
				ms.write(FontMapper.getBytes(">\n<"));
				ms.writeBytesAsHexString(fileIdentifier);
				ms.write(FontMapper.getBytes(">] "));
			}
			ms.write(PdfSyntax.StartXrefTrailerData);
			ms.writeIntAsString(startXref);
			ms.write(PdfSyntax.EofMarkerData);
		}

		public virtual void SetFileOffset(int offset)
		{
			fileOffset = offset;
		}

		public XrefSection(PdfOffsetTable offsetTable)
		{
			firstObject = 1;
			nextObject = 1;
			this.offsetTable = offsetTable;
		}

		public XrefSection(XrefSection previous)
		{
			firstObject = 1;
			nextObject = 1;
			offsetTable = previous.offsetTable;
			this.previous = previous;
			// Numbering continues from the previous section, so this section counts as first only
			// if the previous one had assigned no objects.
			firstObject = (nextObject = previous.nextObject);
		}

		public virtual int GetFileOffset()
		{
			return fileOffset;
		}

		public virtual int GetEntriesOffset()
		{
			return entriesOffset + GetFileOffset();
		}

		public virtual void SetInfo(DocumentInfo info)
		{
			this.info = info;
		}

		public virtual void SetFileIdentifier(byte[] barr)
		{
			fileIdentifier = barr;
		}

		public virtual void SetStartXref(int offset)
		{
			startXref = offset;
		}

		public virtual void SetRoot(PdfObject root)
		{
			this.root = root;
		}

		public virtual void SetEncrypt(PdfObject encrypt)
		{
			this.encrypt = encrypt;
		}

		public virtual void AssignObjectNumber(PdfObject obj)
		{
			// The post-increment hands out the current number and then advances, so the first
			// object of a first section gets number 1.
			obj.SetObjectNumber(nextObject++);
		}
	}
}
