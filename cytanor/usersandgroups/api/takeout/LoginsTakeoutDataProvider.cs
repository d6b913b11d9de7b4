/*
 * Builds the logins section of an account's takeout export. It loads the account through the
 * recovery-enabled user manager, then for each of the account's login settings searches the
 * authentication descriptions for one matching the login source. Each matched login becomes a text
 * entry labelled with the description's display name and holding the login ID, while unmatched
 * logins are dropped. The entries go into a single TakeoutData whose title comes from a message
 * key and whose priority is the same 41 that getPriority reports.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.usersandgroups.api;
using cytanor.usersandgroups.api.user;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

using cytanor.classloader;
namespace cytanor.usersandgroups.api.takeout
{
	[SourceFile("SourceFile")]
	public class LoginsTakeoutDataProvider : global::java.lang.Object, TakeoutDataProvider
	{
        [LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoginsTakeoutDataProvider()
		{
		}

		[Signature("(Lcom/solrivik/id/GUID;)Ljava/util/List<Lcom/solrivik/usersandgroups/api/takeout/TakeoutData;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			109,
			136,
			103,
			127,
			1,
			106,
			100,
			104,
			127,
			5,
			111,
			111,
			106,
			163,
			113,
			106,
			131,
			102,
			101,
			106,
			191,
			0,
			102
		})]
		public virtual global::java.util.List getTakeoutData(cytanor.id.GUID accountID)
		{
			UserAccount userAccount = UserManager.getRecoveryEnabledInstance().getUserAccount(accountID);
			global::java.util.List loginSettings = userAccount.getLoginSettings();
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = loginSettings.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				LoginSettings loginSettings2 = (LoginSettings)iterator.next();
				string loginSource = loginSettings2.getLoginSource();
				string text = null;
				// The description list is fetched again for every login setting, and the search
				// stops at the first match.
				global::java.util.List allAuthenticationDescriptions = LoginManager.getAllAuthenticationDescriptions();
				global::java.util.Iterator iterator2 = allAuthenticationDescriptions.iterator();
				while (true)
				{
					if (!iterator2.hasNext())
					{
						break;
					}
					AuthenticationDescription authenticationDescription = (AuthenticationDescription)iterator2.next();
					// For the source "system", the first description that either has a
					// SystemAuthenticationProvider or is named "system" wins; any other source
					// matches only a description with exactly the same name, and Objects.equals
					// lets a null source match a null name.
					if ("system".Equals(loginSource) && authenticationDescription.getProvider() is SystemAuthenticationProvider)
					{
						text = authenticationDescription.getDisplayName();
						break;
					}
					if (Objects.equals(loginSource, authenticationDescription.getName()))
					{
						text = authenticationDescription.getDisplayName();
						break;
					}
				}
				// A login whose source matched no description gets no entry at all.
				if (text != null)
				{
					string loginID = loginSettings2.getLoginID();
                    global::java.util.ArrayList data = arrayList;
                    TextTakeoutDataEntry.__clinit__();
                    ((global::java.util.List)data).add(new TextTakeoutDataEntry(text, new string[]
                    {
                    loginID
                    }));
				}
			}
			// Always returns a list of exactly one element with a null icon URL; with no matched
			// logins that element still appears, holding an empty entry list.
			return Collections.singletonList(new TakeoutData(global::cytanor.usersandgroups.UsersAndGroups.MSG.getMsg("usersandgroupsmanager.fieldPanelDefinition.logins.name", new object[0]), null, arrayList, 41));
		}

        /// <inheritdoc />
		[LineNumberTable(61)]
		public virtual int getPriority()
		{
			// Equal to the priority given to the TakeoutData built in getTakeoutData.
			return 41;
		}
	}
}
