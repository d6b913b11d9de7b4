/*
 * Records one rectangular block to draw and replays it later. It stores the block's position,
 * size, adornment, style, insets, two integer options, link target and tooltip, and Execute passes
 * every stored value to the table renderer's DrawBlock. All values are fixed at construction
 * except the style, which SetFormat may replace while the command waits. The style drawn is
 * therefore whatever is set when Execute runs.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using java.awt;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class BoxCommand : RenderCommandBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int width;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int height;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Adornment adornment;
        /// <summary>
        /// Unlike the other fields this one is not final, so SetFormat can swap the style after the
        /// command is queued; the swap has to happen before Execute to have any effect.
        /// </summary>
        private BoxStyle format;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int option1;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int option2;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string url;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string toolTip;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int y;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int x;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Insets insets;

        /// <summary>
        /// Returns the adornment given at construction, not any enclosing command.
        /// </summary>
        [LineNumberTable(93)]
        internal virtual Adornment GetParent()
        {
            return adornment;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 130, 98, 105, 104, 104, 104, 105, 105, 105, 
        105, 105, 105, 105, 105 })]
        public BoxCommand(int x, int y, int width, int height, Adornment adornment, BoxStyle format, Insets insets, int option1, int option2, string url, string toolTip) : base()
        {
          this.x = x;
          this.y = y;
          this.width = width;
          this.height = height;
          this.adornment = adornment;
          this.format = format;
          this.option1 = option1;
          this.option2 = option2;
          this.insets = insets;
          this.url = url;
          this.toolTip = toolTip;
        }

        [LineNumberTable(76)]
        internal virtual BoxStyle GetFormat()
        {
            return format;
        }

        [LineNumberTable(new byte[] { 159, 125, 66, 104 })]
        internal virtual void SetFormat(BoxStyle format)
        {
            this.format = format;
        }

        /// <summary>
        /// Passes the fields to DrawBlock in the order x, y, width, height, adornment, format,
        /// insets, option1, option2, url, toolTip; a ReportException from the renderer propagates
        /// to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 121, 66, 159, 44 })]
        internal override void Execute([DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] ITableRenderer renderer) /*throws ReportException*/
        {
            renderer.DrawBlock(x, y, width, height, adornment, format, insets, option1, option2, url, toolTip);
        }

        [HideFromJava]
        protected BoxCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
