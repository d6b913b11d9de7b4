/*
 * Implements UserEventListener with empty virtual handlers, so a subclass overrides only the
 * account events it cares about and ignores the rest.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.user {

	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class UserEventAdapter : global::java.lang.Object, UserEventListener
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(9)]
		public UserEventAdapter()
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(16)]
		public virtual void userAccountCreated(UserAccount userAccount)
		{
		}
		
		/// <summary>
		/// Receives the account state both before and after the update; the base implementation
		/// ignores both.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(23)]
		public virtual void userAccountUpdated(UserAccount userAccountBefore, UserAccount userAccountAfter)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(30)]
		public virtual void userAccountDeactivated(UserAccount userAccount)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(37)]
		public virtual void userAccountReactivated(UserAccount userAccount)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(44)]
		public virtual void userAccountBeforeDeleted(UserAccount userAccount)
		{
		}
		
		[global::IKVM.Attributes.LineNumberTable(51)]
		public virtual void userAccountDeleted(UserAccount userAccount)
		{
		}
	}
}
