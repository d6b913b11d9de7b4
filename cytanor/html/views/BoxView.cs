/*
 * Abstract base for views that draw one CSS box over a Swing text element, caching resolved style
 * values (display, float, position, white-space, alignment, visibility, font size, line height)
 * and keeping outer and content sizes consistent with the border and padding insets held by an
 * IBoxPainter. Attaching a view through setParent fetches the render context from the HTML root,
 * then setPropertiesFromAttributes resolves style through StyleResolver and creates the box
 * painter last. Subclasses supply the layout passes, while the status values set here climb the
 * parent chain so ancestors know layout work is pending. A view may also be narrowed to a
 * sub-range of its element's text through setStartAndEndOffset.
 */
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views.layouts;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using javax.swing.text;

namespace cytanor.html.views
{
	// http://www.w3.org/TR/CSS2/box.html
	public abstract class BoxView : View
	{
		/// <summary>Class-initialisation hook the view factory calls before creating a view (no work in .NET).</summary>
		public static void ensureInitialized()
		{
		}

		public const int BASELINE = 2;
		/// <summary>
		/// Status values are compared numerically by propagateStatus, so a higher value on a child
		/// raises a parent holding a lower one; performPreLayout only descends into children whose
		/// status is 2.
		/// </summary>
		public const int STATUS_UPTODATE = 0;
		public const int STATUS_REQ_LAYOUT = 1;
		public const int STATUS_REQ_PRELAYOUT = 2;

		/// <summary>
		/// The MODE_* values choose which inset group getBaseInsets reads, and getLengthInt uses
		/// them to decide which relative flag to set; updateRelativeValues passes the literals 2
		/// and 1 for margin and padding.
		/// </summary>
		private const int MODE_BORDER = 0;

		protected internal const int MODE_PADDING = 1;

		protected internal const int MODE_MARGIN = 2;

		/// <summary>
		/// Created at the end of setPropertiesFromAttributes; the size setters, inset getters,
		/// colour accessors and paint all dereference it, so they need a view that has been
		/// attached to a parent.
		/// </summary>
		private IBoxPainter box;

		/// <summary>
		/// Null when the style gives no width; isWidthSet and getResizeWeight both rely on that.
		/// </summary>
		private LengthUnit widthUnit;

		private LengthUnit heightUnit;

		/// <summary>
		/// The four size fields are kept in step by setSize, setSizeContent and setContentWidth:
		/// outer equals content plus border plus padding on that axis.
		/// </summary>
		private int contentWidth = 0;

		private int contentHeight = 0;

		private int outerWidth = 0;

		private int outerHeight = 0;

		private int contentVerticalOffset = 0;

		/// <summary>
		/// Inherited from a BoxView parent when the element has no font size of its own.
		/// </summary>
		private float fontSize = 12f;

		/// <summary>
		/// Together with length this can narrow the view to part of its element: offset is relative
		/// to the element's start, and a length of -1 means the element's own end is used.
		/// </summary>
		private int offset = 0;

		private int length = -1;

		private bool marker = false;

		/// <summary>
		/// Set to 2 by the constructor, so every new view is picked up by its parent's
		/// performPreLayout.
		/// </summary>
		private int status;

		private bool breakElement = false;

		private byte visibility = 0;

		private LengthUnit lineHeight = null;

		private byte vAlign = 1;

		/// <summary>
		/// Cached answer of isListItemWithMarker; null means it has not been computed yet.
		/// </summary>
		private Boolean listItemWithMarker = null;

		/// <summary>
		/// A value of 255 is treated as unset by getJustification, which then falls back on the
		/// text direction.
		/// </summary>
		private byte justification;

		private short firstLineBaseLine = 0;

		private byte whiteSpace = 0;

		private ViewPainter painter;

		private HtmlRootView root;

		private RenderContext renderContext;

		/// <summary>
		/// Kept at 0xFF unless a block has an auto left or right margin: 1 when both are auto, 2
		/// when only the left is, 0 when only the right is. getAutoMarginJustify reads 0xFF as -1.
		/// </summary>
		private byte autoMarginJustify = 0xFF;

		private byte clear = 0;

		private byte overflow = 0;

		private byte display = DisplayValue.BLOCK;

		private byte position = 0;

		private byte floatValue = 0;

		private byte direction = 0;

		private byte bidi = 0;

		private bool nativeLTR = true;

		/// <summary>
		/// Set by factoryPreset so the next setBlockProperties keeps the given float, display and
		/// position instead of reading the style; cleared after that one use.
		/// </summary>
		private bool preset = false;

		private object elementName = null;

