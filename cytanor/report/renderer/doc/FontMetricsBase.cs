/*
 * Gives an output format a base set of fixed capability answers plus font services. MeasureChar
 * delegates to MetricCalculator, and CreateElement gets a font layout from the FontProvider2 cache
 * and wraps it with SessionFontFlyweight. Text width returns 0, and the AWT font metrics and paint
 * types return null. Each answer is a separate method, so a subclass overriding one leaves the
 * others as they are.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;


#pragma warning disable 109

namespace cytanor.report.renderer.doc
{
	/// <summary>
	/// Default capability answers and font measurement for output formats. Subclasses override only
	/// what their format differs in.
	/// </summary>
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.renderer.doc.IRendererCapabilities" })]
	public abstract class FontMetricsBase : global::java.lang.Object, IRendererCapabilities, cytanor.graphics.buffered.FontMetricsProvider
	{
		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontMetricsBase()
		{
		}

		[LineNumberTable(27)]
		public virtual bool IsRotationSupported()
		{
			// Answered separately from SupportsRotatedText, which returns true; overriding one
			// does not change the other.
			return false;
		}

		[LineNumberTable(35)]
		public virtual bool IsBoldSupported()
		{
			return true;
		}

		[LineNumberTable(new byte[] { 159, 132, 161, 67 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int MeasureChar(int value, bool flag)
		{
			// The bool is turned into 0 or 1 and back, so ComputeMetric receives the flag
			// unchanged.
			int num = flag ? 1 : 0;
			return cytanor.report.MetricCalculator.ComputeMetric(value, num != 0);
		}

		[LineNumberTable(51)]
		public virtual bool SupportsTransparency()
		{
			// SupportsTransparency and SupportsAlpha are separate answers, both false here.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 159, 128, 162, 99, 99 })]
		public virtual SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
		{
			// Repeated calls with the same font arguments go through GetOrCreate, so callers may
			// receive a shared flyweight.
			return SessionFontFlyweight.GetOrCreate(cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetOrCreateFontLayout(fontName, style, size, false, true));
		}

		[LineNumberTable(69)]
		public virtual bool SupportsClipping()
		{
			// Clipping, images and shapes are off by default, while gradients and patterns are on.
			return false;
		}

		[LineNumberTable(85)]
		public virtual bool SupportsGradients()
		{
			return true;
		}

		[LineNumberTable(93)]
		public virtual bool SupportsImages()
		{
			return false;
		}

		[LineNumberTable(101)]
		public virtual bool SupportsPatterns()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(109)]
		public virtual IRendererCapabilities.ElementKind GetElementKind()
		{
			// None2 is the kind reported when a subclass does not override this.
			return IRendererCapabilities.ElementKind.None2;
		}

		[LineNumberTable(117)]
		public virtual bool SupportsUnicode()
		{
			return true;
		}

		[LineNumberTable(125)]
		public virtual bool SupportsRotatedText()
		{
			return true;
		}

		[LineNumberTable(133)]
		public virtual bool SupportsShapes()
		{
			return false;
		}

		[LineNumberTable(141)]
		public virtual bool SupportsAlpha()
		{
			return false;
		}

		// Always 0 here. Formats that need real widths must override this.
		[LineNumberTable(149)]
		public virtual int MeasureTextWidth(int start, int end, string[] lines, cytanor.font.layout.FontLayout layout)
		{
			return 0;
		}

		[LineNumberTable(158)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual RotatedTextRenderer CreateTextRenderer()
		{
			// Creates a new renderer on every call, with false and null as its arguments.
			return new RotatedTextRenderer(false, null);
		}

		// Returns null. Callers relying on FontMetricsProvider must handle null unless a subclass
		// overrides this.
		[LineNumberTable(174)]
		public virtual global::java.awt.FontMetrics getFontMetrics(global::java.awt.Font font)
		{
			return null;
		}

		[LineNumberTable(182)]
		public virtual bool SupportsMetadata()
		{
			return true;
		}

		[Signature("()Ljava/util/Set<Ljava/lang/Class<+Ljava/awt/Paint;>;>;")]
		[LineNumberTable(189)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual global::java.util.Set GetSupportedPaintTypes()
		{
			// Returns null, not an empty set, so callers need a null check before iterating.
			return null;
		}
	}
}
