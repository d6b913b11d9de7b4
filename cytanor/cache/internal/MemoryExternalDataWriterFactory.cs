/*
 * Writer factory with no store behind it: it registers nothing for shutdown, and its write returns
 * null for every key and value, so nothing leaves memory.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/ExternalDataWriterFactory<TK;TV;>;")]
    public class MemoryExternalDataWriterFactory : ExternalDataWriterFactory
    {
        /// <summary>
        /// There is no state to set up, so construction does no work and cannot fail.
        /// </summary>
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryExternalDataWriterFactory()
        {
        }

        /// <summary>
        /// Neither argument is read, so null keys and null values are accepted just like any
        /// others.
        /// </summary>
        [Throws(new string[]
        {
           "java.lang.Exception"
        })]
        [LineNumberTable(21)]
        [Signature("(TK;TV;)Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
        [DynamicAnnotation(new object[]
        {
           (byte)64,
           "Ljavax/annotation/Nullable;"
        })]
        internal override ExternalData write(object key, object value)
        {
            // Always returns null, so no value is handed off to external storage.
            return null;
        }

        /// <summary>
        /// Nothing to release on shutdown.
        /// </summary>
        [LineNumberTable(31)]
        internal override void shutdown()
        {
        }
    }
}
