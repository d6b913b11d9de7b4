/*
 * Declares a description of a log source, made of the source object and its Properties.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    public interface SourceDescription
    {
        /// <returns>the source object</returns>
        object getSource();

        /// <returns>the properties for this source</returns>
        [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
        java.util.Properties getProperties();
    }
}
