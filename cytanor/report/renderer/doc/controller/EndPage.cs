/*
 * A stateless singleton RenderItem that ends the current page by calling endPage on the session it
 * is emitted to. The only instance is the one created by the static constructor, exposed through
 * the internal static field.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    internal class EndPage : global::cytanor.report.renderer.doc.controller.RenderItem
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 137, 66, 137})]
        private EndPage() : base()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 98, 105})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Emit(cytanor.report.renderer.doc.IDocumentSession session)
        {
            // Holds no state of its own, so the shared instance may be emitted once for every
            // page.
            session.endPage();
        }
        
        [global::IKVM.Attributes.LineNumberTable(15)]
        static EndPage()
        {
            // Created when the type initializes. The private constructor prevents any other
            // instance.
            cytanor.report.renderer.doc.controller.EndPage.instance = new cytanor.report.renderer.doc.controller.EndPage();
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected EndPage(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::cytanor.report.renderer.doc.controller.EndPage instance;
    }
}
