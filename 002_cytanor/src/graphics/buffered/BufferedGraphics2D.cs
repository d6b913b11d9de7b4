using java.awt;
using java.awt.geom;
using java.util.function;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.@internal;

namespace cytanor.graphics.buffered
{
	/// <summary>
	/// Supplies font metrics for a given font.
	/// </summary>
	[SourceFile("SourceFile")]
	public interface FontMetricsProvider
	{
		FontMetrics getFontMetrics(Font f);
	}

	/// <summary>
	/// Decides per drawing command whether it is drawn.
	/// </summary>
	[java.lang.FunctionalInterface]
	[SourceFile("SourceFile")]
	public interface GraphicsFilter
	{
		/// <summary>
		/// State is passed as Suppliers (transform, shape, paint, stroke), so a filter only builds
		/// what it reads. Returning false means the command is not drawn.
		/// </summary>
		[Signature("(Lcom/solrivik/graphics/buffered/GraphicsCommand;Ljava/util/function/Supplier<Ljava/awt/geom/AffineTransform;>;Ljava/util/function/Supplier<Ljava/awt/Shape;>;Ljava/util/function/Supplier<Ljava/awt/Paint;>;Ljava/util/function/Supplier<Ljava/awt/Stroke;>;)Z")]
		bool canDraw(GraphicsCommand command, Supplier s1, Supplier s2, Supplier s3, Supplier s4);
	}
}
