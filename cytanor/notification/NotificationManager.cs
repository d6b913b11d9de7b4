/*
 * Keeps one shared registry of notification generators, keyed by generator GUID, and sends
 * notifications to users through every NotificationDispatcher plugin. registerGenerator hands
 * timed generators to the NotificationTimer and activates the others directly. Activating a
 * generator stores it in the shared map and queues an evaluation on the common fork-join pool.
 * That evaluation checks the map again, skips users the cache already marks as evaluated, and
 * dispatches a fresh notification to each remaining target. Direct sends, including the
 * administrator broadcast, use the same dispatch path, which filters by account state and by each
 * user's notification settings.
 */
using System.Runtime.CompilerServices;
using cytanor.id;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.notification;
using cytanor.permissions;
using cytanor.plugin;
using cytanor.search.command;
using cytanor.thread;
using cytanor.thread.timer;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using java.util.concurrent;

namespace cytanor.notification
{
	[SourceFile("SourceFile")]
	public class NotificationManager : Object
	{
		/// <summary>
		/// Created on the first getInstance call while holding a lock on the class object, then
		/// reused for every later call.
		/// </summary>
		private static NotificationManager singleton;

		/// <summary>
		/// Holds the active generators by their GUID. evaluateGenerator only proceeds while its
		/// generator's entry is present, so removing the entry stops any queued evaluation that has
		/// not yet started.
		/// </summary>
		[SignatureAttribute("Ljava/util/concurrent/ConcurrentHashMap<Lcom/solrivik/id/GUID;Lcom/solrivik/notification/NotificationGenerator;>;")]
		private ConcurrentHashMap generators;

		/// <summary>
		/// Receives TimedGenerator instances, which registerGenerator passes here instead of
		/// activating them; unregisterGenerator always removes the ID from the timer as well.
		/// </summary>
		private NotificationTimer timer;

		/// <summary>
		/// Records the users each generator has already been evaluated for, per DispatcherType.
		/// evaluateGenerator reads and writes it, and deactivation clears a generator's entries.
		/// </summary>
		private NotificationGeneratorCache generatorCache;

		internal static cytanor.classloader.I18nMessages i18n;

		public static cytanor.classloader.I18nMessages I18N
		{
			[HideFromJava]
			get
			{
				return NotificationManager.i18n;
			}
		}

		/// <summary>
		/// Wraps one generator so that its evaluation can run on a pool thread; run only calls back
		/// into evaluateGenerator.
		/// </summary>
		private sealed class GeneratorEvaluation : Runnable
		{
			private readonly NotificationManager manager;

			private readonly NotificationGenerator generator;

			internal GeneratorEvaluation(NotificationManager manager, NotificationGenerator generator)
			{
				this.manager = manager;
				this.generator = generator;
			}
			public void run()
			{
				this.manager.evaluateGenerator(this.generator);
			}
		}

