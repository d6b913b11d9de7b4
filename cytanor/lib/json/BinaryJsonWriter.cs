/*
 * Serializes a Java object graph into a compact tagged binary form. The constructor emits a
 * four-byte header, then each writeValue call emits one value whose first byte selects its kind.
 * writeValue looks up the runtime class's JsonTypeInfo and dispatches to helpers, which recurse
 * back into writeValue for elements, map entries and fields. Field names are shared across the
 * writer's whole life: each distinct name is written once as a string and afterwards as its index,
 * so a reader must consume values in the same order.
 */
using System;
using cytanor.lib.io;
using ikvm.lang;

namespace cytanor.lib.json
{
	internal class BinaryJsonWriter
	{
		internal const int TOKEN_NULL = 33;

		internal const int TOKEN_FALSE = 34;

		internal const int TOKEN_TRUE = 35;

		internal const int TOKEN_POS_INT = 36;

		internal const int TOKEN_NEG_INT = 37;

		internal const int TOKEN_FLOAT = 38;

		internal const byte TOKEN_DOUBLE = 39;

		internal const int TOKEN_START_ARRAY = 40;

		internal const int TOKEN_START_OBJECT = 41;

		internal const int TOKEN_START_MAP = 42;

		internal const int TOKEN_END = 43;

		internal const int TOKEN_STRING = 44;

		internal const int TOKEN_BYTES = 45;

		internal const int TOKEN_SMALL_STRING_PREFIX = 64;

		internal const int TOKEN_SMALL_POS_INT_PREFIX = 128;

		internal const int TOKEN_SMALL_NEG_INT_PREFIX = 160;

		private global::java.io.OutputStream output;

		/// <summary>
		/// Maps each field name already written to its index, assigned in order of first
		/// appearance; it is never cleared, so indices span every object written through this
		/// instance.
		/// </summary>
		private global::java.util.HashMap fieldNames;

