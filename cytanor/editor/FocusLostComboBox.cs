using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using javax.swing;

namespace cytanor.editor
{
	/// A combobox that fires events for actions when it loses focus
	/// and the value changes, for example moving from one combobox to the next
	/// fires an event.  The plain JComboBox does not fire an event until
	/// the popup is made available.
	[Serializable]
	internal class FocusLostComboBox : JComboBox, FocusListener
	{
		private object oldItem;

		private Component lastFocusComponent;

		private const long serialVersionUID = 6975900908437940675L;

		[LineNumberTable(new byte[] { 159, 135, 162, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal FocusLostComboBox(object[] items)
			: base(items)
		{
		}

		[LineNumberTable(new byte[] { 159, 127, 66, 106, 138 })]
		private object getSelectedItemInEditor()
		{
			// With no list match, the value is whatever text was typed into the editor.
			if (getSelectedIndex() >= 0)
			{
				return getSelectedItem();
			}
			return getEditor().getItem();
		}

		/// <summary>
		/// This is left empty so selecting or typing fires nothing. The only action event comes
		/// from focusLost.
		/// </summary>
		[LineNumberTable(40)]
		protected override void fireActionEvent()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 104, 101, 109, 136
		})]
		public virtual void focusGained(FocusEvent ev)
		{
			// Focus arriving from the box itself does not reset the stored value.
			Component oppositeComponent = ev.getOppositeComponent();
			if (oppositeComponent != this)
			{
				oldItem = getSelectedItemInEditor();
				lastFocusComponent = oppositeComponent;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 104, 100, 137, 130, 105,
			130, 143, 130, 105
		})]
		public virtual void focusLost(FocusEvent ev)
		{
			// The event fires only when the value differs from the one seen on focus gain. Null to
			// null and equal values stay silent.
			object selectedItemInEditor = getSelectedItemInEditor();
			if (selectedItemInEditor == null)
			{
				if (oldItem == null)
				{
					return;
				}
			}
			else if (selectedItemInEditor.Equals(oldItem))
			{
				return;
			}
			base.fireActionEvent();
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 161, 67, 104, 104, 105, 130,
			100, 136
		})]
		public override void setPopupVisible(bool v)
		{
			int num = (v ? 1 : 0);
			base.setPopupVisible(num != 0);
			// When the popup closes while the box is visible, focus goes back to the component that
			// held it before. The resulting focusLost is what reports a popup selection.
			Component component = lastFocusComponent;
			if (v || !isVisible())
			{
				return;
			}
			if (component != null)
			{
				component.requestFocusInWindow();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 130, 104, 114, 105
		})]
		public override void addNotify()
		{
			// The box and its editor component are both watched, because an editable box's editor
			// is what takes keyboard focus.
			addFocusListener(this);
			getEditor().getEditorComponent().addFocusListener(this);
			base.addNotify();
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 66, 104, 108, 141, 105
		})]
		public override void removeNotify()
		{
			ComboBoxEditor editor = getEditor();
			if (editor != null && editor.getEditorComponent() != null)
			{
				editor.getEditorComponent().removeFocusListener(this);
			}
			base.removeNotify();
		}

		[HideFromJava]
		protected FocusLostComboBox(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
