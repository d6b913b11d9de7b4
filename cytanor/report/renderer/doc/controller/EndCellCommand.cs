/*
 * Stateless command whose Execute makes a single call to ITableRenderer.BeginBlock. The static
 * constructor builds one shared instance, and the private constructor blocks any other creation,
 * so all callers get that object through Instance or Default.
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
    public class EndCellCommand : RenderCommandBase
    {
        /// <summary>
        /// Assigned once, in the static constructor, before any other static member of the class
        /// can be reached.
        /// </summary>
        internal static EndCellCommand Instance;

        [LineNumberTable(15)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static EndCellCommand()
        {
            Instance = new EndCellCommand();
        }

        [LineNumberTable(new byte[] { 159, 137, 66, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EndCellCommand()
        {
        }

        [LineNumberTable(new byte[] {159, 135, 66, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute(
            [DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})]
            ITableRenderer renderer)
        {
            // The renderer call is the command's only effect, and no per-instance data is
            // involved, which is why one instance can serve every use.
            renderer.BeginBlock();
        }

        [LineNumberTable(36)]
        public override string toString()
        {
            // Fixed label returned whenever the command is converted to text.
            return "EndCell";
        }

        /// <summary>
        /// The body is empty, but calling any static member runs the static constructor first if it
        /// has not yet run, so Instance is set once this returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }

        [Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static)]
        public static EndCellCommand Default
        {
            [HideFromJava] get { return Instance; }
        }

        [HideFromJava]
        protected EndCellCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
