/*
 * Resolves CSS property values for the elements of a Swing text element tree by cascading inline
 * style, HTML presentational attributes and three style sheets: a shared default sheet loaded from
 * a resource, an optional shared user-agent sheet, and a per-instance local sheet.
 * fillAttributesNonLocked walks the tree top-down, copies each tag's default set into the
 * element's mutable attributes, resolves every tracked property, keeps only values that differ
 * from the parent's, and marks the element as resolved. The static getAttributeValue reads these
 * cached values by climbing resolved ancestors. When nothing is cached it falls back to the full
 * getAttributeValueInternal cascade and then the tag's default set. matchesAttributes and
 * hasRelevantInlineStyles compare an element against a requirement set or against its parent.
 */
using System;

using cytanor.html.parser;
using cytanor.html.parser.converter;

using Element = javax.swing.text.Element;
using AttributeSet = javax.swing.text.AttributeSet;
using MutableAttributeSet = javax.swing.text.MutableAttributeSet;

namespace cytanor.html.css
{
	public class StyleResolver : java.lang.Object, CSSChangeListener
	{
		/// <summary>
		/// Every TemporaryStyle attribute except FONT_SIZE, built in the static constructor;
		/// FONT_SIZE is resolved separately in fillAttributesNonLocked because it is turned into an
		/// absolute Float.
		/// </summary>
		private static TemporaryStyle.Attribute[] TEMP_ATTRIBUTE_VALUES;

		/// <summary>
		/// Shorter list of text-level properties resolved for CONTENT elements instead of
		/// TEMP_ATTRIBUTE_VALUES.
		/// </summary>
		private static TemporaryStyle.Attribute[] TEMP_ATTRIBUTE_VALUES_CONTENT;

		/// <summary>
		/// Shared by all instances; loaded and compiled once in the static constructor, and class
		/// initialization fails if it cannot be loaded.
		/// </summary>
		private static Styles defaultStyles;

		/// <summary>
		/// Shared and optional; stays null when the resource is missing or has no rules, and every
		/// lookup checks for null before using it.
		/// </summary>
		private static Styles userAgentStyles;

		/// <summary>
		/// Per-instance local sheet, named "INLINE" by the constructor; setStyles may replace it
		/// with null, which every lookup tolerates.
		/// </summary>
		private Styles styles;

		public static object getAttributeValue(Element elem, cytanor.html.finder.AttributeFinder finder)
		{
			return getAttributeValue(elem, finder, true);
		}

		/// <summary>
		/// With useCache false the ancestor walk is skipped and the value always comes from the
		/// cascade or the default set.
		/// </summary>
		public static object getAttributeValue(Element elem, cytanor.html.finder.AttributeFinder finder, bool useCache)
		{
			CSS.Attribute cssAttribute = finder.getCSSAttribute();
			if (cssAttribute != null)
			{
				TemporaryStyle.Attribute attrib = TemporaryStyle.getAttribute(cssAttribute);
				object cachedValue = null;
				Element element = elem;
				// Climbs from elem through ancestors already filled by fillAttributesNonLocked;
				// the first ancestor without the resolved marker ends the walk, so partly resolved
				// trees fall through to the cascade.
				while (element != null && attrib != null && useCache)
				{
					AttributeSet attributes = element.getAttributes();
					if (!attributes.isDefined(SolrivikHtmlDocument.ATTRIBUTES_RESOLVED))
					{
						break;
					}
					if (attributes.isDefined(attrib))
					{
						object attribute = element.getAttributes().getAttribute(attrib);
						// An INHERIT marker means the value lives higher up, so the walk moves on
						// to the parent instead of returning the marker.
						if (attribute == AttributeValue.INHERIT)
						{
							element = element.getParentElement();
							continue;
						}
						cachedValue = attribute;
						break;
					}
					element = element.getParentElement();
				}
				if (cachedValue != null)
				{
					return cachedValue;
				}
				// The element's document must be a CssDocument; its resolver, not necessarily this
				// class's static state alone, computes the value.
				CssDocument cssDocument = (CssDocument)elem.getDocument();
				object attributeValueInternal = cssDocument.getStyleResolver().getAttributeValueInternal(elem, finder);
				if (attributeValueInternal == null)
				{
					// Last resort: the per-tag default set from the default sheet, looked up by
					// the element's tag name.
					MutableAttributeSet defaultSet = defaultStyles.getDefaultSet(elem.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute));
					if (defaultSet != null && attrib != null)
					{
						attributeValueInternal = defaultSet.getAttribute(attrib);
					}
				}
				return attributeValueInternal;
			}
			// A finder with no CSS attribute reads only the HTML attribute, and only when the
			// element defines it; otherwise null.
			if (elem.getAttributes().isDefined(finder.getHTMLAttribute()))
			{
				return finder.findHtmlAttribute(elem);
			}
			return null;
		}

