/*
 * Holds precomputed byte sequences for the fixed pieces of PDF syntax: the file header, object and
 * reference markers, dictionary delimiters and keys, content-stream text operators, and the
 * cross-reference and trailer pieces. The static constructor builds them once, so writers can copy
 * them straight into output without encoding strings again. Most tokens carry their own leading or
 * trailing spaces and newlines, so callers put numbers, names and references between them and get
 * the separators without adding their own. The class also shares a per-thread zero-padded number
 * format for xref offsets and one horizontal shear transform.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.font;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.lang;
using java.text;
using Console = System.Console;
namespace cytanor.report.renderer.pdf.model;

[SourceFile("SourceFile")]
public class PdfSyntax : java.lang.Object
{
	/// <summary>
	/// Version header, which must be the first bytes of the file.
	/// </summary>
	internal static byte[] HeaderData;

	/// <summary>
	/// Begins with "%", so a PDF reader treats this second line as a comment.
	/// </summary>
	internal static byte[] BinaryMarkerData;

	/// <summary>
	/// Holds the generation number 0 and the R keyword of an indirect reference, and the caller
	/// writes the object number first: 12 followed by these bytes gives "12 0 R ". ReferenceEnd is
	/// the same without the trailing space, for a reference that ends a list or a dictionary value.
	/// </summary>
	internal static byte[] ReferenceSpacedData;

	internal static byte[] ReferenceEndData;

	/// <summary>
	/// The caller writes the object number before this. Together with ObjectEnd it brackets one
	/// object's body, e.g. "5 0 obj\n" ... "\nendobj\n".
	/// </summary>
	internal static byte[] ObjectStartData;

	internal static byte[] ObjectEndData;

	internal static byte[] LengthKeyData;

	/// <summary>
	/// The trailing space here and the leading space in DictEnd mean that entries written between
	/// them need no padding at either end.
	/// </summary>
	internal static byte[] DictStartData;

	internal static byte[] DictEndData;

	/// <summary>
	/// Unlike /First or /Parent, this has no leading space. It relies on the bytes before it
	/// already ending in a separator, such as the trailing space of DictStart.
	/// </summary>
	internal static byte[] CatalogPagesKeyData;

	internal static byte[] PageModeOutlinesData;

	internal static byte[] PageModeThumbsData;

	internal static byte[] OutlinesKeyData;

	internal static byte[] FirstKeyData;

	internal static byte[] LastKeyData;

	internal static byte[] CountKeyData;

	internal static byte[] ParentKeyData;

	internal static byte[] NextKeyData;

	internal static byte[] PrevKeyData;

	/// <summary>
	/// Opens a destination array after the /Dest key. DestEnd closes it with " 0]" and a newline
	/// once the caller has written what goes between.
	/// </summary>
	internal static byte[] DestStartData;

	internal static byte[] DestEndData;

	internal static byte[] TitleKeyData;

	internal static byte[] OutlinesCountKeyData;

	internal static byte[] PagesCountKeyData;

	internal static byte[] KidsStartData;

	/// <summary>
	/// Fixes the lower-left corner of the media box at 0 0. The caller appends width, height and
	/// the closing bracket.
	/// </summary>
	internal static byte[] MediaBoxStartData;

	/// <summary>
	/// PDF requires an end-of-line after the stream keyword, before the data. The newline at the
	/// start of StreamEnd keeps the last data byte apart from the endstream keyword.
	/// </summary>
	internal static byte[] StreamStartData;

	internal static byte[] StreamEndData;

	/// <summary>
	/// Letter that marks an xref entry as in use.
	/// </summary>
	internal static byte[] InUseFlagData;

	/// <summary>
	/// Font dictionary keys. BaseFont, Subtype and Encoding end in "/", so whatever is written next
	/// becomes the name value.
	/// </summary>
	internal static byte[] FontTypeKeyData;

	internal static byte[] BaseFontKeyData;

	internal static byte[] SubtypeKeyData;

	internal static byte[] EncodingKeyData;

	internal static byte[] PageParentKeyData;

	internal static byte[] ContentsKeyData;

	internal static byte[] ResourcesKeyData;

	internal static byte[] AuthorKeyData;

	internal static byte[] ProducerKeyData;

	internal static byte[] CreationDateKeyData;

	internal static byte[] ModDateKeyData;

	internal static byte[] TitleInfoKeyData;

	internal static byte[] SubjectKeyData;

	internal static byte[] KeywordsKeyData;

	/// <summary>
	/// Text operators for content streams. PDF operators are postfix, so operands come first: "/F1
	/// 12" followed by SetFontOp gives "/F1 12 Tf".
	/// </summary>
	internal static byte[] TextBeginOpData;

	internal static byte[] TextEndOpData;

	internal static byte[] SetFontOpData;

	internal static byte[] SetMatrixOpData;

	internal static byte[] ShowTextOpData;

	internal static byte[] FlateFilterKeyData;

	/// <summary>
	/// The caller writes the entry count after this, and the subsection always starts at object 0.
	/// </summary>
	internal static byte[] XrefHeaderData;

	/// <summary>
	/// Entry for object 0, the head of the free list, with generation 65535. The leading newline
	/// ends the "xref\n0 N" subsection line.
	/// </summary>
	internal static byte[] XrefFreeEntryData;

	/// <summary>
	/// Gives each thread its own DecimalFormat, because an instance carries mutable formatting
	/// state. Its pattern pads offsets to ten digits.
	/// </summary>
	[Signature("Ljava/lang/ThreadLocal<Ljava/text/DecimalFormat;>;")]
	internal static ThreadLocal PaddedNumberFormatData;

	/// <summary>
	/// Follows a padded offset to form a 20-byte in-use entry. Offset 1234 formats to "0000001234",
	/// and these bytes turn it into "0000001234 00000 n \n", 10 + 10 bytes.
	/// </summary>
	internal static byte[] XrefInUseEntryData;

	/// <summary>
	/// Opens the trailer dictionary. StartXrefTrailer closes it and introduces the startxref
	/// offset, and EofMarker ends the file after that offset.
	/// </summary>
	internal static byte[] TrailerStartData;

	internal static byte[] SizeKeyData;

	/// <summary>
	/// Trailer keys, each followed by the value or reference the caller writes. Only RootKey has a
	/// leading space; the others rely on the separator before them.
	/// </summary>
	internal static byte[] InfoKeyData;

	internal static byte[] EncryptKeyData;

	internal static byte[] IdKeyData;

	internal static byte[] RootKeyData;

	internal static byte[] StartXrefTrailerData;

	internal static byte[] EofMarkerData;

	internal static byte[] NewLineData;

	/// <summary>
	/// Shear shared by all callers: x becomes x plus sin(c) times y, where c is the constant in the
	/// static constructor, and y is unchanged.
	/// </summary>
	internal static AffineTransform ShearTransformData;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[SpecialName]
	public static void InitializeStaticState()
	{
	}

	[LineNumberTable(new byte[] { 159, 139, 162, 112, 112, 112, 112, 112, 144, 240, 70, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 112, 176, 112, 112, 240, 72, 112, 112, 112, 112, 112, 112, 176, 112, 112, 112, 112, 112, 176, 112, 112, 235, 70,
		112, 112, 112, 112, 112, 112, 112, 112, 144, 240, 76
	})]
	static PdfSyntax()
	{
		// Every array is encoded through FontMapper.getBytes exactly once, here, before any
		// property can be read.
		HeaderData = FontMapper.getBytes("%PDF-1.4\n");
		BinaryMarkerData = FontMapper.getBytes("%«©±ê\n");
		ReferenceSpacedData = FontMapper.getBytes(" 0 R ");
		ReferenceEndData = FontMapper.getBytes(" 0 R");
		ObjectStartData = FontMapper.getBytes(" 0 obj\n");
		ObjectEndData = FontMapper.getBytes("\nendobj\n");
		LengthKeyData = FontMapper.getBytes("/Length ");
		DictStartData = FontMapper.getBytes("<< ");
		DictEndData = FontMapper.getBytes(" >>");
		CatalogPagesKeyData = FontMapper.getBytes("/Type /Catalog /Pages ");
		PageModeOutlinesData = FontMapper.getBytes("/PageMode/UseOutlines");
		PageModeThumbsData = FontMapper.getBytes("/PageMode/UseThumbs");
		OutlinesKeyData = FontMapper.getBytes("/Outlines ");
		FirstKeyData = FontMapper.getBytes(" /First ");
		LastKeyData = FontMapper.getBytes(" /Last ");
		CountKeyData = FontMapper.getBytes(" /Count ");
		ParentKeyData = FontMapper.getBytes(" /Parent ");
		NextKeyData = FontMapper.getBytes(" /Next ");
		PrevKeyData = FontMapper.getBytes(" /Prev ");
		DestStartData = FontMapper.getBytes(" /Dest [");
		DestEndData = FontMapper.getBytes(" 0]\n");
		TitleKeyData = FontMapper.getBytes(" /Title ");
		OutlinesCountKeyData = FontMapper.getBytes("/Type /Outlines /Count ");
		PagesCountKeyData = FontMapper.getBytes("/Type /Pages /Count ");
		KidsStartData = FontMapper.getBytes(" /Kids [");
		MediaBoxStartData = FontMapper.getBytes(" /MediaBox [0 0 ");
		StreamStartData = FontMapper.getBytes("stream\n");
		StreamEndData = FontMapper.getBytes("\nendstream");
		InUseFlagData = FontMapper.getBytes("n");
		FontTypeKeyData = FontMapper.getBytes(" /Type /Font ");
		BaseFontKeyData = FontMapper.getBytes(" /BaseFont /");
		SubtypeKeyData = FontMapper.getBytes(" /Subtype /");
		EncodingKeyData = FontMapper.getBytes(" /Encoding /");
		PageParentKeyData = FontMapper.getBytes("/Type /Page /Parent ");
		ContentsKeyData = FontMapper.getBytes(" /Contents ");
		ResourcesKeyData = FontMapper.getBytes(" /Resources ");
		AuthorKeyData = FontMapper.getBytes(" /Author ");
		ProducerKeyData = FontMapper.getBytes(" /Producer ");
		CreationDateKeyData = FontMapper.getBytes(" /CreationDate ");
		ModDateKeyData = FontMapper.getBytes(" /ModDate ");
		TitleInfoKeyData = FontMapper.getBytes(" /Title ");
		SubjectKeyData = FontMapper.getBytes(" /Subject ");
		KeywordsKeyData = FontMapper.getBytes(" /Keywords ");
		TextBeginOpData = FontMapper.getBytes("BT\n");
		TextEndOpData = FontMapper.getBytes("ET\n");
		SetFontOpData = FontMapper.getBytes(" Tf\n");
		SetMatrixOpData = FontMapper.getBytes(" Tm\n");
		ShowTextOpData = FontMapper.getBytes(" Tj\n");
		FlateFilterKeyData = FontMapper.getBytes("/Filter /FlateDecode ");
		XrefHeaderData = FontMapper.getBytes("xref\n0 ");
		XrefFreeEntryData = FontMapper.getBytes("\n0000000000 65535 f \n");
		// A per-thread holder; no DecimalFormat is created until a thread first calls get.
		PaddedNumberFormatData = new ZeroPadFormatThreadLocal();
		XrefInUseEntryData = FontMapper.getBytes(" 00000 n \n");
		TrailerStartData = FontMapper.getBytes("trailer\n<<");
		SizeKeyData = FontMapper.getBytes("/Size ");
		InfoKeyData = FontMapper.getBytes("/Info ");
		EncryptKeyData = FontMapper.getBytes("/Encrypt ");
		IdKeyData = FontMapper.getBytes("/ID ");
		RootKeyData = FontMapper.getBytes(" /Root ");
		StartXrefTrailerData = FontMapper.getBytes(">>\nstartxref\n");
		EofMarkerData = FontMapper.getBytes("\n%%EOF\n");
		NewLineData = FontMapper.getBytes("\n");
		// getShearInstance(shx, 0) leaves y unchanged and shifts x in proportion to y. Here shx is
		// the sine of the constant argument.
		ShearTransformData = AffineTransform.getShearInstance(java.lang.Math.sin(0.2617993877991494), 0.0);
	}

	internal PdfSyntax()
	{
	}

	/// <summary>
	/// These properties return the field arrays themselves, not copies. A caller that wrote into
	/// one would change the bytes every later writer emits.
	/// </summary>
	public static byte[] Header
	{
		[HideFromJava]
		get
		{
			return HeaderData;
		}
	}

	public static byte[] BinaryMarker
	{
		[HideFromJava]
		get
		{
			return BinaryMarkerData;
		}
	}

	public static byte[] ReferenceSpaced
	{
		[HideFromJava]
		get
		{
			return ReferenceSpacedData;
		}
	}

	public static byte[] ReferenceEnd
	{
		[HideFromJava]
		get
		{
			return ReferenceEndData;
		}
	}

	public static byte[] ObjectStart
	{
		[HideFromJava]
		get
		{
			return ObjectStartData;
		}
	}

	public static byte[] ObjectEnd
	{
		[HideFromJava]
		get
		{
			return ObjectEndData;
		}
	}

	public static byte[] LengthKey
	{
		[HideFromJava]
		get
		{
			return LengthKeyData;
		}
	}

	public static byte[] DictStart
	{
		[HideFromJava]
		get
		{
			return DictStartData;
		}
	}

	public static byte[] DictEnd
	{
		[HideFromJava]
		get
		{
			return DictEndData;
		}
	}

	public static byte[] CatalogPagesKey
	{
		[HideFromJava]
		get
		{
			return CatalogPagesKeyData;
		}
	}

	public static byte[] PageModeOutlines
	{
		[HideFromJava]
		get
		{
			return PageModeOutlinesData;
		}
	}

	public static byte[] PageModeThumbs
	{
		[HideFromJava]
		get
		{
			return PageModeThumbsData;
		}
	}

	public static byte[] OutlinesKey
	{
		[HideFromJava]
		get
		{
			return OutlinesKeyData;
		}
	}

	public static byte[] FirstKey
	{
		[HideFromJava]
		get
		{
			return FirstKeyData;
		}
	}

	public static byte[] LastKey
	{
		[HideFromJava]
		get
		{
			return LastKeyData;
		}
	}

	public static byte[] CountKey
	{
		[HideFromJava]
		get
		{
			return CountKeyData;
		}
	}

	public static byte[] ParentKey
	{
		[HideFromJava]
		get
		{
			return ParentKeyData;
		}
	}

	public static byte[] NextKey
	{
		[HideFromJava]
		get
		{
			return NextKeyData;
		}
	}

	public static byte[] PrevKey
	{
		[HideFromJava]
		get
		{
			return PrevKeyData;
		}
	}

	public static byte[] DestStart
	{
		[HideFromJava]
		get
		{
			return DestStartData;
		}
	}

	public static byte[] DestEnd
	{
		[HideFromJava]
		get
		{
			return DestEndData;
		}
	}

	public static byte[] TitleKey
	{
		[HideFromJava]
		get
		{
			return TitleKeyData;
		}
	}

	public static byte[] OutlinesCountKey
	{
		[HideFromJava]
		get
		{
			return OutlinesCountKeyData;
		}
	}

	public static byte[] PagesCountKey
	{
		[HideFromJava]
		get
		{
			return PagesCountKeyData;
		}
	}

	public static byte[] KidsStart
	{
		[HideFromJava]
		get
		{
			return KidsStartData;
		}
	}

	public static byte[] MediaBoxStart
	{
		[HideFromJava]
		get
		{
			return MediaBoxStartData;
		}
	}

	public static byte[] StreamStart
	{
		[HideFromJava]
		get
		{
			return StreamStartData;
		}
	}

	public static byte[] StreamEnd
	{
		[HideFromJava]
		get
		{
			return StreamEndData;
		}
	}

	public static byte[] InUseFlag
	{
		[HideFromJava]
		get
		{
			return InUseFlagData;
		}
	}

	public static byte[] FontTypeKey
	{
		[HideFromJava]
		get
		{
			return FontTypeKeyData;
		}
	}

	public static byte[] BaseFontKey
	{
		[HideFromJava]
		get
		{
			return BaseFontKeyData;
		}
	}

	public static byte[] SubtypeKey
	{
		[HideFromJava]
		get
		{
			return SubtypeKeyData;
		}
	}

	public static byte[] EncodingKey
	{
		[HideFromJava]
		get
		{
			return EncodingKeyData;
		}
	}

	public static byte[] PageParentKey
	{
		[HideFromJava]
		get
		{
			return PageParentKeyData;
		}
	}

	public static byte[] ContentsKey
	{
		[HideFromJava]
		get
		{
			return ContentsKeyData;
		}
	}

	public static byte[] ResourcesKey
	{
		[HideFromJava]
		get
		{
			return ResourcesKeyData;
		}
	}

	public static byte[] AuthorKey
	{
		[HideFromJava]
		get
		{
			return AuthorKeyData;
		}
	}

	public static byte[] ProducerKey
	{
		[HideFromJava]
		get
		{
			return ProducerKeyData;
		}
	}

	public static byte[] CreationDateKey
	{
		[HideFromJava]
		get
		{
			return CreationDateKeyData;
		}
	}

	public static byte[] ModDateKey
	{
		[HideFromJava]
		get
		{
			return ModDateKeyData;
		}
	}

	public static byte[] TitleInfoKey
	{
		[HideFromJava]
		get
		{
			return TitleInfoKeyData;
		}
	}

	public static byte[] SubjectKey
	{
		[HideFromJava]
		get
		{
			return SubjectKeyData;
		}
	}

	public static byte[] KeywordsKey
	{
		[HideFromJava]
		get
		{
			return KeywordsKeyData;
		}
	}

	public static byte[] TextBeginOp
	{
		[HideFromJava]
		get
		{
			return TextBeginOpData;
		}
	}

	public static byte[] TextEndOp
	{
		[HideFromJava]
		get
		{
			return TextEndOpData;
		}
	}

	public static byte[] SetFontOp
	{
		[HideFromJava]
		get
		{
			return SetFontOpData;
		}
	}

	public static byte[] SetMatrixOp
	{
		[HideFromJava]
		get
		{
			return SetMatrixOpData;
		}
	}

	public static byte[] ShowTextOp
	{
		[HideFromJava]
		get
		{
			return ShowTextOpData;
		}
	}

	public static byte[] FlateFilterKey
	{
		[HideFromJava]
		get
		{
			return FlateFilterKeyData;
		}
	}

	public static byte[] XrefHeader
	{
		[HideFromJava]
		get
		{
			return XrefHeaderData;
		}
	}

	public static byte[] XrefFreeEntry
	{
		[HideFromJava]
		get
		{
			return XrefFreeEntryData;
		}
	}

	public static ThreadLocal PaddedNumberFormat
	{
		[HideFromJava]
		get
		{
			return PaddedNumberFormatData;
		}
	}

	public static byte[] XrefInUseEntry
	{
		[HideFromJava]
		get
		{
			return XrefInUseEntryData;
		}
	}

	public static byte[] TrailerStart
	{
		[HideFromJava]
		get
		{
			return TrailerStartData;
		}
	}

	public static byte[] SizeKey
	{
		[HideFromJava]
		get
		{
			return SizeKeyData;
		}
	}

	public static byte[] InfoKey
	{
		[HideFromJava]
		get
		{
			return InfoKeyData;
		}
	}

	public static byte[] EncryptKey
	{
		[HideFromJava]
		get
		{
			return EncryptKeyData;
		}
	}

	public static byte[] IdKey
	{
		[HideFromJava]
		get
		{
			return IdKeyData;
		}
	}

	public static byte[] RootKey
	{
		[HideFromJava]
		get
		{
			return RootKeyData;
		}
	}

	public static byte[] StartXrefTrailer
	{
		[HideFromJava]
		get
		{
			return StartXrefTrailerData;
		}
	}

	public static byte[] EofMarker
	{
		[HideFromJava]
		get
		{
			return EofMarkerData;
		}
	}

	public static byte[] NewLine
	{
		[HideFromJava]
		get
		{
			return NewLineData;
		}
	}

	public static AffineTransform ShearTransform
	{
		[HideFromJava]
		get
		{
			return ShearTransformData;
		}
	}

	[SpecialName]
	[Signature("Ljava/lang/ThreadLocal<Ljava/text/DecimalFormat;>;")]
	[EnclosingMethod(null, null, null)]
	internal sealed class ZeroPadFormatThreadLocal : ThreadLocal
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[LineNumberTable(85)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ZeroPadFormatThreadLocal()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(87)]
		protected internal DecimalFormat CreateZeroPadFormat()
		{
			// Ten required digits: 0 becomes "0000000000" and 987654 becomes "0000987654". A value
			// with more than ten digits prints all of them and breaks the fixed entry width.
			return new DecimalFormat("0000000000");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Protected | Modifiers.Synthetic)]
		[LineNumberTable(85)]
		protected override object initialValue()
		{
			// ThreadLocal calls this the first time a thread reads the value without a prior set,
			// so each thread builds its own format.
			return CreateZeroPadFormat();
		}
	}
}
