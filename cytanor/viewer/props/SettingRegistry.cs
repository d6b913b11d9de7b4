/*
 * Holds the chosen value for each setting key in a hash map, checking on each set that the value
 * belongs to that key. A mismatched pair throws IllegalArgumentException and leaves the map
 * unchanged. Reads return the stored value or null.
 */
namespace cytanor.viewer.props
{
    using System;
    using IKVM.Attributes;
    using IKVM.Runtime;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class SettingRegistry : global::java.lang.Object, ISettingResolver
    {
        /// <summary>
        /// Holds at most one value per key; setting a key again replaces its previous value.
        /// </summary>
        private global::java.util.Map
            settings;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 140, 98, 137})]
        public SettingRegistry()
        {
            settings = new global::java.util.HashMap();
        }

        [global::IKVM.Attributes.LineNumberTable(18)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual DefaultSetting GetSetting(DefaultSetting.SettingKey ds)
        {
            // Returns null both for a key never set and for one set to null.
            return (DefaultSetting)settings.get(ds);
        }

        [global::IKVM.Attributes.Throws(new string[] {"java.lang.IllegalArgumentException"})]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 136, 130, 109, 159, 43, 111})]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetSetting(DefaultSetting.SettingKey ds1, DefaultSetting ds2)
        {
            // A null value skips the check and is stored. SetSetting(DEFAULT_ZOOM,
            // VALUE_VIEW_MODE_SINGLE_PAGE) throws, because that value's key is the view-mode key.
            if (ds2 != null && ds2.getKey() != ds1)
            {
                string c =
                    new global::java.lang.StringBuilder().append("Value '").append(ds2.getName()).append(
                        "' can not be set for key '").append(ds1.getName()).append("'").toString();

                throw new global::java.lang.IllegalArgumentException(c);
            }

            settings.put(ds1, ds2);
        }
    }
}
