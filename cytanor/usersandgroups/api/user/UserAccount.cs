/*
 * Holds an immutable snapshot of one user account: its ID, type, active flag, modification and
 * access timestamps, field data, login settings and permissions. Instances come only from the
 * static factories, which all go through the private constructor that copies the field data and
 * the two collections, so later changes by the caller do not reach the account. Changes are
 * modelled by copyWith, which builds a new account rather than altering this one. getDisplayName
 * derives a readable name from the field data with several fallbacks.
 */
using cytanor.id;
using cytanor.mail;
using cytanor.usersandgroups.api;
using java.lang;

namespace cytanor.usersandgroups.api.user
{
	public class UserAccount : Object
	{
		private readonly GUID accountID;

		private readonly UserAccountType accountType;

		private readonly bool active;

		private readonly long lastModified;

		private readonly long lastAccess;

		/// <summary>
		/// Private copy of the field data taken in the constructor; getValue hands out copies of
		/// its values too.
		/// </summary>
		private readonly MutableUserData userData;

		private readonly global::java.util.Set permissions;

		private readonly global::java.util.List loginSettings;

		/// <summary>
		/// Tries, in order, "last first" when both names are non-empty, then the first name, the
		/// last name, the first address in the email field, the display name of the first login
		/// setting, and finally the account ID string.
		/// </summary>
		public virtual string getDisplayName()
		{
			string firstName = (string)this.getValue(UsersAndGroups.FIELD_FIRSTNAME);
			string lastName = (string)this.getValue(UsersAndGroups.FIELD_LASTNAME);
			bool hasFirstName = firstName != null && String.instancehelper_length(firstName) > 0;
			bool hasLastName = lastName != null && String.instancehelper_length(lastName) > 0;
			if (hasFirstName)
			{
				if (hasLastName)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.append(lastName).append(' ').append(firstName);
					// A 30-character last name with a 25-character first name gives 56 characters,
					// over the limit of 50, so only the first name is returned.
					if (stringBuilder.length() > 50)
					{
						return firstName;
					}
					return stringBuilder.toString();
				}
				return firstName;
			}
			else
			{
				if (hasLastName)
				{
					return lastName;
				}
				string value = (string)this.getValue(UsersAndGroups.FIELD_EMAIL);
				string firstEmailAddress = EmailAddressUtils.getFirstEmailAddress(value);
				if (firstEmailAddress != null)
				{
					return firstEmailAddress;
				}
				if (!this.loginSettings.isEmpty())
				{
					return ((LoginSettings)this.loginSettings.get(0)).getDisplayName();
				}
				return this.accountID.toString();
			}
		}

		public virtual object getValue(UserField field)
		{
			object obj = this.userData.get(field);
			// Stored values pass through the field's copyValue, so callers do not receive the
			// object held in userData; missing values give null.
			return (obj != null) ? field.copyValue(obj) : null;
		}

		public virtual bool isActive()
		{
			return this.active;
		}

		public virtual GUID getID()
		{
			return this.accountID;
		}

		public virtual global::java.util.List getLoginSettingsFor(string loginSource)
		{
			// Returns a new list of the settings whose login source equals the argument, in their
			// stored order; the list is empty if none match.
			return (global::java.util.List)this.loginSettings.stream().filter(new UserAccount.LoginSourcePredicate(loginSource)).collect(global::java.util.stream.Collectors.toList());
		}

		public virtual global::java.util.Set getPermissions()
		{
			// The set is unmodifiable; Java's wrapper throws UnsupportedOperationException on any
			// change.
			return this.permissions;
		}

		public virtual global::java.util.List getLoginSettings()
		{
			return this.loginSettings;
		}

		public virtual UserAccountType getAccountType()
		{
			return this.accountType;
		}

		private static bool matchesLoginSource(string loginSource, LoginSettings settings)
		{
			return String.instancehelper_equals(settings.getLoginSource(), loginSource);
		}

		public static UserAccount createForActiveUser(GUID accountID, UserAccountType accountType, long lastModified, long lastAccess, MutableUserData userData, global::java.util.List loginSettings, global::java.util.Set permissions)
		{
			return new UserAccount(accountID, accountType, lastModified, lastAccess, userData, loginSettings, permissions, true);
		}

		public virtual long getLastAccess()
		{
			return this.lastAccess;
		}

		private sealed class LoginSourcePredicate : global::java.util.function.Predicate
		{
			private readonly string loginSource;

			internal LoginSourcePredicate(string loginSource)
			{
				this.loginSource = loginSource;
			}

			public bool test(object item)
			{
				return UserAccount.matchesLoginSource(this.loginSource, (LoginSettings)item);
			}

			public global::java.util.function.Predicate and(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.and(this, other);
			}

			public global::java.util.function.Predicate negate()
			{
				return global::java.util.function.Predicate.__DefaultMethods.negate(this);
			}

			public global::java.util.function.Predicate or(global::java.util.function.Predicate other)
			{
				return global::java.util.function.Predicate.__DefaultMethods.or(this, other);
			}
		}

		public virtual global::java.util.Set getIncludedFields()
		{
			return this.userData.getIncludedFields();
		}

		public static UserAccount create(GUID accountID, UserAccountType accountType, long lastModified, long lastAccess, MutableUserData userData, global::java.util.List loginSettings, global::java.util.Set permissions, bool active)
		{
			return new UserAccount(accountID, accountType, lastModified, lastAccess, userData, loginSettings, permissions, active);
		}

		private UserAccount(GUID accountID, UserAccountType accountType, long lastModified, long lastAccess, MutableUserData userData, global::java.util.List loginSettings, global::java.util.Set permissions, bool active)
		{
			this.accountID = accountID;
			this.accountType = accountType;
			this.lastModified = lastModified;
			this.lastAccess = lastAccess;
			this.userData = userData.copy();
			// Copying before wrapping matters: an unmodifiable view alone would still reflect
			// later changes to the caller's list.
			this.loginSettings = global::java.util.Collections.unmodifiableList(new global::java.util.ArrayList(loginSettings));
			this.permissions = global::java.util.Collections.unmodifiableSet(new global::java.util.HashSet(permissions));
			this.active = active;
		}

		public static UserAccount createForInactiveUser(GUID accountID, UserAccountType accountType, long lastModified, long lastAccess, MutableUserData userData, global::java.util.List loginSettings, global::java.util.Set permissions)
		{
			return new UserAccount(accountID, accountType, lastModified, lastAccess, userData, loginSettings, permissions, false);
		}

		public virtual long getLastModified()
		{
			return this.lastModified;
		}

		/// <summary>
		/// Only lastModified changes; the other data passes through create, so the new account
		/// takes fresh copies of it.
		/// </summary>
		public virtual UserAccount copyWith(long lastModified)
		{
			return UserAccount.create(this.accountID, this.accountType, lastModified, this.lastAccess, this.userData, this.loginSettings, this.permissions, this.active);
		}

		public virtual UserAccount copyWith(bool active, long lastModified)
		{
			return UserAccount.create(this.accountID, this.accountType, lastModified, this.lastAccess, this.userData, this.loginSettings, this.permissions, active);
		}
	}
}
