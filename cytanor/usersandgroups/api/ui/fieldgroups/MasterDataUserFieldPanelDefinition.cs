/*
 * Gives the user master data panel its localized display name and empty-state hint, fetched again
 * from UsersAndGroups.MSG on each call. The base class receives the fixed key and priority 100.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{

    /// <summary>
    /// Master data panel for users. A separate instance exists for each account type, keyed by that
    /// type's name.
    /// </summary>
    [SourceFile("SourceFile")]
    public class MasterDataUserFieldPanelDefinition : FieldPanelDefinition
    {

        /// <summary>
        /// This key is a compile-time constant, unlike the static fields of the other panels, so
        /// assemblies that reference it keep the value they were built with.
        /// </summary>
        public const string FIELD_PANEL_KEY = "user.masterdata";

        /// <summary>
        /// The key is passed as a literal rather than through FIELD_PANEL_KEY, so changing one does
        /// not change the other. A null account type fails at the name() call.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            138,
            162,
            125
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MasterDataUserFieldPanelDefinition(UserAccountType userAccountType) : base(Type.user, userAccountType.name(), "user.masterdata", 100, true, false)
        {
        }

        [LineNumberTable(27)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getEmptyHint()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.masterdata.emptyHint", new object[0]);
        }

        [LineNumberTable(35)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDisplayName()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.masterdata.name", new object[0]);
        }
    }
}
