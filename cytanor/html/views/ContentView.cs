/*
 * Represents one run of document text as a leaf view. It reads its characters from the document or
 * from a replacement char array, and it measures and draws them through a ContentPainter.
 * setParent gathers the ancestor box painters, decoration colors and letter spacing.
 * setPropertiesFromAttributes resolves the font, the symbol mode and the text color.
 * performPreLayout copies the painter's metrics into the box size. createFragment clones the view
 * for a sub-range and picks a fallback font where the current one lacks glyphs. paint then draws
 * the box painters, highlights, text in selected and unselected colors, and decorations. Box
 * layout and insets are switched off, so size comes only from the painter metrics.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.font;
using java.lang;
using java.lang.reflect;
using java.text;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;
using javax.swing.undo;
using cytanor.html;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using Position = javax.swing.text.Position;

namespace cytanor.html.views
{
	/// <summary>
	/// Inline text leaf of the box view tree; it never acts as a block, has zero insets and ignores
	/// outside sizing calls.
	/// </summary>
	[Implements(new string[] { "java.lang.Cloneable" })]
	public class ContentView : BoxView, Cloneable.__Interface
	{
		// Empty body; calling it only forces the static constructor to run, which in turn
		// initializes BoxView.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 162, 235, 14, 232, 76, 104,
			232, 71, 168, 232, 92, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContentView(Element elem, ViewPainter painter)
			: base(elem, painter)
		{
			// Text is read from the document until createFragment or setIsNativeLTR installs
			// replacement characters.
			useSymbolTransform = false;
			symbolContent = null;
			symbolContentString = null;
			breakable = false;
			cjkType = 0;
			// Each view owns its own ContentPainter bound to itself; clone replaces it with a copy
			// so fragments never share one.
			this.painter = new ContentPainter(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 98, 234, 24, 232, 76, 104,
			232, 71, 168, 232, 82, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ContentView(Element elem)
			: base(elem)
		{
			useSymbolTransform = false;
			symbolContent = null;
			symbolContentString = null;
			breakable = false;
			cjkType = 0;
			painter = new ContentPainter(this);
		}

		[LineNumberTable(856)]
		public virtual ContentPainter getContentPainter()
		{
			return painter;
		}

		[LineNumberTable(new byte[]
		{
			158, 200, 129, 67, 104
		})]
		public virtual void setBreakable(bool isBreakable)
		{
			breakable = isBreakable;
		}

		// Takes a ready-made ContentPainter instead of creating one.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 112, 130, 235, 3, 232, 76, 104,
			232, 71, 168, 232, 103, 104, 106
		})]
		public ContentView(Element elem, ViewPainter painter, ContentPainter contentPainter)
			: base(elem, painter)
		{
			useSymbolTransform = false;
			symbolContent = null;
			symbolContentString = null;
			breakable = false;
			cjkType = 0;
			this.painter = contentPainter;
			// Rebinds the supplied painter to this view, so a painter built for another view is
			// taken over here.
			contentPainter.setView(this);
		}

		[LineNumberTable(new byte[]
		{
			158, 206, 98, 141, 104, 104, 109, 105,
			151, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.CloneNotSupportedException" })]
		public override object clone()
		{
			// Replacement characters are dropped so the clone reads the document for its own
			// offsets until createFragment decides again.
			ContentView contentView = (ContentView)base.clone();
			contentView.symbolContent = null;
			contentView.symbolContentString = null;
			// Keeps the same parent as this view.
			contentView.changeOnlyParent(getParent());
			if (getPainter() != null)
			{
				// The view painter is cloned so that a fragment and its source do not share one.
				contentView.setPainter((ViewPainter)getPainter().clone());
			}
			// The content painter is copied and bound to the new view, so measurements and char
			// offsets are kept per fragment.
			contentView.painter = painter.copy(contentView);
			return contentView;
		}

		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		[LineNumberTable(new byte[]
		{
			158, 241, 66, 105, 104, 104, 104, 142,
			105, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getText()
		{
			// With no replacement characters the text is read from the document for this view's
			// range, e.g. offsets 10..15 give getText(10, 5).
			if (symbolContent == null)
			{
				Document document = getDocument();
				int startOffset = getStartOffset();
				int endOffset = getEndOffset();
				return document.getText(startOffset, endOffset - startOffset);
			}
			if (symbolContentString == null)
			{
				// The string form of symbolContent is built once and cached; any code that
				// replaces symbolContent must also clear this cache, as clone and setIsNativeLTR
				// do.
				symbolContentString = java.lang.String.newhelper(symbolContent);
			}
			return symbolContentString;
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 98, 137, 130, 232, 71, 105,
			147, 114, 100, 159, 6, 108, 114, 100,
			143, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setPropertiesFromAttributes(bool inline)
		{
			// Does nothing while detached, because style resolution and the font lookup go through
			// the parent chain.
			if (getParent() == null)
			{
				return;
			}
			// The inline argument is ignored and true is always passed up.
			base.setPropertiesFromAttributes(true);
			// The font is resolved only when unset; setParent clears it on detach, so a reattached
			// view resolves it again.
			if (font == null)
			{
				font = getRenderContext().getFont(this);
			}
			object attributeValue = StyleResolver.getAttributeValue(getElement(), AttributeFinder.FONT_FAMILY);
			if (attributeValue != null)
			{
				FontFamily fontFamily = (FontFamily)attributeValue;
				// Symbol mode is on only for a symbolic font family and when the render context
				// allows font fallback; when no family attribute is found the previous value
				// stays.
				this.useSymbolTransform = (fontFamily.isSymbolic() && getRenderContext().isFontFallbackAllowed());
			}
			// The painter is synced after the font and symbol flag are settled, since it measures
			// with them.
			getContentPainter().sync();
			ColorValue colorValue = (ColorValue)AttributeFinder.COLOR.getAttributeValue(this);
			if (colorValue != null)
			{
				textColor = colorValue.getValue();
				return;
			}
			// Falls back to black when no color attribute resolves.
			textColor = Color.BLACK;
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 98, 106, 130, 108, 114, 109,
			109, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void performPreLayout()
		{
			// Only runs when the status equals 2; otherwise the previous size and baseline are
			// kept.
			if (getStatus() != 2)
			{
				return;
			}
			getContentPainter().sync();
			// The baseline is the painter's ascent; paint adds it to the allocation's top to place
			// text and decorations.
			baseline = getContentPainter().getAscent();
			float span = getContentPainter().getSpan();
			int height = getContentPainter().getHeight();
			// Calls the base implementation directly, because this class's own setSizeContent
			// override is empty and would drop the size.
			base.setSizeContent(span, height);
		}

		[LineNumberTable(867)]
		public virtual int getCJKType()
		{
			return cjkType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(572)]
		public virtual int getTextLength()
		{
			return getEndOffset() - getStartOffset();
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 98, 147, 137, 137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float getPreferredSpan(int axis)
		{
			// Axis 0 gives the content width, axis 2 gives the stored baseline, and every other
			// axis gives the content height.
			switch (axis)
			{
			case 0:
				return getContentWidth();
			case 2:
				return baseline;
			default:
				return getContentHeight();
			}
		}

		// Painter type handed to the innermost box painter in paint; drawTextDecorations draws
		// only when this is 2 or 0.
		[LineNumberTable(619)]
		protected internal virtual int getTopPainterType()
		{
			return 2;
		}

		[LineNumberTable(new byte[]
		{
			158, 252, 66, 125, 148, 157, 105, 104,
			104, 103, 117, 153, 105, 105, 105, 109,
			117, 155, 105, 105, 109, 117, 189
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void drawTextDecorations(Graphics g, int yOffset, float startX, float lineWidth, Color @override)
		{
			// Returns early when no decoration color was collected in setParent, so a null color
			// here means that decoration is absent.
			if (overLineColor == null && underLineColor == null && throughLineColor == null)
			{
				return;
			}
			if (getTopPainterType() != 2 && getTopPainterType() != 0)
			{
				return;
			}
			// Metrics are taken from a single space in this view's font, so decoration positions
			// do not depend on the actual text.
			LineMetrics lineMetrics = font.getLineMetrics(" ", getRenderContext().getFontRenderContext());
			if (overLineColor != null)
			{
				// yOffset is the baseline, as callers pass the top plus the baseline; the overline
				// sits one ascent above it, e.g. baseline 100 and ascent 12 put it at y 88.
				float ascent = lineMetrics.getAscent();
				float underlineThickness = lineMetrics.getUnderlineThickness();
				float yPos = yOffset - ascent;
				// A non-null override replaces all three colors; paint uses it to draw decorations
				// in the selected-text color.
				g.setColor((@override != null) ? @override : overLineColor);
				BoxPainter.drawBorderLine((Graphics2D)g, (float)startX, yPos, (float)lineWidth, 0f, 7, (float)underlineThickness);
			}
			if (throughLineColor != null)
			{
				float strikethroughThickness = lineMetrics.getStrikethroughThickness();
				// The strikethrough and underline offsets are relative to the baseline, so they
				// are added to yOffset.
				float yPos2 = (float)(yOffset + lineMetrics.getStrikethroughOffset());
				g.setColor((@override != null) ? @override : throughLineColor);
				BoxPainter.drawBorderLine((Graphics2D)g, (float)startX, yPos2, (float)lineWidth, 0f, 7, (float)strikethroughThickness);
			}
			if (underLineColor != null)
			{
				float underlineThickness2 = lineMetrics.getUnderlineThickness();
				float yPos3 = (float)(yOffset + lineMetrics.getUnderlineOffset());
				g.setColor((@override != null) ? @override : underLineColor);
				BoxPainter.drawBorderLine((Graphics2D)g, (float)startX, yPos3, (float)lineWidth, 0f, 7, (float)underlineThickness2);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 173, 130, 255, 7, 69, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isNativePre()
		{
			// Returns false for white-space values 0, 3, 4 and 5 and true for all others;
			// isBreakable refuses to break when this is true.
			switch (getWhiteSpace())
			{
			default:
				return true;
			case 0:
			case 3:
			case 4:
			case 5:
				return false;
			}
		}

		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		[LineNumberTable(new byte[]
		{
			158, 237, 162, 105, 104, 104, 104, 103,
			108, 131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Segment getSegment()
		{
			// Same source choice as getText, but fills a Segment; in the replacement case the
			// Segment wraps symbolContent over its full length.
			if (symbolContent == null)
			{
				Document document = getDocument();
				int startOffset = getStartOffset();
				int endOffset = getEndOffset();
				Segment segment = new Segment();
				document.getText(startOffset, endOffset - startOffset, segment);
				return segment;
			}
			// setIsNativeLTR scans this segment from its begin index to find mirrored characters.
			return new Segment(symbolContent, 0, symbolContent.Length);
		}

		[LineNumberTable(886)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override IBoxPainter createBoxPainter()
		{
			return BoxPainter.createBoxPainter(this, getElement());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 109, 66, 114, 130, 104, 132, 104,
			104, 104, 104, 104, 110, 162, 104, 115,
			152, 168, 104, 152, 136, 99, 142, 111,
			137, 100, 135, 169, 115, 116, 115, 113,
			106, 103, 153, 103, 153, 103, 185, 104,
			102, 115, 116, 115, 113, 106, 103, 153,
			103, 153, 103, 185, 109, 114, 174, 115,
			101, 122, 105, 136, 127, 8, 180
		})]
		public override void setParent(View parent)
		{
			// Reattaching to the same parent is a no-op, so the derived state below is not rebuilt
			// twice.
			if (getParent() != null && getParent() == parent)
			{
				return;
			}
			base.setParent(parent);
			if (parent == null)
			{
				// On detach all style-derived state is dropped and the painter is reset;
				// setPropertiesFromAttributes then resolves the font again after the next attach.
				font = null;
				painters = null;
				overLineColor = null;
				underLineColor = null;
				throughLineColor = null;
				painter.reset();
				return;
			}
			Element elem = getElement();
			// Unless the document reads styles of virtual tags, a CONTENT element contributes no
			// styles and the walk starts at its parent element.
			if (!((CssDocument)getDocument()).readStylesOfVirtualTags() && getElement().getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.CONTENT)
			{
				elem = elem.getParentElement();
			}
			Element parentElement = parent.getElement();
			// An IMPLIED parent element is skipped so that styles come from the real element above
			// it.
			if (parentElement.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.IMPLIED)
			{
				parentElement = parentElement.getParentElement();
			}
			ArrayList arrayList = null;
			// Walks from this element up to, but not including, the parent view's element; a null
			// element ends the walk when the parent element is not an ancestor.
			for (; elem != parentElement; elem = elem.getParentElement())
			{
				if (elem == null)
				{
					break;
				}
				IBoxPainter boxPainter = BoxPainter.createBoxPainter((BoxView)parent, this, elem);
				// Only relevant box painters are kept; they are collected innermost first, and
				// paint iterates them in reverse.
				if (boxPainter.isRelevant())
				{
					if (arrayList == null)
					{
						arrayList = new ArrayList();
					}
					arrayList.add(boxPainter);
				}
				TextDecoration attributeValue = (TextDecoration)StyleResolver.getAttributeValue(elem, AttributeFinder.TEXT_DECORATION);
				// Elements with no decoration or with decoration NONE add no colors.
				if (attributeValue == null || attributeValue.getDecoration() == TextDecoration.NONE)
				{
					continue;
				}
				ColorValue colorValue = (ColorValue)StyleResolver.getAttributeValue(elem, AttributeFinder.COLOR);
				// An element with a decoration but no resolvable color yields a null color, which
				// leaves that decoration unset so an outer element can still supply it.
				Color color = (colorValue == null) ? null : colorValue.getValue();
				int decoration = attributeValue.getDecoration();
				// Bit 4 maps to the strikethrough, bit 1 to the underline and bit 2 to the
				// overline.
				if ((decoration & 4) != 0)
				{
					// An existing color is kept, so the innermost element that sets a color wins;
					// e.g. a red underlined element inside a blue underlined one gives a red
					// underline.
					throughLineColor = ((throughLineColor != null) ? throughLineColor : color);
				}
				if ((decoration & 1) != 0)
				{
					underLineColor = ((underLineColor != null) ? underLineColor : color);
				}
				if ((decoration & 2) != 0)
				{
					overLineColor = ((overLineColor != null) ? overLineColor : color);
				}
			}
			// The loop stops before the parent element, so its own decoration is merged here with
			// the same first-found-wins rule.
			TextDecoration attributeValue2 = (TextDecoration)StyleResolver.getAttributeValue(parentElement, AttributeFinder.TEXT_DECORATION);
			if (attributeValue2 != null && attributeValue2.getDecoration() != TextDecoration.NONE)
			{
				ColorValue colorValue2 = (ColorValue)StyleResolver.getAttributeValue(parentElement, AttributeFinder.COLOR);
				Color color2 = (colorValue2 == null) ? null : colorValue2.getValue();
				int decoration2 = attributeValue2.getDecoration();
				if ((decoration2 & 4) != 0)
				{
					throughLineColor = ((throughLineColor != null) ? throughLineColor : color2);
				}
				if ((decoration2 & 1) != 0)
				{
					underLineColor = ((underLineColor != null) ? underLineColor : color2);
				}
				if ((decoration2 & 2) != 0)
				{
					overLineColor = ((overLineColor != null) ? overLineColor : color2);
				}
			}
			if (arrayList != null && arrayList.size() > 0)
			{
				// The list is copied into an array for the paint loop.
				painters = new BoxPainter[arrayList.size()];
				arrayList.toArray(painters);
			}
			// Letter spacing is read from the parent element, computed against a base of 0 and
			// truncated to a short.
			LengthUnit lengthUnit = (LengthUnit)StyleResolver.getAttributeValue(parentElement, AttributeFinder.LETTER_SPACING);
			if (lengthUnit != null)
			{
				this.letterSpacing = (short)ByteCodeHelper.f2i(lengthUnit.calculateValue(0f, this));
				if (this.letterSpacing != 0)
				{
					HashMap hashMap = new HashMap();
					// TRACKING is measured in ems, so the spacing is divided by the font size,
					// e.g. 2 over a 16pt font gives 0.125.
					hashMap.put(TextAttribute.TRACKING, Float.valueOf((float)this.letterSpacing / font.getSize2D()));
					this.font = font.deriveFont(hashMap);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 46, 66, 100, 138, 159, 0, 171
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float getMinimumSpan(int axis)
		{
			// For axis 0, a view whose type is CJK_TYPE_CHARACTER may shrink to the offset at
			// index 1 of its char offsets, or to 0 when it has no text; other text keeps its full
			// preferred width.
			if (axis == 0)
			{
				if (getCJKType() == 2)
				{
					return (getTextLength() <= 0) ? 0 : getContentPainter().getCharOffsets()[1];
				}
				return getPreferredSpan(axis);
			}
			// Every other axis uses the base minimum.
			return base.getMinimumSpan(axis);
		}

		// Block properties do not apply to an inline text leaf.
		[LineNumberTable(258)]
		protected internal override void setBlockProperties()
		{
		}

		// Empty on purpose; outside sizing calls are ignored, and only performPreLayout sets the
		// size through the base class.
		[LineNumberTable(267)]
		public override void setSize(float newWidth, float newHeight)
		{
		}

		[LineNumberTable(276)]
		public override void setSizeContent(float newWidth, float newHeight)
		{
		}

		// True when the font family is symbolic and fallback is allowed, as set in
		// setPropertiesFromAttributes.
		[LineNumberTable(283)]
		public virtual bool isUseSymbolTransform()
		{
			return useSymbolTransform;
		}

		[LineNumberTable(new byte[]
		{
			159, 69, 66, 109, 105, 110, 243, 69,
			104, 159, 12, 137, 114, 125, 255, 1,
			93, 104, 255, 19, 34, 163, 122, 101,
			105, 104, 255, 34, 86, 104, 254, 41,
			132, 105, 114, 125, 255, 34, 81, 104,
			254, 46, 196, 127, 0, 101, 171, 255,
			31, 72, 104, 103, 255, 4, 57, 99,
			105, 184, 104, 103, 29, 106, 103, 119,
			99, 99, 105, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override View createFragment(int start, int end)
		{
			try
			{
				// The fragment is a clone narrowed to the new range, with its replacement
				// characters cleared.
				ContentView contentView = (ContentView)clone();
				contentView.setStartAndEndOffset(start, end);
				// When the render context asks for it, the fragment's font is looked up again for
				// its own range.
				if (getRenderContext().isRefreshFontRequiredOnSplit())
				{
					contentView.font = getRenderContext().getFont(contentView);
				}
				try
				{
					string text = contentView.getText();
					// Font selection runs only in symbol mode, or when the font cannot show some
					// character (canDisplayUpTo returns the first such index, or -1 when all can
					// be shown) and fallback is allowed.
					if (text != null && (contentView.useSymbolTransform || (contentView.font.canDisplayUpTo(text) >= 0 && getRenderContext().isFontFallbackAllowed())))
					{
						if (contentView.useSymbolTransform)
						{
							// In symbol mode the translated characters are tried first; if the
							// current font shows them all, the fragment is returned as is.
							contentView.symbolContent = FontFamily.translateSymbolic(text.ToCharArray());
							if (contentView.font.canDisplayUpTo(contentView.symbolContent, 0, contentView.symbolContent.Length) < 0)
							{
								return contentView;
							}
						}
						// Next a font is looked up for the raw text using this view's style and
						// font size; if found, it is used and the translation is dropped.
						Font fontFor = FontUtils.getFontFor(text, font.getStyle(), getFontSize());
						if (fontFor != null)
						{
							contentView.font = fontFor;
							contentView.symbolContent = null;
							return contentView;
						}
						if (!contentView.useSymbolTransform)
						{
							// Without symbol mode the translation is tried only after no font for
							// the raw text was found.
							contentView.symbolContent = FontFamily.translateSymbolic(text.ToCharArray());
							if (contentView.font.canDisplayUpTo(contentView.symbolContent, 0, contentView.symbolContent.Length) < 0)
							{
								return contentView;
							}
						}
						// Last step: a font is looked up for the translated characters; if none
						// exists, the translation is dropped and the fragment shows the raw text
						// in its current font.
						fontFor = FontUtils.getFontFor(contentView.symbolContent, font.getStyle(), getFontSize());
						if (fontFor != null)
						{
							contentView.font = fontFor;
						}
						else
						{
							contentView.symbolContent = null;
						}
					}
				}
				catch (BadLocationException ex)
				{
					if (Logger.doesLog(1))
					{
						Logger.error(ex);
					}
				}
				finally
				{
					// This finally block also runs on the early returns above, so every fragment
					// gets fresh properties and painter metrics whichever branch chose its font.
					contentView.setPropertiesFromAttributes(true);
					contentView.performPreLayout();
				}
				return contentView;
			}
			catch (CloneNotSupportedException ex3)
			{
				if (Logger.doesLog(1))
				{
					Logger.error(ex3);
				}
				// When cloning fails the view returns itself unsplit.
				return this;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "javax.swing.text.BadLocationException" })]
		[LineNumberTable(400)]
		public override Shape modelToView(int pos, Shape allocation, Position.Bias bias)
		{
			// Hit testing and geometry come from the painter's char offsets; bias is passed before
			// allocation here.
			return getContentPainter().modelToView(pos, bias, allocation);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(408)]
		public override int viewToModel(float x, float y, Shape allocation, Position.Bias[] biasReturn)
		{
			return getContentPainter().viewToModel(x, y, allocation, biasReturn);
		}

		[LineNumberTable(new byte[]
		{
			159, 38, 98, 105, 130, 104, 119, 130,
			107, 194, 121, 146, 106, 116, 123, 118,
			116, 251, 57, 234, 76, 109, 105, 105,
			100, 100, 105, 110, 110, 135, 100, 164,
			100, 108, 105, 106, 112, 134, 137, 105,
			111, 104, 109, 132, 127, 13, 118, 105,
			174, 105, 113, 146, 104, 136, 100, 100,
			164, 127, 8, 120, 101, 209, 134, 127,
			14, 101, 177, 135, 113, 127, 18, 101,
			209, 105, 137, 141, 255, 4, 70, 152,
			143, 109, 105, 120, 110, 159, 3, 139,
			177, 145, 109, 120, 117, 159, 3, 158,
			159, 2, 101, 169, 102, 126, 159, 4,
			255, 21, 69, 3, 99, 141
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(Graphics g, Shape allocation)
		{
			// Stops early when the view is hidden, when the clip misses its allocation, or when a
			// painter cancels it.
			if (getVisibility() != VisibilityValue.VISIBLE)
			{
				return;
			}
			// The allocation must be a Rectangle; it is modified in place below and restored after
			// each box painter.
			Rectangle rectangle = (Rectangle)allocation;
			if (g.getClip() != null && !g.getClip().intersects(rectangle))
			{
				return;
			}
			if (isCanceledByPainter(g, allocation))
			{
				return;
			}
			try
			{
				if (painters != null && painters.Length > 0)
				{
					// Walks from the last painter to index 0, so outer ancestors paint first and
					// the innermost paints last.
					for (int num = painters.Length - 1; num >= 0; num--)
					{
						BoxPainter boxPainter = painters[num];
						// The rectangle is grown by the painter's top and bottom border padding
						// before painting and shrunk back after, leaving it unchanged for the
						// text.
						rectangle.@y -= boxPainter.getTopBorderPadding();
						rectangle.height += boxPainter.getTopBorderPadding() + boxPainter.getBottomBorderPadding();
						// Only the innermost painter gets this view's top painter type; all outer
						// ones get type 2.
						boxPainter.paint(g, rectangle, (num != 0) ? 2 : getTopPainterType(), this);
						rectangle.@y += boxPainter.getTopBorderPadding();
						rectangle.height -= boxPainter.getTopBorderPadding() + boxPainter.getBottomBorderPadding();
					}
				}
				JEditorPane textContainer = getRenderContext().getTextContainer();
				int startOffset = getStartOffset();
				int endOffset = getEndOffset();
				int num2 = -1;
				int num3 = -1;
				// Markers ignore the selection; an empty selection is turned into -1..-1 so that
				// no range test matches.
				if (!isMarker())
				{
					num2 = getRenderContext().getSelectionStart();
					num3 = getRenderContext().getSelectionEnd();
					if (num2 == num3)
					{
						num2 = (num3 = -1);
					}
				}
				Color color = null;
				if (textContainer != null && !isMarker())
				{
					Highlighter highlighter = textContainer.getHighlighter();
					LayeredHighlighter layeredHighlighter = highlighter as LayeredHighlighter;
					if (layeredHighlighter != null)
					{
						// Layered highlights are painted under the text for this view's range.
						layeredHighlighter.paintLayeredHighlights(g, startOffset, endOffset, allocation, textContainer, this);
					}
					color = textContainer.getSelectedTextColor();
				}
				string text = getText();
				// The baseline from getPreferredSpan, as an int, serves as the y offset for text
				// and decorations.
				int num4 = ByteCodeHelper.f2i(getPreferredSpan(2));
				if (text != null)
				{
					g.setFont(font);
					Shape shape = null;
					// The split painting runs only when the selection overlaps this view and a
					// selected-text color exists.
					if (num2 < endOffset && num3 >= startOffset && color != null)
					{
						// A selected color equal to the text color needs no split, so the whole
						// text is drawn by the plain path below.
						if (getRenderContext().paintSelection() && color.getRGB() != textColor.getRGB())
						{
							shape = g.getClip();
							float[] charOffsets = getContentPainter().getCharOffsets();
							int textLength = getTextLength();
							// Selection ends are clamped to char indices within the view, e.g. a
							// view at 10..20 with a selection at 14..30 gives 4 and 10 (the text
							// length).
							int num5 = (startOffset >= num2) ? 0 : (num2 - startOffset);
							int num6 = (endOffset <= num3) ? textLength : (num3 - startOffset);
							float val = charOffsets[num5];
							float val2 = charOffsets[num6];
							Rectangle rectangle2 = null;
							Rectangle rectangle3 = null;
							Rectangle rectangle4 = null;
							// rectangle3 covers the selected characters; rectangle2 is the
							// unselected part before it and rectangle4 the part after it, each cut
							// to the previous clip.
							rectangle3 = new Rectangle(rectangle.@x + java.lang.Math.round(java.lang.Math.min(val, val2)), rectangle.@y, java.lang.Math.round(java.lang.Math.abs(val2 - val)), rectangle.height);
							if (shape != null)
							{
								rectangle3 = rectangle3.intersection(shape.getBounds());
							}
							if (num5 > 0)
							{
								rectangle2 = new Rectangle(rectangle.@x, rectangle.@y, java.lang.Math.round(java.lang.Math.min(val2, val)), rectangle.height);
								if (shape != null)
								{
									rectangle2 = rectangle2.intersection(shape.getBounds());
								}
							}
							if (num6 < textLength)
							{
								int val3 = java.lang.Math.round(java.lang.Math.max(val, val2));
								rectangle4 = new Rectangle(rectangle.@x + val3, rectangle.@y, ByteCodeHelper.f2i(charOffsets[textLength] - val3), rectangle.height);
								if (shape != null)
								{
									rectangle4 = rectangle4.intersection(shape.getBounds());
								}
							}
							g.setColor(color);
							// The text is drawn once in the selected color, clipped to the
							// selected span.
							g.setClip(rectangle3);
							// For a partial selection the decorations under the selected span are
							// drawn in the selected color.
							if (num2 > startOffset || num3 < endOffset)
							{
								drawTextDecorations(g, num4 + rectangle.@y, (float)rectangle3.x, rectangle3.width, color);
							}
							getContentPainter().paint(g, rectangle, 0, text.Length, num4);
							// With unselected parts on both sides, the prefix is drawn here in the
							// text color and the clip is left on the suffix for the plain pass
							// below.
							if (rectangle2 != null && rectangle4 != null)
							{
								g.setColor(textColor);
								g.setClip(rectangle2);
								getContentPainter().paint(g, allocation, 0, text.Length, num4);
								if (getRenderContext().paintSelection())
								{
									drawTextDecorations(g, rectangle.@y + num4, (float)rectangle2.x, rectangle2.width, null);
								}
								g.setClip(rectangle4);
							}
							else
							{
								// With one unselected side the clip is left on it; when the whole
								// view is selected both are null and the clip is removed.
								g.setClip((rectangle2 == null) ? rectangle4 : rectangle2);
							}
						}
					}
					// The plain pass paints in the text color: the whole view when no split
					// happened, otherwise only the unselected part left in the clip.
					if (shape == null || num2 > startOffset || num3 < endOffset)
					{
						g.setColor(textColor);
						getContentPainter().paint(g, allocation, 0, text.Length, num4);
						Rectangle rectangle5 = (shape == null) ? allocation.getBounds() : g.getClipBounds();
						drawTextDecorations(g, rectangle.@y + num4, (float)rectangle5.x, rectangle5.width, null);
					}
					// A fully selected view gets its decorations in the selected color.
					if (num2 <= startOffset && num3 >= endOffset && color != null && getRenderContext().paintSelection())
					{
						drawTextDecorations(g, rectangle.@y + num4, (float)rectangle.@x, rectangle.width, color);
					}
					if (shape != null)
					{
						// Restores the clip saved before the split painting.
						g.setClip(shape);
					}
				}
				else if (num2 <= startOffset && num3 >= endOffset && color != null && getRenderContext().paintSelection())
				{
					drawTextDecorations(g, rectangle.@y + num4, (float)rectangle.@x, rectangle.width, color);
				}
				else
				{
					drawTextDecorations(g, rectangle.@y + num4, (float)rectangle.@x, rectangle.width, null);
				}
			}
			catch (BadLocationException pe)
			{
				BadLocationException ex = pe;
				ex.printStackTrace(java.lang.System.err);
			}
		}

		[LineNumberTable(664)]
		public override int getLeftInset()
		{
			return 0;
		}

		[LineNumberTable(673)]
		public override bool isBlock()
		{
			return false;
		}

		[LineNumberTable(681)]
		public override int getRightInset()
		{
			return 0;
		}

		[LineNumberTable(689)]
		public override int getTopInset()
		{
			return 0;
		}

		[LineNumberTable(697)]
		public override int getBottomInset()
		{
			return 0;
		}

		[LineNumberTable(705)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Insets getMargins()
		{
			// Margins come from the box even though all insets are zero.
			return getBox().getMargins();
		}

		[LineNumberTable(713)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string paramString()
		{
			// Debug label with the trimmed element text and the offset range.
			return new StringBuilder().append("Content(").append(java.lang.String.instancehelper_trim((getElement() == null) ? "No Element" : java.lang.Object.instancehelper_toString(getElement()))).append(") ").append(getStartOffset())
				.append(",")
				.append(getEndOffset())
				.toString();
		}

		// Returns null, so no layout is done here and no changed area is reported; size comes only
		// from performPreLayout.
		[LineNumberTable(721)]
		public override Rectangle performLayout(bool hard)
		{
			return null;
		}

		[LineNumberTable(730)]
		public override void performLayoutWidth()
		{
		}

		[LineNumberTable(738)]
		public override void performLayoutVAlign(int baseline)
		{
		}

		[LineNumberTable(new byte[]
		{
			158, 212, 98, 106, 105, 139, 104, 106,
			104, 104, 105, 113, 191, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void insertUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			// Beyond the base update this only logs when the inserted range touches this view.
			base.insertUpdate(e, a, f);
			if (Logger.doesLog(4))
			{
				Logger.debug("ContentView:insertUpdate");
			}
			int offset = ViewUtils.getOffset(e);
			// End of the inserted range; the debug message fires when either end falls inside
			// [start, end).
			int num = offset + ViewUtils.getLength(e);
			int startOffset = getStartOffset();
			int endOffset = getEndOffset();
			if (Logger.doesLog(4) && ((offset >= startOffset && offset < endOffset) || (num > startOffset && num < endOffset)))
			{
				Logger.debug(new StringBuilder().append("Change in View ").append(this).toString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(786)]
		public override bool isBreakable()
		{
			// A forced break always allows breaking; otherwise the breakable flag must be set and
			// the white-space must not be one for which isNativePre is true.
			return isBreak() || (breakable && !isNativePre());
		}

		[LineNumberTable(802)]
		public virtual Font getFont()
		{
			return font;
		}

		[LineNumberTable(new byte[]
		{
			158, 196, 129, 67, 104, 103, 204, 104,
			99, 113, 112, 99, 227, 61, 231, 70,
			103, 121, 100, 115, 63, 0, 201, 220,
			3, 99, 168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setIsNativeLTR(bool isLTR)
		{
			// Left-to-right text needs no change; for right-to-left text the painter is reversed
			// and mirrored characters are handled.
			base.setIsNativeLTR(isLTR);
			if (isLTR)
			{
				return;
			}
			getContentPainter().setReversed();
			try
			{
				Segment segment = getSegment();
				int num2 = 0;
				for (int i = segment.getBeginIndex(); i < segment.getEndIndex(); i++)
				{
					// Only the presence of a mirrored character matters here, so the scan stops at
					// the first one.
					if (Character.isMirrored(segment.array[i]))
					{
						num2 = 1;
						break;
					}
				}
				if (num2 != 0)
				{
					// When any mirrored character exists, the whole text is copied into
					// symbolContent with each character passed through getMirroredCharacter, so
					// getText and getSegment return the mirrored form.
					symbolContent = new char[segment.getEndIndex() - segment.getBeginIndex()];
					if (num2 != 0)
					{
						for (int j = segment.getBeginIndex(); j < segment.getEndIndex(); j++)
						{
							symbolContent[j - segment.getBeginIndex()] = ViewUtils.getMirroredCharacter(segment.array[j]);
						}
					}
					// Clears the cached string so that getText rebuilds it from the new
					// characters.
					symbolContentString = null;
				}
			}
			catch (BadLocationException ex)
			{
				BadLocationException ex2 = ex;
				Logger.error(ex2);
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 187, 98, 127, 65, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			try
			{
				return new StringBuilder().append("Content(").append(getStartOffset()).append(":")
					.append(getEndOffset())
					.append("): ")
					.append(getText())
					.toString();
			}
			catch (BadLocationException)
			{
				// When the text cannot be read, only the offsets are shown.
				return new StringBuilder().append("Content: ").append(getStartOffset()).append(":").append(getEndOffset()).toString();
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 179, 130, 104
		})]
		public virtual void setCJKType(int cjkType)
		{
			// Any int is accepted; getMinimumSpan only checks for CJK_TYPE_CHARACTER.
			this.cjkType = cjkType;
		}

		[LineNumberTable(894)]
		public virtual short getLetterSpacing()
		{
			return letterSpacing;
		}

		[HideFromJava]
		static ContentView()
		{
			BoxView.ensureInitialized();
		}

		// Set in setPropertiesFromAttributes, replaced by a fallback in createFragment or by the
		// tracking variant in setParent, and cleared on detach.
		private Font font;

		// Relevant ancestor box painters, innermost first, or null when none.
		private BoxPainter[] painters;

		private bool useSymbolTransform;

		// Decoration colors gathered in setParent; null means that decoration is not drawn.
		private Color underLineColor;

		private Color overLineColor;

		private Color throughLineColor;

		// Spacing from the parent element, already folded into the font as tracking when non-zero.
		private short letterSpacing;

		// Replacement characters, from symbol translation or RTL mirroring, used instead of the
		// document text; null means the document is read.
		private char[] symbolContent;

		// Cache of symbolContent as a string, filled by getText.
		private string symbolContentString;

		private Color textColor;

		private bool breakable;

		private int cjkType;

		public const int CJK_TYPE_NONE = 0;

		public const int CJK_TYPE_PUNCTUATION = 1;

		public const int CJK_TYPE_CHARACTER = 2;

		private ContentPainter painter;

		// Painter ascent stored by performPreLayout.
		private int baseline;

		// Lets the view be passed where a Cloneable is expected.
		[HideFromJava]
		public static implicit operator Cloneable(ContentView cv)
		{
			return Cloneable.Cast(cv);
		}
	}
}
