// Stand-in for javax.swing.text.StyleConstants: the standard attribute keys and their typed getters/setters.
namespace javax.swing.text
{
    public partial class StyleConstants : java.lang.Object
    {
        public const string ComponentElementName = "component";
        public const string IconElementName = "icon";
        public const int ALIGN_LEFT = 0, ALIGN_CENTER = 1, ALIGN_RIGHT = 2, ALIGN_JUSTIFIED = 3;

        public static readonly object NameAttribute = new StyleConstants("name");
        public static readonly object ResolveAttribute = new StyleConstants("resolver");
        public static readonly object ModelAttribute = new StyleConstants("model");
        public static readonly object BidiLevel = new CharacterConstants("bidiLevel");
        public static readonly object FontFamily = new FontConstants("family");
        public static readonly object Family = FontFamily;
        public static readonly object FontSize = new FontConstants("size");
        public static readonly object Size = FontSize;
        public static readonly object Bold = new FontConstants("bold");
        public static readonly object Italic = new FontConstants("italic");
        public static readonly object Underline = new CharacterConstants("underline");
        public static readonly object StrikeThrough = new CharacterConstants("strikethrough");
        public static readonly object Superscript = new CharacterConstants("superscript");
        public static readonly object Subscript = new CharacterConstants("subscript");
        public static readonly object Foreground = new ColorConstants("foreground");
        public static readonly object Background = new ColorConstants("background");
        public static readonly object ComponentAttribute = new CharacterConstants("component");
        public static readonly object IconAttribute = new CharacterConstants("icon");
        public static readonly object ComposedTextAttribute = new StyleConstants("composed text");
        public static readonly object FirstLineIndent = new ParagraphConstants("FirstLineIndent");
        public static readonly object LeftIndent = new ParagraphConstants("LeftIndent");
        public static readonly object RightIndent = new ParagraphConstants("RightIndent");
        public static readonly object LineSpacing = new ParagraphConstants("LineSpacing");
        public static readonly object SpaceAbove = new ParagraphConstants("SpaceAbove");
        public static readonly object SpaceBelow = new ParagraphConstants("SpaceBelow");
        public static readonly object Alignment = new ParagraphConstants("Alignment");
        public static readonly object TabSet = new ParagraphConstants("TabSet");
        public static readonly object Orientation = new ParagraphConstants("Orientation");

        private readonly string representation;
        private StyleConstants(string representation) { this.representation = representation; }
        public override string toString() => representation;

        /// <summary>
        /// The typed getters fall back to their default when the stored value has another type, so
        /// a String under FontSize gives 12. Swing casts the value and throws ClassCastException in
        /// that case.
        /// </summary>
        private static object Get(AttributeSet a, object key) => a.getAttribute(key);

