/*
 * Builds a shared, lazily filled table that maps RTF control-word names to a pair of integers, a
 * category and a value, and answers lookups on it. InitializeKeywords fills the table once under a
 * lock on the class object, and it also fills a second table of names mapped to themselves.
 * GetValue and GetCategory read the first table without locking and return -1 for any name it
 * lacks. InitializeKeywords has to run before either getter, because until then the table is null
 * and the lookup throws. Instances are made only inside this class, through its private
 * constructor.
 */
using System;


namespace cytanor.report.layout
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class RtfKeyword : java.lang.Object
	{
		/// <summary>
		/// Maps each name to its RtfKeyword. It stays null until InitializeKeywords runs, and that
		/// null test is also what decides whether the table still has to be built.
		/// </summary>
		private static java.util.Hashtable keywords;

		/// <summary>
		/// Holds names stored as both key and value, filled by InitializeKnownWords.
		/// </summary>
		private static java.util.Hashtable knownWords;

		/// <summary>
		/// Category number of the keyword. It is internal, unlike value, so code in the same
		/// assembly can reach it directly as well as through GetCategory.
		/// </summary>
		internal int Category;

		/// <summary>
		/// The value number paired with the category. Values are not unique across keys, so a
		/// GetValue result alone does not identify which name was looked up.
		/// </summary>
		private int value;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 100, 98, 99, 114, 100, 136
		})]
		internal static int GetValue(string str)
		{
			// -1 is the not-found result, and no entry stores -1, so it never collides with a real
			// value. By contrast, -2 is stored by entries such as rtf, pict and colortbl and still
			// means the name was found. The lookup is exact and case-sensitive: GetValue("fs")
			// returns 115, while "FS", or fs with a leading backslash, returns -1.
			int num = -1;
			RtfKeyword keyword = (RtfKeyword)global::cytanor.report.layout.RtfKeyword.keywords.get(str);
			if (keyword != null)
			{
				num = keyword.value;
			}
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 102, 98, 99, 114, 100, 136
		})]
		internal static int GetCategory(string str)
		{
			// Uses the same lookup as GetValue but returns the category. GetCategory("fonttbl")
			// gives 4, GetCategory("fs") gives -2, and an absent name gives -1.
			int num = -1;
			RtfKeyword keyword = (RtfKeyword)global::cytanor.report.layout.RtfKeyword.keywords.get(str);
			if (keyword != null)
			{
				num = keyword.Category;
			}
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 98, 129, 77, 107, 107, 166, 103,
			181, 103, 117, 103, 117, 104, 119, 104,
			119, 104, 119, 104, 119, 104, 119, 104,
			119, 104, 119, 104, 119, 104, 119, 104,
			119, 104, 119, 104, 119, 104, 119, 104,
			119, 104, 119, 104, 119, 104, 151, 104,
			119, 104, 119, 104, 119, 104, 118, 104,
			183, 104, 118, 104, 119, 104, 151, 104,
			150, 104, 150, 104, 150, 232, 69, 150,
			232, 69, 182, 232, 69, 150, 232, 69,
			182, 136, 247, 70, 136, 247, 70, 136,
			247, 69, 104, 154, 104, 154, 104, 154,
			104, 154, 104, 154, 104, 154, 104, 154,
			104, 154, 104, 154, 104, 183, 104, 151,
			104, 247, 107, 104, 151, 104, 151, 104,
			151, 104, 151, 104, 151, 104, 247, 72,
			104, 151, 104, 151, 104, 151, 104, 151,
			104, 151, 104, 151, 104, 151, 104, 151,
			104, 150, 104, 151, 104, 150, 104, 150,
			104, 150, 104, 150, 104, 150, 104, 214,
			104, 150, 104, 150, 104, 150, 104, 150,
			104, 150, 104, 150, 104, 150, 104, 150,
			104, 150, 104, 150, 104, 150, 104, 150,
			104, 245, 70, 104, 117, 104, 150, 104,
			150, 104, 150, 104, 150, 104, 150, 104,
			149, 104, 150, 104, 150, 104, 150, 104,
			150, 104, 150, 104, 151, 104, 151, 104,
			151, 104, 154, 104, 154, 104, 154, 104,
			154, 104, 151, 104, 151, 104, 151, 104,
			151, 104, 151, 104, 151, 104, 151, 104,
			151, 104, 151, 104, 151, 104, 151, 104,
			151, 104, 151, 104, 154, 104, 154, 104,
			154
		})]
		internal static void InitializeKeywords()
		{
			// Locking on the RtfKeyword class object serializes concurrent first calls, and the
			// null test inside the lock lets only the first caller build the tables. Later calls
			// take the lock, find a table and return without changing anything.
			java.lang.Class clazz = ikvm.@internal.ClassLiteral<global::cytanor.report.layout.RtfKeyword>.Value;
			lock (clazz)
			{
				if (global::cytanor.report.layout.RtfKeyword.keywords == null)
				{
					global::cytanor.report.layout.RtfKeyword.keywords = new java.util.Hashtable();
					// The self-mapped name table is built first. This call sits only here, inside
					// the lock and only while keywords was null, and keywords is never reset, so
					// it runs once.
					global::cytanor.report.layout.RtfKeyword.InitializeKnownWords();
					// Each entry is (category, value). Names such as rtf, fonttbl and colortbl
					// carry a category and the value -2. Names such as deff, fs, b or i carry
					// category -2 and a value of their own.
					global::cytanor.report.layout.RtfKeyword.keywords.put("rtf", new global::cytanor.report.layout.RtfKeyword(1, -2));
					// f is one of the few entries with both numbers set: category 5 and value 114.
					global::cytanor.report.layout.RtfKeyword.keywords.put("f", new global::cytanor.report.layout.RtfKeyword(5, 114));
					global::cytanor.report.layout.RtfKeyword.keywords.put("fonttbl", new global::cytanor.report.layout.RtfKeyword(4, -2));
					global::cytanor.report.layout.RtfKeyword.keywords.put("deff", new global::cytanor.report.layout.RtfKeyword(-2, 100));
					global::cytanor.report.layout.RtfKeyword.keywords.put("froman", new global::cytanor.report.layout.RtfKeyword(-2, 102));
					global::cytanor.report.layout.RtfKeyword.keywords.put("fcharset", new global::cytanor.report.layout.RtfKeyword(-2, 110));
					global::cytanor.report.layout.RtfKeyword.keywords.put("fprq", new global::cytanor.report.layout.RtfKeyword(-2, 111));
					// fs through strike take values 115 to 122 and skip 121: fs 115, fc 116, b
					// 117, i 118, ul 119, ulnone 120, strike 122. The lookup matches whole names,
					// so ulnone never resolves to ul.
					global::cytanor.report.layout.RtfKeyword.keywords.put("fs", new global::cytanor.report.layout.RtfKeyword(-2, 115));
					global::cytanor.report.layout.RtfKeyword.keywords.put("fc", new global::cytanor.report.layout.RtfKeyword(-2, 116));
					global::cytanor.report.layout.RtfKeyword.keywords.put("b", new global::cytanor.report.layout.RtfKeyword(-2, 117));
					global::cytanor.report.layout.RtfKeyword.keywords.put("i", new global::cytanor.report.layout.RtfKeyword(-2, 118));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ul", new global::cytanor.report.layout.RtfKeyword(-2, 119));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ulnone", new global::cytanor.report.layout.RtfKeyword(-2, 120));
					global::cytanor.report.layout.RtfKeyword.keywords.put("strike", new global::cytanor.report.layout.RtfKeyword(-2, 122));
					// The alignment names ql, qc, qr and qj take values 20 to 23; ql appears here,
					// ahead of plain and pard, and the other three follow.
					global::cytanor.report.layout.RtfKeyword.keywords.put("ql", new global::cytanor.report.layout.RtfKeyword(-2, 20));
					// plain shares value 125 with the } key further down, so GetValue cannot tell
					// the two apart.
					global::cytanor.report.layout.RtfKeyword.keywords.put("plain", new global::cytanor.report.layout.RtfKeyword(-2, 125));
					global::cytanor.report.layout.RtfKeyword.keywords.put("pard", new global::cytanor.report.layout.RtfKeyword(-2, 31));
					global::cytanor.report.layout.RtfKeyword.keywords.put("qc", new global::cytanor.report.layout.RtfKeyword(-2, 21));
					global::cytanor.report.layout.RtfKeyword.keywords.put("qr", new global::cytanor.report.layout.RtfKeyword(-2, 22));
					global::cytanor.report.layout.RtfKeyword.keywords.put("qj", new global::cytanor.report.layout.RtfKeyword(-2, 23));
					// red, green and blue take the consecutive values 51, 52 and 53, and colortbl
					// carries category 6 with value -2.
					global::cytanor.report.layout.RtfKeyword.keywords.put("red", new global::cytanor.report.layout.RtfKeyword(-2, 51));
					global::cytanor.report.layout.RtfKeyword.keywords.put("green", new global::cytanor.report.layout.RtfKeyword(-2, 52));
					global::cytanor.report.layout.RtfKeyword.keywords.put("blue", new global::cytanor.report.layout.RtfKeyword(-2, 53));
					global::cytanor.report.layout.RtfKeyword.keywords.put("colortbl", new global::cytanor.report.layout.RtfKeyword(6, -2));
					// cf holds 116, the same value as fc above, so both names give the same
					// GetValue result.
					global::cytanor.report.layout.RtfKeyword.keywords.put("cf", new global::cytanor.report.layout.RtfKeyword(-2, 116));
					// li and lin are distinct keys with values 3 and 33, as are ri (4) and fi (5).
					// The value 34 given to tx is also held by ldblquote and rdblquote.
					global::cytanor.report.layout.RtfKeyword.keywords.put("li", new global::cytanor.report.layout.RtfKeyword(-2, 3));
					global::cytanor.report.layout.RtfKeyword.keywords.put("lin", new global::cytanor.report.layout.RtfKeyword(-2, 33));
					global::cytanor.report.layout.RtfKeyword.keywords.put("tx", new global::cytanor.report.layout.RtfKeyword(-2, 34));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ri", new global::cytanor.report.layout.RtfKeyword(-2, 4));
					global::cytanor.report.layout.RtfKeyword.keywords.put("fi", new global::cytanor.report.layout.RtfKeyword(-2, 5));
					global::cytanor.report.layout.RtfKeyword.keywords.put("cols", new global::cytanor.report.layout.RtfKeyword(-2, 6));
					// shp, shpinst, shprslt and do share the pair (0, 16), so all four give
					// identical lookup results. Category 0 here is a stored number, not the -1 of
					// a miss.
					global::cytanor.report.layout.RtfKeyword.keywords.put("shp", new global::cytanor.report.layout.RtfKeyword(0, 16));
					global::cytanor.report.layout.RtfKeyword.keywords.put("shpinst", new global::cytanor.report.layout.RtfKeyword(0, 16));
					global::cytanor.report.layout.RtfKeyword.keywords.put("shprslt", new global::cytanor.report.layout.RtfKeyword(0, 16));
					global::cytanor.report.layout.RtfKeyword.keywords.put("do", new global::cytanor.report.layout.RtfKeyword(0, 16));
					// shppict, nonshppict, pict, object and result carry categories 61, 62, 60, 64
					// and 65, each with value -2.
					global::cytanor.report.layout.RtfKeyword.keywords.put("shppict", new global::cytanor.report.layout.RtfKeyword(61, -2));
					global::cytanor.report.layout.RtfKeyword.keywords.put("nonshppict", new global::cytanor.report.layout.RtfKeyword(62, -2));
					global::cytanor.report.layout.RtfKeyword.keywords.put("pict", new global::cytanor.report.layout.RtfKeyword(60, -2));
					// The picture size and scale names take values 411 to 416 in the order picw,
					// pich, picwgoal, pichgoal, picscalex, picscaley. Below them, wmetafile,
					// jpegblip and emfblip take 401, 402 and 403.
					global::cytanor.report.layout.RtfKeyword.keywords.put("picw", new global::cytanor.report.layout.RtfKeyword(-2, 411));
					global::cytanor.report.layout.RtfKeyword.keywords.put("pich", new global::cytanor.report.layout.RtfKeyword(-2, 412));
					global::cytanor.report.layout.RtfKeyword.keywords.put("picwgoal", new global::cytanor.report.layout.RtfKeyword(-2, 413));
					global::cytanor.report.layout.RtfKeyword.keywords.put("pichgoal", new global::cytanor.report.layout.RtfKeyword(-2, 414));
					global::cytanor.report.layout.RtfKeyword.keywords.put("picscalex", new global::cytanor.report.layout.RtfKeyword(-2, 415));
					global::cytanor.report.layout.RtfKeyword.keywords.put("picscaley", new global::cytanor.report.layout.RtfKeyword(-2, 416));
					global::cytanor.report.layout.RtfKeyword.keywords.put("jpegblip", new global::cytanor.report.layout.RtfKeyword(-2, 402));
					global::cytanor.report.layout.RtfKeyword.keywords.put("wmetafile", new global::cytanor.report.layout.RtfKeyword(-2, 401));
					global::cytanor.report.layout.RtfKeyword.keywords.put("emfblip", new global::cytanor.report.layout.RtfKeyword(-2, 403));
					// pntext has equal category and value, both 22, as do * and the list-table
					// names further down.
					global::cytanor.report.layout.RtfKeyword.keywords.put("pntext", new global::cytanor.report.layout.RtfKeyword(22, 22));
					global::cytanor.report.layout.RtfKeyword.keywords.put("object", new global::cytanor.report.layout.RtfKeyword(64, -2));
					global::cytanor.report.layout.RtfKeyword.keywords.put("result", new global::cytanor.report.layout.RtfKeyword(65, -2));
					// The page size and margin names paperw through margb take values 9 to 14, and
					// landscape takes 19.
					global::cytanor.report.layout.RtfKeyword.keywords.put("paperw", new global::cytanor.report.layout.RtfKeyword(-2, 9));
					global::cytanor.report.layout.RtfKeyword.keywords.put("paperh", new global::cytanor.report.layout.RtfKeyword(-2, 10));
					global::cytanor.report.layout.RtfKeyword.keywords.put("margl", new global::cytanor.report.layout.RtfKeyword(-2, 11));
					global::cytanor.report.layout.RtfKeyword.keywords.put("margr", new global::cytanor.report.layout.RtfKeyword(-2, 12));
					global::cytanor.report.layout.RtfKeyword.keywords.put("margt", new global::cytanor.report.layout.RtfKeyword(-2, 13));
					global::cytanor.report.layout.RtfKeyword.keywords.put("margb", new global::cytanor.report.layout.RtfKeyword(-2, 14));
					global::cytanor.report.layout.RtfKeyword.keywords.put("landscape", new global::cytanor.report.layout.RtfKeyword(-2, 19));
					global::cytanor.report.layout.RtfKeyword.keywords.put("par", new global::cytanor.report.layout.RtfKeyword(-2, 30));
					global::cytanor.report.layout.RtfKeyword.keywords.put("line", new global::cytanor.report.layout.RtfKeyword(-2, 40));
					// These keys are the newline and carriage-return characters themselves, both
					// with value 10, the same value paperh holds.
					global::cytanor.report.layout.RtfKeyword.keywords.put("\n", new global::cytanor.report.layout.RtfKeyword(-2, 10));
					global::cytanor.report.layout.RtfKeyword.keywords.put("\r", new global::cytanor.report.layout.RtfKeyword(-2, 10));
					global::cytanor.report.layout.RtfKeyword.keywords.put("tab", new global::cytanor.report.layout.RtfKeyword(-2, 32));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ldblquote", new global::cytanor.report.layout.RtfKeyword(-2, 34));
					global::cytanor.report.layout.RtfKeyword.keywords.put("rdblquote", new global::cytanor.report.layout.RtfKeyword(-2, 34));
					// bin here and most names from author to xe below are (-2, 0), while info,
					// soutlvl and stylesheet are (0, 0). GetValue returns 0 for all of them, which
					// still counts as a hit, unlike -1.
					global::cytanor.report.layout.RtfKeyword.keywords.put("bin", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					// The single-character keys *, ', {, } and backslash are looked up the same
					// way as word keys; * is (10, 10) and ' is (-2, 1).
					global::cytanor.report.layout.RtfKeyword.keywords.put("*", new global::cytanor.report.layout.RtfKeyword(10, 10));
					global::cytanor.report.layout.RtfKeyword.keywords.put("'", new global::cytanor.report.layout.RtfKeyword(-2, 1));
					global::cytanor.report.layout.RtfKeyword.keywords.put("author", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("buptim", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("comment", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("creatim", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("doccomm", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("footer", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("footerf", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("footerl", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("footerr", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("footnote", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ftncn", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ftnsep", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ftnsepc", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("header", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("headerf", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("headerl", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("headerr", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("info", new global::cytanor.report.layout.RtfKeyword(0, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("soutlvl", new global::cytanor.report.layout.RtfKeyword(0, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("operator", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("printim", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("private1", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("revtim", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("rxe", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("stylesheet", new global::cytanor.report.layout.RtfKeyword(0, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("subject", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("tc", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("title", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("txe", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("xe", new global::cytanor.report.layout.RtfKeyword(-2, 0));
					global::cytanor.report.layout.RtfKeyword.keywords.put("{", new global::cytanor.report.layout.RtfKeyword(-2, 123));
					global::cytanor.report.layout.RtfKeyword.keywords.put("}", new global::cytanor.report.layout.RtfKeyword(-2, 125));
					global::cytanor.report.layout.RtfKeyword.keywords.put("\\", new global::cytanor.report.layout.RtfKeyword(-2, 92));
					// ls, listid, ilvl and jclisttab use category -2 with values 201, 202, 212 and
					// 213.
					global::cytanor.report.layout.RtfKeyword.keywords.put("ls", new global::cytanor.report.layout.RtfKeyword(-2, 201));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listid", new global::cytanor.report.layout.RtfKeyword(-2, 202));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ilvl", new global::cytanor.report.layout.RtfKeyword(-2, 212));
					global::cytanor.report.layout.RtfKeyword.keywords.put("jclisttab", new global::cytanor.report.layout.RtfKeyword(-2, 213));
					// This group uses equal category and value: listtable 13, list 14, listlevel
					// 15, leveltext 16, levelnumbers 17, listtext 20, listoverridetable 24 and
					// listoverride 25.
					global::cytanor.report.layout.RtfKeyword.keywords.put("listtable", new global::cytanor.report.layout.RtfKeyword(13, 13));
					global::cytanor.report.layout.RtfKeyword.keywords.put("list", new global::cytanor.report.layout.RtfKeyword(14, 14));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listlevel", new global::cytanor.report.layout.RtfKeyword(15, 15));
					global::cytanor.report.layout.RtfKeyword.keywords.put("leveltext", new global::cytanor.report.layout.RtfKeyword(16, 16));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listoverridetable", new global::cytanor.report.layout.RtfKeyword(24, 24));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listoverride", new global::cytanor.report.layout.RtfKeyword(25, 25));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listtext", new global::cytanor.report.layout.RtfKeyword(20, 20));
					global::cytanor.report.layout.RtfKeyword.keywords.put("levelnumbers", new global::cytanor.report.layout.RtfKeyword(17, 17));
					// listtemplateid, listhybrid, listsimple, levelnfc and levelnfcn take values
					// 35 to 39, but in a different order from how they are listed: 35, 38, 39, 36,
					// 37.
					global::cytanor.report.layout.RtfKeyword.keywords.put("listtemplateid", new global::cytanor.report.layout.RtfKeyword(-2, 35));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listhybrid", new global::cytanor.report.layout.RtfKeyword(-2, 38));
					global::cytanor.report.layout.RtfKeyword.keywords.put("listsimple", new global::cytanor.report.layout.RtfKeyword(-2, 39));
					global::cytanor.report.layout.RtfKeyword.keywords.put("levelnfc", new global::cytanor.report.layout.RtfKeyword(-2, 36));
					global::cytanor.report.layout.RtfKeyword.keywords.put("levelnfcn", new global::cytanor.report.layout.RtfKeyword(-2, 37));
					// u, uc and ansicpg end the table with values 300, 301 and 302; uc is also
					// among the self-mapped names.
					global::cytanor.report.layout.RtfKeyword.keywords.put("u", new global::cytanor.report.layout.RtfKeyword(-2, 300));
					global::cytanor.report.layout.RtfKeyword.keywords.put("uc", new global::cytanor.report.layout.RtfKeyword(-2, 301));
					global::cytanor.report.layout.RtfKeyword.keywords.put("ansicpg", new global::cytanor.report.layout.RtfKeyword(-2, 302));
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 105, 162, 201, 136, 104
		})]
		private RtfKeyword(int category, int i2) : base()
		{
			// Only InitializeKeywords calls this private constructor, and every instance it makes
			// goes straight into the keywords table.
			this.Category = category;
			this.value = i2;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158, 246, 66, 104, 139, 103, 110, 103,
			174, 103, 110, 103, 110, 104, 112, 104,
			176, 104, 112, 104, 112, 104, 112, 104,
			112, 104, 112, 104, 112, 104, 112, 104,
			112, 104, 144
		})]
		private static void InitializeKnownWords()
		{
			// The table is created only if it is absent, but the puts below run on every call.
			// Putting an existing key replaces its value, so a second run leaves the contents
			// unchanged.
			if (global::cytanor.report.layout.RtfKeyword.knownWords == null)
			{
				global::cytanor.report.layout.RtfKeyword.knownWords = new java.util.Hashtable();
			}
			// Each name is stored as its own value, so a lookup returns the same string or null.
			string text = "ansi";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text, text);
			string text2 = "pard";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text2, text2);
			string text3 = "uc";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text3, text3);
			string text4 = "paperw";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text4, text4);
			string text5 = "paperh";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text5, text5);
			string text6 = "lndscpsxn";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text6, text6);
			// rtf is put eight times, and each put after the first replaces the same key. The
			// table therefore ends with seven names: ansi, pard, uc, paperw, paperh, lndscpsxn and
			// rtf.
			string text7 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text7, text7);
			string text8 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text8, text8);
			string text9 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text9, text9);
			string text10 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text10, text10);
			string text11 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text11, text11);
			string text12 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text12, text12);
			string text13 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text13, text13);
			string text14 = "rtf";
			global::cytanor.report.layout.RtfKeyword.knownWords.put(text14, text14);
		}
	}
}
