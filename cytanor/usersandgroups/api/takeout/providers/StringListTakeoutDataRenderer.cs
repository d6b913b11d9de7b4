/*
 * Renderer named "fieldtype_string_list" that reads the field's raw value as a JSON array of
 * strings and joins the elements into one line separated by a comma and a space.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.lib.json;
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
	public class StringListTakeoutDataRenderer : global::java.lang.Object, TakeoutDataRenderer, NamedExtension
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public StringListTakeoutDataRenderer()
		{
		}

		[LineNumberTable(21)]
		public virtual string getExtensionName()
		{
			return "fieldtype_string_list";
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			127,
			16,
			103,
			104,
			105,
			115,
			105,
			207
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string render(FieldValue value)
		{
			// Parsed with a List-of-String target type, so the raw value has to be a JSON array;
			// each element is later cast to string as it is appended.
			global::java.util.List list = (global::java.util.List)new Json().fromJson(value.getValue(), new JsonParameterizedType(global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value, new global::java.lang.reflect.Type[]
			{
				global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
			}));
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			global::java.util.Iterator iterator = list.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				stringBuilder.append((string)iterator.next());
				// The separator is added only when another element follows: ["a","b","c"] gives
				// "a, b, c", a one-element list gives just that element, and an empty array gives
				// an empty string.
				if (iterator.hasNext())
				{
					stringBuilder.append(", ");
				}
			}
			return stringBuilder.toString();
		}
	}
}
