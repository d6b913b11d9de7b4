/*
 * Builds a table model from an element's children and draws it through a TableLayout. When the
 * view gets a non-null parent, setParent resets the insertPosition cursor to the TableContainer.
 * appendChildElements then walks the element tree and offers each child to the cursor's Appendable
 * chain (container, row and column groups, rows, cells). appendFallBack places content that no
 * node accepts into the last body row. The layout answers span queries, hit testing and child
 * enumeration, and painting draws backgrounds, borders and cell contents in three separate passes.
 * performPreLayout, and a width change found by performLayoutWidth, set hardLayout, which the next
 * performLayout uses and then clears.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.html.views.layouts;
using javax.swing.text;
using java.awt;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using cytanor.html.finder;
using javax.swing.@event;
using java.lang;
using cytanor.html.css;
using java.util;
using Position = javax.swing.text.Position;

#pragma warning disable 1591

namespace cytanor.html.views
{
	[Implements(new string[] {"cytanor.html.views.layouts.ILayouted"})]
	public partial class TableView : cytanor.html.views.BoxView, cytanor.html.views.layouts.ILayouted
	{
		// View created by TableContainer for an element whose display type is TABLE_CAPTION; each
		// later caption replaces the earlier one.
		private BoxView caption;

		// Created once in the constructor with this view as owner; spans, hit testing, child
		// access and painting all delegate to it, and most callers check it for null first.
		private TableLayout layout;

		// Root of the Appendable tree; it has no parent, so a failed append climbs no further than
		// this node.
		private TableView.TableContainer container;

		// Cursor in the Appendable tree where the next child element is offered. It moves down
		// when a group or row accepts an element and steps back up one level at the end of each
		// appendChildElements call, so recursion leaves it where it started.
		private TableView.Appendable insertPosition;

		// Stays at -1 until setPropertiesFromAttributes finds a border value; read back through
		// getHTMLBorderValue.
		private int borderValue;

		// Set by performPreLayout and by performLayoutWidth when the width changed; performLayout
		// passes it on to a full layout run and then clears it.
		private bool hardLayout;

		// Bounds from the last layout run, returned again when performLayout decides no new run is
		// needed; null until the first run.
		private Rectangle layoutBounds;

		[LineNumberTable(new byte[]
		{
			158, 240, 98, 235, 46, 232, 83, 109,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableView(Element elem, cytanor.html.ViewPainter viewPainter) : base(elem, viewPainter)
		{
			// -1 marks that no border has been resolved yet; the layout and container are built
			// here, but the Appendable tree is only filled once setParent receives a parent.
			this.borderValue = -1;
			this.layout = new cytanor.html.views.layouts.TableLayout(this);
			this.container = new TableView.TableContainer(this, elem);
		}

		// Returns the resolved CSS display code of an element, or a fixed fallback code when the
		// style resolver yields no DisplayValue, so callers always get a number to switch on.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 169, 98, 114, 100, 139
		})]
		private static int getDisplayType(Element elem)
		{
			DisplayValue displayValue = (DisplayValue)StyleResolver.getAttributeValue(elem, AttributeFinder.DISPLAY);
			sbyte result;
			if (displayValue != null)
			{
				result = (sbyte)displayValue.getDisplay();
			}
			else
			{
				result = 3;
			}
			return (int)result;
		}

		/// <summary>
		/// Iterates over Elements and appends them to the row/cell structure
		/// </summary>
		/// <param name="root">
		/// the root to iterate over children on
		/// </param>
		[LineNumberTable(new byte[]
		{
			158, 205, 162, 104, 106, 105, 152, 104,
			131, 110, 164, 111, 100, 170, 136, 105,
			232, 45, 234, 86, 110, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void appendChildElements(Element root)
		{
			// Each child is offered to the cursor through append, which climbs the parent chain
			// until a node accepts it. Example for TABLE>TBODY>TR>TD: TBODY moves the cursor to
			// the body group, the recursion into TBODY moves it to the new row, TD is added to
			// that row, and the steps back up at the end of each recursion return the cursor to
			// the container.
			int elementCount = root.getElementCount();
			for (int i = 0; i < elementCount; i++)
			{
				Element element = root.getElement(i);
				// A FORM element adds no table node of its own; its children are appended in its
				// place, as if they were direct children here.
				if (element.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.FORM)
				{
					this.appendChildElements(element);
				}
				else
				{
					// A non-null result is the node that should receive the following siblings,
					// such as a new row for a TR.
					TableView.Appendable appendable = this.insertPosition.append(element);
					if (appendable != null)
					{
						this.insertPosition = appendable;
					}
					else
					{
						// When no node accepts the element, the fallback stores it as an extra
						// cell; it returns non-null only for a TABLE that follows a column group,
						// which moves the cursor back to the container.
						TableView.Appendable appendable2 = this.appendFallBack(this.insertPosition, element);
						if (appendable2 != null)
						{
							this.insertPosition = appendable2;
						}
					}
					// Only non-leaf table structure elements are descended into; a cell is not, so
					// its content stays inside the cell's own view.
					if (TableView.isTableContainerElement(element))
					{
						this.appendChildElements(element);
					}
				}
			}
			// Steps back one level to balance the descent made before the recursive call; at the
			// container, which has no parent, the cursor stays.
			if (this.insertPosition.getParent() != null)
			{
				this.insertPosition = this.insertPosition.getParent();
			}
		}

		// Concrete TableLayout accessor; the ILayouted implementation near the end returns the
		// same object typed as Layout.
		[LineNumberTable(1092)]
		public virtual TableLayout getLayout()
		{
			return this.layout;
		}

		// Border width taken from the BORDER value or attribute, or -1 if none was found.
		[LineNumberTable(1196)]
		public virtual int getHTMLBorderValue()
		{
			return this.borderValue;
		}

		/// <summary>
		/// gets the attribute value as long its value is not equal to the default.
		/// </summary>
		/// <param name="finder">
		/// Defines the attribute to handle
		/// </param>
		/// <returns>
		/// value or null
		/// </returns>
		[Signature("<T:Ljava/lang/Object;>(Lcom/solrivik/html/finder/AttributeFinder<TT;>;)TT;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 211, 98, 156, 141, 142, 107, 131
		})]
		private object getAttributeNonDefault(AttributeFinder finder)
		{
			// The table's default attribute set is looked up in the document's style resolver and
			// compared by reference (==) with the element's resolved value; a match yields null,
			// so a value that only comes from the defaults counts as not set.
			AttributeSet attributeSet = ((CssDocument)this.getDocument()).getStyleResolver().getDefaultSet(HTML.Tag.TABLE);
			TemporaryStyle.Attribute attribute = TemporaryStyle.getAttribute(finder.getCSSAttribute());
			object attributeValue = StyleResolver.getAttributeValue(this.getElement(), finder);
			object result;
			if (attributeSet.getAttribute(attribute) == attributeValue)
			{
				result = null;
			}
			else
			{
				result = attributeValue;
			}
			return result;
		}

		/// <summary>
		/// Appends TableView.Appendable to the buildup structure
		/// </summary>
		/// <param name="insertPosition2">
		/// Last object where appending could be done
		/// </param>
		/// <param name="elem">
		/// Element to be appended
		/// </param>
		/// <returns>
		/// the parent of a column group if a table element follows it, otherwise null
		/// </returns>
		[LineNumberTable(new byte[]
		{
			158, 195, 98, 147, 131, 114, 158, 131,
			151, 131, 99, 105, 137, 105, 105, 131,
			201, 136, 137, 105, 136, 137, 104, 105,
			146, 137, 105, 109, 106, 151, 111, 169,
			100, 141, 169, 121, 191, 32, 3, 99,
			191, 16
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TableView.Appendable appendFallBack(TableView.Appendable insertPosition2, Element elem)
		{
			// Elements with a "CR" attribute defined are dropped without a warning.
			if (elem.getAttributes().isDefined("CR"))
			{
				return null;
			}
			object attribute = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
			// A name that is not an HTML.Tag but begins with "![" is also dropped.
			if (attribute != null && !(attribute is HTML.Tag) && String.instancehelper_startsWith(String.valueOf(attribute), "!["))
			{
				return null;
			}
			// Empty text runs (start offset equal to end offset) carry nothing to show and are
			// ignored.
			if (attribute == HTML.Tag.CONTENT && elem.getEndOffset() == elem.getStartOffset())
			{
				return null;
			}
			TableView.TableRowInfo tableRowInfo = null;
			// A column cursor is treated as its column group, so the group rules below apply.
			if (insertPosition2 is TableView.TableColumnInfo)
			{
				insertPosition2 = insertPosition2.getParent();
			}
			// Inside a column group, text is dropped, a TABLE returns the container as the new
			// cursor, and any other element continues from the container.
			if (insertPosition2 is TableView.TableColumnGroupInfo)
			{
				if (attribute == HTML.Tag.CONTENT)
				{
					return null;
				}
				if (attribute == HTML.Tag.TABLE)
				{
					return insertPosition2.getParent();
				}
				insertPosition2 = insertPosition2.getParent();
			}
			if (insertPosition2 is TableView.TableRowInfo)
			{
				tableRowInfo = (TableView.TableRowInfo)insertPosition2;
			}
			// A container with no body gets one here, so stray content always finds a row group to
			// go into.
			if (insertPosition2 is TableView.TableContainer)
			{
				TableView.TableContainer tableContainer = (TableView.TableContainer)insertPosition2;
				if (tableContainer.body == null)
				{
					tableContainer.body = new TableView.TableRowGroup(this, elem, tableContainer, 13);
				}
				insertPosition2 = tableContainer.body;
			}
			// Content goes into the last row of the group, or into a new row when the group has
			// none yet.
			if (insertPosition2 is TableView.TableRowGroup)
			{
				java.util.List rows = ((TableView.TableRowGroup)insertPosition2).getRows();
				if (rows.size() > 0)
				{
					tableRowInfo = (TableView.TableRowInfo)rows.get(rows.size() - 1);
				}
				else
				{
					tableRowInfo = new TableView.TableRowInfo(this, elem, (TableView.TableRowGroup)insertPosition2);
					rows.add(tableRowInfo);
				}
			}
			// With a row found the element becomes an extra cell; otherwise nothing holds it and
			// only a warning with its text, or its toString when the text can't be read, is
			// logged.
			if (tableRowInfo != null)
			{
				tableRowInfo.forcedAdd(elem);
			}
			else
			{
				int startOffset = elem.getStartOffset();
				try
				{
					string text = this.getDocument().getText(startOffset, elem.getEndOffset() - startOffset);
					Logger.warning("Table malformed, content may be hidden: '" + text + "'");
				}
				catch (BadLocationException)
				{
					Logger.warning("Table malformed, content may be hidden: '" + Object.instancehelper_toString(elem) + "'");
				}
			}
			// The cursor never moves for fallback content, so later siblings are still offered to
			// the same node.
			return null;
		}

		// True for non-leaf elements whose display is one of six table structure types (table,
		// row, row, header, footer and column groups); appendChildElements recurses only into
		// these. Leaves always give false, whatever their display.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 175, 130, 105, 131, 104, 255, 16,
			71, 131
		})]
		public static bool isTableContainerElement(Element elem)
		{
			bool result;
			if (elem.isLeaf())
			{
				result = false;
			}
			else
			{
				switch (TableView.getDisplayType(elem))
				{
				case DisplayValue.TABLE:
				case DisplayValue.TABLE_ROW:
				case DisplayValue.TABLE_ROW_GROUP:
				case DisplayValue.TABLE_HEADER_GROUP:
				case DisplayValue.TABLE_FOOTER_GROUP:
				case DisplayValue.TABLE_COLUMN_GROUP:
					result = true;
					break;
				default:
					result = false;
					break;
				}
			}
			return result;
		}

		// Same as the two-argument constructor with no ViewPainter.
		[LineNumberTable(new byte[]
		{
			158, 242, 66, 107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableView(Element elem) : this(elem, null)
		{
		}

		/// <summary>
		/// Appends Elements to the structure
		/// </summary>
		/// <param name="parent">
		/// the Container
		/// </param>
		[LineNumberTable(new byte[]
		{
			158, 237, 66, 114, 130, 103, 121, 109,
			124, 105, 141, 99, 145, 106, 130, 104,
			109, 142, 149, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setParent(View parent)
		{
			// Attaching to the current parent again does nothing, so the child structure is not
			// appended twice.
			if (this.getParent() != null)
			{
				if (this.getParent() == parent)
				{
					return;
				}
			}
			// On detach, every positioned child view is unparented and the layout's child list is
			// emptied before the base class drops the parent.
			if (parent == null)
			{
				if (this.layout != null)
				{
					if (this.layout.getChildren() != null)
					{
						java.util.List children = this.layout.getChildren();
						Iterator iterator = children.iterator();
						while (iterator.hasNext())
						{
							TableLayout.PositionInfo positionInfo = (TableLayout.PositionInfo)iterator.next();
							if (positionInfo.view != null)
							{
								positionInfo.view.setParent(null);
							}
						}
						this.layout.getChildren().clear();
					}
				}
				base.setParent(null);
			}
			else
			{
				// The parent is set before the rebuild, which creates cell and caption views
				// through getViewFactory, and the cursor is reset to the container so appending
				// starts at the root.
				base.setParent(parent);
				this.insertPosition = this.container;
				// In border-collapse mode the table box gets zero padding before its children are
				// appended.
				if (this.layout.isBorderCollapse())
				{
					this.getBox().setPadding(new Insets(0, 0, 0, 0));
				}
				this.appendChildElements(this.getElement());
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 230, 129, 67, 104, 119, 110, 136,
			119, 155, 136, 103, 141, 141, 221, 116,
			105, 114, 159, 1, 105, 114, 159, 1,
			105, 114, 159, 1, 105, 114, 223, 1,
			115, 115, 115, 147, 101, 159, 4, 159,
			16, 101, 159, 4, 159, 16, 101, 152,
			157, 101, 152, 157, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setPropertiesFromAttributes(bool inline)
		{
			// A float value of CENTER is turned into justification 1 instead of floating.
			base.setPropertiesFromAttributes(inline);
			FloatValue floatValue = (FloatValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.FLOAT_ALIGN);
			if (floatValue != null)
			{
				if ((sbyte)floatValue.getFloat() == FloatValue.CENTER)
				{
					this.setJustification(1);
				}
			}
			// A CSS border value wins; if there is none but the HTML border attribute is present,
			// a width of 1 is used.
			IntegerValue integerValue = (IntegerValue)StyleResolver.getAttributeValue(this.getElement(), AttributeFinder.BORDER);
			if (integerValue == null)
			{
				if (this.getElement().getAttributes().isDefined(HTML.Attribute.BORDER))
				{
					integerValue = new IntegerValue(1);
				}
			}
			if (integerValue != null)
			{
				this.borderValue = integerValue.getInt();
				Insets borderInsets = this.getBox().getBorderInsets();
				// num is 1 only in collapse mode with a border of exactly 1; it then darkens the
				// top and left edges like the bottom and right, instead of lightening them. num2
				// takes one pixel off each side in collapse mode.
				int num = (!this.getLayout().isBorderCollapse() || this.getHTMLBorderValue() != 1) ? 0 : 1;
				int num2 = this.getLayout().isBorderCollapse() ? 1 : 0;
				// Only sides still without a border inset are filled in, so explicit CSS border
				// widths are kept. Example: border 3 gives insets of 3, or 2 in collapse mode;
				// border 0 gives 0 either way through the max with 0.
				if (borderInsets.left == 0)
				{
					this.getBox().setBorderStyles().left = 7;
					this.getBox().setBorderInsets().left = Math.max(0, this.borderValue - num2);
				}
				if (borderInsets.right == 0)
				{
					this.getBox().setBorderStyles().right = 7;
					this.getBox().setBorderInsets().right = Math.max(0, this.borderValue - num2);
				}
				if (borderInsets.top == 0)
				{
					this.getBox().setBorderStyles().top = 7;
					this.getBox().setBorderInsets().top = Math.max(0, this.borderValue - num2);
				}
				if (borderInsets.bottom == 0)
				{
					this.getBox().setBorderStyles().bottom = 7;
					this.getBox().setBorderInsets().bottom = Math.max(0, this.borderValue - num2);
				}
				// Colours that merely equal the table defaults come back as null here, so the 3D
				// default colours below replace them.
				ColorValue colorValue = (ColorValue)this.getAttributeNonDefault(AttributeFinder.BORDER_TOP_COLOR);
				ColorValue colorValue2 = (ColorValue)this.getAttributeNonDefault(AttributeFinder.BORDER_BOTTOM_COLOR);
				ColorValue colorValue3 = (ColorValue)this.getAttributeNonDefault(AttributeFinder.BORDER_LEFT_COLOR);
				ColorValue colorValue4 = (ColorValue)this.getAttributeNonDefault(AttributeFinder.BORDER_RIGHT_COLOR);
				// Top and left use the light 3D colour, or a brighter explicit colour, unless num
				// is set; bottom and right always use the dark colour or a darker explicit one,
				// which gives the edges a raised look.
				if (colorValue == null)
				{
					this.setBorderTopColor(new ColorValue((num != 0) ? ColorUtils.get3DDark() : ColorUtils.get3DLight()));
				}
				else
				{
					this.setBorderTopColor(new ColorValue((num != 0) ? colorValue.getValue().darker() : colorValue.getValue().brighter()));
				}
				if (colorValue3 == null)
				{
					this.setBorderLeftColor(new ColorValue((num != 0) ? ColorUtils.get3DDark() : ColorUtils.get3DLight()));
				}
				else
				{
					this.setBorderLeftColor(new ColorValue((num != 0) ? colorValue3.getValue().darker() : colorValue3.getValue().brighter()));
				}
				if (colorValue2 == null)
				{
					this.setBorderBottomColor(new ColorValue(ColorUtils.get3DDark()));
				}
				else
				{
					this.setBorderBottomColor(new ColorValue(colorValue2.getValue().darker()));
				}
				if (colorValue4 == null)
				{
					this.setBorderRightColor(new ColorValue(ColorUtils.get3DDark()));
				}
				else
				{
					this.setBorderRightColor(new ColorValue(colorValue4.getValue().darker()));
				}
				// Called after all inset, style and colour changes so the box state reflects the
				// new border.
				this.getBox().updateRelevance();
			}
		}

		[LineNumberTable(767)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override IBoxPainter createBoxPainter()
		{
			// The table uses the root box painter rather than a per-cell painter.
			return BoxPainter.createRootPainter(this);
		}

		[LineNumberTable(new byte[]
		{
			158, 177, 98, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void appendElement(Element elem)
		{
			// Goes straight to the container's append and leaves insertPosition unchanged; the
			// container has no parent, so an element it rejects is simply not added.
			this.container.append(elem);
		}

		[LineNumberTable(new byte[]
		{
			158, 166, 97, 67, 105, 204, 159, 2,
			104, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Rectangle performLayout(bool hard)
		{
			// A new layout run happens only when hard is requested or the status is non-zero; a
			// stored hardLayout upgrades that run to a hard one. The flag and local status are
			// then reset, and cached bounds, or an empty rectangle before any run, are returned.
			if (this.layout != null)
			{
				if (hard || this.getStatus() != 0)
				{
					this.layoutBounds = this.layout.layout(this.hardLayout || hard);
				}
				this.hardLayout = false;
				this.setStatusLocal(0);
			}
			return (this.layoutBounds != null) ? this.layoutBounds : new Rectangle();
		}

		[LineNumberTable(new byte[]
		{
			158, 162, 162, 109, 105, 140, 143, 104,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void performLayoutWidth()
		{
			// The width before and after layoutWidth is compared; a change marks the status and
			// sets hardLayout so the next performLayout redoes the full layout.
			int currentWidth = this.layout.getCurrentWidth();
			if (this.layout != null)
			{
				this.layout.layoutWidth();
			}
			if (currentWidth != this.layout.getCurrentWidth())
			{
				this.setStatus(1);
				this.hardLayout = true;
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 158, 130, 105, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float getPreferredSpan(int axis)
		{
			// Size queries come entirely from the layout; without one the table reports 0 on every
			// axis.
			float result;
			if (this.layout != null)
			{
				result = this.layout.getPreferredSpan(axis);
			}
			else
			{
				result = 0f;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			158, 155, 98, 105, 144
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float getMinimumSpan(int axis)
		{
			float result;
			if (this.layout != null)
			{
				result = this.layout.getMinimumSpan(axis);
			}
			else
			{
				result = 0f;
			}
			return result;
		}

		[LineNumberTable(984)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"javax.swing.text.BadLocationException"
		})]
		public override Shape modelToView(int pos, Shape a, Position.Bias b)
		{
			// Position mapping is answered by the layout, which knows where each cell lies.
			return this.layout.modelToView(pos, a, b);
		}

		[LineNumberTable(992)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int viewToModel(float x, float y, Shape a, Position.Bias[] biasReturn)
		{
			return this.layout.viewToModel(x, y, a, biasReturn);
		}

		[LineNumberTable(new byte[]
		{
			158, 148, 66, 105, 130, 105, 130, 104,
			159, 7, 111, 150, 168, 127, 14, 106,
			131, 106, 127, 18, 106, 159, 14, 106,
			159, 14, 111, 106, 109, 191, 14, 134,
			127, 14, 106, 131, 127, 18, 111, 106,
			109, 106, 115, 191, 2, 134, 127, 14,
			106, 131, 191, 18, 143, 102, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(Graphics g, Shape allocation)
		{
			// Painting runs over the layout children three times: backgrounds first (column, then
			// row, then the cell's own), then borders, then cell contents. This keeps a
			// neighbour's background from covering borders and keeps content on top. Each cell is
			// placed at its layout position plus the table's inset origin, for example allocation
			// x 10 with left inset 2 and cell x 5 gives x 17.
			if (this.layout != null)
			{
				if (this.getVisibility() == VisibilityValue.VISIBLE)
				{
					Rectangle bounds = allocation.getBounds();
					this.getBox().paintBackground(g, bounds.x, bounds.y, bounds.width, bounds.height, this);
					int num = bounds.x + this.getLeftInset();
					int num2 = bounds.y + this.getTopInset() + this.getContentVerticalOffset();
					Rectangle clipBounds = g.getClipBounds();
					Iterator iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo = (TableLayout.PositionInfo)iterator.next();
						if (positionInfo.view != null)
						{
							// Every positioned child that has a view is cast to CellPositionInfo
							// here, because only cells supply row and column painters.
							TableLayout.CellPositionInfo cellPositionInfo = (TableLayout.CellPositionInfo)positionInfo;
							bounds.setBounds(positionInfo.x + num, positionInfo.y + num2, positionInfo.view.getOuterWidth(), positionInfo.view.getOuterHeight());
							if (cellPositionInfo.getColumnPainter() != null)
							{
								cellPositionInfo.getColumnPainter().paintBackground(g, bounds.x, bounds.y, bounds.width, bounds.height, positionInfo.view);
							}
							if (cellPositionInfo.getRowPainter() != null)
							{
								cellPositionInfo.getRowPainter().paintBackground(g, bounds.x, bounds.y, bounds.width, bounds.height, positionInfo.view);
							}
							IBoxPainter box = positionInfo.view.getBox();
							// The cell's own background is skipped when it lies outside the clip;
							// column and row backgrounds above are painted without that test.
							if (box is TableBoxPainter && (clipBounds == null || bounds.intersects(clipBounds)))
							{
								((TableBoxPainter)box).paintBackground(g, bounds.x, bounds.y, bounds.width, bounds.height, positionInfo.view);
							}
						}
					}
					iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo2 = (TableLayout.PositionInfo)iterator.next();
						if (positionInfo2.view != null)
						{
							bounds.setBounds(positionInfo2.x + num, positionInfo2.y + num2, positionInfo2.view.getOuterWidth(), positionInfo2.view.getOuterHeight());
							IBoxPainter box2 = positionInfo2.view.getBox();
							// Borders are painted with the table's collapse mode applied to each
							// cell painter first, and only for cells within the clip.
							if (box2 is TableBoxPainter && (clipBounds == null || bounds.intersects(clipBounds)))
							{
								TableBoxPainter tableBoxPainter = (TableBoxPainter)box2;
								tableBoxPainter.setCollapseMode(this.layout.isBorderCollapse());
								tableBoxPainter.paintBorders(g, bounds.x, bounds.y, bounds.width, bounds.height);
							}
						}
					}
					iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo3 = (TableLayout.PositionInfo)iterator.next();
						if (positionInfo3.view != null)
						{
							bounds.setBounds(positionInfo3.x + num, positionInfo3.y + num2, positionInfo3.view.getOuterWidth(), positionInfo3.view.getOuterHeight());
							positionInfo3.view.paint(g, bounds);
						}
					}
					// bounds was reused for every cell, so the final box pass asks the allocation
					// for a new rectangle.
					this.getBox().paint(g, allocation.getBounds(), 4, this);
				}
			}
		}

		[LineNumberTable(1069)]
		public virtual TableView.TableContainer getTableContainer()
		{
			// Root of the row and column structure built by setParent.
			return this.container;
		}

		[LineNumberTable(new byte[]
		{
			158, 129, 98, 113, 168, 108, 104, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void performPreLayout()
		{
			// Only runs when the status is non-zero: hardLayout is set, the layout's pre-pass
			// runs, and the status is updated both locally and through setStatus.
			if (this.layout != null)
			{
				if (this.getStatus() != 0)
				{
					this.hardLayout = true;
					this.layout.preLayout();
					this.setStatusLocal(1);
					this.setStatus(1);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 123, 98, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void predictWidth(int width)
		{
			// Passes a width hint on to the layout; without a layout it does nothing.
			if (this.layout != null)
			{
				this.layout.predictWidth(width);
			}
		}

		[LineNumberTable(1111)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return "Table " + String.valueOf(this.getElement());
		}

		[LineNumberTable(new byte[]
		{
			158, 119, 162, 123
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void performLayoutVAlign(int baseline)
		{
			// The alignment on axis 1, cast to int, and the baseline are handed to the layout.
			this.layout.layoutVerticalAlign((int)this.getAlignment(1), baseline);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 117, 162, 104, 106, 105, 139, 153,
			127, 7, 110, 110, 107, 143, 163
		})]
		public override void insertUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			// The event covers offset to offset plus length. It reaches a child only if it
			// overlaps the table and the child's start to end range. Example: offset 10, length 5
			// gives end 15; a child at 12 to 20 or 15 to 18 receives it, a child ending at 10 does
			// not.
			int offset = ViewUtils.getOffset(e);
			int num = offset + ViewUtils.getLength(e);
			if (Logger.doesLog(4))
			{
				Logger.debug("TableView:insertUpdate");
			}
			if (offset <= this.getEndOffset())
			{
				if (num >= this.getStartOffset())
				{
					Iterator iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo = (TableLayout.PositionInfo)iterator.next();
						int startOffset = positionInfo.view.getStartOffset();
						int endOffset = positionInfo.view.getEndOffset();
						if (offset < endOffset && num >= startOffset)
						{
							positionInfo.view.insertUpdate(e, a, f);
						}
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 111, 130, 104, 106, 105, 139, 153,
			127, 7, 110, 110, 107, 143, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void removeUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			// Same overlap filter as insertUpdate, forwarding removals only to affected cells.
			int offset = ViewUtils.getOffset(e);
			int num = offset + ViewUtils.getLength(e);
			if (Logger.doesLog(4))
			{
				Logger.debug("TableView:removeUpdate");
			}
			if (offset <= this.getEndOffset())
			{
				if (num >= this.getStartOffset())
				{
					Iterator iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo = (TableLayout.PositionInfo)iterator.next();
						int startOffset = positionInfo.view.getStartOffset();
						int endOffset = positionInfo.view.getEndOffset();
						if (offset < endOffset && num >= startOffset)
						{
							positionInfo.view.removeUpdate(e, a, f);
						}
					}
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			158, 105, 98, 104, 106, 105, 139, 153,
			127, 7, 110, 110, 107, 143, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void changedUpdate(DocumentEvent e, Shape a, ViewFactory f)
		{
			// Same overlap filter as insertUpdate, forwarding attribute changes only to affected
			// cells.
			int offset = ViewUtils.getOffset(e);
			int num = offset + ViewUtils.getLength(e);
			if (Logger.doesLog(4))
			{
				Logger.debug("TableView:changedUpdate");
			}
			if (offset <= this.getEndOffset())
			{
				if (num >= this.getStartOffset())
				{
					Iterator iterator = this.layout.getChildren().iterator();
					while (iterator.hasNext())
					{
						TableLayout.PositionInfo positionInfo = (TableLayout.PositionInfo)iterator.next();
						int startOffset = positionInfo.view.getStartOffset();
						int endOffset = positionInfo.view.getEndOffset();
						if (offset < endOffset && num >= startOffset)
						{
							positionInfo.view.changedUpdate(e, a, f);
						}
					}
				}
			}
		}

		[LineNumberTable(1204)]
		protected internal override bool isCanceledByPainter(Graphics g, Shape allocation)
		{
			// Painting is never cancelled for tables, whatever the painter.
			return false;
		}

		[LineNumberTable(new byte[]
		{
			158, 95, 66, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getViewCount()
		{
			// Children are the layout's positioned entries when a layout exists, not the base
			// view's children.
			int result;
			if (this.layout != null)
			{
				result = this.layout.getViewCount();
			}
			else
			{
				result = base.getViewCount();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			158, 93, 162, 105, 157
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override View getView(int n)
		{
			// Index n selects a layout entry; its view can be null, as paint's null checks allow.
			View result;
			if (this.layout != null)
			{
				result = ((TableLayout.PositionInfo)this.layout.getChildren().get(n)).view;
			}
			else
			{
				result = base.getView(n);
			}
			return result;
		}

		[LineNumberTable(1234)]
		public override Rectangle getSpan()
		{
			// Delegates to the layout with no null check, unlike the span methods.
			return this.layout.getSpan();
		}

		// Satisfies ILayouted by returning the same TableLayout as the public getter.
		Layout cytanor.html.views.layouts.ILayouted.getLayout()
		{
			return this.getLayout();
		}

		// A single column description inside a column group; it accepts nothing, so elements
		// offered to it climb to the group.
		public class TableColumnInfo : TableView.Appendable
		{
			[LineNumberTable(new byte[]
			{
				159, 39, 98, 104, 107, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TableColumnInfo(TableView outer, Element elem, TableView.TableColumnGroupInfo parent) : base(outer, parent)
			{
				this.source = elem;
			}

			[LineNumberTable(424)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				return null;
			}

			[LineNumberTable(432)]
			public virtual Element getSource()
			{
				return this.source;
			}

			private Element source;
		}

		// Node of the table model. append tries appendHere and, on null, asks each ancestor in
		// turn; the result is the node that becomes the new cursor, or null if nothing up to the
		// root accepted the element.
		[InnerClass(null, Modifiers.Private | Modifiers.Abstract)]
		public abstract class Appendable : java.lang.Object
		{
			[LineNumberTable(new byte[]
			{
				159, 116, 130, 105, 100, 137, 144, 163
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual TableView.Appendable append(Element elem)
			{
				// Example: with a row as cursor, a row-group element is refused by the row and the
				// body group, and the container then returns its body group.
				TableView.Appendable appendable = this.appendHere(elem);
				TableView.Appendable result;
				if (appendable == null)
				{
					if (this.getParent() != null)
					{
						result = this.getParent().append(elem);
					}
					else
					{
						result = null;
					}
				}
				else
				{
					result = appendable;
				}
				return result;
			}

			[LineNumberTable(new byte[]
			{
				159, 124, 98, 112, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Appendable(TableView tv, TableView.Appendable parent)
			{
				// outer gives subclasses the owning view, through which they reach the view
				// factory and document.
				this.outer = tv;
				this.parent = parent;
			}

			internal abstract TableView.Appendable appendHere(Element e);

			[LineNumberTable(92)]
			public virtual TableView.Appendable getParent()
			{
				return this.parent;
			}

			private TableView.Appendable parent;

			internal TableView outer;
		}

		// Holds the columns declared in a column group; only TABLE_COLUMN elements are accepted,
		// and the group stays the cursor so sibling columns also land here.
		public class TableColumnGroupInfo : TableView.Appendable
		{
			[LineNumberTable(new byte[]
			{
				159, 52, 98, 104, 107, 104, 108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TableColumnGroupInfo(TableView outer, Element elem, TableView.TableContainer parent) : base(outer, parent)
			{
				this.source = elem;
				this.columns = new ArrayList();
			}

			[LineNumberTable(new byte[]
			{
				159, 49, 66, 104, 141, 111, 110, 195
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				int display;
				if ((display = TableView.getDisplayType(elem)) == DisplayValue.TABLE_COLUMN)
				{
					TableView.TableColumnInfo value = new TableView.TableColumnInfo(this.outer, elem, this);
					this.columns.add(value);
					return this;
				}
				return null;
			}

			[LineNumberTable(389)]
			public virtual Element getSource()
			{
				return this.source;
			}

			[Signature("()Ljava/util/List<Lcom/solrivik/html/views/TableView$TableColumnInfo;>;")]
			[LineNumberTable(397)]
			public virtual java.util.List getColumns()
			{
				return this.columns;
			}

			[Signature("Ljava/util/List<Lcom/solrivik/html/views/TableView$TableColumnInfo;>;")]
			private java.util.List columns;

			private Element source;
		}

		// Top node that sorts elements into header, body and footer groups, column descriptions
		// and the caption; the element argument is not stored.
		public class TableContainer : TableView.Appendable
		{
			[LineNumberTable(new byte[]
			{
				159, 109, 162, 104, 203
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TableContainer(TableView outer, Element elem) : base(outer, null)
			{
			}

			[LineNumberTable(new byte[]
			{
				159, 106, 162, 104, 159, 16, 105, 149,
				136, 105, 149, 136, 105, 149, 136, 127,
				4, 131, 105, 149, 144, 105, 149, 110,
				131, 105, 140, 111, 110, 105, 131, 105,
				140, 122, 223, 0
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				int display;
				// Header, footer and body are created once and then reused, so rows from a second
				// group of the same kind join the first group.
				switch (display = TableView.getDisplayType(elem))
				{
				case DisplayValue.TABLE_FOOTER_GROUP:
					if (this.footer == null)
					{
						this.footer = new TableView.TableRowGroup(this.outer, elem, this, display);
					}
					return this.footer;
				case DisplayValue.TABLE_CAPTION:
					// The caption becomes a view stored on the table, and the cursor stays at the
					// container.
					this.outer.caption = (BoxView)this.outer.getViewFactory().create(elem);
					return this;
				case DisplayValue.TABLE_HEADER_GROUP:
					if (this.header == null)
					{
						this.header = new TableView.TableRowGroup(this.outer, elem, this, display);
					}
					return this.header;
				case DisplayValue.TABLE_ROW_GROUP:
					if (this.body == null)
					{
						this.body = new TableView.TableRowGroup(this.outer, elem, this, display);
					}
					return this.body;
				// A bare row creates the body if needed and is appended to it, which makes the new
				// row the cursor.
				case DisplayValue.TABLE_ROW:
					if (this.body == null)
					{
						this.body = new TableView.TableRowGroup(this.outer, elem, this, display);
					}
					return this.body.append(elem);
				// A bare cell lands in the body's last row, or a new one, but the cursor stays at
				// the container.
				case DisplayValue.TABLE_CELL:
					if (this.body == null)
					{
						this.body = new TableView.TableRowGroup(this.outer, null, this, display);
					}
					this.body.append(elem);
					return this;
				// A bare column is wrapped in its own new column group, which then becomes the
				// cursor.
				case DisplayValue.TABLE_COLUMN:
					if (this.colDescriptions == null)
					{
						this.colDescriptions = new ArrayList();
					}
					TableView.TableColumnGroupInfo tableColumnGroupInfo = new TableView.TableColumnGroupInfo(this.outer, elem, this);
					this.colDescriptions.add(tableColumnGroupInfo);
					tableColumnGroupInfo.appendHere(elem);
					return tableColumnGroupInfo;
				case DisplayValue.TABLE_COLUMN_GROUP:
					if (this.colDescriptions == null)
					{
						this.colDescriptions = new ArrayList();
					}
					this.colDescriptions.add(new TableView.TableColumnGroupInfo(this.outer, elem, this));
					// Returns the group just added, which is the last entry in the list.
					return (TableView.Appendable)this.colDescriptions.get(this.colDescriptions.size() - 1);
				default:
					return null;
				}
			}

			[LineNumberTable(203)]
			public virtual TableView.TableRowGroup getHeader()
			{
				return this.header;
			}

			[LineNumberTable(212)]
			public virtual TableView.TableRowGroup getFooter()
			{
				return this.footer;
			}

			[LineNumberTable(221)]
			public virtual TableView.TableRowGroup getBody()
			{
				return this.body;
			}

			[Signature("()Ljava/util/List<Lcom/solrivik/html/views/TableView$TableColumnGroupInfo;>;")]
			[LineNumberTable(229)]
			public virtual java.util.List getColDescription()
			{
				return this.colDescriptions;
			}

			private TableView.TableRowGroup header;

			private TableView.TableRowGroup footer;

			/// <summary>
			/// Left internal so appendFallBack can create the body when stray content arrives
			/// first.
			/// </summary>
			internal TableView.TableRowGroup body;

			[Signature("Ljava/util/List<Lcom/solrivik/html/views/TableView$TableColumnGroupInfo;>;")]
			private java.util.List colDescriptions;
		}

		public partial class TableCellInfo : TableView.Appendable
		{
			/// <summary>A cell of a row: the view of its element and the rows and columns it spans (1 when not given).</summary>
			public TableCellInfo(TableView outer, Element elem, TableView.TableRowInfo parent) : base(outer, parent)
			{
				// Spans read as IntegerValue are clamped to at least 1, e.g. colspan 0 becomes 1
				// and 3 stays 3; a value of another type counts as missing.
				this.content = (BoxView)outer.getViewFactory().create(elem);
				IntegerValue colspanValue = elem.getAttributes().getAttribute(HTML.Attribute.COLSPAN) as IntegerValue;
				IntegerValue rowspanValue = elem.getAttributes().getAttribute(HTML.Attribute.ROWSPAN) as IntegerValue;
				this.colspan = colspanValue == null ? 1 : java.lang.Math.max(1, colspanValue.getInt());
				this.rowspan = rowspanValue == null ? 1 : java.lang.Math.max(1, rowspanValue.getInt());
			}

			/// <summary>
			/// Cells never accept child elements; their content belongs to the cell's view.
			/// </summary>
			[LineNumberTable(483)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				return null;
			}

			[LineNumberTable(491)]
			public virtual int getColspan()
			{
				return this.colspan;
			}

			[LineNumberTable(new byte[]
			{
				159, 17, 98, 104
			})]
			public virtual void setColspan(int span)
			{
				// Unlike the constructor, stores the value without clamping.
				this.colspan = span;
			}

			[LineNumberTable(509)]
			public virtual int getRowspan()
			{
				return this.rowspan;
			}

			[LineNumberTable(517)]
			public virtual BoxView getContent()
			{
				return this.content;
			}

			[LineNumberTable(525)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				return "CellInfo for " + String.valueOf(this.content);
			}

			private int rowspan;

			private int colspan;

			private BoxView content;
		}

		// A row with its regular cells and, separately, the extra cells added by fallback
		// placement.
		public class TableRowInfo : TableView.Appendable
		{
			[LineNumberTable(new byte[]
			{
				159, 81, 130, 104, 107, 104, 108
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TableRowInfo(TableView outer, Element elem, TableView.TableRowGroup parent) : base(outer, parent)
			{
				this.elem = elem;
				this.cells = new ArrayList();
			}

			[LineNumberTable(new byte[]
			{
				159, 65, 98, 152, 136, 127, 29, 194,
				3, 194, 105, 140, 143, 105, 142
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void forcedAdd(Element elem)
			{
				// A text run that is exactly one space is skipped; if the text can't be read, the
				// element is still added.
				if (elem.getAttributes().getAttribute(StyleConstants.NameAttribute) == HTML.Tag.CONTENT)
				{
					int startOffset = elem.getStartOffset();
					try
					{
						if (String.instancehelper_equals(" ", this.outer.getDocument().getText(startOffset, elem.getEndOffset() - startOffset)))
						{
							return;
						}
					}
					catch (BadLocationException)
					{
					}
				}
				if (this.errorCells == null)
				{
					this.errorCells = new ArrayList();
				}
				// The extra list is created lazily, and the cell is kept only when the view
				// factory produced a content view.
				TableView.TableCellInfo tableCellInfo = new TableView.TableCellInfo(this.outer, elem, this);
				if (tableCellInfo.getContent() != null)
				{
					this.errorCells.add(tableCellInfo);
				}
			}

			[Signature("()Ljava/util/List<Lcom/solrivik/html/views/TableView$TableCellInfo;>;")]
			[LineNumberTable(new byte[]
			{
				159, 78, 98, 105, 114, 110, 131
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual java.util.List getCells()
			{
				// With extra cells a new list is built, regular cells first and then extra cells;
				// without them the row's own live list is returned.
				java.util.List result;
				if (this.errorCells != null)
				{
					ArrayList arrayList = new ArrayList(this.cells);
					((java.util.List)arrayList).addAll(this.errorCells);
					result = arrayList;
				}
				else
				{
					result = this.cells;
				}
				return result;
			}

			[LineNumberTable(270)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int countValidCells()
			{
				// Counts only regular cells; extra cells are counted by countErrorCells.
				return this.cells.size();
			}

			[LineNumberTable(278)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int countErrorCells()
			{
				int result;
				if (this.errorCells == null)
				{
					result = 0;
				}
				else
				{
					result = this.errorCells.size();
				}
				return result;
			}

			[LineNumberTable(new byte[]
			{
				159, 71, 130, 104, 212, 163, 111, 110,
				195
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				// Only TABLE_CELL elements are accepted; the row stays the cursor so sibling cells
				// join it.
				int display;
				if ((display = TableView.getDisplayType(elem)) != DisplayValue.NONE)
				{
					if (display == DisplayValue.TABLE_CELL)
					{
						TableView.TableCellInfo value = new TableView.TableCellInfo(this.outer, elem, this);
						this.cells.add(value);
						return this;
					}
				}
				return null;
			}

			[LineNumberTable(335)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				// Reports regular cells only.
				return "Table row with " + Integer.toString(this.cells.size()) + " cells: " + Object.instancehelper_toString(this.cells);
			}

			[LineNumberTable(343)]
			public virtual Element getSource()
			{
				return this.elem;
			}

			[Signature("Ljava/util/List<Lcom/solrivik/html/views/TableView$TableCellInfo;>;")]
			private java.util.List cells;

			[Signature("Ljava/util/List<Lcom/solrivik/html/views/TableView$TableCellInfo;>;")]
			private java.util.List errorCells;

			private Element elem;
		}

		// Holds the rows of a header, body or footer group; the element argument is not stored.
		public class TableRowGroup : TableView.Appendable
		{
			[LineNumberTable(new byte[]
			{
				159, 5, 130, 104, 107, 108, 105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TableRowGroup(TableView outer, Element elem, TableView.TableContainer parent, int displayType) : base(outer, parent)
			{
				this.rows = new ArrayList();
				this.type = displayType;
			}

			[Signature("()Ljava/util/List<Lcom/solrivik/html/views/TableView$TableRowInfo;>;")]
			[LineNumberTable(561)]
			public virtual java.util.List getRows()
			{
				return this.rows;
			}

			[LineNumberTable(new byte[]
			{
				159, 0, 98, 104, 159, 0, 114, 105,
				198, 111, 110, 131, 111, 159, 2, 111,
				142, 203
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override TableView.Appendable appendHere(Element elem)
			{
				// An element with display NONE is accepted only when it is a TR, and then still
				// creates a row.
				int display = TableView.getDisplayType(elem);
				if (display == DisplayValue.NONE)
				{
					object attribute = elem.getAttributes().getAttribute(StyleConstants.NameAttribute);
					if (attribute != HTML.Tag.TR)
					{
						return null;
					}
				}
				else if (display == DisplayValue.TABLE_CELL)
				{
					TableView.TableRowInfo tableRowInfo;
					// A cell that arrives directly adds to the last row, or to a new row when
					// there is none, and that row becomes the cursor.
					if (this.rows.size() > 0)
					{
						tableRowInfo = (TableView.TableRowInfo)this.rows.get(this.rows.size() - 1);
					}
					else
					{
						tableRowInfo = new TableView.TableRowInfo(this.outer, elem, this);
						this.rows.add(tableRowInfo);
					}
					return tableRowInfo.append(elem);
				}
				else if (display != DisplayValue.TABLE_ROW)
				{
					return null;
				}
				// A row element always starts a new row, which becomes the cursor.
				TableView.TableRowInfo newRow = new TableView.TableRowInfo(this.outer, elem, this);
				this.rows.add(newRow);
				return newRow;
			}

			[LineNumberTable(new byte[]
			{
				158, 248, 66, 103, 124, 105, 105, 135
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				// Types 1 to 3 get a label; any other type gives an empty label, e.g. " with 2
				// rows".
				string text = "";
				if (this.type != 1)
				{
					if (this.type != 2)
					{
						if (this.type == 3)
						{
							text = "TFOOT";
						}
					}
					else
					{
						text = "TBODY";
					}
				}
				else
				{
					text = "THEAD";
				}
				return text + " with " + Integer.toString(this.rows.size()) + " rows";
			}

			/// <summary>
			/// Labels used by toString: 1 THEAD, 2 TBODY, 3 TFOOT.
			/// </summary>
			public const int TYPE_THEAD = 1;

			public const int TYPE_TBODY = 2;

			public const int TYPE_TFOOT = 3;

			/// <summary>
			/// Rows in insertion order; several append paths take the last entry as the current
			/// row.
			/// </summary>
			[Signature("Ljava/util/List<Lcom/solrivik/html/views/TableView$TableRowInfo;>;")]
			private java.util.List rows;

			private int type;
		}
	}
}
