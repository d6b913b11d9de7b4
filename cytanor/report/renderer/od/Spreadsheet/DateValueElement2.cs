/*
 * Table cell for a date value that writes office:value-type "date" and the date as an ISO
 * date-time string before the base cell attributes.
 */
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class DateValueElement2 : TableCell
	{
		private readonly Date date;

		internal DateValueElement2(OdsWriter writer, TableCellStyle style, Date date, string name)
			: base(writer, style, name)
		{
			this.date = date;
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			writer.WriteAttribute("office:value-type", "date");
			writer.WriteAttribute("office:date-value", FormatHelper.FormatIsoDateTime(date));
			base.WriteAttributes();
		}
	}
}
