// Stand-in for javax.swing.text.html.HTML: the HTML tag and attribute constants with their block/flow properties, and lookups by name.
using global::System.Collections.Generic;

namespace javax.swing.text.html
{
    public partial class HTML : java.lang.Object
    {
        public const string NULL_ATTRIBUTE_VALUE = "#DEFAULT";
        private static Dictionary<string, Tag> tagHashtable;
        private static Dictionary<string, Attribute> attHashtable;

        public partial class Tag : java.lang.Object
        {
            private readonly string name;
            private readonly bool blockTag, breakTag, unknown;

            public Tag() { }
            protected Tag(string id) : this(id, false, false) { }
            protected Tag(string id, bool causesBreak, bool isBlock) { name = id; breakTag = causesBreak; blockTag = isBlock; }
            internal Tag(string id, bool causesBreak, bool isBlock, bool unknown) : this(id, causesBreak, isBlock) { this.unknown = unknown; }
            public virtual bool isBlock() => blockTag;
            public virtual bool breaksFlow() => breakTag;
            public virtual bool isPreformatted() => this == PRE || this == TEXTAREA;
            internal bool IsUnknown => unknown;
            public override string toString() => name;

            public static readonly Tag A = new Tag("a"), ADDRESS = new Tag("address"), APPLET = new Tag("applet"), AREA = new Tag("area"),
                B = new Tag("b"), BASE = new Tag("base"), BASEFONT = new Tag("basefont"), BIG = new Tag("big"), BLOCKQUOTE = new Tag("blockquote", true, true),
                BODY = new Tag("body", true, true), BR = new Tag("br", true, false), CAPTION = new Tag("caption"), CENTER = new Tag("center", true, false),
                CITE = new Tag("cite"), CODE = new Tag("code"), DD = new Tag("dd", true, true), DFN = new Tag("dfn"), DIR = new Tag("dir", true, true),
                DIV = new Tag("div", true, true), DL = new Tag("dl", true, true), DT = new Tag("dt", true, true), EM = new Tag("em"), FONT = new Tag("font"),
                FORM = new Tag("form", true, false), FRAME = new Tag("frame"), FRAMESET = new Tag("frameset"), H1 = new Tag("h1", true, true),
                H2 = new Tag("h2", true, true), H3 = new Tag("h3", true, true), H4 = new Tag("h4", true, true), H5 = new Tag("h5", true, true),
                H6 = new Tag("h6", true, true), HEAD = new Tag("head", true, true), HR = new Tag("hr", true, false), HTML = new Tag("html", true, false),
                I = new Tag("i"), IMG = new Tag("img"), INPUT = new Tag("input"), ISINDEX = new Tag("isindex", true, false), KBD = new Tag("kbd"),
                LI = new Tag("li", true, true), LINK = new Tag("link"), MAP = new Tag("map"), MENU = new Tag("menu", true, true), META = new Tag("meta"),
                NOBR = new Tag("nobr"), NOFRAMES = new Tag("noframes", true, true), OBJECT = new Tag("object"), OL = new Tag("ol", true, true),
                OPTION = new Tag("option"), P = new Tag("p", true, true), PARAM = new Tag("param"), PRE = new Tag("pre", true, true),
                SAMP = new Tag("samp"), SCRIPT = new Tag("script"), SELECT = new Tag("select"), SMALL = new Tag("small"), SPAN = new Tag("span"),
                STRIKE = new Tag("strike"), S = new Tag("s"), STRONG = new Tag("strong"), STYLE = new Tag("style"), SUB = new Tag("sub"), SUP = new Tag("sup"),
                TABLE = new Tag("table", false, true), TD = new Tag("td", true, true), TEXTAREA = new Tag("textarea"), TH = new Tag("th", true, true),
                TITLE = new Tag("title", true, true), TR = new Tag("tr", false, true), TT = new Tag("tt"), U = new Tag("u"), UL = new Tag("ul", true, true),
                VAR = new Tag("var"), IMPLIED = new Tag("p-implied"), CONTENT = new Tag("content"), COMMENT = new Tag("comment");
            internal static readonly Tag[] allTags =
            {
                A, ADDRESS, APPLET, AREA, B, BASE, BASEFONT, BIG, BLOCKQUOTE, BODY, BR, CAPTION, CENTER, CITE, CODE, DD, DFN, DIR, DIV, DL, DT, EM, FONT, FORM,
                FRAME, FRAMESET, H1, H2, H3, H4, H5, H6, HEAD, HR, HTML, I, IMG, INPUT, ISINDEX, KBD, LI, LINK, MAP, MENU, META, NOBR, NOFRAMES, OBJECT, OL,
                OPTION, P, PARAM, PRE, SAMP, SCRIPT, SELECT, SMALL, SPAN, STRIKE, S, STRONG, STYLE, SUB, SUP, TABLE, TD, TEXTAREA, TH, TITLE, TR, TT, U, UL, VAR
            };
        }

        public partial class UnknownTag : Tag, java.io.Serializable.__Interface
        {
            public UnknownTag(string id) : base(id, false, false, true) { }
            public override int hashCode() => toString().GetHashCode();
            public override bool equals(object obj) => obj is UnknownTag u && toString() == u.toString();
        }

