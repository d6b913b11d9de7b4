/*
 * Resolves CSS property values for elements of an HTML document by cascading three rule sets,
 * together with inline style and HTML attributes: a per-resolver local sheet, an optional user
 * agent sheet shared by all instances, and a default sheet also shared by all instances.
 * fillAttributesNonLocked walks the element tree top-down, marks each element with FLAG_INIT and
 * stores resolved values as TemporaryStyle attributes, skipping values equal to the parent's. The
 * static getAttributeValue reads those stored values up the ancestor chain. When it reaches an
 * element not yet filled, it falls back to the document resolver's getAttributeValueInternal, a
 * full cascade with inheritance. The two shared sheets are parsed once from class resources when
 * the type initializes.
 */
using IKVM.Runtime;
using ikvm.@internal;
using cytanor.html.finder;
using cytanor.html.parser;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using java.lang;
using java.net;
using java.util;
using javax.swing.text;

namespace cytanor.html.css
{
	public class NewStyleResolver : Object, CSSChangeListener
	{
		/// <summary>
		/// Every TemporaryStyle attribute, filled once in the static constructor; ordinary elements
		/// resolve each of them.
		/// </summary>
		private static TemporaryStyle.Attribute[] TEMP_ATTRIBUTE_VALUES;

		private static TemporaryStyle.Attribute[] TEMP_ATTRIBUTE_VALUES_CONTENT;

		/// <summary>
		/// Shared by all instances; the static constructor throws if it cannot be built, so it is
		/// set whenever the type is usable.
		/// </summary>
		private static Styles defaultStyles;

		/// <summary>
		/// Shared user agent sheet; null when userAgent.css is absent or holds no rules, and every
		/// lookup checks for that.
		/// </summary>
		private static Styles userAgentStyles;

		/// <summary>
		/// Local sheet of this resolver, starting empty under the name "INLINE"; setStyles may
		/// replace it or set it to null.
		/// </summary>
		private Styles styles;

		/// <summary>
		/// Reads a stored TemporaryStyle value from elem. A stored AttributeValue.INHERIT always
		/// climbs to the parent, while an undefined value climbs only for inherited properties.
		/// Passing the root, or a finder with no CSS attribute, gives null.
		/// </summary>
		private static object getCSSAttributeValue(Element elem, AttributeFinder finder)
		{
			if (elem == null)
			{
				return null;
			}
			CSS.Attribute cssAttribute = finder.getCSSAttribute();
			if (cssAttribute == null)
			{
				return null;
			}
			TemporaryStyle.Attribute attribute = TemporaryStyle.getAttribute(cssAttribute);
			if (elem.getAttributes().isDefined(attribute))
			{
				object value = elem.getAttributes().getAttribute(attribute);
				if (value == AttributeValue.INHERIT)
				{
					Element parentElement = elem.getParentElement();
					if (parentElement != null)
					{
						return NewStyleResolver.getCSSAttributeValue(parentElement, finder);
					}
					return null;
				}
				else
				{
					return value;
				}
			}
			else
			{
				Element parent = elem.getParentElement();
				if (parent != null && finder.isInherited())
				{
					return NewStyleResolver.getCSSAttributeValue(parent, finder);
				}
				return null;
			}
		}

		/// <summary>
		/// Writes only when attrs is mutable and name and value are non-null; otherwise the call
		/// does nothing, so callers may pass unresolved null values.
		/// </summary>
		public static void setAttribute(AttributeSet attrs, object name, object value)
		{
			if (value != null && attrs != null && name != null && attrs is MutableAttributeSet)
			{
				((MutableAttributeSet)attrs).addAttribute(name, value);
			}
		}

