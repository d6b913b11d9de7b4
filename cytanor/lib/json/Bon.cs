/*
 * Turns objects into binary bytes through BinaryJsonWriter and back through BonReader, over either
 * streams or byte arrays. The byte-array and Class overloads all funnel into the stream-based
 * fromBinary, passing null for extra fields and resolver when the caller gives none. Failures are
 * rethrown wrapped by JsonException.create, except IOException on the stream read path, which
 * passes through unchanged.
 */
namespace cytanor.lib.json
{
  using System;

  /// <summary>
  /// Converts objects to and from the binary object notation.
  /// </summary>
  public class Bon : java.lang.Object
  {
    public Bon()
    {
    }

    public virtual object fromBinary(java.io.InputStream input, java.lang.reflect.Type type, java.util.Map extraFields, JsonTypeResolver typeResolver)
    {
      try
      {
        // A null resolver is replaced with JsonTypeResolver.DEFAULT, so BonReader always gets one.
        if (typeResolver == null)
        {
          typeResolver = JsonTypeResolver.DEFAULT;
        }
        BonReader reader = new BonReader(input, extraFields, typeResolver);
        return reader.read(type);
      }
      catch (java.io.IOException)
      {
        // Rethrown as-is, so stream read errors reach the caller without JsonException wrapping.
        throw;
      }
      catch (java.lang.Exception e)
      {
        throw JsonException.create(e);
      }
    }

    public virtual void toBinary(object data, java.io.OutputStream @out)
    {
      try
      {
        BinaryJsonWriter writer = new BinaryJsonWriter(@out);
        writer.writeValue(data);
      }
      catch (java.lang.Exception e)
      {
        throw JsonException.create(e);
      }
    }

    public virtual object fromBinary(java.io.InputStream input, java.lang.Class clazz)
    {
      return fromBinary(input, clazz, null, null);
    }

    public virtual object fromBinary(byte[] binaryData, java.lang.reflect.Type type, java.util.Map extraFields, JsonTypeResolver typeResolver)
    {
      try
      {
        return fromBinary(new cytanor.lib.io.FastByteArrayInputStream(binaryData), type, extraFields, typeResolver);
      }
      catch (java.lang.Exception e)
      {
        throw JsonException.create(e);
      }
    }

    public virtual byte[] toBinary(object data)
    {
      // The whole encoding is buffered in memory and copied out only after writing completes.
      cytanor.lib.io.FastByteArrayOutputStream output = new cytanor.lib.io.FastByteArrayOutputStream();
      toBinary(data, output);
      return output.toByteArray();
    }

    public virtual object fromBinary(byte[] binaryData, java.lang.Class clazz)
    {
      return fromBinary(binaryData, clazz, null, null);
    }

    public virtual object fromBinary(byte[] binaryData, java.lang.reflect.Type type)
    {
      return fromBinary(binaryData, type, null, null);
    }
  }
}
