/*
 * Sets the default of the log file configuration key to a fixed file name.
 */
namespace cytanor.report
{
	public class LogConfiguration : java.lang.Object
	{
		public static void SetDefaultLogFile()
		{
			cytanor.config.ConfigKey.LOG_FILE.setDefault("ClearReportsLog.txt");
		}
	}
}
