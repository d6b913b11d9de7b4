/*
 * Holds one extra detail line for a user or group: a label and an optional link target, both fixed
 * at construction and read back through getters.
 */
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.details
{
    [SourceFile("SourceFile")]
    public class UserOrGroupAdditionalDetail : java.lang.Object
    {

        private string label;

        /// <summary>
        /// Null when the one-argument constructor was used, so readers of getHref must allow for a
        /// detail without a link.
        /// </summary>
        private string href;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            138,
            162,
            105,
            104,
            104
        })]
        public UserOrGroupAdditionalDetail(string label, string href)
        {
            string value;
            string value2;
            value = label;
            value2 = href;
            this.label = value;
            this.href = value2;
        }

        /// <summary>
        /// Shortcut for a detail with no link; it chains to the two-argument constructor with href
        /// set to null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            135,
            98,
            107
        })]
        public UserOrGroupAdditionalDetail(string label) : this(label, null)
        {
        }

        [LineNumberTable(37)]
        public virtual string getLabel()
        {
            return label;
        }

        [LineNumberTable(45)]
        public virtual string getHref()
        {
            return href;
        }
    }
}
