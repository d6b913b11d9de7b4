/*
 * A process-wide registry of shutdown work: ShutdownFinalizer objects to run and file paths to
 * delete when the JVM exits. The static initializer creates both collections and registers a
 * ShutdownHook thread. The hook sets a volatile flag, deletes scheduled files, runs a sorted
 * snapshot of the finalizers, then deletes scheduled files again. Every access to a collection
 * locks on that collection.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using cytanor.logging;

namespace cytanor.cache.shutdown
{
	[SourceFile("SourceFile")]
	public class ShutdownManager : java.lang.Object
	{
		/// <summary>
		/// Used as a set: finalizers are the keys and every value is null, so adding the same
		/// finalizer twice keeps one entry.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/Map<Lcom/solrivik/cache/shutdown/ShutdownFinalizer;Ljava/lang/Object;>;")]
		private static Map finalizers;

		/// <summary>
		/// Holds paths as strings, so delete unschedules a file only when its getPath text matches
		/// what was scheduled.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private static HashSet filesToDelete;

		private static volatile bool shutdownInProgress;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 131, 98, 109, 110, 112 })]
		public static void add(ShutdownFinalizer finalizer)
		{
			lock (finalizers)
			{
				finalizers.put(finalizer, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 120, 98, 109, 114, 112, 104 })]
		public static void delete(File file)
		{
			lock (filesToDelete)
			{
				// The path is unscheduled before the file is deleted immediately, and the
				// deletion's result is ignored.
				filesToDelete.remove(file.getPath());
			}
			file.delete();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 123, 130, 109, 109, 112 })]
		public static void deleteOnShutdown(string filePath)
		{
			lock (filesToDelete)
			{
				filesToDelete.add(filePath);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(18)]
		public ShutdownManager()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 128, 66, 109, 109, 112 })]
		public static void remove(ShutdownFinalizer finalizer)
		{
			lock (finalizers)
			{
				finalizers.remove(finalizer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 66, 110 })]
		public static void deleteOnShutdown(File file)
		{
			deleteOnShutdown(file.getPath());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 98, 110 })]
		public static void delete(string filePath)
		{
			delete(new File(filePath));
		}

		[LineNumberTable(110)]
		public static bool isShutDownInProgress()
		{
			return shutdownInProgress;
		}

		[LineNumberTable(new byte[] { 159, 137, 66, 139, 235, 70, 255, 15, 71, 227, 58, 98, 115, 204, 3, 98, 140 })]
		static ShutdownManager()
		{
			finalizers = new HashMap();
			filesToDelete = new HashSet();
			try
			{
				Runtime.getRuntime().addShutdownHook(new ShutdownHook());
			}
			catch (IllegalStateException ex)
			{
				// Registration fails with this message when the JVM is already exiting, and that
				// case is ignored. Any other failure is logged, and no hook is registered.
				if (!"Shutdown in progress".Equals(ex.getMessage()))
				{
					LogManager.getConfigLogger().error(ex);
				}
			}
			catch (System.Exception ex2)
			{
				LogManager.getConfigLogger().error(ex2);
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ShutdownHook : Thread
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 103, 162, 109, 116, 109, 110, 135, 99, 112 })]
			private void deleteScheduledFiles()
			{
				lock (filesToDelete)
				{
					Iterator iterator = filesToDelete.iterator();
					while (iterator.hasNext())
					{
						if (new File((string)iterator.next()).delete())
						{
							// Only paths that were actually deleted are removed, so failures stay
							// queued for the second pass.
							iterator.remove();
						}
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 112, 130, 110 })]
			internal ShutdownHook()
				: base("ShutdownHook")
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				110,
				130,
				168,
				199,
				109,
				118,
				118,
				103,
				156,
				219,
				227,
				61,
				99,
				109,
				141,
				163,
				103
			})]
			public override void run()
			{
				shutdownInProgress = true;
				deleteScheduledFiles();
				ArrayList arrayList;
				lock (finalizers)
				{
					// Keys are copied under the lock, which is released before any finalizer runs,
					// so finalizers may call add or remove without disturbing the iteration.
					arrayList = new ArrayList(finalizers.keySet());
				}
				Collections.sort(arrayList);
				Iterator iterator = arrayList.iterator();
				while (iterator.hasNext())
				{
					ShutdownFinalizer shutdownFinalizer = (ShutdownFinalizer)iterator.next();
					try
					{
						shutdownFinalizer.onShutdown();
					}
					catch (System.Exception ex)
					{
						Throwable.instancehelper_printStackTrace(ex, java.lang.System.err);
						LogManager.getConfigLogger().error(ex);
					}
				}
				// This second pass covers files scheduled by finalizers and retries those that
				// failed the first time.
				deleteScheduledFiles();
			}
		}
	}
}
