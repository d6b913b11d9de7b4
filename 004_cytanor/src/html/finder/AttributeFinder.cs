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
