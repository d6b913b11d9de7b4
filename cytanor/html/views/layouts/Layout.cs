using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using IKVM.Runtime;
using javax.swing;
using javax.swing.text;
using java.lang;
using java.awt;
using java.util;
using System.Runtime.Serialization;
using Position = javax.swing.text.Position;
namespace cytanor.html.views.layouts
{
    /// <summary>
    /// This class is the main class, which handle the most of the calculations. All other Layouts are smaller or specialized
    /// versions of this. this should be the class that an newly created BoxView extends.
    /// The layouting process will first move down the hierarchie of <see cref="BoxView"/> Objects, creating
    /// a layout for each <see cref="BoxView"/> first. Based on this each layout knows about its current width
    /// and can adjust itself and calculate its height. Based on this height, the positions of each child are
    /// calculated.
    /// </summary>
    public abstract class Layout : java.lang.Object
    {
        /// <summary>
        /// Computed once when the class is loaded from a fixed 7pt length, and shared by all
        /// layouts as the list-marker offset.
        /// </summary>
        internal static int markerOffset=(int)new LengthUnit("7pt").getValue();
        private static readonly Font FALLBACK_FONT=new Font("Sans Serif",Font.PLAIN,12);

        /// <summary>
        /// the offset of a list marker
        /// </summary>
        public static int MARKER_OFFSET
        {
            get
            {
                return markerOffset;
            }
        }

        internal BoxView layoutView;
        
        /// <summary>
        /// the view, which creates this Layout
        /// </summary>
        protected internal BoxView view
        {
            get
            {
                return layoutView;
            }
            private set
            {
                layoutView = value;
            }
        }
        
        /// <summary>
        /// this is the current known maximum width that this Layout can occupy
        /// </summary>
        protected internal int width;
        
        /// <summary>
        /// this is the preferred width, this is useful, when there is nonrelative space
        /// beeing used.
        /// </summary>
        protected internal int preferredWidth;
        
        /// <summary>
        /// this is the preferred Height, this is useful, when there is nonrelative space
        /// beeing used.
        /// </summary>
        private int preferredHeight;
        
        /// <summary>
        /// this is the minimum outer Width the <see cref="BoxView"/>Layout can occupy
        /// </summary>
        protected internal int minimumOuterWidth;
        
        /// <summary>
        /// this is the minimum Outer Height, this <see cref="BoxView"/>Layout can occupy
        /// </summary>
        protected internal int minimumOuterHeight;
        
        /// <summary>
        /// this is the minimum width, all inner elements can occupty, without the paddings and margins of any child-element.
        /// </summary>
        protected internal int minimumWidth;
        
        /// <summary>
        /// this is the minimum height, all inner elements can occupty, without the paddings and margins of any child-element.
        /// </summary>
        protected internal int minimumHeight;
        
        /// <summary>
        /// the current Y of the first displayed object in this <see cref="BoxView"/> layouts child
        /// </summary>
        protected internal int currentTop;
        
        /// <summary>
        /// the current X of the first displayed object in this <see cref="BoxView"/> layouts child.
        /// </summary>
        protected internal int currentLeft;
        
        /// <summary>
        /// the current width of this layout
        /// </summary>
        protected internal int currentWidth;

        /// <summary>
        /// the current height of this layout
        /// </summary>
        protected internal int currentHeight;

        /// <summary>
        /// the list, which saves the Relative positions of all child <see cref="BoxView"/> objects.
        /// </summary>
        protected internal java.util.List childPositions;
        
        /// <summary>
        /// true, if the layout information of this object has been precalculated.
        /// </summary>
        private bool preLayouted;
        
        /// <summary>
        /// controls min/max width/height values of this view.
        /// </summary>
        private MinMaxControl minMaxControl;
        public abstract ViewPositionInfo getViewForPosition(Point p,Rectangle r);
        public abstract Rectangle layout(bool b);
        public abstract Shape modelToView(int i,Shape s,Position.Bias pb);
        public abstract int viewToModel(float f1,float f2,Shape s,Position.Bias[] pbarr);
        public abstract void preLayout();
        public abstract void predictWidth(int i);
        public abstract void layoutVerticalAlign(int i1,int i2);
        public abstract Rectangle getSpan();
        protected internal abstract void calculateCollapsedMargins();
        
        /// <summary>
        /// Simple constructor to initialize all values correctly, and set the corresponding <see cref="BoxView">view</see>.
        /// </summary>
        /// <param name="view"> the View, which created the layout,</param>
        public Layout(BoxView view)
        {
            preLayouted=false;
            childPositions=new ArrayList();
            this.view=view;
            minMaxControl=new MinMaxControl(view);
            // Keeping minMaxControl only when the view has a width or height constraint lets later
            // code use a null check in place of the constraint test.
            if (!minMaxControl.hasWHConstraint())
            {
                minMaxControl=null;
            }
        }

        /// <summary>
        /// Getter for the view, which created this layout.
        /// </summary>
        /// <returns>the view of this layout</returns>
        public virtual BoxView getView()
        {
            return layoutView;
        }

        /// <summary>
        /// Getter for the childPositions. Used to query all current child positions in this Layout.
        /// </summary>
        /// <returns>the child list</returns>
        public virtual java.util.List getChildren()
        {
            return childPositions;
        }

