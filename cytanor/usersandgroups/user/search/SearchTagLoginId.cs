/*
 * Defines the "loginid" search tag, tokenized with the default text tokenizer.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagLoginId : SearchTag
	{
		public const string KEY = "loginid";

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 138, 162, 123})]
		public SearchTagLoginId() : base("loginid", TextSearchTokenizer.DEFAULT, 100, "loginid", true)
		{

		}

		/// <summary>
		/// Takes its label from UsersAndGroups under the tag's key rather than from the base class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		[LineNumberTable(27)]
		public override string getDisplayName()
		{
			return UsersAndGroups.getFieldDisplayName(KEY);
		}
	}
}