        public static int getBidiLevel(AttributeSet a) => Get(a, BidiLevel) is java.lang.Integer i ? i.intValue() : 0;
        public static void setBidiLevel(MutableAttributeSet a, int o) => a.addAttribute(BidiLevel, java.lang.Integer.valueOf(o));
        public static java.awt.Component getComponent(AttributeSet a) => (java.awt.Component)Get(a, ComponentAttribute);
        /// <summary>
        /// setComponent and setIcon store the element name under NameAttribute. Swing stores it
        /// under AbstractDocument.ElementNameAttribute, so a lookup by that key finds nothing set
        /// by these two methods.
        /// </summary>
        public static void setComponent(MutableAttributeSet a, java.awt.Component c) { a.addAttribute(NameAttribute, ComponentElementName); a.addAttribute(ComponentAttribute, c); }
        public static javax.swing.Icon getIcon(AttributeSet a) => (javax.swing.Icon)Get(a, IconAttribute);
        public static void setIcon(MutableAttributeSet a, javax.swing.Icon c) { a.addAttribute(NameAttribute, IconElementName); a.addAttribute(IconAttribute, c); }
        public static string getFontFamily(AttributeSet a) => Get(a, FontFamily) as string ?? "Monospaced";
        public static void setFontFamily(MutableAttributeSet a, string fam) => a.addAttribute(FontFamily, fam);
        public static int getFontSize(AttributeSet a) => Get(a, FontSize) is java.lang.Integer i ? i.intValue() : 12;
        public static void setFontSize(MutableAttributeSet a, int s) => a.addAttribute(FontSize, java.lang.Integer.valueOf(s));
        private static bool Flag(AttributeSet a, object key) => Get(a, key) is java.lang.Boolean b && b.booleanValue();
        public static bool isBold(AttributeSet a) => Flag(a, Bold);
        public static void setBold(MutableAttributeSet a, bool b) => a.addAttribute(Bold, java.lang.Boolean.valueOf(b));
        public static bool isItalic(AttributeSet a) => Flag(a, Italic);
        public static void setItalic(MutableAttributeSet a, bool b) => a.addAttribute(Italic, java.lang.Boolean.valueOf(b));
        public static bool isUnderline(AttributeSet a) => Flag(a, Underline);
        public static void setUnderline(MutableAttributeSet a, bool b) => a.addAttribute(Underline, java.lang.Boolean.valueOf(b));
        public static bool isStrikeThrough(AttributeSet a) => Flag(a, StrikeThrough);
        public static void setStrikeThrough(MutableAttributeSet a, bool b) => a.addAttribute(StrikeThrough, java.lang.Boolean.valueOf(b));
        public static bool isSuperscript(AttributeSet a) => Flag(a, Superscript);
        public static void setSuperscript(MutableAttributeSet a, bool b) => a.addAttribute(Superscript, java.lang.Boolean.valueOf(b));
        public static bool isSubscript(AttributeSet a) => Flag(a, Subscript);
        public static void setSubscript(MutableAttributeSet a, bool b) => a.addAttribute(Subscript, java.lang.Boolean.valueOf(b));
        public static java.awt.Color getForeground(AttributeSet a) => Get(a, Foreground) as java.awt.Color ?? java.awt.Color.black;
        public static void setForeground(MutableAttributeSet a, java.awt.Color fg) => a.addAttribute(Foreground, fg);
        public static java.awt.Color getBackground(AttributeSet a) => Get(a, Background) as java.awt.Color ?? java.awt.Color.black;
        public static void setBackground(MutableAttributeSet a, java.awt.Color bg) => a.addAttribute(Background, bg);
        private static float Float(AttributeSet a, object key) => Get(a, key) is java.lang.Float f ? f.floatValue() : 0f;
        public static float getFirstLineIndent(AttributeSet a) => Float(a, FirstLineIndent);
        public static void setFirstLineIndent(MutableAttributeSet a, float i) => a.addAttribute(FirstLineIndent, java.lang.Float.valueOf(i));
        public static float getRightIndent(AttributeSet a) => Float(a, RightIndent);
        public static void setRightIndent(MutableAttributeSet a, float i) => a.addAttribute(RightIndent, java.lang.Float.valueOf(i));
        public static float getLeftIndent(AttributeSet a) => Float(a, LeftIndent);
        public static void setLeftIndent(MutableAttributeSet a, float i) => a.addAttribute(LeftIndent, java.lang.Float.valueOf(i));
        public static float getLineSpacing(AttributeSet a) => Float(a, LineSpacing);
        public static void setLineSpacing(MutableAttributeSet a, float i) => a.addAttribute(LineSpacing, java.lang.Float.valueOf(i));
        public static float getSpaceAbove(AttributeSet a) => Float(a, SpaceAbove);
        public static void setSpaceAbove(MutableAttributeSet a, float i) => a.addAttribute(SpaceAbove, java.lang.Float.valueOf(i));
        public static float getSpaceBelow(AttributeSet a) => Float(a, SpaceBelow);
        public static void setSpaceBelow(MutableAttributeSet a, float i) => a.addAttribute(SpaceBelow, java.lang.Float.valueOf(i));
        public static int getAlignment(AttributeSet a) => Get(a, Alignment) is java.lang.Integer i ? i.intValue() : ALIGN_LEFT;
        public static void setAlignment(MutableAttributeSet a, int align) => a.addAttribute(Alignment, java.lang.Integer.valueOf(align));
        public static TabSet getTabSet(AttributeSet a) => Get(a, TabSet) as TabSet;
        public static void setTabSet(MutableAttributeSet a, TabSet tabs) => a.addAttribute(TabSet, tabs);

        public partial class CharacterConstants : StyleConstants, AttributeSet.CharacterAttribute
        {
            internal CharacterConstants(string r) : base(r) { }
            public static readonly object Underline = StyleConstants.Underline, StrikeThrough = StyleConstants.StrikeThrough,
                Superscript = StyleConstants.Superscript, Subscript = StyleConstants.Subscript, Family = StyleConstants.Family,
                Size = StyleConstants.Size, Bold = StyleConstants.Bold, Italic = StyleConstants.Italic,
                Foreground = StyleConstants.Foreground, Background = StyleConstants.Background;
        }