		/// <summary>
		/// Created lazily by getCallerId and passed to Field.get for reflective reads.
		/// </summary>
		private static global::ikvm.@internal.CallerID callerId;

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		internal BinaryJsonWriter(global::java.io.OutputStream os)
		{
			this.fieldNames = new global::java.util.HashMap();
			this.output = os;
			// The header bytes go out before any value, so a reader meets them at the very start
			// of the stream.
			os.write(66);
			os.write(79);
			os.write(78);
			os.write(0);
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdentity();
			}
			return callerId;
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeVarIntHigh(long l)
		{
			// Writes the higher 7-bit groups most significant first, each with its top bit clear;
			// recursion stops at zero, so leading zero groups are dropped. The unsigned shift lets
			// negative input reach zero.
			if (l != 0L)
			{
				this.writeVarIntHigh((long)((ulong)l >> 7));
				this.output.write((sbyte)(l & 127L));
			}
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeVarInt(long l)
		{
			// The final group gets its top bit set to mark the end, e.g. 300 gives 2 then 128+44 =
			// 172; any value below 128 takes one byte.
			this.writeVarIntHigh((long)((ulong)l >> 7));
			this.output.write((sbyte)(128L + (l & 127L)));
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeNumber(long l)
		{
			// Negatives are complemented first, so -1 becomes 0 and is written as 160, and -5 as
			// 164; non-negatives 0..31 become 128+n, e.g. 5 gives 133.
			if (l < 0L)
			{
				l ^= -1L;
				if (l <= 31L)
				{
					this.output.write(160 + (int)l);
					return;
				}
				// Larger magnitudes take a token byte and then the varint, e.g. 32 gives 36,160
				// and -40 gives 37 and then the varint of 39, which is 167.
				this.output.write(37);
			}
			else
			{
				if (l <= 31L)
				{
					this.output.write(128 + (int)l);
					return;
				}
				this.output.write(36);
			}
			this.writeVarInt(l);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeNumber(double d)
		{
			long l = (long)d;
			// Whole values within plus or minus 2^21 take the integer path, so 3.0 costs one byte;
			// others, such as 2.5, take token 39 and the eight IEEE bits, most significant byte
			// first.
			if (l == d && l < 2097152L && l >= -2097152L)
			{
				this.writeNumber(l);
				return;
			}
			long num = global::java.lang.Double.doubleToLongBits(d);
			this.output.write(39);
			this.output.write((int)(num >> 56));
			this.output.write((int)(num >> 48));
			this.output.write((int)(num >> 40));
			this.output.write((int)(num >> 32));
			this.output.write((int)(num >> 24));
			this.output.write((int)(num >> 16));
			this.output.write((int)(num >> 8));
			this.output.write((int)num);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeNumber(float f)
		{
			int num = (int)f;
			// Same rule as for doubles, with four bytes of bits.
			if (num == f && num < 2097152 && num >= -2097152)
			{
				this.writeNumber(num);
				return;
			}
			int num2 = global::java.lang.Float.floatToIntBits(f);
			this.output.write(38);
			this.output.write(num2 >> 24);
			this.output.write(num2 >> 16);
			this.output.write(num2 >> 8);
			this.output.write(num2);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeObject(object obj, JsonTypeInfo d)
		{
			this.output.write(41);
			global::java.lang.reflect.Field[] array = d.GetFields();
			for (int i = 0; i < array.Length; i++)
			{
				try
				{
					global::java.lang.reflect.Field field = array[i];
					string name = field.getName();
					// A name seen before is replaced by its index, written like any integer, so
					// repeating the first name ever written costs one byte, 128.
					global::java.lang.Integer integer = (global::java.lang.Integer)this.fieldNames.get(name);
					if (integer == null)
					{
						this.writeString(name);
						// The index is the map size before insertion, so indices run 0, 1, 2 in
						// order of first use.
						this.fieldNames.put(name, global::java.lang.Integer.valueOf(this.fieldNames.size()));
					}
					else
					{
						this.writeNumber(integer.intValue());
					}
					this.writeValue(field.get(obj, getCallerId()));
				}
				catch (global::java.lang.IllegalAccessException ex)
				{
					// An inaccessible field is reported to stderr and the loop moves on to the
					// next field.
					ex.printStackTrace(global::java.lang.System.err);
				}
				catch (global::System.Exception ex2)
				{
					// Only a stack overflow, such as one from a cycle in the graph, is handled
					// here; other exceptions propagate. The object's string form is attached as a
					// suppressed JsonException with an empty trace. If suppression is disabled on
					// that error, a fresh StackOverflowError with the original trace carries it
					// instead.
					global::java.lang.StackOverflowError ex3 = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.StackOverflowError>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (ex3 == null)
					{
						throw;
					}
					JsonException jsonException = new JsonException(global::java.lang.String.valueOf(obj));
					jsonException.setStackTrace(new global::java.lang.StackTraceElement[0]);
					ex3.addSuppressed(jsonException);
					if (ex3.getSuppressed().Length == 0)
					{
						global::java.lang.StackOverflowError ex5 = new global::java.lang.StackOverflowError(ex3.getMessage());
						ex5.addSuppressed(jsonException);
						if (ex5.getSuppressed().Length > 0)
						{
							ex5.setStackTrace(ex3.getStackTrace());
							throw ex5;
						}
					}
					throw ex3;
				}
			}
			this.output.write(43);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeString(string str)
		{
			// Length counts UTF-16 chars, not encoded bytes: up to 31 chars gives one byte 64+len,
			// e.g. "abc" gives 67, and longer strings use token 44 and a varint.
			int num = global::java.lang.String.instancehelper_length(str);
			if (num <= 31)
			{
				this.output.write(64 + num);
			}
			else
			{
				this.output.write(44);
				this.writeVarInt(num);
			}
			// A new UTF8StreamWriter is made for each string over the same stream, and
			// flushSurrogate is called before it is dropped.
			global::cytanor.lib.io.UTF8StreamWriter utf8StreamWriter = new global::cytanor.lib.io.UTF8StreamWriter(this.output);
			utf8StreamWriter.write(str);
			utf8StreamWriter.flushSurrogate();
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeCollection(global::java.util.Collection c)
		{
			// Elements follow as full values until end token 43, and no count is written.
			this.output.write(40);
			global::java.util.Iterator iterator = c.iterator();
			while (iterator.hasNext())
			{
				object obj = iterator.next();
				this.writeValue(obj);
			}
			this.output.write(43);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeMap(global::java.util.Map m)
		{
			this.output.write(42);
			global::java.util.Iterator iterator = m.entrySet().iterator();
			while (iterator.hasNext())
			{
				global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
				// Keys are written as full values, not through the field-name table.
				this.writeValue(entry.getKey());
				this.writeValue(entry.getValue());
			}
			this.output.write(43);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeArray(object obj)
		{
			this.output.write(40);
			// Arrays of any component type are read reflectively, so primitive elements are boxed
			// and dispatched like other values.
			int length = global::java.lang.reflect.Array.getLength(obj);
			for (int i = 0; i < length; i++)
			{
				this.writeValue(global::java.lang.reflect.Array.@get(obj, i));
			}
			this.output.write(43);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		private void writeBytes(byte[] barr)
		{
			this.output.write(45);
			// Unlike strings, byte arrays always carry a varint length, followed by the raw bytes.
			this.writeVarInt(barr.Length);
			this.output.write(barr);
		}

		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException"
		})]
		internal virtual void writeValue(object obj)
		{
			// Null always becomes the single byte 33.
			if (obj == null)
			{
				this.output.write(33);
				return;
			}
			JsonTypeInfo descriptor = JsonTypeInfo.Get(global::java.lang.Object.instancehelper_getClass(obj));
			int num = descriptor.GetJsonType();
			switch (num)
			{
			case 2:
				this.writeString(global::java.lang.Object.instancehelper_toString(obj));
				return;
			case 3:
				this.writeCollection((global::java.util.Collection)obj);
				return;
			case 4:
				this.writeMap((global::java.util.Map)obj);
				return;
			case 5:
				this.writeArray(obj);
				return;
			case 6:
				this.writeString(((global::java.lang.Enum)obj).name());
				return;
			case 7:
				this.writeObject(obj, descriptor);
				return;
			default:
				if (num != 17)
				{
					switch (num)
					{
					case 9:
						this.output.write(((global::java.lang.Boolean)obj).booleanValue() ? 35 : 34);
						return;
					case 10:
					case 11:
					case 12:
					case 13:
						// Codes 10 to 13 share the integer path through longValue.
						this.writeNumber(((global::java.lang.Number)obj).longValue());
						return;
					case 14:
						this.writeNumber(((global::java.lang.Float)obj).floatValue());
						return;
					case 15:
						this.writeNumber(((global::java.lang.Double)obj).doubleValue());
						return;
					case 16:
						// A char binds to the long overload, so it is written as its numeric code,
						// e.g. 'A' as 36 then 193.
						this.writeNumber(((global::java.lang.Character)obj).charValue());
						return;
					default:
					{
						// Any type code not handled above raises a JsonException naming the code.
						throw new JsonException(new global::java.lang.StringBuilder().append("Unknown json type: ").append(num).toString());
					}
					}
				}
				else
				{
					this.writeBytes((byte[])obj);
				}
				break;
			case 8:
				// A Date is written as its millisecond time through the integer encoding.
				this.writeNumber(((global::java.util.Date)obj).getTime());
				return;
			}
		}

		private sealed class CallerIdentity : global::ikvm.@internal.CallerID
		{
			internal CallerIdentity()
			{
			}
		}
	}
}
