/*
 * Base class for the painter commands in this package, such as DrawText, StartTextbox and
 * EndColumn. Each subclass overrides Execute to call one IDocumentPainter method with its stored
 * values. Every command reports FixedLayout through GetPageInfo, and GetKindEnum returns that same
 * value as a java.lang.Enum. Subclasses' serialization constructors chain to the protected one
 * here, which restores fields through the runtime helper.
 */
namespace cytanor.report.renderer.doc.controller
{
    [global::System.Serializable]
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::IKVM.Attributes.Implements(new string[] {"cytanor.report.renderer.doc.controller.g"})]
    public abstract class RenderCommand : global::java.lang.Object, global::cytanor.report.renderer.doc.controller.IRenderedPageInfo, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        [global::IKVM.Attributes.NameSig("EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
        [global::IKVM.Attributes.HideFromJava]
        public global::java.lang.Enum GetKindEnum()
        {
            // Returns the same FixedLayout value as GetPageInfo, typed as java.lang.Enum.
            return GetPageInfo();
        }
        
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Abstract)]
        [global::IKVM.Attributes.Throws(new string[] {"cytanor.report.ReportException"})]
        internal virtual void Execute(global::cytanor.report.renderer.doc.IDocumentPainter painter)
        {
            throw new global::java.lang.AbstractMethodError("cytanor.report.renderer.doc.controller.af.a(Lcytanor.report.renderer.doc.m;)V");
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(22)]
        public global::cytanor.report.renderer.doc.controller.LayoutType GetPageInfo()
        {
            // Not virtual, so no subclass can report a different layout type.
            return global::cytanor.report.renderer.doc.controller.LayoutType.FixedLayout;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(14)]
        public RenderCommand() : base()
        {
        }
        
        [global::IKVM.Attributes.HideFromJava]
        [global::System.Security.SecurityCritical]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Writes all serializable fields through the runtime helper, including those declared
            // by subclasses.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectData(info, context);
        }
        
        [global::IKVM.Attributes.HideFromJava]
        protected RenderCommand(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base()
        {
            // Counterpart of GetObjectData. Subclass serialization constructors rely on this to
            // fill their fields, because their own bodies are empty.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
