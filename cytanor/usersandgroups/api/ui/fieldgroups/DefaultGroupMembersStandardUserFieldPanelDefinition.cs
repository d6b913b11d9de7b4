using cytanor.usersandgroups.api.ui;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	/// <summary>
	/// Member list panel for the Standard account type. It keeps its texts and help key in step with the
	/// guest variant, which differs only in panel key and account type.
	/// </summary>
	[IKVM.Attributes.SourceFile("SourceFile")]
	public class DefaultGroupMembersStandardUserFieldPanelDefinition : FieldPanelDefinition
	{    
		public const string FIELD_PANEL_KEY = "user.defaultgroupmembers";

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 130, 127, 3 })]
		public DefaultGroupMembersStandardUserFieldPanelDefinition() : base(Type.user, UserAccountType.Standard.name(), FIELD_PANEL_KEY, 200)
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

		[IKVM.Attributes.LineNumberTable(42)]
		public override string getHelpKey()
		{
			return "group.members";
		}
	}
}
