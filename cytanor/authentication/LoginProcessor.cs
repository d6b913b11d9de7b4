/*
 * Resolves an authenticated login to a user account, and creates one when configuration or
 * add-sign-up mode allows it. Subclasses supply the login source and login ID. getUserAccountID
 * drives the flow: it calls getOrCreateUserAccount, caches the resulting ID, then notifies
 * LoginListener plugins and an optional callback. The account lookup first tries a direct match,
 * then a system-login domain match, then a search-index query, and only then creates an account.
 * Static members hold the current processor, either one global processor for all threads or one
 * per session; the global one wins.
 */
using System;
using System.Linq;
using cytanor.authentication.@base;
using cytanor.config;
using cytanor.http;
using cytanor.id;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;
using cytanor.search;
using cytanor.search.command;
using cytanor.thread;
using cytanor.usersandgroups.api.user;
using cytanor.usersandgroups.user.search;
using java.util;

namespace cytanor.authentication {

    public abstract class LoginProcessor : java.lang.Object {
		/// <summary>Runs this class's static initialisation (the trigger subclasses call).</summary>
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureStaticInit()
		{
		}


        /// <summary>
        /// When this switch is true, isCreateUserAccountSupported lets unknown logins get accounts
        /// even outside add-sign-up mode.
        /// </summary>
        private static readonly ConfigValue allowUserLogin = new ConfigValue( ConfigKey.AUTHENTICATION_ALLOW_NEW_USER );

        /// <summary>
        /// Set by setCurrentForAllThreads; while it is non-null, getCurrent returns it instead of
        /// the session-local processor.
        /// </summary>
        private static LoginProcessor guiLoginProcessor;

        /// <summary>
        /// Per-session holder written by setCurrent, read by getCurrent and cleared by
        /// destroyCurrent.
        /// </summary>
        private static readonly SessionLocal threadLoginProcessor = new SessionLocal();


        public const String SYSTEM_LOGIN_SOURCE = "system";

        public const String MASTER_LOGIN_SOURCE = "master";
        public const String MASTER_LOGIN_ID = "Master";

        public const String GUEST_LOGIN_SOURCE = "guest";
        private readonly AuthenticationDescription description;
        /// <summary>
        /// Cached after the first successful resolution in getUserAccountID; null means not yet
        /// resolved, so the next call tries again.
        /// </summary>
        private GUID userId;
        /// <summary>
        /// Set only when getOrCreateUserAccount creates a fresh account, and never reset to false.
        /// </summary>
        private bool newUser;
        public static readonly Logger LOGGER = LogManager.getLogger( "Authentication" );

        public abstract string getLoginID();

        public abstract string getLoginSource();

        public abstract bool isWebUserInRole( string str );

        /// <summary>
        /// True when the whole stored login ID is at least one character, then a slash or
        /// backslash, then end. For example, end "alice" matches "CORP\alice" and "CORP/alice" but
        /// not a bare "alice".
        /// </summary>
        private static bool matches( String end, LoginSettings ls ) {
            String loginID = ls.getLoginID();
            return java.lang.String.instancehelper_matches( loginID, ".+[/\\\\]" + end );
        }

        private UserAccount searchUser(String loginSource, String loginID, UserManager um) {
            // Turns slashes into backslashes, so "CORP/alice" becomes "CORP\alice" before the
            // domain split.
            String loginIDWithBackslash = loginID.Replace( '/', '\\' );
            // Only the system login source is handled, compared by reference against the constant.
            if (object.ReferenceEquals( loginSource, SYSTEM_LOGIN_SOURCE )) {
                String ssoUserName = loginIDWithBackslash; // domain\\username
                if (ssoUserName.Contains( "\\" )) {
                    // Keeps the part after the first backslash: "CORP\alice" gives "alice", which
                    // is then looked up as a bare login ID.
                    String ssoNameEnd = ssoUserName.Substring( ssoUserName.IndexOf( '\\' ) + 1 );
                    UserAccount user = um.findActiveUserAccount( loginSource, ssoNameEnd );
                    // If that account has no system login setting ending in \alice or /alice yet,
                    // the full backslashed ID is added to it, so later logins find it by the
                    // direct lookup.
                    if (user != null && !user.getLoginSettingsFor( loginSource ).Cast<LoginSettings>().Any( ls => matches( ssoNameEnd, ls ) ) ) {
                        LoginSettings loginSettings = this.createLoginSettings(loginIDWithBackslash);
                        um.updateLoginSettings( user.getID(), Arrays.asList( loginSettings ), Collections.emptyList() );
                        return user;
                    }
                }
            }
            return null;
        }

