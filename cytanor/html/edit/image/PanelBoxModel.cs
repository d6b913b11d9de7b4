/*
 * Supplies the Border tab of an edit dialog for an image view: a colour button with a popup colour
 * list, a width spinner and a style combo box. getComponent builds these controls, seeds them from
 * the image's bottom border and stores them in fields. getAttributes reads those fields, so it
 * must run after getComponent. It turns the three choices into CSS border colour, style and width
 * attributes applied to all four sides at once. Two nested handlers keep the button and the popup
 * list in step, using static accessors to reach the private fields.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

namespace cytanor.html.edit.image
{
	public class PanelBoxModel : java.lang.Object, EditDialog.EditPanel
	{
		private cytanor.html.views.ImageView image;

		private cytanor.editor.ColorButton btnColor;

		private javax.swing.JSpinner spnWidth;

		private javax.swing.JComboBox cmbStyle;

		private cytanor.editor.ScrollPopup colorMenu;

		private cytanor.editor.ColorList colorList;

		/// <summary>
		/// Style names shown in the combo box. The selected index both looks up the name in this
		/// array and is stored in BorderStyleValue. The initial selection is the box's bottom
		/// border style used as an index, so the order here must match that numbering.
		/// </summary>
		private object[] items = new object[]
		{
			"none",
			"inset",
			"groove",
			"outset",
			"ridge",
			"dotted",
			"dashed",
			"solid",
			"double",
			"hidden"
		};

		[LineNumberTable(new byte[]
		{
			159, 130, 66, 233, 58, 255, 64, 71, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PanelBoxModel(cytanor.html.views.ImageView image)
		{
			this.image = image;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 135, 110, 119, 109, 109, 109, 173,
			127, 15, 109, 109, 109, 141, 127, 2, 109, 109,
			109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual javax.swing.text.AttributeSet getAttributes()
		{
			javax.swing.text.SimpleAttributeSet simpleAttributeSet = new javax.swing.text.SimpleAttributeSet();
			// Colour attributes are added only when a colour has been picked or was seeded from
			// the image. Otherwise the set carries no border colour.
			if (this.colorList.getColor() != null)
			{
				cytanor.html.parser.converter.ColorValue.staticInit();
				cytanor.html.parser.converter.ColorValue colorValue = new cytanor.html.parser.converter.ColorValue(this.colorList.getColor());
				simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_BOTTOM_COLOR, colorValue);
				simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_TOP_COLOR, colorValue);
				simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_LEFT_COLOR, colorValue);
				simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_RIGHT_COLOR, colorValue);
			}
			cytanor.html.parser.converter.BorderStyleValue.staticInit();
			// One style value is shared by all four sides. For example, selecting "dotted" gives
			// the name "dotted" with index 5.
			cytanor.html.parser.converter.BorderStyleValue borderStyleValue = new cytanor.html.parser.converter.BorderStyleValue(this.items[this.cmbStyle.getSelectedIndex()].ToString(), this.cmbStyle.getSelectedIndex());
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_BOTTOM_STYLE, borderStyleValue);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_TOP_STYLE, borderStyleValue);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_LEFT_STYLE, borderStyleValue);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_RIGHT_STYLE, borderStyleValue);
			cytanor.html.parser.converter.LengthUnit.staticInit();
			// The spinner's Integer value becomes one width shared by all four sides.
			cytanor.html.parser.converter.LengthUnit lengthUnit = new cytanor.html.parser.converter.LengthUnit(((java.lang.Integer)this.spnWidth.getValue()).intValue());
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_BOTTOM_WIDTH, lengthUnit);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_TOP_WIDTH, lengthUnit);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_LEFT_WIDTH, lengthUnit);
			simpleAttributeSet.addAttribute(cytanor.html.css.CSS.Attribute.BORDER_RIGHT_WIDTH, lengthUnit);
			return simpleAttributeSet;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 162, 103, 110, 178, 108, 108, 108, 242,
			71, 109, 100, 114, 146, 242, 77, 174, 108, 114,
			109, 110, 109, 127, 2, 174, 119, 127, 2, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual javax.swing.JComponent getComponent()
		{
			// Each call builds fresh controls and replaces the fields, so getAttributes reads the
			// controls from the latest call.
			javax.swing.JPanel jPanel = new javax.swing.JPanel();
			jPanel.setLayout(new javax.swing.BoxLayout(jPanel, 1));
			jPanel.add(new javax.swing.JLabel("Border"));
			this.btnColor = new cytanor.editor.ColorButton();
			this.colorMenu = new cytanor.editor.ScrollPopup();
			this.colorList = new cytanor.editor.ColorList();
			this.colorList.addActionListener(new PanelBoxModel.ColorListHandler(this));
			// Only the bottom border colour is read. When it is null, both the button and the list
			// keep their defaults.
			cytanor.html.parser.converter.ColorValue borderBottomColor = this.image.getBorderBottomColor();
			if (borderBottomColor != null)
			{
				this.btnColor.setColor(borderBottomColor.getValue());
				this.colorList.setColor(borderBottomColor.getValue());
			}
			this.btnColor.addMouseListener(new PanelBoxModel.ColorButtonHandler(this));
			jPanel.add(this.btnColor);
			this.spnWidth = new javax.swing.JSpinner();
			javax.swing.SpinnerNumberModel spinnerNumberModel = (javax.swing.SpinnerNumberModel)this.spnWidth.getModel();
			// The spinner allows 0 to 10 in steps of 1 and starts at the bottom border inset.
			spinnerNumberModel.setMinimum(java.lang.Integer.valueOf(0));
			spinnerNumberModel.setMaximum(java.lang.Integer.valueOf(10));
			spinnerNumberModel.setStepSize(java.lang.Integer.valueOf(1));
			spinnerNumberModel.setValue(java.lang.Integer.valueOf(this.image.getBox().getBorderInsets().bottom));
			jPanel.add(this.spnWidth);
			this.cmbStyle = new javax.swing.JComboBox(this.items);
			// The bottom border style number is used directly as the combo index.
			this.cmbStyle.setSelectedIndex(this.image.getBox().getBorderStyles().bottom);
			jPanel.add(this.cmbStyle);
			return jPanel;
		}

		[LineNumberTable(143)]
		public virtual string getTabName()
		{
			return "Border";
		}

		/// <summary>
		/// These static accessors let the nested handlers read the private fields.
		/// </summary>
		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(34)]
		internal static cytanor.editor.ColorList getColorList(PanelBoxModel model)
		{
			return model.colorList;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(34)]
		internal static cytanor.editor.ColorButton getColorButton(PanelBoxModel model)
		{
			return model.btnColor;
		}

		[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
		[LineNumberTable(34)]
		internal static cytanor.editor.ScrollPopup getColorMenu(PanelBoxModel model)
		{
			return model.colorMenu;
		}

		/// <summary>
		/// On each press the popup is emptied and refilled with the colour list's current menu
		/// items. It is then shown under the button, starting 2 pixels above its bottom edge: a
		/// button 24 pixels high puts the popup at y 22. The press is marked consumed.
		/// </summary>
		[EnclosingMethod(null, "getComponent", "()Ljavax.swing.JComponent;")]
		internal class ColorButtonHandler : java.awt.@event.MouseAdapter
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal PanelBoxModel owner;

			[LineNumberTable(new byte[]
			{
				159, 115, 162, 113, 127, 0, 51, 167, 127, 16,
				105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void mousePressed(java.awt.@event.MouseEvent e)
			{
				PanelBoxModel.getColorMenu(this.owner).removeAll();
				javax.swing.JMenuItem[] menuItems = PanelBoxModel.getColorList(this.owner).getMenuItems();
				int num = menuItems.Length;
				for (int i = 0; i < num; i++)
				{
					javax.swing.JMenuItem c = menuItems[i];
					PanelBoxModel.getColorMenu(this.owner).add(c);
				}
				PanelBoxModel.getColorMenu(this.owner).show(PanelBoxModel.getColorButton(this.owner), 0, ((javax.swing.JComponent)PanelBoxModel.getColorButton(this.owner)).getHeight() - 2);
				e.consume();
			}

			[LineNumberTable(107)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ColorButtonHandler(PanelBoxModel owner)
			{
				this.owner = owner;
			}
		}

		/// <summary>
		/// When the colour list fires an action, its colour is copied to the button so the button
		/// shows the choice. getAttributes reads the colour from the list, not the button.
		/// </summary>
		[Implements(new string[]
		{
			"java.awt.event.ActionListener"
		})]
		[EnclosingMethod(null, "getComponent", "()Ljavax.swing.JComponent;")]
		internal class ColorListHandler : java.lang.Object, java.awt.@event.ActionListener
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal PanelBoxModel owner;

			[LineNumberTable(new byte[]
			{
				159, 118, 130, 114, 116
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void actionPerformed(java.awt.@event.ActionEvent e)
			{
				java.awt.Color color = PanelBoxModel.getColorList(this.owner).getColor();
				PanelBoxModel.getColorButton(this.owner).setColor(color);
			}

			[LineNumberTable(95)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ColorListHandler(PanelBoxModel owner)
			{
				this.owner = owner;
			}
		}
	}
}
