// Stand-in for javax.swing.plaf: look-and-feel delegates that keep no drawing logic, and the UIResource markers.
namespace javax.swing.plaf
{
    public abstract partial class ComponentUI : java.lang.Object
    {
        public ComponentUI() { }
        public virtual void installUI(JComponent c) { }
        public virtual void uninstallUI(JComponent c) { }
        public virtual void paint(java.awt.Graphics g, JComponent c) { }
        /// <summary>
        /// Only calls paint; Java's update first fills the bounds with the background colour when
        /// the component is opaque.
        /// </summary>
        public virtual void update(java.awt.Graphics g, JComponent c) => paint(g, c);
        public virtual java.awt.Dimension getPreferredSize(JComponent c) => null;
        public virtual java.awt.Dimension getMinimumSize(JComponent c) => getPreferredSize(c);
        public virtual java.awt.Dimension getMaximumSize(JComponent c) => getPreferredSize(c);
        public virtual bool contains(JComponent c, int x, int y) => c.inside(x, y);
        public static ComponentUI createUI(JComponent c) => throw new java.lang.Error("ComponentUI.createUI not implemented.");
        /// <summary>
        /// Returns -1 without Java's checks, which throw for a null component or a negative width
        /// or height.
        /// </summary>
        public virtual int getBaseline(JComponent c, int width, int height) => -1;
        /// <summary>
        /// Always 0 here, where Java counts the component's accessible children.
        /// </summary>
        public virtual int getAccessibleChildrenCount(JComponent c) => 0;
    }

    public partial interface UIResource { }

    public partial class ColorUIResource : java.awt.Color, UIResource
    {
        public ColorUIResource(int r, int g, int b) : base(r, g, b) { }
        public ColorUIResource(int rgb) : base(rgb) { }
        public ColorUIResource(java.awt.Color c) : base(c.getRGB(), (c.getRGB() & 0xFF000000) != 0xFF000000) { }
    }

    public partial class FontUIResource : java.awt.Font, UIResource
    {
        public FontUIResource(string name, int style, int size) : base(name, style, size) { }
        /// <summary>
        /// Copies the name, style and size only; Java's copy also keeps the font's other
        /// attributes.
        /// </summary>
        public FontUIResource(java.awt.Font font) : base(font.getName(), font.getStyle(), font.getSize()) { }
    }

    public partial class InsetsUIResource : java.awt.Insets, UIResource
    {
        public InsetsUIResource(int top, int left, int bottom, int right) : base(top, left, bottom, right) { }
    }

    public partial class BorderUIResource : java.lang.Object, border.Border, UIResource, java.io.Serializable.__Interface
    {
        private readonly border.Border @delegate;
        public BorderUIResource(border.Border @delegate) { this.@delegate = @delegate ?? throw new java.lang.IllegalArgumentException("null border delegate argument"); }
        public virtual void paintBorder(java.awt.Component c, java.awt.Graphics g, int x, int y, int width, int height) => @delegate.paintBorder(c, g, x, y, width, height);
        public virtual java.awt.Insets getBorderInsets(java.awt.Component c) => @delegate.getBorderInsets(c);
        public virtual bool isBorderOpaque() => @delegate.isBorderOpaque();
    }

    public abstract partial class ButtonUI : ComponentUI { }
    public abstract partial class LabelUI : ComponentUI { }
    public abstract partial class PanelUI : ComponentUI { }
    public abstract partial class ToolBarUI : ComponentUI { }
    public abstract partial class ComboBoxUI : ComponentUI
    {
        public abstract void setPopupVisible(JComboBox c, bool v);
        public abstract bool isPopupVisible(JComboBox c);
        public abstract bool isFocusTraversable(JComboBox c);
    }
    public abstract partial class ListUI : ComponentUI
    {
        public abstract int locationToIndex(JList list, java.awt.Point location);
        public abstract java.awt.Point indexToLocation(JList list, int index);
        public abstract java.awt.Rectangle getCellBounds(JList list, int index1, int index2);
    }
    public abstract partial class TableUI : ComponentUI { }
    public abstract partial class TreeUI : ComponentUI
    {
        public abstract java.awt.Rectangle getPathBounds(JTree tree, javax.swing.tree.TreePath path);
        public abstract javax.swing.tree.TreePath getPathForRow(JTree tree, int row);
        public abstract int getRowForPath(JTree tree, javax.swing.tree.TreePath path);
        public abstract int getRowCount(JTree tree);
        public abstract javax.swing.tree.TreePath getClosestPathForLocation(JTree tree, int x, int y);
        public abstract bool isEditing(JTree tree);
        public abstract bool stopEditing(JTree tree);
        public abstract void cancelEditing(JTree tree);
        public abstract void startEditingAtPath(JTree tree, javax.swing.tree.TreePath path);
        public abstract javax.swing.tree.TreePath getEditingPath(JTree tree);
    }
    public abstract partial class SplitPaneUI : ComponentUI
    {
        public abstract void resetToPreferredSizes(JSplitPane jc);
        public abstract void setDividerLocation(JSplitPane jc, int location);
        public abstract int getDividerLocation(JSplitPane jc);
        public abstract int getMinimumDividerLocation(JSplitPane jc);
        public abstract int getMaximumDividerLocation(JSplitPane jc);
        public abstract void finishedPaintingChildren(JSplitPane jc, java.awt.Graphics g);
    }
    public abstract partial class TabbedPaneUI : ComponentUI
    {
        public abstract int tabForCoordinate(JTabbedPane pane, int x, int y);
        public abstract java.awt.Rectangle getTabBounds(JTabbedPane pane, int index);
        public abstract int getTabRunCount(JTabbedPane pane);
    }

    public abstract partial class TextUI : ComponentUI
    {
        public abstract java.awt.Rectangle modelToView(javax.swing.text.JTextComponent t, int pos);
        public abstract java.awt.Rectangle modelToView(javax.swing.text.JTextComponent t, int pos, javax.swing.text.Position.Bias bias);
        public abstract int viewToModel(javax.swing.text.JTextComponent t, java.awt.Point pt);
        public abstract int viewToModel(javax.swing.text.JTextComponent t, java.awt.Point pt, javax.swing.text.Position.Bias[] biasReturn);
        public abstract int getNextVisualPositionFrom(javax.swing.text.JTextComponent t, int pos, javax.swing.text.Position.Bias b, int direction, javax.swing.text.Position.Bias[] biasRet);
        public abstract void damageRange(javax.swing.text.JTextComponent t, int p0, int p1);
        public abstract void damageRange(javax.swing.text.JTextComponent t, int p0, int p1, javax.swing.text.Position.Bias firstBias, javax.swing.text.Position.Bias secondBias);
        public abstract javax.swing.text.EditorKit getEditorKit(javax.swing.text.JTextComponent t);
        public abstract javax.swing.text.View getRootView(javax.swing.text.JTextComponent t);
        public virtual string getToolTipText(javax.swing.text.JTextComponent t, java.awt.Point pt) => null;
    }
}
