/*
 * A table cell carrying a numeric percentage. The number is reduced to a float when the cell is
 * built. When the cell is written, it declares office:value-type percentage with that value before
 * the base cell attributes.
 */
using System.Runtime.CompilerServices;
using java.lang;
using cytanor.report;
using cytanor.report.renderer.od;
using IKVM.Attributes;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class PercentageCell : TableCell
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private float value;

		[LineNumberTable(new byte[]
		{
			159, 136, 66, 109, 
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal PercentageCell(OdsWriter writer, TableCellStyle style, Number value, string text) : base(writer, style, text)
		{
			// value must not be null, and only its float value is kept.
			this.value = value.floatValue();
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 104, 113, 
			151, 105
		})]
		[Throws(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = base.GetWriter();
			writer.WriteAttribute("office:value-type", "percentage");
			writer.WriteAttribute("office:value", OdFormatter.FormatFloat(this.value));
			base.WriteAttributes();
		}
	}
}
