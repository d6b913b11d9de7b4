/*
 * Collects report prompt values from the user in a Swing dialog: a tree on the left lists the
 * prompts, and an editor panel on the right edits whichever prompt is selected. execute hands the
 * prompts to ShowDialogRunner on the event thread. The runner keeps the caller's array as the live
 * prompts and a copied snapshot for cancel, then builds the interface and shows the dialog.
 * TreeSelectionHandler runs on each row change: it checks the editor being left, swaps in the next
 * editor, and re-queries the report whenever a cascading parent's value has changed. AcceptInput
 * (OK) and cancel both dispose the dialog; callers then read wasCanceled and can push the values
 * into RenderData with setPromptValues.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.viewer.customui;
using cytanor.viewer.widgets;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;

using java.awt.@event;
using java.lang;
using java.lang.reflect;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using javax.swing.plaf.basic;
using javax.swing.tree;

namespace cytanor.viewer
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class SwingPromptDialog : JPanel
	{
		/// <summary>
		/// Created anew by each BuildUserInterface and null until the first build, which is why
		/// isOpen tests it for null before asking about visibility.
		/// </summary>
		private JDialog dialog;

		/// <summary>
		/// Empty margin of 10 pixels on every side, set by the static constructor and used for the
		/// border around the whole panel.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static Insets outerInsets;

		/// <summary>
		/// Padding of 2 pixels on every side, added as an empty border around the tree's own
		/// border.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static Insets innerInsets;

		/// <summary>
		/// Copies taken when the dialog is shown; cancel moves them back into prompts and then
		/// clears this field.
		/// </summary>
		private PromptData[] savedPrompts;
		/// <summary>
		/// Live prompt array, the same array object the caller passed in; RequestPrompts overwrites
		/// its elements in place with the prompts the report returns.
		/// </summary>
		private PromptData[] prompts;
		private PromptData currentPrompt;
		/// <summary>
		/// Parent component that the dialog is created for and centred over.
		/// </summary>
		private Component owner;
		private JTree tree;
		private JScrollPane treeScrollPane;
		private JScrollPane inputScrollPane;
		private JPanel inputPanel;
		private JPanel descriptionPanel;
		private JLabel descriptionLabel;
		private JPanel editorPanel;

		/// <summary>
		/// Built-in editor for currentPrompt; RefreshEditor sets it to null whenever a custom
		/// editor is used instead, and AcceptInput and the selection handler use that null to
		/// choose which editor to read.
		/// </summary>
		private IPanelProvider currentEditor;

		private CustomPromptEditor customEditor;
		private javax.swing.Action enterAction;
		private javax.swing.Action okAction;
		private javax.swing.Action cancelAction;
		private javax.swing.Action nextAction;
		private javax.swing.Action previousAction;
		private javax.swing.Action upAction;
		private javax.swing.Action downAction;
		private JButton okButton;
		private JButton cancelButton;
		private JButton nextButton;
		private JButton previousButton;
		/// <summary>
		/// Button that EnterAction clicks; it starts as OK and later switches between Next and OK
		/// according to the selected row.
		/// </summary>
		private JButton defaultButton;
		/// <summary>
		/// Set only by cancel, and reset to false by ShowDialogRunner just before the dialog is
		/// shown.
		/// </summary>
		private bool canceled;
		private TreeSelectionListener treeSelectionListener;
		/// <summary>
		/// Preferred size of the largest editor, measured once per build and then applied to every
		/// editor so the panel keeps one size as prompts change.
		/// </summary>
		private Dimension editorSize;
		/// <summary>
		/// Maps a prompt name to its tree node; BuildTreeModel refills it, and cascading lookups
		/// use it to find a prompt's parent node by name.
		/// </summary>
		private java.util.Map promptNodes;
		/// <summary>
		/// Maps a cascading parent's name to the value it had when the report was last re-queried;
		/// a value that differs from this entry, or a missing entry, triggers a new query.
		/// </summary>
		private java.util.Map promptValues;
		private RenderData renderData;
		/// <summary>
		/// May be null (the three-argument execute passes null); custom editors are only looked up
		/// when it is set.
		/// </summary>
		private SwingReportViewer viewer;

		/// <summary>
		/// Created lazily by GetCallerId and passed to getClassLoader when the tree cell renderer
		/// is resolved.
		/// </summary>
		[SpecialName]
		private static CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void InitializeCallerId()
		{
		}

		/// <summary>
		/// Creates the panels, actions and buttons up front, while the tree, the dialog and the
		/// scroll pane contents wait for BuildUserInterface. The Next and Previous actions get no
		/// text, only arrow icons.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 128, 162, 233, 100, 140, 140, 140, 140, 140,
			246, 70, 237, 70, 237, 69, 237, 70, 248, 70,
			248, 70, 237, 71, 237, 71, 151, 151, 151, 151,
			205, 237, 160, 101, 236, 69
		})]
		public SwingPromptDialog()
		{
			this.treeScrollPane = new JScrollPane();
			this.inputScrollPane = new JScrollPane();
			this.inputPanel = new JPanel();
			this.descriptionPanel = new JPanel();
			this.descriptionLabel = new JLabel();
			this.editorPanel = new JPanel(new BorderLayout());
			this.enterAction = new SwingPromptDialog.EnterAction(this);
			this.okAction = new SwingPromptDialog.OkAction(this);
			this.cancelAction = new SwingPromptDialog.CancelAction(this);
			this.nextAction = new SwingPromptDialog.NextPromptAction(this, null, ViewerUtils.getImageIcon("arrow_right_16.png"));
			this.previousAction = new SwingPromptDialog.PreviousPromptAction(this, null, ViewerUtils.getImageIcon("arrow_left_16.png"));
			this.upAction = new SwingPromptDialog.UpAction(this);
			this.downAction = new SwingPromptDialog.DownAction(this);
			this.okButton = new JButton(this.okAction);
			this.cancelButton = new JButton(this.cancelAction);
			this.nextButton = new JButton(this.nextAction);
			this.previousButton = new JButton(this.previousAction);
			this.defaultButton = this.okButton;
			this.treeSelectionListener = new SwingPromptDialog.TreeSelectionHandler(this);
			this.promptNodes = new HashMap();
			this.promptValues = new HashMap();
		}

		/// <summary>
		/// The viewer and render data are stored on the calling thread before the hand-off. The
		/// prompts and parent travel inside the runner, which assigns them on the event thread.
		/// Interruption and invocation failures are only printed and never reach the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 31, 130, 104, 99, 99, 137, byte.MaxValue, 13, 98,
			227, 60, 99, 168, 3, 99, 136
		})]
		public virtual void execute(SwingReportViewer viewer, Component newParent, PromptData[] newPrompts, RenderData data)
		{
			this.viewer = viewer;
			PromptData[] pdarr = newPrompts;
			Component c = newParent;
			this.renderData = data;
			try
			{
				ViewerUtils.RunOnEventThread(new SwingPromptDialog.ShowDialogRunner(this, pdarr, c));
			}
			catch (InterruptedException e)
			{
				ViewerUtils.printStackTrace(e);
			}
			catch (InvocationTargetException e)
			{
				ViewerUtils.printStackTrace(e);
			}
		}

		/// <summary>
		/// Meaningful once the dialog has closed: true after Cancel or after the window is closed,
		/// false after OK.
		/// </summary>
		[LineNumberTable(493)]
		public virtual bool wasCanceled()
		{
			return this.canceled;
		}

		/// <summary>
		/// Writes each prompt into the report as a property named "prompt" plus the prompt name. A
		/// prompt with a value object stores "formula:" followed by that value's string form. A
		/// prompt with no value stores "[]" if it allows multiple values, otherwise "formula:null".
		/// For example, an empty multi-value prompt named Region becomes promptRegion = "[]". The
		/// array must not be null; an empty array writes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 64, 130, 139, 159, 4, 106, 100, 159, 10,
			254, 56, 234, 75
		})]
		public static void setPromptValues(RenderData data, PromptData[] prompts)
		{
			for (int i = 0; i < prompts.Length; i++)
			{
				string text = new java.lang.StringBuilder().append("prompt").append(prompts[i].getName()).toString();
				PromptValue promptValueObject = prompts[i].getPromptValueObject();
				if (promptValueObject != null)
				{
					data.setReportProperty(text, new java.lang.StringBuilder().append("formula:").append(promptValueObject.getStringRepresentation()).toString());
				}
				else
				{
					data.setReportProperty(text, prompts[i].multipleAllowed ? "[]" : "formula:null");
				}
			}
		}

		/// <summary>
		/// Static accessors like this one let the nested handler and action classes read and change
		/// the dialog's private state.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(59)]
		internal static JTree GetTree(SwingPromptDialog spd)
		{
			return spd.tree;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static TreeSelectionListener GetTreeSelectionListener(SwingPromptDialog spd)
		{
			return spd.treeSelectionListener;
		}

		/// <summary>
		/// Moves the selection up one row from the first selected row and scrolls it into view,
		/// doing nothing on row 0. Changing the selection fires TreeSelectionHandler, which
		/// performs the validation and the editor swap.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 167, 66, 109, 102, 101, 101, 101, 109, 175
		})]
		private void SelectPreviousRow()
		{
			int[] selectionRows = this.tree.getSelectionRows();
			if (selectionRows.Length > 0)
			{
				int num = selectionRows[0];
				if (num > 0)
				{
					num--;
					this.tree.setSelectionRow(num);
					this.tree.scrollRowToVisible(num);
				}
			}
		}

		/// <summary>
		/// Mirror of SelectPreviousRow: with 5 visible rows and row 4 selected, 4 is not less than
		/// 5 - 1, so the selection stays on the last row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 164, 162, 109, 102, 101, 113, 101, 109, 175
		})]
		private void SelectNextRow()
		{
			int[] selectionRows = this.tree.getSelectionRows();
			if (selectionRows.Length > 0)
			{
				int num = selectionRows[0];
				if (num < this.tree.getRowCount() - 1)
				{
					num++;
					this.tree.setSelectionRow(num);
					this.tree.scrollRowToVisible(num);
				}
			}
		}

		/// <summary>
		/// Builds a fresh model whose hidden root holds one node per used prompt, in array order,
		/// and records each node in promptNodes. The map has to be filled before
		/// ArrangeCascadingPrompts runs, because that method finds parents by name. If two prompts
		/// share a name, the later one overwrites the earlier one in the map.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 15, 130, 108, 103, 104, 109, 112, 116, 123,
			232, 60, 231, 71, 104
		})]
		private DefaultTreeModel BuildTreeModel()
		{
			this.promptNodes.clear();
			DefaultMutableTreeNode defaultMutableTreeNode = new DefaultMutableTreeNode();
			DefaultTreeModel defaultTreeModel = new DefaultTreeModel(defaultMutableTreeNode);
			for (int i = 0; i < this.prompts.Length; i++)
			{
				if (!this.prompts[i].isNotUsed())
				{
					DefaultMutableTreeNode defaultMutableTreeNode2 = new DefaultMutableTreeNode(this.prompts[i]);
					this.promptNodes.put(this.prompts[i].getName(), defaultMutableTreeNode2);
					defaultMutableTreeNode.add(defaultMutableTreeNode2);
				}
			}
			this.ArrangeCascadingPrompts(defaultTreeModel);
			return defaultTreeModel;
		}

		/// <summary>
		/// Replaces the editor for currentPrompt. A custom editor from the viewer is used when one
		/// exists for this prompt's name and type and goes North; otherwise a built-in editor is
		/// created, going North for a PromptPanel and Center for anything else. The description
		/// panel appears only when the description is non-empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 213, 130, 108, 127, 19, 104, 127, 9, 109,
			105, 146, 114, 99, 104, 120, 119, 123, 184, 127,
			0, 119, 109, 109, 108, 114, 115, 112, 115, 110,
			143, 178, 108, 137
		})]
		private void RefreshEditor()
		{
			this.editorPanel.removeAll();
			if (this.viewer != null && this.viewer.GetCustomPromptEditor(this.currentPrompt.getName(), this.currentPrompt.type) != null)
			{
				this.currentEditor = null;
				this.customEditor = this.viewer.GetCustomPromptEditor(this.currentPrompt.getName(), this.currentPrompt.type);
				Component component = this.customEditor.getComponent();
				if (component is JComponent)
				{
					((JComponent)component).setPreferredSize(this.editorSize);
				}
				this.editorPanel.add(component, "North");
			}
			else
			{
				this.customEditor = null;
				this.currentEditor = ViewerHelpers.CreatePrompt(this.dialog, this.currentPrompt);
				((JPanel)this.currentEditor).setPreferredSize(this.editorSize);
				string text = !(this.currentEditor is PromptPanel) ? "Center" : "North";
				this.editorPanel.add((JPanel)this.currentEditor, text);
			}
			this.descriptionPanel.setVisible(this.currentPrompt.getDescription().Length > 0);
			if (this.currentPrompt.getDescription().Length > 0)
			{
				string msg = this.currentPrompt.getDescription();
				this.descriptionLabel.setText(msg);
				if (this.currentEditor != null)
				{
					// Takes the description's height out of the editor height, but never lets
					// editor plus description fall below the tree's height. Example: editor 100
					// and description 40 give 60; 60 + 40 < 150 (tree height), so the editor
					// height becomes 150 - 40 - 10 = 100.
					Dimension dimension = (Dimension)this.editorSize.clone();
					int height = this.descriptionPanel.getPreferredSize().height;
					dimension.height -= height;
					int height2 = this.treeScrollPane.getPreferredSize().height;
					if (dimension.height + height < height2)
					{
						dimension.height = height2 - height - 10;
					}
					((JPanel)this.currentEditor).setPreferredSize(dimension);
				}
			}
			this.editorPanel.revalidate();
			this.repaint();
		}

		/// <summary>
		/// Scores each used prompt so that larger editor kinds score higher: 16 for a range of type
		/// 15 or 9, 8 for multiple values, 4 for range, 2 for discrete, 1 for type 15. A
		/// multi-value range of type 15 scores 16 + 8 + 4 + 1 = 29. The strict comparison keeps the
		/// earlier prompt on a tie. Because num2 starts at 0, if every score is 0 the first prompt
		/// is used. The editor built here exists only to be measured for editorSize.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 189, 130, 99, 99, 112, 112, 134, 99, 127,
			19, 134, 112, 133, 112, 133, 112, 133, 114, 133,
			101, 99, 227, 42, 234, 89, 122, 120
		})]
		private void CreateLargestEditor()
		{
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < this.prompts.Length; i++)
			{
				if (!this.prompts[i].isNotUsed())
				{
					int num3 = 0;
					if (this.prompts[i].isRange() && (this.prompts[i].getType() == 15 || this.prompts[i].getType() == 9))
					{
						num3 |= 16;
					}
					if (this.prompts[i].isMultipleAllowed())
					{
						num3 |= 8;
					}
					if (this.prompts[i].isRange())
					{
						num3 |= 4;
					}
					if (this.prompts[i].isDiscrete())
					{
						num3 |= 2;
					}
					if (this.prompts[i].getType() == 15)
					{
						num3 |= 1;
					}
					if (num < num3)
					{
						num = num3;
						num2 = i;
					}
				}
			}
			this.currentEditor = ViewerHelpers.CreatePrompt(this.dialog, this.prompts[num2]);
			this.editorPanel.add(this.currentEditor.GetPanel());
		}

		/// <summary>
		/// Detaches every component listener from the dialog. Both cancel and AcceptInput call this
		/// before dispose.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 170, 162, 109, 104, 47, 167
		})]
		private void RemoveComponentListeners()
		{
			java.awt.@event.ComponentListener[] componentListeners = this.dialog.getComponentListeners();
			for (int i = 0; i < componentListeners.Length; i++)
			{
				this.dialog.removeComponentListener(componentListeners[i]);
			}
		}

		/// <summary>
		/// Matches by reference, not by name. It returns the same "prompt"+name key that
		/// setPromptValues writes, or an empty string when pd is not in the live array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 59, 130, 109, 108, 31, 11, 231, 69
		})]
		private string GetPropertyName(PromptData pd)
		{
			for (int i = 0; i < this.prompts.Length; i++)
			{
				if (pd == this.prompts[i])
				{
					return new java.lang.StringBuilder().append("prompt").append(this.prompts[i].getName()).toString();
				}
			}
			return "";
		}

		/// <summary>
		/// Compares the prompt's current value with the one recorded in promptValues and, if they
		/// differ, clears the values of every prompt nested under the node. Only cascading parents
		/// get entries in promptValues, so for other prompts the stored value is null and any
		/// non-null value clears the children.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 71, 130, 115, 115, 138
		})]
		private void UpdateNode(PromptData pd, PromptValue pv, DefaultMutableTreeNode dmtn)
		{
			object obj = this.promptValues.get(pd.getName());
			if (pv != null && !java.lang.Object.instancehelper_equals(pv, obj) || (pv == null && obj != null))
			{
				this.ClearChildValues(dmtn);
			}
		}

		/// <summary>
		/// Walks the displayed tree (tm1) and the rebuilt tree (tm2) together, depth first, and
		/// moves each new PromptData into the matching displayed node. The displayed nodes, and
		/// therefore their expansion and selection, are kept. Each level must have the same number
		/// of children, otherwise a ViewerException is thrown; a deeper mismatch is caught by the
		/// check in the recursive call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 44, 66, 105, 108, 145, 103, 111, 112, 107, 140, 237, 58, 231, 72
		})]
		private void CopyTreeValues(object obj1, object obj2, TreeModel tm1, TreeModel tm2)
		{
			int childCount = tm1.getChildCount(obj1);
			if (childCount != tm2.getChildCount(obj2))
			{
				string msg = "prompts came back different than expected!";
				throw new ViewerException(msg);
			}
			for (int i = 0; i < childCount; i++)
			{
				DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)tm1.getChild(obj1, i);
				DefaultMutableTreeNode defaultMutableTreeNode2 = (DefaultMutableTreeNode)tm2.getChild(obj2, i);
				if (tm1.getChildCount(defaultMutableTreeNode) > 0)
				{
					this.CopyTreeValues(defaultMutableTreeNode, defaultMutableTreeNode2, tm1, tm2);
				}
				defaultMutableTreeNode.setUserObject(defaultMutableTreeNode2.getUserObject());
			}
		}

		/// <summary>
		/// The children are copied into a list first because moving nodes out of the root changes
		/// the child indexes while the loop runs. Each prompt that names a cascading parent is
		/// detached and added under that parent's node; its own subtree moves with it. The parent
		/// node comes from promptNodes, so BuildTreeModel must have filled that map first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 223, 98, 99, 104, 105, 103, 105, 49, 169,
			113, 112, 116, 106, 101, 117, 105, 106, 227, 56,
			236, 75, 132, 119, 153
		})]
		private void ArrangeCascadingPrompts(DefaultTreeModel dtm)
		{
			int num = 0;
			object root = dtm.getRoot();
			int childCount = dtm.getChildCount(root);
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < childCount; i++)
			{
				arrayList.add(dtm.getChild(root, i));
			}
			for (int j = 0; j < arrayList.size(); j++)
			{
				DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)arrayList.get(j);
				PromptData promptData = (PromptData)defaultMutableTreeNode.getUserObject();
				string cascadingParent = promptData.getCascadingParent();
				if (cascadingParent != null)
				{
					DefaultMutableTreeNode defaultMutableTreeNode2 = (DefaultMutableTreeNode)this.promptNodes.get(cascadingParent);
					dtm.removeNodeFromParent(defaultMutableTreeNode);
					defaultMutableTreeNode2.add(defaultMutableTreeNode);
					num = 1;
				}
			}
			// With no nesting, the child indents are set to zero so the flat list sits flush left;
			// this assumes the tree's UI is a BasicTreeUI.
			if (num == 0)
			{
				((BasicTreeUI)this.tree.getUI()).setLeftChildIndent(0);
				((BasicTreeUI)this.tree.getUI()).setRightChildIndent(0);
			}
		}

		/// <summary>
		/// Pushes every current value into the report and passes null for pd's own property, then
		/// asks for page 1. If the report answers with a ViewerException that needs prompts, each
		/// returned prompt replaces the live one at the same index. Every returned prompt except
		/// the one for pd first takes the old prompt's value, so only pd keeps what the report
		/// supplied. Any other outcome leaves the prompts unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 55, 98, 114, 148, byte.MaxValue, 1, 76, 230, 53,
			98, 105, 104, 104, 102, 108, 149, 235, 59, 231,
			73
		})]
		private void RequestPrompts(PromptData pd)
		{
			SwingPromptDialog.setPromptValues(this.renderData, this.prompts);
			this.renderData.setReportProperty(this.GetPropertyName(pd), null);
			try
			{
				this.renderData.getPageData(1);
			}
			catch (ViewerException ex3)
			{
				if (ex3.isNeedPrompts())
				{
					PromptData[] prompts = ex3.getPrompts();
					for (int i = 0; i < prompts.Length; i++)
					{
						PromptData promptData = prompts[i];
						if (this.prompts[i] != pd)
						{
							promptData.setValues(this.prompts[i].getPromptValueObject());
						}
						this.prompts[i] = promptData;
					}
				}
			}
		}

		/// <summary>
		/// Clears the values of every descendant, depth first, so each prompt below a changed
		/// cascading parent starts empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 68, 98, 104, 103, 110, 106, 136, 109, 232,
			58, 231, 72
		})]
		private void ClearChildValues(DefaultMutableTreeNode dmtn)
		{
			int childCount = dmtn.getChildCount();
			for (int i = 0; i < childCount; i++)
			{
				DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)dmtn.getChildAt(i);
				if (defaultMutableTreeNode.getChildCount() > 0)
				{
					this.ClearChildValues(defaultMutableTreeNode);
				}
				PromptData promptData = (PromptData)defaultMutableTreeNode.getUserObject();
				promptData.setValues(null);
			}
		}

		/// <summary>
		/// Builds a new array with a new PromptData per element from its copy constructor, so the
		/// snapshot does not share element objects with the live array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 39, 66, 105, 104, 101, 10, 199
		})]
		private static PromptData[] ClonePrompts(PromptData[] pdarr)
		{
			PromptData[] array = new PromptData[pdarr.Length];
			for (int i = 0; i < pdarr.Length; i++)
			{
				PromptData promptData = pdarr[i];
				array[i] = new PromptData(promptData);
			}
			return array;
		}

		/// <summary>
		/// Matches by reference and returns -1 when pd is not in the live array; the selection
		/// handler treats -1 as an error and stops.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 49, 98, 109, 108, 3, 231, 69
		})]
		private int IndexOf(PromptData pd)
		{
			for (int i = 0; i < this.prompts.Length; i++)
			{
				if (this.prompts[i] == pd)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Marks the dialog canceled, points the prompts field back at the snapshot, drops the
		/// snapshot, then detaches listeners and disposes the dialog.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 172, 66, 104, 109, 104, 103, 110
		})]
		private void cancel()
		{
			this.canceled = true;
			this.prompts = this.savedPrompts;
			this.savedPrompts = null;
			this.RemoveComponentListeners();
			this.dialog.dispose();
		}

		/// <summary>
		/// Finds the longest description among the used prompts and lays it out in an HTML label
		/// limited to width i, then returns the label's preferred height. The result is used to
		/// size one fixed description area for all prompts. It returns 0 when no used prompt has a
		/// description.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 179, 66, 103, 109, 112, 163, 127, 11, 239,
			58, 234, 76, 103, 127, 44, 110, 106, 131, 108
		})]
		private int GetDescriptionHeight(int i)
		{
			string text = "";
			for (int j = 0; j < this.prompts.Length; j++)
			{
				if (!this.prompts[j].isNotUsed())
				{
					if (this.prompts[j].getDescription() != null && text.Length < this.prompts[j].getDescription().Length)
					{
						text = this.prompts[j].getDescription();
					}
				}
			}
			JLabel jlabel = new JLabel();
			jlabel.setText(new java.lang.StringBuilder().append("<html><div style='width=").append(i).append("' width='").append(i).append("'>").append(text).append("</div></html>").toString());
			Dimension preferredSize = jlabel.getUI().getPreferredSize(jlabel);
			if (text.Length <= 0)
			{
				return 0;
			}
			jlabel.setText("");
			return preferredSize.height;
		}

		/// <summary>
		/// The field changes at once, so getDefaultButton and EnterAction see the new button
		/// immediately. The root-pane default and the focus request are queued to run later on the
		/// event thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 160, 130, 237, 72, 104
		})]
		public virtual void setDefaultButton(JButton defaultButton)
		{
			SwingUtilities.invokeLater(new SwingPromptDialog.DefaultButtonUpdater(this, defaultButton));
			this.defaultButton = defaultButton;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 10, 66, 135, 124, 242, 72, 173, 147, 172,
			140, 104, 127, 4, 109, 109, 109, 127, 18, 109,
			114, 109, 236, 78, 103, 151, 119, 114, 102, 102,
			105, 135, 113, 218, 113, 113, 113, 118, 113, 118,
			127, 14, 136, 127, 15, 127, 15, 127, 15, 127,
			15, 191, 15, 111, 143, 141, 122, 205, 113, 127,
			34, 159, 20, 205, 113, 145, 127, 21, 191, 22,
			114, 190, 223, 2, 104, 109, 109, 115, 115, 110,
			159, 11, 121, 102, 143, 223, 9, 110, 255, 39,
			69, 107, 111, 107, 107, 107, 113, 145, 106, 111,
			111, 111, 111, 111, 111, 111, 119, 119, 119, 119,
			215, 231, 72, 140, 148
		})]
		private void BuildUserInterface()
		{
			// Removes whatever an earlier build added, so showing the dialog again does not pile
			// up components.
			this.removeAll();
			this.dialog = ViewerHelpers.CreateDialog(this.owner, cytanor.viewer.i18n.Messages.getMsg("prompt.enter_prompts"));
			this.dialog.addWindowListener(new SwingPromptDialog.WindowCloseHandler(this));
			this.dialog.setResizable(true);
			this.dialog.getContentPane().add(this);
			this.setLayout(new GridBagLayout());
			this.tree = new JTree();
			DefaultTreeModel defaultTreeModel = this.BuildTreeModel();
			// Starts on the first top-level node. This needs at least one used prompt, which
			// ShowDialogRunner checks before calling this method.
			this.currentPrompt = (PromptData)((DefaultMutableTreeNode)defaultTreeModel.getChild(defaultTreeModel.getRoot(), 0)).getUserObject();
			this.tree.setModel(defaultTreeModel);
			this.tree.setRootVisible(false);
			this.tree.setShowsRootHandles(true);
			TreeCellRenderer treeCellRenderer = (TreeCellRenderer)new ClassLoaderBridge(this.getClass().getClassLoader(SwingPromptDialog.GetCallerId())).ResolveClass(new PromptTreeCellRenderer(), this.tree.getCellRenderer());
			this.tree.setCellRenderer(treeCellRenderer);
			this.tree.addTreeSelectionListener(this.treeSelectionListener);
			this.tree.setVisibleRowCount(8);
			// Queued so it runs after this method returns; the runner takes the selection listener
			// off while it expands rows and selects row 0.
			SwingUtilities.invokeLater(new SwingPromptDialog.ExpandTreeRunner(this));
			// The largest editor must exist before editorSize is read, and RefreshEditor at the
			// end of this method replaces it with the current prompt's editor.
			this.CreateLargestEditor();
			this.editorSize = ((JPanel)this.currentEditor).getPreferredSize();
			this.treeScrollPane = new JScrollPane(this.tree);
			// Keeps the tree width between 100 and 250 pixels plus 10. Example: a preferred width
			// of 320 gives a 260 x 150 scroll pane, and a width of 60 gives 110 x 150.
			int num = this.treeScrollPane.getPreferredSize().width;
			if (num < 100)
			{
				num = 100;
			}
			else if (num > 250)
			{
				num = 250;
			}
			this.treeScrollPane.setName("PromptDialog.listScrollPane");
			this.treeScrollPane.setPreferredSize(new Dimension(num + 10, 150));
			JPanel jpanel = new JPanel(new GridBagLayout());
			this.nextButton.setName("NextPrompt");
			this.previousButton.setName("PrevPrompt");
			this.okButton.setText(cytanor.viewer.i18n.Messages.getMsg("ok"));
			this.okButton.setName("promptDialog.OK");
			this.cancelButton.setText(cytanor.viewer.i18n.Messages.getMsg("cancel"));
			JButton[] array = new JButton[]
			{
				this.nextButton,
				this.previousButton,
				this.okButton,
				this.cancelButton
			};
			// The order of the array after sorting decides which button ends up in columns 0 to 3
			// of the button row below.
			ViewerHelpers.SortButtons(array);
			jpanel.add(new SectionHeader(), new GridBagConstraints(0, 0, 4, 1, 1.0, 1.0, 10, 2, new Insets(10, 0, 0, 0), 0, 0));
			jpanel.add(array[0], new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
			jpanel.add(array[1], new GridBagConstraints(1, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
			jpanel.add(array[2], new GridBagConstraints(2, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
			jpanel.add(array[3], new GridBagConstraints(3, 1, 1, 1, 0.0, 1.0, 13, 0, new Insets(10, 10, 0, 0), 0, 0));
			// Enter means Next while more than one row exists and OK when only one does; Previous
			// starts disabled because row 0 is selected first.
			if (this.tree.getRowCount() <= 1)
			{
				this.setDefaultButton(this.okButton);
			}
			else
			{
				this.setDefaultButton(this.nextButton);
			}
			this.nextButton.setEnabled(this.tree.getRowCount() > 1);
			this.previousButton.setEnabled(false);
			this.descriptionPanel.setLayout(new GridBagLayout());
			this.descriptionPanel.add(new SectionHeader(cytanor.viewer.i18n.Messages.getMsg("description")), new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 10, 2, new Insets(0, 0, 0, 0), 0, 0));
			this.descriptionPanel.add(this.descriptionLabel, new GridBagConstraints(0, 2, 1, 1, 1.0, 1.0, 10, 2, new Insets(0, 0, 0, 0), 0, 0));
			EmptyBorder border = new EmptyBorder(SwingPromptDialog.innerInsets);
			this.inputPanel.setLayout(new GridBagLayout());
			this.inputPanel.setName("PromptDialog.inputPanel");
			this.inputPanel.add(this.editorPanel, new GridBagConstraints(0, 1, 1, 1, 1.0, 1.0, 11, 1, new Insets(0, 10, 0, 0), 0, 0));
			this.inputPanel.add(this.descriptionPanel, new GridBagConstraints(0, 2, 1, 1, 1.0, 0.0, 11, 2, new Insets(10, 10, 0, 0), 0, 0));
			this.inputScrollPane.setViewportView(this.inputPanel);
			this.tree.setBorder(new CompoundBorder(border, this.tree.getBorder()));
			this.setBorder(new CompoundBorder(new EmptyBorder(SwingPromptDialog.outerInsets), this.tree.getBorder()));
			JPanel jpanel3 = new JPanel();
			jpanel3.setLayout(new BorderLayout());
			this.inputScrollPane.setBorder(null);
			jpanel3.add(this.treeScrollPane, "West");
			jpanel3.add(this.inputScrollPane, "Center");
			jpanel3.add(jpanel, "South");
			this.add(jpanel3, new GridBagConstraints(0, 0, 1, 1, 1.0, 1.0, 11, 1, new Insets(0, 0, 0, 0), 0, 0));
			// A zero height hides the description label. Otherwise the label gets the editor's
			// width and the height of the longest description, so the layout does not shift
			// between prompts.
			int num2 = this.GetDescriptionHeight(ByteCodeHelper.d2i(this.editorSize.getWidth()));
			if (num2 <= 0)
			{
				this.descriptionLabel.setVisible(false);
			}
			else
			{
				this.descriptionLabel.setPreferredSize(new Dimension(ByteCodeHelper.d2i(this.editorSize.getWidth()), num2));
			}
			Dimension preferredSize = this.descriptionPanel.getPreferredSize();
			// Sizes the right-hand scroll pane to hold both the editor and the description.
			// Example: a 400 x 200 editor with a 300 x 50 description gives max(300, 420) x (50 +
			// 200 + 20) = 420 x 270.
			this.inputScrollPane.setPreferredSize(new Dimension(java.lang.Math.max(preferredSize.width, this.editorSize.width + 20), preferredSize.height + this.editorSize.height + 20));
			KeyStroke keyStroke = KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0);
			KeyStroke keyStroke2 = KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, ViewerUtils.GetMenuShortcutKeyMask());
			KeyStroke keyStroke3 = KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0);
			KeyStroke keyStroke4 = KeyStroke.getKeyStroke(KeyEvent.VK_UP, 0);
			KeyStroke keyStroke5 = KeyStroke.getKeyStroke(KeyEvent.VK_DOWN, 0);
			KeyStroke keyStroke6 = KeyStroke.getKeyStroke(KeyEvent.VK_P, InputEvent.ALT_MASK | ViewerUtils.GetMenuShortcutKeyMask());
			KeyStroke keyStroke7 = KeyStroke.getKeyStroke(KeyEvent.VK_N, InputEvent.ALT_MASK | ViewerUtils.GetMenuShortcutKeyMask());
			// Condition 1 is JComponent.WHEN_ANCESTOR_OF_FOCUSED_COMPONENT, so these keys work
			// while focus is anywhere inside the panel. Alt plus the menu key with P or N repeats
			// the Up and Down bindings.
			InputMap inputMap = this.getInputMap(1);
			inputMap.put(keyStroke, "enter");
			inputMap.put(keyStroke2, "ctrlEnter");
			inputMap.put(keyStroke3, "escape");
			inputMap.put(keyStroke4, "up");
			inputMap.put(keyStroke5, "down");
			inputMap.put(keyStroke6, "up");
			inputMap.put(keyStroke7, "down");
			this.getActionMap().put("enter", this.enterAction);
			this.getActionMap().put("ctrlEnter", this.okAction);
			this.getActionMap().put("escape", this.cancelAction);
			this.getActionMap().put("up", this.upAction);
			this.getActionMap().put("down", this.downAction);
			// Puts the current prompt's editor in place before pack, so the packed size includes
			// the real editor and description.
			this.RefreshEditor();
			this.dialog.pack();
			this.dialog.setLocationRelativeTo(this.owner);
		}

		/// <summary>
		/// Same as the four-argument form with no viewer, so only built-in editors are used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 35, 130, 109
		})]
		public virtual void execute(Component newParent, PromptData[] newPrompts, RenderData data)
		{
			this.execute(null, newParent, newPrompts, data);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(502)]
		public virtual bool isOpen()
		{
			return this.dialog != null && this.dialog.isVisible();
		}

		/// <summary>
		/// Checks the current editor; a non-null string from the built-in editor is shown as an
		/// invalid-value message and keeps the dialog open. A custom editor's value is stored, and
		/// if reading it throws, the error is shown and the value is set to null, but acceptance
		/// goes on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 202, 98, 105, 109, 132, 115, 130, 131, 109,
			223, 0, 227, 61, 98, 104, 205, 152, 111, 138,
			141, 100, 100, 108, 111, 116, 159, 0, 127, 16,
			116, 113, 162, 135, 204, 103, 108
		})]
		internal virtual void AcceptInput()
		{
			if (this.currentEditor != null)
			{
				string text = this.currentEditor.GetTitle();
				if (text != null)
				{
					JOptionPane.showMessageDialog(this, text, cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_value"), 0);
					return;
				}
			}
			else
			{
				try
				{
					object value = this.customEditor.getValue();
					this.currentPrompt.setChosenValues(value);
				}
				catch (System.Exception ex)
				{
					System.Exception ex3 = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
					JErrorDialog.showError(this, ex3);
					this.currentPrompt.setChosenValues(null);
				}
			}
			// Clears the children of the selected cascading parent if its value changed since the
			// last query.
			DefaultMutableTreeNode defaultMutableTreeNode = (DefaultMutableTreeNode)this.tree.getLeadSelectionPath().getLastPathComponent();
			PromptData promptData = (PromptData)defaultMutableTreeNode.getUserObject();
			PromptValue promptValueObject = promptData.getPromptValueObject();
			this.UpdateNode(promptData, promptValueObject, defaultMutableTreeNode);
			int num = 0;
			int num2 = 0;
			if (this.prompts != null)
			{
				// The dialog closes only if every used prompt's current value is within its
				// limits. num2 counts the unused prompts skipped so far, so num - num2 converts an
				// array index into a row: in [used, unused, invalid] the invalid prompt at index 2
				// selects row 1.
				for (; num < this.prompts.Length; num++)
				{
					if (this.prompts[num].isNotUsed())
					{
						num2++;
						continue;
					}
					if (!this.prompts[num].withinLimits(this.prompts[num].currentValue))
					{
						string msg = new java.lang.StringBuilder().append(cytanor.viewer.i18n.Messages.getMsg("prompt.isnt_within_limits")).append(this.prompts[num].getRangeExplanationMsg()).toString();
						JOptionPane.showMessageDialog(this, msg, cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_value"), 0);
						this.tree.setSelectionRow(num - num2);
						return;
					}
				}
			}
			// Reached only when all checks pass; canceled stays false.
			this.RemoveComponentListeners();
			this.dialog.dispose();
		}

		[LineNumberTable(970)]
		public virtual JButton getDefaultButton()
		{
			return this.defaultButton;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeCancel(SwingPromptDialog spd)
		{
			spd.cancel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeSelectNextRow(SwingPromptDialog spd)
		{
			spd.SelectNextRow();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeSelectPreviousRow(SwingPromptDialog spd)
		{
			spd.SelectPreviousRow();
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static IPanelProvider GetCurrentEditor(SwingPromptDialog spd)
		{
			return spd.currentEditor;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static CustomPromptEditor GetCustomEditor(SwingPromptDialog spd)
		{
			return spd.customEditor;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData GetCurrentPrompt(SwingPromptDialog spd)
		{
			return spd.currentPrompt;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static JButton GetPreviousButton(SwingPromptDialog spd)
		{
			return spd.previousButton;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static JButton GetNextButton(SwingPromptDialog spd)
		{
			return spd.nextButton;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static JButton GetOkButton(SwingPromptDialog spd)
		{
			return spd.okButton;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeUpdateNode(SwingPromptDialog spd, PromptData pd, PromptValue pv, DefaultMutableTreeNode dmtn)
		{
			spd.UpdateNode(pd, pv, dmtn);
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData SetCurrentPrompt(SwingPromptDialog spd, PromptData pd)
		{
			PromptData result;
			spd.currentPrompt = (result = pd);
			return result;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static java.util.Map GetPromptNodes(SwingPromptDialog spd)
		{
			return spd.promptNodes;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static java.util.Map GetPromptValues(SwingPromptDialog spd)
		{
			return spd.promptValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static int InvokeIndexOf(SwingPromptDialog spd, PromptData pd)
		{
			return spd.IndexOf(pd);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeRequestPrompts(SwingPromptDialog spd, PromptData pd)
		{
			spd.RequestPrompts(pd);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static DefaultTreeModel InvokeBuildTreeModel(SwingPromptDialog spd)
		{
			return spd.BuildTreeModel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeCopyTreeValues(SwingPromptDialog spd, object obj1, object obj2, TreeModel tm1, TreeModel tm2)
		{
			spd.CopyTreeValues(obj1, obj2, tm1, tm2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeRefreshEditor(SwingPromptDialog spd)
		{
			spd.RefreshEditor();
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData[] SetPrompts(SwingPromptDialog spd, PromptData[] pdarr)
		{
			PromptData[] result;
			spd.prompts = (result = pdarr);
			return result;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData[] SetSavedPrompts(SwingPromptDialog spd, PromptData[] pdarr)
		{
			PromptData[] result;
			spd.savedPrompts = (result = pdarr);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData[] CopyPrompts(PromptData[] pdarr)
		{
			return SwingPromptDialog.ClonePrompts(pdarr);
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static Component SetOwner(SwingPromptDialog spd, Component c)
		{
			Component result;
			spd.owner = (result = c);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static void InvokeBuildUserInterface(SwingPromptDialog spd)
		{
			spd.BuildUserInterface();
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(new byte[]
		{
			159, 128, 161, 67
		})]
		internal static bool SetCanceled(SwingPromptDialog spd, bool b)
		{
			spd.canceled = b;
			return b;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static JDialog GetDialog(SwingPromptDialog spd)
		{
			return spd.dialog;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(59)]
		internal static PromptData[] GetPrompts(SwingPromptDialog spd)
		{
			return spd.prompts;
		}

		/// <summary>
		/// Sets the fixed margins used as the outer border and the tree padding.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 126, 135, 147
		})]
		static SwingPromptDialog()
		{
			SwingPromptDialog.outerInsets = new Insets(10, 10, 10, 10);
			SwingPromptDialog.innerInsets = new Insets(2, 2, 2, 2);
		}

		/// <summary>
		/// Creates the caller identity on first use and returns the same instance afterwards.
		/// </summary>
		internal static CallerID GetCallerId()
		{
			if (callerId == null)
			{
				callerId = new CallerIdImpl();
			}
			return callerId;
		}

		/// <summary>
		/// Serialization constructor; none of the panels, actions or buttons made by the default
		/// constructor are created here.
		/// </summary>
		[HideFromJava]
		protected SwingPromptDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "BuildUserInterface", "()V")]
		internal class ExpandTreeRunner : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(558)]
			internal ExpandTreeRunner(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// Detaches the selection listener so that expanding rows and selecting row 0 neither
			/// validate an editor nor rebuild anything. getRowCount is read on every pass, so rows
			/// revealed by expanding one row are expanded too.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 2, 66, 156, 118, 50, 167, 114, 126
			})]
			public virtual void run()
			{
				SwingPromptDialog.GetTree(this.Owner).removeTreeSelectionListener(SwingPromptDialog.GetTreeSelectionListener(this.Owner));
				for (int i = 0; i < SwingPromptDialog.GetTree(this.Owner).getRowCount(); i++)
				{
					SwingPromptDialog.GetTree(this.Owner).expandRow(i);
				}
				SwingPromptDialog.GetTree(this.Owner).setSelectionRow(0);
				SwingPromptDialog.GetTree(this.Owner).addTreeSelectionListener(SwingPromptDialog.GetTreeSelectionListener(this.Owner));
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class OkAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(117)]
			internal OkAction(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// OK (and Ctrl/menu+Enter) goes through AcceptInput, which may keep the dialog open
			/// when validation fails.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 113, 162, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				this.Owner.AcceptInput();
			}

			[HideFromJava]
			protected OkAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class CancelAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(122)]
			internal CancelAction(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// Escape and the Cancel button end the dialog here.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 111, 66, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				SwingPromptDialog.InvokeCancel(this.Owner);
			}

			[HideFromJava]
			protected CancelAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class DownAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(147)]
			internal DownAction(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// The Down key, and Alt+menu+N, move the selection down one row.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 105, 98, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				SwingPromptDialog.InvokeSelectNextRow(this.Owner);
			}

			[HideFromJava]
			protected DownAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "setDefaultButton", "(Ljavax/swing/JButton;)V")]
		internal class DefaultButtonUpdater : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal JButton button;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(954)]
			internal DefaultButtonUpdater(SwingPromptDialog owner, JButton button)
			{
				this.Owner = owner;
				this.button = button;
			}

			/// <summary>
			/// Stores the button under both root-pane client property keys, makes it the root
			/// pane's default button and asks for focus on it.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				158, 159, 66, 124, 124, 119, 109
			})]
			public virtual void run()
			{
				this.Owner.getRootPane().putClientProperty("initialDefaultButton", this.button);
				this.Owner.getRootPane().putClientProperty("temporaryDefaultButton", this.button);
				this.Owner.getRootPane().setDefaultButton(this.button);
				this.button.requestFocusInWindow();
			}
		}

		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "BuildUserInterface", "()V")]
		internal class WindowCloseHandler : WindowAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(531)]
			internal WindowCloseHandler(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// Closing the window is handled the same way as the Cancel button: prompts are
			/// restored and canceled is set.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 9, 162, 110
			})]
			public override void windowClosing(WindowEvent e)
			{
				SwingPromptDialog.InvokeCancel(this.Owner);
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class UpAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(140)]
			internal UpAction(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// The Up key, and Alt+menu+P, move the selection up one row.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 107, 130, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				SwingPromptDialog.InvokeSelectPreviousRow(this.Owner);
			}

			[HideFromJava]
			protected UpAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		[Implements(new string[]
		{
			"javax.swing.event.TreeSelectionListener"
		})]
		internal class TreeSelectionHandler : java.lang.Object, TreeSelectionListener, EventListener
		{
			// Set when this handler moves the selection back after a failed check, so that the
			// event the move itself causes is ignored once.
			private bool ignoreNextChange;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 101, 130, 112
			})]
			internal TreeSelectionHandler(SwingPromptDialog owner)
			{
				this.Owner = owner;
				this.ignoreNextChange = false;
			}

			// Handles every row change: it checks and stores the editor being left, updates the
			// Next, Previous and default buttons, and, when the row really changed, swaps the
			// editor. If the new prompt's cascading parent has a new value, it first re-queries
			// the report and moves the refreshed prompts into the displayed tree.
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 100, 130, 137, 104, 130, 104, 147, 110, 114,
				164, 120, 104, 116, 130, 99, 159, 2, 232, 69,
				114, 145, 118, 191, 8, 119, 153, 183, 102, 226,
				69, 100, 132, 100, 110, 111, 106, 178, 125, 121,
				127, 9, 136, 111, 106, 122, 158, 119, 121, 102,
				127, 18, 130, 183, 115, 110, 126, 125, 121, 123,
				172, 101, 155, 142
			})]
			public virtual void valueChanged(TreeSelectionEvent e)
			{
				if (this.ignoreNextChange)
				{
					this.ignoreNextChange = false;
				}
				else
				{
					TreePath oldLeadSelectionPath = e.getOldLeadSelectionPath();
					// Row of the previous selection, used to go back to it if the current editor
					// holds an invalid value.
					int rowForPath = SwingPromptDialog.GetTree(this.Owner).getRowForPath(oldLeadSelectionPath);
					if (SwingPromptDialog.GetCurrentEditor(this.Owner) != null)
					{
						string text = SwingPromptDialog.GetCurrentEditor(this.Owner).GetTitle();
						if (text != null)
						{
							JOptionPane.showMessageDialog(this.Owner, text, cytanor.viewer.i18n.Messages.getMsg("prompt.invalid_value"), 0);
							this.ignoreNextChange = true;
							SwingPromptDialog.GetTree(this.Owner).setSelectionRow(rowForPath);
							return;
						}
					}
					else
					{
						// A custom editor's value is stored without any check before the selection
						// moves on.
						SwingPromptDialog.GetCurrentPrompt(this.Owner).setChosenValues(SwingPromptDialog.GetCustomEditor(this.Owner).getValue());
					}
					this.ignoreNextChange = false;
					int[] selectionRows = SwingPromptDialog.GetTree(this.Owner).getSelectionRows();
					// -1 when nothing is selected, which disables Previous and leaves Next enabled
					// whenever rows exist.
					int num = (selectionRows != null && selectionRows.Length > 0) ? selectionRows[0] : -1;
					SwingPromptDialog.GetPreviousButton(this.Owner).setEnabled(num > 0);
					SwingPromptDialog.GetNextButton(this.Owner).setEnabled(num < SwingPromptDialog.GetTree(this.Owner).getRowCount() - 1);
					// On the last row Enter means OK; on any earlier row it means Next.
					if (num >= SwingPromptDialog.GetTree(this.Owner).getRowCount() - 1)
					{
						this.Owner.setDefaultButton(SwingPromptDialog.GetOkButton(this.Owner));
					}
					else
					{
						this.Owner.setDefaultButton(SwingPromptDialog.GetNextButton(this.Owner));
					}
					if (num != rowForPath)
					{
						PromptData promptData = null;
						DefaultMutableTreeNode defaultMutableTreeNode = null;
						if (oldLeadSelectionPath != null)
						{
							// Leaving a cascading parent whose value changed clears the values of
							// its children.
							defaultMutableTreeNode = (DefaultMutableTreeNode)oldLeadSelectionPath.getLastPathComponent();
							promptData = (PromptData)defaultMutableTreeNode.getUserObject();
							PromptValue promptValueObject = promptData.getPromptValueObject();
							SwingPromptDialog.InvokeUpdateNode(this.Owner, promptData, promptValueObject, defaultMutableTreeNode);
						}
						DefaultMutableTreeNode defaultMutableTreeNode2 = (DefaultMutableTreeNode)SwingPromptDialog.GetTree(this.Owner).getSelectionPath().getLastPathComponent();
						SwingPromptDialog.SetCurrentPrompt(this.Owner, (PromptData)defaultMutableTreeNode2.getUserObject());
						// Finds the node of the new prompt's cascading parent; prompts without a
						// parent get null here and skip the re-query.
						DefaultMutableTreeNode defaultMutableTreeNode3 = (DefaultMutableTreeNode)SwingPromptDialog.GetPromptNodes(this.Owner).get(SwingPromptDialog.GetCurrentPrompt(this.Owner).getCascadingParent());
						if (defaultMutableTreeNode3 != null)
						{
							PromptData promptData2 = (PromptData)defaultMutableTreeNode3.getUserObject();
							PromptValue promptValueObject2 = promptData2.getPromptValueObject();
							object obj = SwingPromptDialog.GetPromptValues(this.Owner).get(promptData2.getName());
							// Re-queries when the parent's value differs from the one recorded at
							// the last query, or when no query has been recorded for that parent
							// yet.
							if ((promptValueObject2 != null && !java.lang.Object.instancehelper_equals(promptValueObject2, obj)) || (promptValueObject2 == null && obj != null) || !SwingPromptDialog.GetPromptValues(this.Owner).containsKey(promptData2.getName()))
							{
								int num2 = SwingPromptDialog.InvokeIndexOf(this.Owner, SwingPromptDialog.GetCurrentPrompt(this.Owner));
								if (num2 < 0)
								{
									ViewerUtils.error("Prompt not found: " + SwingPromptDialog.GetCurrentPrompt(this.Owner).getName());
									return;
								}
								SwingPromptDialog.InvokeRequestPrompts(this.Owner, SwingPromptDialog.GetCurrentPrompt(this.Owner));
								// The old model stays displayed; the rebuilt model only supplies
								// new PromptData objects, which CopyTreeValues moves into the
								// displayed nodes.
								TreeModel model = SwingPromptDialog.GetTree(this.Owner).getModel();
								DefaultTreeModel defaultTreeModel = SwingPromptDialog.InvokeBuildTreeModel(this.Owner);
								SwingPromptDialog.InvokeCopyTreeValues(this.Owner, model.getRoot(), defaultTreeModel.getRoot(), model, defaultTreeModel);
								DefaultMutableTreeNode defaultMutableTreeNode4 = (DefaultMutableTreeNode)SwingPromptDialog.GetTree(this.Owner).getSelectionPath().getLastPathComponent();
								SwingPromptDialog.SetCurrentPrompt(this.Owner, (PromptData)defaultMutableTreeNode4.getUserObject());
								// Records the parent value just used, so returning to a child
								// without changing the parent does not query again.
								SwingPromptDialog.GetPromptValues(this.Owner).put(promptData2.getName(), promptValueObject2);
								SwingPromptDialog.InvokeRefreshEditor(this.Owner);
							}
						}
						// BuildTreeModel pointed promptNodes at the undisplayed model's nodes, so
						// the name of the prompt just left is mapped back to its displayed node.
						if (promptData != null)
						{
							SwingPromptDialog.GetPromptNodes(this.Owner).put(promptData.getName(), defaultMutableTreeNode);
						}
						SwingPromptDialog.InvokeRefreshEditor(this.Owner);
					}
				}
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class EnterAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(111)]
			internal EnterAction(SwingPromptDialog owner)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// Enter clicks whichever button is currently the default, so it moves to the next
			/// prompt until the last row and then accepts.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 114, 98, 115
			})]
			public override void actionPerformed(ActionEvent e)
			{
				this.Owner.getDefaultButton().doClick();
			}

			[HideFromJava]
			protected EnterAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, "execute", "(Lcom/solrivik/viewer/SwingReportViewer;Ljava/awt/Component;[Lcom/solrivik/viewer/PromptData;Lcom/solrivik/viewer/RenderData;)V")]
		internal class ShowDialogRunner : java.lang.Object, Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal PromptData[] prompts2;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal Component parent;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(451)]
			internal ShowDialogRunner(SwingPromptDialog owner, PromptData[] pdarr, Component parent)
			{
				this.Owner = owner;
				this.prompts2 = pdarr;
				this.parent = parent;
			}

			/// <summary>
			/// True if any live prompt is used; when none is, the runner shows no dialog.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 24, 98, 114, 117, 3, 231, 69
			})]
			private bool HasVisiblePrompts()
			{
				for (int i = 0; i < SwingPromptDialog.GetPrompts(this.Owner).Length; i++)
				{
					if (!SwingPromptDialog.GetPrompts(this.Owner)[i].isNotUsed())
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Runs on the event thread. It installs the caller's array as the live prompts, takes
			/// the copied snapshot for cancel, and records the parent. When no prompt is used
			/// nothing is shown and canceled keeps its earlier value. A ViewerException raised
			/// while building is printed, and no dialog is shown.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 29, 130, 115, 120, 115, 105, 166, 108, 110,
				114, 111, 114, 191, 6, 3, 98, 135
			})]
			public virtual void run()
			{
				try
				{
					SwingPromptDialog.SetPrompts(this.Owner, this.prompts2);
					SwingPromptDialog.SetSavedPrompts(this.Owner, SwingPromptDialog.CopyPrompts(this.prompts2));
					SwingPromptDialog.SetOwner(this.Owner, this.parent);
					if (this.HasVisiblePrompts())
					{
						SwingPromptDialog.InvokeBuildUserInterface(this.Owner);
						SwingPromptDialog.SetCanceled(this.Owner, false);
						Dimension size = SwingPromptDialog.GetDialog(this.Owner).getSize();
						size.height++;
						SwingPromptDialog.GetDialog(this.Owner).setSize(size);
						SwingPromptDialog.GetDialog(this.Owner).setVisible(true);
					}
				}
				catch (ViewerException ex3)
				{
					ViewerUtils.printStackTrace(ex3);
				}
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class NextPromptAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(128)]
			internal NextPromptAction(SwingPromptDialog owner, string str, Icon i) : base(str, i)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// The Next button moves the selection down one row, the same as the Down key.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 110, 130, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				SwingPromptDialog.InvokeSelectNextRow(this.Owner);
			}

			[HideFromJava]
			protected NextPromptAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		[Serializable]
		[SpecialName]
		[InnerClass(null, default(Modifiers))]
		[EnclosingMethod(null, null, null)]
		internal class PreviousPromptAction : AbstractAction
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SwingPromptDialog Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(134)]
			internal PreviousPromptAction(SwingPromptDialog owner, string str, Icon i) : base(str, i)
			{
				this.Owner = owner;
			}

			/// <summary>
			/// The Previous button moves the selection up one row, the same as the Up key.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 108, 66, 110
			})]
			public override void actionPerformed(ActionEvent e)
			{
				SwingPromptDialog.InvokeSelectPreviousRow(this.Owner);
			}

			[HideFromJava]
			protected PreviousPromptAction(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}

		/// <summary>
		/// Empty CallerID subclass whose single lazily created instance GetCallerId hands out.
		/// </summary>
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
