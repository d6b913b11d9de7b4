/*
 * Describes the user-interface field for a group's name. getFieldValue reads the name from the
 * group, convertFromString trims raw input, validate rejects blank or over-long names, and save
 * writes the value into the update data. Any failure from the length check is rethrown as a
 * ClientMessageException that carries the same message text.
 */
using System;
using cytanor.http;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fields.values;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	public class GroupNameFieldDefinition : GroupFieldDefinition
    {
		public override FieldValue getFieldValue(UserGroupInfo userGroup)
		{
			// Starts empty, so a null group yields an empty value that is hidden from the preview.
			string name = "";
			if (userGroup != null)
			{
				name = userGroup.getName();
			}
			FieldValue fieldValue = new FieldValue(name);
			// The name is shown in the preview only when it is neither null nor empty.
			fieldValue.setVisibleInPreview((name != null && !java.lang.String.instancehelper_isEmpty(name)) ? true : false);
			return fieldValue;
		}

        public override void validate(object value)
		{
			base.validate(value);
			// Whitespace-only input such as "   " trims to empty and is rejected with the
			// localized "name not set" message.
			if (value == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string)value)))
			{
				throw new ClientMessageException(UsersAndGroups.MSG.getMsg("usersandgroupsmanager.validation.namenotset", new object[0]));
			}
			try
			{
				// A name longer than the limit of 100 makes the check throw, and its message is
				// passed on unchanged inside a ClientMessageException.
				BasicFieldValidation.throwIfLengthExceedsLimit((string)value, 100);
			}
			catch (global::System.Exception e)
			{
				throw new ClientMessageException(java.lang.Throwable.instancehelper_getMessage(e));
			}
		}

		public override void save(UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
		{
			// No trimming is done here, so the value is stored exactly as it was passed in.
			userGroupUpdateData.setName((string)value);
		}

		public override string getLabel()
		{
			return UsersAndGroups.getFieldDisplayName("groupname");
		}

		public override string convertFromString(string value)
		{
			if (value != null)
			{
				value = java.lang.String.instancehelper_trim(value);
			}
			return value;
		}

		/// <summary>
		/// Fixes the field key to "groupname" and the display type to "fieldtype_string", while the
		/// other constructor takes both explicitly.
		/// </summary>
		public GroupNameFieldDefinition(string groupKey, int prio) : base(groupKey, "groupname", "fieldtype_string", prio)
		{
		}

		public GroupNameFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, fieldKey, displayType, prio)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object __n7fc0b8c2546d97bcc132cacb(string str) { return convertFromString(str); }
	}
}
