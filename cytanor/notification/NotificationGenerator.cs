using IKVM.Attributes;
using cytanor.id;
using java.util;

namespace cytanor.notification
{
	/// <summary>
	/// Produces one kind of notification for the users it targets. NotificationManager evaluates an
	/// active generator: it asks for the target users (from the prefiltered set), creates the
	/// notification in each user's scope and dispatches it under the generator's id and grouping
	/// key, where the users' per-group channel settings apply.
	/// </summary>
	public abstract class NotificationGenerator : java.lang.Object
	{
		protected NotificationGenerator()
		{
		}

		// The id of this generator; a notification it creates carries it.
		public abstract GUID getId();

		// The key of the period this generator belongs to (see TimedGenerator), or null.
		public abstract string getPeriodKey();

		// The notification for the current user.
		public abstract Notification createNotification();

		// The notification group (NotificationGroup extension name) of its notifications.
		public abstract string getGroupingKey();

		// Whether the current user is one of the targets.
		public abstract bool isForCurrentUser();

		// The users to notify, chosen from the prefiltered ones.
		[Signature("(Ljava/util/Set<Lcom/solrivik/id/GUID;>;)Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		public abstract Set getTargetUserIds(Set preFilteredUserIds);

		/// <summary>
		/// The users that may receive notifications: every active account. Whether a user gets
		/// this generator's notifications on a channel is decided per grouping key at dispatch.
		/// </summary>
		[Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		public virtual Set filterUserIdsByGroupingKey()
		{
			HashSet ids = new HashSet();
			global::cytanor.usersandgroups.api.user.UserManager userManager = global::cytanor.usersandgroups.api.user.UserManager.getInstance();
			Iterator iterator = userManager.getIteratorOverUserAccountIDs();
			while (iterator.hasNext())
			{
				GUID id = (GUID)iterator.next();
				global::cytanor.usersandgroups.api.user.UserAccount account = userManager.getUserAccount(id);
				if (account != null && account.isActive())
				{
					ids.add(id);
				}
			}
			return ids;
		}
	}
}