        /// <summary>
        /// Determines whether the preferred height has already been
        /// calculated. This is used to help determine whether a layout 
        /// (size allocation) is necessary.
        /// </summary>
        public virtual bool isPreLayouted()
        {
            return preLayouted;
        }

        /// <summary>
        /// Getter for the preferred height of this layout.
        /// </summary>
        /// <returns>The preferred height</returns>
        public virtual int getPreferredHeight()
        {
            return preferredHeight;
        }

        /// <summary>
        /// Getter for the preferred width of this Layout.
        /// </summary>
        /// <returns>the preferred width.</returns>
        public virtual int getPreferredWidth()
        {
            return preferredWidth;
        }

        /// <summary>
        /// Getter for the minimum width of this view.
        /// </summary>
        /// <returns>The minimum width</returns>
        public virtual int getMinimumWidth()
        {
            return minimumWidth;
        }

        /// <summary>
        /// Getter for the minimum height of this view.
        /// </summary>
        /// <returns>the minimum height</returns>
        public virtual int getMinimumHeight()
        {
            return minimumHeight;
        }

        /// <summary>
        /// Gets the current height of this layout. The current height will always be the most recent calculated height.
        /// This is very useful when asking values from one layout to calculate something in another layout.
        /// </summary>
        /// <returns> the current height</returns>
        public virtual int getCurrentHeight()
        {
            return currentHeight;
        }

        /// <summary>
        /// Gets the current width of this layout. The current width will always be the most recent calculated width.
        /// This is very useful when asking values from one layout to calculate something in another layout.
        /// </summary>
        /// <returns>the currnet width</returns>
        public virtual int getCurrentWidth()
        {
            return currentWidth;
        }

        /// <summary>
        /// Gets the current Layouts outermost top position. This means the data of the first child element that will be paint
        /// on the most top.
        /// Notice, that due to overlayed elements the top position can not be the first childrens top position.
        /// </summary>
        /// <returns>the top position</returns>
        public virtual int getCurrentTop()
        {
            return currentTop;
        }

        /// <summary>
        /// Gets the current Layouts outermost left position. This means the data of the first child element that will be paint
        /// on the most left.
        /// Notice, that due to overlayed elements the left position can not be the first childrens left position.
        /// </summary>
        /// <returns>the left position</returns>
        public virtual int getCurrentLeft()
        {
            return currentLeft;
        }

        /// <summary>
        /// Set this view, as beeing precalculated. This is needed to ensure the calculation is not executed
        /// twice as this might damage some cicrumstances.
        /// <see cref="isPreLayouted" />
        /// </summary>
        public virtual void setPreLayouted()
        {
            preLayouted=true;
        }
        
        /// <summary>
        /// this method layouts the current width of this element.
        /// this can be calculated with the width, this element can adjust, on the width of its parent .
        /// Calculation is dependent on the attributes width, hight, and whether this view is absolute, floating or in the flow
        /// 
        /// This method must Override the formerly calculated width of <see cref="BoxView">view's</see> parent element, but only if..<br>
        /// <p><ul>the width is set, by either an absolute value or a percentage. This part may be negative.<BR>
        /// the parent is unknown. This is the case, when this view is the root view container.<BR>
        /// or the initial width is not calculated yet.</ul></p>
        /// <p/>
        /// @see #adjustWidth()
        /// </summary>
        public virtual void layoutWidth()
        {
            // Collapsed margins must be known before adjustWidth, since the width gains taken from
            // the box depend on them.
            calculateCollapsedMargins();
            width=adjustWidth();
            setCurrentWidth(width);
            view.setContentWidth(width);
        }
        
        /// <summary>
        /// This method returns the <see cref="BoxView">view's</see> preferred Span for an given axis.<br>
        /// 
        /// When asking for a X Span &lt;
        /// <see cref="View.X_AXIS" />
        /// &gt; the value given from 
        /// <see cref="getPreferredWidth()" />
        /// will be returned.<br>
        /// 
        /// When asking for a Y Span &lt;
        /// <see cref="View.Y_AXIS" />
        /// &gt; the value given from 
        /// <see cref="getPreferredHeight()" />
        /// will be returned..<br>
        /// 
        /// This method is important when inside floating objects, the span shall be calculated
        /// </summary>
        /// <param name="axis"> the axis to have a current Span for.</param>
        /// <returns> the preferred Span in this axis.</returns>
        public virtual float getPreferredSpan(int axis)
        {
            if (axis == 0)
            {
                return (float)preferredWidth;
            }
            return (float)getPreferredHeight();
        }

        /// <summary>
        /// This method returns the current Span of the <see cref="BoxView">view</see> for an given axis.
        /// The width is the preferred width, the height the preferred height.
        /// </summary>
        /// <param name="axis"> the axis to have a current Span for.</param>
        /// <returns> the current Span in this axis.</returns>
        public virtual float getCurrentSpan(int axis)
        {
            if (axis == 0)
            {
                return (float)preferredWidth;
            }
            return (float)getPreferredHeight();
        }
        
        /// <summary>
        /// This method returns the <see cref="BoxView">view's</see> minimium Span for an given axis.<br>
        /// 
        /// When asking for a X Span &lt;
        /// <see cref="View.X_AXIS" />
        /// &gt; the value given from 
        /// <see cref="getMinimumWidth()" />
        /// will be returned.<br>
        /// 
        /// When asking for a Y Span &lt;
        /// <see cref="View.Y_AXIS" />
        /// &gt; the value given from 
        /// <see cref="getMinimumHeight()" />
        /// will be returned..<br>
        /// 
        /// This method is important when inside floating objects, the span shall be calculated
        /// </summary>
        /// <param name="axis"> the axis to have a minimum Span for. </param>
        /// <returns> the minimum Span in this axis.</returns>
        public virtual float getMinimumSpan(int axis)
        {
            return (float)((axis != 0)?(float)minimumHeight:(float)minimumWidth);
        }
        
