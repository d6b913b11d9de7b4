/*
 * Holds a configuration together with a locale and a set of pending edited values. Reads prefer
 * the edited values and fall back to the stored configuration and then to key defaults. save
 * writes straight to the configuration, while setLicenseKey writes into the edited values and
 * rebuilds the cached license info. Condition actions are evaluated recursively through the same
 * read path to decide whether a key is enabled, visible and therefore validatable.
 */
using System;

namespace cytanor.config.structure.provider
{
	public class ConfigStructureSettings : global::java.lang.Object
	{
		private global::cytanor.config.Configuration configuration;

		private global::java.util.Locale locale;

		private global::java.util.Properties values;

		private global::cytanor.config.LicenseInfo license;

		public ConfigStructureSettings(global::cytanor.config.Configuration configuration, global::java.util.Locale locale, global::java.util.Properties values)
		{
			this.configuration = configuration;
			this.locale = locale;
			this.values = values;
			// generateLicenseInfo reads the key through getLicenseKey, which consults values and
			// configuration, so it has to run after both fields are assigned.
			this.license = generateLicenseInfo();
		}

		public virtual global::java.util.Properties getValues()
		{
			return this.values;
		}

		/// <summary>
		/// This goes to the configuration, not to values, so if values already holds the key,
		/// getValue keeps returning the edited value rather than the saved one.
		/// </summary>
		public virtual void save(global::System.String key, global::System.String value)
		{
			this.configuration.put(key, value);
		}

		public virtual global::java.util.Locale getLocale()
		{
			return this.locale;
		}

		public virtual global::System.String getValue(global::cytanor.config.ConfigKey configKey)
		{
			return this.readValue(configKey, configKey.getKey());
		}

		public virtual global::System.String getValue(global::System.String key)
		{
			// Passing a null ConfigKey makes readValue resolve it with ConfigKey.valueOf, but only
			// when a default is actually needed.
			return this.readValue(null, key);
		}

		/// <summary>
		/// Returns only the edited value, with no fallback to the configuration or a default. The
		/// result is null when values is null or lacks the key.
		/// </summary>
		public virtual global::System.String getChangedValue(global::System.String key)
		{
			if (this.values != null)
			{
				return this.values.getProperty(key);
			}
			return null;
		}

		/// <summary>
		/// Parses the edited string as JSON into an instance of clazz. A missing edit gives null
		/// rather than a parsed default.
		/// </summary>
		public virtual global::System.Object getChangedValue(global::System.String key, global::java.lang.Class clazz)
		{
			if (this.values != null)
			{
				global::System.String property = this.values.getProperty(key);
				if (property != null)
				{
					global::cytanor.lib.json.Json json = new global::cytanor.lib.json.Json();
					return json.fromJson(property, clazz);
				}
			}
			return null;
		}

		public virtual global::cytanor.config.LicenseInfo getLicense()
		{
			return this.license;
		}

		/// <summary>
		/// An edited key wins and is passed through LicenseConfigProperty.convertToLicenseList.
		/// Otherwise the stored value is read directly from the configuration, bypassing
		/// readValue's default handling.
		/// </summary>
		public virtual global::System.String getLicenseKey()
		{
			global::java.util.Properties values = this.getValues();
			if (values != null)
			{
				global::System.String property = values.getProperty(global::cytanor.config.ConfigKey.LICENSEKEY.getKey());
				if (property != null)
				{
					return global::cytanor.config.structure.core.license.LicenseConfigProperty.convertToLicenseList(property);
				}
			}
			return this.getOriginalValue(global::cytanor.config.ConfigKey.LICENSEKEY);
		}

		public virtual global::System.String getOriginalValue(global::cytanor.config.ConfigKey configKey)
		{
			return this.configuration.get(configKey);
		}

		/// <summary>
		/// Both checks use the same condition list; with a null list both default to true, so the
		/// key is validatable.
		/// </summary>
		public virtual bool isValidatable(global::cytanor.config.ConfigKey key, global::java.util.List conditions)
		{
			return this.isEnabled(key.getKey(), conditions) && this.isVisible(key.getKey(), conditions);
		}

		/// <summary>
		/// Lists only keys of the stored configuration's properties; keys that exist only in the
		/// edited values are not included.
		/// </summary>
		public virtual global::java.util.Set keySet()
		{
			global::java.util.Properties properties = this.configuration.getProperties();
			return ((global::java.util.Hashtable)properties).keySet();
		}

		public virtual void save(global::cytanor.config.ConfigKey configKey, global::System.String value)
		{
			this.save(configKey.getKey(), value);
		}