		/// <summary>
		/// Created on first addBoxPainter and keyed by Element.
		/// </summary>
		private HashMap childPainters;

		/// <summary>
		/// Both flags are only ever switched on, by getLengthInt, when this element's own margin or
		/// padding is relative or in em; updateRelativeValues then recomputes those insets.
		/// </summary>
		private bool relativeMargin = false;

		private bool relativePadding = false;

		public abstract void performLayoutWidth();

		public abstract Rectangle performLayout(bool b);

		public abstract void performLayoutVAlign(int i);

		/// <summary>
		/// The values only win over the style for the next setBlockProperties call, which clears
		/// preset again.
		/// </summary>
		public virtual void factoryPreset(byte floatValue, byte display, byte position)
		{
			this.floatValue = floatValue;
			this.display = display;
			this.position = position;
			this.preset = true;
		}

		public virtual RenderContext getRenderContext()
		{
			return this.renderContext;
		}

		public virtual void setMarker(bool isMarker)
		{
			this.marker = isMarker;
		}

		public virtual float getFontSize()
		{
			return this.fontSize;
		}

		/// <summary>
		/// Found lazily by asking the parent and cached afterwards, so it needs either setRoot on
		/// this view or a chain of BoxView parents ending at one whose root is known; a non-BoxView
		/// parent makes the cast fail.
		/// </summary>
		public virtual HtmlRootView getHTMLRoot()
		{
			if (this.root == null)
			{
				View parent = base.getParent();
				this.root = ((BoxView)parent).getHTMLRoot();
			}
			return this.root;
		}

		/// <summary>
		/// The constructor resets the fields to their initial values and sets status 2 so the view
		/// needs pre-layout. With a null element it returns early, leaving elementName null and
		/// breakElement false. The painter stays null here; the two-argument constructor sets it
		/// afterwards.
		/// </summary>
		public BoxView(Element elem) : base(elem)
		{
			this.contentWidth = 0;
			this.contentHeight = 0;
			this.outerWidth = 0;
			this.outerHeight = 0;
			this.contentVerticalOffset = 0;
			this.fontSize = 12f;
			this.length = -1;
			this.marker = false;
			this.visibility = 0;
			this.vAlign = 1;
			this.listItemWithMarker = null;
			this.firstLineBaseLine = 0;
			this.whiteSpace = 0;
			this.autoMarginJustify = byte.MaxValue;
			this.overflow = 0;
			this.display = DisplayValue.BLOCK;
			this.position = 0;
			this.floatValue = 0;
			this.direction = 0;
			this.bidi = 0;
			this.nativeLTR = true;
			this.status = 2;
			this.relativeMargin = false;
			this.relativePadding = false;
			if (elem == null)
			{
				return;
			}
			this.elementName = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
			// Tag constants are compared by reference, so only the shared HTML.Tag.BR instance
			// marks a line break.
			this.breakElement = (this.elementName == HTML.Tag.BR);
			Document document = elem.getDocument();
			if (document is SolrivikHtmlDocument)
			{
				((SolrivikHtmlDocument)document).checkInit(elem);
			}
			this.painter = null;
		}

		/// <summary>
		/// Does nothing until the view has a parent; setParent calls it right after attaching. Each
		/// style value only overwrites its field when the resolver returns non-null, so earlier
		/// values persist otherwise. Content elements skip clear, visibility and the block
		/// properties. The box painter is created last because createBoxPainter depends on the
		/// display value that setBlockProperties fills in.
		/// </summary>
		protected internal virtual void setPropertiesFromAttributes(bool inline)
		{
			if (this.getParent() == null)
			{
				return;
			}
			WhiteSpace whiteSpace = (WhiteSpace)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.WHITE_SPACE);

