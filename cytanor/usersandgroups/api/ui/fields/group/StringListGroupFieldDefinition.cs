/*
 * Handles a group setting that holds a list of strings stored as JSON text. convertFromString
 * parses the text with Json into an ArrayList of strings. getFieldValue reads the stored string
 * through the recovery-enabled UserGroupManager, parses it and serializes it back with Json.toJson
 * into a FieldValue. That value shows in previews only when the list has entries.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.lib.json;
using IKVM.Attributes;
using ikvm.@internal;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("StringListGroupFieldDefinition.java")]
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/util/List<Ljava/lang/String;>;>;")]
	public abstract class StringListGroupFieldDefinition : GroupFieldDefinition
	{
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(59)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.util.List convertFromString(string value)
		{
			// ArrayList is passed with string as its element type argument.
			return (global::java.util.List)new Json().fromJson(value, ClassLiteral<global::java.util.ArrayList>.Value, new global::java.lang.reflect.Type[1]
			{
				ClassLiteral<string>.Value
			});
		}

		[LineNumberTable(new byte[] { 159, 136, 66, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringListGroupFieldDefinition(string groupKey, string fieldKey, int prio)
			: base(groupKey, fieldKey, "fieldtype_string_list", prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 134, 162, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StringListGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio)
			: base(groupKey, fieldKey, displayType, prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 132, 162, 103, 100, 157, 105, 114, 119 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			// Without a group the empty text is parsed; the stored value must be a string or null.
			string text = "";
			if (userGroup != null)
			{
				text = (string)userGroup.getValue(cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			global::java.util.List list = convertFromString(text);
			global::cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue = new cytanor.usersandgroups.api.ui.fields.values.FieldValue(new Json().toJson(list));
			// A null result from parsing leaves the value out of the preview, as an empty list
			// does.
			fieldValue.setVisibleInPreview(list != null && list.size() > 0);
			return fieldValue;
		}

		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