        /// <summary> We use the loginID as name of the user account. Do nothing if you prefer another pattern. </summary>
        public virtual LoginSettings createLoginSettings(String loginID) {
            return new LoginSettings(getLoginSource(), loginID, null);
        }

        /// <summary> Return the user account for the given login. If no user account exists and the creation of user accounts is supported, a new user account will be created. </summary>
        /// <param name="loginID">the user login id, can't be null or empty</param>
        /// <returns> the <see cref="UserAccount"/> for the given <paramref name="loginID"/> or null if no account could be found or created </returns>
        protected internal virtual UserAccount getOrCreateUserAccount(String loginID) {
            LoginApiAccessor loginApi = LoginApiAccessor.getInstance();
            bool isAddSignUpMode = loginApi.isAddSignUpMode();
            // Add-sign-up mode works through the recovery-enabled manager instance.
            UserManager um = isAddSignUpMode ? UserManager.getRecoveryEnabledInstance() : UserManager.getInstance();
            // Locks an object obtained for the lower-cased login ID, so logins that differ only in
            // letter case share it; the using block releases it afterwards.
            using (ThreadUtils.Semaphore semaphore = ThreadUtils.getSemaphore( loginID.ToLower() )) {
                lock (semaphore) {
                    // Lookup order: an active account under this source and ID, then the system
                    // domain fallback, then the search index.
                    UserAccount user = um.findActiveUserAccount( getLoginSource(), loginID );
                    if (user == null) {
                        user = this.searchUser( getLoginSource(), loginID, um );
                    }
                    if (user == null) {
                        if (isCreateUserAccountSupported()) {
                            // Not found as active, so the search index is queried for any account
                            // whose login settings hold this source and ID.
                            String settings = SearchTagLoginSettings.settingsAsToken( getLoginSource(), loginID );

                            SearchCommand userSearch = new SearchCommand( "loginsettings", SearchCondition.SearchTermOperator.Equals, settings );
                            SearchResult searchResult = um.getSearchEngine().search( userSearch );
                            List results = searchResult.getEntries();
                            LoginSettings loginSettings = createLoginSettings( loginID );
                            // No indexed match means a new account; newUser records whether
                            // creation returned an account.
                            if (results.size() == 0) {
                                // new user
                                user = loginApi.createUserAccount( getUserAccountType(), loginSettings );
                                newUser = user != null;
                            } else {
                                // Only the first search hit is used.
                                user = um.getUserAccount( (GUID)((SearchResultEntry)results.get(0)).getId() );
                                // A deactivated account is logged as a security event, and the
                                // login is refused with a localised message instead of a new
                                // account being created.
                                if (user != null && !user.isActive()) {
                                    SecurityEventLog.DeactivatedUser.log( loginID );
                                    String msg = LoginApiAccessor.I18N.getMsg( "user.deactivated", loginSettings.getDisplayName() );
                                    throw new ClientMessageException( msg );
                                }
                                // An active account found only through the index is returned after
                                // an asynchronous re-index is scheduled.
                                um.getSearchEngine().reIndexAsync();
                                return user;
                            }
                            return user;
                        }
                        // Creation is not allowed, so this is logged and the method returns null.
                        LOGGER.debug( $"The new authenticated user was not created: {loginID}" );
                        SecurityEventLog.CreationBlocked.log( loginID );
                    } else if (isAddSignUpMode) {
                        LoginSettings loginSettings = createLoginSettings( loginID );
                        loginApi.createUserAccount( getUserAccountType(), loginSettings );
                    }
                    return user;
                }
            }
        }

