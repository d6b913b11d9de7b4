/*
 * A dialog with OK and Cancel buttons and no top panel; subclasses put their work in the ok and
 * cancel hooks. Pressing either button runs its hook and then disposes the dialog, and shutdown is
 * handled like Cancel. The buttons are built in the order OK, Cancel, so the indexes 0 and 1 used
 * by handleButtonPress and setOkEnabled match BUTTON_OK and BUTTON_CANCEL.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.core;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using javax.swing;

namespace cytanor.lib.swing.dialog
{
	[SourceFile("PanelDialog.java")]
	[Serializable]
	public class PanelDialog : AbstractDialog
	{
		[HideFromJava]
		protected PanelDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			130,
			108,
			106
		})]
		public PanelDialog(string title, Frame frame, Icon icon) : base(title, frame, icon)
		{
			// Each constructor turns off the top panel after the base dialog has been built.
			this.setTopPanelEnabled(false);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 66, 110, 106
		})]
		public PanelDialog(string title, Frame frame, string propkey, Icon icon) : base(title, frame, propkey, icon)
		{
			this.setTopPanelEnabled(false);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 108, 106
		})]
		public PanelDialog(string title, Dialog dialog, Icon icon) : base(title, dialog, icon)
		{
			this.setTopPanelEnabled(false);
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			162,
			110,
			106
		})]
		public PanelDialog(string title, Dialog dialog, string propkey, Icon icon) : base(title, dialog, propkey, icon)
		{
			this.setTopPanelEnabled(false);
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			66,
			141,
			108,
			231,
			61
		})]
		protected internal override KeyStroke[] createKeyStrokes()
		{
			// Shift+Enter and Escape, listed in the same order as the OK and Cancel buttons.
			return new KeyStroke[]
			{
				KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ENTER, java.awt.@event.InputEvent.SHIFT_DOWN_MASK),
				KeyStroke.getKeyStroke(java.awt.@event.KeyEvent.VK_ESCAPE, 0)
			};
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 98, 127, 2, 127, 2, 108,
			108
		})]
		protected internal sealed override JButton[] createButtons()
		{
			// Labels come from the library's messages, and each button is also named by its
			// message key so that it can be found by name.
			JButton jbutton = new JButton(LibBase.getInstance().msg("solrivik.lib.ok", new object[0]));
			JButton jbutton2 = new JButton(LibBase.getInstance().msg("solrivik.lib.cancel", new object[0]));
			jbutton.setName("solrivik.lib.ok");
			jbutton2.setName("solrivik.lib.cancel");
			return new JButton[]
			{
				jbutton,
				jbutton2
			};
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 98, 115, 111, 143
		})]
		protected internal sealed override void handleButtonPress(int index)
		{
			// The index follows the order from createButtons; any other index does nothing.
			switch (index)
			{
			case 0:
				this.ok();
				this.dispose();
				return;
			case 1:
				this.cancel();
				this.dispose();
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Empty by default; runs before dispose on Cancel and on shutdown.
		/// </summary>
		[LineNumberTable(140)]
		protected internal virtual void cancel()
		{
		}

		[LineNumberTable(132)]
		protected internal virtual void ok()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 105
		})]
		protected internal sealed override void shutdown()
		{
			// Closing the dialog this way runs the cancel hook, exactly as the Cancel button does.
			this.cancel();
			this.dispose();
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 65, 67, 112
		})]
		protected internal virtual void setOkEnabled(bool enable)
		{
			// Index 0 is the OK button, because createButtons puts it first.
			this.getButton(0).setEnabled(enable);
		}

		private const int BUTTON_OK = 0;

		private const int BUTTON_CANCEL = 1;
	}
}
