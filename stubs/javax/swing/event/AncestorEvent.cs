// Stand-in for javax.swing.event.AncestorEvent and AncestorListener: a component was added to, removed from or moved in a shown hierarchy.
namespace javax.swing.@event
{
    public partial interface AncestorListener : java.util.EventListener
    {
        void ancestorAdded(AncestorEvent @event);
        void ancestorRemoved(AncestorEvent @event);
        void ancestorMoved(AncestorEvent @event);
    }
    public partial class AncestorEvent : java.awt.AWTEvent
    {
        public const int ANCESTOR_ADDED = 1, ANCESTOR_REMOVED = 2, ANCESTOR_MOVED = 3;
        private readonly java.awt.Container ancestor, ancestorParent;
        public AncestorEvent(javax.swing.JComponent source, int id, java.awt.Container ancestor, java.awt.Container ancestorParent) : base(source, id)
        {
            this.ancestor = ancestor; this.ancestorParent = ancestorParent;
        }
        public virtual java.awt.Container getAncestor() => ancestor;
        public virtual java.awt.Container getAncestorParent() => ancestorParent;
        public virtual javax.swing.JComponent getComponent() => (javax.swing.JComponent)getSource();
    }

}
