/*
 * Manages user accounts on top of a UserPersistence that is wrapped in a UserPersistenceWithCache.
 * It covers creation, user data, login settings, permissions, active state, binary data and auth
 * group membership per login source, and it keeps a UserSearchDataCache and a UserSearchEngine in
 * step with every change. Most mutations follow one order: validate the arguments, take a lock,
 * reload the account, persist through the cached persistence and update the search data cache,
 * then release the lock and log the event and notify listeners with the old and new account. The
 * lock is the per-account semaphore, or the shared write lock for login settings and active state.
 * After construction, init must be called exactly once. It fixes the registered fields, builds the
 * in-memory privileged account and starts a thread that initializes the search engine, and every
 * search-backed call waits for that thread to finish.
 */
namespace cytanor.usersandgroups.api.user
{
    /// <summary>
    /// Also a LoginListener: userLoggedIn records the last access time and the auth groups that
    /// each login source reports for the account.
    /// </summary>
    public class BaseUserManager : UserManager, cytanor.authentication.LoginListener
    {
        /// <summary>
        /// Static dispatcher shared by all instances. In this class it is used only to send the
        /// duplicate-login notification to administrators. It is separate from the per-instance
        /// listener dispatcher.
        /// </summary>
        private static readonly cytanor.thread.EventDispatcher notificationDispatcher;

        /// <summary>
        /// Keys that registered fields may not use; init rejects a field list whose keys collide
        /// with these. Set in the static constructor and exposed through RESERVED_FIELD_KEYS.
        /// </summary>
        internal static java.util.List reservedFieldKeys;

        /// <summary>
        /// Binary data key under which each account's auth group memberships are stored as a JSON
        /// map from lowercase login source to a set of group names. Exposed through ROLES_KEY.
        /// </summary>
        internal static BinaryDataKey rolesKey;

        /// <summary>
        /// Write half of a read-write lock created for this instance; the read half is not kept, so
        /// this works as one exclusive lock across all accounts. setAccountActive and
        /// updateLoginSettings hold it from the conflict check to the search cache update. A
        /// conflict check for one account therefore cannot interleave with a login or active-state
        /// change of another account made through these methods.
        /// </summary>
        private readonly java.util.concurrent.locks.ReentrantReadWriteLock.WriteLock writeLock;

        /// <summary>
        /// Caching wrapper around the given persistence. Every write in this class goes through it,
        /// and all reads do too, except getUserAccount with fromSessionCache false.
        /// </summary>
        private readonly cytanor.usersandgroups.api.user.persistence.UserPersistenceWithCache cachedPersistence;

        /// <summary>
        /// The unwrapped persistence. It is read directly only by getUserAccount when
        /// fromSessionCache is false, and it is passed to the UserSearchDataCache built in init.
        /// </summary>
        private readonly cytanor.usersandgroups.api.user.persistence.UserPersistence persistence;

        /// <summary>
        /// Per-instance dispatcher for UserEventListener notifications. Each event is one of the
        /// Consumer classes below, which the dispatcher applies to each registered listener.
        /// </summary>
        private readonly cytanor.thread.EventDispatcher eventDispatcher;

        /// <summary>
        /// Maps an account GUID to the unmodifiable union of its auth group names. The entry is
        /// removed when userLoggedIn rewrites the roles data and when the account is deleted, and
        /// hardReset clears the whole map.
        /// </summary>
        private readonly cytanor.cache.MemoryStoreMap authGroupsCache;

        /// <summary>
        /// Null until init, which sets it once to an unmodifiable copy; init checks for null to
        /// reject a second call.
        /// </summary>
        private java.util.List registeredFields;

        /// <summary>
        /// Built in init from the raw persistence and the registered fields. It is told about every
        /// create, delete, last-access, auth group and indexed data change.
        /// </summary>
        private cytanor.usersandgroups.api.user.search.UserSearchDataCache searchDataCache;

        /// <summary>
        /// Injected through the constructor but usable only after SearchEngineInitThread has
        /// initialized it; read through getInitializedSearchEngine.
        /// </summary>
        private cytanor.usersandgroups.api.user.search.UserSearchEngine searchEngine;

        /// <summary>
        /// Built in memory by init and never persisted; getUserAccount returns it for
        /// PRIVILEGED_ACCOUNT_ID instead of loading anything.
        /// </summary>
        private UserAccount privilegedAccount;

        /// <summary>
        /// EventLogger by default; disableLoggingEvents replaces it with SilentEventLogger.
        /// </summary>
        private UsersAndGroupsEventLogWrapper eventLog;

        /// <summary>
        /// Created with a count of one. SearchEngineInitThread counts it down in a finally block,
        /// so waiters are released whether search engine initialization succeeds or throws.
        /// </summary>
        private java.util.concurrent.CountDownLatch searchEngineInitLatch;

        /// <summary>
        /// Gets the semaphore for one account GUID. Every per-account critical section in this
        /// class locks on the returned object and closes it in finally, including when the lock
        /// block returns early.
        /// </summary>
        internal virtual cytanor.thread.ThreadUtils.Semaphore getSemaphore(cytanor.id.GUID guid)
        {
            return cytanor.thread.ThreadUtils.getSemaphore(guid);
        }

        /// <summary>
        /// Compares with Objects.equals, so a null entry ID matches only a null GUID.
        /// </summary>
        private static bool isEntryOfAccount(cytanor.id.GUID guid, cytanor.search.SearchResultEntry entry)
        {
            return java.util.Objects.equals(entry.getId(), guid);
        }

