using System;
using System.Collections.Generic;
using System.Text;
using cytanor.plugin.veto;
using cytanor.thread;

namespace cytanor.plugin
{
  /// <summary>
  /// This interface is used to implement information about an application.
  /// </summary>
  public interface ApplicationDescription
  {
    /// <summary>
    /// Returns the name of the application.
    /// </summary>
    String getApplicationName() /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// Returns the license with the highest GrantedVersion. The one with the highest grantedVersion is the active license.
    /// </summary>
    /// <param name="licenses">The licenses maybe empty. Licences contained in this List are derived from the LicenseInfoContainer of the core's license as well as all plugins's.</param>
    cytanor.config.LicenseInfo getActiveLicenseInfo(java.util.List /*<cytanor.config.LicenseInfo>*/ licenses/*@javax.annotation.Nonnull*/) /*@javax.annotation.Nullable*/;

    /// <summary>
    /// Returns the version of the application
    /// </summary>
    cytanor.shared.utils.Version getVersion() /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// Checks the parameters of the license file
    /// </summary>
    /// <param name="parameters">the parameters of the license file</param>
    /// <returns>the license info. Never null.</returns>
    cytanor.config.LicenseInfo validate(java.util.Map /*<String, String>*/ parameters) /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// This method is called when a trial license is needed. 
    /// The StringBuilder needs to be filled with the parameters required to identify the trial license. 
    /// You should also add the parameter license=TRIAL to the StringBuilder that is used to calculate trial expiration date.
    /// The given ConfigStructureSettings can be used for encryption.
    /// </summary>
    /// <param name="builder">The StringBuilder to fill for license</param>
    /// <param name="settings">The settings.</param>
    void appendTrialLicenseParameters(java.lang.StringBuilder builder/*@javax.annotation.Nonnull*/, cytanor.config.structure.provider.ConfigStructureSettings settings/*@javax.annotation.Nonnull*/);

    /// <summary>
    /// This method is called when a a execution stage is performed. The returned int value represents the
    /// number of jobs the configuration should support by default. If the configuration is modified manually the
    /// output of the method will have no affect.
    /// </summary>
    /// <returns>The default number of supported jobs</returns>
    int getDefaultNumberOfJobs();

    /// <summary>
    /// Returns the default support address for contacting the support, if it is contacted within this application. You can add a technical question to this mail message body.
    /// </summary>
    String getDefaultSupportAddress() /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// Gets the trial license website
    /// </summary>
    String getTrialLicenseBrowserURL();

    /// <summary>
    /// Gets information on how a client session is shared with other servers that are setup as remote GUIs.
    /// </summary>
    RemoteGuiInformation getRemoteGuiInformation() /*@javax.annotation.Nonnull*/;

    /// <summary>
    /// Returns the default port to be used for the server. 
    /// </summary>
    int getDefaultPort();

    /// <summary>
    /// Returns true if the application supports multiple configurations.
    /// </summary>
    /// <returns>true if the application supports multiple configurations</returns>
    bool supportsMultipleConfigurations();

    /// <summary>
    /// Gets the URL to open help for 'Print Report' function.
    /// </summary>
    /// <returns>URL or null</returns>
    java.net.URL getHelpPrintReport() /*@javax.annotation.Nullable*/;
      [IKVM.Attributes.HideFromJava]
    public static class __DefaultMethods
    {
      /// <summary>
      /// The licence whose "grantedVersion" attribute is highest; a licence without one ranks
      /// lowest, and of equal ones the first wins. Null for an empty list.
      /// </summary>
      public static cytanor.config.LicenseInfo getActiveLicenseInfo(ApplicationDescription self, java.util.List licenses)
      {
        cytanor.config.LicenseInfo active = null;
        cytanor.shared.utils.Version activeVersion = null;
        java.util.Iterator iterator = licenses.iterator();
        while (iterator.hasNext())
        {
          cytanor.config.LicenseInfo info = (cytanor.config.LicenseInfo)iterator.next();
          string granted = (string)info.getAttributes().get("grantedVersion");
          cytanor.shared.utils.Version version = granted == null ? null : new cytanor.shared.utils.Version(granted);
          if (active == null || (version != null && (activeVersion == null || version.isHigherThan(activeVersion))))
          {
            active = info;
            activeVersion = version;
          }
        }
        return active;
      }
      public static String getTrialLicenseBrowserURL(ApplicationDescription self)
      {
        return null;
      }
      public static bool supportsMultipleConfigurations(ApplicationDescription self)
      {
        return false;
      }
      // 0 leaves the number of jobs to the configured default.
      public static int getDefaultNumberOfJobs(ApplicationDescription self)
      {
        return 0;
      }
      public static java.net.URL getHelpPrintReport(ApplicationDescription self)
      {
        return null;
      }
    }
  }
}
