/*
 * Builds a modal dialog around a ControlManager and keeps its parts in step through
 * property-change events. One of the create factories picks a Dialog or Frame owner, and the
 * constructor stores a side position and calls initDialog. initDialog builds the title, status,
 * button and content bars, plus a navigation bar when there is more than one control. It links
 * these bars with the manager as listeners in both directions and lays them out in BorderLayout
 * panels. Pressing the window's close button fires ROLLBACK to the manager instead of closing; the
 * dialog disposes itself only when the manager sends CLOSE back.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.control
{
	[Implements(new string[]
	{
		"java.beans.PropertyChangeListener"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class ControlDialog : global::javax.swing.JDialog,
		global::java.beans.PropertyChangeListener
	{
		// Window listener that turns a close request into a ROLLBACK property change fired from
		// the dialog. The manager receives it because initDialog registers the manager on the
		// dialog, and the window stays open until a CLOSE event reaches propertyChange.
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "initDialog", "(Lcytanor.lib.swing.control.ControlManager;Ljava.util.Properties;)V")]
		internal sealed class ClosingListener : global::java.awt.@event.WindowAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ControlDialog dialog;

			[LineNumberTable(238)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ClosingListener(ControlDialog dialog)
			{
				this.dialog = dialog;
			}

			[LineNumberTable(new byte[]
			{
				159,
				82,
				98,
				121
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void windowClosing(global::java.awt.@event.WindowEvent e)
			{
				// The old value is null and the new one is non-null, so firePropertyChange treats
				// them as different and delivers the event on every close attempt.
				ControlDialog.fireChange(this.dialog, "ROLLBACK", null, "FIRE");
			}
		}

		public const string CONTROL_SCROLLABLE = "CONTROL_SCROLLABLE";

		// Key in dialogProperties whose value must be a JComponent; initDialog places it under the
		// title bar.
		public const string CLIENT_BAR_COMPONENT = "CLIENT_BAR_COMPONENT";

		// Key in dialogProperties; the title bar is left out only when its value is the
		// Boolean.TRUE object itself.
		public const string TITLE_BAR_HIDE = "TITLE_BAR_HIDE";

		private TitleBar titleBar;

		private StatusBar statusBar;

		private ButtonBar buttonBar;

		private NavigationBar navigationBar;

		private ContentBar contentBar;

		// Always one of West, East, South or North, with the caller's letter case kept. initDialog
		// uses it to choose the navigation bar type and as that bar's BorderLayout constraint.
		private string position;

		// Set in initDialog and cleared in removeNotify, so getControlManager returns null once
		// the dialog has been taken down.
		private ControlManager controlManager;

		[LineNumberTable(new byte[]
		{
			159,
			121,
			130,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ControlDialog(ControlManager manager, global::java.awt.Dialog owner, string title, global::java.util.Properties dialogProperties) : this(manager, owner, title, dialogProperties, "West")
		{
		}

		// Passing true to the base constructor makes the dialog modal. An unknown layoutPosition
		// falls back to West: "east" is kept as "east", while "Center" becomes "West".
		[LineNumberTable(new byte[]
		{
			159,
			115,
			130,
			108,
			127,
			26,
			139,
			140,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ControlDialog(ControlManager manager, global::java.awt.Dialog owner, string title, global::java.util.Properties dialogProperties, string layoutPosition) : base(owner, title, true)
		{
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "West") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "East") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "South") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "North"))
			{
				this.position = layoutPosition;
			}
			else
			{
				this.position = "West";
			}
			this.initDialog(manager, dialogProperties);
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			98,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ControlDialog(ControlManager manager, global::java.awt.Frame owner, string title, global::java.util.Properties dialogProperties) : this(manager, owner, title, dialogProperties, "West")
		{
		}

		// Same position check and setup as the Dialog-owner constructor, but with a Frame owner.
		[LineNumberTable(new byte[]
		{
			159,
			110,
			98,
			108,
			127,
			26,
			139,
			140,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ControlDialog(ControlManager manager, global::java.awt.Frame owner, string title, global::java.util.Properties dialogProperties, string layoutPosition) : base(owner, title, true)
		{
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "West") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "East") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "South") || global::java.lang.String.instancehelper_equalsIgnoreCase(layoutPosition, "North"))
			{
				this.position = layoutPosition;
			}
			else
			{
				this.position = "West";
			}
			this.initDialog(manager, dialogProperties);
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			104,
			122,
			140,
			136,
			108,
			109,
			108,
			173,
			109,
			109,
			109,
			114,
			109,
			173,
			109,
			115,
			109,
			120,
			115,
			109,
			116,
			115,
			109,
			116,
			115,
			109,
			146,
			173,
			173,
			173,
			141,
			173,
			173,
			173,
			141,
			168,
			136,
			103,
			108,
			114,
			146,
			145,
			146,
			113,
			104,
			143,
			115,
			146,
			100,
			173,
			146,
			115,
			114,
			105,
			153,
			147,
			114,
			146,
			104,
			237,
			70,
			105,
			173,
			135,
			109,
			112,
			148,
			112,
			180,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initDialog(ControlManager manager, global::java.util.Properties dialogProperties)
		{
			// Switches to DOCUMENT_MODAL only when the parent is visible and the toolkit supports
			// that type. Otherwise the dialog keeps the default modality it got from the
			// constructor's modal flag.
			global::java.awt.Container parent = base.getParent();
			if (parent.isVisible() && global::java.awt.Toolkit.getDefaultToolkit().isModalityTypeSupported(global::java.awt.Dialog.ModalityType.DOCUMENT_MODAL))
			{
				base.setModalityType(global::java.awt.Dialog.ModalityType.DOCUMENT_MODAL);
			}
			this.controlManager = manager;
			this.titleBar = new TitleBar();
			this.titleBar.setBarProperties(dialogProperties);
			this.statusBar = new StatusBar();
			this.statusBar.setBarProperties(dialogProperties);
			// Events from the status bar, such as SELECTED and message entries raised by clicks,
			// go to the manager.
			this.statusBar.addPropertyChangeListener(manager);
			this.buttonBar = new ButtonBar(manager);
			this.buttonBar.setBarProperties(dialogProperties);
			this.buttonBar.registerActions(base.getRootPane());
			this.contentBar = new ContentBar(manager);
			this.contentBar.setBarProperties(dialogProperties);
			// With zero or one control, navigationBar stays null, and the content panel later gets
			// no side component.
			if (manager.getControlCount() > 1)
			{
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(this.position, "West"))
				{
					this.navigationBar = new SideNavigationBar(manager);
					((global::javax.swing.JComponent)this.navigationBar).setBorder(LaF.getBorder(10));
				}
				else if (global::java.lang.String.instancehelper_equalsIgnoreCase(this.position, "East"))
				{
					this.navigationBar = new SideNavigationBar(manager);
					((global::javax.swing.JComponent)this.navigationBar).setBorder(LaF.getBorder(6));
				}
				else if (global::java.lang.String.instancehelper_equalsIgnoreCase(this.position, "North"))
				{
					this.navigationBar = new ButtonNavigationBar(manager);
					((global::javax.swing.JComponent)this.navigationBar).setBorder(LaF.getBorder(2));
				}
				else if (global::java.lang.String.instancehelper_equalsIgnoreCase(this.position, "South"))
				{
					this.navigationBar = new ButtonNavigationBar(manager);
					((global::javax.swing.JComponent)this.navigationBar).setBorder(LaF.getBorder(1));
				}
				this.navigationBar.setBarProperties(dialogProperties);
				// The navigation bar and the manager listen to each other.
				manager.addPropertyChangeListener(this.navigationBar);
				this.navigationBar.addPropertyChangeListener(manager);
			}
			// The manager broadcasts to every bar and to the dialog itself, which is how CLOSE
			// arrives. The button bar reports back to the manager.
			manager.addPropertyChangeListener(this.titleBar);
			manager.addPropertyChangeListener(this.statusBar);
			manager.addPropertyChangeListener(this.contentBar);
			manager.addPropertyChangeListener(this.buttonBar);
			this.buttonBar.addPropertyChangeListener(manager);
			manager.addPropertyChangeListener(this);
			// The dialog's own property changes, such as the ROLLBACK fired on close, go to the
			// manager.
			base.addPropertyChangeListener(manager);
			// Bottom strip of the dialog, with the button bar above the status bar.
			global::javax.swing.JPanel jPanel = new global::javax.swing.JPanel();
			jPanel.setLayout(new global::java.awt.BorderLayout());
			jPanel.@add(this.buttonBar, "North");
			jPanel.@add(this.statusBar, "South");
			base.getContentPane().setLayout(new global::java.awt.BorderLayout());
			global::javax.swing.JComponent jComponent = (global::javax.swing.JComponent)dialogProperties.get("CLIENT_BAR_COMPONENT");
			global::javax.swing.JPanel.__clinit__();
			global::javax.swing.JPanel holder = new global::javax.swing.JPanel(new global::java.awt.BorderLayout());
			global::javax.swing.JPanel content = new global::javax.swing.JPanel();
			content.setLayout(new global::java.awt.BorderLayout(0, 0));
			if (dialogProperties.get("TITLE_BAR_HIDE") != java.lang.Boolean.TRUE)
			{
				holder.@add(this.titleBar, "Center");
			}
			if (jComponent != null)
			{
				holder.@add(jComponent, "South");
			}
			// Final layout: the title and client component at the top, the content panel in the
			// center, and the buttons and status at the bottom. Inside the content panel, the
			// content bar fills the center and the navigation bar sits on the side named by
			// position.
			base.getContentPane().@add(holder, "North");
			content.@add(this.contentBar, "Center");
			base.getContentPane().@add(jPanel, "South");
			if (this.navigationBar != null)
			{
				content.@add(this.navigationBar.getComponent(), this.position);
			}
			base.getContentPane().@add(content, "Center");
			this.contentBar.setBorder(LaF.getBorder(2));
			this.buttonBar.setBorder(LaF.getBorder(2));
			// 0 is DO_NOTHING_ON_CLOSE, so the close button alone does not hide the dialog.
			// ClosingListener handles it instead.
			base.setDefaultCloseOperation(0);
			this.addWindowListener(new ClosingListener(this));
			// Reassigns the current selection after all listeners are registered, so any notice
			// the manager sends on selection reaches the bars wired up above.
			if (manager.getSelected() != null)
			{
				manager.setSelected(manager.getSelected());
			}
			// Packs, then clamps each dimension to the usable screen area. Example: a packed size
			// of 1400x900 against 1280x1024 bounds becomes 1280x900.
			base.pack();
			global::java.awt.Rectangle maximumWindowBounds = global::java.awt.GraphicsEnvironment.getLocalGraphicsEnvironment().getMaximumWindowBounds();
			if (base.getWidth() > maximumWindowBounds.width)
			{
				base.setSize(maximumWindowBounds.width, base.getHeight());
			}
			if (base.getHeight() > maximumWindowBounds.height)
			{
				base.setSize(base.getWidth(), maximumWindowBounds.height);
			}
			base.setLocationRelativeTo(base.getOwner());
		}

		[LineNumberTable(new byte[]
		{
			159,
			57,
			162,
			116,
			137,
			105,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ControlDialog create(ControlManager manager, global::java.awt.Component owner, string title, global::java.util.Properties dialogProperties)
		{
			// Replaces an owner that is neither a Dialog nor a Frame with its enclosing window;
			// for example, a button inside a JFrame yields that JFrame. Anything that is not a
			// Dialog after this step is cast to Frame.
			if (owner != null && !(owner is global::java.awt.Dialog) && !(owner is global::java.awt.Frame))
			{
				owner = global::javax.swing.SwingUtilities.getWindowAncestor(owner);
			}
			if (owner is global::java.awt.Dialog)
			{
				return new ControlDialog(manager, (global::java.awt.Dialog)owner, title, dialogProperties);
			}
			return new ControlDialog(manager, (global::java.awt.Frame)owner, title, dialogProperties);
		}

		[LineNumberTable(new byte[]
		{
			159,
			47,
			130,
			116,
			137,
			105,
			148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ControlDialog create(ControlManager manager, global::java.awt.Component owner, string title, global::java.util.Properties dialogProperties, string layoutPosition)
		{
			// Same owner resolution as the four-argument create, with the layout position passed
			// through.
			if (owner != null && !(owner is global::java.awt.Dialog) && !(owner is global::java.awt.Frame))
			{
				owner = global::javax.swing.SwingUtilities.getWindowAncestor(owner);
			}
			if (owner is global::java.awt.Dialog)
			{
				return new ControlDialog(manager, (global::java.awt.Dialog)owner, title, dialogProperties, layoutPosition);
			}
			return new ControlDialog(manager, (global::java.awt.Frame)owner, title, dialogProperties, layoutPosition);
		}

		[LineNumberTable(new byte[]
		{
			159,
			74,
			66,
			115,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void propertyChange(global::java.beans.PropertyChangeEvent evt)
		{
			// Only CLOSE, normally broadcast by the manager, disposes the dialog; every other
			// event is ignored.
			if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "CLOSE"))
			{
				base.dispose();
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			72,
			130,
			103,
			104,
			113,
			41,
			167,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeNotify()
		{
			// After the peer is removed, detaches every property-change listener registered on the
			// dialog, including the manager added in initDialog. It then drops the manager
			// reference, so getControlManager returns null. Looping over the returned array avoids
			// changing the listener list while iterating it.
			base.removeNotify();
			global::java.beans.PropertyChangeListener[] propertyChangeListeners = base.getPropertyChangeListeners();
			global::java.beans.PropertyChangeListener[] array = propertyChangeListeners;
			int i = array.Length;
			int j = 0;
			while (true)
			{
				if (j >= i)
				{
					break;
				}
				global::java.beans.PropertyChangeListener p = array[j];
				this.removePropertyChangeListener(p);
				j++;
			}
			this.controlManager = null;
		}

		[LineNumberTable(296)]
		public virtual ControlManager getControlManager()
		{
			return this.controlManager;
		}

		[LineNumberTable(new byte[]
		{
			159,
			66,
			98,
			100,
			109,
			110,
			146,
			113,
			56,
			199
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSearcher(global::cytanor.lib.search.Searcher searcher)
		{
			// A null searcher is ignored. Otherwise the whole root pane becomes the search root.
			// The search panel is added only for the button navigation bar (North or South), and
			// every control from index 0 to count-1 receives the searcher.
			if (searcher != null)
			{
				searcher.setRootComponent(base.getRootPane());
				if (this.navigationBar is ButtonNavigationBar)
				{
					((ButtonNavigationBar)this.navigationBar).addSearchPanel(searcher);
				}
				int i = 0;
				while (true)
				{
					if (i >= this.controlManager.getControlCount())
					{
						break;
					}
					((global::cytanor.lib.search.Searchable)this.controlManager.getControl(i)).setSearcher(searcher);
					i++;
				}
			}
		}

		[LineNumberTable(325)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ControlDialog create(ControlManager manager, global::java.awt.Component owner, string title)
		{
			// Empty properties show the title bar and add no client component.
			return ControlDialog.create(manager, owner, title, new global::java.util.Properties());
		}

		[LineNumberTable(363)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ControlDialog create(ControlManager manager, global::java.awt.Component owner, string title, string layoutPosition)
		{
			return ControlDialog.create(manager, owner, title, new global::java.util.Properties(), layoutPosition);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(41)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void fireChange(ControlDialog dialog, string propertyName, object oldValue, object newValue)
		{
			// Gives the nested ClosingListener a way to fire property changes on the dialog.
			dialog.firePropertyChange(propertyName, oldValue, newValue);
		}

		[HideFromJava]
		static ControlDialog()
		{
			global::javax.swing.JDialog.__clinit__();
		}

		[HideFromJava]
		protected ControlDialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
