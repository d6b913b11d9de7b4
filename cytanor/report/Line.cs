using cytanor.report.list;
using java.io;
using java.util;

namespace cytanor.report
{
	/// <summary>
	/// A line element: from (x, y) to (x2, y2), possibly ending in another section (end
	/// section). Style, width and colour live in AbstractLineElement; DefaultAttributes holds the
	/// values that the XML leaves out.
	/// </summary>
	[System.Serializable]
	public class Line : AbstractLineElement
	{
		/// <summary>Defaults of the line options: solid style, 20 twips wide, black, not extended, shown.</summary>
		internal static readonly TypedValueMap DefaultAttributes;

		static Line()
		{
			DefaultAttributes = new TypedValueMap();
			DefaultAttributes.put(1099, java.lang.Integer.valueOf(1));
			DefaultAttributes.put(1102, java.lang.Integer.valueOf(20));
			DefaultAttributes.put(1100, java.lang.Integer.valueOf(0));
			DefaultAttributes.put(1101, java.lang.Boolean.FALSE);
			DefaultAttributes.put(1001, java.lang.Boolean.FALSE);
		}

		/// <summary>Class initialisation hook the builders call before creating lines.</summary>
		internal static void InitializeLineStatics()
		{
		}

		internal Line(ReportRendererBase report, Section parentSection) : base(Element.LINE, report, parentSection)
		{
		}

		protected Line(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		internal override string GetDescription()
		{
			return "line";
		}

		/// <summary>A line read without a visible style is drawn solid.</summary>
		internal virtual void EnsureSolidLineStyle()
		{
			if (getLineStyle() == 0)
			{
				setLineStyle(1);
			}
		}

		public override List getSubComponents()
		{
			return new ArrayList();
		}

		internal override void WriteElementXml(PrintWriter pw, int i)
		{
			string indent = BaseUtils.getIndent(i);
			pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties()
				+ XmlHelper.FormatAttribute("x2_position", XmlHelper.IntToString(getX2()))
				+ XmlHelper.FormatAttribute("y2_position", XmlHelper.IntToString(getY2())) + ">\n");
			WriteCommonProperties(pw, i + 1, Element.DefaultProperties);
			WriteXml(pw, i + 1);
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}
	}
}
