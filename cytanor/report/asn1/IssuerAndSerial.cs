/*
 * Encodes a SEQUENCE of the issuer name, inserted as already-encoded DER bytes, followed by the
 * serial number as an INTEGER.
 */
using System;
using java.math;

namespace cytanor.report.asn1
{
	public class IssuerAndSerial : Object
	{
		private byte[] issuer;

		private BigInteger serialNumber;

		internal IssuerAndSerial(byte[] barr, BigInteger bi)
		{
			issuer = barr;
			serialNumber = bi;
		}

		public virtual Asn1Node Encode(DerWriter writer, Asn1Node parent)
		{
			Asn1Node node = writer.BeginSequence(parent);
			if (issuer != null)
			{
				Asn1Node.FromBytes(node, issuer);
			}
			else
			{
				// A null issuer goes to BaseUtils.error instead.
				BaseUtils.error("issure name is not defined");
			}
			writer.WriteBigInteger(serialNumber, node);
			return node;
		}
	}
}
