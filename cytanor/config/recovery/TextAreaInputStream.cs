/*
 * Turns Enter presses in a JTextArea into an InputStream. The key listener stores the current line
 * and wakes any reader. read blocks until a line is there and returns its characters one at a
 * time. The fields line and position are shared between the event thread and the reading thread,
 * with wait and notifyAll on this.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.logging;
using javax.swing;
using java.lang;

namespace cytanor.config.recovery
{

	[Implements(new string[]
	{
		"java.awt.event.KeyListener"
	})]
	[SourceFile("SourceFile")]
	public class TextAreaInputStream : java.io.InputStream, java.awt.@event.KeyListener, java.util.EventListener {
		private JTextArea textArea;
		
		private string line;

		private int position;
		
		[LineNumberTable(new byte[]
		{
			159, 136, 130, 233, 56, 136,
			232, 71, 104, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextAreaInputStream(JTextArea textArea) {
			this.line = null;
			this.position = 0;
			this.textArea = textArea;
			this.textArea.addKeyListener(this);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 133, 162, 124, 168, 195,
			191, 0, 105, 103, 191, 44, 6,
			99, 109, 166
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int read() {
			// After the last character of a line, read returns -1 once and clears the line. Each
			// entered line therefore reads as its own end of stream, and the next read blocks
			// again.
			if (this.line != null && this.position == this.line.Length)
			{
				this.line = null;
				return -1;
			}
			// The loop re-checks after every wake-up. An interrupt is logged and the read keeps
			// waiting.
			while (this.line == null || this.position >= this.line.Length)
			{
				try
				{
					lock (this)
					{
						java.lang.Object.instancehelper_wait(this);
					}
				}
				catch (InterruptedException ex)
				{
					LogManager.getConfigLogger().error(ex);
				}
			}
			string text = this.line;
			// This returns a UTF-16 char value, not an encoded byte.
			return text[this.position++];
		}
		
		[LineNumberTable(67)]
		public virtual void keyTyped(java.awt.@event.KeyEvent ev) {
		}
		
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 110, 114, 109,
			111, 127, 9, 104, 169, 103,
			144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void keyPressed(java.awt.@event.KeyEvent ev) {
			// Key code 10 is Enter. The caret mark is read before the newline is inserted.
			if (ev.getKeyCode() == 10)
			{
				int num = this.textArea.getCaret().getMark();
				string text = this.textArea.getText();
				// The line runs from just after the last newline before the mark up to the mark.
				// For example, with text "ab\ncd" and mark 5, LastIndexOf gives 2, so the line is
				// "cd\n".
				int num2 = num > 0 ? text.LastIndexOf('\n', num - 1) + 1 : 0;
				this.line = new StringBuilder().append(text.Substring(num2, num - num2)).append("\n").toString();
				this.position = 0;
				lock (this)
				{
					java.lang.Object.instancehelper_notifyAll(this);
				}
			}
		}
		
		[LineNumberTable(95)]
		public virtual void keyReleased(java.awt.@event.KeyEvent ev) {
		}
	}
}
