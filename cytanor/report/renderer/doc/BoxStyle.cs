using System;

namespace cytanor.report.renderer.doc
{
	/// <summary>
	/// The border and fill of a box, cell or rule: the line style of each side (0 none, 1 single,
	/// 2 double, ...), the line width and colour, the back colour (-1 for none), the drop shadow
	/// (0 none; 1 a whole box; 5, 6, 7 a box split over pages with only its top, neither, or only
	/// its bottom edge on this page), the corner ellipse and which edges get rounded corners
	/// (1 top, 2 bottom, 3 both).
	/// </summary>
	[Serializable]
	public class BoxStyle : java.lang.Object, java.io.Serializable.__Interface
	{
		private int topStyle;
		private int leftStyle;
		private int bottomStyle;
		private int rightStyle;
		private int lineWidth;
		private int foreColor;
		private int backColor;
		private int shadow;
		private int arcWidth;
		private int arcHeight;
		private int roundedCorners;

		public BoxStyle(int top, int left, int bottom, int right, int lineWidth, int foreColor, int backColor, int shadow, int cornerWidth, int cornerHeight, int roundedCorners)
		{
			this.topStyle = top;
			this.leftStyle = left;
			this.bottomStyle = bottom;
			this.rightStyle = right;
			this.lineWidth = lineWidth;
			this.foreColor = foreColor;
			this.backColor = backColor;
			this.shadow = shadow;
			this.arcWidth = cornerWidth;
			this.arcHeight = cornerHeight;
			this.roundedCorners = roundedCorners;
		}

		/// <summary>A box without lines, filled with the colour (-1 for none).</summary>
		public BoxStyle(int backColor) : this(0, 0, 0, 0, 0, 0, backColor, 0, 0, 0, 0)
		{
		}

		public virtual int getTopStyle() => topStyle;
		public virtual int getLeftStyle() => leftStyle;
		public virtual int getBottomStyle() => bottomStyle;
		public virtual int getRightStyle() => rightStyle;

		/// <summary>The style of a rule: the top style for a horizontal one, the left style otherwise.</summary>
		public virtual int GetLineStyle(bool horizontal) => horizontal ? topStyle : leftStyle;

		public virtual int getLineWidth() => lineWidth;
		public virtual int getForeColor() => foreColor;
		public virtual int getBackColor() => backColor;
		public virtual void setBackColor(int color) => backColor = color;
		public virtual int GetShadowPosition() => shadow;
		public virtual bool HasShadow() => shadow != 0;
		public virtual int GetArcWidth() => arcWidth;
		public virtual int GetArcHeight() => arcHeight;
		public virtual int GetRoundedCorners() => roundedCorners;

		/// <summary>
		/// Whether the drop shadow is switched off although the box has one; the styles made
		/// here never switch it off.
		/// </summary>
		public virtual bool IsShadowDisabled() => false;

		/// <summary>The space between the border and the content; the boxes here carry none.</summary>
		public virtual int GetPaddingLeft() => 0;
		public virtual int GetPaddingTop() => 0;
		public virtual int GetPaddingRight() => 0;
		public virtual int GetPaddingBottom() => 0;

		/// <summary>Sets the line width.</summary>
		public virtual void SetLineWidth(int width) => lineWidth = width;

		/// <summary>Sets the bottom line style.</summary>
		public virtual void SetBottomStyle(int style) => bottomStyle = style;

		/// <summary>A copy that can be changed without touching this style.</summary>
		public virtual BoxStyle Copy() => new BoxStyle(topStyle, leftStyle, bottomStyle, rightStyle, lineWidth, foreColor, backColor, shadow, arcWidth, arcHeight, roundedCorners);

		public override bool equals(object obj)
		{
			if (this == obj) return true;
			if (!(obj is BoxStyle o)) return false;
			return topStyle == o.topStyle && leftStyle == o.leftStyle && bottomStyle == o.bottomStyle && rightStyle == o.rightStyle
				&& lineWidth == o.lineWidth && foreColor == o.foreColor && backColor == o.backColor && shadow == o.shadow
				&& arcWidth == o.arcWidth && arcHeight == o.arcHeight && roundedCorners == o.roundedCorners;
		}

		public override int hashCode()
		{
			int h = topStyle;
			h = 31 * h + leftStyle;
			h = 31 * h + bottomStyle;
			h = 31 * h + rightStyle;
			h = 31 * h + lineWidth;
			h = 31 * h + foreColor;
			h = 31 * h + backColor;
			h = 31 * h + shadow;
			h = 31 * h + arcWidth;
			h = 31 * h + arcHeight;
			return 31 * h + roundedCorners;
		}
	}
}
