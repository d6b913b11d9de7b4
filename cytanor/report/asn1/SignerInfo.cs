/*
 * Encodes a signer's record as a SEQUENCE of version, issuer and serial, digest algorithm,
 * encryption algorithm and the digest as an OCTET STRING, in that order.
 */
using System;

namespace cytanor.report.asn1
{
	public class SignerInfo : Object
	{
		private IssuerAndSerial issuerAndSerial;

		private AlgorithmIdentifier digestAlgorithm;

		private AlgorithmIdentifier encryptionAlgorithm;

		private byte[] encryptedDigest;

		public virtual Asn1Node Encode(DerWriter writer, Asn1Node parent)
		{
			Asn1Node node = writer.BeginSequence(parent);
			// Always writes version 1, whatever the constructor received; other values only
			// produce a warning when BaseUtils.isWarning is set.
			writer.WriteInt(1, node);
			issuerAndSerial.Encode(writer, node);
			digestAlgorithm.Encode(writer, node);
			encryptionAlgorithm.Encode(writer, node);
			writer.WriteOctetString(encryptedDigest, node);
			return node;
		}

		internal SignerInfo(int version, IssuerAndSerial issuer, AlgorithmIdentifier digest, AlgorithmIdentifier encryption, byte[] barr)
		{
			if (version != 1 && BaseUtils.isWarning())
			{
				BaseUtils.warning("pdf export: version of signer info <> 1");
			}
			issuerAndSerial = issuer;
			digestAlgorithm = digest;
			encryptionAlgorithm = encryption;
			encryptedDigest = barr;
		}
	}
}