        /// <summary>
        /// Returns the number of children in this Layout.
        /// </summary>
        /// <returns> the number of child elements.</returns>
        public virtual int getViewCount()
        {
            return childPositions.size();
        }
        
        /// <summary>
        /// this method returns the child position of a given child <see cref="BoxView">view</see>.<br>
        /// The childPosition is the known position, which allows this layout to draw the child in 
        /// the expected position. If You create a <see cref="Graphics"/> object, translated to this objects
        /// position, the child will appear on the point x=0, y=0
        /// </summary>
        /// <param name="childView"> the child to search a position for.</param>
        /// <returns> the position, if the child is known, null otherwise</returns>
        public virtual PositionInfo getChildPosition(BoxView childView)
        {
            Iterator iterator=childPositions.iterator();
            while (iterator.hasNext())
            {
                PositionInfo positionInfo;
                if ((positionInfo=(PositionInfo)iterator.next()).view==childView)
                {
                    return positionInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the location and the outer size of the child at the given index into the given rectangle.
        /// </summary>
        /// <param name="i"> the index of the child</param>
        /// <param name="rect"> the rectangle to fill</param>
        public virtual void getChildAllocation(int i,Rectangle rect)
        {
            PositionInfo positionInfo=(PositionInfo)childPositions.get(i);
            rect.setLocation(positionInfo.x,positionInfo.y);
            rect.setSize(positionInfo.view.getOuterWidth(),positionInfo.view.getOuterHeight());
        }
        
        /// <summary>
        /// This method simply updates the union <see cref="Rectangle"/> given. The values will simply
        /// take the area of both given rectangles, creating one big rectangle in the union.
        /// </summary>
        /// <param name="union">the union rectanlge</param>
        /// <param name="join">the rectangle to union with</param>
        public static void union(Rectangle union,Rectangle join)
        {
            // The union is built edge by edge, from the smaller minimum and the larger maximum.
            // The rectangle passed as union is changed in place.
            int num=(union.x>=join.x)?join.x:union.x;
            int num2=ByteCodeHelper.d2i(Math.max(union.getMaxX(),join.getMaxX()));
            union.x=num;
            union.width=num2-num;
            num=(union.y>=join.y)?join.y:union.y;
            num2=ByteCodeHelper.d2i(Math.max(union.getMaxY(),join.getMaxY()));
            union.y=num;
            union.height=num2-num;
        }
        
        /// <summary>
        /// This method simply updates the union <see cref="Rectangle"/> given. The values will simply
        /// take the area of both given rectangles, creating one big rectangle in the union.
        /// </summary>
        /// <param name="union">the union rectanlge</param>
        /// <param name="x">the x position of the second rectangle</param>
        /// <param name="y">the y position of the second rectangle</param>
        /// <param name="width">the width of the second rectangle</param>
        /// <param name="height">the height of the second rectangle</param>
        public static void union(Rectangle union,int x,int y,int width,int height)
        {
            int val=(union.x<x)?union.x:x;
            int num=((union.x+union.width>x+width)?(union.x+union.width):(x+width));
            union.x=val;
            union.width=num-val;
            val=((union.y<y)?union.y:y);
            num=((union.y+union.height>y+height)?(union.y+union.height):(y+height));
            union.y=val;
            union.height=num-val;
        }
        
        /// <summary>
        /// Setter for the width of this current layout
        /// </summary>
        /// <param name="currentWidth">the new width</param>
        public virtual void setCurrentWidth(int currentWidth)
        {
            this.currentWidth=currentWidth;
        }

        /// <summary>
        /// Setter for the height of this current layout
        /// </summary>
        /// <param name="currentHeight">the new height</param>
        public virtual void setCurrentHeight(int currentHeight)
        {
            this.currentHeight=currentHeight;
        }
        
        /// <summary>
        /// Setter for the layout container to change its preferred height
        /// </summary>
        /// <param name="preferredHeight">the new height</param>
        protected internal virtual void setPreferredHeight(int preferredHeight)
        {
            this.preferredHeight=preferredHeight;
        }

        /// <summary>
        /// Checks whether the width of this layout has to be adjusted again, because the view has no width set,
        /// is not in the flow and its parent offers more space than the preferred width.
        /// </summary>
        /// <returns>true, if a readjustment is required</returns>
        protected internal virtual bool isReadjustRequired()
        {
            // Only views without a CSS width and outside the normal flow qualify. A non-block
            // parent always forces a readjustment.
            if (view.getWidthUnit()==null && !view.isInFlow())
            {
                if (view.getParent() is BlockView)
                {
                    int parentWidth=((BlockView)view.getParent()).getLayout().getCurrentWidth();
                    if (parentWidth>preferredWidth)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// this method adjust the Width of this view it checks any outer views, such as parents,
        /// floating elements, or absolute elements to calculate the correct width, this box shall take,
        /// based on the given predictions.
        /// </summary>
        /// <returns>if the width is finally calculated, the width for the parent is returned.<br/>
        /// If the width is relative, the width for the parent is returned. Notice: this method does NOT
        /// set the width of the parent. It only returns the values, to set the value set <see cref="width"/> to
        /// the returned value.</returns>
        protected internal virtual int adjustWidth()
        {
            IBoxPainter box=view.getBox();
            LengthUnit widthUnit=view.getWidthUnit();
            int num=0;
            View parent=view.getParent();
            // num2 is 1 only when an explicit non-auto CSS width exists. All later branches test
            // it to decide whether the width is fixed by CSS or derived from the content and the
            // offsets.
            int num2=((widthUnit==null || widthUnit.isAuto())?0:1);
            if (view.isAbsolutePositioned())
            {
                // An absolutely positioned view measures against its nearest position root, not
                // its direct parent. The walk stops at the first BlockView that is a position
                // root, or at the first parent that is not a BlockView.
                while (parent is BlockView && !((BlockView)parent).isPositionRoot())
                {
                    parent=parent.getParent();
                }
            }
            if (parent is ILayouted)
            {
                num=((ILayouted)parent).getLayout().getCurrentWidth();
            }
            else if (parent is BoxView)
            {
                num=((BoxView)parent).getContentWidth();
            }
            else
            {
                // A parent that is neither layouted nor a BoxView, such as the root container,
                // gives no reference width. The view's own content width is then kept unchanged,
                // and min/max limits are not applied.
                return view.getContentWidth();
            }
            // Relative values must be refreshed against the parent width before the CSS width is
            // evaluated. Otherwise percentages would be resolved against a stale width.
            getView().updateRelativeValues(num);
            int num3;
            if (num2!=0)
            {
                // Absolute units ignore the reference value, so 1 is passed as a placeholder.
                // Relative units, such as percentages, are resolved against the parent width.
                num3=(widthUnit.isAbsolute()?Math.round(widthUnit.calculateValue(1f,view)):Math.round(widthUnit.calculateValue(num,view)));
            }
            else if (view is BlockView && (view.isFloating() || view.isAbsolutePositioned()))
            {
                // A floating or absolutely positioned block without a CSS width shrinks to its
                // preferred width plus one pixel, but never grows beyond the parent width. For
                // example, a parent width of 500 and a preferred width of 120 give 121, while a
                // parent width of 100 gives 100.
                num3=((parent is BlockView || parent is HtmlRootView) ? ((num>preferredWidth + 1)?(preferredWidth + 1):num) : num);
            }
            else if (parent is BlockView && view.isBlock())
            {
                // An in-flow block fills the parent width minus its own margins, borders and
                // paddings. Only table cells are held up at minimumWidth, so they do not shrink
                // below their content.
                int num4=num - box.getTotalWidthGain();
                num3=((num4<minimumWidth && view.isTableCell())?minimumWidth:num4);
            }
            else
            {
                num3=preferredWidth;
            }
            if (view.isAbsolutePositioned())
            {
                Element element=view.getElement();
                LengthUnit lengthUnit=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.LEFT);
                LengthUnit lengthUnit2=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.RIGHT);
                int num5=((lengthUnit!=null && lengthUnit.getType()!=-1)?1:0);
                int num6=((lengthUnit2!=null && lengthUnit2.getType()!=-1)?1:0);
                // This cast assumes the parent found above is a BoxView. The method returns
                // earlier for parents that are neither ILayouted nor BoxView.
                BoxView boxView=(BoxView)parent;
                int num7=0;
                int num8;
                // If left or right is set, the right edge starts at the container's content width.
                // An explicit width with left set gives right = left + width. Without a width, the
                // edge is moved in by the right offset.
                if (num5!=0 || num6!=0)
                {
                    num8=boxView.getContentWidth();
                    if (num5!=0)
                    {
                        num7=(int)lengthUnit.calculateValue((float)boxView.getContentWidth(),view);
                        if (num2!=0)
                        {
                            // When left and width are both set, right is ignored. For example,
                            // left 10 and width 200 give a right edge of 210 and a final width of
                            // 200.
                            num8=num7 + num3;
                        }
                        else if (num6!=0)
                        {
                            num8-=(int)lengthUnit2.calculateValue((float)boxView.getContentWidth(),view);
                        }
                    }
                    else
                    {
                        num8-=(int)lengthUnit2.calculateValue((float)boxView.getContentWidth(),view);
                        if (num2!=0)
                        {
                            // With only right and width set, left is derived backwards. For
                            // example, a container of 600 with right 50 gives an edge of 550; with
                            // width 200, left becomes 350.
                            num7=num8 - num3;
                        }
                    }
                }
                else
                {
                    int totalWidthGain=view.getBox().getTotalWidthGain();
                    if (parent is BlockView)
                    {
                        BlockView blockView=(BlockView)parent;
                        // Without left or right, the box starts at the position root's upper-left
                        // corner.
                        Point leftUpperCorner=blockView.getLeftUpperCorner(blockView);
                        num7=leftUpperCorner.x;
                    }
                    // If no width is set, the width is capped by the room left after the start
                    // offset and the box gains. For example, a content width of 400, a start of 30
                    // and gains of 20 allow at most 350.
                    num8=((num2!=0)?(num7 + num3):(num7 + Math.min(boxView.getContentWidth() - num7 - totalWidthGain,num3)));
                }
                // The final width is always the difference between the right and left edges,
                // whichever edges were set.
                num3=num8 - num7;
            }
            // minMaxControl is null when the view has no width or height constraint, so it is only
            // applied when needed. Only the width of the result is used here.
            if (minMaxControl!=null)
            {
                Dimension minMaxValues=minMaxControl.getMinMaxValues(true,num3,0);
                return minMaxValues.width;
            }
            return num3;
        }

        /// <summary>
        /// Calculates the height of this view from its css height. A percentage height is calculated relative to the
        /// height of the parent, which defines the size of this view.
        /// </summary>
        /// <returns>the height, or <code>Integer.MIN_VALUE</code> if the height is not defined or can not be calculated.</returns>
        protected internal virtual int adjustHeight()
        {
            LengthUnit heightUnit=view.getHeightUnit();
            if (heightUnit==null || heightUnit.isAuto())
            {
                // int.MinValue is the marker for "no usable height". Callers such as setFinalHight
                // test for exactly this value.
                return int.MinValue;
            }
            if (heightUnit.isAbsolute())
            {
                return Math.round(heightUnit.calculateValue(1f,view));
            }
            // Type 1 is the only type resolved against a parent height below. Any other
            // non-absolute type is evaluated with the placeholder reference of 1.
            if (heightUnit.getType()!=LengthUnit.REALTIVE)
            {
                return Math.round(heightUnit.calculateValue(1f,view));
            }
            float referenceHeight;
            int position=view.getPosition();
            // For a view whose position value is 2, a relative height is not resolved here. For
            // position 3, it resolves against the root viewport height instead.
            if (position==2)
            {
                return int.MinValue;
            }
            if (position==3)
            {
                referenceHeight=getRootHeight(view);
            }
            else
            {
                BoxView heightParent=getHeightParent(view);
                // If the height parent itself has no definite height, a relative height cannot be
                // resolved, so the height is left undefined. A null height parent counts as
                // defined and falls back to the root height.
                if (!hasDefinedHeight(heightParent))
                {
                    return int.MinValue;
                }
                referenceHeight=getHeight(view,heightParent,false);
            }
            // A negative reference height is treated as unresolvable and gives int.MinValue, never
            // a negative CSS height.
            if (referenceHeight>=0f)
            {
                return Math.round(heightUnit.calculateValue(referenceHeight,view));
            }
            return int.MinValue;
        }
        
        /// <summary>
        /// Returns the current height of an BoxView.<br>
        /// This height is derived from the given BoxView, but also takes margins, paddings and heights of
        /// the elements into account.
        /// </summary>
        /// <param name="view"> the view for which the height shall be retrieved</param>
        /// <returns> the height of the view, independently of any width, margin, or other css styles.</returns>
        private static int getRootHeight(BoxView view)
        {
            HtmlRootView hTMLRoot=view.getHTMLRoot();
            // With a text container, the viewport height is the reference; otherwise the root's
            // content height is used. Gains of the root and of its first child are then
            // subtracted. For example, a viewport of 800 with gains of 16 and 8 gives 776.
            int num=((view.getRenderContext().getTextContainer()!=null)?view.getRenderContext().getViewportHeight():((BlockView)hTMLRoot).getContentHeight());
            num-=hTMLRoot.getBox().getTotalHeightGain();
            if (((BlockView)hTMLRoot).getViewCount() > 0)
            {
                BoxView boxView=(BoxView)((BlockView)hTMLRoot).getView(0);
                num-=boxView.getBox().getTotalHeightGain();
            }
            return num;
        }
        
        /// <summary>
        /// This method returns the parent of a given view, which either defines the size of the view, or is the last
        /// valid parent of the view.
        /// </summary>
        /// <param name="view"> the view for which a parent shall be found</param>
        /// <returns> the parent for the view, or <code>null</code> if the last available parent is not a BoxView.</returns>
        public static BoxView getHeightParent(BoxView view)
        {
            View view2=view.getParent();
            // num is 1 when the view's own position value is 2. In that case an ancestor with
            // position value 1 also ends the search, in addition to those with values 2 or 3.
            int num=((view.getPosition()==cytanor.html.parser.converter.Position.ABSOLUTE)?1:0);
            while (view2 is BoxView)
            {
                BoxView boxView=(BoxView)view2;
                if (boxView.getPosition()==cytanor.html.parser.converter.Position.ABSOLUTE || boxView.getPosition()==cytanor.html.parser.converter.Position.FIXED || (num!=0 && boxView.getPosition()==cytanor.html.parser.converter.Position.RELATIVE))
                {
                    return boxView;
                }
                if (num==0)
                {
                    // Type -1 marks an unset length. Any set height, even an auto one, makes this
                    // ancestor the height parent; hasDefinedHeight later rejects auto.
                    if (boxView.getHeightUnit()!=null && boxView.getHeightUnit().getType()!=-1)
                    {
                        return boxView;
                    }
                    // For documents of HTML 4 or higher, the direct parent already ends the
                    // search, even without a height. The inner type test always holds, since the
                    // loop only runs on BoxViews.
                    if (((SolrivikHtmlDocument)view.getDocument()).getDocType().isHTML4OrHigher())
                    {
                        return (!(view2 is BoxView))?null:((BoxView)view2);
                    }
                }
                view2=view2.getParent();
            }
            return null;
        }
        
        /// <summary>
        /// This method determines, if the given view defines the available size for a view.
        /// </summary>
        /// <param name="v"> the view to check for size defining attributes.</param>
        /// <returns> true, if the view defines the size, false otherwise.</returns>
        private bool hasDefinedHeight(BoxView v)
        {
            if (v!=null)
            {
                return v.getHeightUnit() != null && !v.getHeightUnit().isAuto();
            }
            // A null height parent means the root will be used, and the root height is always
            // regarded as defined.
            return true;
        }
        
        /// <summary>
        /// Gets the correct height for a view, based on its type. <br>
        /// The view must not be relative direct to the size of the parent, element.<br>
        /// elements allowed are:
        /// <ul>
        ///  <li><code>ILayouted</code> for the height calculated in the Layout</li>
        ///  <li><code>BoxView</code> for the height determined in <code>getContentHeight()</code></li>
        /// </ul>
        /// </summary>
        /// <param name="current"> the current view for which the calculation should be made</param>
        /// <param name="v">   the view to retrieve the height from</param>
        /// <param name="includePadding"> flag, whether the height should include the padding of the given element</param>
        /// <returns>the height</returns>
        public static int getHeight(BoxView current,BoxView v,bool includePadding)
        {
            bool flag=includePadding?true:false;
            int result;
            if (v!=null)
            {
                // A layouted view reports its latest computed height, while plain BoxViews use
                // their content height. Padding is added only on request.
                int num=((!(v is ILayouted))?v.getContentHeight():(((ILayouted)v).getLayout().getCurrentHeight()));
                result=num + (flag?(v.getBox().getPadding().top + v.getBox().getPadding().bottom):0);
            }
            else
            {
                result=getRootHeight(current);
            }
            return result;
        }
        
        /// <summary>
        /// Returns the child element at a given position in the document. The level must not be the lowest
        /// level of possible views, as there might be views, which cover the text only partially, for example <code>display:table</code>
        /// </summary>
        /// <param name="block"> the view for which the child shall be searched</param>
        /// <param name="pos"> the position to query</param>
        /// <returns> the view, which covers the pos. or the current view, if the containing hasnt child views.</returns>
        private View getLeafViewAtPosition(View block,int pos)
        {
            int viewCount=block.getViewCount();
            for (int i=0; i<viewCount; i++)
            {
                View view=block.getView(i);
                // The start bound is inclusive and the end bound strict, so a position exactly on
                // a child's end offset does not descend into that child.
                if (view.getStartOffset() <= pos && pos < view.getEndOffset())
                {
                    return getLeafViewAtPosition(view,pos);
                }
            }
            return block;
        }

        /// <summary>
        /// Returns the child element of the view of this layout at a given position in the document.
        /// </summary>
        /// <param name="pos"> the position to query</param>
        /// <returns> the view, which covers the pos.</returns>
        protected internal virtual View getLeafViewAtPosition(int pos)
        {
            return getLeafViewAtPosition(view,pos);
        }

        /// <summary>
        /// Replaces the given view in its parent with the new views. Nothing happens, if the only new view is the old view
        /// in the same parent or if the old view is not found in its parent.
        /// </summary>
        /// <param name="oldView"> the view to replace</param>
        /// <param name="newViews"> the views to insert instead</param>
        public static void replace(View oldView,View[] newViews)
        {
            View parent=oldView.getParent();
            int viewCount=parent.getViewCount();
            // Replacing a view by itself in the same parent is skipped to avoid a needless
            // structure change.
            if (newViews!=null && newViews.Length==1 && oldView==newViews[0] && parent==newViews[0].getParent())
            {
                return;
            }
            int index=0;
            while (index<viewCount && oldView!=parent.getView(index))
            {
                index++;
            }
            // Nothing is replaced if oldView is not among the parent's children.
            if (index<viewCount)
            {
                parent.replace(index,1,newViews);
            }
        }

        /// <summary>
        /// Mirrors the x positions of the children in the given index range between the left and the right bound.
        /// </summary>
        /// <param name="innerStart"> the index of the first child</param>
        /// <param name="innerEnd"> the index of the last child</param>
        /// <param name="leftBound"> the left bound</param>
        /// <param name="rightBound"> the right bound</param>
        protected internal virtual void reverseOrder(int innerStart,int innerEnd,int leftBound,int rightBound)
        {
            for (int i=innerStart; i<=innerEnd; i++)
            {
                PositionInfo positionInfo=(PositionInfo)childPositions.get(i);
                // This mirrors each child inside the bounds while keeping its width. For example,
                // with bounds 0 and 100, a child at x 10 of width 20 moves to x 70.
                positionInfo.x=rightBound - (positionInfo.x + positionInfo.width - leftBound);
            }
        }

        /// <summary>
        /// Sets the final height of this layout, based on the calculated height, the css height and the top and bottom
        /// values of an absolute positioned view. The span will be enlarged to the css height.
        /// </summary>
        /// <param name="cssHeight"> the height given by css, or <code>Integer.MIN_VALUE</code></param>
        /// <param name="calculatedHeight"> the height calculated from the content</param>
        /// <param name="span"> the span of this layout</param>
        protected internal virtual void setFinalHight(int cssHeight,int calculatedHeight,Rectangle span)
        {
            if (view.isAbsolutePositioned())
            {
                View parent=view.getParent();
                while (parent is BlockView && !((BlockView)parent).isPositionRoot())
                {
                    parent=parent.getParent();
                }
                if (parent is BlockView)
                {
                    BlockView positionRoot=(BlockView)parent;
                    Element element=view.getElement();
                    LengthUnit top=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.TOP);
                    LengthUnit bottom=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.BOTTOM);
                    int start=0;
                    // The outer height is the calculated content height plus the view's margins,
                    // borders and paddings.
                    int outerHeight=calculatedHeight + view.getOuterHeight() - view.getContentHeight();
                    int end=outerHeight;
                    if (top!=null && top.getType()!=-1)
                    {
                        int offset=(int)top.calculateValue(positionRoot.getContentHeight(),view);
                        start+=offset;
                        end+=offset;
                    }
                    if (bottom!=null && bottom.getType()!=-1)
                    {
                        int rootHeight=positionRoot.getContentHeight();
                        // A bottom offset fixes the lower edge against the position root's content
                        // height. If top is also set, the box stretches between both offsets.
                        end=(int)(rootHeight - bottom.calculateValue(rootHeight,view));
                        if (top==null || top.getType()==-1)
                        {
                            start=end - outerHeight;
                        }
                        // The end is clamped so the height computed next is never negative.
                        if (end<start)
                        {
                            end=start;
                        }
                    }
                    calculatedHeight=end - start;
                }
            }
            setCurrentHeight(calculatedHeight);
            // A relative height that adjustHeight could not resolve gets a second try after
            // layout, now measured against the parent height including its padding.
            if (cssHeight==int.MinValue && view.getHeightUnit()!=null && view.getHeightUnit().getType()==LengthUnit.REALTIVE)
            {
                BoxView heightParent=getHeightParent(view);
                if (hasDefinedHeight(heightParent) || view.getPosition()==cytanor.html.parser.converter.Position.ABSOLUTE)
                {
                    int parentHeight=getHeight(view,heightParent,true);
                    if (parentHeight!=int.MinValue)
                    {
                        cssHeight=(int)view.getHeightUnit().calculateValue(parentHeight,view);
                    }
                }
            }
            if (cssHeight!=int.MinValue)
            {
                // For display value 12, the CSS height only ever enlarges the result and leaves
                // margins alone.
                if (view.getDisplay()==DisplayValue.TABLE_CELL)
                {
                    if (cssHeight>calculatedHeight)
                    {
                        span.height=Math.max(span.height,cssHeight);
                        setCurrentHeight(cssHeight);
                    }
                }
                else
                {
                    if (cssHeight>span.height)
                    {
                        Insets margins=view.getMargins();
                        // When the CSS height exceeds the span, the bottom margin is set to the
                        // excess if it fits into the existing margin, and to 0 otherwise. This
                        // changes the Insets object that getMargins returned.
                        margins.bottom=(cssHeight - span.height<=margins.bottom)?(cssHeight - span.height):0;
                    }
                    span.height=Math.max(span.height,cssHeight);
                    setCurrentHeight(cssHeight);
                }
            }
        }

        /// <summary>
        /// Moves the given position by the left/right and top/bottom values of a relative positioned view.
        /// Right has priority over left, bottom over top. Percentage values are ignored.
        /// </summary>
        /// <param name="info"> the position to move</param>
        public static void offsetRelative(ViewPosition info)
        {
            Element element=info.view.getElement();
            LengthUnit left=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.LEFT);
            LengthUnit right=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.RIGHT);
            // Type 1 lengths are skipped, and the offsets are evaluated against the view's font
            // size. When both right and left are set, only right applies, and likewise bottom wins
            // over top.
            if (right!=null && right.getType()!=LengthUnit.AUTO && right.getType()!=LengthUnit.REALTIVE)
            {
                info.x=(int)(info.x - right.calculateValue(info.view.getFontSize(),info.view));
            }
            else if (left!=null && left.getType()!=LengthUnit.AUTO && left.getType()!=LengthUnit.REALTIVE)
            {
                info.x=(int)(info.x + left.calculateValue(info.view.getFontSize(),info.view));
            }
            LengthUnit top=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.TOP);
            LengthUnit bottom=(LengthUnit)StyleResolver.getAttributeValue(element,AttributeFinder.BOTTOM);
            if (bottom!=null && bottom.getType()!=LengthUnit.AUTO && bottom.getType()!=LengthUnit.REALTIVE)
            {
                info.y=(int)(info.y - bottom.calculateValue(info.view.getFontSize(),info.view));
            }
            else if (top!=null && top.getType()!=LengthUnit.AUTO && top.getType()!=LengthUnit.REALTIVE)
            {
                info.y=(int)(info.y + top.calculateValue(info.view.getFontSize(),info.view));
            }
        }
        
