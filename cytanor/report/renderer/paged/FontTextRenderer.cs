/*
 * Supplies font metrics for paged output and hands each font out as a SessionFontFlyweight. A
 * requested font resolves to an embedded TrueType layout when one exists, and otherwise to a
 * layout from the font cache. Its resolver and name list are internal, and EmbeddedFontWriter's
 * constructor takes these same instances. It reports no pattern support and offers GradientPaint
 * as its only paint type.
 */
using ikvm.runtime;
using java.awt;

using System;
using System.Collections;

namespace cytanor.report.renderer.paged
{
    public class FontTextRenderer : cytanor.report.renderer.doc.FontMetricsBase
    {
        internal cytanor.font.truetype.FontResolver fontEngine;

        internal cytanor.report.renderer.UniqueStringList textMeasurer;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 136, 162, 105, 124
		})]
		public FontTextRenderer()
		{
            // The resolver gets a fresh layout cache and an empty table, and runs in JavaMode.
            this.fontEngine = new cytanor.font.truetype.FontResolver(new cytanor.font.layout.LayoutCache(), new global::java.util.Hashtable(), null, cytanor.font.truetype.FontResolver.OutputMode.JavaMode);
			this.textMeasurer = new cytanor.report.renderer.UniqueStringList();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 133, 66, 99, 122, 100, 105, 138, 163, 104,
			143, 169
		})]
		public override cytanor.report.renderer.doc.SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
		{
			// Marks a TrueType layout that exists but is not embedded; GetFontLayout receives this
			// flag.
			bool flag = false;
			cytanor.font.layout.GlyphLayout layout = cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetTrueTypeLayout(fontName, style, size, this.fontEngine);
			if (layout != null)
			{
				if (layout.isEmbedded())
				{
					// Embedded layouts skip name recording and family mapping altogether.
					return cytanor.report.renderer.doc.SessionFontFlyweight.GetOrCreate(layout);
				}
				flag = true;
			}
			// With native fonts, the name is recorded once in textMeasurer and kept unchanged.
			// Otherwise FontMapper maps it to a family before lookup.
			if (cytanor.report.ReportRuntimeSupport.UseNativeFonts())
			{
				this.textMeasurer.AddIfAbsent(fontName);
			}
			else
			{
				fontName = cytanor.font.FontMapper.ResolveFamily(fontName);
			}
			return cytanor.report.renderer.doc.SessionFontFlyweight.GetOrCreate(cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache().GetFontLayout(fontName, style, size, flag));
		}

		[global::IKVM.Attributes.LineNumberTable(59)]
		public override bool SupportsPatterns()
		{
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] {
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		[global::IKVM.Attributes.LineNumberTable(66)]
		public override cytanor.report.renderer.doc.RotatedTextRenderer CreateTextRenderer()
		{
			// The text renderer is given the same resolver instance that CreateElement uses.
			return new cytanor.report.renderer.doc.RotatedTextRenderer(true, this.fontEngine);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 124, 98, 103, 109
		})]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] {
			(byte)64,
			"Ljavax/annotation/Nullable;"
		})]
		[global::IKVM.Attributes.Signature("()Ljava/util/Set<Ljava/lang/Class<+Ljava/awt/Paint;>;>;")]
		public override global::java.util.Set GetSupportedPaintTypes()
		{
			// A new set is built on every call, and it holds only the GradientPaint class.
			global::java.util.HashSet hashSet = new global::java.util.HashSet();
			((global::java.util.Set)hashSet).add((object)ikvm.@internal.ClassLiteral<global::java.awt.GradientPaint>.Value);
			return hashSet;
		}
	}
}
