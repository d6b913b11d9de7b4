using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagLastAccess : SearchTag
	{
		public const string KEY = "lastaccess";

		/// <summary>
		/// Uses the base constructor that takes no tokenizer, so tokenizing is left to the base
		/// class and SearchDataType.Long.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 138, 66, 123})]
		public SearchTagLastAccess() : base("lastaccess", SearchDataType.Long, 100, "lastaccess", false)
		{
		}
	}
}
