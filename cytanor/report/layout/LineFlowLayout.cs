/*
 * Line filter that accumulates the height of the text lines laid into one element and decides
 * whether each further line fits. PrepareElement must run first for each element: it resets the
 * running state and sets the fixed height, growth flag, line limit, height limit and rotation.
 * Accepts is then called once per line, adding that line's spacing to the running height and
 * returning false, or throwing RtfParseException, when the line does not fit. getHeight reports
 * the final height from the same state, applying growth, rotation and a one-shot pending height.
 */
namespace cytanor.report.layout
{
	public sealed class LineFlowLayout : ChunkFilter
	{
		public LineFlowLayout(int elementHeight, bool flag2, int maxLines)
		{
			this.firstLine = true;
			this.currentHeight = 0;
			this.lineSpacing = 0;
			this.pendingHeight = -1;
			this.isFull = false;
			this.rotation = 0;
			this.span = 0;
			this.lastLineGap = 0;
			this.elementHeight = elementHeight;
			this.canGrow = (flag2 ? 1 : 0) != 0;
			this.maxLines = maxLines;
		}

		public bool PrepareElement(Element elem, int leftMargin, int angle, bool growHeight, bool shrinkHeight, bool writeOnly, int preWidth)
		{
			int num = 0;
			int height = elem.getHeight();
			int width = elem.getWidth();
			int num2 = height;
			// For a positive angle the element may not grow; at 90 or 270 the width takes the role
			// of height, the height limit is raised to the width if smaller, and the method
			// returns true.
			bool flag = angle > 0;
			if (flag)
			{
				elem.setCanGrow(false);
				bool flag2 = angle == 90 || angle == 270;
				if (flag2)
				{
					num = 1;
					num2 = width;
					bool flag3 = width > leftMargin;
					if (flag3)
					{
						leftMargin = width;
					}
				}
			}
			this.elementHeight = num2;
			int num3 = 1;
			bool flag4 = elem is FieldElement;
			if (flag4)
			{
				int valueType = ((FieldElement)elem).getField().getValueType();
				// Fields with value type 6 or 7 are limited to one line, or to no limit (0) for a
				// group field whose group has a customized name field; other elements take their
				// grow count as the limit.
				bool flag5 = valueType == 6 || valueType == 7;
				if (flag5)
				{
					num3 = 0;
				}
				else
				{
					num3 = 1;
				}
			}
			this.canGrow = growHeight;
			bool flag6 = num3 != 0;
			if (flag6)
			{
				this.maxLines = elem.getCanGrowCount();
			}
			else
			{
				this.maxLines = 1;
				bool flag7 = elem is FieldElement && ((FieldElement)elem).getField() is GroupField;
				if (flag7)
				{
					GroupField groupField = (GroupField)((FieldElement)elem).getField();
					Group group = groupField.getGroup();
					bool flag8 = group != null && group.getCustomizeGroupNameField() > 0;
					if (flag8)
					{
						this.maxLines = 0;
					}
				}
			}
			this.overflowHeight = 0;
			// The running height carries over from an earlier pass only when shrinking and not
			// write-only.
			bool flag9 = !shrinkHeight || writeOnly;
			if (flag9)
			{
				this.currentHeight = 0;
			}
			this.firstLine = true;
			this.lineCount = preWidth;
			this.isFull = false;
			this.pendingHeight = -1;
			this.lineSpacing = 0;
			// The leftMargin argument becomes the height limit, and the unrotated element height
			// is kept as the span for rotated output.
			this.SetHeightLimit(leftMargin);
			this.SetSpan(angle, height);
			this.SetLineCount(preWidth);
			// With shrinkHeight false the line count set just above is cleared again.
			this.SetFirstLine(shrinkHeight);
			bool flag10 = elem is TextProperties;
			if (flag10)
			{
				this.glyphOrientation = ((TextProperties)elem).getGlyphOrientation();
			}
			return num != 0;
		}

		public void SetPendingHeight(int pendingHeight)
		{
			this.pendingHeight = pendingHeight;
		}

		public int getHeight()
		{
			// A pending height is consumed once: it replaces the running height and is then
			// cleared.
			bool flag = this.pendingHeight != -1;
			int result;
			if (flag)
			{
				this.currentHeight = this.pendingHeight;
				this.pendingHeight = -1;
				result = this.currentHeight;
			}
			else
			{
				bool flag2 = this.overflowHeight > 0;
				if (flag2)
				{
					result = this.overflowHeight;
				}
				else
				{
					bool flag3 = this.firstLine;
					if (flag3)
					{
						result = this.currentHeight;
					}
					else
					{
						// When rotation is not a multiple of 180 the span saved by PrepareElement
						// is returned. Otherwise a growing element returns its fixed height unless
						// something taller was laid out, then the running height minus the gap
						// below the last line (130 − 4 = 126); a fixed element returns the larger
						// of running and fixed height.
						int num = this.rotation;
						int num2 = 180;
						int num3 = num % num2;
						bool flag4 = num3 == 0;
						if (flag4)
						{
							bool flag5 = this.canGrow;
							if (flag5)
							{
								bool flag6 = this.currentHeight > 0;
								if (flag6)
								{
									bool flag7 = this.currentHeight < this.elementHeight;
									if (flag7)
									{
										result = this.elementHeight;
									}
									else
									{
										result = this.currentHeight - this.lastLineGap;
									}
								}
								else
								{
									result = this.elementHeight;
								}
							}
							else
							{
								bool flag8 = this.currentHeight >= this.elementHeight;
								if (flag8)
								{
									result = this.currentHeight;
								}
								else
								{
									result = this.elementHeight;
								}
							}
						}
						else
						{
							result = this.span;
						}
					}
				}
			}
			return result;
		}

