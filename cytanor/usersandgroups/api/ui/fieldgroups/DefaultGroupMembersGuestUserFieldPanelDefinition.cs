/*
 * Describes the member list panel for Guest user accounts: a user panel keyed by the Guest account
 * type name, with priority 200. Because it uses the four-argument base constructor, it is visible
 * in preview and needs the user manager permission. Its display name, empty hint and help key use
 * the same texts as the Standard member panel, and only the panel key and account type differ.
 */
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	[IKVM.Attributes.SourceFile("SourceFile")]
	public class DefaultGroupMembersGuestUserFieldPanelDefinition : FieldPanelDefinition
	{
		/// <summary>
		/// Assigned in the static constructor rather than declared const; the instance constructor
		/// reads it after the static constructor has set it.
		/// </summary>
		public static string FIELD_PANEL_KEY;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 130, 127, 3 })]
		public DefaultGroupMembersGuestUserFieldPanelDefinition() : base(Type.user, UserAccountType.Guest.name(), FIELD_PANEL_KEY, 200)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(26)]
		public override string getEmptyHint()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.defaultgroupmembers.emptyHint", new object[0]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(34)]
		public override string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.user.defaultgroupmembers.name", new object[0]);
		}

		/// <summary>
		/// Overrides the base default, which would return the panel key, so help opens on the
		/// shared group.members topic.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(42)]
		public override string getHelpKey()
		{
			return "group.members";
		}

		[IKVM.Attributes.LineNumberTable(12)]
		static DefaultGroupMembersGuestUserFieldPanelDefinition()
		{
			FIELD_PANEL_KEY = "user.guestsmembers";
		}
	}
}
