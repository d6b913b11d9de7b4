/*
 * Builds one laid-out line: elements are added while a running width is checked against a maximum,
 * and the line's ascent, descent and leading grow to the largest font or image seen. Callers
 * measure text with FindBreakIndex, which reports through LayoutOffset, BreakIndex and BreakWidth
 * how much fits, then add it with AppendText, which merges a string into the previous run when the
 * font matches. The first string with a strong directional character fixes the direction, which
 * decides whether new runs go at the end or the front. TrimElements and TrimLastElement strip
 * trailing whitespace afterwards, correcting width and trimmedCount.
 */
namespace cytanor.report.layout
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public sealed class TextLine : global::java.lang.Object
	{
		public int getHeight()
		{
			// Height is the sum of the metrics that UpdateMetrics and AddImage keep at their
			// maximum.
			return ascent + descent + leading;
		}

		public void SetOverflowed(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			overflowed = i != 0;
		}

		public global::cytanor.font.layout.FontLayout GetFontLayout()
		{
			return fontLayout;
		}

		public string getText()
		{
			var stringBuilder = new global::java.lang.StringBuilder();
			var iterator = elements.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var element = (LayoutElement)iterator.next();
				// Only elements whose GetOffset() is 1 are cast to TextRun; all others add nothing
				// to the result.
				if (element.GetOffset() == 1)
				{
					stringBuilder.append(((TextRun)(object)element).getText() + "\n");
				}
			}

			return stringBuilder.ToString();
		}

		public bool isEmpty()
		{
			return empty;
		}

		public void TrimElements()
		{
			var i = ((direction == 1 ? 1 : 0) != 0 ? 1 : 0);
			var i2 = elements.size() - 1;
			while (true)
			{
				if (i2 >= 0)
				{
					// For the forward walk the index stays valid after a removal: with size n and
					// i2 = n-1 the index is 0; after removing it, size is n-1 and i2 is n-2, so
					// the index is 0 again.
					var index = ((i == 0) ? i2 : elements.size() - 1 - i2);
					var entry = (LayoutElement)elements.get(index);
					if (entry.GetOffset() == 1)
					{
						var text = (TextRun)(object)entry;
						var text2 = text.getText();
						if (text2.Length > 1)
						{
							// A longer run shrinks in place and the line width drops by the lost
							// width; a run trimmed to nothing stays in the list and the walk goes
							// on.
							var text3 = this.TrimTrailingWhitespace(text2);
							if (text3.Length < text2.Length)
							{
								var oldWidth = text.getWidth();
								text.setText(text3);
								width = width - oldWidth + text.getWidth();
							}

							if (text3 != null && text3.Length > 0)
							{
								break;
							}
						}
						else if (text2.Length == 1)
						{
							var num = text2[0];
							// A one-character run ends the walk unless it is a breaking space (tab
							// excluded), in which case the whole element and its width are
							// removed.
							if (!this.IsBreakingWhitespace(num))
							{
								break;
							}

							elements.remove(index);
							trimmedCount++;
							width -= entry.getWidth();
						}
						else if (text2.Length == 0)
						{
							// Empty runs are removed without touching width or trimmedCount.
							elements.remove(index);
						}
					}
				}
				else
				{
					break;
				}

				i2--;
			}

			trimmed = true;
		}

		public TextLine(int i, ParagraphLayout format, global::cytanor.font.layout.FontLayout font, bool b)
		{
			// A true flag leaves the direction unresolved (-1) so the first AppendText decides it;
			// otherwise it is fixed at 0.
			var i2 = ((b ? 1 : 0) != 0 ? 1 : 0);
			empty = true;
			trimmed = false;
			endsWithSpace = false;
			lastWasBreak = false;
			elements = new global::java.util.ArrayList();
			indentMode = 0;
			noWrap = false;
			LayoutOffset = 0;
			BreakIndex = -1;
			BreakWidth = -1;
			trimmedCount = 0;
			overflowed = false;
			maxWidth = i;
			this.format = format;
			// Runs with empty still true, so the font's metrics are copied rather than compared.
			this.SetFontLayout(font);
			direction = ((i2 == 0) ? 0 : -1);
		}

		public void SetFontLayout(global::cytanor.font.layout.FontLayout m)
		{
			fontLayout = m;
			this.UpdateMetrics();
		}

		public bool TryAddElement(LayoutElement e)
		{
			var width = e.getWidth();
			// Rejects an element that does not fit and leaves the line unchanged. Unlike AddWidth,
			// this does not clear empty.
			if (this.GetRemainingWidth() - width < 0)
			{
				return false;
			}

			// Clearing lastTextRun keeps the next AppendText from merging across this element.
			lastTextRun = null;
			this.width += e.getWidth();
			return elements.add(e);
		}

		public ImageElement AddImage(global::java.awt.Image image, int x, int y)
		{
			lastTextRun = null;
			var imageContent = new ImageElement(image, x, y);
			elements.add(imageContent);
			if (this.isEmpty())
			{
				// An image's ascent is y multiplied by 15, the same factor FindBreakIndex divides
				// by for java.awt sizes; images add no width.
				ascent = y * 15;
			}
			else
			{
				ascent = global::System.Math.Max(ascent, y * 15);
			}

			empty = false;
			return imageContent;
		}

		public int FindBreakIndex(string str, global::cytanor.font.layout.FontLayout font)
		{
			BreakIndex = -1;
			var length = str.Length;
			var textWidth = 0;
			var lineFull = 1;
			var remainingWidth = this.GetRemainingWidth();
			var fontDescriptor = font.GetMetrics().GetTarget();
			var nextCharIndex = 0;
			while (true)
			{
				if (lineFull != 0 && nextCharIndex < length)
				{
					var ch = str[nextCharIndex];
					// One character in the IsComplexScript ranges makes the whole string be
					// measured as a unit rather than character by character.
					if (this.IsComplexScript(ch))
					{
						var width = fontDescriptor.stringWidth(str);
						var fit = remainingWidth >= width;
						if (fit)
						{
							LayoutOffset += length;
							BreakIndex = length;
							BreakWidth = 0;
						}
						else if (remainingWidth > 0)
						{
							var attributeMap = new global::java.util.HashMap();
							attributeMap.put((object)global::java.awt.font.TextAttribute.SIZE, (object)new global::java.lang.Float((float)(fontDescriptor.GetSize() / 15.0f)));
							attributeMap.put((object)global::java.awt.font.TextAttribute.FAMILY, (object)fontDescriptor.getName());
							var attributedString = new global::java.text.AttributedString(str, attributeMap);
							var charsInLine = 0;
							if (fontDescriptor is FontModeWrapper)
							{
								var i3 = 0;
								// Greedy count of characters whose summed widths stay within the
								// remaining width.
								while (true)
								{
									if (charsInLine >= str.Length)
									{
										break;
									}

									var n = fontDescriptor.GetCharWidth(str[charsInLine]);
									if (i3 + n > remainingWidth)
									{
										break;
									}

									i3 += n;
									charsInLine++;
								}

								BreakWidth = fontDescriptor.stringWidth(str.Substring(0, charsInLine));
							}
							else
							{
								var layoutMeasurer = new global::java.awt.font.LineBreakMeasurer(attributedString.getIterator(), new global::java.awt.font.FontRenderContext(null, false, true));
								// LineBreakMeasurer works in java.awt units, so the width is
								// divided by 15 and the advance multiplied back, rounded by adding
								// 0.5 before truncating.
								var num = (float)(remainingWidth / 15.0f);
								var textLayout = layoutMeasurer.nextLayout(num);
								if (textLayout.getAdvance() > num)
								{
									charsInLine = 0;
									BreakWidth = 0;
								}
								else
								{
									charsInLine = textLayout.getCharacterCount();
									BreakWidth = (int)(((float)(textLayout.getAdvance() + 0.5f) * 15));
								}
							}

							BreakIndex = charsInLine;
							// The clamp to 1 only feeds LayoutOffset, and only for a one-character
							// string; BreakIndex keeps the unclamped count.
							if (charsInLine == length || charsInLine == 0)
							{
								charsInLine = 1;
							}

							if (length == 1)
							{
								LayoutOffset += charsInLine;
							}
						}
						else
						{
							BreakIndex = 0;
						}

						return fit ? width : -1;
					}

					// BreakWidth is taken before this character is added, so it holds the width of
					// the characters before it.
					BreakWidth = textWidth;
					textWidth += fontDescriptor.GetCharWidth(ch);
					BreakIndex++;
					lineFull = (((lineFull != 0) && (remainingWidth >= textWidth)) ? 1 : 0);
					// A first character that overflows a line with no elements gets its own width
					// in BreakWidth.
					if (BreakIndex == 0 && lineFull == 0 && elements.size() == 0)
					{
						BreakWidth = textWidth;
					}

					if (length == 1 && lineFull == 0)
					{
						// A single character that does not fit is still consumed when the line is
						// empty or the character is a breaking space, and its width is returned.
						if (empty)
						{
							LayoutOffset += BreakIndex + 1;
							return textWidth;
						}

						if (this.IsBreakingWhitespace(ch))
						{
							LayoutOffset += BreakIndex + 1;
							return textWidth;
						}
					}

					nextCharIndex++;
					continue;
				}

				break;
			}

			// An empty str reaches here with BreakIndex -1, so it ends as 0 and the result is 0.
			if (lineFull != 0)
			{
				BreakIndex++;
				LayoutOffset += BreakIndex;
				BreakWidth = 0;
			}

			return (lineFull != 0) ? textWidth : -1;
		}

		public void SetEndsWithSpace(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			endsWithSpace = i != 0;
		}

		public void SetLastWasBreak(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			lastWasBreak = i != 0;
		}

		public bool AddWidthElement(LayoutElement e)
		{
			this.AddWidth(e.getWidth());
			return elements.add(e);
		}

		public int GetFitLength(string str)
		{
			return this.FindBreakIndex(str, fontLayout);
		}

		internal void ReplaceText(string str)
		{
			// width is zeroed and the old value handed to the new run, so CreateTextRun restores
			// the same total; existing elements stay in the list.
			var num = width;
			width = 0;
			this.AppendText(str, num);
			LayoutOffset = 0;
		}

		public void SetIndentMode(int i)
		{
			indentMode = i;
			// Mode 4 switches no-wrap on; every other mode switches it off.
			this.SetNoWrap(i == 4);
		}

		internal void AddWidth(int i)
		{
			width += i;
			// The line counts as non-empty only once its total width is positive.
			if (width > 0)
			{
				empty = false;
			}
		}

		public int getWidth()
		{
			return width;
		}

		internal void AppendText(string str, int i)
		{
			if (empty)
			{
				// Whitespace-only text leaves the line marked empty.
				var text = str.Trim();
				if (text.Length > 0)
				{
					empty = false;
				}
			}

			// An empty string stands in '0', which is not whitespace, so endsWithSpace becomes
			// false.
			var b = (str.Length <= 0) ? '0' : str[str.Length - 1];
			endsWithSpace = this.IsBreakingWhitespace(b);
			// For the first element in indent modes 3 and 4, the font's italic overhang is moved
			// from the usable width into the right indent.
			if (elements.size() == 0 && (indentMode == 3 || indentMode == 4))
			{
				var ay = fontLayout.GetMetrics().GetItalicOverhang();
				extraRightIndent += ay;
				maxWidth = maxWidth - ay;
			}

			// The width is added to the line here, before the run is either merged or inserted.
			var text2 = this.CreateTextRun(str, i);
			if (direction == -1)
			{
				if (fontLayout != null && fontLayout.GetMetrics().GetTarget() is FontModeWrapper)
				{
					direction = 0;
				}
				else
				{
					// GetDirection can return -1 again for text with no strong character, so
					// resolution is retried on the next call.
					direction = GetDirection(str);
				}
			}

			if (elements.size() == 0)
			{
				elements.add(text2);
			}
			else
			{
				if (lastTextRun != null)
				{
					var num = ((lastTextRun.getText().Trim().Length != 0) ? 1 : 0) << 0;
					// Merging needs the same font; under no-wrap it also needs the previous run to
					// be blank.
					if (text2.GetFont().Equals(lastTextRun.GetFont()) && (!this.IsNoWrap() || num == 0))
					{
						lastTextRun.Append(text2);
						return;
					}
				}

				if (direction == 1)
				{
					if (text2.GetOffset() == 1 && TextLine.GetDirection(str) != 1)
					{
						text2.TrimLeadingSpace();
					}

					// Right-to-left runs are inserted at the front, behind the first element when
					// its GetOffset() is 2.
					var index = ((((LayoutElement)(object)elements.get(0)).GetOffset() == 2) ? 1 : 0) << 0;
					elements.add(index, text2);
				}
				else
				{
					elements.add(text2);
				}
			}

			lastTextRun = text2;
		}

		public LineBreak AddSpacer()
		{
			var lineBreak = new LineBreak(format);
			elements.add(lineBreak);
			lastTextRun = null;
			return lineBreak;
		}

		[global::IKVM.Attributes.SignatureAttribute("()Ljava/util/ArrayList<Lcom/solrivik/report/layout/e;>;")]
		public global::java.util.ArrayList GetElements()
		{
			return elements;
		}

		public bool IsTrimmed()
		{
			return trimmed;
		}

		public int GetTrimmedCount()
		{
			return trimmedCount;
		}

		public bool IsEndsWithSpace()
		{
			return endsWithSpace;
		}

		public bool IsLastWasBreak()
		{
			return lastWasBreak;
		}

		internal bool IsNoWrap()
		{
			return noWrap;
		}

		internal void TrimLastElement()
		{
			if (elements.size() > 0)
			{
				// Only a trailing TextRun is trimmed; width changes by the difference between the
				// run's new and old widths.
				var element = (LayoutElement)(object)elements.get(elements.size() - 1);
				if (element is TextRun)
				{
					var textRun = (TextRun)(object)element;
					var num = textRun.getWidth();
					textRun.setText(this.TrimTrailingWhitespace(textRun.getText()));
					var newWidth = textRun.getWidth();
					width += newWidth - num;
				}
			}
		}

		internal void SetNoWrap(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			noWrap = i != 0;
		}

		private static int GetDirection([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string str)
		{
			// Returns the direction of the first strong character: 0 for Java LEFT_TO_RIGHT (0) or
			// LEFT_TO_RIGHT_OVERRIDE (15), 1 for RIGHT_TO_LEFT (1), RIGHT_TO_LEFT_ARABIC (2) or
			// RIGHT_TO_LEFT_OVERRIDE (17), and -1 if none is found.
			var i = 0;
			var length = str.Length;
			while (true)
			{
				if (i >= length)
				{
					break;
				}

				switch (global::java.lang.Character.getDirectionality(str[i]))
				{
					case 0:
					case 15:
						return 0;
					case 1:
					case 2:
					case 17:
						return 1;
				}

				i++;
			}

			return -1;
		}

		private string TrimTrailingWhitespace(string str)
		{
			// Counts trailing characters under Character.isWhitespace, tab included, and adds that
			// count to trimmedCount as a side effect; the same string is returned when nothing is
			// trimmed.
			var i = str.Length - 1;
			var num = 0;
			while (true)
			{
				if (i >= 0 && global::java.lang.Character.isWhitespace(str[i]))
				{
					i--;
					num++;
					continue;
				}

				break;
			}

			trimmedCount += num;
			return (num != 0) ? str.Substring(0, i + 1) : str;
		}

		private bool IsComplexScript(char ch)
		{
			var i = ch;
			var b = (i >= 1424 && i < 3712) || (i >= 8234 && i < 8239) || (i >= 55296 && i <= 57343);
			return b;
		}

		private TextRun CreateTextRun(string str, int i)
		{
			var text = new TextRun(str, fontLayout);
			width += i;
			text.setWidth(i);
			return text;
		}

		private bool IsBreakingWhitespace(char ch)
		{
			var i = ch;
			// Tab (9) is not treated as a breaking space, although TrimTrailingWhitespace still
			// removes it.
			return i != 9 && global::java.lang.Character.isWhitespace(i);
		}

		private void UpdateMetrics()
		{
			if (fontLayout == null)
			{
				return;
			}

			var o = fontLayout.GetMetrics();
			// The first font sets the metrics; later fonts can only raise each metric on its own,
			// e.g. ascent 10 and a font ascent of 12 give 12.
			if (empty)
			{
				ascent = o.getAscent();
				descent = o.getDescent();
				leading = o.getLeading();
			}
			else
			{
				var b = o.getAscent();
				if (b > ascent)
				{
					ascent = b;
				}

				var descent2 = o.getDescent();
				if (descent2 > descent)
				{
					descent = descent2;
				}

				var b2 = o.getLeading();
				if (b2 > leading)
				{
					leading = b2;
				}
			}
		}

		public int GetRemainingWidth()
		{
			return maxWidth - width;
		}

		public int GetIndentMode()
		{
			return indentMode;
		}

		public int GetMaxWidth()
		{
			return maxWidth;
		}

		public int getAscent()
		{
			return ascent;
		}

		public int getDescent()
		{
			return descent;
		}

		public int getLeading()
		{
			return leading;
		}

		public sealed override string toString()
		{
			var stringBuilder = new global::java.lang.StringBuilder();
			var iterator = elements.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}

				var element = (LayoutElement)iterator.next();
				stringBuilder.append(element.toString() + "\n");
			}

			return stringBuilder.ToString();
		}

		public bool IsKeepWithNext()
		{
			return keepWithNext;
		}

		public void SetKeepWithNext(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			keepWithNext = i != 0;
		}

		public bool IsHidden()
		{
			return hidden;
		}

		public void SetHidden(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			hidden = i != 0;
		}

		public bool IsBreakBefore()
		{
			return breakBefore;
		}

		public void SetBreakBefore(bool b)
		{
			var i = ((b ? 1 : 0) != 0 ? 1 : 0);
			breakBefore = i != 0;
		}

		public bool IsOverflowed()
		{
			return overflowed;
		}

		public int getLeftIndent()
		{
			if (format == null)
			{
				return 0;
			}

			return format.getLeftIndent();
		}

		public int getRightIndent()
		{
			if (format == null)
			{
				return 0;
			}

			// Includes the italic overhang that AppendText took from maxWidth.
			return format.getRightIndent() + extraRightIndent;
		}

		public int GetLineSpacing()
		{
			var height = this.getHeight();
			if (format != null)
			{
				var lineSpacingAbsolute = format.getLineSpacingAbsolute();
				// int.MinValue marks no absolute spacing, so the relative factor applies: height
				// 20 and factor 1.5 give 30, truncated to int.
				if (lineSpacingAbsolute != int.MinValue)
				{
					return lineSpacingAbsolute;
				}

				var num = (double)format.getLineSpacingRelative();
				return (int)(height * num);
			}

			return height;
		}

		public int getFirstLineIndent()
		{
			if (format == null)
			{
				return 0;
			}

			return format.getFirstLineIndent();
		}

		public ParagraphLayout GetFormat()
		{
			return format;
		}

		private int maxWidth;

		private int width;

		private bool empty;

		private bool trimmed;

		private bool endsWithSpace;

		private bool lastWasBreak;

		[global::IKVM.Attributes.SignatureAttribute("Ljava/util/ArrayList<Lcom/solrivik/report/layout/e;>;")]
		private global::java.util.ArrayList elements;

		private global::cytanor.font.layout.FontLayout fontLayout;

		private int ascent;

		private int descent;

		private int leading;

		private bool keepWithNext;

		private bool breakBefore;

		private bool hidden;

		/// <summary>
		/// The run that the next AppendText may merge into; set to null by anything that adds
		/// another kind of element.
		/// </summary>
		private TextRun lastTextRun;

		private ParagraphLayout format;

		private int extraRightIndent;

		private int indentMode;

		private bool noWrap;

		/// <summary>
		/// -1 while unresolved, 1 for right-to-left insertion at the front, 0 otherwise.
		/// </summary>
		private int direction;

		/// <summary>
		/// Characters consumed by FindBreakIndex; ReplaceText resets it to 0.
		/// </summary>
		internal int LayoutOffset;

		internal int BreakIndex;

		internal int BreakWidth;

		private int trimmedCount;

		private bool overflowed;
	}
}
