/*
 * Holds one run of text with its TextLayout, transform, indexes, flags and glyph orientation, and
 * measures it, outlines selections and maps points to character indexes. Each measuring method
 * branches the same way: orientation 1 or 2 gives every character the same extent, ascent plus
 * descent; orientation 3 sums the per-character layouts in glyphLayouts; any other value defers to
 * the TextLayout. Highlight shapes are built in run space and then mapped through the transform.
 */
namespace cytanor.viewer
{
	using global::java.awt;

	using global::java.awt.font;

	using global::java.awt.geom;

	using global::java.lang;

	using global::java.util;

	internal class TextRun : Object
	{
		// Class-initialisation trigger the converted callers issue; the static constructor does the work.
		internal static void InitializeStatics()
		{
		}

		private TextLayout layout;

		private ArrayList glyphLayouts;

		private AffineTransform transform;

		internal int StartIndex;

		internal int EndIndex;

		internal int Flags;

		internal int Spacing;

		internal string Text;

		private int orientation;

		/// <summary>
		/// A shared placeholder run with no layout, indexes and flags of -1, and null text.
		/// </summary>
		internal static TextRun Empty;

		static TextRun()
		{
			Empty = new TextRun((TextLayout) null, null, -1, -1, -1, null, 0, 0);
		}

		internal TextRun(TextLayout tl, AffineTransform at, int startIndex, int endIndex, int flags, string text, int spacing, int glyphOrientation)
		{
			layout = tl;
			StartIndex = startIndex;
			EndIndex = endIndex;
			transform = at;
			Flags = flags;
			Text = text;
			Spacing = spacing;
			orientation = glyphOrientation;
		}

		/// <summary>
		/// The first glyph layout also serves as the run's main layout, so the list must not be
		/// empty.
		/// </summary>
		internal TextRun(ArrayList al, AffineTransform at, int startIndex, int endIndex, int flags, string text, int spacing, int glyphOrientation)
		{
			glyphLayouts = al;
			layout = (TextLayout) glyphLayouts.get(0);
			StartIndex = startIndex;
			EndIndex = endIndex;
			transform = at;
			Flags = flags;
			Text = text;
			Spacing = spacing;
			orientation = glyphOrientation;
		}

		internal virtual TextLayout GetLayout()
		{
			return layout;
		}

		internal virtual float getAscent()
		{
			return layout.getAscent();
		}

		internal virtual AffineTransform getTransform()
		{
			return transform;
		}

		internal virtual float GetTextWidth()
		{
			return GetOffset(String.instancehelper_length(Text));
		}

		private float GetStackedExtent(int count)
		{
			return (layout.getAscent() + layout.getDescent()) * count;
		}

		/// <summary>
		/// Width of the first count characters: with ascent 10 and descent 3, orientation 1 and
		/// count 4 give 52; orientation 3 needs count no larger than the glyph list.
		/// </summary>
		private float GetOffset(int count)
		{
			if (orientation == 2 || orientation == 1)
			{
				return GetStackedExtent(count);
			}
			else if (orientation == 3)
			{
				float offset = 0.0f;
				int index = 0;
				while (true)
				{
					if (index >= count)
					{
						break;
					}
					offset = offset + ((TextLayout)glyphLayouts.get(index)).getAdvance();
					index++;
				}
				return offset;
			}
			else
			{
				return (float)layout.getLogicalHighlightShape(0, count).getBounds2D().getWidth();
			}
		}

		internal virtual Shape GetHighlightShape(int start, int end)
		{
			// An empty range in orientation 1 or 2 falls through to the TextLayout outline at the
			// bottom.
			if (start != end && (orientation == 2 || orientation == 1))
			{
				double height = getAscent() + getDescent() + layout.getLeading();
				return transform.createTransformedShape(new Rectangle2D.Double(GetStackedExtent(start), -height + getDescent() / 2.0f, GetStackedExtent(end - start), height));
			}
			else if (orientation == 3)
			{
				double height = getAscent() + getDescent() + layout.getLeading();
				// With start and end both 0 the rectangle has zero width.
				if (start > 0 && start == end)
				{
					// Moves the left edge back one character, so the outline for an empty range
					// covers the character before start.
					start--;
				}
				float from = GetOffset(start);
				float to = GetOffset(end);
				return transform.createTransformedShape(new Rectangle2D.Double(from, -height + getAscent() / 2f - layout.getLeading(), (double)(to - from), height));
			}
			else
			{
				Shape shape = layout.getLogicalHighlightShape(start, end);
				return transform.createTransformedShape(shape);
			}
		}

		/// <summary>
		/// Layout, transform, spacing and orientation take no part in equality.
		/// </summary>
		public override bool equals(object obj)
		{
			if (obj is TextRun)
			{
				TextRun other = (TextRun)obj;
				return StartIndex == other.StartIndex && EndIndex == other.EndIndex && Flags == other.Flags && String.instancehelper_equals(Text, other.Text);
			}
			return false;
		}

		internal virtual float getDescent()
		{
			return layout.getDescent();
		}

		internal virtual int getGlyphOrientation()
		{
			return orientation;
		}

		public virtual int GetIndexAtPoint(float x, float y)
		{
			if (orientation == 2 || orientation == 1)
			{
				// Divides x by the per-character extent and rounds to the nearest boundary,
				// clamped to 0 through the text length: with extent 13, x of 20 gives 1.54 plus
				// 0.5, so index 2; y is ignored.
				return Math.min(Math.max((int)(x / (getAscent() + getDescent()) + 0.5f), 0), String.instancehelper_length(Text));
			}
			else if (orientation == 3)
			{
				// Returns the first index whose glyph centre lies past x, or the text length if
				// none does.
				int index = 0;
				while (true)
				{
					if (index >= String.instancehelper_length(Text))
					{
						break;
					}
					float center = GetOffset(index) + ((TextLayout)glyphLayouts.get(index)).getAdvance() / 2f;
					if (center > x)
					{
						break;
					}
					index++;
				}
				return index;
			}
			else
			{
				return layout.hitTestChar(x, y).getInsertionIndex();
			}
		}
	}
}