		public virtual void setLicenseKey(global::System.String licenseKey)
		{
			// The new key lands in the edited values, not the configuration, and the license is
			// regenerated so that getLicense and isPlus reflect it at once.
			this.values.setProperty(global::cytanor.config.ConfigKey.LICENSEKEY.getKey(), licenseKey);
			this.license = this.generateLicenseInfo();
		}

		public virtual global::cytanor.config.Configuration getConfiguration()
		{
			return this.configuration;
		}

		public virtual bool isCurrentConfigurationSelected()
		{
			global::cytanor.config.Configuration current = global::cytanor.config.ConfigurationManager.getInstance().getCurrent();
			global::cytanor.config.Configuration configuration = this.getConfiguration();
			// Configurations are matched by scope and name rather than by identity.
			bool selected = current != null && current.getScope() == configuration.getScope() && global::java.lang.String.instancehelper_equals(current.getName(), configuration.getName());
			// For temporary scope, matching scope and name is not enough: two temporary
			// configurations with the same name only count as selected when current is this very
			// instance.
			if (configuration.getScope() == global::cytanor.config.Configuration.SCOPE_TEMP)
			{
				selected &= ((object)current == (object)configuration);
			}
			return selected;
		}

		/// <summary>
		/// Looks in values first whenever it contains the key, even if the edited value is empty,
		/// and otherwise in the configuration. A null result falls back to the key's default.
		/// </summary>
		private global::System.String readValue(global::cytanor.config.ConfigKey configKey, global::System.String key)
		{
			global::System.String text;
			if (this.values != null && ((global::java.util.Hashtable)this.values).containsKey(key))
			{
				text = this.values.getProperty(key);
			}
			else
			{
				text = this.configuration.get(key);
			}
			if (text == null)
			{
				if (configKey == null)
				{
					configKey = global::cytanor.config.ConfigKey.valueOf(key);
				}
				if (configKey != null)
				{
					return configKey.getDefault();
				}
			}
			else if (global::java.lang.String.instancehelper_equals("", text))
			{
				if (configKey == null)
				{
					configKey = global::cytanor.config.ConfigKey.valueOf(key);
				}
				if (configKey != null)
				{
					if (global::ikvm.@internal.ClassLiteral<global::java.lang.Number>.Value.isAssignableFrom(configKey.getType()) || global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value.isAssignableFrom(configKey.getType()))
					{
						return configKey.getDefault();
					}
				}
			}
			return text;
		}

		/// <summary>
		/// The parameter layout depends on the operation: Equals, GT and LT take a key and a
		/// literal, Not takes one sub-condition, and And and Or take any number of sub-conditions.
		/// Values are read through getValue, so edits and defaults apply.
		/// </summary>
		public virtual bool evalCondition(global::cytanor.config.structure.model.ConfigCondition condition)
		{
			global::System.Object[] value = condition.getParams();
			global::cytanor.config.structure.model.ConfigCondition.Operation op = condition.getOp();
			if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.Equals)
			{
				return global::java.lang.String.instancehelper_equals(this.getValue((global::System.String)value[0]), value[1]);
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.And)
			{
				// Starting at 1 makes an empty And true. The &= does not short-circuit, so every
				// sub-condition is evaluated even after one is false.
				int num = 1;
				global::System.Object[] array = value;
				int num2 = array.Length;
				int i = 0;
				while (i < num2)
				{
					global::System.Object o = array[i];
					num &= (this.evalCondition((global::cytanor.config.structure.model.ConfigCondition)o) ? 1 : 0);
					i++;
				}
				return num != 0;
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.Or)
			{
				// Starting at 0 makes an empty Or false; as with And, all sub-conditions are
				// evaluated.
				int num3 = 0;
				global::System.Object[] array2 = value;
				int num4 = array2.Length;
				int j = 0;
				while (j < num4)
				{
					global::System.Object o2 = array2[j];
					num3 |= (this.evalCondition((global::cytanor.config.structure.model.ConfigCondition)o2) ? 1 : 0);
					j++;
				}
				return num3 != 0;
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.Not)
			{
				return !this.evalCondition((global::cytanor.config.structure.model.ConfigCondition)value[0]);
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.GT)
			{
				global::System.String text = this.getValue((global::System.String)value[0]);
				// Empty text counts as zero. For example, a value of "" compared with GT against
				// "3" becomes 0 > 3, which is false.
				if (global::java.lang.String.instancehelper_length(text) == 0)
				{
					text = "0";
				}
				global::System.String text2 = (global::System.String)value[1];
				if (global::java.lang.String.instancehelper_length(text2) == 0)
				{
					text2 = "0";
				}
				try
				{
					// Any text that does not parse as a float makes both GT and LT return false,
					// not throw.
					return global::java.lang.Float.parseFloat(text) > global::java.lang.Float.parseFloat(text2);
				}
				catch (global::java.lang.NumberFormatException)
				{
					return false;
				}
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.LT)
			{
				global::System.String text3 = this.getValue((global::System.String)value[0]);
				if (global::java.lang.String.instancehelper_length(text3) == 0)
				{
					text3 = "0";
				}
				global::System.String text4 = (global::System.String)value[1];
				if (global::java.lang.String.instancehelper_length(text4) == 0)
				{
					text4 = "0";
				}
				try
				{
					return global::java.lang.Float.parseFloat(text3) < global::java.lang.Float.parseFloat(text4);
				}
				catch (global::java.lang.NumberFormatException)
				{
					return false;
				}
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.True)
			{
				return true;
			}
			else if (op == global::cytanor.config.structure.model.ConfigCondition.Operation.False)
			{
				return false;
			}
			else
			{
				// An operation not handled above is a hard error rather than a false result.
				global::System.String text5 = new global::java.lang.StringBuilder().append("Unknown operation: ").append(condition.getOp()).toString();
				throw new global::java.lang.IllegalStateException(text5);
			}
		}

