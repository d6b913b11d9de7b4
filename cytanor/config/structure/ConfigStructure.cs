/*
 * Builds a configuration screen's structure of groups, categories, property groups, properties and
 * conditions by asking every structure provider of a ConfigurationProvider to add its entries,
 * then merging and sorting them. Categories are cached per group key; getGroups reloads that cache
 * and drops groups left without categories. Validation, actions, select lists and saving are
 * passed on to the providers, all sharing one ConfigStructureSettings built from the
 * configuration, locale and values given to the constructor.
 */
namespace cytanor.config.structure
{
	using global::IKVM.Runtime;
	using global::ikvm.@internal;
	using global::cytanor.config.@internal;
	using global::cytanor.config.provider;
	using global::cytanor.config.structure.model;
	using global::cytanor.config.structure.provider;
	using global::cytanor.lib.list;
	using global::cytanor.lib.util;
	using global::cytanor.plugin;
	using global::java.lang;
	using global::java.net;
	using global::java.util;

	public class ConfigStructure : Object
	{
		/// <summary>
		/// Merges every provider's categories for the group, removes those whose key is vetoed for
		/// this group, sorts the rest and stores them in the cache, replacing any earlier entry.
		/// Example: providers add categories a, b and c to group g and one veto pair is (g, b), so
		/// [a, c] is cached under g.
		/// </summary>
		private List loadCategories(string groupKey)
		{
			HashSet hashSet = new HashSet();
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				((ConfigStructureProvider)iterator.next()).addCategoriesTo(hashSet, groupKey, advanced, configStructureSettings);
			}
			ArrayList arrayList = new ArrayList();
			Iterator iterator2 = configProvider.getStructureProviders().iterator();
			while (iterator2.hasNext())
			{
				PairList categoryVetoes = ((ConfigStructureProvider)iterator2.next()).getCategoryVetoes(advanced, configStructureSettings);
				for (int i = 0; i < categoryVetoes.size(); i++)
				{
					if (((string)categoryVetoes.get(i).getFirst()).Equals(groupKey))
					{
						((List)arrayList).add(categoryVetoes.get(i).getSecond());
					}
				}
			}
			// Removing through the iterator is required here; removing from the set directly while
			// iterating would throw ConcurrentModificationException.
			Iterator iterator3 = ((Collection)hashSet).iterator();
			while (iterator3.hasNext())
			{
				ConfigCategory configCategory = (ConfigCategory)iterator3.next();
				if (((List)arrayList).contains(configCategory.getKey()))
				{
					iterator3.remove();
				}
			}
			ArrayList arrayList2 = new ArrayList(hashSet);
			Collections.sort(arrayList2);
			categories.put(groupKey, arrayList2);
			return arrayList2;
		}

		/// <summary>
		/// Returns the cached list when one exists, so it stays the same until getGroups or another
		/// load replaces it.
		/// </summary>
		public virtual List getCategories(string groupKey)
		{
			List list = (List)categories.get(groupKey);
			if (list == null)
			{
				list = loadCategories(groupKey);
			}
			return list;
		}

