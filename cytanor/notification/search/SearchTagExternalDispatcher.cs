/*
 * Registers a string search tag under the key notificationsettings, whose values
 * ExternalDispatcherTokenizer turns into the settings keys that have at least one enabled
 * dispatcher outside the web dispatchers.
 */
using System.Runtime.CompilerServices;
using cytanor.search;
using cytanor.search.tokenizers;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.notification.search
{
    [SourceFile("SourceFile")]
    public class SearchTagExternalDispatcher : SearchTag
    {
        public const string KEY = "notificationsettings";

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 138, 98, 127, 4})]
        public SearchTagExternalDispatcher()
            : base(SearchTagExternalDispatcher.KEY, SearchDataType.String,
                new ExternalDispatcherTokenizer(), 200, SearchTagExternalDispatcher.KEY, false)
        {
        }
    }
}
