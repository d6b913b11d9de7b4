/*
 * Turns CSS and HTML attribute text into AttributeValue objects held in a MutableAttributeSet. For
 * CSS, addCssAtrributes asks getCssParser for the shared parser of the property, and that parser's
 * parseCssValue writes one or more attributes into the set. The parser table is built once, on
 * first use, under a lock. For HTML, convertValue picks an HtmlAttribute parser from the attribute
 * and sometimes the tag, falls back to StringValue, and returns the parsed value rather than
 * storing it. Every value carries its source text and an important flag, and split is the
 * tokenizer that multi-part parsers such as Box use.
 */
using System.Runtime.CompilerServices;
using cytanor.html.css;
using IKVM.Attributes;
using java.net;
using java.util;
using javax.swing.text;

namespace cytanor.html.parser.converter
{
	/// <summary>
	/// Root of every parsed CSS/HTML property value: keeps the text the value was parsed from and
	/// its !important flag, and finds the parser of each CSS property.
	/// </summary>
	public abstract class AttributeValue : java.lang.Object
	{
		/// <summary>The shared value of "inherit".</summary>
		public static readonly AttributeValue INHERIT = new InheritValue();

		// The parser of each CSS property, filled on first use (the parsers' own static
		// initialisers refer back to this class).
		private static Hashtable cssParsers;

		/// <summary>
		/// Source text returned by toString; it stays null until setString is called, so a value
		/// built without it prints as null.
		/// </summary>
		private string str;

		/// <summary>
		/// False until setImportant is called; parsers such as Box copy the declaration's
		/// !important into each value they store.
		/// </summary>
		private bool important;

		/// <summary>
		/// Internal, so only types in this assembly can derive from the class.
		/// </summary>
		internal AttributeValue()
		{
		}

		/// <summary>
		/// Parses valueStr as the value of attr and stores the result(s) in attrs; true when the text
		/// was accepted.
		/// </summary>
		protected internal abstract bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string valueStr, bool important);

		/// <summary>Static-initialisation hook of the subclasses.</summary>
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		protected internal static void staticInit()
		{
		}

		/// <summary>
		/// Only records text; nothing is re-parsed, so the string can differ from the parsed fields
		/// of a subclass.
		/// </summary>
		public virtual void setString(string str)
		{
			this.str = str;
		}

		public virtual bool isImportant()
		{
			return important;
		}

		public virtual void setImportant(bool important)
		{
			this.important = important;
		}

		/// <summary>Values that hold URLs resolve them against this base; others ignore it.</summary>
		public virtual void setBase(URL baseURL)
		{
		}

		/// <summary>
		/// Without an override there is no base URL, and setBase above keeps nothing, so this stays
		/// null.
		/// </summary>
		public virtual URL getBaseURL()
		{
			return null;
		}

		/// <summary>Whether the writer puts this value out; true unless a subclass says otherwise.</summary>
		public virtual bool isWriteValue()
		{
			return true;
		}

		/// <summary>The text the value was parsed from (the CSS form the writer puts out).</summary>
		public override string toString()
		{
			return str;
		}

		/// <summary>
		/// Parses the CSS text of attr with that property's parser and stores the result in attrs;
		/// false when the property has no parser or the text is rejected.
		/// </summary>
		public static bool addCssAtrributes(MutableAttributeSet attrs, CSS.Attribute attr, string value, bool important)
		{
			// The first call from any thread builds the whole table; later calls only look the
			// property up.
			AttributeValue parser = getCssParser(attr);
			if (parser == null)
			{
				// A property missing from the table is reported as not accepted, and attrs is left
				// untouched.
				return false;
			}
			return parser.parseCssValue(attrs, attr, value, important);
		}

