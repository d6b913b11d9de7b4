namespace cytanor.report.renderer.od.Spreadsheet
{
	/// <summary>
	/// The four border sides of a spreadsheet cell and its shadow (the "special style": a flag and
	/// the shadow colour). Values are immutable; the edge helpers return a copy with one side
	/// replaced.
	/// </summary>
	internal sealed class CellBorders : global::java.lang.Object
	{
		/// <summary>Line styles of a border side, as TableCellStyle writes them.</summary>
		internal enum BorderStyle
		{
			/// <summary>No line.</summary>
			None,
			/// <summary>Solid line.</summary>
			baB,
			/// <summary>Double line.</summary>
			baC,
			/// <summary>Dotted line.</summary>
			baD,
			/// <summary>Dashed line.</summary>
			baE
		}

		/// <summary>One side: line style, colour and width in twips.</summary>
		internal sealed class BorderSide : global::java.lang.Object
		{
			/// <summary>A side without a line.</summary>
			internal static readonly BorderSide None = new BorderSide(BorderStyle.None, 0, 0);

			private readonly BorderStyle style;

			private readonly int color;

			private readonly int lineWidth;

			internal BorderSide(BorderStyle style, int color, int lineWidth)
			{
				this.style = style;
				this.color = color;
				this.lineWidth = lineWidth;
			}

			/// <summary>The line style.</summary>
			internal BorderStyle getStyle()
			{
				return style;
			}

			/// <summary>The line colour (RGB).</summary>
			internal int getColor()
			{
				return color;
			}

			internal int getLineWidth()
			{
				return lineWidth;
			}

			public override int hashCode()
			{
				return (31 * (31 * (int)style + color)) + lineWidth;
			}

			public override bool equals(object obj)
			{
				BorderSide other = obj as BorderSide;
				return other != null && other.style == style && other.color == color && other.lineWidth == lineWidth;
			}
		}

		/// <summary>No borders and no shadow: the start value of every cell and cell style.</summary>
		internal static readonly CellBorders None = new CellBorders(BorderSide.None, BorderSide.None, BorderSide.None, BorderSide.None, false, 0);

		private readonly BorderSide top;

		private readonly BorderSide bottom;

		private readonly BorderSide left;

		private readonly BorderSide right;

		private readonly bool special;

		private readonly int specialStyle;

		private CellBorders(BorderSide top, BorderSide bottom, BorderSide left, BorderSide right, bool special, int specialStyle)
		{
			this.top = top;
			this.bottom = bottom;
			this.left = left;
			this.right = right;
			this.special = special;
			this.specialStyle = specialStyle;
		}

		internal static CellBorders Create(BorderSide top, BorderSide bottom, BorderSide left, BorderSide right, bool special, int specialStyle)
		{
			return new CellBorders(top, bottom, left, right, special, specialStyle);
		}

		/// <summary>Maps a report line style (BorderProperties.LINE_STYLE_*) to the sheet's line style.</summary>
		internal static BorderStyle ToBorderStyle(int lineStyle)
		{
			switch (lineStyle)
			{
				case BorderProperties.LINE_STYLE_SINGLE:
					return BorderStyle.baB;
				case BorderProperties.LINE_STYLE_DOUBLE:
					return BorderStyle.baC;
				case BorderProperties.LINE_STYLE_DASHED:
					return BorderStyle.baE;
				case BorderProperties.LINE_STYLE_DOTTED:
					return BorderStyle.baD;
				default:
					return BorderStyle.None;
			}
		}

		private static CellBorders Of(CellBorders borders)
		{
			return borders ?? None;
		}

		/// <summary>A copy with the bottom side replaced.</summary>
		internal static CellBorders AddEdge(CellBorders borders, BorderStyle style, int width, int color)
		{
			CellBorders b = Of(borders);
			return new CellBorders(b.top, new BorderSide(style, color, width), b.left, b.right, b.special, b.specialStyle);
		}

		/// <summary>A copy with the top side replaced.</summary>
		internal static CellBorders RemoveEdge(CellBorders borders, BorderStyle style, int width, int color)
		{
			CellBorders b = Of(borders);
			return new CellBorders(new BorderSide(style, color, width), b.bottom, b.left, b.right, b.special, b.specialStyle);
		}

		/// <summary>A copy with the right side replaced.</summary>
		internal static CellBorders ReplaceEdge(CellBorders borders, BorderStyle style, int width, int color)
		{
			CellBorders b = Of(borders);
			return new CellBorders(b.top, b.bottom, b.left, new BorderSide(style, color, width), b.special, b.specialStyle);
		}

		/// <summary>A copy with the left side replaced.</summary>
		internal static CellBorders ToggleEdge(CellBorders borders, BorderStyle style, int width, int color)
		{
			CellBorders b = Of(borders);
			return new CellBorders(b.top, b.bottom, new BorderSide(style, color, width), b.right, b.special, b.specialStyle);
		}

		/// <summary>A copy with the shadow flag and colour replaced.</summary>
		internal static CellBorders WithWidth(CellBorders borders, bool special, int specialStyle)
		{
			CellBorders b = Of(borders);
			return new CellBorders(b.top, b.bottom, b.left, b.right, special, specialStyle);
		}

		internal BorderSide GetTop()
		{
			return top;
		}

		internal BorderSide GetBottom()
		{
			return bottom;
		}

		internal BorderSide GetLeft()
		{
			return left;
		}

		internal BorderSide GetRight()
		{
			return right;
		}

		/// <summary>Whether the cell casts a shadow.</summary>
		internal bool HasSpecialStyle()
		{
			return special;
		}

		/// <summary>The shadow colour.</summary>
		internal int GetSpecialStyle()
		{
			return specialStyle;
		}

		public override int hashCode()
		{
			int h = top.hashCode();
			h = 31 * h + bottom.hashCode();
			h = 31 * h + left.hashCode();
			h = 31 * h + right.hashCode();
			h = 31 * h + (special ? 1231 : 1237);
			return 31 * h + specialStyle;
		}

		public override bool equals(object obj)
		{
			CellBorders other = obj as CellBorders;
			return other != null && top.equals(other.top) && bottom.equals(other.bottom) && left.equals(other.left)
				&& right.equals(other.right) && special == other.special && specialStyle == other.specialStyle;
		}
	}
}
