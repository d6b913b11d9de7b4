using java.lang;
using java.util;
using cytanor.font.layout;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.xlsx
{
	/// <summary>
	/// The registry behind xl/styles.xml: number formats, fonts, fills, borders and cell formats
	/// (xf) of one workbook. Each distinct entry is stored once and known by its index; the
	/// indexes count the built-in entries StylesPart writes ahead of these (font 0, fills 0 and 1,
	/// border 0, xf 0).
	/// </summary>
	public class DrawingPart2 : Object
	{
		/// <summary>Locale prefixes for format codes: none, and native (Arabic-Indic) digits.</summary>
		internal static readonly string[] LocalePrefixes = new string[] { "", "[$-2000000]" };

		/// <summary>Default date separators: prefix, first, second, suffix, day of week.</summary>
		internal static readonly string[] DefaultDateSeparators = new string[] { "", "/", "/", "", ", " };

		/// <summary>Default time separators: before the AM/PM marker, hour-minute, minute-second.</summary>
		internal static readonly string[] DefaultTimeSeparators = new string[] { " ", ":", ":" };

		/// <summary>Custom number format ids start here; lower ids are built in.</summary>
		private const int FirstCustomFormatId = 164;

		private readonly XlsxWriter writer;

		private readonly ArrayList fonts = new ArrayList();

		private readonly HashMap fontIndexes = new HashMap();

		private readonly ArrayList fills = new ArrayList();

		private readonly ArrayList borders = new ArrayList();

		private readonly ArrayList cellFormats = new ArrayList();

		private readonly HashMap formatIds = new HashMap();

		private readonly ArrayList formatCodes = new ArrayList();

		private int nextFormatId = FirstCustomFormatId;

		internal DrawingPart2(XlsxWriter writer)
		{
			this.writer = writer;
		}

		internal virtual Locale getLocale()
		{
			return writer.getLocale();
		}

		/// <summary>The font id of a font (1 and up; 0 is the default font).</summary>
		internal virtual int GetFontId(FontLayout font)
		{
			FontMetrics metrics = font.GetMetrics();
			string key = new StringBuilder().append(TextUtil.ResolveFontName(metrics.getName())).append('|').append(metrics.GetPointSize()).append('|')
				.append(font.GetStyle()).append('|').append(font.getColor()).append('|').append(font.isUnderline()).append('|').append(font.IsStrikethrough()).toString();
			Integer index = (Integer)fontIndexes.get(key);
			if (index == null)
			{
				fonts.add(font);
				index = Integer.valueOf(fonts.size());
				fontIndexes.put(key, index);
			}
			return index.intValue();
		}

		/// <summary>The fill id of a background colour; -1 (transparent) is fill 0, others start at 2.</summary>
		internal virtual int GetFillId(int color)
		{
			if (color == -1)
			{
				return 0;
			}
			Integer key = Integer.valueOf(color & 0xFFFFFF);
			int i = fills.indexOf(key);
			if (i < 0)
			{
				fills.add(key);
				i = fills.size() - 1;
			}
			return i + 2;
		}

		/// <summary>The background colour of a fill id, the reverse of <see cref="GetFillId"/>.</summary>
		internal virtual int GetFillColor(int fillIndex)
		{
			if (fillIndex < 2 || fillIndex - 2 >= fills.size())
			{
				return -1;
			}
			return ((Integer)fills.get(fillIndex - 2)).intValue();
		}

		/// <summary>The border id of a set of borders; no visible border is border 0.</summary>
		internal virtual int GetBorderId(Adornment adornment)
		{
			if (!BorderWriter.HasBorder(adornment))
			{
				return 0;
			}
			int i = borders.indexOf(adornment);
			if (i < 0)
			{
				borders.add(adornment);
				i = borders.size() - 1;
			}
			return i + 1;
		}

		/// <summary>The style index (xf) of a cell format; equal formats share one.</summary>
		internal virtual int GetStyleIndex(CellFormat format)
		{
			for (int i = 0; i < cellFormats.size(); i++)
			{
				if (format.IsSameAs((CellFormat)cellFormats.get(i)))
				{
					return i + 1;
				}
			}
			cellFormats.add(format.CreateCopy());
			return cellFormats.size();
		}

		/// <summary>The number format id stored for a format description, or -1.</summary>
		internal virtual int GetFormatId(object key)
		{
			Integer id = (key == null) ? null : (Integer)formatIds.get(key);
			return (id == null) ? -1 : id.intValue();
		}

		/// <summary>Stores the number format id of a format description.</summary>
		internal virtual void PutFormatId(object key, int id)
		{
			if (key != null)
			{
				formatIds.put(key, Integer.valueOf(id));
			}
		}

		/// <summary>Hands out the next custom number format id.</summary>
		internal virtual int NextFormatId()
		{
			return nextFormatId++;
		}

		/// <summary>Registers the format code of a custom number format id.</summary>
		internal virtual void AddFormatCode(int id, string code)
		{
			formatCodes.add(new object[] { Integer.valueOf(id), code });
		}

		/// <summary>Writes the numFmts element, which comes first in the style sheet.</summary>
		internal virtual void PrepareStyles()
		{
			if (formatCodes.isEmpty())
			{
				return;
			}
			writer.StartElement("numFmts");
			writer.WriteAttribute("count", String.valueOf(formatCodes.size()));
			for (int i = 0; i < formatCodes.size(); i++)
			{
				object[] entry = (object[])formatCodes.get(i);
				writer.EmptyElement("numFmt");
				writer.WriteAttribute("numFmtId", String.valueOf(((Integer)entry[0]).intValue()));
				writer.WriteAttribute("formatCode", (string)entry[1]);
			}
			writer.EndElement();
		}

		internal virtual int GetFontCount()
		{
			return fonts.size();
		}

		internal virtual int GetFillCount()
		{
			return fills.size();
		}

		internal virtual int GetBorderCount()
		{
			return borders.size();
		}

		internal virtual int GetCellFormatCount()
		{
			return cellFormats.size();
		}

		internal virtual void WriteFonts()
		{
			for (int i = 0; i < fonts.size(); i++)
			{
				FontLayout font = (FontLayout)fonts.get(i);
				FontMetrics metrics = font.GetMetrics();
				int style = font.GetStyle();
				writer.StartElement("font");
				if ((style & 1) != 0)
				{
					writer.EmptyElement("b");
				}
				if ((style & 2) != 0)
				{
					writer.EmptyElement("i");
				}
				if (font.IsStrikethrough())
				{
					writer.EmptyElement("strike");
				}
				if (font.isUnderline())
				{
					writer.EmptyElement("u");
				}
				writer.EmptyElement("sz");
				writer.WriteAttribute("val", String.valueOf(metrics.GetPointSize()));
				writer.EmptyElement("color");
				writer.WriteAttribute("rgb", ToArgb(font.getColor()));
				writer.EmptyElement("name");
				writer.WriteAttribute("val", TextUtil.ResolveFontName(metrics.getName()));
				writer.EndElement();
			}
		}

		internal virtual void WriteFills()
		{
			for (int i = 0; i < fills.size(); i++)
			{
				writer.StartElement("fill");
				writer.StartElement("patternFill");
				writer.WriteAttribute("patternType", "solid");
				writer.EmptyElement("fgColor");
				writer.WriteAttribute("rgb", ToArgb(((Integer)fills.get(i)).intValue()));
				writer.EmptyElement("bgColor");
				writer.WriteAttribute("indexed", "64");
				writer.EndElement();
				writer.EndElement();
			}
		}

		internal virtual void WriteBorders()
		{
			for (int i = 0; i < borders.size(); i++)
			{
				new BorderWriter((Adornment)borders.get(i)).WriteBorder(writer);
			}
		}

		/// <summary>One xf per cell format: its number format (CellFormat keeps the id as its indent), font, fill, border and alignment.</summary>
		internal virtual void WriteCellFormats()
		{
			string[] horizontal = new string[] { null, "left", "center", "right", "justify" };
			for (int i = 0; i < cellFormats.size(); i++)
			{
				CellFormat format = (CellFormat)cellFormats.get(i);
				int numFmtId = format.GetIndent();
				writer.StartElement("xf");
				writer.WriteAttribute("numFmtId", String.valueOf(numFmtId));
				writer.WriteAttribute("fontId", String.valueOf(format.GetTextWidth()));
				writer.WriteAttribute("fillId", String.valueOf(format.GetColumnWidth()));
				writer.WriteAttribute("borderId", String.valueOf(format.GetBorderStyle()));
				writer.WriteAttribute("xfId", "0");
				if (numFmtId != 0)
				{
					writer.WriteAttribute("applyNumberFormat", "1");
				}
				writer.EmptyElement("alignment");
				string align = horizontal[format.GetAlignment()];
				if (align != null)
				{
					writer.WriteAttribute("horizontal", align);
				}
				writer.WriteAttribute("vertical", "top");
				if (format.ShouldWrap())
				{
					writer.WriteAttribute("wrapText", "1");
				}
				writer.EndElement();
			}
		}

		private static string ToArgb(int rgb)
		{
			string hex = Integer.toHexString((rgb & 0xFFFFFF) | 0x1000000);
			return new StringBuilder().append("FF").append(String.instancehelper_substring(hex, 1).ToUpperInvariant()).toString();
		}
	}
}
