/*
 * Declares what a box painter must offer a BoxView: get and set margins, padding, border insets,
 * border styles and per-side border colours. It also exposes summed size gains and per-side
 * border-plus-padding amounts, and two paint overloads, one taking a rectangle and one taking
 * separate integer arguments.
 */
using cytanor.html.parser.converter;
using java.awt;

namespace cytanor.html.views
{
	public interface IBoxPainter : IBackgroundPainter
	{
		public const int PAINT_MODE_NORMAL = 0;

		public const int PAINT_MODE_LEFTEDGE = 1;

		public const int PAINT_MODE_CENTER = 2;

		public const int PAINT_MODE_RIGHTEDGE = 3;

		public const int PAINT_MODE_BORDER_ONLY = 4;

		/// <summary>
		/// Shared all-zero insets; Insets fields are public and mutable, so this instance must not
		/// be changed in place.
		/// </summary>
		public static readonly Insets EMPTY_INSETS = new Insets(0, 0, 0, 0);

		void setMargins(Insets i);

		void setPadding(Insets i);

		Insets getBorderInsets();

		Insets getPadding();

		Insets getMargins();

		void paint(Graphics g, Rectangle r, int i, BoxView bv);

		ColorValue getBorderTopColor();

		ColorValue getBorderLeftColor();

		ColorValue getBorderRightColor();

		ColorValue getBorderBottomColor();

		void setBorderBottomColor(ColorValue cv);

		void setBorderLeftColor(ColorValue cv);

		void setBorderRightColor(ColorValue cv);

		void setBorderTopColor(ColorValue cv);

		/// <summary>
		/// Parameterless overloads of the setters return Insets, alongside the setters that take
		/// Insets.
		/// </summary>
		Insets setBorderStyles();

		Insets setBorderInsets();

		void updateRelevance();

		Insets getBorderStyles();

		int getTotalWidthGain();

		int getTotalHeightGain();

		int getLeftBorderPadding();

		int getTopBorderPadding();

		int getBottomBorderPadding();

		int getRightBorderPadding();

		int getTotalLeftGain();

		int getTotalTopGain();

		void paint(Graphics g, int i1, int i2, int i3, int i4, int i5, BoxView bv);

		BoxView getView();

		bool isRelevant();

		void setBorderStyles(Insets i);

		void setBorderInsets(Insets i);

		Insets setMargins();

		Insets setPadding();

		bool useDefaultLookAndFeelBorder();
	}
}
