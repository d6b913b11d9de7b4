/*
 * Records one cell-drawing call as a deferred command. The constructor stores a box, a style, a
 * link address, a target and a tooltip flag. Execute later replays them into
 * IDocumentPainter.DrawCellText. toString reports only position and size, and GetStyle exposes the
 * style inside the assembly. The class is serializable through a protected constructor that passes
 * the serialization info to RenderCommand.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc.controller
{
    /// <summary>
    /// Draws a box cell at a position with a size. Position and size can be changed after
    /// construction, while style, link target and tooltip flag stay fixed.
    /// </summary>
    [Serializable]
    [SourceFile("SourceFile")]
    public class StartBox : cytanor.report.renderer.doc.controller.RenderCommand
    {
        /// <summary>
        /// Vertical position; getY returns it and Execute passes it as the y argument.
        /// </summary>
        private int bandY;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private cytanor.report.renderer.doc.BoxStyle boxStyle;
    
        /// <summary>
        /// Width and height are mutable so that layout can resize the box before Execute draws it.
        /// </summary>
        private int width;
    
        private int height;
    
        /// <summary>
        /// Horizontal position; getX returns it and Execute passes it as the x argument.
        /// </summary>
        private int boxX;
    
        /// <summary>
        /// Passed to DrawCellText as the first string; target follows as the second.
        /// </summary>
        private string url;
    
        private string target;
    
        /// <summary>
        /// Passed to DrawCellText as its final flag, and no setter exists for it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool tooltip;
    
        [LineNumberTable(99)]
        public virtual int getHeight()
        {
            return height;
        }
    
        [LineNumberTable(83)]
        public virtual int getWidth()
        {
            return width;
        }
    
        [LineNumberTable(115)]
        public virtual int getX()
        {
            return boxX;
        }
    
        [LineNumberTable(67)]
        public virtual int getY()
        {
            return bandY;
        }
    
        [LineNumberTable(new byte[]
            {159, 116, 162, 104})]
        public virtual void setHeight(int height)
        {
            this.height = height;
        }
    
        [LineNumberTable(new byte[]
            {159, 120, 162, 104})]
        public virtual void setWidth(int width)
        {
            this.width = width;
        }
    
        [LineNumberTable(new byte[]
            {159, 112, 162, 104})]
        public virtual void setX(int x)
        {
            boxX = x;
        }
    
        [LineNumberTable(new byte[]
            {159, 124, 162, 104})]
        public virtual void setY(int y)
        {
            bandY = y;
        }
    
        [LineNumberTable(new byte[]
            {159, 132, 161, 68, 105, 104, 104, 104, 105, 105, 105, 105, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartBox(int x, int y, int width, int height, cytanor.report.renderer.doc.BoxStyle boxStyle, string url, string target, bool tooltip)
        {
            // Arguments are stored exactly as given, with no range check, so zero or negative
            // sizes reach the painter unchanged.
            boxX = x;
            bandY = y;
            this.width = width;
            this.height = height;
            this.boxStyle = boxStyle;
            this.url = url;
            this.target = target;
            this.tooltip = tooltip;
        }
    
        [Throws(new string[]{"cytanor.report.ReportException"})]
        [LineNumberTable(new byte[]
            {159, 128, 162, 127, 26})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Execute(IDocumentPainter painter)
        {
            // Hands the current position and size to the painter, so setter calls made before this
            // point take effect.
            painter.DrawCellText(boxX, bandY, width, height, boxStyle, url, target, tooltip);
        }
    
        /// <summary>
        /// Lets code in the same assembly read the style that Execute will pass to the painter.
        /// </summary>
        [LineNumberTable(131)]
        internal virtual cytanor.report.renderer.doc.BoxStyle GetStyle()
        {
            return boxStyle;
        }
    
        [LineNumberTable(139)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // For x 10, y 20, width 100 and height 30 this yields
            // StartBox[x:10|y:20|width:100|height:30]. The style, link and tooltip are left out.
            return new java.lang.StringBuilder().append("StartBox[x:").append(boxX).append("|y:").append(bandY).append("|width:").append(width).append("|height:").append(height).append("]").toString();
        }
    
        /// <summary>
        /// The body assigns none of this class's fields itself and relies on the base constructor
        /// for restoration.
        /// </summary>
        [HideFromJava]
        protected StartBox(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
