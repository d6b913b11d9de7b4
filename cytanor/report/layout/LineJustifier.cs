/*
 * Justifies a no-wrap line by widening its elements in place so their widths add up to the line's
 * maximum width. Accepts totals the element widths, then gives each element that sits right before
 * a TextRun starting with a space an equal share of the spare width, passing rounding leftovers
 * forward as a fractional carry. It never rejects a line, since every path returns true.
 */
namespace cytanor.report.layout
{
    using global::IKVM.Runtime;
    using global::java.lang;
    using global::java.util;

    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class LineJustifier : ChunkFilter
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(10)]
        public LineJustifier()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(71)]
        private bool StartsWithSpace(string str)
        {
            return str != null && String.instancehelper_length(str) > 0 && String.instancehelper_charAt(str, 0) == 32;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
    {
      159,
      138,
      98,
      119,
      104,
      99,
      99,
      99,
      233,
      70,
      102,
      118,
      106,
      121,
      231,
      70,
      109,
      112,
      105,
      141,
      105,
      106,
      106,
      112,
      229,
      55,
      236,
      77,
      110,
      104,
      109,
      112,
      114,
      109,
      106,
      115,
      126,
      127,
      18,
      248,
      56,
      236,
      77
    })]
        public override bool Accepts(TextLine line)
        {
            // Only lines flagged no-wrap whose IsLastWasBreak is false are adjusted; every other
            // line passes through unchanged.
            if (line.IsNoWrap() && !line.IsLastWasBreak())
            {
                ArrayList elements = line.GetElements();
                int leadingWidth = 0;
                int lastWidth = 0;
                int spaceCount = 0;
                int count = elements.size();
                LayoutElement lastElement;
                // A trailing TextRun that is empty or all whitespace is left out of count, so its
                // width is neither totalled nor widened.
                if (count > 0)
                {
                    lastElement = (LayoutElement)elements.get(elements.size() - 1);
                    if (lastElement is TextRun && String.instancehelper_length(String.instancehelper_trim(((TextRun)lastElement).getText())) == 0)
                        --count;
                }
                int index = 0;
                LayoutElement element;
                // Sums the widths of the counted elements, split into all-but-last and last, and
                // counts the TextRuns whose text starts with a space, including the one at index
                // 0.
                while (true)
                {
                    if (index < count)
                    {
                        element = (LayoutElement)elements.get(index);
                        if (index < count - 1)
                        {
                            leadingWidth += element.getWidth();
                        }
                        else
                        {
                            lastWidth = element.getWidth();
                        }
                        if (element is TextRun && this.StartsWithSpace(((TextRun)element).getText()))
                            ++spaceCount;
                        ++index;
                    }
                    else
                        break;
                }
                // Spare width to hand out; if the elements are wider than the maximum it is
                // negative, so the shares added below are negative too.
                float freeSpace = line.GetMaxWidth() - leadingWidth - lastWidth;
                float carry = 0f;
                // Starts at 1 because each gap's share goes to the element before the
                // space-starting run, and the last counted element is never resized. The body only
                // runs when some run at index 1 or later starts with a space, so spaceCount is at
                // least 1 there.
                for (int index1 = 1; index1 < count; ++index1)
                {
                    LayoutElement current = (LayoutElement)elements.get(index1);
                    LayoutElement previous = (LayoutElement)elements.get(index1 - 1);
                    if (current is TextRun && this.StartsWithSpace(((TextRun)current).getText()))
                    {
                        float previousCarry = carry;
                        int freeWidth = ByteCodeHelper.f2i(freeSpace);
                        int divisor = spaceCount;
                        int remainder;
                        if (spaceCount == -1)
                            remainder = 0;
	                            else remainder = freeWidth%divisor;
                        // The integer remainder of the spare width over spaceCount is spread as a
                        // fraction per gap and added to carry. Example: spare 31 over 2 gaps gives
                        // remainder 1 and carry 0.5; the first element gains f2i(15.5) = 15, then
                        // carry reaches 1.0 and the second gains 15 plus 1, so all 31 units are
                        // placed.
                        carry = (float)(previousCarry + (float)(remainder / (float)spaceCount));
                        previous.setWidth(ByteCodeHelper.f2i((float)(previous.getWidth() + (float)(freeSpace / spaceCount))) + (carry >= 1f ? ByteCodeHelper.f2i(carry) : 0));
                        // Keeps only the fractional part of the carry for the next gap.
                        if (carry >= 0f)
                            carry -= ByteCodeHelper.f2i(carry);
                    }
                }
            }
            return true;
        }
    }
}
