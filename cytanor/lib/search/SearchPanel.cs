/*
 * Provides a search toolbar with one text field; edits and focus gains in that field run a search
 * through a Searcher, and results appear in a popup list. Text changes and focus events call
 * search(false), which hands non-empty text to the Searcher and hides the popup for empty text.
 * The Searcher answers through property change events: "match" carries a ListModel that fills the
 * popup, and "update" reruns the search with true. setSearcher must be called before the field
 * gains focus or its text changes, because search throws IllegalStateException while no Searcher
 * is set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.beans;
using java.lang;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace cytanor.lib.search
{
    /// <summary>
    /// Registered by setSearcher as the Searcher's PropertyChangeListener; each nested handler
    /// keeps a reference to the owning panel and calls back into it.
    /// </summary>
    [Implements(new string[1] { "java.beans.PropertyChangeListener" })]
    [SourceFile("SourceFile")]
    [Serializable]
    public class SearchPanel : JToolBar, PropertyChangeListener
    {
        // Searches again whenever the text field gains focus, so entering the field searches for
        // whatever text it already holds.
        internal class FocusHandler : FocusAdapter
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SearchPanel panel;

            [LineNumberTable(101)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FocusHandler(SearchPanel sp)
            {
                panel = sp;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                159, 116, 66, 111
            })]
            public override void focusGained(FocusEvent e)
            {
                SearchPanel.runSearch(panel, false);
            }
        }

        // Consumes Enter key presses (key code 10 is KeyEvent.VK_ENTER), marking the event as
        // handled for later listeners and the field's default key handling; release and typed
        // events pass through untouched.
        [Implements(new string[] { "java.awt.event.KeyListener" })]
        internal class EnterKeyHandler : KeyListener
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SearchPanel panel;

            [LineNumberTable(45)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal EnterKeyHandler(SearchPanel sp)
            {
                panel = sp;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                159, 130, 66, 107, 137
            })]
            public virtual void keyPressed(KeyEvent e)
            {
                if (e.getKeyCode() == 10)
                {
                    e.consume();
                }
            }

            [LineNumberTable(55)]
            public virtual void keyReleased(KeyEvent e)
            {
            }

            [LineNumberTable(59)]
            public virtual void keyTyped(KeyEvent e)
            {
            }
        }

        // Runs search(false) on every insert, remove and attribute change of the field's document,
        // so each edit triggers a search and clearing the text hides the popup.
        [Implements(new string[] { "javax.swing.event.DocumentListener" })]
        internal class TextChangeHandler : DocumentListener
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SearchPanel panel;

            [LineNumberTable(27)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal TextChangeHandler(SearchPanel sp)
            {
                panel = sp;
            }

            [LineNumberTable(new byte[]
            {
                159, 135, 162, 111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void removeUpdate(DocumentEvent e)
            {
                SearchPanel.runSearch(panel, false);
            }

            [LineNumberTable(new byte[]
            {
                159, 133, 66, 111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void insertUpdate(DocumentEvent e)
            {
                SearchPanel.runSearch(panel, false);
            }

            [LineNumberTable(new byte[]
            {
                159, 132, 98, 111
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void changedUpdate(DocumentEvent e)
            {
                SearchPanel.runSearch(panel, false);
            }
        }

        // Queued with invokeLater from init, so the focus request runs on the event thread after
        // construction completes; it goes through getTextField because the field is private to the
        // panel.
        internal class FocusRequester : Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SearchPanel panel;

            [LineNumberTable(113)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal FocusRequester(SearchPanel sp)
            {
                panel = sp;
            }

            [LineNumberTable(new byte[] { 159, 113, 66, 115 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                SearchPanel.getTextField(panel).requestFocus();
            }
        }

        private SearchTextField textField;

        private SearchPopup popup;

        private Searcher searcher;

        // Created in the constructor before init runs, because init registers this listener and
        // keyListener on the text field.
        private DocumentListener documentListener;

        private KeyListener keyListener;

        [LineNumberTable(new byte[] { 159, 137, 97, 67 })]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void runSearch(SearchPanel sp, bool b)
        {
            bool flag = b;
            sp.search(flag);
        }

        [LineNumberTable(new byte[]
        {
            159, 118, 162, 120, 119, 242, 70, 114, 110, 145,
            110, 104, 238, 71
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init()
        {
            // Forces SearchPopup's static initialization to run before the popup is constructed.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SearchPopup).TypeHandle);
            popup = new SearchPopup(this, textField);
            textField.getDocument().addDocumentListener(documentListener);
            textField.addFocusListener(new FocusHandler(this));
            textField.addKeyListener(keyListener);
            // 35 columns sets the field's preferred width; alignment 0.5 centers it vertically in
            // the toolbar row.
            textField.setColumns(35);
            textField.setAlignmentY(0.5f);
            this.add(textField);
            this.setOpaque(false);
            SwingUtilities.invokeLater(new FocusRequester(this));
        }

        [LineNumberTable(new byte[]
        {
            159, 122, 97, 67, 105, 177, 109, 106, 154, 174
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void search(bool b)
        {
            // Enforces the precondition that setSearcher was called; a focus gain or edit before
            // that throws here.
            if (searcher == null)
            {
                throw new IllegalStateException("No Searcher initalized");
            }

            string text = textField.getText();
            // An empty field never reaches the Searcher; any open popup is hidden instead.
            if (java.lang.String.instancehelper_length(text) > 0)
            {
                searcher.search(textField.getText(), b);
            }
            else
            {
                popup.hidePopup();
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 126, 130, 233, 21, 204, 237, 82, 237, 86,
            113, 108, 104, 104, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchPanel()
        {
            textField = new SearchTextField();
            documentListener = new TextChangeHandler(this);
            keyListener = new EnterKeyHandler(this);
            // Alignment 2 is FlowLayout.RIGHT, with gaps of 10 pixels horizontally and 20
            // vertically.
            setLayout(new FlowLayout(2, 10, 20));
            this.setAlignmentY(0.5f);
            setFloatable(false);
            setBorderPainted(false);
            this.setOpaque(false);
            // Must follow the assignments above, since init wires textField, documentListener and
            // keyListener together.
            this.init();
        }

        [LineNumberTable(new byte[]
        {
            159, 110, 98, 118, 136, 108, 111, 119, 114, 104,
            105, 110, 162, 108, 99, 172, 117, 170
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void propertyChange(PropertyChangeEvent evt)
        {
            // Only "match" and "update" are handled; other property names are ignored, as is a
            // "match" value that is not a ListModel.
            if (java.lang.String.instancehelper_equals("match", evt.getPropertyName()))
            {
                object newValue = evt.getNewValue();
                if (newValue is ListModel)
                {
                    // A non-empty model replaces the popup list's model and preselects the first
                    // row; an empty model, e.g. zero results, hides the popup instead.
                    if (((ListModel)newValue).getSize() > 0)
                    {
                        popup.getList().setModel((ListModel)newValue);
                        popup.getList().setSelectedIndex(0);
                        object source = evt.getSource();
                        // When the event source is a Boolean true, the list is updated but the
                        // popup is not shown; any other source shows it.
                        if (source is java.lang.Boolean && ((java.lang.Boolean)source).booleanValue())
                        {
                            return;
                        }

                        popup.showPopup();
                    }
                    else
                    {
                        popup.hidePopup();
                    }
                }
            }
            else if (java.lang.String.instancehelper_equals("update", evt.getPropertyName()))
            {
                // The only path that passes true to search; every handler passes false.
                search(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 103, 130, 104, 111 })]
        public virtual void setSearcher(Searcher searcher)
        {
            this.searcher = searcher;
            // This registration routes the Searcher's "match" and "update" events into
            // propertyChange.
            this.searcher.addPropertyChangeListener(this);
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(21)]
        internal static SearchTextField getTextField(SearchPanel sp)
        {
            return sp.textField;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ensureInitialized()
        {
        }

        [HideFromJava]
        protected SearchPanel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