        public virtual GUID getUserAccountID() {
            return getUserAccountID( null );
        }

        /// <summary>Return the user account ID of the current login. The callback is called only if the login to the user was successful</summary>
        /// <param name="callbackAfterLogin">A callback called after the login is competed and the user id is set correctly</param>
        public virtual GUID getUserAccountID( java.lang.Runnable callbackAfterLogin ) {
            // Only the first successful resolution runs the lookup; later calls return the cached
            // ID.
            if (this.userId == null) {
                String loginID = getLoginID();
                // An empty login ID leaves userId null.
                if (!StringFunctions.isEmpty( loginID )) {
                    UserAccount user = getOrCreateUserAccount( loginID );
                    if (user != null) {
                        this.userId = user.getID();
                        LoginApiAccessor loginApi = LoginApiAccessor.getInstance();
                        // In add-sign-up mode the listeners and the callback are skipped, but the
                        // ID is still cached.
                        if (!loginApi.isAddSignUpMode()) {
                            foreach (LoginListener listener in ServerPluginManager.getInstance().get( typeof(LoginListener) )) {
                                // A failing listener is logged, and the remaining listeners still
                                // run.
                                try {
                                    listener.userLoggedIn( user, this );
                                } catch (Exception throwable) {
                                    LOGGER.error( throwable );
                                }
                            }
                            // Runs only on the call that first resolves the ID; a later call with
                            // a callback does not run it.
                            if (callbackAfterLogin != null) {
                                callbackAfterLogin.run();
                            }
                        }
                    }
                }
            }

            return this.userId;
        }

        public virtual UserAccountType getUserAccountType() {
            return UserAccountType.Standard;
        }

        /// <summary> Check whether new users are automatically created, if they don't exist in the system. </summary>
        /// <returns> true if new users are created automatically. </returns>
        protected internal virtual bool isCreateUserAccountSupported() {
            // The config switch alone is enough; otherwise add-sign-up mode decides.
            if (((java.lang.Boolean)allowUserLogin.get()).booleanValue()) {
                return true;
            }
            LoginApiAccessor loginApi = LoginApiAccessor.getInstance();
            return loginApi.isAddSignUpMode();
        }

        protected internal LoginProcessor( AuthenticationDescription description ) {
            this.description = description;
        }

        public virtual AuthenticationDescription getAuthenticationDescription() {
            return description;
        }

        public virtual bool isNewUser() {
            return newUser;
        }

        public virtual object unwrap( java.lang.Class clazz ) {
            // Returns this when clazz is the runtime class or one of its supertypes, otherwise
            // null.
            if (clazz.isAssignableFrom( java.lang.Object.instancehelper_getClass( this ) )) {
                return this;
            }
            return null;
        }

        public static void setCurrentForAllThreads( LoginProcessor login ) {
            guiLoginProcessor = login;
            // Resolves the user ID at once, which may create an account, and makes it current for
            // all threads; null clears both.
            GUID id = guiLoginProcessor != null ? guiLoginProcessor.getUserAccountID() : null;
            UserManager.getInstance().setCurrentUserAccountIDForAllThreads( id );
        }

        public static void setCurrent( LoginProcessor login ) {
            threadLoginProcessor.set( login );
        }

        public static void destroyCurrent() {
            threadLoginProcessor.removeThreadFromSession();
        }

        public static LoginProcessor getCurrent() {
            // A global processor always takes precedence over the session-local one.
            if (guiLoginProcessor != null) {
                return guiLoginProcessor;
            }
            return (LoginProcessor)threadLoginProcessor.get();
        }

        public virtual bool isSameAccount( String loginID, char[] passwordChars, LoginSettings login ) {
            // Needs an equal login source (null-safe) and a case-insensitive equal login ID;
            // passwordChars is not consulted.
            return Objects.equals( getLoginSource(), login.getLoginSource() )
                && java.lang.String.instancehelper_equalsIgnoreCase( loginID, login.getLoginID() );
        }

    }
}
