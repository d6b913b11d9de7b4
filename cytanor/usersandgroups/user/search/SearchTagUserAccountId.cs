/*
 * Defines the ID-typed "useraccountid" search tag, whose tokenizer indexes an account ID as a
 * single text token.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{

	[SourceFile("SourceFile")]
	public class SearchTagUserAccountId : SearchTag
	{
		public const string KEY = "useraccountid";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(17)]
		private static Set toTokens(object obj, int option)
		{
			return Collections.singleton(Object.instancehelper_toString(obj));
		}
		
		[LineNumberTable(new byte[] {159, 138, 98, 127, 6})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchTagUserAccountId() : base("useraccountid", SearchDataType.ID, new SearchTagUserAccountId.UserAccountIdTokenizer(), 100, "useraccountid", false)
		{

		}

		[SpecialName]
		private sealed class UserAccountIdTokenizer : SearchTokenizer
		{
			public Set tokens(object value, int option)
			{

				return SearchTagUserAccountId.toTokens(value, option);
			}
		}
	}
}
