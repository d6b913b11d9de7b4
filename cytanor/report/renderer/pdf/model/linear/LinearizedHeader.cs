/*
 * Writes the linearization parameter dictionary. The setters only store values, and WriteBody
 * prints them after /Linearized 1.0 as /L, /H, /O, /E, /N and /T, so any value that was never set
 * is printed as 0.
 */
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class LinearizedHeader : PdfDictionary
	{
		private int fileLength;

		private int hintOffset;

		private int hintLength;

		private int firstPageObject;

		private int firstPageEnd;

		private int pageCount;

		private int mainXrefOffset;

		public LinearizedHeader(PdfContext context) : base(context, PdfObject.ObjectKind.Direct)
		{
		}

		public virtual void SetFileLength(int i)
		{
			fileLength = i;
		}

		public virtual void SetMainXrefOffset(int i)
		{
			mainXrefOffset = i;
		}

		public virtual void SetFirstPageEnd(int i)
		{
			firstPageEnd = i;
		}

		public virtual void SetFirstPageObject(int i)
		{
			firstPageObject = i;
		}

		public virtual void SetPageCount(int i)
		{
			pageCount = i;
		}

		public virtual void SetHintLength(int i)
		{
			hintLength = i;
		}

		public virtual void SetHintOffset(int i)
		{
			hintOffset = i;
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.writeASCII("/Linearized 1.0\n");
			ms.writeASCII("/L ");
			// Every number goes through WriteZeroPaddedNumber; the raw bytes 10, 32 and 93 are
			// newline, space and ']' in ASCII.
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, fileLength);
			ms.write(10);
			// /H packs two numbers into one array: the hint stream's offset, then its length.
			ms.writeASCII("/H [ ");
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, hintOffset);
			ms.write(32);
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, hintLength);
			ms.write(93);
			ms.write(10);
			ms.writeASCII("/O ");
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, firstPageObject);
			ms.write(10);
			ms.writeASCII("/E ");
			// /E is the end position of the first page's section, and /N is the page count.
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, firstPageEnd);
			ms.write(10);
			ms.writeASCII("/N ");
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, pageCount);
			ms.write(10);
			ms.writeASCII("/T ");
			// /T is the value given to SetMainXrefOffset, the main cross-reference position.
			PdfPrimitiveWriter.WriteZeroPaddedNumber(ms, mainXrefOffset);
			ms.write(10);
		}
	}
}
