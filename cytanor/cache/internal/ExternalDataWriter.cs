/*
 * Base type for objects that store cache values externally and must be shut down in a set order.
 * onShutdown is abstract, and close must be supplied by subclasses. order returns a fixed number,
 * and all three compareTo entry points pass this object and the other one to the shared
 * ShutdownFinalizer comparison, so writers sort among other finalizers by that value.
 */
using System.Runtime.CompilerServices;
using cytanor.cache.shutdown;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;


namespace cytanor.cache.@internal
{
	[SourceFile("SourceFile")]
	[Signature("<K:Ljava/lang/Object;V:Ljava/lang/Object;>Ljava/lang/Object;Lcom/solrivik/cache/shutdown/ShutdownFinalizer;")]
	[Implements(new string[] { "cytanor.cache.shutdown.ShutdownFinalizer" })]
	public abstract class ExternalDataWriter : Object, ShutdownFinalizer, Comparable
	{
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExternalDataWriter()
		{
		}

		public abstract void onShutdown();

		[LineNumberTable(41)]
		public virtual int order()
		{
			// Shutdown ordering value; comparison among finalizers goes through
			// ShutdownFinalizer.__DefaultMethods.compareTo.
			return 1000001;
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual int compareTo(object i)
		{
			return ShutdownFinalizer.__DefaultMethods.compareTo(this, i);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual int compareTo(ShutdownFinalizer i)
		{
			return ShutdownFinalizer.__DefaultMethods.compareTo(this, i);
		}

		// The .NET IComparable entry point goes through the Java-style compareTo, so sorting from
		// either runtime gives the same result.
		int System.IComparable.CompareTo(object i)
		{
			return this.compareTo(i);
		}

		// A subclass that does not override close hits this AbstractMethodError when shutdown or
		// callers invoke it.
		[Modifiers(Modifiers.Abstract)]
		internal virtual void close()
		{
			throw new AbstractMethodError("cytanor.cache.internal.ExternalDataWriter.close()V");
		}
	}
}