        public sealed partial class Attribute : java.lang.Object
        {
            private readonly string name;
            internal Attribute(string id) { name = id; }
            public override string toString() => name;

            public static readonly Attribute SIZE = new("size"), COLOR = new("color"), CLEAR = new("clear"), BACKGROUND = new("background"), BGCOLOR = new("bgcolor"),
                TEXT = new("text"), LINK = new("link"), VLINK = new("vlink"), ALINK = new("alink"), WIDTH = new("width"), HEIGHT = new("height"), ALIGN = new("align"),
                NAME = new("name"), HREF = new("href"), REL = new("rel"), REV = new("rev"), TITLE = new("title"), TARGET = new("target"), SHAPE = new("shape"),
                COORDS = new("coords"), ISMAP = new("ismap"), NOHREF = new("nohref"), ALT = new("alt"), ID = new("id"), SRC = new("src"), HSPACE = new("hspace"),
                VSPACE = new("vspace"), USEMAP = new("usemap"), LOWSRC = new("lowsrc"), CODEBASE = new("codebase"), CODE = new("code"), ARCHIVE = new("archive"),
                VALUE = new("value"), VALUETYPE = new("valuetype"), TYPE = new("type"), CLASS = new("class"), STYLE = new("style"), LANG = new("lang"), FACE = new("face"),
                DIR = new("dir"), DECLARE = new("declare"), CLASSID = new("classid"), DATA = new("data"), CODETYPE = new("codetype"), STANDBY = new("standby"),
                BORDER = new("border"), NOSHADE = new("noshade"), COMPACT = new("compact"), START = new("start"), ACTION = new("action"), METHOD = new("method"),
                ENCTYPE = new("enctype"), CHECKED = new("checked"), MAXLENGTH = new("maxlength"), MULTIPLE = new("multiple"), SELECTED = new("selected"),
                ROWS = new("rows"), COLS = new("cols"), DUMMY = new("dummy"), CELLSPACING = new("cellspacing"), CELLPADDING = new("cellpadding"), VALIGN = new("valign"),
                HALIGN = new("halign"), NOWRAP = new("nowrap"), ROWSPAN = new("rowspan"), COLSPAN = new("colspan"), PROMPT = new("prompt"), HTTPEQUIV = new("http-equiv"),
                CONTENT = new("content"), LANGUAGE = new("language"), VERSION = new("version"), N = new("n"), FRAMEBORDER = new("frameborder"),
                MARGINWIDTH = new("marginwidth"), MARGINHEIGHT = new("marginheight"), SCROLLING = new("scrolling"), NORESIZE = new("noresize"), ENDTAG = new("endtag"),
                COMMENT = new("comment");
            internal static readonly Attribute MEDIA = new("media");
            internal static readonly Attribute[] allAttributes =
            {
                FACE, COMMENT, SIZE, COLOR, CLEAR, BACKGROUND, BGCOLOR, TEXT, LINK, VLINK, ALINK, WIDTH, HEIGHT, ALIGN, NAME, HREF, REL, REV, TITLE, TARGET, SHAPE,
                COORDS, ISMAP, NOHREF, ALT, ID, SRC, HSPACE, VSPACE, USEMAP, LOWSRC, CODEBASE, CODE, ARCHIVE, VALUE, VALUETYPE, TYPE, CLASS, STYLE, LANG, DIR,
                DECLARE, CLASSID, DATA, CODETYPE, STANDBY, BORDER, NOSHADE, COMPACT, START, ACTION, METHOD, ENCTYPE, CHECKED, MAXLENGTH, MULTIPLE, SELECTED, ROWS,
                COLS, DUMMY, CELLSPACING, CELLPADDING, VALIGN, HALIGN, NOWRAP, ROWSPAN, COLSPAN, PROMPT, HTTPEQUIV, CONTENT, LANGUAGE, VERSION, N, FRAMEBORDER,
                MARGINWIDTH, MARGINHEIGHT, SCROLLING, NORESIZE, MEDIA, ENDTAG
            };
        }

        public static Tag[] getAllTags() => (Tag[])Tag.allTags.Clone();
        public static Tag getTag(string tagName)
        {
            if (tagHashtable == null)
            {
                var t = new Dictionary<string, Tag>();
                foreach (Tag tag in Tag.allTags) t[tag.toString()] = tag;
                tagHashtable = t;
            }
            return tagName != null && tagHashtable.TryGetValue(tagName, out Tag r) ? r : null;
        }
        public static Attribute[] getAllAttributeKeys() => (Attribute[])Attribute.allAttributes.Clone();
        public static Attribute getAttributeKey(string attName)
        {
            if (attHashtable == null)
            {
                var t = new Dictionary<string, Attribute>();
                foreach (Attribute a in Attribute.allAttributes) t[a.toString()] = a;
                attHashtable = t;
            }
            return attName != null && attHashtable.TryGetValue(attName, out Attribute r) ? r : null;
        }
        public static int getIntegerAttributeValue(AttributeSet attr, Attribute key, int def)
        {
            // A value is trimmed before parsing, and a value that is not a string gives def, in
            // this stub; Swing casts the value to String, so any other type throws
            // ClassCastException, and it parses the string as given, so " 5" gives def there.
            if (attr.getAttribute(key) is string istr && int.TryParse(istr.Trim(), out int v)) return v;
            return def;
        }
    }
}
