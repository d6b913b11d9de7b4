/*
 * Records one formatted text box draw and replays it through IDocumentPainter.DrawFormattedText.
 * The recorded values are the position, size, grow flag, style, two integer flag sets, link URL
 * and target, and a final option flag. Position and size can be changed through setters after
 * construction, so a caller can move or resize a recorded box before it runs. The copy constructor
 * creates an independent command whose geometry can change without touching the original, though
 * both keep a reference to the same style object.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class StartTextbox : global::cytanor.report.renderer.doc.controller.RenderCommand
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 125, 161, 71, 105, 104, 104, 104, 105, 104, 105, 105, 
            105, 105, 105, 104})]
        public StartTextbox(int x, int y, int width, int height, bool canGrow, global::cytanor.report.renderer.doc.BoxStyle style, int textFlags, int layoutFlags, string url, string linkTarget, bool option) : base()
        {
            // Each boolean is turned into 0 or 1 and compared back to 0, so the stored value
            // always equals the argument.
            int canGrowValue = canGrow ? 1 : 0;
            int optionValue = option ? 1 : 0;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.canGrow = canGrowValue != 0;
            this.style = style;
            this.textFlags = textFlags;
            this.layoutFlags = layoutFlags;
            this.url = url;
            this.linkTarget = linkTarget;
            this.option = optionValue != 0;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 118, 162, 127, 44})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute(global::cytanor.report.renderer.doc.IDocumentPainter painter)
        {
            // Reads the current position and size, so any setter call made before this point
            // changes where the box is drawn.
            painter.DrawFormattedText(x, y, width, height, canGrow, style, textFlags, layoutFlags, url, linkTarget, option);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 120, 162, 127, 44})]
        public StartTextbox(global::cytanor.report.renderer.doc.controller.StartTextbox other) : this(other.x, other.y, other.width, other.height, other.canGrow, other.style, other.textFlags, other.layoutFlags, other.url, other.linkTarget, other.option)
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(211)]
        public override string toString()
        {
            // Prints only the geometry, for example "StartTextbox[x:10|y:20|width:100|height:15]".
            return new global::java.lang.StringBuilder().append("StartTextbox[x:").append(x).append("|y:").append(y).append("|width:").append(width).append("|height:").append(height).append("]").toString();
        }
        
        [global::IKVM.Attributes.LineNumberTable(155)]
        public virtual int getX()
        {
            return x;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 102, 162, 104})]
        public virtual void setX(int x)
        {
            this.x = x;
        }
        
        [global::IKVM.Attributes.LineNumberTable(107)]
        public virtual int getY()
        {
            return y;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 114, 162, 104})]
        public virtual void setY(int y)
        {
            this.y = y;
        }
        
        [global::IKVM.Attributes.LineNumberTable(123)]
        public virtual int getWidth()
        {
            return width;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 110, 162, 104})]
        public virtual void setWidth(int width)
        {
            this.width = width;
        }
        
        [global::IKVM.Attributes.LineNumberTable(139)]
        public virtual int getHeight()
        {
            return height;
        }
        
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 106, 162, 104})]
        public virtual void setHeight(int height)
        {
            this.height = height;
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected StartTextbox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        private int y;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private bool canGrow;
        
        private cytanor.report.renderer.doc.BoxStyle style;
        
        private int width;
        
        private int height;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private int textFlags;
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private int layoutFlags;
        
        private int x;
        
        private string url;
        
        private string linkTarget;
        
        /// <summary>
        /// Set in the constructor only and sent to the painter as the last argument of
        /// DrawFormattedText.
        /// </summary>
        private bool option;
    }
}
