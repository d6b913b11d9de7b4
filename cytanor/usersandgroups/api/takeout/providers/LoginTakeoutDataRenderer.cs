/*
 * Renderer named "fieldtype_logins" whose render method returns null for any field value, so
 * fields of this type contribute no rendered text.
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
	[Implements(new string[]
	{
		"cytanor.usersandgroups.api.takeout.TakeoutDataRenderer"
	})]
	[SourceFile("SourceFile")]
	public class LoginTakeoutDataRenderer : global::java.lang.Object, TakeoutDataRenderer, NamedExtension
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public LoginTakeoutDataRenderer()
		{
		}

		[LineNumberTable(16)]
		public virtual string getExtensionName()
		{
			return "fieldtype_logins";
		}

		[LineNumberTable(25)]
		public virtual string render(FieldValue value)
		{
			// The argument is not read, so even a null value returns null without throwing.
			return null;
		}
	}
}
