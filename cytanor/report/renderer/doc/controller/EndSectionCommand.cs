/*
 * Stateless command whose Execute calls IDocumentPainter.BeginTable. A single instance is built by
 * the static constructor and handed out through Instance or Default; the private constructor keeps
 * it the only one.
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
    public class EndSectionCommand : RenderCommand
    {
        /// <summary>
        /// Set once, in the static constructor, and returned unchanged by Default.
        /// </summary>
        internal static EndSectionCommand Instance;

        [LineNumberTable(15)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static EndSectionCommand()
        {
            Instance = new EndSectionCommand();
        }

        [LineNumberTable(new byte[] {159, 137, 66, 137})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EndSectionCommand()
        {
        }

        [LineNumberTable(new byte[] { 159, 135, 98, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal override void Execute(IDocumentPainter doc)
        {
            // This is the command's entire effect, and it keeps no data between calls, which lets
            // the one instance be shared.
            doc.BeginTable();
        }

        [LineNumberTable(37)]
        public override string toString()
        {
            // Fixed text returned when the command is printed.
            return "EndSection";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }

        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
        public static EndSectionCommand Default
        {
            [HideFromJava] get { return Instance; }
        }

        [HideFromJava]
        protected EndSectionCommand(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
