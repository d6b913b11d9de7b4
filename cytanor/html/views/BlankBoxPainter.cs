/*
 * A do-nothing box and background painter: every getter returns null, zero, false or an all-zero
 * Insets, every setter discards its argument, and both paint methods draw nothing. A view holding
 * it therefore adds no margin, border or padding around its content and paints no background.
 * Nothing written through the setters can be read back.
 */
namespace cytanor.html.views
{
	using System.Runtime.CompilerServices;

	using Color = java.awt.Color;
	using Graphics = java.awt.Graphics;
	using Insets = java.awt.Insets;
	using Rectangle = java.awt.Rectangle;
	using Element = javax.swing.text.Element;
	using ColorValue = cytanor.html.parser.converter.ColorValue;

	public class BlankBoxPainter : IBoxPainter, IBackgroundPainter
	{
		/// <summary>
		/// The zero Insets are static and shared by every instance. java.awt.Insets has public
		/// mutable fields, so a caller that writes to a returned object changes what all instances
		/// report.
		/// </summary>
		private static readonly Insets EMPTY_INSETS_BORDER = new Insets(0, 0, 0, 0);

		private static readonly Insets EMPTY_INSETS_BORDER_STYLES = new Insets(0, 0, 0, 0);

		private static readonly Insets EMPTY_INSETS_PADDING = new Insets(0, 0, 0, 0);

		private static readonly Insets EMPTY_INSETS_MARGIN = new Insets(0, 0, 0, 0);

		/// <summary>
		/// Returned by the set methods that take no argument; it is a separate object from the ones
		/// the getters hand out.
		/// </summary>
		private static readonly Insets DUMMY_INSETS = new Insets(0, 0, 0, 0);

		public virtual ColorValue getBorderBottomColor()
		{
			// No border color is kept for any side, so callers get null even after the matching
			// setter has been called.
			return null;
		}

		public virtual Insets getBorderInsets()
		{
			return EMPTY_INSETS_BORDER;
		}

		public virtual ColorValue getBorderLeftColor()
		{
			return null;
		}

		public virtual ColorValue getBorderRightColor()
		{
			return null;
		}

		public virtual Insets getBorderStyles()
		{
			return EMPTY_INSETS_BORDER_STYLES;
		}

		public virtual ColorValue getBorderTopColor()
		{
			return null;
		}

		public virtual int getBottomBorderPadding()
		{
			return 0;
		}

		public virtual int getLeftBorderPadding()
		{
			return 0;
		}

		public virtual Insets getMargins()
		{
			return EMPTY_INSETS_MARGIN;
		}

		public virtual Insets getPadding()
		{
			return EMPTY_INSETS_PADDING;
		}

		public virtual int getRightBorderPadding()
		{
			return 0;
		}

		public virtual int getTopBorderPadding()
		{
			return 0;
		}

		/// <summary>
		/// The gain totals are zero, matching the zero insets: a box using this painter is exactly
		/// as wide and tall as its content.
		/// </summary>
		public virtual int getTotalHeightGain()
		{
			return 0;
		}

		public virtual int getTotalLeftGain()
		{
			return 0;
		}

		public virtual int getTotalTopGain()
		{
			return 0;
		}

		public virtual int getTotalWidthGain()
		{
			return 0;
		}

		public virtual BoxView getView()
		{
			return null;
		}

		/// <summary>
		/// Reports the painter as not relevant; updateRelevance has no body, so this never changes.
		/// </summary>
		public virtual bool isRelevant()
		{
			return false;
		}

		public virtual void paint(Graphics g, Rectangle r, int paintMode, BoxView paintRef)
		{
		}

		public virtual void paint(Graphics g, int x, int y, int width, int height, int paintMode, BoxView paintRef)
		{
		}

		public virtual void setBorderBottomColor(ColorValue borderBottomColor)
		{
		}

		public virtual void setBorderLeftColor(ColorValue borderLeftColor)
		{
		}

		public virtual void setBorderRightColor(ColorValue borderRightColor)
		{
		}

		public virtual void setBorderTopColor(ColorValue borderTopColor)
		{
		}

		public virtual void updateRelevance()
		{
		}

		public virtual ColorValue getBackgroundValue()
		{
			return null;
		}

		public virtual Element getElement()
		{
			return null;
		}

		public virtual Rectangle getLastPaint()
		{
			return null;
		}

		public virtual BoxView getReferenceView()
		{
			return null;
		}

		/// <summary>
		/// Stays false even after setInitDone, which has no effect.
		/// </summary>
		public virtual bool isInitDone()
		{
			return false;
		}

		public virtual void paintBackground(Graphics g, int x, int y, int width, int height, BoxView currentView)
		{
		}

		public virtual void setBackgroundValue(ColorValue backgroundValue)
		{
		}

		public virtual void setInitDone()
		{
		}

		public virtual void setLastPaint(Rectangle lastPaint)
		{
		}

		public virtual void setReferenceView(BoxView view)
		{
		}

		public virtual void setBorderInsets(Insets borderInsets)
		{
		}

		public virtual void setBorderStyles(Insets borderStyles)
		{
		}

		public virtual void setMargins(Insets margins)
		{
		}

		public virtual void setPadding(Insets padding)
		{
		}

		/// <summary>
		/// Changes nothing and returns the shared dummy Insets.
		/// </summary>
		public virtual Insets setBorderInsets()
		{
			return DUMMY_INSETS;
		}

		public virtual Insets setBorderStyles()
		{
			return DUMMY_INSETS;
		}

		public virtual Insets setMargins()
		{
			return DUMMY_INSETS;
		}

		public virtual Insets setPadding()
		{
			return DUMMY_INSETS;
		}

		public virtual bool useDefaultLookAndFeelBorder()
		{
			return false;
		}

		/// <summary>
		/// Never opaque, consistent with the null background value and the empty paintBackground.
		/// </summary>
		public virtual bool isBackgroundOpaque()
		{
			return false;
		}

		public virtual void reset()
		{
		}
	}
}
