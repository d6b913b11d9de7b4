/*
 * Defines the "useraccounttype" search tag, tokenized by the default text tokenizer. Unlike the
 * other tags here, it uses the four-argument base constructor, passing 0 and false.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.usersandgroups.user.search
{
	[SourceFile("SourceFile")]
	public class SearchTagUserAccountType : SearchTag
	{
		public const string KEY = "useraccounttype";

		
		[LineNumberTable(new byte[] {159, 137, 66, 117 })]	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchTagUserAccountType() : base("useraccounttype", TextSearchTokenizer.DEFAULT, 0, false)
		{

		}
	}
}