		public virtual Styles getStyleSheet(string nm)
		{
			if (nm != null)
			{
				// Checked in the order default, user agent, local, so if two sheets share a name
				// the earlier one wins; a null name always gives null.
				if (defaultStyles != null && java.lang.String.instancehelper_equals(nm, defaultStyles.getName()))
				{
					return defaultStyles;
				}
				if (userAgentStyles != null && java.lang.String.instancehelper_equals(nm, userAgentStyles.getName()))
				{
					return userAgentStyles;
				}
				if (styles != null && java.lang.String.instancehelper_equals(nm, styles.getName()))
				{
					return styles;
				}
			}
			return null;
		}

		public virtual object getAttributeValueNonInherit(Element element, cytanor.html.finder.AttributeFinder finder)
		{
			AttributeSet attributes = element.getAttributes();
			HTML.Tag tag = attributes.getAttribute(javax.swing.text.StyleConstants.NameAttribute) as HTML.Tag;
			java.util.List matchList;
			if (styles != null)
			{
				matchList = styles.createMatchList(element, tag);
				// An empty local match list is turned into null so the private overload skips the
				// local sheet entirely; the user-agent list is passed on as returned.
				if (matchList != null && matchList.size() == 0)
				{
					matchList = null;
				}
			}
			else
			{
				matchList = null;
			}
			java.util.List userAgentMatches = (userAgentStyles == null) ? null : userAgentStyles.createMatchList(element, tag);
			java.util.List defaultMatches = defaultStyles.createMatchList(element, tag);
			return getAttributeValueNonInherit(element, finder, matchList, userAgentMatches, defaultMatches);
		}

		public virtual Styles getStyles()
		{
			return this.styles;
		}

		public StyleResolver() : base()
		{
			this.styles = new Styles("INLINE");
		}

		public virtual void optimize()
		{
		}

