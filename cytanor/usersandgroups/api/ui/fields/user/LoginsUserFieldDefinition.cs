/*
 * Builds and saves the list of logins attached to a user account, exchanged with the client as
 * JSON. getFieldValue matches each of the account's LoginSettings to an authentication description
 * and serializes the matches, adding the system provider's label for users-and-groups managers.
 * putLoginInSession stages new logins in the HTTP session, keyed by a uid. save later adds the
 * staged logins whose uid appears in the submitted list, and removes existing logins from known
 * sources that the list no longer contains. For an added login to be applied, putLoginInSession
 * must run in the same session before save.
 */
using System;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.http.servlet;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.permissions;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using javax.servlet.http;
using ArrayList = java.util.ArrayList;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.ui.fields.user
{
	public partial class LoginsUserFieldDefinition : UserFieldDefinition
    {
		// The HTTP session attribute under which putLoginInSession keeps new logins until save.
		private const string SESSION_KEY = "LoginsUserFieldDefinition.newLogins";

		public override FieldValue getFieldValue(UserAccount userAccount)
		{
			// Uses an empty list so that a null account produces an empty field.
			object loginSettingsList = new ArrayList();
			if (userAccount != null)
			{
				loginSettingsList = userAccount.getLoginSettings();
			}
			// Copied once, so the inner loop reuses the same snapshot for every login.
			ArrayList allAuthenticationDescriptions = new ArrayList(LoginManager.getAllAuthenticationDescriptions());
			ArrayList loginDescriptions = new ArrayList();
			global::java.util.Iterator iterator = ((java.util.List)loginSettingsList).iterator();
			while (iterator.hasNext())
			{
				LoginSettings loginSettings = (LoginSettings)iterator.next();
				// The result feeds the deletable flag of each LoginDescription, and here it is
				// always true.
				bool deletable = isDeletable((java.util.List)loginSettingsList, loginSettings, userAccount);
				string loginSource = loginSettings.getLoginSource();
				string loginID = loginSettings.getLoginID();
				string displayName = loginSettings.getDisplayName();
				// Defaults to the login source and is replaced by the provider's name only when a
				// description's name matches the source.
				string providerName = loginSource;
				AuthenticationDescription authenticationDescription = null;
				global::java.util.Iterator iterator2 = ((java.util.List)allAuthenticationDescriptions).iterator();
				while (iterator2.hasNext())
				{
					AuthenticationDescription authenticationDescription2 = (AuthenticationDescription)iterator2.next();
					// The source "system" is matched by provider type, not by name, so for it
					// providerName stays "system".
					if (java.lang.String.instancehelper_equals("system", loginSource))
					{
						if (authenticationDescription2.getProvider() is SystemAuthenticationProvider)
						{
							authenticationDescription = authenticationDescription2;
							break;
						}
					}
					else if (java.lang.String.instancehelper_equals(authenticationDescription2.getName(), loginSource))
					{
						authenticationDescription = authenticationDescription2;
						providerName = authenticationDescription2.getProvider().name();
						break;
					}
				}
				// A login whose source matches no description is left out of the field entirely.
				if (authenticationDescription != null)
				{
					string name = authenticationDescription.getName();
					string displayName2 = authenticationDescription.getDisplayName();
					string color = authenticationDescription.getColor();
					loginDescriptions.@add(new LoginDescription(providerName, name, displayName2, color, loginID, displayName, deletable));
				}
			}
			// Stays null unless the current user holds the users-and-groups manager permission and
			// a system provider is registered.
			string systemminimalloginlabel = null;
			if (SystemPermissionChecker.checkAccess(UsersAndGroups.PERMISSION_USERS_AND_GROUPS_MANAGER))
			{
				global::java.util.List allAuthenticationDescriptions2 = LoginManager.getAllAuthenticationDescriptions();
				global::java.util.Iterator iterator3 = allAuthenticationDescriptions2.iterator();
				while (iterator3.hasNext())
				{
					AuthenticationDescription authenticationDescription3 = (AuthenticationDescription)iterator3.next();
					if (authenticationDescription3.getProvider() is SystemAuthenticationProvider)
					{
						systemminimalloginlabel = authenticationDescription3.getDisplayName();
						break;
					}
				}
			}
			LoginSettingsDescription loginSettingsDescription = new LoginSettingsDescription(loginDescriptions, systemminimalloginlabel);
			Json json = new Json();
			string jsonValue = json.toJson(loginSettingsDescription);
			FieldValue fieldValue = new FieldValue(jsonValue);
			// The field is shown in the preview only when at least one login was matched.
			fieldValue.setVisibleInPreview((loginDescriptions != null && !((java.util.List)loginDescriptions).isEmpty()) ? true : false);
			return fieldValue;
		}

		public override void save(UserAccount userAccount, UserUpdateData userUpdateData, object value)
		{
			HttpSession httpSession = SessionStore.getHttpSession();
			// This is null when putLoginInSession never ran in this session, and then no logins
			// are added.
			java.util.HashMap hashMap = (java.util.HashMap)httpSession.getAttribute(SESSION_KEY);
			// A null account has no existing logins, so nothing can be removed.
			global::java.util.List list = userAccount == null ? java.util.Collections.emptyList() : userAccount.getLoginSettings();
			LoginSettingsDescription loginSettingsDescription = (LoginSettingsDescription)value;
			global::java.util.List logins = loginSettingsDescription.getLogins();
			global::java.util.Iterator iterator = logins.iterator();
			while (iterator.hasNext())
			{
				LoginDescription loginDescription = (LoginDescription)iterator.next();
				if (hashMap != null)
				{
					// Only submitted entries whose uid was staged are added; any other submitted
					// entry adds nothing.
					LoginSettings loginSettings = (LoginSettings)hashMap.@get(loginDescription.getUid());
					if (loginSettings != null)
					{
						userUpdateData.addAddedLoginSettings(loginSettings);
					}
				}
			}
			global::java.util.Iterator iterator2 = list.iterator();
			while (iterator2.hasNext())
			{
				LoginSettings login = (LoginSettings)iterator2.next();
				// Any existing login with a known source that the client no longer lists is removed;
				// an empty client list removes every such login.
				if (!containsLogin(logins, login) && isKnownLoginSource(login.getLoginSource()))
				{
					userUpdateData.addRemovedLoginSettings(login);
				}
			}
		}

		/// <summary>
		/// Stages a login under uid in a per-session map, creating and storing the map on first
		/// use; reusing a uid replaces the earlier login.
		/// </summary>
		public static void putLoginInSession(string uid, LoginSettings login)
		{
            // A null uid or login throws NullPointerException before the session is touched.
            java.util.Objects.requireNonNull(uid);
            java.util.Objects.requireNonNull(login);

            HttpSession httpSession = SessionStore.getHttpSession();
			java.util.HashMap hashMap = (java.util.HashMap)httpSession.getAttribute(SESSION_KEY);
			if (hashMap == null)
			{
				hashMap = new java.util.HashMap();
				httpSession.setAttribute(SESSION_KEY, hashMap);
			}
			hashMap.put(uid, login);
		}

		/// <summary>
		/// A submitted entry matches when its login type or its provider equals the stored source
		/// and the login IDs are equal. For example, a "system" login matches, since getFieldValue
		/// gave it provider "system" and the same ID.
		/// </summary>
		private bool containsLogin(global::java.util.List l, LoginSettings ls)
		{
			global::java.util.Iterator iterator = l.iterator();
			while (iterator.hasNext())
			{
				LoginDescription loginDescription = (LoginDescription)iterator.next();
				if ((java.util.Objects.equals(loginDescription.getLogintype(), ls.getLoginSource()) || java.util.Objects.equals(loginDescription.getProvider(), ls.getLoginSource())) && java.util.Objects.equals(loginDescription.getLoginID(), ls.getLoginID()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same rule as getFieldValue: "system" is known when any description has a
		/// SystemAuthenticationProvider, and any other source is known when a description has
		/// exactly that name.
		/// </summary>
		private bool isKnownLoginSource(string loginSource)
		{
			global::java.util.Iterator iterator = LoginManager.getAllAuthenticationDescriptions().iterator();
			while (iterator.hasNext())
			{
				AuthenticationDescription description = (AuthenticationDescription)iterator.next();
				if (java.lang.String.instancehelper_equals("system", loginSource) ? description.getProvider() is SystemAuthenticationProvider : java.lang.String.instancehelper_equals(description.getName(), loginSource))
				{
					return true;
				}
			}
			return false;
		}

		protected internal virtual bool isDeletable(global::java.util.List loginSettings, LoginSettings login, UserAccount userAccount)
		{
			return true;
		}

		public override LoginSettingsDescription convertFromString(string value)
		{
			// Empty input yields an empty list with no system label. Passed to save, that removes
			// every login from a known source.
			if (!StringFunctions.isEmpty(value))
			{
				return (LoginSettingsDescription)new Json().fromJson(value, ClassLiteral<LoginSettingsDescription>.Value);
			}
			return new LoginSettingsDescription(new ArrayList(), null);
		}

		public override string getLabel()
		{
			return null;
		}

		public LoginsUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_logins", prio)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object __n7fc0b8c2546d97bcc132cacb(string str) { return convertFromString(str); }
	}
}
