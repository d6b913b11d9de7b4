/*
 * Handles a numeric group setting. convertFromString turns text into a Double. getFieldValue
 * fetches the stored Double through the recovery-enabled UserGroupManager by field key and wraps
 * its text in a FieldValue that shows in previews only when the value is positive. getFieldValue
 * reads the stored object directly and does not go through convertFromString.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("DoubleGroupFieldDefinition.java")]
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/lang/Double;>;")]
	public abstract class DoubleGroupFieldDefinition : cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		[LineNumberTable(new byte[] { 159, 129, 162, 125, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.lang.Double convertFromString(string value)
		{
			global::java.lang.Double result;
			try
			{
				result = global::java.lang.Double.valueOf(value);
			}
			catch (NumberFormatException value2)
			{
				NumberFormatException ex = ByteCodeHelper.MapException<NumberFormatException>(value2, ByteCodeHelper.MapFlags.NoRemapping);
				result = global::java.lang.Double.valueOf(0.0);
			}
			return result;
		}

		[LineNumberTable(new byte[] { 159, 137, 98, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleGroupFieldDefinition(string groupKey, string fieldKey, int prio)
			: base(groupKey, fieldKey, "fieldtype_double", prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 134, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DoubleGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio)
			: base(groupKey, fieldKey, displayType, prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 132, 66, 108, 100, 157, 109, 119 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			// Without a group the 0.0 start value remains, giving the text "0.0", which stays out
			// of the preview.
			global::java.lang.Double @object = global::java.lang.Double.valueOf(0.0);
			if (userGroup != null)
			{
				@object = (global::java.lang.Double)userGroup.getValue(cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			// A group with no stored value gives null text, which the check below keeps hidden.
			cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue = new cytanor.usersandgroups.api.ui.fields.values.FieldValue((@object == null) ? null : @object.toString());
			// intValue truncates toward zero, so 0.7 and -3.0 stay hidden while 1.2 shows; only
			// values whose integer part is at least 1 are shown.
			fieldValue.setVisibleInPreview(@object != null && @object.intValue() > 0);
			return fieldValue;
		}

		[LineNumberTable(11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual global::System.Object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
