/*
 * Holds border and background settings as thirteen int values: a style, a line width and a border
 * color for each of the top, left, bottom and right sides, plus one background color. The
 * constructor sets every value, and afterwards only the background color can change, through
 * setBackColor. equals compares all thirteen values, and hashCode mixes them into a cached hash
 * that setBackColor clears. ShallowCopy and clone return a copy that shares no mutable state with
 * the original, because every field is a plain int.
 */
#pragma warning disable 108
namespace cytanor.report.renderer.doc
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class Adornment : global::java.lang.Object, global::java.lang.Cloneable.__Interface
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int topStyle;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int leftStyle;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int bottomStyle;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int rightStyle;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int topLineWidth;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int leftLineWidth;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int bottomLineWidth;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int rightLineWidth;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int topBorderColor;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int leftBorderColor;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int bottomBorderColor;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private int rightBorderColor;

		/// <summary>
		/// This is the only value field not marked final, so it is the only one whose change must
		/// also clear hashCodeCache.
		/// </summary>
		private int backColor;

		/// <summary>
		/// A value of 0 means the hash has not been computed yet. Being NonSerialized, the cache is
		/// not saved, so a deserialized instance starts at 0 and recomputes. A hash that really
		/// works out to 0 is recomputed on every call and gives the same result each time.
		/// </summary>
		[global::System.NonSerialized]
		private int hashCodeCache;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 96, 66, 127, 3, 130 })]
		public virtual global::cytanor.report.renderer.doc.Adornment ShallowCopy()
		{
			// base.clone copies every field, including hashCodeCache, so the copy reuses any
			// cached hash. The class implements Cloneable, so the exception is not expected, and
			// if it does occur it is rethrown as InternalError rather than declared to callers.
			try
			{
				return (global::cytanor.report.renderer.doc.Adornment)base.clone();
			}
			catch (global::java.lang.CloneNotSupportedException)
			{
				throw new global::java.lang.InternalError();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 131, 162, 105, 104, 104, 104, 137, 105, 105, 105, 137, 105, 105, 105, 137, 105 })]
		public Adornment(int i1, int i2, int i3, int i4, int i5, int i6, int i7, int i8, int i9, int i10, int i11, int i12, int i13)
		{
			// Arguments are grouped by kind, each group in the order top, left, bottom, right: i1
			// to i4 are styles, i5 to i8 are line widths, i9 to i12 are border colors, and i13 is
			// the background. hashCodeCache is left at 0, so the first hashCode call computes the
			// hash.
			this.topStyle = i1;
			this.leftStyle = i2;
			this.bottomStyle = i3;
			this.rightStyle = i4;
			this.topLineWidth = i5;
			this.leftLineWidth = i6;
			this.bottomLineWidth = i7;
			this.rightLineWidth = i8;
			this.topBorderColor = i9;
			this.leftBorderColor = i10;
			this.bottomBorderColor = i11;
			this.rightBorderColor = i12;
			this.backColor = i13;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(71)]
		public virtual int getTopStyle()
		{
			return this.topStyle;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(79)]
		public virtual int getLeftStyle()
		{
			return this.leftStyle;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(87)]
		public virtual int getBottomStyle()
		{
			return this.bottomStyle;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(95)]
		public virtual int getRightStyle()
		{
			return this.rightStyle;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(103)]
		public virtual int getBackColor()
		{
			return this.backColor;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 115, 162, 104 })]
		public virtual void setBackColor(int backColor)
		{
			this.backColor = backColor;
			// backColor feeds the hash, so the cache is cleared here. Without this, an instance
			// could keep a stale hash and break hashed collections that hold it.
			this.hashCodeCache = 0;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 112, 162, 101, 163, 105, 131, 136 })]
		public override bool equals(object obj)
		{
			// A reference to the same instance is equal without comparing any fields.
			if (obj != this)
			{
				// A null argument also fails this type test, so equals(null) returns false.
				if (!(obj is global::cytanor.report.renderer.doc.Adornment))
				{
					return false;
				}
				global::cytanor.report.renderer.doc.Adornment other = (global::cytanor.report.renderer.doc.Adornment)obj;
				// All thirteen fields must match, and any single difference gives false. The order
				// of the comparisons has no effect on the result.
				return (this.topBorderColor != other.topBorderColor || this.leftBorderColor != other.leftBorderColor || this.bottomBorderColor != other.bottomBorderColor || this.rightBorderColor != other.rightBorderColor || this.backColor != other.backColor || this.topLineWidth != other.topLineWidth || this.leftLineWidth != other.leftLineWidth || this.bottomLineWidth != other.bottomLineWidth || this.rightLineWidth != other.rightLineWidth || this.topStyle != other.topStyle || this.rightStyle != other.rightStyle || this.leftStyle != other.leftStyle || this.bottomStyle != other.bottomStyle) ? false : true;
			}
			return true;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 106, 130, 108, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 151 })]
		public override int hashCode()
		{
			// The hash is computed only when the cache is 0, which is after construction or after
			// setBackColor.
			if (this.hashCodeCache == 0)
			{
				// Each step multiplies the running value by 31 and adds the next field, wrapping
				// on int overflow. For example, if every field is 0 except rightStyle = 2 and
				// bottomStyle = 1, the running value is 2 after the rightStyle step and 2 × 31 + 1
				// = 63 after the bottomStyle step. The style fields are mixed as left, top, right,
				// bottom, which differs from the constructor order. Reordering these lines changes
				// the hash values but not which instances are equal.
				this.hashCodeCache = (31 * this.hashCodeCache + this.topBorderColor);
				this.hashCodeCache = (31 * this.hashCodeCache + this.leftBorderColor);
				this.hashCodeCache = (31 * this.hashCodeCache + this.bottomBorderColor);
				this.hashCodeCache = (31 * this.hashCodeCache + this.rightBorderColor);
				this.hashCodeCache = (31 * this.hashCodeCache + this.backColor);
				this.hashCodeCache = (31 * this.hashCodeCache + this.topLineWidth);
				this.hashCodeCache = (31 * this.hashCodeCache + this.leftLineWidth);
				this.hashCodeCache = (31 * this.hashCodeCache + this.bottomLineWidth);
				this.hashCodeCache = (31 * this.hashCodeCache + this.rightLineWidth);
				this.hashCodeCache = (31 * this.hashCodeCache + this.leftStyle);
				this.hashCodeCache = (31 * this.hashCodeCache + this.topStyle);
				this.hashCodeCache = (31 * this.hashCodeCache + this.rightStyle);
				this.hashCodeCache = (31 * this.hashCodeCache + this.bottomStyle);
			}
			return this.hashCodeCache;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(196)]
		public virtual int getTopLineWidth()
		{
			return this.topLineWidth;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(204)]
		public virtual int getLeftLineWidth()
		{
			return this.leftLineWidth;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(212)]
		public virtual int getBottomLineWidth()
		{
			return this.bottomLineWidth;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(220)]
		public virtual int getRightLineWidth()
		{
			return this.rightLineWidth;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(228)]
		public virtual int getTopBorderColor()
		{
			return this.topBorderColor;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(236)]
		public virtual int getLeftBorderColor()
		{
			return this.leftBorderColor;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(244)]
		public virtual int getBottomBorderColor()
		{
			return this.bottomBorderColor;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(252)]
		public virtual int getRightBorderColor()
		{
			return this.rightBorderColor;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 77, 66, 103, 109, 109, 110, 141, 109, 110, 109, 109, 110, 109, 109, 110, 109, 109, 110, 141, 109, 110, 109, 109, 110, 109, 109, 110, 109, 109, 110, 141, 109, 110, 109, 109, 110, 109, 109, 110, 109, 109, 110, 141 })]
		public override string toString()
		{
			// Builds multi-line text: a first line reading "Adornment:", then one "name: value"
			// line per field with the background first, each line ending in a newline.
			global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer();
			buffer.append("Adornment:\n");
			buffer.append("background: ");
			buffer.append(this.backColor);
			buffer.append("\n");
			buffer.append("topStyle: ");
			buffer.append(this.topStyle);
			buffer.append("\n");
			buffer.append("leftStyle: ");
			buffer.append(this.leftStyle);
			buffer.append("\n");
			buffer.append("bottomStyle: ");
			buffer.append(this.bottomStyle);
			buffer.append("\n");
			buffer.append("rightStyle: ");
			buffer.append(this.rightStyle);
			buffer.append("\n");
			buffer.append("topLineWidth: ");
			buffer.append(this.topLineWidth);
			buffer.append("\n");
			buffer.append("leftLineWidth: ");
			buffer.append(this.leftLineWidth);
			buffer.append("\n");
			buffer.append("bottomLineWidth: ");
			buffer.append(this.bottomLineWidth);
			buffer.append("\n");
			buffer.append("rightLineWidth: ");
			buffer.append(this.rightLineWidth);
			buffer.append("\n");
			buffer.append("topBorderColor: ");
			buffer.append(this.topBorderColor);
			buffer.append("\n");
			buffer.append("leftBorderColor: ");
			buffer.append(this.leftBorderColor);
			buffer.append("\n");
			buffer.append("bottomBorderColor: ");
			buffer.append(this.bottomBorderColor);
			buffer.append("\n");
			buffer.append("rightBorderColor: ");
			buffer.append(this.rightBorderColor);
			buffer.append("\n");
			// The result holds fourteen lines, and the hash cache is not included.
			return buffer.ToString();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.CloneNotSupportedException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(8)]
		public override object clone()
		{
			// Delegating here lets clone and ShallowCopy return the same kind of copy. The
			// declared CloneNotSupportedException never escapes, because ShallowCopy turns it into
			// InternalError.
			return ShallowCopy();
		}
	}
}
