/*
 * Keeps a block box's child views in an array that grows on demand, builds them from the element's
 * children when the view gets a parent, and picks a block, inline or empty layout from what it
 * built. When one element holds both inline and block children, each run of inline children is
 * wrapped in an anonymous block view, so the final child list is all blocks or all inline boxes.
 * Document insert, remove and change events go through a structural check. That check compares
 * element children with the existing views and swaps only the changed views, or, when it cannot
 * match them, detaches and reattaches the view so it is built again. Layout fills `span`, which
 * paint later uses to skip children that are not visible. Floats and positioned boxes go through a
 * StackManager owned by the nearest position root, and a CSS transform is applied around its
 * origin in paint, layout and coordinate mapping. A static flag, set from a licence resource,
 * tiles a shared text image behind some boxes.
 */
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.io;
using java.util;
using java.util.concurrent.atomic;
using javax.swing.@event;
using javax.swing.text;
using cytanor.html.css;
using cytanor.html.@event;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.views.layouts;
using List = java.util.List;
using Position = javax.swing.text.Position;

namespace cytanor.html.views
{

	/// <summary>
	/// A box that lays out its children either as stacked blocks or as inline content. It also acts
	/// as a list container, a float and positioning context, and the target of incremental document
	/// updates.
	/// </summary>
	public class BlockView : BoxView, java.lang.Cloneable.__Interface, ILayouted
	{
		/// <summary>
		/// Shared zero-length array used as the starting `views`. Because `replace` grows the array
		/// to max(2 × length, needed), the first insert into it allocates exactly the needed size.
		/// </summary>
		private static BoxView[] EMPTY_VIEWS;

		/// <summary>
		/// Sentinel returned by the structural update checks; callers compare against it by
		/// reference to learn that the whole view was rebuilt. It also serves as the lock object
		/// while the background image is drawn.
		/// </summary>
		private static ArrayList VIEW_REBUILT;

		/// <summary>
		/// Null until the view has a parent and after it is detached; set to a BlockLayout,
		/// InlineLayout or NoLayout by `setParent`, `replace`, `unpackImplieds` or the
		/// anonymous-block path.
		/// </summary>
		private Layout layout;

		/// <summary>
		/// Number of used slots at the front of `views`; the array may be longer, and entries past
		/// this count are not children.
		/// </summary>
		private int viewCount;

		private BoxView[] views;

		/// <summary>
		/// Lazily created counter for numbering list items; child list items call `getListValue` on
		/// their parent and take `getAndIncrement`, so numbering follows the order in which
		/// children are attached.
		/// </summary>
		private AtomicInteger listValue;

		/// <summary>
		/// Created only on a position root and only when `getPositionManager(true)` asks for it;
		/// while it is non-null, height getters also include the bottom of floats.
		/// </summary>
		private StackManager floatManager;

		private LengthUnit textIndent;

		/// <summary>
		/// What `getMargins` returns in place of the box margins; seeded from the box margins in
		/// `setPropertiesFromAttributes` and adjusted in `updateRelativeValues`.
		/// </summary>
		private Insets collapsedMargins;

		private HTML.Tag tag;

		/// <summary>
		/// Bounds covered by this box and its overflow, as computed by the last `performLayout`;
		/// `paint` tests the clip against it to skip or cull children.
		/// </summary>
		private Rectangle span;

		/// <summary>
		/// Class-wide flag: while true, new views draw the tiled background image. It is set in the
		/// static constructor and cleared in `setParent` once the document reports ready.
		/// </summary>
		private static bool userMarker;

		/// <summary>
		/// Shared 600×130 image, drawn on first need by `renderBGImage` and dropped in `setParent`
		/// when the flag is cleared.
		/// </summary>
		private static Image backgroundImage;

		private const int IMG_WIDTH = 600;

		private const int IMG_HEIGHT = 130;

		/// <summary>
		/// Orders elements by start offset, then end offset, then identity hash. All sorted element
		/// lists in the structural diff use it.
		/// </summary>
		private static BlockView.ElementComparator ELEM_COMPARE;

		/// <summary>
		/// Records that `setParent` registered a relative height with the render context, so that
		/// detaching can unregister it.
		/// </summary>
		private bool isBodyDependentRelative;

		/// <summary>
		/// Becomes true in `setPropertiesFromAttributes` when a non-none transform is present and
		/// is not reset afterwards; `getTransform` still rechecks the attribute each time.
		/// </summary>
		private bool hasTransform;

		/// <summary>
		/// True when the owning document's doctype is loose; it enables the quirks margin handling
		/// in `getBaseInsets`.
		/// </summary>
		private bool isQuirks;

		/// <summary>
		/// Both constructors start with an empty child array and zero collapsed margins. They draw
		/// the shared background image if it is needed and not yet present, then read the tag and
		/// quirks mode from the element.
		/// </summary>
		public BlockView(Element elem, ViewPainter painter) : base(elem, painter)
		{
			this.views = EMPTY_VIEWS;
			this.collapsedMargins = new Insets(0, 0, 0, 0);
			this.isBodyDependentRelative = false;
			this.hasTransform = false;
			this.isQuirks = false;
			if (BlockView.userMarker && BlockView.backgroundImage == null)
			{
				this.renderBGImage();
			}
			this.setTag(elem);
		}

		public BlockView(Element elem) : base(elem)
		{
			this.views = EMPTY_VIEWS;
			this.collapsedMargins = new Insets(0, 0, 0, 0);
			this.isBodyDependentRelative = false;
			this.hasTransform = false;
			this.isQuirks = false;
			if (BlockView.userMarker && BlockView.backgroundImage == null)
			{
				this.renderBGImage();
			}
			this.setTag(elem);
		}

		private void renderBGImage()
		{
			lock (BlockView.VIEW_REBUILT)
			{
				BlockView.backgroundImage = new BufferedImage(IMG_WIDTH, IMG_HEIGHT, BufferedImage.TYPE_INT_ARGB);
				Graphics2D graphics = (Graphics2D)BlockView.backgroundImage.getGraphics();
				graphics.setRenderingHint(RenderingHints.KEY_TEXT_ANTIALIASING, RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
				graphics.setColor(new Color(255, 255, 255, 0));
				graphics.fillRect(0, 0, IMG_WIDTH, IMG_HEIGHT);
				graphics.setColor(new Color(192, 192, 192, 80));
				graphics.setFont(new Font("sans serif", Font.PLAIN, 48));
				FontMetrics metrics = graphics.getFontMetrics();
				graphics.drawString("solrivik JWebEngine", (IMG_WIDTH - metrics.stringWidth("solrivik JWebEngine")) / 2, 60);
				graphics.drawString("- trial license -", (IMG_WIDTH - metrics.stringWidth("- trial license -")) / 2, 120);
			}
		}

		/// <summary>
		/// Reads the element's tag name, if it is an HTML.Tag, and the quirks mode of the document;
		/// a null element leaves both fields at their defaults.
		/// </summary>
		private void setTag(Element elem)
		{
			if (elem != null)
			{
				object name = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
				if (name is HTML.Tag)
				{
					this.tag = (HTML.Tag)name;
				}
				Document document = elem.getDocument();
				if (document is SolrivikHtmlDocument)
				{
					// Only this document type is checked for quirks mode; views in any other
					// document keep `isQuirks` false.
					this.isQuirks = ((SolrivikHtmlDocument)document).getDocType().isLooseType();
				}
			}
		}

		/// <summary>
		/// A position root owns its StackManager. It is floating, positioned (position value above
		/// 0), a table cell, has an overflow value other than 1, or is an atomic inline-level box.
		/// Views that are not roots hand float and position questions to their parent.
		/// </summary>
		public virtual bool isPositionRoot()
		{
			return this.isFloating() || this.getPosition() > 0 || this.isTableCell() || this.getOverflow() != 1 || this.isAtomicInlineLevelBox();
		}

		public override int getViewCount()
		{
			if (this.views == null)
			{
				return 0;
			}
			return this.viewCount;
		}

		/// <summary>
		/// No check against `viewCount`: an index inside the array capacity but past the used count
		/// can return a stale or null entry.
		/// </summary>
		public override View getView(int n)
		{
			if (this.views == null)
			{
				return null;
			}
			return this.views[n];
		}

		/// <summary>
		/// Numbering starts from the element's START attribute, or from 1 when it has none. The
		/// counter is cached on first call, so a START change made later is not picked up until the
		/// view is rebuilt.
		/// </summary>
		public virtual AtomicInteger getListValue()
		{
			if (this.listValue != null)
			{
				return this.listValue;
			}
			IntegerValue integerValue = (IntegerValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.START);
			if (integerValue != null)
			{
				this.listValue = new AtomicInteger(integerValue.getInt());
			}
			else
			{
				this.listValue = new AtomicInteger(1);
			}
			return this.listValue;
		}

		/// <summary>
		/// Sorts the view the factory makes for `elem` into either `blocks` or `inlineBoxes`.
		/// Inline views are not kept themselves; instead their child elements are recursed into.
		/// The flag makes every collected view relatively positioned (position 1), which lets a
		/// relatively positioned inline pass its positioning down to its descendants.
		/// </summary>
		private void addContentViews(Element elem, ArrayList inlineBoxes, ArrayList blocks, bool setRealtive)
		{
			AttributeSet attributes = elem.getAttributes();
			object name = attributes.getAttribute(StyleConstants.NameAttribute);
			if (name == HTML.Tag.COMMENT)
			{
				return;
			}
			// Content leaves with an empty offset range produce no view at all.
			if (name == HTML.Tag.CONTENT && elem.getStartOffset() >= elem.getEndOffset())
			{
				return;
			}
			ViewFactory viewFactory = this.getViewFactory();
			BoxView boxView = (BoxView)viewFactory.create(elem);
			if (boxView == null)
			{
				return;
			}
			// An in-flow block ends the current inline run: the pending inline boxes are first
			// wrapped or moved into `blocks`, so the final order matches document order.
			if (boxView.isBlock() && boxView.isInFlow())
			{
				this.checkIfAnonymousBlockNeeded(inlineBoxes, blocks);
				if (setRealtive)
				{
					boxView.setPosition(1);
				}
				blocks.add(boxView);
				return;
			}
			if (boxView is InlineView)
			{
				int elementCount = elem.getElementCount();
				int index = 0;
				while (index < elementCount)
				{
					// The flag is kept on once set, so a relatively positioned inline anywhere
					// above marks every descendant view as relative.
					this.addContentViews(elem.getElement(index), inlineBoxes, blocks, setRealtive || boxView.getPosition() == 1);
					index++;
				}
				return;
			}
			// Inside an IMPLIED block, views that are out of flow and not floating are dropped
			// rather than collected.
			if (this.tag == HTML.Tag.IMPLIED && !boxView.isInFlow() && !boxView.isFloating())
			{
				return;
			}
			if (setRealtive)
			{
				boxView.setPosition(1);
			}
			inlineBoxes.add(boxView);
		}

		/// <summary>
		/// Empties `inlineBoxes` into `blocks` and returns true only when it created an anonymous
		/// block for them. When every pending box is out of flow or marked with the CR attribute,
		/// the boxes without CR are moved straight to `blocks`, the CR boxes are dropped, and no
		/// wrapper is made.
		/// </summary>
		private bool checkIfAnonymousBlockNeeded(ArrayList inlineBoxes, ArrayList blocks)
		{
			int size = inlineBoxes.size();
			if (size > 0)
			{
				Document document = this.getDocument();
				// Outside a CssDocument no anonymous element can be created, so the inline boxes
				// stay pending and the caller keeps them in `inlineBoxes`.
				if (!(document is CssDocument))
				{
					return false;
				}
				bool onlyBreaks = true;
				Iterator iterator = inlineBoxes.iterator();
				while (iterator.hasNext())
				{
					BoxView boxView = (BoxView)iterator.next();
					if (boxView.isInFlow() && !boxView.getElement().getAttributes().isDefined("CR"))
					{
						onlyBreaks = false;
						break;
					}
				}
				if (onlyBreaks)
				{
					iterator = inlineBoxes.iterator();
					while (iterator.hasNext())
					{
						BoxView boxView = (BoxView)iterator.next();
						if (!boxView.getElement().getAttributes().isDefined("CR"))
						{
							blocks.add(boxView);
						}
					}
					inlineBoxes.clear();
					return false;
				}
				if (size == 1)
				{
					BoxView single = (BoxView)inlineBoxes.get(0);
					if (single.getElement().getAttributes().isDefined("CR"))
					{
						inlineBoxes.clear();
						return false;
					}
				}
				// Creates a new element under this element and asks the factory for a view of it
				// in mode 3, which is cast to BlockView here.
				AbstractDocument.BranchElement anonymousElement = ((CssDocument)document).createAnnonymousElement(this.getElement());
				BlockView blockView = (BlockView)((SolrivikHtmlFactory)this.getViewFactory()).create(anonymousElement, 3);
				ArrayList elements = new ArrayList();
				ArrayList movedViews = new ArrayList();
				ArrayList trailingViews = new ArrayList();
				// Markers are skipped. Out-of-flow, non-floating boxes stay siblings of the
				// wrapper: those seen before the first wrapped box go before it and the rest go
				// after it. Example: [absolute A, text T, absolute B] yields blocks A, wrapper(T),
				// B.
				for (int i = 0; i < size; i++)
				{
					BoxView boxView = (BoxView)inlineBoxes.get(i);
					if (!boxView.isMarker())
					{
						if (!boxView.isInFlow() && !boxView.isFloating())
						{
							if (elements.size() == 0)
							{
								blocks.add(boxView);
							}
							else
							{
								trailingViews.add(boxView);
							}
						}
						else
						{
							elements.add(boxView.getElement());
							movedViews.add(boxView);
						}
					}
				}
				// The moved elements become children of the anonymous element, and the existing
				// views are moved into the wrapper, not created again. The wrapper gets an
				// InlineLayout directly because it never goes through `setParent` building.
				anonymousElement.replace(0, 0, (Element[])elements.toArray(new Element[elements.size()]));
				blockView.layout = new InlineLayout(blockView);
				blockView.moveViewsToAnonymousBlock(this, (BoxView[])movedViews.toArray(new BoxView[movedViews.size()]));
				inlineBoxes.clear();
				blocks.add(blockView);
				blocks.addAll(trailingViews);
				return true;
			}
			return false;
		}

		public override void replace(int offset, int count, View[] newViews)
		{
			this.replace(offset, count, newViews, null);
		}

		/// <summary>
		/// In quirks mode, for type 2 requests about this view's own element, the view is one of
		/// the listed block tags, and it is the first or last child of a BODY, TD or TH block, the
		/// top or bottom inset is zeroed. This happens only when the resolved margin is the same
		/// object as the DEFAULT stylesheet's margin, so a margin given by the author that resolves
		/// to another object is kept.
		/// </summary>
		internal override Insets getBaseInsets(int type, int reference, Element refElement)
		{
			Insets baseInsets = base.getBaseInsets(type, reference, refElement);
			if (this.isQuirks && type == 2 && this.tag != null && refElement == this.getElement())
			{
				HTML.Tag ownTag = this.tag;
				bool collapsible = ownTag == HTML.Tag.P || ownTag == HTML.Tag.DL || ownTag == HTML.Tag.BLOCKQUOTE
					|| ownTag == HTML.Tag.H1 || ownTag == HTML.Tag.H2 || ownTag == HTML.Tag.H3
					|| ownTag == HTML.Tag.H4 || ownTag == HTML.Tag.H5 || ownTag == HTML.Tag.H6
					|| ownTag == HTML.Tag.LISTING || ownTag == HTML.Tag.PRE || ownTag == HTML.Tag.UL
					|| ownTag == HTML.Tag.MENU || ownTag == HTML.Tag.DIR || ownTag == HTML.Tag.OL;
				if (collapsible && this.getParent() is BlockView)
				{
					BlockView parentView = (BlockView)this.getParent();
					HTML.Tag parentTag = parentView.tag;
					if (parentTag != null && (parentTag == HTML.Tag.BODY || parentTag == HTML.Tag.TD || parentTag == HTML.Tag.TH))
					{
						if (parentView.getViewCount() > 0)
						{
							if (parentView.getView(0) == this)
							{
								Styles styleSheet = ((SolrivikHtmlDocument)this.getElement().getDocument()).getStyleSheet("DEFAULT");
								object defaultMargin = ((AttributeSet)styleSheet.getDefaultSet(this.tag)).getAttribute(TemporaryStyle.Attribute.MARGIN_TOP);
								LengthUnit margin = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.MARGIN_TOP);
								// The check is by reference, not by value: an equal-looking margin
								// from another rule does not match.
								if (defaultMargin == (object)margin)
								{
									baseInsets.top = 0;
								}
							}
							if (parentView.getView(parentView.getViewCount() - 1) == this)
							{
								Styles styleSheet = ((SolrivikHtmlDocument)this.getElement().getDocument()).getStyleSheet("DEFAULT");
								object defaultMargin = ((AttributeSet)styleSheet.getDefaultSet(this.tag)).getAttribute(TemporaryStyle.Attribute.MARGIN_BOTTOM);
								LengthUnit margin = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.MARGIN_BOTTOM);
								if (defaultMargin == (object)margin)
								{
									baseInsets.bottom = 0;
								}
							}
						}
					}
				}
			}
			return baseInsets;
		}

