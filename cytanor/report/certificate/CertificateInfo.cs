/*
 * Builds and caches signing settings from a key store. getInstance validates and normalizes six
 * settings and reuses a cached instance whose settings match exactly. Otherwise it decrypts the
 * passwords, creates an instance and runs LoadKeyStore before caching it. LoadKeyStore reads the
 * private key and uses its size to build the CertificateSigner that getSignatureProcessor and
 * getCertificate later read. The cache is a single static map shared by every caller.
 */
using IKVM.Runtime;
using cytanor.report;

namespace cytanor.report.certificate
{
	public class CertificateInfo : java.lang.Object
	{
		private string storeType;

		private string storePath;

		private string storePassword;

		private string keyAlias;

		private string keyPassword;

		private string digestAlgorithm;

		private CertificateSigner signer;

		/// <summary>
		/// Holds the settings as passed to getInstance, with passwords still undecrypted and the
		/// key password already defaulted; getInstance compares them element by element after a
		/// hash match.
		/// </summary>
		private string[] cacheFields;

		/// <summary>
		/// Maps the Integer from ComputeCacheKey to a loaded instance; this class only adds entries
		/// and never removes them.
		/// </summary>
		private static java.util.HashMap certificateCache;

		public static void ClassInit()
		{
		}

		/// <summary>
		/// Throws when LoadKeyStore left signer unset because the key size was zero. A null name
		/// falls back to the digest fixed at creation, which getInstance defaults to SHA1.
		/// </summary>
		public virtual CertificateSigner getSignatureProcessor(string digestAlgorithmName)
		{
			if (signer == null)
			{
				throw new java.lang.IllegalStateException("processor is not initialized");
			}
			if (digestAlgorithmName == null)
			{
				digestAlgorithmName = digestAlgorithm;
			}
			return signer.WithAlgorithm(digestAlgorithmName);
		}

		private CertificateInfo(string keyStoreType, string keyStorePathOrUrl, string keyStorePassword, string keyAlias, string keyPassword, string digestAlgorithmName)
		{
			storeType = keyStoreType;
			storePath = keyStorePathOrUrl;
			storePassword = keyStorePassword;
			this.keyAlias = keyAlias;
			this.keyPassword = keyPassword;
			digestAlgorithm = digestAlgorithmName;
		}

		/// <summary>
		/// Type, path and store password must be non-null; a null optional field adds 0. For
		/// example, if the first three fields are null the result is 1, then 31, 961 and 29791
		/// before the required fields are folded in.
		/// </summary>
		private static java.lang.Integer ComputeCacheKey(string keyStoreType, string keyStorePath, string keyStorePassword, string keyAlias, string keyPassword, string digestAlgorithmName)
		{
			if (keyStoreType == null)
			{
				throw new java.lang.IllegalArgumentException("keyStoreType is null");
			}
			if (keyStorePath == null)
			{
				throw new java.lang.IllegalArgumentException("keyStorePath is null");
			}
			if (keyStorePassword == null)
			{
				throw new java.lang.IllegalArgumentException("keyStorePassword is null");
			}
			// This is the usual 31-multiplier hash folded over six fields, so int overflow wraps
			// silently. Two different settings that collide share a key, so getInstance also
			// compares the stored settings before reusing a cached entry.
			int result = 1;
			result = result * 31 + ((digestAlgorithmName == null) ? 0 : java.lang.String.instancehelper_hashCode(digestAlgorithmName));
			result = result * 31 + ((keyAlias == null) ? 0 : java.lang.String.instancehelper_hashCode(keyAlias));
			result = result * 31 + ((keyPassword == null) ? 0 : java.lang.String.instancehelper_hashCode(keyPassword));
			result = result * 31 + java.lang.String.instancehelper_hashCode(keyStorePassword);
			result = result * 31 + java.lang.String.instancehelper_hashCode(keyStorePath);
			result = result * 31 + java.lang.String.instancehelper_hashCode(keyStoreType);
			return java.lang.Integer.valueOf(result);
		}

