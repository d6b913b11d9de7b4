/*
 * Command that draws a single run of text. The constructor stores the string, its FontLayout and
 * an integer offset, and Visit passes the three unchanged to ITextLayoutWriter.DrawTextLine. A
 * GetPageInfo method, hidden from Java, exposes the base class page info typed as java.lang.Enum.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using cytanor.font.layout;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class TextRunCommand : RenderCommand2
    {
        /// <summary>
        /// The text to draw, set once in the constructor.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string value;

        /// <summary>
        /// The font layout used when the text is drawn.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FontLayout layout;

        /// <summary>
        /// Integer passed as the third argument to DrawTextLine.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int offset;

        [LineNumberTable(new byte[]
        {
            159, 136, 130, 105, 104, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextRunCommand(string str, FontLayout layoutResultProvider, int offset)
        {
            value = str;
            layout = layoutResultProvider;
            this.offset = offset;
        }


        [LineNumberTable(new byte[]
        {
            159, 133, 66, 123 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal override void Visit(ITextLayoutWriter writer)
        {
            // The stored values go to the writer in constructor order, so a command built as (s,
            // l, 3) produces DrawTextLine(s, l, 3).
            writer.DrawTextLine(value, layout, offset);
        }

        [HideFromJava]
        protected TextRunCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        /// <summary>
        /// Because this is declared new, it hides the inherited member instead of overriding it. A
        /// call through a base-typed reference still reaches the base method, while a call on a
        /// TextRunCommand reference gets this java.lang.Enum-typed version.
        /// </summary>
        [HideFromJava]
        [NameSig("\u003caccessstub\u003e0|EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
        public new global::java.lang.Enum GetPageInfo()
        {
            return base.GetPageInfo();
        }
    }
}
