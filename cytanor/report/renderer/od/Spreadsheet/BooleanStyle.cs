/*
 * Writes a table cell that holds a boolean: the value is kept from construction, and
 * WriteAttributes emits the boolean value type and the value's text before the base cell
 * attributes.
 */
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class BooleanStyle : TableCell
	{
		internal BooleanStyle(OdsWriter writer, TableCellStyle style, Boolean value, string name)
			: base(writer, style, name)
		{
			this.value = value;
		}

		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.WriteAttribute("office:value-type", "boolean");
			writer.WriteAttribute("office:boolean-value", value.toString());
			base.WriteAttributes();
		}

		private readonly Boolean value;
	}
}