		/// <summary>
		/// The unlocked null test skips the lock once the instance exists. The second test inside
		/// the lock stops two threads that both saw null from each creating a manager.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127,
			130, 104,
			109, 104,
			139, 144
		})]
		public static NotificationManager getInstance()
		{
			if (NotificationManager.singleton == null)
			{
				lock (ClassLiteral<NotificationManager>.Value)
				{
					if (NotificationManager.singleton == null)
					{
						NotificationManager.singleton = new NotificationManager();
					}
				}
			}
			return NotificationManager.singleton;
		}

		/// <summary>
		/// Registering an ID again with an equal period key is ignored; Objects.equals makes two
		/// null keys equal. A different key unregisters the old generator first, which clears its
		/// cache and notifies dispatchers. Example: an old key of null and a new non-null key lead
		/// to replacement.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 97,
			162, 120,
			100, 116,
			162, 173,
			105, 121,
			130, 106
		})]
		public virtual void registerGenerator([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] NotificationGenerator generator)
		{
			NotificationGenerator notificationGenerator = (NotificationGenerator)this.generators.get(generator.getId());
			if (notificationGenerator != null)
			{
				if (Objects.equals(notificationGenerator.getPeriodKey(), generator.getPeriodKey()))
				{
					return;
				}
				this.unregisterGenerator(generator.getId());
			}
			// Timed generators are not put into the generators map by this method, so getGenerator
			// does not return them from here.
			if (generator is TimedGenerator)
			{
				this.timer.registerTimedGenerator(generator);
				return;
			}
			this.activateGenerator(generator);
			return;
		}

		/// <summary>
		/// Both calls run even for an unknown ID; deactivateGenerator then finds nothing in the map
		/// and returns without effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 91,
			66, 109,
			106
		})]
		public virtual void unregisterGenerator([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] GUID generatorId)
		{
			this.timer.unregisterTimedGenerator(generatorId);
			this.deactivateGenerator(generatorId);
		}

		/// <summary>
		/// Drops only the cached evaluation records for the generator; the generator itself stays
		/// registered and active.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 89,
			98, 111
		})]
		public virtual void clearGeneratorState([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] GUID generatorId)
		{
			this.generatorCache.clearGeneratorCache(generatorId);
		}

		/// <summary>
		/// Recipients are the members of each active group found by the group search, plus each
		/// user found by the user search. They are gathered in a set, so a user found both ways
		/// gets one notification. Each send goes through sendNotification, so inactive accounts and
		/// per-user settings are filtered there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 73,
			130, 103,
			141, 127,
			15, 100,
			162, 103,
			117, 127,
			2, 107,
			110, 143,
			131, 104,
			106, 113,
			138, 127,
			1, 106,
			99
		})]
		public virtual void sendNotificationToAllAdministrators([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] Notification notification)
		{
			UserGroupManager instance = UserGroupManager.getInstance();
			UserGroupInfo group = instance.getGroup(UsersAndGroups.GROUP_ALLUSERS);
			// The method returns without sending anything when the permission check is switched
			// off or the all-users group holds Permission.CONFIGURATION. In both cases every
			// user would count as a recipient.
			bool everyoneIsAdministrator = !((Boolean)SystemPermissionChecker.systemPermissionEnabled.get()).booleanValue() || group.getPermissions().contains(Permission.CONFIGURATION);
			if (everyoneIsAdministrator)
			{
				return;
			}
			HashSet hashSet = new HashSet();
			Set set = instance.getSearchEngine().simpleSearch(this.createAdministratorSearch(true));
			Iterator iterator = set.iterator();
			while (iterator.hasNext())
			{
				GUID gUID = (GUID)iterator.next();
				UserGroupInfo group2 = instance.getGroup(gUID);
				// A group that is missing or inactive adds no members.
				if (group2 != null && group2.isActive())
				{
					hashSet.addAll(group2.getMemberIDs());
				}
			}
			UserManager instance2 = UserManager.getInstance();
			SearchCommand command = this.createAdministratorSearch(false);
			Set set2 = instance2.getSearchEngine().simpleSearch(command);
			hashSet.addAll(set2);
			Iterator iterator2 = hashSet.iterator();
			while (iterator2.hasNext())
			{
				GUID userId = (GUID)iterator2.next();
				this.sendNotification(userId, notification);
			}
		}

		/// <summary>
		/// Private, so the only instance is the one getInstance creates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129,
			130, 233, 55,
			108, 108,
			236, 72
		})]
		private NotificationManager()
		{
			this.generators = new ConcurrentHashMap();
			this.timer = new NotificationTimer();
			this.generatorCache = new NotificationGeneratorCache();
		}

		/// <summary>
		/// Cleanup runs only when the ID was really in the map. A second call, even a concurrent
		/// one, gets null from remove and returns, so dispatchers hear generatorDeactivated at most
		/// once per stored entry.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 78,
			130, 115,
			100, 130,
			136, 113,
			105, 124,
			104, 131
		})]
		internal virtual void deactivateGenerator([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] GUID guid)
		{
			NotificationGenerator notificationGenerator = (NotificationGenerator)this.generators.remove(guid);
			if (notificationGenerator == null)
			{
				return;
			}
			this.clearGeneratorState(guid);
			List list = ServerPluginManager.getInstance().get(ClassLiteral<NotificationDispatcher>.Value);
			if (!list.isEmpty())
			{
				Iterator iterator = list.iterator();
				while (iterator.hasNext())
				{
					NotificationDispatcher notificationDispatcher = (NotificationDispatcher)iterator.next();
					notificationDispatcher.generatorDeactivated(notificationGenerator);
				}
			}
		}

		/// <summary>
		/// Delivers to one user through each dispatcher whose on/off state is true. The state is
		/// looked up first in the user's stored settings, as grouping key, then dispatcher
		/// extension name, then Boolean. Without an entry, web-notification dispatchers use the
		/// NotificationGroup's web default, or true when there is no grouping key or no group is
		/// found. Every other dispatcher is off. Example: a stored entry g → {mail → true} enables
		/// a non-web mail dispatcher for key g.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120,
			65, 67,
			113, 137,
			130, 109,
			108, 130,
			114, 106,
			137, 191,
			13, 3,
			195, 138,
			127, 4,
			100, 105,
			101, 117,
			101, 214,
			104, 141,
			108, 132,
			191, 19,
			3, 163,
			101, 145,
			136, 99,
			202, 168,
			106, 166,
			191, 0,
			3, 99,
			141, 102
		})]
		private void dispatchNotification(GUID guid, Notification notification, bool fromGenerator)
		{
			List list = ServerPluginManager.getInstance().get(ClassLiteral<NotificationDispatcher>.Value);
			if (list.isEmpty())
			{
				return;
			}
			UserAccount userAccount = UserManager.getInstance().getUserAccount(guid);
			// A missing or inactive account gets nothing, and its settings are never parsed.
			if (userAccount == null || !userAccount.isActive())
			{
				return;
			}
			string text = (string)userAccount.getValue(UsersAndGroups.FIELD_NOTIFICATIONSETTINGS);
			// Stays in effect when the settings field is empty or its JSON cannot be parsed.
			NotificationSettings notificationSettings = new NotificationSettings(null, true);
			if (!StringFunctions.isEmpty(text))
			{
				try
				{
					Json json = new Json();
					notificationSettings = (NotificationSettings)json.fromJson(text, ClassLiteral<NotificationSettings>.Value);
				}
				catch (JsonException)
				{
					// unreadable settings: the defaults apply
				}
			}
			Map activeStatesMap = notificationSettings.getActiveStatesMap();
			Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				NotificationDispatcher notificationDispatcher = (NotificationDispatcher)iterator.next();
				Boolean booleanValue = null;
				// A null grouping key or null states map skips the stored settings. A missing
				// entry leaves the value null, and that null triggers the defaults below.
				if (notification.getGroupingKey() != null && activeStatesMap != null)
				{
					Map map = (Map)activeStatesMap.get(notification.getGroupingKey());
					if (map != null)
					{
						booleanValue = (Boolean)map.get(notificationDispatcher.getExtensionName());
					}
				}
				if (booleanValue == null)
				{
					if (notificationDispatcher.isForWebNotifications())
					{
						if (notification.getGroupingKey() != null)
						{
							NotificationGroup notificationGroup = null;
							try
							{
								ServerPluginManager instance = ServerPluginManager.getInstance();
								Class clazz = ClassLiteral<NotificationGroup>.Value;
								string groupingKey = notification.getGroupingKey();
								notificationGroup = (NotificationGroup)instance.getSingleInstanceByName(clazz, groupingKey, false);
							}
							catch (IllegalStateException)
							{
								// treated like an unknown group
							}
							// A known group supplies its own web default; an unknown group leaves
							// web delivery on.
							if (notificationGroup != null)
							{
								booleanValue = Boolean.valueOf(notificationGroup.isDefaultActiveForWebnotifications());
							}
							else
							{
								booleanValue = Boolean.TRUE;
							}
						}
						else
						{
							booleanValue = Boolean.TRUE;
						}
					}
					else
					{
						booleanValue = Boolean.FALSE;
					}
				}
				if (!booleanValue.booleanValue())
				{
					continue;
				}
				// A failure in one dispatcher is logged and does not stop the remaining
				// dispatchers.
				try
				{
					notificationDispatcher.dispatchNotification(guid, notification, fromGenerator);
				}
				catch (System.Exception ex)
				{
					LogManager.getApplicationLogger().error(ex);
				}
			}
		}

		/// <summary>
		/// The map entry is written before the evaluation is queued, so evaluateGenerator's
		/// containsKey check passes unless the generator is deactivated first. Activating an
		/// existing ID again replaces the stored generator and queues another evaluation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 87,
			98, 148, 249,
			92
		})]
		internal virtual void activateGenerator([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] NotificationGenerator ng)
		{
			this.generators.put(ng.getId(), ng);
			ForkJoinPool.commonPool().execute(new NotificationManager.GeneratorEvaluation(this, ng));
		}

		/// <summary>
		/// Builds an OR of two conditions. The permission condition is the same for groups and
		/// users; only the second field and value differ.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 65,
			161, 67,
			103, 100,
			127, 2,
			159, 4,
			127, 2,
			159, 2
		})]
		private SearchCommand createAdministratorSearch(bool forGroups)
		{
			OrSearchExpression orSearchExpression = new OrSearchExpression();
			if (forGroups)
			{
				// Groups match if they hold the administrator permission or have the group type
				// named by UsersAndGroups.GROUPTYPE_ADMIN.
				orSearchExpression.add(new SearchCondition("permissions", SearchCondition.SearchTermOperator.KeyEquals, Permission.CONFIGURATION.getKey()));
				orSearchExpression.add(new SearchCondition("grouptype", SearchCondition.SearchTermOperator.Equals, 
					UsersAndGroups.GROUPTYPE_ADMIN.getName()));
			}
			else
			{
				// Users match if they hold the administrator permission directly or have the
				// account type UserAccountType.Administrator.
				orSearchExpression.add(new SearchCondition("permissions", SearchCondition.SearchTermOperator.KeyEquals, Permission.CONFIGURATION.getKey()));
				orSearchExpression.add(new SearchCondition("useraccounttype", SearchCondition.SearchTermOperator.Equals, 
					UserAccountType.Administrator.name()));
			}
			return new SearchCommand(orSearchExpression);
		}

		/// <summary>
		/// Runs on a pool thread. Each target not yet evaluated for the external dispatcher type
		/// gets a fresh notification from the generator. The notification is marked as generated,
		/// given the generator's ID and grouping key, and dispatched inside a UserAccountScope for
		/// that user. The handled users are written to the cache in one call at the end. If
		/// creating or dispatching a notification throws, the exception leaves the method and that
		/// cache write does not happen.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 86,
			66, 116, 162,
			104, 105, 103,
			103, 127, 1,
			118, 131, 106,
			109, 105, 105,
			110, 110, 122,
			95, 34, 255,
			43, 58, 239,
			70, 127, 28,
			134, 105, 184
		})]
		private void evaluateGenerator(NotificationGenerator ng)
		{
			if (!this.generators.containsKey(ng.getId()))
			{
				return;
			}
			// User IDs are first narrowed by the generator's grouping key, then the generator
			// picks its targets from that set; a null result targets nobody.
			Set set = ng.filterUserIdsByGroupingKey();
			Set targetUserIds = ng.getTargetUserIds(set);
			HashSet hashSet = new HashSet();
			if (targetUserIds != null)
			{
				Iterator iterator = targetUserIds.iterator();
				while (iterator.hasNext())
				{
					GUID gUID = (GUID)iterator.next();
					if (!this.generatorCache.isEvaluated(ng, gUID, NotificationGeneratorCache.DispatcherType.external))
					{
						hashSet.add(gUID);
						// Opened for each user and closed in the finally block. If the body
						// already failed, an exception from close is attached to that failure as
						// suppressed rather than replacing it.
						UserAccountScope userAccountScope = UserAccountScope.create(gUID);
						System.Exception failure = null;
						try
						{
							Notification notification = ng.createNotification();
							notification.setFromGenerator(true);
							notification.setId(ng.getId());
							notification.setGroupingKey(ng.getGroupingKey());
							this.dispatchNotification(gUID, notification, true);
						}
						catch (System.Exception ex)
						{
							failure = ex;
							throw;
						}
						finally
						{
							if (userAccountScope != null)
							{
								if (failure != null)
								{
									try
									{
										userAccountScope.close();
									}
									catch (System.Exception closeFailure)
									{
										Throwable.instancehelper_addSuppressed(failure, closeFailure);
									}
								}
								else
								{
									userAccountScope.close();
								}
							}
						}
					}
				}
			}
			// Skips the cache write when there were no targets or every target was already
			// evaluated.
			if (!hashSet.isEmpty())
			{
				this.generatorCache.setGeneratorEvaluated(ng.getId(), hashSet, NotificationGeneratorCache.DispatcherType.external);
			}
		}

		/// <summary>
		/// Direct sends are marked as not coming from a generator and never touch the generator
		/// cache.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123,
			130, 108
		})]
		public virtual void sendNotification(GUID userId, Notification notification)
		{
			this.dispatchNotification(userId, notification, false);
		}

		/// <summary>
		/// Returns a copy, so callers can iterate it or change it without affecting the live map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		[LineNumberTable(157)]
		public virtual Set getActiveGeneratorIds()
		{
			return new HashSet(this.generators.keySet());
		}

		/// <summary>
		/// Returns null for IDs not in the active map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(166)]
		public virtual NotificationGenerator getGenerator(GUID generatorId)
		{
			return (NotificationGenerator)this.generators.get(generatorId);
		}

		/// <summary>
		/// Returns the live cache that evaluation also uses, not a copy.
		/// </summary>
		[LineNumberTable(174)]
		public virtual NotificationGeneratorCache getNotificationGeneratorCache()
		{
			return this.generatorCache;
		}

		/// <summary>
		/// Loads the message bundle once, when the class is first used; I18N exposes it.
		/// </summary>
		[LineNumberTable(49)]
		static NotificationManager()
		{
			NotificationManager.i18n = new cytanor.classloader.I18nMessages("cytanor.notification.i18n.Notification", ClassLiteral<NotificationManager>.Value);
		}
	}
}
