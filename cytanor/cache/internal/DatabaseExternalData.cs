/*
 * Represents one value held outside memory through a DatabaseExternalDataWriter. The handle keeps
 * the writer, an int slot index and a recorded size, and the constructor fixes all three. load
 * passes the map entry and the index back to the writer's read, so the writer decides how the
 * value is fetched. getSize answers from the recorded size alone.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
    internal class DatabaseExternalData : ExternalData
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lcom/solrivik/cache/internal/b<TK;TV;>;")]
        private DatabaseExternalDataWriter source;

        /// <summary>
        /// This slot goes to source.read on every load; this class never changes it or checks it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int index;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private long size;

        [Signature("(Lcom/solrivik/cache/internal/b<TK;TV;>;IJ)V")]
        [LineNumberTable(new byte[] { 159, 136, 98, 105, 104, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DatabaseExternalData(DatabaseExternalDataWriter source, int index, long size)
        {
            this.source = source;
            this.index = index;
            this.size = size;
        }

        [Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;)TV;")]
        [LineNumberTable(36)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object load(ExternalDataMapEntry @ref)
        {
            // Loading is delegated to the source, keyed by the index given at creation.
            return source.read(@ref, index);
        }

        [LineNumberTable(44)]
        internal override long getSize()
        {
            // Returns the size recorded at creation without touching the source.
            return size;
        }
    }
}