		/// <summary>
		/// Uses the base `setParent`, because this class's own override would build children from
		/// the element; the wrapper instead takes over the given, already built views and detaches
		/// whatever it held before.
		/// </summary>
		private void moveViewsToAnonymousBlock(View parent, BoxView[] newViews)
		{
			base.setParent(parent);
			foreach (BoxView oldView in this.views)
			{
				oldView.setParent(null);
			}
			this.views = newViews;
			foreach (BoxView newView in this.views)
			{
				newView.setParent(this);
			}
			this.viewCount = this.views.Length;
		}

		/// <summary>
		/// Removes `count` entries at `offset` and inserts `newViews` there. A removed view is
		/// detached only if its parent is still this view and `keepViewArray` does not flag it.
		/// When the range runs past the array length, `count` is cut to what exists. Example:
		/// length 4, 3 used, inserting 2 at offset 1 with count 0 gives delta 2; 3 + 2 &gt;= 4, so
		/// an array of max(8, 5) = 8 is made: [0], new, new, old[1], old[2].
		/// </summary>
		public virtual void replace(int offset, int count, View[] newViews, bool[] keepViewArray)
		{
			// An insert of nothing at a zero-length range changes nothing and returns early.
			if (count == 0)
			{
				if (newViews == null || newViews.Length == 0)
				{
					return;
				}
			}
			if (newViews == null)
			{
				newViews = EMPTY_VIEWS;
			}
			for (int i = offset; i < offset + count; i++)
			{
				if (i >= this.views.Length)
				{
					count = this.views.Length - offset;
					break;
				}
				if (this.views[i].getParent() == this)
				{
					if (keepViewArray == null || !keepViewArray[i])
					{
						this.views[i].setParent(null);
					}
					this.views[i] = null;
				}
			}
			int delta = newViews.Length - count;
			int sourceIndex = offset + count;
			int moveLength = this.viewCount - sourceIndex;
			int destinationIndex = sourceIndex + delta;
			// When the array grows, three copies fill the new array from separate sources; in
			// place, the tail is moved first so the new views do not overwrite entries that have
			// not yet been shifted.
			if (this.viewCount + delta >= this.views.Length)
			{
				int newLength = java.lang.Math.max(2 * this.views.Length, this.viewCount + delta);
				BoxView[] newArray = new BoxView[newLength];
				java.lang.System.arraycopy(this.views, 0, newArray, 0, offset);
				java.lang.System.arraycopy(newViews, 0, newArray, offset, newViews.Length);
				java.lang.System.arraycopy(this.views, sourceIndex, newArray, destinationIndex, moveLength);
				this.views = newArray;
			}
			else
			{
				java.lang.System.arraycopy(this.views, sourceIndex, this.views, destinationIndex, moveLength);
				java.lang.System.arraycopy(newViews, 0, this.views, offset, newViews.Length);
			}
			this.viewCount += delta;
			// Parenting each new view is what triggers a child BlockView to build its own children
			// through `setParent`.
			for (int j = 0; j < newViews.Length; j++)
			{
				newViews[j].setParent(this);
			}
		}

		/// <summary>
		/// Shallow copy used by `createFragment`; the clone shares the `views` array until the
		/// caller gives it its own. A failed clone prints the trace and returns null.
		/// </summary>
		protected internal virtual new BlockView clone()
		{
			try
			{
				return (BlockView)base.clone();
			}
			catch (java.lang.CloneNotSupportedException ex)
			{
				ex.printStackTrace(java.lang.System.err);
				return null;
			}
		}

		/// <summary>
		/// Returns null unless a non-none, non-identity transform is set. With `raw` the style
		/// matrix is returned as it is. Otherwise it is wrapped so it acts around the transform
		/// origin plus `rect`'s corner, keeping its own translation. Example: scale 2 with origin
		/// (50,20) maps (50,20) to (100,40), so a (-50,-20) translation is prepended and the origin
		/// stays fixed.
		/// </summary>
		private AffineTransform getTransform(Rectangle rect, bool inverse, bool raw)
		{
			if (!this.hasTransform)
			{
				return null;
			}
			TransformValue transformValue = (TransformValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.TRANSFORM);
			if (transformValue == null || transformValue.isNone())
			{
				return null;
			}
			AffineTransform transform = transformValue.getTransform(inverse);
			if (transform.isIdentity())
			{
				return null;
			}
			if (raw)
			{
				return transform;
			}
			AffineTransform result = new AffineTransform();
			Point2D center = this.getTransformCenter();
			double centerX = center.getX() + rect.x;
			double centerY = center.getY() + rect.y;
			// The inverse case mirrors the forward one: it removes the transform's translation and
			// moves the rotated origin back so the same origin point stays fixed.
			if (inverse)
			{
				Point2D.Double point = new Point2D.Double(-centerX, -centerY);
				result.translate(-transform.getTranslateX(), -transform.getTranslateY());
				transform.transform(point, point);
				result.translate(centerX + point.getX(), centerY + point.getY());
				result.concatenate(transform);
			}
			else
			{
				Point2D.Double point = new Point2D.Double(centerX, centerY);
				transform.transform(point, point);
				result.translate(centerX - point.getX() + transform.getTranslateX(), centerY - point.getY() + transform.getTranslateY());
				result.concatenate(transform);
			}
			return result;
		}

