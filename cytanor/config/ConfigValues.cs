/*
 * Keeps cached values for a fixed list of configuration keys and calls the subclass hook changed()
 * when a refresh alters any of them. init records the keys, creates one ConfigValue per key and
 * registers a ChangeListener with the ConfigurationManager singleton. It then loads the values
 * from the current configuration. The listener refreshes every key when the active configuration
 * is switched, but only the listed keys when the current one is modified. Both paths OR the
 * per-key results together, so changed() runs at most once per refresh.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
namespace cytanor.config
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class ConfigValues : global::java.lang.Object
	{
		/// <summary>
		/// Key order used by update and by the listener; null until init runs.
		/// </summary>
		private global::cytanor.config.ConfigKey[] keys;

		/// <summary>
		/// Only keys passed to init have entries here. get and updateValue cast the lookup result
		/// directly.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/HashMap<Lcom/solrivik/config/ConfigKey;Lcom/solrivik/config/ConfigValue;>;")]
		private global::java.util.HashMap values;

		/// <summary>
		/// Subclass hook, run after a refresh in which at least one ConfigValue.update returned
		/// true.
		/// </summary>
		protected internal abstract void changed();

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[LineNumberTable(128)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool updateValue(global::cytanor.config.ConfigKey ck, global::cytanor.config.Configuration c)
		{
			// The result of ConfigValue.update; callers treat true as "this value changed".
			return ((global::cytanor.config.ConfigValue)this.values.get(ck)).update(c);
		}

		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			99,
			118,
			45,
			167,
			100,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void update(global::cytanor.config.Configuration c)
		{
			// A bitwise OR is used rather than a short-circuit, so every key is updated. For
			// example, results false, true, false leave num at 1, so changed() fires once.
			int num = 0;
			global::cytanor.config.ConfigKey[] array = this.keys;
			for (int i = 0; i < array.Length; i++)
			{
				global::cytanor.config.ConfigKey ck = array[i];
				num |= (this.updateValue(ck, c) ? 1 : 0);
			}
			if (num != 0)
			{
				this.changed();
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			104,
			112,
			54,
			199,
			104,
			240,
			95,
			112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void init([global::IKVM.Attributes.DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] params global::cytanor.config.ConfigKey[] keys)
		{
			// The ConfigValue entries are created before the listener is registered and before the
			// first load, because both read from the map.
			this.keys = keys;
			global::cytanor.config.ConfigKey[] array = keys;
			foreach (global::cytanor.config.ConfigKey item in array)
			{
				this.values.put(item, new global::cytanor.config.ConfigValue(item, false, false));
			}
			// The listener keeps both this object and the manager so it can fetch the
			// configuration named in each event.
			global::cytanor.config.ConfigurationManager instance = global::cytanor.config.ConfigurationManager.getInstance();
			instance.addConfigurationChangeListener(new ConfigValues.ChangeListener(this, instance));
			// Initial load from whichever configuration is current. If any value differs,
			// changed() already runs here, during construction.
			this.update(instance.getCurrent());
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			233,
			58,
			236,
			71,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigValues([global::IKVM.Attributes.DynamicAnnotation(new object[] { 64, "Ljavax/annotation/Nonnull;" })] params global::cytanor.config.ConfigKey[] keys)
			: this()
		{
			// The this() call runs first and creates the map that init fills.
			this.init(keys);
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			130,
			233,
			50,
			236,
			80
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigValues()
			: base()
		{
			// This is the only place the map is created; init relies on it existing.
			this.values = new global::java.util.HashMap();
		}

		[LineNumberTable(137)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object get(global::cytanor.config.ConfigKey key)
		{
			// Delegates to the stored ConfigValue for that key.
			return ((global::cytanor.config.ConfigValue)this.values.get(key)).get();
		}

		/// <summary>
		/// These static accessors let the nested listener reach private members of the owner.
		/// </summary>
		[LineNumberTable(33)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void accessUpdate(global::cytanor.config.ConfigValues cv, global::cytanor.config.Configuration c)
		{
			cv.update(c);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(33)]
		internal static global::cytanor.config.ConfigKey[] accessKeys(global::cytanor.config.ConfigValues cv)
		{
			return cv.keys;
		}

		[Throws(new string[] { "java.lang.IllegalArgumentException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static bool accessUpdateValue(global::cytanor.config.ConfigValues cv, global::cytanor.config.ConfigKey ck, global::cytanor.config.Configuration c)
		{
			return cv.updateValue(ck, c);
		}

		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "init", "([Lcytanor.config.ConfigKey;)V")]
		internal class ChangeListener : global::java.lang.Object, global::cytanor.config.ConfigurationChangeListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::cytanor.config.ConfigurationManager manager;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal global::cytanor.config.ConfigValues owner;

			[LineNumberTable(66)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ChangeListener(global::cytanor.config.ConfigValues cv, global::cytanor.config.ConfigurationManager cm)
			{
				// The owner receives updates, and the manager resolves the configurations that
				// events name.
				this.owner = cv;
				this.manager = cm;
			}

			[LineNumberTable(new byte[]
			{
				159,
				120,
				162,
				121
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool updateValue(global::cytanor.config.ConfigKey ck, global::cytanor.config.ConfigurationChangeEvent cce)
			{
				// Fetches the configuration identified by the event's scope and name, then updates
				// a single key from it.
				global::cytanor.config.Configuration c = this.manager.get(cce.getChangedConfigurationScope(), cce.getChangedConfigurationName());
				return global::cytanor.config.ConfigValues.accessUpdateValue(this.owner, ck, c);
			}

			[LineNumberTable(new byte[]
			{
				159,
				125,
				130,
				105,
				121,
				109,
				114,
				105,
				130,
				109,
				99,
				127,
				1,
				112,
				13,
				233,
				69,
				100,
				174
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void configurationChanged(global::cytanor.config.ConfigurationChangeEvent ev)
			{
				// A switch of configuration reloads every key; update itself decides whether to
				// call changed().
				if (ev.getType() == global::cytanor.config.ConfigurationChangeEvent.TYPE_CHANGE)
				{
					global::cytanor.config.Configuration c = this.manager.get(ev.getChangedConfigurationScope(), ev.getChangedConfigurationName());
					global::cytanor.config.ConfigValues.accessUpdate(this.owner, c);
				}
				else if (ev.getType() == global::cytanor.config.ConfigurationChangeEvent.TYPE_MODIFY)
				{
					// Modifications to a configuration that is not current are ignored.
					if (!ev.isCurrentConfiguration())
					{
						return;
					}
					// A modify event is cast to ConfigurationModificationEvent. Its changed keys
					// are matched against each ConfigKey's getKey() string.
					global::java.util.List changedKeys = ((global::cytanor.config.ConfigurationModificationEvent)ev).getChangedKeys();
					int num = 0;
					global::cytanor.config.ConfigKey[] array = global::cytanor.config.ConfigValues.accessKeys(this.owner);
					for (int i = 0; i < array.Length; i++)
					{
						global::cytanor.config.ConfigKey ck = array[i];
						if (changedKeys.contains(ck.getKey()))
						{
							// Only keys named in the event are refreshed. If the keys are a, b and
							// c and only b is listed and reports a change, changed() fires once.
							// Other event types fall through without any action.
							num |= (this.updateValue(ck, ev) ? 1 : 0);
						}
					}
					if (num != 0)
					{
						this.owner.changed();
					}
				}
			}
		}
	}
}
