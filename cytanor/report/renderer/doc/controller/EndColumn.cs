/*
 * A single shared RenderCommand that, when executed, calls BeginRow on the painter. The private
 * constructor and the static initializer make exactly one instance, which is reached through
 * Instance or the internal field.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class EndColumn : global::cytanor.report.renderer.doc.controller.RenderCommand
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 98, 105})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute(cytanor.report.renderer.doc.IDocumentPainter painter)
        {
            // The command has no state, so the one shared instance can be replayed any number of
            // times and in any document.
            painter.BeginRow();
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 137, 66, 137})]
        private EndColumn() : base()
        {
        }
        
        [global::IKVM.Attributes.LineNumberTable(15)]
        static EndColumn()
        {
            // Built during type initialization, so Instance is never null once the type is in use.
            global::cytanor.report.renderer.doc.controller.EndColumn.instance = new cytanor.report.renderer.doc.controller.EndColumn();
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected EndColumn(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static cytanor.report.renderer.doc.controller.EndColumn Instance
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return cytanor.report.renderer.doc.controller.EndColumn.instance;
            }
            
        }
        
        /// <summary>
        /// Instance reads this field. Because the field is internal, code in the same assembly
        /// could assign a different value to it.
        /// </summary>
        internal static cytanor.report.renderer.doc.controller.EndColumn instance;
    }
}
