/*
 * Base value sent for a field: its content as a string plus two flags, one for visibility in
 * preview and one for enabled. Both flags are true after construction until a setter changes them.
 * The value field is protected so subclasses can reach it.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;

	[JsonData]
	public class FieldValue
	{
		protected internal string value;
		private bool visibleInPreview;
		private bool enabled;

		public FieldValue(string value)
		{
			visibleInPreview = true;
			enabled = true;
			this.value = value;
		}

		public virtual void setVisibleInPreview(bool visibleInPreview)
		{
			int var_ = visibleInPreview ? 1 : 0;
			this.visibleInPreview = var_ != 0;
		}

		public virtual bool isVisibleInPreview()
		{
			return visibleInPreview;
		}

		public virtual void setEnabled(bool enabled)
		{
			int var_ = enabled ? 1 : 0;
			this.enabled = var_ != 0;
		}

		public virtual bool isEnabled()
		{
			return enabled;
		}

		public virtual string getValue()
		{
			return value;
		}

		public virtual void setValue(string value)
		{
			this.value = value;
		}
	}
}
