/*
 * Declares a typed listener whose eventReceived takes one object of its type parameter, annotated
 * Nonnull.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.persistence
{
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;")]
    [SourceFile("SourceFile")]
    public interface PersistenceListener
    {
        [Signature("(TT;)V")]
        void eventReceived([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] object obj);
    }
}
