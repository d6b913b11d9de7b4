/*
 * Column style of type table-column that carries one width. The width is written as a
 * table-column-properties child, converted from twips to centimetres by OdFormatter. Equality and
 * hashing add the width to the base comparison.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TableColumnStyle : IStyleOwner
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int columnWidth;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 111, 104 })]
		internal TableColumnStyle(OdsWriter writer, int width)
			: base(writer, "table-column")
		{
			columnWidth = width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 135, 162, 127, 4 })]
		internal override void SetNumberedName(int index)
		{
			// Index 2 gives the name "co2".
			setName(new StringBuilder().append("co").append(index).toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "javax.xml.stream.XMLStreamException", "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 103, 104, 108, 120, 105
		})]
		internal override void WriteOpen()
		{
			// Runs after the base WriteOpen, so the properties element follows whatever the base
			// has written.
			base.WriteOpen();
			OdsWriter writer = GetWriter();
			writer.StartElement("style:table-column-properties");
			writer.WriteAttribute("style:column-width", OdFormatter.FormatTwipsAsCentimeters(columnWidth));
			writer.EndElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 162, 100, 104, 109 })]
		public override int hashCode()
		{
			// Combines the hashes as 31 * base hash + width; a base hash of 7 and a width of 1440
			// give 1657.
			int num2 = base.hashCode();
			return 31 * num2 + columnWidth;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 130, 101, 131, 106, 131, 111, 131, 104,
			111, 131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			// Base equality is checked before the type and the width, so two column styles match
			// only when the base fields and the width both agree.
			if (!base.equals(obj))
			{
				return false;
			}
			if (GetType() != (object)obj.GetType())
			{
				return false;
			}
			TableColumnStyle other = (TableColumnStyle)obj;
			if (columnWidth != other.columnWidth)
			{
				return false;
			}
			return true;
		}
	}
}
