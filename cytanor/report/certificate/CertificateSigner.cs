/*
 * Signs bytes with a private key and keeps that key's certificate and chain for callers building a
 * signature structure. A usable signer comes from WithAlgorithm. It copies the key material into a
 * new instance and prepares a java.security Signature for a digest-with-key algorithm name.
 * Instances made by the constructor alone have no Signature. Data is fed through UpdateAll or
 * UpdateRange, then Sign finishes it, wraps it with Pkcs7Signer.EncodeDigest and can hex-encode
 * it. Failures are passed to BaseUtils.error.
 */
using cytanor.report.asn1;
using cytanor.shared.utils;
using java.lang;
using java.security;
using Exception = System.Exception;
namespace cytanor.report.certificate
{
	public class CertificateSigner : Object
	{
		private readonly int privateKeyAlgorithm;

		private readonly PrivateKey privateKey;

		private readonly java.security.cert.Certificate certificate;

		private readonly java.security.cert.Certificate[] certificateChain;

		/// <summary>
		/// The key's own algorithm name (for example "RSA"), placed after "with" when getAlgorithm
		/// builds the full signature algorithm name.
		/// </summary>
		private readonly string digestEncryptionAlgorithm;

		/// <summary>
		/// Null on constructor-built instances; only WithAlgorithm assigns it.
		/// </summary>
		[System.NonSerialized]
		private Signature signature;

		/// <summary>
		/// Only stored and read back through SetTag and GetTag.
		/// </summary>
		private int signaturelength;

		public virtual void UpdateAll(byte[] barr)
		{
			UpdateRange(barr, 0, barr.Length);
		}

		public virtual byte[] Sign(bool flag)
		{
			byte[] array = null;
			try
			{
				// Covers every byte given to update since initSign.
				array = signature.sign();
				array = Pkcs7Signer.EncodeDigest(this, array);
				// When flag is true, the encoded bytes are replaced by their hex text form.
				if (flag)
				{
					var memoryStream = new MemoryStream();
					for (int i = 0; i < array.Length; i++)
					{
						memoryStream.writeByteAsHexString((sbyte)array[i]);
					}

					array = memoryStream.toByteArray();
					try
					{
						memoryStream.close();
					}
					catch (Exception)
					{
						// closing an in-memory stream is not expected to fail
					}
				}
			}
			catch (SignatureException ex)
			{
				// array is returned as it stood, null if sign() failed.
				BaseUtils.error("signing failed : " + Throwable.instancehelper_getMessage(ex));
			}

			return array;
		}

		public virtual byte[] SignEncoded(bool flag)
		{
			return Pkcs7Signer.CreateSignature(this, flag);
		}

		public virtual void UpdateRange(byte[] barr, int i1, int i2)
		{
			try
			{
				signature.update(barr, i1, i2);
			}
			catch (Exception ex)
			{
				BaseUtils.error("signing failed : " + Throwable.instancehelper_getMessage(ex));
			}
		}

		public virtual int GetTag()
		{
			return signaturelength;
		}

		internal CertificateSigner(int privateKeyAlgorithm, PrivateKey privateKey, java.security.cert.Certificate certificate, java.security.cert.Certificate[] certificateChain)
		{
			this.privateKeyAlgorithm = privateKeyAlgorithm;
			this.privateKey = privateKey;
			this.certificate = certificate;
			this.certificateChain = certificateChain;
			digestEncryptionAlgorithm = privateKey.getAlgorithm();
		}

		internal virtual CertificateSigner WithAlgorithm(string digestAlgorithm)
		{
			// Each call gets its own Signature, leaving this instance unchanged.
			CertificateSigner s = new CertificateSigner(privateKeyAlgorithm, privateKey, certificate, certificateChain);
			string algorithm = getAlgorithm(digestAlgorithm, digestEncryptionAlgorithm);
			try
			{
				if (algorithm == null)
				{
					// An unrecognised digest name makes getAlgorithm return null; throwing sends
					// it to the same handler as algorithms the provider lacks, so the caller gets
					// null.
					throw new NoSuchAlgorithmException();
				}

				s.signature = Signature.getInstance(algorithm);
				s.signature.initSign(privateKey);
			}
			catch (NoSuchAlgorithmException)
			{
				BaseUtils.error("signing algorithm " + algorithm + " is not supported");
				return null;
			}
			catch (InvalidKeyException)
			{
				BaseUtils.error("invalid signing key used");
				return null;
			}

			return s;
		}

		public virtual java.security.cert.Certificate getCertificate()
		{
			return certificate;
		}

		private static string getAlgorithm(string digestAlgorithm, string signAlgorithm)
		{
			string result = null;
			if (String.instancehelper_equals("MD2", digestAlgorithm) || String.instancehelper_equals("MD5", digestAlgorithm))
			{
				// Example: "MD5" with key algorithm "RSA" gives "MD5withRSA"; names spelled
				// differently, such as "SHA-256", match no branch and yield null.
				result = digestAlgorithm + "with" + signAlgorithm;
			}
			else if (String.instancehelper_equals("SHA1", digestAlgorithm))
			{
				result = "SHA1with" + signAlgorithm;
			}
			else if (String.instancehelper_equals("SHA256", digestAlgorithm))
			{
				result = "SHA256with" + signAlgorithm;
			}
			else if (String.instancehelper_equals("SHA384", digestAlgorithm))
			{
				result = "SHA384with" + signAlgorithm;
			}
			else if (String.instancehelper_equals("SHA512", digestAlgorithm))
			{
				result = "SHA512with" + signAlgorithm;
			}

			return result;
		}

		public virtual int GetKeyType()
		{
			return privateKeyAlgorithm;
		}

		public virtual void SetTag(int i)
		{
			signaturelength = i;
		}

		public virtual java.security.cert.Certificate[] GetCertificateChain()
		{
			return certificateChain;
		}

		public virtual string GetDigestAlgorithm()
		{
			string algorithm = signature.getAlgorithm();
			// Example: "SHA256withRSA" has "with" at index 6, so the result is "SHA256".
			int startIndex = String.instancehelper_indexOf(algorithm, "with");
			return String.instancehelper_substring(algorithm, 0, startIndex);
		}
	}
}
