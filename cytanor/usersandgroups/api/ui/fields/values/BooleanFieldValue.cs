/*
 * Display value for a boolean field that carries a label beside the base value text.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;

	[JsonData]
	public class BooleanFieldValue : FieldValue
	{
		private string label;

		public BooleanFieldValue(string value, string label):base(value)
		{
			this.label = label;
		}
	}
}
