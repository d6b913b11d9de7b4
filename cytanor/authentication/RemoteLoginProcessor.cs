using IKVM.Attributes;
using javax.servlet.http;

namespace cytanor.authentication
{
	/// <summary>
	/// A login processor that gets the login data from the client in an exchange over HTTP (an
	/// Authorization header handshake or a login form).
	/// </summary>
	public abstract class RemoteLoginProcessor : LoginProcessor
	{
		protected internal RemoteLoginProcessor(AuthenticationDescription description) : base(description)
		{
		}

		// Asks the client for its login data (for example a 401 with a WWW-Authenticate header).
		[Throws(new string[] { "java.io.IOException" })]
		public abstract void requestLoginData(HttpServletRequest request, HttpServletResponse response);

		// Takes the login data the client sent with the request; false while the exchange goes on
		// (the response then carries the next step).
		[Throws(new string[] { "java.io.IOException" })]
		public abstract bool transferClientLoginData(HttpServletRequest request, HttpServletResponse response);

		// Whether the login data can come from the login form.
		public virtual bool supportsFormLogin()
		{
			return false;
		}

		// Takes the login data of the login form; false when it is refused (the response then
		// carries the answer).
		[Throws(new string[] { "java.io.IOException" })]
		public virtual bool transferFormLoginData(HttpServletRequest request, HttpServletResponse response)
		{
			return false;
		}
	}
}
