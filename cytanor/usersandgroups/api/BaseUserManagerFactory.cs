/*
 * Builds a fully initialised user manager. It picks the normal or recovery-enabled persistence,
 * wraps it in file-system user storage, and sets up a search engine with a logged-in-users token
 * matcher and the given index veto. It then initialises the manager with the UserField plugins.
 * Outside help-center and recovery modes, or when the original data is requested in those modes,
 * every UserEventListener plugin is then registered on the manager through a small Consumer.
 */
using cytanor.config;
using cytanor.error;
using cytanor.logging;
using cytanor.persistence;
using cytanor.plugin;
using cytanor.search.command;
using cytanor.search.veto;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.api.user.persistence;
using cytanor.usersandgroups.api.user.search;
using ikvm.@internal;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace cytanor.usersandgroups.api
{
	public class BaseUserManagerFactory : Object, UserManagerFactory
	{
		public BaseUserManagerFactory()
		{
		}

		public virtual UserManager createManager(bool useOriginalInRecoveryMode, SearchIndexVeto searchIndexVeto)
		{
			// The flag selects the recovery-enabled persistence and is also passed on to the
			// search engine.
			Persistence persistence = useOriginalInRecoveryMode ? Persistence.getRecoveryEnabledInstance() : Persistence.getInstance();
			FileSystemUserPersistence userPersistence = new FileSystemUserPersistence(persistence);
			global::java.util.List matchers = Arrays.asList(new TokenMatcher[]
			{
				new LoggedInUsersConditionTokenMatcher()
			});
			UserSearchEngine searchEngine = new UserSearchEngine(matchers, useOriginalInRecoveryMode);
			searchEngine.setSearchIndexVeto(searchIndexVeto);
			BaseUserManager baseUserManager = new BaseUserManager(userPersistence, searchEngine);
			ServerPluginManager instance = ServerPluginManager.getInstance();
			global::java.util.List userFields = instance.get(ClassLiteral<UserField>.Value);
			try
			{
				baseUserManager.init(userFields);
			}
			catch (global::System.Exception exception)
			{
				// A failure that maps to a java.lang.Exception is logged as fatal and handed to
				// ErrorCode.throwAny; anything that does not map is rethrown unchanged.
				Exception ex = ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				LogManager.getConfigLogger().fatal(ex);
				ErrorCode.throwAny(ex);
			}
			if (ConfigurationManager.isHelpCenterMode() || ConfigurationManager.isRecoveryMode())
			{
				// In help-center or recovery mode with the regular data, event logging is switched
				// off and the manager is returned before any listener is registered.
				if (!useOriginalInRecoveryMode)
				{
					baseUserManager.disableLoggingEvents();
					return baseUserManager;
				}
			}
			instance.get(ClassLiteral<UserEventListener>.Value).forEach(new BaseUserManagerFactory.ListenerRegistration(baseUserManager));
			return baseUserManager;
		}

		private static void registerListener(BaseUserManager manager, UserEventListener listener)
		{
			manager.registerListener(listener);
		}

		private sealed class ListenerRegistration : global::java.util.function.Consumer
		{
			private readonly BaseUserManager manager;

			internal ListenerRegistration(BaseUserManager manager)
			{
				this.manager = manager;
			}

			public void accept(object listener)
			{
				global::cytanor.usersandgroups.api.BaseUserManagerFactory.registerListener(this.manager, (UserEventListener)listener);
			}

			public global::java.util.function.Consumer andThen(global::java.util.function.Consumer after)
			{
				return global::java.util.function.Consumer.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
