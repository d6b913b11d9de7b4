/*
 * Temporarily switches the current thread's user account and login processor, and puts the earlier
 * ones back when closed. The constructor records the thread's current account ID and login
 * processor. It then installs the new account through UserManager.setThreadLocal with the flag
 * true and makes the given processor current; close hands the saved values back through the same
 * two calls. Three factories choose the processor: one supplied by UserManager for an existing
 * account, a built-in privileged one, or one for a named login. Each scope restores exactly what
 * it saw at construction, so closing nested scopes out of order reinstates a stale account.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user
{
	[Implements(new String[] {
		"java.io.Closeable"
	})]
	[SourceFile("SourceFile")]
	public class UserAccountScope : java.lang.Object, java.io.Closeable, java.lang.AutoCloseable
	{
		// Account ID that was current on this thread before the scope opened; close restores it.
		private cytanor.id.GUID previousAccount;

		private cytanor.authentication.LoginProcessor previousLoginProcessor;

		// Value returned by setThreadLocal when the scope opened, passed back as the flag argument
		// in close.
		private java.lang.Boolean wasPrivileged;

		// Restores the account first and the login processor second, the same order the
		// constructor used to change them. A second call simply reapplies the same saved values.
		[LineNumberTable(new byte[] { 159, 118, 130, 103, 148, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			var userManager = UserManager.getInstance();
			userManager.setThreadLocal(previousAccount, wasPrivileged);
			cytanor.authentication.LoginProcessor.setCurrent(previousLoginProcessor);
			return;
		}

		[LineNumberTable(new byte[] { 159, 126, 66, 103, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new Object[] {
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static UserAccountScope create(cytanor.id.GUID accountID)
		{
			// Takes the login processor that UserManager hands out for non-session logins of this
			// account.
			var userManager = UserManager.getInstance();
			var nonSessionLoginProcessor = userManager.getNonSessionLoginProcessor(accountID);
			return new UserAccountScope(accountID, nonSessionLoginProcessor);
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 105, 103, 109, 140, 116, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserAccountScope(cytanor.id.GUID accountID, cytanor.authentication.LoginProcessor login)
		{
			// The current state must be read before setThreadLocal and setCurrent overwrite it;
			// reversing these steps would save the new values, and close would then restore
			// nothing.
			var userManager = UserManager.getInstance();
			previousAccount = userManager.getCurrentUserAccountID();
			previousLoginProcessor = cytanor.authentication.LoginProcessor.getCurrent();
			wasPrivileged = userManager.setThreadLocal(accountID, java.lang.Boolean.valueOf(true));
			cytanor.authentication.LoginProcessor.setCurrent(login);
		}

		[LineNumberTable(new byte[] { 159, 123, 98, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new Object[] {
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static UserAccountScope createPrivileged()
		{
			// The processor reports UserManager.PRIVILEGED_ACCOUNT_ID and the Administrator type,
			// and answers true to any web role check.
			var privilegedLoginProcessor = new UserAccountScope.PrivilegedLoginProcessor();
			return new UserAccountScope(privilegedLoginProcessor.getUserAccountID(),
				privilegedLoginProcessor);
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new Object[] {
			(byte) 64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static UserAccountScope createUser(
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nonnull;"
			})]
			string loginID)
		{
			// The account ID is resolved at once through getOrCreateUserAccount on the login ID,
			// before any thread state changes.
			var userLoginProcessor = new UserAccountScope.UserLoginProcessor(loginID);
			return new UserAccountScope(userLoginProcessor.getUserAccountID(),
				userLoginProcessor);
		}

		// Lets the scope sit in a C# using block, which calls close on exit even when an exception
		// is thrown.
		void IDisposable.Dispose() => close();

		// Login processor for a named user that has no web roles and reports the system login
		// source with the standard account type.
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class UserLoginProcessor : cytanor.authentication.LoginProcessor
		{
			private string loginID;

			[LineNumberTable(new byte[] { 159, 100, 98, 106, 104 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UserLoginProcessor(string str)
				: base(null)
			{
				loginID = str;
			}

			[LineNumberTable(213)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			public override cytanor.id.GUID getUserAccountID()
			{
				// Each call repeats the lookup; the ID is not cached.
				return getOrCreateUserAccount(getLoginID()).getID();
			}

			[LineNumberTable(195)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			public override string getLoginID()
			{
				return loginID;
			}

			[LineNumberTable(178)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nonnull;"
			})]
			public override string getLoginSource()
			{
				return SYSTEM_LOGIN_SOURCE;
			}

			[LineNumberTable(186)]
			public override bool isWebUserInRole(string role)
			{
				// Denies every role, so this user never passes a web role check.
				return false;
			}

			[LineNumberTable(203)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override UserAccountType getUserAccountType()
			{
				return UserAccountType.Standard;
			}
		}

		// Login processor for the built-in privileged identity: fixed login ID and source strings,
		// the Administrator type, and every role granted.
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class PrivilegedLoginProcessor : cytanor.authentication.LoginProcessor
		{
			[LineNumberTable(new byte[] { 159, 115, 130, 106 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal PrivilegedLoginProcessor()
				: base(null)
			{
			}

			[LineNumberTable(127)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			public override string getLoginID()
			{
				return "privileged";
			}

			[LineNumberTable(136)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nonnull;"
			})]
			public override string getLoginSource()
			{
				return "privileged";
			}

			[LineNumberTable(144)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override UserAccountType getUserAccountType()
			{
				return UserAccountType.Administrator;
			}

			[LineNumberTable(118)]
			public override bool isWebUserInRole(string role)
			{
				return true;
			}

			[LineNumberTable(153)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[DynamicAnnotation(new Object[] {
				(byte) 64,
				"Ljavax/annotation/Nullable;"
			})]
			public override cytanor.id.GUID getUserAccountID()
			{
				return UserManager.PRIVILEGED_ACCOUNT_ID;
			}
		}
	}
}
