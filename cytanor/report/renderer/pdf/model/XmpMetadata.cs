/*
 * Produces the document's XMP metadata stream, uncompressed, from the IDocumentProperties passed
 * in. GetData builds the packet as several rdf:Description blocks: title with optional author and
 * subject, producer with optional keywords, the dates, and fixed pdfaid conformance and part
 * values. Every property string goes through EscapeXml and every date through WriteDate.
 */
using System;
using java.text;
using java.util;
using cytanor.font;
using cytanor.report.renderer.doc;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model {
	public class XmpMetadata : StreamObject {
		public static void InitializeClass2() {
		}

		public XmpMetadata(PdfContext context, IDocumentProperties properties) : base(context, PdfObject.ObjectKind.Indirect) {
			this.properties = properties;
		}

		public virtual void WriteDate(Date d, MemoryStream ms)
		{
			// A null date writes nothing, which leaves the surrounding element empty.
			if (d == null) {
				return;
			}
			Calendar calendar = new GregorianCalendar();
			calendar.setTime(d);
			// Every field but the year is zero-padded to two digits, and Calendar months are
			// zero-based, hence the +1.
			DecimalFormat decimalFormat = new DecimalFormat("00");
			ms.writeIntAsString(calendar.get(Calendar.YEAR));
			ms.write(45);
			string month = decimalFormat.format(calendar.get(Calendar.MONTH) + 1);
			ms.write(FontMapper.getBytes(month));
			ms.write(45);
			ms.write(FontMapper.getBytes(decimalFormat.format(calendar.get(Calendar.DAY_OF_MONTH))));
			ms.write(84);
			ms.write(FontMapper.getBytes(decimalFormat.format(calendar.get(Calendar.HOUR_OF_DAY))));
			ms.write(58);
			ms.write(FontMapper.getBytes(decimalFormat.format(calendar.get(Calendar.MINUTE))));
			ms.write(58);
			ms.write(FontMapper.getBytes(decimalFormat.format(calendar.get(Calendar.SECOND))));
			// The zone and daylight offsets are summed in milliseconds; 5400000 gives hours 1 and
			// minutes 30, and a negative offset uses its absolute value.
			int offset = calendar.get(Calendar.ZONE_OFFSET) + calendar.get(Calendar.DST_OFFSET);
			int absoluteOffset = Math.Abs(offset);
			int hours = absoluteOffset / 3600000;
			int minutes = absoluteOffset % 3600000 / 60000;
			if (offset > 0) {
				ms.write(43);
			} else if (offset < 0) {
				ms.write(45);
			} else {
				// A zero offset writes a single marker byte and returns without hours or minutes.
				ms.write(90);
				return;
			}
			ms.write(FontMapper.getBytes(decimalFormat.format(hours)));
			ms.write(58);
			ms.write(FontMapper.getBytes(decimalFormat.format(minutes)));
		}

		/// <summary>
		/// Example: "a&lt;b" becomes "a&amp;#60;b". Any character below 32 or above 126, and the
		/// three markup characters tested, become decimal references, one per UTF-16 unit. A null
		/// string gives an empty string, and a string with nothing to escape is returned as the
		/// same instance.
		/// </summary>
		public static string EscapeXml(string str) {
			bool escaped = false;
			if (str == null) {
				return "";
			}
			int length = str.Length;
			global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
			for (int i = 0; i < length; i++) {
				int ch = str[i];
				if (ch < 32 || ch > 126 || ch == 60 || ch == 38 || ch == 62) {
					stringBuffer.append("&#" + ch + ";");
					escaped = true;
				} else {
					stringBuffer.append((char)ch);
				}
			}
			if (!escaped) {
				return str;
			}
			return stringBuffer.toString();
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms) {
			// The base entries come first, then Type and Subtype.
			base.WriteDictionaryEntries(ms);
			ms.writeASCII("/Type /Metadata /Subtype /XML\n");
		}

		protected internal override byte[] GetData() {
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.writeASCII("<?xpacket begin=\"?\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n");
			memoryStream.writeASCII("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n");
			memoryStream.writeASCII("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n");
			memoryStream.writeASCII("<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:format>application/pdf</dc:format>");
			// The title element is always written, and EscapeXml turns a null title into empty
			// text.
			memoryStream.writeASCII("<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">" + XmpMetadata.EscapeXml(this.properties.getTitle()) + "</rdf:li></rdf:Alt></dc:title>");
			string author = this.properties.getAuthor();
			// Author must be non-empty, subject only non-null, and keywords non-blank after
			// trimming before their elements appear.
			if (author != null && author.Length != 0) {
				memoryStream.writeASCII("<dc:creator>");
				memoryStream.writeASCII("<rdf:Seq>");
				memoryStream.writeASCII("<rdf:li>" + XmpMetadata.EscapeXml(author) + "</rdf:li>");
				memoryStream.writeASCII("</rdf:Seq>");
				memoryStream.writeASCII("</dc:creator>");
			}
			string subject = this.properties.getSubject();
			if (subject != null) {
				memoryStream.writeASCII("<dc:description><rdf:Alt><rdf:li xml:lang=\"x-default\">" + XmpMetadata.EscapeXml(subject) + "</rdf:li></rdf:Alt></dc:description>");
			}
			memoryStream.writeASCII("</rdf:Description>\n");
			memoryStream.writeASCII("<rdf:Description rdf:about=\"\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\">");
			memoryStream.writeASCII("<pdf:Producer>" + XmpMetadata.EscapeXml(this.properties.getCreator()) + "</pdf:Producer>");
			string keywords = this.properties.GetKeywords();
			if (keywords != null && global::java.lang.String.instancehelper_trim(keywords).Length != 0) {
				memoryStream.writeASCII("<pdf:Keywords>" + XmpMetadata.EscapeXml(keywords) + "</pdf:Keywords>");
			}
			memoryStream.writeASCII("</rdf:Description>\n");
			memoryStream.writeASCII("<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>");
			this.WriteDate(this.properties.GetCreationDate(), memoryStream);
			memoryStream.writeASCII("</xmp:CreateDate><xmp:ModifyDate>");
			this.WriteDate(this.properties.GetCreationDate(), memoryStream);
			memoryStream.writeASCII("</xmp:ModifyDate></rdf:Description>\n");
			memoryStream.writeASCII("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:conformance>B</pdfaid:conformance><pdfaid:part>1</pdfaid:part></rdf:Description>\n");
			memoryStream.writeASCII("</rdf:RDF></x:xmpmeta>\n");
			memoryStream.writeASCII("<?xpacket end=\"w\"?>");
			return memoryStream.toByteArray();
		}

		protected internal override bool IsCompressed() {
			return false;
		}

		static XmpMetadata() {
			StreamObject.InitializeClass();
		}

		private IDocumentProperties properties;
	}
}