		/// <summary>
		/// parentSet maps attributes to the values the parent resolved, letting a child compare
		/// against its parent without a cache lookup; it is null for the top call and for parents
		/// with fewer than two children.
		/// </summary>
		public virtual void fillAttributesNonLocked(Element root, java.util.HashMap parentSet)
		{
			Element parentElement = root.getParentElement();
			// If the parent is not resolved yet, resolution restarts from the parent, which then
			// reaches root again through its own child loop, so ancestors are always filled before
			// descendants.
			if (parentElement != null && !parentElement.getAttributes().isDefined(SolrivikHtmlDocument.ATTRIBUTES_RESOLVED))
			{
				this.fillAttributesNonLocked(parentElement, null);
				return;
			}
			MutableAttributeSet mutableAttributeSet = (MutableAttributeSet)root.getAttributes();
			// Marked before any lookup so that getAttributeValue(root, FONT_SIZE) below already
			// sees this element's own attributes in its cache walk.
			mutableAttributeSet.addAttribute(SolrivikHtmlDocument.ATTRIBUTES_RESOLVED, java.lang.Boolean.TRUE);
			int elementCount = root.getElementCount();
			java.util.HashMap hashMap = null;
			// The map of this element's values is only built when there are at least two children
			// to share it; a single child looks up the parent through getAttributeValue instead.
			if (elementCount > 1)
			{
				hashMap = new java.util.HashMap(TEMP_ATTRIBUTE_VALUES.Length);
			}
			object name = mutableAttributeSet.getAttribute(javax.swing.text.StyleConstants.NameAttribute);
			HTML.Tag tag = name as HTML.Tag;
			bool isContent = name == HTML.Tag.CONTENT;
			bool skipInherited = true;
			MutableAttributeSet defaultSet = defaultStyles.getDefaultSet(name);
			// The tag defaults are copied first; later steps override or remove entries from this
			// copy.
			mutableAttributeSet.addAttributes(defaultSet);
			if (isContent)
			{
				// Text directly inside span, font or a must not keep the DISPLAY value its default
				// set gives it.
				if (root.getParentElement() != null && this.isDefaultInline(root.getParentElement().getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute)))
				{
					mutableAttributeSet.removeAttribute(TemporaryStyle.Attribute.DISPLAY);
				}
				// CONTENT elements stop here, keeping only their defaults, unless the document
				// reads styles of virtual tags.
				skipInherited = !((CssDocument)root.getDocument()).readStylesOfVirtualTags();
				if (skipInherited)
				{
					return;
				}
			}
			java.util.List matchList;
			if (this.styles != null)
			{
				matchList = this.styles.createMatchList(root, tag);
				if (matchList != null && matchList.size() == 0)
				{
					matchList = null;
				}
			}
			else
			{
				matchList = null;
			}
			java.util.List userAgentMatches = (userAgentStyles == null) ? null : userAgentStyles.createMatchList(root, tag);
			java.util.List defaultMatches = defaultStyles.createMatchList(root, tag);
			// Font size is resolved first and on its own; when no sheet or style sets it, the
			// parent's passed value or the default-set value is used, but only if it is a
			// FontSize.
			FontSize fontSize = (FontSize)this.getAttributeValueNonInherit(root, cytanor.html.finder.AttributeFinder.FONT_SIZE, matchList, userAgentMatches, defaultMatches);
			if (fontSize == null)
			{
				object inheritedSize = null;
				if (parentSet != null)
				{
					inheritedSize = parentSet.get(TemporaryStyle.Attribute.FONT_SIZE);
				}
				if (inheritedSize == null && mutableAttributeSet.isDefined(TemporaryStyle.Attribute.FONT_SIZE))
				{
					inheritedSize = mutableAttributeSet.getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
				}
				fontSize = (inheritedSize as FontSize);
			}
			if (fontSize != null)
			{
				java.lang.Float parentFontSize = null;
				if (parentElement != null)
				{
					parentFontSize = (java.lang.Float)parentElement.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
				}
				// The FontSize is evaluated against the parent's resolved Float, or against 16
				// when there is no parent value; a root element is therefore always sized relative
				// to 16.
				java.lang.Float resolvedFontSize = new java.lang.Float(fontSize.getValue(((parentFontSize == null) ? new java.lang.Float(16f) : parentFontSize).floatValue()));
				object attributeValue = StyleResolver.getAttributeValue(root, cytanor.html.finder.AttributeFinder.FONT_SIZE);
				// The absolute size is stored only when the currently resolved value is missing,
				// not a Float, or a different number, which avoids duplicating an equal ancestor
				// value.
				if (attributeValue == null || !(attributeValue is java.lang.Float) || resolvedFontSize.floatValue() != ((java.lang.Float)attributeValue).floatValue())
				{
					mutableAttributeSet.addAttribute(TemporaryStyle.Attribute.FONT_SIZE, resolvedFontSize);
				}
			}
			TemporaryStyle.Attribute[] array = isContent ? TEMP_ATTRIBUTE_VALUES_CONTENT : TEMP_ATTRIBUTE_VALUES;
			for (int i = 0; i < array.Length; i++)
			{
				TemporaryStyle.Attribute attribute = array[i];
				cytanor.html.finder.AttributeFinder finder = attribute.getFinder();
				if (finder != null)
				{
					if (!finder.isInherited() || !isContent || !skipInherited)
					{
						object value = this.getAttributeValueNonInherit(root, finder, matchList, userAgentMatches, defaultMatches);
						// INHERIT is stored only for properties that are not inherited by default;
						// for inherited ones leaving the entry absent already makes the cache walk
						// continue to the parent.
						if (value == AttributeValue.INHERIT)
						{
							if (!finder.isInherited())
							{
								mutableAttributeSet.addAttribute(attribute, value);
							}
						}
						else
						{
							// The parent's value comes from the map the parent passed down when
							// present, else from a cache walk starting at the parent; the root has
							// no parent and compares against null.
							object parentValue = null;
							if (parentElement != null)
							{
								if (parentSet != null)
								{
									parentValue = parentSet.get(attribute);
								}
								if (parentValue == null)
								{
									parentValue = StyleResolver.getAttributeValue(parentElement, finder);
								}
							}
							if (value != null)
							{
								// A value equal to the parent's is removed, including one copied
								// from the default set, so lookups fall through to the ancestor
								// that holds it.
								if (!java.lang.Object.instancehelper_equals(value, parentValue))
								{
									mutableAttributeSet.addAttribute(attribute, value);
								}
								else
								{
									if (parentValue != null)
									{
										mutableAttributeSet.removeAttribute(attribute);
									}
								}
								// The map keeps the element's own value even when it was removed
								// from the set, so children compare against what this element
								// really resolves to.
								if (hashMap != null)
								{
									hashMap.put(attribute, value);
								}
							}
						}
					}
				}
			}
			// Recursion depth equals the depth of the element tree below root.
			for (int j = 0; j < elementCount; j++)
			{
				this.fillAttributesNonLocked(root.getElement(j), hashMap);
			}
		}

		/// <summary>
		/// A null requirement set matches everything; otherwise every key in it must match, and the
		/// first mismatch returns false.
		/// </summary>
		public static bool matchesAttributes(Element element, AttributeSet requirements)
		{
			if (requirements == null)
			{
				return true;
			}
			// A CONTENT element is judged by its parent unless the requirements name a tag
			// themselves.
			if (element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute) == HTML.Tag.CONTENT && !requirements.isDefined(javax.swing.text.StyleConstants.NameAttribute))
			{
				element = element.getParentElement();
			}
			java.util.Enumeration attributeNames = requirements.getAttributeNames();
			while (attributeNames.hasMoreElements())
			{
				object key = attributeNames.nextElement();
				object required = requirements.getAttribute(key);
				// Font size is compared against the inline style value; if the requirement holds a
				// FontSize but the inline value is not one, the requirement's resolved
				// TemporaryStyle FONT_SIZE entry is compared instead, and a null requirement never
				// matches.
				if (key == CSS.Attribute.FONT_SIZE)
				{
					cytanor.html.finder.AttributeFinder finder = cytanor.html.finder.GenericFinder.getFinder((CSS.Attribute)key);
					object styleValue = finder.findStyleAttribute(element);
					if (required is FontSize && !(styleValue is FontSize))
					{
						required = requirements.getAttribute(TemporaryStyle.Attribute.FONT_SIZE);
					}
					if (required != null && java.lang.Object.instancehelper_equals(required, styleValue))
					{
						continue;
					}
					return false;
				}
				if (key is HTML.Attribute)
				{
					// The style attribute is ignored; its effect is compared through the CSS keys.
					if (key == HTML.Attribute.STYLE)
					{
						continue;
					}
					if (!element.getAttributes().isDefined(key))
					{
						return false;
					}
					object htmlValue = element.getAttributes().getAttribute(key);
					if (!java.lang.Object.instancehelper_equals(required, htmlValue))
					{
						return false;
					}
				}
				else
				{
					// Plain CSS keys are compared with the fully resolved value, so inherited and
					// default values count as matches.
					if (key is CSS.Attribute && !(key is TemporaryStyle))
					{
						cytanor.html.finder.AttributeFinder cssFinder = cytanor.html.finder.GenericFinder.getFinder((CSS.Attribute)key);
						object attributeValue = StyleResolver.getAttributeValue(element, cssFinder);
						if (!java.lang.Object.instancehelper_equals(required, attributeValue))
						{
							return false;
						}
					}
					else
					{
						// Tag names are compared by reference.
						if (key == javax.swing.text.StyleConstants.NameAttribute)
						{
							object tagName = element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
							if (required != tagName)
							{
								return false;
							}
						}
						else
						{
							// Any other key must be equal to the element's raw attribute, and a
							// null requirement matches only an absent one.
							object actual = element.getAttributes().getAttribute(key);
							if (actual == null)
							{
								if (required == null)
								{
									continue;
								}
							}
							else
							{
								if (java.lang.Object.instancehelper_equals(actual, required))
								{
									continue;
								}
							}
							return false;
						}
					}
				}
			}
			return true;
		}

		public virtual void clearStyles()
		{
			if (this.styles != null)
			{
				this.styles.clear();
			}
		}

		public virtual void setStyles(Styles styles)
		{
			this.styles = styles;
		}

		/// <summary>
		/// Only SPAN elements can return false; the root and every other tag always count as
		/// relevant.
		/// </summary>
		public static bool hasRelevantInlineStyles(Element element)
		{
			Element parentElement = element.getParentElement();
			if (parentElement == null)
			{
				return true;
			}
			AttributeSet attributes = element.getAttributes();
			AttributeSet parentAttributes = parentElement.getAttributes();
			java.util.Enumeration attributeNames = attributes.getAttributeNames();
			object attribute = element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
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
					cytanor.html.finder.AttributeFinder finder = cytanor.html.finder.GenericFinder.getFinder(origAttrib);
					// Only inherited properties, font size and background color count, since these
					// are the ones whose change would be visible on the span's content.
					if (finder.isInherited() || attribute == TemporaryStyle.Attribute.FONT_SIZE || attribute == TemporaryStyle.Attribute.BACKGROUND_COLOR)
					{
						object ownValue = attributes.getAttribute(attribute);
						object parentValue = parentAttributes.getAttribute(attribute);
						if (ownValue != null && parentValue == null)
						{
							return true;
						}
						if (ownValue != null && parentValue != null)
						{
							// The reference check is a shortcut; unequal values still make the
							// span relevant unless the span's own background is transparent.
							if (ownValue != parentValue)
							{
								if (!java.lang.Object.instancehelper_equals(ownValue, parentValue))
								{
									if (attribute != TemporaryStyle.Attribute.BACKGROUND_COLOR || !((ColorValue)ownValue).isTransparent())
									{
										return true;
									}
								}
							}
						}
					}
				}
				else
				{
					// Plain CSS and StyleConstants keys are ignored; of the HTML attributes only
					// the listed identity and text attributes are ignored, and any other key
					// except the string "CR" makes the span relevant.
					if (!(attribute is CSS.Attribute) && !(attribute is javax.swing.text.StyleConstants))
					{
						if (attribute is HTML.Attribute)
						{
							if (attribute == HTML.Attribute.ID
								|| attribute == (object)HTML.Attribute.CLASS
								|| attribute == (object)HTML.Attribute.DIR
								|| attribute == (object)HTML.Attribute.TITLE
								|| attribute == (object)HTML.Attribute.LANG
								|| attribute == (object)HTML.Attribute.NAME
								|| attribute == (object)HTML.Attribute.STYLE
								|| attribute == (object)HTML.Attribute.ENDTAG
								|| attribute == (object)HTML.Attribute.XML_LANG)
							{
								continue;
							}
							return true;
						}
						else
						{
							if (attribute is string && java.lang.String.instancehelper_equals("CR", attribute))
							{
								continue;
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The default sheet is listed whenever it exists; the user-agent and local sheets only
		/// when they hold at least one rule.
		/// </summary>
		public virtual java.util.Enumeration getStyleNames()
		{
			java.util.Vector vector = new java.util.Vector();
			if (defaultStyles != null)
			{
				vector.add(defaultStyles.getName());
			}
			if (userAgentStyles != null && userAgentStyles.getRuleCount() > 0)
			{
				vector.add(userAgentStyles.getName());
			}
			if (this.styles != null && this.styles.getRuleCount() > 0)
			{
				vector.add(this.styles.getName());
			}
			return vector.elements();
		}

		public virtual MutableAttributeSet getDefaultSet(object tag)
		{
			return defaultStyles.getDefaultSet(tag);
		}

		/// <summary>
		/// Full cascade for elements whose value is not cached; for inherited properties the lookup
		/// repeats on each ancestor until a value is found.
		/// </summary>
		protected internal virtual object getAttributeValueInternal(Element element, cytanor.html.finder.AttributeFinder finder)
		{
			if (element == null)
			{
				return null;
			}
			CssDocument cssDocument = (CssDocument)element.getDocument();
			bool inherited = finder.isInherited();
			// When virtual tags are read, inherited lookups start from the nearest ancestor that
			// is neither CONTENT nor IMPLIED.
			if (cssDocument.readStylesOfVirtualTags())
			{
				while (element != null && inherited)
				{
					object attribute = element.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute);
					if (attribute != HTML.Tag.CONTENT && attribute != HTML.Tag.IMPLIED)
					{
						break;
					}
					element = element.getParentElement();
				}
			}
			bool first = true;
			// The first flag guarantees one pass over the starting element even for properties
			// that are not inherited.
			for (Element current = element; (current != null && inherited) || first; current = current.getParentElement())
			{
				first = false;
				object value = finder.findStyleAttribute(current);
				if (value != null)
				{
					// INHERIT jumps straight to the parent; for a non-inherited property the loop
					// condition then ends the pass.
					if (value == AttributeValue.INHERIT)
					{
						continue;
					}
					// Inline style flagged as important wins over everything else.
					if (value is AttributeValue && ((AttributeValue)value).isImportant())
					{
						return value;
					}
				}
				// Rule lookups with the flag true run here, before a non-important inline style;
				// those with false run further down, after it.
				if (this.styles != null)
				{
					value = finder.findCssAttribute(this.styles, current, true);
					if (value != null)
					{
						if (value == AttributeValue.INHERIT)
						{
							continue;
						}
						return value;
					}
				}
				if (userAgentStyles != null)
				{
					value = finder.findCssAttribute(userAgentStyles, current, true);
					if (value != null)
					{
						if (value == AttributeValue.INHERIT)
						{
							continue;
						}
						return value;
					}
				}
				// The default sheet is consulted only with the flag true in this pass; its INHERIT
				// ends the whole lookup with null rather than moving to the parent.
				value = finder.findCssAttribute(defaultStyles, current, true);
				if (value != null)
				{
					if (value == AttributeValue.INHERIT)
					{
						return null;
					}
					return value;
				}
				value = finder.findStyleAttribute(current);
				if (value != null)
				{
					if (value == AttributeValue.INHERIT)
					{
						continue;
					}
					return value;
				}
				if (this.styles != null)
				{
					value = finder.findCssAttribute(this.styles, current, false);
					if (value != null)
					{
						if (value == AttributeValue.INHERIT)
						{
							continue;
						}
						return value;
					}
				}
				// An HTML presentational attribute ranks below the local sheet but above the
				// user-agent sheet's false-flag rules.
				value = finder.findHtmlAttribute(current);
				if (value != null)
				{
					return value;
				}
				if (userAgentStyles != null)
				{
					value = finder.findCssAttribute(userAgentStyles, current, false);
					if (value != null)
					{
						if (value == AttributeValue.INHERIT)
						{
							continue;
						}
						return value;
					}
				}
				if (!inherited)
				{
					break;
				}
			}
			// Only when no element on the chain produced a value does a second pass consult the
			// default sheet's false-flag rules and then each tag's default set.
			first = true;
			TemporaryStyle.Attribute tempAttribute = (finder.getCSSAttribute() == null) ? null : TemporaryStyle.getAttribute(finder.getCSSAttribute());
			for (Element current = element; (current != null && inherited) || first; current = current.getParentElement())
			{
				first = false;
				object defaultValue = finder.findCssAttribute(defaultStyles, current, false);
				if (defaultValue == null && tempAttribute != null)
				{
					MutableAttributeSet defaultSet = defaultStyles.getDefaultSet(current.getAttributes().getAttribute(javax.swing.text.StyleConstants.NameAttribute));
					if (defaultSet != null)
					{
						defaultValue = defaultSet.getAttribute(tempAttribute);
					}
				}
				if (defaultValue != null)
				{
					if (defaultValue == AttributeValue.INHERIT)
					{
						// INHERIT from the defaults yields null, leaving the caller to use its own
						// fallback.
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

		/// <summary>
		/// Single-element version of the cascade used while filling the tree; the match lists are
		/// computed once by the caller and reused for every property, and a null list skips its
		/// sheet.
		/// </summary>
		private object getAttributeValueNonInherit(Element element, cytanor.html.finder.AttributeFinder finder, java.util.List localMatches, java.util.List userAgentMatches, java.util.List defaultMatches)
		{
			object styleValue = finder.findStyleAttribute(element);
			// Every branch turns INHERIT into null, so callers receive either a real value or
			// null.
			if (styleValue != null && styleValue is AttributeValue && ((AttributeValue)styleValue).isImportant())
			{
				return styleValue != AttributeValue.INHERIT ? styleValue : null;
			}
			object value = null;
			if (this.styles != null && localMatches != null)
			{
				value = finder.findCssAttribute(this.styles, element, true, localMatches);
				if (value != null)
				{
					return value != AttributeValue.INHERIT ? value : null;
				}
			}
			if (userAgentStyles != null && userAgentMatches != null)
			{
				value = finder.findCssAttribute(userAgentStyles, element, true, userAgentMatches);
				if (value != null)
				{
					return value != AttributeValue.INHERIT ? value : null;
				}
			}
			// A non-important inline style is checked after the flag-true rules and before the
			// flag-false ones.
			if (styleValue != null)
			{
				return styleValue != AttributeValue.INHERIT ? styleValue : null;
			}
			if (this.styles != null && localMatches != null)
			{
				value = finder.findCssAttribute(this.styles, element, false, localMatches);
				if (value != null)
				{
					return value != AttributeValue.INHERIT ? value : null;
				}
			}
			value = finder.findHtmlAttribute(element);
			if (value != null)
			{
				return value != AttributeValue.INHERIT ? value : null;
			}
			if (userAgentStyles != null && userAgentMatches != null)
			{
				value = finder.findCssAttribute(userAgentStyles, element, false, userAgentMatches);
				if (value != null)
				{
					return value != AttributeValue.INHERIT ? value : null;
				}
			}
			// The default sheet comes last, and only its flag-false rules are queried here.
			value = finder.findCssAttribute(defaultStyles, element, false, defaultMatches);
			if (value != null)
			{
				return value != AttributeValue.INHERIT ? value : null;
			}
			return null;
		}

		private bool isDefaultInline(object name)
		{
			return name == HTML.Tag.SPAN || name == HTML.Tag.FONT || name == HTML.Tag.A;
		}

		/// <summary>
		/// Nothing happens unless all arguments are non-null and the set is mutable; no error is
		/// raised otherwise.
		/// </summary>
		public static void setAttribute(AttributeSet attrs, object name, object value)
		{
			if (value != null && attrs != null && name != null && attrs is MutableAttributeSet)
			{
				((MutableAttributeSet)attrs).addAttribute(name, value);
			}
		}

		public virtual void handleNewCSSEntry(Selector selector)
		{
		}

		static StyleResolver()
		{
			// Sized one less than the number of values because FONT_SIZE is left out by the loop
			// below, which relies on it appearing exactly once.
			StyleResolver.TEMP_ATTRIBUTE_VALUES = new TemporaryStyle.Attribute[TemporaryStyle.Attribute.values().Length - 1];
			StyleResolver.TEMP_ATTRIBUTE_VALUES_CONTENT = new TemporaryStyle.Attribute[]
			{
				TemporaryStyle.Attribute.FONT_FAMILY,
				TemporaryStyle.Attribute.COLOR,
				TemporaryStyle.Attribute.WHITE_SPACE,
				TemporaryStyle.Attribute.VERTICAL_ALIGN,
				TemporaryStyle.Attribute.FONT_STYLE,
				TemporaryStyle.Attribute.FONT_WEIGHT,
				TemporaryStyle.Attribute.FONT_VARIANT,
				TemporaryStyle.Attribute.LETTER_SPACING,
				TemporaryStyle.Attribute.TEXT_DECORATION
			};
			StyleResolver.defaultStyles = new Styles("DEFAULT");
			int index = 0;
			TemporaryStyle.Attribute[] array = TemporaryStyle.Attribute.values();
			for (int i = 0; i < array.Length; i++)
			{
				TemporaryStyle.Attribute attribute = array[i];
				if (attribute != TemporaryStyle.Attribute.FONT_SIZE)
				{
					StyleResolver.TEMP_ATTRIBUTE_VALUES[index] = attribute;
					index++;
				}
			}
			try
			{
				// The resource is looked up relative to the SolrivikHtmlDocument class; a missing
				// file becomes an exception that the catch below turns into a failed class
				// initialization.
				java.net.URL resource = ikvm.@internal.ClassLiteral<SolrivikHtmlDocument>.Value.getResource("default.css");
				if (resource == null)
				{
					string str = "Cannot load default CSS for JWebEngine. The resource URL is null. Please check the classpath of the application for whether cytanor.html.default.css is included.";
					throw new java.lang.IllegalStateException(str);
				}
				new CssParser(resource, StyleResolver.defaultStyles, false, null).parse();
				if (cytanor.html.utils.Logger.doesLog(4))
				{
					cytanor.html.utils.Logger.debug("Defaul CSS loaded");
				}
				StyleResolver.defaultStyles.compile();
			}
			catch (Exception ex)
			{
				// Any failure here, including a parse error, makes the class unusable through
				// ExceptionInInitializerError.
				string text = "The default style sheet cannot be loaded.";
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error(text);
				}
				cytanor.html.utils.Logger.error(ex);
				throw new java.lang.ExceptionInInitializerError(text);
			}
			try
			{
				java.net.URL resource2 = ikvm.@internal.ClassLiteral<SolrivikHtmlDocument>.Value.getResource("userAgent.css");
				// The user-agent sheet is optional: a missing resource leaves the field null.
				if (resource2 != null)
				{
					StyleResolver.userAgentStyles = new Styles("USERAGENT");
					new CssParser(resource2, StyleResolver.userAgentStyles, false, null).parse();
					if (cytanor.html.utils.Logger.doesLog(4))
					{
						cytanor.html.utils.Logger.debug("User Agent CSS loaded");
					}
					// An empty sheet is dropped so lookups skip it instead of querying a sheet
					// with no rules.
					if (StyleResolver.userAgentStyles.getRuleCount() == 0)
					{
						StyleResolver.userAgentStyles = null;
					}
				}
			}
			catch (Exception ex2)
			{
				// A present but unreadable user-agent sheet still fails class initialization,
				// unlike a missing one.
				string text2 = "The user agent sytle sheet cannot be loaded.";
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error(text2);
				}
				cytanor.html.utils.Logger.error(ex2);
				throw new java.lang.ExceptionInInitializerError(text2);
			}
		}
	}
}
