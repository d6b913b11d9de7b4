/*
 * Holds the font metrics, CID ordering, CMap name and width table for four CJK fonts (Japanese,
 * simplified Chinese, traditional Chinese and Korean) and hands them out by Windows code page. The
 * static constructor builds the only four instances through the private constructor. That
 * constructor parses the widths string into a per-character table once. ForCodePage then returns
 * one of those shared objects. Getters expose the stored values, and the explicit IFont2 members
 * route the descriptor's queries to them. No member changes a field after construction, so every
 * caller of ForCodePage sees the same values.
 */
using System;
using System.Runtime.CompilerServices;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.util;
using java.util.function;
using cytanor.font;
using cytanor.report;
using cytanor.report.chart;
using cytanor.report.renderer.pdf.font;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report.renderer.pdf.font
{
    [SourceFile("SourceFile")]
	public class PdfAsianFontEncoding : java.lang.Object, IFont2
	{
		/// <summary>
		/// The four shared instances, each assigned once in the static constructor and returned by
		/// ForCodePage.
		/// </summary>
		private static PdfAsianFontEncoding japaneseFont;
		private static PdfAsianFontEncoding simplifiedChineseFont;
		private static PdfAsianFontEncoding traditionalChineseFont;
		private static PdfAsianFontEncoding koreanFont;
		private string name;
		private int ascent;
		private int descent;
		private int capHeight;
		private int flags;
		private int boundingBoxLeft;
		private int boundingBoxBottom;
		private int boundingBoxRight;
		private int boundingBoxTop;
		private int stemV;
		/// <summary>
		/// Kept as given, alongside the parsed table in glyphWidths, and returned unchanged by
		/// GetWidthsString.
		/// </summary>
		private string widthsString;
		private string ordering;
		private string cMapName;
		private int supplement;
		/// <summary>
		/// Result of WidthTableParser.ParseWidths on widthsString. GetGlyphWidth reads it with an
		/// offset of 31.
		/// </summary>
		private short[] glyphWidths;
		
		[LineNumberTable(159)]
		public virtual string GetCMapName()
		{
			return cMapName;
		}
		
		[LineNumberTable(135)]
		public virtual string getName()
		{
			return name;
		}
		
		/// <summary>
		/// Returns the asian font for this <code>PdfFont</code> for the given language.
		/// 
		/// </summary>
		/// <param name="codePage">
		/// language, which should be used
		/// @return asian font
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		159, 82, 98, 159, 29, 135, 135, 167, 135, 104,
		                 		159, 11
		                 	})]
		public static PdfAsianFontEncoding ForCodePage(int codePage)
		{
			// These are Windows code pages: 932 is Japanese, 936 is simplified Chinese, 949 and
			// 1361 are both Korean, and 950 is traditional Chinese. Each case returns the same
			// shared instance on every call.
			switch (codePage)
			{
				case 932:
					return japaneseFont;
				case 936:
					return simplifiedChineseFont;
				case 949:
				case 1361:
					return koreanFont;
				case 950:
					return traditionalChineseFont;
				default:
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(new java.lang.StringBuilder().append("PdfAsianFontEncoding ").append(codePage).append(
								" not supported - default will be used").toString());
						}

						// Any other code page, such as 1252, falls back to the Japanese font
						// instead of returning null. The debug message is only built when
						// debugging is switched on.
						return japaneseFont;
					}
			}
		}
		
		[LineNumberTable(143)]
		public virtual string GetWidthsString()
		{
			return widthsString;
		}
		
		[LineNumberTable(151)]
		public virtual string GetOrdering()
		{
			return ordering;
		}
		
		[LineNumberTable(167)]
		public virtual int GetSupplement()
		{
			return supplement;
		}
		
		[LineNumberTable(185)]
		public virtual int GetCapHeight()
		{
			return capHeight;
		}
		
		[LineNumberTable(173)]
		public virtual int getAscent()
		{
			return ascent;
		}
		
		[LineNumberTable(179)]
		public virtual int getDescent()
		{
			return descent;
		}
		
		[LineNumberTable(230)]
		public virtual short GetGlyphWidth(int character)
		{
			// Characters below 32, negative values included, have no width and return 0 without
			// touching the table. From 32 on, the index is character - 31, so space (32) reads
			// element 1 and 'A' (65) reads element 34. A character whose index lies past the
			// table's length makes the array access throw IndexOutOfRangeException.
			if (character < 32)
				return 0;
			return glyphWidths[character - 31];
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		                 	{
		                 		159, 115, 162, 105, 104, 104, 104, 105, 105, 105,
		                 		105, 105, 105, 105, 105, 105, 105, 105, 115
		                 	})]
		private PdfAsianFontEncoding(string fontName, int fontAscent, int fontDescent, int fontCapHeight, int fontFlags,
		          int bboxLeft, int bboxBottom, int bboxRight, int bboxTop, int fontStemV,
		          string widths, string fontOrdering, string fontCMapName, int fontSupplement)
		{
			name              = fontName;
			ascent            = fontAscent;
			descent           = fontDescent;
			capHeight         = fontCapHeight;
			flags             = fontFlags;
			boundingBoxLeft   = bboxLeft;
			boundingBoxBottom = bboxBottom;
			boundingBoxRight  = bboxRight;
			boundingBoxTop    = bboxTop;
			stemV             = fontStemV;

			widthsString = widths;
			ordering     = fontOrdering;
			cMapName     = fontCMapName;
			supplement   = fontSupplement;
			// Parsed once per instance, with 1000 as the second argument. Only the static
			// constructor calls this constructor, so the parse runs four times in all.
			glyphWidths  = WidthTableParser.ParseWidths(widths, 1000);
		}
		
		[LineNumberTable(191)]
		public virtual int GetFlags()
		{
			return flags;
		}
		
		[LineNumberTable(197)]
		public virtual int GetBoundingBoxLeft()
		{
			return boundingBoxLeft;
		}
		
		[LineNumberTable(203)]
		public virtual int GetBoundingBoxBottom()
		{
			return boundingBoxBottom;
		}
		
		[LineNumberTable(209)]
		public virtual int GetBoundingBoxRight()
		{
			return boundingBoxRight;
		}
		
		[LineNumberTable(215)]
		public virtual int GetBoundingBoxTop()
		{
			return boundingBoxTop;
		}
		
		[LineNumberTable(221)]
		public virtual int GetStemV()
		{
			return stemV;
		}

		// IFont2 under the descriptor's names: PdfFontDescriptor reads the cap height, flags,
		// bounding box and stem width of an IFont2 through these.
		int IFont2.GetMaxWidth() => GetCapHeight();

		/// <summary>
		/// The flags and the four bounding-box values below come straight from the constructor
		/// arguments. Every font built here passes 6 as its flags.
		/// </summary>
		int IFont2.GetStyleFlags() => GetFlags();

		int IFont2.GetMinX() => GetBoundingBoxLeft();

		int IFont2.GetMinY() => GetBoundingBoxBottom();

		int IFont2.GetMaxX() => GetBoundingBoxRight();

		int IFont2.GetMaxY() => GetBoundingBoxTop();

		int IFont2.GetUnitsPerEm() => GetStemV();
		
		[LineNumberTable(new byte[]
		                 	{
		                 		159, 139, 162, 255, 39, 79, 255, 33, 79, 255,
		                 		36, 79
		                 	})]
		static PdfAsianFontEncoding()
		{
			// Arguments are, in order: name, ascent, descent, cap height, flags, bounding box
			// left, bottom, right and top, stem width, widths string, ordering, CMap name and
			// supplement. For the Japanese font this gives ascent 723, descent -241, and a box
			// from (-170, -331) to (1024, 903).
			japaneseFont = new PdfAsianFontEncoding("Ryumin-Light", 723, -241, 709, 6, -170, -331, 1024, 903, 69,
			            "[1[250 333 408]4 5 500 6[833 778 180]9 10 333 11[500 564 250 333 250 278]17 26 500 27 28 278 29 31 564 32[444 921 722]35 36 667 37[722 611 556]40 41 722 42[333 389 722 611 889]47 48 722 49[556 722 667 556 611]54 55 722 56[944]57 58 722 59[611 333 500 333 469 500 333 444 500 444 500 444 333]72 73 500 74 75 278 76[500 278 778]79 82 500 83[333 389 278]86 87 500 88[722]89 90 500 91[444 480 200 480]95 96 333 97[278 333 200 541 333]102 103 500 104[167]105 107 500 108[444 500]110 111 333 112 113 556 114 116 500 117[250 453 350 333]121 122 444 123[500]126[444]127 137 333 138[1000 889 276 611 722 889 310 667]146 147 278 148[500 722 500 564 760 564 760 400 564]157 158 300 159[500 300]161 163 750 164 169 722 170[667]171 174 611 175 178 333 179 185 722 186[564]187 191 722 192[556]193 203 444 204 207 278 208 214 500 215[564]216 222 500 223[556 722 611 500 389 980 444]230 632 500 8718[500]]",
			            "Japan1", "UniJIS-UCS2-H", 2);
			simplifiedChineseFont = new PdfAsianFontEncoding("STSongStd-Light-Acro", 880, -120, 880, 6, -25, -254, 1000, 880, 93,
			            "[1[207 270 342 467 462 797 710 239]9 10 374 11[423 605 238 375 238 334]17 26 462 27 28 238 29 31 605 32[344 748 684 560 695 739 563 511 729 793 318 312 666 526 896 758 772 544 772 628 465 607 753 711 972 647 620 607 374 333 374 606 500 239 417 503 427 529 415 264 444 518 241 230 495 228 793 527]80 81 524 82[504 338 336 277 517 450 652 466 452 407 370 258 370 605]814 939 500 7712[517 684 723 1000 500]]",
			            "GB1", "UniGB-UCS2-H", 2);
			// Uses the same widths string as the simplified Chinese font. Only the name, the
			// bounding box left and bottom, the ordering and the CMap name differ between the two.
			traditionalChineseFont = new PdfAsianFontEncoding("MSungStd-Light-Acro", 880, -120, 880, 6, -160, -249, 1000, 880, 93,
			            "[1[207 270 342 467 462 797 710 239]9 10 374 11[423 605 238 375 238 334]17 26 462 27 28 238 29 31 605 32[344 748 684 560 695 739 563 511 729 793 318 312 666 526 896 758 772 544 772 628 465 607 753 711 972 647 620 607 374 333 374 606 500 239 417 503 427 529 415 264 444 518 241 230 495 228 793 527]80 81 524 82[504 338 336 277 517 450 652 466 452 407 370 258 370 605]814 939 500 7712[517 684 723 1000 500]]",
			            "CNS1", "UniCNS-UCS2-H", 2);
			// The Korean font is the only one built with supplement 1; the other three pass 2.
			koreanFont = new PdfAsianFontEncoding("HYSMyeongJoStd-Medium-Acro", 880, -120, 880, 6, 0, -148, 1001, 880, 93,
			            "[1[333]2 3 416 4[833 625 916 833 250]9 11 500 12[833 291 833 291 375]17 26 625 27 28 333 29 30 833 31[916 500 1000 791]35 36 708 37[750 708 666 750 791 375 500 791 666 916 791 750 666 750 708 666]53 54 791 55[750 1000]57 58 708 59[666 500 375]62 64 500 65[333 541 583 541]69 70 583 71[375]72 73 583 74[291 333 583 291 875]79 82 583 83[458 541 375]86 87 583 88[833]89 90 625 91[500]92 94 583 95[750 1000 500]8094 8190 500]",
			            "Korea1", "UniKS-UCS2-H", 1);
		}
	}
}
