namespace cytanor.cache
{
	/// <summary>
	/// Told about an entry that leaves a store map because its timeout has passed.
	/// </summary>
	[global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	public interface CacheTimeoutListener
	{
		void timeout(object key, object value);
	}
}
