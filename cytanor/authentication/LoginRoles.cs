namespace cytanor.authentication
{
	/// <summary>
	/// A login that knows the roles its user holds; the user manager maps them to groups when the user logs in.
	/// </summary>
	public interface LoginRoles
	{
		global::java.util.Set getRoles();
	}
}
