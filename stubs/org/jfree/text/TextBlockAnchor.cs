// Stand-in for JCommon's text anchors (org.jfree.text).
namespace org.jfree.text
{
    [global::System.Serializable]
    public sealed partial class TextBlockAnchor : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly TextBlockAnchor
            TOP_LEFT = new("TextBlockAnchor.TOP_LEFT"),
            TOP_CENTER = new("TextBlockAnchor.TOP_CENTER"),
            TOP_RIGHT = new("TextBlockAnchor.TOP_RIGHT"),
            CENTER_LEFT = new("TextBlockAnchor.CENTER_LEFT"),
            CENTER = new("TextBlockAnchor.CENTER"),
            CENTER_RIGHT = new("TextBlockAnchor.CENTER_RIGHT"),
            BOTTOM_LEFT = new("TextBlockAnchor.BOTTOM_LEFT"),
            BOTTOM_CENTER = new("TextBlockAnchor.BOTTOM_CENTER"),
            BOTTOM_RIGHT = new("TextBlockAnchor.BOTTOM_RIGHT");
        private readonly string name;
        private TextBlockAnchor(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is TextBlockAnchor x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
}
