/*
 * Base for UI field definitions tied to a group setting. Subclasses supply how text becomes a
 * value and how a group's value is shown. This class validates through the matching UserGroupField
 * and saves by recording the value under its field key in the pending update data. The constructor
 * fixes the field type to Type.group.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;

using cytanor.http;
using cytanor.usersandgroups.api.ui.fields;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[SourceFile("GroupFieldDefinition.java")]
	[Signature("<T:Ljava/lang/Object;>Lcom/solrivik/usersandgroups/api/ui/fields/FieldDefinition;")]
	public abstract class GroupFieldDefinition : cytanor.usersandgroups.api.ui.fields.FieldDefinition
	{
		public abstract cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(cytanor.usersandgroups.api.groups.UserGroupInfo ugi);

		[Signature("(Ljava/lang/String;)TT;")]
		public abstract global::System.Object convertFromString(string str);

		[LineNumberTable(new byte[] { 159, 136, 98, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio)
			: base(groupKey, Type.group, fieldKey, displayType, prio)
		{
		}

		[LineNumberTable(new byte[] { 159, 130, 66, 114, 132, 186, 3, 98, 191, 23 })]
		[Throws(new string[] { "cytanor.http.ClientMessageException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void validate(global::System.Object value)
		{
			UserGroupField userGroupField = cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey());
			if (userGroupField != null)
			{
				try
				{
					userGroupField.validate(value);
				}
				catch (global::System.Exception value2)
				{
					global::System.Exception ex2 = ByteCodeHelper.MapException<global::System.Exception>(value2, ByteCodeHelper.MapFlags.None);
					string message = new StringBuilder().append(getLabel()).append(": ").append(Throwable.instancehelper_getMessage(ex2))
						.toString();
					throw new ClientMessageException(message);
				}
			}
		}

		[LineNumberTable(new byte[] { 159, 126, 130, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void save(cytanor.usersandgroups.api.groups.UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, global::System.Object value)
		{
			userGroupUpdateData.addUserGroupData(getFieldKey(), value);
		}

		[LineNumberTable(75)]
		public virtual bool isAvailable(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			return true;
		}
	}
}