		private void LoadKeyStore()
		{
			java.security.KeyStore keyStore;
			try
			{
				// An unknown store type raises KeyStoreException, which is rethrown unchecked with
				// the type in the message.
				keyStore = java.security.KeyStore.getInstance(storeType);
			}
			catch (java.security.KeyStoreException ex)
			{
				string text = new java.lang.StringBuilder().append("invalid or unknown type of keyStore: ").append(storeType).toString();
				throw new java.lang.RuntimeException(text, ex);
			}
			try
			{
				java.io.InputStream inputStream = cytanor.lib.util.IOFunctions.getURLFromString(storePath).openStream();
				System.Exception primary = null;
				try
				{
					char[] charArray = java.lang.String.instancehelper_toCharArray(storePassword);
					keyStore.load(inputStream, charArray);
					// A store that loads but has no aliases is rejected; as a RuntimeException it
					// passes through the outer handler unwrapped.
					if (!keyStore.aliases().hasMoreElements())
					{
						throw new java.lang.RuntimeException("Key store has no entries");
					}
				}
				catch (System.Exception ex)
				{
					// Keeping the primary failure lets the finally block attach a close failure to
					// it as suppressed rather than replace it.
					primary = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					throw;
				}
				finally
				{
					if (inputStream != null)
					{
						if (primary != null)
						{
							try
							{
								inputStream.close();
							}
							catch (System.Exception closeEx)
							{
								java.lang.Throwable.instancehelper_addSuppressed(primary, ByteCodeHelper.MapException<System.Exception>(closeEx, ByteCodeHelper.MapFlags.None));
							}
						}
						else
						{
							inputStream.close();
						}
					}
				}
			}
			catch (java.io.FileNotFoundException ex)
			{
				string text3 = new java.lang.StringBuilder().append("file ").append(storePath).append(" not found").toString();
				throw new java.lang.RuntimeException(text3, ex);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// Unchecked exceptions propagate unchanged, while checked ones such as an I/O
				// error from load are wrapped with the path and message.
				if (exception == null || exception is java.lang.RuntimeException)
				{
					throw;
				}
				string text4 = new java.lang.StringBuilder().append("key store loading from  ").append(storePath).append(" failed:").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString();
				throw new java.lang.RuntimeException(text4, exception);
			}
			PrivateKeyEntry signatureData = BaseUtils.getSignatureData(keyStore, storePassword, keyAlias, keyPassword, storePath, storeType, false);
			java.security.PrivateKey privateKey = signatureData.GetPrivateKey();
			try
			{
				string algorithm = privateKey.getAlgorithm();
				// The key size is the RSA modulus bit length or the bit length of the DSA prime p,
				// so a 2048-bit RSA modulus gives 2048. Any other algorithm throws, and the catch
				// below rewraps that as a key-size failure.
				int keySize = 0;
				if (java.lang.String.instancehelper_equals("RSA", algorithm))
				{
					java.security.interfaces.RSAKey rsakey = (java.security.interfaces.RSAKey)(object)privateKey;
					keySize = rsakey.getModulus().bitLength();
				}
				else
				{
					if (!java.lang.String.instancehelper_equals("DSA", algorithm))
					{
						string text5 = new java.lang.StringBuilder().append("Signature encryption with ").append(algorithm).append(" is not supported").toString();
						throw new java.lang.RuntimeException(text5);
					}
					java.security.interfaces.DSAKey dsakey = (java.security.interfaces.DSAKey)(object)privateKey;
					java.math.BigInteger p = dsakey.getParams().getP();
					keySize = p.bitLength();
				}
				// A zero size leaves signer null, so getSignatureProcessor will throw and
				// getCertificate will return null.
				if (keySize != 0)
				{
					signer = new CertificateSigner(keySize, privateKey, signatureData.getCertificate(), signatureData.GetCertificateChain());
				}
				else if (BaseUtils.isDebug())
				{
					BaseUtils.debug("key string is empty: no signature will be  set");
				}
			}
			catch (System.Exception ex)
			{
				System.Exception exception = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				throw new java.lang.RuntimeException(new java.lang.StringBuilder().append("Key size can not be determned: ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString(), exception);
			}
		}

		public static CertificateInfo getInstance(string keyStoreType, string keyStorePathOrUrl, string keyStorePassword, string keyAlias, string keyPassword, string digestAlgorithmName)
		{
			string text = null;
			// Checks run in the order type, path, store password, so only the first missing one is
			// reported. An empty key password takes the store password's value before hashing.
			if (keyStoreType == null || java.lang.String.instancehelper_length(keyStoreType) == 0)
			{
				text = "keystore type is not defined";
			}
			else
			{
				if (keyStorePathOrUrl == null || java.lang.String.instancehelper_length(keyStorePathOrUrl) == 0)
				{
					text = "keystore file is not defined";
				}
				else
				{
					if (keyStorePassword == null || java.lang.String.instancehelper_length(keyStorePassword) == 0)
					{
						text = "keystore password is not defined";
					}
					else if (keyPassword == null || java.lang.String.instancehelper_length(keyPassword) == 0)
					{
						keyPassword = keyStorePassword;
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug("key password is not defined: keystore password will be used");
						}
					}
				}
			}
			if (text != null)
			{
				string text2 = new java.lang.StringBuilder().append("sign pdf failed: ").append(text).toString();
				throw new java.lang.IllegalArgumentException(text2);
			}
			if (digestAlgorithmName == null || java.lang.String.instancehelper_length(digestAlgorithmName) == 0)
			{
				digestAlgorithmName = "SHA1";
			}
			java.lang.Integer integer = ComputeCacheKey(keyStoreType, keyStorePathOrUrl, keyStorePassword, keyAlias, keyPassword, digestAlgorithmName);
			CertificateInfo certificateInfo = (CertificateInfo)certificateCache.get(integer);
			// Built from the pre-decryption values, so a later call with the same raw settings
			// finds this entry.
			string[] fields = new string[] { keyStoreType, keyStorePathOrUrl, keyStorePassword, keyAlias, keyPassword, digestAlgorithmName };
			// A hash match alone is not trusted; if the fields differ, the put below overwrites
			// the colliding entry.
			if (certificateInfo != null && java.util.Arrays.equals(certificateInfo.cacheFields, fields))
			{
				return certificateInfo;
			}
			try
			{
				// Passwords are decrypted only on a cache miss.
				keyStorePassword = cytanor.lib.util.Encryption.decrypt(keyStorePassword);
				keyPassword = cytanor.lib.util.Encryption.decrypt(keyPassword);
				// A key password that decrypts to empty falls back to the decrypted store
				// password.
				if (java.lang.String.instancehelper_length(keyPassword) == 0)
				{
					keyPassword = keyStorePassword;
				}
				CertificateInfo certificateInfo2 = new CertificateInfo(keyStoreType, keyStorePathOrUrl, keyStorePassword, keyAlias, keyPassword, digestAlgorithmName);
				// The key store is loaded before caching, so a failing store is never cached; its
				// exception is rewrapped below as IllegalArgumentException.
				certificateInfo2.LoadKeyStore();
				certificateInfo2.cacheFields = fields;
				certificateCache.put(integer, certificateInfo2);
				return certificateInfo2;
			}
			catch (System.Exception ex)
			{
				System.Exception exception = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				string text3 = new java.lang.StringBuilder().append("sign pdf failed: ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString();
				throw new java.lang.IllegalArgumentException(text3, exception);
			}
		}

		public virtual java.security.cert.Certificate getCertificate()
		{
			if (signer != null)
			{
				return signer.getCertificate();
			}
			return null;
		}

		static CertificateInfo()
		{
			certificateCache = new java.util.HashMap();
		}
	}
}
