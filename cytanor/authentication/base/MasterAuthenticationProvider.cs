using cytanor.authentication;
using cytanor.config;
using java.util;

namespace cytanor.authentication.@base
{
	/// <summary>
	/// The provider "master" of the login settings: the Basic login "Master" with the configured
	/// master password, which logs in the master account. Without a master password the login is
	/// not offered (LoginManager reloads the descriptions when the password changes).
	/// </summary>
	public class MasterAuthenticationProvider : BasicAuthenticationProvider
	{
		// Read at each call from the configuration LoginManager's watcher of the password follows
		// (the recovery configuration while there is one), so its reload sees the new value.
		internal static string getMasterPassword()
		{
			ConfigurationManager manager = ConfigurationManager.getInstance();
			string recovery = ConfigurationManager.getRecoveryConfiguration();
			Configuration config = recovery == null ? null : manager.get(recovery);
			return (config ?? manager.getCurrent()).get(ConfigKey.MASTER_PASSWORD);
		}

		public override string name()
		{
			return LoginProcessor.MASTER_LOGIN_SOURCE;
		}

		public override int getPriority()
		{
			return 0;
		}

		public override LoginProcessor create(AuthenticationDescription description)
		{
			return new MasterLoginProcessor(description);
		}

		public override string getDisplayName(HashMap settings)
		{
			return LoginProcessor.MASTER_LOGIN_ID;
		}

		public override Map applySettings(Map clientProperties, Configuration config)
		{
			// The master login has no settings of its own.
			return Collections.emptyMap();
		}

		public override AuthenticationDescription getAuthenticationDescription(HashMap settings, bool isApplication, bool isProxy)
		{
			if (string.IsNullOrEmpty(getMasterPassword()))
			{
				return null;
			}
			return base.getAuthenticationDescription(settings, isApplication, isProxy);
		}
	}
}
