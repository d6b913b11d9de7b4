/*
 * Decodes each write as UTF-8 text and appends it to a JTextArea, keeping at most a set number of
 * finished lines. Writes go into the nested Appender, which gathers pending strings. The Appender
 * posts itself to the AWT event queue once for each batch. Its run method then appends the batch
 * to the text area and removes the oldest lines from the top. Calling close drops the Appender, so
 * any later write is ignored.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using java.lang;
using java.util;

namespace cytanor.config.migrator
{

	[SourceFile("SourceFile")]
	public class AuthenticationConfigurationMigrator : java.lang.Object, ConfigurationMigrator {
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 120, 130, 114,
			114, 109, 114, 100, 116, 130,
			135, 127, 0, 104, 124, 105,
			124, 105, 124, 231, 70, 104,
			159, 161, 26, 110, 101, 159,
			6, 104, 159, 2, 115, 115,
			216, 115, 101, 223, 6, 255,
			5, 69, 115, 111, 163, 115,
			163, 175, 104, 171, 140, 105,
			180, 104, 115, 120, 107, 245,
			69, 3, 99, 237, 69, 105,
			104, 115, 171, 125
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void migrateAuthenticationType(Configuration c) {
			// The method returns at once when the authentication settings already hold a value. A
			// second run therefore never overwrites a list it wrote earlier.
			bool flag = !StringFunctions.isEmpty(c.get(ConfigKey.AUTHENTICATION_SETTINGS.getKey()));
			if (!flag)
			{
				string text = c.get(ConfigKey.PERMISSION_LOGINTYPE.getKey());
				string text2 = c.get(ConfigKey.PERMISSION_LOGINURL.getKey());
				string dbAuth = c.get("DB_Auth");
				Boolean guest = (Boolean)c.getValue(ConfigKey.PERMISSION_GUEST_ACTIVATED);
				// With no login type, the method writes nothing unless a login URL, a DB_Auth
				// value or the guest flag is set. If one of them is set, text becomes "" and later
				// maps to the "system" provider.
				if (text == null)
				{
					if (text2 == null && StringFunctions.isEmpty(dbAuth) && !guest.booleanValue())
					{
						return;
					}
					text = "";
				}
				if (text2 != null && (StringFunctions.isEmpty(text) || "automatic".Equals(text)))
				{
					ServerPluginManager instance = ServerPluginManager.getInstance();
					if (text2.StartsWith("jdbc", System.StringComparison.Ordinal) && instance.isPluginLoaded("authentication.database"))
					{
						text = "database";
					}
					else
					{
						if (text2.StartsWith("ldap", System.StringComparison.Ordinal) && instance.isPluginLoaded("authentication.ldap"))
						{
							text = "ldap";
						}
						else
						{
							if (text2.StartsWith("http", System.StringComparison.Ordinal) && instance.isPluginLoaded("authentication.script"))
							{
								text = "external";
							}
						}
					}
				}
				HashMap hashMap = new HashMap();
				// These flags nest. An ldap type also counts as external, and any external type
				// also needs a login URL. So ldap gets default_domain, trustall and loginurl keys,
				// external gets trustall and loginurl, and database gets only loginurl.
				bool isLdap = "ldap".Equals(text);
				bool isExternal = isLdap || "external".Equals(text);
				bool hasLoginUrl = isExternal || "database".Equals(text);
				if (hasLoginUrl || "windows".Equals(text) || "pam".Equals(text) || "internal".Equals(text))
				{
					if (isLdap)
					{
						string text3 = c.get("permission.default_domain");
						if (text3 != null)
						{
							hashMap.put(new StringBuilder().append(text).append(".default_domain").toString(), text3);
						}
						ServerPluginManager instance2 = ServerPluginManager.getInstance();
						// The ldap plugin is switched on only when c is the current configuration
						// and the plugin is not loaded. The activated-plugins map is then written
						// back as JSON.
						if (!instance2.isPluginLoaded("authentication.ldap") && c.equals(ConfigurationManager.getInstance().getCurrent()))
						{
							Map plugins = (Map)c.getValue(ConfigKey.PLUGINS_ACTIVATED);
							plugins.put("authentication.ldap", Boolean.TRUE);
							c.put(ConfigKey.PLUGINS_ACTIVATED, new Json().toJson(plugins));
						}
					}
					if (isExternal)
					{
						string text4 = c.get(ConfigKey.PERMISSION_LOGINURL_TRUSTALL.getKey());
						if (text4 != null)
						{
							hashMap.put(new StringBuilder().append(text).append(".trustall").toString(), text4);
						}
					}
					if (hasLoginUrl)
					{
						// Type-specific keys take the type as a prefix, for example
						// "database.loginurl".
						hashMap.put(new StringBuilder().append(text).append(".loginurl").toString(), text2);
					}
					hashMap.put("provider", "system");
					hashMap.put("logintype", text);
				}
				else if ("automatic".Equals(text) || "".Equals(text))
				{
					hashMap.put("provider", "system");
				}
				else
				{
					// Any type not recognised above is used directly as the provider name.
					hashMap.put("provider", text);
				}
				ArrayList arrayList = new ArrayList();
				arrayList.add(hashMap);
				// Only DB_Auth values 1 and 2 add a "product" provider, and 2 sets userCanRegister
				// to "true". Other numbers add nothing. A value that isn't a number is logged, and
				// the list is still saved.
				if (!StringFunctions.isEmpty(dbAuth))
				{
					try
					{
						int num3 = Integer.parseInt(dbAuth);
						switch (num3)
						{
						case 1:
						case 2:
						{
							HashMap hashMap3 = new HashMap();
							hashMap3.put("provider", "product");
							hashMap3.put("userCanRegister", Boolean.toString(num3 == 2));
							arrayList.add(hashMap3);
							break;
						}
						}
					}
					catch (System.Exception ex)
					{
						LogManager.getConfigLogger().error(ex);
					}
				}
				// The list order is always the first provider map, then product if present, then
				// guest if present.
				if (guest.booleanValue())
				{
					HashMap hashMap4 = new HashMap();
					hashMap4.put("provider", "guest");
					arrayList.add(hashMap4);
				}
				// Example: type "database" with DB_Auth "2" and guest on gives [{provider:system,
				// logintype:database, database.loginurl:url}, {provider:product,
				// userCanRegister:true}, {provider:guest}].
				c.put(ConfigKey.AUTHENTICATION_SETTINGS.getKey(), new Json().toJson(arrayList));
			}
		}
		
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 120, 162, 109,
			105, 162, 116, 191, 15, 3,
			98, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void migrateAuthenticationTrustAll(Configuration c) {
			// Trust-all is filled in only while it is empty. It is derived from the
			// clientstartoption bit 2048: clear gives "true" and set gives "false". For example,
			// 2049 & 2048 = 2048, which gives "false", while 1 gives "true".
			if (StringFunctions.isEmpty(c.get(ConfigKey.PERMISSION_LOGINURL_TRUSTALL.getKey())))
			{
				string text = c.get("clientstartoption");
				if (!StringFunctions.isEmpty(text))
				{
					try
					{
						bool value = (Integer.parseInt(text) & 2048) == 0;
						c.put(ConfigKey.PERMISSION_LOGINURL_TRUSTALL.getKey(), Boolean.toString(value));
					}
					catch (java.lang.Exception ex)
					{
						LogManager.getConfigLogger().error(ex);
					}
				}
			}
		}
		
		[LineNumberTable(22)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AuthenticationConfigurationMigrator() {
		}
		
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 103, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void migrate(Configuration config) {
			// The type step runs first, so it reads the trust-all value as it was before the next
			// call fills it in.
			AuthenticationConfigurationMigrator.migrateAuthenticationType(config);
			AuthenticationConfigurationMigrator.migrateAuthenticationTrustAll(config);
		}
	}
}
