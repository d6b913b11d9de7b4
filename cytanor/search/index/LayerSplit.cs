namespace cytanor.search.index
{
	/// <summary>
	/// Result of splitting a full index node: the lower half a and the upper half b, the ids c and
	/// d the owner gives them when it stores them, and the separator key e (the first key of the
	/// upper half) that the parent node takes.
	/// </summary>
	internal sealed class j : java.lang.Object
	{
		internal AbstractBasicLayer a;
		internal AbstractBasicLayer b;
		internal java.lang.Integer c;
		internal java.lang.Integer d;
		internal object e;

		internal j()
		{
		}
	}
}
