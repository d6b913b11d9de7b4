/*
 * Registers the core plugin's extension points with a ServerPluginManager and connects user events
 * to the rest of the server. The static constructor runs once, before the class is first used. It
 * creates the administration permission category and installs a handler for the "data" URL
 * protocol. registerExtension adds veto powers, login and deletion listeners, authentication
 * providers, takeout renderers and a notification group. It then passes each user field, group
 * type definition and predefined user group from UsersAndGroups through small Consumer classes
 * into the manager. Servlets are added only when the servlet API is present, and the application
 * description only when this plugin is the core plugin.
 */
namespace cytanor.plugin
{
    /// <summary>
    /// Server plugin for core extension points.
    /// </summary>
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    [global::cytanor.plugin.PluginInfo(new object[]
    {
        (byte)64,
        "Lcom/solrivik/plugin/PluginInfo;",
        "group",
        "",
        "id",
        "fennero",
        "version",
        "5.2",
        "flags",
        "core;designer"
    })]
    public class FenneroServerPlugin : global::java.lang.Object, global::cytanor.plugin.ServerPlugin
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void cqw()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(52)]
        public FenneroServerPlugin() : base()
        {
        }

        /// <summary>
        /// Registers core servlets, which have special features that are don't have properties to control it.
        /// 
        /// <ul>
        /// <li>PluginDispatcherServlet.ProxySessionListener proxies the HttpSessionListeners. They can only be registered when the
        ///     PluginDispatcherServlet. This is more a workaround because the HttpSessionListeners should be registered in the web-app
        ///     and not only for plug-in service.</li>
        /// <li>JsonErrorHandlerProvider provides a better error output in JSON requests</li>
        /// <li>LicenseCallbackPluginServlet provides the license callback</li>
        /// </ul>
        /// 
        /// @param spm
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 112, 98, 113, 113, 177, 103, 105, 
            111
        })]
        private static void registerCoreServlets(global::cytanor.plugin.ServerPluginManager spm)
        {
            // Each call registers one instance under its extension interface's class literal. The
            // PluginServlet key is used twice, here and below for the websocket servlet, so the
            // manager receives more than one servlet under that key.
            spm.register(global::ikvm.@internal.ClassLiteral<global::javax.servlet.http.HttpSessionListener>.Value, new global::cytanor.http.PluginDispatcherServlet.ProxySessionListener());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.http.error.ServletErrorHandlerProvider>.Value, new global::cytanor.http.error.JsonErrorHandlerProvider());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.http.PluginServlet>.Value, new global::cytanor.config.@internal.LicenseCallbackPluginServlet());
            // The websocket servlet is built from the shared event handler singleton and from the
            // manager itself, so it can only be created once spm exists.
            global::cytanor.http.websocket.WebSocketEventHandler instance = global::cytanor.http.websocket.WebSocketEventHandler.getInstance();
            global::cytanor.http.websocket.WebSocketServlet val = new global::cytanor.http.websocket.WebSocketServlet(instance, spm);
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.http.PluginServlet>.Value, val);
        }

        /// <summary>
        /// @param spm
        /// @param uf
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(84)]
        private static void registerUserField(global::cytanor.plugin.ServerPluginManager spm, global::cytanor.usersandgroups.api.UserField uf)
        {
            // Called once for each element by UserFieldRegistrar.accept while registerExtension
            // walks the user fields.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.UserField>.Value, uf);
        }

        /// <summary>
        /// @param spm
        /// @param gtd
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(85)]
        private static void registerGroupTypeDef(global::cytanor.plugin.ServerPluginManager spm, global::cytanor.usersandgroups.api.groups.GroupTypeDef gtd)
        {
            // Called once for each element by GroupTypeDefRegistrar.accept.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.groups.GroupTypeDef>.Value, gtd);
        }

        /// <summary>
        /// @param spm
        /// @param pug
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(86)]
        private static void registerPredefinedUserGroup(global::cytanor.plugin.ServerPluginManager spm, global::cytanor.usersandgroups.api.groups.PredefinedUserGroup pug)
        {
            // Called once for each element by PredefinedUserGroupRegistrar.accept.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.groups.PredefinedUserGroup>.Value, pug);
        }

        /// <summary>
        /// @param ua
        /// @param lp
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 125, 130, 103, 105, 142, 115
        })]
        private static void onUserLoggedIn(global::cytanor.usersandgroups.api.user.UserAccount ua, global::cytanor.authentication.LoginProcessor lp)
        {
            // The login is forwarded to the user manager singleton only if that object also
            // implements LoginListener. Otherwise the forwarding step is skipped and only the log
            // entry below is written.
            global::cytanor.usersandgroups.api.user.UserManager instance = global::cytanor.usersandgroups.api.user.UserManager.getInstance();
            if ((object)instance is global::cytanor.authentication.LoginListener)
            {
                ((global::cytanor.authentication.LoginListener)(object)instance).userLoggedIn(ua, lp);
            }
            // Written after the optional forwarding, with an empty argument array, for every login
            // that reaches this method.
            global::cytanor.logging.SecurityEventLog.UserLogin.log(new object[0]);
        }

        /// <summary>
        /// Register Server Plugin extension points. This method is called, when the Server plugin gets activated.
        /// </summary>
        /// <param name="spm">Server Plugin manager</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 126, 130, 113, 145, 246, 72, 242, 
            71, 118, 118, 150, 145, 113, 113, 113, 
            113, 113, 113, 145, 145, 104, 167, 103, 
            172, 113, 145, 115, 147
        })]
        public virtual void registerExtension(global::cytanor.plugin.ServerPluginManager spm)
        {
            // Both the user manager and the group manager supply a VetoPower under the same key,
            // and these are the first registrations made here.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.veto.VetoPower>.Value, global::cytanor.usersandgroups.api.user.UserManager.getVetoPower());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.veto.VetoPower>.Value, global::cytanor.usersandgroups.api.groups.UserGroupManager.getVetoPower());
            // Logins reach onUserLoggedIn through UserLoginListener. User deletions reach
            // UserDeletionListener, which is given this plugin instance.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.authentication.LoginListener>.Value, new UserLoginListener());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.user.UserEventListener>.Value, new UserDeletionListener(this));

            // Each of the three UsersAndGroups results is cast to Iterable and walked with
            // forEach, and every element is registered through the matching registrar that holds
            // spm. An empty collection registers nothing. If a result is not Iterable, the cast
            // throws and none of the later registrations in this method run.
            global::java.lang.Iterable fieldsForRegistration = (global::java.lang.Iterable)global::cytanor.usersandgroups.UsersAndGroups.getFieldsForRegistration();
            fieldsForRegistration.forEach(new UserFieldRegistrar(spm));
            global::java.lang.Iterable groupTypeDefinitionsForRegistration = (global::java.lang.Iterable)global::cytanor.usersandgroups.UsersAndGroups.getGroupTypeDefinitionsForRegistration();
            groupTypeDefinitionsForRegistration.forEach(new GroupTypeDefRegistrar(spm));
            global::java.lang.Iterable predefinedUserGroupsForRegistration = (global::java.lang.Iterable)global::cytanor.usersandgroups.UsersAndGroups.getPredefinedUserGroupsForRegistration();
            predefinedUserGroupsForRegistration.forEach(new PredefinedUserGroupRegistrar(spm));
            // Two providers share the AuthenticationProvider key, registered in this order:
            // anonymous first, then master.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.authentication.AuthenticationProvider>.Value, new global::cytanor.permissions.AnonymousAuthenticationProvider());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.authentication.AuthenticationProvider>.Value, new global::cytanor.authentication.@base.MasterAuthenticationProvider());
            // Seven renderers are registered under the one TakeoutDataRenderer key, in the order
            // written, from the empty renderer through the multiline renderer.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.EmptyTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.providers.StringTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.providers.LoginTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.SelectTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.providers.StringListTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.providers.CurrencyTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataRenderer>.Value, new global::cytanor.usersandgroups.api.takeout.providers.MultilineTakeoutDataRenderer());
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.notification.NotificationGroup>.Value, new global::cytanor.notification.SystemNotificationGroup());
            // When the static IS_SERVLET_API flag is false, none of the four registrations in
            // registerCoreServlets happen.
            if (global::cytanor.plugin.ServerPluginManager.IS_SERVLET_API)
            {
                registerCoreServlets(spm);
            }
            // The authentication migrator goes straight to the ConfigurationManager singleton
            // rather than through spm.
            global::cytanor.config.ConfigurationManager instance = global::cytanor.config.ConfigurationManager.getInstance();
            instance.addConfigurationMigrator(new global::cytanor.config.migrator.AuthenticationConfigurationMigrator());
            // The stay-logged-in field is added as its shared INSTANCE, after the fields from
            // UsersAndGroups. Its takeout data provider uses the TakeoutDataProvider key, which is
            // separate from the renderer key above.
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.UserField>.Value, global::cytanor.authentication.stayloggedin.FieldStayLoggedIn.INSTANCE);
            spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.usersandgroups.api.takeout.TakeoutDataProvider>.Value, new global::cytanor.authentication.stayloggedin.StayLoggedInTakeoutDataProvider());
            // The literal is the same id as the one in this class's PluginInfo attribute. For any
            // other core plugin id, including null, equals returns false and no application
            // description is registered.
            if (global::java.lang.String.instancehelper_equals("fennero", (object)spm.getCorePluginId()))
            {
                spm.register(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value, new global::cytanor.plugin.SolrivikApplicationDescription());
            }
        }

        /// <summary>
        /// Initialize the plugin. This method is called by the Server Plugin manager, when the activation process is done.
        /// 
        /// @param spm
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(137)]
        public virtual void init(global::cytanor.plugin.ServerPluginManager spm)
        {
        }

        /// <summary>
        /// Reset the plugin so that a restart can follow.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(145)]
        public virtual void reset()
        {
        }

        /// <summary>
        /// Restart the plugin. This method is called if an internal restart is started. It allows to quickly restart functionality
        /// 
        /// <para>
        /// without restarting a task.
        /// </para>
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(153)]
        public virtual void restart()
        {
        }

        // Runs once, before the class is first used. It creates the permission category named by
        // CATEGORY_ADMINISTRATION with the translation bundle name and the PermissionCategory
        // class, then maps the "data" protocol to its handler in URLProtocolManager.
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 128, 98, 122, 114
        })]
        static FenneroServerPlugin()
        {
            global::cytanor.permissions.Permission.createCategory(CATEGORY_ADMINISTRATION, 6000, "cytanor.permissions.i18n.Translations", global::ikvm.@internal.ClassLiteral<global::cytanor.permissions.PermissionCategory>.Value);
            global::cytanor.lib.io.URLProtocolManager.register("data", new global::cytanor.protocol.data.Handler());
        }

        // Uses the ServerPlugin interface's default implementation, passing this instance; the
        // class adds no help of its own.
        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual void registerHelp(global::cytanor.plugin.HelpProviderContainer helpProviderContainer)
        {
            global::cytanor.plugin.ServerPlugin.__DefaultMethods.registerHelp(this, helpProviderContainer);
        }

        // Also defers to the interface default, passing the complete flag through unchanged.
        [global::IKVM.Attributes.HideFromJava(global::IKVM.Attributes.HideFromJavaFlags.Reflection | global::IKVM.Attributes.HideFromJavaFlags.StackWalk | global::IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual void uninstall(bool complete)
        {
            global::cytanor.plugin.ServerPlugin.__DefaultMethods.uninstall(this, complete);
        }

        // Created in registerExtension. Before a user account is deleted, it calls the group
        // manager to remove that account's ID from all groups.
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, 0)]
        [global::IKVM.Attributes.EnclosingMethod(null, "registerExtension", "(Lcytanor.plugin.ServerPluginManager;)V")]
        internal class UserDeletionListener : global::cytanor.usersandgroups.api.user.UserEventAdapter
        {
            /// <summary>
            /// @param isp
            /// </summary>
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(77)]
            internal UserDeletionListener(global::cytanor.plugin.FenneroServerPlugin isp) : base()
            {
                this.plugin = isp;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 122, 66, 115
            })]
            public override void userAccountBeforeDeleted(global::cytanor.usersandgroups.api.user.UserAccount userAccount)
            {
                // Runs before the deletion, so the account and its ID can still be read while
                // group memberships are cleared.
                global::cytanor.usersandgroups.api.groups.UserGroupManager.getInstance().removeUserFromAllGroups(userAccount.getID());
            }

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::cytanor.plugin.FenneroServerPlugin plugin;
        }

        // Wrapper that lets a LoginListener registration reach the private static onUserLoggedIn.
        [global::System.Runtime.CompilerServices.SpecialName]
        private sealed class UserLoginListener : global::cytanor.authentication.LoginListener
        {
            public void userLoggedIn(global::cytanor.usersandgroups.api.user.UserAccount userAccount, global::cytanor.authentication.LoginProcessor loginProcessor)
            {
                global::cytanor.plugin.FenneroServerPlugin.onUserLoggedIn(userAccount, loginProcessor);
            }

            internal UserLoginListener() : base()
            {
            }
        }

        // Consumer given to forEach over the user fields. It keeps the manager passed to its
        // constructor, so every accepted element goes to that same manager. accept casts each
        // element to UserField, so an element of another type throws.
        [global::System.Runtime.CompilerServices.SpecialName]
        private sealed class UserFieldRegistrar : global::java.util.function.Consumer
        {
            public void accept(object uf)
            {
                global::cytanor.plugin.FenneroServerPlugin.registerUserField(this.spm, (global::cytanor.usersandgroups.api.UserField)uf);
            }

            /// <summary>
            /// Defers to the Consumer interface default, which chains this consumer with after.
            /// </summary>
            [global::System.Runtime.CompilerServices.SpecialName]
            public global::java.util.function.Consumer andThen(global::java.util.function.Consumer after)
            {
                return global::java.util.function.Consumer.__DefaultMethods.andThen((global::java.util.function.Consumer)this, after);
            }

            internal UserFieldRegistrar(global::cytanor.plugin.ServerPluginManager spm) : base()
            {
                this.spm = spm;
            }

            private readonly global::cytanor.plugin.ServerPluginManager spm;
        }

        // Same pattern as UserFieldRegistrar, but each element is cast to GroupTypeDef.
        [global::System.Runtime.CompilerServices.SpecialName]
        private sealed class GroupTypeDefRegistrar : global::java.util.function.Consumer
        {
            public void accept(object gtd)
            {
                global::cytanor.plugin.FenneroServerPlugin.registerGroupTypeDef(this.spm, (global::cytanor.usersandgroups.api.groups.GroupTypeDef)gtd);
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            public global::java.util.function.Consumer andThen(global::java.util.function.Consumer after)
            {
                return global::java.util.function.Consumer.__DefaultMethods.andThen((global::java.util.function.Consumer)this, after);
            }

            internal GroupTypeDefRegistrar(global::cytanor.plugin.ServerPluginManager spm) : base()
            {
                this.spm = spm;
            }

            private readonly global::cytanor.plugin.ServerPluginManager spm;
        }

        // Same pattern again, with each element cast to PredefinedUserGroup.
        [global::System.Runtime.CompilerServices.SpecialName]
        private sealed class PredefinedUserGroupRegistrar : global::java.util.function.Consumer
        {
            public void accept(object pug)
            {
                global::cytanor.plugin.FenneroServerPlugin.registerPredefinedUserGroup(this.spm, (global::cytanor.usersandgroups.api.groups.PredefinedUserGroup)pug);
            }

            [global::System.Runtime.CompilerServices.SpecialName]
            public global::java.util.function.Consumer andThen(global::java.util.function.Consumer after)
            {
                return global::java.util.function.Consumer.__DefaultMethods.andThen((global::java.util.function.Consumer)this, after);
            }

            internal PredefinedUserGroupRegistrar(global::cytanor.plugin.ServerPluginManager spm) : base()
            {
                this.spm = spm;
            }

            private readonly global::cytanor.plugin.ServerPluginManager spm;
        }

        // Name of the permission category that the static constructor creates.
        private const string CATEGORY_ADMINISTRATION = "administration";
    }
}
