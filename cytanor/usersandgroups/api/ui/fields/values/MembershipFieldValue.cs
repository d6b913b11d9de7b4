/*
 * The membership list is stored as its JSON text in the inherited value. The filter string and the
 * group type keys are kept beside it as given.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using Json = cytanor.lib.json.Json;
	using List = java.util.List;

	[JsonData]
	public class MembershipFieldValue : FieldValue
	{
		private string filter;
		[IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/String;>;")]
		private List groupTypeKeys;

		public MembershipFieldValue(List value, string filter, List groupTypeKeys):base(new Json().toJson(value))
		{
			this.filter = filter;
			this.groupTypeKeys = groupTypeKeys;
		}
	}
}
