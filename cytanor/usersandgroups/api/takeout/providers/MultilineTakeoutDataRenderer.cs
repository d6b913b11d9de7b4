/*
 * Renderer named "fieldtype_multiline" that returns the field's raw value unchanged, line breaks
 * included, as its takeout text.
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
	public class MultilineTakeoutDataRenderer : global::java.lang.Object, TakeoutDataRenderer, NamedExtension
	{
		[LineNumberTable(9)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MultilineTakeoutDataRenderer()
		{
		}

		[LineNumberTable(16)]
		public virtual string getExtensionName()
		{
			return "fieldtype_multiline";
		}

		[LineNumberTable(24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string render(FieldValue value)
		{
			// Nothing is trimmed, split or joined; a null value argument throws.
			return value.getValue();
		}
	}
}
