/*
 * Defines a fixed set of viewer defaults as shared objects. Three SettingKey instances name the
 * settings (view mode, zoom and drilldown), and ten DefaultSetting instances name the allowed
 * values, each bound to one of those keys. The static constructor builds the keys first and then
 * the values that point at them. The public static properties hand out those same instances every
 * time. Both constructors are internal, so outside the assembly these prebuilt objects are the
 * only ones available, and they can be compared by reference.
 */
namespace cytanor.viewer.props {
    using System;
    using IKVM.Attributes;
    using IKVM.Runtime;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class DefaultSetting : global::java.lang.Object
    {
        /// <summary>
        /// Returns the value's own label given at construction, such as "Single Page" or "100%".
        /// SettingRegistry puts it in its mismatch error message.
        /// </summary>
        [LineNumberTable(122)]
        public virtual string getName()
        {
            return name;
        }


        /// <summary>
        /// Shared by the four page-layout values. DEFAULT_VIEW_MODE returns this same instance.
        /// </summary>
        internal static DefaultSetting.SettingKey ViewModeKey;

        /// <summary>
        /// Shared by four zoom values: three fitting modes plus "100%".
        /// </summary>
        internal static DefaultSetting.SettingKey ZoomKey;

        /// <summary>
        /// Key for the two-valued drilldown switch. Its values carry the lowercase labels "enabled"
        /// and "disabled".
        /// </summary>
        internal static DefaultSetting.SettingKey DrilldownEnabledKey;

        /// <summary>
        /// Each value field below is assigned once in the static constructor and read through its
        /// matching VALUE_ property.
        /// </summary>
        internal static DefaultSetting SinglePageValue;

        internal static DefaultSetting DoublePageValue;

        internal static DefaultSetting SinglePageContinuousValue;

        internal static DefaultSetting DoublePageContinuousValue;

        /// <summary>
        /// All zoom values hold ZoomKey, so a registry accepts them for the zoom slot only.
        /// </summary>
        internal static DefaultSetting PageWidthValue;

        internal static DefaultSetting PageHeightValue;

        internal static DefaultSetting WholePageValue;

        internal static DefaultSetting Zoom100PercentValue;

        /// <summary>
        /// This pair shares DrilldownEnabledKey and is rejected for either of the other keys.
        /// </summary>
        internal static DefaultSetting DrilldownEnabledValue;

        internal static DefaultSetting DrilldownDisabledValue;

        /// <summary>
        /// The one key this value belongs to. It is final and set only by the constructor, so a
        /// value never moves to another key.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private DefaultSetting.SettingKey key;

        /// <summary>
        /// Label of the value itself, not of its key; the key keeps its own name.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private string name;

        /// <summary>
        /// Has an empty body. A call does nothing beyond running the static constructor first if it
        /// has not yet run.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Stores both arguments without checking them, so a null name or key is kept as given.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 117, 130, 105, 104, 104})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DefaultSetting(string name, DefaultSetting.SettingKey key)
        {
            this.name = name;
            this.key = key;
        }

        /// <summary>
        /// Returns the owning key. SettingRegistry.SetSetting compares it by reference with the key
        /// it receives.
        /// </summary>
        [LineNumberTable(113)]
        public virtual DefaultSetting.SettingKey getKey()
        {
            return key;
        }

        /// <summary>
        /// Order matters here. The keys must exist before the values are built, because each value
        /// constructor copies its key field; creating a value first would capture a null key.
        /// </summary>
        [LineNumberTable(new byte[] {159, 138, 130, 240, 70, 240, 70, 240, 70, 245, 70, 245, 70, 245, 70, 245, 71, 
            245, 70, 245, 70, 245, 70, 245, 70, 245, 70})]
        static DefaultSetting()
        {
            ViewModeKey = new DefaultSetting.SettingKey("View Mode");
            ZoomKey = new DefaultSetting.SettingKey("Zoom");
            DrilldownEnabledKey = new DefaultSetting.SettingKey("Drilldown Enabled");
            // The four page-layout values, all pointing at ViewModeKey.
            SinglePageValue = new DefaultSetting("Single Page", ViewModeKey);
            DoublePageValue = new DefaultSetting("Double Page", ViewModeKey);
            SinglePageContinuousValue = new DefaultSetting("Single Page Continuous", ViewModeKey);
            DoublePageContinuousValue = new DefaultSetting("Double Page Continuous", ViewModeKey);
            // "100%" is only a label; no numeric zoom factor is stored with it.
            PageWidthValue = new DefaultSetting("Page Width", ZoomKey);
            PageHeightValue = new DefaultSetting("Page Height", ZoomKey);
            WholePageValue = new DefaultSetting("Whole Page", ZoomKey);
            Zoom100PercentValue = new DefaultSetting("100%", ZoomKey);
            DrilldownEnabledValue = new DefaultSetting("enabled", DrilldownEnabledKey);
            DrilldownDisabledValue = new DefaultSetting("disabled", DrilldownEnabledKey);
        }

        /// <summary>
        /// Key properties return the shared instances built in the static constructor. Repeated
        /// calls give the identical object, so == comparisons hold.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting.SettingKey DEFAULT_VIEW_MODE
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return ViewModeKey;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting.SettingKey DEFAULT_ZOOM
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return ZoomKey;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting.SettingKey DEFAULT_DRILLDOWN_ENABLED
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return DrilldownEnabledKey;
            }
        }

        /// <summary>
        /// Pass each value to SettingRegistry.SetSetting together with the key that its getKey()
        /// returns. For example, VALUE_VIEW_MODE_SINGLE_PAGE goes with DEFAULT_VIEW_MODE.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_VIEW_MODE_SINGLE_PAGE
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return SinglePageValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_VIEW_MODE_DOUBLE_PAGE
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return DoublePageValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_VIEW_MODE_SINGLE_PAGE_CONTINUOUS
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return SinglePageContinuousValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_VIEW_MODE_DOUBLE_PAGE_CONTINUOUS
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return DoublePageContinuousValue;
            }
        }

        /// <summary>
        /// Pairing this value with DEFAULT_VIEW_MODE fails in the registry, since its key is
        /// ZoomKey.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_ZOOM_PAGE_WIDTH
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return PageWidthValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_ZOOM_PAGE_HEIGHT
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return PageHeightValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_ZOOM_WHOLE_PAGE
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return WholePageValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_ZOOM_100_PERCENT
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return Zoom100PercentValue;
            }
        }

        /// <summary>
        /// The two drilldown values belong with DEFAULT_DRILLDOWN_ENABLED.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_DRILLDOWN_ENABLED
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return DrilldownEnabledValue;
            }
        }

        [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        public static DefaultSetting VALUE_DRILLDOWN_DISABLED
        {
            [global::IKVM.Attributes.HideFromJava]
            get
            {
                return DrilldownDisabledValue;
            }
        }

        /// <summary>
        /// Names a setting slot and declares no equals or hashCode. Maps and comparisons therefore
        /// use identity, and two keys built from the same string are distinct.
        /// </summary>
        public class SettingKey : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
            private string name;

            [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 108, 66, 105, 104})]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal SettingKey(string str)
            {
                name = str;
            }

            /// <summary>
            /// Returns the key label, which SettingRegistry uses in its error message.
            /// </summary>
            [LineNumberTable(145)]
            public virtual string getName()
            {
                return name;
            }
        }
    }
}
