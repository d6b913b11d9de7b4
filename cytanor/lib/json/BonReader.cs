/*
 * Decodes a binary, JSON-like encoding from a stream into Java objects, guided by a target type.
 * read checks the four-byte header and passes the first token to readValue, which branches on the
 * token. Tokens stand for constants, variable-length integers, big-endian floats, strings, byte
 * arrays, or the containers handled by readArray, readMap and readObject, which call readValue
 * again until the end token 43. The target type, through JsonTypeInfo and the base class's
 * typeResolver, picks the Java class of each result. Field names are shared through fieldNames for
 * the reader's whole life, so one reader must take values in stream order.
 */
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{
	/// <summary>
	/// Reads one value written by BinaryJsonWriter: checks the "BON\0" header, then reads the
	/// tokens byte by byte, so the stream stays positioned right after the value and further
	/// values can follow in the same stream.
	/// </summary>
	internal class BonReader : AbstractJsonReader
	{
		/// <summary>
		/// Read one byte at a time, and every byte taken belongs to the value, so nothing after it
		/// is consumed.
		/// </summary>
		private readonly InputStream input;

		/// <summary>
		/// Field names by first appearance; later uses of a name send its index.
		/// </summary>
		private readonly ArrayList fieldNames = new ArrayList();

		internal BonReader(InputStream input, Map extraFields, JsonTypeResolver resolver) : base(extraFields, resolver)
		{
			this.input = input;
		}

		internal virtual object read(java.lang.reflect.Type type)
		{
			if (readByte() != 66 || readByte() != 79 || readByte() != 78 || readByte() != 0)
			{
				throw new JsonException("No binary object notation header");
			}
			return readValue(readByte(), type);
		}

		private int readByte()
		{
			// End of stream inside a value is an error, so callers always get a byte from 0 to
			// 255.
			int b = input.read();
			if (b < 0)
			{
				throw new EOFException("Unexpected end of binary data");
			}
			return b;
		}

		/// <summary>
		/// Groups of 7 bits, most significant first; the last group carries the high bit.
		/// </summary>
		private long readVarInt()
		{
			// Example: bytes 0x01 then 0x85 give 1, then (1 << 7) | 5 = 133, and the set high bit
			// of 0x85 ends the number.
			long l = 0L;
			while (true)
			{
				int b = readByte();
				l = (l << 7) | (long)(b & 127);
				if ((b & 128) != 0)
				{
					return l;
				}
			}
		}

		/// <summary>
		/// The length counts UTF-16 units; the characters follow as UTF-8.
		/// </summary>
		private string readString(int length)
		{
			// length is the number of UTF-16 units to produce, not of bytes; how many bytes are
			// read depends on each lead byte.
			char[] chars = new char[length];
			int n = 0;
			while (n < length)
			{
				int b = readByte();
				int cp;
				if (b < 128)
				{
					cp = b;
				}
				else if ((b & 0xE0) == 0xC0)
				{
					cp = ((b & 0x1F) << 6) | (readByte() & 0x3F);
				}
				else if ((b & 0xF0) == 0xE0)
				{
					cp = ((b & 0x0F) << 12) | ((readByte() & 0x3F) << 6) | (readByte() & 0x3F);
				}
				else
				{
					cp = ((b & 0x07) << 18) | ((readByte() & 0x3F) << 12) | ((readByte() & 0x3F) << 6) | (readByte() & 0x3F);
				}
				// A code point above the 16-bit range becomes a surrogate pair: 0x1F600 gives
				// 0xF600 after the subtraction, and so 0xD83D and 0xDE00.
				if (cp >= 65536 && n + 1 < length)
				{
					cp -= 65536;
					chars[n++] = (char)(0xD800 + (cp >> 10));
					chars[n++] = (char)(0xDC00 + (cp & 0x3FF));
				}
				else
				{
					chars[n++] = (char)cp;
				}
			}
			return new string(chars);
		}

		/// <summary>
		/// Reads the next value as text-free data; used for properties of sub-type resolved
		/// objects that the declared class has no field for.
		/// </summary>
		internal override object readUnconverted()
		{
			return readValue(readByte(), ClassLiteral<object>.Value);
		}

		private object readValue(int token, java.lang.reflect.Type type)
		{
			switch (token)
			{
			case 33:
				return null;
			case 34:
				return Boolean.FALSE;
			case 35:
				return Boolean.TRUE;
			case 36:
				return number(readVarInt(), type);
			case 37:
				// Negative integers arrive as the complement of a varint: varint 0 gives -1 and
				// varint 4 gives -5.
				return number(readVarInt() ^ -1L, type);
			case 38:
			{
				// The four bytes are combined most significant first into the float's bits; the
				// double below uses eight the same way.
				int bits = (readByte() << 24) | (readByte() << 16) | (readByte() << 8) | readByte();
				return fraction(Float.intBitsToFloat(bits), type);
			}
			case 39:
			{
				long bits = 0L;
				for (int i = 0; i < 8; i++)
				{
					bits = (bits << 8) | (long)readByte();
				}
				return fraction(java.lang.Double.longBitsToDouble(bits), type);
			}
			case 40:
				return readArray(type);
			case 41:
				return readObject(type);
			case 42:
				return readMap(type);
			case 44:
				return text(readString((int)readVarInt()), type);
			case 45:
			{
				// readFully reads exactly the stated number of bytes and throws EOFException when
				// the stream ends first.
				byte[] bytes = new byte[(int)readVarInt()];
				new DataInputStream(input).readFully(bytes);
				return bytes;
			}
			}
			// Short strings carry their length in the token: tokens 64 to 95 give 0 to 31 UTF-16
			// units.
			if (token >= 64 && token < 96)
			{
				return text(readString(token - 64), type);
			}
			// Tokens 128 to 159 give 0 to 31 directly; tokens 160 to 191 give their complements,
			// -1 to -32.
			if (token >= 128 && token < 160)
			{
				return number(token - 128, type);
			}
			if (token >= 160 && token < 192)
			{
				return number(token - 160 ^ -1L, type);
			}
			throw new JsonException(new StringBuilder().append("Unknown binary token: ").append(token).toString());
		}

		private object text(string str, java.lang.reflect.Type type)
		{
			// Targets whose JSON type is 2, 6 or 16 convert the text; any other target gets the
			// string passed through share.
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			switch (info.GetJsonType())
			{
			case 2:
			case 6:
			case 16:
				return info.ConvertValue(str, true);
			default:
				return this.share(str);
			}
		}

		private object number(long l, java.lang.reflect.Type type)
		{
			switch (JsonTypeInfo.Get(type).GetJsonType())
			{
			case 8:
				return new Date(l);
			case 10:
				return Byte.valueOf((byte)l);
			case 11:
				return Short.valueOf((short)l);
			case 12:
				return Integer.valueOf((int)l);
			case 13:
				return Long.valueOf(l);
			case 14:
				return Float.valueOf(l);
			case 15:
				return java.lang.Double.valueOf(l);
			case 16:
				return Character.valueOf((char)l);
			default:
				// Without a specific numeric target the value becomes an Integer when it fits in
				// int, else a Long.
				if (l == (int)l)
				{
					return this.share(Integer.valueOf((int)l));
				}
				return this.share(Long.valueOf(l));
			}
		}

		private object fraction(double d, java.lang.reflect.Type type)
		{
			switch (JsonTypeInfo.Get(type).GetJsonType())
			{
			case 14:
				return Float.valueOf((float)d);
			case 15:
				return java.lang.Double.valueOf(d);
			default:
				return this.share(java.lang.Double.valueOf(d));
			}
		}

		private object readArray(java.lang.reflect.Type type)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			Class rawClass = info.GetRawClass();
			java.lang.reflect.Type[] typeArgs = info.GetTypeArguments();
			Collection values;
			Class componentClass = null;
			java.lang.reflect.Type elementType;
			// Java arrays are first gathered in an ArrayList, since their length is known only at
			// the end token, and then copied into an array of the component type.
			if (rawClass.isArray())
			{
				values = new ArrayList();
				componentClass = rawClass.getComponentType();
				elementType = (typeArgs == null) ? componentClass : typeArgs[0];
			}
			else if (type == ClassLiteral<object>.Value)
			{
				values = new ArrayList();
				elementType = ClassLiteral<object>.Value;
			}
			else
			{
				elementType = (typeArgs == null) ? ClassLiteral<object>.Value : typeArgs[0];
				// Any other target must be a collection class; its new instance receives the
				// elements.
				values = (Collection)info.NewInstance();
			}
			int token;
			while ((token = readByte()) != 43)
			{
				// The resolver sees the elements read so far, together with the declared element
				// type, when it picks each element's type.
				values.add(readValue(token, typeResolver.getCollectionValueType(values, elementType)));
			}
			if (componentClass != null)
			{
				object array = java.lang.reflect.Array.newInstance(componentClass, values.size());
				int index = 0;
				Iterator iterator = values.iterator();
				while (iterator.hasNext())
				{
					java.lang.reflect.Array.set(array, index++, iterator.next());
				}
				return array;
			}
			return values;
		}

		private object readMap(java.lang.reflect.Type type)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			// An Object target, or one whose JSON type is not 4, is read using the type info of
			// Map instead.
			if (type == ClassLiteral<object>.Value || info.GetJsonType() != 4)
			{
				info = JsonTypeInfo.Get(ClassLiteral<Map>.Value);
			}
			Map map = (Map)info.NewInstance();
			java.lang.reflect.Type[] typeArgs = info.GetTypeArguments();
			java.lang.reflect.Type keyType = (typeArgs == null) ? ClassLiteral<object>.Value : typeArgs[0];
			java.lang.reflect.Type valueType = (typeArgs == null) ? ClassLiteral<object>.Value : typeArgs[1];
			int token;
			while ((token = readByte()) != 43)
			{
				object key = readValue(token, keyType);
				valueType = typeResolver.getMapValueType(key, valueType);
				map.put(key, readValue(readByte(), valueType));
			}
			return map;
		}

		private string readFieldName(int token)
		{
			// A name sent in full (token 44, or 64 to 95) is stored at the next index, and later
			// objects refer to it by that number.
			if (token == 44)
			{
				string name = readString((int)readVarInt());
				fieldNames.add(name);
				return name;
			}
			if (token >= 64 && token < 96)
			{
				string name = readString(token - 64);
				fieldNames.add(name);
				return name;
			}
			// A back reference is token 36 followed by a varint index, or a token from 128 to 159
			// for indexes 0 to 31: token 130 returns the third name ever stored.
			long index = (token == 36) ? readVarInt() : token - 128;
			return (string)fieldNames.get((int)index);
		}

		/// <summary>
		/// An object read into a Map target (or Object) becomes a map of field names to values;
		/// into a bean its fields are set; a type with a sub-type resolver is built once all
		/// fields are read.
		/// </summary>
		private object readObject(java.lang.reflect.Type type)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			object obj;
			int kind;
			// kind records how fields are stored: 2 collects values for a sub-type builder, 1
			// fills a Map and 0 sets bean fields.
			if (info.HasSubTypeResolver())
			{
				obj = new AbstractJsonReader.SubTypeObjectBuilder(this, info);
				kind = 2;
			}
			else
			{
				if (type == ClassLiteral<object>.Value)
				{
					info = JsonTypeInfo.Get(ClassLiteral<Map>.Value);
				}
				obj = info.NewInstance();
				kind = (obj is Map) ? 1 : 0;
			}
			int token;
			while ((token = readByte()) != 43)
			{
				string name = readFieldName(token);
				// Every value is read, even one that is dropped, so the stream always stays on the
				// next field name.
				int valueToken = readByte();
				if (kind == 1)
				{
					((Map)obj).put(name, readValue(valueToken, typeResolver.getMapValueType(name, ClassLiteral<object>.Value)));
					continue;
				}
				Field field = info.GetField(name);
				if (kind == 2)
				{
					if (field == null)
					{
						((AbstractJsonReader.SubTypeObjectBuilder)obj).otherValues.put(name, readValue(valueToken, ClassLiteral<object>.Value));
					}
					else
					{
						((AbstractJsonReader.SubTypeObjectBuilder)obj).fieldValues.put(name, readValue(valueToken, field.getGenericType()));
					}
					continue;
				}
				// An unknown bean field goes into the extra-fields map, keyed by the object, when
				// such a map was given; otherwise its value is read and dropped.
				if (field == null)
				{
					object raw = readValue(valueToken, ClassLiteral<object>.Value);
					Map extra = getExtraFields();
					if (extra != null)
					{
						Map fields = (Map)extra.get(obj);
						if (fields == null)
						{
							fields = new HashMap();
							extra.put(obj, fields);
						}
						fields.put(name, raw);
					}
					continue;
				}
				object value = readValue(valueToken, typeResolver.getGenericType(obj, field));
				try
				{
					field.set(obj, value);
				}
				catch (IllegalAccessException ex)
				{
					// A field that cannot be set is reported on standard error and left as it was,
					// and reading goes on with the next field.
					ex.printStackTrace(java.lang.System.err);
				}
			}
			if (kind == 2)
			{
				// The sub-type builder makes the final object only after all names and values have
				// been collected.
				return ((AbstractJsonReader.SubTypeObjectBuilder)obj).build();
			}
			return obj;
		}
	}
}
