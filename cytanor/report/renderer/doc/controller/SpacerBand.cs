/*
 * Render command that ends the painter's current row and does nothing else. One shared instance is
 * created by the static constructor, and outside code cannot call the parameterless constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    internal class SpacerBand : cytanor.report.renderer.doc.controller.RenderCommand
    {
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static cytanor.report.renderer.doc.controller.SpacerBand Instance;
    
        [LineNumberTable(new byte[]
            {159, 137, 66, 137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SpacerBand()
        {
        }
    
        [LineNumberTable(new byte[]
            {159, 135, 98, 105})]
        [Throws(new string[]{"cytanor.report.ReportException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Execute(IDocumentPainter painter)
        {
            // Only ends the row; it writes no content.
            painter.EndRow();
        }
    
        [LineNumberTable(15)]
        static SpacerBand()
        {
            Instance = new SpacerBand();
        }
    
        [HideFromJava]
        protected SpacerBand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
