/*
 * Wraps one cached value held by a FilePersistenceExternalDataWriter. It keeps the writer, the
 * value's data position, its size and its index slot, all fixed at construction. Loading passes
 * the position to the writer's read, and deleting hands the index slot back to the writer. getSize
 * answers from the stored size without touching the writer.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.cache.@internal
{
  [SourceFile("SourceFile")]
  [Signature("Lcom/solrivik/cache/internal/ExternalData<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
  public class FilePersistenceExternalData : ExternalData
  {
    /// <summary>
    /// Shared owner of the stored bytes; every read and slot release goes through it.
    /// </summary>
    private FilePersistenceExternalDataWriter writer;
    /// <summary>
    /// Offset handed to writer.read on each load; delete does not use it.
    /// </summary>
    private long position;
    private long size;
    /// <summary>
    /// Slot released by delete; load does not use it.
    /// </summary>
    private int indexPosition;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;)Lcom/solrivik/cache/SolrivikSerializable;")]
    [LineNumberTable(39)]
    public override SolrivikSerializable load(ExternalDataMapEntry @ref)
    {
      // Each call reads through the writer again, so nothing loaded is kept in this object.
      return this.writer.read(@ref, this.position);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 136, 162, 105, 104, 104, 104, 105})]
    internal FilePersistenceExternalData(FilePersistenceExternalDataWriter writer, long pos, long size, int idxPos)
    {
      this.writer = writer;
      this.position = pos;
      this.size = size;
      this.indexPosition = idxPos;
    }

    [LineNumberTable(47)]
    internal override long getSize()
    {
      return this.size;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 129, 162, 116})]
    internal override void delete()
    {
      // Only the slot is released here; position and size stay set in this object after the call.
      this.writer.freeSlot(this.indexPosition);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"cytanor.cache.internal.CacheLoadException"})]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    [LineNumberTable(9)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual object __ne8fc6bf846c712ec7e5bd16b(ExternalDataMapEntry edme)
    {
      // Forwards to load and returns the same result typed as object.
      return this.load(edme);
    }
  }
}
