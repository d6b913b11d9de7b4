/*
 * Base class for group fields that hold e-mail addresses, built on the string-list group field.
 * Reading turns the group's stored string into a JSON list of the valid addresses found in it.
 * Saving and validating go the other way: they join the incoming list into one string with
 * EmailAddressUtils and hand that text to the base class, so the base class only ever sees text.
 */
namespace cytanor.usersandgroups.api.ui.fields.group
{
	using EmailAddressUtils = cytanor.mail.EmailAddressUtils;
	using UserGroupManager = cytanor.usersandgroups.api.groups.UserGroupManager;
	using UserGroupInfo = cytanor.usersandgroups.api.groups.UserGroupInfo;
	using UserGroupUpdateData = cytanor.usersandgroups.api.ui.fields.UserGroupUpdateData;
	using FieldValue = cytanor.usersandgroups.api.ui.fields.values.FieldValue;
	using UserGroupField = cytanor.usersandgroups.api.UserGroupField;
	using Json = cytanor.lib.json.Json;
	using ClientMessageException = cytanor.http.ClientMessageException;
	using ArrayList = java.util.ArrayList;
	using List = java.util.List;

    public abstract class EmailGroupFieldDefinition : StringListGroupFieldDefinition
	{
		private string toEmailString(object obj)
		{
			List list = (List)obj;
			return EmailAddressUtils.convertEmailAddressesToString(list, false);
		}

		public EmailGroupFieldDefinition(string groupKey, string fieldKey, int prio):base(groupKey, fieldKey, "fieldtype_string_list", prio)
		{
		}

		public EmailGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio):base(groupKey, fieldKey, displayType, prio)
		{
		}

		public override FieldValue getFieldValue(UserGroupInfo userGroup)
		{
			// This starts as an empty string, so when there is no group the default value is not
			// used. Only a null read from an existing group falls back to the field's default.
			string value = "";
            var manager = UserGroupManager.getRecoveryEnabledInstance();
			UserGroupField field = manager.getField(getFieldKey());
			if (userGroup != null)
			{
				value = (string)userGroup.getValue(field);
			}
			if (value == null)
			{
				value = (string)field.getDefaultValue();
			}
			var emails = new ArrayList();
			emails.addAll(EmailAddressUtils.getValidEmailAddressesFrom(value));
			var fv = new FieldValue(new Json().toJson(emails));
			// The field shows in preview only when at least one valid address passed the filter.
			fv.setVisibleInPreview(emails.size() > 0);
			return fv;
		}

		public override void save(UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
		{
			string text = toEmailString(value);
			base.save(userGroup, userGroupUpdateData, text);
		}

		/// <exception cref="T:cytanor.http.ClientMessageException">In case of validation issues.</exception>
		public override void validate(object value)
		{
			string text = toEmailString(value);
			base.validate(text);
		}
	}
}
