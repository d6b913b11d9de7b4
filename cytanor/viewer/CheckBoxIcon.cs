/*
 * Paints a 16 by 16 check box for Swing, optionally followed by a second icon. The state field
 * picks the look: 0 draws nothing, 2 draws a raised frame and 3 a sunken one before the check
 * mark, and any other value draws the check mark alone. paintIcon records where it last drew so
 * getBounds can report it. The reported width includes the trailing icon, but the height does not.
 */
using System;

namespace cytanor.viewer
{
	internal class CheckBoxIcon:java.lang.Object, javax.swing.Icon
	{
		private int x1;
		private int y1;
		private int width;
		private int height;
		private javax.swing.Icon icon;
		
		/// <summary>
		/// Read on every paint, so a change shows on the next repaint; 1 draws a check mark with no
		/// frame.
		/// </summary>
		internal int state = 1;
		/// <summary>
		/// When false, paintIcon draws nothing, not even the trailing icon, and leaves the stored
		/// position unchanged.
		/// </summary>
		internal bool enabled = true;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 135, 97, 67, 233, 61, 104, 
            168, 104, 105, 105, 104}
        )]
        public CheckBoxIcon(javax.swing.Icon i, bool b)
		{
			icon = i;
			width = 16;
			height = 16;
			enabled = b;
		}
		
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(116)]
        public virtual java.awt.Rectangle getBounds()
		{
			// Returns the origin of the last enabled paint (0,0 before any paint) with the 16 by
			// 16 size, not counting the trailing icon.
			return new java.awt.Rectangle(x1, y1, width, height);
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[]{159, 132, 98, 105, 130, 104, 105, 
            104, 102, 109, 108, 110, 110, 108, 116, 116, 
            108, 118, 118, 118, 118, 108, 102, 106, 109, 
            108, 110, 110, 116, 116, 108, 116, 116, 108, 
            118, 118, 110, 105, 106, 130, 134, 117, 117, 
            117, 117, 117, 117, 112, 104, 105, 153}
        )]
        public virtual void  paintIcon(java.awt.Component c, java.awt.Graphics g, int x, int y)
		{
			if (!enabled)
				return ;
			x1 = x;
			y1 = y;
			// save color
			java.awt.Color color = g.getColor();
			// Every shape and the trailing icon are drawn 2 pixels below the requested y.
			y = y + 2;
			// draw box
			
			if (state == 2)
			{
				// raised
				g.setColor(java.awt.Color.gray);
				g.drawLine(x, y, x + 15, y);
				g.drawLine(x, y, x, y + 15);
				g.setColor(java.awt.Color.darkGray);
				g.drawLine(x + 1, y + 1, x + 14, y + 1);
				g.drawLine(x + 1, y + 1, x + 1, y + 14);
				g.setColor(java.awt.Color.white);
				g.drawLine(x + 1, y + 15, x + 14, y + 15);
				g.drawLine(x + 2, y + 14, x + 14, y + 14);
				g.drawLine(x + 15, y + 1, x + 15, y + 15);
				g.drawLine(x + 14, y + 2, x + 14, y + 15);
				g.setColor(java.awt.Color.black);
				// Moves the check mark one more pixel right and down inside the raised frame, on
				// top of the shared x++ below.
				x++; y++;
			}
			else if (state == 3)
			{
				// sunken
				g.setColor(java.awt.Color.white);
				g.drawLine(x, y, x + 15, y);
				g.drawLine(x, y, x, y + 14);
				g.drawLine(x + 1, y + 1, x + 14, y + 1);
				g.drawLine(x + 1, y + 1, x + 1, y + 14);
				g.setColor(java.awt.Color.darkGray);
				g.drawLine(x, y + 15, x + 15, y + 15);
				g.drawLine(x + 15, y, x + 15, y + 15);
				g.setColor(java.awt.Color.gray);
				g.drawLine(x + 1, y + 14, x + 14, y + 14);
				g.drawLine(x + 14, y + 1, x + 14, y + 14);
				// The sunken frame leaves x and y alone, so the check mark gets only the shared
				// x++.
				g.setColor(java.awt.Color.black);
			}
			else if (state == 0)
			{
				// unchecked
				g.setColor(color);
				// The trailing icon is skipped in this state.
				return ;
			}
			
			// checked
			x++;
			// draw check
			g.drawLine(x + 3, y + 3, x + 10, y + 10);
			// Three parallel lines in each diagonal make a cross three pixels thick. In state 1 it
			// is drawn in whatever color the Graphics already had.
			g.drawLine(x + 3, y + 4, x + 9, y + 10);
			g.drawLine(x + 4, y + 3, x + 10, y + 9);
			g.drawLine(x + 10, y + 3, x + 3, y + 10);
			g.drawLine(x + 10, y + 4, x + 4, y + 10);
			g.drawLine(x + 9, y + 3, x + 3, y + 9);
			g.drawRect(x + 9, y + 3, 1, 1);
			// restore color
			g.setColor(color);
			
			if (icon != null)
			{
				// Placed 16 pixels right of the shifted x. In state 1, painting at (0,0) puts the
				// trailing icon at (17,2).
				icon.paintIcon(c, g, x + width, y);
			}
		}

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(100)]
        public virtual int getIconWidth()
		{
			return width + (icon == null?0:icon.getIconWidth());
		}

        [IKVM.Attributes.LineNumberTable(108)]
        public virtual int getIconHeight()
		{
			// Stays 16 even when the trailing icon is taller.
			return height;
		}
	}
}
