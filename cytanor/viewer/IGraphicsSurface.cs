/*
 * Declares a drawing surface with bounds, state saving, drawing of boxes, text, labels, images and
 * pies, rendering of viewer page objects, and rendering hints. Its lowercase members share names
 * and java.awt parameter types with java.awt.Graphics2D methods.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	internal interface IGraphicsSurface
	{
		void SetBounds(int i1, int i2, int i3, int i4);
		
		void ResetState();
		
		/// <summary>
		/// SaveState and RestoreState are declared as a pair, next to ResetState, for handling the
		/// surface's drawing state.
		/// </summary>
		void SaveState();
		
		void RestoreState();
		
		void DrawBox(int i1, int i2, int i3, int i4, bool b);
		
		void RenderSpec(Adornment p0);
		
		void RenderItem(PageClip p0);
		
		void RenderImage(LayoutMetrics p0);
		
		void RenderElement(ViewerSettings p0);
		
		void DrawText(global::java.awt.Font f, int i1, int i2);
		
		void DrawStringAt(global::System.String str, float f1, float f2, float f3);
		
		/// <summary>
		/// MeasureText is the only member that returns a value, a TextRun built from the string,
		/// two floats and two ints.
		/// </summary>
		TextRun MeasureText(global::System.String str, float f1, float f2, int i1, int i2);
		
		void DrawTextEx(global::System.String str, int i1, int i2, int i3, int i4, int i5, int i6, int i7);
		
		void DrawImage(byte[] barr, int i1, int i2, int i3, int i4, int i5, int i6);
		
		void RenderOutline(PageClip p0);
		
		void DrawPie(int i1, int i2, int i3, int i4, int i5, int i6);
		
		void RenderShadow(PageClip p0);
		
		void dispose();
		
		void draw(global::java.awt.Shape s);
		
		void drawArc(int i1, int i2, int i3, int i4, int i5, int i6);
		
		void drawLine(int i1, int i2, int i3, int i4);
		
		void drawOval(int i1, int i2, int i3, int i4);
		
		void drawPolygon(global::java.awt.Polygon p);
		
		void drawRect(int i1, int i2, int i3, int i4);
		
		void drawRoundRect(int i1, int i2, int i3, int i4, int i5, int i6);
		
		void SetFillPaint(global::java.awt.Paint p);
		
		void fill(global::java.awt.Shape s);
		
		void fillArc(int i1, int i2, int i3, int i4, int i5, int i6);
		
		void fillOval(int i1, int i2, int i3, int i4);
		
		void fillPolygon(global::java.awt.Polygon p);
		
		void fillRect(int i1, int i2, int i3, int i4);
		
		void fillRoundRect(int i1, int i2, int i3, int i4, int i5, int i6);
		
		void DrawLabel(global::System.String str, int i1, int i2);
		
		/// <summary>
		/// The four hint setters each take a single int code.
		/// </summary>
		void SetAntialiasing(int i);
		
		void SetTextAntialiasing(int i);
		
		void SetRenderQuality(int i);
		
		void SetInterpolation(int i);
		
		/// <summary>
		/// Clips can be set as a rectangle of four ints or as any Shape.
		/// </summary>
		void setClip(int i1, int i2, int i3, int i4);
		
		void setClip(global::java.awt.Shape s);
		
		void setComposite(global::java.awt.Composite c);
		
		void setPaint(global::java.awt.Paint p);
		
		void setStroke(global::java.awt.Stroke s);
		
		/// <summary>
		/// As in Graphics2D, setTransform replaces the current transform while transform composes
		/// with it.
		/// </summary>
		void setTransform(global::java.awt.geom.AffineTransform at);
		
		void transform(global::java.awt.geom.AffineTransform at);
	}
}
