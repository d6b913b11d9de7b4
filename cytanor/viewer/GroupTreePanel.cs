/*
 * Shows a report's group hierarchy as a Swing tree and sends the chosen entry to the owning
 * navigation view. SetReportData stores the data and starts a GroupTreeLoader, and LoadSections
 * queues a TreeLoader on the event thread. That TreeLoader turns a flat ViewState array into tree
 * nodes (AppendNodes), builds and configures a JTree, attaches listeners and swaps it into the
 * panel. Selection flows through valueChanged, which records selectedNode and selectedRow and
 * queues ShowNode. The mouse listener and valueChanged share the suppressSelection flag, so a
 * click can clear the selection without that clearing being forwarded.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;


using cytanor.viewer.widgets;

namespace cytanor.viewer
{
    [Implements(new string[] { "cytanor.viewer.IReportPage", "javax.swing.event.TreeSelectionListener" })]
    [Serializable, SourceFile("SourceFile")]
    public class GroupTreePanel : javax.swing.JPanel, IReportPage, NavigationTab, ViewerComponent, javax.swing.@event.TreeSelectionListener
    {
        // Serialization constructor, passing the stored state to the JPanel base.
        [HideFromJava]
        protected GroupTreePanel(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        // Data from the last SetReportData call, passed along when drilling down.
        private RenderData reportData;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SwingNavigationView navigationView;
        // Null until the first TreeLoader run, and replaced on every later run.
        private javax.swing.JTree tree;
        // Recreated on each SetReportData call.
        private GroupTreeLoader groupTreeLoader;
        // Size to restore once after the first tree build; TreeLoader clears it afterwards.
        private java.awt.Dimension pendingSize;
        // Entry last chosen by selection or mouse, used by drill-down and the popup menu.
        private ViewState selectedNode;
        // While true, valueChanged ignores events, so clearing the selection for a click is not
        // forwarded.
        private bool suppressSelection;
        // Tree row of the current ViewState selection, or -1 when there is none; the key listener
        // falls back to row 0 on -1.
        private int selectedRow;
        // Set from the report view when the panel is made. While false, no popup menu or mouse
        // listener is attached.
        private bool drillDownEnabled;
        // Four icons loaded once by the static constructor and exposed through the read-only
        // properties below.
        internal static javax.swing.ImageIcon rootIcon;
        internal static javax.swing.ImageIcon magnifierIcon;
        internal static javax.swing.ImageIcon expandedGroupIcon;
        internal static javax.swing.ImageIcon groupIcon;
        // Explicit interface implementation that returns the Swing component name.
        string NavigationTab.getName() => getName();
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static javax.swing.ImageIcon RootIcon
        {
            [HideFromJava]get => rootIcon;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static javax.swing.ImageIcon MagnifierIcon
        {
            [HideFromJava]get => magnifierIcon;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static javax.swing.ImageIcon ExpandedGroupIcon
        {
            [HideFromJava]get => expandedGroupIcon;
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static javax.swing.ImageIcon GroupIcon
        {
            [HideFromJava]get => groupIcon;
        }

        // Runs JPanel's class initialization first, then loads each icon once for every instance.
        [LineNumberTable(new byte[] {159, 125, 103, 112, 112, 112})]
        static GroupTreePanel()
        {
            javax.swing.JPanel.__clinit__();
            rootIcon = ViewerUtils.getImageIcon("rootnode.gif");
            magnifierIcon = ViewerUtils.getImageIcon("groupnode_magnifier.gif");
            expandedGroupIcon = ViewerUtils.getImageIcon("groupnodeexp.gif");
            groupIcon = ViewerUtils.getImageIcon("groupnode.gif");
        }

        /// <summary>
        /// The group tree tab of a navigation view. size is the tab's size before a rebuild (null
        /// for none); the first tree built takes it once. The tree itself comes with the report
        /// data (SetReportData).
        /// </summary>
        public GroupTreePanel(SwingNavigationView view, java.awt.Dimension size, bool drillDown)
        {
            this.navigationView = view;
            this.pendingSize = size;
            this.drillDownEnabled = drillDown;
            // -1 marks that no tree row is selected yet.
            this.selectedRow = -1;
            // BorderLayout lets the scroll pane, added without a constraint, fill the centre.
            this.setLayout(new java.awt.BorderLayout());
        }

        // Empty; calling it only makes the static constructor run.
        [SpecialName, MethodImpl(MethodImplOptions.NoInlining)]
        public static void StaticInitialize()
        {
        }

        // Static accessors give the nested listener classes access to the panel's private state.
        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static javax.swing.JTree GetTree(GroupTreePanel panel)
        {
            return panel.tree;
        }

        // Sets pendingSize, not the Swing preferred size, and returns the value it was given.
        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static java.awt.Dimension SetPreferredSize(GroupTreePanel panel, java.awt.Dimension size)
        {
            var result = size;
            panel.pendingSize = size;
            return result;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static javax.swing.JTree SetTree(GroupTreePanel panel, javax.swing.JTree newTree)
        {
            javax.swing.JTree result = newTree;
            panel.tree = newTree;
            return result;
        }

        // Lets TreeLoader call the private AppendNodes.
        [LineNumberTable(49), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static void AppendNodesTo(GroupTreePanel panel, javax.swing.tree.DefaultMutableTreeNode root, ViewState[] nodes)
        {
                panel.AppendNodes(root, nodes);
        }

        // Every display of a node, including null for "nothing", goes through the navigation
        // view's ForwardEvent.
        [LineNumberTable(new byte[] {159, 90, 66, 111})]
        internal virtual void ShowNode(ViewState node)
        {
            this.navigationView.ForwardEvent(node);
        }

        // Override hook for the JTree type; TreeLoader calls it for each rebuild and configures
        // whatever it returns.
        [LineNumberTable(184)]
        protected internal virtual javax.swing.JTree CreateTree(javax.swing.tree.DefaultMutableTreeNode root)
        {
            return new javax.swing.JTree(root);
        }

        // Lets TreeLoader attach listeners once the new tree has been stored.
        [LineNumberTable(49), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static void AttachListenersOf(GroupTreePanel panel)
        {
            panel.AttachListeners();
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static java.awt.Dimension GetPreferredSize(GroupTreePanel panel)
        {
            return panel.pendingSize;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static SwingNavigationView GetNavigationView(GroupTreePanel panel)
        {
            return panel.navigationView;
        }

        // Needs tree to be set already, so TreeLoader calls it only after SetTree.
        [LineNumberTable(new byte[]
                              {159, 76, 98, 169, 103, 150, 237, 69, 169, 105, 173, 111})]
        private void AttachListeners()
        {
            // The popup menu and the mouse listener (click, double-click and release handling)
            // exist only when drill-down is enabled; otherwise only keyboard and selection events
            // act on the tree.
            if (this.drillDownEnabled)
            {
                javax.swing.JPopupMenu popupMenu = new javax.swing.JPopupMenu();
                javax.swing.JMenuItem.__clinit__();
                javax.swing.JMenuItem drillDownItem = new javax.swing.JMenuItem(i18n.Messages.getMsg("grouptree.drilldown"));
                drillDownItem.addActionListener(new DrillDownActionListener(this));
                popupMenu.add(drillDownItem);
                TreeMouseListener mouseListener = new TreeMouseListener(this, popupMenu);
                this.tree.addMouseListener(mouseListener);
            }

            // Selection events go to valueChanged, whether or not drill-down is on.
            this.tree.addTreeSelectionListener(this);
        }

        // Builds the hierarchy from a flat array in which each entry's GetKind gives its depth.
        // Example: kinds 0,1,2,1 place the second entry under root and the third under the second.
        // For the fourth entry (kind 1, level 2), the loop climbs once to the second entry and the
        // final step climbs to root, so the fourth becomes the second's sibling.
        [LineNumberTable(new byte[]
                              {
                                  159, 85, 66, 104, 130, 99, 111, 107, 107, 101, 119, 118, 105, 130, 105, 139, 107,
                                  109, 135, 141, 100, 118, 131, 105, 105, 228, 42, 234, 89
                              })]
        private void AppendNodes(javax.swing.tree.DefaultMutableTreeNode root, ViewState[] nodes)
        {
            // With no entries the root keeps no title and no children.
            if (nodes == null || nodes.Length == 0)
            {
                return;
            }

            javax.swing.tree.DefaultMutableTreeNode parent = root;
            // The first entry becomes the root itself, stored as its title rather than as a
            // ViewState; valueChanged tells the two apart by this type.
            root.setUserObject(nodes[0].GetTitle());
            int level = (sbyte) nodes[0].GetKind();
            int index = 1;
            while (true)
            {
                if (index >= nodes.Length)
                {
                    break;
                }

                ViewState node = nodes[index];
                // An entry may go at most one level deeper than the previous one and never below
                // 1. Otherwise the error is shown and every child is removed, leaving an empty
                // tree.
                if ((sbyte) node.GetKind() > level + 1 || (sbyte) node.GetKind() < 1)
                {
                    this.showError(new ViewerException(i18n.Messages.getMsg("grouptree.wrong_node_order")));
                    root.removeAllChildren();
                    return;
                }

                javax.swing.tree.DefaultMutableTreeNode treeNode =
                    new javax.swing.tree.DefaultMutableTreeNode(node);
                // Same or shallower depth: climb (level - kind) parents, then one more, so the new
                // node becomes a sibling at its own depth.
                if ((sbyte) node.GetKind() <= level)
                {
                    while ((sbyte) node.GetKind() < level)
                    {
                        parent = (javax.swing.tree.DefaultMutableTreeNode) parent.getParent();
                        level += -1;
                    }

                    parent = (javax.swing.tree.DefaultMutableTreeNode) parent.getParent();
                }

                // Climbing past root yields null. For example, if the first entry has kind 1 and
                // the next also has kind 1, the error is shown and the loop stops, keeping the
                // nodes added so far.
                if (parent == null)
                {
                    this.showError(new ViewerException(i18n.Messages.getMsg("grouptree.parent_not_found")));
                    break;
                }

                // The new node becomes the parent candidate for the next entry.
                parent.add(treeNode);
                level = (sbyte) node.GetKind();
                parent = treeNode;
                index++;
            }
        }

        // Errors are shown by the navigation view.
        [LineNumberTable(new byte[] {159, 95, 162, 111})]
        public virtual void showError(Exception th)
        {
            navigationView.showError(th);
        }

        // Only stores the data and starts a fresh loader for this panel. The tree itself is
        // rebuilt when LoadSections runs.
        [LineNumberTable(new byte[] {159, 119, 66, 104, 120, 111})]
        public virtual void SetReportData(RenderData newData)
        {
            this.reportData = newData;
            this.groupTreeLoader = new GroupTreeLoader(this.navigationView.GetReportView(), this);
            this.groupTreeLoader.StartLoading(false);
        }

        [LineNumberTable(new byte[]
            {
                159, 114, 97, 67, 240, 127
            })]
        public virtual void LoadSections(ViewState[] nodes, bool clearFirst)
        {
            // Tree building touches Swing components, so it is queued on the event dispatch thread
            // instead of running on the caller's thread.
            javax.swing.SwingUtilities.invokeLater(new TreeLoader(this, clearFirst, nodes));
        }

        [LineNumberTable(199)]
        public virtual RenderData getReportData()
        {
            return this.reportData;
        }
        // Does nothing.
        [LineNumberTable(106)]
        public virtual void reload()
        {
        }

        // Opens a report for the node through the Swing viewer, passing the stored report data.
        // Nothing happens without a report viewer or with a null or empty node name.
        [LineNumberTable(new byte[]
            {
                159, 88, 98, 127, 9, 159, 0
            })]
        internal virtual void DrillDown(ViewState node)
        {
            if (this.navigationView.GetReportView().getReportViewer() != null && node.GetName() != null && !java.lang.String.instancehelper_isEmpty(node.GetName()))
            {
                this.navigationView.GetReportView().GetSwingViewer().AddReportFromData(node, this.reportData);
            }
        }

        [LineNumberTable(new byte[]
            {
                159, 69, 66, 105, 226, 69, 114, 110, 114, 236, 69, 122, 110, 108, 138, 200, 109, 168, 255, 29, 70, 108, 110
            })]
        public virtual void valueChanged(javax.swing.@event.TreeSelectionEvent e)
        {
                // Set by the mouse listener while it clears the selection before reselecting.
                if (this.suppressSelection)
                {
                    return;
                }

                javax.swing.tree.DefaultMutableTreeNode treeNode =
                    (javax.swing.tree.DefaultMutableTreeNode) e.getPath().getLastPathComponent();
                // A ViewState entry is recorded right away, but it is shown later on the event
                // queue. Its row feeds the key listener and the renderer.
                if (treeNode.getUserObject() is ViewState)
                {
                    this.selectedNode = (ViewState) treeNode.getUserObject();
                    javax.swing.SwingUtilities.invokeLater(new SelectionUpdater(this));
                    // getRowForPath returns -1 if the path is not visible.
                    this.selectedRow = this.tree.getRowForPath(e.getPath());
                }
                else if (treeNode.getUserObject() is string)
                {
                    // A string user object is the root title set by AppendNodes, which shows the
                    // default view state and clears the row.
                    this.ShowNode(ViewState.DefaultInstance);
                    this.selectedRow = -1;
                }
                else
                {
                    // Any other user object (for example null on an empty root) clears the shown
                    // node, the selection and selectedNode.
                    this.ShowNode(null);
                    javax.swing.tree.TreePath noPath = null;
                    this.tree.setSelectionPath(noPath);
                    this.selectedNode = null;
                }

                ((java.beans.PropertyChangeListener) this.tree.getCellRenderer()).propertyChange(
                    new java.beans.PropertyChangeEvent(this.tree, "index", new java.lang.Integer(0),
                        new java.lang.Integer(this.selectedRow)));
                // The preceding call passes the renderer an "index" property change carrying
                // selectedRow, and the cast requires the installed renderer to implement
                // PropertyChangeListener. Invalidating and repainting then redraw the rows.
                this.tree.invalidate();
                this.tree.repaint();
        }
        [LineNumberTable(429)]
        public virtual java.awt.Component getComponent()
        {
            return this;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static int GetSelectedRow(GroupTreePanel panel)
        {
            return panel.selectedRow;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static ViewState GetSelectedNode(GroupTreePanel panel)
        {
            return panel.selectedNode;
        }

        [LineNumberTable(new byte[] {159, 130, 97, 67}), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static bool SetSuppressSelection(GroupTreePanel panel, bool suppress)
        {
            panel.suppressSelection = suppress;
            return suppress;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static ViewState SetSelectedNode(GroupTreePanel panel, ViewState node)
        {
            panel.selectedNode = node;
            return node;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static RenderData GetRenderData(GroupTreePanel panel)
        {
            return panel.reportData;
        }

        [LineNumberTable(49), Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static bool IsDrillDownEnabled(GroupTreePanel panel)
        {
            return panel.drillDownEnabled;
        }

        // Handler for the popup's drill-down item. It acts on whatever selectedNode holds when the
        // item is chosen.
        internal class DrillDownActionListener : java.lang.Object, java.awt.@event.ActionListener
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal GroupTreePanel owner;

            [LineNumberTable(271)]
            internal DrillDownActionListener(GroupTreePanel owner)
            {
                this.owner = owner;
            }

            [LineNumberTable(new byte[] {159, 74, 98, 121})]
            public virtual void actionPerformed(java.awt.@event.ActionEvent e)
            {
                this.owner.DrillDown(GroupTreePanel.GetSelectedNode(this.owner));
            }
        }

        // Attached only when drill-down is enabled. It handles left clicks, double-click
        // drill-down and the right-button popup.
        internal class TreeMouseListener : java.awt.@event.MouseAdapter
        {
            /// <summary>
            /// Holds the single drill-down item built by AttachListeners.
            /// </summary>
            internal javax.swing.JPopupMenu popupMenu;
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal GroupTreePanel owner;

            [LineNumberTable(new byte[]
                {
                    159, 59, 162, 112, 104
                })]
            internal TreeMouseListener(GroupTreePanel owner, javax.swing.JPopupMenu popupMenu)
            {
                this.owner = owner;
                this.popupMenu = popupMenu;
            }

            [LineNumberTable(new byte[]
                {
                    159, 53, 98, 109, 126, 103, 110, 114, 110, 114, 109, 109, 110, 184, 127, 1, 183, 163, 110, 114, 110,
                    142, 237, 69, 172, 106
                })]
            public override void mouseClicked(java.awt.@event.MouseEvent me)
            {
                    // Only the left button (1) is handled here; every click is still passed to the
                    // base adapter at the end.
                    if (me.getButton() == 1)
                    {
                        javax.swing.tree.TreePath path = this.owner.tree.getPathForLocation(me.getX(), me.getY());
                        if (path != null)
                        {
                            // Clearing with events suppressed and then setting the path makes
                            // valueChanged fire even when the clicked row was already selected.
                            // This lets a repeated click show the node again.
                            GroupTreePanel.SetSuppressSelection(this.owner, true);
                            this.owner.tree.setSelectionPath(null);
                            GroupTreePanel.SetSuppressSelection(this.owner, false);
                            this.owner.tree.setSelectionPath(path);
                            // A double click on a ViewState entry drills down, except when the
                            // data is an ArchiveRenderData.
                            if (me.getClickCount() == 2)
                            {
                                javax.swing.tree.DefaultMutableTreeNode treeNode =
                                    (javax.swing.tree.DefaultMutableTreeNode) path.getLastPathComponent();

                                if (treeNode.getUserObject() is ViewState)
                                {
                                    GroupTreePanel.SetSelectedNode(this.owner, (ViewState) treeNode.getUserObject());
                                    if (!(GroupTreePanel.GetRenderData(this.owner) is cytanor.viewer.archive.ArchiveRenderData) && GroupTreePanel.IsDrillDownEnabled(this.owner))
                                    {
                                        this.owner.DrillDown(GroupTreePanel.GetSelectedNode(this.owner));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A click outside any row clears the selection silently, then clears
                            // the shown node and repaints.
                            GroupTreePanel.SetSuppressSelection(this.owner, true);
                            this.owner.tree.setSelectionPath(null);
                            GroupTreePanel.SetSuppressSelection(this.owner, false);
                            GroupTreePanel.SetSelectedNode(this.owner, null);
                            this.owner.ShowNode(null);
                            this.owner.repaint();
                        }
                    }
                    // Runs for every button, after the left-button handling.
                    base.mouseClicked(me);

            }

            /// <summary>
            /// Acts on release over a row holding a ViewState, whose node becomes selectedNode.
            /// Nodes whose GetLevel is 3 go straight to DrillDown under the condition below. For
            /// other nodes, a release of button 3 with non-archive data and a non-empty name opens
            /// the drill-down popup at the pointer.
            /// </summary>
            [LineNumberTable(new byte[]
                {
                    159, 43, 162, 126, 103, 173, 113, 120, 181, 127, 4, 153, 170, 127, 29, 255, 1, 69
                })]
            public override void mouseReleased(java.awt.@event.MouseEvent me)
            {
                javax.swing.tree.TreePath path = this.owner.tree.getPathForLocation(me.getX(), me.getY());
                if (path != null)
                {
                    javax.swing.tree.DefaultMutableTreeNode treeNode =
                       (javax.swing.tree.DefaultMutableTreeNode) path.getLastPathComponent();

                    if (treeNode.getUserObject() is ViewState)
                    {
                        GroupTreePanel.SetSelectedNode(this.owner, (ViewState) treeNode.getUserObject());
                        if ((sbyte) GroupTreePanel.GetSelectedNode(this.owner).GetLevel() == 3)
                        {
                            if (!(GroupTreePanel.GetRenderData(this.owner) is cytanor.viewer.archive.ArchiveRenderData) || !GroupTreePanel.IsDrillDownEnabled(this.owner))
                            {
                                this.owner.DrillDown(GroupTreePanel.GetSelectedNode(this.owner));
                            }
                        }
                        else
                        {
                            if (me.getButton() == 3 && !(GroupTreePanel.GetRenderData(this.owner) is cytanor.viewer.archive.ArchiveRenderData) &&
                                GroupTreePanel.GetSelectedNode(this.owner).GetName() != null &&
                                !java.lang.String.instancehelper_isEmpty(GroupTreePanel.GetSelectedNode(this.owner).GetName()))
                            {
                                this.popupMenu.show(me.getComponent(), me.getX(), me.getY());
                            }
                        }
                    }
                }
            }
        }

        // Queued by valueChanged so the node is forwarded after the selection event has finished.
        internal class SelectionUpdater : java.lang.Object, java.lang.Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal GroupTreePanel owner;

            [LineNumberTable(301)]
            internal SelectionUpdater(GroupTreePanel owner)
            {
                this.owner = owner;
            }

            [LineNumberTable(new byte[]
                {
                    159, 67, 162, 121
                })]
            public virtual void run()
            {
                // Reads selectedNode when it runs, not when it was queued.
                this.owner.ShowNode(GroupTreePanel.GetSelectedNode(this.owner));
            }
        }

        // Event-thread task that replaces the panel's tree with one built from the given entries.
        internal class TreeLoader : java.lang.Object, java.lang.Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal bool clearFirst;
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ViewState[] nodes;
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal GroupTreePanel owner;
            /// <summary>
            /// Created on first use by GetCallerId and then reused.
            /// </summary>
            [SpecialName]
            private static ikvm.@internal.CallerID callerId;

            [LineNumberTable(new byte[] {159, 114, 97, 67})]
            internal TreeLoader(GroupTreePanel owner, bool clearFirst, ViewState[] nodes)
            {
                this.owner = owner;
                this.clearFirst = clearFirst;
                this.nodes = nodes;
            }

            [LineNumberTable(new byte[]
                {
                    159, 114, 162, 105, 204, 103, 179, 121, 114, 114, 247, 76, 114, 183, 246, 69, 119, 127, 3, 178,
                    172,
                    151, 142, 141, 108, 110, 119, 119, 208, 150, 115
                })]
            public virtual void run()
            {
                // Removes every child of the panel, including the previous scroll pane, before the
                // new one is added.
                if (this.clearFirst)
                {
                    this.owner.removeAll();
                }

                javax.swing.tree.DefaultMutableTreeNode root = new javax.swing.tree.DefaultMutableTreeNode();
                // An empty or badly ordered array leaves a root with no children.
                GroupTreePanel.AppendNodesTo(this.owner, root, this.nodes);
                GroupTreePanel.SetTree(this.owner, this.owner.CreateTree(root));
                // The root, which holds the first entry's title, is hidden, so first-level entries
                // appear as top rows with expand handles.
                GroupTreePanel.GetTree(this.owner).setRootVisible(false);
                GroupTreePanel.GetTree(this.owner).setShowsRootHandles(true);
                // A new key listener is added to each new tree.
                GroupTreePanel.GetTree(this.owner).addKeyListener(new TreeKeyListener(this));
                GroupTreePanel.GetTree(this.owner).setOpaque(true);
                // Single selection keeps one path per event, which valueChanged depends on when it
                // reads e.getPath().
                GroupTreePanel.GetTree(this.owner).getSelectionModel().setSelectionMode(javax.swing.tree.TreeSelectionModel.__Fields.SINGLE_TREE_SELECTION);
                // JTree tooltips appear only after registration with the shared ToolTipManager.
                javax.swing.ToolTipManager.sharedInstance().registerComponent(GroupTreePanel.GetTree(this.owner));
                // The renderer is obtained through ClassLoaderBridge using this class's class
                // loader. It receives a new HighlightTreeCellRenderer and the tree's default
                // renderer, and the result is cast to TreeCellRenderer.
                ClassLoaderBridge bridge = new ClassLoaderBridge(java.lang.Object.instancehelper_getClass(this).getClassLoader(GetCallerId()));
                javax.swing.tree.TreeCellRenderer renderer = (javax.swing.tree.TreeCellRenderer) bridge.ResolveClass(new cytanor.viewer.customui.HighlightTreeCellRenderer(),
                    GroupTreePanel.GetTree(this.owner).getCellRenderer());

                GroupTreePanel.GetTree(this.owner).setCellRenderer(renderer);
                // Listeners are attached after the tree is stored, since AttachListeners reads the
                // tree field.
                GroupTreePanel.AttachListenersOf(this.owner);
                javax.swing.JScrollPane scrollPane = new javax.swing.JScrollPane(GroupTreePanel.GetTree(this.owner));
                this.owner.add(scrollPane);
                // After a rebuild no node is shown until the user selects one.
                this.owner.ShowNode(null);
                this.owner.invalidate();
                // A saved size is applied once and then cleared, so later rebuilds update the
                // divider location instead.
                if (GroupTreePanel.GetPreferredSize(this.owner) != null)
                {
                    this.owner.setPreferredSize(GroupTreePanel.GetPreferredSize(this.owner));
                    this.owner.setSize(GroupTreePanel.GetPreferredSize(this.owner));
                    GroupTreePanel.SetPreferredSize(this.owner, null);
                }
                else
                {
                    GroupTreePanel.GetNavigationView(this.owner).GetReportView().UpdateDividerLocation();
                }

                GroupTreePanel.GetNavigationView(this.owner).repaint();
            }

            /// <summary>
            /// Not synchronized; run reaches it on the event thread through LoadSections.
            /// </summary>
            internal static ikvm.@internal.CallerID GetCallerId()
            {
                if (callerId == null) callerId = new TreeLoader.CallerIdImpl();
                return callerId;
            }

            /// <summary>
            /// On each key press it reselects the last recorded row, or row 0 when none is recorded
            /// (-1).
            /// </summary>
            internal class TreeKeyListener : java.awt.@event.KeyAdapter
            {
                [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
                internal GroupTreePanel.TreeLoader loader;

                [LineNumberTable(127)]
                internal TreeKeyListener(GroupTreePanel.TreeLoader loader)
                {
                    this.loader = loader;
                }

                [LineNumberTable(new byte[]
                    {
                        159, 110, 162, 116, 153, 159, 9
                    })]
                public override void keyPressed(java.awt.@event.KeyEvent e)
                {
                    if (GroupTreePanel.GetSelectedRow(this.loader.owner) < 0)
                    {
                        GroupTreePanel.GetTree(this.loader.owner).setSelectionRow(0);
                    }
                    else
                    {
                        GroupTreePanel.GetTree(this.loader.owner).setSelectionRow(GroupTreePanel.GetSelectedRow(this.loader.owner));
                    }
                }
            }

            internal sealed class CallerIdImpl : ikvm.@internal.CallerID
            {
                internal CallerIdImpl()
                {
                }
            }
        }
    }
}
