using cytanor.authentication;
using cytanor.usersandgroups.api.user;
using javax.servlet.http;

namespace cytanor.authentication.@base
{
	/// <summary>
	/// Logs in the master account from the Basic credentials "Master" and the configured master
	/// password; any other credentials are refused and asked for again.
	/// </summary>
	public class MasterLoginProcessor : BasicLoginProcessor
	{
		private string loginID;

		public MasterLoginProcessor(AuthenticationDescription description) : base(description)
		{
		}

		public override string getLoginID()
		{
			return loginID;
		}

		public override string getLoginSource()
		{
			return LoginProcessor.MASTER_LOGIN_SOURCE;
		}

		public override bool isWebUserInRole(string role)
		{
			return false;
		}

		// An Administrator account is created under the master account's ID.
		public override UserAccountType getUserAccountType()
		{
			return UserAccountType.Administrator;
		}

		protected internal override bool isCreateUserAccountSupported()
		{
			return true;
		}

		public override void requestLoginData(HttpServletRequest request, HttpServletResponse response)
		{
			response.setHeader("WWW-Authenticate", "Basic realm=\"" + LoginProcessor.MASTER_LOGIN_ID + "\"");
			response.sendError(HttpServletResponse__Fields.SC_UNAUTHORIZED);
		}

		public override bool transferClientLoginData(HttpServletRequest request, HttpServletResponse response)
		{
			string authorization = request.getHeader("Authorization");
			if (authorization != null && authorization.StartsWith("Basic ", System.StringComparison.Ordinal))
			{
				string[] credentials = decodeAuthorization(authorization);
				string password = MasterAuthenticationProvider.getMasterPassword();
				if (LoginProcessor.MASTER_LOGIN_ID.Equals(credentials[0]) && !string.IsNullOrEmpty(password) && password.Equals(credentials[1]))
				{
					loginID = LoginProcessor.MASTER_LOGIN_ID;
					return true;
				}
			}
			requestLoginData(request, response);
			return false;
		}
	}
}
