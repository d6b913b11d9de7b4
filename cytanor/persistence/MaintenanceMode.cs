/*
 * Holds a four-value maintenance state in process-wide static fields, along with a listener list,
 * and drives those listeners through a maintenance cycle. start sends PREPARE, SHUTDOWN and
 * IN_PROGRESS in that order, and finish sends NONE. Each value goes through sendAndNotify, which
 * publishes it via Persistence and then applies it locally through the shared Notifier. The
 * Notifier records the value as the current state and calls prepare, shutdown or finish on a
 * sorted snapshot of the listeners. The static initializer also registers the Notifier with
 * Persistence on a background task, once the core plugin id is available or the wait runs out.
 */
using System;
using System.Collections.Generic;

namespace cytanor.persistence
{
	[global::cytanor.annotations.JsonData(new object[]
	{
		(byte)64,
		"Lcom/solrivik/annotations/JsonData;"
	})]
	[global::System.Serializable]
	public sealed class MaintenanceMode : global::java.lang.Enum
	{
		public static MaintenanceMode NONE
		{
			get
			{
				return MaintenanceMode.valueNone;
			}
		}

		public static MaintenanceMode PREPARE
		{
			get
			{
				return MaintenanceMode.valuePrepare;
			}
		}

		public static MaintenanceMode SHUTDOWN
		{
			get
			{
				return MaintenanceMode.valueShutdown;
			}
		}

		public static MaintenanceMode IN_PROGRESS
		{
			get
			{
				return MaintenanceMode.valueInProgress;
			}
		}

		internal class SwitchMap : global::java.lang.Object
		{
			/// <summary>
			/// Indexed by ordinal. Values 1 to 4 select the cases in Notifier.apply, and any slot
			/// left at 0 falls to the default case, which does nothing.
			/// </summary>
			internal static int[] ordinals;

			static SwitchMap()
			{
				// Sized from values() so every ordinal has a slot. Each assignment below is
				// guarded on its own, so one failing constant leaves the others mapped.
				MaintenanceMode.SwitchMap.ordinals = new int[global::cytanor.persistence.MaintenanceMode.values().Length];
				try
				{
					MaintenanceMode.SwitchMap.ordinals[global::cytanor.persistence.MaintenanceMode.valuePrepare.ordinal()] = 1;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					MaintenanceMode.SwitchMap.ordinals[global::cytanor.persistence.MaintenanceMode.valueShutdown.ordinal()] = 2;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					MaintenanceMode.SwitchMap.ordinals[global::cytanor.persistence.MaintenanceMode.valueInProgress.ordinal()] = 3;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					MaintenanceMode.SwitchMap.ordinals[global::cytanor.persistence.MaintenanceMode.valueNone.ordinal()] = 4;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
			}
		}

		internal class Notifier : global::java.lang.Object, global::cytanor.persistence.PersistenceListener
		{
			/// <summary>
			/// The argument is ignored; the static initializer passes null.
			/// </summary>
			internal Notifier(MaintenanceMode.SwitchMap mm) : this()
			{
			}

			/// <summary>
			/// The state is updated before any listener runs, so a listener that calls getState
			/// sees the new value. Example: IN_PROGRESS maps to 3 and returns with no callbacks,
			/// while NONE maps to 4 and breaks out to the finish loop below the switch.
			/// </summary>
			public virtual void apply(global::cytanor.persistence.MaintenanceMode mm)
			{
				MaintenanceMode.updateState(mm);
				// A sorted snapshot array, so listeners added while the callbacks run are not
				// called for this event.
				global::cytanor.persistence.MaintenanceModeListener[] array = MaintenanceMode.currentListeners();
				switch (MaintenanceMode.SwitchMap.ordinals[mm.ordinal()])
				{
				case 1:
					foreach (global::cytanor.persistence.MaintenanceModeListener obj in array)
					{
						obj.prepare();
					}
					return;
				case 2:
					foreach (global::cytanor.persistence.MaintenanceModeListener obj2 in array)
					{
						obj2.shutdown();
					}
					return;
				case 3:
					return;
				case 4:
					break;
				default:
					return;
				}
				foreach (global::cytanor.persistence.MaintenanceModeListener obj3 in array)
				{
					obj3.finish();
				}
			}

			private Notifier()
			{
			}

			/// <summary>
			/// Entry point for events from Persistence; the event object is cast to
			/// MaintenanceMode, so an event of any other type throws a cast exception.
			/// </summary>
			public virtual void eventReceived(object obj)
			{
				this.apply((global::cytanor.persistence.MaintenanceMode)obj);
			}
		}

		private sealed class RegisterTask : global::java.lang.Runnable
		{
			internal RegisterTask()
			{
			}

			/// <summary>
			/// Runs on the common fork-join pool, so the polling wait in registerNotifier does not
			/// hold up class initialization.
			/// </summary>
			public void run()
			{
				MaintenanceMode.registerNotifier();
			}
		}

		[global::System.Serializable]
		public enum __Enum : int
		{
			/// <summary>
			/// Numeric values match the ordinals given to the constants in the static initializer.
			/// </summary>
			NONE = 0,
			PREPARE = 1,
			SHUTDOWN = 2,
			IN_PROGRESS = 3,
		}

