/*
 * Supplies PostScript-mode font metrics and text renderers to the document renderer. The
 * constructor wires one FontResolver to the provider's font map, its layout cache and an inner
 * callback handler. Every text renderer receives that resolver, and CreateElement tries it first
 * when measuring a font. If the resolver gives no result, CreateElement falls back to a generic
 * layout from the global font cache and wraps the result in a shared flyweight.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.postscript
{
	[SourceFile("SourceFile")]
	public class FontTextProvider : global::cytanor.report.renderer.doc.FontMetricsBase
	{
		private global::java.util.Map fontMap;

		private global::cytanor.font.layout.LayoutCache layoutCache;

		private global::cytanor.font.truetype.FontResolver fontResolver;

		[LineNumberTable(new byte[]
		{
			159, 138, 162, 137, 108, 204
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontTextProvider()
		{
			fontMap = new global::java.util.HashMap();
			layoutCache = new global::cytanor.font.layout.LayoutCache();
			// fontMap and layoutCache must be assigned before this line because the resolver is
			// given these same instances.
			fontResolver = new global::cytanor.font.truetype.FontResolver(layoutCache, fontMap, new FontCallbackHandler(this), global::cytanor.font.truetype.FontResolver.OutputMode.PsMode);
		}

		[LineNumberTable(47)]
		public override bool SupportsGradients()
		{
			return false;
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public override global::cytanor.report.renderer.doc.RotatedTextRenderer CreateTextRenderer()
		{
			return new global::cytanor.report.renderer.doc.RotatedTextRenderer(true, fontResolver);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 66, 122, 105, 99, 99, 150
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::cytanor.report.renderer.doc.SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
		{
			// The TrueType layout is tried first through this provider's resolver. A null result
			// sends the request to the generic layout call below, which is passed the flags false
			// and true.
			global::cytanor.font.layout.FontMetrics metrics = global::cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetTrueTypeLayout(fontName, style, size, fontResolver);
			if (metrics == null)
			{
				metrics = global::cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetOrCreateFontLayout(fontName, style, size, false, true);
			}
			return global::cytanor.report.renderer.doc.SessionFontFlyweight.GetOrCreate(metrics);
		}

		[SpecialName]
		[EnclosingMethod(null, null, null)]
		internal class FontCallbackHandler : global::java.lang.Object, global::cytanor.font.IFontResource
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal FontTextProvider Owner;

			[LineNumberTable(28)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FontCallbackHandler(FontTextProvider owner)
			{
				Owner = owner;
			}

			[LineNumberTable(31)]
			public virtual object[] GetEntries()
			{
				return null;
			}

			[LineNumberTable(37)]
			public virtual void Load(string name)
			{
			}
		}
	}
}
