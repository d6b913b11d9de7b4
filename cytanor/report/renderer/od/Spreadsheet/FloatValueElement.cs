/*
 * Writes a numeric table cell. The style and display text go to TableCell, and WriteAttributes
 * adds office:value-type "float" and the number's string form as office:value before the base
 * attributes. WriteOpen only forwards to the base.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class FloatValueElement : TableCell
	{
		/// <summary>
		/// Any Number subclass; its string form becomes the cell's stored value, while the text
		/// argument is what is displayed.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Number value;

		[LineNumberTable(new byte[]
		{
			159, 137, 162, 109, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FloatValueElement(OdsWriter writer, TableCellStyle style, Number value, string text)
			: base(writer, style, text)
		{
			this.value = value;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 66, 104, 113, 151, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			writer.WriteAttribute("office:value-type", "float");
			// Uses the Number's own string form: an Integer 42 becomes "42" and a Double 1.5
			// becomes "1.5".
			writer.WriteAttribute("office:value", String.valueOf(this.value));
			base.WriteAttributes();
		}
	}
}
