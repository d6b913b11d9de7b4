/*
 * Loads and deletes a cached value stored as a persistence entry, found by resolving keyValue
 * under a PersistenceEntry on every call. The stored value starts with one byte holding a name
 * length. That many bytes follow, giving the UTF-8 name of a serializer class, and the
 * serializer's own data comes after. load reads the name, loads and instantiates that class with a
 * shared CallerID, and lets it read the rest of the stream. Any failure surfaces as a
 * CacheLoadException carrying the entry's key.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using cytanor.classloader;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java;
using java.io;
using java.nio.charset;
using javax.annotation;

namespace cytanor.cache.@internal
{
  [Signature("Lcom/solrivik/cache/internal/ExternalData<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;")]
  [SourceFile("SourceFile")]
  public class PersistenceExternalData : ExternalData
  {
    private PersistenceEntry path;
    private string keyValue;
    private long size;
    /// <summary>
    /// Created lazily by getCallerID and then shared by every instance.
    /// </summary>
    private static CallerID callerId;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"cytanor.cache.internal.CacheLoadException"})]
    [Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<Lcom/solrivik/cache/PersistenceKey;Lcom/solrivik/cache/SolrivikSerializable;>;)Lcom/solrivik/cache/SolrivikSerializable;")]
    [LineNumberTable(new byte[] {159, 133, 162, 120, 122, 104, 104, 107, 142, 107, 148, 127, 6, 63, 127, 236, 55, 255, 19, 74, 127, 160, 74})]
    public override SolrivikSerializable load(ExternalDataMapEntry entry)
    {
      try
      {
        // Resolved afresh on each load, so a deleted value fails here and is wrapped below.
        InputStream inputStream = this.path.resolve(this.keyValue).getInputStream();
        try
        {
          // A single byte gives the name length, so a serializer class name can take at most 255
          // UTF-8 bytes.
          int length = inputStream.read();
          byte[] nameBytes = new byte[length];
          inputStream.read(nameBytes, 0, length);
          string className = Encoding.UTF8.GetString(nameBytes);
          java.lang.Class serializerClass = LoaderUtils.classForName(className, null);
          // The serializer class must have a constructor that newInstance can call and must
          // implement SolrivikSerializer, or the cast throws and is wrapped below.
          SolrivikSerializer solrivikSerializer = (SolrivikSerializer) serializerClass.newInstance(PersistenceExternalData.getCallerID());
          // The serializer reads from the same stream, just past the class name, so its data must
          // follow the name with nothing in between.
          return solrivikSerializer.read(inputStream);
        }
        finally
        {
          // Closing in finally also runs when the serializer throws, before the exception is
          // wrapped.
          if (inputStream != null)
            inputStream.close();
        }
      }
      catch (Exception ex)
      {
        // Every exception, including one thrown by close, is reported against entry's key rather
        // than keyValue.
        throw new CacheLoadException(entry.getKey(), ex);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 135, 66, 105, 104, 104, 104})]
    public PersistenceExternalData(PersistenceEntry path, string keyValue, long size)
    {
      this.path = path;
      this.keyValue = keyValue;
      this.size = size;
    }

    [LineNumberTable(60)]
    internal override long getSize()
    {
      // Answers from the constructor argument; the stored entry is not read.
      return this.size;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 125, 66, 121})]
    internal override void delete()
    {
      this.path.resolve(this.keyValue).deleteValue();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"cytanor.cache.internal.CacheLoadException"})]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    [LineNumberTable(15)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual object __ne8fc6bf846c712ec7e5bd16b(ExternalDataMapEntry edme)
    {
      // Forwards to load and returns the same result typed as object.
      return this.load(edme);
    }

    internal static CallerID getCallerID()
    {
      // Created on first request; later calls return the same object.
      if (PersistenceExternalData.callerId == null)
        PersistenceExternalData.callerId = new PersistenceExternalData.PersistenceCallerID();
      return PersistenceExternalData.callerId;
    }

    private sealed class PersistenceCallerID : CallerID
    {
      internal PersistenceCallerID()
        : base()
      {
      }
    }
  }
}
