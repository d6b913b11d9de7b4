/*
 * Turns a stored keystroke into a Swing Action. When the action fires, it replays that key as a
 * new KeyEvent sent straight to the target component, so a button or menu item can stand in for a
 * key press on it. The rest of the Action contract is kept to a minimum: no properties are stored,
 * getValue always answers null, the action always reports itself enabled, and listener
 * registration is ignored.
 */
using System;
namespace cytanor.editor
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "javax.swing.Action" })]
	public class ActionExecutor : global::java.lang.Object, global::javax.swing.Action, global::java.awt.@event.ActionListener, global::java.util.EventListener
	{
		private int code;

		private char chr;

		private int modifiers;

		// Receives the synthetic event and is also its recorded source. The constructor doesn't
		// check it for null, so a null target fails only when actionPerformed runs.
		private global::javax.swing.JComponent targetComponent;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 161, 67, 105, 104, 104, 104, 105 })]
		public ActionExecutor(int code, char chr, int modifiers, global::javax.swing.JComponent targetComponent)
		{
			this.code = code;
			this.chr = chr;
			this.modifiers = modifiers;
			this.targetComponent = targetComponent;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(44)]
		public virtual void addPropertyChangeListener(global::java.beans.PropertyChangeListener listener)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(51)]
		public virtual object getValue(string key)
		{
			return null;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(59)]
		public virtual bool isEnabled()
		{
			// Stays true whatever is passed to setEnabled below.
			return true;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(68)]
		public virtual void putValue(string key, object value)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(76)]
		public virtual void removePropertyChangeListener(global::java.beans.PropertyChangeListener listener)
		{
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(84)]
		public virtual void setEnabled(bool b)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 120, 162, 127, 27 })]
		public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
		{
			// The incoming event is ignored. The key event is stamped with the current time and
			// carries the stored modifiers, key code and character. dispatchEvent hands it to the
			// component directly rather than posting it to the event queue.
			global::javax.swing.JComponent jcomponent = this.targetComponent;
			jcomponent.dispatchEvent(new global::java.awt.@event.KeyEvent(this.targetComponent, 401, global::java.lang.System.currentTimeMillis(), this.modifiers, this.code, this.chr));
		}
	}
}
