/*
 * Callback contract invoked with the LicenseInfo when a license changes.
 */
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface LicenseListener
	{
		void licenseChanged(LicenseInfo li);
	}
}