        public partial class FontConstants : StyleConstants, AttributeSet.FontAttribute, AttributeSet.CharacterAttribute
        {
            internal FontConstants(string r) : base(r) { }
            public static readonly object Family = StyleConstants.Family, Size = StyleConstants.Size, Bold = StyleConstants.Bold, Italic = StyleConstants.Italic;
        }

        public partial class ColorConstants : StyleConstants, AttributeSet.ColorAttribute, AttributeSet.CharacterAttribute
        {
            internal ColorConstants(string r) : base(r) { }
            public static readonly object Foreground = StyleConstants.Foreground, Background = StyleConstants.Background;
        }

        public partial class ParagraphConstants : StyleConstants, AttributeSet.ParagraphAttribute
        {
            internal ParagraphConstants(string r) : base(r) { }
            public static readonly object FirstLineIndent = StyleConstants.FirstLineIndent, LeftIndent = StyleConstants.LeftIndent,
                RightIndent = StyleConstants.RightIndent, LineSpacing = StyleConstants.LineSpacing, SpaceAbove = StyleConstants.SpaceAbove,
                SpaceBelow = StyleConstants.SpaceBelow, Alignment = StyleConstants.Alignment, TabSet = StyleConstants.TabSet, Orientation = StyleConstants.Orientation;
        }
    }

    public partial class TabStop : java.lang.Object, java.io.Serializable.__Interface
    {
        public const int ALIGN_LEFT = 0, ALIGN_RIGHT = 1, ALIGN_CENTER = 2, ALIGN_DECIMAL = 4, ALIGN_BAR = 5;
        public const int LEAD_NONE = 0, LEAD_DOTS = 1, LEAD_HYPHENS = 2, LEAD_UNDERLINE = 3, LEAD_THICKLINE = 4, LEAD_EQUALS = 5;
        private readonly int alignment, leader;
        private readonly float position;
        public TabStop(float pos) : this(pos, ALIGN_LEFT, LEAD_NONE) { }
        public TabStop(float pos, int align, int leader) { alignment = align; this.leader = leader; position = pos; }
        public virtual float getPosition() => position;
        public virtual int getAlignment() => alignment;
        public virtual int getLeader() => leader;
        public override bool equals(object o) => o is TabStop t && t.alignment == alignment && t.leader == leader && t.position == position;
        /// <summary>
        /// Swing hashes with Math.round of the position as an int. MathF.Round rounds halves to
        /// even and hashes the float, so hash values differ from Swing's.
        /// </summary>
        public override int hashCode() => alignment ^ leader ^ global::System.MathF.Round(position).GetHashCode();
        /// <summary>
        /// Swing's TabStop.toString also puts the alignment in front, such as "right ", and adds a
        /// note when a leader is set. This stub gives only the position.
        /// </summary>
        public override string toString() => "tab @" + position;
    }

    public partial class TabSet : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly TabStop[] tabs;
        /// <summary>
        /// Sorts the copy by position, which Swing's TabSet does not do; Swing keeps the array in
        /// the order given.
        /// </summary>
        public TabSet(TabStop[] tabs) { this.tabs = tabs == null ? new TabStop[0] : (TabStop[])tabs.Clone(); global::System.Array.Sort(this.tabs, (a, b) => a.getPosition().CompareTo(b.getPosition())); }
        public virtual int getTabCount() => tabs.Length;
        public virtual TabStop getTab(int index) => tabs[index];
        public virtual TabStop getTabAfter(float location) { int i = getTabIndexAfter(location); return i == -1 ? null : tabs[i]; }
        public virtual int getTabIndex(TabStop tab) => global::System.Array.IndexOf(tabs, tab);
        /// <summary>
        /// Only a tab strictly after the location counts. With tabs at 72 and 144 and a location of
        /// 72, this returns 1, where Swing returns 0 because it takes the first tab at or after the
        /// location.
        /// </summary>
        public virtual int getTabIndexAfter(float location) { for (int i = 0; i < tabs.Length; i++) if (tabs[i].getPosition() > location) return i; return -1; }
        public override bool equals(object o) => o is TabSet t && global::System.Linq.Enumerable.SequenceEqual(tabs, t.tabs);
        public override int hashCode() { int h = 0; foreach (var t in tabs) h = h * 31 + t.hashCode(); return h; }
        public override string toString() => "[ " + string.Join(" - ", global::System.Linq.Enumerable.Select(tabs, t => t.toString())) + " ]";
    }
}
