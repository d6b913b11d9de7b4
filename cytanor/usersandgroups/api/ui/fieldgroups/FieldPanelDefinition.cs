/*
 * Base description of one panel for a user or a group. It records which kind of entry the panel
 * belongs to, the account or group type it applies to (typeKey), its key, its priority and two
 * flags. Subclasses pass these through a constructor and supply the display name and empty hint.
 * getHelpKey and isAvailable can be overridden; by default they return the panel key and true.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
    [SourceFile("SourceFile")]
    public abstract partial class FieldPanelDefinition : java.lang.Object
    {

        /// <summary>
        /// Whether the panel is for a user or a group; typeKey then narrows it to one account or
        /// group type name within that kind.
        /// </summary>
        private Type panelType;

        private string typeKey;

        private string panelKey;

        /// <summary>
        /// Ordering value; the subclasses use values such as 100, 150, 160, 200 and 500, and how it
        /// is applied is up to the reader of getPriority.
        /// </summary>
        private int priority;

        private bool visibleInPreview;

        private bool userManagerPermissionRequired;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            129,
            65,
            71,
            105,
            104,
            104,
            104,
            105,
            104,
            104
        })]
        public FieldPanelDefinition(Type panelType, string typeKey, string panelKey, int priority, bool visibleInPreview, bool userManagerPermissionRequired)
        {
            // The flags pass through ints before being stored, but the stored values always equal
            // the arguments.
            int value = visibleInPreview ? 1 : 0;
            int value2 = userManagerPermissionRequired ? 1 : 0;
            this.panelType = panelType;
            this.typeKey = typeKey;
            this.panelKey = panelKey;
            this.priority = priority;
            this.visibleInPreview = (value != 0);
            this.userManagerPermissionRequired = (value2 != 0);
        }

        /// <summary>
        /// Four-argument form used by most subclasses: visibleInPreview and
        /// userManagerPermissionRequired both default to true. Panels that must open without the
        /// user manager permission, such as logins and sessions, use the six-argument form instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            136,
            162,
            111
        })]
        public FieldPanelDefinition(Type panelType, string typeKey, string panelKey, int priority)
            : this(panelType, typeKey, panelKey, priority, true, true)
        {
        }

        /// <summary>
        /// The default help key is the panel key itself; subclasses override it to share a help
        /// topic.
        /// </summary>
        [LineNumberTable(78)]
        public virtual string getHelpKey()
        {
            return panelKey;
        }

        [LineNumberTable(86)]
        public virtual Type getPanelType()
        {
            return panelType;
        }

        [LineNumberTable(94)]
        public virtual string getTypeKey()
        {
            return typeKey;
        }

		public abstract string getDisplayName();

		public abstract string getEmptyHint();

        [LineNumberTable(102)]
        public virtual string getPanelKey()
        {
            return panelKey;
        }

        [LineNumberTable(110)]
        public virtual int getPriority()
        {
            return priority;
        }

        [LineNumberTable(118)]
        public virtual bool isVisibleInPreview()
        {
            return visibleInPreview;
        }

        /// <summary>
        /// Base panels are always offered; subclasses override this to hide a panel when a feature
        /// is absent.
        /// </summary>
        [LineNumberTable(126)]
        public virtual bool isAvailable()
        {
            return true;
        }

        [LineNumberTable(134)]
        public virtual bool isUserManagerPermissionRequired()
        {
            return userManagerPermissionRequired;
        }
    }
}
