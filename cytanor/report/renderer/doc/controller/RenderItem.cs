/*
 * Abstract base for items that write themselves into a document session. It reports DocumentWriter
 * as its layout type for page-info queries, and routes .NET serialization through the IKVM
 * serialization helpers.
 */
using IKVM.Attributes;
using ikvm.@internal;
using cytanor.report;
using cytanor.report.renderer.doc;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System;
namespace cytanor.report.renderer.doc.controller {
    [Implements(new [] {
        "cytanor.report.renderer.doc.controller.IRenderedPageInfo",
    })]
    [SourceFile("SourceFile")]
    [Serializable]
    internal abstract class RenderItem : global::java.lang.Object, global::cytanor.report.renderer.doc.controller.IRenderedPageInfo, global::java.io.Serializable.__Interface, ISerializable {
        [Throws(new [] {
            "cytanor.report.ReportException",
        })]
        internal abstract void Emit(global::cytanor.report.renderer.doc.IDocumentSession session);
        
        [LineNumberTable(14)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RenderItem() : base() {
        }
        
        [LineNumberTable(21)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::cytanor.report.renderer.doc.controller.LayoutType GetPageInfo() {
            // This method is not virtual, so every RenderItem reports this same layout type
            // through IRenderedPageInfo.
            return global::cytanor.report.renderer.doc.controller.LayoutType.DocumentWriter;
        }
        
        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Field data is written here by ikvm.internal.Serialization and read back by the
            // matching readObject call in the protected constructor.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            // The explicit interface method forwards to the protected virtual one, so subclasses
            // can change serialization by overriding that method.
            this.GetObjectData(info, context);
        }
        
        [HideFromJava]
        protected RenderItem(SerializationInfo info, StreamingContext context) {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