		/// <summary>
		/// The value of an HTML attribute of the given tag, parsed by the parser of the CSS property
		/// it stands for; the plain text when there is none.
		/// </summary>
		public static AttributeValue convertValue(cytanor.html.SolrivikHtmlDocument doc, HTML.Tag tag, HTML.Attribute attr, string value)
		{
			// The chain is checked in order and the first match wins; attributes not listed, or
			// listed only for certain tags, end with the plain string parser below.
			HtmlAttribute parser = null;
			if (attr == HTML.Attribute.WIDTH || attr == HTML.Attribute.HEIGHT || attr == HTML.Attribute.HSPACE || attr == HTML.Attribute.VSPACE || attr == HTML.Attribute.CELLSPACING || attr == HTML.Attribute.CELLPADDING || attr == HTML.Attribute.BORDER)
			{
				parser = LengthUnit.PARSER;
			}
			else if (attr == HTML.Attribute.COLOR || attr == HTML.Attribute.BGCOLOR || attr == HTML.Attribute.TEXT || attr == HTML.Attribute.LINK || attr == HTML.Attribute.VLINK || attr == HTML.Attribute.ALINK)
			{
				parser = ColorValue.PARSER;
			}
			else if (attr == HTML.Attribute.SRC || attr == HTML.Attribute.HREF || attr == HTML.Attribute.BACKGROUND || attr == HTML.Attribute.DATA)
			{
				parser = UrlValue.PARSER;
			}
			else if (attr == HTML.Attribute.ALIGN)
			{
				// The same align text means different things by tag: on IMG, TABLE or OBJECT it is
				// read as a float, so align=left floats the element, while on any other tag it
				// goes to text-align.
				parser = (tag == HTML.Tag.IMG || tag == HTML.Tag.TABLE || tag == HTML.Tag.OBJECT) ? FloatValue.PARSER_ : TextAlign.PARSER;
			}
			else if (attr == HTML.Attribute.VALIGN)
			{
				parser = VerticalAlign.PARSER;
			}
			else if (attr == HTML.Attribute.CLASS)
			{
				parser = ClassValue.PARSER;
			}
			else if (attr == HTML.Attribute.SIZE && tag == HTML.Tag.FONT)
			{
				// FONT size gets a fresh parser object on each call instead of a shared one, as
				// does face below; size on any other tag falls through to the string parser.
				parser = new FontSize();
			}
			else if (attr == HTML.Attribute.FACE)
			{
				parser = new FontFamily();
			}
			else if (attr == HTML.Attribute.CLEAR)
			{
				parser = ClearValue.PARSER;
			}
			else if (attr == HTML.Attribute.DIR)
			{
				parser = Direction.PARSER;
			}
			else if (attr == HTML.Attribute.ROWSPAN || attr == HTML.Attribute.COLSPAN || attr == HTML.Attribute.START)
			{
				parser = IntegerValue.PARSER;
			}
			else if (attr == HTML.Attribute.TYPE && (tag == HTML.Tag.OL || tag == HTML.Tag.UL || tag == HTML.Tag.LI))
			{
				// type is read as a list style only on OL, UL and LI; on other tags, for example
				// INPUT, it stays a plain string.
				parser = ListStyleType.PARSER;
			}
			else if (attr == HTML.Attribute.NOWRAP)
			{
				parser = WhiteSpace.PARSER;
			}
			if (parser == null)
			{
				parser = StringValue.PARSER;
			}
			// A null or empty value is rejected here unless the chosen parser accepts empty text;
			// when it does, a null value is passed on to parseHtmlValue as it is.
			if ((value == null || value.Length == 0) && !parser.allowesEmptyValue())
			{
				return null;
			}
			return parser.parseHtmlValue(doc, value);
		}

