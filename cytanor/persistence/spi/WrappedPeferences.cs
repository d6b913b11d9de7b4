/*
 * Wraps another preferences node so that each overridden Preferences operation runs while holding
 * one lock shared by every wrapper. Each method enters the static monitor, forwards the call to
 * the wrapped node, and exits in a finally block, so the lock is released even when the wrapped
 * node throws. Because the lock is static, calls through different wrapper instances wait for each
 * other, not just calls on the same node. Child nodes from node() come back wrapped too, so the
 * locking reaches into subtrees reached that way.
 */
using System;


namespace cytanor.persistence.spi
{
	public class WrappedPeferences : global::java.util.prefs.Preferences
	{
		/// <summary>
		/// Set once by the static constructor and shared by all instances. The field is not
		/// readonly, which is why each method captures it in a local before entering.
		/// </summary>
		internal static object monitor;

		/// <summary>
		/// The node all calls are forwarded to. It is never replaced after construction.
		/// </summary>
		private readonly global::java.util.prefs.Preferences wrapped;

		/// <summary>
		/// No null check is made here. A null origNode only shows up later, as a
		/// NullReferenceException on the first forwarded call.
		/// </summary>
		public WrappedPeferences(global::java.util.prefs.Preferences origNode)
		{
			this.wrapped = origNode;
		}

		public override string absolutePath()
		{
			object obj;
			// Assigning the monitor to obj and exiting obj means the same object is released that
			// was entered, even if the static field were reassigned meanwhile. The enter comes
			// before the try, so a failed enter never reaches an unmatched exit.
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.absolutePath();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Registering a listener is serialized like the other calls. Whether listeners fire on
		/// this thread while the lock is held depends on the wrapped implementation.
		/// </summary>
		public override void addNodeChangeListener(global::java.util.prefs.NodeChangeListener ncl)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.addNodeChangeListener(ncl);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void addPreferenceChangeListener(global::java.util.prefs.PreferenceChangeListener pcl)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.addPreferenceChangeListener(pcl);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// The returned names come straight from the wrapped node. Opening one of them through
		/// node() yields another wrapper.
		/// </summary>
		public override string[] childrenNames()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.childrenNames();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Clearing happens in one locked call, so a get or put through any wrapper cannot run in
		/// the middle of it.
		/// </summary>
		public override void clear()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.clear();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// The stream is written while the shared lock is held. A slow stream therefore holds up
		/// every other wrapped call until the export finishes.
		/// </summary>
		public override void exportNode(global::java.io.OutputStream os)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.exportNode(os);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void exportSubtree(global::java.io.OutputStream os)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.exportSubtree(os);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Failures from the wrapped flush propagate to the caller, unlike sync below, which
		/// swallows its store exception.
		/// </summary>
		public override void flush()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.flush();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// The default def is handled entirely by the wrapped node. This wrapper adds no fallback
		/// logic of its own.
		/// </summary>
		public override string @get(string key, string def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.@get(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override bool getBoolean(string key, bool def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getBoolean(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override byte[] getByteArray(string key, byte[] def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getByteArray(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override double getDouble(string key, double def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getDouble(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override float getFloat(string key, float def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getFloat(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override int getInt(string key, int def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getInt(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override long getLong(string key, long def)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.getLong(key, def);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override bool isUserNode()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.isUserNode();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override string[] keys()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.keys();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override string name()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.name();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Unlike parent(), the result is a new wrapper around the wrapped child. Calls on the
		/// child therefore take the same lock, but two calls for the same path return different
		/// wrapper objects.
		/// </summary>
		public override global::java.util.prefs.Preferences node(string pathName)
		{
			// The name check runs only when DebugUtils.DEBUG is set, and it runs before the lock
			// is taken. Release builds pass pathName straight to the wrapped node.
			if (global::cytanor.lib.util.DebugUtils.DEBUG)
			{
				global::cytanor.persistence.spi.PersistenceHelper.checkName(pathName);
			}
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return new global::cytanor.persistence.spi.WrappedPeferences(this.wrapped.node(pathName));
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override bool nodeExists(string pathName)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.nodeExists(pathName);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Returns the wrapped node's parent unwrapped. Calls made on that parent do not go through
		/// the shared lock.
		/// </summary>
		public override global::java.util.prefs.Preferences parent()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.parent();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// A single put is atomic with respect to other wrapped calls. A get followed by a put is
		/// not, unless the caller holds MONITOR across both.
		/// </summary>
		public override void put(string key, string value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.put(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putBoolean(string key, bool value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putBoolean(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putByteArray(string key, byte[] value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putByteArray(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putDouble(string key, double value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putDouble(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putFloat(string key, float value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putFloat(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putInt(string key, int value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putInt(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void putLong(string key, long value)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.putLong(key, value);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void remove(string key)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.remove(key);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Removal is forwarded while holding the lock. This wrapper keeps no state of its own to
		/// update afterwards.
		/// </summary>
		public override void removeNode()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.removeNode();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void removeNodeChangeListener(global::java.util.prefs.NodeChangeListener ncl)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.removeNodeChangeListener(ncl);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void removePreferenceChangeListener(global::java.util.prefs.PreferenceChangeListener pcl)
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				this.wrapped.removePreferenceChangeListener(pcl);
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		public override void sync()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				// A BackingStoreException thrown by the wrapped sync is caught and dropped, so
				// callers of this method never see it. Other exceptions still propagate after the
				// finally block releases the lock.
				this.wrapped.sync();
			}
			catch (global::java.util.prefs.BackingStoreException)
			{
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Even the string form is taken under the lock, keeping every forwarded call on the same
		/// locking path.
		/// </summary>
		public override string toString()
		{
			object obj;
			global::System.Threading.Monitor.Enter(obj = WrappedPeferences.monitor);
			try
			{
				return this.wrapped.toString();
			}
			finally
			{
				global::System.Threading.Monitor.Exit(obj);
			}
		}

		/// <summary>
		/// Creates the lock object before any instance method or MONITOR can read the field, so
		/// Monitor.Enter never receives null from it.
		/// </summary>
		static WrappedPeferences()
		{
			global::cytanor.persistence.spi.WrappedPeferences.monitor = new global::java.lang.Object();
		}

		/// <summary>
		/// Exposes the shared lock so other code can hold it across several calls. Monitor is
		/// reentrant for the owning thread, so wrapped calls made while holding it do not block
		/// themselves.
		/// </summary>
		public static object MONITOR
		{
			get
			{
				return global::cytanor.persistence.spi.WrappedPeferences.monitor;
			}
		}
	}
}
