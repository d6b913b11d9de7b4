/*
 * Supplies fixed CFF data as static members. StandardStrings is read by SID, so index 0 is .notdef
 * and the last entry, Semibold, is SID 390. A SID of 391 or more names a string in the font's own
 * String INDEX at position SID - 391; for example, 393 is its third entry.
 * StandardEncodingToUnicode turns a one-byte StandardEncoding code into a Unicode value.
 */
namespace cytanor.font.type1.structs
{
	/// <summary>
	/// The fixed tables of the CFF format: the 391 standard strings (SIDs 0-390, which a font's
	/// String INDEX continues), and Adobe StandardEncoding, by which the deprecated 'seac'
	/// operator names the base and accent characters of an accented glyph.
	/// </summary>
	public sealed class GlyphCodeMapper : java.lang.Object
	{
		/// <summary>The CFF standard strings, indexed by SID.</summary>
		public static readonly string[] StandardStrings =
		{
			".notdef", "space", "exclam", "quotedbl", "numbersign", "dollar", "percent", "ampersand",
			"quoteright", "parenleft", "parenright", "asterisk", "plus", "comma", "hyphen", "period",
			"slash", "zero", "one", "two", "three", "four", "five", "six",
			"seven", "eight", "nine", "colon", "semicolon", "less", "equal", "greater",
			"question", "at", "A", "B", "C", "D", "E", "F",
			"G", "H", "I", "J", "K", "L", "M", "N",
			"O", "P", "Q", "R", "S", "T", "U", "V",
			"W", "X", "Y", "Z", "bracketleft", "backslash", "bracketright", "asciicircum",
			"underscore", "quoteleft", "a", "b", "c", "d", "e", "f",
			"g", "h", "i", "j", "k", "l", "m", "n",
			"o", "p", "q", "r", "s", "t", "u", "v",
			"w", "x", "y", "z", "braceleft", "bar", "braceright", "asciitilde",
			"exclamdown", "cent", "sterling", "fraction", "yen", "florin", "section", "currency",
			"quotesingle", "quotedblleft", "guillemotleft", "guilsinglleft", "guilsinglright", "fi", "fl", "endash",
			"dagger", "daggerdbl", "periodcentered", "paragraph", "bullet", "quotesinglbase", "quotedblbase", "quotedblright",
			"guillemotright", "ellipsis", "perthousand", "questiondown", "grave", "acute", "circumflex", "tilde",
			"macron", "breve", "dotaccent", "dieresis", "ring", "cedilla", "hungarumlaut", "ogonek",
			"caron", "emdash", "AE", "ordfeminine", "Lslash", "Oslash", "OE", "ordmasculine",
			"ae", "dotlessi", "lslash", "oslash", "oe", "germandbls", "onesuperior", "logicalnot",
			"mu", "trademark", "Eth", "onehalf", "plusminus", "Thorn", "onequarter", "divide",
			"brokenbar", "degree", "thorn", "threequarters", "twosuperior", "registered", "minus", "eth",
			"multiply", "threesuperior", "copyright", "Aacute", "Acircumflex", "Adieresis", "Agrave", "Aring",
			"Atilde", "Ccedilla", "Eacute", "Ecircumflex", "Edieresis", "Egrave", "Iacute", "Icircumflex",
			"Idieresis", "Igrave", "Ntilde", "Oacute", "Ocircumflex", "Odieresis", "Ograve", "Otilde",
			"Scaron", "Uacute", "Ucircumflex", "Udieresis", "Ugrave", "Yacute", "Ydieresis", "Zcaron",
			"aacute", "acircumflex", "adieresis", "agrave", "aring", "atilde", "ccedilla", "eacute",
			"ecircumflex", "edieresis", "egrave", "iacute", "icircumflex", "idieresis", "igrave", "ntilde",
			"oacute", "ocircumflex", "odieresis", "ograve", "otilde", "scaron", "uacute", "ucircumflex",
			"udieresis", "ugrave", "yacute", "ydieresis", "zcaron", "exclamsmall", "Hungarumlautsmall", "dollaroldstyle",
			"dollarsuperior", "ampersandsmall", "Acutesmall", "parenleftsuperior", "parenrightsuperior", "twodotenleader", "onedotenleader", "zerooldstyle",
			"oneoldstyle", "twooldstyle", "threeoldstyle", "fouroldstyle", "fiveoldstyle", "sixoldstyle", "sevenoldstyle", "eightoldstyle",
			"nineoldstyle", "commasuperior", "threequartersemdash", "periodsuperior", "questionsmall", "asuperior", "bsuperior", "centsuperior",
			"dsuperior", "esuperior", "isuperior", "lsuperior", "msuperior", "nsuperior", "osuperior", "rsuperior",
			"ssuperior", "tsuperior", "ff", "ffi", "ffl", "parenleftinferior", "parenrightinferior", "Circumflexsmall",
			"hyphensuperior", "Gravesmall", "Asmall", "Bsmall", "Csmall", "Dsmall", "Esmall", "Fsmall",
			"Gsmall", "Hsmall", "Ismall", "Jsmall", "Ksmall", "Lsmall", "Msmall", "Nsmall",
			"Osmall", "Psmall", "Qsmall", "Rsmall", "Ssmall", "Tsmall", "Usmall", "Vsmall",
			"Wsmall", "Xsmall", "Ysmall", "Zsmall", "colonmonetary", "onefitted", "rupiah", "Tildesmall",
			"exclamdownsmall", "centoldstyle", "Lslashsmall", "Scaronsmall", "Zcaronsmall", "Dieresissmall", "Brevesmall", "Caronsmall",
			"Dotaccentsmall", "Macronsmall", "figuredash", "hypheninferior", "Ogoneksmall", "Ringsmall", "Cedillasmall", "questiondownsmall",
			"oneeighth", "threeeighths", "fiveeighths", "seveneighths", "onethird", "twothirds", "zerosuperior", "foursuperior",
			"fivesuperior", "sixsuperior", "sevensuperior", "eightsuperior", "ninesuperior", "zeroinferior", "oneinferior", "twoinferior",
			"threeinferior", "fourinferior", "fiveinferior", "sixinferior", "seveninferior", "eightinferior", "nineinferior", "centinferior",
			"dollarinferior", "periodinferior", "commainferior", "Agravesmall", "Aacutesmall", "Acircumflexsmall", "Atildesmall", "Adieresissmall",
			"Aringsmall", "AEsmall", "Ccedillasmall", "Egravesmall", "Eacutesmall", "Ecircumflexsmall", "Edieresissmall", "Igravesmall",
			"Iacutesmall", "Icircumflexsmall", "Idieresissmall", "Ethsmall", "Ntildesmall", "Ogravesmall", "Oacutesmall", "Ocircumflexsmall",
			"Otildesmall", "Odieresissmall", "OEsmall", "Oslashsmall", "Ugravesmall", "Uacutesmall", "Ucircumflexsmall", "Udieresissmall",
			"Yacutesmall", "Thornsmall", "Ydieresissmall", "001.000", "001.001", "001.002", "001.003", "Black",
			"Bold", "Book", "Light", "Medium", "Regular", "Roman", "Semibold",
		};

