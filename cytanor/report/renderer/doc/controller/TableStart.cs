/*
 * Queued command that records a table grid's origin, column widths, row heights, style, link and
 * tooltip. On Execute it passes them unchanged to the table renderer's DrawGrid. Only y can change
 * after construction, through setY, so the grid can be moved vertically before it is drawn.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class TableStart : RenderCommandBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int x;
        private int y;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int[] colWidths;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int[] rowHeights;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private BoxStyle format;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string url;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string toolTip;

        [LineNumberTable(85)]
        public virtual int[] GetRowHeights()
        {
            return rowHeights;
        }

        [LineNumberTable(77)]
        public virtual int[] GetColWidths()
        {
            return colWidths;
        }

        [LineNumberTable(61)]
        public virtual int getX()
        {
            return x;
        }

        [LineNumberTable(69)]
        public virtual int getY()
        {
            return y;
        }

        [LineNumberTable(new byte[] { 159, 115, 130, 104 })]
        internal virtual void setY(int y)
        {
            this.y = y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 133, 130, 105, 104, 104, 104, 105, 105, 105, 
        105 })]
        public TableStart(int x, int y, int[] colWidths, int[] rowHeights, BoxStyle format, string url, string toolTip) : base()
        {
          this.x = x;
          this.y = y;
          this.colWidths = colWidths;
          this.rowHeights = rowHeights;
          this.format = format;
          this.url = url;
          this.toolTip = toolTip;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 129, 98, 127, 20 })]
        internal override void Execute([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ITableRenderer renderer) /*throws ReportException*/
        {
            // y is read when Execute runs, so the value from the last setY before that is the one
            // drawn; a ReportException from DrawGrid propagates to the caller.
            renderer.DrawGrid(x, y, colWidths, rowHeights, format, url, toolTip);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 117, 98, 127, 59, 60 })]
        public override string toString()
        {
            // The text form lists x, y and both arrays as
            // StartTable[x:..|y:..|colWidths:[..]|rowHeights:[..]]; the style, link and tooltip
            // are left out.
            return new StringBuilder().append("StartTable[x:").append(x).append("|y:").append(y).append("|colWidths:").append(Arrays.toString(colWidths)).append("|rowHeights:").append(Arrays.toString(rowHeights)).append("]").toString();
        }

        [HideFromJava]
        protected TableStart(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
