/*
 * Holds two integer camera settings, a horizontal and a vertical view, each kept between 0 and
 * 100, and derives camera direction vectors from them. The horizontal value maps to an angle from
 * -10 to 100 degrees, which getN and getV turn into perpendicular unit vectors in the x-z plane.
 * readProperties reads the settings from the child elements of a DOM element, and saveProperties
 * writes them back as indented XML. equals and hashCode compare only the two settings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.chart3d.geom;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;
using Element = org.w3c.dom.Element;

namespace cytanor.chart3d.geom
{
	[SourceFile("SourceFile")]
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public class ViewParams : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Element name used for the opening and closing tags that saveProperties writes.
		public const string TOKEN_VIEW_PARAM = "ViewParam";

		public const int MIN_VIEW = 0;

		public const int MAX_VIEW = 100;

		public const int DEFAULT_H_VIEW = 70;

		public const int DEFAULT_V_VIEW = 30;

		private int horizontalView;

		private int verticalView;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(74)]
		public static ViewParams createDefault()
		{
			return new ViewParams();
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 98, 105, 104, 159, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o is ViewParams)
			{
				ViewParams other = (ViewParams)o;
				return getHView() == other.getHView() && getVView() == other.getVView();
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 90, 162, 104, 111, 114, 110, 136,
			110, 110, 110, 112, 110, 159, 3, 229,
			52, 234, 80
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void readProperties(Element element)
		{
			// Only direct child elements are examined. Unknown names are skipped, and the last
			// HView or VView child wins.
			NodeList childNodes = element.getChildNodes();
			for (int i = 0; i < childNodes.getLength(); i++)
			{
				if (childNodes.item(i) is Element)
				{
					Element child = (Element)childNodes.item(i);
					string nodeName = child.getNodeName();
					try
					{
						if (nodeName == "HView")
						{
							string value = child.getAttribute("value");
							// A value that fails to parse throws NumberFormatException, which is
							// swallowed below. A value outside 0 to 100 is dropped by the setter.
							setHView(java.lang.Integer.parseInt(value));
						}
						else if (nodeName == "VView")
						{
							string value = child.getAttribute("value");
							setVView(java.lang.Integer.parseInt(value));
						}
					}
					catch (java.lang.NumberFormatException)
					{
						// invalid numbers keep the current value
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 66, 104, 102, 105, 109, 109,
			141, 120, 152, 105, 109, 109, 109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void saveProperties(java.lang.StringBuilder buffer, int depth)
		{
			// Writes the tag at the given depth and the two value elements one level deeper, for
			// example HView 70 and VView 30 nested inside ViewParam.
			string indent = BaseUtils.getIndent(depth);
			depth++;
			buffer.append(indent);
			buffer.append("<");
			buffer.append(TOKEN_VIEW_PARAM);
			buffer.append(">\n");
			cytanor.report.chart.ChartXmlWriter.WriteValueElement(buffer, depth, "HView", java.lang.String.valueOf(getHView()));
			cytanor.report.chart.ChartXmlWriter.WriteValueElement(buffer, depth, "VView", java.lang.String.valueOf(getVView()));
			buffer.append(indent);
			buffer.append("<");
			buffer.append("/");
			buffer.append(TOKEN_VIEW_PARAM);
			buffer.append(">\n");
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 130, 233, 57, 137, 233, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewParams()
		{
			horizontalView = DEFAULT_H_VIEW;
			this.verticalView = DEFAULT_V_VIEW;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 162, 126, 110, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Vector3 getN()
		{
			// Maps HView 0 to 100 onto -10 to 100 degrees. The default of 70 gives 67 degrees and
			// an N of about (0.391, 0, 0.921).
			double angle = -10.0 + 1.1 * getHView();
			double cos = java.lang.Math.cos(java.lang.Math.toRadians(angle));
			double sin = java.lang.Math.sin(java.lang.Math.toRadians(angle));
			return Vector3.Create(cos, 0.0, sin);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(135)]
		public virtual Vector3 getU()
		{
			// The up vector is always y and ignores both settings.
			return Vector3.Create(0.0, 1.0, 0.0);
		}

		[LineNumberTable(115)]
		public virtual int getVView()
		{
			return this.verticalView;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 130, 109, 111
		})]
		public virtual void setViewParams(ViewParams viewParams)
		{
			setHView(viewParams.getHView());
			setVView(viewParams.getVView());
		}

		[LineNumberTable(93)]
		public virtual int getHView()
		{
			return this.horizontalView;
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 162, 106, 136
		})]
		public virtual void setHView(int hView)
		{
			// Out-of-range values are ignored without notice, leaving the previous value; setVView
			// follows the same rule.
			if (hView >= 0 && hView <= MAX_VIEW)
			{
				this.horizontalView = hView;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 98, 106, 136
		})]
		public virtual void setVView(int vView)
		{
			if (vView >= 0 && vView <= MAX_VIEW)
			{
				this.verticalView = vView;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 66, 233, 47, 137, 233, 80,
			104, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewParams(int angle, int height)
		{
			// Defaults are set first, so a rejected argument falls back to them: ViewParams(150,
			// 20) ends with HView 70 and VView 20.
			horizontalView = DEFAULT_H_VIEW;
			this.verticalView = DEFAULT_V_VIEW;
			this.setHView(angle);
			this.setVView(height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 104, 98, 126, 110, 111
		})]
		public virtual Vector3 getV()
		{
			double angle = -10.0 + 1.1 * getHView();
			double sin = java.lang.Math.sin(java.lang.Math.toRadians(angle));
			// Turned a quarter turn from N: the dot product cos*sin + 0 - sin*cos is zero. At the
			// default 67 degrees, V is about (0.921, 0, -0.391).
			double negCos = -java.lang.Math.cos(java.lang.Math.toRadians(angle));
			return Vector3.Create(sin, 0.0, negCos);
		}

		[LineNumberTable(178)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Summing the two settings keeps hashCode consistent with equals, though (70, 30) and
			// (30, 70) give the same hash.
			return getHView() + getVView();
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected ViewParams(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
