using System;
using System.Threading;
using cytanor.usersandgroups.api.user;
using Xunit;

namespace tests.server
{
    // With system permissions on, a notification of a permission (the disk space warning, for the configuration
    // permission) goes to the accounts that hold it, not to every active account.
    public class NotificationTargetTests
    {
        [Fact]
        public void APermissionNotificationSkipsAStandardAccount()
        {
            ServerSetup.Start();
            var configs = cytanor.config.ConfigurationManager.getInstance();
            var previous = configs.getCurrent();
            var temp = configs.create(4, "temp systempermission " + DateTime.Now.Ticks);
            temp.putAll(previous.getProperties());
            temp.put(cytanor.config.ConfigKey.SYSTEMPERMISSION_ENABLED, "true");
            configs.setCurrent(temp);
            var users = UserManager.getInstance();
            UserAccount account = null;
            try
            {
                Assert.True(WaitUntil(() => cytanor.permissions.SystemPermissionChecker.isSystemPermissionsEnabled()));
                Assert.True(WaitUntil(() => !cytanor.plugin.veto.VetoManager.getInstance().isCurrentlyVetoed()));
                account = users.createUserAccount(UserAccountType.Standard, new MutableUserData());
                var generator = new cytanor.cache.CacheManager.DiskSpaceNotificationGenerator(100);
                var active = generator.filterUserIdsByGroupingKey();
                Assert.True(active.contains(account.getID()));
                Assert.False(generator.getTargetUserIds(active).contains(account.getID()));
            }
            finally
            {
                if (account != null)
                    users.deleteUserAccount(account.getID());
                configs.setCurrent(previous);
            }
        }

        // A mail server on a free local port for the given number of connections: it greets (SMTP's 220 unless
        // another greeting is given), answers each command line with reply(connection, line) until QUIT or the end
        // of the connection, and its task then ends.
        private static (int port, System.Threading.Tasks.Task done) MailServer(int connections, Func<int, string, string> reply, string greeting = "220 test")
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var done = System.Threading.Tasks.Task.Run(() =>
            {
                for (int i = 0; i < connections; i++)
                {
                    using var client = listener.AcceptTcpClient();
                    client.ReceiveTimeout = 10000;
                    var reader = new System.IO.StreamReader(client.GetStream());
                    var writer = new System.IO.StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine(greeting);
                    string line;
                    while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                        writer.WriteLine(reply(i, line));
                }
                listener.Stop();
            });
            return (((System.Net.IPEndPoint)listener.LocalEndpoint).Port, done);
        }

        // A test mail whose recipient the mail server refuses still ends its SMTP connection (QUIT or close).
        [Fact]
        public void ATestMailToARefusedRecipientReleasesTheConnection()
        {
            ServerSetup.Start();
            var (port, released) = MailServer(1, (_, line) => line.StartsWith("RCPT") ? "550 no such user" : "250 ok");
            var probe = new cytanor.mail.MailServerProbe("s", "m").setSmtpHost("127.0.0.1").setSmtpPort(port)
                .setAuthenticationMethod(cytanor.mail.MailAuthenticationMethod.NONE).setSender("a@example.com").setEmailRecipient("b@example.com");
            Assert.Equal(cytanor.mail.MailServerProbeResult.Status.LOGIN_FAILURE_SMTP, probe.probe().getStatus());
            Assert.True(released.Wait(5000));
        }

        // A test mail sent after a POP3 login (POP before SMTP) ends the POP3 connection too; the mail server
        // refuses the recipient, so no message goes out.
        [Fact]
        public void ATestMailAfterAPop3LoginReleasesThePop3Connection()
        {
            ServerSetup.Start();
            var (pop3Port, released) = MailServer(1, (_, line) => line.StartsWith("CAPA") ? "-ERR" : line.StartsWith("STAT") ? "+OK 0 0" : "+OK", "+OK test");
            var (port, _) = MailServer(1, (_, line) => line.StartsWith("RCPT") ? "550 no such user" : "250 ok");
            new cytanor.mail.MailServerProbe("s", "m").setSmtpHost("127.0.0.1").setSmtpPort(port).setPop3Host("127.0.0.1").setPop3Port(pop3Port)
                .setAuthenticationMethod(cytanor.mail.MailAuthenticationMethod.POP3).setUser("u").setPassword("p").setSender("a@example.com").setEmailRecipient("b@example.com").probe();
            Assert.True(released.Wait(5000));
        }

        // A test mail to a server that refuses the login without STARTTLS but takes it when the retry asks for it
        // reports that STARTTLS is required, and ends the retry's connection.
        [Fact]
        public void ATestMailWhoseLoginNeedsStartTlsSaysSo()
        {
            ServerSetup.Start();
            var (port, released) = MailServer(2, (i, line) => line.StartsWith("EHLO") ? "250-test\r\n250 AUTH PLAIN" : !line.StartsWith("AUTH") ? "250 ok" : i == 0 ? "535 refused" : "235 ok");
            var probe = new cytanor.mail.MailServerProbe("s", "m").setSmtpHost("127.0.0.1").setSmtpPort(port)
                .setAuthenticationMethod(cytanor.mail.MailAuthenticationMethod.SMTP).setUser("u").setPassword("p").setSender("a@example.com").setEmailRecipient("b@example.com");
            Assert.Equal(cytanor.mail.MailServerProbeResult.Status.STARTTLS_REQUIRED, probe.probe().getStatus());
            Assert.True(released.Wait(5000));
        }

        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
