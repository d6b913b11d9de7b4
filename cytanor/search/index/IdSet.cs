namespace cytanor.search.index
{
	/// <summary>
	/// The ids stored under one key of an index leaf once there is more than one; a set, so an id
	/// is held once. Stored in the index files as a list of ids.
	/// </summary>
	public class IdSet : java.util.HashSet
	{
		public IdSet()
		{
		}

		/// <summary>
		/// The ids as an array.
		/// </summary>
		internal virtual object[] toIdArray()
		{
			return toArray();
		}

		/// <summary>
		/// The only (or first) id.
		/// </summary>
		internal virtual object firstId()
		{
			return iterator().next();
		}
	}
}
