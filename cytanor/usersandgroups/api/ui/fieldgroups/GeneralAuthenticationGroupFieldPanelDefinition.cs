/*
 * Describes the field panel for groups of the authentication group type. The constructor fixes the
 * group kind, the authentication group type's name, the panel key and a priority of 100, and
 * passes them to the base class. The overrides supply a localized name and empty hint from message
 * keys, and a help key.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups;
using cytanor.usersandgroups.api.groups;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{

    [SourceFile("SourceFile")]
    public class GeneralAuthenticationGroupFieldPanelDefinition : FieldPanelDefinition
    {

        /// <summary>
        /// Key handed to the base constructor. The static constructor assigns it, and the runtime
        /// runs that before the first instance is built, so the constructor reads the assigned
        /// value.
        /// </summary>
        public static string FIELD_PANEL_KEY;

        [LineNumberTable(new byte[]
        {
            159,
            138,
            98,
            127,
            0
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeneralAuthenticationGroupFieldPanelDefinition() : base(Type.group, UsersAndGroups.GROUPTYPE_AUTH.getName(), GeneralAuthenticationGroupFieldPanelDefinition.FIELD_PANEL_KEY, 100)
        {
        }

        [LineNumberTable(25)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getEmptyHint()
        {
            // The empty argument array means no placeholder values are substituted into the
            // message.
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.authentication.general.emptyHint", new object[0]);
        }

        [LineNumberTable(33)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDisplayName()
        {
            return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.authentication.general.name", new object[0]);
        }

        [LineNumberTable(41)]
        public override string getHelpKey()
        {
            // Shares its help key with the members panel rather than having one of its own.
            return "group.members";
        }

        [LineNumberTable(11)]
        static GeneralAuthenticationGroupFieldPanelDefinition()
        {
            GeneralAuthenticationGroupFieldPanelDefinition.FIELD_PANEL_KEY = "group.authentication.general";
        }
    }
}
