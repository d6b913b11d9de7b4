namespace cytanor.search.index
{
	/// <summary>
	/// The ids stored under one key of an index leaf once there is more than one; a set, so an id
	/// is held once. Stored in the index files as a list of ids.
	/// </summary>
	public class c : java.util.HashSet
	{
		public c()
		{
		}

		/// <summary>
		/// The ids as an array.
		/// </summary>
		internal virtual object[] a()
		{
			return toArray();
		}

		/// <summary>
		/// The only (or first) id.
		/// </summary>
		internal virtual object b()
		{
			return iterator().next();
		}
	}
}
