/*
 * A table-family style whose name is "ta" followed by its index, so index 3 gives "ta3". After the
 * base open, WriteOpen writes a style:table-properties child with table:display set to true.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TableStyleElement : IStyleOwner
	{
		[LineNumberTable(new byte[]
		{
			159, 138, 130, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TableStyleElement(OdsWriter writer)
			: base(writer, "table")
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 130, 127, 4
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void SetNumberedName(int index)
		{
			this.setName(new StringBuilder().append("ta").append(index).toString());
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 103, 104, 108, 113, 105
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
			OdsWriter writer = this.GetWriter();
			// Written after base.WriteOpen, so the properties element goes inside whatever the
			// base opened.
			writer.StartElement("style:table-properties");
			writer.WriteAttribute("table:display", "true");
			writer.EndElement();
		}
	}
}
