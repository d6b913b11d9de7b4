/*
 * Presents one user account as a read-only map of searchable values. Keys come from the given
 * user-field map or from a fixed list of derived search keys. A lookup first tries the user-field
 * map and otherwise computes a derived value. The entry set combines the account's included fields
 * with every derived key whose value is not null. It is built on the first request and reused
 * after that.
 */
using cytanor.permissions;
using cytanor.usersandgroups.user.search;
using java.util;
using java.util.stream;

namespace cytanor.usersandgroups.api.user.search
{
	internal class UserAccountSearchMap : global::java.util.AbstractMap
	{
		/// <summary>
		/// Derived keys added to the entry set, in this order. A key that getSearchValue does not
		/// handle yields null, so it is left out.
		/// </summary>
		private static string[] searchKeys;

		private readonly UserAccount userAccount;

		private readonly global::java.util.Map userFields;

		private readonly global::cytanor.usersandgroups.api.user.persistence.UserPersistence persistence;

		/// <summary>
		/// Built lazily by entrySet and never refreshed, so later changes to the account do not
		/// show in an entry set already handed out.
		/// </summary>
		private global::java.util.Set cachedEntrySet;

		static UserAccountSearchMap()
		{
			searchKeys = new string[] { "useraccountid", "active", "locked", "loginsettings", "loginid", "useraccounttype", "permissions", "authgroupname", "lastaccess" };
		}

		internal UserAccountSearchMap(UserAccount ua, global::java.util.Map m, global::cytanor.usersandgroups.api.user.persistence.UserPersistence up)
		{
			this.userAccount = ua;
			this.userFields = m;
			this.persistence = up;
		}

		private static string getDisplayName(LoginSettings ls)
		{
			return ls.getDisplayName();
		}

		/// <summary>
		/// Returns null for any key outside the switch, and for authgroupname when no persistence
		/// was given; entrySet treats null as absent.
		/// </summary>
		private object getSearchValue(string str)
		{
			switch (str)
			{
				case "useraccountid":
					return this.userAccount.getID().toString();
				case "active":
					return SearchTagActive.valueAsInt(this.userAccount.isActive());
				case "locked":
					return SearchTagActive.valueAsInt(this.userAccount.getValue(UsersAndGroups.FIELD_USER_LOCKED) != null);
				case "loginsettings":
					return this.userAccount.getLoginSettings();
				case "loginid":
					{
						// Joins the display names of all login settings with a comma and a space,
						// so two settings shown as a and b give "a, b"; no settings give an empty
						// string.
						global::java.util.stream.Stream mapper = this.userAccount.getLoginSettings().stream().map(new LoginSettingsToDisplayName());
						global::java.lang.CharSequence delimiter = global::java.lang.CharSequence.Cast(", ");
						return mapper.collect(Collectors.joining(delimiter));
					}
				case "useraccounttype":
					return this.userAccount.getAccountType();
				case "permissions":
					{
						global::java.util.Set permissions;
						// The master account is reported with every defined permission, whatever
						// is stored on it; other accounts keep only permissions whose ancestor
						// permissions are granted.
						if (UserManager.MASTER_ACCOUNT_ID.equals(this.userAccount.getID()))
						{
							permissions = new global::java.util.HashSet(global::java.util.Arrays.asList(Permission.values()));
						}
						else
						{
							permissions = Permission.filterOutPermissionsWithoutGrantedAncestorPermissions(this.userAccount.getPermissions());
						}
						return permissions;
					}
				case "lastaccess":
					return global::java.lang.Long.valueOf(this.userAccount.getLastAccess());
				case "authgroupname":
					if (this.persistence != null)
					{
						return BaseUserManager.loadAuthGroupNames(this.persistence, this.userAccount.getID());
					}
					break;
			}
			return null;
		}

		public override object get(object key)
		{
			// User-field keys take precedence over derived keys, and unlike entrySet this returns
			// a field's value even when the field is not among the account's included fields.
			UserField userField = (UserField)this.userFields.get(key);
			if (userField != null)
			{
				return this.userAccount.getValue(userField);
			}
			return this.getSearchValue((string)key);
		}

		public override global::java.util.Set entrySet()
		{
			if (this.cachedEntrySet == null)
			{
				global::java.util.Set includedFields = this.userAccount.getIncludedFields();
				global::java.util.HashMap hashMap = new global::java.util.HashMap();
				global::java.util.Iterator iterator = this.userFields.values().iterator();
				while (iterator.hasNext())
				{
					UserField userField = (UserField)iterator.next();
					if (includedFields.contains(userField))
					{
						hashMap.put(userField.getKey(), this.userAccount.getValue(userField));
					}
				}
				string[] array = searchKeys;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					string text = array[i];
					object obj = this.getSearchValue(text);
					if (obj != null)
					{
						hashMap.put(text, obj);
					}
				}
				this.cachedEntrySet = Collections.unmodifiableSet(hashMap.entrySet());
			}
			return this.cachedEntrySet;
		}

		private sealed class LoginSettingsToDisplayName : global::java.util.function.Function
		{
			internal LoginSettingsToDisplayName()
			{
			}

			public object apply(object loginSettings)
			{
				return UserAccountSearchMap.getDisplayName((LoginSettings)loginSettings);
			}

			public global::java.util.function.Function compose(global::java.util.function.Function before)
			{
				return global::java.util.function.Function.__DefaultMethods.compose(this, before);
			}

			public global::java.util.function.Function andThen(global::java.util.function.Function after)
			{
				return global::java.util.function.Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
