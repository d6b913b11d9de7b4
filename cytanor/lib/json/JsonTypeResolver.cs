/*
 * Supplies the generic types a decoder uses for fields, map values and collection elements. Each
 * default hook returns the declared type unchanged. Subclasses can override them to pick a type
 * for each object, key or collection.
 */
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{
    /// <summary>
    /// Creates instances of classes during decoding
    /// </summary>
	public class JsonTypeResolver : Object
	{
		internal static readonly JsonTypeResolver DEFAULT;

		public JsonTypeResolver() : base()
		{
		}

		protected internal virtual Type getGenericType(object obj, Field field)
		{
			return field.getGenericType();
		}

		protected internal virtual Type getMapValueType(object key, Type valueGenericType)
		{
			return valueGenericType;
		}

		protected internal virtual Type getCollectionValueType(Collection list, Type elementType)
		{
			return elementType;
		}

		static JsonTypeResolver()
		{
			JsonTypeResolver.DEFAULT = new JsonTypeResolver();
		}
	}
}
