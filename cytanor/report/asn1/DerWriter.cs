/*
 * Writes DER structures through factory methods that each create a node under the given parent,
 * and the first node created becomes the root that GetEncoded serialises. Primitive writers call
 * Encode on the new node, which emits only the tag and marks it encoded, then append length and
 * content to that stream, so the parent later collects the finished element. Nodes from
 * BeginSequence, BeginSet and BeginTagged stay open until the root is encoded.
 */
using System;
using cytanor.shared.utils;
using java.math;

namespace cytanor.report.asn1
{
	public class DerWriter : Object
	{
		private Asn1Node root;

		internal virtual Asn1Node BeginTagged(int tagClass, int tag, Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(tagClass, true, tag, parent);
			SetRoot(node);
			return node;
		}

		internal virtual Asn1Node WriteInt(int value, Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, false, 2, parent);
			SetRoot(node);
			// Starts at the top byte and drops leading bytes that are only sign extension (0 when
			// non-negative, 255 when negative), stopping early if the next byte's top bit would
			// flip the sign; e.g. 128 keeps a leading 0 and is written as 0, 128, while 1 is
			// written as 1.
			int shift = 24;
			int current = (int)((uint)value >> shift & 255);
			while (true)
			{
				shift += -8;
				if (shift < 0 || (value < 0 || current != 0) && (value >= 0 || current != 255))
				{
					break;
				}
				int next = (int)((uint)value >> shift & 255);
				if (value >= 0 && (next & 128) != 0)
				{
					break;
				}
				if (value < 0 && (next & 128) == 0)
				{
					break;
				}
				current = next;
			}
			shift += 8;
			MemoryStream memoryStream = node.Encode();
			WriteLength(shift / 8 + 1, memoryStream);
			while (shift >= 0)
			{
				int octet = value >> shift & 255;
				memoryStream.write(octet);
				shift += -8;
			}
			return node;
		}

		internal virtual Asn1Node WriteOidString(string str, Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, false, 6, parent);
			SetRoot(node);
			// The arcs go to a scratch stream first, so their length is known before it is
			// written.
			MemoryStream memoryStream = new MemoryStream();
			ObjectIdentifiers.WriteOid(str, memoryStream);
			MemoryStream memoryStream2 = node.Encode();
			WriteLength(memoryStream.size(), memoryStream2);
			memoryStream.writeTo(memoryStream2);
			return node;
		}

		internal virtual Asn1Node BeginSequence(Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, true, 16, parent);
			SetRoot(node);
			return node;
		}

		internal virtual Asn1Node BeginSet(Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, true, 17, parent);
			SetRoot(node);
			return node;
		}

		internal static void WriteLength(int i, MemoryStream ms)
		{
			int length = i;
			if (length <= 127)
			{
				ms.write(length);
			}
			else
			{
				// Long form writes a placeholder byte, then the length's big-endian bytes without
				// leading zeros, then patches the placeholder to 128 plus their count; e.g. 300
				// becomes 130, 1, 44.
				int pos = ms.size();
				ms.write(0);
				int shift = 24;
				int started = 0;
				while (true)
				{
					if (shift < 0)
					{
						break;
					}
					int octet = (int)((uint)i >> shift & 255);
					if (octet != 0 || started != 0)
					{
						ms.write(octet);
						started = 1;
					}
					shift += -8;
				}
				int lengthHeader = 128 | ms.size() - pos - 1;
				ms.replaceByte(lengthHeader, pos);
			}
		}

		internal virtual Asn1Node WriteBigInteger(BigInteger bi, Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, false, 2, parent);
			SetRoot(node);
			byte[] array = bi.toByteArray();
			MemoryStream memoryStream = node.Encode();
			WriteLength(array.Length, memoryStream);
			memoryStream.write(array);
			return node;
		}

		internal DerWriter()
		{
		}

		internal virtual Asn1Node WriteOctetString(byte[] barr, Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, false, 4, parent);
			SetRoot(node);
			MemoryStream memoryStream = node.Encode();
			WriteLength(barr.Length, memoryStream);
			for (int i = 0; i < barr.Length; i++)
			{
				memoryStream.write((sbyte)barr[i]);
			}
			return node;
		}

		internal virtual MemoryStream GetEncoded()
		{
			// Returns null when no node has been created.
			if (root != null)
			{
				return root.Encode();
			}
			return null;
		}

		internal virtual Asn1Node WriteNull(Asn1Node parent)
		{
			Asn1Node node = new Asn1Node(0, false, 5, parent);
			SetRoot(node);
			MemoryStream memoryStream = node.Encode();
			memoryStream.write(0);
			return node;
		}

		private void SetRoot(Asn1Node node)
		{
			if (root == null)
			{
				root = node;
			}
		}
	}
}
