/*
 * Highlights every match of a regular expression in an editor's text and, when asked, selects the
 * match nearest the caret in the search direction. doHighlight scans the full document text and
 * records each non-empty match as a Dimension, with width as the start offset and height as the
 * end offset. It replaces the previous search highlights with new ones and returns the number of
 * matches. The selection step moves the caret to one end of the current selection, then picks the
 * next or previous match from there, wrapping around at either end. That match is selected through
 * two tasks queued on the event-dispatch thread. Only highlights drawn with the shared PAINTER
 * count as search highlights, so other highlights in the editor are left in place.
 */
using System.Runtime.CompilerServices;
using cytanor.html.utils;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.lang;
using java.util;
using java.util.regex;
using javax.swing;
using javax.swing.text;
using List = java.util.List;

namespace cytanor.html.actions.search
{
    public class DefaultSearchHighlighter : java.lang.Object, ISearchHighlighter
    {
        /// <summary>
        /// One painter is shared by all instances; clearHighlights recognises search highlights by
        /// identity with this exact object.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
        private static DefaultHighlighter.DefaultHighlightPainter PAINTER;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private JEditorPane editor;

        [LineNumberTable(new byte[]
        {
            159, 123, 162, 103, 109, 156, 191, 12,
            3, 99, 136, 102
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<Ljava/awt/Dimension;>;)V")]
        private void markHighlights(List positions)
        {
            // Earlier search highlights are removed first so that results from a previous pattern
            // do not linger.
            clearHighlights();
            Highlighter highlighter = editor.getHighlighter();
            Iterator iterator = positions.iterator();
            while (iterator.hasNext())
            {
                Dimension dimension = (Dimension)iterator.next();
                try
                {
                    // A range the highlighter rejects is logged and skipped, and the remaining
                    // ranges are still added.
                    highlighter.addHighlight(dimension.width, dimension.height, PAINTER);
                }
                catch (BadLocationException badLocationException)
                {
                    Logger.error(badLocationException);
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 111, 129, 67, 109, 127, 10, 109,
            202, 110, 121, 122, 42, 233, 71, 191,
            3, 3, 99, 136, 237, 79
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<Ljava/awt/Dimension;>;Z)V")]
        private void markCurrent(List positions, bool forward)
        {
            Caret caret = editor.getCaret();
            // Searching forward starts from the selection's later end and searching backward from
            // its earlier end, so the match already selected is stepped over. For example, dot 20
            // and mark 17 give 20 forward and 17 backward, which skips a selected match at 17 to
            // 20 in both directions.
            int caretPosition = forward ? Math.max(caret.getDot(), caret.getMark()) : Math.min(caret.getDot(), caret.getMark());
            // Setting the caret position collapses any existing selection to that point before the
            // new match is selected.
            editor.setCaretPosition(caretPosition);
            Dimension dimension = findPosition(positions, caretPosition, forward);
            // Each focus listener receives a FOCUS_GAINED event marked temporary, with the editor
            // as its source, although focus does not actually move.
            FocusListener[] focusListeners = editor.getFocusListeners();
            FocusEvent focusEvent = new FocusEvent(editor, FocusEvent.FOCUS_GAINED, true);
            foreach (FocusListener focusListener in focusListeners)
            {
                focusListener.focusGained(focusEvent);
            }
            try
            {
                // Blocks the calling thread for 10 milliseconds before queueing the selection; any
                // exception thrown here is only logged.
                Thread.sleep(10L);
            }
            catch (Exception ex)
            {
                Logger.error(ex);
            }
            // The match is selected later on the event-dispatch thread by SelectPositionTask.
            SwingUtilities.invokeLater(new SelectPositionTask(this, dimension));
        }

        [LineNumberTable(new byte[]
        {
            159, 100, 98, 114, 105, 113, 111, 19,
            231, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void clearHighlights()
        {
            // Removes only highlights drawn with PAINTER; highlights added with other painters
            // stay.
            Highlighter.Highlight[] highlights = editor.getHighlighter().getHighlights();
            if (highlights != null && highlights.Length > 0)
            {
                Highlighter.Highlight[] array = highlights;
                int num = array.Length;
                for (int i = 0; i < num; i++)
                {
                    Highlighter.Highlight highlight = array[i];
                    if (highlight.getPainter() == PAINTER)
                    {
                        editor.getHighlighter().removeHighlight(highlight);
                    }
                }
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 118, 129, 67, 106, 142, 100, 124,
            106, 131, 99, 142, 106, 105, 112, 107,
            228, 61, 233, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/List<Ljava/awt/Dimension;>;IZ)Ljava/awt/Dimension;")]
        private static Dimension findPosition(List positions, int start, bool forward)
        {
            // Expects a non-empty list, which doHighlight guarantees by calling markCurrent only
            // when the match count is above 0. A single match is returned in either direction.
            if (positions.size() == 1)
            {
                return (Dimension)positions.get(0);
            }
            // Forward search returns the first match starting at or after start, or wraps to the
            // first match. Backward search returns the last match ending at or before start, or
            // wraps to the last match. With matches (2,5) and (10,13) and start 7, forward gives
            // (10,13) and backward gives (2,5); with start 14, forward wraps to (2,5).
            if (forward)
            {
                Iterator iterator = positions.iterator();
                while (iterator.hasNext())
                {
                    Dimension dimension = (Dimension)iterator.next();
                    if (dimension.width >= start)
                    {
                        return dimension;
                    }
                }
                return (Dimension)positions.get(0);
            }
            int num = positions.size() - 1;
            for (int i = num; i >= 0; i--)
            {
                Dimension dimension2 = (Dimension)positions.get(i);
                if (dimension2.height <= start)
                {
                    return dimension2;
                }
            }
            return (Dimension)positions.get(num);
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 162, 105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultSearchHighlighter(JEditorPane editor)
        {
            this.editor = editor;
        }

        [LineNumberTable(new byte[]
        {
            159, 131, 65, 69, 167, 159, 4, 156,
            109, 106, 106, 103, 163, 118, 120, 127,
            11, 248, 69, 227, 61, 99, 104, 131,
            104, 109, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int doHighlight(Pattern pattern, bool forward, bool updateSelection)
        {
            // Matches are added in document order, which findPosition's forward and backward scans
            // depend on.
            ArrayList arrayList = new ArrayList();
            try
            {
                string text = editor.getDocument().getText(0, editor.getDocument().getLength());
                Matcher matcher = pattern.matcher(CharSequence.Cast(text));
                while (matcher.find())
                {
                    int num = matcher.start();
                    int num2 = matcher.end();
                    // Empty matches are dropped, so a pattern that matches zero-length text adds
                    // no ranges for those matches.
                    if (num < num2)
                    {
                        // One leading and one trailing whitespace character are trimmed from each
                        // match. For example, a match of " foo " at offsets 3 to 8 is stored as 4
                        // to 7.
                        bool startsWithWhitespace = Character.isWhitespace(text[num]);
                        bool endsWithWhitespace = Character.isWhitespace(text[num2 - 1]);
                        arrayList.add(new Dimension(startsWithWhitespace ? (num + 1) : num, endsWithWhitespace ? (num2 - 1) : num2));
                    }
                }
            }
            catch (BadLocationException badLocationException)
            {
                Logger.error(badLocationException);
                // If the text cannot be read, the highlights are left unchanged and 0 is returned.
                return 0;
            }
            markHighlights(arrayList);
            // Highlights are refreshed even when updateSelection is false; only the selection step
            // is optional.
            if (arrayList.size() > 0 && updateSelection)
            {
                markCurrent(arrayList, forward);
            }
            return arrayList.size();
        }

        [LineNumberTable(27)]
        static DefaultSearchHighlighter()
        {
            // Yellow with alpha 127 out of 255, so the highlight is semi-transparent.
            PAINTER = new DefaultHighlighter.DefaultHighlightPainter(new Color(255, 255, 0, 127));
        }

        /// <summary>
        /// Runs on the event-dispatch thread to select the chosen match. It then queues
        /// ShowSelectionTask, which runs after select and any events already posted to the queue.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, "markCurrent", "(Ljava.util.List;Z)V")]
        internal class SelectPositionTask : java.lang.Object, Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal Dimension focusPosition;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal DefaultSearchHighlighter owner;

            [LineNumberTable(146)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SelectPositionTask(DefaultSearchHighlighter owner, Dimension focusPosition)
            {
                this.owner = owner;
                this.focusPosition = focusPosition;
            }

            [LineNumberTable(new byte[]
            {
                159, 105, 98, 127, 8, 238, 73
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                owner.editor.select(focusPosition.width, focusPosition.height);
                SwingUtilities.invokeLater(new ShowSelectionTask(this));
            }

            [SpecialName]
            [EnclosingMethod(null, "run", "()V")]
            internal class ShowSelectionTask : java.lang.Object, Runnable
            {
                [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
                internal SelectPositionTask parent;

                [LineNumberTable(150)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal ShowSelectionTask(SelectPositionTask parent)
                {
                    this.parent = parent;
                }

                [LineNumberTable(new byte[]
                {
                    159, 104, 98, 119, 100, 138
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual void run()
                {
                    // The null check keeps this step from failing on an editor without a caret;
                    // otherwise the caret is told to show its selection.
                    Caret caret = parent.owner.editor.getCaret();
                    if (caret != null)
                    {
                        caret.setSelectionVisible(true);
                    }
                }
            }
        }
    }
}
