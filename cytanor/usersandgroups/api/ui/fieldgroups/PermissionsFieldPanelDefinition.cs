/*
 * Describes the permissions panel, which any user or group type can reuse by passing its own panel
 * kind and type key. It has priority 500 and, through the four-argument base constructor, is
 * visible in preview and needs the user manager permission.
 */
using cytanor.usersandgroups.api.ui;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fieldgroups
{
	[IKVM.Attributes.SourceFile("SourceFile")]
	public class PermissionsFieldPanelDefinition : FieldPanelDefinition
	{
		public const string FIELD_PANEL_KEY = "permissions";

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 137, 66, 117 })]
		public PermissionsFieldPanelDefinition(Type panelType, string typeKey) : base(panelType, typeKey, "permissions", 500)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(28)]
		public override string getEmptyHint()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.permissions.emptyHint", new object[0]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(36)]
		public override string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.permissions.name", new object[0]);
		}

		/// <summary>
		/// Availability follows one global switch: when system permissions are disabled the panel
		/// is not offered, whatever the entry type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(44)]
		public override bool isAvailable()
		{
			return cytanor.permissions.SystemPermissionChecker.isSystemPermissionsEnabled();
		}
	}
}