        /// <summary>
        /// Throws IllegalArgumentException when any of the given login settings is already assigned
        /// to a different active account. An empty list returns at once. Only the first conflict is
        /// named in the message. Its login source is replaced by the display name of the first
        /// authentication description whose "provider" setting equals that source. If no
        /// description matches, or listing them throws, the raw login source goes into the message.
        /// </summary>
        private void throwIfLoginSettingsConflict(cytanor.id.GUID guid, java.util.List settings)
        {
            java.util.List conflicts = findConflicting(guid, settings);
            if (conflicts.isEmpty())
            {
                return;
            }
            LoginSettings loginSettings = (LoginSettings)conflicts.get(0);
            string text = loginSettings.getLoginSource();
            try
            {
                java.util.Iterator iterator = cytanor.authentication.@base.LoginManager.getAllAuthenticationDescriptions().iterator();
                while (iterator.hasNext())
                {
                    cytanor.authentication.AuthenticationDescription authenticationDescription = (cytanor.authentication.AuthenticationDescription)iterator.next();
                    if (java.util.Objects.equals(authenticationDescription.getSettings().get("provider"), text))
                    {
                        text = authenticationDescription.getDisplayName();
                        break;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            throw new java.lang.IllegalArgumentException(UsersAndGroups.MSG.getMsg("error.alreadyAssignedLoginSettings", new object[] { text, loginSettings.getDisplayName() }));
        }

        /// <summary>
        /// Shared body of setUserAccountActive and setUserAccountInactive. The privileged ID and
        /// missing accounts are rejected with IllegalArgumentException.
        /// </summary>
        private void setAccountActive(cytanor.id.GUID guid, bool active)
        {
            throwIfNull(guid, "accountID");
            throwIfPrivilegedID(guid);
            UserAccount userAccount;
            UserAccount userAccount2;
            try
            {
                writeLock.@lock();
                userAccount = getUserAccount(guid);
                throwIfAccountMissing(userAccount, guid);
                // Asking for the state the account already has is a no-op: nothing is written,
                // logged, dispatched or removed.
                if (userAccount.isActive() == active)
                {
                    return;
                }
                // The active-account search does not return inactive accounts. So while this
                // account was inactive, another active account may have been given the same login
                // settings, and reactivation is refused in that case. Deactivation needs no check.
                if (active)
                {
                    throwIfLoginSettingsConflict(guid, userAccount.getLoginSettings());
                }
                // Persists the new state with the current time and returns the updated account,
                // which is used as the new side of the search cache update and of the
                // notification.
                userAccount2 = cachedPersistence.setAccountActive(guid, java.lang.System.currentTimeMillis(), active);
                searchDataCache.userUpdated(userAccount, userAccount2);
            }
            finally
            {
                writeLock.unlock();
            }
            // Logging, session removal and dispatch run after the write lock is released, so
            // listeners can call back into this manager without holding it.
            if (active)
            {
                eventLog.log(UsersAndGroupsEventLog.UserReactivated, guid, userAccount2.getDisplayName(), new object[0]);
            }
            else
            {
                eventLog.log(UsersAndGroupsEventLog.UserDeactivated, guid, userAccount2.getDisplayName(), new object[0]);
                // Deactivation also deletes every stay-logged-in session of the account, which
                // ends those persistent logins.
                cytanor.authentication.stayloggedin.StayLoggedInHandler.deleteSessions(guid, cytanor.authentication.stayloggedin.StayLoggedInHandler.getSessions(guid, this), this);
            }
            eventDispatcher.dispatchEvent(new ActiveStateNotifier(active, userAccount2));
        }

        /// <summary>
        /// Unknown means that Permission.valueOf rejects the permission's key with
        /// IllegalArgumentException. updateUserPermissions drops such permissions from both the add
        /// set and the remove set.
        /// </summary>
        private static bool isKnownPermission(cytanor.permissions.Permission permission)
        {
            try
            {
                cytanor.permissions.Permission.valueOf(permission.getKey());
                return true;
            }
            catch (java.lang.IllegalArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Body of SilentEventLogger: all arguments are ignored.
        /// </summary>
        private static void logNothing(UsersAndGroupsEventLog eventType, cytanor.id.GUID guid, string displayName, object[] args)
        {
        }

        /// <summary>
        /// Called by PrivilegedValueFiller for each registered field while init builds the
        /// privileged account's data.
        /// </summary>
        private static void putPrivilegedValue(MutableUserData userData, UserField userField)
        {
            userData.put(userField, userField.getValueForPrivilegedUser());
        }

        /// <summary>
        /// Shared check that turns a null account into IllegalArgumentException with a message
        /// naming the GUID. storeBinaryData also calls it with null on purpose to raise the same
        /// error.
        /// </summary>
        private static void throwIfAccountMissing(UserAccount userAccount, cytanor.id.GUID guid)
        {
            if (userAccount == null)
            {
                throw new java.lang.IllegalArgumentException(UsersAndGroups.MSG.getMsg("error.accountDoesNotExist", new object[] { guid }));
            }
        }

        /// <summary>
        /// This notifier and most of those below let java.lang.Error propagate and log any other
        /// exception. So a failing listener does not throw out of accept, and the dispatcher goes
        /// on to its other listeners.
        /// </summary>
        private static void notifyPermissionsUpdated(UserAccount oldAccount, UserAccount newAccount, UserEventListener listener)
        {
            try
            {
                listener.userAccountUpdated(oldAccount, newAccount);
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        /// <summary>
        /// Called after the account and its data have been removed, so listeners get the last
        /// loaded state.
        /// </summary>
        private static void notifyDeleted(UserAccount userAccount, UserEventListener listener)
        {
            try
            {
                listener.userAccountDeleted(userAccount);
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        /// <summary>
        /// Reads the roles binary data as a Map of String to Set of String. A missing stream, such
        /// as for an account that never logged in, gives a new empty HashMap. The returned map is
        /// mutable because userLoggedIn changes it and writes it back. The stream is closed in
        /// finally, and JSON or IO failures are rethrown as PersistenceException.
        /// </summary>
        private static java.util.Map loadAuthGroupsBySource(cytanor.usersandgroups.api.user.persistence.UserPersistence persistence, cytanor.id.GUID guid)
        {
            try
            {
                java.io.InputStream inputStream = persistence.loadBinaryData(guid, rolesKey.getKey());
                try
                {
                    if (inputStream == null)
                    {
                        return new java.util.HashMap();
                    }
                    return (java.util.Map)new cytanor.lib.json.Json().fromJson(new cytanor.lib.io.UTF8StreamReader(inputStream), new cytanor.lib.json.JsonParameterizedType(ikvm.@internal.ClassLiteral<java.util.Map>.Value, new java.lang.reflect.Type[]
                    {
                        ikvm.@internal.ClassLiteral<java.lang.String>.Value,
                        new cytanor.lib.json.JsonParameterizedType(ikvm.@internal.ClassLiteral<java.util.Set>.Value, new java.lang.reflect.Type[] { ikvm.@internal.ClassLiteral<java.lang.String>.Value })
                    }));
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.close();
                    }
                }
            }
            catch (cytanor.lib.json.JsonException ex)
            {
                throw new cytanor.error.PersistenceException(ex);
            }
            catch (java.io.IOException ex)
            {
                throw new cytanor.error.PersistenceException(ex);
            }
        }

        /// <summary>
        /// The name is put at the start of the message, giving for example "accountID must not be
        /// null".
        /// </summary>
        private void throwIfNull(object obj, string name)
        {
            if (obj == null)
            {
                throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(name).append(" must not be null").toString());
            }
        }

        /// <summary>
        /// Compares the token form of the settings' source and ID with the token built for the
        /// searched pair, so both sides are encoded by SearchTagLoginSettings the same way.
        /// </summary>
        private static bool matchesToken(string token, LoginSettings loginSettings)
        {
            string settingsToken = cytanor.usersandgroups.user.search.SearchTagLoginSettings.settingsAsToken(loginSettings.getLoginSource(), loginSettings.getLoginID());
            return java.lang.String.instancehelper_equals(settingsToken, token);
        }

        /// <summary>
        /// Only the account's settings for loginSource are tested; a matching ID under a different
        /// source does not count.
        /// </summary>
        private static bool hasMatchingLoginSettings(string loginSource, string token, UserAccount userAccount)
        {
            return userAccount.getLoginSettingsFor(loginSource).stream().anyMatch(new TokenMatcher(token));
        }

        /// <summary>
        /// true sends userAccountReactivated and false sends userAccountDeactivated. The exception
        /// handling is the same as in the other notifiers.
        /// </summary>
        private static void notifyActiveStateChanged(bool active, UserAccount userAccount, UserEventListener listener)
        {
            try
            {
                if (active)
                {
                    listener.userAccountReactivated(userAccount);
                }
                else
                {
                    listener.userAccountDeactivated(userAccount);
                }
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        /// <summary>
        /// Returns the search engine once SearchEngineInitThread has released the latch. A GUI
        /// thread asking before then gets ServiceUnavailableException instead of blocking, and any
        /// other thread waits on the latch. Once the latch is at zero, the call returns at once.
        /// </summary>
        private cytanor.usersandgroups.api.user.search.UserSearchEngine getInitializedSearchEngine()
        {
            if (searchEngineInitLatch.getCount() > 0L)
            {
                if (cytanor.thread.ThreadUtils.isGuiThread())
                {
                    throw new cytanor.error.ServiceUnavailableException();
                }
                try
                {
                    searchEngineInitLatch.@await();
                }
                catch (java.lang.InterruptedException)
                {
                }
            }
            return searchEngine;
        }

        /// <summary>
        /// Mutating and data access calls reject the privileged ID because that account exists only
        /// in memory and has nothing in persistence.
        /// </summary>
        private static void throwIfPrivilegedID(cytanor.id.GUID guid)
        {
            if (UserManager.PRIVILEGED_ACCOUNT_ID.equals(guid))
            {
                throw new java.lang.IllegalArgumentException("operation is not allowed in case of ID which is reserved for privileged background processing");
            }
        }

        /// <summary>
        /// Returns the login settings that some other active account also uses. Example: account X
        /// checks (ldap, bob). If the search finds only X, or finds nothing (allMatch on an empty
        /// stream is true), there is no conflict. If the search also finds Y, the pair is added to
        /// the result.
        /// </summary>
        private java.util.List findConflicting(cytanor.id.GUID guid, java.util.List settings)
        {
            java.util.ArrayList arrayList = new java.util.ArrayList();
            // May block or throw while the search engine is still initializing; see
            // getInitializedSearchEngine.
            cytanor.usersandgroups.api.user.search.UserSearchEngine userSearchEngine = getInitializedSearchEngine();
            java.util.Iterator iterator = settings.iterator();
            while (iterator.hasNext())
            {
                LoginSettings loginSettings = (LoginSettings)iterator.next();
                cytanor.search.SearchResult searchResult = userSearchEngine.findActiveUserAccount(loginSettings.getLoginSource(), loginSettings.getLoginID());
                bool conflicting = !searchResult.getEntries().stream().allMatch(new EntryOfAccountMatcher(guid));
                if (conflicting)
                {
                    arrayList.add(loginSettings);
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Body of EventLogger: hands the event to the UsersAndGroupsEventLog constant itself.
        /// </summary>
        private static void logEvent(UsersAndGroupsEventLog eventType, cytanor.id.GUID guid, string displayName, object[] args)
        {
            eventType.log(guid, displayName, args);
        }

        private static void notifyLoginSettingsUpdated(UserAccount oldAccount, UserAccount newAccount, UserEventListener listener)
        {
            try
            {
                listener.userAccountUpdated(oldAccount, newAccount);
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        /// <summary>
        /// Unlike the other notifiers this catches nothing, so a listener exception reaches the
        /// dispatcher. deleteUserAccount sends it with dispatchEventAndWait before anything is
        /// removed.
        /// </summary>
        private static void notifyBeforeDeleted(UserAccount userAccount, UserEventListener listener)
        {
            listener.userAccountBeforeDeleted(userAccount);
        }

        private static void notifyDataUpdated(UserAccount oldAccount, UserAccount newAccount, UserEventListener listener)
        {
            try
            {
                listener.userAccountUpdated(oldAccount, newAccount);
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        private static void notifyCreated(UserAccount userAccount, UserEventListener listener)
        {
            try
            {
                listener.userAccountCreated(userAccount);
            }
            catch (java.lang.Error)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                UsersAndGroups.LOGGER.error(ex);
            }
        }

        /// <summary>
        /// Returns the union of the account's auth groups over all login sources, loaded from the
        /// roles data on the first call and served from authGroupsCache afterwards. The cached set
        /// is unmodifiable, so callers cannot change the cached value. An account without roles
        /// data gets an empty set.
        /// </summary>
        public override java.util.Set getAuthGroupsForUser(cytanor.id.GUID accountID)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            try
            {
                lock (semaphore)
                {
                    if (authGroupsCache.containsKey(accountID))
                    {
                        return (java.util.Set)authGroupsCache.get(accountID);
                    }
                    // Loads through the cached persistence; the union is built by
                    // loadAuthGroupNames.
                    java.util.Set value = java.util.Collections.unmodifiableSet(loadAuthGroupNames(cachedPersistence, accountID));
                    authGroupsCache.put(accountID, value);
                    return value;
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
        }

        /// <summary>
        /// Waits for search engine initialization like every other search-backed call.
        /// </summary>
        public override cytanor.search.index.IndexSearchEngine getSearchEngine()
        {
            return getInitializedSearchEngine().getSearchEngine();
        }

        /// <summary>
        /// The privileged ID is checked before the null check. The check calls equals on the
        /// constant, so a null ID is not matched and then fails the null check. true reads through
        /// the caching wrapper and false reads the underlying persistence directly.
        /// </summary>
        public override UserAccount getUserAccount(cytanor.id.GUID accountID, bool fromSessionCache)
        {
            if (UserManager.PRIVILEGED_ACCOUNT_ID.equals(accountID))
            {
                return privilegedAccount;
            }
            throwIfNull(accountID, "accountID");
            cytanor.usersandgroups.api.user.persistence.UserPersistence userPersistence = fromSessionCache ? cachedPersistence : persistence;
            return userPersistence.load(accountID);
        }

        /// <summary>
        /// Unions the group sets of all login sources. Example: {"ldap": [a, b], "saml": [b, c]}
        /// gives {a, b, c}. The returned HashSet is a new, mutable set.
        /// </summary>
        public static java.util.Set loadAuthGroupNames(cytanor.usersandgroups.api.user.persistence.UserPersistence persistence, cytanor.id.GUID accountID)
        {
            java.util.HashSet hashSet = new java.util.HashSet();
            java.util.Iterator iterator = loadAuthGroupsBySource(persistence, accountID).values().iterator();
            while (iterator.hasNext())
            {
                java.util.Set set = (java.util.Set)iterator.next();
                hashSet.addAll(set);
            }
            return hashSet;
        }

        /// <summary>
        /// Writes the registered fields contained in userData to the account.
        /// </summary>
        public override void updateUserData(cytanor.id.GUID accountID, MutableUserData userData)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            if (userData == null)
            {
                throw new java.lang.IllegalArgumentException("user data must not be null");
            }
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            UserAccount userAccount;
            UserAccount userAccount2;
            try
            {
                lock (semaphore)
                {
                    userAccount = getUserAccount(accountID);
                    throwIfAccountMissing(userAccount, accountID);
                    // Drops every field that is not registered before comparing, so unregistered
                    // keys in the caller's data are neither stored nor logged.
                    userData = userData.copyWithSpecifiedFieldsOnly(registeredFields, false);
                    // NO_DIFFERENCES ends the call without persisting, notifying or logging.
                    // DIFFERENT_INDEXED_DATA also refreshes the search data. Any other result only
                    // persists.
                    cytanor.usersandgroups.user.UserDataDifferenceChecker.UserDataCheckResult userDataCheckResult = cytanor.usersandgroups.user.UserDataDifferenceChecker.check(userAccount, userData);
                    if (userDataCheckResult == cytanor.usersandgroups.user.UserDataDifferenceChecker.UserDataCheckResult.NO_DIFFERENCES)
                    {
                        return;
                    }
                    // Persists with the current time and returns the updated account, which is
                    // used for the notification and the display names in the log.
                    userAccount2 = cachedPersistence.updateData(accountID, java.lang.System.currentTimeMillis(), userData);
                    if (userDataCheckResult == cytanor.usersandgroups.user.UserDataDifferenceChecker.UserDataCheckResult.DIFFERENT_INDEXED_DATA)
                    {
                        searchDataCache.userUpdated(userAccount, userAccount2);
                    }
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            // Dispatch and field logging happen after the semaphore is closed. Each loggable field
            // whose value changed gets its own log entry.
            eventDispatcher.dispatchEvent(new DataUpdatedNotifier(userAccount, userAccount2));
            java.util.Iterator iterator = registeredFields.iterator();
            while (iterator.hasNext())
            {
                UserField userField = (UserField)iterator.next();
                if (userData.containsField(userField))
                {
                    object value = userAccount.getValue(userField);
                    object value2 = userData.get(userField);
                    // Only fields present in the filtered data, marked loggable and actually
                    // changed are logged. A field set to the value it already had produces no
                    // entry.
                    if (userField.isValueChangeLoggable() && !java.util.Objects.equals(value, value2))
                    {
                        // The user-locked field logs a set event with the new notice text, or a
                        // removed event when the new value is null. All other fields log
                        // UserDataChanged with their key.
                        if (java.lang.String.instancehelper_equals(userField.getKey(), UsersAndGroups.FIELD_USER_LOCKED.getKey()))
                        {
                            if (value2 != null)
                            {
                                eventLog.log(UsersAndGroupsEventLog.UserBlockingNoticeSet, accountID, userAccount2.getDisplayName(), new object[] { value2 });
                            }
                            else
                            {
                                eventLog.log(UsersAndGroupsEventLog.UserBlockingNoticeRemoved, accountID, userAccount2.getDisplayName(), new object[0]);
                            }
                        }
                        else
                        {
                            eventLog.log(UsersAndGroupsEventLog.UserDataChanged, accountID, userAccount2.getDisplayName(), new object[] { userField.getKey() });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The lock, dispatcher, cache, default logger and latch are created before the null
        /// checks. The search engine is only stored here, and nothing is indexed until init.
        /// </summary>
        public BaseUserManager(cytanor.usersandgroups.api.user.persistence.UserPersistence persistence, cytanor.usersandgroups.api.user.search.UserSearchEngine searchEngine)
        {
            // A new lock per instance, so the write lock serializes changes only within one
            // manager.
            writeLock = new java.util.concurrent.locks.ReentrantReadWriteLock().writeLock();
            eventDispatcher = new cytanor.thread.EventDispatcher();
            authGroupsCache = new cytanor.cache.MemoryStoreMap();
            eventLog = new EventLogger();
            searchEngineInitLatch = new java.util.concurrent.CountDownLatch(1);
            if (persistence == null)
            {
                throw new java.lang.IllegalArgumentException("persistence must not be null");
            }
            if (searchEngine == null)
            {
                throw new java.lang.IllegalArgumentException("search engine must not be null");
            }
            cachedPersistence = new cytanor.usersandgroups.api.user.persistence.UserPersistenceWithCache(persistence);
            this.persistence = persistence;
            this.searchEngine = searchEngine;
            // All auth group cache entries share the expiry configured here.
            authGroupsCache.setTimeout(900, true);
        }

        /// <summary>
        /// From then on every eventLog.log call in this manager writes nothing.
        /// </summary>
        public virtual void disableLoggingEvents()
        {
            eventLog = new SilentEventLogger();
        }

        /// <summary>
        /// Must be called once after construction and before any call that uses registered fields,
        /// the search data cache, the privileged account or the search engine.
        /// </summary>
        public virtual void init(java.util.List fields)
        {
            if (fields == null)
            {
                throw new java.lang.IllegalArgumentException("list of fields must not be null");
            }
            // Both field checks run before the initialized check, so a second call with invalid
            // fields fails with IllegalArgumentException rather than IllegalStateException.
            UsersAndGroups.throwIfRegisteredFieldsHaveNonUniqueKeys(fields, ikvm.@internal.ClassLiteral<UserField>.Value);
            UsersAndGroups.throwIfKeysOfRegisteredFieldsCollideWithReservedKeys(reservedFieldKeys, fields, ikvm.@internal.ClassLiteral<UserField>.Value);
            if (registeredFields != null)
            {
                throw new java.lang.IllegalStateException("user manager is already initialized");
            }
            // Copies the list first, so later changes to the caller's list do not affect the
            // registered fields.
            registeredFields = java.util.Collections.unmodifiableList(new java.util.ArrayList(fields));
            // The persistence wrapper and the search data cache both depend on the registered
            // fields, so they can only be set up here.
            cachedPersistence.init(registeredFields);
            searchDataCache = new cytanor.usersandgroups.api.user.search.UserSearchDataCache(persistence, registeredFields);
            MutableUserData mutableUserData = new MutableUserData();
            // Fills every registered field with its privileged value. The two puts below then
            // override the first name and the view configuration.
            registeredFields.forEach(new PrivilegedValueFiller(mutableUserData));
            cytanor.plugin.help.ConfigViewConfig configViewConfig = new cytanor.plugin.help.ConfigViewConfig();
            configViewConfig.setAdvanced(true);
            mutableUserData.put(UsersAndGroups.FIELD_FIRSTNAME, "PrivilegedAccount");
            mutableUserData.put(UsersAndGroups.USERFIELD_CONFIG_VIEWCONFIG, new cytanor.lib.json.Json().toJson(configViewConfig));
            // The privileged account is an active Administrator with zero created and last-access
            // times, no login settings and no permissions.
            privilegedAccount = UserAccount.createForActiveUser(UserManager.PRIVILEGED_ACCOUNT_ID, UserAccountType.Administrator, 0L, 0L, mutableUserData, java.util.Collections.emptyList(), java.util.Collections.emptySet());
            // Starts initialization on a separate thread and returns at once; search-backed calls
            // block or throw until that thread releases the latch.
            new SearchEngineInitThread(this, "User Search Engine Init").start();
        }

        /// <summary>
        /// Creates and persists a new active account, then adds it to the search data cache, logs
        /// the creation and notifies listeners. Unlike updateUserData, no lock is taken, because
        /// the ID is new or fixed.
        /// </summary>
        public override UserAccount createUserAccount(UserAccountType accountType, MutableUserData userData)
        {
            if (accountType == null)
            {
                throw new java.lang.IllegalArgumentException("account type must not be null");
            }
            if (userData == null)
            {
                throw new java.lang.IllegalArgumentException("user data must not be null");
            }
            // Keeps only registered fields; this call passes true where updateUserData passes
            // false.
            userData = userData.copyWithSpecifiedFieldsOnly(registeredFields, true);
            // Every Administrator account is saved under MASTER_ACCOUNT_ID; all other types get a
            // freshly generated GUID.
            cytanor.id.GUID iD = (!UserAccountType.Administrator.equals(accountType)) ? cytanor.id.GUID.generateNew() : UserManager.MASTER_ACCOUNT_ID;
            long lastAccess = 0L;
            // New accounts are saved as active, with the current time as the modification time and
            // a last access of 0.
            UserAccount userAccount = cachedPersistence.saveNew(iD, accountType, java.lang.System.currentTimeMillis(), lastAccess, true, userData);
            searchDataCache.userCreated(userAccount);
            eventLog.log(UsersAndGroupsEventLog.UserCreated, userAccount.getID(), userAccount.getDisplayName(), new object[0]);
            eventDispatcher.dispatchEvent(new CreatedNotifier(userAccount));
            return userAccount;
        }

        /// <summary>
        /// Read-modify-write of one field. The current value is read from the underlying
        /// persistence, passed to func, and the result is written as a one-field update. The nested
        /// updateUserData does the checks, the difference test, the persisting, the logging and the
        /// notification. It also takes the account's semaphore again while this call still holds
        /// it.
        /// </summary>
        public override void updateUserData(cytanor.id.GUID accountID, UserField @field, java.util.function.Function func)
        {
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            try
            {
                lock (semaphore)
                {
                    UserAccount userAccount = getUserAccount(accountID, false);
                    object value = userAccount.getValue(@field);
                    object value2 = func.apply(value);
                    MutableUserData mutableUserData = new MutableUserData();
                    mutableUserData.put(@field, value2);
                    updateUserData(accountID, mutableUserData);
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
        }

        /// <summary>
        /// Adds and removes login settings of one account. It rejects the privileged ID, null lists
        /// and null elements, and it returns before locking when both lists are empty.
        /// </summary>
        public override void updateLoginSettings(cytanor.id.GUID accountID, java.util.List settingsToAdd, java.util.List settingsToRemove)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            UsersAndGroups.throwIfNullOrContainsNull(settingsToAdd, "list \"settingsToAdd\"");
            UsersAndGroups.throwIfNullOrContainsNull(settingsToRemove, "list \"settingsToRemove\"");
            if (settingsToAdd.isEmpty() && settingsToRemove.isEmpty())
            {
                return;
            }
            UserAccount userAccount;
            UserAccount userAccount2;
            try
            {
                writeLock.@lock();
                userAccount = getUserAccount(accountID);
                throwIfAccountMissing(userAccount, accountID);
                // Only added settings are checked for conflicts, because removing a setting cannot
                // assign it to two accounts. One conflicting setting rejects the whole update.
                throwIfLoginSettingsConflict(accountID, settingsToAdd);
                userAccount2 = cachedPersistence.updateLoginSettings(accountID, java.lang.System.currentTimeMillis(), settingsToAdd, settingsToRemove);
                // Login settings are indexed, so the search data is always refreshed here.
                searchDataCache.userUpdated(userAccount, userAccount2);
            }
            finally
            {
                writeLock.unlock();
            }
            eventDispatcher.dispatchEvent(new LoginSettingsUpdatedNotifier(userAccount, userAccount2));
            java.util.Iterator iterator = settingsToAdd.iterator();
            while (iterator.hasNext())
            {
                LoginSettings loginSettings = (LoginSettings)iterator.next();
                // Each added and each removed setting gets its own log entry with the argument
                // "source|loginID", for example "ldap|bob".
                eventLog.log(UsersAndGroupsEventLog.UserLoginAdded, accountID, userAccount2.getDisplayName(), new object[]
                {
                    new java.lang.StringBuilder().append(loginSettings.getLoginSource()).append('|').append(loginSettings.getLoginID())
                        .toString()
                });
            }
            java.util.Iterator iterator2 = settingsToRemove.iterator();
            while (iterator2.hasNext())
            {
                LoginSettings loginSettings2 = (LoginSettings)iterator2.next();
                eventLog.log(UsersAndGroupsEventLog.UserLoginRemoved, accountID, userAccount2.getDisplayName(), new object[]
                {
                    new java.lang.StringBuilder().append(loginSettings2.getLoginSource()).append('|').append(loginSettings2.getLoginID())
                        .toString()
                });
            }
        }

        /// <summary>
        /// Adds and removes permissions of one account. Unknown permissions are dropped from both
        /// sets first. The call is a no-op when applying the adds and then the removes leaves the
        /// current set unchanged.
        /// </summary>
        public override void updateUserPermissions(cytanor.id.GUID accountID, java.util.Set permissionsToAdd, java.util.Set permissionsToRemove)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            UsersAndGroups.throwIfNullOrContainsNull(permissionsToAdd, "set \"permissionsToAdd\"");
            UsersAndGroups.throwIfNullOrContainsNull(permissionsToRemove, "set \"permissionsToRemove\"");
            java.util.function.Predicate predicate = new KnownPermissionFilter();
            // The filtered Permission sets are used for the no-op test; set and set2 hold their
            // keys, which are what persistence and the event log receive.
            permissionsToAdd = (java.util.Set)permissionsToAdd.stream().filter(predicate).collect(java.util.stream.Collectors.toSet());
            permissionsToRemove = (java.util.Set)permissionsToRemove.stream().filter(predicate).collect(java.util.stream.Collectors.toSet());
            java.util.Set set = (java.util.Set)permissionsToAdd.stream().map(new PermissionKeyMapper()).collect(java.util.stream.Collectors.toSet());
            java.util.Set set2 = (java.util.Set)permissionsToRemove.stream().map(new PermissionKeyMapper()).collect(java.util.stream.Collectors.toSet());
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            UserAccount userAccount;
            UserAccount userAccount2;
            try
            {
                lock (semaphore)
                {
                    userAccount = getUserAccount(accountID);
                    throwIfAccountMissing(userAccount, accountID);
                    // The copy applies the adds and then the removes, so a permission in both sets
                    // ends up removed. Example: current {A, B}, add {B}, remove {} gives {A, B},
                    // which equals the current set, so nothing is written, logged or dispatched.
                    java.util.HashSet hashSet = new java.util.HashSet(userAccount.getPermissions());
                    ((java.util.Set)hashSet).addAll(permissionsToAdd);
                    ((java.util.Set)hashSet).removeAll(permissionsToRemove);
                    if (((java.util.Set)hashSet).equals(userAccount.getPermissions()))
                    {
                        return;
                    }
                    userAccount2 = cachedPersistence.updatePermissions(accountID, java.lang.System.currentTimeMillis(), set, set2);
                    searchDataCache.userUpdated(userAccount, userAccount2);
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            // The logged sets are the filtered request sets, not the effective change. Example:
            // current {A}, add {A, B} logs {A, B} as added. The display name comes from the
            // account before the update.
            if (set.size() > 0)
            {
                eventLog.log(UsersAndGroupsEventLog.UserPermissionsAdded, accountID, userAccount.getDisplayName(), new object[] { set });
            }
            if (set2.size() > 0)
            {
                eventLog.log(UsersAndGroupsEventLog.UserPermissionsRemoved, accountID, userAccount.getDisplayName(), new object[] { set2 });
            }
            eventDispatcher.dispatchEvent(new PermissionsUpdatedNotifier(userAccount, userAccount2));
        }

        /// <summary>
        /// Deletes an account and everything stored for it. A missing account returns silently. An
        /// account with a lock notice is refused with IllegalArgumentException, and the
        /// HTML-encoded notice is put in the message.
        /// </summary>
        public override void deleteUserAccount(cytanor.id.GUID accountID)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            UserAccount userAccount = getUserAccount(accountID);
            if (userAccount == null)
            {
                return;
            }
            string text = (string)userAccount.getValue(UsersAndGroups.FIELD_USER_LOCKED);
            if (text != null)
            {
                string msg = new java.lang.StringBuilder().append("Cannot delete because user is LOCKED: ").append(cytanor.lib.util.StringFunctions.encodeHTML(text))
                    .toString();
                throw new java.lang.IllegalArgumentException(msg);
            }
            // Listeners hear about the deletion and are waited for before anything is removed; the
            // lookup above runs without the semaphore.
            eventDispatcher.dispatchEventAndWait(new BeforeDeletedNotifier(userAccount));
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            java.util.Set authGroupNames;
            try
            {
                lock (semaphore)
                {
                    // The group names are read before the delete because they are stored with the
                    // account. They are needed to update the search data and the auth group index
                    // afterwards.
                    authGroupNames = loadAuthGroupNames(cachedPersistence, accountID);
                    authGroupsCache.remove(accountID);
                    cachedPersistence.delete(accountID);
                    searchDataCache.userDeleted(userAccount, authGroupNames);
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            // Asks AuthGroupManager to repair the index entries of the groups the account left,
            // with nothing added.
            AuthGroupManager.getInstance().handleCorruptedSearchindexEntries(authGroupNames, java.util.Collections.emptySet());
            eventLog.log(UsersAndGroupsEventLog.UserDeleted, accountID, userAccount.getDisplayName(), new object[0]);
            eventDispatcher.dispatchEvent(new DeletedNotifier(userAccount));
        }

        /// <summary>
        /// Reactivation may fail with IllegalArgumentException when another active account holds
        /// the same login settings.
        /// </summary>
        public override void setUserAccountActive(cytanor.id.GUID accountID)
        {
            setAccountActive(accountID, true);
        }

        /// <summary>
        /// The master account may never be deactivated; every other ID goes through
        /// setAccountActive, which also rejects the privileged ID.
        /// </summary>
        public override void setUserAccountInactive(cytanor.id.GUID accountID)
        {
            if (UserManager.MASTER_ACCOUNT_ID.equals(accountID))
            {
                throw new java.lang.IllegalArgumentException("Master Account can not be deactivated.");
            }
            setAccountActive(accountID, false);
        }

        /// <summary>
        /// Loads one binary data item through the cached persistence under the account's semaphore.
        /// The returned stream is read by the caller after the semaphore is closed.
        /// </summary>
        public override java.io.InputStream getBinaryData(cytanor.id.GUID accountID, BinaryDataKey key)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            if (key == null)
            {
                throw new java.lang.IllegalArgumentException("key must not be null");
            }
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            try
            {
                lock (semaphore)
                {
                    return cachedPersistence.loadBinaryData(accountID, key.getKey());
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
        }

        /// <summary>
        /// Stores one binary data item for an existing account and logs UserDataChanged with the
        /// key. Nothing is dispatched to listeners.
        /// </summary>
        public override void storeBinaryData(cytanor.id.GUID accountID, BinaryDataKey key, java.io.InputStream @in, int length)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            if (key == null)
            {
                throw new java.lang.IllegalArgumentException("key must not be null");
            }
            if (@in == null)
            {
                throw new java.lang.IllegalArgumentException("input stream must not be null");
            }
            UserAccount userAccount = getUserAccount(accountID);
            throwIfAccountMissing(userAccount, accountID);
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            try
            {
                lock (semaphore)
                {
                    // Existence is checked a second time inside the semaphore, so an account
                    // deleted between the first lookup and the lock is reported as missing instead
                    // of receiving orphaned data.
                    if (!cachedPersistence.hasUserDataFor(accountID))
                    {
                        throwIfAccountMissing(null, accountID);
                    }
                    cachedPersistence.saveBinaryData(accountID, key.getKey(), @in, -1);
                    // Only keys that ask for it move the account's last-modified time.
                    if (key.shouldUpdateLastModified())
                    {
                        cachedPersistence.setLastModified(accountID, java.lang.System.currentTimeMillis());
                    }
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            eventLog.log(UsersAndGroupsEventLog.UserDataChanged, accountID, userAccount.getDisplayName(), new object[] { key.getKey() });
        }

        /// <summary>
        /// Removes one binary data item. A missing account is a silent no-op. A logged event is
        /// written even if the key had no data stored.
        /// </summary>
        public override void deleteBinaryData(cytanor.id.GUID accountID, BinaryDataKey key)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            if (key == null)
            {
                throw new java.lang.IllegalArgumentException("key must not be null");
            }
            UserAccount userAccount = getUserAccount(accountID);
            if (userAccount == null)
            {
                return;
            }
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(accountID);
            try
            {
                lock (semaphore)
                {
                    cachedPersistence.deleteBinaryData(accountID, key.getKey());
                    if (key.shouldUpdateLastModified())
                    {
                        cachedPersistence.setLastModified(accountID, java.lang.System.currentTimeMillis());
                    }
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            eventLog.log(UsersAndGroupsEventLog.UserDataChanged, accountID, userAccount.getDisplayName(), new object[] { key.getKey() });
        }

        /// <summary>
        /// Every ID is checked for null before anything is loaded; the caching wrapper loads the
        /// accounts.
        /// </summary>
        public override java.util.List getUserAccounts(java.util.List accountIDs)
        {
            UsersAndGroups.throwIfNullOrContainsNull(accountIDs, "list \"accountIDs\"");
            return cachedPersistence.load(accountIDs);
        }

        /// <summary>
        /// A null key passes a null key string to the persistence iterator.
        /// </summary>
        public override java.util.Iterator getIteratorOverUserAccountIDs(BinaryDataKey key)
        {
            string str = (key != null) ? key.getKey() : null;
            return cachedPersistence.getUserAccountIdIterator(str);
        }

        public override void registerListener(UserEventListener listener)
        {
            eventDispatcher.registerListener(listener);
        }

        public override void unregisterListener(UserEventListener listener)
        {
            eventDispatcher.unregisterListener(listener);
        }

        /// <summary>
        /// Null before init; afterwards an unmodifiable list in registration order.
        /// </summary>
        public override java.util.List getAllFields()
        {
            return registeredFields;
        }

        /// <summary>
        /// Matches keys case-insensitively and returns the first match in registration order, or
        /// null when none matches.
        /// </summary>
        public override UserField getField(string fieldKey)
        {
            java.util.Iterator iterator = registeredFields.iterator();
            while (iterator.hasNext())
            {
                UserField userField = (UserField)iterator.next();
                if (java.lang.String.instancehelper_equalsIgnoreCase(userField.getKey(), fieldKey))
                {
                    return userField;
                }
            }
            return null;
        }

        /// <summary>
        /// Validates the arguments, then forwards to the search engine. maxResults must be at least
        /// 1.
        /// </summary>
        public override cytanor.search.SearchResult search(string phrase, java.util.List additionalExpressions, java.util.List boostingExpressions, int maxResults, cytanor.search.command.SearchID searchID)
        {
            if (phrase == null)
            {
                throw new java.lang.IllegalArgumentException("phrase must not be null");
            }
            if (additionalExpressions == null)
            {
                throw new java.lang.IllegalArgumentException("list of additional expressions must not be null");
            }
            if (boostingExpressions == null)
            {
                throw new java.lang.IllegalArgumentException("list of boosting expressions must not be null");
            }
            if (maxResults <= 0)
            {
                throw new java.lang.IllegalArgumentException("max number of search result entries must be greater than zero");
            }
            return getInitializedSearchEngine().search(phrase, additionalExpressions, boostingExpressions, maxResults, searchID);
        }

        /// <summary>
        /// Returns the raw search result. Unlike findActiveUserAccount, it neither reloads the
        /// accounts nor checks that they are active and match.
        /// </summary>
        public virtual cytanor.search.SearchResult findActiveUserAccountID(string loginSource, string loginID)
        {
            return getInitializedSearchEngine().findActiveUserAccount(loginSource, loginID);
        }

        /// <summary>
        /// Resolves a login source and ID to the one active account that holds them. Each search
        /// hit is reloaded and checked, because the index can be stale. Duplicates raise an
        /// administrator notification, and stale or partial results start a reindex. Returns null
        /// when nothing matches.
        /// </summary>
        public override UserAccount findActiveUserAccount(string loginSource, string loginID)
        {
            // The exact pair source "master", ID "Master" resolves to the master account without
            // searching.
            if (java.lang.String.instancehelper_equals("master", loginSource) && java.lang.String.instancehelper_equals("Master", loginID))
            {
                return getUserAccount(UserManager.MASTER_ACCOUNT_ID);
            }
            cytanor.search.SearchResult searchResult = getInitializedSearchEngine().findActiveUserAccount(loginSource, loginID);
            UserAccount userAccount = null;
            java.util.ArrayList arrayList = new java.util.ArrayList();
            // A partial result already counts as a reason to reindex.
            bool reindex = searchResult.isPartialResult();
            bool duplicate = false;
            string text = cytanor.usersandgroups.user.search.SearchTagLoginSettings.settingsAsToken(loginSource, loginID);
            java.util.function.Predicate predicate = new LoginSettingsMatcher(loginSource, text);
            java.util.Iterator iterator = searchResult.getEntries().iterator();
            while (iterator.hasNext())
            {
                cytanor.search.SearchResultEntry searchResultEntry = (cytanor.search.SearchResultEntry)iterator.next();
                UserAccount userAccount2 = getUserAccount((cytanor.id.GUID)searchResultEntry.getId());
                // A hit counts only if the account still exists, is active and holds these exact
                // settings under this source. Any other hit is a false match and triggers a
                // reindex. Example: hits [A active and matching, B deactivated] return A and
                // reindex both search engines.
                if (userAccount2 != null && userAccount2.isActive() && predicate.test(userAccount2))
                {
                    if (userAccount == null)
                    {
                        userAccount = userAccount2;
                    }
                    else
                    {
                        // The first valid hit is returned; later valid hits only mark a duplicate.
                        // All valid IDs are collected for the message.
                        duplicate = true;
                    }
                    arrayList.add(userAccount2.getID());
                }
                else
                {
                    reindex = true;
                }
            }
            if (duplicate)
            {
                string text2 = "found more than one active user account with assigned login settings: loginSource=\"%s\" loginID=\"%s\" userAccountIDs=\"%s\"";
                string str = java.lang.String.format(text2, new object[]
                {
                    loginSource,
                    loginID,
                    java.lang.Object.instancehelper_toString(arrayList)
                });
                UsersAndGroups.LOGGER.error(str);
                cytanor.notification.Notification notification = new cytanor.notification.Notification("Duplicate Logins Error", str);
                notification.setCritical(true);
                notification.setTargetUrl("usersandgroups/");
                // The notification is a critical notification sent to all administrators through
                // the static dispatcher. The error is also written to the log.
                notificationDispatcher.dispatchEvent(new NotificationSender(this, notification));
            }
            if (reindex)
            {
                java.lang.StringBuilder sb = new java.lang.StringBuilder();
                sb.append("process of reindexing the search engine is going to be started because at least one user account has been false matched ");
                sb.append("during search for active account with assigned login settings: ");
                sb.append("loginSource=\"").append(loginSource).append("\" loginID=\"").append(loginID).append("\" ");
                UsersAndGroups.LOGGER.error(sb.toString());
                getSearchEngine().reIndexAsync();
                // Reindexes both the user and the user group search engines, asynchronously.
                cytanor.usersandgroups.api.groups.UserGroupManager.getInstance().getSearchEngine().reIndexAsync();
            }
            return userAccount;
        }

        /// <summary>
        /// Runs on every login. It sets the current account ID and stores the last access time. It
        /// then replaces the account's auth groups for this login's source with the groups that the
        /// login reports, keeping the other sources. Unchanged groups end the call right after the
        /// last access update.
        /// </summary>
        public virtual void userLoggedIn(UserAccount userAccount, cytanor.authentication.LoginProcessor login)
        {
            java.util.HashSet hashSet = new java.util.HashSet();
            // A login that reports roles has its roles used directly, and names that are not valid
            // group names are dropped. Otherwise every auth-type user group is tested with
            // isWebUserInRole.
            if (login is cytanor.authentication.LoginRoles)
            {
                java.util.Set roles = ((cytanor.authentication.LoginRoles)(object)login).getRoles();
                java.util.Iterator iterator = roles.iterator();
                while (iterator.hasNext())
                {
                    string text = (string)iterator.next();
                    if (cytanor.usersandgroups.api.groups.UserGroupKey.isValidGroupName(text))
                    {
                        ((java.util.Set)hashSet).add(text);
                    }
                }
            }
            else
            {
                java.util.Set groups = cytanor.usersandgroups.api.groups.UserGroupManager.getInstance().getGroups(UsersAndGroups.GROUPTYPE_AUTH);
                java.util.Iterator iterator2 = groups.iterator();
                while (iterator2.hasNext())
                {
                    cytanor.usersandgroups.api.groups.UserGroupInfo userGroupInfo = (cytanor.usersandgroups.api.groups.UserGroupInfo)iterator2.next();
                    string name = userGroupInfo.getName();
                    if (login.isWebUserInRole(name))
                    {
                        ((java.util.Set)hashSet).add(name);
                    }
                }
            }
            cytanor.id.GUID value = userAccount.getID();
            setCurrentUserAccountID(value);
            // Source keys are stored in lowercase, so sources differing only in case share one
            // entry in the roles map.
            string text2 = java.lang.String.instancehelper_toLowerCase(login.getLoginSource());
            cytanor.thread.ThreadUtils.Semaphore semaphore = getSemaphore(value);
            java.util.Set set;
            try
            {
                lock (semaphore)
                {
                    long now = java.lang.System.currentTimeMillis();
                    // The previous last access is read from the underlying persistence, so the
                    // search data gets the old and new values.
                    long lastAccess = getUserAccount(value, false).getLastAccess();
                    cachedPersistence.setLastAccess(value, now);
                    searchDataCache.userAccountLastAccessUpdated(value, lastAccess, now);
                    java.util.Map map = loadAuthGroupsBySource(cachedPersistence, value);
                    set = (java.util.Set)map.getOrDefault(text2, java.util.Collections.emptySet());
                    // Set equality decides whether anything is written, so order and the kind of
                    // set do not matter.
                    if (((java.util.Set)hashSet).equals(set))
                    {
                        return;
                    }
                    // Only this source's entry is replaced. Example: {"ldap": [a]} plus a saml
                    // login reporting [b] gives {"ldap": [a], "saml": [b]}.
                    map.put(text2, hashSet);
                    string json = new cytanor.lib.json.Json().toJson(map);
                    byte[] bytes = java.lang.String.instancehelper_getBytes(json, java.nio.charset.StandardCharsets.UTF_8);
                    // The cached union is dropped before the new roles data is saved, so the next
                    // getAuthGroupsForUser call reloads it.
                    authGroupsCache.remove(value);
                    cachedPersistence.saveBinaryData(value, rolesKey.getKey(), new cytanor.lib.io.FastByteArrayInputStream(bytes), -1);
                    searchDataCache.userAuthGroupNamesUpdated(value, set, hashSet);
                }
            }
            finally
            {
                if (semaphore != null)
                {
                    semaphore.close();
                }
            }
            // Runs only when the groups changed. It receives this source's old and new groups so
            // the auth group index can be repaired.
            AuthGroupManager.getInstance().handleCorruptedSearchindexEntries(set, hashSet);
            eventLog.log(UsersAndGroupsEventLog.UserDataChanged, value, userAccount.getDisplayName(), new object[] { rolesKey.getKey() });
        }

        /// <summary>
        /// Builds a LoginProcessor for an account without a login session. It uses the account's
        /// first login settings and its auth group union. A missing account gives null source and
        /// ID, and its group set comes from roles data, which for a missing account is normally
        /// absent and so empty.
        /// </summary>
        public override cytanor.authentication.LoginProcessor getNonSessionLoginProcessor(cytanor.id.GUID accountID)
        {
            throwIfNull(accountID, "accountID");
            throwIfPrivilegedID(accountID);
            UserAccount userAccount = getUserAccount(accountID);
            string loginID = null;
            string loginSource = null;
            if (userAccount != null)
            {
                java.util.List loginSettings = userAccount.getLoginSettings();
                if (loginSettings.size() > 0)
                {
                    LoginSettings loginSettings2 = (LoginSettings)loginSettings.get(0);
                    loginID = loginSettings2.getLoginID();
                    loginSource = loginSettings2.getLoginSource();
                }
            }
            java.util.Set authGroupsForUser = getAuthGroupsForUser(accountID);
            return new NonSessionLoginProcessor(accountID, loginID, loginSource, authGroupsForUser);
        }

        /// <summary>
        /// Rejects null and blank group names, then asks the search engine for the member IDs.
        /// </summary>
        public override java.util.Set getAuthGroupMemberIDs(string authGroupName)
        {
            if (authGroupName == null)
            {
                throw new java.lang.IllegalArgumentException("group name must not be null");
            }
            if (java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(authGroupName)))
            {
                throw new java.lang.IllegalArgumentException("group name must not be empty after trim");
            }
            return getInitializedSearchEngine().findAuthGroupMembers(authGroupName);
        }

        /// <summary>
        /// Throws for a missing account, then checks all of its current login settings against
        /// other active accounts.
        /// </summary>
        public override java.util.List findConflictingLoginSettings(cytanor.id.GUID accountID)
        {
            UserAccount userAccount = getUserAccount(accountID);
            throwIfAccountMissing(userAccount, accountID);
            return findConflicting(accountID, userAccount.getLoginSettings());
        }

        /// <summary>
        /// Resets the cached persistence, drops all cached auth group sets and starts an
        /// asynchronous reindex. The reindex first waits for search engine initialization like
        /// other search calls.
        /// </summary>
        public override void hardReset()
        {
            cachedPersistence.hardReset();
            authGroupsCache.clear();
            getSearchEngine().reIndexAsync();
        }

        public override long getAccountFileSize(cytanor.id.GUID accountId)
        {
            return cachedPersistence.getAccountFileSize(accountId);
        }

        /// <summary>
        /// Runs once, before any instance exists.
        /// </summary>
        static BaseUserManager()
        {
            notificationDispatcher = new cytanor.thread.EventDispatcher();
            reservedFieldKeys = java.util.Collections.unmodifiableList(java.util.Arrays.asList(new string[]
            {
                "useraccountid", "active", "loginsettings", "loginid", "authgroupname", "permissions", "useraccounttype", "lastaccess"
            }));
            rolesKey = new BinaryDataKey("roles", false);
        }

        public static java.util.List RESERVED_FIELD_KEYS
        {
            get => reservedFieldKeys;
        }

        public static BinaryDataKey ROLES_KEY
        {
            get => rolesKey;
        }

        /// <summary>
        /// Runnable given to the static notification dispatcher; it sends its notification to all
        /// administrators.
        /// </summary>
        internal class NotificationSender : java.lang.Runnable
        {
            internal cytanor.notification.Notification notification;

            internal BaseUserManager manager;

            internal NotificationSender(BaseUserManager manager, cytanor.notification.Notification notification)
            {
                this.manager = manager;
                this.notification = notification;
            }

            public virtual void run()
            {
                cytanor.notification.NotificationManager.getInstance().sendNotificationToAllAdministrators(notification);
            }
        }

        /// <summary>
        /// LoginProcessor built by getNonSessionLoginProcessor for an account without a session.
        /// Role checks use the stored group set.
        /// </summary>
        internal class NonSessionLoginProcessor : cytanor.authentication.LoginProcessor, cytanor.authentication.LoginRoles
        {
            private java.util.Set lowerCaseRoles;

            private cytanor.id.GUID accountID;

            private string loginID;

            private string loginSource;

            private java.util.Set roles;

            /// <summary>
            /// Passes null to the base constructor; every identity value comes from the fields
            /// here.
            /// </summary>
            internal NonSessionLoginProcessor(cytanor.id.GUID accountID, string loginID, string loginSource, java.util.Set roles)
                : base(null)
            {
                this.accountID = accountID;
                this.loginID = loginID;
                this.loginSource = loginSource;
                this.roles = roles;
            }

            public override cytanor.id.GUID getUserAccountID()
            {
                return accountID;
            }

            /// <summary>
            /// Case-insensitive: the lowercase copy of the roles is built on the first call and
            /// reused. Example: roles {"Admins"} makes isWebUserInRole("ADMINS") true.
            /// </summary>
            public override bool isWebUserInRole(string role)
            {
                if (lowerCaseRoles == null)
                {
                    java.util.HashSet hashSet = new java.util.HashSet();
                    java.util.Iterator iterator = roles.iterator();
                    while (iterator.hasNext())
                    {
                        string text = (string)iterator.next();
                        ((java.util.Set)hashSet).add(java.lang.String.instancehelper_toLowerCase(text));
                    }
                    lowerCaseRoles = hashSet;
                }
                return lowerCaseRoles.contains(java.lang.String.instancehelper_toLowerCase(role));
            }

            public override string getLoginSource()
            {
                return loginSource;
            }

            public override string getLoginID()
            {
                return loginID;
            }

            /// <summary>
            /// Read-only view of the roles in their original case.
            /// </summary>
            public virtual java.util.Set getRoles()
            {
                return java.util.Collections.unmodifiableSet(roles);
            }
        }

        /// <summary>
        /// Runs the search engine initialization that init starts.
        /// </summary>
        internal class SearchEngineInitThread : java.lang.Thread
        {
            internal BaseUserManager manager;

            internal SearchEngineInitThread(BaseUserManager manager, string name)
                : base(name)
            {
                this.manager = manager;
            }

            public override void run()
            {
                try
                {
                    // Any exception from init is logged as fatal. The finally block still releases
                    // the latch, so waiting callers continue and use the engine whether or not it
                    // initialized.
                    manager.searchEngine.init(manager.cachedPersistence, manager.searchDataCache, manager.registeredFields);
                }
                catch (System.Exception ex)
                {
                    cytanor.logging.LogManager.getApplicationLogger().fatal(ex);
                }
                finally
                {
                    manager.searchEngineInitLatch.countDown();
                }
                // The node synchronizer is registered only after the latch is released. It is
                // registered as a user event listener and with the global persistence, whether or
                // not initialization succeeded.
                cytanor.usersandgroups.api.user.persistence.UserNodeSynchronizer synchronizer = new cytanor.usersandgroups.api.user.persistence.UserNodeSynchronizer(manager.cachedPersistence);
                manager.eventDispatcher.registerListener(synchronizer);
                cytanor.persistence.Persistence.getInstance().registerListener(synchronizer);
            }
        }

        /// <summary>
        /// Default event log wrapper; each call writes to the event log.
        /// </summary>
        private sealed class EventLogger : UsersAndGroupsEventLogWrapper
        {
            internal EventLogger()
            {
            }

            public void log(UsersAndGroupsEventLog eventType, cytanor.id.GUID guid, string displayName, object[] args)
            {
                BaseUserManager.logEvent(eventType, guid, displayName, args);
            }
        }

        /// <summary>
        /// Installed by disableLoggingEvents; each call writes nothing.
        /// </summary>
        private sealed class SilentEventLogger : UsersAndGroupsEventLogWrapper
        {
            internal SilentEventLogger()
            {
            }

            public void log(UsersAndGroupsEventLog eventType, cytanor.id.GUID guid, string displayName, object[] args)
            {
                BaseUserManager.logNothing(eventType, guid, displayName, args);
            }
        }

        /// <summary>
        /// Used with forEach in init to put each field's privileged value into the privileged
        /// account's data.
        /// </summary>
        private sealed class PrivilegedValueFiller : java.util.function.Consumer
        {
            private readonly MutableUserData userData;

            internal PrivilegedValueFiller(MutableUserData userData)
            {
                this.userData = userData;
            }

            public void accept(object m)
            {
                BaseUserManager.putPrivilegedValue(userData, (UserField)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        /// <summary>
        /// This class and the notifiers below bind an event's accounts, or its active flag, and run
        /// the matching static notify method for each listener they are applied to.
        /// </summary>
        private sealed class CreatedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount account;

            internal CreatedNotifier(UserAccount account)
            {
                this.account = account;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyCreated(account, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        private sealed class DataUpdatedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount oldAccount;

            private readonly UserAccount newAccount;

            internal DataUpdatedNotifier(UserAccount oldAccount, UserAccount newAccount)
            {
                this.oldAccount = oldAccount;
                this.newAccount = newAccount;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyDataUpdated(oldAccount, newAccount, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        private sealed class LoginSettingsUpdatedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount oldAccount;

            private readonly UserAccount newAccount;

            internal LoginSettingsUpdatedNotifier(UserAccount oldAccount, UserAccount newAccount)
            {
                this.oldAccount = oldAccount;
                this.newAccount = newAccount;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyLoginSettingsUpdated(oldAccount, newAccount, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        /// <summary>
        /// Stream filter for updateUserPermissions that keeps permissions whose keys
        /// Permission.valueOf accepts.
        /// </summary>
        private sealed class KnownPermissionFilter : java.util.function.Predicate
        {
            internal KnownPermissionFilter()
            {
            }

            public bool test(object m)
            {
                return BaseUserManager.isKnownPermission((cytanor.permissions.Permission)m);
            }

            /// <summary>
            /// The composition methods here and in the other predicates and functions use the
            /// interfaces' standard composition.
            /// </summary>
            public java.util.function.Predicate @and(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, m);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, m);
            }
        }

        /// <summary>
        /// Maps each permission to its key. The key sets are what updateCleanPermissions receives
        /// in persistence and what the event log records.
        /// </summary>
        private sealed class PermissionKeyMapper : java.util.function.Function
        {
            internal PermissionKeyMapper()
            {
            }

            public object apply(object m)
            {
                return ((cytanor.permissions.Permission)m).getKey();
            }

            public java.util.function.Function compose(java.util.function.Function m)
            {
                return java.util.function.Function.__n67dba47f1395bfb0dcac5b18(this, m);
            }

            public java.util.function.Function andThen(java.util.function.Function m)
            {
                return java.util.function.Function.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        private sealed class PermissionsUpdatedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount oldAccount;

            private readonly UserAccount newAccount;

            internal PermissionsUpdatedNotifier(UserAccount oldAccount, UserAccount newAccount)
            {
                this.oldAccount = oldAccount;
                this.newAccount = newAccount;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyPermissionsUpdated(oldAccount, newAccount, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        private sealed class BeforeDeletedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount account;

            internal BeforeDeletedNotifier(UserAccount account)
            {
                this.account = account;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyBeforeDeleted(account, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        private sealed class DeletedNotifier : java.util.function.Consumer
        {
            private readonly UserAccount account;

            internal DeletedNotifier(UserAccount account)
            {
                this.account = account;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyDeleted(account, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        /// <summary>
        /// true sends a reactivation event and false a deactivation event to each listener.
        /// </summary>
        private sealed class ActiveStateNotifier : java.util.function.Consumer
        {
            private readonly bool active;

            private readonly UserAccount account;

            internal ActiveStateNotifier(bool active, UserAccount account)
            {
                this.active = active;
                this.account = account;
            }

            public void accept(object m)
            {
                BaseUserManager.notifyActiveStateChanged(active, account, (UserEventListener)m);
            }

            public java.util.function.Consumer andThen(java.util.function.Consumer m)
            {
                return java.util.function.Consumer.__n371e0bbe69d3da72c8a9571a(this, m);
            }
        }

        /// <summary>
        /// Test used by findActiveUserAccount to confirm that a reloaded account holds the searched
        /// source and ID.
        /// </summary>
        private sealed class LoginSettingsMatcher : java.util.function.Predicate
        {
            private readonly string loginSource;

            private readonly string token;

            internal LoginSettingsMatcher(string loginSource, string token)
            {
                this.loginSource = loginSource;
                this.token = token;
            }

            public bool test(object m)
            {
                return BaseUserManager.hasMatchingLoginSettings(loginSource, token, (UserAccount)m);
            }

            public java.util.function.Predicate @and(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, m);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, m);
            }
        }

        /// <summary>
        /// Test used by findConflicting: a search entry matches when it belongs to the account
        /// being checked.
        /// </summary>
        private sealed class EntryOfAccountMatcher : java.util.function.Predicate
        {
            private readonly cytanor.id.GUID accountID;

            internal EntryOfAccountMatcher(cytanor.id.GUID accountID)
            {
                this.accountID = accountID;
            }

            public bool test(object m)
            {
                return BaseUserManager.isEntryOfAccount(accountID, (cytanor.search.SearchResultEntry)m);
            }

            public java.util.function.Predicate @and(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, m);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, m);
            }
        }

        /// <summary>
        /// Test applied to each of an account's login settings for one source: true when their
        /// token equals the searched token.
        /// </summary>
        private sealed class TokenMatcher : java.util.function.Predicate
        {
            private readonly string token;

            internal TokenMatcher(string token)
            {
                this.token = token;
            }

            public bool test(object m)
            {
                return BaseUserManager.matchesToken(token, (LoginSettings)m);
            }

            public java.util.function.Predicate @and(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n25bf7eae7cd432260432898c(this, m);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__nb80c15481f5b7b3aabb3d495(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate m)
            {
                return java.util.function.Predicate.__n5ac97d0c1e6e613eb5ff74ff(this, m);
            }
        }
    }
}
