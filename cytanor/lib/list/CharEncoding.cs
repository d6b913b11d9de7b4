/*
 * Caches the bytes of single Unicode code points encoded in one named charset, so the same
 * character is not encoded twice. The cache is an open-addressing hash table of parallel key and
 * value arrays with linear probing. get probes for a code point; if it reaches an empty slot, it
 * encodes the point, stores it through put and returns it. put first grows the table through
 * rehash once it is three-quarters full, and rehash re-inserts every entry through put.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.list
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "java.io.Serializable" })]
	public class CharEncoding : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = -2334712454769768889L;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private java.nio.charset.Charset cpm;

		// Code point held in each slot; meaningful only where the matching values slot is
		// non-null.
		private int[] keys;

		// Number of occupied slots, checked against three-quarters of the capacity before each
		// insert.
		private int count;

		// Encoded bytes per slot; a null entry marks an empty slot, and reaching one ends a probe.
		private byte[][] values;

		[LineNumberTable(new byte[] { 159, 119, 130, 104, 104, 110, 104, 109, 109, 104, 102, 102, 101, 235, 60, 231, 71 })]
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rehash()
		{
			int[] oldKeys = keys;
			byte[][] oldValues = values;
			// Capacity goes from 63 to 127, then to 255. Doubling and then setting the low four
			// bits keeps the size odd.
			int capacity = keys.Length * 2 | 15;
			// Reset because put counts each copied entry again.
			count = 0;
			keys = new int[capacity];
			values = new byte[capacity][];
			for (int idx = 0; idx < oldKeys.Length; idx++)
			{
				byte[] bytes = oldValues[idx];
				if (bytes != null)
				{
					put(oldKeys[idx], bytes);
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 124, 130, 125, 135, 148, 111, 106, 132, 106, 106, 111, 226, 57, 255, 0, 75 })]
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void put(int i, byte[] barr)
		{
			// The threshold is truncated. With 63 slots, 0.75 * 63 = 47.25 becomes 47, so the 48th
			// insert rehashes first.
			if (count >= ByteCodeHelper.f2i(0.75f * keys.Length))
			{
				rehash();
			}
			// A collision moves on to the next slot, wrapping to 0 after the last. put does not
			// check for an existing equal key, and get calls it only after finding the key absent.
			int index = i % keys.Length;
			for (int probes = 0; probes < keys.Length; probes++)
			{
				if (values[index] == null)
				{
					keys[index] = i;
					values[index] = barr;
					count++;
					return;
				}
				index = (index + 1) % keys.Length;
			}
		}

		[LineNumberTable(new byte[] { 159, 135, 130, 105, 110, 110, 109, 123 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.nio.charset.UnsupportedCharsetException" })]
		public CharEncoding(string codepage)
		{
			keys = new int[63];
			values = new byte[63][];
			// Charset.forName throws for a charset name that is not supported.
			cpm = java.nio.charset.Charset.forName(codepage);
			// Code point 32, the space character, is cached from the start.
			put(32, java.lang.String.instancehelper_getBytes(" ", cpm));
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 116, 114, 106, 143, 99, 135, 105, 
			106, 113, 110, 120, 99, 179, 112, 106, 126, 99, 
			227, 44, byte.MaxValue, 0, 89
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] get(int key)
		{
			int index = key % keys.Length;
			for (int probes = 0; probes < keys.Length; probes++)
			{
				byte[] cached = values[index];
				if (keys[index] == key && cached != null)
				{
					return cached;
				}
				// Entries are never removed, so an empty slot proves the key is not cached, and
				// the character is encoded here.
				if (cached == null)
				{
					string text;
					// Code points above the 16-bit range become a surrogate pair. For 128512, the
					// offset is 62976, the high char is 55296 | 61 = 55357 and the low char is
					// 56320 | 512 = 56832.
					if (key >= 65536)
					{
						int offset = key - 65536;
						char low = (char)(56320 | (offset & 1023));
						char high = (char)(55296 | (offset >> 10));
						text = new string(new char[]
						{
							high,
							low
						});
					}
					else
					{
						text = new string(new char[]
						{
							(char)key
						});
					}
					try
					{
						byte[] bytes = java.lang.String.instancehelper_getBytes(text, cpm);
						put(key, bytes);
						return bytes;
					}
					catch (Exception)
					{
						// A failure while encoding or storing returns null to the caller.
						return null;
					}
				}
				index = (index + 1) % keys.Length;
			}
			// Reached only when every slot was probed without finding a match or an empty slot.
			return null;
		}

		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getCodepage()
		{
			return cpm.name();
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(CharEncoding o)
		{
			java.io.Serializable serializable = default(java.io.Serializable);
			serializable.__ref__ = o;
			return serializable;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected CharEncoding(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
