using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using Xunit;

namespace tests.server
{
    // The login "master" of the default authentication settings: offered while a master password is set, Basic
    // "Master" with that password logs in the master account, any other password is refused and logged.
    public class MasterLoginTests
    {
        [Fact]
        public void MasterWithTheMasterPasswordLogsInTheMasterAccountOthersAreRefused()
        {
            ServerSetup.Start();
            var configs = cytanor.config.ConfigurationManager.getInstance();
            var previous = configs.getCurrent();
            // As the start does with -Dcc:master.password=...: a temporary copy of the configuration.
            var temp = configs.create(4, "temp master " + DateTime.Now.Ticks);
            temp.putAll(previous.getProperties());
            temp.put(cytanor.config.ConfigKey.MASTER_PASSWORD, "s3cret");
            configs.setCurrent(temp);
            try
            {
                Assert.True(WaitUntil(() => MasterOffered()));
                // Logins wait until the first start's search index of the users is built.
                Assert.True(WaitUntil(() => !cytanor.plugin.veto.VetoManager.getInstance().isCurrentlyVetoed()));
                var ok = Login("Master", "s3cret");
                Assert.Equal(200, (int)ok.StatusCode);
                Assert.Equal(cytanor.usersandgroups.api.user.UserManager.MASTER_ACCOUNT_ID.toString(), ok.Headers.GetValues("X-User").Single());

                int failed = LoginFailedCount();
                var wrong = Login("Master", "wrong");
                Assert.Equal(401, (int)wrong.StatusCode);
                Assert.False(wrong.Headers.Contains("X-User"));
                Assert.True(WaitUntil(() => LoginFailedCount() > failed));
            }
            finally
            {
                configs.setCurrent(previous);
            }
            Assert.True(WaitUntil(() => !MasterOffered()));
            Assert.False(Login("Master", "s3cret").Headers.Contains("X-User"));
        }

        private static HttpResponseMessage Login(string user, string password)
        {
            // A new client without cookies each time: no session carries a login over.
            using var http = new HttpClient(new HttpClientHandler { UseCookies = false });
            var request = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:" + ServerSetup.Port + "/LoginServlet");
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
            return http.Send(request);
        }

        private static bool MasterOffered()
        {
            var descriptions = cytanor.authentication.@base.LoginManager.getAllAuthenticationDescriptions();
            return descriptions.toArray().Any(d => ((cytanor.authentication.AuthenticationDescription)d).getName() == "master");
        }

        private static int LoginFailedCount()
        {
            var events = cytanor.persistence.Persistence.getInstance().getEventLogPersistence("security").getEvents(8);
            int count = 0;
            while (events.hasNext())
                if (((string[])events.next()).Contains("LoginFailed"))
                    count++;
            return count;
        }

        // The provider list is reloaded, the index built and event log entries written on other threads.
        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
