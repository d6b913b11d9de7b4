/*
 * Describes a guest session to the login machinery. The login ID is the guest account name, the
 * account type is Guest, the login source is the guest constant, web role checks are refused, and
 * account creation is reported as supported.
 */
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;

namespace cytanor.permissions
{
	[SourceFile("AnonymousLoginProcessor.java")]
	public class AnonymousLoginProcessor : LoginProcessor
	{
		[LineNumberTable(new byte[] { 159, 137, 66, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AnonymousLoginProcessor()
			: base(null)
		{
		}

		[LineNumberTable(28)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getLoginID()
		{
			return LoginManager.getGuestAccountName();
		}

		[LineNumberTable(36)]
		public override bool isWebUserInRole(string role)
		{
			// Returns false for every role name, including null, so a guest never passes a web
			// role check.
			return false;
		}

		[LineNumberTable(44)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override UserAccountType getUserAccountType()
		{
			return UserAccountType.Guest;
		}

		[LineNumberTable(53)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public override string getLoginSource()
		{
			return LoginProcessor.GUEST_LOGIN_SOURCE;
		}

		[LineNumberTable(61)]
		protected internal override bool isCreateUserAccountSupported()
		{
			// Reports that the login machinery may create a user account for this guest login.
			return true;
		}
	}
}