        /// <summary>
        /// This method calculates the width of this element and all its child elements.
        /// </summary>
        /// <param name="widthOnly"> is a flag to determine whether the min/max values shall be calculated or the
        ///  width and height values shall undergo the calculation.</param>
        /// <param name="w"> the width to place in the calculation</param>
        /// <param name="h"> the height to place in the calculation</param>
        /// <returns> the adjusted width and height values in the <code>Dimension</code> object, or <code>null</code> if the style settings
        ///  are undefined.</returns>
        protected internal virtual Dimension applyMinMaxValue(bool widthOnly,int w,int h)
        {
            if (minMaxControl!=null)
            {
                return minMaxControl.getMinMaxValues(widthOnly, w, h);
            }
            return null;
        }

        /// <summary>
        /// Returns the most fitting <code>FontMetrics</code> object based on the current availability of the editorpane component.
        /// </summary>
        /// <returns>The generated <code>FontMetrics</code> object</returns>
        protected internal virtual FontMetrics getFallbackFontMetrics()
        {
            Font font=view.getRenderContext().getFont(view);
            JEditorPane textContainer=view.getRenderContext().getTextContainer();
            FontMetrics fontMetrics=((textContainer!=null)?((Component)textContainer).getFontMetrics(font):Toolkit.getDefaultToolkit().getFontMetrics(font));
            // Some fonts return metrics with zero height. They are replaced by the fallback family
            // with the same size and style, so line heights never become zero.
            if (fontMetrics.getHeight()==0 && font.getSize() > 0)
            {
                font=FALLBACK_FONT.deriveFont(font.getSize2D()).deriveFont(font.getStyle());
                fontMetrics=((textContainer!=null)?((Component)textContainer).getFontMetrics(font):Toolkit.getDefaultToolkit().getFontMetrics(font));
            }
            return fontMetrics;
        }
        
