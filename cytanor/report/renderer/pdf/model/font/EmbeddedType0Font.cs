/*
 * Builds a PDF Type0 composite font that embeds a subset produced by a FontSubsetWriter, with one
 * CID font dictionary as its descendant, a ToUnicode map and the Identity-H encoding. Construction
 * names the font, then creates the embedded font file, the CID font dictionary that refers to it
 * and the ToUnicode map, and registers each as a dictionary entry. CreateVariant makes a copy with
 * another prefix and style that reuses the same writer and sub-objects. WriteText turns a string
 * into two-byte glyph indices taken from the writer, the code size Identity-H expects.
 */
using cytanor.font;
using cytanor.font.cache;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.report.renderer.pdf.font.thai;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	public class EmbeddedType0Font : PdfFontResource
	{
		/// <summary>
		/// Name bytes written after /Subtype; set once in the static constructor.
		/// </summary>
		private static readonly byte[] SubtypeName;

		private CidFontDictionary cidFont;

		private ToUnicodeMap toUnicode;

		private string subsetPrefix;

		private string fontName;

		private FontSubsetWriter fontWriter;

		private EmbeddedFontFile fontFile;

		private FontResolver fontResolver;

		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Public constructor: every sub-object is built fresh through the single-argument
		/// Initialize.
		/// </summary>
		public EmbeddedType0Font(PdfContext context, int style, string prefix, string name, FontSubsetWriter fontWriter, FontResolver fontResolver) : base(context, -1L, style, name)
		{
			this.fontName = name;
			this.fontWriter = fontWriter;
			this.subsetPrefix = prefix;
			this.fontResolver = fontResolver;
			this.Initialize(context);
		}

		public virtual FontSubsetWriter GetTrueTypeFont()
		{
			return this.fontWriter;
		}

		public override PdfFontResource CreateVariant(string prefix, int style)
		{
			// The variant takes this font's byte length and shares fontWriter, cidFont, toUnicode
			// and fontFile, so only the prefix and style differ.
			EmbeddedType0Font result = new EmbeddedType0Font(base.GetContext(), base.GetByteLength(), style, prefix, this.fontName, this.fontWriter, this.fontResolver, this.cidFont, this.toUnicode, this.fontFile);
			result.SetFlag(style);
			return result;
		}

		internal static CidFontDictionary GetCidFontDictionary(EmbeddedType0Font font)
		{
			return font.cidFont;
		}

		/// <summary>
		/// Called only from CreateVariant. The fields are assigned before Initialize runs, so the
		/// null checks there keep any shared sub-object that was passed in.
		/// </summary>
		private EmbeddedType0Font(PdfContext context, long length, int style, string prefix, string name, FontSubsetWriter fontWriter, FontResolver fontResolver, CidFontDictionary cidFont, ToUnicodeMap toUnicode, EmbeddedFontFile fontFile) : base(context, length, style, name)
		{
			this.fontName = name;
			this.fontWriter = fontWriter;
			this.subsetPrefix = prefix;
			this.cidFont = cidFont;
			this.fontFile = fontFile;
			this.toUnicode = toUnicode;
			this.fontResolver = fontResolver;
			this.Initialize(context, fontFile, cidFont, toUnicode);
		}

		private void Initialize(PdfContext context)
		{
			// BaseFont is prefix, '+', name; for example, prefix "AAAAAA" and name "Body" give
			// "AAAAAA+Body".
			string text = new StringBuilder().append(this.subsetPrefix).append('+').append(this.fontName).toString();
			// For Type 1 font data, the file name replaces the font name after the '+' when it is
			// known.
			int num = this.fontWriter.GetFontData().GetFontData().isType1() ? 1 : 0;
			if (num != 0)
			{
				string text2 = this.fontWriter.GetFontData().GetFileName();
				if (text2 != null)
				{
					text = new StringBuilder().append(this.subsetPrefix).append('+').append(text2).toString();
				}
			}
			this.SetEntry("BaseFont", new PdfName(text));
			EmbeddedType0Font font = this;
			EmbeddedFontFile.ResetStatics();
			// The font file must exist before the CID font dictionary, because that dictionary's
			// constructor takes it.
			font.fontFile = new EmbeddedFontFile(base.GetContext(), this.fontWriter);
			// The writer gets the same name as BaseFont before the CID font dictionary is built
			// with that name.
			this.fontWriter.SetName(text);
			EmbeddedType0Font font2 = this;
			CidFontDictionary.InitStatics();
			font2.cidFont = new CidFontDictionary(context, base.GetByteLength(), this.getStyle(), text, this.fontWriter, this.fontFile);
			this.SetEntry("DescendantFonts", new EmbeddedType0Font.DescendantFontsWriter(this));
			EmbeddedType0Font font3 = this;
			ToUnicodeMap.InitStatics();
			font3.toUnicode = new ToUnicodeMap(base.GetContext(), this.fontWriter);
			this.SetEntry("ToUnicode", this.toUnicode);
			this.SetEntry("Encoding", new PdfName("Identity-H"));
		}

		private void Initialize(PdfContext context, EmbeddedFontFile fontFile, CidFontDictionary cidFont, ToUnicodeMap toUnicode)
		{
			string text = new StringBuilder().append(this.subsetPrefix).append('+').append(this.fontName).toString();
			if (this.fontWriter.GetFontData().GetFontData().isType1())
			{
				string text2 = this.fontWriter.GetFontData().GetFileName();
				if (text2 != null)
				{
					text = new StringBuilder().append(this.subsetPrefix).append('+').append(text2).toString();
				}
			}
			this.SetEntry("BaseFont", new PdfName(text));
			// Each sub-object is created here only when the source font supplied none; otherwise
			// the shared one already sits in the field.
			if (fontFile == null)
			{
				EmbeddedType0Font font = this;
				EmbeddedFontFile.ResetStatics();
				font.fontFile = new EmbeddedFontFile(base.GetContext(), this.fontWriter);
			}
			if (cidFont == null)
			{
				EmbeddedType0Font font2 = this;
				CidFontDictionary.InitStatics();
				font2.cidFont = new CidFontDictionary(context, base.GetByteLength(), this.getStyle(), text, this.fontWriter, this.fontFile);
			}
			this.SetEntry("DescendantFonts", new EmbeddedType0Font.DescendantFontsArrayWriter(this));
			if (toUnicode == null)
			{
				EmbeddedType0Font font3 = this;
				ToUnicodeMap.InitStatics();
				font3.toUnicode = new ToUnicodeMap(base.GetContext(), this.fontWriter);
			}
			this.SetEntry("ToUnicode", this.toUnicode);
			this.SetEntry("Encoding", new PdfName("Identity-H"));
		}

		public override bool CanHandle(string str)
		{
			return true;
		}

		public override int getType()
		{
			return 4;
		}

		protected internal override void WriteSubtypeDetails(MemoryStream ms)
		{
			ms.write(EmbeddedType0Font.SubtypeName);
		}

		public override FontMetrics CreateLayout(string str, int num)
		{
			// Metrics come from the font cache created by FontProvider2, keyed by the string, this
			// font's style, the size and the resolver.
			return FontProvider2.GetInstance().CreateFontCache().GetTrueTypeLayout(str, this.getStyle(), num, this.fontResolver);
		}

		public override void WriteText(string str, MemoryStream ms)
		{
			// A result other than -1 means the font needs Thai shaping, so the text is reshaped
			// for that variant before any glyph lookup.
			int num = (sbyte)ThaiShaper.DetectFontVariant(this.fontWriter);
			if (num != -1)
			{
				str = ThaiShaper.ShapeText(str, (byte)num);
			}
			// 60 is '<': all codes go out as one hex string, closed by 62 '>' after the loop.
			ms.write(60);
			for (int i = 0; i < String.instancehelper_length(str); i++)
			{
				int num2;
				int n;
				// A high surrogate that is not the last char is joined with the next char into one
				// code point, and i advances past the pair. A high surrogate in the last position
				// takes the single-char path instead.
				if (i < String.instancehelper_length(str) - 1 && Character.isHighSurrogate(String.instancehelper_charAt(str, i)))
				{
					int num3 = String.instancehelper_charAt(str, i);
					string text = str;
					i++;
					num2 = Character.toCodePoint((char)num3, String.instancehelper_charAt(text, i));
					n = this.fontWriter.GetCharAt(num2);
				}
				else
				{
					int num3 = String.instancehelper_charAt(str, i);
					// Tab (9) is written as a space (32), while CR and LF (13, 10) produce no
					// output.
					if (num3 == 9)
					{
						num3 = 32;
					}
					switch (num3)
					{
					case 10:
					case 13:
						continue;
					}
					this.fontWriter.GetCharWidth(num3, 0, 0);
					n = this.fontWriter.GetCharAt(num3);
				}
				// Each glyph index becomes two bytes, high then low, matching Identity-H's
				// two-byte codes; for example, index 291 gives bytes 1 and 35.
				int num4 = (sbyte)(n >> 8);
				int num5 = (sbyte)(n & 255);
				ms.writeByteAsHexString(num4);
				ms.writeByteAsHexString(num5);
			}
			ms.write(62);
		}

		public override bool isEmbedded()
		{
			return true;
		}

		static EmbeddedType0Font()
		{
			EmbeddedType0Font.SubtypeName = FontMapper.getBytes("Type0");
		}

		/// <summary>
		/// Writes the DescendantFonts value as a one-element array holding the owner's CID font
		/// dictionary, which is fetched at write time.
		/// </summary>
		internal class DescendantFontsWriter : Object, IPdfStreamWriter
		{
			internal readonly EmbeddedType0Font owner;

			internal DescendantFontsWriter(EmbeddedType0Font owner)
			{
				this.owner = owner;
			}

			public virtual void WriteTo(MemoryStream ms)
			{
				ms.write(91);
				EmbeddedType0Font.GetCidFontDictionary(this.owner).WriteTo(ms);
				ms.write(32);
				ms.write(93);
			}
		}

		/// <summary>
		/// Emits the same one-element array as DescendantFontsWriter; this is the writer the
		/// private constructor registers.
		/// </summary>
		internal class DescendantFontsArrayWriter : Object, IPdfStreamWriter
		{
			internal readonly EmbeddedType0Font owner;

			internal DescendantFontsArrayWriter(EmbeddedType0Font owner)
			{
				this.owner = owner;
			}

			public virtual void WriteTo(MemoryStream ms)
			{
				ms.write(91);
				EmbeddedType0Font.GetCidFontDictionary(this.owner).WriteTo(ms);
				ms.write(32);
				ms.write(93);
			}
		}
	}
}
