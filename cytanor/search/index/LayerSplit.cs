namespace cytanor.search.index
{
	/// <summary>
	/// Result of splitting a full index node: the lower and the upper half, the ids
	/// the owner gives them when it stores them, and the separator key (the first key of the
	/// upper half) that the parent node takes.
	/// </summary>
	internal sealed class LayerSplit : java.lang.Object
	{
		internal AbstractBasicLayer lower;
		internal AbstractBasicLayer upper;
		internal java.lang.Integer lowerId;
		internal java.lang.Integer upperId;
		internal object separatorKey;

		internal LayerSplit()
		{
		}
	}
}
