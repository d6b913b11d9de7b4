/*
 * Installs a temporary configuration with file locations off and the repository set to "file:"
 * plus a new temp folder whose name holds a space. It checks that a file outside that folder is
 * refused and a file inside is allowed. Allowed turns checkReportLocation's AccessDeniedException
 * into false. The previous configuration is restored and the folder deleted even if an assertion
 * fails.
 */
using System;
using System.IO;
using System.Threading;
using cytanor.permissions.url;
using Xunit;

namespace tests.server
{
    // With file locations not allowed as such, a report file is allowed only inside a "file:" folder of the
    // repository setting, as the engine checks it before loading a report.
    public class ReportLocationTests
    {
        [Fact]
        public void AFileInsideAnAllowedFolderWithASpaceIsAllowed()
        {
            ServerSetup.Start();
            string folder = Path.Combine(Path.GetTempPath(), "report files " + DateTime.Now.Ticks);
            Directory.CreateDirectory(folder);
            var configs = cytanor.config.ConfigurationManager.getInstance();
            var previous = configs.getCurrent();
            var temp = configs.create(4, "temp repository " + DateTime.Now.Ticks);
            temp.putAll(previous.getProperties());
            temp.put(cytanor.config.ConfigKey.FILELOCATION_ENABLED, "false");
            temp.put(cytanor.config.ConfigKey.REPOSITORY, "file:" + folder);
            configs.setCurrent(temp);
            try
            {
                var outside = new java.io.File(Path.Combine(Path.GetTempPath(), "other.rpt")).toURI().toURL();
                // The refusal of the outside file is polled, which shows the temporary setting is
                // in force. The inside file is then checked just once.
                Assert.True(WaitUntil(() => !Allowed(outside)));
                // a.rpt is never created. File.toURI writes the space as %20, so the URL differs
                // in spelling from the repository setting, which holds the raw space.
                Assert.True(Allowed(new java.io.File(Path.Combine(folder, "a.rpt")).toURI().toURL()));
            }
            finally
            {
                configs.setCurrent(previous);
                // The non-recursive delete succeeds because nothing was written into the folder.
                Directory.Delete(folder);
            }
        }

        private static bool Allowed(java.net.URL url)
        {
            try
            {
                // Only an access denial counts as "not allowed"; any other exception fails the
                // test.
                URLPermissionChecker.checkReportLocation(url);
                return true;
            }
            catch (cytanor.permissions.AccessDeniedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms and returns the condition's final value.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
