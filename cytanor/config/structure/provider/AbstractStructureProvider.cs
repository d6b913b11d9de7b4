/*
 * Builds localized configuration property descriptors for subclasses that describe groups,
 * categories and properties. Most add*To helpers funnel into one private addProperty. It resolves
 * label, tooltip and placeholder texts from a resource bundle, picks a property class from
 * whichever optional argument is non-null, and appends the result to the caller's collection. The
 * file, directory and slider helpers build their objects directly and get their texts through
 * translate instead. Every bundle read goes through getBundleString, which first reports the
 * lookup to an optional static hook method. A static designer flag, read by isDesigner, is held in
 * a nested config value whose conversion keeps true once a marker string has been seen.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.extensions;
using cytanor.classloader;
using cytanor.config;
using cytanor.config.structure.model;
using cytanor.lib.list;
using cytanor.logging;
using java.lang;
using java.lang.reflect;
using java.net;
using java.text;
using java.util;
using Boolean = java.lang.Boolean;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;

namespace cytanor.config.structure.provider
{
    /// <summary>
    /// Base for structure providers: subclasses implement the abstract tree-building members and
    /// call the protected helpers to append properties, while the virtual members return empty or
    /// neutral defaults so a subclass overrides only what it needs.
    /// </summary>
    [SourceFile("AbstractStructureProvider.java")]
    public abstract class AbstractStructureProvider : Object, ConfigStructureProvider
    {
        /// <summary>
        /// Shared designer flag, created in the static constructor for ConfigKey.APPLICATION and
        /// read by isDesigner; its convert only ever produces Boolean values.
        /// </summary>
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static ConfigValue designerMode;

        protected internal const String CATEGORY_GROUP_SYSTEM = "categorygroup.system";

        protected internal const String CATEGORY_GROUP_SECURITY = "categorygroup.security";

        protected internal const String CATEGORY_GROUP_COMPONENTS = "categorygroup.components";

        /// <summary>
        /// Base name of the resource bundle used for every label, tooltip, placeholder and
        /// translate lookup; fixed at construction, with a package-derived default when none is
        /// given.
        /// </summary>
        private readonly String bundleName;

        /// <summary>
        /// Optional static hook invoked reflectively before each bundle lookup with the provider,
        /// the bundle and the key; while it is null, lookups go straight to the bundle.
        /// </summary>
        private static Method resourceLookupListener;

        /// <summary>
        /// Caller identity passed to Method.invoke for the lookup hook; created on first use by
        /// getCallerId.
        /// </summary>
        private static global::ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Subclass hook that fills the set with groups for the given settings.
        /// </summary>
        [HideFromJava]
        public abstract void addGroupsTo(Set set, bool b, ConfigStructureSettings configStructureSettings);

        /// <summary>
        /// Subclass hook that fills the set with the categories under the given key.
        /// </summary>
        [HideFromJava]
        public abstract void addCategoriesTo(Set set, String key, bool b, ConfigStructureSettings configStructureSettings);

        /// <summary>
        /// Subclass hook returning the icon location for a category key.
        /// </summary>
        [HideFromJava]
        public abstract URL getCategoryIcon(String key);

        /// <summary>
        /// Subclass hook that fills the set with property groups under the given key.
        /// </summary>
        [HideFromJava]
        public abstract void addPropertyGroupsTo(Set set, String key, bool b, ConfigStructureSettings configStructureSettings);

        /// <summary>
        /// Subclass hook that fills the set with the properties under the given key; the protected
        /// add*To helpers are the usual way to build them.
        /// </summary>
        [HideFromJava]
        public abstract void addPropertiesTo(Set set, String key, bool b, ConfigStructureSettings configStructureSettings);

        /// <summary>
        /// Subclass hook that appends validation errors to messages and non-fatal findings to
        /// warnings.
        /// </summary>
        [HideFromJava]
        public abstract void validate(String key, ArrayList messages, ArrayList warnings, ConfigStructureSettings configStructureSettings);

        /// <summary>
        /// Shortcut for a ConfigKey: uses the key string as property key and the value stored in
        /// settings, leaving table, tree, placeholder and tooltip unset, so the builder looks texts
        /// up in the bundle.
        /// </summary>
        private void addProperty(Collection collection, ConfigKey configKey, String str, ConfigStructureSettings configStructureSettings, List list, List list2)
        {
            addProperty(collection, configKey.getKey(), configStructureSettings.getValue(configKey), str, configStructureSettings, list, list2, null, null, null, null, null);
        }

        /// <summary>
        /// Central builder. It reads the bundle for the settings' locale and resolves texts. It
        /// then picks the property class from the first non-null of unit list, select options,
        /// table rows and tree root; with none of these, the type decides: 'Boolean' gets a
        /// BooleanConfigProperty and anything else a plain ConfigProperty. Column templates, sizes
        /// and actions matter only in the table case.
        /// </summary>
        private void addProperty(Collection collection, String str, Object obj, String str2, ConfigStructureSettings configStructureSettings, List list, List list2, List list3, ConfigProperty[] configPropertyArr, int[] iArr, ConfigAction[] configActionArr, String str3, TreeConfigPropertyNode treeConfigPropertyNode, String str4)
        {
            // Sequence value of 100 per entry already in the collection, so with two entries
            // present the new property gets 200; the file, directory and slider helpers use the
            // same spacing.
            int size = collection.size() * 100;
            // Loaded on every call for the settings' locale, with the provider itself passed
            // alongside the bundle name.
            ResourceBundle bundle = LoaderUtils.getBundle(this.bundleName, configStructureSettings.getLocale(), this);
            String label;
            try {
                // Hidden properties get a null label and skip the label lookup; for other types a
                // missing key throws and is caught below.
                label = str2 is "Hidden" ? null : this.getBundleString(bundle, str);
            }
            catch (MissingResourceException) {
                // A missing label falls back to the key wrapped in dollar signs, e.g. key
                // 'mail.host' becomes '$mail.host$'.
                label = (new StringBuilder()).append("$").append(str).append("$").toString();
            }
            // An explicit tooltip wins; otherwise '<key>.tooltip' is tried, and a missing entry
            // leaves the tooltip null, unlike the translate-based helpers, which yield
            // '$key.tooltip$'.
            if (str4 == null) {
                try {
                    str4 = this.getBundleString(bundle, (new StringBuilder()).append(str).append(".tooltip").toString());
                }
                catch (MissingResourceException) {
                    str4 = null;
                }
            }
            // Same for the placeholder, using '<key>.placeholder'; an empty string counts as
            // given, so the "" from addBooleanTo skips this lookup, and a missing entry leaves it
            // null.
            if (str3 == null) {
                try {
                    str3 = this.getBundleString(bundle, (new StringBuilder()).append(str).append(".placeholder").toString());
                }
                catch (MissingResourceException) {
                }
            }
            ConfigProperty configProperty;
            // The branch order sets precedence: when several optional inputs are non-null, units
            // beat select options, which beat table rows, which beat a tree root.
            if (list != null)
            {
                configProperty = new UnitConfigProperty(size, str, str2, label, obj, str4, list, str3);
            }
            else
            {
                if (list2 != null)
                {
                    configProperty = new SelectConfigProperty(size, str, str2, label, obj, str4, list2);
                }
                else
                {
                    if (list3 != null)
                    {
                        // Table properties carry no value; rows, column templates, sizes, actions
                        // and the placeholder slot, which one addTableTo overload fills with an
                        // actions label, all go to the table.
                        configProperty = new TableConfigProperty(size, str, str2, label, str4, list3, configPropertyArr, iArr, configActionArr, str3);
                    }
                    else
                    {
                        if (treeConfigPropertyNode != null)
                        {
                            configProperty = new TreeConfigProperty(size, str, str2, label, str4, treeConfigPropertyNode);
                        }
                        else if ("Boolean".Equals(str2))
                        {
                            // A non-null placeholder, such as the "" from addBooleanTo, moves the
                            // label into the constructor's other text slot and passes null in the
                            // usual label slot; without one the label goes first and the other
                            // slot is null. The placeholder text itself is not passed on.
                            configProperty = str3 is null
                                                 ? new BooleanConfigProperty(size, str, str2, label, null, str4,
                                                                          obj)
                                                 : new BooleanConfigProperty(size, str, str2, null, label, str4,
                                                                          obj);
                        }
                        else
                        {
                            configProperty = new ConfigProperty(size, str, str2, label, obj, str4, str3);
                        }
                    }
                }
            }
            // Added last, so the size-based value above counts only the earlier entries.
            collection.add(configProperty);
        }

        /// <summary>
        /// Form without column sizes or explicit tooltip; both reach the main builder as null, so
        /// the tooltip comes from the bundle.
        /// </summary>
        private void addProperty(Collection collection, String str, Object obj, String str2, ConfigStructureSettings configStructureSettings, List list, List list2, List list3,
            ConfigProperty[] configPropertyArr, ConfigAction[] configActionArr, String str3, TreeConfigPropertyNode treeConfigPropertyNode)
        {
            this.addProperty(collection, str, obj, str2, configStructureSettings, list, list2, list3, configPropertyArr, null,
                   configActionArr, str3, treeConfigPropertyNode, null);
        }

        [Throws(new[] { "java.util.MissingResourceException" })]
        [LineNumberTable(new byte[] { 159, 108, 66, 136, 191, 23, 3, 98, 172 })]
        private String getBundleString(ResourceBundle rb, String str)
        {
            // Reports the lookup before it happens; any exception from the hook is logged and
            // ignored, so the lookup still proceeds.
            if (resourceLookupListener != null)
            {
                try
                {
                    resourceLookupListener.invoke(null, new Object[]{this, rb, str}, getCallerId());
                }
                catch (Exception ex)
                {
                    LogManager.getConfigLogger().error(ex);
                }
            }
            // Throws MissingResourceException for an absent key; every caller catches it to apply
            // its own fallback.
            return rb.getString(str);
        }

        /// <summary>
        /// Takes the locale from the settings; the Locale overload does the formatting and applies
        /// the fallbacks.
        /// </summary>
        public virtual String translate(ConfigStructureSettings settings, String key, params Object[] @params)
        {
            return translate(settings.getLocale(), key, @params);
        }

        /// <summary>
        /// Adds no conditions by default; getConditions is built on this hook, so overriding it
        /// changes that result too.
        /// </summary>
        public virtual void addConditionsTo(List actions, String categoryKey, bool advanced, ConfigStructureSettings settings)
        {
        }

        /// <summary>
        /// Uses the value currently stored for the key in settings.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 27, 66, 121
        })]
        protected internal virtual void addFileTo(Collection configProperties, String configKey, ConfigStructureSettings settings, String defaultPath, String basePath, String[] filter)
        {
            addFileTo(configProperties, configKey, settings, defaultPath, basePath, filter, settings.getValue(configKey));
        }

        /// <summary>
        /// Builds a file entry, with the directory flag false. Label and tooltip go through
        /// translate, so missing texts render as '$key$' and '$key.tooltip$' rather than null. The
        /// empty argument arrays mean no MessageFormat arguments.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 24, 130, 127, 55
        })]
        protected internal virtual void addFileTo(Collection configProperties, String configKey, ConfigStructureSettings settings, String defaultPath, String basePath, String[] filter, String value)
        {
            configProperties.add(new FileConfigProperty(configProperties.size() * 100, configKey, false, translate(settings,
                                                     configKey, new Object[]
                                                                {

                                                                }), value, translate(settings, (new StringBuilder()).append(configKey).append(".tooltip").toString(),
                                                                                     new Object[]
                                                                                     {

                                                                                     }), null, filter, defaultPath, basePath));
        }

        /// <summary>
        /// Table with caller-provided column sizes and actions; value, units, options, placeholder
        /// and tooltip reach the builder as null.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 5, 162, 124
        })]
        protected internal virtual void addTableTo(Collection configProperties, String key, String type, ConfigStructureSettings settings, List rows, ConfigAction[] actions, int[] columnSizes, params ConfigProperty[] columns)
        {
            this.addProperty(configProperties, key, null, type, settings, null, null, rows, columns, columnSizes,
                   actions, null, null, null);
        }

        /// <summary>
        /// String-key property with an explicit value and placeholder; the placeholder fills the
        /// slot the builder would otherwise look up as '&lt;key&gt;.placeholder'.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 61, 130, 120
        })]
        protected internal virtual void addTo(Collection configProperties, String key, String type, String value, ConfigStructureSettings settings, String placeholder)
        {
            this.addProperty(configProperties, key, value, type, settings, null, null, null, null, null, placeholder, null);
        }

        /// <summary>
        /// Unit property whose type comes from the key's value class, e.g. an Integer key becomes
        /// 'FixNumber'; the tooltip is looked up in the bundle.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 52, 162, 105, 127, 5
        })]
        protected internal virtual void addUnitTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, List units, String placeholder)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey.getKey(), settings.getValue(configKey), text, settings, units, null, null, null, null, null, placeholder, null, null);
        }

        /// <summary>
        /// Maps the key's Java value class to a type name: String to SimpleText, Integer and Long
        /// to FixNumber, Double to FloatNumber, Boolean to Boolean. Any other class passes through
        /// as its full class name, which the builder then treats as a plain ConfigProperty unless
        /// another input selects a class.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 96, 98, 109, 191, 160, 91, 135, 135, 135,
            135, 135
        })]
        protected internal virtual String getDefaultType(ConfigKey key)
        {
            String name = key.getType().getName();
            switch (name)
            {
                case "java.lang.String":
                    return "SimpleText";
                case "java.lang.Integer":
                    return "FixNumber";
                case "java.lang.Long":
                    return "FixNumber";
                case "java.lang.Double":
                    return "FloatNumber";
                case "java.lang.Boolean":
                    return "Boolean";
                default:
                    return name;
            }
        }

        /// <summary>
        /// Formats the bundle text with MessageFormat, e.g. pattern 'Hello {0}' with argument
        /// 'world' gives 'Hello world'. A missing key and a pattern that MessageFormat rejects both
        /// produce the '$key$' fallback.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 100, 98, 143, 127, 18, 99
        })]
        public virtual String translate(Locale locale, String key, params Object[] @params)
        {
            try
            {
                return MessageFormat.format(this.getBundleString(LoaderUtils.getBundle(this.bundleName, locale, this), key), @params);
            }
            catch (MissingResourceException ex)
            {
                return (new StringBuilder()).append("$").append(key).append("$").toString();
            }
            catch (IllegalArgumentException ex2)
            {
            }
            // Reached when MessageFormat throws IllegalArgumentException; same fallback as a
            // missing key.
            return (new StringBuilder()).append("$").append(key).append("$").toString();
        }

        /// <summary>
        /// A null bundle name is derived from the runtime class's package: class 'a.b.MyProvider'
        /// gives 'a.b.i18n.ConfigStructure'. With no dot in the name, LastIndexOf returns -1, the
        /// prefix is empty and the result is just 'i18n.ConfigStructure'.
        /// </summary>
        protected internal AbstractStructureProvider(String bundleName)
        {
            if (bundleName == null)
            {
                bundleName = this.getClass().getName();
                bundleName = (new StringBuilder()).append(bundleName.Substring(0, bundleName.LastIndexOf('.') + 1)).append("i18n.ConfigStructure").toString();
            }
            this.bundleName = bundleName;
        }

        /// <summary>
        /// Uses the package-derived default bundle name.
        /// </summary>
        [LineNumberTable(125)]
        protected internal AbstractStructureProvider()
            : this(null)
        {
        }

        /// <summary>
        /// Reads the shared designer flag and unboxes it; convert always produces a Boolean, so the
        /// cast holds for converted values.
        /// </summary>
        [LineNumberTable(90)]
        public static bool isDesigner()
        {
            return ((Boolean)designerMode.get()).booleanValue();
        }

        /// <summary>
        /// No-op by default; subclasses that offer actions override it and may append messages.
        /// </summary>
        [LineNumberTable(107)]
        public virtual void action(String actionKey, ArrayList messages, ConfigStructureSettings settings)
        {
        }

        /// <summary>
        /// Default reports nothing saved for any key.
        /// </summary>
        [LineNumberTable(114)]
        public virtual ConfigStructure.SaveState save(String key, String value, ConfigStructureSettings settings)
        {
            return ConfigStructure.SaveState.NONE;
        }

        /// <summary>
        /// Default offers no dynamic select values and returns null, not an empty list.
        /// </summary>
        [LineNumberTable(123)]
        public virtual List getSelectValues(String key, String filter, ConfigStructureSettings settings)
        {
            return null;
        }

        [LineNumberTable(new byte[]
        {
            159, 87, 162, 137, 104, 191, 21, 3, 98, 140,
            127, 29
        })]
        protected internal virtual void addBitMaskTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, int bitMask)
        {
            String value = settings.getValue(configKey);
            try
            {
                int num = Integer.parseInt(value);
                value = (new StringBuilder()).append("").append((num & bitMask) > 0).toString();
            }
            catch (NumberFormatException ex)
            {
                LogManager.getConfigLogger().error(ex);
            }
            this.addProperty(configProperties, (new StringBuilder()).append(configKey.getKey()).append(".").append(bitMask).toString(), value, "Boolean", settings, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Inverse of addBitMaskTo: 'true' when the masked bits are all clear. Example: value '5'
        /// with mask 2 gives 5 &amp; 2 = 0, so 'true'; with mask 1 it gives 1, so 'false'. Parse
        /// failures are logged and the raw value is kept.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 82, 130, 137, 104, 191, 29, 3, 98, 140,
            127, 29
        })]
        protected internal virtual void addFlippedBitMaskTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, int bitMask)
        {
            String value = settings.getValue(configKey);
            try
            {
                Integer num = Integer.valueOf(value);
                value = (new StringBuilder()).append("").append((num.intValue() & bitMask) == 0).toString();
            }
            catch (NumberFormatException ex)
            {
                LogManager.getConfigLogger().error(ex);
            }
            this.addProperty(configProperties, (new StringBuilder()).append(configKey.getKey()).append(".").append(bitMask).toString(), value, "Boolean", settings, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Type from getDefaultType, value from settings and an explicit placeholder; the tooltip
        /// is looked up in the bundle.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 77, 98, 105, 127, 2
        })]
        protected internal virtual void addTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, String placeholder)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey.getKey(), settings.getValue(configKey), text, settings, null, null, null, null, null, placeholder, null);
        }

        /// <summary>
        /// Explicit type with no placeholder override; both texts come from the bundle.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 74, 130, 112
        })]
        protected internal virtual void addTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings)
        {
            this.addProperty(configProperties, configKey, type, settings, null, null);
        }

        /// <summary>
        /// Explicit type and placeholder with the stored value; the tooltip is looked up.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 71, 162, 127, 4
        })]
        protected internal virtual void addTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings, String placeholder)
        {
            this.addProperty(configProperties, configKey.getKey(), settings.getValue(configKey), type, settings, null, null, null, null, null, placeholder, null);
        }

        /// <summary>
        /// The value is passed in rather than read from settings, under the fixed 'Password' type,
        /// which the builder turns into a plain ConfigProperty.
        /// </summary>
        protected internal virtual void addPasswordTo(Collection configProperties, ConfigKey configKey, String value, ConfigStructureSettings settings)
        {
            this.addProperty(configProperties, configKey.getKey(), value, "Password", settings, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Slider with a caller-supplied tooltip; the label goes through translate, so a missing
        /// label shows '$key$'. Converting the bool to an int and back leaves the flag unchanged.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 29, 162, 119
        })]
        protected internal virtual void addSliderTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, SliderConfigProperty.SliderBound lowerBound, SliderConfigProperty.SliderBound upperBound, bool showValue, String tooltip)
        {
            int num = showValue ? 1 : 0;
            configProperties.add(new SliderConfigProperty(configProperties.size() * 100, configKey.getKey(), translate(settings, configKey.getKey(), new Object[0]),
                                                           settings.getValue(configKey), tooltip, lowerBound, upperBound, num != 0));
        }

        /// <summary>
        /// Delegates with a null value and a null placeholder.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 68, 130, 112
        })]
        protected internal virtual void addTo(Collection configProperties, String key, String type, ConfigStructureSettings settings)
        {
            this.addTo(configProperties, key, type, null, settings, null);
        }

        /// <summary>
        /// The value reaches the builder unchanged; placeholder and tooltip come from the bundle.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 64, 66, 119
        })]
        protected internal virtual void addTo(Collection configProperties, String key, String type, String value, ConfigStructureSettings settings)
        {
            this.addProperty(configProperties, key, value, type, settings, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Simplest form: default type and the value stored in settings.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 90, 130, 105, 111
        })]
        protected internal virtual void addTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey, text, settings, null, null);
        }

        /// <summary>
        /// Same as the tooltip overload, but translates '&lt;key&gt;.tooltip', which gives
        /// '$key.tooltip$' when the entry is absent.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 244, 97, 68, 127, 72
        })]
        protected internal virtual void addSliderTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, SliderConfigProperty.SliderBound lowerBound, SliderConfigProperty.SliderBound upperBound, bool showValue)
        {
            int num = showValue ? 1 : 0;
            configProperties.add(new SliderConfigProperty(configProperties.size() * 100, configKey.getKey(), translate(settings, configKey.getKey(), new Object[0]),
                                                           settings.getValue(configKey), translate(settings, (new StringBuilder()).append(configKey.getKey()).append(".tooltip").toString(),
                                                                                                   new Object[]
                                                                                                   {

                                                                                                   }), lowerBound, upperBound, num != 0));
        }

        /// <summary>
        /// Like the overload above, but takes an explicit value instead of the one stored in
        /// settings.
        /// </summary>
        protected internal virtual void addSliderTo(Collection configProperties, ConfigKey configKey, String value, ConfigStructureSettings settings, SliderConfigProperty.SliderBound lowerBound, SliderConfigProperty.SliderBound upperBound, bool showValue)
        {
            int num = showValue ? 1 : 0;
            configProperties.add(new SliderConfigProperty(configProperties.size() * 100, configKey.getKey(), translate(settings, configKey.getKey(), new Object[0]),
                                                           value, translate(settings, (new StringBuilder()).append(configKey.getKey()).append(".tooltip").toString(), new Object[0]),
                                                           lowerBound, upperBound, num != 0));
        }

        /// <summary>
        /// Unit property without a placeholder override.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 55, 130, 111
        })]
        protected internal virtual void addUnitTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, List units)
        {
            this.addUnitTo(configProperties, configKey, settings, units, null);
        }

        /// <summary>
        /// String-key unit property with an explicit value and type; texts come from the bundle.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 48, 130, 120
        })]
        protected internal virtual void addUnitTo(Collection configProperties, String key, String value, String type, ConfigStructureSettings settings, List units)
        {
            this.addProperty(configProperties, key, value, type, settings, units, null, null, null, null, null, null);
        }

        /// <summary>
        /// As above, with an explicit placeholder.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 44, 98, 121
        })]
        protected internal virtual void addUnitTo(Collection configProperties, String key, String value, String type, ConfigStructureSettings settings, List units, String placeholder)
        {
            this.addProperty(configProperties, key, value, type, settings, units, null, null, null, null, placeholder, null);
        }

        /// <summary>
        /// Select property with an explicit value; the type comes from the key's value class.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 41, 130, 105, 124
        })]
        protected internal virtual void addSelectTo(Collection configProperties, ConfigKey configKey, String value, ConfigStructureSettings settings, List options)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey.getKey(), value, text, settings, null, options, null, null, null, null, null);
        }

        /// <summary>
        /// String-key select property with an explicit value and type.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 37, 98, 120
        })]
        protected internal virtual void addSelectTo(Collection configProperties, String key, String value, String type, ConfigStructureSettings settings, List options)
        {
            this.addProperty(configProperties, key, value, type, settings, null, options, null, null, null, null, null);
        }

        /// <summary>
        /// Select property using the stored value and default type.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 34, 98, 105, 112
        })]
        protected internal virtual void addSelectTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, List options)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey, text, settings, null, options);
        }

        /// <summary>
        /// Forwards the key string; the string overload then reads the value from settings.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 31, 162, 119
        })]
        protected internal virtual void addFileTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, String defaultPath, String basePath, String[] filter)
        {
            this.addFileTo(configProperties, configKey.getKey(), settings, defaultPath, basePath, filter);
        }

        /// <summary>
        /// Directory variant: the flag is true and no file filter is passed. The value is explicit,
        /// and the texts go through translate.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 21, 162, 127, 54
        })]
        protected internal virtual void addDirectoryTo(Collection configProperties, String configKey, ConfigStructureSettings settings, String defaultPath, String basePath, String value)
        {
            configProperties.add(new FileConfigProperty(configProperties.size() * 100, configKey, true, translate(settings, configKey,
                                                     new Object[]
                                                     {

                                                     }), value, translate(settings, (new StringBuilder()).append(configKey).append(".tooltip").toString(), new Object[]
                                                                                                                                                            {

                                                                                                                                                            }), null,
                                                     null, defaultPath, basePath));
        }

        /// <summary>
        /// No actions and no sizes: null is cast to int[] so the overload taking explicit sizes is
        /// chosen, which passes null sizes through instead of computing even widths.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 17, 98, 126
        })]
        protected internal virtual void addTableTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings, List rows, params ConfigProperty[] columns)
        {
            this.addTableTo(configProperties, configKey.getKey(), type, settings, rows, null, (int[])null, columns);
        }

        /// <summary>
        /// Explicit column sizes without actions.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 13, 66, 122
        })]
        protected internal virtual void addTableTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings, List rows, int[] columnSizes, params ConfigProperty[] columns)
        {
            this.addTableTo(configProperties, configKey.getKey(), type, settings, rows, null, columnSizes, columns);
        }

        /// <summary>
        /// Splits the width evenly with integer division: three columns get 33 each, a total of 99,
        /// and seven get 14 each. With zero columns the array is empty and no division runs.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 10, 162, 106, 104, 49, 167, 123
        })]
        protected internal virtual void addTableTo(Collection configProperties, String key, String type, ConfigStructureSettings settings, List rows, ConfigAction[] actions, params ConfigProperty[] columns)
        {
            int[] array = new int[columns.Length];
            int i = 0;
            while (i < array.Length)
            {
                array[i] = 100 / array.Length;
                i++;
            }
            this.addProperty(configProperties, key, null, type, settings, null, null, rows, columns, array, actions,
                   null, null, null);
        }

        /// <summary>
        /// configActionsLabel lands in the builder's placeholder slot, which the table constructor
        /// receives as its last argument; column sizes stay null.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 1, 162, 122
        })]
        protected internal virtual void addTableTo(Collection configProperties, String key, String type, ConfigStructureSettings settings, List rows, ConfigAction[] actions, String configActionsLabel, params ConfigProperty[] columns)
        {
            this.addProperty(configProperties, key, null, type, settings, null, null, rows, columns, actions,
                   configActionsLabel, null);
        }

        /// <summary>
        /// Tree property with no value; the non-null root selects TreeConfigProperty.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 253, 66, 124
        })]
        protected internal virtual void addTreeTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings, TreeConfigPropertyNode root)
        {
            this.addProperty(configProperties, configKey.getKey(), null, type, settings, null, null, null, null, null,
                   null, root);
        }

        /// <summary>
        /// Passes any object as the value; with no list inputs, the type picks the class, so
        /// 'Boolean' would still yield a BooleanConfigProperty.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 250, 98, 124
        })]
        protected internal virtual void addListTo(Collection configProperties, ConfigKey configKey, String type, ConfigStructureSettings settings, Object value)
        {
            this.addProperty(configProperties, configKey.getKey(), value, type, settings, null, null, null, null, null,
                   null, null);
        }

        /// <summary>
        /// The empty string fills the placeholder slot, which skips the '&lt;key&gt;.placeholder'
        /// lookup and selects the BooleanConfigProperty form that puts the label in its second text
        /// slot.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 248, 162, 127, 11
        })]
        protected internal virtual void addBooleanTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings)
        {
            this.addProperty(configProperties, configKey.getKey(), settings.getValue(configKey), "Boolean", settings, null, null, null, null, null, null,
                   "", null, null);
        }

        /// <summary>
        /// Explicit placeholder and tooltip; a null tooltip still falls back to the bundle lookup.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 225, 130, 105, 127, 5
        })]
        protected internal virtual void addTo(Collection configProperties, ConfigKey configKey, ConfigStructureSettings settings, String placeholder, String tooltip)
        {
            String text = getDefaultType(configKey);
            this.addProperty(configProperties, configKey.getKey(), settings.getValue(configKey), text, settings, null, null, null, null, null, null,
                   placeholder, null, tooltip);
        }

        /// <summary>
        /// Collects conditions through addConditionsTo with the advanced flag set to true; the list
        /// is empty unless a subclass overrides that hook.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 206, 162, 103, 107
        })]
        protected internal virtual List getConditions(String categoryKey, ConfigStructureSettings settings)
        {
            ArrayList arrayList = new ArrayList();
            this.addConditionsTo(arrayList, categoryKey, true, settings);
            return arrayList;
        }

        /// <summary>
        /// Default: an empty pair list, so no category vetoes.
        /// </summary>
        [LineNumberTable(781)]
        public virtual PairList getCategoryVetoes(bool advanced, ConfigStructureSettings settings)
        {
            return new PairList();
        }

        /// <summary>
        /// Returns null by default.
        /// </summary>
        [LineNumberTable(790)]
        public virtual String getApplicationKey
            ()
        {
            return null;
        }

        /// <summary>
        /// Creates the shared designer flag once, before any static member of the type is used.
        /// </summary>
        [LineNumberTable(44)]
        static AbstractStructureProvider()
        {
            designerMode = new DesignerConfigValue(ConfigKey.APPLICATION);
        }

        /// <summary>
        /// Creates one caller identity on first call and reuses it for every hook invocation.
        /// </summary>
        internal static global::ikvm.@internal.CallerID
            getCallerId
            ()
        {
            if (callerId == null) callerId = new CallerIdImpl();
            return callerId;
        }

        /// <summary>
        /// Config value that converts stored strings into the designer flag.
        /// </summary>
        [SpecialName]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        [EnclosingMethod(null, null, null)]
        internal sealed class DesignerConfigValue
            : ConfigValue
        {
            [LineNumberTable(44)]
            internal DesignerConfigValue(ConfigKey ck)
                : base(ck)
            {
            }

            [LineNumberTable(new byte[]
            {
                159, 131, 162, 109, 108, 141
            })]
            [Throws(new[]
            {
                "java.lang.IllegalArgumentException"
            })]
            protected internal override Object convert(String value)
            {
                // Matching the fixed marker string yields true. Any other string returns the
                // existing value unchanged, so once true it stays true through later conversions;
                // with no value yet, the result is false.
                bool flag = value.equals("solrivik Designer");
                if (!flag && this.get() != null)
                {
                    return (Boolean)this.get();
                }
                return Boolean.valueOf(flag);
            }
        }

        /// <summary>
        /// Empty caller identity handed to the reflective hook call.
        /// </summary>
        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