		/// <summary>
		/// The transform origin relative to the outer box: its centre when no origin is set,
		/// otherwise the origin's X and Y percentages resolved against the outer width and height.
		/// </summary>
		private Point2D getTransformCenter()
		{
			BackgroundPosition origin = (BackgroundPosition)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.TRANSFORM_ORIGIN);
			if (origin == null)
			{
				return new Point2D.Double(this.getOuterWidth() / 2.0, this.getOuterHeight() / 2.0);
			}
			return new Point2D.Double(origin.getPercentX().calculateValue(this.getOuterWidth(), this), origin.getPercentY().calculateValue(this.getOuterHeight(), this));
		}

		/// <summary>
		/// Walks up through BlockView parents to the nearest position root and returns its manager,
		/// creating it there only when `create` is true. A chain that reaches a non-BlockView
		/// parent returns null.
		/// </summary>
		public virtual StackManager getPositionManager(bool create)
		{
			if (this.floatManager != null)
			{
				return this.floatManager;
			}
			if (this.isPositionRoot())
			{
				if (!create)
				{
					return null;
				}
				this.floatManager = new StackManager(this);
				return this.floatManager;
			}
			View parent = this.getParent();
			if (parent is BlockView)
			{
				return ((BlockView)parent).getPositionManager(create);
			}
			return null;
		}

		/// <summary>
		/// Computes where `child`'s content box sits, in the coordinates of the nearest position
		/// root. A positioned child recorded in the root's manager uses that recorded point.
		/// Otherwise the corner of this view is found recursively, and the child's layout offset
		/// plus its left and top insets are added.
		/// </summary>
		public virtual Point getLeftUpperCorner(BoxView child)
		{
			// Asked about itself, a root answers with its own insets, a non-root asks its parent,
			// and a view with no BlockView parent answers with its box's total left and top gain.
			if (child == this)
			{
				if (this.isPositionRoot())
				{
					return new Point(this.getLeftInset(), this.getTopInset());
				}
				if (this.getParent() is BlockView)
				{
					return ((BlockView)this.getParent()).getLeftUpperCorner(child);
				}
				return new Point(this.getBox().getTotalLeftGain(), this.getBox().getTotalTopGain());
			}
			Point corner = null;
			// An out-of-flow child is first looked up in this root's manager. A non-root passes
			// the question to its parent. A root without a record falls through to the in-flow
			// calculation below.
			if (!child.isInFlow())
			{
				if (this.isPositionRoot() && this.floatManager != null)
				{
					corner = this.floatManager.getPositionInfo(child);
					if (corner != null)
					{
						return corner;
					}
				}
				else if (this.getParent() is BlockView)
				{
					return ((BlockView)this.getParent()).getLeftUpperCorner(child);
				}
			}
			if (!this.isPositionRoot() && this.getParent() is BlockView)
			{
				corner = ((BlockView)this.getParent()).getLeftUpperCorner(this);
			}
			else
			{
				corner = new Point(this.getLeftInset(), this.getTopInset());
			}
			Layout.PositionInfo positionInfo = this.getLayout().getChildPosition(child);
			if (positionInfo != null)
			{
				corner.x += positionInfo.x + child.getLeftInset();
				corner.y += positionInfo.y + child.getTopInset();
			}
			return corner;
		}

		/// <summary>
		/// Tiles the shared image over `rect`, but only while the flag is on, for non-IMPLIED boxes
		/// that are HTML, TABLE or have a fully opaque background colour. BODY keeps the existing
		/// clip so the tiles cover the whole visible area; other boxes clip to their own rectangle.
		/// The clip is restored afterwards.
		/// </summary>
		internal virtual void paintBackground(Graphics g, Rectangle rect)
		{
			if (BlockView.userMarker && BlockView.backgroundImage != null && this.tag != HTML.Tag.IMPLIED
				&& (this.tag == HTML.Tag.HTML || this.tag == HTML.Tag.TABLE || (this.getBackgroundValue() != null && this.getBackgroundValue().getValue().getAlpha() == 255)))
			{
				Shape oldClip = g.getClip();
				Rectangle clip;
				if (oldClip == null)
				{
					clip = rect;
					g.setClip(clip);
				}
				else if (this.tag != HTML.Tag.BODY)
				{
					clip = rect.intersection(oldClip.getBounds());
					g.setClip(clip);
				}
				else
				{
					clip = oldClip.getBounds();
				}
				// Odd rows are shifted by half a tile and widened by one column on each side,
				// which gives a brick pattern. Example: a clip spanning x 0–1300 gives columns 0–2
				// on row 0 and columns -1–3 at x = column × 600 + 300 on row 1.
				int firstColumn = clip.x / IMG_WIDTH;
				int firstRow = clip.y / IMG_HEIGHT;
				int lastColumn = (clip.x + clip.width) / IMG_WIDTH;
				int lastRow = (clip.y + clip.height) / IMG_HEIGHT;
				for (int row = firstRow; row <= lastRow; row++)
				{
					for (int column = firstColumn - row % 2; column <= lastColumn + row % 2; column++)
					{
						g.drawImage(BlockView.backgroundImage, column * IMG_WIDTH + row % 2 * IMG_WIDTH / 2, row * IMG_HEIGHT, null);
					}
				}
				g.setClip(oldClip);
			}
		}

		/// <summary>
		/// With a float manager, the outer height is the float-extended content height from
		/// `getCompleteHight` plus the top and bottom insets.
		/// </summary>
		public override int getOuterHeight()
		{
			if (this.floatManager != null)
			{
				int insets = this.getTopInset() + this.getBottomInset();
				return this.getCompleteHight() + insets;
			}
			return base.getOuterHeight();
		}

		public virtual Layout getLayout()
		{
			return this.layout;
		}

		/// <summary>
		/// Display values 2, 9 and 18 count as atomic inline-level boxes; the same test makes the
		/// view a position root.
		/// </summary>
		public virtual bool isAtomicInlineLevelBox()
		{
			int display = this.getDisplay();
			return display == 2 || display == 9 || display == 18;
		}

		/// <summary>
		/// Turns the layout's content-relative `span` into box coordinates. With overflow 2 the
		/// span is replaced by the outer box. Otherwise it is shifted by the left and top border
		/// plus padding, then widened to include the outer box.
		/// </summary>
		public virtual void toExternalBox(Rectangle span)
		{
			if (this.getOverflow() == 2)
			{
				span.setBounds(0, 0, this.getOuterWidth(), this.getOuterHeight());
			}
			else
			{
				IBoxPainter box = this.getBox();
				int left = box.getLeftBorderPadding();
				int top = box.getTopBorderPadding();
				span.translate(left, top);
				Layout.union(span, 0, 0, this.getOuterWidth(), this.getOuterHeight());
			}
		}

		/// <summary>
		/// Content height grows to the lowest float bottom reported by the manager, so floats are
		/// contained. With overflow 2 the plain content height is returned.
		/// </summary>
		public override int getCompleteHight()
		{
			int height = base.getContentHeight();
			if (this.floatManager != null && this.getOverflow() != 2)
			{
				int bottom = this.floatManager.getBottomPosition(this);
				if (bottom > height)
				{
					height = bottom;
				}
			}
			return height;
		}

		public override string toString()
		{
			return this.getElement() == null ? "No Element" : java.lang.Object.instancehelper_toString(this.getElement());
		}

		/// <summary>
		/// Returns the list of added elements, null when no structural change concerns this view,
		/// or `VIEW_REBUILT` when the view was rebuilt from scratch. Documents of the
		/// SolrivikHtmlDocument type use the change-list path; all others use the diff path.
		/// </summary>
		private List checkStructuralUpdate(DocumentEvent e)
		{
			if (this.getElement().getDocument() is SolrivikHtmlDocument)
			{
				return this.checkStructuralUpdateSPECIAL(e);
			}
			return this.checkStructuralUpdateUNI(e);
		}

		/// <summary>
		/// True when `toCheck` is one of the new elements, or lies inside one of them by offsets
		/// and is related to it; callers use this to avoid forwarding an update to a view that was
		/// just created.
		/// </summary>
		private bool isNewView(List newElements, Element toCheck)
		{
			Iterator iterator = newElements.iterator();
			while (iterator.hasNext())
			{
				Element element = (Element)iterator.next();
				if (element == toCheck)
				{
					return true;
				}
				if (toCheck.getStartOffset() >= element.getStartOffset() && toCheck.getEndOffset() <= element.getEndOffset() && ElementUtils.isRelated(toCheck, element))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only UL and OL containers renumber their item markers after a structural change.
		/// </summary>
		private void checkMarkerUpdate()
		{
			object name = this.getAttributes().getAttribute(StyleConstants.NameAttribute);
			if (name == HTML.Tag.UL || name == HTML.Tag.OL)
			{
				this.updateListMarkers();
			}
		}

		/// <summary>
		/// Rebuilds the ContentView children whose element overlaps the edit. An insert affects any
		/// overlap of [offset, offset+length] with the element; a removal affects only an element
		/// that contains the offset. Consecutive views of one element form a group. Example: views
		/// [A,A,B,C] with A and C affected give groups [0,2) and [3,4).
		/// </summary>
		private bool contentUpdate(DocumentEvent e, ViewFactory f, bool isInsert, List newElements)
		{
			int offset = ViewUtils.getOffset(e);
			int end = offset + (isInsert ? ViewUtils.getLength(e) : 0);
			ArrayList elements = null;
			ArrayList startIndices = null;
			ArrayList endIndices = null;
			Element current = null;
			// A list item's marker at index 0 is never treated as content.
			int index = this.isListItemWithMarker() ? 1 : 0;
			while (index < this.getViewCount())
			{
				BoxView view = (BoxView)this.getView(index);
				Element viewElement = view.getElement();
				int startOffset = viewElement.getStartOffset();
				int endOffset = viewElement.getEndOffset();
				// Leaving the current element closes its group, by recording the end index.
				if (current != viewElement && current != null && endIndices != null)
				{
					endIndices.add(java.lang.Integer.valueOf(index));
					current = null;
				}
				if (newElements == null || !newElements.contains(viewElement))
				{
					bool affected;
					if (isInsert)
					{
						affected = offset <= endOffset && end >= startOffset;
					}
					else
					{
						affected = offset >= startOffset && offset <= endOffset;
					}
					affected &= view is ContentView;
					if (affected)
					{
						if (elements == null || startIndices == null)
						{
							elements = new ArrayList();
							startIndices = new ArrayList();
							endIndices = new ArrayList();
						}
						if (current != viewElement)
						{
							elements.add(viewElement);
							startIndices.add(java.lang.Integer.valueOf(index));
							current = viewElement;
						}
					}
				}
				index++;
			}
			// A group still open at the end of the loop is closed at the view count.
			if (startIndices != null && endIndices != null && startIndices.size() != endIndices.size())
			{
				endIndices.add(java.lang.Integer.valueOf(this.getViewCount()));
			}
			if (elements != null)
			{
				int shift = 0;
				for (int i = 0; i < elements.size(); i++)
				{
					ArrayList inlineBoxes = new ArrayList();
					ArrayList blocks = new ArrayList();
					Element element = (Element)elements.get(i);
					offset = ((java.lang.Integer)startIndices.get(i)).intValue();
					int length = ((java.lang.Integer)endIndices.get(i)).intValue() - offset;
					// `shift` tracks how far later groups have moved. In the example, if group A's
					// 2 views reflow into 3, shift becomes 2 − 3 = −1, and group C starting at 3
					// is replaced at index 4.
					offset -= shift;
					shift += length;
					// A branch element only has its old views removed here; no views are made for
					// it.
					if (!element.isLeaf())
					{
						this.replace(offset, length, new View[0]);
					}
					else
					{
						this.addContentViews(element, inlineBoxes, blocks, false);
						View[] newViews;
						// If making views for the element produced any blocks, only the blocks are
						// used and the inline boxes are left out.
						if (blocks.size() > 0)
						{
							newViews = new View[blocks.size()];
							blocks.toArray(newViews);
						}
						else
						{
							newViews = new View[inlineBoxes.size()];
							inlineBoxes.toArray(newViews);
						}
						try
						{
							// Reflow breaks the new views into line fragments for inline layout,
							// and the fragments replace the old group.
							List reflowed = InlineLayout.reflow(Arrays.asList(newViews).iterator(), this, this.getRenderContext().allowTabs(), null);
							shift -= reflowed.size();
							this.replace(offset, length, (View[])reflowed.toArray(new View[reflowed.size()]));
						}
						catch (BadLocationException ex)
						{
							ex.printStackTrace(java.lang.System.err);
						}
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies each element change in turn through the element-based `replace`. Changes with
		/// nothing added and nothing removed are skipped, and so are changes whose element is
		/// related to a child already added by an earlier change. The insert index is only kept
		/// when nothing was removed. A false result or any exception rebuilds the whole view.
		/// </summary>
		private ArrayList checkStructuralUpdateSPECIAL(DocumentEvent e)
		{
			List changes = this.getChanges(e);
			if (changes == null)
			{
				return null;
			}
			ArrayList addedElements = new ArrayList();
			Iterator iterator = changes.iterator();
			while (iterator.hasNext())
			{
				DocumentEvent.ElementChange elementChange = (DocumentEvent.ElementChange)iterator.next();
				Element[] childrenAdded = elementChange.getChildrenAdded();
				if (childrenAdded != null && childrenAdded.Length == 0 && elementChange.getChildrenRemoved().Length == 0)
				{
					continue;
				}
				if (cytanor.html.utils.Logger.doesLog(4))
				{
					cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("Index: ").append(elementChange.getIndex()).toString());
					cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("+").append(Arrays.toString(childrenAdded)).toString());
					cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("-").append(Arrays.toString(elementChange.getChildrenRemoved())).toString());
				}
				int index = -1;
				if (elementChange.getChildrenRemoved().Length == 0)
				{
					index = elementChange.getIndex();
				}
				Element changedElement = elementChange.getElement();
				bool alreadyHandled = false;
				Iterator addedIterator = addedElements.iterator();
				while (addedIterator.hasNext())
				{
					Element added = (Element)addedIterator.next();
					if (ElementUtils.isRelated(changedElement, added))
					{
						alreadyHandled = true;
						break;
					}
				}
				if (alreadyHandled)
				{
					continue;
				}
				// Added children are remembered so that later changes inside them are skipped;
				// their new views already reflect the document.
				if (childrenAdded != null && childrenAdded.Length > 0)
				{
					foreach (Element child in childrenAdded)
					{
						addedElements.add(child);
					}
				}
				try
				{
					if (!this.replace(index, Arrays.asList(elementChange.getChildrenRemoved()), Arrays.asList(childrenAdded)))
					{
						this.rebuildView();
						return BlockView.VIEW_REBUILT;
					}
				}
				catch (System.Exception)
				{
					if (cytanor.html.utils.Logger.doesLog(2))
					{
						cytanor.html.utils.Logger.warning("Update view failed. Falling back... rebuilding view.");
					}
					this.rebuildView();
					return BlockView.VIEW_REBUILT;
				}
			}
			return addedElements;
		}

		/// <summary>
		/// Finds changes by comparing element lists. The removed list holds elements that have
		/// views but are no longer children, and the added list holds children without views. Views
		/// spilling outside their element, children overlapping the event range, and any explicit
		/// edits are recreated. Gaps are then filled and one `replace` is made.
		/// </summary>
		private List checkStructuralUpdateUNI(DocumentEvent e)
		{
			bool changed = false;
			ArrayList edits = null;
			// Extended events can carry several edits for this element; a plain event gives at
			// most one change, which may be null.
			if (e is SolrivikHtmlDocument.ExtendedDocuementEvent && ((SolrivikHtmlDocument.ExtendedDocuementEvent)e).hasEditsFor(this.getElement()))
			{
				SolrivikHtmlDocument.ExtendedDocuementEvent extendedEvent = (SolrivikHtmlDocument.ExtendedDocuementEvent)e;
				edits = extendedEvent.getEditsFor(this.getElement());
				changed = true;
			}
			else
			{
				DocumentEvent.ElementChange change = e.getChange(this.getElement());
				edits = new ArrayList();
				edits.add(change);
				changed = change != null;
			}
			int count = this.getViewCount();
			// Without a recorded change, the view still counts as changed when its first or last
			// view does not line up with the element's start or end offset; `edits` is then
			// dropped.
			if (!changed)
			{
				if (count > 0 && this.getView(count - 1) != null)
				{
					View lastView = this.getView(count - 1);
					if (lastView != null && lastView.getEndOffset() != this.getElement().getEndOffset())
					{
						if (cytanor.html.utils.Logger.doesLog(2))
						{
							cytanor.html.utils.Logger.warning("Update found by index check.");
						}
						edits = null;
						changed = true;
					}
				}
				if (count > 0 && this.getView(0) != null)
				{
					View firstView = this.getView(0);
					if (firstView != null && firstView.getStartOffset() != this.getElement().getStartOffset())
					{
						if (cytanor.html.utils.Logger.doesLog(2))
						{
							cytanor.html.utils.Logger.warning("Update found by index check.");
						}
						edits = null;
						changed = true;
					}
				}
			}
			if (changed)
			{
				// Views and children are gathered into sorted, distinct lists for binary search,
				// while `viewOrder` keeps the views' display order for reordering later.
				Element element = this.getElement();
				ArrayList childElements = new ArrayList(element.getElementCount());
				ArrayList viewElements = new ArrayList(this.getViewCount());
				ArrayList viewOrder = new ArrayList(this.getViewCount());
				Element previous = null;
				for (int i = 0; i < this.getViewCount(); i++)
				{
					View view = this.getView(i);
					Element viewElement = (view != null) ? view.getElement() : null;
					if (viewElement != null && viewElement != previous)
					{
						viewOrder.add(viewElement);
						this.insert(viewElement, viewElements);
						previous = viewElement;
					}
				}
				previous = null;
				for (int i = 0; i < element.getElementCount(); i++)
				{
					Element child = element.getElement(i);
					if (child != null && child != previous)
					{
						this.insert(child, childElements);
						previous = child;
					}
				}
				int addedCapacity = java.lang.Math.max(2, childElements.size() - viewElements.size());
				int removedCapacity = java.lang.Math.max(2, viewElements.size() - childElements.size());
				List removed = new ArrayList(removedCapacity);
				ArrayList added = new ArrayList(addedCapacity);
				Iterator iterator = viewElements.iterator();
				while (iterator.hasNext())
				{
					Element viewElement = (Element)iterator.next();
					if (Collections.binarySearch(childElements, viewElement, BlockView.ELEM_COMPARE) < 0)
					{
						this.insert(viewElement, removed);
					}
				}
				iterator = childElements.iterator();
				while (iterator.hasNext())
				{
					Element child = (Element)iterator.next();
					if (Collections.binarySearch(viewElements, child, BlockView.ELEM_COMPARE) < 0)
					{
						// A child leaf with an empty range is not added, just as `addContentViews`
						// makes no view for it.
						if (child.isLeaf() && child.getStartOffset() >= child.getEndOffset())
						{
							continue;
						}
						this.insert(child, added);
					}
				}
				Element lastMismatch = null;
				// A view whose range extends past its element's range is out of date: its element
				// goes into both lists so the view is created again.
				for (int i = 0; i < this.getViewCount(); i++)
				{
					View view = this.getView(i);
					Element viewElement = (view != null) ? view.getElement() : null;
					if (viewElement != null)
					{
						if (view.getStartOffset() < viewElement.getStartOffset() || view.getEndOffset() > viewElement.getEndOffset())
						{
							if (viewElement != lastMismatch)
							{
								this.insert(viewElement, removed);
								this.insert(viewElement, added);
								lastMismatch = viewElement;
							}
						}
					}
				}
				int offset = ViewUtils.getOffset(e);
				int end = offset + ViewUtils.getLength(e);
				iterator = childElements.iterator();
				while (iterator.hasNext())
				{
					Element child = (Element)iterator.next();
					// Children overlapping the edited range are always recreated; those that had
					// views are also removed first.
					if (child.getEndOffset() > offset && child.getStartOffset() < end)
					{
						if (Collections.binarySearch(viewElements, child, BlockView.ELEM_COMPARE) >= 0)
						{
							this.insert(child, removed);
						}
						this.insert(child, added);
					}
				}
				if (edits != null)
				{
					Iterator editIterator = edits.iterator();
					while (editIterator.hasNext())
					{
						DocumentEvent.ElementChange elementChange = (DocumentEvent.ElementChange)editIterator.next();
						Element[] childrenAdded = elementChange.getChildrenAdded();
						Element[] childrenRemoved = elementChange.getChildrenRemoved();
						if (childrenAdded != null && childrenAdded.Length > 0)
						{
							foreach (Element child in childrenAdded)
							{
								this.insert(child, added);
								if (Collections.binarySearch(viewElements, child, BlockView.ELEM_COMPARE) >= 0)
								{
									this.insert(child, removed);
								}
							}
						}
						if (childrenRemoved != null && childrenRemoved.Length > 0)
						{
							foreach (Element child in childrenRemoved)
							{
								if (Collections.binarySearch(viewElements, child, BlockView.ELEM_COMPARE) >= 0)
								{
									this.insert(child, removed);
								}
							}
						}
					}
				}
				if (added.size() == 0 && removed.size() == 0)
				{
					return null;
				}
				// Makes the added elements a contiguous run. A gap between two added elements is
				// filled with the child that starts exactly at the previous end, and that child is
				// also removed and recreated. Example: added [0,5) and [10,15) plus a child [5,10)
				// give [0,5), [5,10), [10,15). A gap that no child fills rebuilds the view.
				if (added.size() > 0)
				{
					int lastEnd = ((Element)added.get(0)).getEndOffset();
					ArrayList filled = new ArrayList(added.size());
					Iterator addedIterator = added.iterator();
					filled.add(addedIterator.next());
					while (addedIterator.hasNext())
					{
						Element next = (Element)addedIterator.next();
						int startOffset = next.getStartOffset();
						int index = 0;
						while (startOffset > lastEnd)
						{
							Element candidate = (Element)childElements.get(index++);
							if (candidate.getStartOffset() == lastEnd && candidate.getEndOffset() <= startOffset)
							{
								this.insert(candidate, filled);
								this.insert(candidate, removed);
								lastEnd = candidate.getEndOffset();
							}
							else if (index == childElements.size() && startOffset > lastEnd)
							{
								this.rebuildView();
								return BlockView.VIEW_REBUILT;
							}
						}
						lastEnd = next.getEndOffset();
						filled.add(next);
					}
					added = filled;
				}
				try
				{
					int elementIndex = -1;
					if (added.size() > 0)
					{
						// The target index is the child of this element that holds the last
						// character of the first added element.
						elementIndex = element.getElementIndex(((Element)added.get(0)).getEndOffset() - 1);
					}
					// Removed elements are put back in display order before `replace` searches for
					// their views.
					removed = this.toOrigOrder(removed, viewOrder);
					if (!this.replace(elementIndex, removed, added))
					{
						this.rebuildView();
						return BlockView.VIEW_REBUILT;
					}
				}
				catch (System.Exception ex)
				{
					if (cytanor.html.utils.Logger.doesLog(2))
					{
						cytanor.html.utils.Logger.warning("Update view failed. Falling back... rebuilding view.");
						cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("Cause: ").append(java.lang.Object.instancehelper_getClass(ex).getName()).append(": ").append(java.lang.Throwable.instancehelper_getMessage(ex)).toString());
						cytanor.html.utils.Logger.error(ex);
					}
					this.rebuildView();
					return BlockView.VIEW_REBUILT;
				}
				return added;
			}
			return null;
		}

		/// <summary>
		/// Inserts into a list kept sorted by `ELEM_COMPARE`; an element already present (comparing
		/// equal) is not added twice.
		/// </summary>
		private void insert(Element elem, List list)
		{
			int index = Collections.binarySearch(list, elem, BlockView.ELEM_COMPARE);
			if (index < 0)
			{
				int insertionPoint = -(index + 1);
				list.add(insertionPoint, elem);
			}
		}

		/// <summary>
		/// Detaching clears the layout and all children, and reattaching builds them again from the
		/// element. Both calls are needed, because `setParent` does nothing when the parent is
		/// unchanged.
		/// </summary>
		private void rebuildView()
		{
			if (cytanor.html.utils.Logger.doesLog(3))
			{
				cytanor.html.utils.Logger.info(new java.lang.StringBuilder().append("Rebuild caused by ").append(this).toString());
			}
			View parent = this.getParent();
			this.setParent(null);
			this.setParent(parent);
		}

		/// <summary>
		/// Returns the elements of `toSort` in the order they appear in `order`. When the list is
		/// empty or has one entry, equals `order`, or already appears as a contiguous run of
		/// `order`, it is returned unchanged; otherwise a new list is built by scanning `order`,
		/// stopping once every element is found.
		/// </summary>
		private List toOrigOrder(List toSort, List order)
		{
			if (toSort == null || toSort.size() <= 1)
			{
				cytanor.html.utils.Logger.debug("EMPTY");
				return toSort;
			}
			if (toSort.size() == order.size() && toSort.equals(order))
			{
				cytanor.html.utils.Logger.debug("EQUAL");
				return toSort;
			}
			if (Collections.indexOfSubList(order, toSort) >= 0)
			{
				cytanor.html.utils.Logger.warning("SUBSET");
				return toSort;
			}
			cytanor.html.utils.Logger.error("SORT");
			int size = toSort.size();
			ArrayList sorted = new ArrayList(toSort.size());
			Iterator iterator = order.iterator();
			while (iterator.hasNext())
			{
				Element element = (Element)iterator.next();
				if (toSort.contains(element))
				{
					sorted.add(element);
					if (sorted.size() == size)
					{
						return sorted;
					}
				}
			}
			return sorted;
		}

		/// <summary>
		/// Replaces the views tied to `oldElements` with views for `newElements` and returns false
		/// when the caller should rebuild. With old elements, the view range spans every child
		/// related to the first or last old element. Without them, an insert position is searched
		/// for. New views are then made, wrapped or reflowed, inserted, pre-laid-out, and adjacent
		/// IMPLIED blocks merged.
		/// </summary>
		public virtual bool replace(int elementIndex, List oldElements, List newElements)
		{
			int startIndex = elementIndex;
			int endIndex = elementIndex;
			if (oldElements != null && oldElements.size() > 0)
			{
				// The first element is the one with the smallest non-negative start, and the last
				// is the one with the greatest end; on ties the later element in the list wins.
				Element firstElement = (Element)oldElements.get(0);
				Element lastElement = (Element)oldElements.get(0);
				Iterator iterator = oldElements.iterator();
				while (iterator.hasNext())
				{
					Element oldElement = (Element)iterator.next();
					if (oldElement == null)
					{
						continue;
					}
					int startOffset = oldElement.getStartOffset();
					if (startOffset >= 0 && startOffset < firstElement.getStartOffset())
					{
						firstElement = oldElement;
					}
					if (oldElement.getEndOffset() >= lastElement.getEndOffset())
					{
						lastElement = oldElement;
					}
				}
				startIndex = int.MaxValue;
				endIndex = -1;
				for (int i = 0; i < this.getViewCount(); i++)
				{
					View view = this.getView(i);
					// An IMPLIED child related to the last old element always makes this return
					// false, and one related to the first does too unless an earlier ordinary view
					// already matched; the caller then rebuilds.
					if (view.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.IMPLIED)
					{
						if (ViewUtils.isRelated(view, firstElement) && i < startIndex)
						{
							return false;
						}
						if (ViewUtils.isRelated(view, lastElement) && i + 1 > endIndex)
						{
							return false;
						}
					}
					else
					{
						if (ViewUtils.isRelated(view, firstElement))
						{
							startIndex = java.lang.Math.min(i, startIndex);
							endIndex = java.lang.Math.max(i, endIndex);
						}
						if (ViewUtils.isRelated(view, lastElement))
						{
							startIndex = java.lang.Math.min(i, startIndex);
							endIndex = java.lang.Math.max(i, endIndex);
						}
					}
				}
				// The end index is made exclusive; if no view matched, start stays above end and
				// the range check below fails.
				if (endIndex >= startIndex)
				{
					endIndex++;
				}
			}
			else
			{
				// With nothing removed, the insert position is the first view whose element ends
				// after the new content starts, or ends at that point for an implied element. With
				// no such view, the position is one past the last index. When `elementIndex` is 0
				// or less and the new element is a direct child, the position stays at
				// `elementIndex`, so −1 ends in a false result.
				Element firstNew = (Element)newElements.get(0);
				View foundView = null;
				if (elementIndex > 0 || firstNew.getParentElement() != this.getElement())
				{
					bool found = false;
					for (int i = this.isListItemWithMarker() ? 1 : 0; i < this.getViewCount(); i++)
					{
						View view = this.getView(i);
						Element viewElement = view.getElement();
						startIndex = i;
						endIndex = i;
						if (viewElement.getEndOffset() > firstNew.getStartOffset() || (view.getElement() is SolrivikHtmlDocument.ImpliedElement && viewElement.getEndOffset() >= firstNew.getStartOffset()))
						{
							found = true;
							foundView = view;
							break;
						}
					}
					if (!found)
					{
						startIndex++;
						endIndex++;
					}
				}
				// A found implied block takes the insert itself, because the new inline content
				// belongs inside it.
				if (foundView != null && foundView.getElement() is SolrivikHtmlDocument.ImpliedElement)
				{
					return ((BlockView)foundView).replace(elementIndex, oldElements, newElements);
				}
			}
			if (endIndex - startIndex >= 0 && endIndex >= 0 && startIndex >= 0)
			{
				// A list marker at index 0 always stays the first child.
				if (this.isListItemWithMarker() && startIndex == 0)
				{
					startIndex++;
					endIndex++;
				}
				if (cytanor.html.utils.Logger.doesLog(4) && endIndex > startIndex)
				{
					View[] removedViews = new View[endIndex - startIndex];
					for (int i = startIndex; i < endIndex; i++)
					{
						removedViews[i - startIndex] = this.getView(i);
					}
					try
					{
						if (cytanor.html.utils.Logger.doesLog(4))
						{
							cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("Removing Views from '").append(this.toString()).append("': ").append(Arrays.toString(removedViews)).toString());
						}
					}
					catch (System.Exception)
					{
					}
				}
				this.replace(startIndex, endIndex - startIndex, new View[0]);
				// When removal leaves only IMPLIED blocks and nothing is added, the blocks are
				// unwrapped and the view goes back to inline layout.
				if (this.hasOnlyImplieds() && newElements.size() == 0)
				{
					this.unpackImplieds();
					return true;
				}
				ArrayList addedViews = null;
				ArrayList inlineBoxes = new ArrayList();
				ArrayList blocks = new ArrayList();
				bool anonymousCreated = false;
				if (newElements != null && newElements.size() > 0)
				{
					Iterator iterator = newElements.iterator();
					while (iterator.hasNext())
					{
						Element newElement = (Element)iterator.next();
						this.addContentViews(newElement, inlineBoxes, blocks, false);
					}
					// New blocks force a block structure: pending inline boxes are wrapped, and a
					// non-block layout switches to BlockLayout only if every existing child is
					// already a block; otherwise the method returns false so the view is rebuilt.
					if (blocks.size() > 0)
					{
						anonymousCreated |= this.checkIfAnonymousBlockNeeded(inlineBoxes, blocks);
						if (!(this.layout is BlockLayout))
						{
							for (int i = 0; i < this.getViewCount(); i++)
							{
								BoxView boxView = (BoxView)this.getView(i);
								if (!boxView.isBlock())
								{
									return false;
								}
							}
							this.layout = new BlockLayout(this);
							// Status 2 makes the next `performPreLayout` run the new layout's
							// pre-layout.
							this.setStatusLocal(2);
						}
						addedViews = blocks;
					}
					else if (this.layout is BlockLayout)
					{
						anonymousCreated |= this.checkIfAnonymousBlockNeeded(inlineBoxes, blocks);
						addedViews = blocks;
					}
					else
					{
						addedViews = inlineBoxes;
					}
				}
				if (addedViews != null && addedViews.size() > 0)
				{
					if (cytanor.html.utils.Logger.doesLog(4))
					{
						cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("Adding Views to '").append(this.toString()).append("': ").append(Arrays.toString(addedViews.toArray())).toString());
					}
					List reflowed = null;
					try
					{
						if (this.layout is InlineLayout)
						{
							reflowed = InlineLayout.reflow(addedViews.iterator(), this, this.getRenderContext().allowTabs(), null);
						}
						else
						{
							reflowed = addedViews;
						}
						this.replace(startIndex, 0, (View[])reflowed.toArray(new View[reflowed.size()]));
					}
					catch (BadLocationException ex)
					{
						if (cytanor.html.utils.Logger.doesLog(1))
						{
							cytanor.html.utils.Logger.error(ex);
						}
						// A failed reflow leaves an empty list, so no new view is pre-laid-out,
						// though the views already inserted stay.
						reflowed = new ArrayList();
					}
					if (this.hasOnlyImplieds() && newElements != null && newElements.size() == 0)
					{
						this.unpackImplieds();
						return true;
					}
					Iterator viewIterator = reflowed.iterator();
					while (viewIterator.hasNext())
					{
						View view = (View)viewIterator.next();
						((BoxView)view).performPreLayout();
					}
					if (anonymousCreated)
					{
						// Wrapping may have put an anonymous block next to an existing implied
						// block; `mergeImplieds` joins such neighbours around the insert position.
						this.mergeImplieds(addedViews.size(), startIndex);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns this element's structural edits or, if there are none, those of the nearest
		/// ancestor between this element and the parent view's element. Further ancestors are still
		/// queried but their results ignored. It expects a parent view and returns null when the
		/// two elements are missing or directly adjacent.
		/// </summary>
		public virtual List getChanges(DocumentEvent e)
		{
			List changes = null;
			changes = this.getChangesForElement(e, this.getElement());
			if (changes == null)
			{
				Element parentViewElement = this.getParent().getElement();
				Element ancestor = this.getElement().getParentElement();
				if (parentViewElement == null || ancestor == null || parentViewElement == ancestor)
				{
					return null;
				}
				while (ancestor != parentViewElement && ancestor != null)
				{
					List ancestorChanges = this.getChangesForElement(e, ancestor);
					if (changes == null)
					{
						changes = ancestorChanges;
					}
					ancestor = ancestor.getParentElement();
				}
			}
			return changes;
		}

		/// <summary>
		/// Returns the edits only when at least one of them is an AbstractDocument.ElementEdit,
		/// meaning children were added or removed; attribute-only changes give null.
		/// </summary>
		public virtual List getChangesForElement(DocumentEvent e, Element element)
		{
			ArrayList edits;
			if (e is SolrivikHtmlDocument.ExtendedDocuementEvent)
			{
				edits = ((SolrivikHtmlDocument.ExtendedDocuementEvent)e).getEditsFor(element);
				if (edits == null)
				{
					return null;
				}
				bool hasElementEdit = false;
				Iterator iterator = edits.iterator();
				while (iterator.hasNext())
				{
					DocumentEvent.ElementChange elementChange = (DocumentEvent.ElementChange)iterator.next();
					if (elementChange is AbstractDocument.ElementEdit)
					{
						hasElementEdit = true;
						break;
					}
				}
				if (!hasElementEdit)
				{
					return null;
				}
			}
			else
			{
				DocumentEvent.ElementChange change = e.getChange(element);
				if (!(change is AbstractDocument.ElementEdit))
				{
					return null;
				}
				edits = new ArrayList();
				edits.add(change);
			}
			return edits;
		}

		/// <summary>
		/// Refreshes text indent, transform state and the collapsed margins from the resolved
		/// style; the collapsed margins restart as a copy of the box margins each time.
		/// </summary>
		protected internal override void setPropertiesFromAttributes(bool inline)
		{
			base.setPropertiesFromAttributes(inline);
			this.textIndent = (LengthUnit)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.TEXT_INDENT);
			this.collapsedMargins = (Insets)this.getBox().getMargins().clone();
			TransformValue transformValue = (TransformValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.TRANSFORM);
			if (transformValue != null && !transformValue.isNone())
			{
				this.hasTransform = true;
			}
		}

		/// <summary>
		/// Renumbers the list's item markers in child order, starting at START − 1, or 0 without
		/// it, and incrementing before each item. Items with a list-style image count but keep
		/// their marker. A VALUE attribute found for this view's element resets the running number.
		/// Example: START 3 gives items 3, 4, 5.
		/// </summary>
		public virtual void updateListMarkers()
		{
			int number = 0;
			IntegerValue start = (IntegerValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.START);
			if (start != null)
			{
				number = start.getInt() - 1;
			}
			SolrivikHtmlFactory factory = (SolrivikHtmlFactory)this.getViewFactory();
			int i = 0;
			while (i < this.getViewCount())
			{
				BoxView boxView = (BoxView)this.getView(i);
				if (boxView.isListItemWithMarker())
				{
					number++;
					UriValue image = (UriValue)StyleResolver.getAttributeValue(boxView.getElement(), AttributeFinder.LIST_STYLE_IMAGE);
					if (image == null)
					{
						IntegerValue value = (IntegerValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.VALUE);
						if (value != null)
						{
							number = value.getInt();
						}
						BoxView marker = factory.createListItem(boxView, number);
						if (boxView is BlockView && boxView.getViewCount() > 0)
						{
							BoxView oldMarker = (BoxView)boxView.getView(0);
							BlockView blockView = (BlockView)boxView;
							List children = blockView.getLayout().getChildren();
							if (children.size() > 0)
							{
								Layout.PositionInfo positionInfo = (Layout.PositionInfo)children.get(0);
								// The layout's first position entry is pointed at the new marker,
								// so the stored position carries over without a new layout pass.
								if (positionInfo.view == oldMarker)
								{
									positionInfo.view = marker;
								}
							}
						}
						boxView.replace(0, 1, new View[]
							{
								marker
							});
						if (this.getStatus() < 1)
						{
							boxView.setStatusLocal(1);
						}
					}
				}
				i++;
			}
		}

		/// <summary>
		/// True when every child except markers is a block view of an IMPLIED element; a view with
		/// no such children also returns true.
		/// </summary>
		private bool hasOnlyImplieds()
		{
			for (int i = 0; i < this.getViewCount(); i++)
			{
				BoxView boxView = (BoxView)this.getView(i);
				if (!boxView.isMarker())
				{
					if (!boxView.isBlock())
					{
						return false;
					}
					if (boxView.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute) != HTML.Tag.IMPLIED)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Splices each IMPLIED block's children in its place and switches to InlineLayout. The
		/// index skips over spliced children: an implied block at 0 with 3 children moves `i` to 2,
		/// and the next check is at 3.
		/// </summary>
		private void unpackImplieds()
		{
			for (int i = 0; i < this.getViewCount(); i++)
			{
				BoxView boxView = (BoxView)this.getView(i);
				if (boxView.isBlock() && boxView.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.IMPLIED)
				{
					View[] children = ViewUtils.getChildren(boxView);
					this.replace(i, 1, children);
					i += children.Length - 1;
				}
			}
			this.layout = new InlineLayout(this);
			this.performPreLayout();
		}

		/// <summary>
		/// Moves the element children and the views of an ImpliedElement view into an
		/// ImpliedElement neighbour just before it, then removes the emptied view. `merged` counts
		/// removals so the next index still points at the following view.
		/// </summary>
		private void mergeImplieds(int length, int startIndex)
		{
			View previous = startIndex <= 0 ? null : this.getView(startIndex - 1);
			int merged = 0;
			for (int i = 0; i <= length; i++)
			{
				View view = this.getView(startIndex + i - merged);
				if (view != null && previous != null && view.getElement() is SolrivikHtmlDocument.ImpliedElement && previous.getElement() is SolrivikHtmlDocument.ImpliedElement)
				{
					View[] childViews = new View[view.getViewCount()];
					Element[] childElements = new Element[view.getElement().getElementCount()];
					for (int j = 0; j < view.getViewCount(); j++)
					{
						childViews[j] = view.getView(j);
					}
					for (int k = 0; k < childElements.Length; k++)
					{
						childElements[k] = view.getElement().getElement(k);
					}
					((SolrivikHtmlDocument.ImpliedElement)previous.getElement()).replace(previous.getElement().getElementCount(), 0, childElements);
					previous.replace(previous.getViewCount(), 0, childViews);
					this.replace(startIndex + i - merged, 1, new View[0]);
					merged++;
				}
				else
				{
					previous = view;
				}
			}
		}

		/// <summary>
		/// Runs the layout's pre-layout only when status is 2, then sets local and overall status
		/// to 1.
		/// </summary>
		public override void performPreLayout()
		{
			base.performPreLayout();
			if (this.layout != null && this.getStatus() == 2)
			{
				this.layout.preLayout();
			}
			this.setStatusLocal(1);
			this.setStatus(1);
		}

		/// <summary>
		/// Attaching builds the children; detaching tears them down. Setting the same parent again
		/// does nothing, which is why `rebuildView` detaches first.
		/// </summary>
		public override void setParent(View parent)
		{
			if (this.getParent() != null && this.getParent() == parent)
			{
				return;
			}
			// Detaching clears floats owned by this root, drops the layout and all children, and
			// withdraws any relative-height registration.
			if (parent == null)
			{
				if (this.isPositionRoot() && this.floatManager != null)
				{
					this.floatManager.clear();
				}
				this.layout = null;
				this.removeAll();
				if (this.isBodyDependentRelative)
				{
					this.getRenderContext().registerRelativeHeight(false);
				}
				base.setParent(null);
				return;
			}
			base.setParent(parent);
			// A height unit of type 1, outside display 2, inside an ILayouted parent with no
			// height or an auto height, is registered as depending on the render context's
			// relative height.
			if (this.getHeightUnit() != null && this.getHeightUnit().getType() == 1 && this.getDisplay() != 2 && parent is ILayouted)
			{
				LengthUnit parentHeight = ((BoxView)parent).getHeightUnit();
				if (parentHeight == null || parentHeight.isAuto())
				{
					this.getRenderContext().registerRelativeHeight(true);
					this.isBodyDependentRelative = true;
				}
			}
			if (this.tag == HTML.Tag.BODY)
			{
				this.getRenderContext().setBodyHeightFixed(this.getHeightUnit() != null && !this.getHeightUnit().isAuto() && this.getHeightUnit().getType() != 1);
			}
			// Once the document reports ready, the flag is cleared for the whole class, so later
			// paints skip the tiled image.
			if (SolrivikHtmlDocument.isReady())
			{
				BlockView.userMarker = false;
				BlockView.backgroundImage = null;
			}
			ViewFactory viewFactory = this.getViewFactory();
			// A view that already has children other than a single marker, for example a fragment
			// or anonymous wrapper, only reparents them and gets a NoLayout. The same happens when
			// there is no factory.
			if (viewFactory == null || this.getViewCount() > 1 || (this.getViewCount() > 0 && !((BoxView)this.getView(0)).isMarker()))
			{
				for (int i = 0; i < this.getViewCount(); i++)
				{
					if (cytanor.html.utils.Logger.doesLog(1) && this.getView(i) == null)
					{
						cytanor.html.utils.Logger.error(new java.lang.StringBuilder().append("SubView ").append(i).append(" is null in view ").append(this.getElement()).toString());
					}
					this.getView(i).setParent(this);
				}
				this.layout = new NoLayout(this);
				return;
			}
			Element element = this.getElement();
			int elementCount = element.getElementCount();
			if (elementCount > 0)
			{
				ArrayList inlineBoxes = new ArrayList();
				ArrayList blocks = new ArrayList(elementCount);
				BoxView marker = null;
				bool markerInside = false;
				// For display 4, a marker is created when the list style type is not 18 or a
				// list-style image is set. The number is taken from the parent's shared counter,
				// after any VALUE attribute resets it. Example: parent START 5 numbers items 5, 6;
				// an item with VALUE 10 gets 10 and the next gets 11. The parent must be a
				// BlockView.
				if (this.getDisplay() == 4)
				{
					int listType = 18;
					ListStyleType styleType = (ListStyleType)StyleResolver.getAttributeValue(element, AttributeFinder.LIST_STYLE_TYPE);
					if (styleType != null)
					{
						listType = styleType.getType();
					}
					UriValue image = (UriValue)StyleResolver.getAttributeValue(element, AttributeFinder.LIST_STYLE_IMAGE);
					if (listType != 18 || (image != null && !image.isNone()))
					{
						AtomicInteger counter = ((BlockView)parent).getListValue();
						IntegerValue value = (IntegerValue)StyleResolver.getAttributeValue(element, AttributeFinder.VALUE);
						if (value != null)
						{
							counter.set(value.getInt());
						}
						ListPositionValue position = (ListPositionValue)StyleResolver.getAttributeValue(element, AttributeFinder.LIST_STYLE_POSITION);
						markerInside = position != null && position.getType() == 1;
						marker = ((SolrivikHtmlFactory)this.getViewFactory()).createListItem(this, counter.getAndIncrement());
						marker.setRoot(this.getHTMLRoot());
					}
				}
				for (int i = 0; i < elementCount; i++)
				{
					this.addContentViews(element.getElement(i), inlineBoxes, blocks, false);
				}
				View[] children;
				if (blocks.size() > 0)
				{
					// Mixed content: inline runs are wrapped first. An inside marker then goes
					// into the first block if it is IMPLIED; otherwise the marker becomes the
					// first block.
					this.checkIfAnonymousBlockNeeded(inlineBoxes, blocks);
					if (marker != null)
					{
						if (markerInside && blocks.size() > 0 && ((BoxView)blocks.get(0)).getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.IMPLIED)
						{
							((BoxView)blocks.get(0)).insert(0, marker);
						}
						else
						{
							blocks.add(0, marker);
						}
					}
					this.layout = new BlockLayout(this);
					children = new View[blocks.size()];
					blocks.toArray(children);
				}
				else
				{
					if (marker != null)
					{
						inlineBoxes.add(0, marker);
					}
					this.layout = new InlineLayout(this);
					children = new View[inlineBoxes.size()];
					inlineBoxes.toArray(children);
				}
				// Children are appended after any already held, which is normally none at this
				// point.
				this.replace(this.getViewCount(), 0, children);
			}
			else if (this.layout == null)
			{
				this.layout = new NoLayout(this);
			}
		}

		/// <summary>
		/// Recomputes relative margins and padding for the given parent width. The collapsed top
		/// and bottom become base minus (box margin minus old collapsed value). Example: box top
		/// 10, old collapsed 4 and base 20 give 20 − 6 = 14. The box margins are then set to the
		/// base insets.
		/// </summary>
		public override void updateRelativeValues(int parentWidth)
		{
			if (this.hasRelativeMargin())
			{
				Insets margins = (Insets)this.getBox().getMargins().clone();
				Insets baseInsets = this.getBaseInsets(2, parentWidth, this.getElement());
				margins.top -= this.collapsedMargins.top;
				margins.bottom -= this.collapsedMargins.bottom;
				this.collapsedMargins.set(baseInsets.top - margins.top, baseInsets.left, baseInsets.bottom - margins.bottom, baseInsets.right);
				this.getBox().setMargins(baseInsets);
			}
			if (this.hasRelativePadding())
			{
				this.getBox().setPadding(this.getBaseInsets(1, parentWidth, this.getElement()));
			}
		}

		/// <summary>
		/// Returns the backing array itself; it may be longer than the child count and changes
		/// affect this view.
		/// </summary>
		public virtual View[] getChildViews()
		{
			return this.views;
		}

		/// <summary>
		/// Returns a copy holding only the children that cover [start, end], with edge children
		/// replaced by their own fragments. It returns this view when there is nothing to split,
		/// the range is the whole view, an offset has no child, or an edge child cannot be cut to
		/// fit. Example: children [0,10), [10,20), [20,30) and a request for 5–25 give three
		/// fragments: [5,10), the whole middle child, and [20,25).
		/// </summary>
		public override View createFragment(int start, int end)
		{
			int count = this.viewCount;
			if (count == 0 || start >= end || (start == this.getStartOffset() && end == this.getEndOffset()))
			{
				return this;
			}
			int firstIndex = this.getViewIndex(start);
			if (firstIndex < 0)
			{
				return this;
			}
			int lastIndex = end != this.getEndOffset() ? this.getViewIndex(end) : count - 1;
			if (lastIndex < 0)
			{
				return this;
			}
			View firstView = this.getView(firstIndex);
			View lastView = null;
			int fragmentCount = lastIndex - firstIndex + 1;
			if (fragmentCount == 1)
			{
				if (firstView.getStartOffset() < start || firstView.getEndOffset() > end)
				{
					firstView = firstView.createFragment(start, end);
					if (firstView.getStartOffset() < start || firstView.getEndOffset() > end)
					{
						return this;
					}
				}
			}
			else
			{
				if (firstView.getStartOffset() < start)
				{
					firstView = firstView.createFragment(start, firstView.getEndOffset());
					if (firstView.getStartOffset() < start)
					{
						return this;
					}
				}
				lastView = this.getView(lastIndex);
				if (lastView.getEndOffset() > end)
				{
					lastView = lastView.createFragment(lastView.getStartOffset(), end);
					if (lastView.getEndOffset() > end)
					{
						return this;
					}
				}
			}
			BlockView fragment = this.clone();
			fragment.viewCount = fragmentCount;
			BoxView[] fragmentViews = new BoxView[fragmentCount];
			fragment.views = fragmentViews;
			java.lang.System.arraycopy(this.views, firstIndex, fragmentViews, 0, fragmentCount);
			fragmentViews[0] = (BoxView)firstView;
			if (lastView != null)
			{
				fragmentViews[fragmentCount - 1] = (BoxView)lastView;
			}
			for (int i = 0; i < fragmentViews.Length; i++)
			{
				// The children are reparented to the fragment; since they are shared with this
				// view, their parent now points at the fragment.
				fragmentViews[i].setParent(fragment);
			}
			fragment.setStartAndEndOffset(start, end);
			return fragment;
		}

		/// <summary>
		/// Preferred and minimum spans come from the layout; without one they are 0.
		/// </summary>
		public override float getPreferredSpan(int axis)
		{
			if (this.layout != null)
			{
				return this.layout.getCurrentSpan(axis);
			}
			return 0f;
		}

		public override float getMinimumSpan(int axis)
		{
			return this.layout == null ? 0f : this.layout.getMinimumSpan(axis);
		}

		/// <summary>
		/// Maps through the layout, then through the origin-wrapped transform. A zero-width caret
		/// rectangle is widened to 1 so the Area built from it is not empty.
		/// </summary>
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			Shape shape = this.layout == null ? null : this.layout.modelToView(pos, a, b);
			AffineTransform transform = this.getTransform(a.getBounds(), false, false);
			if (transform != null)
			{
				if (shape is Rectangle)
				{
					Rectangle rectangle = (Rectangle)shape;
					if (rectangle.width == 0)
					{
						rectangle.width = 1;
					}
				}
				Area area = new Area(shape);
				shape = area.createTransformedArea(transform);
			}
			return shape;
		}

		/// <summary>
		/// Undoes the transform around its origin: the point is made relative to the origin, moved
		/// by the raw inverse matrix, and shifted back before the layout maps it. It requires a
		/// layout.
		/// </summary>
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			AffineTransform transform = this.getTransform(null, true, true);
			if (transform != null)
			{
				Rectangle bounds = a.getBounds();
				Point2D center = this.getTransformCenter();
				float centerX = (float)(center.getX() + bounds.x);
				float centerY = (float)(center.getY() + bounds.y);
				Point2D.Float point = new Point2D.Float(x - centerX, y - centerY);
				transform.transform(point, point);
				x = (float)point.getX() + centerX;
				y = (float)point.getY() + centerY;
			}
			return this.layout.viewToModel(x, y, a, biasReturn);
		}

		/// <summary>
		/// Changes and returns the given shape, which must be a Rectangle. Laid-out children get
		/// their layout position and outer size. Positioned children found in the manager get their
		/// recorded point relative to this view's corner. Before pre-layout the shape is returned
		/// as it is.
		/// </summary>
		public override Shape getChildAllocation(int index, Shape a)
		{
			if (!this.layout.isPreLayouted())
			{
				return a;
			}
			View child = this.getView(index);
			if (this.layout != null)
			{
				Iterator iterator = this.layout.getChildren().iterator();
				while (iterator.hasNext())
				{
					Layout.PositionInfo positionInfo = (Layout.PositionInfo)iterator.next();
					if (positionInfo.view == child)
					{
						Rectangle bounds = (Rectangle)a;
						bounds.setLocation(positionInfo.x, positionInfo.y);
						bounds.setSize(positionInfo.view.getOuterWidth(), positionInfo.view.getOuterHeight());
						return a;
					}
				}
			}
			StackManager positionManager = this.getPositionManager(false);
			if (positionManager != null)
			{
				Point position = positionManager.getPositionInfo((BoxView)child);
				if (position != null)
				{
					Point corner = this.getLeftUpperCorner(this);
					Rectangle bounds = (Rectangle)a;
					bounds.x = position.x - corner.x;
					bounds.y = position.y - corner.y;
					bounds.width = ((BoxView)child).getOuterWidth();
					bounds.height = ((BoxView)child).getOuterHeight();
				}
			}
			return a;
		}

		/// <summary>
		/// Painting order: own box and background, floats at level 0, in-flow children, then floats
		/// at levels 1 and 3. Overflow 2 clips to the box. A transform paints through a copied
		/// Graphics, which is disposed at the end. The original clip is restored last, on the
		/// caller's Graphics.
		/// </summary>
		public override void paint(Graphics g, Shape allocation)
		{
			if (this.getVisibility() != 0 || this.layout == null)
			{
				return;
			}
			if (this.isCanceledByPainter(g, allocation))
			{
				return;
			}
			Rectangle bounds = allocation.getBounds();
			Rectangle clipBounds = g.getClipBounds();
			Rectangle oldClip = null;
			bool clipped = false;
			// Overflow 2 clips painting to the box, intersected with any existing clip.
			if (this.getOverflow() == 2)
			{
				clipped = true;
				if (clipBounds != null)
				{
					oldClip = clipBounds.getBounds();
					g.setClip(bounds.intersection(clipBounds));
				}
				else
				{
					g.setClip(bounds);
				}
			}
			AffineTransform transform = this.getTransform(bounds, false, false);
			Graphics original = g;
			if (transform != null)
			{
				Graphics2D graphics2D = (Graphics2D)g.create();
				graphics2D.transform(transform);
				// Antialiasing is turned on only when the horizontal scale or shear is not a whole
				// number.
				if (transform.getScaleX() != (int)transform.getScaleX() || transform.getShearX() != (int)transform.getShearX())
				{
					graphics2D.setRenderingHint(RenderingHints.KEY_ANTIALIASING, RenderingHints.VALUE_ANTIALIAS_ON);
				}
				g = graphics2D;
			}
			int contentX = bounds.x + this.getLeftInset();
			int contentY = bounds.y + this.getTopInset() + this.getContentVerticalOffset();
			bool partiallyVisible = false;
			bool visible = true;
			// The clip is moved into content coordinates and compared with `span`: fully outside
			// skips the box's own painting; only partly inside turns on per-child culling.
			if (clipBounds != null)
			{
				int x = clipBounds.x;
				int y = clipBounds.y;
				clipBounds.translate(-contentX, -contentY);
				partiallyVisible = !clipBounds.contains(this.span);
				visible = clipBounds.intersects(this.span);
				clipBounds.setLocation(x, y);
			}
			if (visible)
			{
				base.paint(g, allocation);
				if (BlockView.userMarker)
				{
					Rectangle inner = new Rectangle(bounds);
					Insets borderInsets = this.getBox().getBorderInsets();
					inner.translate(borderInsets.left, borderInsets.top);
					inner.setSize(inner.width - borderInsets.left - borderInsets.right, inner.height - borderInsets.top - borderInsets.bottom);
					this.paintBackground(g, inner);
				}
			}
			if (this.floatManager != null)
			{
				this.floatManager.paint(g, allocation, 0);
			}
			Iterator iterator = this.layout.getChildren().iterator();
			while (iterator.hasNext())
			{
				Layout.PositionInfo positionInfo = (Layout.PositionInfo)iterator.next();
				// Children flagged as not painting in flow are left out of this loop.
				if (!positionInfo.paintInFlow)
				{
					continue;
				}
				bounds.x = positionInfo.x + contentX;
				bounds.y = positionInfo.y + contentY;
				bounds.width = positionInfo.view.getOuterWidth();
				bounds.height = positionInfo.view.getOuterHeight();
				// Per-child culling uses the child's own span when it has been laid out, or the
				// transformed bounds when a transform is set.
				if (partiallyVisible)
				{
					Rectangle childBounds = bounds;
					if (positionInfo.isLayouted)
					{
						childBounds = positionInfo.view.getSpan().getBounds();
						childBounds.x += bounds.x;
						childBounds.y += bounds.y;
					}
					if (transform != null)
					{
						Area area = new Area(bounds);
						area.transform(transform);
						childBounds = area.getBounds();
					}
					if (clipBounds != null && !clipBounds.intersects(childBounds))
					{
						continue;
					}
				}
				positionInfo.view.paint(g, bounds);
			}
			if (this.floatManager != null)
			{
				this.floatManager.paint(g, allocation, 1);
				this.floatManager.paint(g, allocation, 3);
			}
			if (transform != null)
			{
				g.dispose();
			}
			if (clipped)
			{
				original.setClip(oldClip);
			}
		}

		/// <summary>
		/// Lays out when forced or when status is not 0. Floats from the last pass force a hard
		/// layout and are cleared first. The span is then converted to box coordinates, widened by
		/// the float span and transformed around its origin. Status is set to 0 afterwards, and a
		/// null span returns an empty rectangle.
		/// </summary>
		public override Rectangle performLayout(bool hard)
		{
			if (this.layout != null && (hard || this.getStatus() != 0))
			{
				if (this.floatManager != null && this.floatManager.hasViews())
				{
					hard = true;
					this.floatManager.clear();
				}
				this.span = this.layout.layout(hard);
				try
				{
					this.setSizeContent(this.layout.getCurrentWidth(), this.layout.getCurrentHeight());
				}
				catch (System.Exception ex) when (ex is System.NullReferenceException || ex is java.lang.NullPointerException)
				{
					if (cytanor.html.utils.Logger.doesLog(2))
					{
						cytanor.html.utils.Logger.warning("Error layouting Blockview");
					}
				}
				// The root view's span is not converted to box coordinates.
				if (!(this is HtmlRootView))
				{
					this.toExternalBox(this.span);
				}
				if (this.floatManager != null && this.floatManager.hasViews())
				{
					this.floatManager.notifyBlockFinished(hard);
					Rectangle floatSpan = this.floatManager.getSpan();
					Layout.union(this.span, floatSpan);
				}
				AffineTransform transform = this.getTransform(null, false, true);
				if (transform != null)
				{
					Area area = new Area(this.span);
					Point2D transformCenter = this.getTransformCenter();
					area.transform(AffineTransform.getTranslateInstance(-transformCenter.getX(), -transformCenter.getY()));
					area.transform(transform);
					area.transform(AffineTransform.getTranslateInstance(transformCenter.getX(), transformCenter.getY()));
					this.span = area.getBounds();
				}
			}
			this.setStatusLocal(0);
			if (this.span == null)
			{
				return new Rectangle();
			}
			return this.span;
		}

		/// <summary>
		/// Only a change in the layout's width sets status 1 so that a later layout pass runs
		/// again.
		/// </summary>
		public override void performLayoutWidth()
		{
			if (this.layout != null)
			{
				int currentWidth = this.layout.getCurrentWidth();
				this.layout.layoutWidth();
				if (currentWidth != this.layout.getCurrentWidth())
				{
					this.setStatus(1);
				}
			}
		}

		public virtual void predictWidth(int width)
		{
			if (this.layout != null)
			{
				this.layout.predictWidth(width);
			}
		}

		public override int getContentHeight()
		{
			if (this.floatManager != null)
			{
				return this.getCompleteHight();
			}
			return base.getContentHeight();
		}

		/// <summary>
		/// Needs a layout; the vertical alignment on axis 1 is passed as an int.
		/// </summary>
		public override void performLayoutVAlign(int baseline)
		{
			this.layout.layoutVerticalAlign((int)this.getAlignment(1), baseline);
		}

		/// <summary>
		/// Applies structural changes first. The event is then forwarded to each non-content child
		/// it overlaps, except views just created, markers are renumbered, and the changed content
		/// views are rebuilt. Any change, including a full rebuild, sets status 2.
		/// </summary>
		public override void insertUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("BlockView(").append(this.toString().Trim()).append("):insertUpdate(").append(e.getChange(this.getElement())).append(")").toString());
			}
			bool changed = false;
			List newElements = this.checkStructuralUpdate(e);
			if (newElements != BlockView.VIEW_REBUILT)
			{
				changed = newElements != null;
				int offset = ViewUtils.getOffset(e);
				int end = offset + ViewUtils.getLength(e);
				int index = this.isListItemWithMarker() ? 1 : 0;
				while (index < this.getViewCount())
				{
					View view = this.getView(index);
					if (!(view is ContentView))
					{
						int startOffset = view.getStartOffset();
						int endOffset = view.getEndOffset();
						if (offset <= endOffset && end >= startOffset && (newElements == null || !this.isNewView(newElements, view.getElement())))
						{
							view.insertUpdate(e, a, f);
						}
					}
					index++;
				}
				if (changed)
				{
					this.checkMarkerUpdate();
				}
				changed |= this.contentUpdate(e, f, true, newElements);
			}
			else
			{
				changed = true;
			}
			if (changed)
			{
				this.setStatus(2);
			}
		}

		/// <summary>
		/// Uses the same order as `insertUpdate`: structural check, forwarding to overlapping
		/// non-content children that were not newly added, marker renumbering, content update, and
		/// status 2 on any change.
		/// </summary>
		public override void removeUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			bool changed = false;
			List newElements = this.checkStructuralUpdate(e);
			if (newElements != BlockView.VIEW_REBUILT)
			{
				changed = newElements != null;
				int offset = ViewUtils.getOffset(e);
				int end = offset + ViewUtils.getLength(e);
				int index = this.isListItemWithMarker() ? 1 : 0;
				while (index < this.getViewCount())
				{
					View view = this.getView(index);
					if (!(view is ContentView) && (newElements == null || !newElements.contains(view.getElement())))
					{
						int startOffset = view.getStartOffset();
						int endOffset = view.getEndOffset();
						if (startOffset <= end && endOffset >= offset)
						{
							view.removeUpdate(e, a, f);
						}
					}
					index++;
				}
				if (changed)
				{
					this.checkMarkerUpdate();
				}
				changed |= this.contentUpdate(e, f, true, newElements);
			}
			else
			{
				changed = true;
			}
			if (changed)
			{
				this.setStatus(2);
			}
		}

		/// <summary>
		/// An IMPLIED block reads the change of its parent element. An attribute edit rereads this
		/// view's attributes, and those of IMPLIED children. It rebuilds each leaf child in the
		/// changed range by detaching and reattaching it, then does the structural check and
		/// forwards the event to overlapping children.
		/// </summary>
		public override void changedUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			if (cytanor.html.utils.Logger.doesLog(4))
			{
				cytanor.html.utils.Logger.debug(new java.lang.StringBuilder().append("BlockView(").append(this.toString().Trim()).append("):changeUpdate(").append(e.getChange(this.getElement())).append(")").toString());
			}
			bool changed = false;
			Element element = this.getElement();
			if (element.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.IMPLIED)
			{
				element = element.getParentElement();
			}
			int offset = ViewUtils.getOffset(e);
			int end = offset + ViewUtils.getLength(e);
			DocumentEvent.ElementChange change = e.getChange(element);
			if (change != null && change is AttributeUndoableEdit)
			{
				this.setPropertiesFromAttributes(false);
				changed = true;
				int index = 0;
				while (index < this.getViewCount())
				{
					View view = this.getView(index);
					object name = view.getElement().getAttributes().getAttribute(StyleConstants.NameAttribute);
					if (name == HTML.Tag.IMPLIED)
					{
						((BoxView)view).setPropertiesFromAttributes(false);
					}
					else
					{
						Element viewElement = view.getElement();
						if (viewElement != null && viewElement.isLeaf() && viewElement.getStartOffset() <= end && viewElement.getEndOffset() > offset)
						{
							view.setParent(null);
							view.setParent(this);
						}
					}
					index++;
				}
			}
			List newElements = this.checkStructuralUpdate(e);
			if (newElements != BlockView.VIEW_REBUILT)
			{
				changed |= newElements != null;
				int index = 0;
				while (index < this.getViewCount())
				{
					View view = this.getView(index);
					if (view.getStartOffset() <= end && view.getEndOffset() >= offset && (newElements == null || !newElements.contains(view.getElement())))
					{
						view.changedUpdate(e, a, f);
					}
					index++;
				}
				if (changed)
				{
					this.checkMarkerUpdate();
				}
			}
			else
			{
				changed = true;
			}
			if (changed)
			{
				this.setStatus(2);
			}
		}

		/// <summary>
		/// Text indent is resolved against the content width and truncated to an int; it is 0 when
		/// no indent is set.
		/// </summary>
		public virtual int getTextIndent()
		{
			if (this.textIndent != null)
			{
				return (int)this.textIndent.calculateValue(this.getContentWidth(), this);
			}
			return 0;
		}

		/// <summary>
		/// Returns the collapsed margins; `getOriginalMargins` gives the box margins before
		/// collapsing.
		/// </summary>
		public override Insets getMargins()
		{
			return this.collapsedMargins;
		}

		public virtual Insets getOriginalMargins()
		{
			return base.getMargins();
		}

		public override Rectangle getSpan()
		{
			return this.span;
		}

		/// <summary>
		/// The trial flag stays on unless a licence resource next to SolrivikHtmlDocument parses as
		/// valid, or the document is already ready. Both spellings of the file name are tried. A
		/// leading UTF-8 byte-order mark is removed before the text is parsed.
		/// </summary>
		static BlockView()
		{
			EMPTY_VIEWS = new BoxView[0];
			VIEW_REBUILT = new ArrayList(0);
			userMarker = true;
			backgroundImage = null;
			ELEM_COMPARE = new BlockView.ElementComparator();
			java.lang.Class documentClass = typeof(SolrivikHtmlDocument);
			InputStream resourceAsStream = documentClass.getResourceAsStream("license.txt");
			if (resourceAsStream == null)
			{
				resourceAsStream = documentClass.getResourceAsStream("licence.txt");
			}
			if (resourceAsStream != null)
			{
				try
				{
					ByteArrayOutputStream output = new ByteArrayOutputStream(400);
					int length;
					byte[] buffer = new byte[400];
					try
					{
						while ((length = resourceAsStream.read(buffer)) >= 0)
						{
							output.write(buffer, 0, length);
						}
					}
					catch (IOException ex)
					{
						ex.printStackTrace(java.lang.System.err);
					}
					byte[] content = output.toByteArray();
					// The byte-order mark is removed only when at least one byte follows it.
					if (content.Length > 3 && content[0] == 0xEF && content[1] == 0xBB && content[2] == 0xBF)
					{
						byte[] withoutBom = new byte[content.Length - 3];
						java.lang.System.arraycopy(content, 3, withoutBom, 0, content.Length - 3);
						content = withoutBom;
					}
					JWebEngineLicense license = new JWebEngineLicense(java.lang.String.newhelper(content));
					// The flag is turned off when the licence is valid or the document is already
					// ready; it stays on when no resource is found.
					userMarker = !license.isValid() && !SolrivikHtmlDocument.isReady();
				}
				finally
				{
					try
					{
						resourceAsStream.close();
					}
					catch (IOException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Sorts elements by range. Distinct elements with the same range are told apart by
		/// identity hash, so binary search finds each one separately instead of treating them as
		/// duplicates.
		/// </summary>
		internal class ElementComparator : java.util.Comparator
		{
			internal ElementComparator()
			{
			}

			public virtual int compare(Element o1, Element o2)
			{
				int difference = o1.getStartOffset() - o2.getStartOffset();
				if (difference == 0)
				{
					difference = o1.getEndOffset() - o2.getEndOffset();
					if (difference == 0)
					{
						if (o1 != o2)
						{
							return java.lang.Object.instancehelper_hashCode(o1) - java.lang.Object.instancehelper_hashCode(o2);
						}
						return 0;
					}
					return difference;
				}
				return difference;
			}

			public virtual int compare(object obj1, object obj2)
			{
				return this.compare((Element)obj1, (Element)obj2);
			}

			/// <summary>
			/// The remaining methods delegate to the interface's default implementations and add no
			/// behaviour of their own.
			/// </summary>
			public virtual java.util.Comparator thenComparing(java.util.Comparator comparator)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, comparator);
			}

			public virtual java.util.Comparator reversed()
			{
				return java.util.Comparator.__DefaultMethods.reversed(this);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function fn, java.util.Comparator cmp)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, fn, cmp);
			}

			public virtual java.util.Comparator thenComparing(java.util.function.Function fn)
			{
				return java.util.Comparator.__DefaultMethods.thenComparing(this, fn);
			}

			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction fn)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingInt(this, fn);
			}

			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction fn)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingLong(this, fn);
			}

			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction fn)
			{
				return java.util.Comparator.__DefaultMethods.thenComparingDouble(this, fn);
			}

			bool java.util.Comparator.equals(object obj)
			{
				return java.lang.Object.instancehelper_equals(this, obj);
			}
		}
	}
}