		/// <summary>
		/// The first valid entry from the parser wins. If none is valid, the first entry is still
		/// returned so that its error details survive. An empty result yields a placeholder whose
		/// message says no key is present.
		/// </summary>
		protected internal virtual global::cytanor.config.LicenseInfo generateLicenseInfo()
		{
			global::java.util.List list = new global::cytanor.config.ConfigKeyParser().validate(this.getLicenseKey());
			global::java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.config.LicenseInfo licenseInfo = (global::cytanor.config.LicenseInfo)iterator.next();
				if (licenseInfo.isValid())
				{
					return licenseInfo;
				}
			}
			if (list.size() > 0)
			{
				return (global::cytanor.config.LicenseInfo)list.get(0);
			}
			return new global::cytanor.config.LicenseInfo(null, null, "No license key in the current configuration.", new global::java.util.HashMap());
		}

		/// <summary>
		/// Only actions with this key and Action.Enable count. If there are several, the last one
		/// decides. No matching action, or a null list, means enabled.
		/// </summary>
		public virtual bool isEnabled(global::System.String key, global::java.util.List conditions)
		{
			int num = 1;
			if (conditions != null)
			{
				global::java.util.Iterator iterator = conditions.iterator();
				while (iterator.hasNext())
				{
					global::System.Object obj = iterator.next();
					// Every list element is cast to ConfigConditionAction, so the list must
					// contain nothing else. Each matching action's condition is evaluated, even
					// though a later one overwrites the result.
					global::cytanor.config.structure.model.ConfigConditionAction configConditionAction = (global::cytanor.config.structure.model.ConfigConditionAction)obj;
					if (global::java.lang.String.instancehelper_equals(key, configConditionAction.getKey()))
					{
						if (configConditionAction.getAction() != global::cytanor.config.structure.model.ConfigConditionAction.Action.Enable)
						{
							continue;
						}
						num = (this.evalCondition(configConditionAction.getCondition()) ? 1 : 0);
					}
				}
			}
			return num != 0;
		}

		/// <summary>
		/// Same rule as isEnabled, for Action.Visible. The last matching action decides, and the
		/// default is visible.
		/// </summary>
		public virtual bool isVisible(global::System.String key, global::java.util.List conditions)
		{
			int num = 1;
			if (conditions != null)
			{
				global::java.util.Iterator iterator = conditions.iterator();
				while (iterator.hasNext())
				{
					global::System.Object obj = iterator.next();
					// Every element has to be a ConfigConditionAction here as well; actions for
					// other keys or other action types are skipped.
					global::cytanor.config.structure.model.ConfigConditionAction configConditionAction = (global::cytanor.config.structure.model.ConfigConditionAction)obj;
					if (global::java.lang.String.instancehelper_equals(key, configConditionAction.getKey()))
					{
						if (configConditionAction.getAction() != global::cytanor.config.structure.model.ConfigConditionAction.Action.Visible)
						{
							continue;
						}
						num = (this.evalCondition(configConditionAction.getCondition()) ? 1 : 0);
					}
				}
			}
			return num != 0;
		}

		public virtual global::System.Object getChangedValue(global::cytanor.config.ConfigKey key, global::java.lang.Class clazz)
		{
			return this.getChangedValue(key.getKey(), clazz);
		}

		public virtual bool isPlus()
		{
			// Requires a valid license whose "crplus" attribute parses as true.
			// Boolean.parseBoolean gives false for a missing attribute or any text other than
			// "true" in any case.
			return this.license.isValid() && global::java.lang.Boolean.parseBoolean((global::System.String)this.license.getAttributes().get("crplus"));
		}
	}
}
