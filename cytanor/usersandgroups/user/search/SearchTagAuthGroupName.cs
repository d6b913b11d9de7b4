/*
 * Defines the "authgroupname" search tag, whose tokenizer takes the tokens ready-made from the
 * indexed value instead of deriving them.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagAuthGroupName : SearchTag
	{
		public const string KEY = "authgroupname";

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[] {159, 138, 162, 100, 137})]
		private static Set toTokens(object obj, int option)
		{
			if (obj == null)
			{
				return Collections.emptySet();
			}

			return (Set) obj;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		
		[LineNumberTable(new byte[] {159, 138, 130, 255, 1, 70})]
		public SearchTagAuthGroupName() : base("authgroupname", new SearchTagAuthGroupName.AuthGroupNameTokenizer(), 100, "authgroupname", false)
		{

		}

		[SpecialName]
		private sealed class AuthGroupNameTokenizer : SearchTokenizer
		{
			public Set tokens(object value, int option)
			{
				return SearchTagAuthGroupName.toTokens(value, option);
			}
		}
	}
}
