/*
 * Supplies a search condition that splits user accounts by whether they currently have a recently
 * active login session. Logged-in ids come from scanning the active HTTP sessions. A session
 * counts only if it was accessed within the last 180000 ms and its login processor is a
 * LoginProcessor with a non-null user account id. Logged-out ids are the ids a user search
 * returns, minus the logged-in ones. createSearchExpression maps the condition value to one of
 * these id sets, and createDisplayValuesIterator offers the same localized true and false words as
 * pickable values, both read in the thread's client locale.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.authentication;
using cytanor.authentication.@base;
using cytanor.config.structure.core;
using cytanor.http;
using cytanor.http.servlet;
using cytanor.id;
using cytanor.search.command;
using cytanor.search.index;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.user
{
	[Implements(new string[] { "cytanor.search.command.ConditionTokenMatcher" })]
	[SourceFile("SourceFile")]
	public class LoggedInUsersConditionTokenMatcher : global::java.lang.Object, ConditionTokenMatcher, TokenMatcher, SuggestedTag
	{
		// Collects ids into a HashSet, so a user with several active sessions appears once.
		// Example: with now = 1000000 the cutoff is 820000, so a session last accessed at 800000
		// is skipped and one accessed at 900000 is checked.
		[LineNumberTable(new byte[] {
			159, 124, 66, 135, 110, 103, 125, 107, 106, 106,
			111, 101, 202, 99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/HashSet<Lcom/solrivik/id/GUID;>;")]
		private global::java.util.HashSet getLoggedInUserIds()
		{
			global::java.util.HashSet userIds = new global::java.util.HashSet();
			long minLastAccessTime = global::java.lang.System.currentTimeMillis() - 180000L;
			global::java.util.Iterator sessions = ExpandableHttpSessionListener.getActiveSessions().iterator();
			while (sessions.hasNext())
			{
				global::javax.servlet.http.HttpSession session = (global::javax.servlet.http.HttpSession)sessions.next();
				if (session.getLastAccessedTime() < minLastAccessTime)
				{
					continue;
				}
				// A session whose login processor is anything other than a LoginProcessor,
				// including null, adds nothing.
				object loginProcessor = LoginManager.getLoginProcessor(session);
				if (loginProcessor is LoginProcessor)
				{
					GUID userId = ((LoginProcessor)loginProcessor).getUserAccountID();
					if (userId != null)
					{
						userIds.add(userId);
					}
				}
			}
			return userIds;
		}

		// Builds the complement of getLoggedInUserIds: it takes the ids that the recovery-enabled
		// user search returns for useraccountid and removes every id that is logged in at this
		// moment.
		[LineNumberTable(new byte[] { 159, 118, 66, 127, 6, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
		private global::java.util.Set getLoggedOutUserIds()
		{
			global::java.util.Set userIds = UserManager.getRecoveryEnabledInstance().getSearchEngine().simpleSearch(new SearchCommand("useraccountid", SearchCondition.SearchTermOperator.GT, ""));
			userIds.removeAll(getLoggedInUserIds());
			return userIds;
		}

		[LineNumberTable((ushort)34)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoggedInUsersConditionTokenMatcher()
		{
		}

		[LineNumberTable((ushort)41)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDisplayName()
		{
			return UsersAndGroups.MSG.getMsg("usersandgroupsmanager.loggedinusers.matcher");
		}

		// An empty value and the translation of license.info.true both yield logged-in users, and
		// the translation of license.info.false yields logged-out users; both comparisons ignore
		// case. Any other text yields an empty id set, so the condition matches no one instead of
		// throwing. Example: if the false key translates to "No", a value of "no" selects
		// logged-out users.
		[LineNumberTable(new byte[] {
			159, 130, 130, 137, 143, 103, 127, 0, 143, 127,
			0, 207
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual SearchExpression createSearchExpression([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string value)
		{
			global::java.util.Locale locale;
			if (global::java.lang.String.instancehelper_isEmpty(value))
			{
				return new PrefilteredSearchExpression(getLoggedInUserIds());
			}
			locale = ClientLocale.getThreadLocale();
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(value, CoreSystemStructureProvider.MSG.translate(locale, "license.info.true")))
			{
				return new PrefilteredSearchExpression(getLoggedInUserIds());
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(value, CoreSystemStructureProvider.MSG.translate(locale, "license.info.false")))
			{
				return new PrefilteredSearchExpression(getLoggedOutUserIds());
			}
			return new PrefilteredSearchExpression(global::java.util.Collections.emptySet());
		}

		[LineNumberTable((ushort)106)]
		public virtual bool isSuggestedTag()
		{
			return true;
		}

		// The prefix test lowercases the candidate word but uses startsWith exactly as given, and
		// an empty prefix keeps both words. The kept words are sorted in natural string order
		// because sort receives a null comparator.
		[Signature("(Ljava/lang/String;Ljava/util/function/Predicate;)Ljava/util/Iterator<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[] {
			159, 114, 130, 103, 120, 152, 103, 111, 137, 111,
			137, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.util.Iterator createDisplayValuesIterator(string startsWith, global::java.util.function.Predicate filter)
		{
			global::java.util.Locale locale = ClientLocale.getThreadLocale();
			string trueValue = CoreSystemStructureProvider.MSG.translate(locale, "license.info.true");
			string falseValue = CoreSystemStructureProvider.MSG.translate(locale, "license.info.false");
			global::java.util.ArrayList values = new global::java.util.ArrayList();
			if (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(trueValue), startsWith))
			{
				values.add(trueValue);
			}
			if (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(falseValue), startsWith))
			{
				values.add(falseValue);
			}
			values.sort(null);
			return values.iterator();
		}

		// This member and the two-argument createSearchExpression below delegate to the
		// ConditionTokenMatcher interface defaults, passing this matcher.
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual TokenMatcher.Type getType()
		{
			return ConditionTokenMatcher.__DefaultMethods.getType(this);
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public virtual SearchExpression createSearchExpression(string value, bool exactMatch)
		{
			return ConditionTokenMatcher.__DefaultMethods.createSearchExpression(this, value, exactMatch);
		}
	}
}
