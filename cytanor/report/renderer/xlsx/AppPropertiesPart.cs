/*
 * Writes the extended-properties part of an XLSX package. It writes fixed application flags, then
 * a heading pair that counts the worksheets, then a list with one title per worksheet. The count
 * comes from the writer's GetLevel and sets both the heading count and the title vector size, so
 * the two always match. Titles come from the writer's string list when auto filter is on and that
 * list is not empty. Otherwise each title is the sheet name plus a 1-based position.
 */
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class AppPropertiesPart : PartWriterBase
	{
		/// <summary>
		/// The base class receives the part's path inside the package and the root element name.
		/// </summary>
		internal AppPropertiesPart(XlsxWriter writer)
			: base(writer, "docProps/app.xml", "Properties")
		{
		}

		protected internal override void WriteContent()
		{
			XlsxWriter writer = GetPartWriter();
			string sheetName = writer.GetSheetName();
			// These attributes are written before the first StartElement, so they belong to the
			// element that is already open.
			writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
			writer.WriteAttribute("xmlns:vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
			writer.StartElement("Application");
			writer.WriteEscapedCharacters("Microsoft Excel");
			writer.EndElement();
			writer.StartElement("DocSecurity");
			writer.WriteEscapedCharacters("0");
			writer.EndElement();
			writer.StartElement("ScaleCrop");
			writer.WriteEscapedCharacters("false");
			writer.EndElement();
			writer.StartElement("HeadingPairs");
			writer.StartElement("vt:vector");
			writer.WriteAttribute("size", "2");
			writer.WriteAttribute("baseType", "variant");
			writer.StartElement("vt:variant");
			writer.StartElement("vt:lpstr");
			writer.WriteEscapedCharacters("Spreadsheets");
			writer.EndElement();
			writer.EndElement();
			writer.StartElement("vt:variant");
			writer.StartElement("vt:i4");
			// The same count is reused below as the TitlesOfParts vector size and as the loop
			// bound.
			int count = writer.GetLevel();
			writer.WriteEscapedCharacters(String.valueOf(count));
			writer.EndElement();
			writer.EndElement();
			writer.EndElement();
			writer.EndElement();
			writer.StartElement("TitlesOfParts");
			writer.StartElement("vt:vector");
			writer.WriteAttribute("size", String.valueOf(count));
			writer.WriteAttribute("baseType", "lpstr");
			ArrayList sheetNames = writer.GetStrings();
			// Positions are 1-based, so the list entry for position i is read at i - 1.
			for (int i = 1; i <= count; i++)
			{
				writer.StartElement("vt:lpstr");
				if (writer.IsAutoFilter() && !sheetNames.isEmpty())
				{
					string title = (string)sheetNames.get(i - 1);
					// A null or whitespace-only title falls back to "Sheet-" plus the position, so
					// the third entry becomes "Sheet-3".
					if (title == null || global::java.lang.String.instancehelper_length(global::java.lang.String.instancehelper_trim(title)) == 0)
					{
						writer.WriteEscapedCharacters(new StringBuilder().append("Sheet-").append(i).toString());
					}
					else
					{
						writer.WriteEscapedCharacters(global::java.lang.String.instancehelper_trim(title));
					}
				}
				else
				{
					// With sheet name "Data" and i = 2, this writes "Data - 2".
					writer.WriteEscapedCharacters(new StringBuilder().append(sheetName).append(" - ").append(i).toString());
				}
				writer.EndElement();
			}
			writer.EndElement();
			writer.EndElement();
			writer.StartElement("LinksUpToDate");
			writer.WriteEscapedCharacters("false");
			writer.EndElement();
			writer.StartElement("SharedDoc");
			writer.WriteEscapedCharacters("false");
			writer.EndElement();
			writer.StartElement("HyperlinksChanged");
			writer.WriteEscapedCharacters("false");
			writer.EndElement();
			writer.StartElement("AppVersion");
			writer.WriteEscapedCharacters("12.0000");
			writer.EndElement();
		}
	}
}
