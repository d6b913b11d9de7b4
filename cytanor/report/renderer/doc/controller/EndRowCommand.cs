/*
 * Command whose Accept calls IDocumentPageRenderer.EndPage. It holds no fields, and its public
 * constructor lets callers create separate instances rather than share one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class EndRowCommand : ActionBase
    {
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EndRowCommand()
        {
        }

        [LineNumberTable(new byte[] {159, 138, 98, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Accept(IDocumentPageRenderer renderer)
        {
            // The only effect of the command; it reads no state of its own.
            renderer.EndPage();
        }

        [HideFromJava]
        protected EndRowCommand(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
