/*
 * Keeps track of the floats and positioned boxes of one root block so that normal line layout can
 * flow around them and they can be painted and hit-tested in stacking order. addView sends each
 * box one of two ways. A floating box is placed at once by floatView and findLocation, or it waits
 * in recentFloats until notifyNewLine when the current line has no room for it. A positioned box
 * goes into a negative or positive z-index map or into the auto (neutral) list, and
 * notifyBlockFinished later lays it out and places it. Line layout asks findLineSpace and
 * findClearSpace where text can go beside the placed floats. paint, viewToModel, modelToView and
 * getViewForPosition walk the groups in the order given by a mode, using PositionIterator.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using javax.swing.text;
using List = java.util.List;
using Serializable = System.SerializableAttribute;
using Position = javax.swing.text.Position;

namespace cytanor.html.views.layouts
{
  /// <summary>
  /// One instance serves one root block; root supplies the containing width and height that
  /// placePositioned measures left, right, top and bottom against.
  /// </summary>
  public class StackManager : Object
  {
    /// <summary>
    /// Clear codes read by findLineSpace and findClearSpace: 1 or 3 forces the line below any left
    /// float touching it, and 2 or 3 below any right float.
    /// </summary>
    public const byte CLEAR_NONE = 0;
    public const byte CLEAR_LEFT = 1;
    public const byte CLEAR_RIGHT = 2;
    public const byte CLEAR_BOTH = 3;
    /// <summary>
    /// Sentinel meaning no float limits the space below. getAvailableVSpace returns it and
    /// findLineSpace compares against it by equality, so every producer and consumer must use this
    /// exact value.
    /// </summary>
    private const int NO_MORE_FLOATS_BELOW = 2146483647;
    /// <summary>
    /// Marker for an auto z-index. addToStack tests it by reference, not by value, so only this
    /// instance sends a box to the neutral list.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static Integer AUTO_POSITION;
    /// <summary>
    /// Zero insets that paintView uses for relatively positioned, non-floating boxes, so their
    /// margins are not added to the paint origin.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static Insets IGNORE_MARGIN;
    /// <summary>
    /// Shared iterator with no elements, handed out by PositionIterable when there is nothing to
    /// walk.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    [Signature("Ljava/util/Iterator<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    private static Iterator EMPTY_ITERATOR;
    /// <summary>
    /// Mode values for paint, getSpan(int) and PositionIterator. 4 walks negative stacks, floats,
    /// neutral and positive in that order. 5 does the same without the negative stacks.
    /// </summary>
    public const int MODE_NEGATIVE = 0;
    public const int MODE_FLOATING = 1;
    public const int MODE_NEUTRAL = 2;
    public const int MODE_POSITIVE = 3;
    private const int MODE_ALL = 4;
    public const int MODE_ALL_NON_NEGATIVE = 5;
    /// <summary>
    /// Containing block for positioned boxes: its content width bounds left/right and its content
    /// or outer height bounds top/bottom.
    /// </summary>
    private BlockView root;
    /// <summary>
    /// Floats already placed, in placement order. getMinY depends on this order when it scans from
    /// the end for the latest float on the same side.
    /// </summary>
    [Signature("Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    private List floated;
    /// <summary>
    /// TreeMap keyed by z-index, so values() yields the lists from the most negative level upward.
    /// Created on the first negative z-index.
    /// </summary>
    [Signature("Ljava/util/SortedMap<Ljava/lang/Integer;Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;>;")]
    private SortedMap positionedNegative;
    /// <summary>
    /// Boxes with an auto z-index, kept in the order they were added.
    /// </summary>
    [Signature("Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    private List positionedNeutral;
    /// <summary>
    /// Like positionedNegative but for z-index zero and above.
    /// </summary>
    [Signature("Ljava/util/SortedMap<Ljava/lang/Integer;Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;>;")]
    private SortedMap positionedPositive;
    /// <summary>
    /// Floats waiting for the current line to end. Null means none are pending; notifyNewLine
    /// places them and sets this back to null.
    /// </summary>
    [Signature("Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    private List recentFloats;
    /// <summary>
    /// Each span is the union of the area covered by one group. getSpan unions all four, and clear
    /// and recalculateSpan reset them.
    /// </summary>
    private Rectangle spanNegative = new Rectangle();
    private Rectangle spanPositive = new Rectangle();
    private Rectangle spanNeutral = new Rectangle();
    private Rectangle spanFloated = new Rectangle();
    /// <summary>
    /// Set by every addView. Cleared by clear, and by clearMyFloats once every group is empty.
    /// PositionIterable yields nothing for modes other than 1 while it is false.
    /// </summary>
    private bool hasObjects = false;

    [LineNumberTable(new byte[] {158, 148, 130, 105, 140, 105, 140, 105, 140, 105, 140, 104, 104, 112, 112, 112, 114})]
    public virtual void clear()
    {
      if (this.floated != null)
        this.floated.clear();
      if (this.positionedNegative != null)
        this.positionedNegative.clear();
      if (this.positionedNeutral != null)
        this.positionedNeutral.clear();
      if (this.positionedPositive != null)
        this.positionedPositive.clear();
      this.hasObjects = false;
      this.recentFloats = null;
      this.spanFloated.setBounds(0, 0, 0, 0);
      this.spanNegative.setBounds(0, 0, 0, 0);
      this.spanNeutral.setBounds(0, 0, 0, 0);
      this.spanPositive.setBounds(0, 0, 0, 0);
    }

    [LineNumberTable(new byte[] {159, 78, 162, 105, 131, 105, 127, 2, 106, 115, 131, 131, 106, 105, 105, 107, 139, 99})]
    public virtual Point getPositionInfo(BoxView child)
    {
      if (!this.hasViews())
        return null;
      if (this.floated != null)
      {
        Iterator iterator = this.floated.iterator();
        while (iterator.hasNext())
        {
          StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
          if (positionInfo.view == child)
            return new Point(positionInfo.x, positionInfo.y);
        }
      }
      // This walk also visits the floats again; any float match would already have returned above.
      StackManager.PositionIterator positionIterator = new StackManager.PositionIterator(this, 4, true);
      while (positionIterator.hasNext())
      {
        StackManager.PositionInfo next = positionIterator.next();
        if (next.view == child)
          return next.getLocation();
      }
      return null;
    }

    [LineNumberTable(new byte[] {159, 58, 98, 104, 136, 109, 119, 110, 125, 108, 131, 150, 108, 127, 8, 108, (byte) 200, 105, 127, 6, 108, 131, 105, 127, 8, 108, (byte) 195})]
    public virtual void paint(Graphics g, Shape allocation, int mode)
    {
      // The allocation must be a Rectangle, or the cast throws.
      Rectangle parentRef = (Rectangle) allocation;
      // The clip may be null; paintView then skips its span widening.
      Rectangle clipBounds = g.getClipBounds();
      if (this.floated != null && mode == 1)
      {
        // Iterates over a copy so that painting which changes floated cannot disturb the loop's
        // iterator.
        ArrayList floatedCopy = new ArrayList((Collection) this.floated);
        Iterator iterator = floatedCopy.iterator();
        while (iterator.hasNext())
        {
          StackManager.PositionInfo f = (StackManager.PositionInfo) iterator.next();
          this.paintView(parentRef, clipBounds, f, g);
        }
      }
      switch (mode)
      {
        case 0:
          if (this.positionedNegative == null)
            break;
          // Forward order puts lower z-index levels first, so higher levels paint over them.
          Iterator negatives = new StackManager.PositionIterable(this, mode, true).iterator();
          while (negatives.hasNext())
          {
            StackManager.PositionInfo f = (StackManager.PositionInfo) negatives.next();
            this.paintView(parentRef, clipBounds, f, g);
          }
          break;
        case 3:
          if (this.positionedNeutral != null)
          {
            Iterator neutrals = this.positionedNeutral.iterator();
            while (neutrals.hasNext())
            {
              StackManager.PositionInfo f = (StackManager.PositionInfo) neutrals.next();
              this.paintView(parentRef, clipBounds, f, g);
            }
          }
          if (this.positionedPositive != null)
          {
            Iterator positives = new StackManager.PositionIterable(this, mode, true).iterator();
            while (positives.hasNext())
            {
              StackManager.PositionInfo f = (StackManager.PositionInfo) positives.next();
              this.paintView(parentRef, clipBounds, f, g);
            }
            break;
          }
          break;
      }
    }

    /// <summary>
    /// Only stores the root; every collection is created lazily on first use.
    /// </summary>
    [LineNumberTable(new byte[] {159, 80, 98, (byte) 233, 53, 108, 108, 108, (byte) 140, (byte) 232, 71, 104})]
    public StackManager(BlockView root) => this.root = root;

    [LineNumberTable((ushort) 1065)]
    public virtual bool hasViews() => this.hasObjects;

    [LineNumberTable(new byte[] {158, 119, 161, 67, 122, 127, 7, 114, 116, 131, 151, 147, 122, 127, 11, 116, 118, 131})]
    public virtual void notifyBlockFinished(bool hard)
    {
      if (this.positionedNegative != null && this.positionedNegative.size() > 0)
      {
        Iterator iterator = this.positionedNegative.entrySet().iterator();
        while (iterator.hasNext())
        {
          Map.Entry entry = (Map.Entry) iterator.next();
          int zindex = ((Integer) entry.getKey()).intValue();
          this.processPositioned(hard, (List) entry.getValue(), zindex);
        }
      }
      if (this.positionedNeutral != null && this.positionedNeutral.size() > 0)
        this.processPositioned(true, this.positionedNeutral, int.MinValue);
      if (this.positionedPositive == null || this.positionedPositive.size() <= 0)
        return;
      Iterator positives = this.positionedPositive.entrySet().iterator();
      while (positives.hasNext())
      {
        Map.Entry entry = (Map.Entry) positives.next();
        int zindex = ((Integer) entry.getKey()).intValue();
        this.processPositioned(hard, (List) entry.getValue(), zindex);
      }
    }

    [LineNumberTable(new byte[] {158, 122, 98, 109, 109, 109, 109})]
    public virtual Rectangle getSpan()
    {
      // getBounds returns a new Rectangle, so unioning into r1 leaves spanFloated unchanged and
      // the caller gets its own copy.
      Rectangle r1 = this.spanFloated.getBounds();
      Layout.union(r1, this.spanNegative);
      Layout.union(r1, this.spanNeutral);
      Layout.union(r1, this.spanPositive);
      return r1;
    }

    [LineNumberTable(new byte[] {158, 152, 98, 99, 105, 119, 127, 2, 112, 102, 132, 131})]
    public virtual int getBottomPosition(BlockView parent)
    {
      int bottom = 0;
      Point leftUpperCorner = parent.getLeftUpperCorner(parent);
      if (this.floated != null && this.floated.size() > 0)
      {
        Iterator iterator = this.floated.iterator();
        while (iterator.hasNext())
        {
          StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
          int floatBottom = positionInfo.y + positionInfo.height;
          if (floatBottom > bottom)
            bottom = floatBottom;
        }
      }
      return bottom - leftUpperCorner.y;
    }

    [LineNumberTable(new byte[] {158, (byte) 167, (byte) 162, (byte) 155, 110, 131, 146, 105, 119, 136, 105, (byte) 140, 109, 127, 1, (byte) 159, 1, 104, 105, 107, (byte) 185, 112, (byte) 144, 127, 1, 124, 112, 105, (byte) 140, 110, (byte) 195, (byte) 138, 111, (byte) 167, (byte) 159, 5, 110})]
    public virtual bool floatView(float topY, StackManager.PositionInfo f, int currentLineLength)
    {
      // Once any float is pending, later floats queue behind it so they are placed in document
      // order.
      if (currentLineLength >= 0 && this.recentFloats != null && this.recentFloats.size() > 0)
      {
        this.recentFloats.add(f);
        return false;
      }
      BlockView parent = (BlockView) f.view.getParent();
      Point leftUpperCorner = parent.getLeftUpperCorner(parent);
      // Moves the corner down by topY; the float is truncated toward zero on conversion to int.
      leftUpperCorner.y = ByteCodeHelper.f2i((float) (leftUpperCorner.y + topY));
      int contentWidth = parent.getContentWidth();
      if (this.floated == null)
        this.floated = new ArrayList();
      Insets margins = f.view.getMargins();
      // Width and height include margins, so placement and the float span cover the margin box.
      f.width = f.view.getOuterWidth() + margins.left + margins.right;
      f.height = f.view.getOuterHeight() + margins.top + margins.bottom;
      if (currentLineLength >= 0)
      {
        int leftX = leftUpperCorner.x;
        int rightX = leftUpperCorner.x + contentWidth;
        f.y = this.getMinY(leftUpperCorner.y, f.typeLeft);
        StackManager.PositionInfo leftFloat = this.getMostOuterFloat(f.y, true);
        StackManager.PositionInfo rightFloat = this.getMostOuterFloat(f.y, false);
        // Free band at the candidate row lies between the outer left float's right edge and the
        // outer right float's left edge, clipped to the parent's content box.
        leftX = Math.max(leftFloat == null ? 0 : leftFloat.x + leftFloat.width, leftX);
        rightX = Math.min(rightFloat == null ? int.MaxValue : rightFloat.x, rightX);
        // Example: content width 500 from x 0, left float ending at 100, no right float, line
        // already 250 long. Room is 500 - 100 - 250 = 150, so a 160-wide float waits for the next
        // line while a 150-wide one is placed now.
        if (f.width > rightX - leftX - currentLineLength)
        {
          if (this.recentFloats == null)
            this.recentFloats = new ArrayList();
          this.recentFloats.add(f);
          return false;
        }
      }
      // findLocation recomputes y and the neighbouring floats itself; the values above only served
      // the fit test.
      this.findLocation(f, leftUpperCorner, contentWidth);
      if (f.view.getPosition() == cytanor.html.parser.converter.Position.RELATIVE)
        Layout.offsetRelative(f);
      // The float span grows by the margin box as placed, including any relative offset.
      Layout.union(this.spanFloated, f.x, f.y, f.width, f.height);
      this.floated.add(f);
      return true;
    }

    [LineNumberTable(new byte[] {158, (byte) 101, 66, (byte) 140, 106, 105, (byte) 140, (byte) 138, 105, (byte) 140, (byte) 136, 110, 105, 103, (byte) 143, 99, 105, (byte) 140, (byte) 136, 126})]
    private void addToStack(Integer level, StackManager.PositionInfo view)
    {
      List positioned;
      if (level != StackManager.AUTO_POSITION)
      {
        SortedMap sortedMap;
        if (level.intValue() >= 0)
        {
          if (this.positionedPositive == null)
            this.positionedPositive = new TreeMap();
          sortedMap = this.positionedPositive;
        }
        else
        {
          if (this.positionedNegative == null)
            this.positionedNegative = new TreeMap();
          sortedMap = this.positionedNegative;
        }
        positioned = (List) sortedMap.get(level);
        if (positioned == null)
        {
          positioned = new ArrayList();
          sortedMap.put(level, positioned);
        }
      }
      else
      {
        if (this.positionedNeutral == null)
          this.positionedNeutral = new ArrayList();
        positioned = this.positionedNeutral;
      }
      positioned.add(view);
    }

    [LineNumberTable(new byte[] {159, 47, 98, 127, 10, 109, 159, 21, 108, 108, 115, 115, 99, 127, 1, 104, 109, 141, 109, 145})]
    private void paintView(Rectangle parentRef, Rectangle clip, StackManager.PositionInfo f, Graphics g)
    {
      Insets insets = f.pos_relative && !f.view.isFloating() ? StackManager.IGNORE_MARGIN : f.view.getMargins();
      Rectangle span = f.view.getSpan();
      Rectangle bounds = new Rectangle(parentRef.x + f.x + insets.left, parentRef.y + f.y + insets.top, f.view.getOuterWidth(), f.view.getOuterHeight());
      bounds.width = Math.max(1, bounds.width);
      bounds.height = Math.max(1, bounds.height);
      Rectangle paintArea = bounds;
      // With a clip, a view whose span is larger than its box gets a paint area widened to the
      // span size at the same origin.
      if (clip != null && (span.width > bounds.width || span.height > bounds.height))
      {
        paintArea = new Rectangle(bounds);
        paintArea.width = span.width;
        paintArea.height = span.height;
      }
      if (clip != null && !bounds.intersects(paintArea))
        return;
      f.view.paint(g, bounds);
    }

    [LineNumberTable(new byte[] {159, 32, 98, 109, 127, 33, 112, 127, 24, 114, 108, 108, 131})]
    private Rectangle getBoundingRect(Rectangle bounds, StackManager.PositionInfo f, float x, float y)
    {
      Rectangle span = f.view.getSpan();
      Rectangle spanBounds = new Rectangle(bounds.x + f.x + span.x, bounds.y + f.y + span.y, span.width, span.height);
      if (!((Rectangle2D) spanBounds).contains((double) x, (double) y))
        return null;
      return new Rectangle(bounds.x + f.x + f.view.getMargins().left, bounds.y + f.y + f.view.getMargins().top, f.view.getOuterWidth(), f.view.getOuterHeight());
    }

    [LineNumberTable(new byte[] {159, 20, 162, 110, 110, 105, 135, 165, 111, 127, 8, 127, 8, 115, 115, 147})]
    [Throws(new string[] {"javax.swing.text.BadLocationException"})]
    private Shape modelToViewSingular(
      int pos,
      Position.Bias b,
      Rectangle rect,
      StackManager.PositionInfo f)
    {
      int startOffset = f.view.getStartOffset();
      int endOffset = f.view.getEndOffset();
      if (b == Position.Bias.Forward)
        --endOffset;
      else
        ++startOffset;
      if (startOffset > pos || endOffset < pos)
        return null;
      rect.x += f.x + f.view.getMargins().left;
      rect.y += f.y + f.view.getMargins().top;
      rect.width = f.view.getOuterWidth();
      rect.height = f.view.getOuterHeight();
      return f.view.modelToView(pos, rect, b);
    }

    [LineNumberTable(new byte[] {159, 6, 97, 67, 99, 127, 5, 116, 115, 120, 110, 100, 100, 111, (byte) 165, 111, (byte) 197, (byte) 163, 102})]
    private StackManager.PositionInfo findMostOuterFloat(int top, int bottom, bool typeLeft)
    {
      StackManager.PositionInfo mostOuterFloat = null;
      Iterator iterator = this.floated.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        bool overlaps = positionInfo.getTop() <= top && positionInfo.getBottom() > top || positionInfo.getTop() <= bottom && positionInfo.getBottom() > bottom || positionInfo.getTop() < top && positionInfo.getBottom() > bottom;
        if (overlaps && positionInfo.typeLeft == typeLeft)
        {
          if (mostOuterFloat != null)
          {
            if (typeLeft)
            {
              if (positionInfo.getRight() > mostOuterFloat.getRight())
                mostOuterFloat = positionInfo;
            }
            else if (positionInfo.getLeft() < mostOuterFloat.getLeft())
              mostOuterFloat = positionInfo;
          }
          else
            mostOuterFloat = positionInfo;
        }
      }
      return mostOuterFloat;
    }

    [LineNumberTable(new byte[] {158, (byte) 254, (byte) 129, 68, 127, 2, 106, (byte) 156, (byte) 163, 99})]
    public virtual StackManager.PositionInfo getNextFloatBelow(int y, int leftX, int rightX, bool typeleft)
    {
      Iterator iterator = this.floated.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        if (positionInfo.typeLeft == typeleft && positionInfo.getRight() > leftX && positionInfo.getLeft() < rightX && positionInfo.y > y)
          return positionInfo;
      }
      return null;
    }

    [LineNumberTable(new byte[] {158, (byte) 249, 98, 127, 2, (byte) 156, (byte) 138, 99})]
    public virtual int getAvailableVSpace(int y, int leftX, int rightX)
    {
      Iterator iterator = this.floated.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        if (positionInfo.getRight() > leftX && positionInfo.getLeft() < rightX && positionInfo.y > y)
          return positionInfo.y - y;
      }
      return StackManager.NO_MORE_FLOATS_BELOW;
    }

    [LineNumberTable(new byte[] {158, (byte) 195, 65, 67, 99, 115, 115, 106, 106, (byte) 234, 60, (byte) 231, 73})]
    private int getMinY(int topY, bool typeLeft)
    {
      int minY = topY;
      int index = this.floated.size() - 1;
      while (index >= 0)
      {
        StackManager.PositionInfo floatInfo = (StackManager.PositionInfo) this.floated.get(index);
        if (floatInfo.typeLeft == typeLeft)
        {
          if (floatInfo.y <= minY)
            break;
          minY = floatInfo.y;
          break;
        }
        --index;
      }
      return minY;
    }

    [LineNumberTable(new byte[] {159, 13, 65, 67, 99, 127, 5, 127, 0, 100, 100, 111, (byte) 165, 111, (byte) 197, (byte) 163, 102})]
    private StackManager.PositionInfo getMostOuterFloat(int top, bool typeLeft)
    {
      StackManager.PositionInfo mostOuterFloat = null;
      Iterator iterator = this.floated.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        if (positionInfo.getTop() <= top && positionInfo.getBottom() > top && positionInfo.typeLeft == typeLeft)
        {
          if (mostOuterFloat != null)
          {
            if (typeLeft)
            {
              if (positionInfo.getRight() > mostOuterFloat.getRight())
                mostOuterFloat = positionInfo;
            }
            else if (positionInfo.getLeft() < mostOuterFloat.getLeft())
              mostOuterFloat = positionInfo;
          }
          else
            mostOuterFloat = positionInfo;
        }
      }
      return mostOuterFloat;
    }

    [LineNumberTable(new byte[] {158, (byte) 190, 66, 104, 106, (byte) 185, 111, (byte) 143, 105, (byte) 143, (byte) 207, 100, (byte) 132, 100, (byte) 140, 114, 109, 106, 104, 109, 111, 111, (byte) 164, (byte) 120, 114, (byte) 143, 109, (byte) 136, 111, 111, (byte) 201, (byte) 117, 116, 106, 111, 109, 111, (byte) 143, (byte) 132, (byte) 152, 114, (byte) 143, 109, (byte) 143, 111, 111, (byte) 196, (byte) 103, 113})]
    private void findLocation(StackManager.PositionInfo floatData, Point reference, int width)
    {
      int leftX = reference.x;
      int rightX = reference.x + width;
      floatData.y = this.getMinY(reference.y, floatData.typeLeft);
      StackManager.PositionInfo leftFloat = this.getMostOuterFloat(floatData.y, true);
      StackManager.PositionInfo rightFloat = this.getMostOuterFloat(floatData.y, false);
      if (floatData.typeLeft)
        floatData.x = reference.x;
      else
        floatData.x = rightX - floatData.width;
      int iterations = 0;
      bool moved;
      do
      {
        moved = false;
        if (floatData.typeLeft)
        {
          if (leftFloat != null && floatData.getLeft() < leftFloat.getRight())
          {
            floatData.x = leftFloat.getRight();
            // No room beside the left float on this row: go back to the left edge and drop below
            // that float.
            if (floatData.getRight() > rightX)
            {
              floatData.x = leftX;
              floatData.y = leftFloat.getBottom();
              leftFloat = this.getMostOuterFloat(floatData.y, true);
              rightFloat = this.getMostOuterFloat(floatData.y, false);
              moved = true;
            }
          }
          if (rightFloat != null && floatData.getRight() > rightFloat.getLeft())
          {
            // Overlapping a right float drops it below that float, unless a left float ends
            // higher. In that case it drops below the left float and returns to the left edge.
            if (leftFloat == null || leftFloat.getBottom() > rightFloat.getBottom())
            {
              floatData.y = rightFloat.getBottom();
            }
            else
            {
              floatData.y = leftFloat.getBottom();
              floatData.x = leftX;
            }
            leftFloat = this.getMostOuterFloat(floatData.y, true);
            rightFloat = this.getMostOuterFloat(floatData.y, false);
            moved = true;
          }
        }
        else
        {
          // Mirror of the left case. Here moved is set whenever the float was shifted, even if it
          // did not drop.
          if (rightFloat != null && floatData.getRight() > rightFloat.getLeft())
          {
            floatData.x = rightFloat.getLeft() - floatData.width;
            if (floatData.getLeft() < leftX)
            {
              floatData.x = rightX - floatData.width;
              floatData.y = rightFloat.getBottom();
              rightFloat = this.getMostOuterFloat(floatData.y, false);
              leftFloat = this.getMostOuterFloat(floatData.y, true);
            }
            moved = true;
          }
          if (leftFloat != null && floatData.getLeft() < leftFloat.getRight())
          {
            if (rightFloat == null || leftFloat.getBottom() < rightFloat.getBottom())
            {
              floatData.y = leftFloat.getBottom();
            }
            else
            {
              floatData.y = rightFloat.getBottom();
              floatData.x = rightX - floatData.width;
            }
            rightFloat = this.getMostOuterFloat(floatData.y, false);
            leftFloat = this.getMostOuterFloat(floatData.y, true);
            moved = true;
          }
        }
        ++iterations;
      }
      while (iterations < 10000 && moved);
    }

    [LineNumberTable(new byte[] {158, (byte) 136, 162, 112, 112, 112, 112, 127, 4, 127, 5, 99})]
    private void recalculateSpan()
    {
      this.spanFloated.setBounds(0, 0, 0, 0);
      this.spanNegative.setBounds(0, 0, 0, 0);
      this.spanNeutral.setBounds(0, 0, 0, 0);
      this.spanPositive.setBounds(0, 0, 0, 0);
      Iterator iterator = new StackManager.PositionIterable(this, 4, true).iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        Layout.union(this.spanFloated, positionInfo.x, positionInfo.y, positionInfo.width, positionInfo.height);
      }
    }

    [LineNumberTable(new byte[] {158, 112, 65, 67, 127, 0, 104, 119, 118, 101, 135, 104, 101, 137, 109, 109, 105, 102})]
    [Signature("(ZLjava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;I)V")]
    private void processPositioned(bool hard, List infoList, int zindex)
    {
      Iterator iterator = infoList.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        BoxView view = positionInfo.view;
        bool outOfFlow = !view.isInFlow() && !view.isFloating();
        bool relayout = !positionInfo.layouted || hard && outOfFlow;
        if (relayout)
          view.performLayoutWidth();
        this.placePositioned(positionInfo);
        if (relayout)
          view.performLayout(hard);
        positionInfo.height = view.getOuterHeight();
        positionInfo.width = view.getOuterWidth();
        this.addSpan(zindex, positionInfo);
      }
    }

    [LineNumberTable(new byte[] {158, 91, 98, (byte) 143, 146, 105, 116, 116, (byte) 130, 109, 114, (byte) 147, 115, (byte) 147, 121, 117, 117, (byte) 169, 115, 108, 108, 100, 106, 104, (byte) 125, 101, (byte) 150, 104, 191, 6, 127, 1, 104, (byte) 211, 115, 106, (byte) 191, 26, 105, (byte) 172, 113, (byte) 177, 109, 127, 1, 101, (byte) 145, 117, 110, (byte) 125, 109, 110, (byte) 142, (byte) 145, 103, (byte) 165, 105, 108, 108, 124})]
    private void placePositioned(StackManager.PositionInfo pos)
    {
      if (pos.view.getPosition() == cytanor.html.parser.converter.Position.RELATIVE)
      {
        BlockView relativeParent = (BlockView) pos.view.getParent();
        Point relativeCorner = relativeParent.getLeftUpperCorner(relativeParent);
        pos.x += relativeCorner.x;
        pos.y += relativeCorner.y;
        return;
      }
      Element element = pos.view.getElement();
      LengthUnit top = (LengthUnit) StyleResolver.getAttributeValue(element, AttributeFinder.TOP);
      LengthUnit bottom = (LengthUnit) StyleResolver.getAttributeValue(element, AttributeFinder.BOTTOM);
      LengthUnit left = (LengthUnit) StyleResolver.getAttributeValue(element, AttributeFinder.LEFT);
      LengthUnit right = (LengthUnit) StyleResolver.getAttributeValue(element, AttributeFinder.RIGHT);
      bool fixedWidth = !pos.view.getWidthUnit().isAuto();
      bool hasLeft = left != null && left.getType() != -1;
      bool hasRight = right != null && right.getType() != -1;
      BlockView rootView = this.root;
      BlockView parent = (BlockView) pos.view.getParent();
      Point leftUpperCorner = parent.getLeftUpperCorner(parent);
      int x1;
      int x2;
      // With left or right set, x runs over the root content width. Example: width 800, left 100,
      // right 50, auto width gives x1 100, x2 750, width 650. With only left and auto width, x2
      // stays 800. With only right and auto width, x1 stays 0.
      if (hasLeft || hasRight)
      {
        x1 = 0;
        x2 = rootView.getContentWidth();
        if (hasLeft)
        {
          x1 = ByteCodeHelper.f2i(left.calculateValue(rootView.getContentWidth(), pos.view));
          if (fixedWidth)
            x2 = x1 + pos.view.getContentWidth();
          else if (hasRight)
            x2 -= ByteCodeHelper.f2i(right.calculateValue(rootView.getContentWidth(), pos.view));
        }
        else
        {
          x2 -= ByteCodeHelper.f2i(right.calculateValue(rootView.getContentWidth(), pos.view));
          if (fixedWidth)
            x1 = x2 - pos.view.getContentWidth();
        }
      }
      else
      {
        // With neither set, the box starts at the parent's corner. An auto width is capped at the
        // root width left of that corner minus the box's total width gain.
        int totalWidthGain = pos.view.getBox().getTotalWidthGain();
        x1 = leftUpperCorner.x;
        x2 = !fixedWidth ? x1 + Math.min(rootView.getContentWidth() - leftUpperCorner.x - totalWidthGain, pos.view.getContentWidth()) : x1 + pos.view.getContentWidth();
      }
      pos.x = x1;
      pos.width = x2 - x1;
      // Without top or bottom, the box stays at its stored y moved by the parent's corner.
      int y1 = pos.y + leftUpperCorner.y;
      int y2 = y1 + pos.view.getOuterHeight();
      if (top != null && top.getType() != -1)
      {
        y1 = ByteCodeHelper.f2i(top.calculateValue(this.root.getContentHeight(), pos.view));
        y2 = y1 + pos.view.getOuterHeight();
      }
      // Bottom is measured from the root's outer height. Example: height 600, bottom 20 and
      // content height 100 with no top give y2 580 and y1 480. When top is also set, y2 is only
      // raised to y1 if it would end above it.
      if (bottom != null && bottom.getType() != -1)
      {
        int outerHeight = this.root.getOuterHeight();
        y2 = ByteCodeHelper.f2i((float) (outerHeight - bottom.calculateValue(outerHeight, pos.view)));
        if (top == null || top.getType() == -1)
        {
          // The content height is needed here, so the view is laid out first unless its status is
          // zero.
          if (pos.view.getStatus() != (short) 0)
            pos.view.performLayout(false);
          y1 = y2 - pos.view.getContentHeight();
        }
        if (y2 < y1)
          y2 = y1;
      }
      pos.y = y1;
      pos.height = y2 - y1;
      pos.width = x2 - x1;
      pos.view.setSize((float) pos.width, (float) pos.height);
    }

    [LineNumberTable(new byte[] {158, 106, 66, 114, 116, 116, 105, 159, 7, 101, 159, 7, 159, 7})]
    private void addSpan(int zindex, StackManager.PositionInfo info)
    {
      Rectangle bounds = info.view.getSpan().getBounds();
      bounds.x += info.x;
      bounds.y += info.y;
      if (zindex == int.MinValue)
        Layout.union(this.spanNeutral, bounds.x, bounds.y, bounds.width, bounds.height);
      else if (zindex < 0)
        Layout.union(this.spanNegative, bounds.x, bounds.y, bounds.width, bounds.height);
      else
        Layout.union(this.spanPositive, bounds.x, bounds.y, bounds.width, bounds.height);
    }

    [LineNumberTable(new byte[] {159, 70, 130, 104, 140, 109, (byte) 200, 119, 113, 105, 140, 144, 109, (byte) 182, (byte) 134, 105, 104, 104, 116, 152, 110, 138, (byte) 143, (byte) 138})]
    public virtual StackManager.FloatChange addView(BoxView box, int x, int y)
    {
      this.hasObjects = true;
      if (box.isFloating())
      {
        object tag = ((BoxView) box.getParent()).getTag();
        // typeLeft is true when getFloat() returns 3.
        StackManager.PositionInfo f = new StackManager.PositionInfo(this, box, box.getFloat() == (byte) 3);
        // Floats whose parent is a P or PRE element are always deferred until notifyNewLine,
        // whatever room the line has.
        if (tag == HTML.Tag.P || tag == HTML.Tag.PRE)
        {
          if (this.recentFloats == null)
            this.recentFloats = new ArrayList();
          this.recentFloats.add(f);
        }
        else if (this.floatView((float) y, f, x))
          return new StackManager.FloatChange(f.typeLeft, f.width);
      }
      else
      {
        StackManager.PositionInfo view = new StackManager.PositionInfo(this, box);
        view.y = y;
        view.x = x;
        // Only absolutely positioned boxes start as not laid out, so processPositioned lays them
        // out on their first pass.
        view.layouted = !box.isAbsolutePositioned();
        ZIndexValue attributeValue = (ZIndexValue) StyleResolver.getAttributeValue(box.getElement(), AttributeFinder.ZINDEX);
        Integer level;
        if (attributeValue != null && !attributeValue.isAuto())
          level = Integer.valueOf(attributeValue.getInt());
        else
          level = StackManager.AUTO_POSITION;
        this.addToStack(level, view);
      }
      return null;
    }

    [LineNumberTable(new byte[] {159, 39, 162, 136, 127, 8, 110, 100, 117, 134, 116, 164, 102})]
    public virtual int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn, int mode)
    {
      Rectangle bounds = a.getBounds();
      Iterator iterator = new StackManager.PositionIterable(this, mode, false).iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo next = (StackManager.PositionInfo) iterator.next();
        Rectangle boundingRect = this.getBoundingRect(bounds, next, x, y);
        int offset;
        if (boundingRect != null && (offset = next.view.viewToModel(x, y, boundingRect, biasReturn)) >= 0)
        {
          next.view.viewToModel(x, y, boundingRect, biasReturn);
          return offset;
        }
      }
      return -1;
    }

    [LineNumberTable(new byte[] {159, 25, 98, 168, 127, 5, 108, 100, 131, 99})]
    [Throws(new string[] {"javax.swing.text.BadLocationException"})]
    public virtual Shape modelToView(int pos, Shape a, Position.Bias b, int mode)
    {
      Rectangle bounds = a.getBounds();
      Iterator iterator = new StackManager.PositionIterable(this, mode, false).iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo info = (StackManager.PositionInfo) iterator.next();
        Shape shape = this.modelToViewSingular(pos, b, bounds, info);
        if (shape != null)
          return shape;
      }
      return null;
    }

    [LineNumberTable(new byte[] {158, (byte) 244, 162, 135, 104, 111, 110, 118, 110, 105, 109, 109, (byte) 195, 124, 157, 100, 100, 100, 100, 100, 100, 164, 100, 109, 105, 105, (byte) 139, 100, 100, 114, 101, (byte) 140, (byte) 211, 111, 106, (byte) 140, 100, 114, 101, (byte) 140, (byte) 213, (byte) 180, (byte) 223, 27, (byte) 133, 103, (byte) 140, (byte) 170, 124, 157, (byte) 146, 115, 106, 127, 4, 101, 159, 10, (byte) 191, 14})]
    public virtual StackManager.LineSpaceInfo findLineSpace(
      Rectangle minRequired,
      Rectangle bounds,
      int clear,
      int textAlign)
    {
      StackManager.LineSpaceInfo info = new StackManager.LineSpaceInfo();
      int leftX = bounds.x;
      int rightX = bounds.x + bounds.width;
      info.y = bounds.y;
      if (this.floated == null || this.floated.size() == 0)
      {
        // With no floats the whole width is free, and neither height limit applies.
        info.maxWidth = bounds.width;
        info.x = leftX;
        info.maxHeightOnMaxWidth = StackManager.NO_MORE_FLOATS_BELOW;
        info.maxHeightOnReqWidth = StackManager.NO_MORE_FLOATS_BELOW;
        return info;
      }
      StackManager.PositionInfo leftFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, true);
      StackManager.PositionInfo rightFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, false);
      int leftStart = 0;
      int leftEnd = 0;
      int leftBottom = 0;
      int rightStart = 0;
      int rightBottom = 0;
      int availableWidth = 0;
      bool moveDown;
      do
      {
        moveDown = false;
        // A left float only narrows the line if it reaches past leftX. Otherwise the limit below
        // is the next left float's top or, failing that, the found float's bottom.
        if (leftFloat != null && leftFloat.getRight() > leftX)
        {
          leftStart = leftFloat.x;
          leftEnd = leftFloat.getRight();
          leftBottom = leftFloat.getBottom();
        }
        else
        {
          leftStart = leftX;
          leftEnd = leftX;
          StackManager.PositionInfo below = this.getNextFloatBelow(info.y, leftX, rightX, true);
          if (below != null)
            leftBottom = below.y;
          else
            leftBottom = leftFloat == null ? StackManager.NO_MORE_FLOATS_BELOW : leftFloat.getBottom();
        }
        if (rightFloat != null && rightFloat.x < rightX)
        {
          rightStart = rightFloat.x;
          rightBottom = rightFloat.getBottom();
        }
        else
        {
          rightStart = rightX;
          StackManager.PositionInfo below = this.getNextFloatBelow(info.y, leftX, rightX, false);
          if (below != null)
            rightBottom = below.y;
          else
            rightBottom = rightFloat == null ? StackManager.NO_MORE_FLOATS_BELOW : rightFloat.getBottom();
        }
        // If the floats' starts cross, width runs from leftX to the right float; otherwise it is
        // the gap between them. Example: bounds 0..600 and a left float ending at 200 with no
        // right float give 400, so a 300-wide request fits at x 200.
        availableWidth = leftStart >= rightStart ? rightStart - leftX : rightStart - leftEnd;
        moveDown = availableWidth < minRequired.width && (rightBottom != StackManager.NO_MORE_FLOATS_BELOW || leftBottom != StackManager.NO_MORE_FLOATS_BELOW) || (clear == 1 || clear == 3) && leftFloat != null || (clear == 2 || clear == 3) && rightFloat != null;
        if (moveDown)
        {
          info.y = leftBottom < rightBottom ? leftBottom : rightBottom;
          leftFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, true);
          rightFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, false);
        }
      }
      while (availableWidth < minRequired.width && moveDown);
      info.x = leftStart >= rightStart ? leftX : leftEnd;
      info.maxWidth = availableWidth;
      info.maxHeightOnMaxWidth = this.getAvailableVSpace(info.y, info.x, info.x + availableWidth);
      // With textAlign 0 the required width is checked at the line start; otherwise at the right
      // end of the available space.
      if (textAlign == 0)
        info.maxHeightOnReqWidth = this.getAvailableVSpace(info.y, info.x, info.x + minRequired.width);
      else
        info.maxHeightOnReqWidth = this.getAvailableVSpace(info.y, info.x + availableWidth - minRequired.width, info.x + availableWidth);
      return info;
    }

    [LineNumberTable(new byte[] {158, (byte) 219, 162, 135, 104, 111, 110, 110, 110, 105, 109, 109, (byte) 195, 124, 157, 100, 100, 100, 100, 100, 164, 100, 105, 105, (byte) 139, 100, 100, 114, 101, (byte) 140, (byte) 200, 101, 106, (byte) 140, 100, 114, 101, (byte) 140, (byte) 200, (byte) 180, (byte) 223, 9, (byte) 133, 103, (byte) 140, (byte) 170, 124, 157, (byte) 142, 115, 106, 127, 4, 101, 159, 10, (byte) 191, 14})]
    public virtual StackManager.LineSpaceInfo findClearSpace(
      Rectangle minRequired,
      Rectangle bounds,
      int clear,
      int textAlign)
    {
      StackManager.LineSpaceInfo info = new StackManager.LineSpaceInfo();
      int leftX = bounds.x;
      int rightX = bounds.x + bounds.width;
      info.y = bounds.y;
      if (this.floated.size() == 0)
      {
        info.maxWidth = bounds.width;
        info.x = leftX;
        info.maxHeightOnMaxWidth = StackManager.NO_MORE_FLOATS_BELOW;
        info.maxHeightOnReqWidth = StackManager.NO_MORE_FLOATS_BELOW;
        return info;
      }
      StackManager.PositionInfo leftFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, true);
      StackManager.PositionInfo rightFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, false);
      int leftStart = 0;
      int leftEnd = 0;
      int leftBottom = 0;
      int rightStart = 0;
      int rightBottom = 0;
      int availableWidth = 0;
      do
      {
        if (leftFloat != null)
        {
          leftStart = leftFloat.x;
          leftEnd = leftFloat.getRight();
          leftBottom = leftFloat.getBottom();
        }
        else
        {
          leftStart = leftX;
          leftEnd = leftX;
          StackManager.PositionInfo below = this.getNextFloatBelow(info.y, leftX, rightX, true);
          leftBottom = below == null ? StackManager.NO_MORE_FLOATS_BELOW : below.y;
        }
        if (rightFloat != null)
        {
          rightStart = rightFloat.x;
          rightBottom = rightFloat.getBottom();
        }
        else
        {
          rightStart = rightX;
          StackManager.PositionInfo below = this.getNextFloatBelow(info.y, leftX, rightX, false);
          rightBottom = below == null ? StackManager.NO_MORE_FLOATS_BELOW : below.y;
        }
        availableWidth = leftStart >= rightStart ? rightStart - leftX : rightStart - leftEnd;
        bool moveDown = availableWidth < minRequired.width || leftFloat != null && (clear == 1 || clear == 3) || rightFloat != null && (clear == 2 || clear == 3);
        if (moveDown)
        {
          info.y = leftBottom < rightBottom ? leftBottom : rightBottom;
          leftFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, true);
          rightFloat = this.findMostOuterFloat(info.y, info.y + minRequired.height, false);
        }
      }
      while (availableWidth < minRequired.width);
      info.x = leftStart >= rightStart ? leftX : leftEnd;
      info.maxWidth = availableWidth;
      info.maxHeightOnMaxWidth = this.getAvailableVSpace(info.y, info.x, info.x + availableWidth);
      if (textAlign == 0)
        info.maxHeightOnReqWidth = this.getAvailableVSpace(info.y, info.x, info.x + minRequired.width);
      else
        info.maxHeightOnReqWidth = this.getAvailableVSpace(info.y, info.x + availableWidth - minRequired.width, info.x + availableWidth);
      return info;
    }

    [LineNumberTable(new byte[] {158, (byte) 171, 98, 119, 127, 2, 108, 131, 104})]
    public virtual void notifyNewLine(float topY)
    {
      if (this.recentFloats != null && this.recentFloats.size() > 0)
      {
        Iterator iterator = this.recentFloats.iterator();
        while (iterator.hasNext())
        {
          StackManager.PositionInfo f = (StackManager.PositionInfo) iterator.next();
          this.floatView(topY, f, -1);
        }
      }
      this.recentFloats = null;
    }

    [LineNumberTable(new byte[] {158, (byte) 142, 162, 105, 130, 119, 110, (byte) 124, 111, (byte) 142, 99, 110, 127, 5, 118, 104, (byte) 168, 105})]
    public virtual void clearMyFloats(BoxView parent)
    {
      if (this.floated == null)
        return;
      ArrayList floatedCopy = new ArrayList((Collection) this.floated);
      Iterator iterator = floatedCopy.iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        if (positionInfo.view.getParent() == parent)
          this.floated.remove(positionInfo);
      }
      if (this.floated.size() == 0 && (this.positionedNegative == null || this.positionedNegative.size() == 0) && ((this.positionedNeutral == null || this.positionedNeutral.size() == 0) && (this.positionedPositive == null || this.positionedPositive.size() == 0)))
        this.hasObjects = false;
      this.recalculateSpan();
    }

    [LineNumberTable(new byte[] {158, (byte) 128, 66, (byte) 136, 127, 7, 109, 159, 21, 108, 109, (byte) 121, 113, 101, 159, 8, (byte) 164, 102})]
    public virtual ViewPositionInfo getViewForPosition(Point position, Rectangle a, int mode)
    {
      Rectangle bounds = a.getBounds();
      Iterator iterator = new StackManager.PositionIterable(this, mode, false).iterator();
      while (iterator.hasNext())
      {
        StackManager.PositionInfo positionInfo = (StackManager.PositionInfo) iterator.next();
        Insets margins = positionInfo.view.getMargins();
        Rectangle rectangle = new Rectangle(bounds.x + positionInfo.x + margins.left, bounds.y + positionInfo.y + margins.top, positionInfo.view.getOuterWidth(), positionInfo.view.getOuterHeight());
        if (rectangle.contains(position) && positionInfo.view.getVisibility() != (byte) 1)
        {
          ViewPositionInfo viewForPosition = positionInfo.view.getViewForPosition(position, rectangle);
          if (viewForPosition != null)
            return viewForPosition;
          return new ViewPositionInfo(rectangle, positionInfo.view, positionInfo.view.getViewCount() != 0);
        }
      }
      return null;
    }

    [LineNumberTable((ushort) 1220)]
    public virtual BlockView getRoot() => this.root;

    [LineNumberTable(new byte[] {158, 69, 130, 121, 104, 104, 104, 136})]
    public virtual Rectangle getSpan(int mode)
    {
      switch (mode)
      {
        case 0:
          return this.spanNegative;
        case 1:
          return this.spanFloated;
        case 2:
          return this.spanNeutral;
        case 3:
          return this.spanPositive;
        default:
          return this.getSpan();
      }
    }

    [LineNumberTable(new byte[] {159, 121, 162, 144, 143})]
    static StackManager()
    {
      // Built with new Integer so that its reference differs from any boxed value obtained
      // elsewhere, which is what addToStack's reference test depends on.
      StackManager.AUTO_POSITION = new Integer(int.MinValue);
      StackManager.IGNORE_MARGIN = new Insets(0, 0, 0, 0);
      StackManager.EMPTY_ITERATOR = new StackManager.EmptyIterator();
    }

    [Signature("Ljava/lang/Object;Ljava/util/Iterator<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    [InnerClass(null, Modifiers.Private | Modifiers.Static)]
    private class EmptyIterator : Object, Iterator
    {
      [LineNumberTable((ushort) 1472)]
      internal EmptyIterator()
      {
      }

      [LineNumberTable((ushort) 1489)]
      public virtual StackManager.PositionInfo next() => null;

      object Iterator.next() => this.next();

      [LineNumberTable((ushort) 1480)]
      public virtual bool hasNext() => false;

      [LineNumberTable((ushort) 1497)]
      public virtual void remove()
      {
      }

      public virtual void forEachRemaining(Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
    }

    /// <summary>
    /// Tells the line layout which side a just-placed float took and how much width (margins
    /// included) it removed.
    /// </summary>
    public class FloatChange : Object
    {
      private bool left;
      private int offsetChange;

      public virtual bool isLeft() => this.left;

      public virtual int getOffsetChange() => this.offsetChange;

      [LineNumberTable(new byte[] {158, 19, 65, 67, 105, 104, 104})]
      internal FloatChange(bool left, int offsetChange)
      {
        this.left = left;
        this.offsetChange = offsetChange;
      }
    }

    [Serializable]
    [InnerClass(null, Modifiers.Private)]
    public class PositionInfo : Layout.ViewPosition
    {
      private const long serialVersionUID = 1;
      /// <summary>
      /// False means processPositioned must lay the view out before placing it.
      /// </summary>
      internal bool layouted;
      /// <summary>
      /// Set when the box's getPosition() returns 1; paintView then ignores margins unless the box
      /// floats.
      /// </summary>
      internal bool pos_relative;
      /// <summary>
      /// True for left floats; selects which side's floats an entry is compared with.
      /// </summary>
      internal bool typeLeft;

      [LineNumberTable(new byte[] {159, 113, 161, 67, 107, 104})]
      internal PositionInfo(StackManager sm, BoxView box, bool typeLeft)
        : this(sm, box)
      {
        this.typeLeft = typeLeft;
      }

      [LineNumberTable(new byte[] {159, 115, 66, (byte) 240, 56, 104, (byte) 232, 72, 112, 104})]
      internal PositionInfo(StackManager sm, BoxView box)
      {
        this.layouted = false;
        this.pos_relative = false;
        this.pos_relative = box.getPosition() == (byte) 1;
        this.view = box;
      }

      [LineNumberTable((ushort) 144)]
      public virtual int getTop() => this.y;

      /// <summary>
      /// An empty or negative height still counts as one row. Example: y 50 and height 0 give 51,
      /// so overlap tests can find the entry.
      /// </summary>
      [LineNumberTable((ushort) 153)]
      public virtual int getBottom() => this.height <= 0 ? this.y + 1 : this.y + this.height;

      [LineNumberTable((ushort) 136)]
      public virtual int getRight() => this.x + this.width;

      [LineNumberTable((ushort) 128)]
      public virtual int getLeft() => this.x;

      [LineNumberTable((ushort) 161)]
      public override string toString() => new StringBuilder().append("Floated: ").append(this.view).toString();
    }

    /// <summary>
    /// Result of findLineSpace and findClearSpace: line start x and top y, free width, and the
    /// height free below at full and at required width. Either height is NO_MORE_FLOATS_BELOW when
    /// nothing limits it.
    /// </summary>
    public class LineSpaceInfo : Object
    {
      internal int x;
      internal int y;
      internal int maxWidth;
      internal int maxHeightOnMaxWidth;
      internal int maxHeightOnReqWidth;

      [LineNumberTable((ushort) 172)]
      public LineSpaceInfo()
      {
      }

      [LineNumberTable((ushort) 188)]
      public virtual int getX() => this.x;

      [LineNumberTable((ushort) 194)]
      public virtual int getY() => this.y;

      [LineNumberTable((ushort) 200)]
      public virtual int getMaxWidth() => this.maxWidth;

      [LineNumberTable((ushort) 206)]
      public virtual int getMaxHeightOnMaxWidth() => this.maxHeightOnMaxWidth;

      [LineNumberTable((ushort) 212)]
      public virtual int getMaxHeightOnReqWidth() => this.maxHeightOnReqWidth;
    }

    [Signature("Ljava/lang/Object;Ljava/util/Iterator<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    [InnerClass(null, Modifiers.Private)]
    private class PositionIterator : Object, Iterator
    {
      [Signature("Ljava/util/List<Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;>;")]
      private List sortedList = new ArrayList();
      [Signature("Ljava/util/List<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
      private List current;
      private StackManager.PositionInfo info;
      private int level;
      private int index;
      [Modifiers(Modifiers.Private | Modifiers.Final)]
      private bool forward;

      [LineNumberTable(new byte[] {158, 55, 129, 67, 112, 104, 108, 127, 5, 108, 189, 108, 184, 108, 221, 105, 216, 119, 147, 119, 147, 119, 216, 114, 140, 127, 18, 145, 127, 20, 105, 122, 157})]
      public PositionIterator(StackManager sm, int mode, bool forward)
      {
        this.forward = forward;
        switch (mode)
        {
          case 0:
            if (sm.positionedNegative == null)
              break;
            this.sortedList.addAll(sm.positionedNegative.values());
            break;
          case 2:
            if (sm.positionedNeutral == null)
              break;
            this.sortedList.add(sm.positionedNeutral);
            break;
          case 3:
            if (sm.positionedPositive == null)
              break;
            this.sortedList.addAll(sm.positionedPositive.values());
            break;
          case 4:
          case 5:
            if (mode == 4 && sm.positionedNegative != null)
              this.sortedList.addAll(sm.positionedNegative.values());
            if (sm.floated != null && sm.floated.size() > 0)
              this.sortedList.add(sm.floated);
            if (sm.positionedNeutral != null && sm.positionedNeutral.size() > 0)
              this.sortedList.add(sm.positionedNeutral);
            if (sm.positionedPositive != null && sm.positionedPositive.size() > 0)
              this.sortedList.addAll(sm.positionedPositive.values());
            break;
        }
        // Only the outer list is reversed in place; the inner lists are walked backward by index
        // and not changed.
        if (!forward && this.sortedList.size() > 1)
          Collections.reverse(this.sortedList);
        // Skips leading empty lists, so the first call to next has an entry ready.
        while (this.sortedList.size() > this.level && ((List) this.sortedList.get(this.level)).size() == 0)
          ++this.level;
        this.current = this.sortedList.size() <= this.level ? null : (List) this.sortedList.get(this.level);
        if (this.current == null)
          return;
        // The first entry is prefetched, so hasNext only tests whether one is ready.
        this.index = !forward ? this.current.size() - 1 : 0;
        this.info = (StackManager.PositionInfo) this.current.get(this.index);
      }

      [LineNumberTable(new byte[] {158, 42, 98, 113, 131})]
      public virtual bool hasNext() => this.info != null && this.current != null;

      /// <summary>
      /// Returns the prefetched entry and prefetches the following one. Within a list it steps
      /// index by one in the walk's direction. At the list's end it moves level past the finished
      /// list and starts the next one at its first or last entry; when none remain, the iterator
      /// ends.
      /// </summary>
      [LineNumberTable(new byte[] {158, 39, 66, 113, 131, 104, 127, 16, 159, 33, 116, 104, 141, 127, 20, 127, 0, 191, 0, 122, 157})]
      public virtual StackManager.PositionInfo next()
      {
        if (this.current == null || this.info == null)
          return null;
        StackManager.PositionInfo info = this.info;
        if ((!this.forward || this.index >= this.current.size() - 1) && (this.forward || this.index <= 0))
        {
          while (this.sortedList.size() > this.level && ((List) this.sortedList.get(this.level++)).size() == 0)
            ;
          if (this.sortedList.size() == this.level)
          {
            this.current = null;
            this.info = null;
          }
          else
          {
            this.current = this.sortedList.size() <= this.level ? null : (List) this.sortedList.get(this.level);
            this.index = !this.forward ? this.current.size() - 1 : 0;
            this.info = (StackManager.PositionInfo) this.current.get(this.index);
          }
        }
        else
        {
          this.index += !this.forward ? -1 : 1;
          this.info = (StackManager.PositionInfo) this.current.get(this.index);
        }
        return info;
      }

      object Iterator.next() => this.next();

      [LineNumberTable((ushort) 1464)]
      public virtual void remove()
      {
      }

      public virtual void forEachRemaining(Consumer action) => Iterator.__DefaultMethods.forEachRemaining(this, action);
    }

    [Signature("Ljava/lang/Object;Ljava/lang/Iterable<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
    [InnerClass(null, Modifiers.Private)]
    [Implements(new string[] {"java.lang.Iterable"})]
    internal class PositionIterable : Object, Iterable, System.Collections.IEnumerable
    {
      [Signature("Ljava/util/Iterator<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
      private Iterator positions;

      // Mode 1 iterates floated directly in list order whatever forward says. Other modes give the
      // empty iterator while hasObjects is false.
      [LineNumberTable(new byte[] {158, 64, 161, 67, 112, 108, 127, 4, 159, 18})]
      public PositionIterable(StackManager sm, int mode, bool forward)
      {
        if (mode == 1)
          this.positions = sm.floated == null ? StackManager.EMPTY_ITERATOR : sm.floated.iterator();
        else
          this.positions = !sm.hasObjects ? StackManager.EMPTY_ITERATOR : new StackManager.PositionIterator(sm, mode, forward);
      }

      [Signature("()Ljava/util/Iterator<Lcom/solrivik/html/views/layouts/StackManager$PositionInfo;>;")]
      [LineNumberTable((ushort) 1351)]
      public virtual Iterator iterator() => this.positions;

      public virtual void forEach(Consumer action) => Iterable.__DefaultMethods.forEach(this, action);

      public virtual Spliterator spliterator() => Iterable.__DefaultMethods.spliterator(this);

      // Lets C# code walk the entries with foreach through the Java iterable.
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => new ikvm.lang.IterableEnumerator(this);
    }
  }
}
