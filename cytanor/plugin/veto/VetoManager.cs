using cytanor.logging;
using ikvm.@internal;
using java.util;

namespace cytanor.plugin.veto
{
	/// <summary>
	/// Watches the VetoPower extensions of the plugins. While one of them returns an open
	/// semaphore the server is vetoed (logins and requests are refused with "service
	/// unavailable"); when a veto ends, the ServerPluginManagerListener extensions are told. The
	/// instance is created when the plugins are initialised and watches until no veto is left.
	/// </summary>
	public class VetoManager : java.lang.Object
	{
		private static VetoManager instance;

		// The types whose veto was seen open and has not been reported finished yet.
		private readonly HashSet openTypes = new HashSet();

		private VetoManager()
		{
		}

		public static VetoManager getInstance()
		{
			lock (typeof(VetoManager))
			{
				if (instance == null)
				{
					instance = new VetoManager();
					java.lang.Thread watcher = new java.lang.Thread(new Watcher(instance), "VetoManager");
					watcher.setDaemon(true);
					watcher.start();
				}
				return instance;
			}
		}

		public virtual bool isCurrentlyVetoed()
		{
			return getCurrentVeto() != null;
		}

		/// <summary>
		/// The status of the open veto whose type has the highest priority, or null when no veto
		/// holds.
		/// </summary>
		public virtual VetoStatus getCurrentVeto()
		{
			VetoSemaphore current = null;
			VetoType currentType = null;
			Iterator iterator = getPowers().iterator();
			while (iterator.hasNext())
			{
				VetoPower power = (VetoPower)iterator.next();
				VetoSemaphore semaphore = check(power);
				if (semaphore != null && (currentType == null || power.getType().getPriority() > currentType.getPriority()))
				{
					current = semaphore;
					currentType = power.getType();
				}
			}
			if (current == null)
			{
				return null;
			}
			return new VetoStatus(current.getStatusMessage(), current.getStatusPercentage());
		}

		// Checks every power once: notes the open vetoes and reports the ones that ended. True
		// while any veto is open.
		internal virtual bool update()
		{
			bool open = false;
			Iterator iterator = getPowers().iterator();
			while (iterator.hasNext())
			{
				VetoPower power = (VetoPower)iterator.next();
				VetoType type = power.getType();
				if (check(power) != null)
				{
					open = true;
					lock (openTypes)
					{
						openTypes.add(type);
					}
					continue;
				}
				bool finished;
				lock (openTypes)
				{
					finished = openTypes.remove(type);
				}
				if (finished)
				{
					fireVetoFinished(type);
				}
			}
			return open;
		}

		private static VetoSemaphore check(VetoPower power)
		{
			VetoSemaphore semaphore = power.checkForVeto();
			return semaphore == null || semaphore.isDone() ? null : semaphore;
		}

		private static List getPowers()
		{
			ServerPluginManager manager = ServerPluginManager.getInstance();
			ServerPluginManager.ServerPluginManagerState state = manager.getState();
			if (state != ServerPluginManager.ServerPluginManagerState.INIT && state != ServerPluginManager.ServerPluginManagerState.RESET)
			{
				return Collections.emptyList();
			}
			return manager.get(ClassLiteral<VetoPower>.Value);
		}

		private static void fireVetoFinished(VetoType type)
		{
			Iterator iterator = ServerPluginManager.getInstance().get(ClassLiteral<ServerPluginManagerListener>.Value).iterator();
			while (iterator.hasNext())
			{
				try
				{
					((ServerPluginManagerListener)iterator.next()).vetoFinished(type);
				}
				catch (System.Exception ex)
				{
					LogManager.getConfigLogger().error(ex);
				}
			}
		}

		private sealed class Watcher : java.lang.Object, java.lang.Runnable
		{
			private readonly VetoManager manager;

			internal Watcher(VetoManager manager)
			{
				this.manager = manager;
			}

			public void run()
			{
				try
				{
					while (manager.update())
					{
						java.lang.Thread.sleep(1000L);
					}
				}
				catch (java.lang.InterruptedException)
				{
				}
				catch (System.Exception ex)
				{
					LogManager.getConfigLogger().error(ex);
				}
			}
		}
	}
}
