/*
 * Produces the settings.xml part of an ODS package, whose root is office:document-settings. The
 * constructor registers namespace declarations as attributes on the OdfPartBase. WriteBody writes
 * them onto the open element, adds office:version 1.2, then writes a fixed settings tree: a
 * view-settings set for one view of the sheet named Tabelle1, and a configuration-settings set of
 * application flags. All values are constants, so every generated file gets the same settings. The
 * three WriteConfigItem overloads funnel into the string form, which writes one config:config-item
 * with its type and name, plus its text only when non-empty.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class SettingsDocument : OdfPartBase
	{
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 109
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteConfigItem(OdsWriter writer, string name, string type)
		{
			// Used for items that have no value; passing null makes the item element empty.
			this.WriteConfigItem(writer, name, type, null);
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 115
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteConfigItem(OdsWriter writer, string name, string type, int value)
		{
			// Integers are written as decimal text, so 2258 becomes "2258". The type string passes
			// through unchanged, which lets "short" and "long" items use this overload too.
			this.WriteConfigItem(writer, name, type, String.valueOf(value));
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 108, 109, 109, 110, 137, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteConfigItem(OdsWriter writer, string name, string type, string value)
		{
			writer.StartElement("config:config-item");
			writer.WriteAttribute("config:type", type);
			writer.WriteAttribute("config:name", name);
			// Null and empty values both give an element with no text, which is how PrinterSetup
			// and PrinterName end up empty.
			if (value != null && value.Length != 0)
			{
				writer.WriteText(value);
			}
			writer.EndElement();
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 148, 113, 113, 113, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SettingsDocument(OdsWriter writer)
			: base(writer, "settings.xml", "office:document-settings")
		{
			// Stored as attributes and written out by WriteBody; the office, config and ooo
			// prefixes used in the settings tree are declared here.
			this.AddAttribute("xmlns:office", "urn:oasis:names:tc:opendocument:xmlns:office:1.0");
			this.AddAttribute("xmlns:xlink", "http://www.w3.org/1999/xlink");
			this.AddAttribute("xmlns:config", "urn:oasis:names:tc:opendocument:xmlns:config:1.0");
			this.AddAttribute("xmlns:ooo", "http://openoffice.org/2004/office");
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 162, 168, 104, 127, 2, 125, 131, 113,
			140, 140, 113, 115, 115, 119, 119, 140, 113, 140,
			119, 140, 113, 140, 113, 115, 115, 115, 115, 115,
			115, 115, 115, 115, 115, 115, 115, 116, 148, 135,
			103, 119, 119, 115, 116, 116, 119, 119, 119, 119,
			119, 119, 119, 119, 119, 119, 119, 119, 119, 115,
			115, 151, 135, 135, 103, 140, 113, 119, 119, 115,
			119, 119, 119, 119, 119, 114, 119, 119, 115, 119,
			119, 115, 119, 119, 119, 119, 114, 119, 115, 119,
			119, 119, 119, 151, 135, 105
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void WriteBody()
		{
			OdsWriter writer = this.GetWriter();
			Map attributes = this.GetAttributes();
			// Each registered attribute, including the constructor's namespace declarations, is
			// written onto the element currently open in the writer. This must run before any
			// child element is started.
			Iterator iterator = attributes.entrySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Map.Entry entry = (Map.Entry)iterator.next();
				writer.WriteAttribute((string)entry.getKey(), (string)entry.getValue());
			}
			// office:version is added after the stored attributes and before the first child.
			writer.WriteAttribute("office:version", "1.2");
			writer.StartElement("office:settings");
			writer.StartElement("config:config-item-set");
			writer.WriteAttribute("config:name", "ooo:view-settings");
			// The visible-area values are fixed constants written as int items.
			this.WriteConfigItem(writer, "VisibleAreaTop", "int", 0);
			this.WriteConfigItem(writer, "VisibleAreaLeft", "int", 0);
			this.WriteConfigItem(writer, "VisibleAreaWidth", "int", 2258);
			this.WriteConfigItem(writer, "VisibleAreaHeight", "int", 451);
			// Nesting runs: indexed map "Views", then its map-entry for the single view, then
			// named map "Tables", then map-entry "Tabelle1". The later EndElement calls close
			// these levels in reverse order.
			writer.StartElement("config:config-item-map-indexed");
			writer.WriteAttribute("config:name", "Views");
			writer.StartElement("config:config-item-map-entry");
			this.WriteConfigItem(writer, "ViewId", "string", "View1");
			writer.StartElement("config:config-item-map-named");
			writer.WriteAttribute("config:name", "Tables");
			writer.StartElement("config:config-item-map-entry");
			// The per-table entry is keyed by this name, and ActiveTable below refers to the same
			// string, so both must change together.
			writer.WriteAttribute("config:name", "Tabelle1");
			this.WriteConfigItem(writer, "CursorPositionX", "int", 0);
			this.WriteConfigItem(writer, "CursorPositionY", "int", 0);
			this.WriteConfigItem(writer, "HorizontalSplitMode", "short", 0);
			this.WriteConfigItem(writer, "VerticalSplitMode", "short", 0);
			this.WriteConfigItem(writer, "HorizontalSplitPosition", "int", 0);
			this.WriteConfigItem(writer, "VerticalSplitPosition", "int", 0);
			// Every per-table cursor, split, position and zoom setting is a fixed constant.
			this.WriteConfigItem(writer, "ActiveSplitRange", "short", 2);
			this.WriteConfigItem(writer, "PositionLeft", "int", 0);
			this.WriteConfigItem(writer, "PositionRight", "int", 0);
			this.WriteConfigItem(writer, "PositionTop", "int", 0);
			this.WriteConfigItem(writer, "PositionBottom", "int", 0);
			this.WriteConfigItem(writer, "ZoomType", "short", 0);
			this.WriteConfigItem(writer, "ZoomValue", "int", 100);
			this.WriteConfigItem(writer, "PageViewZoomValue", "int", 60);
			// Closes the Tabelle1 map-entry and then the Tables map; the items that follow belong
			// to the view's own map-entry.
			writer.EndElement();
			writer.EndElement();
			this.WriteConfigItem(writer, "ActiveTable", "string", "Tabelle1");
			this.WriteConfigItem(writer, "HorizontalScrollbarWidth", "int", 270);
			// The zoom items appear again here at view level, after the per-table versions.
			this.WriteConfigItem(writer, "ZoomType", "short", 0);
			this.WriteConfigItem(writer, "ZoomValue", "int", 100);
			this.WriteConfigItem(writer, "PageViewZoomValue", "int", 60);
			this.WriteConfigItem(writer, "ShowPageBreakPreview", "boolean", "false");
			this.WriteConfigItem(writer, "ShowZeroValues", "boolean", "true");
			this.WriteConfigItem(writer, "ShowNotes", "boolean", "true");
			this.WriteConfigItem(writer, "ShowGrid", "boolean", "true");
			this.WriteConfigItem(writer, "GridColor", "long", 12632256);
			this.WriteConfigItem(writer, "ShowPageBreaks", "boolean", "true");
			this.WriteConfigItem(writer, "HasColumnRowHeaders", "boolean", "true");
			this.WriteConfigItem(writer, "HasSheetTabs", "boolean", "true");
			this.WriteConfigItem(writer, "IsOutlineSymbolsSet", "boolean", "true");
			this.WriteConfigItem(writer, "IsSnapToRaster", "boolean", "false");
			this.WriteConfigItem(writer, "RasterIsVisible", "boolean", "false");
			this.WriteConfigItem(writer, "RasterResolutionX", "int", 1000);
			this.WriteConfigItem(writer, "RasterResolutionY", "int", 1000);
			this.WriteConfigItem(writer, "RasterSubdivisionX", "int", 1);
			this.WriteConfigItem(writer, "RasterSubdivisionY", "int", 1);
			this.WriteConfigItem(writer, "IsRasterAxisSynchronized", "boolean", "true");
			// Three closes: the view's map-entry, the Views indexed map and the view-settings set,
			// in that order.
			writer.EndElement();
			writer.EndElement();
			writer.EndElement();
			// A second set, sibling of view-settings under office:settings.
			writer.StartElement("config:config-item-set");
			writer.WriteAttribute("config:name", "ooo:configuration-settings");
			this.WriteConfigItem(writer, "IsKernAsianPunctuation", "boolean", "false");
			this.WriteConfigItem(writer, "IsRasterAxisSynchronized", "boolean", "true");
			this.WriteConfigItem(writer, "LinkUpdateMode", "short", 3);
			this.WriteConfigItem(writer, "SaveVersionOnClose", "boolean", "false");
			this.WriteConfigItem(writer, "AllowPrintJobCancel", "boolean", "true");
			this.WriteConfigItem(writer, "HasSheetTabs", "boolean", "true");
			this.WriteConfigItem(writer, "ShowPageBreaks", "boolean", "true");
			this.WriteConfigItem(writer, "RasterResolutionX", "int", 1000);
			// Written through the two-argument overload, so the element carries no value.
			this.WriteConfigItem(writer, "PrinterSetup", "base64Binary");
			this.WriteConfigItem(writer, "RasterResolutionY", "int", 1000);
			this.WriteConfigItem(writer, "LoadReadonly", "boolean", "false");
			this.WriteConfigItem(writer, "RasterSubdivisionX", "int", 1);
			this.WriteConfigItem(writer, "ShowNotes", "boolean", "true");
			this.WriteConfigItem(writer, "ShowZeroValues", "boolean", "true");
			this.WriteConfigItem(writer, "RasterSubdivisionY", "int", 1);
			this.WriteConfigItem(writer, "ApplyUserData", "boolean", "true");
			this.WriteConfigItem(writer, "GridColor", "long", 12632256);
			this.WriteConfigItem(writer, "RasterIsVisible", "boolean", "false");
			this.WriteConfigItem(writer, "IsSnapToRaster", "boolean", "false");
			this.WriteConfigItem(writer, "PrinterName", "string");
			this.WriteConfigItem(writer, "ShowGrid", "boolean", "true");
			this.WriteConfigItem(writer, "CharacterCompressionType", "short", 0);
			this.WriteConfigItem(writer, "HasColumnRowHeaders", "boolean", "true");
			this.WriteConfigItem(writer, "IsOutlineSymbolsSet", "boolean", "true");
			this.WriteConfigItem(writer, "AutoCalculate", "boolean", "true");
			this.WriteConfigItem(writer, "IsDocumentShared", "boolean", "false");
			this.WriteConfigItem(writer, "UpdateFromTemplate", "boolean", "true");
			// Closes the configuration-settings set and then office:settings; the root element is
			// not closed here.
			writer.EndElement();
			writer.EndElement();
		}
	}
}
