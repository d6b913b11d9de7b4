namespace cytanor.cache
{
	/// <summary>
	/// An entry of a store map, with the time at which it times out.
	/// </summary>
	[global::IKVM.Attributes.Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;Ljava/util/Map$Entry<TK;TV;>;")]
	public interface DataMapEntry : global::java.util.Map.Entry
	{
		// The time in milliseconds at which the entry times out; Long.MAX_VALUE when never.
		long timeout();
	}
}
