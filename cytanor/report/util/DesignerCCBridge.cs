namespace cytanor.report.util
{
	/// <summary>
	/// The edition the caches may serve: the disk cache and the row source cache belong to the
	/// plus edition, which only a valid licence with the plus attribute grants.
	/// </summary>
	public class DesignerCCBridge : java.lang.Object
	{
		public static bool isPlusVersion()
		{
			return cytanor.report.config.LicenseKeyInfo.getCurrent().isPlus();
		}
	}
}
