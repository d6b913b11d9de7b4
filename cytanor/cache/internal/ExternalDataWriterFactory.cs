/*
 * Abstract base for factories that move a key and value out of memory and return an ExternalData
 * handle to read it back. attach does nothing by default, while write and shutdown throw
 * AbstractMethodError unless a subclass overrides them.
 */
using System.Runtime.CompilerServices;
using cytanor.persistence;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;


namespace cytanor.cache.@internal
{
	/// <summary>
	/// Creates writers that move cache values out of memory.
	/// </summary>
	[SourceFile("SourceFile")]
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;")]
	public abstract class ExternalDataWriterFactory : Object
	{
		/// <summary>
		/// Minimum free disk space in megabytes, as the name states.
		/// </summary>
		public const int MIN_REQUIRED_SPACE_MB = 256;

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExternalDataWriterFactory()
		{
		}

		/// <summary>
		/// Does nothing by default, so attaching a map to a factory that does not override this has
		/// no effect.
		/// </summary>
		[LineNumberTable(39)]
		[Signature("(Lcom/solrivik/cache/internal/ExternalDataMap<TK;TV;>;)V")]
		internal virtual void attach(ExternalDataMap edm)
		{
		}

		/// <summary>
		/// The return is marked Nullable, so callers must handle a null handle.
		/// </summary>
		[Modifiers(Modifiers.Abstract)]
		[Throws(new string[] { "java.lang.Exception" })]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		[Signature("(TK;TV;)Lcom/solrivik/cache/internal/ExternalData<TK;TV;>;")]
		internal virtual ExternalData write(object key, object value)
		{
			throw new AbstractMethodError("cytanor.cache.internal.ExternalDataWriterFactory.write(Ljava.lang.Object;Ljava.lang.Object;)Lcytanor.cache.internal.ExternalData;");
		}

		[Modifiers(Modifiers.Abstract)]
		internal virtual void shutdown()
		{
			throw new AbstractMethodError("cytanor.cache.internal.ExternalDataWriterFactory.shutdown()V");
		}
	}
}
