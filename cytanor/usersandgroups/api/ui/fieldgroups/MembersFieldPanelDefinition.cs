/*
 * Describes a members field panel for groups that can be configured per group type. Callers choose
 * the panel key, group type and priority, and the overrides return a fixed localized name, an
 * empty hint and the members help key.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{

    [SourceFile("SourceFile")]
    public class MembersFieldPanelDefinition : FieldPanelDefinition
    {

        internal const string GROUP_MEMBERS = "group.members";

        /// <summary>
        /// Only the group type's name reaches the base class, so groupType must not be null or the
        /// constructor throws before the base is built.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            137,
            98,
            118
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MembersFieldPanelDefinition(string panelKey, GroupType groupType, int priority) : base(Type.group, groupType.getName(), panelKey, priority)
        {
        }

        [LineNumberTable(29)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getEmptyHint()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.standard.members.emptyHint", new object[0]);
        }

        [LineNumberTable(37)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDisplayName()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.standard.members.name", new object[0]);
        }

        [LineNumberTable(45)]
        public override string getHelpKey()
        {
            // The same value is returned by the authentication panel's help key, so both panels
            // open the same help entry.
            return GROUP_MEMBERS;
        }
    }
}
