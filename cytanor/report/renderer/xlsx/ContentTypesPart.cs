/*
 * Writes the package part "[Content_Types].xml", whose root element is "Types", and lists the
 * content type of each kind of file and each named part in the XLSX package. The constructor hands
 * the part path and root element name to the base class. WriteContent takes the shared XlsxWriter
 * and writes the namespace. It then writes fixed Default and Override entries, one worksheet
 * Override per sheet index from 1 to GetLevel(), and the core-properties Override. After that it
 * adds a png Default if any sheet passes IsSheetHidden, and drawing or comments Overrides
 * according to each sheet's flags.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	[SourceFile("SourceFile")]
	internal class ContentTypesPart : PartWriterBase
	{
		/// <summary>
		/// Passes the fixed package path and the root element name to the base writer; the
		/// constructor itself keeps no state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			116
		})]
		internal ContentTypesPart(XlsxWriter writer) : base(writer, "[Content_Types].xml", "Types")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			136,
			145,
			108,
			113,
			145,
			108,
			113,
			145,
			108,
			113,
			145,
			108,
			113,
			145,
			108,
			113,
			209,
			108,
			113,
			145,
			108,
			113,
			145,
			200,
			103,
			108,
			127,
			17,
			241,
			61,
			231,
			80,
			108,
			113,
			177,
			99,
			105,
			107,
			99,
			227,
			61,
			233,
			70,
			100,
			108,
			113,
			209,
			108,
			107,
			106,
			108,
			127,
			18,
			145,
			106,
			108,
			127,
			18,
			241,
			54,
			236,
			91
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal override void WriteContent()
		{
			XlsxWriter writer = GetPartWriter();
			// Each WriteAttribute follows the element it belongs to, so this namespace goes on the
			// root and each later pair goes on the element written just before it.
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/package/2006/content-types");
			writer.EmptyElement("Override");
			writer.WriteAttribute("PartName", "/xl/styles.xml");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
			writer.EmptyElement("Default");
			writer.WriteAttribute("Extension", "rels");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-package.relationships+xml");
			writer.EmptyElement("Default");
			writer.WriteAttribute("Extension", "xml");
			writer.WriteAttribute("ContentType", "application/xml");
			writer.EmptyElement("Default");
			writer.WriteAttribute("Extension", "vml");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.vmlDrawing");
			writer.EmptyElement("Override");
			writer.WriteAttribute("PartName", "/xl/workbook.xml");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
			writer.EmptyElement("Override");
			writer.WriteAttribute("PartName", "/docProps/app.xml");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.extended-properties+xml");
			// GetLevel() is read as the number of sheets, and sheets are numbered from 1. With a
			// level of 3, this loop writes overrides for sheet1.xml, sheet2.xml and sheet3.xml.
			int sheetCount = writer.GetLevel();
			for (int i = 1; i <= sheetCount; i++)
			{
				writer.EmptyElement("Override");
				writer.WriteAttribute("PartName", new StringBuilder().append("/xl/worksheets/sheet").append(i).append(".xml").toString());
				writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
			}
			writer.EmptyElement("Override");
			writer.WriteAttribute("PartName", "/docProps/core.xml");
			writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-package.core-properties+xml");
			// The search stops at the first sheet that passes IsSheetHidden, so the png Default is
			// written at most once, however many sheets match.
			int needsPng = 0;
			for (int j = 1; j <= sheetCount; j++)
			{
				if (writer.IsSheetHidden(j))
				{
					needsPng = 1;
					break;
				}
			}
			if (needsPng != 0)
			{
				writer.EmptyElement("Default");
				writer.WriteAttribute("Extension", "png");
				writer.WriteAttribute("ContentType", "image/png");
			}
			// Drawing and comments parts reuse the sheet index, and the two flags are tested
			// separately. Sheet 2 with both flags set gets /xl/drawings/drawing2.xml and
			// /xl/comments2.xml.
			for (int i = 1; i <= sheetCount; i++)
			{
				FlagHolder sheet = writer.GetSheetEntry(i);
				if (sheet.GetFirstFlag())
				{
					writer.EmptyElement("Override");
					writer.WriteAttribute("PartName", new StringBuilder().append("/xl/drawings/drawing").append(i).append(".xml").toString());
					writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.drawing+xml");
				}
				if (sheet.GetThirdFlag())
				{
					writer.EmptyElement("Override");
					writer.WriteAttribute("PartName", new StringBuilder().append("/xl/comments").append(i).append(".xml").toString());
					writer.WriteAttribute("ContentType", "application/vnd.openxmlformats-officedocument.spreadsheetml.comments+xml");
				}
			}
		}
	}
}
