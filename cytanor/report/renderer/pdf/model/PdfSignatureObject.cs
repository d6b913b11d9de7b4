/*
 * Builds a PDF signature dictionary for a detached PKCS#7 signature and later patches the finished
 * output in place. WriteBody writes a placeholder Contents hex string and records its bounds, the
 * signature spot and 64 blank bytes reserved for /ByteRange. SetSignaturePage then records which
 * page holds this object and at what offset. ApplySignature needs both of these done first; it
 * hashes the pages, writes the byte range and copies the final signature into the placeholder.
 */
namespace cytanor.report.renderer.pdf.model
{
	using IKVM.Attributes;

	[SourceFile("SourceFile")]
	public class PdfSignatureObject
		: global::cytanor.report.renderer.pdf.model.PdfDictionary
	{
		private global::cytanor.report.renderer.pdf.model.PageObject page;
		private global::cytanor.report.certificate.CertificateSigner signer;
		private int contentsStart;
		private int signatureOffset;
		private int contentsEnd;
		private int byteRangeOffset;
		private global::java.util.Date signingDate;
		private int signaturePage;
		private int pageOffset;

		virtual public void ApplySignature(cytanor.report.output.DocumentOutput output, int i)
		{
			// i serves as the end of the signed data, because the third ByteRange value is i minus
			// the start of the second range. Example: pageOffset 1000, contentsStart 50,
			// contentsEnd 4150 and i 9000 give /ByteRange [0 1050 5150 3850].
			int i2 = output.getPageCount();
			for (int i3 = 1; i3 <= i2; i3++)
			{
				byte[] bs = output.getPageData(i3);
				if (i3 != signaturePage)
				{
					signer.UpdateAll(bs);
				}
				else
				{
					cytanor.shared.utils.MemoryStream range = new cytanor.shared.utils.MemoryStream();
					range.writeASCII("/ByteRange [0 ");
					range.writeIntAsString(pageOffset + contentsStart);
					range.write(32);
					range.writeIntAsString(pageOffset + contentsEnd);
					range.write(32);
					range.writeIntAsString(i - pageOffset - contentsEnd);
					range.write(93);
					// The text overwrites the 64 spaces reserved by WriteBody, so it must fit in
					// 64 bytes or it runs into the bytes that follow.
					CopyInto(range.toByteArray(), bs, byteRangeOffset);
					// Only the bytes before contentsStart and from contentsEnd to the page end are
					// hashed, leaving out the hex string and its brackets.
					signer.UpdateRange(bs, 0, contentsStart);
					signer.UpdateRange(bs, contentsEnd, bs.Length - contentsEnd);
				}
			}
			byte[] bs2 = output.getPageData(signaturePage);
			// Sign runs only after every page has been fed to the signer.
			CopyInto(signer.Sign(true), bs2, signatureOffset);
			output.setPageData(bs2, signaturePage);
		}

		public PdfSignatureObject(global::cytanor.report.renderer.pdf.model.PdfContext context, global::cytanor.report.renderer.pdf.model.PageObject page, global::cytanor.report.certificate.CertificateSigner signer, global::java.util.Date date)
			: base(context, global::cytanor.report.renderer.pdf.model.PdfObject.ObjectKind.Indirect)
		{
			// -1 matches no page, so until SetSignaturePage is called every page is hashed whole.
			signaturePage = -1;
			this.page = page;
			this.signer = signer;
			signingDate = date;
		}

		/// <summary>
		/// Appends i1 padded on the left with zeros to i2 characters, or cut to its first i2
		/// characters if longer: 7 with width 2 gives "07", and 12345 with width 4 gives "1234".
		/// </summary>
		private static void AppendPadded(global::java.lang.StringBuffer stringBuffer, int i1, int i2)
		{
			global::java.lang.StringBuffer stringBuffer2 = new global::java.lang.StringBuffer();
			stringBuffer2.append(i1);
			int num = stringBuffer2.length();
			int num2 = i2 - num;
			int num3;
			if (num2 > 0)
			{
				for (num3 = 0; num3 < num2; num3++)
				{
					stringBuffer.append('0');
				}
			}
			else if (num2 < 0)
			{
				stringBuffer2.setLength(i2);
			}
			stringBuffer.append(stringBuffer2);
		}

		/// <summary>
		/// Without extraformat this gives D:YYYYMMDDHHmmSS, and with it YYYY.MM.DD HH:mm:SS. Either
		/// form then ends in Z for a zero offset or in a signed HH'mm' offset.
		/// </summary>
		public static string FormatPdfDate(global::java.util.Date date, bool extraformat)
		{
			int n = (extraformat ? 1 : 0);
			global::java.util.GregorianCalendar calendar = new global::java.util.GregorianCalendar();
			calendar.setTime(date);
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			if (n == 0)
			{
				stringBuffer.append("D:");
			}
			int i2 = calendar.@get(global::java.util.Calendar.YEAR);
			AppendPadded(stringBuffer, i2, 4);
			if (n != 0)
			{
				stringBuffer.append(".");
			}
			int i3 = calendar.@get(global::java.util.Calendar.MONTH) + 1;
			AppendPadded(stringBuffer, i3, 2);
			if (n != 0)
			{
				stringBuffer.append(".");
			}
			int i4 = calendar.@get(global::java.util.Calendar.DAY_OF_MONTH);
			AppendPadded(stringBuffer, i4, 2);
			int i5 = calendar.@get(global::java.util.Calendar.HOUR_OF_DAY);
			if (n != 0)
			{
				stringBuffer.append(" ");
			}
			AppendPadded(stringBuffer, i5, 2);
			i2 = calendar.@get(global::java.util.Calendar.MINUTE);
			if (n != 0)
			{
				stringBuffer.append(":");
			}
			AppendPadded(stringBuffer, i2, 2);
			int i8 = calendar.@get(global::java.util.Calendar.SECOND);
			if (n != 0)
			{
				stringBuffer.append(":");
			}
			AppendPadded(stringBuffer, i8, 2);
			// The raw zone offset plus the daylight saving offset gives the suffix.
			int num = calendar.@get(global::java.util.Calendar.ZONE_OFFSET) + calendar.@get(global::java.util.Calendar.DST_OFFSET);
			if (num == 0)
			{
				stringBuffer.append("Z");
			}
			else
			{
				if (num < 0)
				{
					stringBuffer.append("-");
					num = -num;
				}
				else
				{
					stringBuffer.append("+");
				}
				// Example: an offset of +5:30 is 19800000 ms, which gives 5 hours and
				// 19800000/60000 - 300 = 30 minutes, written +05'30'.
				int num2 = num / 3600000;
				int num3 = num / 60000 - num2 * 60;
				AppendPadded(stringBuffer, num2, 2);
				stringBuffer.append('\'');
				AppendPadded(stringBuffer, num3, 2);
				stringBuffer.append('\'');
			}
			return stringBuffer.toString();
		}

		private static void CopyInto(byte[] sig, byte[] target, int pos)
		{
			global::System.Array.Copy(sig, 0, target, pos, sig.Length);
		}

		protected internal override void WriteBody(cytanor.shared.utils.MemoryStream ms)
		{
			ms.writeASCII("/Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached");
			ms.writeASCII(" /M (");
			ms.writeASCII(FormatPdfDate(signingDate, false));
			ms.writeASCII(") ");
			// The signer's encoded output fills Contents before the final signature exists, which
			// fixes how much room the hex string takes.
			byte[] array = signer.SignEncoded(true);
			int num = signer.GetTag();
			ms.writeASCII(" /Contents <");
			contentsStart = ms.size() - 1;
			for (int i = 0; i < array.Length; i++)
			{
				ms.writeByteAsHexString((sbyte)array[i]);
			}
			// Each byte takes two hex characters, so this points GetTag() * 2 characters before
			// the end of the hex string, where ApplySignature copies the signed bytes.
			signatureOffset = ms.size() - num * 2;
			// This is one past the '>' written next, so the range left out of the hash covers both
			// brackets and the hex between them.
			contentsEnd = ms.size() + 1;
			ms.writeASCII(">\n");
			byteRangeOffset = ms.size();
			for (int i2 = 0; i2 < 64; i2++)
			{
				ms.write(32);
			}
			ms.write(10);
		}

		public override void SetSignaturePage(int i1, int i2)
		{
			signaturePage = i1;
			pageOffset = i2;
		}
	}
}
