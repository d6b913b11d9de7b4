/*
 * Streams Json text into an Appendable by sorting each value into the category JsonTypeInfo
 * reports for its class. writeValue is the entry point and the point of recursion: collections,
 * maps, arrays and plain objects write their own brackets and commas, then call writeValue for
 * each element, map value or field value. Text, map keys, field names and enum names are all
 * quoted and escaped through writeString.
 */
using java.lang;
using java.lang.reflect;
using java.util;

namespace cytanor.lib.json
{ 
    /// <summary>
    /// A Writer that can stream the encoding of objects as json.
    /// </summary>
	public class JsonWriter : Object
	{
		private readonly Appendable writer;

		internal virtual void writeValue(object obj)
		{
			if (obj == null)
			{
				this.writer.append("null");
			}
			else
			{
                // Any category code not listed below, including 7, falls through to field-by-field
                // object output.
                JsonTypeInfo jsonType = JsonTypeInfo.Get(Object.instancehelper_getClass(obj));
                switch (jsonType.GetJsonType())
                {
                    case 1:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        // These categories are written as their String.valueOf text, without
                        // quotes.
                        this.writer.append(String.valueOf(obj));
                        break;
                    case 2:
                    case 16:
                        writeString(Object.instancehelper_toString(obj));
                        break;
                    case 3:
                        writeCollection((Collection)obj);
                        break;
                    case 4:
                        writeMap((Map)obj);
                        break;
                    case 5:
                    case 17:
                        this.writeArray(obj);
                        break;
                    case 6:
                        Enum @enum = (Enum)obj;
                        writeString(@enum.name());
                        break;
                    case 8:
                        Date date = (Date)obj;
                        // Dates are written as an unquoted number, the milliseconds returned by
                        // getTime.
                        this.writer.append(Long.toString(date.getTime()));
                        break;
                    default:
                        writeFields(obj, jsonType);
                        break;
                }
			}
		}

        /// <summary>
        /// Serialize all fields of an object
        /// </summary>
		private void writeFields(object obj, JsonTypeInfo jsonType)
		{
			// num marks the first member: it is nonzero until one member is written, so a comma
			// comes before every later member; the collection, map and array writers work the same
			// way.
			int num = 1;
			this.writer.append('{');
			Field[] array = jsonType.GetFields();
            foreach (Field field in array)
            {
                try
                {
                    if (num != 0)
                    {
                        num = 0;
                    }
                    else
                    {
                        this.writer.append(',');
                    }
                    this.writeString(field.getName());
                    this.writer.append(':');
                    object value = field.get(obj);
                    this.writeValue(value);
                }
                catch (IllegalAccessException ex)
                {
                    Throwable.instancehelper_printStackTrace(ex);
                }
                catch (StackOverflowError ex)
                {
                    // A reference cycle or very deep nesting makes writeValue recurse until the
                    // stack overflows. Each writeFields frame the error passes through attaches a
                    // JsonException holding String.valueOf of its object, with an empty stack
                    // trace, so the error ends up listing the chain of objects.
                    JsonException jsonException = new JsonException(String.valueOf(obj));
                    Throwable.instancehelper_setStackTrace(jsonException, new StackTraceElement[0]);
                    Throwable.instancehelper_addSuppressed(ex, jsonException);
                    // If ex kept no suppressed exception (suppression disabled), a new
                    // StackOverflowError with the same message and stack trace carries the note
                    // and is thrown instead.
                    if (Throwable.instancehelper_getSuppressed(ex).Length == 0)
                    {
                        StackOverflowError error = new StackOverflowError(Throwable.instancehelper_getMessage(ex));
                        Throwable.instancehelper_addSuppressed(error, jsonException);
                        if (Throwable.instancehelper_getSuppressed(error).Length > 0)
                        {
                            Throwable.instancehelper_setStackTrace(error, Throwable.instancehelper_getStackTrace(ex));
                            throw error;
                        }
                    }
                    throw ex;
                }
            }
			this.writer.append('}');
		}

		private void writeString(string str)
		{
			this.writer.append('"');
			int length = str.Length;
			for (int i = 0; i < length; i++)
			{
				// For named control characters, num becomes the escape letter and a backslash is
				// appended here; the shared append below then writes the letter, so a tab (9)
				// comes out as \t.
				int num = str[i];
				switch (num)
				{
				case 8:
					num = 98;
					this.writer.append('\\');
					break;
				case 9:
					num = 116;
					this.writer.append('\\');
					break;
				case 10:
					num = 110;
					this.writer.append('\\');
					break;
				case 12:
					num = 102;
					this.writer.append('\\');
					break;
				case 13:
					num = 114;
					this.writer.append('\\');
					break;
				case 34:
				case 92:
					this.writer.append('\\');
					break;
				default:
					if (num <= 31)
					{
						this.writer.append("\\u");
						this.writer.append(Character.forDigit(num >> 12 & 15, 16));
						this.writer.append(Character.forDigit(num >> 8 & 15, 16));
						this.writer.append(Character.forDigit(num >> 4 & 15, 16));
						this.writer.append(Character.forDigit(num & 15, 16));
						continue;
					}
					break;
				}
				this.writer.append((char)num);
			}
			this.writer.append('"');
		}

        /// <summary>
        /// Serialize a java.util.Collection
        /// </summary>
		private void writeCollection(Collection c)
		{
			int num = 1;
			this.writer.append('[');
			Iterator iterator = c.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				if (num != 0)
				{
					num = 0;
				}
				else
				{
					this.writer.append(',');
				}
				this.writeValue(obj);
			}
			this.writer.append(']');
		}

        /// <summary>
        /// Serialize a java.util.Map 
        /// </summary>
		private void writeMap(Map m)
		{
			int num = 1;
			this.writer.append('{');
			Iterator iterator = m.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				if (num != 0)
				{
					num = 0;
				}
				else
				{
					this.writer.append(',');
				}
				// Each key is quoted text from String.valueOf, so a null key is written as the
				// quoted word null, and different keys with the same text produce repeated Json
				// names.
				this.writeString(String.valueOf(entry.getKey()));
				this.writer.append(':');
				this.writeValue(entry.getValue());
			}
			this.writer.append('}');
		}

        /// <summary>
        /// Serialize a object that is an array 
        /// </summary>
        private void writeArray(object obj)
        {
            int num = 1;
            // Reflective array access handles any array type, including primitive arrays, whose
            // elements come back boxed.
            int length = Array.getLength(obj);
            this.writer.append('[');
            for (int i = 0; i < length; i++)
            {
                if (num != 0)
                {
                    num = 0;
                }
                else
                {
                    this.writer.append(',');
                }
                object value = Array.get(obj, i);
                this.writeValue(value);
            }
            this.writer.append(']');
        }

		internal JsonWriter(Appendable writer) : base()
		{
			// The caller owns the Appendable; this class only appends to it and never flushes or
			// closes it.
			this.writer = writer;
		}
	}
}
