/*
 * Exercises the search layer without files behind it. BinaryTagIndex instances get their values
 * added or changed per id, then are checked through their min and max tokens or a search into an
 * IdResultHolder. IndexSearchEngine takes its tags before its data, and then a
 * TextSearchCommandBuilder turns a typed phrase into its conditions. The veto test moves the
 * status from starting to failed and reads the resulting message.
 */
using cytanor.search;
using cytanor.search.command;
using cytanor.search.index;
using cytanor.search.tokenizers;
using cytanor.search.veto;
using Xunit;

namespace tests.search
{
    // The search index kept in memory (no index directory): tag indexes as the cache's changes
    // update them, the phrase a user types turned into conditions, and the start's index veto.
    public class SearchIndexTests
    {
        /// <summary>
        /// Data with no entries: every lookup gives null and iteration is empty, so the built
        /// expression comes only from the phrase and the registered tags.
        /// </summary>
        private sealed class EmptyCache : AbstractSearchDataCache
        {
            public override java.util.Map getCacheEntry(object id) => null;
            public override java.util.Iterator iterator() => java.util.Collections.emptyIterator();
        }

        [Fact]
        public void DroppingOneOfTwoCaseVariantsKeepsTheSharedToken()
        {
            var index = new BinaryTagIndex(null, null, new SearchTag("login", SearchDataType.ID, TextSearchTokenizer.DEFAULT, 1, "login", false));
            index.addValue("1", "Abc abc");
            // The old text gives the tokens "Abc" and "abc" for id 1; after the update only "abc"
            // may remain, so it is the minimum.
            index.updateValue("1", "Abc abc", "abc");
            Assert.Equal("abc", index.getMinToken());
        }

        [Fact]
        public void ANumberFieldChangedFromNullToSeveralValuesIndexesEach()
        {
            var index = new BinaryTagIndex(null, null, new SearchTag("rooms", SearchDataType.Integer, 1, "rooms", false));
            index.addValue("1", null);
            // The old null value held no tokens; each list element becomes its own token, so 5 is
            // the minimum and 7 the maximum.
            index.updateValue("1", null, java.util.Arrays.asList(java.lang.Integer.valueOf(5), java.lang.Integer.valueOf(7)));
            Assert.Equal(new object[] { java.lang.Integer.valueOf(5), java.lang.Integer.valueOf(7) }, new[] { index.getMinToken(), index.getMaxToken() });
        }

        // 512 values split the root; the key that now separates the halves gets a second id.
        [Fact]
        public void AnIdAddedUnderASeparatorKeyIsFound()
        {
            var index = new BinaryTagIndex(null, null, new SearchTag("rooms", SearchDataType.Integer, 1, "rooms", false));
            for (int i = 0; i < 512; i++) index.addValue("" + i, java.lang.Integer.valueOf(i));
            // Id "x" joins id "256" under the same key, and the Equals search must return both.
            index.addValue("x", java.lang.Integer.valueOf(256));
            var found = new IdResultHolder();
            index.search(java.lang.Integer.valueOf(256), new SearchCondition(null, SearchCondition.SearchTermOperator.Equals, "256"), found, null);
            Assert.True(((java.util.HashSet)found.workingContainer).contains("x"));
        }

        [Fact]
        public void TextAfterAnUnknownTagNameIsNotTaggedAgain()
        {
            var engine = new IndexSearchEngine();
            engine.addTag(new SearchTag("city", 1));
            engine.setData(new EmptyCache());
            var expression = new TextSearchCommandBuilder(engine, "city: Berlin x: Mitte").build().getSearchExpression();
            // Only "city" is registered, so the expectation is that "Mitte" becomes a lowercased
            // StartsWith condition with no tag.
            Assert.True(expression.contains(new SearchCondition(null, SearchCondition.SearchTermOperator.StartsWith, "mitte")));
        }

        [Fact]
        public void AFailedIndexBuildShowsTheFailureAsStatus()
        {
            var veto = new SearchIndexVeto("Users");
            // The semaphore is taken before both status changes and is expected to show the latest
            // one.
            var semaphore = veto.getVetoSemaphore();
            veto.setStatusToStartingInitOfIndex(new IndexSearchEngine());
            veto.setStatusToFailedInitOfIndex();
            var messages = new cytanor.classloader.I18nMessages("cytanor.search.veto.LanguageResources", veto);
            // The expected text comes from the veto's own message bundle, filled with the index
            // name.
            Assert.Equal(messages.getMsg("failedInitOfIndex", "Users"), semaphore.getStatusMessage());
        }
    }
}
