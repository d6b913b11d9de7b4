/*
 * Reads and shows a true/false setting of a user group. convertFromString turns text into a
 * Boolean. getFieldValue looks the setting up through the recovery-enabled UserGroupManager by
 * this definition's field key and wraps it, with the label, in a BooleanFieldValue. A missing
 * group or a missing stored value reads as false. The two oddly named methods at the end only
 * forward to these two.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("BooleanGroupFieldDefinition.java")]
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/lang/Boolean;>;")]
	public abstract class BooleanGroupFieldDefinition : GroupFieldDefinition
	{
		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.lang.Boolean convertFromString(string value)
		{
			return global::java.lang.Boolean.valueOf(value);
		}

		[LineNumberTable(new byte[] { 159, 132, 66, 99, 100, 157, 100, 135, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override BooleanFieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			global::java.lang.Boolean @object = null;
			if (userGroup != null)
			{
				// The stored value is cast to Boolean, so the field under this key must hold a
				// Boolean or null.
				@object = (global::java.lang.Boolean)userGroup.getValue(cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			if (@object == null)
			{
				@object = global::java.lang.Boolean.FALSE;
			}
			return new cytanor.usersandgroups.api.ui.fields.values.BooleanFieldValue(@object.toString(), getLabel());
		}

		/// <summary>
		/// Uses the "fieldtype_boolean" display type; the four-argument constructor lets a subclass
		/// pick another display type.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 137, 98, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BooleanGroupFieldDefinition(string groupKey, string fieldKey, int prio)
			: base(groupKey, fieldKey, "fieldtype_boolean", prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BooleanGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio)
			: base(groupKey, fieldKey, displayType, prio)
		{
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual cytanor.usersandgroups.api.ui.fields.values.FieldValue __na4cab722c7fc3095fb0cd52c(cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			return getFieldValue(ugi);
		}
	}
}
