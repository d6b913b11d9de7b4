/*
 * Takeout renderer registered as "EmptyTakeoutDataRenderer" that returns null for every field
 * value, so it produces no rendered text.
 */
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields.values;
using java.lang;

namespace cytanor.usersandgroups.api.takeout
{
	public class EmptyTakeoutDataRenderer : Object, TakeoutDataRenderer, NamedExtension
	{
		public EmptyTakeoutDataRenderer()
		{
		}

		public virtual string getExtensionName()
		{
			return "EmptyTakeoutDataRenderer";
		}

		public virtual string render(FieldValue value)
		{
			return null;
		}
	}
}