			if (whiteSpace != null)
			{
				this.whiteSpace = (byte)whiteSpace.getValue();
			}
			VerticalAlign verticalAlign = (VerticalAlign)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.VERTICAL_ALIGN);
			if (verticalAlign != null)
			{
				this.vAlign = (byte)verticalAlign.getAlign();
			}
			if (this.elementName != HTML.Tag.CONTENT)
			{
				ClearValue clearValue = (ClearValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.CLEAR);
				if (clearValue != null)
				{
					this.clear = (byte)clearValue.getClear();
				}
				VisibilityValue visibilityValue = (VisibilityValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.VISIBILITY);
				if (visibilityValue != null)
				{
					this.visibility = (byte)visibilityValue.getVisibility();
				}
				this.setBlockProperties();
			}
			// The font size comes in three forms: when absent it is inherited from a BoxView
			// parent, a Float is used as given, and anything else is taken as a FontSize and
			// computed against this view.
			object attrValue = this.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
			if (attrValue == null)
			{
				if (getParent() is BoxView)
					fontSize = ((BoxView)getParent()).getFontSize();
			}
			else if (attrValue.GetType() == typeof(Float))
			{
				fontSize = ((Float)attrValue).floatValue();
			}
			else
			{
				fontSize = ((FontSize)attrValue).getValue(this);
			}
			// Unlike the values above, the line height is overwritten even when the resolver
			// returns null.
			this.lineHeight = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.LINE_HEIGHT);
			this.box = this.createBoxPainter();
		}

		protected internal virtual bool hasRelativeMargin()
		{
			return this.relativeMargin;
		}

		/// <summary>
		/// Builds insets in java.awt.Insets order (top, left, bottom, right) for the group chosen
		/// by type; reference is the base length that relative values are computed from, such as
		/// the parent width. An all-zero result or an unknown type returns the shared EMPTY_INSETS
		/// instance instead of a new object.
		/// </summary>
		internal virtual Insets getBaseInsets(int type, int reference, Element refElement)
		{
			Insets insets = null;
			switch (type)
			{
				case BoxView.MODE_BORDER:
					insets = new Insets(
						this.getLengthInt(refElement, AttributeFinder.BORDER_TOP_WIDTH, type, reference),
						this.getLengthInt(refElement, AttributeFinder.BORDER_LEFT_WIDTH, type, reference),
						this.getLengthInt(refElement, AttributeFinder.BORDER_BOTTOM_WIDTH, type, reference),
						this.getLengthInt(refElement, AttributeFinder.BORDER_RIGHT_WIDTH, type, reference));
					break;
				case BoxView.MODE_PADDING:
					insets = new Insets(
						this.getLengthInt(refElement, AttributeFinder.PADDING_TOP, type, reference),
						this.getLengthInt(refElement, AttributeFinder.PADDING_LEFT, type, reference),
						this.getLengthInt(refElement, AttributeFinder.PADDING_BOTTOM, type, reference),
						this.getLengthInt(refElement, AttributeFinder.PADDING_RIGHT, type, reference));
					break;
				case BoxView.MODE_MARGIN:
					insets = new Insets(
						this.getLengthInt(refElement, AttributeFinder.MARGIN_TOP, type, reference),
						this.getLengthInt(refElement, AttributeFinder.MARGIN_LEFT, type, reference),
						this.getLengthInt(refElement, AttributeFinder.MARGIN_BOTTOM, type, reference),
						this.getLengthInt(refElement, AttributeFinder.MARGIN_RIGHT, type, reference));
					break;
			}
			if (insets == null || IBoxPainter.EMPTY_INSETS.equals(insets))
			{
				return IBoxPainter.EMPTY_INSETS;
			}

			return insets;
		}

		protected internal virtual bool hasRelativePadding()
		{
			return this.relativePadding;
		}

		/// <summary>
		/// A missing or auto length gives 0. Only for this view's own element do relative and em
		/// units set the relative flags, with the OR keeping a flag once it is on. For em the
		/// reference becomes the truncated font size, so 12.7 becomes 12 before calculateValue
		/// runs. The float result is rounded to the nearest integer.
		/// </summary>
		private int getLengthInt(Element elem, AttributeFinder finder, int type, int reference)
		{
			LengthUnit lengthUnit = (LengthUnit)StyleResolver.getAttributeValue(elem, finder);
			if (lengthUnit == null || lengthUnit.getType() == LengthUnit.AUTO)
			{
				return 0;
			}
			if ((lengthUnit.getType() == LengthUnit.REALTIVE && elem == this.getElement()))
			{
				this.relativeMargin = (this.hasRelativeMargin() || type == BoxView.MODE_MARGIN);
				this.relativePadding = (this.hasRelativePadding() || type == BoxView.MODE_PADDING);
			}
			if ((lengthUnit.getType() == LengthUnit.EM && elem == this.getElement()))
			{
				reference = (int)this.getFontSize();
				this.relativeMargin = (this.hasRelativeMargin() || type == BoxView.MODE_MARGIN);
				this.relativePadding = (this.hasRelativePadding() || type == BoxView.MODE_PADDING);
			}
			float num = lengthUnit.calculateValue(reference, this);
			return Math.round(num);
		}

		/// <summary>
		/// Reads width, height, overflow and text alignment, then display, float and position
		/// unless factoryPreset supplied them. Position is only looked up while it is still static,
		/// so a value set earlier through setPosition or a preset is kept. Direction and
		/// unicode-bidi follow, and auto margins are checked for block boxes only.
		/// </summary>
		protected internal virtual void setBlockProperties()
		{
			this.widthUnit = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.WIDTH);
			this.heightUnit = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.HEIGHT);
			Overflow overflow = (Overflow)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.OVERFLOW);
			if (overflow != null)
			{
				this.overflow = (byte)overflow.getOverflow();
			}
			TextAlign textAlign = (TextAlign)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.TEXT_ALIGN);
			if (textAlign != null)
			{
				this.justification = (byte)textAlign.getJustification();
			}
			if (!this.preset)
			{
				if (this.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.CONTENT)
				{
					this.display = DisplayValue.INLINE;
				}
				else
				{
					DisplayValue displayValue = (DisplayValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.DISPLAY);
					this.display = (byte)((displayValue == null) ? DisplayValue.BLOCK : displayValue.getDisplay());
				}
				FloatValue floatValue = (FloatValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.FLOAT);
				if (floatValue != null)
				{
					this.floatValue = (byte)floatValue.getFloat();
				}
				if (this.position == cytanor.html.parser.converter.Position.STATIC)
				{
					cytanor.html.parser.converter.Position position = (cytanor.html.parser.converter.Position)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.POSITION);
					if (position != null)
					{
						this.position = (byte)position.getPosition();
					}
				}
			}
			this.preset = false;
			Direction direction = (Direction)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.DIRECTION);
			if (direction != null)
			{
				this.direction = (byte)direction.getValue();
			}
			UnicodeBidi bidi = (UnicodeBidi)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.UNICODEBIDI);
			if (bidi != null)
			{
				this.bidi = (byte)bidi.getValue();
			}
			if (this.isBlock())
			{
				LengthUnit marginLeft = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.MARGIN_LEFT);
				LengthUnit lengthUnit = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.MARGIN_RIGHT);
				if (marginLeft != null && marginLeft.isAuto())
				{
					if (lengthUnit != null && lengthUnit.isAuto())
					{
						this.autoMarginJustify = 1;
					}
					else
					{
						this.autoMarginJustify = 2;
					}
				}
				else
				{
					if (lengthUnit != null && lengthUnit.isAuto())
					{
						this.autoMarginJustify = 0;
					}
				}
			}
		}

		/// <summary>
		/// Table cells get their own painter type; every other display value goes through
		/// BoxPainter.createBoxPainter.
		/// </summary>
		protected internal virtual IBoxPainter createBoxPainter()
		{
			if ((int)this.display == DisplayValue.TABLE_CELL)
			{
				return new TableBoxPainter(this);
			}
			return BoxPainter.createBoxPainter(this);
		}

		/// <summary>
		/// Implied elements always count as blocks; for everything else CSSRules decides.
		/// </summary>
		public virtual bool isBlock()
		{
			object attribute = this.getAttributes().getAttribute(StyleConstants.NameAttribute);
			if (attribute == HTML.Tag.IMPLIED)
			{
				return true;
			}
			return CSSRules.isBlockFormatRequired(this);
		}

		/// <summary>
		/// True when direction is 0, or when unicode-bidi is 0 and the view is marked native
		/// left-to-right.
		/// </summary>
		public virtual bool isLTR()
		{
			return ((int)this.bidi == 0 && this.nativeLTR) || (int)this.direction == 0;
		}

		/// <summary>
		/// When unset (255) this returns 0 for left-to-right and 2 otherwise; getAlignment maps 0
		/// to 0f, 2 to 1f and any other value to 0.5f.
		/// </summary>
		public virtual int getJustification()
		{
			if ((int)this.justification == 255)
			{
				return this.isLTR() ? 0 : 2;
			}
			return (int)this.justification;
		}

		/// <summary>
		/// The height is clamped to at least 1, as getOuterHeight also does; the width getters are
		/// not clamped.
		/// </summary>
		public virtual int getContentHeight()
		{
			return (this.contentHeight > 1) ? this.contentHeight : 1;
		}

		/// <summary>
		/// Linear search over children using half-open ranges [start, end); the first match wins
		/// and -1 means no child covers the position.
		/// </summary>
		public virtual int getViewIndex(int pos)
		{
			int viewCount = this.getViewCount();
			for (int i = 0; i < viewCount; i++)
			{
				View view = this.getView(i);
				if (pos >= view.getStartOffset() && pos < view.getEndOffset())
				{
					return i;
				}
			}
			return -1;
		}

		public virtual int getVisibility()
		{
			return (int)this.visibility;
		}

		/// <summary>
		/// Only a leaf view (no children) with a painter can be cancelled, and only when the
		/// painter's paint returns false.
		/// </summary>
		protected internal virtual bool isCanceledByPainter(Graphics g, Shape allocation)
		{
			ViewPainter viewPainter = this.getPainter();
			return viewPainter != null && this.getViewCount() == 0 && !viewPainter.paint(g, allocation);
		}

		public virtual ViewPainter getPainter()
		{
			return this.painter;
		}

		public virtual bool isFloating()
		{
			return CSSRules.isFloating((int)this.position, (int)this.floatValue);
		}

		public virtual bool isAbsolutePositioned()
		{
			return (int)this.position >= cytanor.html.parser.converter.Position.ABSOLUTE;
		}

		public virtual int getStatus()
		{
			return this.status;
		}

		/// <summary>
		/// Only recurses into children whose status is 2 and does no work on this view itself;
		/// every child must be a BoxView for the cast.
		/// </summary>
		public virtual void performPreLayout()
		{
			int viewCount = this.getViewCount();
			for (int i = 0; i < viewCount; i++)
			{
				BoxView view = (BoxView)this.getView(i);
				if (view != null && view.getStatus() == 2)
				{
					view.performPreLayout();
				}
			}
		}

		/// <summary>
		/// Both overloads hand the request to the parent; without a parent nothing happens.
		/// </summary>
		public virtual void forceLayout()
		{
			View parent = this.getParent();
			if (parent != null)
			{
				((BoxView)parent).forceLayout();
			}
		}

		public virtual void forceLayout(long timeout)
		{
			if (this.getParent() != null)
			{
				((BoxView)this.getParent()).forceLayout(timeout);
			}
		}

		/// <summary>
		/// The parent is raised only when its status is lower, and its own setStatus repeats the
		/// step, so the value climbs until it reaches an ancestor that already holds it or a higher
		/// one. For example, setting 1 on a child whose parent has 0 and grandparent has 2 raises
		/// the parent and stops at the grandparent.
		/// </summary>
		private void propagateStatus(int status)
		{
			this.status = status;
			View parent = this.getParent();
			if (parent is BoxView)
			{
				BoxView boxView = (BoxView)parent;
				if (boxView.getStatus() < status)
				{
					boxView.setStatus(status);
				}
			}
		}

		/// <summary>
		/// Any non-zero status first calls the root's blockOnLayoutRunning and then propagates
		/// upward; 0 only changes this view. setStatusLocal changes the field without touching the
		/// root or the parents.
		/// </summary>
		public virtual void setStatus(int status)
		{
			if (status != 0)
			{
				this.getHTMLRoot().blockOnLayoutRunning();
				this.propagateStatus(status);
				return;
			}
			this.status = status;
		}

		public virtual int getOuterWidth()
		{
			return this.outerWidth;
		}

		public virtual int getOuterHeight()
		{
			return (this.outerHeight > 1) ? this.outerHeight : 1;
		}

		public BoxView(Element elem, ViewPainter painter) : this(elem)
		{
			this.painter = painter;
		}

		public virtual IBoxPainter getBox()
		{
			return this.box;
		}

		/// <summary>
		/// Re-setting the same parent is a no-op, which avoids resolving the style again. Attaching
		/// needs base.setParent first so getHTMLRoot can walk the new parent chain; detaching
		/// resets the box painter.
		/// </summary>
		public override void setParent(View parent)
		{
			if (this.getParent() != null && this.getParent() == parent)
			{
				return;
			}
			base.setParent(parent);
			if (parent != null)
			{
				this.renderContext = this.getHTMLRoot().getRenderContext();
				this.setPropertiesFromAttributes(false);
			}
			else
			{
				if (this.box != null)
				{
					this.box.reset();
				}
			}
		}

		/// <summary>
		/// Recomputes relative margins or padding against parentWidth, but only where getLengthInt
		/// found relative units on this element.
		/// </summary>
		public virtual void updateRelativeValues(int parentWidth)
		{
			if (this.hasRelativeMargin())
			{
				this.box.setMargins(this.getBaseInsets(2, parentWidth, this.getElement()));
			}
			if (this.hasRelativePadding())
			{
				this.box.setPadding(this.getBaseInsets(1, parentWidth, this.getElement()));
			}
		}

		/// <summary>
		/// Goes around the override, so neither style resolution nor the render context update or
		/// painter reset happens.
		/// </summary>
		protected internal void changeOnlyParent(View parent)
		{
			base.setParent(parent);
		}

		public virtual void setJustification(byte justification)
		{
			this.justification = justification;
		}

		public virtual bool isWidthSet()
		{
			return this.widthUnit != null;
		}

		/// <summary>
		/// Sizes are rounded up, then the insets are subtracted. Example: width 100.2 gives outer
		/// 101; with borders 1+1 and padding 5+5 the content width is 89. Nothing clamps the
		/// content size here.
		/// </summary>
		public override void setSize(float newWidth, float newHeight)
		{
			this.outerWidth = ByteCodeHelper.d2i(Math.ceil((double)newWidth));
			this.outerHeight = ByteCodeHelper.d2i(Math.ceil((double)newHeight));
			int num = this.box.getBorderInsets().left + this.box.getBorderInsets().right;
			int num2 = this.box.getPadding().left + this.box.getPadding().right;
			this.contentWidth = this.outerWidth - num - num2;
			num = this.box.getBorderInsets().top + this.box.getBorderInsets().bottom;
			num2 = this.box.getPadding().top + this.box.getPadding().bottom;
			this.contentHeight = this.outerHeight - num - num2;
		}

		/// <summary>
		/// The inverse of setSize: the content size is rounded up and the borders and padding are
		/// added to get the outer size.
		/// </summary>
		public virtual void setSizeContent(float newWidth, float newHeight)
		{
			this.contentWidth = ByteCodeHelper.d2i(Math.ceil((double)newWidth));
			this.contentHeight = ByteCodeHelper.d2i(Math.ceil((double)newHeight));
			int num = this.box.getBorderInsets().left + this.box.getBorderInsets().right;
			int num2 = this.box.getPadding().left + this.box.getPadding().right;
			this.outerWidth = this.contentWidth + num + num2;
			num = this.box.getBorderInsets().top + this.box.getBorderInsets().bottom;
			num2 = this.box.getPadding().top + this.box.getPadding().bottom;
			this.outerHeight = this.contentHeight + num + num2;
		}

		/// <summary>
		/// The stored width is rounded up while predictWidth gets the truncated value, so 99.5
		/// stores 100 and predicts 99. The height is left unchanged.
		/// </summary>
		public virtual void setContentWidth(float newWidth)
		{
			this.contentWidth = ByteCodeHelper.d2i(Math.ceil((double)newWidth));
			if (this is ILayouted)
			{
				((ILayouted)this).predictWidth(ByteCodeHelper.f2i(newWidth));
			}
			int num = this.box.getBorderInsets().left + this.box.getBorderInsets().right;
			int num2 = this.box.getPadding().left + this.box.getPadding().right;
			this.outerWidth = this.contentWidth + num + num2;
		}

		public virtual LengthUnit getWidthUnit()
		{
			return this.widthUnit;
		}

		public virtual LengthUnit getHeightUnit()
		{
			return this.heightUnit;
		}

		/// <summary>
		/// The sbyte cast turns the unset value 0xFF into -1.
		/// </summary>
		public virtual int getAutoMarginJustify()
		{
			return (sbyte)this.autoMarginJustify;
		}

		public override float getAlignment(int axis)
		{
			if (axis == 0)
			{
				int j = this.getJustification();
				if (j != 0)
				{
					if (j != 2)
					{
						return 0.5f;
					}
					return 1f;
				}
				return 0f;
			}
			// On the vertical axis the raw vAlign code is returned as a float.
			return (int)this.vAlign;
		}

		/// <summary>
		/// Horizontal: justification 0 maps to 2, 2 maps to 4, and anything else maps to 0.
		/// Vertical: vAlign 3, 6 and 8 map to 3, vAlign 4, 5 and 7 map to 1, and every other value
		/// maps to 0.
		/// </summary>
		public virtual int getSwingAlign(int axis)
		{
			if (axis == 0)
			{
				int j = this.getJustification();
				if (j != 0)
				{
					if (j != 2)
					{
						return 0;
					}
					return 4;
				}
				return 2;
			}
			switch ((int)this.vAlign)
			{
			case 3:
			case 6:
			case 8:
				return 3;
			case 4:
			case 5:
			case 7:
				return 1;
			default:
				return 0;
			}
		}

		/// <summary>
		/// An absolute width or height fixes that axis (weight 0); a missing or non-absolute unit
		/// leaves it resizable (weight 1).
		/// </summary>
		public override int getResizeWeight(int axis)
		{
			LengthUnit lengthUnit;
			if (axis == 0)
			{
				lengthUnit = this.widthUnit;
			}
			else
			{
				lengthUnit = this.heightUnit;
			}
			if (lengthUnit != null && lengthUnit.isAbsolute())
			{
				return 0;
			}
			return 1;
		}

		public virtual int getContentWidth()
		{
			return this.contentWidth;
		}

		public virtual int getCompleteHight()
		{
			return this.getContentHeight();
		}

		/// <summary>
		/// The four inset getters add padding and border only; margins are kept separate and
		/// returned by getMargins.
		/// </summary>
		public virtual int getLeftInset()
		{
			return this.box.getPadding().left + this.box.getBorderInsets().left;
		}

		public virtual int getRightInset()
		{
			return this.box.getPadding().right + this.box.getBorderInsets().right;
		}

		public virtual int getTopInset()
		{
			return this.box.getPadding().top + this.box.getBorderInsets().top;
		}

		public virtual int getBottomInset()
		{
			return this.box.getPadding().bottom + this.box.getBorderInsets().bottom;
		}

		public virtual Insets getMargins()
		{
			return this.box.getMargins();
		}

		/// <summary>
		/// With a backward bias the position moves one step left, so a position on a boundary
		/// belongs to the preceding child: for children [5,10) and [10,20), a backward 10 resolves
		/// to the first.
		/// </summary>
		public override int getViewIndex(int pos, javax.swing.text.Position.Bias b)
		{
			if (b == javax.swing.text.Position.Bias.Backward)
			{
				pos += -1;
			}
			return this.getViewIndex(pos);
		}

		public override int getStartOffset()
		{
			return base.getStartOffset() + this.offset;
		}

		/// <summary>
		/// A negative length means no sub-range was set, so the element's own end is used.
		/// </summary>
		public override int getEndOffset()
		{
			if (this.length >= 0)
			{
				return base.getStartOffset() + this.offset + this.length;
			}
			return base.getEndOffset();
		}

		/// <summary>
		/// Stored relative to the element's start. Example: element start 100, start 105, end 120
		/// gives offset 5 and length 15, so the offsets read back as 105 and 120.
		/// </summary>
		public virtual void setStartAndEndOffset(int start, int end)
		{
			this.offset = start - base.getStartOffset();
			this.length = end - start;
		}

		/// <summary>
		/// Hidden views and views cancelled by their painter draw nothing; the allocation must be a
		/// Rectangle for the cast.
		/// </summary>
		public override void paint(Graphics g, Shape allocation)
		{
			if (this.getVisibility() != VisibilityValue.VISIBLE)
			{
				return;
			}
			if (this.isCanceledByPainter(g, allocation))
			{
				return;
			}
			Rectangle rectangle = (Rectangle)allocation;
			this.box.paint(g, rectangle, 0, this);
		}

		public virtual bool isInFlow()
		{
			return CSSRules.isInFlow((int)this.position, (int)this.floatValue);
		}

		public virtual LengthUnit getLineHeight()
		{
			return this.lineHeight;
		}

		/// <summary>
		/// A block qualifies when overflow is not 1, or when it floats or is absolutely positioned.
		/// </summary>
		public virtual bool isBlockFormattingContext()
		{
			return this.isBlock() && ((int)this.overflow != 1 || this.isFloating() || this.isAbsolutePositioned());
		}

		public virtual int getClear()
		{
			return (int)this.clear;
		}

		public virtual void setContentVerticalOffset(int contentVerticalOffset)
		{
			this.contentVerticalOffset = contentVerticalOffset;
		}

		public virtual int getContentVerticalOffset()
		{
			return this.contentVerticalOffset;
		}

		public virtual bool isMarker()
		{
			return this.marker;
		}

		public virtual ColorValue getBackgroundValue()
		{
			return this.box.getBackgroundValue();
		}

		public virtual ColorValue getBorderTopColor()
		{
			return this.box.getBorderTopColor();
		}

		public virtual ColorValue getBorderLeftColor()
		{
			return this.box.getBorderLeftColor();
		}

		public virtual ColorValue getBorderRightColor()
		{
			return this.box.getBorderRightColor();
		}

		public virtual ColorValue getBorderBottomColor()
		{
			return this.box.getBorderBottomColor();
		}

		public virtual void setBorderBottomColor(ColorValue borderBottomColor)
		{
			this.box.setBorderBottomColor(borderBottomColor);
		}

		public virtual void setBorderLeftColor(ColorValue borderLeftColor)
		{
			this.box.setBorderLeftColor(borderLeftColor);
		}

		public virtual void setBorderRightColor(ColorValue borderRightColor)
		{
			this.box.setBorderRightColor(borderRightColor);
		}

		public virtual void setBorderTopColor(ColorValue borderTopColor)
		{
			this.box.setBorderTopColor(borderTopColor);
		}

		public virtual void setBackgroundValue(ColorValue backgroundValue)
		{
			this.box.setBackgroundValue(backgroundValue);
		}

		public virtual int getFirstLineBaseLine()
		{
			return this.firstLineBaseLine;
		}

		public virtual void setFirstLineBaseLine(short firstLineBaseLine)
		{
			this.firstLineBaseLine = firstLineBaseLine;
		}

		public virtual bool isBreak()
		{
			return this.breakElement;
		}

		/// <summary>
		/// The answer is cached on the first call, so later style changes are not reflected. It is
		/// true only for a non-floating list item whose list-style-type is not none or whose
		/// list-style-image is set.
		/// </summary>
		public virtual bool isListItemWithMarker()
		{
			if (this.listItemWithMarker != null)
			{
				return this.listItemWithMarker.booleanValue();
			}
			DisplayValue displayValue = (DisplayValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.DISPLAY);
			FloatValue floatValue = (FloatValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.FLOAT);
			if (displayValue != null && (int)displayValue.getDisplay() == DisplayValue.LIST_ITEM && (floatValue == null || (int)floatValue.getFloat() == FloatValue.NONE))
			{
				ListStyleType listStyleType = (ListStyleType)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.LIST_STYLE_TYPE);
				UriValue uriValue = (UriValue)AttributeFinder.LIST_STYLE_IMAGE.getAttributeValue(this);
				if ((listStyleType != null && listStyleType.getType() != ListStyleType.NONE) || (uriValue != null && !uriValue.isNone()))
				{
					this.listItemWithMarker = Boolean.TRUE;
					return true;
				}
			}
			this.listItemWithMarker = Boolean.FALSE;
			return false;
		}

		/// <summary>
		/// Null arguments are ignored, and adding a painter for the same element again replaces the
		/// earlier one.
		/// </summary>
		public virtual void addBoxPainter(Element elem, IBoxPainter painter)
		{
			if (painter != null && elem != null)
			{
				if (this.childPainters == null)
				{
					this.childPainters = new HashMap();
				}
				this.childPainters.put(elem, painter);
			}
		}

		/// <summary>
		/// Returns null when nothing was registered for the descendant.
		/// </summary>
		public virtual IBoxPainter getBoxPainter(Element descendant)
		{
			if (this.childPainters != null)
			{
				return (IBoxPainter)this.childPainters.get(descendant);
			}
			return null;
		}

		public virtual int getWhiteSpace()
		{
			return (int)this.whiteSpace;
		}

		public virtual void setStatusLocal(int status)
		{
			this.status = status;
		}

		/// <summary>
		/// Only views implementing ILayouted that already have a layout can resolve a point; all
		/// others return null.
		/// </summary>
		public virtual ViewPositionInfo getViewForPosition(Point position, Rectangle bounds)
		{
			if (this is ILayouted)
			{
				Layout layout = ((ILayouted)this).getLayout();
				if (layout != null)
				{
					return layout.getViewForPosition(position, bounds);
				}
			}
			return null;
		}

		public virtual void setRoot(HtmlRootView root)
		{
			this.root = root;
		}

		public virtual void setPainter(ViewPainter viewPainter)
		{
			this.painter = viewPainter;
		}

		public virtual bool isBreakable()
		{
			return true;
		}

		public virtual int getDisplay()
		{
			return (int)this.display;
		}

		public virtual bool isTableCell()
		{
			return (int)this.display == DisplayValue.TABLE_CELL;
		}

		public virtual int getOverflow()
		{
			return (int)this.overflow;
		}

		public virtual int getFloat()
		{
			return (int)this.floatValue;
		}

		public virtual int getPosition()
		{
			return (int)this.position;
		}

		protected internal virtual void setPosition(byte position)
		{
			this.position = position;
		}

		public virtual Rectangle getSpan()
		{
			return new Rectangle(0, 0, this.getOuterWidth(), this.getOuterHeight());
		}

		public virtual int getDirection()
		{
			return (int)this.direction;
		}

		public virtual int getUnicodeBidi()
		{
			return (int)this.bidi;
		}

		public virtual void setIsNativeLTR(bool isLTR)
		{
			this.nativeLTR = isLTR;
		}

		public virtual bool isNativeLTR()
		{
			return this.nativeLTR;
		}

		/// <summary>
		/// Through isDefined, only an id stored on this element's own attribute set is returned,
		/// converted with ToString; otherwise the result is null.
		/// </summary>
		public virtual string getID()
		{
			AttributeSet attributes = this.getElement().getAttributes();
			object obj = attributes.isDefined(HTML.Attribute.ID) ? attributes.getAttribute(HTML.Attribute.ID) : null;
			if (obj == null)
			{
				return null;
			}
			return obj.ToString();
		}

		public virtual object getTag()
		{
			return this.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute);
		}
	}
}
