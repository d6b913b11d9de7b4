/*
 * Clears the current search in an editor by delegating to the SearchControl stored on it under the
 * "searchController" client property. If that property holds nothing, or holds an object of
 * another type, the action does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt.@event;
using javax.swing;

namespace cytanor.html.actions.search
{
    [Serializable]
    public class SearchClearAction : SolrivikHtmlAction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 138, 130, 110
        })]
        public SearchClearAction() : base("search-clear")
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 136, 130, 105, 109, 105, 142
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void actionPerformed(ActionEvent e)
        {
            // Uses the inherited getEditor rather than getHtmlEditor, so the BaseEditor and
            // popup-invoker lookup does not apply here.
            JEditorPane editor = getEditor(e);
            object clientProperty = editor.getClientProperty("searchController");
            if (clientProperty is SearchControl)
            {
                ((SearchControl)clientProperty).clearSearch();
            }
        }

        [HideFromJava]
        protected SearchClearAction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
