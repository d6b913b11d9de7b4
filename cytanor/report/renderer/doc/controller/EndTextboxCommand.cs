/*
 * Stateless command whose Execute calls IDocumentPainter.BeginCell. The static constructor creates
 * the one instance, the private constructor prevents more, and Instance and Default both return
 * that shared object.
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
    public class EndTextboxCommand : RenderCommand
    {
        /// <summary>
        /// Assigned only by the static constructor, which runs before any other static member is
        /// used.
        /// </summary>
        internal static EndTextboxCommand Instance;

        [LineNumberTable(15)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static EndTextboxCommand()
        {
            Instance = new EndTextboxCommand();
        }

        [LineNumberTable(new byte[] {159, 137, 66, 137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EndTextboxCommand()
        {
        }

        [LineNumberTable(new byte[] {159, 135, 98, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute(IDocumentPainter painter)
        {
            // The command keeps no per-instance data, so every use through the shared instance
            // makes the same single call.
            painter.BeginCell();
        }

        [LineNumberTable(37)]
        public override string toString()
        {
            // Fixed label returned on conversion to text.
            return "EndTextbox";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }

        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
        public static EndTextboxCommand Default
        {
            [HideFromJava] get { return Instance; }
        }

        [HideFromJava]
        protected EndTextboxCommand(SerializationInfo serializationInfo, StreamingContext
            streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}
