// Stand-in for javax.swing.plaf.basic: the basic look-and-feel delegates the product subclasses or casts to, holding their settings; nothing is drawn.
using static javax.swing.SwingConstants;
namespace javax.swing.plaf.basic
{
    public partial class BasicButtonUI : ButtonUI
    {
        protected int defaultTextIconGap, defaultTextShiftOffset;
        /// <summary>
        /// Java hands out one shared instance; this stub makes a new one on every call.
        /// </summary>
        public static new ComponentUI createUI(JComponent c) => new BasicButtonUI();
        protected virtual string getPropertyPrefix() => "Button.";
        /// <summary>
        /// Installs only the defaults, and installDefaults is empty here; Java also adds listeners
        /// and keyboard actions and sets the margin, font, colours and border.
        /// </summary>
        public override void installUI(JComponent c) { if (c is AbstractButton b) installDefaults(b); }
        public override void uninstallUI(JComponent c) { if (c is AbstractButton b) uninstallDefaults(b); }
        protected virtual void installDefaults(AbstractButton b) { }
        protected virtual void uninstallDefaults(AbstractButton b) { }
        protected virtual void paintText(java.awt.Graphics g, JComponent c, java.awt.Rectangle textRect, string text) { }
        protected virtual void paintText(java.awt.Graphics g, AbstractButton b, java.awt.Rectangle textRect, string text) { }
        protected virtual void paintIcon(java.awt.Graphics g, JComponent c, java.awt.Rectangle iconRect) { }
        protected virtual void paintFocus(java.awt.Graphics g, AbstractButton b, java.awt.Rectangle viewRect, java.awt.Rectangle textRect, java.awt.Rectangle iconRect) { }
        protected virtual void paintButtonPressed(java.awt.Graphics g, AbstractButton b) { }
        public virtual int getDefaultTextIconGap(AbstractButton b) => defaultTextIconGap;
        private int shiftOffset;
        protected void clearTextShiftOffset() => shiftOffset = 0;
        protected void setTextShiftOffset() => shiftOffset = defaultTextShiftOffset;
        protected int getTextShiftOffset() => shiftOffset;
        /// <summary>
        /// Gives 0 by 0 for any button, where Java measures the text, icon and insets; any other
        /// component gets null.
        /// </summary>
        public override java.awt.Dimension getPreferredSize(JComponent c) => c is AbstractButton b ? new java.awt.Dimension(0, 0) : null;
    }

