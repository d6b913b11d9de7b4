/*
 * Serves as the shared base for the HTML editor's text actions. It finds the editor pane that an
 * action event belongs to, looks up localized strings, and sends caret updates that do not come
 * from caret movement. Subclasses call getHtmlEditor from actionPerformed to find their target and
 * use getTranslation for texts such as the short description. After changing attributes they call
 * updateCaretListeners, so caret listeners are told of an update even though the caret did not
 * move. UpdateCaretEvent carries the caret's dot and mark as they stood when the event was built.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.editor;
using cytanor.html.utils;
using java.awt;
using java.awt.@event;
using java.util;
using IKVM.Attributes;
using javax.swing;
using javax.swing.text;
using javax.swing.@event;

namespace cytanor.html.actions
{
    [Serializable]
    public abstract class SolrivikHtmlAction : StyledEditorKit.StyledTextAction
    {
        /// <summary>
        /// Caret event whose dot and mark are copied from the target's caret at construction, so
        /// listeners read a fixed snapshot rather than live caret values.
        /// </summary>
        [Serializable]
        [InnerClass(null, Modifiers.Private)]
        internal class UpdateCaretEvent : CaretEvent
        {
            private new const long serialVersionUID = -563389637932878887L;

            private int dot;

            private int mark;

            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SolrivikHtmlAction owner;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                159, 111, 162, 104, 234, 56, 104, 232,
                72, 100, 114, 146
            })]
            public UpdateCaretEvent(SolrivikHtmlAction owner, JTextComponent target)
                : base(target)
            {
                this.owner = owner;
                // Both stay -1 when no target is given, because there is no caret to read.
                this.dot = (this.mark = -1);
                if (target != null)
                {
                    dot = target.getCaret().getDot();
                    mark = target.getCaret().getMark();
                }
            }

            [LineNumberTable(140)]
            public override int getDot()
            {
                return dot;
            }

            [LineNumberTable(148)]
            public override int getMark()
            {
                return mark;
            }

            [HideFromJava]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected UpdateCaretEvent(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }

        private new const long serialVersionUID = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 134, 98, 106
        })]
        public SolrivikHtmlAction(string nm) : base(nm)
        {
        }

        /// <summary>
        /// Resolves the editor pane for an event in three steps. It uses the source itself when
        /// that is a JEditorPane, then the pane held by the nearest BaseEditor ancestor, and
        /// otherwise whatever the inherited getEditor returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] 
        {
            159, 132, 162, 136, 105, 136, 108, 104, 108, 138,
            108, 143, 103, 104, 108, 105, 148, 170, 108, 239,
            69
        })]
        protected internal virtual JEditorPane getHtmlEditor(ActionEvent e)
        {
            object obj = e.getSource();
            if (obj is JEditorPane)
            {
                return (JEditorPane)obj;
            }
            if (obj is Container)
            {
                Container container = (Container)obj;
                // The first pass follows plain parent links and stops either on the first
                // BaseEditor or at the top of the hierarchy with null.
                while (container != null && !(container is BaseEditor))
                {
                    container = container.getParent();
                }
                if (container != null && container is BaseEditor)
                {
                    return ((BaseEditor)container).getEditor();
                }
                // The second pass runs only when the first found nothing. A popup menu is not a
                // child of the component that opened it, so the walk jumps from a JPopupMenu to
                // its invoker and continues upward from there.
                if (container == null)
                {
                    container = (Container)obj;
                    while (container != null && !(container is BaseEditor))
                    {
                        if (container is JPopupMenu)
                        {
                            container = (Container)((JPopupMenu)container).getInvoker();
                        }
                        else
                        {
                            container = container.getParent();
                        }
                    }
                    if (container != null && container is BaseEditor)
                    {
                        return ((BaseEditor)container).getEditor();
                    }
                }
            }
            // Reached when the source is neither a pane nor inside a BaseEditor by either route.
            return base.getEditor(e);
        }

        /// <summary>
        /// Returns the localized text for key from the editor's resource bundle, or the key itself
        /// unchanged when the bundle has no such entry. The bundle is requested again on every
        /// call.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 122, 162, 113, 252, 69, 227, 60,
            98, 105, 191, 17
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string getTranslation(string key)
        {
            try
            {
                ResourceBundle bundle = ResourceBundle.getBundle("cytanor.editor.i18n.Resources");
                key = bundle.getString(key);
            }
            catch (MissingResourceException)
            {
                // The warning is written only when the logger reports that level 2 is enabled.
                if (Logger.doesLog(2))
                {
                    Logger.warning("No lokalization for: " + key + " = " + key);
                }
            }
            return key;
        }

        /// <summary>
        /// Sends every caret listener on target a caretUpdate with its own UpdateCaretEvent, so
        /// listeners hear of an update after an action even when the caret position is unchanged. A
        /// null target returns without doing anything.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 117, 66, 100, 162, 104, 100, 113,
            47, 199
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void updateCaretListeners(JTextComponent target)
        {
            if (target == null)
            {
                return;
            }
            CaretListener[] caretListeners = target.getCaretListeners();
            if (caretListeners != null)
            {
                foreach (CaretListener caretListener in caretListeners)
                {
                    caretListener.caretUpdate(new UpdateCaretEvent(this, target));
                }
            }
        }

        [HideFromJava]
        protected SolrivikHtmlAction(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
