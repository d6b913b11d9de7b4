/*
 * Abstract base for an undoable edit that also reports a document element change for a single
 * element, set at construction, without any added or removed children.
 */
using System;

namespace cytanor.html.@event
{
    [Serializable]
    public abstract class AttributeUndoableEdit : javax.swing.undo.AbstractUndoableEdit, javax.swing.@event.DocumentEvent.ElementChange
    {
        private javax.swing.text.Element element;

        public virtual javax.swing.text.Element getElement()
        {
            return element;
        }

        public AttributeUndoableEdit(javax.swing.text.Element element)
        {
            this.element = element;
        }

        /// <summary>
        /// Returns null, not an empty array, so users of the element-change interface must check
        /// for null before reading children.
        /// </summary>
        public virtual javax.swing.text.Element[] getChildrenAdded()
        {
            return null;
        }

        public virtual javax.swing.text.Element[] getChildrenRemoved()
        {
            return null;
        }

        /// <summary>
        /// Fixed at 0, since no child positions change.
        /// </summary>
        public virtual int getIndex()
        {
            return 0;
        }

        protected AttributeUndoableEdit(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
