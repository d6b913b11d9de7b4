/*
 * Writes a standard Type1 font dictionary that refers to a font by its base name, with an optional
 * /Encoding entry. Text becomes string bytes either through a symbol glyph encoder or through
 * Cp1252. The byte length passed to the constructor sets the encoding used for Symbol and decides
 * which text path is taken.
 */
using System;
using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.font
{
	public class Type1Font : PdfFontResource
	{
		private string baseName;

		private string encoding;

		public Type1Font(PdfContext context, long byteLength, int style, string baseName, string encoding, string fontName) : base(context, byteLength, style, fontName)
		{
			this.baseName = baseName;
			// For Symbol the given encoding is ignored: one-byte fonts get SymbolEncoding, and all
			// others get no encoding entry at all.
			if (string.Equals("Symbol", baseName, StringComparison.OrdinalIgnoreCase) && string.Equals("Symbol", fontName, StringComparison.OrdinalIgnoreCase))
			{
				if (byteLength == 1L)
				{
					this.encoding = "SymbolEncoding";
				}
				else
				{
					this.encoding = null;
				}
			}
			else
			{
				this.encoding = encoding;
			}
		}

		public virtual string GetBaseName2()
		{
			return baseName;
		}

		private bool IsSymbolicFamily()
		{
			return PdfFontMapper.GetFontFamilyIndex(baseName, GetByteLength()) == 3;
		}

		private bool NeedsGlyphEncoding()
		{
			// This is true for byte length 4, for byte length 2 in the symbolic family (index 3),
			// or for a base name of exactly "Symbol", which is compared case-sensitively unlike in
			// the constructor.
			return GetByteLength() == 4L || (GetByteLength() == 2L && IsSymbolicFamily()) || string.Equals(baseName, "Symbol");
		}

		protected internal override void WriteBody(MemoryStream memoryStream)
		{
			base.WriteBody(memoryStream);
			memoryStream.write(PdfSyntax.BaseFontKeyData);
			memoryStream.write(FontMapper.getBytes(baseName));
			// Fonts in the symbolic family never get an /Encoding entry, even when an encoding was
			// stored.
			if (encoding != null && !IsSymbolicFamily())
			{
				memoryStream.write(PdfSyntax.EncodingKeyData);
				memoryStream.write(FontMapper.getBytes(encoding));
			}
		}

		protected internal override void WriteSubtypeDetails(MemoryStream ms)
		{
			ms.write(FontMapper.getBytes("Type1"));
		}

		public override int getType()
		{
			return 1;
		}

		public override FontMetrics CreateLayout(string name, int size)
		{
			return FontProvider2.GetInstance().CreateFontCache().GetStyledLayout(PdfFontMapper.GetFontFamilyIndex(name, GetByteLength()), name, getStyle(), size, GetByteLength());
		}

		public override bool CanHandle(string str)
		{
			return true;
		}

		public override void WriteText(string str, MemoryStream ms)
		{
			byte[] array;
			if (NeedsGlyphEncoding())
			{
				// The second argument is false only when the constructor chose SymbolEncoding.
				array = DecoratedLayout.EncodeSymbolText(str, !"SymbolEncoding".Equals(encoding));
			}
			else
			{
				string text = PdfFontMapper.NormalizeSpecialChars(str);
				try
				{
					array = java.lang.String.instancehelper_getBytes(text, "Cp1252");
				}
				catch (java.lang.Exception)
				{
					array = java.lang.String.instancehelper_getBytes(text);
				}
			}
			PdfPrimitiveWriter.WriteLiteralString(array, ms);
		}
	}
}
