/*
 * Builds the spreadsheet number style on the NumberStyle base, passing the fixed name "number"
 * with the locale, currency and format settings; both write steps hand off to the base unchanged.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class NumberStyleElement : NumberStyle
	{
		/// <summary>
		/// No state is kept here: every argument goes straight to the base, and the string "number"
		/// is the only value this class adds.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 136, 98, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NumberStyleElement(OdsWriter writer, Locale locale, Currency currency, NumberFormatSettings settings)
			: base(writer, "number", locale, currency, settings)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 105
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
			159, 132, 98, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteAttributes()
		{
			// Unlike the boolean style, no child element is written before the base content, so
			// the base attributes are this element's whole output.
			base.WriteAttributes();
		}
	}
}
