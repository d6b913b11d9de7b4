/*
 * Holds the parts of a signed-data structure and writes them as DER through a DerWriter. Encode
 * nests, inside an outer sequence and a content-type identifier, a tagged block carrying the
 * version, the digest algorithm set, an inner content-type sequence, the certificates and the
 * signer info set. It then returns the outer node.
 */
using java.lang;
using java.security.cert;
namespace cytanor.report.asn1;

public class SignedData : java.lang.Object
{
	private int version;

	private AlgorithmIdentifier[] digestAlgorithms;

	private X509Certificate[] certificates;

	private SignerInfo[] signerInfos;

	internal SignedData(int version, AlgorithmIdentifier[] digestAlgorithms, SignedAttribute c, X509Certificate[] xcarr, X509CRL[] xcrlarr, SignerInfo[] signerInfos)
	{
		this.version = 1;
		this.version = version;
		this.digestAlgorithms = digestAlgorithms;
		this.certificates = xcarr;
		this.signerInfos = signerInfos;
	}

	public virtual Asn1Node Encode(DerWriter c, Asn1Node b)
	{
		Asn1Node b2 = c.BeginSequence(b);
		c.WriteOidString("1.2.840.113549.1.7.2", b2);
		Asn1Node b3 = c.BeginTagged(2, 0, b2);
		Asn1Node b4 = c.BeginSequence(b3);
		c.WriteInt(version, b4);
		Asn1Node b5 = c.BeginSet(b4);
		for (int i = 0; i < digestAlgorithms.Length; i++)
		{
			AlgorithmIdentifier g = digestAlgorithms[i];
			g.Encode(c, b5);
		}
		Asn1Node b6 = c.BeginSequence(b4);
		c.WriteOidString("1.2.840.113549.1.7.1", b6);
		Asn1Node b7 = c.BeginTagged(2, 0, b4);
		for (int j = 0; j < certificates.Length; j++)
		{
			X509Certificate x509Certificate = certificates[j];
			try
			{
				// Each certificate is inserted in its already encoded form. One that fails to
				// encode is reported and skipped, and the output continues without it.
				byte[] array = x509Certificate.getEncoded();
				Asn1Node.FromBytes(b7, array);
			}
			catch (System.Exception ex2)
			{
				BaseUtils.error(new StringBuilder().append("certificate can't be encoded: ").append(Throwable.instancehelper_getMessage(ex2)).toString());
			}
		}
		Asn1Node b8 = c.BeginSet(b4);
		// Each signer info encodes itself into the final set.
		for (int k = 0; k < signerInfos.Length; k++)
		{
			SignerInfo signerInfo = signerInfos[k];
			signerInfo.Encode(c, b8);
		}
		return b2;
	}
}
