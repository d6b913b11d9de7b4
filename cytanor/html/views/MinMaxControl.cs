/*
 * Clamps a proposed width and height for a box view to that view's min and max width and height
 * lengths. The first constructor reads the four lengths from the element's resolved style. The
 * second constructor is given only the two max lengths. getMinMaxValues converts each length to
 * whole pixels through getLengthValue and then clamps. For an ImageView whose own width or height
 * unit is null or auto, the other axis is rescaled so the aspect ratio is kept.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.views.layouts;
using java.awt;
using java.lang;
using javax.swing.text;
namespace cytanor.html.views
{
	public class MinMaxControl : global::System.Object
	{
		private BoxView view;

		private LengthUnit minWidth;

		private LengthUnit minHeight;

		private LengthUnit maxWidth;

		private LengthUnit maxHeight;

		private bool hasConstraint;

		/// <summary>
		/// These two flags stay true for every view except an ImageView. While a flag is true,
		/// clamping leaves that axis unscaled.
		/// </summary>
		private bool hasNoIntrinsicHeight;

		private bool hasNoIntrinsicWidth;

		[LineNumberTable(new byte[] { 159, 134, 130, 233, 57, 104, 232, 71, 104, 255, 21, 71, 134, 124, 124, 124, 124, 118, 136, 118, 136, 118, 136, 118, 136, 105, 104, 104, 104, 138, 105, 127, 1, 223, 1 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinMaxControl(BoxView view)
		{
			hasNoIntrinsicHeight = true;
			hasNoIntrinsicWidth = true;
			this.view = view;
			switch (view.getDisplay())
			{
			// These display values never get any min/max limits, and hasConstraint stays false.
			case DisplayValue.TABLE:
			case DisplayValue.INLINE_TABLE:
			case DisplayValue.TABLE_COLUMN:
			case DisplayValue.TABLE_CELL:
			case DisplayValue.TABLE_COLUMN_GROUP:
				break;
			default:
			{
				minWidth = (LengthUnit)StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.MIN_WIDTH);
				minHeight = (LengthUnit)StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.MIN_HEIGHT);
				maxWidth = (LengthUnit)StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.MAX_WIDHT);
				maxHeight = (LengthUnit)StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.MAX_HEIGHT);
				if (minWidth != null && !minWidth.isAuto())
				{
					hasConstraint = true;
				}
				if (minHeight != null && !minHeight.isAuto())
				{
					hasConstraint = true;
				}
				if (maxWidth != null && !maxWidth.isAuto())
				{
					hasConstraint = true;
				}
				if (maxHeight != null && !maxHeight.isAuto())
				{
					hasConstraint = true;
				}
				// No usable limit was found, so all four lengths are cleared and getMinMaxValues
				// returns its input size unchanged.
				if (!hasConstraint)
				{
					minHeight = null;
					minWidth = null;
					maxHeight = null;
					maxWidth = null;
				}
				else if (view is ImageView)
				{
					// An unset or auto width unit sets the flag to false, which lets the width
					// follow the height proportionally.
					hasNoIntrinsicWidth = view.getWidthUnit() != null && !view.getWidthUnit().isAuto();
					hasNoIntrinsicHeight = view.getHeightUnit() != null && !view.getHeightUnit().isAuto();
				}
				break;
			}
			}
		}

		[LineNumberTable(97)]
		public virtual bool hasWHConstraint()
		{
			return hasConstraint;
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 97, 67, 137, 139, 112, 118, 100, 101, 134, 101, 132, 171, 112, 151,
			104, 105, 112, 159, 14, 191, 16, 127, 2, 169, 104, 104, 111, 159, 21, 191,
			15, 127, 3, 169, 102, 159, 16, 101, 191, 21
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Dimension getMinMaxValues(bool widthOnly, int w, int h)
		{
			if (!hasConstraint)
			{
				return new Dimension(w, h);
			}
			// An absent min resolves to 0 and an absent max resolves to the proposed size, so a
			// missing bound never clamps. Taking the larger of the two values makes min win
			// whenever min exceeds max.
			int minW = getLengthValue(minWidth, 0, false);
			int maxW = Math.max(getLengthValue(maxWidth, w, false), minW);
			// In width-only mode only the width is clamped, and the returned height is always 0.
			if (widthOnly)
			{
				if (w > maxW)
				{
					w = maxW;
				}
				else if (w < minW)
				{
					w = minW;
				}
				return new Dimension(w, 0);
			}
			int minH = getLengthValue(minHeight, 0, true);
			int maxH = Math.max(getLengthValue(maxHeight, h, true), minH);
			// Too-wide sizes shrink to maxW, too-narrow sizes grow to minW, and the height is
			// handled in each branch.
			if (w > maxW)
			{
				if (h > maxH)
				{
					// The smaller ratio marks the tighter limit. For example, with 200x100 against
					// a max of 100x80, the ratios are 0.5 and 0.8. Width wins, so the size becomes
					// 100 wide and 100*100/200 = 50 high when scaling is on, raised to at least
					// minH.
					if ((float)maxW / w < (float)maxH / h)
					{
						int scaledH = hasNoIntrinsicHeight ? h : divide(maxW * h, w);
						return new Dimension(maxW, Math.max(minH, scaledH));
					}
					int scaledW = hasNoIntrinsicWidth ? w : divide(maxH * w, h);
					return new Dimension(Math.max(minW, scaledW), maxH);
				}
				h = Math.max(hasNoIntrinsicHeight ? h : divide(maxW * h, w), minH);
				w = maxW;
			}
			else if (w < minW)
			{
				if (h < minH)
				{
					// For example, with 50x40 against a min of 100x60, the ratios are 2 and 1.5.
					// The else path gives 100 wide and 100*40/50 = 80 high when scaling is on,
					// capped at maxH. The w > 0 and h > 0 checks prevent division by zero.
					if ((float)minW / w <= (float)minH / h)
					{
						int scaledW = hasNoIntrinsicWidth ? w : (h > 0 ? divide(minH * w, h) : 0);
						return new Dimension(Math.min(maxW, scaledW), minH);
					}
					int scaledH = hasNoIntrinsicHeight ? h : (w > 0 ? divide(minW * h, w) : 0);
					return new Dimension(minW, Math.min(maxH, scaledH));
				}
				h = Math.min(hasNoIntrinsicHeight ? h : (w > 0 ? divide(minW * h, w) : 0), maxH);
				w = minW;
			}
			else
			{
				// The width already fits here, so only the height is forced into range, and the
				// width is rescaled when allowed.
				if (h > maxH)
				{
					int scaledW = hasNoIntrinsicWidth ? w : divide(maxH * w, h);
					return new Dimension(Math.max(scaledW, minW), maxH);
				}
				if (h < minH)
				{
					int scaledW = hasNoIntrinsicWidth ? w : (h > 0 ? divide(minH * w, h) : 0);
					return new Dimension(Math.min(scaledW, maxW), minH);
				}
			}
			return new Dimension(w, h);
		}

		private static int divide(int dividend, int divisor)
		{
			// A divisor of -1 is negated instead of divided, which avoids the overflow exception
			// .NET throws for int.MinValue / -1.
			return (divisor == -1) ? (-dividend) : (dividend / divisor);
		}

		/// <summary>
		/// Always counts as constrained, with no min limits, and the same ImageView flag rules
		/// apply.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 122, 98, 233, 10, 104, 232, 118, 104, 104, 104, 104, 105, 127, 1, 159, 1 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MinMaxControl(BoxView view, LengthUnit maxWidth, LengthUnit maxHeight)
		{
			hasNoIntrinsicHeight = true;
			hasNoIntrinsicWidth = true;
			this.view = view;
			this.maxWidth = maxWidth;
			this.maxHeight = maxHeight;
			hasConstraint = true;
			if (view is ImageView)
			{
				hasNoIntrinsicWidth = view.getWidthUnit() != null && !view.getWidthUnit().isAuto();
				hasNoIntrinsicHeight = view.getHeightUnit() != null && !view.getHeightUnit().isAuto();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 129, 67, 127, 11, 131, 105, 143, 100,
			141, 158, 109, 127, 0
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getLengthValue(LengthUnit l, int fallback, bool isHeight)
		{
			// Asterisk and auto lengths fall back to the given value. A height also falls back
			// when its height parent has no set height, since nothing exists to resolve it
			// against.
			if (l == null || l.isAuto() || l.isAsterisk() || (isHeight && !hasDefinedHeight(Layout.getHeightParent(view))))
			{
				return fallback;
			}
			if (l.getType() == LengthUnit.ABSOLUTE)
			{
				return Math.round(l.getValue());
			}
			if (isHeight)
			{
				BoxView heightParent = Layout.getHeightParent(view);
				// Relative heights are resolved against the height Layout computes for the height
				// parent.
				return Math.round(l.calculateValue(Layout.getHeight(view, heightParent, true), heightParent));
			}
			View parent = view.getParent();
			// Relative widths use the parent's content width when the parent is a BoxView, and
			// otherwise the parent's preferred span on axis 0.
			float num = !(parent is BoxView) ? parent.getPreferredSpan(0) : ((BoxView)parent).getContentWidth();
			return Math.round(l.calculateValue(num, parent));
		}

		[LineNumberTable(new byte[] { 159, 94, 130, 100, 155 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool hasDefinedHeight(BoxView v)
		{
			if (v != null)
			{
				return v.getHeightUnit() != null && !v.getHeightUnit().isAuto();
			}
			// A missing height parent counts as a defined height.
			return true;
		}
	}
}
