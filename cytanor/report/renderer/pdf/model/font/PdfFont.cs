/*
 * Builds a simple TrueType PDF font dictionary. Initialize must run before anything is written: it
 * sets BaseFont with a style suffix, attaches a widths array, a font descriptor and an encoding,
 * and decides whether the font belongs to a built-in generic family. That built-in flag steers
 * every later step. Built-in fonts use WinAnsiEncoding, a fixed 32 to 255 code range and Cp1252
 * text bytes. Other fonts take their code range, widths and text encoding from the layout a
 * subclass creates.
 */
using System;
using cytanor.font;
using cytanor.report.renderer.pdf;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.font
{
	public abstract class PdfFont : PdfFontResource
	{
		internal static string[] StyleNames;

		private int type;

		private PdfObject widths;

		private PdfFontDescriptor descriptor;

		private PdfDictionary encoding;

		private string baseFont;

		private bool builtIn;

		private cytanor.font.layout.SimpleFontEncoding layout;

		private readonly string fontName;

		protected internal abstract PdfFontDescriptor CreateFontDescriptor();

		protected internal abstract cytanor.font.layout.SimpleFontEncoding CreateLayout();

		protected internal abstract byte[] GetFontFileBytes();

		protected internal static void ResetStatics()
		{
		}

		public bool IsBuiltIn()
		{
			return builtIn;
		}

		protected internal cytanor.font.layout.SimpleFontEncoding GetLayout()
		{
			return layout;
		}

		/// <summary>
		/// Bits 1 and 2 of the style pick a suffix from StyleNames, so style 3 on "Arial" gives
		/// "Arial,BoldItalic" and style 0 leaves the name unchanged.
		/// </summary>
		protected internal virtual string AddStyleSuffix(string name)
		{
			if ((getStyle() & 3) != 0)
			{
				name = name + "," + StyleNames[getStyle() & 3];
			}
			return name;
		}

		public PdfFont(PdfContext context, long byteLength, int style, int type, string fontName) : base(context, byteLength, style, fontName)
		{
			this.type = type;
			this.fontName = fontName;
		}

		protected internal virtual void Initialize(PdfObjectFactory factory)
		{
			string name = fontName;
			// A trailing "_NOT_EMB_" marker is dropped so it never reaches the BaseFont name.
			if (fontName.EndsWith("_NOT_EMB_", StringComparison.Ordinal))
			{
				name = fontName.Substring(0, fontName.Length - "_NOT_EMB_".Length);
			}
			baseFont = AddStyleSuffix(name);
			this.SetEntry("BaseFont", new PdfName(baseFont));
			// The widths array reads builtIn and the layout only when it is written, so it can be
			// created here before either is set.
			widths = new WidthsArrayWriter(this, GetContext(), PdfObject.ObjectKind.IndirectFoot);
			this.SetEntry("Widths", widths);
			descriptor = CreateFontDescriptor();
			this.SetEntry("FontDescriptor", descriptor);
			builtIn = PdfFontMapper.ContainsGenericFamily(fontName);
			if (!builtIn)
			{
				// The layout stays null for built-in fonts, which is why CanHandle and WriteText
				// check IsBuiltIn before using it.
				layout = CreateLayout();
				// The test runs on the suffixed name. A one-byte "Symbol" with style 0 keeps its
				// own encoding, and so does "Symbol,Bold" with a nonzero style, and neither gets a
				// Differences encoding.
				bool keepSymbolEncoding = baseFont.StartsWith("Symbol", StringComparison.Ordinal) && GetByteLength() == 1L
					&& (baseFont.Length == "Symbol".Length || getStyle() != 0);
				if (!keepSymbolEncoding)
				{
					encoding = new DifferencesEncoding(GetContext(), layout);
					this.SetEntry("Encoding", encoding);
				}
			}
			else
			{
				this.SetEntry("Encoding", new PdfName("WinAnsiEncoding"));
			}
		}

		public override int getType()
		{
			return type;
		}

		/// <summary>
		/// FirstChar and LastChar are written ahead of the base dictionary entries, and built-in
		/// fonts always claim the range 32 to 255.
		/// </summary>
		protected internal override void WriteBody(MemoryStream ms)
		{
			ms.write(FontMapper.getBytes(" /FirstChar "));
			if (builtIn)
			{
				ms.writeIntAsString(32);
			}
			else
			{
				ms.writeIntAsString(layout.FirstCode());
			}
			ms.write(FontMapper.getBytes(" /LastChar "));
			if (builtIn)
			{
				ms.writeIntAsString(255);
			}
			else
			{
				ms.writeIntAsString(layout.LastCode());
			}
			base.WriteBody(ms);
		}

		protected internal override void WriteSubtypeDetails(MemoryStream ms)
		{
			ms.write(FontMapper.getBytes("TrueType"));
		}

		public override bool CanHandle(string str)
		{
			if (IsBuiltIn())
			{
				return true;
			}
			return layout.CanEncode(str);
		}

		public virtual string getFontName()
		{
			return fontName;
		}

		public virtual byte[] GetEmbeddedBytes()
		{
			string name = baseFont;
			if (baseFont.EndsWith("_NOT_EMB_", StringComparison.Ordinal))
			{
				name = baseFont.Substring(0, baseFont.Length - "_NOT_EMB_".Length);
			}
			MemoryStream memoryStream = new MemoryStream(name.Length + 10);
			PdfPrimitiveWriter.WriteName(baseFont, memoryStream);
			return memoryStream.toByteArray();
		}

		public override void WriteText(string str, MemoryStream ms)
		{
			byte[] bytes;
			if (IsBuiltIn())
			{
				try
				{
					// Cp1252 pairs with the WinAnsiEncoding entry set in Initialize, and if the
					// runtime lacks it the platform default charset is used.
					bytes = java.lang.String.instancehelper_getBytes(str, "Cp1252");
				}
				catch (java.io.UnsupportedEncodingException)
				{
					bytes = java.lang.String.instancehelper_getBytes(str);
				}
			}
			else
			{
				bytes = GetLayout().Encode(str);
			}
			PdfPrimitiveWriter.WriteLiteralString(bytes, ms);
		}

		internal static cytanor.font.layout.SimpleFontEncoding GetLayoutOf(PdfFont font)
		{
			return font.layout;
		}

		static PdfFont()
		{
			StyleNames = new string[4]
			{
				"",
				"Bold",
				"Italic",
				"BoldItalic"
			};
		}

		protected internal static string[] StyleNameList
		{
			get
			{
				return StyleNames;
			}
		}

		/// <summary>
		/// Writes the font's Widths array between '[' and ']' (bytes 91 and 93) when the dictionary
		/// is serialized. Non-built-in fonts take the content from the layout's widths, and
		/// built-in ones take it from GetFontFileBytes.
		/// </summary>
		internal class WidthsArrayWriter : PdfObject
		{
			internal readonly PdfFont owner;

			internal WidthsArrayWriter(PdfFont owner, PdfContext context, PdfObject.ObjectKind kind) : base(context, kind)
			{
				this.owner = owner;
			}

			protected internal override void WriteFlags(MemoryStream ms)
			{
				ms.write(91);
				if (owner.IsBuiltIn())
				{
					ms.write(owner.GetFontFileBytes());
				}
				else
				{
					PdfFont.GetLayoutOf(owner).Widths().writeTo(ms);
				}
				ms.write(93);
			}
		}
	}
}