		/// <summary>
		/// Nothing is cached or merged into a set here, so each call asks every provider again and
		/// the list keeps their order and any repeats.
		/// </summary>
		public virtual List getConditions(string categoryKey)
		{
			ArrayList arrayList = new ArrayList();
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				((ConfigStructureProvider)iterator.next()).addConditionsTo(arrayList, categoryKey, advanced, configStructureSettings);
			}
			return arrayList;
		}

		/// <summary>
		/// Calling loadCategories for each group also refreshes the category cache. A group whose
		/// filtered category list is empty, for example because all of its categories were vetoed,
		/// is left out of the result.
		/// </summary>
		public virtual List getGroups()
		{
			HashSet hashSet = new HashSet();
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				((ConfigStructureProvider)iterator.next()).addGroupsTo(hashSet, advanced, configStructureSettings);
			}
			ArrayList arrayList = new ArrayList();
			Iterator iterator2 = ((Set)hashSet).iterator();
			while (true)
			{
				if (!iterator2.hasNext())
				{
					break;
				}
				ConfigGroup configGroup = (ConfigGroup)iterator2.next();
				if (loadCategories(configGroup.getKey()).size() != 0)
				{
					continue;
				}
				((List)arrayList).add(configGroup);
			}
			((Set)hashSet).removeAll(arrayList);
			ArrayList arrayList2 = new ArrayList(hashSet);
			Collections.sort(arrayList2);
			return arrayList2;
		}

		/// <summary>
		/// A null provider is replaced by a DefaultConfigurationProvider, so configProvider is
		/// never null afterwards.
		/// </summary>
		public ConfigStructure(Configuration configuration, Locale locale, bool advanced, Properties values, ConfigurationProvider configProvider)
		{
			categories = new HashMap();
			configStructureSettings = new ConfigStructureSettings(configuration, locale, values);
			this.advanced = advanced;
			this.configProvider = configProvider == null ? new DefaultConfigurationProvider() : configProvider;
		}

		/// <summary>
		/// Static, so it ignores any instance's provider: it checks the default provider's
		/// structure providers first, then the ones registered with ServerPluginManager. The first
		/// non-null URL wins, and IllegalStateException is thrown if none is found.
		/// </summary>
		public static URL getCategoryIcon(string categoryKey)
		{
			Iterator iterator = new DefaultConfigurationProvider().getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				URL url = ((ConfigStructureProvider)iterator.next()).getCategoryIcon(categoryKey);
				if (url != null)
				{
					return url;
				}
			}
			Iterator iterator2 = ServerPluginManager.getInstance().get(ClassLiteral<ConfigStructureProvider>.Value).iterator();
			while (iterator2.hasNext())
			{
				ConfigStructureProvider configStructureProvider = (ConfigStructureProvider)iterator2.next();
				URL icon = configStructureProvider.getCategoryIcon(categoryKey);
				if (icon != null)
				{
					return icon;
				}
			}
			throw new IllegalStateException("Icon not found for category :" + categoryKey);
		}

		/// <summary>
		/// Property groups from all providers are merged in a set and sorted by their natural
		/// ordering; getProperties below works the same way.
		/// </summary>
		public virtual List getPropertyGroups(string categoryKey)
		{
			HashSet hashSet = new HashSet();
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				((ConfigStructureProvider)iterator.next()).addPropertyGroupsTo(hashSet, categoryKey, advanced, configStructureSettings);
			}
			ArrayList arrayList = new ArrayList(hashSet);
			Collections.sort(arrayList);
			return arrayList;
		}

		public virtual List getProperties(string propertyGroupKey)
		{
			HashSet hashSet = new HashSet();
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				((ConfigStructureProvider)iterator.next()).addPropertiesTo(hashSet, propertyGroupKey, advanced, configStructureSettings);
			}
			ArrayList arrayList = new ArrayList(hashSet);
			Collections.sort(arrayList);
			return arrayList;
		}

		/// <summary>
		/// Conditions are gathered from every category of every shown group, not only from
		/// categoryKey, so providers can check rules that cross categories. Each provider appends
		/// its messages to the returned list, and an empty list means no message was raised.
		/// </summary>
		public virtual List validate(string categoryKey)
		{
			ArrayList arrayList = new ArrayList();
			ArrayList arrayList2 = new ArrayList();
			Iterator iterator = getGroups().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				ConfigGroup configGroup = (ConfigGroup)iterator.next();
				Iterator iterator2 = getCategories(configGroup.getKey()).iterator();
				while (iterator2.hasNext())
				{
					ConfigCategory configCategory = (ConfigCategory)iterator2.next();
					arrayList2.addAll(getConditions(configCategory.getKey()));
				}
			}
			Iterator iterator3 = configProvider.getStructureProviders().iterator();
			while (iterator3.hasNext())
			{
				((ConfigStructureProvider)iterator3.next()).validate(categoryKey, arrayList, arrayList2, configStructureSettings);
			}
			return arrayList;
		}

		/// <summary>
		/// The restart action is handled here and never reaches the providers; a failure becomes
		/// one Invalid message carrying a user-friendly error text. Every other key goes to all
		/// providers in order.
		/// </summary>
		public virtual List action(string actionKey)
		{
			ArrayList arrayList = new ArrayList();
			if (actionKey.Equals("action.restart"))
			{
				try
				{
					NodeRestarter.restartAllServerNodes();
				}
				catch (global::System.Exception t)
				{
					global::System.Exception ex = ByteCodeHelper.MapException<global::System.Exception>(t, ByteCodeHelper.MapFlags.None);
					((List)arrayList).add(new ConfigValidationMsg(ConfigValidationMsg.Type.Invalid, StringFunctions.getUserFriendlyErrorMessage(ex), actionKey));
				}
			}
			else
			{
				Iterator iterator = configProvider.getStructureProviders().iterator();
				while (iterator.hasNext())
				{
					((ConfigStructureProvider)iterator.next()).action(actionKey, arrayList, configStructureSettings);
				}
			}
			return arrayList;
		}

		/// <summary>
		/// The result starts at SAVE, so it is SAVE even when there are no values. For each value
		/// the first provider returning more than NONE handles it, and the result only rises: one
		/// RELOAD keeps RELOAD even if later values return SAVE. Values no provider handles are
		/// saved through the settings.
		/// </summary>
		public virtual SaveState save()
		{
			SaveState saveState = SaveState.SAVE;
			Iterator iterator = configStructureSettings.getValues().entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				string key = (string)entry.getKey();
				string value = (string)entry.getValue();
				bool handled = false;
				Iterator iterator2 = configProvider.getStructureProviders().iterator();
				while (iterator2.hasNext())
				{
					SaveState saveState2 = ((ConfigStructureProvider)iterator2.next()).save(key, value, configStructureSettings);
					if (!(saveState2.ordinal() > SaveState.NONE.ordinal()))
					{
						continue;
					}
					if (saveState2.ordinal() > saveState.ordinal())
					{
						saveState = saveState2;
					}
					handled = true;
					break;
				}
				if (!handled)
				{
					configStructureSettings.save(key, value);
				}
			}
			return saveState;
		}

		/// <summary>
		/// The first non-null list wins, even an empty one. With no answer the shared immutable
		/// Collections.EMPTY_LIST comes back, so callers must not add to it.
		/// </summary>
		public virtual List getSelectValues(string key, string filter)
		{
			Iterator iterator = configProvider.getStructureProviders().iterator();
			while (iterator.hasNext())
			{
				List selectValues = ((ConfigStructureProvider)iterator.next()).getSelectValues(key, filter, configStructureSettings);
				if (selectValues == null)
				{
					continue;
				}
				return selectValues;
			}
			return Collections.EMPTY_LIST;
		}

		public virtual ConfigurationProvider getConfigProvider()
		{
			return configProvider;
		}

		public virtual ConfigStructureSettings getSettings()
		{
			return configStructureSettings;
		}

		/// <summary>
		/// Sorted category lists keyed by group key, filled by loadCategories.
		/// </summary>
		private Map categories;

		/// <summary>
		/// Shared with every provider call, and it holds the values that save writes.
		/// </summary>
		private readonly ConfigStructureSettings configStructureSettings;

		/// <summary>
		/// Passed to providers so they can include or hide advanced entries.
		/// </summary>
		private readonly bool advanced;

		private ConfigurationProvider configProvider;

		/// <summary>
		/// Declaration order matters, because save compares ordinals: NONE 0 means not handled, and
		/// RELOAD 2 outranks SAVE 1.
		/// </summary>
		[global::System.Serializable]
		public sealed class SaveState : Enum
		{
			internal static SaveState noneValue;

			internal static SaveState saveValue;

			internal static SaveState reloadValue;

			private static SaveState[] enumArray;

			static SaveState()
			{
				noneValue = new SaveState("NONE", 0);
				saveValue = new SaveState("SAVE", 1);
				reloadValue = new SaveState("RELOAD", 2);
				enumArray = new SaveState[]
				{
					noneValue,
					saveValue,
					reloadValue
				};
			}

			private SaveState(string name, int ordinal)
				: base(name, ordinal)
			{
			}

			/// <summary>
			/// Returns a clone so callers cannot change the shared array.
			/// </summary>
			public static SaveState[] values()
			{
				return (SaveState[])enumArray.Clone();
			}

			public static SaveState valueOf(string name)
			{
				return (SaveState)Enum.valueOf(ClassLiteral<SaveState>.Value, name);
			}

			public static SaveState NONE
			{
				get
				{
					return noneValue;
				}
			}

			public static SaveState SAVE
			{
				get
				{
					return saveValue;
				}
			}

			public static SaveState RELOAD
			{
				get
				{
					return reloadValue;
				}
			}
		}
	}
}
