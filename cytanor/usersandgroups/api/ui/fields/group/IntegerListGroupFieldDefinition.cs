/*
 * Handles a group setting that holds a list of integers stored as delimited text.
 * convertFromString splits the text into Integers. getFieldValue reads the stored string through
 * the recovery-enabled UserGroupManager, converts it and wraps its form from Json.toJson in a
 * FieldValue. That value shows in previews only when the list has entries.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;

using cytanor.lib.json;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("IntegerListGroupFieldDefinition.java")]
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/util/List<Ljava/lang/Integer;>;>;")]
	public abstract class IntegerListGroupFieldDefinition : cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(new byte[]
		{
			159, 128, 162, 103, 114, 118, 148, 191, 4, 3,
			99, 237, 60, 233, 72
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.util.List convertFromString(string value)
		{
			ArrayList arrayList = new ArrayList();
			// Null or empty text returns an empty list, never null.
			if (value != null && !global::java.lang.String.instancehelper_isEmpty(value))
			{
				// Commas become semicolons first, so both separators work: "1,2;3" splits into
				// "1", "2" and "3". Tokens are not trimmed.
				string[] array = global::java.lang.String.instancehelper_split(global::java.lang.String.instancehelper_replace(value, ',', ';'), ";");
				foreach (string text in array)
				{
					try
					{
						// A token that is not a whole number is logged and skipped; this covers
						// "x", " 2" and the empty token from "1;;2". So "1;x;3" yields [1, 3].
						arrayList.add(global::java.lang.Integer.valueOf(text));
					}
					catch (NumberFormatException value2)
					{
						NumberFormatException ex = ByteCodeHelper.MapException<NumberFormatException>(value2, ByteCodeHelper.MapFlags.NoRemapping);
						UsersAndGroups.LOGGER.error(ex);
					}
				}
			}
			return arrayList;
		}

		[LineNumberTable(new byte[] { 159, 136, 98, 113 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntegerListGroupFieldDefinition(string groupKey, string fieldKey, int prio)
			: base(groupKey, fieldKey, "fieldtype_integer_list", prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 133, 66, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IntegerListGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio)
			: base(groupKey, fieldKey, displayType, prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 131, 66, 103, 100, 157, 105, 114, 119 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			string text = "";
			if (groupInfo != null)
			{
				// The stored value must be a string or null; null converts to an empty list, just
				// as a missing group does.
				text = (string)groupInfo.getValue(cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			global::java.util.List list = convertFromString(text);
			global::cytanor.usersandgroups.api.ui.fields.values.FieldValue fieldValue = new cytanor.usersandgroups.api.ui.fields.values.FieldValue(new Json().toJson(list));
			// Parse failures drop entries, so text made only of bad tokens also stays hidden.
			fieldValue.setVisibleInPreview(list != null && list.size() > 0);
			return fieldValue;
		}

		[LineNumberTable(16)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
