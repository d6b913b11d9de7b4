/*
 * Provides the abstract user account service together with process-wide access to it. getInstance
 * and getRecoveryEnabledInstance first run a one-time plugin lookup and then read the Holder
 * singletons, whose implementation depends on help-center mode, recovery mode and any registered
 * UserManagerFactory. The current user is tracked per session in two SessionLocal slots, an
 * account ID and a recovery flag, which setThreadLocal writes together. A static override, when
 * set, takes precedence over the session value. The concrete methods build on the abstract
 * storage, search and listener operations; for example, one creates an account, then attaches its
 * login settings and rolls back on failure.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.user {

	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class UserManager : global::java.lang.Object, AuthGroupMembersProvider
	{
		
		/// <summary>
		/// Set after the first plugin lookup in init, so later getInstance calls skip that lookup.
		/// </summary>
		private static bool initialized;
		
		/// <summary>
		/// Fixed account identifiers created in the static initializer and exposed through the
		/// read-only properties below.
		/// </summary>
		internal static readonly global::cytanor.id.GUID privilegedAccountID;
		
		internal static readonly global::cytanor.id.GUID masterAccountID;
		
		/// <summary>
		/// Session-local account ID of the current user; setThreadLocal always writes it together
		/// with the recovery slot.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/thread/SessionLocal<Lcom/solrivik/id/GUID;>;")]
		private static readonly global::cytanor.thread.SessionLocal currentUserAccountID;
		
		/// <summary>
		/// Session-local flag that, when true, lets getCurrentUserAccount return an inactive
		/// account and stops it from reporting a logout when the account cannot be used.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.SignatureAttribute("Lcom/solrivik/thread/SessionLocal<Ljava/lang/Boolean;>;")]
		private static readonly global::cytanor.thread.SessionLocal recovery;
		
		/// <summary>
		/// When non-null, both getCurrentUserAccountID overloads return this value instead of any
		/// session value, for every thread and session alike.
		/// </summary>
		private static global::cytanor.id.GUID unsafeForAllThreadsUserID;
		
		/// <summary>
		/// Search veto named for the user account search index; it is passed to factory-created
		/// managers but not to the default instance.
		/// </summary>
		private static global::cytanor.search.veto.SearchIndexVeto SEARCH_VETO;
		
		/// <summary>
		/// Pairs SEARCH_VETO with an InstanceInitializer, whose run builds both singleton
		/// instances.
		/// </summary>
		private static global::cytanor.search.veto.SearchIndexVetoPower VETO_POWER;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.id.GUID PRIVILEGED_ACCOUNT_ID
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return privilegedAccountID;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::cytanor.id.GUID MASTER_ACCOUNT_ID
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return masterAccountID;
			}
		}
		
		/// <summary>
		/// Returns null when neither the static override nor the session slot holds an ID.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(464)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		public virtual global::cytanor.id.GUID getCurrentUserAccountID()
		{
			if (unsafeForAllThreadsUserID == null)
				return (global::cytanor.id.GUID) currentUserAccountID.get();
			else
				return unsafeForAllThreadsUserID;
		}
		
		/// <summary>
		/// init runs before Holder is touched; the first read of Holder runs its static
		/// initializer, which builds the normal and the recovery instance together.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 66, 102 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
		public static UserManager getInstance()
		{
			init();
			return Holder.instance;
		}
		
		/// <summary>
		/// Delegates to the two-argument overload with true; what that flag selects is left to the
		/// implementation.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(309)]
		public virtual UserAccount getUserAccount(global::cytanor.id.GUID accountID)
		{
			return this.getUserAccount(accountID, true);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 162, 102 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
		public static UserManager getRecoveryEnabledInstance()
		{
			init();
			return Holder.recoveryEnabledInstance;
		}
		
		/// <summary>
		/// Sets a process-wide override that both getCurrentUserAccountID overloads prefer over
		/// session values; passing null restores the per-session lookup.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 14, 66, 103 })]
		public virtual void setCurrentUserAccountIDForAllThreads([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] global::cytanor.id.GUID accountID)
		{
			unsafeForAllThreadsUserID = accountID;
		}
		
		[global::IKVM.Attributes.LineNumberTable(122)]
		public static global::cytanor.search.veto.SearchIndexVetoPower getVetoPower()
		{
			return VETO_POWER;
		}
		
		/// <summary>
		/// Also resets the session's recovery flag to false, so getCurrentUserAccount treats an
		/// inactive account set here as unusable.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 32, 98, 111 })]
		public virtual void setCurrentUserAccountID([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] global::cytanor.id.GUID current)
		{
			this.setThreadLocal(current, global::java.lang.Boolean.valueOf(false));
		}
		
		/// <summary>
		/// Creates the account first, because the login settings need its ID, then adds the
		/// settings as a one-element list with nothing removed. If that step throws a
		/// RuntimeException, the new account is deleted so no half-configured account remains, and
		/// the original exception is rethrown. Any other exception type propagates without the
		/// delete. On success the account is read again, so the result reflects its state after the
		/// settings update.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 98, 98, 138, 103, 105, 255, 11, 74, 227, 55, 130, 255, 7, 69, 227, 60, 99, 102, 169, 136 })]
		public virtual UserAccount createUserAccount([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] global::cytanor.usersandgroups.api.user.UserAccountType accountType, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] MutableUserData userData, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] global::cytanor.usersandgroups.api.user.LoginSettings settings)
		{
			UserAccount userAccount = this.createUserAccount(accountType, userData);
			try
			{
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				arrayList.add(settings);
				this.updateLoginSettings(userAccount.getID(), arrayList, global::java.util.Collections.emptyList());
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.RuntimeException runtimeException = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.RuntimeException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (runtimeException == null)
				{
					throw;
				}
				try
				{
					this.deleteUserAccount(userAccount.getID());
				}
				catch (global::System.Exception ex2)
				{
					// A failure of the rollback delete must not hide the original error, so it is
					// attached below as a suppressed exception instead of being thrown in its
					// place.
					global::java.lang.Exception deleteException = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (deleteException == null)
					{
						throw;
					}
					// Skips the attach when the delete rethrew the very same exception object,
					// because a throwable cannot suppress itself.
					if (runtimeException != deleteException)
					{
						global::java.lang.Throwable.instancehelper_addSuppressed(runtimeException, deleteException);
					}
				}
				throw runtimeException;
			}
			return this.getUserAccount(userAccount.getID());
		}
		
		/// <summary>
		/// Writes both session slots and returns the previous recovery flag, which may be null, so
		/// a caller can restore it afterwards; the previous account ID is not returned.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 29, 66, 113, 108, 108 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		internal virtual global::java.lang.Boolean setThreadLocal([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] global::cytanor.id.GUID accountID, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] global::java.lang.Boolean recovery)
		{
			global::java.lang.Boolean @boolean = (global::java.lang.Boolean) UserManager.recovery.get();
			UserManager.currentUserAccountID.set(accountID);
			UserManager.recovery.set(recovery);
			return @boolean;
		}
		
		/// <summary>
		/// Looks up the optional UserManagerFactory plugin and discards the result; once the flag
		/// is set, later calls return immediately. Holder repeats the lookup when it builds factory
		/// instances.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 130, 104, 130, 113, 103 })]
		private static void init()
		{
			if (initialized)
			{
				return;
			}
			global::cytanor.plugin.ServerPluginManager.getInstance().getOptionalInstance(global::ikvm.@internal.ClassLiteral<UserManagerFactory>.Value);
			initialized = true;
		}
		
		/// <summary>
		/// Forces both singletons to exist; it is reached through the InstanceInitializer that
		/// VETO_POWER holds.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 114, 130, 103, 103 })]
		private static void initInstances()
		{
			getInstance();
			getRecoveryEnabledInstance();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(45)]
		public UserManager()
		{
		}
		
		/// <summary>
		/// Delegates directly to the abstract setter, with no checks or events at this level.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 79, 66, 106 })]
		public virtual void activateUserAccount(global::cytanor.id.GUID accountID)
		        {
		            this.setUserAccountActive(accountID);
		            return;
		        }
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 76, 130, 106 })]
		public virtual void deactivateUserAccount(global::cytanor.id.GUID accountID)
		        {
		            this.setUserAccountInactive(accountID);
		            return;
		        }
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
		[global::IKVM.Attributes.LineNumberTable(339)]
		public virtual global::java.util.Iterator getIteratorOverUserAccountIDs()
		{
			return this.getIteratorOverUserAccountIDs(null);
		}
		
		/// <summary>
		/// Counts the IDs stored under the "useraccountid" tag in the search index.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 37, 98, 104 })]
		public virtual int getIndexCount()
		{
			global::cytanor.search.index.IndexSearchEngine searchEngine = this.getSearchEngine();
			return searchEngine.getIndexCountOfIDs(searchEngine.getTag("useraccountid"));
		}
		
		/// <summary>
		/// Runs an equality search on the "active" tag for the string form of true and counts the
		/// matching results.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 35, 162, 104, 119 })]
		public virtual int getActiveIndexCount()
		{
			global::cytanor.search.index.IndexSearchEngine searchEngine = this.getSearchEngine();
			global::cytanor.search.command.SearchCommand searchCommand = new global::cytanor.search.command.SearchCommand("active", cytanor.search.command.SearchCondition.SearchTermOperator.Equals, global::cytanor.usersandgroups.user.search.SearchTagActive.valueAsString(true));
			return searchEngine.simpleSearch(searchCommand).size();
		}
		
		/// <summary>
		/// Uses the same precedence as the parameterless overload but reads the ID from the given
		/// session; session must be non-null unless the override is set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 24, 130, 104, 135 })]
		public virtual global::cytanor.id.GUID getCurrentUserAccountID(global::cytanor.thread.BaseRunnableSession session)
		{
			if (unsafeForAllThreadsUserID != null)
				return unsafeForAllThreadsUserID;
			else
				return (global::cytanor.id.GUID) session.getSessionValue(UserManager.currentUserAccountID);
		}
		
		/// <summary>
		/// Returns the account when it exists and is active, or when it is inactive and the
		/// session's recovery flag is true. In every other case, including a missing account, it
		/// clears the session ID, which also sets recovery to false, and it reports a logout unless
		/// recovery was true. For example, an inactive account with recovery null clears the ID,
		/// calls userLoggedOut and returns null, while the same account with recovery true is
		/// returned. If the all-threads override is set, clearing the session slot does not change
		/// the ID seen next time.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 21, 130, 104, 103, 105, 113, 100, 105, 131, 108, 195, 104, 108, 168 })]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })]
		public virtual UserAccount getCurrentUserAccount()
		{
			global::cytanor.id.GUID currentUserAccountID = this.getCurrentUserAccountID();
			if (currentUserAccountID != null)
			{
				UserAccount userAccount = this.getUserAccount(currentUserAccountID);
				// The flag is read before the clear below resets it, so the return and logout
				// decisions use the session's original value.
				global::java.lang.Boolean @boolean = (global::java.lang.Boolean) UserManager.recovery.get();
				if (userAccount != null)
				{
					if (userAccount.isActive())
					{
						return userAccount;
					}
					if (@boolean != null && @boolean.booleanValue())
					{
						return userAccount;
					}
				}
				this.setCurrentUserAccountID(null);
				if (@boolean == null || !@boolean.booleanValue())
				{
					global::cytanor.authentication.@base.LoginManager.userLoggedOut(null, null);
				}
			}
			return null;
		}
		
		/// <summary>
		/// Not supported in the base class; only implementations that override it can perform a
		/// reset.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.LineNumberTable(522)]
		public virtual void hardReset()
		{
			throw new global::java.lang.UnsupportedOperationException();
		}
		
		/// <summary>
		/// SEARCH_VETO must exist before VETO_POWER wraps it; the InstanceInitializer builds
		/// nothing until it is run.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 162, 240, 69, 144, 139, 235, 76, 112 })]
		static UserManager()
		{
			privilegedAccountID = new global::cytanor.id.GUID("privilegedxdp8fp4k2oym5pv");
			masterAccountID = new global::cytanor.id.GUID("sys06h5v2a7d2o4ca4vgxwj2l");
			currentUserAccountID = new global::cytanor.thread.SessionLocal();
			recovery = new global::cytanor.thread.SessionLocal();
			SEARCH_VETO = new global::cytanor.search.veto.SearchIndexVeto("User Account Search Index");
			VETO_POWER = new global::cytanor.search.veto.SearchIndexVetoPower(SEARCH_VETO, new InstanceInitializer());
		}
		
		/// <summary>
		/// Holds the two singletons; its static initializer runs on the first access from
		/// getInstance or getRecoveryEnabledInstance.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class Holder : global::java.lang.Object
		{
			
			internal static UserManager instance;
			
			internal static UserManager recoveryEnabledInstance;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 161, 67, 104, 179, 104, 100, 138, 169 })]
			private static UserManager createInstance(bool recovery)
			{
				bool flag = recovery;
				if (global::cytanor.config.ConfigurationManager.isHelpCenterMode())
				{
					if (!flag)
						return UserManager.Holder.createDefaultInstance();
					else
						return UserManager.Holder.instance;
				}
				else if (global::cytanor.config.ConfigurationManager.isRecoveryMode())
				{
					if (flag)
						return UserManager.Holder.createInstanceFromFactory(flag);
					else
						return UserManager.Holder.createDefaultInstance();
				}
				else
				{
					if (!flag)
						return UserManager.Holder.createInstanceFromFactory(flag);
					else
						return UserManager.Holder.instance;
				}
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 129, 67, 118, 105, 135 })]
			private static UserManager createInstanceFromFactory(bool recovery)
			{
				bool flag = recovery;
				UserManagerFactory userManagerFactory = (UserManagerFactory) global::cytanor.plugin.ServerPluginManager.getInstance().getOptionalInstance(global::ikvm.@internal.ClassLiteral<UserManagerFactory>.Value);
				if (userManagerFactory == null)
				{
					userManagerFactory = new BaseUserManagerFactory();
				}
				return userManagerFactory.createManager(flag, UserManager.SEARCH_VETO);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(78)]
			private static UserManager createDefaultInstance()
			{
				BaseUserManagerFactory baseUserManagerFactory = new BaseUserManagerFactory();
				return baseUserManagerFactory.createManager(false, null);
			}
			
			/// <summary>
			/// instance must be assigned first, because createInstance(true) returns
			/// Holder.instance outside recovery mode; reversing these lines would store null as the
			/// recovery instance.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 130, 108 })]
			static Holder()
			{
				UserManager.Holder.instance = UserManager.Holder.createInstance(false);
				UserManager.Holder.recoveryEnabledInstance = UserManager.Holder.createInstance(true);
			}
			
			internal Holder()
			{
			}
		}
		
		private sealed class InstanceInitializer : global::java.lang.Runnable
		{
			internal InstanceInitializer()
			{
			}
			
			/// <summary>
			/// Builds both singletons when the veto power runs this initializer.
			/// </summary>
			public void run()
			{
				UserManager.initInstances();
			}
			
		}
		
		public abstract global::cytanor.authentication.LoginProcessor getNonSessionLoginProcessor(global::cytanor.id.GUID accountID);
		
		[global::IKVM.Attributes.SignatureAttribute("<VALUE:Ljava/lang/Object;>(Lcom/solrivik/id/GUID;Lcom/solrivik/usersandgroups/api/UserField<TVALUE;>;Ljava/util/function/Function<TVALUE;TVALUE;>;)V")]
		public abstract void updateUserData(global::cytanor.id.GUID accountID, global::cytanor.usersandgroups.api.UserField field, global::java.util.function.Function updater);
		
		public abstract UserAccount findActiveUserAccount(string type, string name);
		
		[global::IKVM.Attributes.SignatureAttribute("()Lcom/solrivik/search/index/IndexSearchEngine<Lcom/solrivik/id/GUID;>;")]
		public abstract global::cytanor.search.index.IndexSearchEngine getSearchEngine();
		
		/// <summary>
		/// Takes the settings to add and the settings to remove as separate lists;
		/// createUserAccount passes an empty removal list.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/id/GUID;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;)V")]
		public abstract void updateLoginSettings(global::cytanor.id.GUID accountID, global::java.util.List added, global::java.util.List removed);
		
		public abstract void storeBinaryData(global::cytanor.id.GUID accountID, global::cytanor.usersandgroups.api.user.BinaryDataKey key, global::java.io.InputStream data, int length);
		
		[global::IKVM.Attributes.SignatureAttribute("<T:Ljava/lang/Object;>(Ljava/lang/String;)Lcom/solrivik/usersandgroups/api/UserField<TT;>;")]
		public abstract global::cytanor.usersandgroups.api.UserField getField(string key);
		
		public abstract UserAccount createUserAccount(global::cytanor.usersandgroups.api.user.UserAccountType accountType, MutableUserData userData);
		
		public abstract void deleteUserAccount(global::cytanor.id.GUID accountID);
		
		[global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/usersandgroups/api/user/BinaryDataKey;)Ljava/util/Iterator<Lcom/solrivik/id/GUID;>;")]
		public abstract global::java.util.Iterator getIteratorOverUserAccountIDs(global::cytanor.usersandgroups.api.user.BinaryDataKey key);
		
		/// <summary>
		/// Overload used by the one-argument getUserAccount, which always passes true.
		/// </summary>
		public abstract UserAccount getUserAccount(global::cytanor.id.GUID accountID, bool flag);
		
		public abstract void setUserAccountActive(global::cytanor.id.GUID accountID);
		
		public abstract void setUserAccountInactive(global::cytanor.id.GUID accountID);
		
		public abstract void updateUserData(global::cytanor.id.GUID accountID, MutableUserData userData);
		
		[global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/id/GUID;Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;Ljava/util/Set<Lcom/solrivik/permissions/Permission;>;)V")]
		public abstract void updateUserPermissions(global::cytanor.id.GUID accountID, global::java.util.Set added, global::java.util.Set removed);
		
		public abstract global::java.io.InputStream getBinaryData(global::cytanor.id.GUID accountID, global::cytanor.usersandgroups.api.user.BinaryDataKey key);
		
		public abstract void deleteBinaryData(global::cytanor.id.GUID accountID, global::cytanor.usersandgroups.api.user.BinaryDataKey key);
		
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/solrivik/id/GUID;>;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/UserAccount;>;")]
		public abstract global::java.util.List getUserAccounts(global::java.util.List accountIDs);
		
		public abstract void registerListener(UserEventListener listener);
		
		public abstract void unregisterListener(UserEventListener listener);
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/UserField<*>;>;")]
		public abstract global::java.util.List getAllFields();
		
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;Ljava/util/List<Lcom/solrivik/search/command/SearchExpression;>;Ljava/util/List<Lcom/solrivik/search/command/SearchExpression;>;ILcom/solrivik/search/command/SearchID;)Lcom/solrivik/search/SearchResult<Lcom/solrivik/id/GUID;>;")]
		public abstract global::cytanor.search.SearchResult search(string phrase, global::java.util.List expressions, global::java.util.List additionalExpressions, int limit, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nullable;" })] global::cytanor.search.command.SearchID searchID);
		
		[global::IKVM.Attributes.SignatureAttribute("(Lcom/solrivik/id/GUID;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/user/LoginSettings;>;")]
		public abstract global::java.util.List findConflictingLoginSettings(global::cytanor.id.GUID accountID);
		
		public abstract long getAccountFileSize(global::cytanor.id.GUID accountID);
		
		public abstract global::java.util.Set getAuthGroupMemberIDs(string groupName);
		
		public abstract global::java.util.Set getAuthGroupsForUser(global::cytanor.id.GUID accountID);
	}
}