		/// <summary>
		/// One-element cascade using match lists built once per element by fillAttributesNonLocked.
		/// The order is: important inline style, important local rules, important user agent rules,
		/// plain inline style, normal local rules, HTML attribute, normal user agent rules, then
		/// default rules. A null match list skips that sheet, and AttributeValue.INHERIT is
		/// returned as is for the caller to handle.
		/// </summary>
		private object getAttributeValueNonInherit(Element element, AttributeFinder finder, List localMatches, List userAgentMatches, List defaultMatches)
		{
			object styleValue = finder.findStyleAttribute(element);
			if (styleValue != null && styleValue is AttributeValue && ((AttributeValue)styleValue).isImportant())
			{
				return styleValue;
			}
			object value;
			if (styles != null && localMatches != null)
			{
				value = finder.findCssAttribute(styles, element, true, localMatches);
				if (value != null)
				{
					return value;
				}
			}
			if (userAgentStyles != null && userAgentMatches != null)
			{
				value = finder.findCssAttribute(userAgentStyles, element, true, userAgentMatches);
				if (value != null)
				{
					return value;
				}
			}
			// A non-important inline value wins here, after the important rules have been tried
			// but before any normal rule.
			if (styleValue != null)
			{
				return styleValue;
			}
			if (styles != null && localMatches != null)
			{
				value = finder.findCssAttribute(styles, element, false, localMatches);
				if (value != null)
				{
					return value;
				}
			}
			value = finder.findHtmlAttribute(element);
			if (value != null)
			{
				return value;
			}
			if (userAgentStyles != null && userAgentMatches != null)
			{
				value = finder.findCssAttribute(userAgentStyles, element, false, userAgentMatches);
				if (value != null)
				{
					return value;
				}
			}
			// defaultStyles needs no null check because the static constructor throws if it cannot
			// be built.
			value = finder.findCssAttribute(defaultStyles, element, false, defaultMatches);
			if (value != null)
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Parents must be filled before children, because a child's font size is computed from the
		/// parent's stored FONT_SIZE. The recursion at the end therefore fills the tree top-down.
		/// </summary>
		public virtual void fillAttributesNonLocked(Element root)
		{
			AttributeSet attributes = root.getAttributes();
			// FLAG_INIT marks the element as filled; the static getAttributeValue reads stored
			// values only from flagged elements.
			NewStyleResolver.setAttribute(attributes, SolrivikHtmlDocument.FLAG_INIT, Boolean.TRUE);
			object name = attributes.getAttribute(StyleConstants.NameAttribute);
			HTML.Tag tag = (name is HTML.Tag) ? ((HTML.Tag)name) : null;
			// Elements named HTML.Tag.CONTENT take only the short TEMP_ATTRIBUTE_VALUES_CONTENT list,
			// and their inherited properties are skipped below.
			int isContent = (name != HTML.Tag.CONTENT) ? 0 : 1;
			// An empty local match list becomes null so getAttributeValueNonInherit skips the
			// local sheet; the user agent and default lists are kept even when empty.
			List localMatches;
			if (styles != null)
			{
				localMatches = styles.createMatchList(root, tag);
				if (localMatches.size() == 0)
				{
					localMatches = null;
				}
			}
			else
			{
				localMatches = null;
			}
			List userAgentMatches = (userAgentStyles == null) ? null : userAgentStyles.createMatchList(root, tag);
			List defaultMatches = defaultStyles.createMatchList(root, tag);
			// Font size is resolved first and on its own because it needs the parent's computed
			// size as a base; the loop below skips FONT_SIZE.
			FontSize fontSize = (FontSize)getAttributeValueNonInherit(root, AttributeFinder.FONT_SIZE, localMatches, userAgentMatches, defaultMatches);
			Float parentSize = null;
			Element parent = root.getParentElement();
			if (parent != null)
			{
				parentSize = (Float)parent.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
			}
			if (fontSize != null)
			{
				// With no parent or no stored parent size, the base is 16. For example, a root
				// element passes 16 to getValue, and the result is stored as a Float.
				Float size = new Float(fontSize.getValue(((parentSize == null) ? new Float(16f) : parentSize).floatValue()));
				object currentSize = StyleResolver.getAttributeValue(root, AttributeFinder.FONT_SIZE);
				// The size is written only when the value now resolved for the element is missing,
				// is not a Float, or differs from it.
				if (currentSize == null || !(currentSize is Float) || size.floatValue() != ((Float)currentSize).floatValue())
				{
					NewStyleResolver.setAttribute(attributes, TemporaryStyle.Attribute.FONT_SIZE, size);
				}
			}
			TemporaryStyle.Attribute[] tempAttributes;
			if (isContent != 0)
			{
				tempAttributes = NewStyleResolver.TEMP_ATTRIBUTE_VALUES_CONTENT;
			}
			else
			{
				tempAttributes = NewStyleResolver.TEMP_ATTRIBUTE_VALUES;
			}
			int count = tempAttributes.Length;
			for (int j = 0; j < count; j++)
			{
				TemporaryStyle.Attribute tempAttribute = tempAttributes[j];
				AttributeFinder finder = tempAttribute.getFinder();
				if (finder != null && finder != AttributeFinder.FONT_SIZE)
				{
					if (finder.isInherited() && isContent != 0)
					{
						continue;
					}
					object value = getAttributeValueNonInherit(root, finder, localMatches, userAgentMatches, defaultMatches);
					// An AttributeValue.INHERIT result is stored only for non-inherited properties; for
					// inherited ones, leaving it unset already makes lookups fall through to the
					// parent.
					if (value == AttributeValue.INHERIT)
					{
						if (!finder.isInherited())
						{
							NewStyleResolver.setAttribute(attributes, tempAttribute, value);
						}
					}
					else
					{
						// A value is stored only when it is non-null and not equal to the parent's
						// value as returned by StyleResolver.getAttributeValue; a null value
						// leaves the attribute unset.
						object parentValue;
						if (parent != null)
						{
							parentValue = StyleResolver.getAttributeValue(parent, finder);
						}
						else
						{
							parentValue = null;
						}
						if (value != null && !value.Equals(parentValue))
						{
							NewStyleResolver.setAttribute(attributes, tempAttribute, value);
						}
					}
				}
			}
			// Recurses depth-first into every child after this element's own attributes are
			// stored.
			int elementCount = root.getElementCount();
			for (int i = 0; i < elementCount; i++)
			{
				this.fillAttributesNonLocked(root.getElement(i));
			}
		}

