// Stand-in for the java.awt.event listener interfaces and their adapters.
namespace java.awt.@event
{
    public partial interface ActionListener : java.util.EventListener { void actionPerformed(ActionEvent e); }
    public partial interface ItemListener : java.util.EventListener { void itemStateChanged(ItemEvent e); }
    public partial interface TextListener : java.util.EventListener { void textValueChanged(TextEvent e); }
    public partial interface AdjustmentListener : java.util.EventListener { void adjustmentValueChanged(AdjustmentEvent e); }
    public partial interface MouseListener : java.util.EventListener
    {
        void mouseClicked(MouseEvent e); void mousePressed(MouseEvent e); void mouseReleased(MouseEvent e); void mouseEntered(MouseEvent e); void mouseExited(MouseEvent e);
    }
    public partial interface MouseMotionListener : java.util.EventListener { void mouseDragged(MouseEvent e); void mouseMoved(MouseEvent e); }
    public partial interface MouseWheelListener : java.util.EventListener { void mouseWheelMoved(MouseWheelEvent e); }
    public partial interface KeyListener : java.util.EventListener { void keyTyped(KeyEvent e); void keyPressed(KeyEvent e); void keyReleased(KeyEvent e); }
    public partial interface FocusListener : java.util.EventListener { void focusGained(FocusEvent e); void focusLost(FocusEvent e); }
    public partial interface ComponentListener : java.util.EventListener
    {
        void componentResized(ComponentEvent e); void componentMoved(ComponentEvent e); void componentShown(ComponentEvent e); void componentHidden(ComponentEvent e);
    }
    public partial interface ContainerListener : java.util.EventListener { void componentAdded(ContainerEvent e); void componentRemoved(ContainerEvent e); }
    public partial interface HierarchyListener : java.util.EventListener { void hierarchyChanged(HierarchyEvent e); }
    public partial interface WindowListener : java.util.EventListener
    {
        void windowOpened(WindowEvent e); void windowClosing(WindowEvent e); void windowClosed(WindowEvent e); void windowIconified(WindowEvent e);
        void windowDeiconified(WindowEvent e); void windowActivated(WindowEvent e); void windowDeactivated(WindowEvent e);
    }
    public partial interface WindowFocusListener : java.util.EventListener { void windowGainedFocus(WindowEvent e); void windowLostFocus(WindowEvent e); }
    public partial interface WindowStateListener : java.util.EventListener { void windowStateChanged(WindowEvent e); }

    public abstract partial class MouseAdapter : java.lang.Object, MouseListener, MouseMotionListener, MouseWheelListener
    {
        public virtual void mouseClicked(MouseEvent e) { }
        public virtual void mousePressed(MouseEvent e) { }
        public virtual void mouseReleased(MouseEvent e) { }
        public virtual void mouseEntered(MouseEvent e) { }
        public virtual void mouseExited(MouseEvent e) { }
        public virtual void mouseDragged(MouseEvent e) { }
        public virtual void mouseMoved(MouseEvent e) { }
        public virtual void mouseWheelMoved(MouseWheelEvent e) { }
    }
    public abstract partial class MouseMotionAdapter : java.lang.Object, MouseMotionListener
    {
        public virtual void mouseDragged(MouseEvent e) { }
        public virtual void mouseMoved(MouseEvent e) { }
    }
    public abstract partial class KeyAdapter : java.lang.Object, KeyListener
    {
        public virtual void keyTyped(KeyEvent e) { }
        public virtual void keyPressed(KeyEvent e) { }
        public virtual void keyReleased(KeyEvent e) { }
    }
    public abstract partial class FocusAdapter : java.lang.Object, FocusListener
    {
        public virtual void focusGained(FocusEvent e) { }
        public virtual void focusLost(FocusEvent e) { }
    }
    public abstract partial class ComponentAdapter : java.lang.Object, ComponentListener
    {
        public virtual void componentResized(ComponentEvent e) { }
        public virtual void componentMoved(ComponentEvent e) { }
        public virtual void componentShown(ComponentEvent e) { }
        public virtual void componentHidden(ComponentEvent e) { }
    }
    public abstract partial class ContainerAdapter : java.lang.Object, ContainerListener
    {
        public virtual void componentAdded(ContainerEvent e) { }
        public virtual void componentRemoved(ContainerEvent e) { }
    }
    public abstract partial class WindowAdapter : java.lang.Object, WindowListener, WindowFocusListener, WindowStateListener
    {
        public virtual void windowOpened(WindowEvent e) { }
        public virtual void windowClosing(WindowEvent e) { }
        public virtual void windowClosed(WindowEvent e) { }
        public virtual void windowIconified(WindowEvent e) { }
        public virtual void windowDeiconified(WindowEvent e) { }
        public virtual void windowActivated(WindowEvent e) { }
        public virtual void windowDeactivated(WindowEvent e) { }
        public virtual void windowStateChanged(WindowEvent e) { }
        public virtual void windowGainedFocus(WindowEvent e) { }
        public virtual void windowLostFocus(WindowEvent e) { }
    }
}