		public int GetLineCount()
		{
			return this.lineCount;
		}

		public void ResetLineCount()
		{
			this.lineCount = 0;
		}

		public void SetSpan(int rotation, int span)
		{
			this.rotation = rotation;
			this.span = span;
		}

		private void SetFirstLine(bool b)
		{
			int num = b ? 1 : 0;
			this.firstLine = (num != 0);
			bool flag = num == 0;
			if (flag)
			{
				this.lineCount = 0;
			}
		}

		private void SetHeightLimit(int heightLimit)
		{
			this.heightLimit = heightLimit;
		}

		private void SetLineCount(int lineCount)
		{
			this.lineCount = lineCount;
		}

		public sealed override bool Accepts(TextLine checkObj)
		{
			// Saved so the running height can be rolled back when the line limit rejects this
			// line, or recorded as the overflow height.
			int num = this.currentHeight;
			bool flag = this.isFull;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				int num2 = checkObj.GetLineSpacing();
				// double.MinValue and int.MinValue are compared as sentinel values; in these
				// cases, and for a missing format, a line reporting zero spacing reuses the
				// previous line's spacing.
				bool flag2 = checkObj.GetFormat() == null || (checkObj.GetFormat().getLineSpacingRelative() == -1.7976931348623157E+308 && checkObj.GetFormat().getLineSpacingAbsolute() != 0) || (checkObj.GetFormat().getLineSpacingAbsolute() == -2147483648 && checkObj.GetFormat().getLineSpacingRelative() != 0f);
				if (flag2)
				{
					bool flag3 = num2 == 0;
					if (flag3)
					{
						num2 = this.lineSpacing;
					}
				}
				bool flag4 = this.lineSpacing == 0;
				if (flag4)
				{
					this.lineSpacing = num2;
				}
				// Rebuilds a cleared running height from carried-over lines, e.g. 3 lines at
				// spacing 12 give 36.
				bool flag5 = this.currentHeight == 0 && this.lineCount > 0 && !this.firstLine;
				if (flag5)
				{
					this.currentHeight = this.lineSpacing * this.lineCount;
				}
				this.lineCount++;
				// The gap between this line's spacing and its own height is kept so getHeight can
				// drop it below the last line.
				this.lastLineGap = num2 - checkObj.getHeight();
				java.util.ArrayList arrayList = checkObj.GetElements();
				object obj = (arrayList.size() <= 0) ? null : arrayList.get(0);
				bool flag6 = obj is LineBreak;
				if (flag6)
				{
					// A break opening the line adds an extra line of spacing when it is the first
					// counted line, or a hard break after the first line.
					bool flag7 = this.lineCount <= 1 || (!((LineBreak)obj).IsSoftBreak() && !this.firstLine);
					if (flag7)
					{
						this.lineCount++;
						bool flag8 = this.lineSpacing == 0;
						if (flag8)
						{
							this.lineSpacing = num2;
						}
						this.currentHeight += this.lineSpacing;
					}
				}
				bool isFirstLine = this.firstLine;
				if (isFirstLine)
				{
					this.firstLine = false;
				}
				this.lineSpacing = num2;
				this.currentHeight += this.lineSpacing;
				// For glyph orientation 1 or 2, half the descent plus the leading is added for
				// each line.
				bool flag9 = this.glyphOrientation == 2 || this.glyphOrientation == 1;
				if (flag9)
				{
					this.currentHeight += checkObj.getDescent() / 2 + checkObj.getLeading();
				}
				bool flag10 = !this.canGrow && this.currentHeight > this.elementHeight;
				if (flag10)
				{
					// For a fixed-height element the running height is clamped either way; a line
					// overshooting by more than half its height is rejected unless it is the only
					// line. E.g. element 100, line height 12: reaching 108 (8 > 6) is rejected,
					// while 105 is accepted and marks the filter full.
					bool flag11 = this.lineCount > 1 && this.currentHeight - this.elementHeight > checkObj.getHeight() * 0.5;
					if (flag11)
					{
						this.currentHeight = this.elementHeight;
						result = false;
					}
					else
					{
						this.currentHeight = this.elementHeight;
						this.isFull = true;
						this.isEnabled = true;
						result = true;
					}
				}
				else
				{
					// maxLines 0 means no limit; past the limit the line is undone and rejected.
					bool flag12 = this.canGrow && this.maxLines > 0 && this.lineCount > this.maxLines;
					if (flag12)
					{
						this.currentHeight = num;
						this.lineCount--;
						result = false;
					}
					else
					{
						// Exceeding the height limit after the first line undoes the count,
						// records the previous height for getHeight and ends the layout by
						// throwing.
						bool flag13 = this.lineCount > 1 && this.heightLimit != 0 && this.currentHeight > this.heightLimit;
						if (flag13)
						{
							this.lineCount--;
							this.overflowHeight = num;
							throw new RtfParseException(checkObj);
						}
						result = true;
					}
				}
			}
			return result;
		}

		private int elementHeight;

		private bool canGrow;

		private int maxLines;

		private int heightLimit;

		private int overflowHeight;

		private bool firstLine;

		private int currentHeight;

		private int lineCount;

		private int lineSpacing;

		private int pendingHeight;

		private bool isFull;

		private int glyphOrientation;

		private int rotation;

		private int span;

		private int lastLineGap;
	}
}
