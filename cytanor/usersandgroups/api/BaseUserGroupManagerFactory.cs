/*
 * Creates a group manager wired to file-system persistence, a group search engine and a user
 * manager, each taken as the recovery-enabled or the plain instance according to one flag.
 * createManager builds these parts and fetches group types, custom fields, field-to-group-type
 * associations and predefined groups from the server plug-in manager. It passes those lists to
 * init. Unless the mode check returns early, it then registers every plug-in event listener
 * through RegisterListenerConsumer, which forwards each item to registerEventListener.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.config;
using cytanor.error;
using cytanor.logging;
using cytanor.persistence;
using cytanor.plugin;
using cytanor.search.veto;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.groups.persistence;
using cytanor.usersandgroups.api.groups.search;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using java.util;
using java.util.function;

namespace cytanor.usersandgroups.api
{
	/// <summary>
	/// Builds a group manager from storage, search, the current user manager and plug-in
	/// contributions.
	/// </summary>
	[SourceFile("SourceFile")]
	public class BaseUserGroupManagerFactory : java.lang.Object, UserGroupManagerFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 129, 67,
			113, 136, 104, 104,
			114, 140, 136, 111,
			111, 111, 143, 223,
			10, 227, 61, 99,
			109, 168, 111, 100,
			136, 196, 126
		})]
		public virtual UserGroupManager createManager(bool useOriginalInRecoveryMode, SearchIndexVeto searchIndexVeto)
		{
			bool definitelyOriginal = useOriginalInRecoveryMode;
			// Persistence, search engine and user manager all follow the same flag, so the manager
			// never mixes recovery-enabled and plain instances.
			Persistence persistence = definitelyOriginal ? Persistence.getRecoveryEnabledInstance() : Persistence.getInstance();
			FileSystemUserGroupPersistence userGroupPersistence = new FileSystemUserGroupPersistence(persistence);
			UserGroupSearchEngine userGroupSearchEngine = new UserGroupSearchEngine(definitelyOriginal);
			// The veto is handed to the search engine as given, before the manager that uses the
			// engine is built.
			userGroupSearchEngine.setSearchIndexVeto(searchIndexVeto);
			UserManager userManager = definitelyOriginal ? UserManager.getRecoveryEnabledInstance() : UserManager.getInstance();
			BaseUserGroupManager userGroupManager = new BaseUserGroupManager(userGroupPersistence, userGroupSearchEngine, userManager);
			ServerPluginManager serverPluginManager = ServerPluginManager.getInstance();
			// Each get call asks the plug-in manager for all contributions of one class, and the
			// four lists are passed to init in this order.
			List groupTypes = serverPluginManager.get(ikvm.@internal.ClassLiteral<GroupTypeDef>.Value);
			List customFieldsRaw = serverPluginManager.get(ikvm.@internal.ClassLiteral<UserGroupField>.Value);
			List fieldToGroupTypeAssociationsRaw = serverPluginManager.get(ikvm.@internal.ClassLiteral<FieldAndGroupTypeAssociation>.Value);
			List predefinedUserGroupsRaw = serverPluginManager.get(ikvm.@internal.ClassLiteral<PredefinedUserGroup>.Value);
			try
			{
				// If init fails, the error is logged as fatal and then rethrown, so no half-built
				// manager is returned.
				userGroupManager.init(groupTypes, customFieldsRaw, fieldToGroupTypeAssociationsRaw, predefinedUserGroupsRaw);
			}
			catch (java.lang.Exception ex)
			{
				LogManager.getConfigLogger().fatal(ex);
				ErrorCode.throwAny(ex);
			}
			// In help-center or recovery mode, a manager built without the flag gets no event
			// listeners and does not log events.
			if (ConfigurationManager.isHelpCenterMode() || ConfigurationManager.isRecoveryMode())
			{
				// For example, in recovery mode with the flag false the manager returns here
				// without listeners; with the flag true it goes on to register them.
				if (!definitelyOriginal)
				{
					userGroupManager.disableLoggingEvents();
					return userGroupManager;
				}
			}
			// Each plug-in contribution is cast to UserGroupEventListener in accept, so an item of
			// another type throws ClassCastException partway through registration.
			serverPluginManager.get(ikvm.@internal.ClassLiteral<UserGroupEventListener>.Value).forEach(new RegisterListenerConsumer(userGroupManager));
			return userGroupManager;
		}

		[LineNumberTable(23)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseUserGroupManagerFactory()
		{
		}

		[LineNumberTable(59)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void registerEventListener(BaseUserGroupManager bugm, UserGroupEventListener ugel)
		{
			bugm.registerListener(ugel);
		}

		[SpecialName]
		private sealed class RegisterListenerConsumer : Consumer
		{
			/// <summary>
			/// Every listener that accept receives is registered on this manager, which is fixed at
			/// construction.
			/// </summary>
			private readonly BaseUserGroupManager binding;

			internal RegisterListenerConsumer(BaseUserGroupManager b)
			{
				binding = b;
			}

			public void accept(object o)
			{
				BaseUserGroupManagerFactory.registerEventListener(binding, (UserGroupEventListener)o);
			}

			[SpecialName]
			public Consumer andThen(Consumer after)
			{
				// Composition is left to the helper on Consumer rather than implemented here.
				return Consumer.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}
	}
}
