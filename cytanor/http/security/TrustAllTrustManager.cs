/*
 * Supplies a TLS socket factory whose trust manager accepts any certificate chain, and a helper
 * that installs that factory on an HTTPS connection. getSSLSocketFactory builds the TLS context on
 * first use and caches the factory in a static field, which every later caller shares.
 * trustAllCerticates fetches that factory and, when host name checks are turned off, also installs
 * a verifier that accepts every host. It turns setup failures into an IOException and leaves
 * connections that are not HTTPS untouched.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.http.security
{
	[Implements(new string[] { "javax.net.ssl.X509TrustManager" }), Modifiers(Modifiers.Public | Modifiers.Super), SourceFile("TrustAllTrustManager.java")]
	public class TrustAllTrustManager : global::javax.net.ssl.X509ExtendedTrustManager
	{
		[LineNumberTable(30)]
		public TrustAllTrustManager()
		{
		}

		[LineNumberTable(new byte[] { 
			159, 125, 98, 104, 108, 112, 106, 140
		}), Throws(new string[] { "java.security.NoSuchAlgorithmException", "java.security.KeyManagementException" })]
		public static global::javax.net.ssl.SSLSocketFactory getSSLSocketFactory()
		{
			// The first call builds the factory; the null check has no lock, so concurrent first
			// calls can each build one, and the last assignment is the one kept.
			if (null == global::cytanor.http.security.TrustAllTrustManager.socketFactory)
			{
				global::javax.net.ssl.SSLContext instance = global::javax.net.ssl.SSLContext.getInstance("TLS");
				global::javax.net.ssl.X509TrustManager[] array = new global::javax.net.ssl.X509TrustManager[]
				{
					new global::cytanor.http.security.TrustAllTrustManager()
				};
				// Null key managers and a null random source leave those choices to the SSLContext
				// implementation; only the trust managers are supplied here.
				instance.init(null, array, null);
				global::cytanor.http.security.TrustAllTrustManager.socketFactory = instance.getSocketFactory();
			}
			return global::cytanor.http.security.TrustAllTrustManager.socketFactory;
		}

		[LineNumberTable(new byte[] { 
			159, 132, 129, 67, 108, 136, 108, 100, 255, 4, 
			75, 227, 60, 98, 104, 106, 169
		}), Throws(new string[] { "java.io.IOException" })]
		public static void trustAllCerticates(global::java.net.URLConnection conn, bool checkHostname)
		{
			// When checkHostname is true, the connection keeps its existing hostname verifier;
			// when false, the verifier is replaced with one that accepts any host name.
			int num = checkHostname ? 1 : 0;
			if (conn is global::javax.net.ssl.HttpsURLConnection)
			{
				global::javax.net.ssl.HttpsURLConnection httpsURLConnection = (global::javax.net.ssl.HttpsURLConnection)conn;
				try
				{
					httpsURLConnection.setSSLSocketFactory(TrustAllTrustManager.getSSLSocketFactory());
					if (num == 0)
					{
						httpsURLConnection.setHostnameVerifier(new TrustAllTrustManager.AcceptAllHostnameVerifier());
					}
				}
				catch (global::System.Exception caught)
				{
					// Any java.lang.Exception, including runtime ones and NoSuchAlgorithmException
					// from building the context, becomes the cause of a new IOException with no
					// message; throwables that do not map to java.lang.Exception are rethrown
					// unchanged.
					global::java.lang.Exception ex = ByteCodeHelper.MapException<global::java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					global::java.io.IOException ioException = new global::java.io.IOException();
					global::java.lang.Throwable.instancehelper_initCause(ioException, ex);
					throw ioException;
				}
			}
		}

		// All six check methods have empty bodies and never throw, so every chain passes for both
		// client and server checks, with or without a socket or engine.
		[LineNumberTable(84)]
		public override void checkClientTrusted(global::java.security.cert.X509Certificate[] chain, string authType)
		{
		}

		[LineNumberTable(92)]
		public override void checkServerTrusted(global::java.security.cert.X509Certificate[] chain, string authType)
		{
		}

		[LineNumberTable(99)]
		public override global::java.security.cert.X509Certificate[] getAcceptedIssuers()
		{
			// Returns a new empty array on each call, so no issuer is reported as accepted.
			return new global::java.security.cert.X509Certificate[0];
		}

		[LineNumberTable(108), Throws(new string[] { "java.security.cert.CertificateException" })]
		public override void checkClientTrusted(global::java.security.cert.X509Certificate[] chain, string authType, global::java.net.Socket socket)
		{
		}

		[LineNumberTable(116), Throws(new string[] { "java.security.cert.CertificateException" })]
		public override void checkServerTrusted(global::java.security.cert.X509Certificate[] chain, string authType, global::java.net.Socket socket)
		{
		}

		[LineNumberTable(124), Throws(new string[] { "java.security.cert.CertificateException" })]
		public override void checkClientTrusted(global::java.security.cert.X509Certificate[] chain, string authType, global::javax.net.ssl.SSLEngine engine)
		{
		}

		[LineNumberTable(132), Throws(new string[] { "java.security.cert.CertificateException" })]
		public override void checkServerTrusted(global::java.security.cert.X509Certificate[] chain, string authType, global::javax.net.ssl.SSLEngine engine)
		{
		}

		// Set on first use and never reset, so every caller gets the same factory.
		private static global::javax.net.ssl.SSLSocketFactory socketFactory;

		[SourceFile("TrustAllTrustManager.java")]
		[EnclosingMethod(null, "trustAllCerticates", "(Ljava/net/URLConnection;Z)V")]
		internal sealed class AcceptAllHostnameVerifier : global::java.lang.Object, global::javax.net.ssl.HostnameVerifier
		{
			[LineNumberTable(47)]
			internal AcceptAllHostnameVerifier()
			{
			}

			/// <summary>
			/// Returns true for every host name and session, so a name that does not match the
			/// certificate is still accepted.
			/// </summary>
			[LineNumberTable(50)]
			public bool verify(string paramString, global::javax.net.ssl.SSLSession paramSSLSession)
			{
				return true;
			}
		}
	}
}
