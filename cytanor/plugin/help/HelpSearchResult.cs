/*
 * Bundles the tokens a help search used with the records it found. The constructor rejects null
 * lists but keeps both lists exactly as given without copying them. Later changes the caller makes
 * to either list therefore show through the getters, and empty lists are accepted.
 */
using System;

namespace cytanor.plugin.help
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class HelpSearchResult : global::java.lang.Object
    {
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Ljava/lang/String;>;")]
        private global::java.util.List searchableTokens;

        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/solrivik/plugin/help/HelpSearchRecord;>;")]
        private global::java.util.List helpPageRecords;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<Lcom/solrivik/plugin/help/HelpSearchRecord;>;)V")]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 138, 162, 105, 100, 145, 100, 145, 104, 104 })]
        public HelpSearchResult(global::java.util.List searchableTokens, global::java.util.List helpPageRecords)
        {
            // Null checks run before any field is set, so a failed construction leaves no
            // half-filled object.
            if (searchableTokens == null)
            {
                string tokensMessage = "given list of searchable tokens must not be null";
                throw new global::java.lang.IllegalArgumentException(tokensMessage);
            }
            if (helpPageRecords == null)
            {
                string recordsMessage = "given list of help page records must not be null";
                throw new global::java.lang.IllegalArgumentException(recordsMessage);
            }
            this.searchableTokens = searchableTokens;
            this.helpPageRecords = helpPageRecords;
        }

        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Ljava/lang/String;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(35)]
        public virtual global::java.util.List getSearchableTokens()
        {
            // Returns the stored list itself, so callers can change it in place.
            return this.searchableTokens;
        }

        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/solrivik/plugin/help/HelpSearchRecord;>;")]
        [global::IKVM.Attributes.LineNumberTableAttribute(43)]
        public virtual global::java.util.List getHelpPageRecords()
        {
            // Also returns the stored list itself, with no copy and no sorting applied here.
            return this.helpPageRecords;
        }
    }
}
