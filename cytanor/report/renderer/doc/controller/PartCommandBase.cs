/*
 * Abstract base for commands drawn onto an IGraphicsSurface. By default each instance reports
 * LayoutType.Layout. GetKindEnum returns whatever GetPageInfo yields, and serialization goes
 * through the ikvm Serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using cytanor.report.renderer.doc;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.report.renderer.doc.controller
{
    [Implements(new[] {"cytanor.report.renderer.doc.controller.g"})]
    [Serializable]
    [SourceFile("SourceFile")]
    public abstract class PartCommandBase : global::java.lang.Object, IRenderedPageInfo, global::java.io.Serializable.__Interface, ISerializable
    {
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PartCommandBase()
        {
        }

        // Unlike the sibling bases, this method is virtual, so a subclass can report a different
        // LayoutType.
        [LineNumberTable(18)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual LayoutType GetPageInfo()
        {
            return LayoutType.Layout;
        }

        [Throws(new string[] {"cytanor.report.ReportException"})]
        [Modifiers(Modifiers.Abstract)]
        internal virtual void Accept(IGraphicsSurface surface)
        {
            // A subclass that does not override Accept throws AbstractMethodError here.
            throw new global::java.lang.AbstractMethodError(
                "cytanor.report.renderer.doc.controller.PartCommandBase.Accept(Lcytanor.report.renderer.doc.IGraphicsSurface;)V");
        }

        // GetPageInfo is virtual, so this returns the subclass's override when there is one, and
        // the default Layout otherwise.
        [HideFromJava]
        [NameSig("EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
        public global::java.lang.Enum GetKindEnum()
        {
            return GetPageInfo();
        }

        // Converts an instance through Serializable.Cast wherever a java.io.Serializable is
        // required.
        [HideFromJava]
        public static implicit operator global::java.io.Serializable(PartCommandBase command)
        {
            return global::java.io.Serializable.Cast(command);
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo si, StreamingContext ctx)
        {
            Serialization.writeObject(this, si);
        }

        // Routes the ISerializable call to the protected virtual method so that subclass overrides
        // apply.
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected PartCommandBase(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
