/*
 * Describes the sessions panel for user accounts; the caller chooses the account type, so one
 * class serves several account types. It uses priority 160 and the six-argument base constructor,
 * which keeps it visible in preview without requiring the user manager permission.
 */
using cytanor.usersandgroups.api.ui;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	[IKVM.Attributes.SourceFile("SourceFile")]
	public class SessionsFieldPanelDefinition : FieldPanelDefinition
	{
		public const string FIELD_PANEL_KEY = "sessions";

		/// <summary>
		/// The type key is the account type's enum name, so a null argument fails here at
		/// construction rather than later.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 162, 127, 1 })]
		public SessionsFieldPanelDefinition(UserAccountType userAccountType) : base(Type.user, userAccountType.name(), "sessions", 160, true, false)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(27)]
		public override string getEmptyHint()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.sessions.emptyHint", new object[0]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(35)]
		public override string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.sessions.name", new object[0]);
		}
	}
}
