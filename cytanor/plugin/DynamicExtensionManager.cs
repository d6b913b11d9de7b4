/*
 * Keeps a process-wide registry of extension instances that are added and removed at runtime,
 * keyed by interface class, and notifies listeners subscribed to those classes. Lookups merge the
 * plugin manager's own results with the dynamically registered instances. Registering or
 * unregistering changes the extensions map under a lock on that map, logs the change, and then
 * calls fireValuesChanged, which sends the merged list to that class's listeners. Listener lists
 * are kept separately and are only read when notifications are sent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using java.util.concurrent;
using cytanor.logging;
using Nonnull = javax.annotation.NonnullAttribute;
using Nullable = javax.annotation.NullableAttribute;

namespace cytanor.plugin
{
	[SourceFile("DynamicExtensionManager.java")]
	public class DynamicExtensionManager : java.lang.Object
	{
		/// <summary>
		/// Built eagerly in the static constructor, so getInstance never returns null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static DynamicExtensionManager instance;

		/// <summary>
		/// Maps an interface class to a CopyOnWriteArrayList of instances; register and unregister
		/// change it only while holding this map's monitor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ConcurrentHashMap extensions;

		/// <summary>
		/// Maps an interface class to a CopyOnWriteArrayList of listeners; entries are created on
		/// first registerListener and are not removed, even once empty.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ConcurrentHashMap listeners;

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)Ljava/util/List<TT;>;")]
		[LineNumberTable(new byte[] {
			159, 117, 162, 141, 115, 100, 137, 127,
			39
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List get(
			[Nonnull] Class interfaceClass
		)
		{
			// Plugin manager results come first, then dynamic ones are appended; with 2 plugin
			// implementations and 1 registered instance the log shows (3).
			List result = ServerPluginManager.getInstance().get(interfaceClass);
			List registered = (List) extensions.get(interfaceClass);
			if (registered != null)
			{
				result.addAll(registered);
			}

			LogManager.getConfigLogger().debug("get dynamic extensions for: " + @interfaceClass.getName() + " (" +
			                                   result.size() + ')');
			return result;
		}

		[LineNumberTable(34)]
		public static DynamicExtensionManager getInstance()
		{
			return instance;
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;" +
		                                           "Lcom/solrivik/plugin/DynamicExtensionListener;)V")]
		[LineNumberTable(new byte[] {
			159, 107, 130, 115, 100, 103, 143, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerListener(
			[Nonnull] Class interfaceClass,
			[Nonnull] DynamicExtensionListener listener
		)
		{
			CopyOnWriteArrayList copyOnWriteArrayList = (CopyOnWriteArrayList) listeners.get(interfaceClass);
			if (copyOnWriteArrayList == null)
			{
				CopyOnWriteArrayList created = new CopyOnWriteArrayList();
				// If another thread inserted a list first, putIfAbsent returns that one and
				// `created` is dropped, so concurrent registrations land in the same list.
				copyOnWriteArrayList = (CopyOnWriteArrayList) listeners.putIfAbsent(interfaceClass, created);
				if (copyOnWriteArrayList == null)
				{
					copyOnWriteArrayList = created;
				}
			}

			// Adding does not check for duplicates, so a listener registered twice is called twice
			// on every change.
			copyOnWriteArrayList.add(listener);
		}


		[LineNumberTable(new byte[] {
			159, 100, 98, 127, 7, 104, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void notifyAllListeners()
		{
			// Fires once for every class that ever had a listener; classes whose listener list is
			// now empty are skipped inside fireValuesChanged.
			Iterator iterator = listeners.keySet().iterator();
			while (iterator.hasNext())
			{
				Class value = (Class) iterator.next();
				fireValuesChanged(value);
			}
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)Ljava/util/List<TT;>;")]
		[LineNumberTable(200)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual List getRegistered(
			[Nonnull] Class interfaceClass
		)
		{
			// Returns the live registered list or null, without any of the plugin manager's
			// instances.
			return (List) extensions.get(interfaceClass);
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;TT;)V")]
		[LineNumberTable(new byte[] {
			159, 131, 130, 100, 130, 110, 115, 105,
			103, 148, 126, 112, 104, 110, 159, 23,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void register(
			Class interfaceClass,
			object instance
		)
		{
			// A null instance is ignored with no log and no notification.
			if (instance == null)
			{
				return;
			}

			ConcurrentHashMap concurrentHashMap = extensions;
			// Holding the lock makes the get-or-create and the add one step, so two first
			// registrations for a class cannot each create a list and have one overwrite the
			// other.
			Monitor.Enter(concurrentHashMap);
			try
			{
				CopyOnWriteArrayList copyOnWriteArrayList = (CopyOnWriteArrayList) extensions.get(interfaceClass);
				if (copyOnWriteArrayList == null)
				{
					copyOnWriteArrayList = new CopyOnWriteArrayList();
					extensions.put(interfaceClass, copyOnWriteArrayList);
				}

				((java.util.List) copyOnWriteArrayList).add(instance);
			}
			finally
			{
				Monitor.Exit(concurrentHashMap);
			}

			string name = interfaceClass.getName();
			string name2 = java.lang.Object.instancehelper_getClass(instance).getName();
			LogManager.getConfigLogger().debug("  - " + name + ": " + name2);
			// Listeners are notified after the lock is released, so their callbacks never run
			// while holding the extensions monitor.
			fireValuesChanged(interfaceClass);
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;)V")]
		[LineNumberTable(new byte[] {
			159, 97, 98, 114, 115, 108, 105, 124,
			104, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void fireValuesChanged(
			[Nonnull] Class interfaceClass
		)
		{
			// Listeners hear nothing unless the plugin manager is INIT. Changes made before
			// that are not queued, so notifyAllListeners has to run once startup is done to bring
			// listeners up to date.
			if (ServerPluginManager.getInstance().getState() == ServerPluginManager.ServerPluginManagerState.INIT)
			{
				List list = (List) listeners.get(interfaceClass);
				if (list != null && !list.isEmpty())
				{
					// The merged list is built once and the same list object is passed to every
					// listener.
					List list2 = get(interfaceClass);
					Iterator iterator = list.iterator();
					while (iterator.hasNext())
					{
						DynamicExtensionListener obj = (DynamicExtensionListener) iterator.next();
						obj.valuesChanged(list2);
					}
				}
			}
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;TT;)V")]
		[LineNumberTable(new byte[] {
			159, 124, 98, 100, 130, 99, 110, 115,
			100, 137, 112, 104, 110, 127, 43, 100,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregister(
			Class interfaceClass,
			object instance
		)
		{
			if (instance == null)
			{
				return;
			}

			bool removed = false;
			ConcurrentHashMap concurrentHashMap = extensions;
			Monitor.Enter(concurrentHashMap);
			try
			{
				List list = (List) extensions.get(interfaceClass);
				if (list != null)
				{
					// Removes only the first equal element; an instance registered twice stays
					// present after one unregister.
					removed = list.remove(instance);
				}
			}
			finally
			{
				Monitor.Exit(concurrentHashMap);
			}

			string name = interfaceClass.getName();
			string name2 = java.lang.Object.instancehelper_getClass(instance).getName();
			LogManager.getConfigLogger().debug("  - remove " + name + ": " + name2 + (!removed ? " failed" : ""));
			// A removal that found nothing is logged as failed and sends no notification.
			if (removed)
			{
				fireValuesChanged(interfaceClass);
			}
		}

		[IKVM.Attributes.Signature("<T::Lcom/solrivik/plugin/NamedExtension;>(Ljava/lang/Class<TT;>;" +
		                                           "Ljava/lang/String;Z)TT;")]
		[LineNumberTable(new byte[] {
			159, 110, 129, 67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NamedExtension getSingleInstanceByName(
			[Nonnull] Class interfaceClass,
			[javax.annotation.Nullable] string instanceKey,
			bool useDefault
		)
		{
			// Selection by key and the default fallback are left to the plugin manager, which
			// receives the merged list from get.
			return ServerPluginManager.getInstanceByName(get(interfaceClass), interfaceClass, instanceKey, useDefault);
		}

		[IKVM.Attributes.Signature("<T:Ljava/lang/Object;>(Ljava/lang/Class<TT;>;" +
		                                           "Lcom/solrivik/plugin/DynamicExtensionListener;)V")]
		[LineNumberTable(new byte[] {
			159, 103, 162, 115, 100, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregisterListener(
			[Nonnull] Class interfaceClass,
			[Nonnull] DynamicExtensionListener listener
		)
		{
			CopyOnWriteArrayList copyOnWriteArrayList = (CopyOnWriteArrayList) listeners.get(interfaceClass);
			if (copyOnWriteArrayList != null)
			{
				// Removes one occurrence; the class's entry stays in the map even when its list
				// becomes empty.
				copyOnWriteArrayList.remove(listener);
			}
		}

		[LineNumberTable(10)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DynamicExtensionManager()
		{
			extensions = new ConcurrentHashMap();
			listeners = new ConcurrentHashMap();
		}

		static DynamicExtensionManager()
		{
			instance = new DynamicExtensionManager();
		}
	}
}
