/*
 * A combo box that can show an undecided state: setTristate(true) clears the selection and swaps
 * in a line border, and setTristate(false) restores the text-field border. Each constructor
 * attaches a TristateResetListener to item events, so the first item change after entering
 * tristate reports a "TRISTATE" property change from true to false and leaves tristate.
 * setTristate detaches that listener while it clears the selection, so its own deselection does
 * not end tristate at once.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.swing.widgets;

namespace cytanor.lib.swing.widgets
{
	/// <summary>A <code>JComboBox</code> that supports tristate selection.</summary>
	[global::IKVM.Attributes.Implements(new string[] {
		"cytanor.lib.swing.widgets.TristateComponent"
	})]
	[global::System.Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class TristateComboBox : javax.swing.JComboBox, global::cytanor.lib.swing.widgets.TristateComponent
	{
		// Ties item changes back to tristate: any item event while tristate is on ends it.
		[global::IKVM.Attributes.Implements(new string[] { "java.awt.event.ItemListener" })]
		internal class TristateResetListener : global::java.lang.Object, global::java.awt.@event.ItemListener
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 98, 125, 110, 143 })]
			public virtual void itemStateChanged(global::java.awt.@event.ItemEvent e)
			{
				// The old value is the current flag and the new value is false, and a change with
				// equal values is not delivered. Listeners therefore hear "TRISTATE" only when
				// tristate was on, as true → false on the first pick after setTristate(true).
				this.comboBox.firePropertyChange("TRISTATE", global::cytanor.lib.swing.widgets.TristateComboBox.accessTristate(this.comboBox), false);
				// The event goes out before the flag is cleared, so a listener that reads
				// isTristate during it still sees true.
				if(global::cytanor.lib.swing.widgets.TristateComboBox.accessTristate(this.comboBox))
					this.comboBox.setTristate(tristate: false);
			}

			[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
			internal global::cytanor.lib.swing.widgets.TristateComboBox comboBox;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(33)]
			internal TristateResetListener(global::cytanor.lib.swing.widgets.TristateComboBox tcb)
			{
				this.comboBox = tcb;
			}
		}

		// Lets the nested listener read the private flag.
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(28)]
		internal static bool accessTristate(global::cytanor.lib.swing.widgets.TristateComboBox tcb)
		{
			return tcb.tristateActive;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Vector<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 66, 234, 22, 104, 113, 114, 237, 104, 109, 111 })]
		public TristateComboBox(global::java.util.Vector items)
			:base(items)
		{
			// Every constructor repeats these steps. The normal border is taken from a new text
			// field so the combo box matches text fields. The undecided border is a 2-pixel line
			// in LaF.CLR_GRADIENT.
			this.tristateActive = false;
			this.normalBorder = new global::javax.swing.JTextField().getBorder();
			this.tristateBorder = global::javax.swing.BorderFactory.createLineBorder(global::cytanor.lib.swing.LaF.CLR_GRADIENT, 2);
			this.resetListener = new global::cytanor.lib.swing.widgets.TristateComboBox.TristateResetListener(this);
			// The listener is added after the base constructor has filled the model, so the
			// selection made while building it never reaches the listener.
			this.addItemListener(this.resetListener);
			this.setBorder(this.normalBorder);
		}

		[global::IKVM.Attributes.LineNumberTable(92)]
		public virtual bool isTristate()
		{
			return this.tristateActive;
		}

		/// <summary>Sets the tri-state property.</summary>
		/// <param name="tristate"></param>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 65, 67, 104, 100, 109, 109, 104, 143, 143 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setTristate(bool tristate)
		{
			int num;
			num = tristate ? 1 : 0;
			// The flag is set first, so it already reads true while the selection is cleared.
			// Turning tristate off here only swaps the border back and fires no "TRISTATE" event;
			// only the reset listener fires one.
			this.tristateActive = num != 0;
			if (num != 0)
			{
				this.setBorder(this.tristateBorder);
				// Detaching around setSelectedIndex(-1) matters: clearing a selected item fires an
				// item event, and the listener would call setTristate(false) at once. For example,
				// with item 3 selected, setTristate(true) leaves index -1, the line border and the
				// flag true; when item 1 is picked later, the listener fires TRISTATE true → false
				// and restores the normal border.
				this.removeItemListener(this.resetListener);
				this.setSelectedIndex(-1);
				this.addItemListener(this.resetListener);
			}
			else
				this.setBorder(this.normalBorder);
		}

		// true between setTristate(true) and the next item event or setTristate(false); the
		// listener reads it through accessTristate.
		private bool tristateActive;

		// Both borders are created once per instance and swapped by setTristate.
		private global::javax.swing.border.Border normalBorder;

		private global::javax.swing.border.Border tristateBorder;

		// Kept in a field so setTristate can remove and re-add the same listener object.
		private global::java.awt.@event.ItemListener resetListener;

		/// <summary>Constructs a tristate combo box with the provided items in the provided array.</summary>
		/// <param name="items"></param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 98, 234, 33, 104, 113, 114, 237, 93, 109, 111 })]
		public TristateComboBox(object[] items)
			:base(items)
		{
			this.tristateActive = false;
			this.normalBorder = new global::javax.swing.JTextField().getBorder();
			this.tristateBorder = global::javax.swing.BorderFactory.createLineBorder(global::cytanor.lib.swing.LaF.CLR_GRADIENT, 2);
			this.resetListener = new global::cytanor.lib.swing.widgets.TristateComboBox.TristateResetListener(this);
			this.addItemListener(this.resetListener);
			this.setBorder(this.normalBorder);
		}

		/// <summary>Constructs a tristate combo box with the provided data model.</summary>
		/// <param name="aModel"></param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 130, 234, 44, 104, 113, 114, 237, 82, 109, 111 })]
		public TristateComboBox(global::javax.swing.ComboBoxModel aModel)
			:base(aModel)
		{
			this.tristateActive = false;
			this.normalBorder = new global::javax.swing.JTextField().getBorder();
			this.tristateBorder = global::javax.swing.BorderFactory.createLineBorder(global::cytanor.lib.swing.LaF.CLR_GRADIENT, 2);
			this.resetListener = new global::cytanor.lib.swing.widgets.TristateComboBox.TristateResetListener(this);
			this.addItemListener(this.resetListener);
			this.setBorder(this.normalBorder);
		}

		/// <summary>Constructs a tristate combo box with a default combo box model and no data.</summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 122, 130, 233, 12, 104, 113, 114, 237, 114, 109, 111 })]
		public TristateComboBox()
		{
			this.tristateActive = false;
			this.normalBorder = new global::javax.swing.JTextField().getBorder();
			this.tristateBorder = global::javax.swing.BorderFactory.createLineBorder(global::cytanor.lib.swing.LaF.CLR_GRADIENT, 2);
			this.resetListener = new global::cytanor.lib.swing.widgets.TristateComboBox.TristateResetListener(this);
			this.addItemListener(this.resetListener);
			this.setBorder(this.normalBorder);
		}

		// Used by .NET serialization; it skips the border and listener setup that the other
		// constructors do.
		[global::IKVM.Attributes.HideFromJava]
		protected TristateComboBox(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
