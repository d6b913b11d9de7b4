/*
 * Searches the pages of an HTML report and gathers every hit, with the text around it, into one
 * JSON result. The handler owns one HtmlSearchResults and passes its list to each PageSearchReader
 * it creates, so every page appends to the same list. Each reader takes the page's HTML entry out
 * of a packed byte array, converts it to plain text, and matches either a sequence of tokens or a
 * regular expression. When the search ends, writeFinish stores the last page number and serializes
 * all the results as UTF-8 JSON.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.lib.json;
using cytanor.viewer.archive.search;
using cytanor.viewer;
using cytanor.report.renderer.html;
using java.util;
using java.util.regex;
namespace cytanor.report.renderer.html {
    /// <summary>
    /// Search handler for HTML.<br>
    /// </summary>
    public class HtmlSearchHandler : SearchHandler {
        /// <summary>
        /// Contains the search results for the whole search.
        /// </summary>
        private readonly HtmlSearchResults results;

        public HtmlSearchHandler(RenderData data) : base(data)
            => this.results = new HtmlSearchResults();

        /// <summary>
        /// Each reader receives the shared list rather than its own, so hits from all pages end up
        /// in the single collection that writeFinish serializes.
        /// </summary>
        protected internal override SearchReader createSearchReader(byte[] pageData, string[] phraseTokens, int page, int flags)
            => new PageSearchReader(pageData, phraseTokens, page, flags, HtmlSearchResults.GetResults(results));

        /// <summary>
        /// The timestamp is not used here; the output is the collected results plus lastPage,
        /// written as JSON into the builder and then encoded as UTF-8.
        /// </summary>
        protected internal override byte[] writeFinish(int lastPage, long timestamp) {
            java.lang.StringBuilder sb = new java.lang.StringBuilder();
            HtmlSearchResults.SetLastPage(results, lastPage);
            new Json().toJson(results, sb);
            return Encoding.UTF8.GetBytes(sb.toString());
        }

        /// <summary>
        /// A {@link SearchResult} for HTML.
        /// </summary>
        [JsonData]
        internal class HtmlSearchResults : Object {
            /// <summary>
            /// The list of {@link HtmlSearchResult} for all pages. 
            /// </summary>
            private ArrayList results;

            /// <summary>
            /// The last page of this search.
            /// </summary>
            private int lastPage;

            internal HtmlSearchResults() => this.results = new ArrayList();

            /// <summary>
            /// Returns the list itself, so anything added to it becomes part of what writeFinish
            /// serializes.
            /// </summary>
            internal static ArrayList GetResults(HtmlSearchResults searchResults) => searchResults.results;

            internal static void SetLastPage(HtmlSearchResults searchResults, int lastPage) => searchResults.lastPage = lastPage;
        }


        internal class PageSearchReader : SearchReader {
            private readonly string content;
            private readonly string[] phraseTokens;
            private readonly int page;

            private readonly ArrayList results;

            /// <summary>
            /// Size of the shared list when this reader was built; entries below this index come
            /// from readers created earlier.
            /// </summary>
            private readonly int resultsOffset;
            private int flags;

            public PageSearchReader(byte[] pageData, string[] phraseTokens, int page, int flags, ArrayList results)
              : base(pageData, phraseTokens, page, flags, null) {
                this.flags = flags;
                // The entry is looked up by the page number plus ".html", e.g. "3.html" for page
                // 3. If readEntry finds nothing, the text to search is empty.
                this.content = cytanor.editor.HtmlConverter.html2text(PageSearchReader.readEntry(pageData, page + ".html"));
                this.phraseTokens = phraseTokens;
                this.page = page;
                this.results = results;
                this.resultsOffset = results.size();
            }

            private void searchRegex() {
                // With the regex flag only the first phrase token is used, as the whole pattern.
                Pattern pattern = Pattern.compile(this.phraseTokens[0]);
                Matcher matcher = pattern.matcher((java.lang.CharSequence)this.content);
                while (matcher.find()) {
                    int start = matcher.start();
                    int end = matcher.end();
                    string group = matcher.group();
                    // Context is up to 10 characters on each side, clamped to the text. A match
                    // from 4 to 8 in a 12-character text gives preStart -6, raised to 0, and
                    // postEnd 18, lowered to 12.
                    int preStart = start - 10;
                    if (preStart < 0)
                        preStart = 0;
                    int postEnd = end + 10;
                    if (postEnd > this.content.Length)
                        postEnd = this.content.Length;
                    this.results.add(new HtmlSearchResult(this.content.Substring(preStart, start - preStart), group, this.content.Substring(end, postEnd - end), this.page));
                }
            }

            /// <summary>
            /// Walks records that each hold a 4-byte little-endian name length, the UTF-8 name, a
            /// 4-byte little-endian content length and the content, and returns the UTF-8 content
            /// of the first record named name. A name length of -1, any negative length, a length
            /// running past the array, or reaching the end without a match all give an empty
            /// string.
            /// </summary>
            private static string readEntry(byte[] data, string name) {
                int offset = 0;
                while (offset < data.Length) {
                    int nameLength = cytanor.report.util.WebUtils.ReadLittleEndianInt(data, offset);
                    offset += 4;
                    if (nameLength == -1)
                        return "";
                    if (nameLength < 0 || offset + nameLength > data.Length)
                        return "";
                    string entryName = BaseUtils.getStringUTF8(data, offset, nameLength);
                    int contentStart = offset + nameLength;
                    int contentLength = cytanor.report.util.WebUtils.ReadLittleEndianInt(data, contentStart);
                    contentStart += 4;
                    if (contentLength < 0 || contentStart + contentLength > data.Length)
                        return "";
                    if (entryName.Equals(name))
                        return Encoding.UTF8.GetString(data, contentStart, contentLength);
                    offset = contentStart + contentLength;
                }
                return "";
            }

            /// <summary>
            /// Counts the entries added since construction by subtracting the size recorded then.
            /// </summary>
            protected internal override int getSearchCount()
                => this.results.size() - this.resultsOffset;

            protected internal override void search() {
                // The flag value 4 selects a regular-expression search; otherwise phrase tokens
                // are matched word by word.
                bool isRegex = (this.flags & 4) == 4;
                if (!isRegex) {
                    Tokenizer tokenizer = new Tokenizer(this.content);
                    ArrayList tokens = new ArrayList();
                    string nextToken;
                    while ((nextToken = tokenizer.nextToken()) != null)
                        tokens.add(nextToken.Trim());
                    java.lang.StringBuilder phrase = new java.lang.StringBuilder();
                    // Number of window start positions. If the phrase has more tokens than the
                    // page, this is zero or negative and no window is tried.
                    int count = tokens.size() - this.phraseTokens.Length + 1;
                    for (int index = 0; index < count; ++index) {
                        phrase.setLength(0);
                        bool matched = true;
                        for (int offset = 0; offset < this.phraseTokens.Length; ++offset) {
                            string input = (string)tokens.get(index + offset);
                            if (match(input, this.phraseTokens[offset])) {
                                // Each matched token gets a leading space, and substring(1) below
                                // drops only the first one.
                                phrase.append(' ').append(input);
                            }
                            else {
                                matched = false;
                                break;
                            }
                        }
                        if (!matched)
                            continue;
                        // Takes one token of context on each side, empty at the edges of the text.
                        // With tokens a b c d and a two-token phrase matching at index 1, pre is
                        // a, the result is "b c" and post is d. The window moves one token at a
                        // time, so overlapping matches are each recorded.
                        string pre = index != 0 ? (string)tokens.get(index - 1) : "";
                        string post = index + this.phraseTokens.Length >= tokens.size() ? "" : (string)tokens.get(index + this.phraseTokens.Length);
                        this.results.add(new HtmlSearchResult(pre, phrase.substring(1), post, this.page));
                    }
                }
                else
                    this.searchRegex();
            }
        }

        /// <summary>
        /// A single search result.<br>
        /// The content before the result (pre), the result and the content after the result (post).
        /// </summary>
        [JsonData]
        internal class HtmlSearchResult : Object {
            /// <summary>
            /// The content before the search-result.
            /// </summary>
            private string pre;

            /// <summary>
            /// The search result.
            /// </summary>
            private string result;

            /// <summary>
            /// The content after the search result. 
            /// </summary>
            private string post;

            /// <summary>
            /// The page where the result is from.
            /// </summary>
            private int page;

            internal HtmlSearchResult(string pre, string result, string post, int page) {
                this.pre = pre;
                this.result = result;
                this.post = post;
                this.page = page;
            }
        }
    } 
} 
