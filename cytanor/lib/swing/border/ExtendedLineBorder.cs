using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.awt;
using javax.swing.border;

namespace cytanor.lib.swing.border
{
	
	/// <summary>
	/// This extended Line Border makes it possible to set the edges which
	/// should be painted.
	/// </summary>
	[Serializable]
	[SourceFile("SourceFile")]
	public class ExtendedLineBorder : LineBorder
	{
		/// <summary>
		/// Paint a border for the left edge.
		/// </summary>
		public const int EDGE_LEFT = 1;
		
		/// <summary>
		/// Paint a border for the right edge.
		/// </summary>
		public const int EDGE_RIGHT = 2;
		
		/// <summary>
		/// Paint a border for the top edge.
		/// </summary>
		public const int EDGE_TOP = 4;
		
		/// <summary>
		/// Paint a border for the bottom edge.
		/// </summary>
		public const int EDGE_BOTTOM = 8;

		/// <summary>
		/// Bit mask of the EDGE_ constants, combined with OR: EDGE_LEFT | EDGE_TOP = 5, and 0
		/// paints nothing. Insets still come from LineBorder, so unpainted edges still reserve the
		/// thickness.
		/// </summary>
		private int edges;
        ///
		/// Create an instance with the specified color and a thickness = 1.
		/// @param borderedges the edges which should have a border
		/// @param color the color of the border
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 130, 106, 104 })]
		public ExtendedLineBorder(int borderedges, Color color) : base(color)
		{
		    this.edges = borderedges;
		}

	    ///
		/// Creates a line border with the specified color and width. Duplicate versions of the constructor are also
		/// provided that take individual values for red, green, blue and alpha.
		/// @param borderedges the edges which should have a border
		/// @param color the color of the border
		/// @param thickness the width of the border
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 130, 130, 107, 104 })]
		public ExtendedLineBorder(int borderedges, Color color, int thickness) : base(color, thickness)
		{
		    this.edges = borderedges;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 128, 162, 104, 109, 111, 101, 102, 109, 109, 107, 144, 107, 146, 107,  146,
            107, 240, 49, 234, 82, 106})]
        public override void paintBorder(Component c, Graphics g, int x, int y, int width, int height)
        {
            // The previous colour is restored at the end so the caller's Graphics keeps its
            // colour.
            Color color = g.getColor();
            g.setColor(this.lineColor);
            // One pass per pixel of thickness, each drawn i pixels further in.
            for (int i = 0; i < this.thickness; i++)
            {
                int num = x + i;
                int num2 = y + i;
                int num3 = num + width - 2*i - 1;
                int num4 = num2 + height - 2*i - 1;
                if ((this.edges&EDGE_LEFT) != 0)
                {
                    // Line ends are pushed back out by i, so every pass spans the same outer
                    // length and a corner stays filled even when the neighbouring edge is not
                    // painted.
                    g.drawLine(num, num2 - i, num, num4 + i);
                }

                if ((this.edges&EDGE_RIGHT) != 0)
                {
                    g.drawLine(num3, num2 - i, num3, num4 + i);
                }

                if ((this.edges&EDGE_BOTTOM) != 0)
                {
                    g.drawLine(num - i, num4, num3 + i, num4);
                }

                if ((this.edges&EDGE_TOP) != 0)
                {
                    g.drawLine(num - i, num2, num3 + i, num2);
                }

            }

            g.setColor(color);
        }

        [HideFromJava]
        protected ExtendedLineBorder(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
	}
}
