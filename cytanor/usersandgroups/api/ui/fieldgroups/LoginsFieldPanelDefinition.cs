/*
 * Describes the logins panel and decides whether it is offered at all. It is shown only when the
 * login manager reports at least one authentication description whose name is neither master nor
 * guest, compared without regard to letter case.
 */
using cytanor.authentication.@base;
using cytanor.authentication;
using cytanor.usersandgroups.api.user;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	/// <summary>
	/// Logins panel, used only for Standard accounts, with priority 150. Like sessions, it does not need
	/// the user manager permission.
	/// </summary>
	[IKVM.Attributes.SourceFile("SourceFile")]
	public class LoginsFieldPanelDefinition : FieldPanelDefinition
	{
		public const string FIELD_PANEL_KEY = "logins";

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 130, 127, 5 })]
		public LoginsFieldPanelDefinition() : base(Type.user, UserAccountType.Standard.name(), "logins", 150, true, false)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(30)]
		public override string getEmptyHint()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.logins.emptyHint", new object[0]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(38)]
		public override string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.logins.name", new object[0]);
		}

		/// <summary>
		/// Walks every description from LoginManager and returns true at the first one not named
		/// master or guest in any letter case. If the list is empty or holds only those two, the
		/// loop ends and the panel is hidden. Example: Master, guest, ldap gives true at the third
		/// entry, while Master, GUEST gives false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 130, 103, 124, 115, 131, 115, 131, 131
		})]
		public override bool isAvailable()
		{
			java.util.List allAuthenticationDescriptions = LoginManager.getAllAuthenticationDescriptions();
			java.util.Iterator iterator = allAuthenticationDescriptions.iterator();
			while (true)
			{
				if (iterator.hasNext())
				{
					AuthenticationDescription authenticationDescription = (AuthenticationDescription)iterator.next();
					// The literal is on the left, so a description whose name is null fails both
					// checks and, by falling through, counts as a real method that makes the panel
					// available.
					if (String.instancehelper_equalsIgnoreCase("master", authenticationDescription.getName()))
					{
						continue;
					}
					if (String.instancehelper_equalsIgnoreCase("guest", authenticationDescription.getName()))
					{
						continue;
					}
					return true;
				}
				break;
			}
			return false;
		}
	}
}
