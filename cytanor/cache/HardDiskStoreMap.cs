/*
 * A map whose entries go through a HardDiskExternalDataWriterFactory built for a directory, while
 * the inherited base map applies the given CacheStrategy. The signature metadata declares generic
 * key and value types. The three shorter constructors chain to the two-argument one, supplying a
 * null directory, CacheStrategy.Normal, or both.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using cytanor.annotations;

namespace cytanor.cache
{
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Lcom/solrivik/cache/internal/AbstractMap<TK;TV;>;")]
	[SourceFile("SourceFile")]
	public class HardDiskStoreMap : cytanor.cache.@internal.AbstractMap
	{
		/// <summary>
		/// Each map gets its own writer factory, and a null directory is passed to that factory
		/// unchanged. An IllegalStateException raised while building the factory or base propagates
		/// to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 129, 98, 110 })]
		public HardDiskStoreMap([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] File directory, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] CacheStrategy strategy)
			: base(new cytanor.cache.@internal.HardDiskExternalDataWriterFactory(directory), strategy)
		{
		}

		/// <summary>
		/// Uses the default directory and CacheStrategy.Normal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 136, 98, 109 })]
		public HardDiskStoreMap()
			: this(null, CacheStrategy.Normal)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 134, 130, 105 })]
		public HardDiskStoreMap([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] CacheStrategy strategy)
			: this(null, strategy)
		{
		}

		/// <summary>
		/// Given directory with CacheStrategy.Normal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.IllegalStateException" })]
		[LineNumberTable(new byte[] { 159, 132, 162, 109 })]
		public HardDiskStoreMap([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] File directory)
			: this(directory, CacheStrategy.Normal)
		{
		}
	}
}
