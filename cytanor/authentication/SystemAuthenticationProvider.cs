namespace cytanor.authentication
{
	/// <summary>
	/// Marks the providers of the server's own ("system") logins; a login setting with provider
	/// "system" is served by one of them, chosen by its "logintype".
	/// </summary>
	public interface SystemAuthenticationProvider : AuthenticationProvider
	{
	}
}
