using cytanor.report.parser;
using java.io;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// An interactive sorting element: a clickable area in the output that re-sorts the report by
	/// its field (the renderer builds the "reorder" link from the field). It has the position,
	/// border and common properties of every element and a reference to its field.
	/// </summary>
	[System.Serializable]
	public class InteractiveSorting : Element, BorderProperties
	{
		private const string FieldTag = "InteractiveSortField";

		/// <summary>Class initialisation hook the builders call before creating the element.</summary>
		internal static void InitializeStaticData()
		{
		}

		internal InteractiveSorting(ReportRendererBase report, Section parentSection) : base(Element.INTERACTIVE_SORTING, report, parentSection)
		{
		}

		protected InteractiveSorting(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public override List getSubComponents()
		{
			return new ArrayList();
		}

		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			if (FieldTag.Equals(tag))
			{
				setField(Fields.ParseFieldElement(atts, Renderer));
				return null;
			}
			return base.parseElement(group, tag, atts, parserMap);
		}

		internal override void WriteElementXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties() + ">\n");
			WriteCommonProperties(pw, i + 1, Element.DefaultProperties);
			WriteBorderProperties(pw, i + 1, Element.DefaultProperties);
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			XmlHelper.AppendProperty(sb, i + 1, getField(), FieldTag);
			pw.print(sb.toString());
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}
	}
}
