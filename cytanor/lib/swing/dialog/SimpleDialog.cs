/*
 * Gives AbstractDialog a fixed set of three buttons, OK, Cancel and Help, at indices 0, 1 and 2,
 * each with its own keystroke. Subclasses react by overriding the empty ok, cancel and help hooks.
 * OK and Cancel then dispose the dialog, and Help leaves it open.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.lib.core;
using cytanor.lib.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.security;
using javax.swing;

namespace cytanor.lib.swing.dialog
{
	[SourceFile("SimpleDialog.java")]
	[Serializable]
	public class SimpleDialog : AbstractDialog
	{
		[LineNumberTable(137)]
		protected internal virtual void cancel()
		{
		}

		[LineNumberTable(143)]
		protected internal virtual void help()
		{
		}

		[LineNumberTable(129)]
		protected internal virtual void ok()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			162,
			108
		})]
		public SimpleDialog(string title, Frame frame, Icon icon) : base(title, frame, icon)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			128,
			66,
			110
		})]
		public SimpleDialog(string title, Frame frame, string propkey, Icon icon) : base(title, frame, propkey, icon)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			125,
			66,
			108
		})]
		public SimpleDialog(string title, Dialog dialog, Icon icon) : base(title, dialog, icon)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			122,
			98,
			110
		})]
		public SimpleDialog(string title, Dialog dialog, string propkey, Icon icon) : base(title, dialog, propkey, icon)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			120,
			98,
			141,
			108,
			108,
			231,
			60
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override KeyStroke[] createKeyStrokes()
		{
			// The order must match the buttons, since AbstractDialog maps keystroke k to button k:
			// the first presses OK, the second Cancel, the third Help. A keystroke whose button is
			// disabled is ignored.
			return new KeyStroke[]
			{
				KeyStroke.getKeyStroke(10, 64),
				KeyStroke.getKeyStroke(27, 0),
				KeyStroke.getKeyStroke(112, 0)
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			117,
			162,
			127,
			2,
			127,
			2,
			127,
			2,
			108,
			108,
			108
		})]
		protected internal sealed override JButton[] createButtons()
		{
			// Labels come from LibBase messages, and each button also gets its message key as its
			// component name.
			JButton jbutton = new JButton(LibBase.getInstance().msg("solrivik.lib.ok", new object[0]));
			JButton jbutton2 = new JButton(LibBase.getInstance().msg("solrivik.lib.cancel", new object[0]));
			JButton jbutton3 = new JButton(LibBase.getInstance().msg("solrivik.lib.help", new object[0]));
			jbutton.setName("solrivik.lib.ok");
			jbutton2.setName("solrivik.lib.cancel");
			jbutton3.setName("solrivik.lib.help");
			// This order fixes the indices that handleButtonPress, setOkEnabled, setHelpEnabled
			// and the BUTTON_ constants rely on; AbstractDialog sorts a copy for display.
			return new JButton[]
			{
				jbutton,
				jbutton2,
				jbutton3
			};
		}

		[LineNumberTable(new byte[]
		{
			159,
			113,
			98,
			117,
			111,
			111,
			137
		})]
		protected internal sealed override void handleButtonPress(int index)
		{
			// Each hook runs before dispose. Indices other than 0, 1 and 2 do nothing.
			switch (index)
			{
			case 0:
				this.ok();
				this.dispose();
				break;
			case 1:
				this.cancel();
				this.dispose();
				break;
			case 2:
				this.help();
				break;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			130,
			105
		})]
		protected internal sealed override void shutdown()
		{
			// Closing the window counts as cancel and, like the Cancel button, disposes the dialog.
			this.cancel();
			this.dispose();
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			161,
			67,
			112
		})]
		protected internal virtual void setOkEnabled(bool enable)
		{
			// Disabling OK also disables its keystroke, because keystroke actions check whether
			// the button is enabled.
			this.getButton(0).setEnabled(enable);
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			65,
			67,
			112
		})]
		protected internal virtual void setHelpEnabled(bool enable)
		{
			// Help is index 2, so a disabled Help button ignores both clicks and its keystroke.
			this.getButton(2).setEnabled(enable);
		}

		[HideFromJava]
		protected SimpleDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected internal const int BUTTON_OK = 0;

		protected internal const int BUTTON_CANCEL = 1;

		protected internal const int BUTTON_HELP = 2;
	}
}
