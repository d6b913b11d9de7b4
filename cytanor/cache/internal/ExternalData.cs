/*
 * Base type for a cached value kept outside the heap: subclasses fetch the value back for a map
 * entry through load and report its stored size. delete does nothing by default.
 */
using System.Runtime.CompilerServices;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;


namespace cytanor.cache.@internal
{
	[SourceFile("SourceFile")]
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	public abstract class ExternalData : Object
	{
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMapEntry<TK;TV;>;)TV;")]
		[Throws(new string[] { "cytanor.cache.internal.CacheLoadException" })]
		public abstract object load(ExternalDataMapEntry edme);

		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExternalData()
		{
		}

		/// <summary>
		/// getSize has no body of its own and throws AbstractMethodError when a subclass leaves it
		/// unimplemented.
		/// </summary>
		[Modifiers(Modifiers.Abstract)]
		internal virtual long getSize()
		{
			throw new AbstractMethodError("cytanor.cache.internal.ExternalData.getSize()J");
		}

		[LineNumberTable(33)]
		internal virtual void delete()
		{
		}
	}
}
