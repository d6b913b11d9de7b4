/*
 * Builds a modal dialog with a title panel at the top, a content panel for subclass controls in
 * the center, a row of buttons at the bottom and an optional status line under them. Subclasses
 * supply the buttons, and optionally keystrokes and a status line, through factory methods that
 * the constructor calls, so those overrides run before the subclass constructor body. Button
 * clicks and registered keystrokes both become button indices that DialogListener queues and later
 * passes, in order and on the event thread, to handleButtonPress. Closing the window calls
 * shutdown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.lib.core;
using cytanor.lib.swing.widgets;
using cytanor.lib.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.@event;
using java.lang;
using java.security;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.dialog
{
	[SourceFile("AbstractDialog.java")]
	[Serializable]
	public abstract class AbstractDialog : JDialog
	{
		protected internal abstract JButton[] createButtons();

		protected internal abstract void handleButtonPress(int index);

		[LineNumberTable(new byte[]
		{
			159,
			120,
			98,
			107,
			108,
			105
		})]
		public AbstractDialog(string title, Dialog dialog, string propkey, Icon icon) : base(dialog, true)
		{
			// initDialog must come first, because createDialog reads iconTop and listener, which
			// initDialog sets.
			this.initDialog(title, dialog, propkey, icon);
			this.createDialog();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			107,
			108,
			105
		})]
		public AbstractDialog(string title, Frame frame, string propkey, Icon icon) : base(frame, true)
		{
			this.initDialog(title, frame, propkey, icon);
			this.createDialog();
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			130,
			127,
			2,
			120,
			109,
			109,
			159,
			2,
			113,
			209,
			110,
			118,
			103,
			104,
			48,
			231,
			69,
			109,
			52,
			231,
			69,
			105,
			109,
			107,
			31,
			2,
			231,
			72,
			105,
			101,
			139,
			177,
			117,
			110,
			111,
			142,
			101,
			101,
			104,
			112,
			107,
			107,
			174,
			113,
			119,
			119,
			147,
			156,
			135,
			135,
			135,
			239,
			70
		})]
		private void createDialog()
		{
			this.titlePanel = new SolrivikTitlePanel("", "", this.iconTop);
			this.contentPanel = new JPanel(new BorderLayout(0, 0));
			// Called from the constructor, before the subclass constructor body runs. The result
			// must not be null, since its length sizes the button grid.
			this.buttons = this.createButtons();
			this.keyStrokes = this.createKeyStrokes();
			this.buttonPanel = new JPanel(new GridLayout(1, this.buttons.Length, 10, 0));
			this.buttonPanel.setBorder(SwingFunctions.createEmptyBorder());
			this.contentPanel.setBorder(SwingFunctions.createEmptyBorder());
			// Only a sorted copy sets the display order. this.buttons keeps the subclass's order,
			// so the index given to handleButtonPress is the position in the array createButtons
			// returned, whatever order the buttons appear in.
			JButton[] array = new JButton[this.buttons.Length];
			Array.Copy(this.buttons, 0, array, 0, this.buttons.Length);
			SwingFunctions.sortButtons(array);
			for (int i = 0; i < array.Length; i++)
			{
				this.buttonPanel.add(array[i]);
			}
			for (int j = 0; j < this.buttons.Length; j++)
			{
				this.buttons[j].addActionListener(this.listener);
			}
			if (this.keyStrokes != null)
			{
				for (int k = 0; k < this.keyStrokes.Length; k++)
				{
					if (this.keyStrokes[k] != null)
					{
						// The action command is the keystroke's position as text, and
						// DialogListener parses it back into a button index, so keystroke k
						// presses button k. A null entry leaves that index without a key.
						this.contentPanel.registerKeyboardAction(this.listener, java.lang.String.valueOf(k), this.keyStrokes[k], 2);
					}
				}
			}
			// A supplied status line becomes the handler that getLogHandler returns; otherwise the
			// shared handler from LibBase is used.
			StatusLine statusLine = this.createStatusLine();
			if (statusLine != null)
			{
				this.logger = statusLine;
			}
			else
			{
				this.logger = LibBase.getInstance().getLogHandler();
			}
			JPanel jpanel = new JPanel(new FlowLayout(FlowLayout.RIGHT, 4, 0));
			jpanel.add(new JPanel());
			jpanel.add(this.buttonPanel);
			jpanel.setBorder(SwingFunctions.createSideBorder(0));
			JPanel jpanel2 = jpanel;
			// With a status line, the button row and the status line go into one BoxLayout panel,
			// button row first. Without one, the button row is used directly.
			if (statusLine != null)
			{
				jpanel2 = new JPanel();
				jpanel2.setLayout(new BoxLayout(jpanel2, 1));
				jpanel2.add(jpanel);
				jpanel2.add(statusLine);
				statusLine.setBorder(SwingFunctions.createSideBorder(0));
			}
			this.getContentPane().setLayout(new BorderLayout());
			this.getContentPane().add(this.titlePanel, "North");
			this.getContentPane().add(this.contentPanel, "Center");
			this.getContentPane().add(jpanel2, "South");
			// The content pane's preferred size is raised to at least 560 by 440 before pack, so
			// pack starts from at least that size; larger preferred sizes are kept.
			this.adjustSize((JComponent)this.getContentPane(), 560, 440);
			this.pack();
			SwingFunctions.centerWindow(this);
			this.validate();
			this.addWindowListener(this.listener);
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			162,
			104,
			137,
			104,
			110,
			104,
			109,
			136,
			118,
			146
		})]
		private void initDialog(string title, Window parent, string key, Icon icon)
		{
			this.dialogKey = key;
			this.iconTop = icon;
			this.logger = null;
			this.listener = new AbstractDialog.DialogListener(this);
			this.topPanelVisible = true;
			if (title != null && title.Length > 0)
			{
				this.setTitle(title);
			}
			// With no key given, the concrete class name becomes dialogKey, so each subclass gets
			// its own default key.
			if (this.dialogKey == null || this.dialogKey.Length == 0)
			{
				this.dialogKey = this.getClass().getName();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			84,
			130,
			104,
			101,
			147,
			101,
			147,
			104,
			106
		})]
		private void adjustSize(JComponent jc, int i1, int i2)
		{
			// Only raises a dimension, never lowers it, and a bound of zero or less leaves that
			// dimension alone. A preferred 400 by 500 with bounds 560 and 440 becomes 560 by 500.
			Dimension preferredSize = jc.getPreferredSize();
			if (i1 > 0)
			{
				preferredSize.width = java.lang.Math.max(preferredSize.width, i1);
			}
			if (i2 > 0)
			{
				preferredSize.height = java.lang.Math.max(preferredSize.height, i2);
			}
			jc.setPreferredSize(preferredSize);
			jc.setSize(preferredSize);
		}

		[LineNumberTable(332)]
		protected internal virtual KeyStroke[] createKeyStrokes()
		{
			return null;
		}

		[LineNumberTable(279)]
		protected internal virtual StatusLine createStatusLine()
		{
			return null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			47,
			162,
			105
		})]
		public override void dispose()
		{
			base.dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			66,
			109
		})]
		public AbstractDialog(string title, Dialog dialog, Icon icon) : this(title, dialog, null, icon)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			66,
			109
		})]
		public AbstractDialog(string title, Frame frame, Icon icon) : this(title, frame, null, icon)
		{
		}

		[LineNumberTable(252)]
		public virtual bool isTopPanelEnabled()
		{
			return this.topPanelVisible;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			77,
			97,
			67,
			106,
			105,
			141,
			104,
			105,
			180
		})]
		public virtual void setTopPanelEnabled(bool enable)
		{
			// Acts only when the state changes: turning off removes the title panel, and turning
			// on adds it back at North. Repeating the current value does nothing.
			if (this.topPanelVisible ^ enable)
			{
				if (this.topPanelVisible)
				{
					this.remove(this.titlePanel);
				}
				this.topPanelVisible = enable;
				if (this.topPanelVisible)
				{
					this.add(this.titlePanel, "North");
				}
			}
		}

		[LineNumberTable(288)]
		public virtual LogHandler getLogHandler()
		{
			return this.logger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			67,
			66,
			100,
			137,
			100,
			136,
			109,
			109,
			111
		})]
		public virtual void setDescription(Icon newicon, string title, string text)
		{
			// A null icon falls back to the constructor's icon and null text to empty; the title
			// is passed as given.
			if (newicon == null)
			{
				newicon = this.iconTop;
			}
			if (text == null)
			{
				text = "";
			}
			this.titlePanel.setIcon(newicon);
			this.titlePanel.setDescription(text);
			this.titlePanel.setTitle(title);
		}

		[LineNumberTable(344)]
		protected internal virtual JButton getButton(int index)
		{
			// The index follows the array from createButtons, not the on-screen order.
			return this.buttons[index];
		}

		[LineNumberTable(364)]
		protected internal virtual JPanel getControlsPanel()
		{
			return this.contentPanel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			49,
			66,
			105
		})]
		protected internal virtual void shutdown()
		{
			this.dispose();
		}

		[HideFromJava]
		protected AbstractDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private const int MIN_WIDTH = 560;

		private const int MIN_HEIGHT = 440;

		private AbstractDialog.DialogListener listener;

		private string dialogKey;

		private SolrivikTitlePanel titlePanel;

		private JPanel contentPanel;

		private JButton[] buttons;

		private JPanel buttonPanel;

		private KeyStroke[] keyStrokes;

		private LogHandler logger;

		private bool topPanelVisible;

		private Icon iconTop;

		[InnerClass(null, Modifiers.Private)]
		[Implements(new string[]
		{
			"java.awt.event.ActionListener",
			"java.lang.Runnable"
		})]
		internal class DialogListener : WindowAdapter, ActionListener, EventListener, Runnable
		{
			[LineNumberTable(new byte[]
			{
				159,
				45,
				98,
				144
			})]
			internal DialogListener(AbstractDialog owner)
			{
				this.owner = owner;
				this.vActions = new Vector();
			}

			[LineNumberTable(new byte[]
			{
				159,
				43,
				130,
				104,
				111,
				114,
				186,
				110,
				135,
				163,
				114,
				113,
				115,
				103,
				227,
				60,
				231,
				72
			})]
			public virtual void actionPerformed(ActionEvent evt)
			{
				object source = evt.getSource();
				// Keystroke actions have the content panel as their source and the button index as
				// their command. They count only if that button is enabled, so a key cannot press
				// a disabled button. Clicks are matched by identity against the buttons.
				if (source == this.owner.contentPanel)
				{
					Integer integer = new Integer(evt.getActionCommand());
					if (this.owner.buttons[integer.intValue()].isEnabled())
					{
						this.vActions.add(integer);
						// Each queued index schedules a run, but one run empties the whole queue,
						// so later runs may find nothing left.
						SwingUtilities.invokeLater(this);
						return;
					}
				}
				else
				{
					for (int i = 0; i < this.owner.buttons.Length; i++)
					{
						if (source == this.owner.buttons[i])
						{
							this.vActions.add(new Integer(i));
							SwingUtilities.invokeLater(this);
							return;
						}
					}
				}
			}

			[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159,
				36,
				98,
				110,
				147,
				191,
				5,
				3,
				98,
				140,
				99
			})]
			public virtual void run()
			{
				// An exception from a handler is printed to standard error and the loop goes on,
				// so one failing press does not drop the rest of the queue.
				while (!this.vActions.isEmpty())
				{
					Integer integer = (Integer)this.vActions.remove(0);
					try
					{
						this.owner.handleButtonPress(integer.intValue());
					}
					catch (System.Exception ex)
					{
						Throwable.instancehelper_printStackTrace(ex, java.lang.System.err);
					}
				}
			}

			[LineNumberTable(new byte[]
			{
				159,
				32,
				66,
				110
			})]
			public override void windowClosing(WindowEvent evt)
			{
				// The window's close control goes through shutdown, which subclasses may override;
				// the base version only disposes.
				this.owner.shutdown();
			}

			// Button indices waiting for run: actionPerformed appends and run takes from the
			// front, so presses are handled in arrival order.
			private Vector vActions;

			internal AbstractDialog owner;
		}
	}
}
