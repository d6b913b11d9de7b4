/*
 * Presents several platform key stores as one read-only key store, so certificate lookups search
 * all of them. engineLoad rebuilds the member list from every registered provider that offers a
 * KeyStore of type JKS, Windows-ROOT, Windows-MY or KeychainStore. Only JKS members are loaded
 * from data, taken from the given stream or else the default cacerts file. Lookups walk the
 * members in load order and return the first hit, while engineSize and engineAliases combine all
 * members. Every write method and every key-related method logs and throws
 * UnsupportedOperationException, and lookups find nothing until engineLoad has run.
 */
using cytanor.logging;
using cytanor.shared.utils;
using IKVM.Attributes;
using java.io;

namespace cytanor.http.security
{
	[Modifiers(Modifiers.Public | Modifiers.Super), SourceFile("CombinedKeyStore.java")]
	public class CombinedKeyStore : global::java.security.KeyStoreSpi
	{
		/// <summary>
		/// Builds java.home/lib/security/cacerts with the platform separator; when that file does
		/// not exist it returns null instead of throwing, and that null is then passed to the JKS
		/// member's engineLoad.
		/// </summary>
		[LineNumberTable(new byte[] { 
			159, 131, 66, 108, 127, 57, 105, 138
		}), Throws(new string[] { "java.io.IOException" })]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		internal static FileInputStream openDefaultCacerts()
		{
			string property = global::java.lang.System.getProperty("java.home");
			global::java.io.File file = new global::java.io.File(property + global::java.io.File.separator + "lib" + global::java.io.File.separator + "security" + global::java.io.File.separator + "cacerts");
			return file.exists()?new FileInputStream(file) : null;
		}

		/// <summary>
		/// Creates the exception, logs it to the config logger and throws it itself; callers still
		/// write "throw this.unsupported()" so their own body ends in a throw statement, but the
		/// throw inside this method always fires first.
		/// </summary>
		[LineNumberTable(new byte[] { 
			159, 128, 130, 108, 108
		})]
		private global::java.lang.UnsupportedOperationException unsupported()
		{
			global::java.lang.UnsupportedOperationException ex = new global::java.lang.UnsupportedOperationException("CombinedKeyStore method");
			LogManager.getConfigLogger().error(ex);
			throw ex;
		}

		[LineNumberTable(new byte[] { 
			159, 134, 66, 137
		})]
		public CombinedKeyStore()
		{
			// Starts empty, so before engineLoad lookups return null or false and engineSize
			// returns 0.
			this.keyStores = new global::java.util.ArrayList();
		}

		[LineNumberTable(68), Throws(new string[] { "java.security.NoSuchAlgorithmException", "java.security.UnrecoverableKeyException" })]
		public override global::java.security.Key engineGetKey(string alias, char[] password)
		{
			throw this.unsupported();
		}

		[LineNumberTable(new byte[] { 
			159, 123, 66, 127, 2, 105, 100, 131, 99
		})]
		public override global::java.security.cert.Certificate[] engineGetCertificateChain(string alias)
		{
			// Returns the chain from the first member, in load order, that gives a non-null
			// result, so when two stores share an alias the earlier-loaded one wins; returns null
			// if no member has it or the list is empty.
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				global::java.security.cert.Certificate[] array = keyStoreSpi.engineGetCertificateChain(alias);
				if (array != null)
				{
					return array;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[] { 
			159, 120, 130, 127, 2, 105, 100, 131, 99
		})]
		public override global::java.security.cert.Certificate engineGetCertificate(string alias)
		{
			// Same first-match search as the chain lookup, applied to a single certificate.
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				global::java.security.cert.Certificate certificate = keyStoreSpi.engineGetCertificate(alias);
				if (null != certificate)
				{
					return certificate;
				}
			}
			return null;
		}

		[LineNumberTable(104)]
		public override global::java.util.Date engineGetCreationDate(string alias)
		{
			throw this.unsupported();
		}

		[LineNumberTable(112), Throws(new string[] { "java.security.KeyStoreException" })]
		public override void engineSetKeyEntry(string alias, global::java.security.Key key, char[] password, global::java.security.cert.Certificate[] chain)
		{
			throw this.unsupported();
		}

		[LineNumberTable(120), Throws(new string[] { "java.security.KeyStoreException" })]
		public override void engineSetKeyEntry(string alias, byte[] key, global::java.security.cert.Certificate[] chain)
		{
			throw this.unsupported();
		}

		[LineNumberTable(128), Throws(new string[] { "java.security.KeyStoreException" })]
		public override void engineSetCertificateEntry(string alias, global::java.security.cert.Certificate cert)
		{
			throw this.unsupported();
		}

		[LineNumberTable(136), Throws(new string[] { "java.security.KeyStoreException" })]
		public override void engineDeleteEntry(string alias)
		{
			throw this.unsupported();
		}

