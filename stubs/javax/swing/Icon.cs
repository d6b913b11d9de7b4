// Stand-in for javax.swing.Icon: a fixed-size picture that paints itself onto a component.
namespace javax.swing
{
    public partial interface Icon
    {
        void paintIcon(java.awt.Component c, java.awt.Graphics g, int x, int y);
        int getIconWidth();
        int getIconHeight();
    }
}