		/// <summary>
		/// Splits a CSS value at white space outside parentheses and quotes:
		/// "rgb(1, 2, 3) solid 1px" gives three parts.
		/// </summary>
		public static string[] split(string value)
		{
			ArrayList parts = new ArrayList();
			System.Text.StringBuilder part = new System.Text.StringBuilder();
			// depth counts open parentheses and quote holds the open quote char, or '\0' outside
			// quotes; white space splits only when both show the scan is at top level.
			int depth = 0;
			char quote = '\0';
			foreach (char c in value)
			{
				if (quote != '\0')
				{
					// Inside quotes every char, including parentheses and white space, is copied
					// without changing depth, so "'Times New Roman' serif" gives two parts with
					// the quotes kept.
					if (c == quote)
					{
						quote = '\0';
					}
				}
				else if (c == '"' || c == '\'')
				{
					quote = c;
				}
				else if (c == '(')
				{
					depth++;
				}
				else if (c == ')' && depth > 0)
				{
					depth--;
				}
				else if (depth == 0 && char.IsWhiteSpace(c))
				{
					// Runs of white space yield no empty parts, so empty or blank input returns a
					// zero-length array; a null value throws when the loop reads it.
					if (part.Length > 0)
					{
						parts.add(part.ToString());
						part.Clear();
					}
					continue;
				}
				part.Append(c);
			}
			if (part.Length > 0)
			{
				parts.add(part.ToString());
			}
			// Copies the untyped list into a string array in the same order.
			string[] result = new string[parts.size()];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (string)parts.get(i);
			}
			return result;
		}

		private static AttributeValue getCssParser(CSS.Attribute attr)
		{
			// Locking on the type object makes concurrent first callers build the table only once;
			// every later lookup also takes the lock.
			lock (typeof(AttributeValue))
			{
				if (cssParsers == null)
				{
					// The table is filled in a local and published only at the end, so if any put
					// throws, cssParsers stays null and the next call tries again.
					Hashtable map = new Hashtable();
					map.put(CSS.Attribute.BACKGROUND, Background.PARSER);
					map.put(CSS.Attribute.BACKGROUND_COLOR, ColorValue.PARSER);
					map.put(CSS.Attribute.BACKGROUND_IMAGE, UriValue.PARSER);
					map.put(CSS.Attribute.BACKGROUND_POSITION, BackgroundPosition.PARSER);
					map.put(CSS.Attribute.BACKGROUND_REPEAT, BackgroundRepeat.PARSER);
					map.put(CSS.Attribute.BACKGROUND_SIZE, BackgroundSize.PARSER);
					// Shorthands such as border, border-color, margin, padding and font get a new
					// instance of their own, while most longhands share a static PARSER.
					map.put(CSS.Attribute.BORDER, new Border());
					map.put(CSS.Attribute.BORDER_BOTTOM, BorderSide.PARSER);
					map.put(CSS.Attribute.BORDER_LEFT, BorderSide.PARSER);
					map.put(CSS.Attribute.BORDER_RIGHT, BorderSide.PARSER);
					map.put(CSS.Attribute.BORDER_TOP, BorderSide.PARSER);
					map.put(CSS.Attribute.BORDER_BOTTOM_COLOR, ColorValue.PARSER);
					map.put(CSS.Attribute.BORDER_LEFT_COLOR, ColorValue.PARSER);
					map.put(CSS.Attribute.BORDER_RIGHT_COLOR, ColorValue.PARSER);
					map.put(CSS.Attribute.BORDER_TOP_COLOR, ColorValue.PARSER);
					map.put(CSS.Attribute.BORDER_BOTTOM_STYLE, BorderStyleValue.PARSER);
					map.put(CSS.Attribute.BORDER_LEFT_STYLE, BorderStyleValue.PARSER);
					map.put(CSS.Attribute.BORDER_RIGHT_STYLE, BorderStyleValue.PARSER);
					map.put(CSS.Attribute.BORDER_TOP_STYLE, BorderStyleValue.PARSER);
					map.put(CSS.Attribute.BORDER_BOTTOM_WIDTH, BorderWidthValue.PARSER);
					map.put(CSS.Attribute.BORDER_LEFT_WIDTH, BorderWidthValue.PARSER);
					map.put(CSS.Attribute.BORDER_RIGHT_WIDTH, BorderWidthValue.PARSER);
					map.put(CSS.Attribute.BORDER_TOP_WIDTH, BorderWidthValue.PARSER);
					map.put(CSS.Attribute.BORDER_COLLAPSE, BorderCollapseValue.PARSER);
					map.put(CSS.Attribute.BORDER_COLOR, new BorderColor());
					map.put(CSS.Attribute.BORDER_STYLE, new BorderStyle());
					map.put(CSS.Attribute.BORDER_WIDTH, new BorderWidth());
					map.put(CSS.Attribute.BORDER_SPACING, LengthUnit.PARSER);
					map.put(CSS.Attribute.BOTTOM, LengthUnit.PARSER);
					map.put(CSS.Attribute.LEFT, LengthUnit.PARSER);
					map.put(CSS.Attribute.RIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.TOP, LengthUnit.PARSER);
					map.put(CSS.Attribute.CLEAR, ClearValue.PARSER);
					map.put(CSS.Attribute.CONTENT, StringValue.PARSER);
					map.put(CSS.Attribute.COLOR, ColorValue.PARSER);
					// display maps to the instance named inlineValue, which serves as the parser
					// for every display value.
					map.put(CSS.Attribute.DISPLAY, DisplayValue.inlineValue);
					map.put(CSS.Attribute.DIRECTION, Direction.PARSER);
					map.put(CSS.Attribute.FLOAT, FloatValue.PARSER_);
					map.put(CSS.Attribute.FONT, new FontValue());
					map.put(CSS.Attribute.FONT_FAMILY, FontValue.FONT_FAMILY);
					map.put(CSS.Attribute.FONT_SIZE, FontValue.FONT_SIZE);
					map.put(CSS.Attribute.FONT_STYLE, FontValue.FONT_STYLE);
					map.put(CSS.Attribute.FONT_VARIANT, FontValue.FONT_VARIANT);
					map.put(CSS.Attribute.FONT_WEIGHT, FontValue.FONT_WEIGHT);
					map.put(CSS.Attribute.LINE_HEIGHT, FontValue.LINE_HEIGHT);
					map.put(CSS.Attribute.HEIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.WIDTH, LengthUnit.PARSER);
					map.put(CSS.Attribute.MAX_HEIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.MAX_WIDTH, LengthUnit.PARSER);
					map.put(CSS.Attribute.MIN_HEIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.MIN_WIDTH, LengthUnit.PARSER);
					map.put(CSS.Attribute.LETTER_SPACING, LengthUnit.PARSER);
					map.put(CSS.Attribute.WORD_SPACING, LengthUnit.PARSER);
					map.put(CSS.Attribute.TEXT_INDENT, LengthUnit.PARSER);
					map.put(CSS.Attribute.LIST_STYLE, ListStyle.PARSER);
					map.put(CSS.Attribute.LIST_STYLE_IMAGE, UriValue.PARSER);
					map.put(CSS.Attribute.LIST_STYLE_POSITION, ListPositionValue.PARSER);
					map.put(CSS.Attribute.LIST_STYLE_TYPE, ListStyleType.PARSER);
					map.put(CSS.Attribute.MARGIN, new Margin());
					map.put(CSS.Attribute.MARGIN_BOTTOM, LengthUnit.PARSER);
					map.put(CSS.Attribute.MARGIN_LEFT, LengthUnit.PARSER);
					map.put(CSS.Attribute.MARGIN_RIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.MARGIN_TOP, LengthUnit.PARSER);
					map.put(CSS.Attribute.OVERFLOW, Overflow.PARSER);
					map.put(CSS.Attribute.PADDING, new Padding());
					map.put(CSS.Attribute.PADDING_BOTTOM, LengthUnit.PARSER);
					map.put(CSS.Attribute.PADDING_LEFT, LengthUnit.PARSER);
					map.put(CSS.Attribute.PADDING_RIGHT, LengthUnit.PARSER);
					map.put(CSS.Attribute.PADDING_TOP, LengthUnit.PARSER);
					map.put(CSS.Attribute.POSITION, Position.PARSER);
					map.put(CSS.Attribute.SPAN, IntegerValue.PARSER);
					map.put(CSS.Attribute.TEXT_ALIGN, TextAlign.PARSER);
					map.put(CSS.Attribute.TEXT_DECORATION, TextDecoration.PARSER);
					map.put(CSS.Attribute.TRANSFORM, TransformValue.PARSER);
					map.put(CSS.Attribute.VERTICAL_ALIGN, VerticalAlign.PARSER);
					map.put(CSS.Attribute.VISIBILITY, VisibilityValue.PARSER);
					map.put(CSS.Attribute.WHITE_SPACE, WhiteSpace.PARSER);
					map.put(CSS.Attribute.UNICODEBIDI, UnicodeBidi.PARSER);
					map.put(CSS.Attribute.ZINDEX, ZIndexValue.PARSER);
					cssParsers = map;
				}
				// Returns null for any property not put above.
				return (AttributeValue)cssParsers.get(attr);
			}
		}

		/// <summary>The "inherit" marker; it parses nothing itself.</summary>
		private sealed class InheritValue : AttributeValue
		{
			internal InheritValue()
			{
				// Gives the marker its text, so toString returns inherit.
				setString("inherit");
			}

			protected internal override bool parseCssValue(MutableAttributeSet attrs, CSS.Attribute attr, string valueStr, bool important)
			{
				// Returns false, so the marker accepts nothing and stores nothing if it is ever
				// used as a parser.
				return false;
			}
		}
	}
}
