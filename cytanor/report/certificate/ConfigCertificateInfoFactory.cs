/*
 * Reads the signing settings from configuration once, in the constructor, and passes them to
 * CertificateInfo.getInstance, so bad settings make the constructor throw
 * IllegalArgumentException.
 */
using cytanor.report;

namespace cytanor.report.certificate
{
	public class ConfigCertificateInfoFactory : java.lang.Object, CertificateInfoFactory
	{
		private readonly CertificateInfo certificateInfo;

		public ConfigCertificateInfoFactory(cytanor.config.Configuration configuration)
		{
			string @default = configuration.get(cytanor.config.ConfigKey.SIGN_KEYSTORE_TYPE.getKey(), cytanor.config.ConfigKey.SIGN_KEYSTORE_TYPE.getDefault());
			string pathname = configuration.get(cytanor.config.ConfigKey.SIGN_KEYSTORE_FILE.getKey());
			string text = configuration.get(cytanor.config.ConfigKey.SIGN_KEYSTORE_PASSWORD.getKey());
			string text2 = configuration.get(cytanor.config.ConfigKey.SIGN_KEY_NAME.getKey());
			string text3 = configuration.get(cytanor.config.ConfigKey.SIGN_KEY_PASSWORD.getKey());
			// The digest name is read by a literal key and may be absent, in which case
			// getInstance uses SHA1.
			string text4 = configuration.get("sign.digest.name");
			certificateInfo = CertificateInfo.getInstance(@default, pathname, text, text2, text3, text4);
		}

		public virtual CertificateInfo getCertificateInfo(Engine eng)
		{
			// The engine is ignored; every call returns the instance built in the constructor.
			return this.certificateInfo;
		}
	}
}
