/*
 * Builds a cache map whose values are held outside memory through a
 * DatabaseExternalDataWriterFactory, which is given the connection factory and the name DATACACHE.
 * The one-argument constructor uses CacheStrategy.Normal.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.cache.@internal;
using IKVM.Attributes;

namespace cytanor.cache
{
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/AbstractMap<TK;TV;>;")]
	[SourceFile("SourceFile")]
	public class DatabaseStoreMap : AbstractMap
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException" })]
		[LineNumberTable(new byte[] {159, 137, 162, 109})]
		public DatabaseStoreMap(ConnectionFactory connectionFactory) : this(connectionFactory, CacheStrategy.Normal)
		{
			// GC.KeepAlive(this) only keeps the instance reachable until this point of the
			// constructor.
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.sql.SQLException" })]
		[LineNumberTable(new byte[] {159, 134, 98, 115})]
		public DatabaseStoreMap(ConnectionFactory connectionFactory, CacheStrategy cacheStrategy) : base(new DatabaseExternalDataWriterFactory(connectionFactory, "DATACACHE"), cacheStrategy)
		{
			GC.KeepAlive(this);
		}
	}
}
