using IKVM.Attributes;
using java.util;

namespace cytanor.config
{
	/// <summary>
	/// Reads the licence keys of the configuration (the "licensekey" value, keys separated by
	/// commas) and the licence tokens the licence server calls back with. This build has no means
	/// to verify a key's or token's signature, so it accepts none: every key is reported invalid
	/// and every token as erroneous. It never makes a key.
	/// </summary>
	public class ConfigKeyParser : java.lang.Object
	{
		internal const string INVALID_KEY = "The license key could not be verified.";

		internal const string NO_KEY = "No license key in the current configuration.";

		public ConfigKeyParser()
		{
		}

		/// <summary>
		/// One LicenseInfo per key in the text, in order; empty for an empty or null text.
		/// </summary>
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/config/LicenseInfo;>;")]
		public virtual List validate(string licenseKeys)
		{
			ArrayList infos = new ArrayList();
			if (licenseKeys == null)
			{
				return infos;
			}
			foreach (string part in licenseKeys.Split(','))
			{
				if (part.Trim().Length > 0)
				{
					infos.add(new LicenseInfo(null, null, INVALID_KEY, new HashMap()));
				}
			}
			return infos;
		}

		/// <summary>
		/// The licence of the current configuration: its first valid key, else its first key,
		/// else a placeholder saying that there is no key.
		/// </summary>
		public static LicenseInfo getCurrent()
		{
			Configuration current = ConfigurationManager.getInstance().getCurrent();
			List infos = new ConfigKeyParser().validate(current == null ? null : current.get(ConfigKey.LICENSEKEY.getKey(), ""));
			Iterator iterator = infos.iterator();
			while (iterator.hasNext())
			{
				LicenseInfo info = (LicenseInfo)iterator.next();
				if (info.isValid())
				{
					return info;
				}
			}
			return infos.isEmpty() ? new LicenseInfo(null, null, NO_KEY, new HashMap()) : (LicenseInfo)infos.get(0);
		}

		/// <summary>
		/// The values of a licence token; a token that cannot be verified gives only an "error"
		/// entry.
		/// </summary>
		[Signature("(Ljava/lang/String;)Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		public virtual Map decodeLicenseToken(string token)
		{
			HashMap values = new HashMap();
			values.put("error", "The license token could not be verified.");
			return values;
		}

		// Reads the keys once ahead of use (the configuration monitor calls this at start).
		internal virtual void a(string licenseKeys)
		{
			validate(licenseKeys);
		}
	}
}
