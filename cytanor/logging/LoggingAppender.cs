/*
 * Declares a sink that receives one LoggingEvent at a time. The event parameter is annotated
 * Nonnull.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.logging
{
    [SourceFile("SourceFile")]
    public interface LoggingAppender
    {
        void append([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] LoggingEvent le);
    }
}
