/*
 * Describes a field panel for user records. The base class receives the user panel type, an
 * account type name, the panel key and a priority, and the overrides supply the localized name,
 * the empty-state hint and a help topic.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{

    /// <summary>
    /// Panel for users of the DefaultGroupMembersMaster account type.
    /// </summary>
    [SourceFile("SourceFile")]
    public class DefaultGroupMembersMasterUserFieldPanelDefinition : FieldPanelDefinition
    {

        /// <summary>
        /// Assigned in the static constructor and read by the instance constructor, so reassigning
        /// it changes the key of panels created afterwards.
        /// </summary>
        public static string FIELD_PANEL_KEY;

        /// <summary>
        /// The base receives the Administrator account type's name, so the panel is keyed to that
        /// account type. Its priority is 200, against 100 for the master data panel.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            138,
            130,
            127,
            3
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultGroupMembersMasterUserFieldPanelDefinition() : base(Type.user, UserAccountType.Administrator.name(), DefaultGroupMembersMasterUserFieldPanelDefinition.FIELD_PANEL_KEY, 200)
        {
        }

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getEmptyHint()
        {
            // Each call does a fresh catalog lookup, and the panel caches nothing.
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.defaultgroupmembers.emptyHint", new object[0]);
        }

        [LineNumberTable(34)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDisplayName()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.defaultgroupmembers.name", new object[0]);
        }

        [LineNumberTable(42)]
        public override string getHelpKey()
        {
            // This is the same literal as the members panel help topic, so the two must be edited
            // together to stay in step.
            return "group.members";
        }

        [LineNumberTable(12)]
        static DefaultGroupMembersMasterUserFieldPanelDefinition()
        {
            DefaultGroupMembersMasterUserFieldPanelDefinition.FIELD_PANEL_KEY = "user.mastersmembers";
        }
    }
}
