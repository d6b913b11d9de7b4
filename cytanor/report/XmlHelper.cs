using cytanor.lib.list;
using java.io;
using java.lang;

namespace cytanor.report
{
	/// <summary>
	/// Pieces of the report XML format that the model classes use when they write themselves:
	/// attributes, one-line property elements (<c>&lt;Name value="..."/&gt;</c>), field references,
	/// text elements, value formatting and escaping, the whole report, and the table of symbols
	/// (element, type and attribute names to their numbers) that the readers switch on.
	/// </summary>
	public class XmlHelper : java.lang.Object
	{
		/// <summary>Names of the format to their numbers; get gives -1 for an unknown name.</summary>
		public static readonly StringIntMap symbols;

		static XmlHelper()
		{
			symbols = new StringIntMap();
			symbols.put("Report", 1);
			symbols.put("Area", 23);
			symbols.put("PageAreaPair", 24);
			symbols.put("PageHeader", 25);
			symbols.put("PageFooter", 26);
			symbols.put("ReportAreaPair", 27);
			symbols.put("ReportHeader", 28);
			symbols.put("ReportFooter", 29);
			symbols.put("GroupAreaPair", 30);
			symbols.put("GroupHeader", 31);
			symbols.put("GroupFooter", 32);
			symbols.put("DetailArea", 33);
			symbols.put("Detail", 34);
			symbols.put("1.0", 108);
			symbols.put("yes", 109);
			symbols.put("UTF-8", 110);
			symbols.put("AreaPair", 117);
			symbols.put("Section", 119);
			symbols.put("Element", 120);
			symbols.put("Field", 121);
			Field.RegisterTypeNames(symbols);
			Fields.RegisterFieldTypeNames(symbols);
			Element.RegisterTypeNames(symbols);
			Subreport.RegisterTypeNames(symbols);
			Group.registerAttributeNames(symbols);
			CrossTab.RegisterTypeNames(symbols);
			CrossTabGridLineFormat.RegisterAttributeKeys(symbols);
			SpecifiedOrder.RegisterNameKeys(symbols);
			AbstractPictureElement.RegisterPropertyNames(symbols);
			AbstractValueElement.RegisterPropertyNames(symbols);
			ChartElement.RegisterPropertyNames(symbols);
		}

		/// <summary>The number of a symbol, or -1 when the name is none.</summary>
		public static int GetSymbol(string name)
		{
			return symbols.get(name);
		}

		public static string IntToString(int value)
		{
			return Integer.toString(value);
		}

		public static string IntToString(long value)
		{
			return Long.toString(value);
		}

		public static string BoolToString(bool value)
		{
			return value ? "true" : "false";
		}

		public static string DoubleToString(double value)
		{
			return Double.toString(value);
		}

		/// <summary>
		/// An attribute with a leading space, <c> name="value"</c>, the value escaped; nothing for a
		/// null value, so that the reader finds the attribute missing.
		/// </summary>
		public static string FormatAttribute(string name, string value)
		{
			if (value == null)
			{
				return "";
			}
			return " " + name + "=\"" + EscapeAttribute(value) + "\"";
		}

		public static void AppendAttribute(java.lang.StringBuilder sb, string name, string value)
		{
			sb.append(FormatAttribute(name, value));
		}

		public static void AppendAttribute(PrintWriter pw, string name, string value)
		{
			pw.print(FormatAttribute(name, value));
		}

		/// <summary>A property line: indent, <c>&lt;name value="..."/&gt;</c>, newline.</summary>
		public static void AppendProperty(java.lang.StringBuilder sb, int indent, string name, string value)
		{
			sb.append(BaseUtils.getIndent(indent)).append("<").append(name).append(FormatAttribute("value", value)).append("/>\n");
		}

		/// <summary>
		/// A field reference line: <c>&lt;Reference name="name" type="FieldType" value="refname"/&gt;</c>,
		/// as Fields.ParseFieldElement reads it; a group name field also carries the number of its
		/// group as id. Nothing is written for a null field.
		/// </summary>
		public static void AppendProperty(java.lang.StringBuilder sb, int indent, Field field, string name)
		{
			if (field == null)
			{
				return;
			}
			sb.append(BaseUtils.getIndent(indent)).append("<").append(global::cytanor.report.parser.XMLTag.Reference.name())
				.append(FormatAttribute("name", name))
				.append(FormatAttribute("type", field.getTypeAsString()))
				.append(FormatAttribute("value", field.getRefName()));
			if (field is GroupField groupField && groupField.getGroup() != null)
			{
				sb.append(FormatAttribute("id", IntToString(groupField.getGroup().indexOf())));
			}
			sb.append("/>\n");
		}

		/// <summary>
		/// A text element holding the text. Text that XML cannot carry (control characters) is
		/// written as Base64 of its UTF-8 bytes with base64="true", which the reader decodes.
		/// </summary>
		public static string FormatTextElement(string text)
		{
			string tag = global::cytanor.report.parser.XMLTag.eqm.name();
			if (text == null)
			{
				text = "";
			}
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c < ' ' && c != '\t' && c != '\n' && c != '\r' || c == '\uFFFE' || c == '\uFFFF')
				{
					return "<" + tag + " base64=\"true\">" + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text)) + "</" + tag + ">";
				}
			}
			return "<" + tag + ">" + EscapeText(text) + "</" + tag + ">";
		}

		/// <summary>Escapes the XML markup characters of element text.</summary>
		public static string EscapeText(string text)
		{
			if (text == null)
			{
				return "";
			}
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		/// <summary>Escapes the markup characters and quotes of an attribute value; tabs and line breaks as character references.</summary>
		internal static string EscapeAttribute(string text)
		{
			return EscapeText(text).Replace("\"", "&quot;").Replace("\n", "&#10;").Replace("\r", "&#13;").Replace("\t", "&#9;");
		}

		/// <summary>
		/// The whole report as XML: the Report element with the program and format versions, the
		/// report properties, the data sources, the fields, then the area pairs of the groups (page, report, groups,
		/// detail), as Engine.parseElement reads them back; each subreport's report goes into its Sub_&lt;id&gt; folder
		/// beside it, under the id its element writes.
		/// </summary>
		public static void WriteReport(PrintWriter pw, Engine e)
		{
			pw.print("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
			pw.print("<Report" + FormatAttribute("major_version", IntToString(Engine.getMajorVersion()))
				+ FormatAttribute("minor_version", IntToString(Engine.getMinorVersion()))
				+ FormatAttribute("major_xml_version", IntToString(Engine.getMajorVersion()))
				+ FormatAttribute("minor_xml_version", IntToString(Engine.getMinorVersion())) + ">\n");
			e.ReportModel.getReportProperties().WriteXml(pw, 1);
			e.getDatabaseTables().WriteXml(pw, 1);
			Fields.WriteFieldsXml(pw, e, 1);
			Group[] groups = e.ReportModel.GetGroups();
			if (groups != null)
			{
				for (int i = 0; i < groups.Length; i++)
				{
					if (groups[i] != null)
					{
						groups[i].writeAreaPair(pw, 1, true);
					}
				}
			}
			pw.print("</Report>\n");
			pw.flush();
			for (int i = 0; i < e.getSubReportCount(); i++)
			{
				Engine sub = e.getSubReport(i);
				global::cytanor.report.parser.ReportPackageWriter.WriteSubContent(sub, sub.ReportModel.subreportId);
			}
		}
	}
}
