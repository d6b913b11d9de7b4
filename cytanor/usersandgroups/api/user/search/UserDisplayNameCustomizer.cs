/*
 * Picks a display name for a cached user search entry and reports which entry keys it drew on.
 * getDisplayNameAndListOfIncludedFieldsFor reads values from the map under six configurable keys.
 * It tries, in order, the first and last names, the first email address, the display name of the
 * first login settings object, and finally the account ID. The no-argument constructor fills the
 * keys with fixed lower-case names; the other constructor takes all six from the caller.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user.search
{
	[SourceFile("SourceFile")]
	public class UserDisplayNameCustomizer : java.lang.Object, cytanor.search.DisplayNameCustomizer
	{
		/// <summary>
		/// Map keys read from each cache entry; each one also names its field in the returned
		/// included-fields list.
		/// </summary>
		private string firstNameKey;
		private string lastNameKey;
		private string emailKey;
		private string loginIdKey;
		private string loginSettingsKey;
		private string userAccountIdKey;

		[LineNumberTable(new byte[] {
			159, 131, 162, 105, 104, 104, 104, 105, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserDisplayNameCustomizer(string firstNameKey, string lastNameKey, string emailKey, string loginIdKey,
			string loginSettingsKey, string userAccountIdKey)
		{
			this.firstNameKey = firstNameKey;
			this.lastNameKey = lastNameKey;
			this.emailKey = emailKey;
			this.loginIdKey = loginIdKey;
			this.loginSettingsKey = loginSettingsKey;
			this.userAccountIdKey = userAccountIdKey;
		}

		[LineNumberTable(new byte[] {
			159, 135, 130, 105, 108, 108, 108, 108, 108, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserDisplayNameCustomizer()
		{
			firstNameKey = "firstname";
			lastNameKey = "lastname";
			emailKey = "email";
			loginIdKey = "loginid";
			loginSettingsKey = "loginsettings";
			userAccountIdKey = "useraccountid";
		}

		[Signature("(Lcom/solrivik/search/index/SearchTagProvider;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/search/DisplayNameWithListOfIncludedFields;")]
		[LineNumberTable(new byte[] {
			159, 127, 66, 135, 110, 142, 110, 143, 115, 149,
			104, 104, 104, 120, 108, 110, 139, 110, 110, 177,
			110, 139, 101, 110, 172, 111, 113, 106, 101, 110,
			172, 111, 120, 112, 106, 111, 110, 110, 204, 116,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual cytanor.search.DisplayNameWithListOfIncludedFields getDisplayNameAndListOfIncludedFieldsFor(
			cytanor.search.index.SearchTagProvider searchTagProvider, java.util.Map cacheEntry)
		{
			// Collects the keys whose values went into the returned name; only the chosen branch
			// adds to it.
			java.util.ArrayList arrayList = new java.util.ArrayList();
			object obj1 = cacheEntry.@get(lastNameKey);
			object obj2 = cacheEntry.@get(firstNameKey);
			string str1 = obj1 != null ? java.lang.String.valueOf(obj1) : null;
			string str2 = obj2 != null ? java.lang.String.valueOf(obj2) : null;
			// Null and empty strings both count as absent, so an empty name falls through to the
			// next source.
			int num1 = str1 != null && str1.Length > 0 ? 1 : 0;
			int num2 = str2 != null && str2.Length > 0 ? 1 : 0;
			if (num1 != 0)
			{
				if (num2 != 0)
				{
					// Joined as first name, space, last name: "Ann" and "Lee" give "Ann Lee" (7
					// characters) with both keys listed. Past 50 characters, for example a
					// 30-character first name and a 25-character last name giving 56, only the
					// last name is used.
					var stringBuffer = new java.lang.StringBuffer();
					stringBuffer.append(str2).append(' ').append(str1);
					if (stringBuffer.length() > 50)
					{
						((java.util.List) arrayList).add(lastNameKey);
						return new cytanor.search.DisplayNameWithListOfIncludedFields(str1, arrayList);
					}

					((java.util.List) arrayList).add(firstNameKey);
					((java.util.List) arrayList).add(lastNameKey);
					return new cytanor.search.DisplayNameWithListOfIncludedFields(stringBuffer.ToString(), arrayList);
				}

				((java.util.List) arrayList).add(lastNameKey);
				return new cytanor.search.DisplayNameWithListOfIncludedFields(str1, arrayList);
			}

			if (num2 != 0)
			{
				((java.util.List) arrayList).add(firstNameKey);
				return new cytanor.search.DisplayNameWithListOfIncludedFields(str2, arrayList);
			}

			// Reached only when neither name is present. The email value is turned into a string
			// and its first address extracted; a null result moves on to the login settings.
			object obj3 = cacheEntry.@get(emailKey);
			string str3 = obj3 != null ? java.lang.String.valueOf(obj3) : null;
			string firstEmailAddress = cytanor.mail.EmailAddressUtils.getFirstEmailAddress(str3);
			if (firstEmailAddress != null)
			{
				((java.util.List) arrayList).add(emailKey);
				return new cytanor.search.DisplayNameWithListOfIncludedFields(firstEmailAddress, arrayList);
			}

			object obj4 = cacheEntry.@get(loginSettingsKey);
			string str4;
			// Only the first element is checked. A non-list value, an empty list, or a first
			// element that is not LoginSettings falls through to the account ID.
			if (obj4 is java.util.List && !((java.util.List) obj4).isEmpty())
			{
				object obj5 = ((java.util.List) obj4).@get(0);
				if (obj5 is LoginSettings)
				{
					// Both the login ID and login settings keys are reported, though only the
					// settings value is read here.
					str4 = ((LoginSettings) obj5).getDisplayName();
					((java.util.List) arrayList).add(loginIdKey);
					((java.util.List) arrayList).add(loginSettingsKey);
					return new cytanor.search.DisplayNameWithListOfIncludedFields(str4, arrayList);
				}
			}

			// Last resort, with no presence check: String.valueOf gives the text "null" when the
			// key is missing.
			str4 = java.lang.String.valueOf(cacheEntry.@get(userAccountIdKey));
			((java.util.List) arrayList).add(userAccountIdKey);
			return new cytanor.search.DisplayNameWithListOfIncludedFields(str4, arrayList);
		}
	}
}
