/*
 * Base class for user-account fields that hold e-mail addresses, built on the string-list user
 * field. getFieldValue turns the stored string into a JSON array of the valid addresses found in
 * it. save and validate take a java.util.List, join it into one string and pass that text to the
 * base class.
 */
namespace cytanor.usersandgroups.api.ui.fields.user
{
	using EmailAddressUtils = cytanor.mail.EmailAddressUtils;
	using UserUpdateData = cytanor.usersandgroups.api.ui.fields.UserUpdateData;
	using FieldValue = cytanor.usersandgroups.api.ui.fields.values.FieldValue;
	using UserAccount = cytanor.usersandgroups.api.user.UserAccount;
	using UserField = cytanor.usersandgroups.api.UserField;
	using UserManager = cytanor.usersandgroups.api.user.UserManager;
	using Json = cytanor.lib.json.Json;
	using ClientMessageException = cytanor.http.ClientMessageException;
	using ArrayList = java.util.ArrayList;
	using List = java.util.List;

    public abstract class EmailUserFieldDefinition : StringListUserFieldDefinition
	{
		/// <summary>
		/// The incoming value must be a java.util.List; any other type fails at the cast.
		/// </summary>
		private string toEmailString(object obj)
		{
			List list = (List)obj;
			return EmailAddressUtils.convertEmailAddressesToString(list, false);
		}

		public EmailUserFieldDefinition(string groupKey, string fieldKey, int prio):base(groupKey, fieldKey, "fieldtype_string_list", prio)
		{
		}

		public EmailUserFieldDefinition(string groupKey, string fieldKey, string displayType, int prio):base(groupKey, fieldKey, displayType, prio)
		{
		}

		public override FieldValue getFieldValue(UserAccount userAccount)
		{
			// With a null account the empty string stays and the default value is skipped. Only a
			// null stored value falls back to the default.
			string value = "";
			UserField field = UserManager.getRecoveryEnabledInstance().getField(getFieldKey());
			if (userAccount != null)
			{
				value = (string)userAccount.getValue(field);
			}
			if (value == null)
			{
				value = (string)field.getDefaultValue();
			}
			var emails = new ArrayList();
			emails.addAll(EmailAddressUtils.getValidEmailAddressesFrom(value));
			var fv = new FieldValue(new Json().toJson(emails));
			// The field is hidden from preview when no valid address was found.
			fv.setVisibleInPreview(emails.size() > 0);
			return fv;
		}

		public override void save(UserAccount userAccount, UserUpdateData userUpdateData, object value)
		{
			string text = toEmailString(value);
			base.save(userAccount, userUpdateData, text);
		}

		/// <exception cref="T:cytanor.http.ClientMessageException">In case of validation issues.</exception>
		public override void validate(object value)
		{
			string text = toEmailString(value);
			base.validate(text);
		}
	}
}
