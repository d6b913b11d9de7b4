/*
 * The given list is stored as JSON text in the inherited value. The array of PermissionDescription
 * objects is kept beside it as passed.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using PermissionDescription = cytanor.usersandgroups.api.ui.fields.PermissionDescription;
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using Json = cytanor.lib.json.Json;
	using List = java.util.List;

	[JsonData]
	public class PermissionFieldValue : FieldValue
	{
		private PermissionDescription[] permissions;

		public PermissionFieldValue(List value, PermissionDescription[] permissions):base(new Json().toJson(value))
		{
			this.permissions = permissions;
		}
	}
}
