/*
 * Defines the "loginsettings" search tag, which indexes each login setting of a user as one token
 * of the form source|lowercased login ID. settingsAsToken builds that token and is public, so the
 * same format can be produced outside the tokenizer. The private tokenizer turns a list of
 * LoginSettings into a set of such tokens.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using cytanor.usersandgroups.api.user;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagLoginSettings : SearchTag
	{
		public const string KEY = "loginsettings";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 134, 162, 110, 141})]
		[DynamicAnnotation(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})]
		public static string settingsAsToken(string loginSource, string loginID)
		{
			if (String.instancehelper_equals("system", loginSource))
			{
				loginID = String.instancehelper_replace(loginID, '/', '\\');
			}

			return new StringBuilder().append(loginSource).append("|").append(String.instancehelper_toLowerCase(loginID)).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		private static SearchTokenizer createTokenizer()
		{
			return new SearchTagLoginSettings.LoginSettingsTokenizer();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[] {159, 131, 162, 104, 152, 135, 110, 154, 103, 125, 123, 99})]
		private static Set toTokens(object obj, int option)
		{
			List list = (List) obj;
			int num = list.size();

			if (num == 0)
			{
				return Collections.EMPTY_SET;
			}

			if (num == 1)
			{
				LoginSettings loginSettings = (LoginSettings) list.@get(0);
				return Collections.singleton(settingsAsToken(loginSettings.getLoginSource(), loginSettings.getLoginID()));
			}

			HashSet hashSet = new HashSet();
			Iterator iterator = list.iterator();

			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				LoginSettings loginSettings2 = (LoginSettings) iterator.next();
				hashSet.add(settingsAsToken(loginSettings2.getLoginSource(), loginSettings2.getLoginID()));
			}

			return hashSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 136, 98, 127, 1})]
		public SearchTagLoginSettings() : base("loginsettings", SearchDataType.ID, createTokenizer(), 100, "loginsettings", false)
		{

		}

		[SpecialName]
		private sealed class LoginSettingsTokenizer : SearchTokenizer
		{
			public Set tokens(object value, int option)
			{
				return SearchTagLoginSettings.toTokens(value, option);
			}
		}
	}
}
