/*
 * Writes an ellipse as a draw:ellipse element of an ODS document. The constructor hands only the
 * ellipse's bounding frame to the base shape. WriteAttributes opens the element and writes the
 * style name, the frame's position and size in scaled centimeters and the transform, then closes
 * it, so WriteOpen adds nothing.
 */
using System.Runtime.CompilerServices;

using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.lang;
using java.lang.annotation;
using java.net;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using java.util.regex;
using javax.accessibility;
using javax.security.auth;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class EllipseShape : ShapeElement
	{
		/// <summary>
		/// Only the bounding frame is kept, and x, y, width and height are read back from it when
		/// the element is written.
		/// </summary>
		internal EllipseShape(OdsWriter writer, GraphicStyle style, global::java.awt.geom.Ellipse2D ed, global::java.awt.geom.Rectangle2D rd, global::java.awt.geom.AffineTransform at) : base(writer, style, ed.getFrame(), rd, at)
		{
		}

		internal override void WriteOpen()
		{
		}

		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			IStyleOwner style = this.GetStyle();
			writer.StartElement("draw:ellipse");
			writer.WriteAttribute("draw:style-name", style.getName());
			global::java.awt.geom.RectangularShape shape = this.GetShape();
			writer.WriteAttribute("svg:x", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getX()));
			writer.WriteAttribute("svg:y", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getY()));
			writer.WriteAttribute("svg:width", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getWidth()));
			writer.WriteAttribute("svg:height", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeters(shape.getHeight()));
			// The transform is written before EndElement, so it belongs to this draw:ellipse
			// element.
			this.WriteTransform(writer);
			writer.EndElement();
		}
	}
}
