namespace cytanor.authentication.@base
{
	/// <summary>
	/// A login processor for HTTP Basic authentication.
	/// </summary>
	public abstract class BasicLoginProcessor : RemoteLoginProcessor
	{
		protected internal BasicLoginProcessor(AuthenticationDescription description) : base(description)
		{
		}

		/// <summary>
		/// Decodes an Authorization header "Basic base64(user:password)" into { user, password }
		/// (UTF-8); the password is "" when the decoded text has no ':'.
		/// </summary>
		internal static string[] decodeAuthorization(string authorization)
		{
			string encoded = authorization.StartsWith("Basic ", global::System.StringComparison.Ordinal) ? authorization.Substring(6).Trim() : authorization.Trim();
			string decoded;
			try
			{
				decoded = global::System.Text.Encoding.UTF8.GetString(global::System.Convert.FromBase64String(encoded));
			}
			catch (global::System.FormatException)
			{
				throw new global::java.lang.IllegalArgumentException("Invalid Basic authorization header");
			}
			int colon = decoded.IndexOf(':');
			return colon < 0 ? new string[] { decoded, "" } : new string[] { decoded.Substring(0, colon), decoded.Substring(colon + 1) };
		}
	}
}