    public partial class BasicTextUI : TextUI, javax.swing.text.ViewFactory
    {
        private javax.swing.text.JTextComponent editor;
        private static readonly javax.swing.text.EditorKit defaultKit = new javax.swing.text.DefaultEditorKit();
        // As in Java: the root view holds the view the editor kit's factory makes for the document's root element,
        // rebuilt when the document or kit changes and told of every document change; painting goes through it.
        private RootView rootView;
        private UpdateHandler updateHandler;
        protected virtual string getPropertyPrefix() => "TextField";
        protected javax.swing.text.JTextComponent getComponent() => editor;
        public override void installUI(JComponent c)
        {
            editor = (javax.swing.text.JTextComponent)c;
            rootView = new RootView(this);
            // The margin is a fixed 3 on each side and the border wraps a MarginBorder, where Java
            // reads both from the look and feel under the property prefix; colours, font, caret
            // and highlighter are not installed here.
            if (editor.getMargin() == null || editor.getMargin() is UIResource) editor.setMargin(new InsetsUIResource(3, 3, 3, 3));
            if (editor.getBorder() == null || editor.getBorder() is UIResource) editor.setBorder(new BorderUIResource(new BasicBorders.MarginBorder()));
            if (updateHandler == null) { updateHandler = new UpdateHandler(this); editor.addPropertyChangeListener(updateHandler); }
            editor.getDocument()?.addDocumentListener(updateHandler);
            modelChanged();
            installActionMap();
        }
        // As Java: the component's action map gets the editor kit's actions, by name, as its parent.
        private void installActionMap()
        {
            var map = new ActionMap();
            foreach (Action a in editor.getActions()) map.put(a.getValue(Action.NAME), a);
            editor.getActionMap().setParent(map);
        }
        public override void uninstallUI(JComponent c)
        {
            editor.removePropertyChangeListener(updateHandler);
            editor.getDocument()?.removeDocumentListener(updateHandler);
            rootView.setView(null);
            editor = null; updateHandler = null;
        }
        protected virtual void modelChanged()
        {
            javax.swing.text.Document doc = editor.getDocument();
            javax.swing.text.ViewFactory f = rootView.getViewFactory();
            rootView.setView(doc != null && f != null ? f.create(doc.getDefaultRootElement()) : null);
        }
        protected virtual java.awt.Rectangle getVisibleEditorRect()
        {
            java.awt.Insets i = editor.getInsets();
            java.awt.Rectangle r = new java.awt.Rectangle(i.left, i.top, editor.getWidth() - i.left - i.right, editor.getHeight() - i.top - i.bottom);
            return r.width > 0 && r.height > 0 ? r : null;
        }
        public override void paint(java.awt.Graphics g, JComponent c)
        {
            if (editor.isOpaque()) { g.setColor(editor.getBackground()); g.fillRect(0, 0, editor.getWidth(), editor.getHeight()); }
            java.awt.Rectangle alloc = getVisibleEditorRect();
            if (alloc != null) rootView.paint(g, alloc);
        }
        public virtual javax.swing.text.View create(javax.swing.text.Element elem) => null;
        public override java.awt.Rectangle modelToView(javax.swing.text.JTextComponent t, int pos) => modelToView(t, pos, javax.swing.text.Position.Bias.Forward);
        public override java.awt.Rectangle modelToView(javax.swing.text.JTextComponent t, int pos, javax.swing.text.Position.Bias bias)
        {
            javax.swing.text.Document doc = t.getDocument();
            if (pos < 0 || pos > doc.getLength()) throw new javax.swing.text.BadLocationException("Invalid position", pos);
            // After the range check this returns an empty rectangle at the origin, where Java asks
            // the root view for the position's shape.
            return new java.awt.Rectangle(0, 0, 0, 0);
        }
        public override int viewToModel(javax.swing.text.JTextComponent t, java.awt.Point pt) => viewToModel(t, pt, new javax.swing.text.Position.Bias[1]);
        /// <summary>
        /// Always -1 here; Java maps the point through the root view.
        /// </summary>
        public override int viewToModel(javax.swing.text.JTextComponent t, java.awt.Point pt, javax.swing.text.Position.Bias[] biasReturn) => -1;
        /// <summary>
        /// Steps one offset without asking any view, unlike Java: WEST from 0 stays 0, EAST from
        /// the document's length stays there, and any other direction returns pos unchanged.
        /// </summary>
        public override int getNextVisualPositionFrom(javax.swing.text.JTextComponent t, int pos, javax.swing.text.Position.Bias b, int direction, javax.swing.text.Position.Bias[] biasRet)
        {
            biasRet[0] = javax.swing.text.Position.Bias.Forward;
            return direction == SwingConstants.WEST ? global::System.Math.Max(0, pos - 1) : direction == SwingConstants.EAST ? global::System.Math.Min(t.getDocument().getLength(), pos + 1) : pos;
        }
        /// <summary>
        /// Both overloads do nothing here; Java repaints the range's shape.
        /// </summary>
        public override void damageRange(javax.swing.text.JTextComponent t, int p0, int p1) { }
        public override void damageRange(javax.swing.text.JTextComponent t, int p0, int p1, javax.swing.text.Position.Bias firstBias, javax.swing.text.Position.Bias secondBias) { }
        public override javax.swing.text.EditorKit getEditorKit(javax.swing.text.JTextComponent t) => defaultKit;
        public override javax.swing.text.View getRootView(javax.swing.text.JTextComponent t) => rootView;

