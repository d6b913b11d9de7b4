/*
 * Produces a PKCS#7 SignedData encoding for the given signer. CreateSignature first encodes an
 * empty digest through EncodeDigest and reports its length to signer.SetTag. Without sign, that
 * encoding is the result. Otherwise it assembles a SignedData from the X509 certificate's issuer
 * and serial, a digest algorithm chosen by name, the RSA encryption OID and the X509 part of the
 * certificate chain, then DER-encodes it with a fresh DerWriter.
 */
using System;
using java.math;
using java.security.cert;
using Certificate = java.security.cert.Certificate;

namespace cytanor.report.asn1
{
	public class Pkcs7Signer : Object
	{
		public static byte[] CreateSignature(cytanor.report.certificate.CertificateSigner signer, bool sign)
		{
			byte[] result = null;
			byte[] emptySignature = EncodeDigest(signer, null);
			signer.SetTag(emptySignature.Length);
			if (sign)
			{
				Certificate certificate = signer.getCertificate();
				string digestName = signer.GetDigestAlgorithm();
				int keyLength = signer.GetKeyType();
				// One byte per 8 bits of key length, e.g. 256 bytes when GetKeyType returns 2048;
				// this array goes to the SignerInfo as its digest.
				byte[] digest = new byte[keyLength / 8];
				// A certificate that is not X509 leaves result null.
				if (certificate is X509Certificate x509Certificate)
				{
					BigInteger serialNumber = x509Certificate.getSerialNumber();
					javax.security.auth.x500.X500Principal issuer = x509Certificate.getIssuerX500Principal();
					// Digest names other than SHA1, MD5 and SHA256 leave the OID null.
					string digestOid = null;
					if ("SHA1".Equals(digestName))
					{
						digestOid = "1.3.14.3.2.26";
					}
					else if ("MD5".Equals(digestName))
					{
						digestOid = "1.2.840.113549.2.5";
					}
					else if ("SHA256".Equals(digestName))
					{
						digestOid = "2.16.840.1.101.3.4.2.1";
					}
					AlgorithmIdentifier digestAlgorithm = new AlgorithmIdentifier(digestOid, null);
					AlgorithmIdentifier[] digestAlgorithms = new AlgorithmIdentifier[] { digestAlgorithm };
					string contentTypeOid = "1.2.840.113549.1.9.3";
					SignedAttribute contentType = new SignedAttribute(contentTypeOid, null);
					Certificate[] chain = signer.GetCertificateChain();
					X509Certificate[] x509Chain = new X509Certificate[chain.Length];
					int x509Count = 0;
					for (int i = 0; i < chain.Length; i++)
					{
						if (chain[i] is X509Certificate)
						{
							x509Chain[x509Count++] = chain[i] as X509Certificate;
						}
						else
						{
							BaseUtils.error($"pdf signature error: certificate[{i}] is not a X509 certificate");
						}
					}
					// Non-X509 entries were skipped while filling, so the array is copied down to
					// its filled length.
					if (x509Count < chain.Length)
					{
						BaseUtils.warning($"certificate chain length: {x509Count} < {chain.Length}");
						X509Certificate[] shortened = new X509Certificate[x509Count];
						for (int j = 0; j < x509Count; j++)
						{
							shortened[j] = x509Chain[j];
						}
						x509Chain = shortened;
					}
					int version = 1;
					IssuerAndSerial issuerAndSerial = new IssuerAndSerial(issuer.getEncoded(), serialNumber);
					AlgorithmIdentifier signerDigestAlgorithm = digestAlgorithm;
					string encryptionOid = "1.2.840.113549.1.1.1";
					AlgorithmIdentifier encryptionAlgorithm = new AlgorithmIdentifier(encryptionOid, null);
					SignerInfo signerInfo = new SignerInfo(version, issuerAndSerial, signerDigestAlgorithm, encryptionAlgorithm, digest);
					SignerInfo[] signerInfos = new SignerInfo[] { signerInfo };
					SignedData signedData = new SignedData(version, digestAlgorithms, contentType, x509Chain, null, signerInfos);
					DerWriter writer = new DerWriter();
					signedData.Encode(writer, null);
					result = writer.GetEncoded().toByteArray();
				}
			}
			else
			{
				result = emptySignature;
			}
			return result;
		}

		public static byte[] EncodeDigest(cytanor.report.certificate.CertificateSigner signer, byte[] barr)
		{
			// Null input becomes keyLength/8 zero bytes; e.g. 2048 gives 256 bytes, encoded as 4,
			// 130, 1, 0 followed by the 256 bytes, 260 in all.
			if (barr == null)
			{
				int keyLength = signer.GetKeyType();
				barr = new byte[keyLength / 8];
			}
			DerWriter writer = new DerWriter();
			writer.WriteOctetString(barr, null);
			cytanor.shared.utils.MemoryStream memoryStream = writer.GetEncoded();
			return memoryStream.toByteArray();
		}
	}
}
