// Stand-in for the JDK-internal sun.swing.text.html namespace, which some product files import: the frame-document marker it holds.
namespace sun.swing.text.html
{
    public partial class FrameEditorPaneTag : java.lang.Object
    {
        public static readonly object KEY = new FrameEditorPaneTag();
        private FrameEditorPaneTag() { }
        public override string toString() => "FrameEditorPaneTag";
    }
}
