using IKVM.Attributes;
using java.util;
using javax.servlet.http;

namespace cytanor.authentication
{
	/// <summary>
	/// A way to log in (system users, guest, an outside directory...), registered as a plugin
	/// extension. LoginManager asks each provider for the descriptions of its configured logins and
	/// creates the login processors through it.
	/// </summary>
	public interface AuthenticationProvider
	{
		// The provider name the "provider" entry of a login setting refers to.
		string name();

		// Orders the providers; a lower value comes first.
		int getPriority();

		// A login processor for the description.
		LoginProcessor create(AuthenticationDescription description);

		// A processor that logs in from the request's Authorization header, or null when this
		// provider does not handle it.
		LoginProcessor createLoginProcessor(AuthenticationDescription description, string authorization, HttpServletRequest request, bool isApplication);

		// The description of one configured login of this provider, or null when the settings do
		// not fit the kind of client (application or browser, through a proxy or not).
		[Signature("(Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;ZZ)Lcom/solrivik/authentication/AuthenticationDescription;")]
		AuthenticationDescription getAuthenticationDescription(HashMap settings, bool isApplication, bool isProxy);

		// The name shown for a login with these settings.
		[Signature("(Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;)Ljava/lang/String;")]
		string getDisplayName(HashMap settings);

		// The settings to store for the client's properties.
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Lcom/solrivik/config/Configuration;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		Map applySettings(Map clientProperties, cytanor.config.Configuration config);

		void transformGuiProperties(Map properties);

		bool isMultipleDescriptionSupported();

		[HideFromJava]
		public static class __DefaultMethods
		{
			// The settings shown in the configuration GUI need no change by default.
			public static void transformGuiProperties(AuthenticationProvider self, Map properties)
			{
			}

			// By default a provider has one login.
			public static bool isMultipleDescriptionSupported(AuthenticationProvider self)
			{
				return false;
			}
		}
	}
}
