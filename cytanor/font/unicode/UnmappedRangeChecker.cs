/*
 * Decides whether a Unicode block is covered by a glyph map by sampling three code points rather
 * than scanning the whole block.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;

namespace cytanor.font.unicode
{
	[SourceFile("SourceFile")]
	public class UnmappedRangeChecker : Object, IUnicodeFilter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			105,
			104
		})]
		public UnmappedRangeChecker([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] GlyphMap glyphMap)
		{
			this.glyphMap = glyphMap;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			127,
			1,
			121,
			31,
			0
		})]
		public virtual bool Accepts(UnicodeBlock block)
		{
			// Samples the block's first code point, last code point and their integer midpoint,
			// and accepts if any of them maps to a glyph other than 65535.
			return this.glyphMap.GetGlyph(block.GetStart()) != 65535 || this.glyphMap.GetGlyph(block.GetEnd()) != 65535 || this.glyphMap.GetGlyph((block.GetStart() + block.GetEnd()) / 2) != 65535;
		}

		[LineNumberTable(37)]
		public virtual bool IsDefault()
		{
			// Reports true whenever a glyph map was supplied.
			return this.glyphMap != null;
		}

		private GlyphMap glyphMap;
	}
}
