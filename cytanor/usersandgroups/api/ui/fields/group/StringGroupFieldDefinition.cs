/*
 * Presents a string group field. convertFromString passes values through unchanged, and
 * getFieldValue looks up the field by its key through the user group manager and reads the group's
 * value for it. An entry is visible in preview only when its text is neither null nor empty, so a
 * null group gives an empty, hidden text.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[global::IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/lang/String;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class StringGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		/// <summary>
		/// No parsing or trimming is done: the incoming text is stored as it is.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(53)]
		public override string convertFromString(string value)
		{
			return value;
		}

		/// <summary>
		/// Sets the display type to fieldtype_string; the other constructor takes it from the
		/// caller.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 113
		})]
		public StringGroupFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_string", prio)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 162, 110
		})]
		public StringGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, fieldKey, displayType, prio)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 162, 103, 100,
			157, 104, 118
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			string text = "";
			if (userGroup != null)
			{
				// The value is cast to string, and a null stored value reaches FieldValue as null.
				text = (string)userGroup.getValue(global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			var fieldValue = new global::cytanor.usersandgroups.api.ui.fields.values.FieldValue(text);
			fieldValue.setVisibleInPreview(text != null && !global::java.lang.String.instancehelper_isEmpty(text));
			return fieldValue;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(11)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
