/*
 * Writes the root content of xl/workbook.xml: namespace declarations, fixed fileVersion and
 * workbookPr values, one book view, a sheets list and calcPr. The sheets list has one entry for
 * each level from 1 to writer.GetLevel(). Entry i points to relationship rId{i} and has sheetId i.
 * Names come from writer.GetStrings() when auto-filter is on and that list is not empty. Otherwise
 * they come from the GetSheetName title with " - i" appended. When auto-filter is on, names exist
 * and the layout has no group content, sheet 1 is hidden and the view opens on the second tab.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.zip;

namespace cytanor.report.renderer.xlsx
{
    [SourceFile("SourceFile")]
    internal class WorkbookPart : PartWriterBase
    {
        [LineNumberTable(new byte[]
        {
            159,
            137,
            66,
            116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WorkbookPart(XlsxWriter writer)
            : base(writer, "xl/workbook.xml", "workbook")
        {
        }

        [LineNumberTable(new byte[]
        {
            159,
            138,
            98,
            105,
            104,
            104,
            107,
            105,
            104,
            104,
            139,
            105,
            104,
            127,
            4,
            105,
            104,
            104,
            104,
            105,
            104,
            104,
            130,
            105,
            104,
            105,
            104,
            104,
            127,
            16,
            98,
            237,
            78,
            105,
            104,
            113,
            104,
            105,
            104,
            132,
            132,
            140,
            139,
            127,
            29,
            99,
            235,
            78,
            98,
            229,
            72
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "cytanor.report.ReportException"
        })]
        protected internal override void WriteContent()
        {
            XlsxWriter writer = this.GetPartWriter();
            writer.WriteAttribute("xmlns:r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            writer.WriteAttribute("xmlns", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            writer.EmptyElement("fileVersion");
            writer.WriteAttribute("appName", "xl");
            writer.WriteAttribute("lastEdited", "4");
            writer.WriteAttribute("lowestEdited", "4");
            writer.WriteAttribute("rupBuild", "4507");
            writer.EmptyElement("workbookPr");
            writer.WriteAttribute("defaultThemeVersion", "124226");
            // The title used to build names when the group-name path is not taken.
            string text = writer.GetSheetName();
            // Indexed by i - 1 further down, so on the group-name path it must hold at least
            // GetLevel() entries; a null entry falls back to "Sheet-i".
            ArrayList sheetNames = writer.GetStrings();
            writer.StartElement("bookViews");
            writer.EmptyElement("workbookView ");
            writer.WriteAttribute("xWindow", "0");
            writer.WriteAttribute("yWindow", "0");
            writer.WriteAttribute("windowWidth", "16095");
            writer.WriteAttribute("windowHeight", "9660");
            // activeTab and firstSheet are zero-based, so 1 shows the second sheet first, matching
            // the hidden first sheet below; both tests must stay identical.
            if (writer.IsAutoFilter() && !sheetNames.isEmpty() && !((XlsxLayoutRenderer)writer.GetContext().getLayout()).HasGroupContent())
            {
                writer.WriteAttribute("activeTab", "1");
                writer.WriteAttribute("firstSheet", "1");
            }
            writer.EndElement();
            writer.StartElement("sheets");
            // Holds the upper-cased form of each name given out so far, so that duplicates are
            // found regardless of case.
            HashSet usedNames = new HashSet();
            for (int i = 1; i <= writer.GetLevel(); i++)
            {
                writer.EmptyElement("sheet");
                if (i == 1 && writer.IsAutoFilter() && !sheetNames.isEmpty() && !((XlsxLayoutRenderer)writer.GetContext().getLayout()).HasGroupContent())
                {
                    writer.WriteAttribute("state", "hidden");
                }
                writer.WriteAttribute("r:id", new StringBuilder().append("rId").append(i).toString());
                writer.WriteAttribute("sheetId", String.valueOf(i));
                if (writer.IsAutoFilter() && !sheetNames.isEmpty())
                {
                    string text2 = (string)sheetNames.get(i - 1);
                    if (text2 != null)
                    {
                        // The group's name is the sheet's name, which may not hold : \ / ? * [ ]; it is cleaned as the title is.
                        text2 = writer.SanitizeSheetName(text2);
                    }
                    string name;
                    // A missing or blank group name becomes "Sheet-" and the sheet number, for
                    // example "Sheet-3".
                    if (text2 == null || text2.Trim().Length == 0)
                    {
                        name = new StringBuilder().append("Sheet-").append(i).toString();
                    }
                    else if (text2.Trim().Length > 25)
                    {
                        // Longer names keep only their first 25 trimmed characters; a 30-character
                        // name loses its last 5.
                        name = text2.Trim().Substring(0, 25);
                    }
                    else
                    {
                        name = text2.Trim();
                    }
                    // The spreadsheet program takes sheet names alike but for case as one, so a name already
                    // taken gets the sheet's number, as the sheets of a document without groups have it.
                    string unique = name;
                    // HashSet.add returns false for a name already taken, so the loop keeps adding
                    // a number until one is free. For example, if sheets 2 and 3 are both named
                    // "Sales", sheet 3 first tries "Sales", then "Sales - 3". The suffix can take
                    // the name past 25 characters.
                    for (int n = i; !usedNames.add(unique.ToUpperInvariant()); n++)
                    {
                        unique = new StringBuilder().append(name).append(" - ").append(n).toString();
                    }
                    writer.WriteAttribute("name", unique);
                }
                else if (text.Trim().Length > 25)
                {
                    // The title is cut to 25 characters before the number is added, so the
                    // sheet-number suffix is always kept.
                    writer.WriteAttribute("name", new StringBuilder().append(text.Trim().Substring(0, 25)).append(" - ").append(i).toString());
                }
                else
                {
                    // For example, the title " Report " on sheet 2 gives "Report - 2".
                    writer.WriteAttribute("name", new StringBuilder().append(text.Trim()).append(" - ").append(i).toString());
                }
            }
            writer.EndElement();
            writer.EmptyElement("calcPr ");
            writer.WriteAttribute("calcId", "0");
        }
    }
}