		/// <summary>The Unicode character of a StandardEncoding code, or 0 for an unused code.</summary>
		public static int StandardEncodingToUnicode(char code)
		{
			// Switches on the numeric value of the char, so any char above 255 reaches the default
			// and yields 0.
			switch ((int)code)
			{
			// Codes 39 and 96 lie inside the printable ASCII range but are matched here first.
			// They return 0x2019 and 0x2018 instead of passing through as 39 and 96.
			case 39: return (char)0x2019;
			case 96: return (char)0x2018;
			// From 161 up, codes map to scattered Unicode values. Gaps such as 176, 181 and 190
			// have no case and fall to the default, which returns 0 because they exceed 126.
			case 161: return (char)0x00A1;
			case 162: return (char)0x00A2;
			case 163: return (char)0x00A3;
			// Code 164 returns 0x2044, while 0x00A4 comes from code 168, so the values do not
			// follow code order.
			case 164: return (char)0x2044;
			case 165: return (char)0x00A5;
			case 166: return (char)0x0192;
			case 167: return (char)0x00A7;
			case 168: return (char)0x00A4;
			// Code 169 returns 0x0027, which is 39; code 39 itself does not get that value,
			// because its case above maps it elsewhere.
			case 169: return (char)0x0027;
			case 170: return (char)0x201C;
			case 171: return (char)0x00AB;
			case 172: return (char)0x2039;
			case 173: return (char)0x203A;
			case 174: return (char)0xFB01;
			case 175: return (char)0xFB02;
			case 177: return (char)0x2013;
			case 178: return (char)0x2020;
			case 179: return (char)0x2021;
			case 180: return (char)0x00B7;
			case 182: return (char)0x00B6;
			case 183: return (char)0x2022;
			case 184: return (char)0x201A;
			case 185: return (char)0x201E;
			case 186: return (char)0x201D;
			case 187: return (char)0x00BB;
			case 188: return (char)0x2026;
			case 189: return (char)0x2030;
			case 191: return (char)0x00BF;
			// Likewise, code 193 returns 0x0060, which is 96, the value that case 96 maps away
			// from.
			case 193: return (char)0x0060;
			case 194: return (char)0x00B4;
			case 195: return (char)0x02C6;
			case 196: return (char)0x02DC;
			case 197: return (char)0x00AF;
			case 198: return (char)0x02D8;
			case 199: return (char)0x02D9;
			case 200: return (char)0x00A8;
			case 202: return (char)0x02DA;
			case 203: return (char)0x00B8;
			case 205: return (char)0x02DD;
			case 206: return (char)0x02DB;
			case 207: return (char)0x02C7;
			case 208: return (char)0x2014;
			// In the 225 to 251 range only scattered codes have cases. 224, 226, 228 to 231 and
			// the other gaps fall to the default and give 0.
			case 225: return (char)0x00C6;
			case 227: return (char)0x00AA;
			case 232: return (char)0x0141;
			case 233: return (char)0x00D8;
			case 234: return (char)0x0152;
			case 235: return (char)0x00BA;
			case 241: return (char)0x00E6;
			case 245: return (char)0x0131;
			case 248: return (char)0x0142;
			case 249: return (char)0x00F8;
			case 250: return (char)0x0153;
			case 251: return (char)0x00DF;
			default:
				// Printable ASCII passes through unchanged and everything else gives 0; for
				// example, 65 returns 65, while 10 and 127 return 0.
				return (code >= 32 && code <= 126) ? code : 0;
			}
		}

		/// <summary>
		/// Private and empty, so no instance can be created and the class is used only through its
		/// static members.
		/// </summary>
		private GlyphCodeMapper()
		{
		}
	}
}
