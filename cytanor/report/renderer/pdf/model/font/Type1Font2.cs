/*
 * Builds a Type 1 font resource whose encoding differences, metrics, widths and ToUnicode map all
 * come from one StandardFontEncoding layout for the chosen family and style. The constructor picks
 * the family row with PdfFontMapper and the style column with style & 3. It then registers the
 * descriptor, a DifferencesEncoding fed by the layout, a widths array and a ToUnicode map as
 * entries. Text is encoded by the layout and written as a literal string.
 */
using cytanor.font;
using cytanor.font.layout;
using cytanor.report.renderer.pdf.font;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.pdf.model.font
{
	public class Type1Font2 : PdfFontResource
	{
		private cytanor.font.layout.StandardFontEncoding layout;

		private PdfFontDescriptor descriptor;

		private DifferencesEncoding encoding;

		private PdfArrayWriter widths;

		private GlyphToUnicodeMap toUnicode;

		private byte[] baseFontName;

		private int fontIndex;

		/// <summary>
		/// Rows are font families, indexed by fontIndex. Going by the names, within a row index 0
		/// is regular, 1 bold, 2 italic and 3 bold italic.
		/// </summary>
		private static string[][] FontNames;

		public static void InitializeStatics()
		{
		}

		public Type1Font2(PdfContext context, long length, int style, string name, int size) : base(context, length, style, name)
		{
			// Gives a column index from 0 to 3; fontIndex must be 0, 1 or 2 to fall inside
			// FontNames.
			int num = style & 3;
			this.fontIndex = PdfFontMapper.GetFontFamilyIndex(name, length);
			string text = Type1Font2.FontNames[this.fontIndex][num];
			this.layout = new cytanor.font.layout.StandardFontEncoding(name, num, this.fontIndex);
			MemoryStream memoryStream = new MemoryStream(String.instancehelper_length(text) + 10);
			// The base name is stored once in PDF name syntax and reused by the descriptor and by
			// WriteBody.
			PdfPrimitiveWriter.WriteName(text, memoryStream);
			this.baseFontName = memoryStream.toByteArray();
			this.descriptor = new PdfFontDescriptor(context, this.baseFontName, (IFont2)this.layout.MetricsAt(size));
			this.SetEntry("FontDescriptor", this.descriptor);
			// The layout itself is the stream source for the /Differences entries.
			this.encoding = new DifferencesEncoding(context, this.layout);
			this.SetEntry("Encoding", this.encoding);
			// Created with the IndirectFoot kind rather than Direct.
			this.widths = new Type1Font2.WidthsWriter(this, context, PdfObject.ObjectKind.IndirectFoot);
			this.SetEntry("Widths", this.widths);
			Type1Font2 font = this;
			GlyphToUnicodeMap.InitStatics();
			font.toUnicode = new GlyphToUnicodeMap(context, this.layout);
			this.SetEntry("ToUnicode", this.toUnicode);
		}

		public virtual int GetFontIndex()
		{
			return this.fontIndex;
		}

		internal static cytanor.font.layout.StandardFontEncoding GetLayout(Type1Font2 font)
		{
			return font.layout;
		}

		public override bool CanHandle(string str)
		{
			// Returns false for any string the layout cannot encode.
			return this.layout.CanEncode(str);
		}

		public override int getType()
		{
			return 3;
		}

		protected internal override void WriteSubtypeDetails(MemoryStream ms)
		{
			ms.write(FontMapper.getBytes("Type1"));
		}

		public override FontMetrics CreateLayout(string str, int num)
		{
			return this.layout.MetricsAt(num);
		}

		public override void WriteText(string str, MemoryStream ms)
		{
			PdfPrimitiveWriter.WriteLiteralString(this.layout.Encode(str), ms);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			ms.write(PdfSyntax.BaseFontKeyData);
			ms.write(this.baseFontName);
			ms.write(FontMapper.getBytes(" \n/FirstChar "));
			// FirstChar and LastChar give the layout's code range, which the /Widths array
			// describes.
			ms.writeIntAsString(this.layout.FirstCode());
			ms.write(FontMapper.getBytes(" /LastChar "));
			ms.writeIntAsString(this.layout.LastCode());
		}

		static Type1Font2()
		{
			Type1Font2.FontNames = new string[][]
			{
				new string[]
				{
					"MinionPro-Regular",
					"MinionPro-Bold",
					"MinionPro-It",
					"MinionPro-BoldIt"
				},
				new string[]
				{
					"MyriadPro-Regular",
					"MyriadPro-Bold",
					"MyriadPro-It",
					"MyriadPro-BoldIt"
				},
				new string[]
				{
					"CourierStd",
					"CourierStd-Bold",
					"CourierStd-Oblique",
					"CourierStd-BoldOblique"
				}
			};
		}

		internal class WidthsWriter : PdfArrayWriter
		{
			internal readonly Type1Font2 owner;

			internal WidthsWriter(Type1Font2 owner, PdfContext context, PdfObject.ObjectKind kind) : base(context, kind)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Wraps the layout's width list in '[' (91) and ']' (93).
			/// </summary>
			protected internal override void WriteWidths(MemoryStream ms)
			{
				ms.write(91);
				Type1Font2.GetLayout(this.owner).Widths().writeTo(ms);
				ms.write(93);
			}
		}
	}
}
