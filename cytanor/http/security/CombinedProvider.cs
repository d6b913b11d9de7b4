/*
 * Registers a security provider named CombinedKeystore whose only service is the KeyStore type
 * "Combined", implemented by CombinedKeyStore. When the class is first initialized, it also makes
 * that type the SSL trust store type.
 */
using System;
using System.Runtime.Serialization;

using IKVM.Attributes;


namespace cytanor.http.security
{
	[Serializable, Modifiers(Modifiers.Public | Modifiers.Super), SourceFile("CombinedProvider.java")]
	public class CombinedProvider : global::java.security.Provider
	{
		[HideFromJava]
		protected CombinedProvider(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(35)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static string getKeystoreType()
		{
			return CombinedProvider.KEYSTORE_TYPE;
		}

		[LineNumberTable(new byte[] { 
			159, 136, 98, 120, 119
		})]
		private CombinedProvider() : base("CombinedKeystore", 1.0, "Combined keystore provider")
		{
			this.put("KeyStore.Combined", global::ikvm.@internal.ClassLiteral<CombinedKeyStore>.Value.getName());
		}

		[LineNumberTable(new byte[] { 
			159, 138, 103, 108, 113
		})]
		static CombinedProvider()
		{
			// The provider is added before javax.net.ssl.trustStoreType is set, so the type named
			// in that property can already be found; both steps run once, when the class is first
			// initialized, for example by a call to getKeystoreType.
			global::java.security.Security.addProvider(new global::cytanor.http.security.CombinedProvider());
			global::java.lang.System.setProperty("javax.net.ssl.trustStoreType", CombinedProvider.KEYSTORE_TYPE);
		}

		private const string KEYSTORE_TYPE = "Combined";
	}
}
