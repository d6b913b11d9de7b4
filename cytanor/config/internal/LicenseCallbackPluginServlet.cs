/*
 * Handles HTTP callbacks at a fixed path that deliver a license token in the request body, and
 * stores accepted tokens in the configuration. service reads the body, decodes it with
 * ConfigKeyParser, and stores the raw token in the LICENSETOKEN map under its host, but only when
 * the decoded values name a host and hold no error.
 */
using System;
namespace cytanor.config.@internal
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class LicenseCallbackPluginServlet : global::java.lang.Object, global::cytanor.http.PluginServlet
	{
		private const string PATH = "/.well-known/license-challenge";

		/// <summary>
		/// Key looked up in the decoded token values to find the host the token belongs to.
		/// </summary>
		public const string TOKEN_HOST = "tokenhost";

		[global::IKVM.Attributes.LineNumberTable(21)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LicenseCallbackPluginServlet()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(32)]
		public virtual global::System.String getPathSpec()
		{
			return global::cytanor.config.@internal.LicenseCallbackPluginServlet.PATH;
		}

		[global::IKVM.Attributes.Throws("javax.servlet.ServletException")]
		[global::IKVM.Attributes.LineNumberTable(41)]
		public virtual void init(global::javax.servlet.ServletConfig config)
		{
		}

		[global::IKVM.Attributes.Throws("javax.servlet.ServletException", "java.io.IOException")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 66, 109, 141, 109, 114, 145, 108, 115, 107, 176 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void service(global::javax.servlet.http.HttpServletRequest request, global::javax.servlet.http.HttpServletResponse response)
		{
			string token = global::cytanor.lib.util.IOFunctions.readAsciiString(request.getInputStream());
			// An empty body is ignored, so no decoding is attempted.
			if (token.Length > 0)
			{
				global::java.util.Map tokenValues = new ConfigKeyParser().decodeLicenseToken(token);
				string host = (string)tokenValues.get(global::cytanor.config.@internal.LicenseCallbackPluginServlet.TOKEN_HOST);
				// A missing host or an "error" entry drops the token without touching the
				// configuration.
				if (host != null && !tokenValues.containsKey("error"))
				{
					Configuration configuration = ConfigurationManager.getInstance().getCurrent();
					global::java.util.Map tokens = (global::java.util.Map)configuration.getValue(ConfigKey.LICENSETOKEN);
					// An existing token for the same host is replaced, and the map is then written
					// back through putValue so the change passes through the configuration rather
					// than only through the map it returned.
					tokens.put(host, token);
					configuration.putValue(ConfigKey.LICENSETOKEN, tokens);
				}
			}
		}

		[global::IKVM.Attributes.LineNumberTable(69)]
		public virtual void destroy()
		{
		}
	}
}
