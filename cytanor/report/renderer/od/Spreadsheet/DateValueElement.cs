/*
 * Writes a table cell that carries a date value. The style and display text go to the TableCell
 * base, and WriteAttributes adds the date value type plus the date formatted by FormatHelper as
 * office:date-value. WriteOpen only forwards to the base.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class DateValueElement : TableCell
	{
		/// <summary>
		/// Kept apart from the display text, so the stored value and the shown string can differ.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Date date;

		[LineNumberTable(new byte[]
		{
			159, 136, 98, 109, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DateValueElement(OdsWriter writer, TableCellStyle style, Date date, string text)
			: base(writer, style, text)
		{
			this.date = date;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 105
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
			159, 132, 130, 104, 113, 151, 105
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
			// The value type and value attributes are written before the base attributes.
			writer.WriteAttribute("office:value-type", "date");
			writer.WriteAttribute("office:date-value", FormatHelper.FormatDate(this.date));
			base.WriteAttributes();
		}
	}
}