        /// <summary>
        /// Simple toString method, to find views and their layout faster in debug.
        /// </summary>
        /// <returns> the name of the layout and the view this uses as String.</returns>
        public override string toString()
        {
            return new StringBuilder().append(getClass().getSimpleName()).append(" for ").append(view.toString()).toString();
        }
        
        /// <summary>
        /// Getter for the child View, which is in the flow.
        /// </summary>
        /// <param name="parent"> the parent View</param>
        /// <param name="firstOne"> true if we search for the first view instead of the last one</param>
        /// <returns> the View beeing in flow or null if none was found.</returns>
        protected internal virtual View getChild(BoxView parent,bool firstOne)
        {
            bool flag=firstOne;
            int result=0;
            int num=0;
            int num2=1;
            int viewCount=parent.getViewCount();
            if (flag)
            {
                // A list item's marker sits at index 0. The forward search therefore starts at 1,
                // and the backward search stops before reaching index 0.
                if (parent.isListItemWithMarker())
                {
                    result=1;
                }
            }
            else
            {
                if (parent.isListItemWithMarker())
                {
                    num=1;
                }
                result=viewCount - 1;
                num2=-1;
            }
            // The loop runs in either direction: forward with a step of 1, or backward with a step
            // of -1 down to the lower bound num.
            for (int i=result; i>=num && i<viewCount; i+=num2)
            {
                View view=parent.getView(i);
                if (view is BoxView && ((BoxView)view).isInFlow())
                {
                    return view;
                }
            }
            return null;
        }

