using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.image;
using java.awt.@event;
using java.lang;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.text;

namespace cytanor.editor
{
	[Serializable]
	public class ColorButton : JButton
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Starts as black; setColor never stores null.
		/// </summary>
		private Color color;

		private bool buttonBorderPainted;

		/// <summary>
		/// Installed by initGUI; the 0 passed to its constructor selects the raised bevel type.
		/// </summary>
		private Border border;

		private MouseAdapter mouseListener;

		[LineNumberTable(new byte[]
		{
			159, 120, 98, 233, 9, 140, 168, 238,
			83, 237, 96, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorButton()
		{
			// These fields must be set before initGUI, because initGUI installs the border and
			// listener and draws the icon from the color.
			color = Color.BLACK;
			buttonBorderPainted = false;
			border = new ButtonBorder(this, 0);
			mouseListener = new BorderMouseListener(this);
			initGUI();
		}

		[LineNumberTable(141)]
		public virtual Color getColor()
		{
			return color;
		}

		[LineNumberTable(30)]
		internal static bool isButtonBorderPainted(ColorButton button)
		{
			return button.buttonBorderPainted;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 130, 109, 104, 109, 115, 239,
			75
		})]
		private void initGUI()
		{
			setBorder(border);
			// The border starts hidden, and mouseEntered turns it on.
			setBorderPainted(false);
			addMouseListener(mouseListener);
			setIcon(createIcon(color));
			// Replacing the model is the last step, so every earlier setup step runs on the
			// default model.
			setModel(new ArmedButtonModel(this));
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 66, 108, 108, 104, 118, 115,
			141, 108, 100, 100, 105, 59, 201
		})]
		private ImageIcon createIcon(Color c)
		{
			ImageIcon resourceImage = HtmlEditorUtils.getResourceImage("font_color.gif");
			// Builds a 29 by 16 image with an alpha channel (type 2), so any pixel left undrawn
			// stays transparent.
			BufferedImage bufferedImage = new BufferedImage(29, 16, 2);
			Graphics2D graphics = bufferedImage.createGraphics();
			graphics.drawImage(resourceImage.getImage(), 0, 0, resourceImage.getImageObserver());
			// Draws the color bar over rows 12 to 15 of the 16 columns on the left. A null color
			// falls back to the button background.
			graphics.setColor((c != null) ? c : getBackground());
			graphics.fillRect(0, 12, 16, 4);
			graphics.setColor(Color.BLACK);
			int x = 21;
			int num = 6;
			// Draws a downward triangle in black. Row i runs from x = 21 + i to 28 - i, so row 6
			// spans 21 to 28 (8 pixels) and row 9 spans 24 to 25 (2 pixels).
			for (int i = 0; i < 4; i++)
			{
				graphics.drawLine(x + i, num + i, x + 7 - i, num + i);
			}
			return new ImageIcon(bufferedImage);
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 129, 67, 104, 106
		})]
		public override void setVisible(bool aFlag)
		{
			int num = (aFlag ? 1 : 0);
			base.setVisible(num != 0);
			// Any hover border left on is cleared whenever visibility changes.
			setBorderPainted(false);
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 98, 100, 110, 136
		})]
		public virtual void setColor(Color c)
		{
			// A null color is ignored, so the icon and the stored color stay unchanged.
			if (c != null)
			{
				setIcon(createIcon(c));
				color = c;
			}
		}

		[HideFromJava]
		protected ColorButton(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[EnclosingMethod(null, null, null)]
		[Serializable]
		[SpecialName]
		internal class ButtonBorder : SoftBevelBorder
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ColorButton button;

			[LineNumberTable(39)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ButtonBorder(ColorButton button, int bevelType)
				: base(bevelType)
			{
				this.button = button;
			}

			[LineNumberTable(new byte[]
			{
				159, 131, 66, 110, 144, 104, 106, 110,
				118, 108, 106
			})]
			public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
			{
				// The bevel is drawn only when this flag is set, but the separator below is drawn
				// in every case.
				if (isButtonBorderPainted(button))
				{
					base.paintBorder(c, g, x, y, width, height);
				}
				// The graphics color and origin are saved here and restored after drawing, so
				// later painting is not shifted or recolored.
				Color color = g.getColor();
				g.translate(x, y);
				g.setColor(getShadowInnerColor(c));
				// For a button 40 pixels wide, the separator sits at x = 26 and runs from y = 1
				// down to height - 2.
				g.drawLine(width - 14, 1, width - 14, height - 2);
				g.translate(-x, -y);
				g.setColor(color);
			}

			[HideFromJava]
			protected ButtonBorder(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		[EnclosingMethod(null, "initGUI", "()V")]
		[Serializable]
		[SpecialName]
		internal class ArmedButtonModel : DefaultButtonModel
		{
			private const long serialVersionUID = 1L;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ColorButton button;

			[LineNumberTable(110)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ArmedButtonModel(ColorButton button)
			{
				this.button = button;
			}

			[LineNumberTable(new byte[]
			{
				159, 114, 162, 105, 138
			})]
			public override bool isArmed()
			{
				// A disabled button never reports itself as armed, so it does not take on the
				// pressed look.
				if (isEnabled())
				{
					return base.isArmed();
				}
				return false;
			}

			[HideFromJava]
			protected ArmedButtonModel(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
		}

		[EnclosingMethod(null, null, null)]
		[SpecialName]
		internal class BorderMouseListener : MouseAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ColorButton button;

			[LineNumberTable(58)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal BorderMouseListener(ColorButton button)
			{
				this.button = button;
			}

			[LineNumberTable(new byte[]
			{
				159, 127, 98, 110, 143
			})]
			public override void mouseEntered(MouseEvent ev)
			{
				// The border is shown on hover only if the button is enabled.
				if (button.isEnabled())
				{
					button.setBorderPainted(true);
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 125, 66, 111
			})]
			public override void mouseExited(MouseEvent ev)
			{
				button.setBorderPainted(false);
			}

			[LineNumberTable(new byte[]
			{
				159, 124, 98, 110, 119, 175
			})]
			public override void mousePressed(MouseEvent e)
			{
				// Only a press left of the separator hides the border. For a width of 40, a press
				// at x = 30 lands in the arrow area and the border stays.
				if (button.isEnabled() && e.getX() < button.getWidth() - 14)
				{
					button.setBorderPainted(false);
				}
			}

			[LineNumberTable(new byte[]
			{
				159, 122, 130, 111
			})]
			public override void mouseReleased(MouseEvent e)
			{
				button.setBorderPainted(false);
			}
		}
	}
}
