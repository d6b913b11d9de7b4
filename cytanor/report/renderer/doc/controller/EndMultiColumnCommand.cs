/*
 * Internal stateless command whose Accept calls IDocumentPageRenderer.BeginPage. The static
 * constructor creates one shared Instance, and the private constructor prevents others. Unlike the
 * similar commands, it has no Default property.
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
    internal class EndMultiColumnCommand : ActionBase
    {
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static EndMultiColumnCommand Instance;

        [LineNumberTable(15)]
        static EndMultiColumnCommand()
        {
            // Runs before the first access to any static member, so Instance is never observed
            // unset from outside the class.
            Instance = new EndMultiColumnCommand();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 66, 137 })]
        private EndMultiColumnCommand()
        {
        }

        [LineNumberTable(new byte[] { 159, 135, 98, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal override void Accept(IDocumentPageRenderer renderer)
        {
            // One renderer call with no stored data, so the shared instance can be reused.
            renderer.BeginPage();
        }

        [LineNumberTable(37)]
        public override string toString()
        {
            return "EndMultiColumn";
        }

        /// <summary>
        /// Calling this empty method forces the static constructor to run, which creates Instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }

        [HideFromJava]
        protected EndMultiColumnCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
