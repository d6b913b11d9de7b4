/*
 * Builds toolbar-style Swing buttons and toolbars whose borders stay hidden until the pointer
 * hovers over them. Icon buttons get fixed square sizes. Each public factory creates a JButton or
 * toggle button and passes it to configureTextButton or configureIconButton. Those helpers set the
 * tooltip, margin, opacity and border, and attach one shared static rollover listener. The toggle
 * variants override setSelected so a selected toggle keeps its border, which the rollover listener
 * leaves alone on exit. createDropDownButton links a selection button to an invocation button so
 * that hovering the selection button lights both.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using Runtime = IKVM.Runtime;

using cytanor.lib.swing;
using cytanor.lib.swing.ico;
using cytanor.lib.swing.layout;
using cytanor.lib.util;
using java.awt;
using java.awt.dnd;
using java.awt.@event;
using java.beans;
using java.io;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.@event;
using javax.swing.text;

#pragma warning disable 1591

namespace cytanor.lib.swing
{
	[SourceFile("ButtonFactory.java")]
	public class ButtonFactory : Object
	{
		[LineNumberTable(23)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ButtonFactory()
		{
			
			// The listener keeps no state and reads the button from each event's source, so one
			// instance serves every button created here.
			rolloverListener = new RolloverListener();
		}

		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Super)]
		[EnclosingMethod(null, null, null)]
		[SourceFile("ButtonFactory.java")]
		internal sealed class RolloverListener : MouseAdapter
		{
			/// <summary>
			/// Shows the border of the hovered button only if it is enabled, so disabled buttons
			/// stay flat; the cast assumes the listener is attached only to buttons.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 136, 130, 109, 105, 138 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseEntered(MouseEvent ev)
			{
				AbstractButton abstractButton = (AbstractButton)ev.getSource();
				if (abstractButton.isEnabled())
				{
					abstractButton.setBorderPainted(true);
				}
			}

			/// <summary>
			/// Hides the border on exit, except on a selected toggle button, whose painted border
			/// marks its selected state.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 134, 130, 109, 118, 130, 106 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseExited(MouseEvent ev)
			{
				AbstractButton abstractButton = (AbstractButton)ev.getSource();
				if (abstractButton is JToggleButton && abstractButton.getModel().isSelected())
				{
					return;
				}
				abstractButton.setBorderPainted(false);
			}

			[LineNumberTable(23)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal RolloverListener()
			{
			}
		}

		/// <summary>
		/// Shared by configureTextButton, configureIconButton and the icon toggle factory; assigned
		/// once in the static constructor.
		/// </summary>
		private static MouseAdapter rolloverListener;

		/// <summary>
		/// Plain buttons keep Swing's default look: no rollover listener, margin or fixed size is
		/// applied, unlike the toolbar factories below.
		/// </summary>
		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createPlainButton(Icon icon)
		{
			return new JButton(icon);
		}

		/// <summary>
		/// Default icon button shape: a 2-pixel margin on all sides and a fixed 26 by 26 size.
		/// </summary>
		[LineNumberTable(172)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static AbstractButton configureIconButton(AbstractButton ab, string str)
		{
			return configureIconButton(ab, str, new Insets(2, 2, 2, 2), 26, 26);
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ButtonFactory()
		{
		}

		/// <summary>
		/// Returns a toolbar that cannot be dragged out and uses rollover borders; because it is a
		/// ToggleToolBar, actions added through add(Action) become toggle buttons rather than plain
		/// buttons.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 129, 98, 232, 70, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JToolBar createFixedToolBar(int orientation)
		{
			ToggleToolBar toolBar = new ToggleToolBar(orientation);
			toolBar.setFloatable(false);
			toolBar.setRollover(true);
			return toolBar;
		}

		[LineNumberTable(new byte[] { 159, 122, 66, 104, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createPlainButton(Icon icon, string tooltip)
		{
			JButton jButton = createPlainButton(icon);
			jButton.setToolTipText(tooltip);
			return jButton;
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createPlainButton(string text)
		{
			return new JButton(text);
		}

		[LineNumberTable(101)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createPlainButton(Action action)
		{
			return new JButton(action);
		}

		/// <summary>
		/// The cast back to JButton holds because configureIconButton returns the same instance it
		/// was given.
		/// </summary>
		[LineNumberTable(112)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createToolBarButton(Action action, string tooltip)
		{
			return (JButton)configureIconButton(new JButton(action), tooltip);
		}

		/// <summary>
		/// Text-style toolbar button: the action's text stays visible and the button keeps its
		/// natural size, with only a 2-pixel margin and the hidden-border rollover behaviour.
		/// </summary>
		[LineNumberTable(124)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createToolBarTextButton(Action action, string tooltip)
		{
			return (JButton)configureTextButton(new JButton(action), tooltip);
		}

		[LineNumberTable(136)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createToolBarButton(string text, string tooltip)
		{
			return (JButton)configureTextButton(new JButton(text), tooltip);
		}

		[LineNumberTable(147)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createToolBarButton(Icon icon, string tooltip)
		{
			return (JButton)configureIconButton(new JButton(icon), tooltip);
		}

		/// <summary>
		/// Same as the two-argument form, but with a margin and fixed size chosen by the caller; a
		/// null margin keeps the button's current margin.
		/// </summary>
		[LineNumberTable(162)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createToolBarButton(Action action, string tooltip, Insets insets, int w, int h)
		{
			return (JButton)configureIconButton(new JButton(action), tooltip, insets, w, h);
		}

		/// <summary>
		/// Compact variant, 16 by 16 with 2-pixel margins.
		/// </summary>
		[LineNumberTable(227)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JButton createSmallButton(Action action, string tooltip)
		{
			return (JButton)configureIconButton(new JButton(action), tooltip, new Insets(2, 2, 2, 2), 16, 16);
		}

		/// <summary>
		/// BorderToggleButton keeps its border painted while selected; the rest of the setup
		/// matches the 26 by 26 icon button.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 83, 130, 232, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JToggleButton createToggleButton(Action action, string tooltip)
		{
			BorderToggleButton toggleButton = new BorderToggleButton(action);
			return (JToggleButton)configureIconButton(toggleButton, tooltip);
		}

		/// <summary>
		/// The tooltip is applied only when it is non-null and non-empty, so such input leaves any
		/// tooltip already set, for example by an action.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 90, 66, 108, 136, 112, 104, 104, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static AbstractButton configureTextButton(AbstractButton ab, string str)
		{
			if (str != null && !String.instancehelper_isEmpty(str))
			{
				ab.setToolTipText(str);
			}
			ab.setMargin(new Insets(2, 2, 2, 2));
			ab.setOpaque(false);
			ab.setBorderPainted(false);
			ab.addMouseListener(rolloverListener);
			return ab;
		}

		/// <summary>
		/// Unlike the Action variant, this skips the margin and fixed size and sets the tooltip
		/// unconditionally, so a null tooltip clears any earlier one. FocusToggleButton also moves
		/// keyboard focus when it is selected.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 79, 162, 232, 82, 104, 104, 108, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static JToggleButton createToggleButton(Icon icon, string tooltip)
		{
			FocusToggleButton toggleButton = new FocusToggleButton(icon);
			toggleButton.setOpaque(false);
			toggleButton.setBorderPainted(false);
			toggleButton.addMouseListener(rolloverListener);
			toggleButton.setToolTipText(tooltip);
			return toggleButton;
		}

		/// <summary>
		/// Styles two adjacent buttons as one split control. The invocation button gets the 26 by
		/// 26 icon shape with no right margin, and the selection button gets no left margin, so
		/// their inner edges meet. The invocation button receives the shared rollover listener
		/// through configureIconButton. The selection button instead receives a DropDownListener,
		/// which lights both buttons. Neither button is added to a container here.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 71, 130, 118, 104, 112, 104, 136, 239, 87 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void createDropDownButton(JButton invocationButton, JButton selectionButton)
		{
			configureIconButton(invocationButton, null, new Insets(2, 2, 2, 0), 26, 26);
			selectionButton.setHideActionText(true);
			selectionButton.setMargin(new Insets(2, 0, 2, 2));
			selectionButton.setOpaque(false);
			selectionButton.setBorderPainted(false);
			selectionButton.addMouseListener(new DropDownListener(invocationButton));
		}

		/// <summary>
		/// Tooltip and margin are optional. The action text is hidden so only the icon shows, the
		/// size is fixed through SwingFunctions.setFixedSize, and the border stays off until a
		/// rollover.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 96, 130, 108, 136, 100, 136, 104, 106, 104, 104, 140 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static AbstractButton configureIconButton(AbstractButton ab, string str, Insets margin, int width, int height)
		{
			if (str != null && !String.instancehelper_isEmpty(str))
			{
				ab.setToolTipText(str);
			}
			if (margin != null)
			{
				ab.setMargin(margin);
			}
			ab.setHideActionText(true);
			SwingFunctions.setFixedSize(ab, width, height);
			ab.setOpaque(false);
			ab.setBorderPainted(false);
			ab.addMouseListener(rolloverListener);
			return ab;
		}

		/// <summary>
		/// Holds the invocation button of a drop-down pair, so pointer events on the selection
		/// button can also drive that button's border and rollover state.
		/// </summary>
		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Super)]
		[EnclosingMethod(null, "createDropDownButton", "(Ljavax.swing.JButton;Ljavax.swing.JButton;)V")]
		[SourceFile("ButtonFactory.java")]
		internal sealed class DropDownListener : MouseAdapter
		{
			[LineNumberTable(292)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DropDownListener(JButton jb)
			{
				this.invocationButton = jb;
			}

			/// <summary>
			/// Lights each button only if it is enabled. It also sets the invocation button's model
			/// rollover flag, so that button renders as hovered while the pointer is over the
			/// selection button.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 68, 130, 109, 105, 138, 110, 109, 148 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseEntered(MouseEvent ev)
			{
				AbstractButton abstractButton = (AbstractButton)ev.getSource();
				if (abstractButton.isEnabled())
				{
					abstractButton.setBorderPainted(true);
				}
				if (invocationButton.isEnabled())
				{
					invocationButton.setBorderPainted(true);
					invocationButton.getModel().setRollover(true);
				}
			}

			/// <summary>
			/// Clears the borders of both buttons and the invocation button's rollover flag,
			/// whether or not either button is enabled.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 65, 130, 109, 104, 109, 116 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mouseExited(MouseEvent ev)
			{
				AbstractButton abstractButton = (AbstractButton)ev.getSource();
				abstractButton.setBorderPainted(false);
				invocationButton.setBorderPainted(false);
				invocationButton.getModel().setRollover(false);
			}

			[Modifiers(Modifiers.Final)]
			internal JButton invocationButton;
		}

		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Super)]
		[EnclosingMethod(null, "createToggleButton", "(Ljavax.swing.Action;Ljava.lang.String;)Ljavax.swing.JToggleButton;")]
		[SourceFile("ButtonFactory.java")]
		internal sealed class BorderToggleButton : JToggleButton
		{
			[LineNumberTable(238)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal BorderToggleButton(Action action)
				: base(action)
			{
			}

			/// <summary>
			/// Ties border painting to selection, so the border stays after the pointer leaves a
			/// selected toggle and disappears on deselection, including deselection from code.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 82, 97, 67, 104, 106 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void setSelected(bool b)
			{
				bool flag = b;
				base.setSelected(flag);
				base.setBorderPainted(flag);
			}
		}

		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Super)]
		[EnclosingMethod(null, "createFixedToolBar", "(I)Ljavax.swing.JToolBar;")]
		[SourceFile("ButtonFactory.java")]
		internal sealed class ToggleToolBar : JToolBar
		{
			[LineNumberTable(53)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ToggleToolBar(int orientation)
				: base(orientation)
			{
			}

			/// <summary>
			/// Routes every action added to this toolbar through createToggleButton with no
			/// tooltip, giving it toggle behaviour and icon styling.
			/// </summary>
			[LineNumberTable(56)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override JButton add(Action action)
			{
				base.add(createToggleButton(action, null));
				// The added component is a toggle button, not a JButton, so there is no JButton to return.
				return null;
			}
		}

		[InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Super)]
		[EnclosingMethod(null, "createToggleButton", "(Ljavax.swing.Icon;Ljava.lang.String;)Ljavax.swing.JToggleButton;")]
		[SourceFile("ButtonFactory.java")]
		internal sealed class FocusToggleButton : JToggleButton
		{
			[LineNumberTable(255)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal FocusToggleButton(Icon icon)
				: base(icon)
			{
			}

			/// <summary>
			/// On selection, focus goes to this button only if its "selected" client property
			/// already holds true; otherwise it goes to the focus cycle root ancestor. The property
			/// then records the new state for the next call. For example, a first setSelected(true)
			/// focuses the ancestor, and a second one focuses the button itself.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 78, 129, 67, 100, 127, 6, 137, 140, 147, 145, 104, 106 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void setSelected(bool b)
			{
				bool flag = b;
				if (flag)
				{
					if (base.getClientProperty("selected") != null && ((Boolean)base.getClientProperty("selected")).booleanValue())
					{
						base.requestFocus();
					}
					else
					{
						base.getFocusCycleRootAncestor().requestFocus();
					}
					base.putClientProperty("selected", Boolean.TRUE);
				}
				else
				{
					base.putClientProperty("selected", Boolean.FALSE);
				}
				base.setSelected(flag);
				base.setBorderPainted(flag);
			}
		}
	}
}
