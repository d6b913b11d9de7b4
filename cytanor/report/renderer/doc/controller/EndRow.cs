/*
 * A stateless singleton table command. Execute calls ResetBlock on the ITableRenderer it is given,
 * and toString returns the fixed text "endRow" for logging. The one instance is created in the
 * static constructor and exposed through Instance.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class EndRow : global::cytanor.report.renderer.doc.controller.RenderCommandBase
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 66, 105})]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal override void Execute([global::IKVM.Attributes.DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})] cytanor.report.renderer.doc.ITableRenderer table)
        {
            // The parameter is marked non-null, and calling a method on a null table throws here.
            // The command keeps no per-row data, so the shared instance works for every row.
            table.ResetBlock();
        }
        
        [global::IKVM.Attributes.LineNumberTable(36)]
        public override string toString()
        {
            // Returns a constant, so every EndRow looks the same in a trace.
            return "endRow";
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 137, 66, 105})]
        private EndRow() : base()
        {
        }
        
        [global::IKVM.Attributes.LineNumberTable(15)]
        static EndRow()
        {
            // Type initialization creates the only instance. The private constructor blocks any
            // other.
            global::cytanor.report.renderer.doc.controller.EndRow.instance = new cytanor.report.renderer.doc.controller.EndRow();
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected EndRow(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        public static cytanor.report.renderer.doc.controller.EndRow Instance
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return cytanor.report.renderer.doc.controller.EndRow.instance;
            }
            
        }
        
        internal static cytanor.report.renderer.doc.controller.EndRow instance;
    }
}
