/*
 * Defines the catalogue of element and attribute names used when reading markup. Tag and Attribute
 * are Java-style enums built on the IKVM runtime, and UnknownAttribute holds attribute text that
 * matches neither. A lookup upper-cases document text with Locale.US and tries the enum constant
 * first. For tags, a failed or synthesized match then falls back to the static alias map
 * TAG_MAPPING, which every caller shares, which is seeded with one alias when the class
 * initialises, and which grows through addTagMapping. Attribute lookup has no alias step and
 * returns null for names it cannot match.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using cytanor.html;
using java.lang;
using java.util;
using ikvm.@internal;
using ikvm.runtime;

namespace cytanor.html.css
{
	/// <summary>
	/// Catalogue of the element and attribute names the engine knows. It also holds static lookups
	/// that turn document text into entries regardless of case.
	/// </summary>
	public class HTML : java.lang.Object
	{
		/// <summary>
		/// Stands for an attribute name with no constant in Attribute. It keeps the text as given.
		/// </summary>
		public class UnknownAttribute : cytanor.html.css.HTML
		{
			/// <summary>
			/// The only state of an UnknownAttribute. toString, hashCode and equals all read it,
			/// and nothing changes it after the constructor.
			/// </summary>
			private string name;

			/// <summary>
			/// Wraps attribute text that getAttributeKey could not turn into a constant. The
			/// constructor does no validation and accepts any string as it is, so the stored text
			/// is whatever the caller parsed.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 18, 162, 105, 104 })]
			public UnknownAttribute(string name)
				: base()
			{
				// The name is kept exactly as passed, with no case folding. Equality below is
				// therefore case-sensitive.
				this.name = name;
			}

			/// <summary>
			/// Gives back the stored text unchanged, so "Data-Foo" prints as "Data-Foo". A known
			/// Attribute instead prints its derived lower-case form.
			/// </summary>
			[LineNumberTable(508)]
			public override string toString()
			{
				return name;
			}

			/// <summary>
			/// The hash depends only on the characters of name, so two instances made separately
			/// from equal strings act as one key in a hash map or set.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(516)]
			public override int hashCode()
			{
				// The hash is taken from the name alone, matching equals, so equal names land in
				// the same bucket.
				return java.lang.String.instancehelper_hashCode(name);
			}

			/// <summary>
			/// The type test also covers null: null is not an UnknownAttribute, so equals(null)
			/// returns false before any cast is tried. Equality here is by value, not by identity
			/// as with the enum constants.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 11, 66, 105, 131 })]
			public override bool equals(object obj)
			{
				// Only another UnknownAttribute can be equal. A known Attribute with the same text
				// never is.
				if (!(obj is UnknownAttribute))
				{
					return false;
				}
				// Names are compared exactly: "Foo" and "foo" are different attributes.
				return java.lang.String.instancehelper_equals(name, ((UnknownAttribute)obj).name);
			}
		}

		/// <summary>
		/// An enum of known element names. Each constant's ordinal must equal its position in
		/// tagValues and in __Enum.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Serializable]
		public sealed class Tag : java.lang.Enum
		{
			/// <summary>
			/// Ordinal 0. Like every constant field below, it is assigned once in the static
			/// constructor. It can also be reached through the read-only property of the same
			/// upper-case name, which returns this same instance.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Tag tagA;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagAddress;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagApplet;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagArea;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagB;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBase;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBasefont;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBig;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBlockquote;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBody;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagBr;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCaption;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCenter;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCite;

            /// <summary>
            /// A Tag named CODE and an Attribute named CODE both exist. They belong to different
            /// enum types, so they are never equal, and getTag and getAttributeKey return different
            /// objects for the text "code".
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCode;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCol;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagColgroup;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDd;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDfn;

            /// <summary>
            /// Another name shared with Attribute. Tag DIR has ordinal 19 and Attribute DIR has
            /// ordinal 39, because each enum numbers its constants on its own.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDir;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDiv;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDl;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagDt;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagEm;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagFont;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagForm;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagFrame;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagFrameset;

            /// <summary>
            /// Starts the run H1 to H6, which hold consecutive ordinals 28 to 33.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH1;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH2;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH3;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH4;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH5;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagH6;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagHead;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagHr;

            /// <summary>
            /// Its property is named HTML, the same as the enclosing class. See the note on that
            /// property about name lookup inside Tag.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagHtml;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagI;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagImg;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagInput;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagIsindex;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagKbd;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagLabel;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagLi;

            /// <summary>
            /// Attribute LINK also exists. The two are unrelated objects that happen to share a
            /// name.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagLink;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagMap;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagMenu;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagMeta;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagNobr;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagNoframes;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagNoscript;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagObject;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagOl;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagOption;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagP;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagParam;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagPre;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSamp;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagScript;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSelect;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSmall;

            /// <summary>
            /// Shares its name with Attribute SPAN. getTag("span") and getAttributeKey("span")
            /// return objects of different types.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSpan;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagStrike;

            /// <summary>
            /// Declared after tagStrike, so the list is not strictly alphabetical. Ordinals follow
            /// the numbers given in the static constructor, not alphabetical order.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagS;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagStrong;

            /// <summary>
            /// Ordinal 65. Attribute STYLE is a separate constant with ordinal 36.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagStyle;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSub;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagSup;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTable;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTbody;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTd;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTextarea;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTfoot;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTh;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagThead;

            /// <summary>
            /// Ordinal 75. Attribute TITLE is a separate constant with ordinal 16.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTitle;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTr;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagTt;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagU;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagUl;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagVar;

            /// <summary>
            /// The first of the three constants created with the synthesized flag set. getTag will
            /// not return it for document text, but Tag.valueOf("CONTENT"), values() and the
            /// CONTENT property still do.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagContent;

            /// <summary>
            /// Synthesized, ordinal 82. Code can reach it, but getTag's constant lookup filters it
            /// out.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagImplied;

            /// <summary>
            /// Synthesized, ordinal 83, and the last of the flagged group.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagCssall;

            /// <summary>
            /// Ordinal 84. It is built with the two-argument constructor, so it is an ordinary tag
            /// even though it comes right after the synthesized group.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagEmbed;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagAsset;

            /// <summary>
            /// Tag COMMENT (ordinal 86) and Attribute COMMENT (ordinal 80) are distinct constants.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagComment;

            /// <summary>
            /// The highest ordinal, 87, so tagValues has to hold 88 entries to include it.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static Tag tagListing;

			/// <summary>
			/// The lower-cased constant name, for example "blockquote" for BLOCKQUOTE. toString
			/// returns it.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private string name;

			/// <summary>
			/// True only for the three internal tags created with the flag set. getTag hides these
			/// from document text.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private bool isSynthesized;

			/// <summary>
			/// Holds all Tag constants indexed by ordinal and is filled as the last step of the
			/// static constructor. values() returns copies of it, so its length, 88, is the number
			/// of constants callers see.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Tag[] tagValues;

            /// <summary>
            /// The copy is shallow: its elements are the shared constant objects, so values()[28]
            /// == Tag.H1 holds. Changing the returned array leaves tagValues untouched. Each call
            /// allocates a new array of 88 references.
            /// </summary>
            [LineNumberTable(88)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Tag[] values()
			{
				// A copy is returned so that callers cannot reorder or overwrite the shared
				// constant list.
				return (Tag[])tagValues.Clone();
			}

            /// <summary>
            /// Returns the lower-case display name, not the constant name. For H1, toString gives
            /// "h1" while name() gives "H1". Code that needs the exact constant spelling, for
            /// example to call valueOf, should use name().
            /// </summary>
            [LineNumberTable(285)]
			public override string toString()
			{
				return name;
			}

            /// <summary>
            /// Throws an IllegalArgumentException for any text not spelled exactly like a constant,
            /// such as "div" or "V:IMAGEDATA". getTag relies on that exception to move on to its
            /// alias lookup.
            /// </summary>
            [LineNumberTable(88)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Tag valueOf(string name)
			{
				// Matches the exact, case-sensitive constant name. Use HTML.getTag for document
				// text.
				return (Tag)java.lang.Enum.valueOf(ClassLiteral<Tag>.Value, name);
			}

            /// <summary>
            /// Static and internal so that HTML.getTag can read the private flag without the flag
            /// being part of the public Tag API. It returns true for CONTENT, IMPLIED and CSSALL,
            /// the only constants built with the flag set.
            /// </summary>
            [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
            [LineNumberTable(88)]
			internal static bool isSynthesizedTag(Tag tag)
			{
				// Gives the enclosing class access to the private flag.
				return tag.isSynthesized;
			}

			/// <summary>
			/// The base call runs first and records str as the constant name and i as the ordinal,
			/// so base.name() already returns str when the display name is derived below. Nothing
			/// checks that i matches the constant's position; the static constructor has to pass
			/// the right number.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Z)V")]
            [LineNumberTable(new byte[]
			{
				159,
				74,
                161,
                67,
				107,
				104,
				114
			})]
			private Tag(string str, int i, bool isSynthesized)
				: base(str, i)
			{
				// Copied as passed. Only the three calls in the static constructor that give true
				// end up synthesized.
				this.isSynthesized = isSynthesized;
				// The display name is derived from the constant name: "H1" becomes "h1".
				name = java.lang.String.instancehelper_toLowerCase(base.name(), Locale.US);
				GC.KeepAlive(this);
			}

            /// <summary>
            /// Every non-synthesized constant is built through this constructor. Passing false
            /// means getTag can return these tags for document text.
            /// </summary>
            [Signature("()V")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 76, 130, 106 })]
			private Tag(string str, int i)
				: this(str, i, false)
			{
				GC.KeepAlive(this);
			}

            /// <summary>
            /// Runs once, before any static member of Tag is first used, and builds all 88
            /// constants before filling tagValues. Each ordinal comes from the number passed, not
            /// from the order of the calls. Each number, its array position and its __Enum position
            /// therefore have to be kept in step by hand.
            /// </summary>
            static Tag()
            {
                // Ordinals 0 to 83 must follow declaration order. The array below and __Enum list
                // the same sequence.
                tagA = new Tag("A", 0);
                // Ordinal 1; the derived display name is "address".
                tagAddress = new Tag("ADDRESS", 1);
                // Ordinal 2, display name "applet".
                tagApplet = new Tag("APPLET", 2);
                // Ordinal 3, display name "area".
                tagArea = new Tag("AREA", 3);
                // Ordinal 4; the display name is the single letter "b".
                tagB = new Tag("B", 4);
                // Ordinal 5, display name "base".
                tagBase = new Tag("BASE", 5);
                // Ordinal 6, display name "basefont". The Tag rule only lower-cases, so unlike
                // Attribute there is no underscore-to-hyphen step.
                tagBasefont = new Tag("BASEFONT", 6);
                // Ordinal 7, display name "big".
                tagBig = new Tag("BIG", 7);
                tagBlockquote = new Tag("BLOCKQUOTE", 8);
                // Ordinal 9, display name "body".
                tagBody = new Tag("BODY", 9);
                // Ordinal 10, display name "br".
                tagBr = new Tag("BR", 10);
                // Ordinal 11, display name "caption".
                tagCaption = new Tag("CAPTION", 11);
                tagCenter = new Tag("CENTER", 12);
                // Ordinal 13, display name "cite".
                tagCite = new Tag("CITE", 13);
                // Ordinal 14, display name "code". The Attribute of the same name is built
                // separately with ordinal 30.
                tagCode = new Tag("CODE", 14);
                tagCol = new Tag("COL", 15);
                // Ordinal 16, display name "colgroup", one place after COL at 15.
                tagColgroup = new Tag("COLGROUP", 16);
                tagDd = new Tag("DD", 17);
                // Ordinal 18, display name "dfn".
                tagDfn = new Tag("DFN", 18);
                tagDir = new Tag("DIR", 19);
                // Ordinal 20. getTag("DIV"), getTag("div") and getTag("Div") all upper-case to
                // "DIV" and return this instance.
                tagDiv = new Tag("DIV", 20);
                tagDl = new Tag("DL", 21);
                // Ordinal 22, display name "dt".
                tagDt = new Tag("DT", 22);
                tagEm = new Tag("EM", 23);
                // Ordinal 24, display name "font".
                tagFont = new Tag("FONT", 24);
                tagForm = new Tag("FORM", 25);
                // Ordinal 26, display name "frame", one before FRAMESET at 27.
                tagFrame = new Tag("FRAME", 26);
                tagFrameset = new Tag("FRAMESET", 27);
                // H1 to H6 take ordinals 28 to 33 in sequence. getTag("h6") upper-cases to "H6"
                // and lands on ordinal 33.
                tagH1 = new Tag("H1", 28);
                tagH2 = new Tag("H2", 29);
                tagH3 = new Tag("H3", 30);
                tagH4 = new Tag("H4", 31);
                tagH5 = new Tag("H5", 32);
                tagH6 = new Tag("H6", 33);
                // Ordinal 34, display name "head".
                tagHead = new Tag("HEAD", 34);
                tagHr = new Tag("HR", 35);
                // Ordinal 36. The display name "html" comes from the same lower-casing rule as
                // every other constant.
                tagHtml = new Tag("HTML", 36);
                tagI = new Tag("I", 37);
                // Ordinal 38. The built-in alias "v:imagedata", set up in HTML's static
                // constructor, points at this instance, so getTag returns IMG for that text too.
                tagImg = new Tag("IMG", 38);
                tagInput = new Tag("INPUT", 39);
                // Ordinal 40, display name "isindex".
                tagIsindex = new Tag("ISINDEX", 40);
                tagKbd = new Tag("KBD", 41);
                // Ordinal 42, display name "label".
                tagLabel = new Tag("LABEL", 42);
                tagLi = new Tag("LI", 43);
                // Ordinal 44, display name "link".
                tagLink = new Tag("LINK", 44);
                tagMap = new Tag("MAP", 45);
                // Ordinal 46, display name "menu".
                tagMenu = new Tag("MENU", 46);
                tagMeta = new Tag("META", 47);
                // Ordinal 48, display name "nobr".
                tagNobr = new Tag("NOBR", 48);
                tagNoframes = new Tag("NOFRAMES", 49);
                // Ordinal 50, display name "noscript".
                tagNoscript = new Tag("NOSCRIPT", 50);
                tagObject = new Tag("OBJECT", 51);
                // Ordinal 52, display name "ol".
                tagOl = new Tag("OL", 52);
                tagOption = new Tag("OPTION", 53);
                // Ordinal 54; the display name is the single letter "p".
                tagP = new Tag("P", 54);
                tagParam = new Tag("PARAM", 55);
                // Ordinal 56, display name "pre".
                tagPre = new Tag("PRE", 56);
                tagSamp = new Tag("SAMP", 57);
                // Ordinal 58, display name "script".
                tagScript = new Tag("SCRIPT", 58);
                tagSelect = new Tag("SELECT", 59);
                // Ordinal 60, display name "small".
                tagSmall = new Tag("SMALL", 60);
                tagSpan = new Tag("SPAN", 61);
                // Ordinal 62, display name "strike", placed before S.
                tagStrike = new Tag("STRIKE", 62);
                // Ordinal 63. valueOf compares whole names, so "S" matches only this constant and
                // never STRIKE, STRONG or any other name that starts with S.
                tagS = new Tag("S", 63);
                tagStrong = new Tag("STRONG", 64);
                tagStyle = new Tag("STYLE", 65);
                // Ordinal 66, display name "sub". SUP follows at 67.
                tagSub = new Tag("SUB", 66);
                tagSup = new Tag("SUP", 67);
                // Ordinal 68, display name "table".
                tagTable = new Tag("TABLE", 68);
                tagTbody = new Tag("TBODY", 69);
                // Ordinal 70, display name "td".
                tagTd = new Tag("TD", 70);
                // Ordinal 71, display name "textarea".
                tagTextarea = new Tag("TEXTAREA", 71);
                tagTfoot = new Tag("TFOOT", 72);
                // Ordinal 73, display name "th".
                tagTh = new Tag("TH", 73);
                tagThead = new Tag("THEAD", 74);
                // Ordinal 75, display name "title".
                tagTitle = new Tag("TITLE", 75);
                tagTr = new Tag("TR", 76);
                // Ordinal 77, display name "tt".
                tagTt = new Tag("TT", 77);
                tagU = new Tag("U", 78);
                // Ordinal 79, display name "ul".
                tagUl = new Tag("UL", 79);
                // Ordinal 80, the last constant before the synthesized group.
                tagVar = new Tag("VAR", 80);
                // Only these last three tags are synthesized. Adding a normal tag after them keeps
                // this group at the end, but every ordinal that follows must still be renumbered
                // to match.
                tagContent = new Tag("CONTENT", 81, true);
                // Ordinal 82, display name "implied", also flagged.
                tagImplied = new Tag("IMPLIED", 82, true);
                // Ordinal 83, display name "cssall", the third and final flagged constant.
                tagCssall = new Tag("CSSALL", 83, true);
                // Ordinal 84. This constant and the three after it use the two-argument
                // constructor, so their flag is false and getTag returns them normally.
                tagEmbed = new Tag("EMBED", 84);
                // Ordinal 85, display name "asset".
                tagAsset = new Tag("ASSET", 85);
                // Ordinal 86, display name "comment". It is distinct from Attribute COMMENT, which
                // has ordinal 80.
                tagComment = new Tag("COMMENT", 86);
                // Ordinal 87, the highest. Ordinals 0 through 87 make 88 constants, which is the
                // size given to tagValues below.
                tagListing = new Tag("LISTING", 87);

                // The size, 88, must equal the number of constants, with one slot per ordinal.
                tagValues = new Tag[88]
                {
                    tagA,
                    tagAddress,
                    tagApplet,
                    tagArea,
                    tagB,
                    tagBase,
                    tagBasefont,
                    tagBig,
                    tagBlockquote,
                    tagBody,
                    tagBr,
                    tagCaption,
                    tagCenter,
                    tagCite,
                    tagCode,
                    tagCol,
                    tagColgroup,
                    tagDd,
                    tagDfn,
                    tagDir,
                    tagDiv,
                    tagDl,
                    tagDt,
                    tagEm,
                    tagFont,
                    tagForm,
                    tagFrame,
                    tagFrameset,
                    tagH1,
                    tagH2,
                    tagH3,
                    tagH4,
                    tagH5,
                    tagH6,
                    tagHead,
                    tagHr,
                    tagHtml,
                    tagI,
                    tagImg,
                    tagInput,
                    tagIsindex,
                    tagKbd,
                    tagLabel,
                    tagLi,
                    tagLink,
                    tagMap,
                    tagMenu,
                    tagMeta,
                    tagNobr,
                    tagNoframes,
                    tagNoscript,
                    tagObject,
                    tagOl,
                    tagOption,
                    tagP,
                    tagParam,
                    tagPre,
                    tagSamp,
                    tagScript,
                    tagSelect,
                    tagSmall,
                    tagSpan,
                    tagStrike,
                    tagS,
                    tagStrong,
                    tagStyle,
                    tagSub,
                    tagSup,
                    tagTable,
                    tagTbody,
                    tagTd,
                    tagTextarea,
                    tagTfoot,
                    tagTh,
                    tagThead,
                    tagTitle,
                    tagTr,
                    tagTt,
                    tagU,
                    tagUl,
                    tagVar,
                    tagContent,
                    tagImplied,
                    tagCssall,
                    tagEmbed,
                    tagAsset,
                    tagComment,
                    tagListing
                };
            }

            /// <summary>
            /// Returns the shared instance from tagA, the same object on every call, so Tag.A ==
            /// Tag.values()[0]. HideFromJava keeps these accessors out of the Java-facing view of
            /// the class. Every property below follows the same pattern for its own field.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag A
            {
                get
                {
                    return tagA;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag ADDRESS
            {
                get
                {
                    return tagAddress;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag APPLET
            {
                get
                {
                    return tagApplet;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag AREA
            {
                get
                {
                    return tagArea;
                }
            }

            /// <summary>
            /// Returns tagB, ordinal 4, whose toString is "b".
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag B
            {
                get
                {
                    return tagB;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BASE
            {
                get
                {
                    return tagBase;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BASEFONT
            {
                get
                {
                    return tagBasefont;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BIG
            {
                get
                {
                    return tagBig;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BLOCKQUOTE
            {
                get
                {
                    return tagBlockquote;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BODY
            {
                get
                {
                    return tagBody;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag BR
            {
                get
                {
                    return tagBr;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CAPTION
            {
                get
                {
                    return tagCaption;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CENTER
            {
                get
                {
                    return tagCenter;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CITE
            {
                get
                {
                    return tagCite;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CODE
            {
                get
                {
                    return tagCode;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag COL
            {
                get
                {
                    return tagCol;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag COLGROUP
            {
                get
                {
                    return tagColgroup;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DD
            {
                get
                {
                    return tagDd;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DFN
            {
                get
                {
                    return tagDfn;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DIR
            {
                get
                {
                    return tagDir;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DIV
            {
                get
                {
                    return tagDiv;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DL
            {
                get
                {
                    return tagDl;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag DT
            {
                get
                {
                    return tagDt;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag EM
            {
                get
                {
                    return tagEm;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag FONT
            {
                get
                {
                    return tagFont;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag FORM
            {
                get
                {
                    return tagForm;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag FRAME
            {
                get
                {
                    return tagFrame;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag FRAMESET
            {
                get
                {
                    return tagFrameset;
                }
            }

            /// <summary>
            /// Returns tagH1, which is the same object as values()[28].
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H1
            {
                get
                {
                    return tagH1;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H2
            {
                get
                {
                    return tagH2;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H3
            {
                get
                {
                    return tagH3;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H4
            {
                get
                {
                    return tagH4;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H5
            {
                get
                {
                    return tagH5;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag H6
            {
                get
                {
                    return tagH6;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag HEAD
            {
                get
                {
                    return tagHead;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag HR
            {
                get
                {
                    return tagHr;
                }
            }

            /// <summary>
            /// Inside Tag, the simple name HTML resolves to this property before the enclosing
            /// class. Code written in Tag must therefore use the qualified name
            /// cytanor.html.css.HTML to reach getTag or addTagMapping.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag HTML
            {
                get
                {
                    return tagHtml;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag I
            {
                get
                {
                    return tagI;
                }
            }

            /// <summary>
            /// Returns tagImg, the target of the built-in "v:imagedata" alias.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag IMG
            {
                get
                {
                    return tagImg;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag INPUT
            {
                get
                {
                    return tagInput;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag ISINDEX
            {
                get
                {
                    return tagIsindex;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag KBD
            {
                get
                {
                    return tagKbd;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag LABEL
            {
                get
                {
                    return tagLabel;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag LI
            {
                get
                {
                    return tagLi;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag LINK
            {
                get
                {
                    return tagLink;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag MAP
            {
                get
                {
                    return tagMap;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag MENU
            {
                get
                {
                    return tagMenu;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag META
            {
                get
                {
                    return tagMeta;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag NOBR
            {
                get
                {
                    return tagNobr;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag NOFRAMES
            {
                get
                {
                    return tagNoframes;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag NOSCRIPT
            {
                get
                {
                    return tagNoscript;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag OBJECT
            {
                get
                {
                    return tagObject;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag OL
            {
                get
                {
                    return tagOl;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag OPTION
            {
                get
                {
                    return tagOption;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag P
            {
                get
                {
                    return tagP;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag PARAM
            {
                get
                {
                    return tagParam;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag PRE
            {
                get
                {
                    return tagPre;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SAMP
            {
                get
                {
                    return tagSamp;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SCRIPT
            {
                get
                {
                    return tagScript;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SELECT
            {
                get
                {
                    return tagSelect;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SMALL
            {
                get
                {
                    return tagSmall;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SPAN
            {
                get
                {
                    return tagSpan;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag STRIKE
            {
                get
                {
                    return tagStrike;
                }
            }

            /// <summary>
            /// Returns tagS, ordinal 63, one past STRIKE.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag S
            {
                get
                {
                    return tagS;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag STRONG
            {
                get
                {
                    return tagStrong;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag STYLE
            {
                get
                {
                    return tagStyle;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SUB
            {
                get
                {
                    return tagSub;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag SUP
            {
                get
                {
                    return tagSup;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TABLE
            {
                get
                {
                    return tagTable;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TBODY
            {
                get
                {
                    return tagTbody;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TD
            {
                get
                {
                    return tagTd;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TEXTAREA
            {
                get
                {
                    return tagTextarea;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TFOOT
            {
                get
                {
                    return tagTfoot;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TH
            {
                get
                {
                    return tagTh;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag THEAD
            {
                get
                {
                    return tagThead;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TITLE
            {
                get
                {
                    return tagTitle;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TR
            {
                get
                {
                    return tagTr;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag TT
            {
                get
                {
                    return tagTt;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag U
            {
                get
                {
                    return tagU;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag UL
            {
                get
                {
                    return tagUl;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag VAR
            {
                get
                {
                    return tagVar;
                }
            }

            /// <summary>
            /// Returns the synthesized constant. This property, tagContent, valueOf("CONTENT") and
            /// values() reach it; getTag's constant step does not.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CONTENT
            {
                get
                {
                    return tagContent;
                }
            }

            /// <summary>
            /// Synthesized like CONTENT; isSynthesizedTag returns true for the instance returned
            /// here.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag IMPLIED
            {
                get
                {
                    return tagImplied;
                }
            }

            /// <summary>
            /// Returns the last flagged constant, ordinal 83.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag CSSALL
            {
                get
                {
                    return tagCssall;
                }
            }

            /// <summary>
            /// Returns an ordinary, unflagged tag, even though it sits after the synthesized group.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag EMBED
            {
                get
                {
                    return tagEmbed;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag ASSET
            {
                get
                {
                    return tagAsset;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag COMMENT
            {
                get
                {
                    return tagComment;
                }
            }

            /// <summary>
            /// Returns the constant with the highest ordinal, 87.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Tag LISTING
            {
                get
                {
                    return tagListing;
                }
            }

			/// <summary>
			/// Mirrors the constants in the same order, so that the value at each position matches
			/// that tag's ordinal.
			/// </summary>
			[HideFromJava]
			[Serializable]
			public enum __Enum
			{
				/// <summary>
				/// C# numbers enum members without initializers from 0 upward in declaration order.
				/// A is therefore 0, and each name's position is its value, which is what keeps it
				/// equal to the matching Tag ordinal.
				/// </summary>
				A,
				ADDRESS,
				APPLET,
				AREA,
				B,
				BASE,
				BASEFONT,
				BIG,
				BLOCKQUOTE,
				BODY,
				BR,
				CAPTION,
				CENTER,
				CITE,
				CODE,
				COL,
				COLGROUP,
				DD,
				DFN,
				DIR,
				DIV,
				DL,
				DT,
				EM,
				FONT,
				FORM,
				FRAME,
				FRAMESET,
				/// <summary>
				/// Value 28, the same as tagH1's ordinal.
				/// </summary>
				H1,
				H2,
				H3,
				H4,
				H5,
				H6,
				HEAD,
				HR,
				/// <summary>
				/// Value 36, matching tagHtml's ordinal.
				/// </summary>
				HTML,
				I,
				IMG,
				INPUT,
				ISINDEX,
				KBD,
				LABEL,
				LI,
				LINK,
				MAP,
				MENU,
				META,
				NOBR,
				NOFRAMES,
				NOSCRIPT,
				OBJECT,
				OL,
				OPTION,
				P,
				PARAM,
				PRE,
				SAMP,
				SCRIPT,
				SELECT,
				SMALL,
				SPAN,
				STRIKE,
				/// <summary>
				/// Value 63, following STRIKE at 62 as in the Tag constructor calls.
				/// </summary>
				S,
				STRONG,
				STYLE,
				SUB,
				SUP,
				TABLE,
				TBODY,
				TD,
				TEXTAREA,
				TFOOT,
				TH,
				THEAD,
				TITLE,
				TR,
				TT,
				U,
				UL,
				VAR,
				/// <summary>
				/// __Enum has no synthesized flag; CONTENT, IMPLIED and CSSALL are plain values 81,
				/// 82 and 83 here.
				/// </summary>
				CONTENT,
				IMPLIED,
				CSSALL,
				/// <summary>
				/// Value 84, matching tagEmbed.
				/// </summary>
				EMBED,
				ASSET,
				COMMENT,
				/// <summary>
				/// Value 87, the last. A constant added to Tag needs a name here at the position
				/// equal to its ordinal.
				/// </summary>
				LISTING
			}
		}

		/// <summary>
		/// An enum of known attribute names. Each constant's ordinal must equal its position in
		/// attributeValues and in __Enum.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[Serializable]
		public sealed class Attribute : java.lang.Enum
		{
			/// <summary>
			/// Ordinal 0, text form "size". Like the other constant fields, it is set once in the
			/// static constructor and read through the property of the same upper-case name.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrSize;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrColor;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrClear;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrBackground;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrBgcolor;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrText;

			/// <summary>
			/// Attribute LINK, ordinal 6, is unrelated to Tag LINK, ordinal 44.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrLink;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrVlink;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrAlink;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrWidth;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrHeight;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrAlign;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrName;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrHref;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrRel;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrRev;

			/// <summary>
			/// Ordinal 16. The Tag of the same name has ordinal 75.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrTitle;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrTarget;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrShape;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCoords;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrIsmap;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrNohref;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrAlt;

			/// <summary>
			/// Ordinal 23, text form "id".
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrId;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrSrc;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrHspace;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrVspace;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrUsemap;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrLowsrc;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCodebase;

			/// <summary>
			/// Ordinal 30. Tag CODE is a separate constant.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCode;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrArchive;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrValuetype;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrType;

			/// <summary>
			/// Ordinal 35, text form "class".
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrClass;

			/// <summary>
			/// Ordinal 36, distinct from Tag STYLE.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrStyle;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrLang;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrFace;

			/// <summary>
			/// Ordinal 39. Tag DIR is ordinal 19.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrDir;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrDeclare;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrClassid;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrData;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCodetype;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrStandby;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrBorder;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrShapes;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrNoshade;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCompact;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrStart;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrAction;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMethod;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrEnctype;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrChecked;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMaxlength;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMultiple;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrSelected;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrRows;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrTabindex;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCols;

			/// <summary>
			/// Ordinal 60, text form "dummy".
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrDummy;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCellspacing;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCellpadding;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrValign;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrHalign;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrNowrap;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrRowspan;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrColspan;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrPrompt;

			/// <summary>
			/// Its constant name contains an underscore, so its text form is "http-equiv".
			/// getAttributeKey accepts either "http-equiv" or "http_equiv".
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrHttpEquiv;

			/// <summary>
			/// Attribute CONTENT carries no synthesized flag, so, unlike the Tag of the same name,
			/// getAttributeKey("content") returns it.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrContent;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrLanguage;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrVersion;

			/// <summary>
			/// Ordinal 73, text form "n".
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrN;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrFrameborder;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMarginwidth;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMarginheight;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrScrolling;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrNoresize;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrEndtag;

			/// <summary>
			/// Declared here among the fields but built last with ordinal 86. The order of fields
			/// in the class has no effect on ordinals; only the number passed to the constructor
			/// does.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrXmlLang;

			/// <summary>
			/// Ordinal 80, separate from Tag COMMENT.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrComment;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrSpan;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrWrap;

			/// <summary>
			/// Ordinal 83. It is one of the two constants whose text form contains a hyphen.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrUnicodeBidi;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrCharset;

			/// <summary>
			/// Ordinal 85, the last constant whose text form comes from the general rule alone.
			/// </summary>
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static Attribute attrMedia;

			/// <summary>
			/// The attribute's text form: the constant name lower-cased, with underscores turned
			/// into hyphens.
			/// </summary>
			private string name;

			/// <summary>
			/// All 87 Attribute constants indexed by ordinal, with XML_LANG last at 86. values()
			/// hands out copies.
			/// </summary>
			[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
			private static Attribute[] attributeValues;

            /// <summary>
            /// The copy is shallow and holds the shared constant objects, so values()[69] ==
            /// Attribute.HTTP_EQUIV and values()[86] == Attribute.XML_LANG. Each call allocates a
            /// new array of 87 references.
            /// </summary>
            [LineNumberTable(293)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Attribute[] values()
			{
				// A copy is returned so that the shared list stays unchanged.
				return (Attribute[])attributeValues.Clone();
			}

            /// <summary>
            /// Prints the text form rather than the constant name. HTTP_EQUIV gives "http-equiv",
            /// and XML_LANG gives "xml:lang" because its name is reassigned after construction.
            /// </summary>
            [LineNumberTable(481)]
			public override string toString()
			{
				return name;
			}

            /// <summary>
            /// Throws an IllegalArgumentException for any name that is not an exact constant, such
            /// as "http-equiv" with its hyphen. getAttributeKey catches that and returns null.
            /// </summary>
            [LineNumberTable(293)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static Attribute valueOf(string name)
			{
				// Matches the exact constant name, with underscores. Use HTML.getAttributeKey for
				// document text such as "http-equiv".
				return (Attribute)java.lang.Enum.valueOf(ClassLiteral<Attribute>.Value, name);
			}

			/// <summary>
			/// Every Attribute constant is built through this one constructor. The base call stores
			/// str and i first, so base.name() returns str when the text form is derived. The name
			/// field is not read-only, and the static constructor relies on that to overwrite it
			/// for XML_LANG.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				159,
				24,
				66,
				107,
				123
			})]
			[Signature("()V")]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Attribute(string str, int i)
				: base(str, i)
			{
				// Lower-case first, then replace '_' with '-'. For example, "UNICODE_BIDI" becomes
				// "unicode-bidi". getAttributeKey applies the inverse rule.
				name = java.lang.String.instancehelper_replace(java.lang.String.instancehelper_toLowerCase(base.name(), Locale.US), '_', '-');
				GC.KeepAlive(this);
			}

            /// <summary>
            /// Runs once, before any static member of Attribute is first used. It builds the
            /// constants, changes XML_LANG's text and then fills attributeValues. The array holds
            /// the same objects, so the changed text is visible through values() as well.
            /// </summary>
            static Attribute()
            {
                // Ordinals 0 to 86 must follow declaration order and match the array and __Enum
                // below.
                attrSize = new Attribute("SIZE", 0);
                // Ordinal 1, text form "color".
                attrColor = new Attribute("COLOR", 1);
                // Ordinal 2, text form "clear".
                attrClear = new Attribute("CLEAR", 2);
                attrBackground = new Attribute("BACKGROUND", 3);
                // Ordinal 4. getAttributeKey("BgColor") upper-cases to "BGCOLOR" and returns this
                // constant.
                attrBgcolor = new Attribute("BGCOLOR", 4);
                attrText = new Attribute("TEXT", 5);
                // Ordinal 6, text form "link".
                attrLink = new Attribute("LINK", 6);
                attrVlink = new Attribute("VLINK", 7);
                attrAlink = new Attribute("ALINK", 8);
                // Ordinal 9, text form "width".
                attrWidth = new Attribute("WIDTH", 9);
                attrHeight = new Attribute("HEIGHT", 10);
                attrAlign = new Attribute("ALIGN", 11);
                // Ordinal 12, text form "name".
                attrName = new Attribute("NAME", 12);
                // Ordinal 13, text form "href".
                attrHref = new Attribute("HREF", 13);
                attrRel = new Attribute("REL", 14);
                attrRev = new Attribute("REV", 15);
                // Ordinal 16, text form "title".
                attrTitle = new Attribute("TITLE", 16);
                attrTarget = new Attribute("TARGET", 17);
                attrShape = new Attribute("SHAPE", 18);
                attrCoords = new Attribute("COORDS", 19);
                attrIsmap = new Attribute("ISMAP", 20);
                attrNohref = new Attribute("NOHREF", 21);
                attrAlt = new Attribute("ALT", 22);
                // Ordinal 23, text form "id".
                attrId = new Attribute("ID", 23);
                // Ordinal 24, text form "src".
                attrSrc = new Attribute("SRC", 24);
                attrHspace = new Attribute("HSPACE", 25);
                attrVspace = new Attribute("VSPACE", 26);
                attrUsemap = new Attribute("USEMAP", 27);
                attrLowsrc = new Attribute("LOWSRC", 28);
                attrCodebase = new Attribute("CODEBASE", 29);
                // Ordinal 30, text form "code".
                attrCode = new Attribute("CODE", 30);
                attrArchive = new Attribute("ARCHIVE", 31);
                attrValue = new Attribute("VALUE", 32);
                attrValuetype = new Attribute("VALUETYPE", 33);
                // Ordinal 34, text form "type".
                attrType = new Attribute("TYPE", 34);
                // Ordinal 35. getAttributeKey("class") upper-cases to "CLASS" and returns this
                // constant.
                attrClass = new Attribute("CLASS", 35);
                attrStyle = new Attribute("STYLE", 36);
                attrLang = new Attribute("LANG", 37);
                attrFace = new Attribute("FACE", 38);
                // Ordinal 39, text form "dir".
                attrDir = new Attribute("DIR", 39);
                attrDeclare = new Attribute("DECLARE", 40);
                attrClassid = new Attribute("CLASSID", 41);
                attrData = new Attribute("DATA", 42);
                attrCodetype = new Attribute("CODETYPE", 43);
                attrStandby = new Attribute("STANDBY", 44);
                // Ordinal 45, text form "border".
                attrBorder = new Attribute("BORDER", 45);
                attrShapes = new Attribute("SHAPES", 46);
                attrNoshade = new Attribute("NOSHADE", 47);
                attrCompact = new Attribute("COMPACT", 48);
                attrStart = new Attribute("START", 49);
                attrAction = new Attribute("ACTION", 50);
                // Ordinal 51, text form "method".
                attrMethod = new Attribute("METHOD", 51);
                attrEnctype = new Attribute("ENCTYPE", 52);
                // Ordinal 53, text form "checked".
                attrChecked = new Attribute("CHECKED", 53);
                attrMaxlength = new Attribute("MAXLENGTH", 54);
                attrMultiple = new Attribute("MULTIPLE", 55);
                attrSelected = new Attribute("SELECTED", 56);
                // Ordinal 57, text form "rows".
                attrRows = new Attribute("ROWS", 57);
                attrTabindex = new Attribute("TABINDEX", 58);
                attrCols = new Attribute("COLS", 59);
                // Ordinal 60, text form "dummy".
                attrDummy = new Attribute("DUMMY", 60);
                attrCellspacing = new Attribute("CELLSPACING", 61);
                // Ordinal 62. Its constant name has no underscore, so
                // getAttributeKey("cell-padding") becomes "CELL_PADDING", matches nothing and
                // returns null. Only "cellpadding", in any case, reaches it.
                attrCellpadding = new Attribute("CELLPADDING", 62);
                attrValign = new Attribute("VALIGN", 63);
                attrHalign = new Attribute("HALIGN", 64);
                attrNowrap = new Attribute("NOWRAP", 65);
                attrRowspan = new Attribute("ROWSPAN", 66);
                // Ordinal 67, text form "colspan".
                attrColspan = new Attribute("COLSPAN", 67);
                attrPrompt = new Attribute("PROMPT", 68);
                // Ordinal 69. Lower-casing gives "http_equiv", and the underscore replacement then
                // gives "http-equiv".
                attrHttpEquiv = new Attribute("HTTP_EQUIV", 69);
                // Ordinal 70. It is a plain attribute, without a flag like the one on Tag CONTENT.
                attrContent = new Attribute("CONTENT", 70);
                attrLanguage = new Attribute("LANGUAGE", 71);
                attrVersion = new Attribute("VERSION", 72);
                // Ordinal 73, text form "n".
                attrN = new Attribute("N", 73);
                attrFrameborder = new Attribute("FRAMEBORDER", 74);
                // Ordinal 75, text form "marginwidth".
                attrMarginwidth = new Attribute("MARGINWIDTH", 75);
                attrMarginheight = new Attribute("MARGINHEIGHT", 76);
                attrScrolling = new Attribute("SCROLLING", 77);
                attrNoresize = new Attribute("NORESIZE", 78);
                // Ordinal 79, text form "endtag".
                attrEndtag = new Attribute("ENDTAG", 79);
                // Ordinal 80, text form "comment".
                attrComment = new Attribute("COMMENT", 80);
                // Ordinal 81, text form "span".
                attrSpan = new Attribute("SPAN", 81);
                attrWrap = new Attribute("WRAP", 82);
                // Ordinal 83. getAttributeKey maps both "unicode-bidi" and "Unicode_Bidi" to
                // "UNICODE_BIDI", and so to this constant.
                attrUnicodeBidi = new Attribute("UNICODE_BIDI", 83);
                attrCharset = new Attribute("CHARSET", 84);
                // Ordinal 85, the last constant before XML_LANG.
                attrMedia = new Attribute("MEDIA", 85);
                // "xml:lang" in document text; the constant's derived name would be "xml-lang".
                attrXmlLang = new Attribute("XML_LANG", 86);
                // Only the text form changes. valueOf still matches "XML_LANG", and
                // getAttributeKey maps "xml-lang" or "xml_lang" to this constant. "xml:lang"
                // upper-cases to "XML:LANG", keeps its colon and matches no constant.
                attrXmlLang.name = "xml:lang";
                // The size, 86, must equal the number of constants.
                attributeValues = new Attribute[87]
                {
                    attrSize,
                    attrColor,
                    attrClear,
                    attrBackground,
                    attrBgcolor,
                    attrText,
                    attrLink,
                    attrVlink,
                    attrAlink,
                    attrWidth,
                    attrHeight,
                    attrAlign,
                    attrName,
                    attrHref,
                    attrRel,
                    attrRev,
                    attrTitle,
                    attrTarget,
                    attrShape,
                    attrCoords,
                    attrIsmap,
                    attrNohref,
                    attrAlt,
                    attrId,
                    attrSrc,
                    attrHspace,
                    attrVspace,
                    attrUsemap,
                    attrLowsrc,
                    attrCodebase,
                    attrCode,
                    attrArchive,
                    attrValue,
                    attrValuetype,
                    attrType,
                    attrClass,
                    attrStyle,
                    attrLang,
                    attrFace,
                    attrDir,
                    attrDeclare,
                    attrClassid,
                    attrData,
                    attrCodetype,
                    attrStandby,
                    attrBorder,
                    attrShapes,
                    attrNoshade,
                    attrCompact,
                    attrStart,
                    attrAction,
                    attrMethod,
                    attrEnctype,
                    attrChecked,
                    attrMaxlength,
                    attrMultiple,
                    attrSelected,
                    attrRows,
                    attrTabindex,
                    attrCols,
                    attrDummy,
                    attrCellspacing,
                    attrCellpadding,
                    attrValign,
                    attrHalign,
                    attrNowrap,
                    attrRowspan,
                    attrColspan,
                    attrPrompt,
                    attrHttpEquiv,
                    attrContent,
                    attrLanguage,
                    attrVersion,
                    attrN,
                    attrFrameborder,
                    attrMarginwidth,
                    attrMarginheight,
                    attrScrolling,
                    attrNoresize,
                    attrEndtag,
                    attrComment,
                    attrSpan,
                    attrWrap,
                    attrUnicodeBidi,
                    attrCharset,
                    attrMedia,
                    attrXmlLang
                };
            }

            /// <summary>
            /// Returns the shared attrSize instance, the same object on every call, so
            /// Attribute.SIZE == Attribute.values()[0]. HideFromJava keeps it out of the
            /// Java-facing view. Each property below follows the same pattern.
            /// </summary>
            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Attribute SIZE
            {
                get
                {
                    return attrSize;
                }
            }

            [HideFromJava]
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static Attribute COLOR
            {
                get
                {
                    return attrColor;
                }
            }

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CLEAR
			{
				get
				{
					return attrClear;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute BACKGROUND
			{
				get
				{
					return attrBackground;
				}
			}

            /// <summary>
            /// Returns attrBgcolor, the same constant getAttributeKey("bgcolor") yields.
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute BGCOLOR
			{
				get
				{
					return attrBgcolor;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute TEXT
			{
				get
				{
					return attrText;
				}
			}

            /// <summary>
            /// Returns attrLink. It never equals Tag.LINK, because the two are different types.
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute LINK
			{
				get
				{
					return attrLink;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VLINK
			{
				get
				{
					return attrVlink;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ALINK
			{
				get
				{
					return attrAlink;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute WIDTH
			{
				get
				{
					return attrWidth;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute HEIGHT
			{
				get
				{
					return attrHeight;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ALIGN
			{
				get
				{
					return attrAlign;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute NAME
			{
				get
				{
					return attrName;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute HREF
			{
				get
				{
					return attrHref;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute REL
			{
				get
				{
					return attrRel;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute REV
			{
				get
				{
					return attrRev;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute TITLE
			{
				get
				{
					return attrTitle;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute TARGET
			{
				get
				{
					return attrTarget;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SHAPE
			{
				get
				{
					return attrShape;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute COORDS
			{
				get
				{
					return attrCoords;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ISMAP
			{
				get
				{
					return attrIsmap;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute NOHREF
			{
				get
				{
					return attrNohref;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ALT
			{
				get
				{
					return attrAlt;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ID
			{
				get
				{
					return attrId;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SRC
			{
				get
				{
					return attrSrc;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute HSPACE
			{
				get
				{
					return attrHspace;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VSPACE
			{
				get
				{
					return attrVspace;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute USEMAP
			{
				get
				{
					return attrUsemap;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute LOWSRC
			{
				get
				{
					return attrLowsrc;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CODEBASE
			{
				get
				{
					return attrCodebase;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CODE
			{
				get
				{
					return attrCode;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ARCHIVE
			{
				get
				{
					return attrArchive;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VALUE
			{
				get
				{
					return attrValue;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VALUETYPE
			{
				get
				{
					return attrValuetype;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute TYPE
			{
				get
				{
					return attrType;
				}
			}

            /// <summary>
            /// Returns attrClass, ordinal 35.
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CLASS
			{
				get
				{
					return attrClass;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute STYLE
			{
				get
				{
					return attrStyle;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute LANG
			{
				get
				{
					return attrLang;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute FACE
			{
				get
				{
					return attrFace;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute DIR
			{
				get
				{
					return attrDir;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute DECLARE
			{
				get
				{
					return attrDeclare;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CLASSID
			{
				get
				{
					return attrClassid;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute DATA
			{
				get
				{
					return attrData;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CODETYPE
			{
				get
				{
					return attrCodetype;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute STANDBY
			{
				get
				{
					return attrStandby;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute BORDER
			{
				get
				{
					return attrBorder;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SHAPES
			{
				get
				{
					return attrShapes;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute NOSHADE
			{
				get
				{
					return attrNoshade;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute COMPACT
			{
				get
				{
					return attrCompact;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute START
			{
				get
				{
					return attrStart;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ACTION
			{
				get
				{
					return attrAction;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute METHOD
			{
				get
				{
					return attrMethod;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ENCTYPE
			{
				get
				{
					return attrEnctype;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CHECKED
			{
				get
				{
					return attrChecked;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute MAXLENGTH
			{
				get
				{
					return attrMaxlength;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute MULTIPLE
			{
				get
				{
					return attrMultiple;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SELECTED
			{
				get
				{
					return attrSelected;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ROWS
			{
				get
				{
					return attrRows;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute TABINDEX
			{
				get
				{
					return attrTabindex;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute COLS
			{
				get
				{
					return attrCols;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute DUMMY
			{
				get
				{
					return attrDummy;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CELLSPACING
			{
				get
				{
					return attrCellspacing;
				}
			}

            /// <summary>
            /// Returns attrCellpadding. Its C# name has no underscore, in line with the text form
            /// "cellpadding".
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CELLPADDING
			{
				get
				{
					return attrCellpadding;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VALIGN
			{
				get
				{
					return attrValign;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute HALIGN
			{
				get
				{
					return attrHalign;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute NOWRAP
			{
				get
				{
					return attrNowrap;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ROWSPAN
			{
				get
				{
					return attrRowspan;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute COLSPAN
			{
				get
				{
					return attrColspan;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute PROMPT
			{
				get
				{
					return attrPrompt;
				}
			}

            /// <summary>
            /// The C# name keeps the constant's underscore, while toString of the returned object
            /// gives "http-equiv".
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute HTTP_EQUIV
			{
				get
				{
					return attrHttpEquiv;
				}
			}

            /// <summary>
            /// Returns an ordinary attribute; getAttributeKey("content") yields this same instance.
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CONTENT
			{
				get
				{
					return attrContent;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute LANGUAGE
			{
				get
				{
					return attrLanguage;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute VERSION
			{
				get
				{
					return attrVersion;
				}
			}

            /// <summary>
            /// Returns attrN, ordinal 73.
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute N
			{
				get
				{
					return attrN;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute FRAMEBORDER
			{
				get
				{
					return attrFrameborder;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute MARGINWIDTH
			{
				get
				{
					return attrMarginwidth;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute MARGINHEIGHT
			{
				get
				{
					return attrMarginheight;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SCROLLING
			{
				get
				{
					return attrScrolling;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute NORESIZE
			{
				get
				{
					return attrNoresize;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute ENDTAG
			{
				get
				{
					return attrEndtag;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute COMMENT
			{
				get
				{
					return attrComment;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute SPAN
			{
				get
				{
					return attrSpan;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute WRAP
			{
				get
				{
					return attrWrap;
				}
			}

            /// <summary>
            /// Returns attrUnicodeBidi, whose toString is "unicode-bidi".
            /// </summary>
            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute UNICODE_BIDI
			{
				get
				{
					return attrUnicodeBidi;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute CHARSET
			{
				get
				{
					return attrCharset;
				}
			}

            [HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute MEDIA
			{
				get
				{
					return attrMedia;
				}
			}

			/// <summary>
			/// Returns the constant whose text form was overwritten to "xml:lang". Its ordinal is
			/// 86.
			/// </summary>
			[HideFromJava]
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static Attribute XML_LANG
			{
				get
				{
					return attrXmlLang;
				}
			}

			/// <summary>
			/// Mirrors the constants in the same order, so that the value at each position matches
			/// that attribute's ordinal.
			/// </summary>
			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				/// <summary>
				/// Value 0. As with Tag.__Enum, each member's position is its value and must equal
				/// the matching Attribute ordinal.
				/// </summary>
				SIZE,
				COLOR,
				CLEAR,
				BACKGROUND,
				BGCOLOR,
				TEXT,
				LINK,
				VLINK,
				ALINK,
				WIDTH,
				HEIGHT,
				ALIGN,
				NAME,
				HREF,
				REL,
				REV,
				TITLE,
				TARGET,
				SHAPE,
				COORDS,
				ISMAP,
				NOHREF,
				ALT,
				ID,
				SRC,
				HSPACE,
				VSPACE,
				USEMAP,
				LOWSRC,
				CODEBASE,
				CODE,
				ARCHIVE,
				VALUE,
				VALUETYPE,
				TYPE,
				CLASS,
				STYLE,
				LANG,
				FACE,
				DIR,
				DECLARE,
				CLASSID,
				DATA,
				CODETYPE,
				STANDBY,
				BORDER,
				SHAPES,
				NOSHADE,
				COMPACT,
				START,
				ACTION,
				METHOD,
				ENCTYPE,
				CHECKED,
				MAXLENGTH,
				MULTIPLE,
				SELECTED,
				ROWS,
				TABINDEX,
				COLS,
				DUMMY,
				CELLSPACING,
				CELLPADDING,
				VALIGN,
				HALIGN,
				NOWRAP,
				ROWSPAN,
				COLSPAN,
				PROMPT,
				/// <summary>
				/// Value 69, matching attrHttpEquiv.
				/// </summary>
				HTTP_EQUIV,
				CONTENT,
				LANGUAGE,
				VERSION,
				N,
				FRAMEBORDER,
				MARGINWIDTH,
				MARGINHEIGHT,
				SCROLLING,
				NORESIZE,
				/// <summary>
				/// Value 79. COMMENT follows at 80 here, just as in the constructor calls, even
				/// though attrXmlLang is declared between their fields.
				/// </summary>
				ENDTAG,
				COMMENT,
				SPAN,
				WRAP,
				UNICODE_BIDI,
				CHARSET,
				MEDIA,
				/// <summary>
				/// Value 86, the last, in step with the constructor's ordinal and the array's final
				/// slot.
				/// </summary>
				XML_LANG
			}
		}

		/// <summary>
		/// Extra tag aliases, keyed by the upper-cased name. The map stays null until the first
		/// alias is added.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/html/css/HTML$Tag;>;")]
		private static java.util.Map TAG_MAPPING;

        /// <summary>
        /// Turns document text into a Tag in three steps: fold case, try the enum constant, then
        /// try the alias map. "Div" becomes "DIV" and returns DIV. "v:imagedata" becomes
        /// "V:IMAGEDATA", valueOf throws, and the built-in alias returns IMG. "implied" finds
        /// IMPLIED, is rejected as synthesized, and gives null unless an alias "IMPLIED" exists.
        /// The synthesized filter applies only to the constant step, so an alias that points at a
        /// synthesized tag is returned as it is.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			159,
			134,
			130,
			100,
			131,
			141,
			104,
			105,
			223,
			2,
			3,
			163,
			136,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Tag getTag(string name)
		{
			// A null name yields null rather than an exception, so callers can pass a missing tag
			// name straight through.
			if (name == null)
			{
				return null;
			}

			// Locale.US keeps the case mapping independent of the machine's default locale. Under
			// a Turkish locale, for example, "li" would not upper-case to "LI" and would miss its
			// constant. The upper-cased text is also the key used in TAG_MAPPING, so both lookups
			// share one normal form.
			string text = java.lang.String.instancehelper_toUpperCase(name, Locale.US);
			// The try covers both the lookup and the flag test. A synthesized match leaves it
			// normally and goes on to the alias step, just as a failed lookup does by way of the
			// catch.
			try
			{
				// Enum valueOf throws for a name that is not a constant. That case is caught below
				// and falls through to the alias map instead of failing.
				Tag tag = Tag.valueOf(text);
				// Synthesized tags (CONTENT, IMPLIED, CSSALL) are for internal use only. Document
				// text must never resolve to them, so "content" or "implied" go on to the alias
				// map like any other unknown name.
				if (!Tag.isSynthesizedTag(tag))
				{
					return tag;
				}
			}
			catch (System.Exception ex)
			{
                // MapException returns the caught exception as a RuntimeException, or null when it
                // is not one; the test below relies on that null.
                ByteCodeHelper.MapFlags flags = ByteCodeHelper.MapFlags.None;

                // Only runtime exceptions, such as the unknown-name case, are absorbed here.
                // Anything that does not map to a RuntimeException is rethrown unchanged.
                RuntimeException ex2 = ByteCodeHelper.MapException<RuntimeException>(ex, flags);
                // For an unknown name, the exception from valueOf maps to a non-null
                // RuntimeException, so this test fails and control leaves the catch for the alias
                // step.
                if (ex2 == null)
				{
					throw;
				}
			}

			// The alias map is created lazily, so it may not exist yet. Without this check an
			// unknown name would throw instead of returning null.
			if (TAG_MAPPING != null)
			{
				// Returns null when the upper-cased text has no alias either.
				return (Tag)TAG_MAPPING.get(text);
			}

			// Reached when the text matched no usable constant and no alias map exists.
			return null;
		}

        /// <summary>
        /// Registers an alias that getTag consults only after its constant lookup. Constants win,
        /// so an alias such as "div" never takes effect, since "DIV" already matches a constant. A
        /// key equal to a synthesized name, such as "content", does take effect. The map is shared
        /// static state, so an alias added here applies to every later getTag call.
        /// </summary>
        [LineNumberTable(new byte[]
		{
			159,
			128,
			162,
			103,
			130,
			104,
			139,
			120
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void addTagMapping(string tagName, Tag tag)
		{
            // A mapping with a null name or a null tag is silently ignored, so the map never holds
            // null keys or values.
            if (tagName == null || tag == null)
			{
				return;
			}

			// The map is built on first use. Because of this, getTag has to treat a null map as
			// "no aliases".
			if (HTML.TAG_MAPPING == null)
			{
				// A java.util.HashMap, so keys are matched by String equals and hashCode on the
				// upper-cased text.
				HTML.TAG_MAPPING = new HashMap();
			}

			// Keys are stored upper-cased with Locale.US so they match the text getTag looks up.
			// For example, "V:ImageData" is stored as "V:IMAGEDATA". Adding the same name again
			// replaces the earlier tag.
			HTML.TAG_MAPPING.put(java.lang.String.instancehelper_toUpperCase(tagName, Locale.US), tag);
		}

		/// <summary>
		/// Maps document text to a constant or to null, with no alias step. "BgColor" becomes
		/// "BGCOLOR" and returns BGCOLOR. "data-x" becomes "DATA_X", matches nothing and returns
		/// null.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			123,
			66,
			150,
			127,
			3,
			162
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Attribute getAttributeKey(string name)
		{
			// This is the reverse of the constructor's name rule. Hyphens become underscores so
			// that attribute text matches constant names: "http-equiv" becomes "HTTP_EQUIV" and
			// resolves to the HTTP_EQUIV constant.
			string text = java.lang.String.instancehelper_replace(java.lang.String.instancehelper_toUpperCase(name, Locale.US), '-', '_');
			// Assigned only inside the try. The catch either rethrows or returns, so the value
			// read at the end has been set.
			Attribute result;
			try
			{
				// Unknown attribute names make valueOf throw. That is turned into a null result
				// below.
				result = Attribute.valueOf(text);
			}
			catch (System.Exception ex)
			{
                // As in getTag, the exception is mapped so it can be tested as a RuntimeException.
                // A null result means it is some other kind, and it is rethrown.
                ByteCodeHelper.MapFlags flags = ByteCodeHelper.MapFlags.None;

                RuntimeException ex2 = ByteCodeHelper.MapException<RuntimeException>(ex, flags);
                if (ex2 == null)
				{
					throw;
				}

				// Reached only for runtime exceptions, such as an unknown name. Callers get null
				// and can represent the name with UnknownAttribute.
				return null;
			}
			// Returns the shared constant instance, so callers can compare results with == or use
			// them as map keys.
			return result;
		}

		/// <summary>
		/// Public parameterless constructor. HTML declares no instance fields of its own, and
		/// UnknownAttribute reaches this constructor through its base() call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
		public HTML()
			: base()
		{
		}

		/// <summary>
		/// Runs before the first use of any static member of HTML, so the built-in alias is in
		/// place before any outside call to getTag or addTagMapping. Reading Tag.tagImg runs Tag's
		/// static constructor first, so the alias is stored against a fully built constant.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			199,
			114
		})]
		static HTML()
		{
			// This must run before addTagMapping. Assigning null after the alias was added would
			// discard it.
			TAG_MAPPING = null;
			// The built-in alias maps this tag name onto IMG, in any case, through the same path
			// as caller-added aliases.
			addTagMapping("v:imagedata", Tag.tagImg);
		}
	}
}
