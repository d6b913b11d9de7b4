/*
 * Creates a standard account whose login names the source "nosuchsource" and serves a servlet on a
 * free loopback port. Inside a request, the servlet loads the account's logins field, converts its
 * shown value back from a string and saves it into a UserUpdateData. The servlet reports how many
 * login settings the save removed; the test expects zero, then stops the host and deletes the
 * account.
 */
using System;
using System.Net.Http;
using System.Threading;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.user;
using cytanor.usersandgroups.api.user;
using javax.servlet.http;
using Xunit;

namespace tests.server
{
    // A user's logins field, loaded and saved back unchanged (in a request, as the user editor does), keeps a login
    // whose source no authentication method knows: the field does not show it, so the client cannot list it.
    public class LoginsFieldTests
    {
        /// <summary>
        /// The test sets account before the host starts; service reads it on each request.
        /// </summary>
        private sealed class SaveServlet : HttpServlet
        {
            internal UserAccount account;

            public override void service(HttpServletRequest req, HttpServletResponse res)
            {
                // The save runs with this request bound to the session store. The finally runs
                // reset even when the save throws.
                cytanor.http.servlet.SessionStore.setHttpServletRequest(req);
                try
                {
                    var field = new LoginsUserFieldDefinition("logins", "logins", 0);
                    var data = new UserUpdateData();
                    // This is the round trip of an unchanged edit: the field's value as a string
                    // is converted back and saved as if submitted.
                    field.save(account, data, field.convertFromString(field.getFieldValue(account).getValue()));
                    res.setContentType("text/plain");
                    res.getWriter().write("removed " + data.getRemovedLoginSettings().size());
                }
                finally
                {
                    cytanor.http.servlet.SessionStore.reset();
                }
            }
        }

        [Fact]
        public void AnUnchangedSaveKeepsALoginOfAnUnknownSource()
        {
            ServerSetup.Start();
            Assert.True(WaitUntil(() => !cytanor.plugin.veto.VetoManager.getInstance().isCurrentlyVetoed()));
            var users = UserManager.getInstance();
            // The ticks keep the login name unique across runs.
            var account = users.createUserAccount(UserAccountType.Standard, new MutableUserData(), new LoginSettings("nosuchsource", "sales" + DateTime.Now.Ticks, null));
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            // Binding to port 0 lets the system choose a free port. The listener is stopped so the
            // servlet host can bind that port.
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var host = new stubs.host.ServletHost("127.0.0.1", port);
            // The servlet gets the account as loaded again by its ID, not the instance
            // createUserAccount returned.
            host.setServlet("save", new SaveServlet { account = users.getUserAccount(account.getID()) });
            host.start();
            try
            {
                using var client = new HttpClient();
                // The reply "removed 0" means the login of the unknown source was not put among
                // the removed login settings.
                Assert.Equal("removed 0", client.GetStringAsync("http://127.0.0.1:" + port + "/save").Result);
            }
            finally
            {
                host.stop();
                users.deleteUserAccount(account.getID());
            }
        }

        /// <summary>
        /// Checks the condition up to 100 times, 100 ms apart (about 10 s), then once more, and
        /// returns that last result.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
