using cytanor.search.tokenizers;
using Xunit;

namespace tests.search
{
    // Tokenizing, the rule every search index entry and query rests on: words are cut at the
    // delimiters, kept whole without outer delimiters, and given umlaut-free variants.
    public class TokenizerTests
    {
        private static string[] Sorted(java.util.Set set)
        {
            var list = new System.Collections.Generic.List<string>();
            for (var it = set.iterator(); it.hasNext();) list.Add((string)it.next());
            list.Sort(System.StringComparer.Ordinal);
            return list.ToArray();
        }

        [Fact]
        public void TextTokensWithPiecesWholeWordsAndUmlautVariants()
        {
            var tokens = Sorted(TextSearchTokenizer.DEFAULT.tokens("Jürgen (O'Neil-Smith)", 3));
            Assert.Equal(new[] { "Juergen", "Jurgen", "Jürgen", "Neil", "O", "O'Neil-Smith", "Smith" }, tokens);
            Assert.Equal(new[] { "Neil", "O", "Smith" }, Sorted(TextSearchTokenizer.DEFAULT.tokens("(O'Neil-Smith)", 1)));
            Assert.Empty(Sorted(TextSearchTokenizer.DEFAULT.tokens(null, 3)));
        }

        [Fact]
        public void EachPhoneNumberOfAListGetsItsNationalForm()
        {
            var tokens = new PhoneNumberTokenizer().tokens("+49 30 1234, +49 40 5678", 2);
            Assert.True(tokens.contains("0301234"));
            Assert.True(tokens.contains("0405678"));
        }
    }
}
