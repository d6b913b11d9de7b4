/*
 * Represents the CID font dictionary of an embedded font subset held by a FontSubsetWriter. The
 * constructor sets BaseFont and builds a PdfFontDescriptor that points at the given font file
 * stream. WriteBody follows the base entries with a CIDSystemInfo of fixed registry, ordering and
 * supplement, then the default width and a /W array that lists only glyphs whose width differs
 * from that default. The subtype depends on whether the writer's font data reports Type 1
 * outlines.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.font.layout;
using cytanor.font.truetype;
using cytanor.report.renderer.pdf.model;
using cytanor.report.renderer.pdf.model.font;
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.font
{
	[SourceFile("SourceFile")]
	public class CidFontDictionary : PdfFontResource
	{
		/// <summary>
		/// These four byte prefixes are built once by the static constructor; registryKey opens the
		/// CIDSystemInfo dictionary that WriteBody closes with DictEndData.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] registryKey;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] orderingKey;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] supplementKey;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] defaultWidthKey;

		private string fontName;

		private PdfFontDescriptor descriptor;

		private string registry;

		private string ordering;

		private int supplement;

		/// <summary>
		/// fontWriter supplies the glyph map and widths for /W and the font data for the subtype;
		/// WriteWidths writes nothing when it is null.
		/// </summary>
		private FontSubsetWriter fontWriter;

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 174, 105, 105, 115, 122, 109, 168,
			112, 110, 110, 106, 141, 210, 108, 108, 232, 70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CidFontDictionary(PdfContext context, long number, int index, string name, FontSubsetWriter writer, StreamObject fontFile)
			: base(context, number, index, name)
		{
			fontName = name;
			fontWriter = writer;
			this.SetEntry("BaseFont", new cytanor.report.renderer.pdf.PdfName(name));
			MemoryStream nameStream = new MemoryStream(global::java.lang.String.instancehelper_length(fontName) + 10);
			// WriteName encodes the name into the buffer, and the resulting bytes are handed to
			// the descriptor.
			PdfPrimitiveWriter.WriteName(fontName, nameStream);
			byte[] nameBytes = nameStream.toByteArray();
			descriptor = new PdfFontDescriptor(context, nameBytes, writer);
			descriptor.SetFontFile(fontFile);
			// The same flag makes WriteBody emit /CIDToGIDMap /Identity, so that entry and this
			// char set stream appear together.
			if (context.GetRenderer().GetFlagOne())
			{
				// FontFileStream takes its bytes from this writer's BuildBitmapStream when its
				// data is requested.
				FontFileStream fileStream = new FontFileStream(context, writer);
				descriptor.SetCharSet(fileStream);
			}
			this.SetEntry("FontDescriptor", descriptor);
			// Registry, ordering and supplement are the same for every instance; WriteBody reads
			// them from these fields.
			ordering = "Identity";
			registry = "Adobe";
			supplement = 0;
		}

		/// <summary>
		/// Builds the /W array from runs of consecutive indices. Example: if only indices 3, 4 and
		/// 6 are used, with widths 500, 600 and 700, the result is "[3 [500 600 ]6 [700 ]]". Index
		/// 5 breaks the run, and so would a used index whose width is 1000, because lastIndex does
		/// not move for skipped slots.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 107, 98, 172, 108, 100, 163, 117, 112, 106,
			134, 112, 106, 131, 103, 150, 100, 173, 99, 154,
			227, 45, 234, 85, 106, 109, 113, 244, 76
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void WriteWidths(MemoryStream output)
		{
			if (fontWriter != null)
			{
				global::java.lang.StringBuffer widths = new global::java.lang.StringBuffer("[");
				// Starting at -10 keeps index 0 from counting as the continuation of a run.
				int lastIndex = -10;
				int first = 1;
				for (int i = 0; i < fontWriter.GetGlyphMap().Length; i++)
				{
					// Slots holding 65535 in the glyph map are skipped.
					if (fontWriter.GetGlyphMap()[i] == 65535)
					{
						continue;
					}
					int width = fontWriter.GetGlyph((char)i);
					// A width of 1000 equals the /DW default and is left out.
					if (width == 1000)
					{
						continue;
					}
					if (i == lastIndex + 1)
					{
						widths.append(" ").append(width);
					}
					else
					{
						// first stays 1 until the first run opens, so " ]" is written only before
						// the second and later runs.
						if (first == 0)
						{
							widths.append(" ]");
						}
						first = 0;
						widths.append(i).append(" [").append(width);
					}
					lastIndex = i;
				}
				// A buffer holding only "[" means every width was the default, so /W is omitted.
				if (widths.length() > 1)
				{
					widths.append(" ]]");
					output.write(global::cytanor.font.FontMapper.getBytes("\n/W "));
					output.write(global::cytanor.font.FontMapper.getBytes(widths.toString()));
				}
			}
		}

		[LineNumberTable(94)]
		public override int getType()
		{
			return 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 130, 120, 147, 147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteSubtypeDetails(MemoryStream output)
		{
			// Outlines reported as Type 1 get subtype CIDFontType0, and all others get
			// CIDFontType2.
			if (fontWriter.GetFontData().GetFontData().isType1())
			{
				output.write(global::cytanor.font.FontMapper.getBytes("CIDFontType0"));
			}
			else
			{
				output.write(global::cytanor.font.FontMapper.getBytes("CIDFontType2"));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 114, 130, 168, 108, 126, 108, 126, 108, 109,
			172, 172, 136, 115, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteBody(MemoryStream output)
		{
			base.WriteBody(output);
			// Order matters here. DictEndData closes CIDSystemInfo after Supplement, and then /DW
			// and /W follow in the font dictionary itself. Registry and ordering go through
			// WriteEncryptedString with this object's context, unlike the integer supplement.
			output.write(registryKey);
			PdfPrimitiveWriter.WriteEncryptedString(global::cytanor.font.FontMapper.getBytes(registry), output, GetObjectNumber(), GetContext());
			output.write(orderingKey);
			PdfPrimitiveWriter.WriteEncryptedString(global::cytanor.font.FontMapper.getBytes(ordering), output, GetObjectNumber(), GetContext());
			output.write(supplementKey);
			output.writeIntAsString(supplement);
			output.write(PdfSyntax.DictEndData);
			output.write(defaultWidthKey);
			WriteWidths(output);
			if (GetContext().GetRenderer().GetFlagOne())
			{
				output.writeASCII("/CIDToGIDMap /Identity\n");
			}
		}

		/// <summary>
		/// Rejects all text; CreateLayout returns null and WriteText writes nothing.
		/// </summary>
		[LineNumberTable(192)]
		public override bool CanHandle(string text)
		{
			return false;
		}

		[LineNumberTable(200)]
		public override FontMetrics CreateLayout(string name, int size)
		{
			return null;
		}

		[LineNumberTable(209)]
		public override void WriteText(string text, MemoryStream output)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Set<Lcom/solrivik/report/renderer/pdf/model/ad;>;)V")]
		[LineNumberTable(new byte[] { 159, 89, 130, 104, 111 })]
		public override void CollectReferences(Set references)
		{
			base.CollectReferences(references);
			// The descriptor is added to the references along with the base ones.
			PdfObject.AddReference(references, (PdfObject)(object)descriptor);
		}

		/// <summary>
		/// Always reports the font as embedded, which matches the font file set on the descriptor.
		/// </summary>
		[LineNumberTable(221)]
		public override bool isEmbedded()
		{
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 130, 112, 112, 112
		})]
		static CidFontDictionary()
		{
			// The default width key carries the fixed value 1000 that WriteWidths compares
			// against.
			registryKey = global::cytanor.font.FontMapper.getBytes(" /CIDSystemInfo << /Registry  ");
			orderingKey = global::cytanor.font.FontMapper.getBytes(" /Ordering ");
			supplementKey = global::cytanor.font.FontMapper.getBytes(" /Supplement ");
			defaultWidthKey = global::cytanor.font.FontMapper.getBytes(" /DW 1000 ");
		}

		public static void InitStatics()
		{
		}
	}
}
