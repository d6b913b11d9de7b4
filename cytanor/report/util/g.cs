namespace cytanor.report.util
{
	/// <summary>
	/// Request parameter hygiene for the report servlet.
	/// </summary>
	public class g : java.lang.Object
	{
		/// <summary>
		/// The parameters the servlet sets itself from the request further on ("content" from the
		/// export format, "cookie" from the Cookie header) but only in some cases: the values a
		/// client sent under these names are dropped, so they never stand for the server's own.
		/// </summary>
		public static void o(java.util.Properties props)
		{
			// Keys are compared ignoring case, as the keys are lower-cased later on.
			object[] keys = props.keySet().toArray();
			for (int i = 0; i < keys.Length; i++)
			{
				string key = keys[i] as string;
				if (key != null && (java.lang.String.instancehelper_equalsIgnoreCase(key, "content") || java.lang.String.instancehelper_equalsIgnoreCase(key, "cookie")))
				{
					props.remove(key);
				}
			}
		}
	}
}
