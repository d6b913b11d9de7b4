/*
 * Represents one value held outside memory through a HardDiskExternalDataReader, with a long id
 * and a recorded size that the constructor fixes. load passes the map entry and the id to the
 * reader's read, so the reader decides how the value is fetched. getSize answers from the recorded
 * size without reading anything.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
    internal class HardDiskExternalData : ExternalData
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Lcom/solrivik/cache/internal/f<TK;TV;>;")]
        private HardDiskExternalDataReader source;

        /// <summary>
        /// This key goes to source.read on every load; it is a long, unlike the int index used by
        /// DatabaseExternalData.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private long id;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private long size;

        [Signature("(Lcom/solrivik/cache/internal/f<TK;TV;>;JJ)V")]
        [LineNumberTable(new byte[] { 159, 136, 98, 105, 104, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal HardDiskExternalData(HardDiskExternalDataReader source, long id, long size)
        {
            this.source = source;
            this.id = id;
            this.size = size;
        }

        [Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;)TV;")]
        [LineNumberTable(36)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object load(ExternalDataMapEntry @ref)
        {
            // Loading is delegated to the source, keyed by the id given at creation.
            return source.read(@ref, id);
        }

        [LineNumberTable(44)]
        internal override long getSize()
        {
            // Returns the size recorded at creation without touching the source.
            return size;
        }
    }
}