		public NewStyleResolver()
		{
			this.styles = new Styles("INLINE");
		}

		/// <summary>
		/// Reads values stored by fillAttributesNonLocked. It climbs from elem while elements carry
		/// FLAG_INIT, passing over undefined and AttributeValue.INHERIT entries, and stops at the
		/// first real value.
		/// </summary>
		public static object getAttributeValue(Element elem, AttributeFinder finder)
		{
			CSS.Attribute cssAttribute = finder.getCSSAttribute();
			if (cssAttribute != null)
			{
				TemporaryStyle.Attribute attribute = TemporaryStyle.getAttribute(cssAttribute);
				object obj = null;
				Element element = elem;
				while (element != null)
				{
					AttributeSet attributes = element.getAttributes();
					// An unfilled element ends the climb, since its missing attributes say nothing
					// about the cascade.
					if (!attributes.isDefined(SolrivikHtmlDocument.FLAG_INIT))
					{
						break;
					}
					if (attributes.isDefined(attribute))
					{
						object value = attributes.getAttribute(attribute);
						if (value == AttributeValue.INHERIT)
						{
							element = element.getParentElement();
						}
						else
						{
							obj = value;
							break;
						}
					}
					else
					{
						element = element.getParentElement();
					}
				}
				// A found value is returned only when it is an AttributeValue; any other stored
				// type falls through to the final null.
				if (obj != null)
				{
					if (obj is AttributeValue)
					{
						return obj;
					}
				}
				else
				{
					// Nothing was stored along the filled chain, so the full cascade runs through
					// the resolver of the element's document. The cast requires that document to
					// be a SolrivikHtmlDocument.
					SolrivikHtmlDocument solrivikHtmlDocument = (SolrivikHtmlDocument)elem.getDocument();
					return solrivikHtmlDocument.getStyleResolver().getAttributeValueInternal(elem, finder);
				}
			}
			else if (elem.getAttributes().isDefined(finder.getHTMLAttribute()))
			{
				// Finders without a CSS attribute read the HTML attribute only when it is defined
				// on elem itself, with no climbing.
				return finder.findHtmlAttribute(elem);
			}
			return null;
		}

