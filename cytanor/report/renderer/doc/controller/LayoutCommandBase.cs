/*
 * Abstract base for commands applied to an ILayoutRenderer. Each instance reports
 * LayoutType.EditableLayout, both through GetPageInfo and as a java.lang.Enum through GetKindEnum.
 * A subclass provides the Accept body, and serialization uses the ikvm Serialization helper in
 * both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    [Implements(new string[] {"cytanor.report.renderer.doc.controller.g"})]
    public abstract class LayoutCommandBase : global::java.lang.Object, IRenderedPageInfo, global::java.io.Serializable.__Interface, ISerializable
    {
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutCommandBase()
        {
        }

        // This acts as an abstract method: without an override in the subclass, Accept throws
        // AbstractMethodError. The annotation marks the renderer argument as non-null.
        [Throws(new string[] {"cytanor.report.ReportException"})]
        [Modifiers(Modifiers.Abstract)]
        internal virtual void Accept(
            [DynamicAnnotation(new object[] {(byte)64, "Ljavax/annotation/Nonnull;"})]
            ILayoutRenderer renderer)
        {
            throw new global::java.lang.AbstractMethodError(
                "cytanor.report.renderer.doc.controller.LayoutCommandBase.Accept(Lcytanor.report.renderer.doc.ILayoutRenderer;)V");
        }

        [LineNumberTable(24)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LayoutType GetPageInfo()
        {
            return LayoutType.EditableLayout;
        }

        [HideFromJava]
        [NameSig("EY", "()Lcytanor.report.renderer.doc.controller.ap;")]
        public global::java.lang.Enum GetKindEnum()
        {
            // GetPageInfo is not virtual, so this always yields EditableLayout, even for
            // subclasses.
            return GetPageInfo();
        }

        // Lets an instance be passed where a java.io.Serializable is expected, by converting it
        // through Serializable.Cast.
        [HideFromJava]
        public static implicit operator global::java.io.Serializable(LayoutCommandBase command)
        {
            return global::java.io.Serializable.Cast(command);
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo si, StreamingContext ctx)
        {
            Serialization.writeObject(this, si);
        }

        // Forwards to the protected virtual method, so overrides in subclasses take effect during
        // .NET serialization.
        void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected LayoutCommandBase(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
