using java.io;
using java.util;

namespace cytanor.report
{
	/// <summary>
	/// A box element: a rectangle from (x, y) to (x2, y2), possibly ending in another section,
	/// with rounded corners given by the corner ellipse width and height (0 for square corners).
	/// </summary>
	[System.Serializable]
	public class Box : AbstractLineElement, BoxProperties
	{
		private int cornerEllipseWidth;

		private int cornerEllipseHeight;

		/// <summary>Class initialisation hooks the builders call before creating boxes.</summary>
		internal static void fbu()
		{
		}

		internal static void InitializeBoxStatics()
		{
		}

		internal Box(ReportRendererBase report, Section parentSection) : base(Element.BOX, report, parentSection)
		{
		}

		protected Box(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		internal override string GetDescription()
		{
			return "box";
		}

		public virtual int getCornerEllipseWidth()
		{
			return cornerEllipseWidth;
		}

		public virtual void setCornerEllipseWidth(int width)
		{
			cornerEllipseWidth = width;
		}

		public virtual int getCornerEllipseHeight()
		{
			return cornerEllipseHeight;
		}

		public virtual void setCornerEllipseHeight(int height)
		{
			cornerEllipseHeight = height;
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
			WriteBorderProperties(pw, i + 1, Element.DefaultProperties);
			WriteXml(pw, i + 1);
			pw.print(indent + "<" + "/" + "Element" + ">\n");
		}
	}
}
