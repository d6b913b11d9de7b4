/*
 * Presents a user's stay-logged-in sessions as a JSON field and deletes the sessions that the
 * client marks as deleted. getFieldValue loads the sessions from StayLoggedInHandler and flags the
 * one active in the current browser. It also flags any other session whose matching HTTP session
 * was accessed within the last three minutes, swaps the provider name for a display name and
 * serializes the result. save matches each deleted description to a stored session by client ID
 * and hash token and deletes all matches in one call.
 */
using System;
using cytanor.authentication;
using cytanor.authentication.stayloggedin;
using cytanor.authentication.@base;
using cytanor.http;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.usersandgroups.api.ui.fields.values;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using ArrayList = java.util.ArrayList;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace cytanor.usersandgroups.api.ui.fields.user
{
	public class StayLoggedInSessionsUserFieldDefinition : UserFieldDefinition
    {
		public override FieldValue getFieldValue(UserAccount userAccount)
		{
			// Uses an empty list so that a null account produces an empty field.
			object sessions = new ArrayList();
			if (userAccount != null)
			{
				sessions = StayLoggedInHandler.getSessions(userAccount.getID());
			}
			// Compared below by reference, so only this exact instance from the list counts as
			// active in the browser.
			StayLoggedInSession activeSession = StayLoggedInHandler.getActiveSession((java.util.List)sessions);
			ArrayList allAuthenticationDescriptions = new ArrayList(LoginManager.getAllAuthenticationDescriptions());
			ArrayList sessionDescriptions = new ArrayList();
			global::java.util.Iterator iterator = ((java.util.List)sessions).iterator();
			while (iterator.hasNext())
			{
				StayLoggedInSession stayLoggedInSession = (StayLoggedInSession)iterator.next();
				string browserName = stayLoggedInSession.getBrowser().getDisplayName();
				string displayName = stayLoggedInSession.getOS().getDisplayName();
				long lastUse = stayLoggedInSession.getLastUse();
				string provider = stayLoggedInSession.getProvider();
				string clientID = stayLoggedInSession.getClientID();
				string hashToken = stayLoggedInSession.getHashToken();
				bool activeInBrowser = stayLoggedInSession == activeSession;
				bool activeOnDevice = false;
				if (!activeInBrowser)
				{
					// 180000 ms is three minutes, so at time T only HTTP sessions last accessed at
					// T minus 180000 or later count as active.
					long activeThreshold = java.lang.System.currentTimeMillis() - 180000L;
					global::java.util.Collection activeSessions = ExpandableHttpSessionListener.getActiveSessions();
					global::java.util.Iterator iterator2 = activeSessions.iterator();
					while (iterator2.hasNext())
					{
						javax.servlet.http.HttpSession httpSession = (javax.servlet.http.HttpSession)iterator2.next();
						StayLoggedInSession otherSession = (StayLoggedInSession)httpSession.getAttribute(ClassLiteral<StayLoggedInSession>.Value.getName());
						// Skips HTTP sessions that hold no stay-logged-in session, or one whose
						// client ID or hash token differs.
						if (otherSession == null || !java.lang.String.instancehelper_equals(otherSession.getClientID(), clientID) || !java.lang.String.instancehelper_equals(otherSession.getHashToken(), hashToken))
						{
							continue;
						}
						// The first matching HTTP session decides: if it is stale, the search
						// stops with activeOnDevice false, even if a later match would be recent.
						if (httpSession.getLastAccessedTime() < activeThreshold)
						{
							break;
						}
						activeOnDevice = true;
						break;
					}
				}
				// A provider that matches no description keeps its raw name.
				global::java.util.Iterator iterator3 = ((java.util.List)allAuthenticationDescriptions).iterator();
				while (iterator3.hasNext())
				{
					AuthenticationDescription authenticationDescription = (AuthenticationDescription)iterator3.next();
					if (java.lang.String.instancehelper_equals(authenticationDescription.getProvider().name(), provider))
					{
						provider = authenticationDescription.getDisplayName();
					}
				}
				// Sends both the display name and the internal name for the OS and the browser,
				// with the OS name lowercased.
				sessionDescriptions.@add(new StayLoggedInSessionDescription(hashToken, clientID, provider, displayName, java.lang.String.instancehelper_toLowerCase(stayLoggedInSession.getOS().name()), browserName, stayLoggedInSession.getBrowser().name(), lastUse, activeInBrowser, activeOnDevice));
			}
			FieldValue fieldValue = new FieldValue(new Json().toJson(new StayLoggedInSessionDefinition(sessionDescriptions)));
			fieldValue.setVisibleInPreview((sessionDescriptions != null && !((java.util.Collection)sessionDescriptions).isEmpty()) ? true : false);
			return fieldValue;
		}

		public override void save(UserAccount userAccount, UserUpdateData userUpdateData, object value)
		{
			StayLoggedInSessionDefinition stayLoggedInSessionDefinition = (StayLoggedInSessionDefinition)value;
			ArrayList deleted = stayLoggedInSessionDefinition.getDeleted();
			ArrayList sessionsToDelete = new ArrayList();
			// With a null account nothing is deleted, whatever the client submitted.
			if (userAccount != null)
			{
				global::java.util.List sessions = StayLoggedInHandler.getSessions(userAccount.getID());
				global::java.util.Iterator iterator = deleted.iterator();
				while (iterator.hasNext())
				{
					StayLoggedInSessionDescription stayLoggedInSessionDescription = (StayLoggedInSessionDescription)iterator.next();
					global::java.util.Iterator iterator2 = sessions.iterator();
					while (iterator2.hasNext())
					{
						StayLoggedInSession stayLoggedInSession = (StayLoggedInSession)iterator2.next();
						// Objects.equals treats two nulls as equal, and the break stops at the
						// first stored session that matches each description.
						if (java.util.Objects.equals(stayLoggedInSession.getClientID(), stayLoggedInSessionDescription.getClientID()) && java.util.Objects.equals(stayLoggedInSession.getHashToken(), stayLoggedInSessionDescription.getHashToken()))
						{
							((java.util.List)sessionsToDelete).@add(stayLoggedInSession);
							break;
						}
					}
				}
				// Called even when no description matched, in which case the list passed is empty.
				StayLoggedInHandler.deleteSessions(userAccount.getID(), sessionsToDelete);
			}
		}

		public override StayLoggedInSessionDefinition convertFromString(string value)
		{
			if (!StringFunctions.isEmpty(value))
			{
				return (StayLoggedInSessionDefinition)new Json().fromJson(value, ClassLiteral<StayLoggedInSessionDefinition>.Value);
			}
			// Empty input yields a definition with an empty list.
			return new StayLoggedInSessionDefinition(new ArrayList());
		}

		public override string getLabel()
		{
			return null;
		}

		public StayLoggedInSessionsUserFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_stayloggedinsessions", prio)
        {
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object __n7fc0b8c2546d97bcc132cacb(string str) { return convertFromString(str); }


    }
}