        [System.Serializable]
        public class ViewPosition : Rectangle
        {
            private const long serialVersionUID = 1L;

            /// <summary>
            /// the view which contains the position
            /// </summary>
            public BoxView view;
            
            /// <summary>
            /// Constructor to initialize an empty ViewPosition Object.
            /// </summary>
            public ViewPosition()
            {
            }
            
            protected ViewPosition(SerializationInfo info,StreamingContext context)
                : base(info,context)
            {
            }
        }

        /// <summary>
        /// this class is used to have the locations and some meta-informations available about a child in the layout.
        /// <br/>For example, this allows the Layout to store wether a child is floating or not. Or the layout could 
        /// store whether an child should be painted with the context of the layout, or with its context.<br/>
        /// The painting will organize the painting through this
        /// </summary>
        [System.Serializable]
        public class PositionInfo : ViewPosition
        {
            private const long serialVersionUID = 1L;
            
            public short baseline;
            public byte vAlign;
            
            /// <summary>
            /// indecator is the view a variable space element
            /// </summary>
            public bool isVarSpace;
            
            /// <summary>
            /// indecator is the view a fxed variable space element
            /// </summary>
            public bool isFixed;
            public bool isLayouted;
            
            /// <summary>
            /// defines whether the child element should be displayed in the alignment of the current layout<br>
            /// If <code>true</code>, the childs alignment will be adjusted corresponding to its positioning (such as, floated left/right will be aligned correctly)
            /// If <code>false</code>, the childs alignment will always be inherited from the parents alignment.</br>
            /// </summary>
            public bool paintInFlow;
            
            /// <summary>
            /// the outer instance of Layout
            /// </summary>
            internal Layout owner;
            
            /// <summary>
            /// Creates the position information for a child view of the given layout.
            /// </summary>
            /// <param name="layout"> the layout, which contains the child</param>
            /// <param name="viewToPosition"> the child view</param>
            public PositionInfo(Layout layout,BoxView viewToPosition)
            {
                owner=layout;
                isVarSpace=false;
                isFixed=false;
                isLayouted=false;
                paintInFlow=true;
                view=viewToPosition;
                if (view is VariableSpaceView)
                {
                    isVarSpace=true;
                    isFixed=((VariableSpaceView)view).isFixed() || view.isBreak();
                }
                if (viewToPosition is ILayouted)
                {
                    isLayouted=true;
                }
            }
            
            protected PositionInfo(SerializationInfo info,StreamingContext context)
                : base(info,context)
            {
            }
            
            /// <summary>
            /// This is a simple toString method for debugging purposes.
            /// </summary>
            /// <returns> the string representation of this Object</returns>
            public override string toString()
            {
                return new StringBuilder().append("Position for ").append(view).append(" is ").append(x).append(":").append(y)
                    .append(" width:")
                    .append(width)
                    .toString();
            }
        }
    }
}
