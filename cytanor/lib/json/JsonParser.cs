/*
 * Reads JSON text one character at a time from a Reader and builds typed Java values. parse looks
 * at the first character that is not whitespace and hands off to the quoted-string, array, object
 * or unquoted-token reader, and these call parse again for each nested value. Target types are
 * looked up through JsonTypeInfo, and the inherited typeResolver can narrow map value, element and
 * field types per entry. A one-character pushback lets each reader stop at a delimiter and leave
 * it for its caller. The shared buffer is reused by the string readers, so each copies it out
 * before the next read starts.
 */
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{
	internal class JsonParser : AbstractJsonReader
	{
		private readonly Reader reader;
		/// <summary>
		/// When true, pushback holds one character (or -1 for end of input) that read must return
		/// before touching the reader again.
		/// </summary>
		private bool hasPushback;
		private int pushback;
		/// <summary>
		/// Scratch buffer for readQuoted, readUnquoted and readRaw: each clears it on entry and
		/// returns a ToString copy.
		/// </summary>
		private readonly StringBuilder buffer;

		internal JsonParser(Reader r, Map m, JsonTypeResolver jtr) : base(m, jtr)
		{
			this.buffer = new StringBuilder();
			this.reader = r;
		}

		/// <summary>
		/// Dispatches on the first significant character: a double or single quote starts a string,
		/// [ an array and { an object. Anything else is an unquoted token such as a number, boolean
		/// or null.
		/// </summary>
		internal virtual object parse(Type t)
		{
			int ch = this.skipWhitespace();
			switch (ch)
			{
			case -1:
			{
				throw new EOFException("Unexpected end of JSON data");
			}
			case 34:
			case 39:
				// Single quotes are accepted as well as double quotes, and readQuoted ends only at
				// the same quote that opened the string.
				return this.convert(this.readQuoted(unchecked((char)ch)), t);
			case 91:
				return this.readArray(t);
			case 123:
				return this.readObject(t);
			}
			// The first character belongs to the token, so it is pushed back for readUnquoted to
			// read again.
			this.unread(ch);
			return this.convertUnquoted(this.readUnquoted(), t);
		}

		/// <summary>
		/// Collects characters up to the matching quote and decodes backslash escapes. A raw
		/// newline, a carriage return or the end of input before the closing quote is an error.
		/// </summary>
		private string readQuoted(char ch)
		{
			int quote = ch;
			StringBuilder stringBuilder = this.buffer;
			stringBuilder.setLength(0);
			while (true)
			{
				int next = this.read();
				switch (next)
				{
				case -1:
				case 10:
				case 13:
				{
					throw new JsonException("Quotation mark not closed.");
				}
				case 92:
				{
					int escaped = this.read();
					switch (escaped)
					{
					case 34:
					case 39:
					case 47:
					case 92:
						stringBuilder.append(unchecked((char)escaped));
						break;
					case 98:
						stringBuilder.append('\b');
						break;
					case 102:
						stringBuilder.append('\f');
						break;
					case 110:
						stringBuilder.append('\n');
						break;
					case 114:
						stringBuilder.append('\r');
						break;
					case 116:
						stringBuilder.append('\t');
						break;
					case 117:
					{
						StringBuilder hex = new StringBuilder();
						for (int i = 0; i < 4; i++)
						{
							hex.append(unchecked((char)this.read()));
						}
						stringBuilder.append(unchecked((char)Integer.parseInt(hex.toString(), 16)));
						break;
					}
					default:
					{
						// The error shows the opening quote and the text so far, then the bad
						// escape and up to 16 more characters, with a caret on the next line under
						// the escape character. For "ab\q the buffer becomes "ab\ (length 4), q
						// lands at column 4, and the caret follows four spaces.
						stringBuilder.insert(0, unchecked((char)quote));
						stringBuilder.append('\\');
						int length = stringBuilder.length();
						stringBuilder.append(unchecked((char)escaped));
						for (int j = 0; j < 16; j++)
						{
							int following = this.read();
							if (following < 0)
							{
								break;
							}
							stringBuilder.append(unchecked((char)following));
						}
						stringBuilder.append('\n');
						for (int k = 0; k < length; k++)
						{
							stringBuilder.append(' ');
						}
						stringBuilder.append('^');
						throw new JsonException(new StringBuilder().append("Illegal escape character in quoted string:").append(unchecked((char)escaped)).append(" at:\n").append(stringBuilder).toString());
					}
					}
					break;
				}
				default:
					if (next == quote)
					{
						return (string)this.share(stringBuilder.ToString());
					}
					stringBuilder.append(unchecked((char)next));
					break;
				}
			}
		}

		/// <summary>
		/// Only one character can be held, so a second unread before a read overwrites the first.
		/// </summary>
		private void unread(int i)
		{
			this.pushback = i;
			this.hasPushback = true;
		}

		private object convert(string str, Type t)
		{
			return this.convert(str, t, true);
		}

		/// <summary>
		/// JSON type codes 8 to 15 are handled here. 8 builds a Date from epoch milliseconds, and 9
		/// is true only for "true" or "1" in any case, with false for anything else. 10 to 15 box
		/// byte, short, int, long, float and double through valueOf, which throws
		/// NumberFormatException on bad text. Every other type goes to ConvertValue with the quoted
		/// flag.
		/// </summary>
		private object convert(string str, Type t, bool quoted)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(t);
			switch (info.GetJsonType())
			{
			case 8:
				return new Date(Long.parseLong(str));
			case 9:
				return (java.lang.String.instancehelper_equalsIgnoreCase(str, "true") || java.lang.String.instancehelper_equalsIgnoreCase(str, "1")) ? Boolean.TRUE : Boolean.FALSE;
			case 10:
				return this.share(Byte.valueOf(str));
			case 11:
				return this.share(Short.valueOf(str));
			case 12:
				return this.share(Integer.valueOf(str));
			case 13:
				return this.share(Long.valueOf(str));
			case 14:
				return this.share(Float.valueOf(str));
			case 15:
				return this.share(Double.valueOf(str));
			default:
				return info.ConvertValue(str, quoted);
			}
		}

		/// <summary>
		/// Skips every code from 0 to 32, meaning space and control characters, and returns the
		/// next character or -1 at end of input.
		/// </summary>
		private int skipWhitespace()
		{
			int ch;
			do
			{
				ch = this.read();
			}
			while (ch <= 32 && ch >= 0);
			return ch;
		}

		private object convertUnquoted(string str, Type t)
		{
			// Trimming is needed because readUnquoted keeps surrounding whitespace. The bare word
			// null, in any case, yields null whatever t is.
			string text = java.lang.String.instancehelper_trim(str);
			return java.lang.String.instancehelper_equalsIgnoreCase(text, "null") ? null : this.convert(text, t, false);
		}

		/// <summary>
		/// Reads an object body after the opening brace, into one of three kinds: 2 collects fields
		/// in a SubTypeObjectBuilder that is finished on the closing brace, 1 fills a Map, 0 sets fields on a
		/// new bean.
		/// </summary>
		internal virtual object readObject(Type type)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			object obj;
			int kind;
			Type keyType;
			Type valueType;
			if (info.HasSubTypeResolver())
			{
				obj = new AbstractJsonReader.SubTypeObjectBuilder(this, info);
				kind = 2;
				keyType = ClassLiteral<string>.Value;
				valueType = null;
			}
			else
			{
				// A target of plain Object is read as a Map.
				if (type == ClassLiteral<object>.Value)
				{
					info = JsonTypeInfo.Get(ClassLiteral<Map>.Value);
				}
				obj = info.NewInstance();
				if (obj is Map)
				{
					kind = 1;
					Type[] array = info.GetTypeArguments();
					if (array != null)
					{
						keyType = array[0];
						valueType = array[1];
					}
					else
					{
						// Without type arguments, both keys and values are parsed as Object.
						valueType = (keyType = ClassLiteral<object>.Value);
					}
				}
				else
				{
					kind = 0;
					keyType = ClassLiteral<string>.Value;
					valueType = null;
				}
			}
			// A comma is accepted only right after an entry, so a leading or doubled comma fails.
			// A closing brace is accepted in either state, so both {} and a comma just before }
			// pass.
			bool expectEntry = true;
			while (true)
			{
				int next = this.skipWhitespace();
				switch (next)
				{
				case -1:
				{
					throw new EOFException("Unexpected end of JSON data");
				}
				case 44:
					if (!expectEntry)
					{
						expectEntry = true;
						continue;
					}
					throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)next)).toString());
				case 125:
					if (kind == 2)
					{
						return ((AbstractJsonReader.SubTypeObjectBuilder)obj).build();
					}
					return obj;
				}
				this.unread(next);
				// Keys go through parse, so quoted, single-quoted and unquoted names all work, and
				// map keys are converted to keyType.
				object propNameText = this.parse(keyType);
				if (this.skipWhitespace() != 58)
				{
					throw new JsonException("Expected a character ':' after a key name.");
				}
				try
				{
					switch (kind)
					{
					case 1:
					{
						// valueType is overwritten here, so the type the resolver returns for one
						// key becomes the starting type it is given for the next key.
						valueType = this.typeResolver.getMapValueType(propNameText, valueType);
						object value = this.parse(valueType);
						((Map)obj).put(propNameText, value);
						break;
					}
					case 2:
					{
						// Names that match no field are kept as raw JSON text in otherValues
						// instead of being parsed.
						Field field = info.GetField(java.lang.String.valueOf(propNameText));
						if (field == null)
						{
							((AbstractJsonReader.SubTypeObjectBuilder)obj).otherValues.put(java.lang.String.valueOf(propNameText), this.readRaw());
						}
						else
						{
							Type genericType = field.getGenericType();
							object value = this.parse(genericType);
							((AbstractJsonReader.SubTypeObjectBuilder)obj).fieldValues.put(java.lang.String.valueOf(propNameText), value);
						}
						break;
					}
					default:
					{
						Field field = info.GetField(java.lang.String.valueOf(propNameText));
						if (field == null)
						{
							this.readUnknownProperty(obj, java.lang.String.valueOf(propNameText));
						}
						else
						{
							// Unlike the subtype case, the field's type comes from typeResolver
							// with the bean instance rather than straight from the field.
							Type genericType = this.typeResolver.getGenericType(obj, field);
							object value = this.parse(genericType);
							try
							{
								field.set(obj, value);
							}
							catch (IllegalAccessException ex)
							{
								// An inaccessible field is reported on standard error and left
								// unset, and parsing goes on with the next entry.
								ex.printStackTrace(java.lang.System.err);
							}
						}
						break;
					}
					}
				}
				catch (System.Exception ex)
				{
					// Failures that map to java.lang.Exception are wrapped in a JsonException
					// naming the key and target type, so nested failures gain one wrapper per
					// object level. Anything else is rethrown unchanged.
					java.lang.Exception cause = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (cause == null)
					{
						throw;
					}
					string message4 = new StringBuilder().append("Can't parse value for field '").append(propNameText).append("' in type '").append(type.getTypeName()).append("'").toString();
					throw new JsonException(message4, cause);
				}
				expectEntry = false;
			}
		}

		private int read()
		{
			bool flag = this.hasPushback;
			if (flag)
			{
				this.hasPushback = false;
				return this.pushback;
			}
			// The reader returns -1 at end of input, which every caller treats as end of data.
			return this.reader.read();
		}

		/// <summary>
		/// Java arrays and Object targets collect into a temporary ArrayList; any other target is
		/// instantiated as its own Collection type. For arrays the list is copied into a new array
		/// of componentClass on ], so int[] with [1,2] gives an int array of length 2.
		/// </summary>
		private object readArray(Type type)
		{
			JsonTypeInfo info = JsonTypeInfo.Get(type);
			Class rawClass = info.GetRawClass();
			Type[] typeArgs = info.GetTypeArguments();
			Collection values;
			Class componentClass;
			Type elementType;
			if (rawClass.isArray())
			{
				values = new ArrayList();
				componentClass = rawClass.getComponentType();
				elementType = ((typeArgs == null) ? componentClass : typeArgs[0]);
			}
			else if (type == ClassLiteral<object>.Value)
			{
				values = new ArrayList();
				componentClass = null;
				elementType = ClassLiteral<object>.Value;
			}
			else
			{
				componentClass = null;
				elementType = ((typeArgs == null) ? ClassLiteral<object>.Value : typeArgs[0]);
				values = (Collection)JsonTypeInfo.Get(type).NewInstance();
			}
			// Same comma rule as readObject: no leading or doubled commas, while ] closes in
			// either state.
			bool expectElement = true;
			while (true)
			{
				int next = this.skipWhitespace();
				switch (next)
				{
				case -1:
				{
					throw new EOFException("Unexpected end of JSON data");
				}
				case 44:
					if (!expectElement)
					{
						expectElement = true;
						continue;
					}
					throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)next)).toString());
				case 93:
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
				this.unread(next);
				// The resolver picks each element's type from the collection built so far and the
				// declared element type.
				object element = this.parse(this.typeResolver.getCollectionValueType(values, elementType));
				values.add(element);
				expectElement = false;
			}
		}

		/// <summary>
		/// An unquoted token runs to a comma, colon, closing bracket or brace, which is pushed back for
		/// the caller; whitespace inside is kept and trimmed later.
		/// </summary>
		private string readUnquoted()
		{
			StringBuilder stringBuilder = this.buffer;
			stringBuilder.setLength(0);
			while (true)
			{
				int ch = this.read();
				if (ch == -1)
				{
					// End of input ends the token without pushback, so a bare top-level value such
					// as 42 can be the last thing in the stream.
					return stringBuilder.ToString();
				}
				if (ch == 44 || ch == 58 || ch == 93 || ch == 125)
				{
					this.unread(ch);
					return stringBuilder.ToString();
				}
				stringBuilder.append(unchecked((char)ch));
			}
		}

		/// <summary>
		/// Copies one JSON value as text without converting it, and stops before a comma, ] or }
		/// that is not nested inside the value. closing holds the closer expected at the current
		/// depth, and the stack saves the closers of the outer levels.
		/// </summary>
		private string readRaw()
		{
			StringBuilder stringBuilder = this.buffer;
			stringBuilder.setLength(0);
			Stack stack = new Stack();
			int closing = -1;
			while (true)
			{
				int ch = this.read();
				switch (ch)
				{
				case -1:
					if (stack.size() != 0)
					{
						throw new EOFException("Unexpected end of JSON data");
					}
					return stringBuilder.ToString();
				case 34:
				{
					stringBuilder.append(unchecked((char)ch));
					// escaped marks a preceding backslash so that \" does not end the string; a
					// second backslash clears it, so "a\\" ends at its last quote. Commas and
					// brackets inside strings are copied and never counted.
					int escaped = 0;
					int next;
					while ((next = this.read()) != -1)
					{
						stringBuilder.append(unchecked((char)next));
						if (next == 34 && escaped == 0)
						{
							break;
						}
						escaped = ((escaped != 0 || next != 92) ? 0 : 1);
					}
					continue;
				}
				case 44:
					if (stack.size() == 0)
					{
						this.unread(ch);
						return stringBuilder.ToString();
					}
					stringBuilder.append(unchecked((char)ch));
					continue;
				case 91:
				case 123:
					// Entering [ or { saves the outer closer and makes ] or } current. For
					// [1,{"a":2}] the } pops back ], and the final ] pops back the outer level.
					stack.push(new Character(unchecked((char)closing)));
					closing = ((ch == 91) ? 93 : 125);
					stringBuilder.append(unchecked((char)ch));
					continue;
				case 93:
				case 125:
					// At depth zero this closer belongs to the enclosing object or array, so it is
					// pushed back.
					if (stack.size() == 0)
					{
						this.unread(ch);
						return stringBuilder.ToString();
					}
					break;
				}
				// Only the expected closer leaves a level; a ] or } that does not match is copied
				// without changing depth.
				if (ch == closing)
				{
					closing = ((Character)stack.pop()).charValue();
				}
				stringBuilder.append(unchecked((char)ch));
			}
		}

		/// <summary>
		/// Reads one top-level array whose elements are parsed in order to the matching types in
		/// tarr, so {int, String} with [1,"x"] gives {1, "x"}. A comma must follow every element
		/// but the last and ] must follow the last, so the array needs exactly tarr.Length
		/// elements.
		/// </summary>
		internal virtual object[] parse(Type[] tarr)
		{
			object[] array = new object[tarr.Length];
			int first = this.skipWhitespace();
			if (first == 91)
			{
				for (int i = 0; i < tarr.Length; i++)
				{
					array[i] = this.parse(tarr[i]);
					int separator = this.skipWhitespace();
					if (separator == -1)
					{
						throw new EOFException("Unexpected end of stream");
					}
					if (separator == 44)
					{
						if (i >= tarr.Length - 1)
						{
							throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)separator)).toString());
						}
					}
					else if (separator == 93)
					{
						if (i < tarr.Length - 1)
						{
							throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)separator)).toString());
						}
					}
					else
					{
						throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)separator)).append(" [").append(separator).append("]").toString());
					}
				}
				return array;
			}
			if (first == -1)
			{
				// Empty or whitespace-only input ends up here.
				throw new EOFException("Unexpected end of stream, no data at all");
			}
			throw new JsonException(new StringBuilder().append("Unexpected character: ").append(unchecked((char)first)).append(" [").append(first).append("]").toString());
		}

		internal override object readUnconverted()
		{
			// The next value comes back as unparsed JSON text, and any delimiter after it is left
			// for the caller.
			return this.readRaw();
		}
	}
}
