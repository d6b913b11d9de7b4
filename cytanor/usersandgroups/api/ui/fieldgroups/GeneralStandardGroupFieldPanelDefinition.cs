/*
 * Describes the general panel for groups of the standard group type: a group panel with priority
 * 100 that uses the four-argument base constructor, so it is visible in preview and requires the
 * user manager permission.
 */
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.ui;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	[SourceFile("SourceFile")]
	public class GeneralStandardGroupFieldPanelDefinition : FieldPanelDefinition
	{
		public const string FIELD_PANEL_KEY = "group.standard.general";

		/// <summary>
		/// The panel key is passed as a literal that repeats FIELD_PANEL_KEY, so change both
		/// together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 98, 127, 0 })]
		public GeneralStandardGroupFieldPanelDefinition() : base(Type.group, UsersAndGroups.GROUPTYPE_STANDARD.getName(), "group.standard.general", 100)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public override string getEmptyHint()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.standard.general.emptyHint", new object[0]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(33)]
		public override string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.group.standard.general.name", new object[0]);
		}

		/// <summary>
		/// Shares the group.members help topic with the member list panels instead of using its own
		/// panel key.
		/// </summary>
		[LineNumberTable(41)]
		public override string getHelpKey()
		{
			return "group.members";
		}
	}
}