		/// <summary>
		/// Returns true only if every attribute in requirements matches; null or empty requirements
		/// match any element. Font size and CSS attributes compare with resolved values, HTML
		/// attributes with the element's own values, and the element name by reference.
		/// </summary>
		public static bool matchesAttributes(Element element, AttributeSet requirements)
		{
			if (requirements == null)
			{
				return true;
			}
			Enumeration attributeNames = requirements.getAttributeNames();
			while (attributeNames.hasMoreElements())
			{
				object obj = attributeNames.nextElement();
				object attribute = requirements.getAttribute(obj);
				// Font size is settled here alone, by continue or return, so the checks below
				// never see it.
				if (obj == CSS.Attribute.FONT_SIZE)
				{
					AttributeFinder finder = GenericFinder.getFinder((CSS.Attribute)obj);
					object attributeValue = StyleResolver.getAttributeValue(element, finder);
					// If the required font size is a FontSize but the resolved one is not, the
					// comparison uses the required TemporaryStyle.Attribute.FONT_SIZE value instead.
					if (attribute is FontSize && !(attributeValue is FontSize))
					{
						attribute = requirements.getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
					}
					if (attribute != null && attribute.Equals(attributeValue))
					{
						continue;
					}
					return false;
				}
				if (obj is HTML.Attribute)
				{
					// HTML.Attribute.STYLE is never compared.
					if (obj == HTML.Attribute.STYLE)
					{
						continue;
					}
					// A required HTML attribute missing from the element fails the match outright.
					if (!element.getAttributes().isDefined(obj))
					{
						return false;
					}
					object elementValue = element.getAttributes().getAttribute(obj);
					if (!attribute.Equals(elementValue))
					{
						return false;
					}
				}
				// CSS attributes that are not TemporaryStyle instances compare with the value from
				// StyleResolver.getAttributeValue.
				if (obj is CSS.Attribute && !(obj is TemporaryStyle))
				{
					AttributeFinder cssFinder = GenericFinder.getFinder((CSS.Attribute)obj);
					object cssValue = StyleResolver.getAttributeValue(element, cssFinder);
					if (!attribute.Equals(cssValue))
					{
						return false;
					}
				}
				// The element name must be the very same object, as with the shared HTML.Tag
				// constants.
				if (obj == StyleConstants.NameAttribute)
				{
					object elementName = element.getAttributes().getAttribute(StyleConstants.NameAttribute);
					if (attribute != elementName)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Full cascade with inheritance. It first climbs past HTML.Tag.CONTENT and HTML.Tag.IMPLIED
		/// elements for inherited properties. The "first" flag runs each loop at least once, so a
		/// non-inherited property checks only the starting element.
		/// </summary>
		protected internal virtual object getAttributeValueInternal(Element element, AttributeFinder finder)
		{
			bool inherited = finder.isInherited();
			// Only inherited properties climb out of CONTENT and IMPLIED wrappers; a non-inherited
			// property starts on the element given.
			while (element != null && inherited)
			{
				object attribute = element.getAttributes().getAttribute(StyleConstants.NameAttribute);
				if (attribute != HTML.Tag.CONTENT && attribute != HTML.Tag.IMPLIED)
				{
					break;
				}
				element = element.getParentElement();
			}
			bool first = true;
			// For inherited properties each pass covers one ancestor, and a continue moves to the
			// parent. For a non-inherited property, a continue ends this loop and leaves only the
			// default rules below.
			for (Element current = element; (current != null && inherited) || first; current = current.getParentElement())
			{
				first = false;
				// A non-important inline value found here is not used yet; it is read again after
				// every important rule has been checked.
				object obj = finder.findStyleAttribute(current);
				if (obj != null)
				{
					if (obj == AttributeValue.INHERIT)
					{
						// An AttributeValue.INHERIT value moves on to the parent element.
						continue;
					}
					if (obj is AttributeValue && ((AttributeValue)obj).isImportant())
					{
						return obj;
					}
				}
				if (styles != null)
				{
					obj = finder.findCssAttribute(styles, current, true);
					if (obj != null)
					{
						if (obj == AttributeValue.INHERIT)
						{
							continue;
						}
						return obj;
					}
				}
				if (userAgentStyles != null)
				{
					obj = finder.findCssAttribute(userAgentStyles, current, true);
					if (obj != null)
					{
						if (obj == AttributeValue.INHERIT)
						{
							continue;
						}
						return obj;
					}
				}
				// An AttributeValue.INHERIT value in the important default rules ends the lookup with
				// null instead of climbing.
				obj = finder.findCssAttribute(defaultStyles, current, true);
				if (obj != null)
				{
					if (obj == AttributeValue.INHERIT)
					{
						return null;
					}
					return obj;
				}
				// Plain inline style, reached only after all important rules for this element gave
				// nothing.
				obj = finder.findStyleAttribute(current);
				if (obj != null)
				{
					if (obj == AttributeValue.INHERIT)
					{
						continue;
					}
					return obj;
				}
				if (styles != null)
				{
					obj = finder.findCssAttribute(styles, current, false);
					if (obj != null)
					{
						if (obj == AttributeValue.INHERIT)
						{
							continue;
						}
						return obj;
					}
				}
				// A presentational HTML attribute ranks below local rules but above normal user
				// agent rules.
				obj = finder.findHtmlAttribute(current);
				if (obj != null)
				{
					return obj;
				}
				if (userAgentStyles != null)
				{
					obj = finder.findCssAttribute(userAgentStyles, current, false);
					if (obj != null)
					{
						if (obj == AttributeValue.INHERIT)
						{
							continue;
						}
						return obj;
					}
				}
				if (!inherited)
				{
					break;
				}
			}
			// For inherited properties, normal default rules run only after the whole ancestor
			// chain has been searched above. For example, a color from the local sheet on a div
			// wins over a default color rule on a p inside it.
			first = true;
			for (Element current = element; (current != null && inherited) || first; current = current.getParentElement())
			{
				first = false;
				object defaultValue = finder.findCssAttribute(defaultStyles, current, false);
				if (defaultValue != null)
				{
					if (defaultValue == AttributeValue.INHERIT)
					{
						// As in the important pass, AttributeValue.INHERIT here ends the lookup
						// with null rather than climbing.
						return null;
					}
					return defaultValue;
				}
				if (!inherited)
				{
					break;
				}
			}
			return null;
		}

		public virtual Styles getStyles()
		{
			return this.styles;
		}

		/// <summary>
		/// Replaces the local sheet; passing null makes every lookup skip it.
		/// </summary>
		public virtual void setStyles(Styles styles)
		{
			this.styles = styles;
		}

		/// <summary>
		/// Empties the local sheet in place; a null sheet is left alone.
		/// </summary>
		public virtual void clearStyles()
		{
			if (this.styles != null)
			{
				this.styles.clear();
			}
		}

		/// <summary>
		/// Lists sheet names in default, user agent, local order; the user agent and local sheets
		/// appear only when they hold rules.
		/// </summary>
		public virtual Enumeration getStyleNames()
		{
			Vector vector = new Vector();
			if (NewStyleResolver.defaultStyles != null)
			{
				vector.add(defaultStyles.getName());
			}
			if (NewStyleResolver.userAgentStyles != null && userAgentStyles.getRuleCount() > 0)
			{
				vector.add(userAgentStyles.getName());
			}
			if (this.styles != null && this.styles.getRuleCount() > 0)
			{
				vector.add(this.styles.getName());
			}
			return vector.elements();
		}

		/// <summary>
		/// Searches by name in the same order, so if names coincide the default sheet wins; a null
		/// or unknown name gives null.
		/// </summary>
		public virtual Styles getStyleSheet(string nm)
		{
			if (nm != null)
			{
				if (NewStyleResolver.defaultStyles != null && nm.Equals(defaultStyles.getName()))
				{
					return NewStyleResolver.defaultStyles;
				}
				if (NewStyleResolver.userAgentStyles != null && nm.Equals(userAgentStyles.getName()))
				{
					return NewStyleResolver.userAgentStyles;
				}
				if (this.styles != null && nm.Equals(this.styles.getName()))
				{
					return this.styles;
				}
			}
			return null;
		}

		public virtual void handleNewCSSEntry(Selector selector)
		{
		}

		/// <summary>
		/// Elements not named HTML.Tag.SPAN always count as relevant. Otherwise, the result is true
		/// only if some TemporaryStyle attribute's original CSS attribute is also defined on the
		/// element.
		/// </summary>
		public static bool hasRelevantInlineStyles(Element element)
		{
			AttributeSet attributes = element.getAttributes();
			Enumeration attributeNames = attributes.getAttributeNames();
			object attribute = element.getAttributes().getAttribute(StyleConstants.NameAttribute);
			if (attribute != HTML.Tag.SPAN)
			{
				return true;
			}
			while (attributeNames.hasMoreElements())
			{
				attribute = attributeNames.nextElement();
				if (attribute is TemporaryStyle.Attribute)
				{
					CSS.Attribute origAttrib = ((TemporaryStyle.Attribute)attribute).getOrigAttrib();
					if (attributes.isDefined(origAttrib))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Builds the shared data once before first use. If default.css fails to load or parse,
		/// initialization aborts with ExceptionInInitializerError. userAgent.css is optional, but a
		/// failure while parsing it is fatal as well.
		/// </summary>
		static NewStyleResolver()
		{
			NewStyleResolver.TEMP_ATTRIBUTE_VALUES = TemporaryStyle.Attribute.values();
			NewStyleResolver.TEMP_ATTRIBUTE_VALUES_CONTENT = new TemporaryStyle.Attribute[]
			{
				TemporaryStyle.Attribute.DISPLAY,
				TemporaryStyle.Attribute.COLOR,
				TemporaryStyle.Attribute.WHITE_SPACE,
				TemporaryStyle.Attribute.FLOAT,
				TemporaryStyle.Attribute.LINE_HEIGHT,
				TemporaryStyle.Attribute.TEXT_DECORATION
			};
			NewStyleResolver.defaultStyles = new Styles("DEFAULT");
			try
			{
				// The resource name is resolved through the SolrivikHtmlDocument class, relative
				// to that class.
				URL resource = ClassLiteral<SolrivikHtmlDocument>.Value.getResource("default.css");
				new CssParser(resource, NewStyleResolver.defaultStyles, false, null).parse();
				if (Logger.doesLog(4))
				{
					Logger.debug("Defaul CSS loaded");
				}
			}
			catch (System.Exception ex)
			{
				// The mapped exception is logged as the cause; the thrown error carries only the
				// message text.
				System.Exception cause = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				string text = "The default style sheet cannot be loaded.";
				if (Logger.doesLog(1))
				{
					Logger.error(text);
				}
				Logger.error(cause);
				throw new ExceptionInInitializerError(text);
			}
			try
			{
				URL userAgentResource = ClassLiteral<SolrivikHtmlDocument>.Value.getResource("userAgent.css");
				if (userAgentResource != null)
				{
					NewStyleResolver.userAgentStyles = new Styles("USERAGENT");
					new CssParser(userAgentResource, NewStyleResolver.userAgentStyles, false, null).parse();
					if (Logger.doesLog(4))
					{
						Logger.debug("User Agent CSS loaded");
					}
					// A user agent sheet that parses to zero rules is dropped, so lookups need not
					// consult it.
					if (NewStyleResolver.userAgentStyles.getRuleCount() == 0)
					{
						NewStyleResolver.userAgentStyles = null;
					}
				}
			}
			catch (System.Exception ex)
			{
				System.Exception cause = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				string text = "The user agent sytle sheet cannot be loaded.";
				if (Logger.doesLog(1))
				{
					Logger.error(text);
				}
				Logger.error(cause);
				throw new ExceptionInInitializerError(text);
			}
		}
	}
}