        private sealed class RootView : javax.swing.text.View
        {
            private readonly BasicTextUI ui;
            private javax.swing.text.View view;
            internal RootView(BasicTextUI ui) : base(null) { this.ui = ui; }
            internal void setView(javax.swing.text.View v)
            {
                view?.setParent(null);
                view = v;
                v?.setParent(this);
            }
            public override javax.swing.text.AttributeSet getAttributes() => null;
            public override float getPreferredSpan(int axis) => view != null ? view.getPreferredSpan(axis) : 10;
            public override float getMinimumSpan(int axis) => view != null ? view.getMinimumSpan(axis) : 10;
            public override float getMaximumSpan(int axis) => int.MaxValue;
            public override void preferenceChanged(javax.swing.text.View child, bool width, bool height) => ui.editor.revalidate();
            public override float getAlignment(int axis) => view != null ? view.getAlignment(axis) : 0;
            public override void paint(java.awt.Graphics g, java.awt.Shape allocation)
            {
                if (view == null) return;
                java.awt.Rectangle alloc = allocation.getBounds();
                setSize(alloc.width, alloc.height);
                view.paint(g, allocation);
            }
            public override void setParent(javax.swing.text.View parent) => throw new java.lang.Error("Can't set parent on root view");
            public override int getViewCount() => 1;
            public override javax.swing.text.View getView(int n) => view;
            public override int getViewIndex(int pos, javax.swing.text.Position.Bias b) => 0;
            public override java.awt.Shape getChildAllocation(int index, java.awt.Shape a) => a;
            public override java.awt.Shape modelToView(int pos, java.awt.Shape a, javax.swing.text.Position.Bias b) => view?.modelToView(pos, a, b);
            public override java.awt.Shape modelToView(int p0, javax.swing.text.Position.Bias b0, int p1, javax.swing.text.Position.Bias b1, java.awt.Shape a) => view?.modelToView(p0, b0, p1, b1, a);
            public override int viewToModel(float x, float y, java.awt.Shape a, javax.swing.text.Position.Bias[] bias) => view != null ? view.viewToModel(x, y, a, bias) : -1;
            public override int getNextVisualPositionFrom(int pos, javax.swing.text.Position.Bias b, java.awt.Shape a, int direction, javax.swing.text.Position.Bias[] biasRet) =>
                view != null ? view.getNextVisualPositionFrom(pos, b, a, direction, biasRet) : -1;
            public override void insertUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f) => view?.insertUpdate(e, a, f);
            public override void removeUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f) => view?.removeUpdate(e, a, f);
            public override void changedUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f) => view?.changedUpdate(e, a, f);
            public override javax.swing.text.Document getDocument() => ui.editor.getDocument();
            public override int getStartOffset() => view != null ? view.getStartOffset() : getElement().getStartOffset();
            public override int getEndOffset() => view != null ? view.getEndOffset() : getElement().getEndOffset();
            public override javax.swing.text.Element getElement() => view != null ? view.getElement() : ui.editor.getDocument().getDefaultRootElement();
            public override void setSize(float width, float height) => view?.setSize(width, height);
            public override java.awt.Container getContainer() => ui.editor;
            public override javax.swing.text.ViewFactory getViewFactory() => ui.getEditorKit(ui.editor)?.getViewFactory() ?? ui;
        }

        private sealed class UpdateHandler : java.lang.Object, java.beans.PropertyChangeListener, javax.swing.@event.DocumentListener
        {
            private readonly BasicTextUI ui;
            internal UpdateHandler(BasicTextUI ui) { this.ui = ui; }
            public void propertyChange(java.beans.PropertyChangeEvent evt)
            {
                // Only document and editorKit changes are handled; Java's handler reacts to more
                // properties.
                string name = evt.getPropertyName();
                if (name == "document")
                {
                    (evt.getOldValue() as javax.swing.text.Document)?.removeDocumentListener(this);
                    (evt.getNewValue() as javax.swing.text.Document)?.addDocumentListener(this);
                    ui.modelChanged();
                }
                else if (name == "editorKit") { ui.modelChanged(); ui.installActionMap(); }
            }
            public void insertUpdate(javax.swing.@event.DocumentEvent e) => ui.rootView.insertUpdate(e, ui.getVisibleEditorRect(), ui.rootView.getViewFactory());
            public void removeUpdate(javax.swing.@event.DocumentEvent e) => ui.rootView.removeUpdate(e, ui.getVisibleEditorRect(), ui.rootView.getViewFactory());
            public void changedUpdate(javax.swing.@event.DocumentEvent e) => ui.rootView.changedUpdate(e, ui.getVisibleEditorRect(), ui.rootView.getViewFactory());
        }
    }

    public partial class BasicEditorPaneUI : BasicTextUI
    {
        public static new ComponentUI createUI(JComponent c) => new BasicEditorPaneUI();
        protected override string getPropertyPrefix() => "EditorPane";
        public override javax.swing.text.EditorKit getEditorKit(javax.swing.text.JTextComponent tc) => ((JEditorPane)tc).getEditorKit();
    }

    public partial class BasicTextFieldUI : BasicTextUI
    {
        public static new ComponentUI createUI(JComponent c) => new BasicTextFieldUI();
    }

    public partial class BasicPasswordFieldUI : BasicTextFieldUI
    {
        public static new ComponentUI createUI(JComponent c) => new BasicPasswordFieldUI();
        protected override string getPropertyPrefix() => "PasswordField";
    }

    public partial class BasicTreeUI : TreeUI
    {
        protected int leftChildIndent, rightChildIndent, totalChildIndent;
        protected JTree tree;
        public static new ComponentUI createUI(JComponent x) => new BasicTreeUI();
        /// <summary>
        /// Stores the tree only; Java also installs defaults, listeners and renderers.
        /// </summary>
        public override void installUI(JComponent c) => tree = (JTree)c;
        public override void uninstallUI(JComponent c) => tree = null;
        public virtual void setLeftChildIndent(int newAmount) { leftChildIndent = newAmount; totalChildIndent = leftChildIndent + rightChildIndent; }
        public virtual int getLeftChildIndent() => leftChildIndent;
        public virtual void setRightChildIndent(int newAmount) { rightChildIndent = newAmount; totalChildIndent = leftChildIndent + rightChildIndent; }
        public virtual int getRightChildIndent() => rightChildIndent;
        /// <summary>
        /// Null where Java computes the path's bounds; getClosestPathForLocation is null likewise,
        /// and editing is never in progress here.
        /// </summary>
        public override java.awt.Rectangle getPathBounds(JTree tree, javax.swing.tree.TreePath path) => null;
        public override javax.swing.tree.TreePath getPathForRow(JTree tree, int row) => tree.getPathForRow(row);
        public override int getRowForPath(JTree tree, javax.swing.tree.TreePath path) => tree.getRowForPath(path);
        public override int getRowCount(JTree tree) => tree.getRowCount();
        public override javax.swing.tree.TreePath getClosestPathForLocation(JTree tree, int x, int y) => null;
        public override bool isEditing(JTree tree) => false;
        public override bool stopEditing(JTree tree) => true;
        public override void cancelEditing(JTree tree) { }
        public override void startEditingAtPath(JTree tree, javax.swing.tree.TreePath path) { }
        public override javax.swing.tree.TreePath getEditingPath(JTree tree) => null;
    }

    public partial class BasicSplitPaneUI : SplitPaneUI
    {
        protected JSplitPane splitPane;
        protected BasicSplitPaneDivider divider;
        public static new ComponentUI createUI(JComponent x) => new BasicSplitPaneUI();
        /// <summary>
        /// Keeps the pane and a new divider without adding the divider or a layout manager, unlike
        /// Java.
        /// </summary>
        public override void installUI(JComponent c) { splitPane = (JSplitPane)c; divider = createDefaultDivider(); }
        public override void uninstallUI(JComponent c) { splitPane = null; divider = null; }
        public virtual BasicSplitPaneDivider createDefaultDivider() => new BasicSplitPaneDivider(this);
        public virtual BasicSplitPaneDivider getDivider() => divider;
        public virtual JSplitPane getSplitPane() => splitPane;
        /// <summary>
        /// Neither this nor setDividerLocation changes anything here; the limits below are 0 and
        /// the full width or height, where Java allows for insets, the divider and the components'
        /// minimum sizes.
        /// </summary>
        public override void resetToPreferredSizes(JSplitPane jc) { }
        public override void setDividerLocation(JSplitPane jc, int location) { }
        public override int getDividerLocation(JSplitPane jc) => jc.getDividerLocation();
        public override int getMinimumDividerLocation(JSplitPane jc) => 0;
        public override int getMaximumDividerLocation(JSplitPane jc) => jc.getOrientation() == JSplitPane.HORIZONTAL_SPLIT ? jc.getWidth() : jc.getHeight();
        public override void finishedPaintingChildren(JSplitPane jc, java.awt.Graphics g) { }
    }

    public partial class BasicSplitPaneDivider : java.awt.Container, java.beans.PropertyChangeListener
    {
        protected BasicSplitPaneUI splitPaneUI;
        private border.Border border;
        public BasicSplitPaneDivider(BasicSplitPaneUI ui) { splitPaneUI = ui; }
        public virtual void setBasicSplitPaneUI(BasicSplitPaneUI newUI) => splitPaneUI = newUI;
        public virtual BasicSplitPaneUI getBasicSplitPaneUI() => splitPaneUI;
        public virtual void setBorder(border.Border border) => this.border = border;
        public virtual border.Border getBorder() => border;
        public virtual void propertyChange(java.beans.PropertyChangeEvent e) { }
    }

    public partial class BasicTabbedPaneUI : TabbedPaneUI, SwingConstants
    {
        protected JTabbedPane tabPane;
        protected java.awt.Insets tabInsets = new java.awt.Insets(0, 4, 1, 4), selectedTabPadInsets = new java.awt.Insets(2, 2, 2, 1),
            tabAreaInsets = new java.awt.Insets(3, 2, 0, 2), contentBorderInsets = new java.awt.Insets(2, 2, 3, 3);
        protected int textIconGap = 4, tabRunOverlay;
        protected java.awt.Rectangle[] rects = new java.awt.Rectangle[0];
        public static new ComponentUI createUI(JComponent c) => new BasicTabbedPaneUI();
        public override void installUI(JComponent c) { tabPane = (JTabbedPane)c; installDefaults(); }
        public override void uninstallUI(JComponent c) => tabPane = null;
        /// <summary>
        /// Empty here, so the insets and gap above keep their fixed values, where Java reads them
        /// from the look and feel.
        /// </summary>
        protected virtual void installDefaults() { }
        // Java keeps an HTML view per tab title; plain titles (all this stand-in holds) have none.
        protected virtual javax.swing.text.View getTextViewForTab(int tabIndex) => null;
        protected virtual void layoutLabel(int tabPlacement, java.awt.FontMetrics metrics, int tabIndex, string title, Icon icon, java.awt.Rectangle tabRect, java.awt.Rectangle iconRect, java.awt.Rectangle textRect, bool isSelected)
        {
            textRect.x = textRect.y = iconRect.x = iconRect.y = 0;
            SwingUtilities.layoutCompoundLabel(tabPane, metrics, title, icon, SwingConstants.CENTER, SwingConstants.CENTER, SwingConstants.CENTER, SwingConstants.TRAILING, tabRect, iconRect, textRect, textIconGap);
        }
        /// <summary>
        /// 0 here, where Java measures the title and icon and adds the tab insets.
        /// </summary>
        protected virtual int calculateTabWidth(int tabPlacement, int tabIndex, java.awt.FontMetrics metrics) => 0;
        /// <summary>
        /// Ignores the icon, which Java weighs against the font height: a fontHeight of 15 gives 15
        /// + 0 + 1 + 2 = 18 with the default tab insets.
        /// </summary>
        protected virtual int calculateTabHeight(int tabPlacement, int tabIndex, int fontHeight) => fontHeight + tabInsets.top + tabInsets.bottom + 2;
        protected virtual java.awt.Insets getTabInsets(int tabPlacement, int tabIndex) => tabInsets;
        protected virtual java.awt.Insets getContentBorderInsets(int tabPlacement) => contentBorderInsets;
        protected virtual java.awt.Insets getTabAreaInsets(int tabPlacement) => tabAreaInsets;
        protected virtual void paintTabBorder(java.awt.Graphics g, int tabPlacement, int tabIndex, int x, int y, int w, int h, bool isSelected) { }
        protected virtual void paintTabBackground(java.awt.Graphics g, int tabPlacement, int tabIndex, int x, int y, int w, int h, bool isSelected) { }
        protected virtual void paintContentBorder(java.awt.Graphics g, int tabPlacement, int selectedIndex) { }
        protected virtual void paintFocusIndicator(java.awt.Graphics g, int tabPlacement, java.awt.Rectangle[] rects, int tabIndex, java.awt.Rectangle iconRect, java.awt.Rectangle textRect, bool isSelected) { }
        protected virtual void paintText(java.awt.Graphics g, int tabPlacement, java.awt.Font font, java.awt.FontMetrics metrics, int tabIndex, string title, java.awt.Rectangle textRect, bool isSelected) { }
        protected virtual void paintIcon(java.awt.Graphics g, int tabPlacement, int tabIndex, Icon icon, java.awt.Rectangle iconRect, bool isSelected) { }
        protected virtual int getTabLabelShiftX(int tabPlacement, int tabIndex, bool isSelected) => 0;
        protected virtual int getTabLabelShiftY(int tabPlacement, int tabIndex, bool isSelected) => 0;
        public override int tabForCoordinate(JTabbedPane pane, int x, int y)
        {
            for (int i = 0; i < rects.Length; i++) if (rects[i] != null && rects[i].contains(x, y)) return i;
            return -1;
        }
        /// <summary>
        /// An index out of range gives an empty rectangle, where Java updates the layout first and
        /// fails on such an index.
        /// </summary>
        public override java.awt.Rectangle getTabBounds(JTabbedPane pane, int i) => i >= 0 && i < rects.Length ? rects[i] : new java.awt.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Always one run; Java counts the runs after laying out the tabs.
        /// </summary>
        public override int getTabRunCount(JTabbedPane pane) => 1;
    }

    public partial class BasicBorders : java.lang.Object
    {
        // The text components' border: as wide as the component's margin.
        public partial class MarginBorder : javax.swing.border.AbstractBorder, UIResource
        {
            public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets)
            {
                java.awt.Insets margin = (c as javax.swing.text.JTextComponent)?.getMargin() ?? (c as AbstractButton)?.getMargin();
                insets.top = margin?.top ?? 0; insets.left = margin?.left ?? 0; insets.bottom = margin?.bottom ?? 0; insets.right = margin?.right ?? 0;
                return insets;
            }
        }

        public partial class ButtonBorder : javax.swing.border.AbstractBorder, UIResource
        {
            protected java.awt.Color shadow, darkShadow, highlight, lightHighlight;
            public ButtonBorder(java.awt.Color shadow, java.awt.Color darkShadow, java.awt.Color highlight, java.awt.Color lightHighlight)
            {
                this.shadow = shadow; this.darkShadow = darkShadow; this.highlight = highlight; this.lightHighlight = lightHighlight;
            }
            public override java.awt.Insets getBorderInsets(java.awt.Component c, java.awt.Insets insets) { insets.set(2, 3, 3, 3); return insets; }
        }

        public partial class RolloverButtonBorder : ButtonBorder
        {
            public RolloverButtonBorder(java.awt.Color shadow, java.awt.Color darkShadow, java.awt.Color highlight, java.awt.Color lightHighlight) : base(shadow, darkShadow, highlight, lightHighlight) { }
        }
    }

    public partial class BasicGraphicsUtils : java.lang.Object
    {
        public static void drawDashedRect(java.awt.Graphics g, int x, int y, int width, int height)
        {
            int vx, vy;
            for (vx = x; vx < x + width; vx += 2) { g.fillRect(vx, y, 1, 1); g.fillRect(vx, y + height - 1, 1, 1); }
            for (vy = y + (height + 1) % 2; vy < y + height; vy += 2) { g.fillRect(x, vy, 1, 1); g.fillRect(x + width - 1, vy, 1, 1); }
        }
        /// <summary>
        /// Both methods draw the plain string and underline nothing, unlike Java.
        /// </summary>
        public static void drawString(java.awt.Graphics g, string text, int underlinedChar, int x, int y) => g.drawString(text, x, y);
        public static void drawStringUnderlineCharAt(java.awt.Graphics g, string text, int underlinedIndex, int x, int y) => g.drawString(text, x, y);
    }
}
