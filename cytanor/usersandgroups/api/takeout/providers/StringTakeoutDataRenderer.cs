/*
 * Renderer named "fieldtype_string" that returns the field's raw value unchanged as its takeout
 * text.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.plugin;
using cytanor.usersandgroups.api.ui.fields.values;

namespace cytanor.usersandgroups.api.takeout.providers
{
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.usersandgroups.api.takeout.TakeoutDataRenderer"
	})]
	public class StringTakeoutDataRenderer : global::java.lang.Object, TakeoutDataRenderer, NamedExtension
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public StringTakeoutDataRenderer()
		{
		}

		[LineNumberTable(16)]
		public virtual string getExtensionName()
		{
			return "fieldtype_string";
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string render(FieldValue value)
		{
			// Behaves like the multiline and account-settings renderers; only the extension name
			// differs.
			return value.getValue();
		}
	}
}
