/*
 * Holds the border description of one cross-tab cell as fixed values set once in the constructor.
 * The six line formats (left, top, right, bottom and two diagonals) are stored as given. The
 * format getters pass each format through GetVisibleFormat, so a null format or one with style 0
 * comes back as null. The width getters pass each format through GetBorderWidth, which also
 * returns 0 while suppressBorders is set, so a caller can get a non-null format whose width reads
 * as 0.
 */
namespace cytanor.report.renderer.crosstab
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class CrossTabCellBorders : global::java.lang.Object
	{
		/// <summary>
		/// Cell origin as passed in; the class only stores and returns it, and no border
		/// computation here uses it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly int originX;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly int originY;

		/// <summary>
		/// Returned by GetThickness only; no width getter reads it, so border widths come solely
		/// from each format's own width.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly int thickness;

		/// <summary>
		/// Returned by IsVisible only; the format and width getters do not consult it, so a hidden
		/// cell still reports its border formats and widths.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly bool visible;

		/// <summary>
		/// Raw format, possibly null or with style 0; read it through GetLeft or GetLeftWidth,
		/// which filter such values out.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat left;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat top;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat right;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat bottom;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat diagonalDown;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly global::cytanor.report.CrossTabGridLineFormat diagonalUp;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly bool extended;

		/// <summary>
		/// Size as passed in, returned by GetWidth and GetHeight and not used by any border
		/// computation here.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly int width;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly int height;

		/// <summary>
		/// When true, every width getter returns 0 regardless of format, while the format getters
		/// still return visible formats.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private readonly bool suppressBorders;

		/// <summary>
		/// Reduces the two "no line" cases to one, so callers test a single null:
		/// GetVisibleFormat(null) and a format with style 0 both give null, and any other format is
		/// returned as the same reference.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 124, 130, 108, 131
		})]
		internal static global::cytanor.report.CrossTabGridLineFormat GetVisibleFormat(global::cytanor.report.CrossTabGridLineFormat format)
		{
			if (format != null && format.style != 0)
			{
				return format;
			}
			return null;
		}

		[IKVM.Attributes.LineNumberTable(201)]
		internal virtual int GetWidth()
		{
			return this.width;
		}

		[global::IKVM.Attributes.LineNumberTable(209)]
		internal virtual int GetHeight()
		{
			return this.height;
		}

		[global::IKVM.Attributes.LineNumberTable(233)]
		public virtual int GetOriginX()
		{
			return this.originX;
		}

		[IKVM.Attributes.LineNumberTable(241)]
		public virtual int GetOriginY()
		{
			return this.originY;
		}

		/// <summary>
		/// Stores every argument as given, with no null or range checks; null formats are allowed
		/// because the getters filter them later.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 130, 161, 74, 105, 
			104, 104, 104, 104, 105, 
			105, 105, 105, 105, 105, 
			104, 105, 105, 104
		})]
		public CrossTabCellBorders(int originX, int originY, int thickness, bool visible, global::cytanor.report.CrossTabGridLineFormat left, global::cytanor.report.CrossTabGridLineFormat top, global::cytanor.report.CrossTabGridLineFormat right, global::cytanor.report.CrossTabGridLineFormat bottom, global::cytanor.report.CrossTabGridLineFormat diagonalDown, global::cytanor.report.CrossTabGridLineFormat diagonalUp, bool extended, int width, int height, bool suppressBorders)
		{
			this.originX = originX;
			this.originY = originY;
			this.thickness = thickness;
			this.visible = visible;
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.diagonalDown = diagonalDown;
			this.diagonalUp = diagonalUp;
			this.extended = extended;
			this.width = width;
			this.height = height;
			this.suppressBorders = suppressBorders;
		}

		/// <summary>
		/// Both diagonal getters apply the same filter as the side getters and, like them, ignore
		/// suppressBorders.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(177)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetDiagonalDown()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.diagonalDown);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(185)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetDiagonalUp()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.diagonalUp);
		}

		/// <summary>
		/// Computes the space a border takes: the format's width when borders are not suppressed
		/// and the format is non-null with a non-zero style, otherwise 0. For example, a format
		/// with a non-zero style and width 3 gives 3, gives 0 once suppressBorders is true, and a
		/// style-0 format gives 0 whatever its width.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 121, 130, 116, 136
		})]
		internal virtual int GetBorderWidth(global::cytanor.report.CrossTabGridLineFormat format)
		{
			if (!this.suppressBorders && format != null && format.style != 0)
			{
				return format.width;
			}
			return 0;
		}

		/// <summary>
		/// All four side width getters and both diagonal ones go through GetBorderWidth, so
		/// suppressBorders zeroes all six at once.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(129)]
		internal virtual int GetLeftWidth()
		{
			return this.GetBorderWidth(this.left);
		}

		[IKVM.Attributes.LineNumberTable(217)]
		internal virtual int GetThickness()
		{
			return this.thickness;
		}

		[IKVM.Attributes.LineNumberTable(225)]
		internal virtual bool IsVisible()
		{
			return this.visible;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(137)]
		internal virtual int GetTopWidth()
		{
			return this.GetBorderWidth(this.top);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(145)]
		internal virtual int GetRightWidth()
		{
			return this.GetBorderWidth(this.right);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(153)]
		internal virtual int GetBottomWidth()
		{
			return this.GetBorderWidth(this.bottom);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(161)]
		internal virtual int GetDiagonalDownWidth()
		{
			return this.GetBorderWidth(this.diagonalDown);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(169)]
		internal virtual int GetDiagonalUpWidth()
		{
			return this.GetBorderWidth(this.diagonalUp);
		}

		/// <summary>
		/// Side format getters ignore suppressBorders: with suppression on, GetLeft can still
		/// return a format while GetLeftWidth returns 0.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(97)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetLeft()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.left);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(105)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetTop()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.top);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(113)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetRight()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.right);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(121)]
		internal virtual global::cytanor.report.CrossTabGridLineFormat GetBottom()
		{
			return global::cytanor.report.renderer.crosstab.CrossTabCellBorders.GetVisibleFormat(this.bottom);
		}
	}
}
