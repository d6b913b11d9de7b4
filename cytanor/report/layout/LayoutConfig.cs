/*
 * Holds layout settings as plain fields with no behaviour beyond construction: a default font size
 * of 240, font family and name, start and end border containers, a wrap flag, a line index,
 * spacing and indent. The fields are internal, so code in the same assembly reads and sets them
 * directly.
 */
namespace cytanor.report.layout
{
    using global::ikvm.runtime;
    using global::java.lang;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class LayoutConfig : Object
    {
        
        
        
        internal int defaultFontSize = 240;
        internal string fontFamily;
        internal RtfContainer startBorder;
        internal RtfContainer endBorder;
        internal bool wrapText;
        internal string fontName;
        internal int lineIndex;
        
        internal int spacing;
        internal int indent;

        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 233, 75, 236, 69 })]
        public LayoutConfig()
        {
            LayoutConfig config = this;
            config.wrapText = false;
        }
    }
}