		[LineNumberTable(new byte[] { 
			159, 106, 66, 114, 104, 58, 167
		}), Signature("()Ljava/util/Enumeration<Ljava/lang/String;>;")]
		public override global::java.util.Enumeration engineAliases()
		{
			// Collects one alias enumeration per member in list order and passes them together to
			// CompoundEnumeration; with no members the array has length zero.
			global::java.util.Enumeration[] array = new global::java.util.Enumeration[this.keyStores.size()];
			for (int i = 0; i < array.Length; i++)
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)this.keyStores.get(i);
				array[i] = keyStoreSpi.engineAliases();
			}
			return new CompoundEnumeration(array);
		}

		[LineNumberTable(new byte[] { 
			159, 103, 98, 127, 2, 106, 131, 99
		})]
		public override bool engineContainsAlias(string alias)
		{
			// Stops probing at the first member that knows the alias, so later members are not
			// asked.
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				if (keyStoreSpi.engineContainsAlias(alias))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[] { 
			159, 100, 130, 99, 127, 2, 106, 99
		})]
		public override int engineSize()
		{
			// Adds up the member sizes, so an alias held by two stores counts twice; for example,
			// stores with 150 and 3 entries give 153.
			int num = 0;
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				num += keyStoreSpi.engineSize();
			}
			return num;
		}

		[LineNumberTable(new byte[] { 
			159, 97, 130, 127, 2, 106, 131, 99
		})]
		public override bool engineIsKeyEntry(string alias)
		{
			// A key entry in one store and a certificate entry under the same alias in another
			// make both this and engineIsCertificateEntry return true.
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				if (keyStoreSpi.engineIsKeyEntry(alias))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[] { 
			159, 94, 162, 127, 2, 106, 131, 99
		})]
		public override bool engineIsCertificateEntry(string alias)
		{
			global::java.util.Iterator iterator = this.keyStores.iterator();
			while (iterator.hasNext())
			{
				global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)iterator.next();
				if (keyStoreSpi.engineIsCertificateEntry(alias))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(208)]
		public override string engineGetCertificateAlias(global::java.security.cert.Certificate cert)
		{
			throw this.unsupported();
		}

		[LineNumberTable(216), Throws(new string[] { "java.io.IOException", "java.security.NoSuchAlgorithmException", "java.security.cert.CertificateException" })]
		public override void engineStore(OutputStream stream, char[] password)
		{
			throw this.unsupported();
		}

		[LineNumberTable(new byte[] { 
			159, 86, 66, 140, 103, 116, 106, 127, 5, 119, 
			106, 255, 160, 69, 69, 127, 0, 112, 107, 175, 
			230, 48, 234, 82
		}), Throws(new string[] { "java.io.IOException", "java.security.NoSuchAlgorithmException", "java.security.cert.CertificateException" })]
		public override void engineLoad(InputStream stream, char[] password)
		{
			// Clearing first makes a repeated load replace the member list instead of appending a
			// second copy of each store.
			this.keyStores.clear();
			// Providers come in preference order and services in getServices iteration order, and
			// together these fix the order in which the lookups search the members.
			global::java.security.Provider[] providers = global::java.security.Security.getProviders();
			foreach (global::java.security.Provider provider in providers)
			{
				global::java.util.Set services = provider.getServices();
				global::java.util.Iterator iterator = services.iterator();
				while (iterator.hasNext())
				{
					global::java.security.Provider.Service obj = (global::java.security.Provider.Service)iterator.next();
					// Only KeyStore services are considered, and any other algorithm skips the
					// switch, including the "Combined" type that CombinedProvider registers for
					// this class, so the combined store never adds itself as a member.
					if ("KeyStore".Equals(obj.getType()))
					{
						string algorithm = obj.getAlgorithm();
						switch (algorithm)
						{
						case "JKS":
						case "Windows-ROOT":
						case "Windows-MY":
						case "KeychainStore":
							{
								// Only a JKS member gets an input stream: the caller's stream, or
								// the default cacerts file when that is null. The platform-backed
								// types get null, and every member receives the same password.
								InputStream inputStream = (!"JKS".Equals(algorithm)) ? null : ((stream != null) ? stream : CombinedKeyStore.openDefaultCacerts());
								// Each load creates a new SPI instance. If creating or loading a
								// member throws, the exception propagates and the list keeps only
								// the members added before it.
								global::java.security.KeyStoreSpi keyStoreSpi = (global::java.security.KeyStoreSpi)obj.newInstance(null);
								keyStoreSpi.engineLoad(inputStream, password);
								this.keyStores.add(keyStoreSpi);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Holds the member stores in load order; only engineLoad fills it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final), Signature("Ljava/util/List<Ljava/security/KeyStoreSpi;>;")]
		private global::java.util.List keyStores;
	}
}
