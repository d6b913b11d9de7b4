namespace cytanor.html.css
{
	using MediaSelector = cytanor.html.parser.CssParser.MediaSelector;
	using AttributeValue = cytanor.html.parser.converter.AttributeValue;
	using Logger = cytanor.html.utils.Logger;
	using AttributeSet = javax.swing.text.AttributeSet;
	using Element = javax.swing.text.Element;
	using MutableAttributeSet = javax.swing.text.MutableAttributeSet;
	using SimpleAttributeSet = javax.swing.text.SimpleAttributeSet;
	using Object = java.lang.Object;
	using Cloneable = java.lang.Cloneable;
	using IllegalArgumentException = java.lang.IllegalArgumentException;
	using StringBuilder = java.lang.StringBuilder;
	using Integer = java.lang.Integer;
	using NumberFormatException = java.lang.NumberFormatException;
	using ArrayList = java.util.ArrayList;
	using Collections = java.util.Collections;
	using Enumeration = java.util.Enumeration;
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using LinkedHashMap = java.util.LinkedHashMap;
	using List = java.util.List;
	using Map = java.util.Map;
	using Set = java.util.Set;
	using TreeSet = java.util.TreeSet;
	using Matcher = java.util.regex.Matcher;
	using Pattern = java.util.regex.Pattern;


	/// <summary>
	/// Describes all CSS style rules for a HTML files. It contains all style sources with all style sheet entries and further
	/// application data<br>
	/// Same styles are only kept once. This means styles defined by multiple style tags or inherired style sheets are
	/// modified by multiple tags, but they are stored in only on entry.
	/// </summary>
	public class Styles : Object, Cloneable.__Interface
	{
		/// <summary>
		/// This is required for serialization support. </summary>
		[System.Serializable]
		internal class StyleSourceMap : LinkedHashMap
		{
			private const long serialVersionUID = 1L;

			/// <summary>
			/// the Styles instance this map belongs to </summary>
			private Styles styles;

			/// <summary>
			/// Creates a new map of style sources.
			/// </summary>
			/// <param name="styles"> the Styles instance this map belongs to </param>
			internal StyleSourceMap(Styles styles) : base()
			{
				this.styles = styles;
			}

			/*
			 * Creates a new style source with the specified identifier and puts it into this map.
			 *
			 * @param identifier the identifier which shall map to the new style source
			 * @param isInline <code>true</code> if this source is an inline one else <code>false</code>
			 * @param external <code>true</code> if this source is an external one else <code>false</code>
			 */
			public virtual void create(object identifier, bool isInline, bool external)
			{
				put(identifier, new StyleSource(styles, identifier, isInline, external));
			}

			/*
			 * Searches in the map for a style source which matches the specified <code>identifier</code> object and
			 * adds the specified <code>entry</code> to the found source.
			 *
			 * @param entry the entry to add
			 */
			public virtual object add(Styles.StyleSheetEntry entry, object identifier)
			{
				// A missing source drops the entry and returns null. Because of that, addRule then
				// skips namespacing.
				StyleSource source = (StyleSource)get(identifier);
				if (source != null)
				{
					source.add(entry);
					return source.getNameSpace();
				}
				else
				{
					if (Logger.doesLog(1))
					{
						Logger.error(new StringBuilder().append("No source CSS found for '").append(entry.selector).append("', style will be ignored").toString());
					}

					return null;
				}
			}

			/*
			 * Determines the number of style entries which are held by all sources of this map.
			 *
			 * @return the sum of all sources
			 *
			 */
			public override int size()
			{
				int count = 0;
				Iterator iter = values().iterator();
				while (iter.hasNext())
				{
					StyleSource source = (StyleSource)iter.next();
					count += source.size();
				}
				return count;
			}
		}

		/*
		 * This is required for serialization support.
		 */
		[System.Serializable]
		internal class StyleSource : ArrayList
		{
			private const long serialVersionUID = 1L;

			/*
			 * Determines whether this is an inline source
			 */
			private bool inlineSource;

			/*
			 * Determines the identifier
			 */
			private object identifier;

			/*
			 * Determines the namespace
			 */
			private object nameSpace;

			/// <summary>
			/// Creates a new instance of style source
			/// </summary>
			/// <param name="s"> the Styles instance this source belongs to </param>
			/// <param name="identifier"> the identifier of this source </param>
			/// <param name="isInline"> <code>true</code> if the source style style sheet inside an html file (e.g. style tag) </param>
			/// <param name="external"> whether this source shall be externalized </param>
			public StyleSource(Styles s, object identifier, bool isInline, bool external) : base()
			{
				this.identifier = identifier;
				inlineSource = isInline;
				// A namespace exists only for external sources. A string identifier that matches
				// the CSS class name pattern is used as is, a MediaSelector is kept as the
				// namespace, and anything else gets a generated class id.
				if (external)
				{
					if (identifier is string)
					{
						Pattern pattern = CLASS_NAME_PATTERN;
						string value = (string)identifier;
						if (pattern.matcher(value).matches())
						{
							nameSpace = identifier;
							return;
						}
					}
					if (identifier is MediaSelector)
					{
						nameSpace = identifier;
					}
					else
					{
						nameSpace = s.idGenerator.getClassID(false);
					}
				}
				return;
			}

			/// <summary>
			/// Determines whether this source represents a file or an inline style.
			/// </summary>
			/// <returns> <code>true</code> if this is an inline source else <code>false</code> </returns>
			public virtual bool isInline()
			{
				return inlineSource;
			}

			/*
			 * Returns the namespace
			 */
			public virtual object getNameSpace()
			{
				return nameSpace;
			}

			/// <returns> the hashcode value of the identifier of this source </returns>
			public override int hashCode()
			{
				// Equality and hash code depend only on the identifier, not on the list contents.
				// A source is therefore equal to its own identifier object.
				return Object.instancehelper_hashCode(identifier);
			}

			/// <returns> true, if the object is equals to the source identifier. </returns>
			public override bool equals(object obj)
			{
				return Object.instancehelper_equals(identifier, obj);
			}
		}

		/// <summary>
		/// Internal use to represent a style entry
		/// </summary>
		public class StyleSheetEntry : Object
		{

			/// <summary>
			/// the attribute </summary>
			internal AttributeSet atts;

			/// <summary>
			/// the selector of the entry, e.g. "p.text", or "div.search div.error, div.button". This is only used if no
			/// {@link #selectors} list exists.
			/// </summary>
			internal string selector;

			/// <summary>
			/// the selector list, e.g. list of selectors each representing a rule. This list is null for internal
			/// styles
			/// </summary>
			private List selectors;

			/*
			 * Returns the <code>selectors</code> value.
			 *
			 * @return Value of selectors.
			 */
			public virtual string getSelector()
			{
				// For namespaced rules, the joined selector list takes precedence over the raw
				// selector string.
				if (selectors == null)
				{
					return selector;
				}
				StringBuilder str = new StringBuilder();
				Iterator iter = selectors.iterator();
				while (iter.hasNext())
				{
					Selector sel = (Selector)iter.next();
					if (str.length() > 0)
					{
						str.append(", ");
					}
					str.append(sel.toExternal());
				}
				return str.toString();
			}

			/*
			 * Returns the value of the attribute <code>atts</code>.
			 *
			 * @return the AttributeSet
			 */
			public virtual AttributeSet getAttributess()
			{
				return atts;
			}


			/*
			 * Adds a selector to a rule. This is only used if multiple selectors exists per rule and if the we need
			 * to store with which selector the rule is linked.
			 */
			public virtual void addSelector(Selector selector)
			{
				if (selectors == null)
				{
					selectors = new ArrayList(1);
				}
				selectors.add(selector);
			}

			public StyleSheetEntry(AttributeSet atts, string selector) : base()
			{
				this.atts = atts;
				this.selector = selector;
			}
		}

		/// <summary>
		/// Name of initial styles.
		/// </summary>
		private const string INITIAL = "initial_styles";

		/// <summary>
		/// Name of default inline font tag styles
		/// </summary>
		private const string DEFAULT_INLINE = "default_inline";

		/// <summary>
		/// the pattern for class names
		/// </summary>
		private static Pattern CLASS_NAME_PATTERN;

		/// <summary>
		/// with <code>HashMap</code>s works dynamically without caring indexes. Because of this, the order of style
		/// sheet entries in the list doesn't matter.
		/// <br>
		/// For all HTML Styles multiple namespace entries exists. Following cases exists:
		/// <ul>
		/// <li>"INTERNAL" in case the source are internal styles.</li>
		/// <li>An ID in case the source is external.<li>
		/// <li>The file name in case the source an inlined CSS-File.</li>
		/// </ul>
		/// </summary>
		/// <seealso cref= cytanor.html.css.Styles.StyleSource </seealso>
		/// <seealso cref= cytanor.html.css.Styles.StyleSheetEntry
		/// @since 3.7.0 </seealso>
		private StyleSourceMap sources;

		/// <summary>
		/// assigns the set of important attributes which applied to an HTML element collected with all selectors
		/// </summary>
		private HashMap importantSelectors;

		/// <summary>
		/// assigns the set of normal attributes which applied to an HTML element collected with all selectors
		/// </summary>
		private HashMap normalSelectors;

		/// <summary>
		/// assigns the set of normal attributes which applied to an HTML element collected with all selectors. Only selectors
		/// with a primary tag are stored her
		/// </summary>
		private HashMap tagSelectors;

		/// <summary>
		/// collects all selectors with no tag but jwe-class
		/// </summary>
		private ArrayList allSelectors;

		/// <summary>
		/// these are all selectors with id, multi tag, descendant like div.header div or strange css...
		/// </summary>
		private HashMap otherSelectors;

		/// <summary>
		/// whether the styles sheet are compiled </summary>
		private bool compiled;

		/// <summary>
		/// the compiled map with default attributes </summary>
		private HashMap defaultAttributes;

		/// <summary>
		/// the default values for all attributes set in the universal selector. Is null in case of no universal rules
		/// </summary>
		private MutableAttributeSet baseSet;

		/// <summary>
		/// counts the rules
		/// </summary>
		private int index;

		/// <summary>
		/// the id generator
		/// </summary>
		private ClassIDGenerator idGenerator;

		/// <summary>
		/// An object that is returned by <seealso cref="#register(Object, boolean, boolean)"/> if a style source
		/// is already added and should not be added twice.
		/// 
		/// @since 18.3.831
		/// </summary>
		internal static object dontParse;

		/// <summary>
		/// Field with number of initial styles the parent file includes.
		/// </summary>
		private int initialCount;

		/// <summary>
		/// Field to determine if initial styles have to be added via <seealso cref="#addRule(String, AttributeSet, Object, boolean)"/>
		/// @since 18.3.831
		/// </summary>
		private bool dropInitials;

		/// <summary>
		/// Field to determine which index of the initial styles should be added via <seealso cref="#addRule(String, AttributeSet, Object, boolean)"/>
		/// @since 18.3.831
		/// </summary>
		private int dropOffset;

		/// <summary>
		/// the name of the file these styles belong to
		/// </summary>
		private string filename;

		/// <summary>
		/// the listener that is informed about new CSS rules
		/// </summary>
		private CSSChangeListener resolver;

		public static object DONT_PARSE
		{
			get { return dontParse; }
		}

		/*
		 * Internal access method to get the number of defined rules of all sources. 
		 *
		 * @since 18.2.807
		 */
		public virtual int getRuleCount()
		{
			return sources.size();
		}

		/// <summary>
		/// Returns the number of default style rules coming from base file.
		/// </summary>
		/// <returns> Number of default rules coming from base file. </returns>
		public virtual int getInitialCount()
		{
			return initialCount;
		}

		/// <summary>
		/// Getter for the default set of a tag.
		/// </summary>
		/// <param name="tag">
		///            the tag to get
		/// </param>
		/// <returns> the set </returns>
		public virtual MutableAttributeSet getDefaultSet(object tag)
		{
			if (compiled)
			{
				MutableAttributeSet @set = (MutableAttributeSet)defaultAttributes.get(tag);
				if (@set == null)
				{
					return baseSet;
				}
				else
				{
					return @set;
				}
			}
			return null;
		}

		/// <summary>
		/// Get the attribute for the given attribute set and attribute description
		/// 
		/// @since 3.9.1 
		/// </summary>
		/// <param name="elemAttrs"> </param>
		/// <param name="searchAttr"> </param>
		/// <param name="important"> </param>
		/// <returns> the attribute </returns>
		public virtual AttributeValue getCssAttribute(Element elemAttrs, CSS.Attribute searchAttr, bool important)
		{
			// Only the first selector in the list that matches the element is used. The list is
			// sorted at insertion, so its order decides which rule wins.
			int v = important ? 1 : 0;
			ArrayList matchList;
			if (v != 0)
			{
				matchList = (ArrayList)importantSelectors.get(searchAttr);
			}
			else
			{
				matchList = (ArrayList)normalSelectors.get(searchAttr);
			}
			if (matchList == null)
			{
				return null;
			}
			// find first definition of searchAttr that matches
			int i = 0;
			while (i < matchList.size())
			{
				Selector s = (Selector)matchList.get(i);
				if (s.matches(elemAttrs))
				{
					// HTML-7450: there can be attributes that have not been set to a value (yet), e.g. location and href.
					return (AttributeValue)s.getRule().getAttribute(searchAttr);
				}
				i++;
			}
			return null;
		}

		/*
		 * Returns the list of style sheet entries of the given source.
		 *
		 * @param sourceIdentifier the specific identifier to get
		 * @return the entries
		 */
		public virtual List getEntries(object sourceIdentifier)
		{
			return (List)sources.get(sourceIdentifier);
		}

		/*
		 * Returns a list of all source identifiers. The first one is always the identifier for all initial styles.
		 * @return list of identifiers
		 */
		public virtual List getSourceIdentifiers()
		{
			ArrayList list = new ArrayList();
			Iterator iter = sources.keySet().iterator();
			while (iter.hasNext())
			{
				object sourceObject = iter.next();
				// Reference comparison against the constant. Because the initial source is moved
				// to the front, it is always first in the returned list, whatever its insertion
				// order in the map.
				if (sourceObject == (object)INITIAL)
				{
					list.add(0, sourceObject);
				}
				else
				{
					list.add(sourceObject);
				}
			}
			return list;
		}


		/*
		 * Determines, whether the style source with the given identifier exists and is not an inline one.
		 *
		 * {@since 18.3.833}
		 */
		public virtual bool isExternal(object identifier)
		{
			StyleSource source = (StyleSource)sources.get(identifier);
			return source != null && !source.isInline();
		}


		/// <summary>
		/// Create a new Styles map.
		/// </summary>
		/// <param name="filename">
		///            the identifier of this source, must not be <tt>null</tt> </param>
		/// <param name="base">
		///            the styles to take the initial rules from, can be <tt>null</tt> </param>
		/// <seealso cref= java.util.HashMap#HashMap() </seealso>
		public Styles(string filename, Styles @base) : base()
		{
			sources = new StyleSourceMap(this);
			importantSelectors = new HashMap();
			normalSelectors = new HashMap();
			tagSelectors = new HashMap();
			allSelectors = new ArrayList();
			otherSelectors = new HashMap();
			compiled = false;
			defaultAttributes = new HashMap();
			baseSet = null;
			idGenerator = new ClassIDGenerator();
			initialCount = 0;
			dropInitials = true;
			dropOffset = 0;
			this.filename = filename;
			sources.create(DEFAULT_INLINE, true, false);
			// The default inline rules of the base become this file's initial rules. index starts
			// after them, so new selectors sort behind those rules.
			if (@base != null && @base.sources.get(DEFAULT_INLINE) != null)
			{
				// Copy all initial rules from base styles.
				Iterator it = ((StyleSource)@base.sources.get(DEFAULT_INLINE)).iterator();
				while (it.hasNext())
				{
					StyleSheetEntry entry = (StyleSheetEntry)it.next();
					addInitialRule(entry.selector, entry.atts, INITIAL);
				}
				index = initialCount;
			}
		}

		/*
		 * Adds a rule to initial styles. Initial styles always are only added once even if this method is called multiple
		 * times. The current parsing position is added to wait for new initial styles and check if things must be added
		 * or not.
		 * 
		 * @param selectors the selectors
		 * @param attrs the attributes,  must not be <code>null</code>
		 * @param fileName the identifier of the source, must not be <code>null</code>
		 * @since 18.3.831
		 */
		public virtual void addInitialRule(string selectors, AttributeSet attrs, string fileName)
		{
			dropInitials = false;
			// There already have been external styles. This single override is not allowed anymore (has not been a LinkRule).
			if (sources.get(DEFAULT_INLINE) != null && ((StyleSource)sources.get(DEFAULT_INLINE)).size() > 0)
			{
				dropInitials = true;
				return;
			}
			if (sources.get(INITIAL) == null)
			{
				sources.put(INITIAL, new StyleSource(this, INITIAL, true, false));
			}
			// An initial rule is added only while the counter has not fallen behind the stored
			// list. This keeps initial rules from being stored twice.
			if (initialCount >= ((StyleSource)sources.get(INITIAL)).size())
			{
				addRule(selectors, attrs, INITIAL, false);
				initialCount++;
			}
			dropInitials = true;
		}
		/// <summary>
		/// Register the given CSS source.
		/// </summary>
		/// <param name="source">
		///            the identifier of this source </param>
		/// <param name="isInline">
		///            <tt>true</tt> if this source is an inline style </param>
		/// <param name="isForeign">
		///            <tt>true</tt> if this source is an external one </param>
		/// <returns> null if the source is null, <seealso cref="#DONT_PARSE"/> if the source already exists, else the namespace of the source </returns>
		public virtual object register(object source, bool isInline, bool isForeign)
		{
			if (source == null)
			{
				return null;
			}
			// A source registered a second time yields DONT_PARSE, so the caller can skip parsing
			// it again.
			if (sources.get(source) == null)
			{
				sources.create(source, isInline, isForeign);
			}
			else
			{
				if (Logger.doesLog(4))
				{
					Logger.debug(new StringBuilder().append("Style source registered twice: ").append(source).toString());
				}
				return dontParse;
			}
			object className = getClassName(source);
			if (Logger.doesLog(4))
			{
				Logger.debug(new StringBuilder().append("Created CSS Namespace '").append(className).append("'  for source: ").append(source).toString());
			}
			return className;
		}

		/// <summary>
		/// Retrieving the class name for the given identifier.
		/// </summary>
		/// <param name="identifier">
		///            the identifier to get the class </param>
		/// <returns> the class name </returns>
		public virtual object getClassName(object identifier)
		{
			StyleSource source = (StyleSource)sources.get(identifier);
			if (source != null)
			{
				return source.getNameSpace();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Drop the given css source from this styles map.
		/// 
		/// This method has no effect in case the source not exists.
		/// </summary>
		/// <param name="source">
		///            the identifier of this source, must not be <tt>null</tt> </param>
		public virtual void unregister(object source)
		{
			StyleSource s = (StyleSource)sources.get(source);
			if (s != null)
			{
				// The rules of an unregistered source are kept: they move into DEFAULT_INLINE, so
				// they still count in getRuleCount.
				StyleSource def = (StyleSource)sources.get(DEFAULT_INLINE);
				if (def == null)
				{
					def = new StyleSource(this, DEFAULT_INLINE, true, false);
					sources.put(DEFAULT_INLINE, def);
				}
				def.addAll(s);
				sources.remove(source);
			}
		}

		public virtual void updateIndex()
		{
			// updateIndex assumes DEFAULT_INLINE exists; the constructors and clear always create
			// it.
			StyleSource def = (StyleSource)sources.get(DEFAULT_INLINE);
			if (def.size() > indexChecked)
			{
				// Only entries added since the last call are scanned. Class ids already used in
				// jwe-style selectors are reserved in the generator, so newly generated ids do not
				// collide with them.
				for (int i = indexChecked; i < def.size(); i++)
				{
					StyleSheetEntry entry = (StyleSheetEntry)def.get(i);
					if (entry.selector != null)
					{
						string selector = entry.selector;
						if (selector.Contains("jwe-style"))
						{
							Matcher matcher = ClassIDGenerator.WEBENGINE_PREFIX_PATTERN.matcher(entry.selector);
							if (matcher.matches())
							{
								try
								{
									idGenerator.register(Integer.parseInt(matcher.group(1)));
								}
								catch (NumberFormatException)
								{
								}
							}
						}
					}
				}
			}
			indexChecked = def.size();
		}
		/// <summary>
		/// add rule set.
		/// </summary>
		/// <param name="selectors">
		///            the string representation of the selectors </param>
		/// <param name="attrs">
		///            the set of attributes which represent this selector </param>
		/// <param name="source">
		///            the css source associated with this rule or selector, e.g. the html doc. </param>
		/// <param name="skipIfKnown">
		///            If set to <tt>true</tt>, the skip if it is already known </param>
		/// <returns> true if the rule is a new one. </returns>
		public virtual bool addRule(string selectors, AttributeSet attrs, object source, bool skipIfKnown)
		{
			// While initial rules repeat in the same order, they are matched one by one against
			// the stored initial styles and not added again. The first rule that does not match
			// ends this dropping for good, because dropInitials is set to false below.
			if (dropInitials && initialCount > 0 && dropOffset < initialCount)
			{
				// The position of the incoming rule within the initial styles. Example: index 5,
				// initialCount 5 and dropOffset 2 give position 2, the third initial rule.
				int selectorIndex = index - initialCount + dropOffset;
				StyleSource @base = (StyleSource)sources.get(INITIAL);
				if (@base != null)
				{
					if (selectorIndex < @base.size())
					{
						StyleSheetEntry selectorEntry = (StyleSheetEntry)@base.get(selectorIndex);
						// An initial rule is dropped when the rule at the same position in the
						// initial source has equal attributes and either the same selector or, for
						// a string source, a selector equal to the lower-cased form of
						// "selectors.source". Only the second case reports the rule as not new.
						if ((selectorEntry.selector.Equals(selectors) || source is string && selectorEntry.selector.ToLower().Equals(new StringBuilder().append(selectors).append(".").append(source).toString())) && selectorEntry.atts.Equals(attrs))
						{
							dropOffset++;
							if (source is string && selectorEntry.selector.ToLower().Equals(new StringBuilder().append(selectors).append(".").append(source).toString()))
							{
								return false;
							}
							return true;
						}
					}
					else
					{
						// The initial styles are exhausted, so no later rule is compared against
						// them.
						dropInitials = false;
					}
				}
			}
			// Any rule that reaches this point stops the dropping of initials, so only a leading
			// run of repeated rules is skipped.
			dropInitials = false;
			StyleSheetEntry sheetEntry = new StyleSheetEntry(attrs, selectors);
			object nameSpace = sources.add(sheetEntry, source != null ? source : DEFAULT_INLINE);
			// Handle media queries with respective id.
			if (nameSpace is MediaSelector)
			{
				MediaSelector mediaSelector = (MediaSelector)nameSpace;
				bool useStyles = mediaSelector.isUseStyles();
				nameSpace = mediaSelector.getSourceID();
				// A media source whose styles are not used still records its selectors on the
				// entry with their source class. The selectors are never indexed, so they never
				// match an element.
				if (!useStyles)
				{
					// Reference comparison: only the DEFAULT_INLINE constant itself is excluded,
					// not an equal string.
					if (nameSpace != null && nameSpace != (object)DEFAULT_INLINE)
					{
						string[] mediaSelectorStrs = selectors.Split(',');
						foreach (string sel in mediaSelectorStrs)
						{
							try
							{
								string cleanSelector = sel.Trim();
								if (cleanSelector.Length == 0)
								{
									continue;
								}
								// Every selector consumes one index, even when it is only recorded
								// and never indexed. Later selectors therefore keep a strictly
								// increasing order.
								Selector selector = new Selector(cleanSelector, attrs, index++);
								selector.setSourceClass(nameSpace);
								sheetEntry.addSelector(selector);
							}
							catch (IllegalArgumentException ie)
							{
								if (Logger.doesLog(4))
								{
									Logger.debug(ie.getMessage());
								}
							}
						}
					}
					return true;
				}
			}

			bool added = true;
			string[] selectorStrs = selectors.Split(',');
			foreach (string sel in selectorStrs)
			{
				try
				{
					string cleanSelector = sel.Trim();
					if (cleanSelector.Length == 0)
					{
						continue;
					}
					// Each comma-separated part becomes its own selector with its own index, so
					// "a, b" takes two indexes. Empty parts such as the one in "a,,b" are skipped
					// without using an index.
					Selector selector = new Selector(cleanSelector, attrs, index++);
					// The selector is scoped to the source namespace only when the rule came from
					// an explicit source and the selector has no jwe-class of its own. Once that
					// happens, the rule is reported as not new.
					if (nameSpace != null && source != null && !selector.hasJWEclass())
					{
						selector.setSourceClass(nameSpace);
						sheetEntry.addSelector(selector);
						added = false;
					}
					addToSplittedLists(selector);
					if (resolver != null)
					{
						resolver.handleNewCSSEntry(selector);
					}
					// The selector is indexed under every CSS attribute of the rule, split by the
					// important flag. Attribute keys that are not CSS attributes are only logged.
					Enumeration iter = attrs.getAttributeNames();
					while (iter.hasMoreElements())
					{
						object attrib = iter.nextElement();
						if (attrib is CSS.Attribute)
						{
							AttributeValue val = (AttributeValue)attrs.getAttribute(attrib);
							addSelector(selector, (CSS.Attribute)attrib, val.isImportant());
						}
						else
						{
							if (Logger.doesLog(2))
							{
								Logger.warning(new StringBuilder().append("Unknown CSS attribute: ").append(attrib).toString());
							}
						}
					}
				}
				catch (IllegalArgumentException ie)
				{
					if (Logger.doesLog(4))
					{
						Logger.debug(ie.getMessage());
					}
				}
			}
			return added;
		}

		/// <summary>
		/// Get the attribute for the given attribute set and attribute description.
		/// </summary>
		/// <param name="elemAttrs"> the attribute set of the the Element to get the attribute from </param>
		/// <param name="searchAttr"> the attribute </param>
		/// <param name="important"> <code>true</code> to search for important attributes </param>
		/// <param name="matchList"> the selectors that are possible matches, sorted per <seealso cref="Selector#SELECTOR_COMPARE"/> </param>
		/// <returns> the AttributeValue, or <code> null</code> if not found in this set </returns>
		public virtual AttributeValue getCssAttribute(Element elemAttrs, CSS.Attribute searchAttr, bool important, List matchList)
		{
			int importantInt = important ? 1 : 0;
			ArrayList searchList;
			if (importantInt != 0)
			{
				searchList = (ArrayList)importantSelectors.get(searchAttr);
			}
			else
			{
				searchList = (ArrayList)normalSelectors.get(searchAttr);
			}
			if (searchList == null)
			{
				return null;
			}
			AttributeValue matched = null;

			// Both lists are sorted, so the shorter one is walked and each of its entries is
			// binary-searched in the longer one. The first hit is taken as the winner, which
			// relies on both lists sharing the same order.
			if (matchList.size() < searchList.size())
			{
				// test the matchList entries in order against the attribute lists, this performs best in case the matchList is short
				for (int i = 0; i < matchList.size(); i++)
				{
					Selector matchS = (Selector)matchList.get(i);
					// Collections.binarySearch uses the natural order of Selector here, while
					// matchList is sorted with SELECTOR_COMPARE. The two orders must agree for
					// this search to be correct.
					int idx = Collections.binarySearch(searchList, matchS);
					if (idx >= 0)
					{
						Selector searchS = (Selector)searchList.get(idx);
						// HTML-7450: there can be attributes that have not been set to a value (yet), e.g. location and href.
						matched = (AttributeValue)searchS.getRule().getAttribute(searchAttr);
						break; // attributes sorted by comparator do one find the first
					}
				}
			}
			// search in the attribute lists for the selectors
			else
			{
				for (int i = 0; i < searchList.size(); i++)
				{
					Selector searchS = (Selector)searchList.get(i);
					int idx = Collections.binarySearch(matchList, searchS);
					if (idx >= 0)
					{
						Selector matchS = (Selector)matchList.get(idx);
						// HTML-7450: there can be attributes that have not been set to a value (yet), e.g. location and href.
						matched = (AttributeValue)matchS.getRule().getAttribute(searchAttr);
						break; // attributes sorted by comparator do one find the first
					}
				}
			}
			return matched;
		}


		/// <summary>
		/// Create a new Styles map.
		/// </summary>
		/// <param name="filename">
		///            the identifier of this source </param>
		/// <seealso cref= java.util.HashMap#HashMap() </seealso>
		public Styles(string filename) : base()
		{
			sources = new StyleSourceMap(this);
			importantSelectors = new HashMap();
			normalSelectors = new HashMap();
			tagSelectors = new HashMap();
			allSelectors = new ArrayList();
			otherSelectors = new HashMap();
			compiled = false;
			defaultAttributes = new HashMap();
			baseSet = null;
			idGenerator = new ClassIDGenerator();
			initialCount = 0;
			dropInitials = true;
			dropOffset = 0;
			this.filename = filename;
			sources.create(DEFAULT_INLINE, true, false);
		}

		/// <summary>
		/// creates a list with all selectors which are marked as possible match
		/// </summary>
		/// <param name="targetElement"> the target element that defines the match </param>
		/// <param name="tag"> the tag of the targetElement, provided to safe its computation
		/// @since 18.2.797 </param>
		/// <returns> a list of selectors </returns>
		public virtual List createMatchList(Element targetElement, HTML.Tag tag)
		{
			ArrayList matchList = new ArrayList();
			// Once the styles are compiled, tag and universal selectors are folded into the
			// default sets, and their lists are cleared. Only the remaining selectors are tested
			// here.
			if (!compiled)
			{
				if (tag != null)
				{
					ArrayList list = (ArrayList)tagSelectors.get(tag);
					if (list != null)
					{
						matchList.addAll(list);
					}
				}
				// Universal selectors are added without testing them against the element.
				if (allSelectors != null)
				{
					matchList.addAll(allSelectors);
				}
			}

			Selector current = null;
			// Selectors with descendant parts, ids and the like are tested against the element,
			// first those whose primary tag equals the tag and then those with no primary tag.
			if (tag != null)
			{
				ArrayList list = (ArrayList)otherSelectors.get(tag);
				if (list != null)
				{
					int size = list.size();
					for (int i = 0; i < size; i++)
					{
						current = (Selector)list.get(i);
						if (current.matches(targetElement))
						{
							matchList.add(current);
						}
					}
				}
			}
			// test the selectors without a primary tag
			ArrayList untaggedList = (ArrayList)otherSelectors.get(HTML.Tag.CSSALL);
			if (untaggedList != null)
			{
				int size = untaggedList.size();
				for (int i = 0; i < size; i++)
				{
					current = (Selector)untaggedList.get(i);
					if (current.matches(targetElement))
					{
						matchList.add(current);
					}
				}
			}
			// Callers binary-search this list, so it must be sorted before it is returned.
			Collections.sort(matchList, Selector.SELECTOR_COMPARE);
			return matchList;
		}

		/// <summary>
		/// Clears the map.
		/// </summary>
		/// <seealso cref= java.util.HashMap#clear() </seealso>
		public virtual void clear()
		{
			// clear also empties the tag, universal and other selector lists and the compiled
			// defaults.
			sources.clear();
			importantSelectors.clear();
			normalSelectors.clear();
			tagSelectors.clear();
			allSelectors.clear();
			otherSelectors.clear();
			defaultAttributes.clear();
			baseSet = null;
			compiled = false;
			index = 0;
			sources.create(DEFAULT_INLINE, true, false);
		}


		/*
		 * Returns the filename
		 * 
		 * @return Value of filename.
		 *
		 * @since 18.2.820
		 */
		public virtual string getName()
		{
			return filename;
		}

		/// <summary>
		/// Compile the internal css
		/// 
		/// </summary>
		public virtual void compile()
		{
			// The universal selectors are merged into baseSet in list order, so a later rule
			// overwrites an attribute set by an earlier one.
			baseSet = new SimpleAttributeSet();
			Iterator iter = allSelectors.iterator();
			while (iter.hasNext())
			{
				Selector selector = (Selector)iter.next();

				convertToTemp(selector.getRule(), baseSet);
				// remove this selector from all match list, should not be needed, but to be save the memory
				removeSelectorFromMatchList(selector, importantSelectors);
				removeSelectorFromMatchList(selector, normalSelectors);
			}
			// set default values
			HTML.Tag[] @values = HTML.Tag.values();
			int j = @values.Length;
			int i = 0;
			while (i < j)
			{
				HTML.Tag tag = @values[i];
				// Every tag starts from a copy of baseSet, and then its own tag selectors are
				// merged on top of that copy.
				MutableAttributeSet tagSet = new SimpleAttributeSet(baseSet);
				defaultAttributes.put(tag, tagSet);
				i++;
			}
			iter = tagSelectors.entrySet().iterator();
			while (iter.hasNext())
			{
				Map.Entry ent = (Map.Entry)iter.next();
				MutableAttributeSet tagSet = (MutableAttributeSet)defaultAttributes.get(ent.getKey());
				Iterator iterTag = ((ArrayList)ent.getValue()).iterator();
				while (iterTag.hasNext())
				{
					Selector selector = (Selector)iterTag.next();

					convertToTemp(selector.getRule(), tagSet);
					// remove this selector from all match list, should not be needed, but to be save the memory
					removeSelectorFromMatchList(selector, importantSelectors);
					removeSelectorFromMatchList(selector, normalSelectors);
				}
			}
			// The tag and universal lists are cleared, so a second compile produces defaults from
			// baseSet only.
			compiled = true;
			allSelectors.clear();
			tagSelectors.clear();
		}

		/// <summary>
		/// Adds the selector to the list that fits its tag.
		/// </summary>
		/// <param name="sel"> the selector to split </param>
		private void addToSplittedLists(Selector sel)
		{
			HTML.Tag matchedTag = sel.getMatchedTag();
			if (matchedTag != null)
			{
				ArrayList list = (ArrayList)tagSelectors.get(matchedTag);
				if (list == null)
				{
					list = new ArrayList();
					tagSelectors.put(matchedTag, list);
				}
				list.add(sel);
			}
			else
			{
				if (sel.isUnversalTagOnly())
				{
					allSelectors.add(sel);
				}
				else
				{
					matchedTag = sel.getPrimaryTag();
					if (matchedTag == null)
					{
						matchedTag = HTML.Tag.CSSALL;
					}
					ArrayList list = (ArrayList)otherSelectors.get(matchedTag);
					if (list == null)
					{
						list = new ArrayList();
						otherSelectors.put(matchedTag, list);
					}
					list.add(sel);
				}
			}
		}


		/// <summary>
		/// Adds the selector to matcher list.
		/// 
		/// </summary>
		/// <param name="selector">
		///            the selector </param>
		/// <param name="attribName">
		///            the attribute name </param>
		/// <param name="important">
		///            the flag for important </param>
		private void addSelector(Selector selector, CSS.Attribute attribName, bool important)
		{
			int importantInt = important ? 1 : 0;
			HashMap matchList = (importantInt == 0) ? normalSelectors : importantSelectors;
			ArrayList list = (ArrayList)matchList.get(attribName);
			if (list == null)
			{
				list = new ArrayList();
				matchList.put(attribName, list);
			}
			// The list is kept sorted by the natural order of Selector, which the binary searches
			// in getCssAttribute and removeSelectorFromMatchList depend on. The insertion point
			// -idx-1 assumes the selector is not already present; a non-negative idx would give a
			// wrong position.
			int idx = Collections.binarySearch(list, selector);
			list.add(-idx - 1, selector);
		}

		/// <summary>
		/// Converts the specified set of attributes to a temporary data structures for css attributes.
		/// 
		/// </summary>
		/// <param name="set">
		///            the set </param>
		/// <param name="target">
		///            the target set which will get the data </param>
		private void convertToTemp(AttributeSet @set, MutableAttributeSet target)
		{
			if (@set == null || target == null)
			{
				return;
			}
			Enumeration atts = @set.getAttributeNames();
			while (atts.hasMoreElements())
			{
				object objAtt = atts.nextElement();
				if (objAtt is CSS.Attribute)
				{
					object val = @set.getAttribute(objAtt);
					TemporaryStyle.Attribute tempAtt = TemporaryStyle.getAttribute((CSS.Attribute)objAtt);
					target.addAttribute(tempAtt, val);
				}
			}
		}

		/// <summary>
		/// Removes selector from match list.
		/// </summary>
		/// <param name="s">
		///            the s </param>
		/// <param name="matchList">
		///            the match list </param>
		private void removeSelectorFromMatchList(Selector s, HashMap matchList)
		{
			ArrayList keysToBeRemoved = new ArrayList();
			Iterator iter = matchList.entrySet().iterator();
			while (iter.hasNext())
			{
				Map.Entry ent = (Map.Entry)iter.next();
				ArrayList selList = (ArrayList)ent.getValue();
				// The search relies on the list being sorted as addSelector keeps it.
				int idx = Collections.binarySearch(selList, s); // we assume we find the exact selector, we must due to .equals
				if (idx >= 0)
				{
					selList.remove(idx);
				}
				// Empty lists are collected here and removed after the loop. Removing them inside
				// the entrySet loop would break the iteration.
				if (selList.size() == 0)
				{
					// cannot remove this in the iterator
					keysToBeRemoved.add(ent.getKey());
				}
			}
			// this removal avoids having totally empty sets for attributes, e.g. an attribute present but no selector
			Iterator iterKeys = keysToBeRemoved.iterator();
			while (iterKeys.hasNext())
			{
				CSS.Attribute key = (CSS.Attribute)iterKeys.next();
				matchList.remove(key);
			}
		}

		/// <summary>
		/// The resolver that is to be informed when a new CSS rule comes in while rendering HTML.
		/// This rule will be informed during a parse task, so checking JW Document Models while rendering is bad 
		/// and must be avoided at any cost!
		/// 
		/// @since 18.2.804 </summary>
		/// <param name="resolver"> the resolver </param>
		public virtual void setResolver(CSSChangeListener resolver)
		{
			this.resolver = resolver;
		}
		/// <summary>
		/// Determines whether the styles are compiled to it's representation used for rendering.
		/// </summary>
		/// <returns> <code>true</code> if this styles are compiled. </returns>
		public virtual bool isCompiled()
		{
			return compiled;
		}

		/// <summary>
		/// Returns a set of all CSS attributes used in the style rules of this Styles instance.
		/// </summary>
		/// <returns> a non null Set </returns>
		public virtual Set getDescribedAttributes()
		{
			// Sorted, so the attribute keys must be mutually comparable.
			TreeSet set = new TreeSet();
			set.addAll(importantSelectors.keySet());
			set.addAll(normalSelectors.keySet());
			return set;
		}

		/// <summary>
		/// Index of the rule which has been checked for class name.
		/// </summary>
		private int indexChecked;

		static Styles()
		{
			// Used by StyleSource to decide whether an external string identifier can be used
			// directly as a namespace.
			CLASS_NAME_PATTERN = Pattern.compile("-?(?:[_a-z]|[\u0080-ÿ]|\\[0-9a-f]{1,6}(\r\n|[ \t\r\n\u000C])?|\\[^\r\n\u000C0-9a-f])(?:[_a-z0-9-]|[\u0080-ÿ]|\\[0-9a-f]{1,6}(\r\n|[ \t\r\n\u000C])?|\\[^\r\n\u000C0-9a-f])*");
			dontParse = new Object();
		}
	}
}
