/*
 * Presents one bit of an integer bit-mask group setting as its own true/false field. The
 * definition keeps the mask's UserGroupField and the bit's value. getFieldValue tests that bit in
 * the current mask, save sets or clears it in the pending update data, and validate checks the
 * mask field with the bit alone. The mask is resolved as stored value, then the field's default,
 * then 0; save first looks at values already pending in the update.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using cytanor.http;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("SingleBitFromBitMaskGroupFieldDefinition.java")]
	public abstract class SingleBitFromBitMaskGroupFieldDefinition : cytanor.usersandgroups.api.ui.fields.group.BooleanGroupFieldDefinition
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Integer;>;")]
		private UserGroupField bitMaskField;

		internal int bitValueField;

		[LineNumberTable(102)]
		private bool isBitSet(int value, int bit)
		{
			// True only when every bit of bit is present in value: for value 6 (binary 110), bit 4
			// gives true and bit 1 gives false.
			return (value & bit) == bit;
		}

		[Signature("(Ljava/lang/String;ILcom/solrivik/usersandgroups/api/UserGroupField<Ljava/lang/Integer;>;I)V")]
		[LineNumberTable(new byte[] { 159, 136, 162, 127, 13, 104, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SingleBitFromBitMaskGroupFieldDefinition(string groupKey, int prio, UserGroupField field, int bitValue)
			: base(groupKey, new StringBuilder().append(field.getKey()).append(bitValue).toString(), "fieldtype_boolean", prio)
		{
			bitMaskField = field;
			bitValueField = bitValue;
		}

		[LineNumberTable(new byte[] { 159, 133, 98, 99, 100, 147, 100, 178, 100, 168, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override cytanor.usersandgroups.api.ui.fields.values.BooleanFieldValue getFieldValue(cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			global::java.lang.Integer obj = null;
			if (groupInfo != null)
			{
				obj = (global::java.lang.Integer)groupInfo.getValue(bitMaskField);
			}
			if (obj == null)
			{
				obj = (global::java.lang.Integer)bitMaskField.getDefaultValue();
			}
			if (obj == null)
			{
				obj = global::java.lang.Integer.valueOf(0);
			}
			bool num = isBitSet(obj.intValue(), bitValueField);
			return new cytanor.usersandgroups.api.ui.fields.values.BooleanFieldValue(global::java.lang.Boolean.toString(num), getLabel());
		}

		[LineNumberTable(new byte[] { 159, 128, 130, 141, 104, 115, 103, 147, 100, 178, 100, 168, 125, 158, 100, 127, 2, 101, 159, 2 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void save(cytanor.usersandgroups.api.groups.UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
		{
			// The value must be a Boolean, as produced by convertFromString.
			bool num = ((global::java.lang.Boolean)value).booleanValue();
			global::cytanor.usersandgroups.api.groups.MutableUserGroupData userGroupData = userGroupUpdateData.getUserGroupData();
			// Checking pending data first lets several bit fields on the same mask build on each
			// other within one update, instead of each starting again from the stored mask.
			global::java.lang.Integer obj = (global::java.lang.Integer)userGroupData.get(bitMaskField);
			if (obj == null && userGroup != null)
			{
				obj = (global::java.lang.Integer)userGroup.getValue(bitMaskField);
			}
			if (obj == null)
			{
				obj = (global::java.lang.Integer)bitMaskField.getDefaultValue();
			}
			if (obj == null)
			{
				obj = global::java.lang.Integer.valueOf(0);
			}

			// The mask is written only when the bit's state changes. With mask 6 and bit 1, true
			// gives 7; with bit 4, false gives 2; in every other case nothing is put.
			int num2 = (num && !isBitSet(obj.intValue(), bitValueField)) ? 1 : 0;
			int num3 = (!num && isBitSet(obj.intValue(), bitValueField)) ? 1 : 0;
			if (num2 != 0)
			{
				userGroupData.put(bitMaskField, global::java.lang.Integer.valueOf(obj.intValue() + bitValueField));
			}
			else if (num3 != 0)
			{
				userGroupData.put(bitMaskField, global::java.lang.Integer.valueOf(obj.intValue() - bitValueField));
			}
		}

		[LineNumberTable(new byte[] { 159, 120, 98, 191, 26, 3, 98, 146 })]
		[Throws(new string[] { "cytanor.http.ClientMessageException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void validate(object value)
		{
			try
			{
				// Validates the mask field with this bit alone, 0 for false or the bit value for
				// true, rather than with the merged mask. The error message is passed on without
				// the label prefix.
				bitMaskField.validate(global::java.lang.Integer.valueOf(!((global::java.lang.Boolean)value).booleanValue() ? 0 : bitValueField));
			}
			catch (global::System.Exception value2)
			{
				global::System.Exception ex2 = ByteCodeHelper.MapException<global::System.Exception>(value2, ByteCodeHelper.MapFlags.None);
				throw new ClientMessageException(Throwable.instancehelper_getMessage(ex2));
			}
		}

		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override cytanor.usersandgroups.api.ui.fields.values.FieldValue __na4cab722c7fc3095fb0cd52c(cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			return getFieldValue(ugi);
		}

		[Modifiers(Modifiers.Protected | Modifiers.Final)]
		protected internal int bitValue
		{
			[HideFromJava]
			get
			{
				return bitValueField;
			}
			[HideFromJava]
			private set
			{
				bitValueField = value;
			}
		}
	}
}
