using System;
using System.Collections.Generic;
using cytanor.html.css;
using cytanor.html.parser.converter;
using cytanor.html.parser;
using javax.swing.text;
namespace cytanor.html.finder
{
	/// <summary>
	/// Attribute beschreibt ein Element und In Bezug zu einer HTML Seite
	/// </summary>
	/// <remarks>
	///            Der Wert wird in einem Objekt gespeichert. Meistens ist es ein Boolean,
	///            aber es kann auch komplexer sein ( ReplacedValue )
	/// </remarks>
	public interface AttributeFinder {
		/// <summary>
		/// The finders: each reads one property from the CSS attribute and/or the HTML attribute
		/// it stands for, accepting values of its value class; inherited ones are looked up on the
		/// ancestors when the element has none. The HTML attribute of a finder shared with another
		/// (SIZE, ALIGN) goes to the one created last.
		/// </summary>
		static AttributeFinder()
		{
			BACKGROUND = new GenericFinder(CSS.Attribute.BACKGROUND, null, false, ikvm.@internal.ClassLiteral<Background>.Value);
			BACKGROUND_POSITION = new GenericFinder(CSS.Attribute.BACKGROUND_POSITION, null, false, ikvm.@internal.ClassLiteral<BackgroundPosition>.Value);
			BACKGROUND_REPEAT = new GenericFinder(CSS.Attribute.BACKGROUND_REPEAT, null, false, ikvm.@internal.ClassLiteral<BackgroundRepeat>.Value);
			BACKGROUND_IMAGE = new GenericFinder(CSS.Attribute.BACKGROUND_IMAGE, HTML.Attribute.BACKGROUND, false, ikvm.@internal.ClassLiteral<HtmlAttribute>.Value);
			BACKGROUND_COLOR = new GenericFinder(CSS.Attribute.BACKGROUND_COLOR, HTML.Attribute.BGCOLOR, false, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			BACKGROUND_SIZE = new GenericFinder(CSS.Attribute.BACKGROUND_SIZE, null, false, ikvm.@internal.ClassLiteral<BackgroundSize>.Value);
			BORDER = new GenericFinder(null, HTML.Attribute.BORDER, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			BORDER_COLLAPSE = new GenericFinder(CSS.Attribute.BORDER_COLLAPSE, null, true, ikvm.@internal.ClassLiteral<BorderCollapseValue>.Value);
			BORDER_BOTTOM_COLOR = new GenericFinder(CSS.Attribute.BORDER_BOTTOM_COLOR, null, false, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			BORDER_BOTTOM_STYLE = new GenericFinder(CSS.Attribute.BORDER_BOTTOM_STYLE, null, false, ikvm.@internal.ClassLiteral<BorderStyleValue>.Value);
			BORDER_BOTTOM_WIDTH = new GenericFinder(CSS.Attribute.BORDER_BOTTOM_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			BORDER_LEFT_COLOR = new GenericFinder(CSS.Attribute.BORDER_LEFT_COLOR, null, false, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			BORDER_LEFT_STYLE = new GenericFinder(CSS.Attribute.BORDER_LEFT_STYLE, null, false, ikvm.@internal.ClassLiteral<BorderStyleValue>.Value);
			BORDER_LEFT_WIDTH = new GenericFinder(CSS.Attribute.BORDER_LEFT_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			BORDER_RIGHT_COLOR = new GenericFinder(CSS.Attribute.BORDER_RIGHT_COLOR, null, false, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			BORDER_RIGHT_STYLE = new GenericFinder(CSS.Attribute.BORDER_RIGHT_STYLE, null, false, ikvm.@internal.ClassLiteral<BorderStyleValue>.Value);
			BORDER_RIGHT_WIDTH = new GenericFinder(CSS.Attribute.BORDER_RIGHT_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			BORDER_TOP_COLOR = new GenericFinder(CSS.Attribute.BORDER_TOP_COLOR, null, false, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			BORDER_TOP_STYLE = new GenericFinder(CSS.Attribute.BORDER_TOP_STYLE, null, false, ikvm.@internal.ClassLiteral<BorderStyleValue>.Value);
			BORDER_TOP_WIDTH = new GenericFinder(CSS.Attribute.BORDER_TOP_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			BOTTOM = new GenericFinder(CSS.Attribute.BOTTOM, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			CELL_PADDING = new GenericFinder(null, HTML.Attribute.CELLPADDING, false, ikvm.@internal.ClassLiteral<MultiIntegerValue>.Value);
			CELL_SPACING = new GenericFinder(null, HTML.Attribute.CELLSPACING, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			BORDER_SPACING = new GenericFinder(CSS.Attribute.BORDER_SPACING, null, true, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			CLEAR = new GenericFinder(CSS.Attribute.CLEAR, HTML.Attribute.CLEAR, false, ikvm.@internal.ClassLiteral<ClearValue>.Value);
			CLASS = new GenericFinder(null, HTML.Attribute.CLASS, false, ikvm.@internal.ClassLiteral<ClassValue>.Value);
			COLOR = new GenericFinder(CSS.Attribute.COLOR, HTML.Attribute.COLOR, true, ikvm.@internal.ClassLiteral<ColorValue>.Value);
			COL_SPAN = new GenericFinder(null, HTML.Attribute.COLSPAN, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			COL_SPAN_COL = new GenericFinder(CSS.Attribute.SPAN, HTML.Attribute.SPAN, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			DISPLAY = new GenericFinder(CSS.Attribute.DISPLAY, null, false, ikvm.@internal.ClassLiteral<DisplayValue>.Value);
			DIRECTION = new GenericFinder(CSS.Attribute.DIRECTION, HTML.Attribute.DIR, true, ikvm.@internal.ClassLiteral<Direction>.Value);
			FLOAT = new GenericFinder(CSS.Attribute.FLOAT, null, false, ikvm.@internal.ClassLiteral<FloatValue>.Value);
			FLOAT_ALIGN = new GenericFinder(null, HTML.Attribute.ALIGN, false, ikvm.@internal.ClassLiteral<FloatValue>.Value);
			FONT_FAMILY = new GenericFinder(CSS.Attribute.FONT_FAMILY, HTML.Attribute.FACE, true, ikvm.@internal.ClassLiteral<FontFamily>.Value);
			// Not an inherited finder: the size passes down as the resolved temporary size (as
			// TemporaryStyle.Attribute.FONT_SIZE is marked), which the callers check apart.
			FONT_SIZE = new GenericFinder(CSS.Attribute.FONT_SIZE, HTML.Attribute.SIZE, false, ikvm.@internal.ClassLiteral<FontSize>.Value);
			FONT_STYLE = new GenericFinder(CSS.Attribute.FONT_STYLE, null, true, ikvm.@internal.ClassLiteral<FontStyle>.Value);
			FONT_VARIANT = new GenericFinder(CSS.Attribute.FONT_VARIANT, null, true, ikvm.@internal.ClassLiteral<FontVariant>.Value);
			FONT_WEIGHT = new GenericFinder(CSS.Attribute.FONT_WEIGHT, null, true, ikvm.@internal.ClassLiteral<FontWeight>.Value);
			HEIGHT = new GenericFinder(CSS.Attribute.HEIGHT, HTML.Attribute.HEIGHT, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			HSPACE = new GenericFinder(null, HTML.Attribute.HSPACE, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			LEFT = new GenericFinder(CSS.Attribute.LEFT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			LETTER_SPACING = new GenericFinder(CSS.Attribute.LETTER_SPACING, null, true, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			LINE_HEIGHT = new GenericFinder(CSS.Attribute.LINE_HEIGHT, null, true, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			LIST_STYLE_IMAGE = new GenericFinder(CSS.Attribute.LIST_STYLE_IMAGE, null, true, ikvm.@internal.ClassLiteral<UriValue>.Value);
			LIST_STYLE_POSITION = new GenericFinder(CSS.Attribute.LIST_STYLE_POSITION, null, true, ikvm.@internal.ClassLiteral<ListPositionValue>.Value);
			LIST_STYLE_TYPE = new GenericFinder(CSS.Attribute.LIST_STYLE_TYPE, HTML.Attribute.TYPE, true, ikvm.@internal.ClassLiteral<ListStyleType>.Value);
			MARGIN_TOP = new GenericFinder(CSS.Attribute.MARGIN_TOP, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MARGIN_RIGHT = new GenericFinder(CSS.Attribute.MARGIN_RIGHT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MARGIN_BOTTOM = new GenericFinder(CSS.Attribute.MARGIN_BOTTOM, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MARGIN_LEFT = new GenericFinder(CSS.Attribute.MARGIN_LEFT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MAX_HEIGHT = new GenericFinder(CSS.Attribute.MAX_HEIGHT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MAX_WIDHT = new GenericFinder(CSS.Attribute.MAX_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MIN_HEIGHT = new GenericFinder(CSS.Attribute.MIN_HEIGHT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			MIN_WIDTH = new GenericFinder(CSS.Attribute.MIN_WIDTH, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			NOSHADE = new GenericFinder(null, HTML.Attribute.NOSHADE, false, ikvm.@internal.ClassLiteral<EmptyValue>.Value);
			OVERFLOW = new GenericFinder(CSS.Attribute.OVERFLOW, null, false, ikvm.@internal.ClassLiteral<Overflow>.Value);
			PADDING_TOP = new GenericFinder(CSS.Attribute.PADDING_TOP, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			PADDING_RIGHT = new GenericFinder(CSS.Attribute.PADDING_RIGHT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			PADDING_BOTTOM = new GenericFinder(CSS.Attribute.PADDING_BOTTOM, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			PADDING_LEFT = new GenericFinder(CSS.Attribute.PADDING_LEFT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			POSITION = new GenericFinder(CSS.Attribute.POSITION, null, false, ikvm.@internal.ClassLiteral<cytanor.html.parser.converter.Position>.Value);
			RIGHT = new GenericFinder(CSS.Attribute.RIGHT, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			ROW_SPAN = new GenericFinder(null, HTML.Attribute.ROWSPAN, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			SIZE = new GenericFinder(null, HTML.Attribute.SIZE, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			SRC = new GenericFinder(null, HTML.Attribute.SRC, false, ikvm.@internal.ClassLiteral<UrlValue>.Value);
			START = new GenericFinder(null, HTML.Attribute.START, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			TEXT_ALIGN = new GenericFinder(CSS.Attribute.TEXT_ALIGN, HTML.Attribute.ALIGN, true, ikvm.@internal.ClassLiteral<TextAlign>.Value);
			TEXT_DECORATION = new GenericFinder(CSS.Attribute.TEXT_DECORATION, null, false, ikvm.@internal.ClassLiteral<TextDecoration>.Value);
			TEXT_INDENT = new GenericFinder(CSS.Attribute.TEXT_INDENT, null, true, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			TOP = new GenericFinder(CSS.Attribute.TOP, null, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			TRANSFORM = new GenericFinder(CSS.Attribute.TRANSFORM, null, false, ikvm.@internal.ClassLiteral<TransformValue>.Value);
			TRANSFORM_ORIGIN = new GenericFinder(CSS.Attribute.TRANSFORM_ORIGIN, null, false, ikvm.@internal.ClassLiteral<BackgroundPosition>.Value);
			UNICODEBIDI = new GenericFinder(CSS.Attribute.UNICODEBIDI, null, false, ikvm.@internal.ClassLiteral<UnicodeBidi>.Value);
			VALUE = new GenericFinder(null, HTML.Attribute.VALUE, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			VERTICAL_ALIGN = new GenericFinder(CSS.Attribute.VERTICAL_ALIGN, HTML.Attribute.VALIGN, false, ikvm.@internal.ClassLiteral<VerticalAlign>.Value);
			VISIBILITY = new GenericFinder(CSS.Attribute.VISIBILITY, null, true, ikvm.@internal.ClassLiteral<VisibilityValue>.Value);
			VSPACE = new GenericFinder(null, HTML.Attribute.VSPACE, false, ikvm.@internal.ClassLiteral<IntegerValue>.Value);
			WHITE_SPACE = new GenericFinder(CSS.Attribute.WHITE_SPACE, HTML.Attribute.NOWRAP, true, ikvm.@internal.ClassLiteral<WhiteSpace>.Value);
			WIDTH = new GenericFinder(CSS.Attribute.WIDTH, HTML.Attribute.WIDTH, false, ikvm.@internal.ClassLiteral<LengthUnit>.Value);
			ZINDEX = new GenericFinder(CSS.Attribute.ZINDEX, null, false, ikvm.@internal.ClassLiteral<ZIndexValue>.Value);
		}

		/// <summary>
		/// Falls ein Hintergrund definiert worden ist wird dieser erzeugt. Falls nicht wird <code>Null</code> geliefert.
		/// </summary>
		public static readonly AttributeFinder BACKGROUND;

		/// <summary>
		/// Diese Position wird für das Hintergrundbild verwendet.
		/// </summary>
		public static readonly AttributeFinder BACKGROUND_POSITION;

		/// <summary>
		/// Diese Wiederholung wird für das Hintergrundbild verwendet.
		/// </summary>
		public static readonly AttributeFinder BACKGROUND_REPEAT;
		/// <summary>
		/// liefert den Wert eins URI Value als UriValue zurück
		/// </summary>
		public static readonly AttributeFinder BACKGROUND_IMAGE;

		/// <summary>
		/// der Wert der Hintergrundfarbe als ColorValue zurück
		/// </summary>
		public static readonly AttributeFinder BACKGROUND_COLOR;

		/// <summary>
		/// erzeugt neue Daten für die Hintergrundgröße für die globalen Hintergründe
		/// </summary>
		public static readonly AttributeFinder BACKGROUND_SIZE;
		/**
		 * Der Rahmen. &lt;table border="1">
		 */
		public static readonly AttributeFinder BORDER;
		/**
		 * Rahmen collapsed/separate &lt;table style="border-collapse:collapse">
		 */
		public static readonly AttributeFinder BORDER_COLLAPSE;
		/**
		 * border-bottom-color
		 */
		public static readonly AttributeFinder BORDER_BOTTOM_COLOR;
		/**
		 * border-bottom-style
		 */
		public static readonly AttributeFinder BORDER_BOTTOM_STYLE;
		/**
		 * border-bottom-width
		 */
		public static readonly AttributeFinder BORDER_BOTTOM_WIDTH;
		/**
		 * border-left-color
		 */
		public static readonly AttributeFinder BORDER_LEFT_COLOR;
		/**
		 * border-left-style
		 */
		public static readonly AttributeFinder BORDER_LEFT_STYLE;
		/**
		 * border-left-width
		 */
		public static readonly AttributeFinder BORDER_LEFT_WIDTH;
		/**
		 * border-right-color
		 */
		public static readonly AttributeFinder BORDER_RIGHT_COLOR;
		/**
		 * border-right-style
		 */
		public static readonly AttributeFinder BORDER_RIGHT_STYLE;
		/**
		 * border-right-width
		 */
		public static readonly AttributeFinder BORDER_RIGHT_WIDTH;
		/**
		 * border-top-color
		 */
		public static readonly AttributeFinder BORDER_TOP_COLOR;
		/**
		 * border-top-style
		 */
		public static readonly AttributeFinder BORDER_TOP_STYLE;
		/**
		 * border-top-width
		 */
		public static readonly AttributeFinder BORDER_TOP_WIDTH;

		public static readonly AttributeFinder BOTTOM;
		/**
		 * Wieviel Platz in einer Tabelle &lt;table cellpadding="2">
		 */
		public static readonly AttributeFinder CELL_PADDING;
		/**
		 * Zellen werden in der Tabelle auseinander gezogen &lt;table cellspacing="2">
		 */
		public static readonly AttributeFinder CELL_SPACING;

		public static readonly AttributeFinder BORDER_SPACING;
		/**
		 * bestimmt welche Elemente um den Container schweben. &lt;div clear="right">
		 */
		public static readonly AttributeFinder CLEAR;
		/**
		 * ein Bezeichner zur Identifikation eines Elements. Ist bei CSS nicht sehr
		 * hilfreich
		 */
		public static readonly AttributeFinder CLASS;
		/**
		 * die Textfarbe
		 */
		public static readonly AttributeFinder COLOR;

		/// <summary>
		/// Number of columns a table cell spans; COL_SPAN_COL below covers the special col values.
		/// </summary>
		public static readonly AttributeFinder COL_SPAN;
		/**
		 * spezielle Col Values
		 */
		public static readonly AttributeFinder COL_SPAN_COL;
		/**
		 * legt fest wie ein Element dargestellt wird.
		 */
		public static readonly AttributeFinder DISPLAY;
		/**
		 * legt die Richtung des Textes fest wird für CSS generell nicht benutzt.
		 */
		public static readonly AttributeFinder DIRECTION;
		/**
		 * Layout&gt;Block&gt;Float
		 */
		public static readonly AttributeFinder FLOAT;
		/**
		 * Layout&gt; Block &gt; align soll das selbe wie float sein .Anscheinend aber
		 * nur golbal auch abweichungen.
		 */
		public static readonly AttributeFinder FLOAT_ALIGN;

		/// <summary>
		/// Font properties; FONT_SIZE values feed the font factory, which is never asked for sizes
		/// below 7 or above 72.
		/// </summary>
		public static readonly AttributeFinder FONT_FAMILY;

		public static readonly AttributeFinder FONT_SIZE;

		public static readonly AttributeFinder FONT_STYLE;

		public static readonly AttributeFinder FONT_VARIANT;

		public static readonly AttributeFinder FONT_WEIGHT;
		/**
		 * Markup&gt;Block&gt;height
		 */
		public static readonly AttributeFinder HEIGHT;

		public static readonly AttributeFinder HSPACE;
		/**
		 * Layout&gt;Positioning&gt;Left holt sich die Position von links.
		 */
		public static readonly AttributeFinder LEFT;

		public static readonly AttributeFinder LETTER_SPACING;
		/**
		 * Markup&gt;Inline&gt;Line height
		 */
		public static readonly AttributeFinder LINE_HEIGHT;

		public static readonly AttributeFinder LIST_STYLE_IMAGE;

		public static readonly AttributeFinder LIST_STYLE_POSITION;

		public static readonly AttributeFinder LIST_STYLE_TYPE;

		/**
		 * Markup&gt;Box&gt; margin
		 */
		public static readonly AttributeFinder MARGIN_TOP;

		public static readonly AttributeFinder MARGIN_RIGHT;

		public static readonly AttributeFinder MARGIN_BOTTOM;

		public static readonly AttributeFinder MARGIN_LEFT;
		/**
		 * Markup&gt;Block&gt;max Height
		 */
		public static readonly AttributeFinder MAX_HEIGHT;

		/// <summary>
		/// Maximum width; the field name is spelled MAX_WIDHT and callers must use it as written.
		/// </summary>
		public static readonly AttributeFinder MAX_WIDHT;

		public static readonly AttributeFinder MIN_HEIGHT;

		public static readonly AttributeFinder MIN_WIDTH;

		public static readonly AttributeFinder NOSHADE;

		public static readonly AttributeFinder OVERFLOW;

		public static readonly AttributeFinder PADDING_TOP;

		public static readonly AttributeFinder PADDING_RIGHT;

		public static readonly AttributeFinder PADDING_BOTTOM;

		public static readonly AttributeFinder PADDING_LEFT;
		/**
		 * die Position
		 */
		public static readonly AttributeFinder POSITION;

		public static readonly AttributeFinder RIGHT;

		public static readonly AttributeFinder ROW_SPAN;

		public static readonly AttributeFinder SIZE;

		public static readonly AttributeFinder SRC;

		public static readonly AttributeFinder START;

		public static readonly AttributeFinder TEXT_ALIGN;

		public static readonly AttributeFinder TEXT_DECORATION;

		public static readonly AttributeFinder TEXT_INDENT;

		public static readonly AttributeFinder TOP;
		/// <summary>
		/// Wert des Markup:&gt;Text&gt;Transforms css Eigenschaft
		/// </summary>
		public static readonly AttributeFinder TRANSFORM;
		/// <summary>
		/// Name Markup:&gt;Text&gt;Transforms origin
		/// </summary>
		public static readonly AttributeFinder TRANSFORM_ORIGIN;

		public static readonly AttributeFinder UNICODEBIDI;

		public static readonly AttributeFinder VALUE;
		/// <summary>
		/// Wert von Markup:&gt;Inline&gt;Vertical align css Eigenschaft
		/// </summary>
		public static readonly AttributeFinder VERTICAL_ALIGN;

		public static readonly AttributeFinder VISIBILITY;

		public static readonly AttributeFinder VSPACE;

		public static readonly AttributeFinder WHITE_SPACE;
		/**
		 * Markup&gt;Block&gt;width
		 */
		public static readonly AttributeFinder WIDTH;
		/**
		 * Layout&gt;Positioning&gt;Z-Index gibt die Koordinate auf der z-Achse wider
		 * um alle aktuelle Elemente die auf der Seite sind übereinander zu stapeln
		 */
		public static readonly AttributeFinder ZINDEX;

		/**
		 * 
		 * @return the HTML Attribute
		 */
		cytanor.html.css.HTML.Attribute getHTMLAttribute();

		/**
		 * Ist das Attribut von übergeordneten Elementen erbbar.
		 * @return wenn es Bool ist.
		 */
		bool isInherited();

		/**
		 * 
		 * @param v
		 *            an der Stelle muss der Attibutwert nachgeschaut werden.
		 * @return den Wert der vom Attribut festgelegt ist.
		 */
		object getAttributeValue( javax.swing.text.View v );

		/// <summary>
		/// CSS property this finder reads; getHTMLAttribute gives the matching HTML attribute.
		/// </summary>
		cytanor.html.css.CSS.Attribute getCSSAttribute();

		/// <summary>
		/// Reads the value from the element's own style declarations.
		/// </summary>
		object findStyleAttribute( javax.swing.text.Element e );

		/// <summary>
		/// Looks the value up in the given Styles for the element; the meaning of the flag b is
		/// defined by the implementation.
		/// </summary>
		object findCssAttribute( Styles s, javax.swing.text.Element e, bool b );

		/// <summary>
		/// Same lookup as the three-argument form, with an extra list passed through to the
		/// implementation.
		/// </summary>
		object findCssAttribute( Styles s, javax.swing.text.Element e, bool b, java.util.List l );

		/// <summary>
		/// Reads the value from the element's HTML attributes, as used for legacy markup such as
		/// border or cellpadding.
		/// </summary>
		object findHtmlAttribute( javax.swing.text.Element e );
	}

}
