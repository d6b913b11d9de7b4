/*
 * Lets an image edit dialog choose how an image floats, and turns that choice into CSS attributes.
 * The constructor seeds the shared floating field from the image view. getComponent builds one
 * radio button per choice, and each button's listener writes its constant back into that same
 * field. getAttributes reads the field, so it reflects the constructor's value until a button is
 * clicked, then the last clicked choice.
 */
using cytanor.html.css;
using cytanor.html.edit;
using cytanor.html.parser.converter;
using cytanor.html.views;
using java.awt.@event;
using java.lang;
using javax.swing;
using javax.swing.text;

namespace cytanor.html.edit.image
{
	public class PanelFloating : Object, EditDialog.EditPanel
	{
		private JPanel pnlFloat = new JPanel();

		private ButtonGroup group = new ButtonGroup();

		/// <summary>
		/// Current choice, matching the constants passed to addButton: 0 None, 3 Left, 1 Center, 2
		/// Right.
		/// </summary>
		private byte floating;

		/// <summary>
		/// Returns the value it was given, not the value it replaced.
		/// </summary>
		internal static byte setFloating(PanelFloating panel, byte floating)
		{
			byte result = floating;
			panel.floating = floating;
			return result;
		}

		private void addButton(string name, byte floatConst)
		{
			JRadioButton jradioButton = new JRadioButton(name);
			this.group.@add(jradioButton);
			this.pnlFloat.@add(jradioButton);
			// Only the button whose constant equals the stored value starts selected; the shared
			// ButtonGroup then keeps at most one selected.
			jradioButton.setSelected(this.floating == floatConst);
			jradioButton.addActionListener(new PanelFloating.FloatingListener(this, floatConst));
		}

		public PanelFloating(ImageView current)
		{
			this.floating = (byte)current.getFloat();
			// A block-displayed image with justification 1 is shown as the Center choice, whatever
			// its float value.
			if (current.getDisplay() == DisplayValue.BLOCK && current.getJustification() == 1)
			{
				this.floating = 1;
			}
		}

		public virtual AttributeSet getAttributes()
		{
			SimpleAttributeSet simpleAttributeSet = new SimpleAttributeSet();
			// Center is expressed through text alignment and display with float 0, not as a float
			// value; every other choice passes its own constant as the float, so Right gives
			// FloatValue(2).
			if (this.floating == 1)
			{
				simpleAttributeSet.addAttribute(CSS.Attribute.TEXT_ALIGN, new TextAlign(1));
				simpleAttributeSet.addAttribute(CSS.Attribute.DISPLAY, new DisplayValue(3));
				simpleAttributeSet.addAttribute(CSS.Attribute.FLOAT, new FloatValue(0));
			}
			else
			{
				simpleAttributeSet.addAttribute(CSS.Attribute.TEXT_ALIGN, new TextAlign(0));
				simpleAttributeSet.addAttribute(CSS.Attribute.FLOAT, new FloatValue(this.floating));
				simpleAttributeSet.addAttribute(CSS.Attribute.DISPLAY, new DisplayValue(2));
			}
			return simpleAttributeSet;
		}

		public virtual JComponent getComponent()
		{
			// Axis 1 stacks the buttons vertically.
			this.pnlFloat.setLayout(new BoxLayout(this.pnlFloat, 1));
			this.addButton("None", 0);
			this.addButton("Left", 3);
			this.addButton("Center", 1);
			this.addButton("Right", 2);
			return this.pnlFloat;
		}

		public virtual string getTabName()
		{
			return "Floating";
		}

		/// <summary>
		/// Ties one radio button to its constant, so a click stores exactly that value in the
		/// panel.
		/// </summary>
		internal class FloatingListener : Object, ActionListener
		{
			internal byte floatConst;

			internal PanelFloating panel;

			internal FloatingListener(PanelFloating panel, byte floatConst)
			{
				this.panel = panel;
				this.floatConst = floatConst;
			}

			public virtual void actionPerformed(ActionEvent e)
			{
				PanelFloating.setFloating(this.panel, this.floatConst);
			}
		}
	}
}
