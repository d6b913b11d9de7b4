namespace cytanor.authentication
{
	/// <summary>
	/// Told when a user has logged in (registered as a plugin extension).
	/// </summary>
	public interface LoginListener
	{
		void userLoggedIn(global::cytanor.usersandgroups.api.user.UserAccount userAccount, LoginProcessor loginProcessor);
	}
}
