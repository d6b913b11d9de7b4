/*
 * Describes a callback invoked on shutdown, ranked by an integer order. The default compareTo
 * ranks two finalizers by order(), and order() defaults to 0, so any finalizers that do not
 * override it compare as equal to each other.
 */
using System;

namespace cytanor.cache.shutdown
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/cache/shutdown/ShutdownFinalizer;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.lang.Comparable" })]
	public interface ShutdownFinalizer : global::java.lang.Comparable
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		int compareTo(global::cytanor.cache.shutdown.ShutdownFinalizer o);

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public)]
		int order();

		void onShutdown();
			[global::IKVM.Attributes.HideFromJava]
		public static class __DefaultMethods
		{
			/// <summary>
			/// Finalizers run in ascending order(); a lower order runs earlier.
			/// </summary>
			public static int compareTo(global::cytanor.cache.shutdown.ShutdownFinalizer self, object o)
			{
				// Integer.compare is used instead of subtraction, which could overflow, e.g.
				// Integer.MIN_VALUE minus 1. An argument that is not a ShutdownFinalizer makes the
				// cast throw.
				return global::java.lang.Integer.compare(self.order(), ((global::cytanor.cache.shutdown.ShutdownFinalizer)o).order());
			}
			public static int order(global::cytanor.cache.shutdown.ShutdownFinalizer self)
			{
				return 0;
			}
		}
	}
}
