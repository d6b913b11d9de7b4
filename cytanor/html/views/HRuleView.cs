/*
 * Renders an HTML horizontal rule as a block view that always breaks the line. Its size comes from
 * getPreferredSpan. Axis 0 gives the parent's content width, or the layout's current width for an
 * ILayouted parent, scaled by any width unit. Axis 1 gives the font's line height and axis 2 a
 * baseline. setPropertiesFromAttributes, which runs only with a parent, loads the font those spans
 * read, sizes the content and chooses border colours. paint then draws the box as a bar whose
 * thickness comes from the height or size attribute and whose position follows horizontal
 * alignment.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;
using java.awt.font;
using java.lang;
using javax.swing.text;


namespace cytanor.html.views
{
	[Implements(new string[]
	{
		"java.lang.Cloneable"
	})]
	[SourceFile("HRuleView.java")]
	public class HRuleView : BoxView, Cloneable.__Interface
	{
		// Set from the render context in setPropertiesFromAttributes; getPreferredSpan reads it on
		// every axis except 0, so those axes depend on that call having run.
		private Font font;
		// One shared context, with no transform, antialiasing or fractional metrics, used only to
		// measure line metrics of a space.
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static FontRenderContext FRC;
		[LineNumberTable(47)]
		static HRuleView()
		{
			// Lets the base class finish its static setup before this class sets its own static
			// field.
			BoxView.ensureInitialized();
			HRuleView.FRC = new FontRenderContext(null, false, false);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 162, 107
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public HRuleView(Element elem, ViewPainter painter) : base(elem, painter)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 130, 109, 182, 127, 3, 118, 146, 132, 119, 
			104, 105, 101, 114, 131, 120, 106
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override float getPreferredSpan(int axis)
		{
			// The parent must be a BoxView; only axis 0 reads it, but the cast runs for every
			// axis.
			BoxView boxView = (BoxView)getParent();
			int num = axis;
			if (num != 0)
			{
				// Axis 2 is the baseline distance, taken from the ascent of a space, and
				// getFirstLineBaseLine reads it.
				if (num == 2)
				{
					LineMetrics lineMetrics = this.font.getLineMetrics(" ", HRuleView.FRC);
					float num2 = lineMetrics.getAscent();
					float height = lineMetrics.getHeight();
					num2 += (float)((height - (height)) / 2.0);
					return num2;
				}
				// Every other axis, 1 included, gives the full line height of the font.
				LineMetrics lineMetrics2 = this.font.getLineMetrics(" ", HRuleView.FRC);
				return lineMetrics2.getHeight();
			}
			int num3 = (!(boxView is cytanor.html.views.layouts.ILayouted)) ? boxView.getContentWidth() : ((cytanor.html.views.layouts.ILayouted)boxView).getLayout().getCurrentWidth();
			// With no width unit, or an auto one, the rule takes the whole available width.
			if (getWidthUnit() != null && !getWidthUnit().isAuto())
			{
				return (float)getWidthUnit().calculateValue(num3, this);
			}
			return (float)num3;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 130, 106
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public HRuleView(Element elem) : base(elem)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 162, 104, 100, 130
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void setParent(View parent)
		{
			base.setParent(parent);
			if (parent == null)
			{
				return;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 130, 137, 130, 136, 115, 105, 105, 137, 119, 
			100, 118, 118, 118, 150, 109, 110, 152, 105, 105, 105, 
			171
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void setPropertiesFromAttributes(bool inline)
		{
			// Without a parent the preferred width cannot be found, so nothing is set until one
			// exists.
			if (getParent() == null)
			{
				return;
			}
			// The base call always gets true, whatever inline value is passed in.
			base.setPropertiesFromAttributes(true);
			// The font has to be set before the two span calls below, since axis 1 measures it.
			this.font = this.getRenderContext().getFont(this);
			float preferredSpan = this.getPreferredSpan(0);
			float preferredSpan2 = this.getPreferredSpan(1);
			this.setSizeContent(preferredSpan, preferredSpan2);
			cytanor.html.parser.converter.EmptyValue emptyValue = (cytanor.html.parser.converter.EmptyValue)cytanor.html.css.StyleResolver.getAttributeValue(this.getElement(), cytanor.html.finder.AttributeFinder.NOSHADE);
			// Without NOSHADE the rule gets a sunken 3D look, with dark top and left edges and
			// light bottom and right edges.
			if (emptyValue == null)
			{
				HRuleView obj = this;
				// staticInit is called before each ColorValue is built.
				cytanor.html.parser.converter.ColorValue.staticInit();
				obj.setBorderTopColor(new cytanor.html.parser.converter.ColorValue(cytanor.html.utils.ColorUtils.get3DDark()));
				HRuleView obj2 = this;
				cytanor.html.parser.converter.ColorValue.staticInit();
				obj2.setBorderLeftColor(new cytanor.html.parser.converter.ColorValue(cytanor.html.utils.ColorUtils.get3DDark()));
				HRuleView obj3 = this;
				cytanor.html.parser.converter.ColorValue.staticInit();
				obj3.setBorderBottomColor(new cytanor.html.parser.converter.ColorValue(cytanor.html.utils.ColorUtils.get3DLight()));
				HRuleView obj4 = this;
				cytanor.html.parser.converter.ColorValue.staticInit();
				obj4.setBorderRightColor(new cytanor.html.parser.converter.ColorValue(cytanor.html.utils.ColorUtils.get3DLight()));
			}
			AttributeSet attributes = this.getElement().getAttributes();
			// A colour attribute is applied after the shading, so it replaces all four edge
			// colours, shaded or not.
			if (attributes.isDefined(cytanor.html.css.TemporaryStyle.Attribute.COLOR))
			{
				cytanor.html.parser.converter.ColorValue colorValue = (cytanor.html.parser.converter.ColorValue)cytanor.html.css.StyleResolver.getAttributeValue(this.getElement(), cytanor.html.finder.AttributeFinder.COLOR);
				this.setBorderTopColor(colorValue);
				this.setBorderLeftColor(colorValue);
				this.setBorderBottomColor(colorValue);
				this.setBorderRightColor(colorValue);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 100, 135
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override float getMinimumSpan(int axis)
		{
			// The minimum width is 1 whatever the preferred width; other axes use the base
			// minimum.
			if (axis == 0)
			{
				return 1f;
			}
			return base.getMinimumSpan(axis);
		}

		[Throws(new string[]
		{
			"javax.swing.text.BadLocationException"
		}), LineNumberTable(new byte[]
		{
			159, 103, 130, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override Shape modelToView(int pos, Shape shape, Position.Bias bias)
		{
			// Every model position maps to the whole allocation, because the rule has no inner
			// text positions.
			return shape.getBounds();
		}

		[LineNumberTable(167), MethodImpl(MethodImplOptions.NoInlining)]
		public override int viewToModel(float x, float y, Shape shape, Position.Bias[] biasReturn)
		{
			// Any point inside the rule maps to its start offset.
			return this.getStartOffset();
		}

		[LineNumberTable(new byte[]
		{
			159, 99, 162, 105, 162, 104, 104, 141, 130, 107, 
			194, 110, 104, 109, 144, 115, 175, 105, 106, 106, 106, 
			106, 105, 105, 214, 100, 120, 120, 111, 117, 101, 138, 
			138, 104, 105, 106, 125, 159, 11, 115
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void paint(Graphics g, Shape allocation)
		{
			if (this.getVisibility() != cytanor.html.parser.converter.VisibilityValue.VISIBLE)
			{
				return;
			}
			Rectangle clipBounds = g.getClipBounds();
			// The allocation must be a Rectangle, or this cast fails.
			Rectangle rectangle = (Rectangle)allocation;
			// A null clip means everything is drawn; otherwise painting stops when the clip misses
			// the allocation.
			if (clipBounds != null && !clipBounds.intersects(rectangle))
			{
				return;
			}
			if (this.isCanceledByPainter(g, allocation))
			{
				return;
			}
			// A set width unit replaces the preferred width and is resolved against the parent's
			// content width.
			int num = (int)this.getPreferredSpan(0);
			cytanor.html.parser.converter.LengthUnit widthUnit = this.getWidthUnit();
			// A width unit is taken against the parent's content width, as the rule is placed in it.
			if (widthUnit != null && widthUnit.getType() != -1)
			{
				num = (int)widthUnit.calculateValue(((BoxView)this.getParent()).getContentWidth(), this);
			}
			// The parent's full content width is used below to place the bar by alignment.
			int contentWidth = ((BoxView)this.getParent()).getContentWidth();
			int num2 = (int)this.getPreferredSpan(1);
			java.awt.Container container = this.getContainer();
			if (container is JTextComponent)
			{
				JTextComponent jTextComponent = (JTextComponent)container;
				Highlighter highlighter = jTextComponent.getHighlighter();
				// Highlights are painted first, so the bar is drawn over them.
				if (highlighter is LayeredHighlighter)
				{
					int startOffset = this.getStartOffset();
					int endOffset = this.getEndOffset();
					((LayeredHighlighter)highlighter).paintLayeredHighlights(g, startOffset, endOffset, allocation, jTextComponent, this);
				}
			}
			// The bar is 2 pixels thick by default. A height unit takes priority and is resolved
			// against the line height; otherwise a size value is used as a plain pixel count.
			int num3 = 2;
			cytanor.html.parser.converter.LengthUnit lengthUnit = (cytanor.html.parser.converter.LengthUnit)cytanor.html.css.StyleResolver.getAttributeValue(this.getElement(), cytanor.html.finder.AttributeFinder.HEIGHT);
			cytanor.html.parser.converter.IntegerValue integerValue = (cytanor.html.parser.converter.IntegerValue)cytanor.html.css.StyleResolver.getAttributeValue(this.getElement(), cytanor.html.finder.AttributeFinder.SIZE);
			if (lengthUnit != null && lengthUnit.getType() != -1)
			{
				num3 = (int)lengthUnit.calculateValue(num2, this);
			}
			else
			{
				if (integerValue != null)
				{
					num3 = integerValue.getInt();
				}
			}
			float alignment = this.getAlignment(0);
			Rectangle rectangle2 = new Rectangle();
			rectangle2.width = num;
			rectangle2.height = num3;
			// Example: content width 600, bar width 300 and alignment 0.5 give an x offset of (600
			// - 300) * 0.5 = 150.
			rectangle2.x = rectangle.x + (int)((float)(contentWidth - num) * alignment);
			// Centres the bar in the line height; for a line of 20 and a thickness of 2 the offset
			// is 10 - 1 = 9.
			rectangle2.y = rectangle.y + (int)(num2 / 2f - num3 / 2f);
			this.getBox().paint(g, rectangle2, 0, this);
		}

		[LineNumberTable(234)]
		public override int getOuterHeight()
		{
			// Outer height equals the line height, because every inset is zero.
			return (int)this.getPreferredSpan(1);
		}

		[LineNumberTable(242)]
		public override int getOuterWidth()
		{
			return (int)this.getPreferredSpan(0);
		}

		[LineNumberTable(250)]
		public override int getLeftInset()
		{
			return 0;
		}

		[LineNumberTable(259)]
		public override bool isBlock()
		{
			// The rule is laid out as a block of its own.
			return true;
		}

		[LineNumberTable(267)]
		public override bool isBreak()
		{
			// A rule always ends the current line.
			return true;
		}

		[LineNumberTable(275)]
		public override int getRightInset()
		{
			return 0;
		}

		[LineNumberTable(283)]
		public override int getTopInset()
		{
			return 0;
		}

		[LineNumberTable(291)]
		public override int getBottomInset()
		{
			return 0;
		}

		[LineNumberTable(299), MethodImpl(MethodImplOptions.NoInlining)]
		public override Insets getMargins()
		{
			// Margins come from the box that paint draws with.
			return this.getBox().getMargins();
		}

		[LineNumberTable(307), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string paramString()
		{
			// Gives the element's offsets, for example HR(10,11).
			return new StringBuilder().append("HR(").append(this.getStartOffset()).append(",").append(this.getEndOffset()).append(")").toString();
		}

		[LineNumberTable(315), MethodImpl(MethodImplOptions.NoInlining)]
		public override Rectangle performLayout(bool hard)
		{
			// Lays out no children and reports only the content size at the origin.
			return new Rectangle(0, 0, this.getContentWidth(), this.getContentHeight());
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 162, 105, 105, 107
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override void performLayoutWidth()
		{
			// Repeats the sizing done in setPropertiesFromAttributes so the size follows later
			// changes in width.
			float preferredSpan = this.getPreferredSpan(0);
			float preferredSpan2 = this.getPreferredSpan(1);
			this.setSizeContent(preferredSpan, preferredSpan2);
		}

		[LineNumberTable(334)]
		public override void performLayoutVAlign(int baseline)
		{
		}

		// Inserts are ignored, so the size changes only through layout and attribute updates.
		[LineNumberTable(342)]
		public override void insertUpdate(javax.swing.@event.DocumentEvent e, Shape shape, ViewFactory factory)
		{
		}

		[LineNumberTable(350), MethodImpl(MethodImplOptions.NoInlining)]
		public override int getFirstLineBaseLine()
		{
			return (int)this.getPreferredSpan(2);
		}
	}
}
