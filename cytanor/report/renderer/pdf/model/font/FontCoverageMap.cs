/*
 * Maps each UnicodeBlock to the FontFamily chosen for it, backed by a HashMap. AddFamily replaces
 * any family already stored for the same block, and GetFamily returns null for a block that was
 * never added. Nothing here is synchronized.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.unicode;
using cytanor.report.renderer.pdf.model.font;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class FontCoverageMap : Object
	{
		[Signature("Ljava/util/Map<Lcom/solrivik/font/unicode/e;Lcom/solrivik/font/FontFamily;>;")]
		private Map families;

		[LineNumberTable(new byte[] { 159, 138, 98, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FontCoverageMap()
		{
			families = new HashMap();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 162, 111 })]
		public virtual void AddFamily(UnicodeBlock block, FontFamily family)
		{
			// A null block or family is accepted, since HashMap allows null keys and values.
			families.put(block, family);
		}

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual FontFamily GetFamily(UnicodeBlock block)
		{
			return (FontFamily)families.@get(block);
		}
	}
}
