namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonData;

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
