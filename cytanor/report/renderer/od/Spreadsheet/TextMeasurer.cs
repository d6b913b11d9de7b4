/*
 * Supplies font metrics and fixed renderer capability answers for the spreadsheet output. A font
 * lookup first resolves the font name through the writer, then queries a font cache created once
 * per instance, and wraps the resulting metrics in a SessionFontFlyweight. The capability methods
 * return constants: bold, Unicode and rotated text are reported unsupported, while transparency,
 * clipping, rotation and images are reported supported.
 */
using System.Runtime.CompilerServices;
using java.lang;
using cytanor.report;
using cytanor.report.renderer.doc;
using IKVM.Attributes;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class TextMeasurer : FontMetricsBase
	{
		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private OdsWriter writer;

		[Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
		private cytanor.font.cache.FontCache fontCache;

		[LineNumberTable(new byte[]
		{
			159, 137, 130, 105, 104, 
			113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextMeasurer(OdsWriter writer)
		{
			this.writer = writer;
			this.fontCache = cytanor.font.cache.FontProvider2.GetInstance().CreateFontCache();
		}

		[LineNumberTable(32)]
		public override bool IsBoldSupported()
		{
			return false;
		}

		/// <summary>
		/// Returns 0 for every character and weight, so no character widths are measured here.
		/// </summary>
		[LineNumberTable(40)]
		public override int MeasureChar(int character, bool bold)
		{
			return 0;
		}

		[LineNumberTable(48)]
		public override bool SupportsTransparency()
		{
			return true;
		}

		/// <summary>
		/// The cache receives the writer's resolved name, not the caller's, and the final false
		/// argument is the same for every lookup.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 128, 66, 110, 113
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override SessionFontFlyweight CreateElement(string fontName, int style, int size, string text)
		{
			string resolvedFontName = this.writer.ResolveFontName(fontName);
			cytanor.font.layout.FontMetrics metrics = this.fontCache.GetFontLayout(resolvedFontName, style, size, false);
			return SessionFontFlyweight.GetOrCreate(metrics);
		}

		[LineNumberTable(66)]
		public override bool SupportsClipping()
		{
			return true;
		}

		[LineNumberTable(82)]
		public override bool IsRotationSupported()
		{
			return true;
		}

		[LineNumberTable(90)]
		public override bool SupportsImages()
		{
			return true;
		}

		[LineNumberTable(98)]
		public override bool SupportsUnicode()
		{
			return false;
		}

		[LineNumberTable(106)]
		public override bool SupportsRotatedText()
		{
			return false;
		}

		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IRendererCapabilities.ElementKind GetElementKind()
		{
			return IRendererCapabilities.ElementKind.ResetGroupIndentation2;
		}
	}
}
