/*
 * Holds one positioned cell box on a sheet: its anchor cell, x position, size, format, values,
 * hyperlink, tooltip, relation id and child layout elements. The vertical position and both span
 * values are read live from the owning SheetRow, so they follow changes to that row. Overlaps
 * compares two boxes and resolves a partial overlap by shrinking one of them in place.
 */
using cytanor.report.layout;
using java.awt;
using java.lang;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	public class LayoutBox : Object
	{
		internal virtual int GetPositionX()
		{
			return this.positionX;
		}

		public virtual ArrayList GetElements()
		{
			return this.elements;
		}

		public virtual CellFormat GetFormat()
		{
			return this.format;
		}

		/// <summary>
		/// Creates the list lazily, so GetElements returns null until something is added.
		/// </summary>
		public virtual void AddElement(LayoutElement element)
		{
			if (this.elements == null)
			{
				this.elements = new ArrayList(1);
			}
			this.elements.add(element);
		}

		public virtual void SetWidth(int i)
		{
			this.width = i;
		}

		public virtual void SetHeight(int i)
		{
			this.height = i;
		}

		internal virtual int GetPositionY()
		{
			return this.row.GetGroupId();
		}

		public virtual void AddElements(ArrayList al)
		{
			if (this.elements == null)
			{
				// The first batch is copied into a new list, so later additions do not change the
				// caller's list.
				this.elements = new ArrayList(al);
				return;
			}
			this.elements.addAll(al);
		}

		internal virtual int GetAnchorSpan()
		{
			return this.row.GetStartIndex();
		}

		public virtual int GetWidth()
		{
			return this.width;
		}

		public virtual int GetHeight()
		{
			return this.height;
		}

		/// <summary>
		/// Y comes from the row's GetGroupId, not from a stored field.
		/// </summary>
		public virtual Rectangle GetBounds()
		{
			return new Rectangle(this.positionX, this.GetPositionY(), this.width, this.height);
		}

		public virtual string GetHyperlinkTarget()
		{
			return this.hyperlinkTarget;
		}

		public virtual int GetRelationId()
		{
			return this.relationId;
		}

		/// <summary>
		/// Returns false when the boxes don't overlap, or after trimming the box that starts
		/// earlier. Returns true when they share a start edge on the axis chosen for trimming. Each
		/// overlap is measured from the later box's start to the earlier box's end, with
		/// int.MaxValue marking equal starts. Horizontal trimming is chosen unless the overlap
		/// covers more than twice as large a fraction of the later box's width as of its height.
		/// Example: this x=0 w=100, other x=80 w=50 gives overlapX 20 and ratioX 0.4. With y 0/h 10
		/// against y 5/h 10, overlapY is 5 and ratioY 0.5, so this.width becomes 80.
		/// </summary>
		internal virtual bool Overlaps(LayoutBox other)
		{
			int left = this.positionX;
			int top = this.GetPositionY();
			int otherLeft = other.positionX;
			int otherTop = other.GetPositionY();
			int right = this.width + left;
			int bottom = this.height + top;
			int otherRight = other.width + otherLeft;
			int otherBottom = other.height + otherTop;
			// Uses >= here, so boxes that only touch get overlap 0 and are left alone.
			int overlapX = (Math.min(right, otherRight) >= Math.max(left, otherLeft)) ? ((otherLeft <= left) ? ((left <= otherLeft) ? int.MaxValue : (otherRight - left)) : (right - otherLeft)) : 0;
			if (overlapX <= 0)
			{
				return false;
			}
			int overlapY = (Math.min(bottom, otherBottom) > Math.max(top, otherTop)) ? ((top >= otherTop) ? ((top <= otherTop) ? int.MaxValue : (otherBottom - top)) : (bottom - otherTop)) : 0;
			if (overlapY <= 0)
			{
				return false;
			}
			float ratioX = overlapX / (float)((left >= otherLeft) ? this.width : other.width);
			float ratioY = overlapY / (float)((top >= otherTop) ? this.height : other.height);
			if (ratioX <= 2f * ratioY)
			{
				if (overlapX == int.MaxValue)
				{
					return true;
				}
				if (left < otherLeft)
				{
					this.width -= overlapX;
					return false;
				}
				if (left > otherLeft)
				{
					other.width -= overlapX;
					return false;
				}
			}
			if (overlapY == int.MaxValue)
			{
				return true;
			}
			if (top < otherTop)
			{
				this.height -= overlapY;
				return false;
			}
			if (top > otherTop)
			{
				other.height -= overlapY;
				return false;
			}
			if (overlapX == int.MaxValue)
			{
				return true;
			}
			if (left < otherLeft)
			{
				this.width -= overlapX;
				return false;
			}
			if (left > otherLeft)
			{
				other.width -= overlapX;
				return false;
			}
			return true;
		}

		public virtual void SetFormat(CellFormat format)
		{
			this.format = format;
		}

		internal virtual void SetIntValue(int value, string text)
		{
			this.intValue = value;
			this.stringValue = text;
		}

		internal virtual void SetNumericValue(double value, string text)
		{
			this.numericValue = value;
			this.stringValue = text;
		}

		public virtual void SetHyperlinkTarget(string target)
		{
			// Null or whitespace-only targets are ignored and keep any earlier target.
			if (target != null && String.instancehelper_length(String.instancehelper_trim(target)) != 0)
			{
				this.hyperlinkTarget = target;
			}
		}

		public virtual void SetTooltip(string tooltip)
		{
			this.tooltip = tooltip;
		}

		public virtual void SetRelationId(int i)
		{
			// Ids of 5 or less are ignored, leaving the default -1 or an earlier id.
			if (i > 5)
			{
				this.relationId = i;
			}
		}

		internal LayoutBox(SheetRow row, int anchorRow, int anchorColumn, int positionX)
		{
			this.stringValue = "";
			this.relationId = -1;
			this.row = row;
			this.anchorRow = anchorRow;
			this.anchorColumn = anchorColumn;
			this.positionX = positionX;
		}

		public virtual double getValue()
		{
			if (this.format != null)
			{
				// Value types 8 and 9 read the integer slot; every other type reads the double.
				if (this.format.getValueType() == 9 || this.format.getValueType() == 8)
				{
					return this.intValue;
				}
			}
			return this.numericValue;
		}

		public virtual string GetStringValue()
		{
			return this.stringValue;
		}

		public virtual int getValueType()
		{
			if (this.format == null)
			{
				return -1;
			}
			return this.format.getValueType();
		}

		public virtual int GetStyleIndex()
		{
			if (this.format == null)
			{
				// Without a format, style 0 is used, which is the default xf StylesPart writes
				// first in cellXfs.
				return 0;
			}
			return this.format.GetStyleIndex();
		}

		internal virtual int GetAnchorRow()
		{
			return this.anchorRow;
		}

		internal virtual int GetAnchorColumn()
		{
			return this.anchorColumn;
		}

		internal virtual int GetSpan()
		{
			return this.row.GetEndIndex();
		}

		public virtual string GetTooltip()
		{
			return this.tooltip;
		}

		private int anchorRow;

		private int anchorColumn;

		private int width;

		private int height;

		private int positionX;

		private SheetRow row;

		private CellFormat format;

		private double numericValue;

		private int intValue;

		private string stringValue;

		private ArrayList elements;

		private string hyperlinkTarget;

		private int relationId;

		private string tooltip;
	}
}
