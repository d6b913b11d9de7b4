using cytanor.font.cache;
using cytanor.shared.utils;

namespace cytanor.font.layout
{
	/// <summary>
	/// The one-byte encoding of a PDF standard Type 1 font (Type1Font2): the codes and widths as
	/// in SimpleFontEncoding, the metrics from the standard font layout of the family (FontCache.GetStyledLayout),
	/// and a ToUnicode map so the text can be copied out of the PDF.
	/// </summary>
	public class StandardFontEncoding : SimpleFontEncoding
	{
		private readonly string name;

		private readonly int style;

		private readonly int family;

		public StandardFontEncoding(string name, int style, int family) : base((IFont)FontProvider2.GetInstance().CreateFontCache().GetStyledLayout(family, name, style, 1000, 0L))
		{
			this.name = name;
			this.style = style;
			this.family = family;
		}

		/// <summary>The standard font layout of the family at a size (also its descriptor values, IFont2).</summary>
		public virtual FontMetrics MetricsAt(int size)
		{
			return FontProvider2.GetInstance().CreateFontCache().GetStyledLayout(family, name, style, size, 0L);
		}

		/// <summary>The ToUnicode CMap of the codes in use.</summary>
		public virtual MemoryStream BuildToUnicodeMap()
		{
			MemoryStream ms = new MemoryStream();
			ms.writeASCII("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n");
			ms.writeASCII("/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n");
			ms.writeASCII("/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n");
			ms.writeASCII("1 begincodespacerange\n<00> <FF>\nendcodespacerange\n");
			char[] chars = Chars();
			java.util.ArrayList entries = new java.util.ArrayList();
			for (int code = 1; code < 256; code++)
			{
				if (chars[code] != 0)
				{
					entries.add("<" + code.ToString("X2") + "> <" + ((int)chars[code]).ToString("X4") + ">\n");
				}
			}
			// A bfchar block holds at most 100 entries.
			for (int start = 0; start < entries.size(); start += 100)
			{
				int end = System.Math.Min(entries.size(), start + 100);
				ms.writeASCII((end - start) + " beginbfchar\n");
				for (int k = start; k < end; k++)
				{
					ms.writeASCII((string)entries.get(k));
				}
				ms.writeASCII("endbfchar\n");
			}
			ms.writeASCII("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n");
			return ms;
		}
	}
}
