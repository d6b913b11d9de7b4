/*
 * Provides the group-name field of a group editor, with names taken from the authentication group
 * manager's display values. getOptions pages through those names for a search term, and
 * convertFromString turns the chosen JSON option back into a bare name. validate checks that name
 * before save copies it into the update data. allowsCustomValue reports that names outside the
 * list are accepted.
 */
using System;
using System.ComponentModel;
using ikvm.@internal;
using IKVM.Attributes;
using java.util;
using cytanor.http;
using cytanor.lib.util;
using cytanor.usersandgroups.api.groups;
using cytanor.usersandgroups.api.ui.fieldgroups;
using cytanor.usersandgroups.api.user;
using cytanor.lib.json;


namespace cytanor.usersandgroups.api.ui.fields.group
{
	/// <summary>
	/// Offers group names from the external login system and also accepts a free-typed name, which
	/// is placed first in the option list.
	/// </summary>
	[Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/SelectGroupFieldDefinition<Ljava/lang/String;>;")]
	[SourceFile("SourceFile")]
	public class AuthenticationGroupNameFieldDefinition : SelectGroupFieldDefinition
	{
		[LineNumberTable(new byte[]
		{
			159,
			133,
			130,
			105,
			157
		})]
		public override string convertFromString(string value)
		{
			// A value that StringFunctions.isEmpty accepts is returned unchanged, without JSON
			// parsing.
			if (!StringFunctions.isEmpty(value))
			{
				// A non-empty value must be a JSON select option; only its value part is kept, and
				// its label is dropped.
				SelectOption selectOption = (SelectOption)new Json().fromJson(value, ClassLiteral<SelectOption>.Value);
				value = selectOption.getValue();
			}
			return value;
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			116
		})]
		public AuthenticationGroupNameFieldDefinition(int prio) : base(GeneralAuthenticationGroupFieldPanelDefinition.FIELD_PANEL_KEY, "groupname.authentication", prio)
		{
		}

		[LineNumberTable(49)]
		public override string getLabel()
		{
			return UsersAndGroups.getFieldDisplayName("groupname");
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			98,
			136,
			118,
			223,
			2,
			191,
			1,
			3,
			98,
			146
		})]
		[Throws(new string[]
		{
			"cytanor.http.ClientMessageException"
		})]
		public override void validate(object value)
		{
			// The base checks run first, so their errors take precedence over the name checks
			// below.
			base.validate(value);
			// Null and whitespace-only names are rejected before the length check.
			if (value == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim((string)value)))
			{
				throw new ClientMessageException(UsersAndGroups.MSG.getMsg("usersandgroupsmanager.validation.namenotset", new object[0]));
			}
			// The length limit is 100. Any failure of this check is rethrown as a client message
			// carrying the same text.
			try
			{
				BasicFieldValidation.throwIfLengthExceedsLimit((string)value, 100);
			}
			catch (Exception ex)
			{
				throw new ClientMessageException(java.lang.Throwable.instancehelper_getMessage(ex));
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			162,
			111
		})]
		public override void save(UserGroupInfo userGroup, UserGroupUpdateData userGroupUpdateData, object value)
		{
			// The name is stored exactly as given; the trim in validate only affects the emptiness
			// check.
			userGroupUpdateData.setName((string)value);
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			162,
			103,
			100,
			136
		})]
		public override SelectOption getValue(UserGroupInfo groupInfo)
		{
			string text = "";
			// With no group, the option has an empty value and an empty label.
			if (null != groupInfo)
			{
				text = groupInfo.getName();
			}
			return new SelectOption(text, text);
		}

		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		[LineNumberTable(23)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			// Untyped forwarder to convertFromString, so callers holding the generic field type
			// reach the string override.
			return this.convertFromString(str);
		}

		[LineNumberTable(new byte[]
		{
			159,
			119,
			162,
			141,
			103,
			105,
			111,
			134,
			115,
			105,
			111,
			17,
			199
		})]
		public override SelectOptionResult getOptions(UserGroupInfo groupInfo, string searchTerm, int currentSize, int chunkSize)
		{
			List list = AuthGroupManager.getInstance().createDisplayValuesIterator(searchTerm);
			ArrayList arrayList = new ArrayList();
			// Option position currentSize maps to list index currentSize - 1, because the search
			// term occupies the first slot.
			if (currentSize == 0 && chunkSize > 0)
			{
				arrayList.add(new SelectOption(searchTerm, searchTerm));
				currentSize++;
			}
			// Example: currentSize 0 and chunkSize 5 gives currentSize 1 and num = min(5, size),
			// so list indices 0 to 4 follow the term. A later call with currentSize 6 reads
			// indices 5 to 9.
			int num = java.lang.Math.min(currentSize + chunkSize - 1, list.size());
			for (int i = currentSize - 1; i < num; i++)
			{
				string text = (string)list.get(i);
				arrayList.add(new SelectOption(text, text));
			}
			// The total includes the extra search-term option.
			return new SelectOptionResult(list.size() + 1, arrayList);
		}

		[LineNumberTable(115)]
		public override bool allowsCustomValue()
		{
			// Returning true lets a typed name that is not in the list be saved.
			return true;
		}
	}
}
