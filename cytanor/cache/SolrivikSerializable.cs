namespace cytanor.cache
{
	/// <summary>
	/// A value the cache writes and reads through its own serializer instead of Java
	/// serialization.
	/// </summary>
	[global::IKVM.Attributes.Signature("<V::Lcom/solrivik/cache/SolrivikSerializable<TV;TS;>;S::Lcom/solrivik/cache/SolrivikSerializer<TV;TS;>;>Ljava/lang/Object;")]
	public interface SolrivikSerializable
	{
		// The serializer that writes and reads values of this type.
		global::cytanor.cache.SolrivikSerializer getSerializer();
	}
}
