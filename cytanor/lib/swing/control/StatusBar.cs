/*
 * Label showing the latest STATUS message broadcast by the control manager, with an icon chosen
 * from the message type. When that message names a control, the label shows a hand cursor and
 * stores the message as a client property. A click then fires SELECTED with the control, followed
 * by one event per entry of the message, to the label's listeners (the manager in ControlDialog).
 * The type icons are loaded once, in the static initializer.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.lib.swing.control
{
	[Implements(new string[]
	{
		"cytanor.lib.swing.control.ControlBar"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	public class StatusBar : global::javax.swing.JLabel,
		global::cytanor.lib.swing.control.ControlBar,
		global::java.beans.PropertyChangeListener
	{
		// Blank 16x16 icon used for the no-type case, so the label still reserves icon space while
		// painting nothing.
		[EnclosingMethod(null, null, null)]
		internal sealed class EmptyIcon : global::java.lang.Object,
			global::javax.swing.Icon
		{
			[LineNumberTable(55)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EmptyIcon()
			{
			}

			[LineNumberTable(61)]
			public int getIconHeight()
			{
				return 16;
			}

			[LineNumberTable(68)]
			public int getIconWidth()
			{
				return 16;
			}

			[LineNumberTable(76)]
			public void paintIcon(global::java.awt.Component c, global::java.awt.Graphics g, int x, int y)
			{
			}
		}

		// Mouse listener that replays the stored message as property-change events on the status
		// bar.
		[InnerClass(null, 0)]
		[EnclosingMethod(null, "<init>", "()V")]
		internal class StatusClickListener : global::java.awt.@event.MouseAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal StatusBar statusBar;

			[LineNumberTable(106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal StatusClickListener(StatusBar statusBar)
			{
				this.statusBar = statusBar;
			}

			[LineNumberTable(new byte[]
			{
				159,
				115,
				98,
				119,
				100,
				152,
				117,
				109,
				126,
				131
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseClicked(global::java.awt.@event.MouseEvent e)
			{
				// Stored by propertyChange only when the last status message had a control;
				// otherwise it is null and a click does nothing.
				Message message = (Message)this.statusBar.getClientProperty("SELECT_CONTROL");
				if (message != null)
				{
					StatusBar.fireSelected(this.statusBar, "SELECTED", null, message.getControl());
					// Each map entry of the message becomes an event named by its key with its
					// value as the new value, fired after SELECTED.
					global::java.util.Iterator iterator = message.entrySet().iterator();
					while (true)
					{
						if (!iterator.hasNext())
						{
							break;
						}
						global::java.util.Map.Entry entry = (global::java.util.Map.Entry)iterator.next();
						StatusBar.fireEntry(this.statusBar, (string)entry.getKey(), null, entry.getValue());
					}
				}
			}
		}

		private const string KEY_SELECT_CONTROL = "SELECT_CONTROL";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::javax.swing.Icon EMPTY_ICON;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::javax.swing.Icon WARNING_ICON;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::javax.swing.Icon ERROR_ICON;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::javax.swing.Icon INFO_ICON;

		// Alignment 2 is SwingConstants.LEFT. The label starts with the empty icon, and the border
		// adds 5 pixels of left inset.
		[LineNumberTable(new byte[]
		{
			159,
			117,
			130,
			148,
			140,
			237,
			80,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StatusBar() : base(" ", StatusBar.EMPTY_ICON, 2)
		{
			base.setName("cytanor.lib.statusbar");
			this.addMouseListener(new StatusClickListener(this));
			this.setBorder(new global::javax.swing.border.EmptyBorder(0, 5, 0, 0));
		}

		// Ignores the properties, since the status bar has nothing to configure from them.
		[LineNumberTable(177)]
		public virtual void setBarProperties(global::java.util.Properties properties)
		{
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(47)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void fireSelected(StatusBar statusBar, string propertyName, object oldValue, object newValue)
		{
			statusBar.firePropertyChange(propertyName, oldValue, newValue);
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(47)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void fireEntry(StatusBar statusBar, string propertyName, object oldValue, object newValue)
		{
			statusBar.firePropertyChange(propertyName, oldValue, newValue);
		}

		[LineNumberTable(new byte[]
		{
			159,
			110,
			162,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::java.awt.Dimension getPreferredSize()
		{
			// Keeps the label at least 18 pixels tall: a preferred height of 15 becomes 18, while
			// 20 stays 20.
			global::java.awt.Dimension preferredSize = base.getPreferredSize();
			global::java.awt.Dimension.__clinit__();
			return new global::java.awt.Dimension(preferredSize.width, global::java.lang.Math.max(18, preferredSize.height));
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			98,
			118,
			109,
			105,
			109,
			144,
			109,
			140,
			109,
			106,
			110,
			106,
			110,
			105,
			142,
			174
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void propertyChange(global::java.beans.PropertyChangeEvent evt)
		{
			// Only STATUS events are handled, and their new value is cast to Message.
			if (global::java.lang.String.instancehelper_equals(evt.getPropertyName(), "STATUS"))
			{
				Message message = (Message)evt.getNewValue();
				if (message.getControl() != null)
				{
					base.putClientProperty("SELECT_CONTROL", message);
					this.setCursor(global::java.awt.Cursor.getPredefinedCursor(global::java.awt.Cursor.HAND_CURSOR));
				}
				else
				{
					base.putClientProperty("SELECT_CONTROL", null);
					this.setCursor(global::java.awt.Cursor.getDefaultCursor());
				}
				base.setText(message.getMessage());
				// Type 2 shows the warning icon, type 1 the error icon and type 0 the info icon;
				// any other type shows the blank icon.
				if (message.getType() == 2)
				{
					base.setIcon(StatusBar.WARNING_ICON);
				}
				else if (message.getType() == 1)
				{
					base.setIcon(StatusBar.ERROR_ICON);
				}
				else if (message.getType() == 0)
				{
					base.setIcon(StatusBar.INFO_ICON);
				}
				else
				{
					base.setIcon(StatusBar.EMPTY_ICON);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			167,
			235,
			92,
			245,
			70,
			245,
			70
		})]
		static StatusBar()
		{
			// Loads the three type icons once, through the LibBase instance, for all status bars.
			global::javax.swing.JLabel.__clinit__();
			StatusBar.EMPTY_ICON = new EmptyIcon();
			StatusBar.WARNING_ICON = global::cytanor.lib.core.LibBase.getInstance().getIcon("warning_14.png");
			StatusBar.ERROR_ICON = global::cytanor.lib.core.LibBase.getInstance().getIcon("error_14.png");
			StatusBar.INFO_ICON = global::cytanor.lib.core.LibBase.getInstance().getIcon("info_14.png");
		}

		[HideFromJava]
		protected StatusBar(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
