/*
 * Base for user fields whose value is a list of strings stored as JSON array text.
 * convertFromString parses that text into a list. getFieldValue reads the stored text for an
 * account through the user manager, parses it and serialises it again into a FieldValue, which is
 * shown in preview only when the list has entries. Subclasses supply the group key, field key and
 * priority, and may choose a display type other than the default string-list one.
 */
using cytanor.lib.json;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fields.user
{
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/user/UserFieldDefinition<Ljava/util/List<Ljava/lang/String;>;>;")]
	[SourceFile("SourceFile")]
	public abstract class StringListUserFieldDefinition : UserFieldDefinition
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(59)]
		public override java.util.List convertFromString(string value)
		{
			// Parses the JSON into an ArrayList, with String given as the element type.
			return (java.util.List)new Json().fromJson(value, ClassLiteral<java.util.ArrayList>.Value, new java.lang.reflect.Type[] { ClassLiteral<java.lang.String>.Value });
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			113
		})]
		public StringListUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_string_list", prio)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			110
		})]
		public StringListUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, fieldKey, displayType, prio)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			103,
			100,
			157,
			105,
			114,
			119
		})]
		public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(cytanor.usersandgroups.api.user.UserAccount userAccount)
		{
			// With no account the field starts from an empty JSON array, so the result is an empty
			// list.
			string value = "[]";
			if (userAccount != null)
			{
				// The cast assumes the account stores this field as text; a null stored value is
				// passed on to the parser unchanged.
				value = (string)userAccount.getValue(cytanor.usersandgroups.api.user.UserManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			java.util.List value2 = convertFromString(value);
			// The value handed out is the parsed list serialised again, not the stored text
			// itself.
			cytanor.usersandgroups.api.ui.fields.values.FieldValue value3 = new cytanor.usersandgroups.api.ui.fields.values.FieldValue(new Json().toJson(value2));
			// Preview shows the field only for a non-null list with at least one entry, so "[]" or
			// a parse that yields null hides it.
			value3.setVisibleInPreview(((value2 != null && value2.size() > 0) ? true : false));
			return value3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(15)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