		public static void addListener([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] global::cytanor.persistence.MaintenanceModeListener listener)
		{
			// Backed by a copy-on-write list, so adding is allowed while another thread takes a
			// snapshot. The same listener added twice is called twice.
			MaintenanceMode.listeners.add(listener);
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static global::cytanor.persistence.MaintenanceMode getState()
		{
			return MaintenanceMode.state;
		}

		public static global::cytanor.persistence.MaintenanceMode[] values()
		{
			// Returns a copy so callers cannot reorder or replace entries in the shared constant
			// array.
			return (global::cytanor.persistence.MaintenanceMode[])MaintenanceMode.allValues.Clone();
		}

		private MaintenanceMode(global::System.String str, int i) : base(str, i)
		{
		}

		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		private static global::cytanor.persistence.MaintenanceModeListener[] getListener()
		{
			global::cytanor.persistence.MaintenanceModeListener[] array = (global::cytanor.persistence.MaintenanceModeListener[])MaintenanceMode.listeners.toArray(new global::cytanor.persistence.MaintenanceModeListener[0]);
			// Sorts by natural order, so every registered listener has to be comparable with the
			// others; this order decides which listener is called first.
			global::java.util.Arrays.sort(array);
			return array;
		}

		private static void registerNotifier()
		{
			try
			{
				// Polls up to 100 times with 100 ms pauses, about ten seconds at most.
				// Registration happens after the loop whether or not the id appeared.
				for (int i = 0; i < 100; i++)
				{
					if (global::cytanor.plugin.ServerPluginManager.getInstance().getCorePluginId() != null)
					{
						break;
					}
					global::java.lang.Thread.sleep(100L);
				}
				global::cytanor.persistence.Persistence.getInstance().registerListener(MaintenanceMode.NOTIFY);
			}
			catch (global::System.Exception ex)
			{
				// Any failure, including an interrupted sleep, is logged, and NOTIFY is not
				// registered with Persistence.
				global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				global::cytanor.logging.LogManager.getConfigLogger().error(e);
			}
		}

		private static void sendAndNotify([global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})] global::cytanor.persistence.MaintenanceMode state)
		{
			// Publishes first, then applies the value to this process's listeners directly through
			// NOTIFY.
			global::cytanor.persistence.Persistence.getInstance().sendEvent(state);
			MaintenanceMode.NOTIFY.apply(state);
		}

		public static global::cytanor.persistence.MaintenanceMode valueOf(global::System.String name)
		{
			return (global::cytanor.persistence.MaintenanceMode)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::cytanor.persistence.MaintenanceMode>.Value, name);
		}

		public static void start()
		{
			// Listeners see prepare and then shutdown. IN_PROGRESS only changes the state, so
			// after start, getState returns IN_PROGRESS.
			global::cytanor.persistence.MaintenanceMode.sendAndNotify(global::cytanor.persistence.MaintenanceMode.valuePrepare);
			global::cytanor.persistence.MaintenanceMode.sendAndNotify(global::cytanor.persistence.MaintenanceMode.valueShutdown);
			global::cytanor.persistence.MaintenanceMode.sendAndNotify(global::cytanor.persistence.MaintenanceMode.valueInProgress);
		}

		public static void finish()
		{
			// Resets the state to NONE and calls finish on each listener.
			global::cytanor.persistence.MaintenanceMode.sendAndNotify(global::cytanor.persistence.MaintenanceMode.valueNone);
		}

		internal static global::cytanor.persistence.MaintenanceMode updateState(global::cytanor.persistence.MaintenanceMode state)
		{
			return MaintenanceMode.state = state;
		}

		internal static global::cytanor.persistence.MaintenanceModeListener[] currentListeners()
		{
			return global::cytanor.persistence.MaintenanceMode.getListener();
		}

		static MaintenanceMode()
		{
			// The constants must exist before allValues and the default state refer to them.
			MaintenanceMode.valueNone = new MaintenanceMode("NONE", 0);
			MaintenanceMode.valuePrepare = new MaintenanceMode("PREPARE", 1);
			MaintenanceMode.valueShutdown = new MaintenanceMode("SHUTDOWN", 2);
			MaintenanceMode.valueInProgress = new MaintenanceMode("IN_PROGRESS", 3);
			MaintenanceMode.allValues = new MaintenanceMode[]
			{
				MaintenanceMode.valueNone,
				MaintenanceMode.valuePrepare,
				MaintenanceMode.valueShutdown,
				MaintenanceMode.valueInProgress,
			};
			// The state before any event arrives.
			MaintenanceMode.state = MaintenanceMode.valueNone;
			MaintenanceMode.listeners = new global::java.util.concurrent.CopyOnWriteArrayList();
			// Created before the registration task is submitted, since that task hands NOTIFY to
			// Persistence.
			MaintenanceMode.NOTIFY = new MaintenanceMode.Notifier(null);
			global::java.util.concurrent.ForkJoinPool.commonPool().execute(new MaintenanceMode.RegisterTask());
		}

		private static global::cytanor.persistence.MaintenanceMode state;

		internal static global::cytanor.persistence.MaintenanceMode valueNone;

		internal static global::cytanor.persistence.MaintenanceMode valuePrepare;

		internal static global::cytanor.persistence.MaintenanceMode valueShutdown;

		internal static global::cytanor.persistence.MaintenanceMode valueInProgress;

		private static global::java.util.List listeners;

		private static MaintenanceMode.Notifier NOTIFY;

		private static global::cytanor.persistence.MaintenanceMode[] allValues;
	}
}
