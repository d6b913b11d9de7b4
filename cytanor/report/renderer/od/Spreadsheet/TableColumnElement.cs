/*
 * Writes one table:table-column element. Its style is the cell style reference the OdsWriter
 * creates for the given column index, and its default cell style name is fixed to "default".
 * WriteOpen is empty; WriteAttributes starts and ends the element itself.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TableColumnElement : StyledElement
	{
		[LineNumberTable(new byte[]
		{
			159, 138, 98, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TableColumnElement(OdsWriter writer, int index)
			: base(writer, writer.CreateCellStyleRef(index))
		{
		}

		/// <summary>
		/// Nothing happens at open; WriteAttributes writes the whole column element.
		/// </summary>
		[LineNumberTable(25)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		internal override void WriteOpen()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 66, 104, 104, 108, 114, 145, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			IStyleOwner style = this.GetStyle();
			writer.StartElement("table:table-column");
			// The style name comes from the reference created in the constructor for this column's
			// index.
			writer.WriteAttribute("table:style-name", style.getName());
			writer.WriteAttribute("table:default-cell-style-name", "default");
			writer.EndElement();
		}
	}
}
