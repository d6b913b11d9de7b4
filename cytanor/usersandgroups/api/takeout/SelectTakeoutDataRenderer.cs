/*
 * Takeout renderer for the "fieldtype_select" extension: the stored field value is parsed as JSON
 * into a SelectOption, and that option's label is returned instead of the raw value.
 */
using cytanor.lib.json;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.values;
using java.lang;

namespace cytanor.usersandgroups.api.takeout
{
	public class SelectTakeoutDataRenderer : Object, TakeoutDataRenderer, NamedExtension
	{
		public SelectTakeoutDataRenderer()
		{
		}

		public virtual string getExtensionName()
		{
			return "fieldtype_select";
		}

		public virtual string render(FieldValue value)
		{
			SelectOption selectOption = (SelectOption)new Json().fromJson(value.getValue(), global::ikvm.@internal.ClassLiteral<SelectOption>.Value);
			return selectOption.getLabel();
		}
	}
}
