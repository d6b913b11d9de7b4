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
            // The temporary configuration copies every current property and only switches system
            // permissions on.
            temp.putAll(previous.getProperties());
            temp.put(cytanor.config.ConfigKey.SYSTEMPERMISSION_ENABLED, "true");
            configs.setCurrent(temp);
            var users = UserManager.getInstance();
            UserAccount account = null;
            try
            {
                // Waits for the new configuration to take effect and for vetoes to clear before
                // creating the account.
                Assert.True(WaitUntil(() => cytanor.permissions.SystemPermissionChecker.isSystemPermissionsEnabled()));
                Assert.True(WaitUntil(() => !cytanor.plugin.veto.VetoManager.getInstance().isCurrentlyVetoed()));
                account = users.createUserAccount(UserAccountType.Standard, new MutableUserData());
                var generator = new cytanor.cache.CacheManager.DiskSpaceNotificationGenerator(100);
                var active = generator.filterUserIdsByGroupingKey();
                // The account is first shown to be among the active ones, so the next assertion's
                // false comes from the permission filter, not from the account being absent.
                Assert.True(active.contains(account.getID()));
                Assert.False(generator.getTargetUserIds(active).contains(account.getID()));
            }
            finally
            {
                // The account is still null if a wait failed before it was created; the previous
                // configuration is restored either way.
                if (account != null)
                    users.deleteUserAccount(account.getID());
                configs.setCurrent(previous);
            }
        }

        private static bool WaitUntil(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }
}
