/*
 * Builds a tree of DER elements in which each node adds itself to its parent when constructed, so
 * children encode in creation order. Encode works bottom-up: a constructed node encodes each
 * child, joins their bytes, then writes its identifier octet, length and content into its own
 * stream. A primitive node writes only its tag byte, and the caller appends length and content to
 * the returned stream. The encoded flag makes later calls return that same stream.
 */
using System;
using cytanor.shared.utils;

namespace cytanor.report.asn1
{
	public partial class Asn1Node : Object
	{
		internal static string[] TagClassNames;

		private static string[] tagNames;

		internal static int[] TagWidths;

		private int tagClass;

		private bool constructed;

		private int tag;

		private MemoryStream stream = new MemoryStream();

		private java.util.Vector children = new java.util.Vector();

		private bool encoded;

		/// <summary>
		/// Wraps bytes that already form a complete DER element as a child, marked encoded so
		/// Encode returns them unchanged.
		/// </summary>
		internal static Asn1Node FromBytes(Asn1Node parent, byte[] barr)
		{
			Asn1Node node = new Asn1Node(parent);
			MemoryStream buffer = new MemoryStream(barr.Length);
			buffer.write(barr);
			node.stream = buffer;
			node.encoded = true;
			return node;
		}

		internal Asn1Node(int tagClass, bool constructed, int tag, Asn1Node parent)
			: this(parent)
		{
			this.tagClass = tagClass;
			this.constructed = constructed;
			this.tag = tag;
		}

		internal Asn1Node(Asn1Node parent)
		{
			if (parent != null)
			{
				parent.AddChild(this);
			}
		}

		private void AddChild(Asn1Node child)
		{
			children.addElement(child);
		}

		internal virtual MemoryStream Encode()
		{
			if (!encoded)
			{
				if (constructed)
				{
					MemoryStream content = null;
					for (int i = 0; i < children.size(); i++)
					{
						Asn1Node child = (Asn1Node)children.elementAt(i);
						MemoryStream childStream = child.Encode();
						if (i == 0)
						{
							content = childStream;
						}
						else
						{
							// The later children are appended to the first child's stream, which
							// becomes the content buffer.
							childStream.writeTo(content);
						}
					}
					if (tagClass != 0)
					{
						// The class goes in bits 7-6; e.g. class 2 with tag 0 gives 128, and with
						// the constructed bit 32 the identifier octet is 160.
						tag += (tagClass << 6);
					}
					stream.write(tag | 32);
					int length = ((content != null) ? content.size() : 0);
					DerWriter.WriteLength(length, stream);
					if (length != 0)
					{
						content.writeTo(stream);
					}
					children = null;
				}
				else
				{
					stream.write(tag);
				}
				encoded = true;
			}
			return stream;
		}

		static Asn1Node()
		{
			TagClassNames = new string[] { "UNIVERSAL", "APPLICATION", "CONTENT", "PRIVATE" };
			tagNames = new string[100];
			tagNames[1] = "BOOLEAN";
			tagNames[2] = "INTEGER";
			tagNames[3] = "BIT STRING";
			tagNames[4] = "OCTET STRING";
			tagNames[5] = "NULL";
			tagNames[6] = "OBJECT IDENTIFIER";
			tagNames[9] = "REAL";
			tagNames[10] = "ENUMERATED";
			tagNames[12] = "UTF8STRING";
			tagNames[16] = "SEQUENCE";
			tagNames[17] = "SET";
			tagNames[18] = "NUMERICAL STRING";
			tagNames[19] = "PRINTABLE STRING";
			tagNames[22] = "IA5 STRING";
			tagNames[26] = "VISIBLE STRING";
			tagNames[23] = "UTC TIME";
			TagWidths = new int[] { 11, 17, 17, 13, 19, 19 };
		}
	}
}
