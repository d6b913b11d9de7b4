/*
 * Parses a CSS selector into compound parts joined by combinators, totals their specificity, and
 * tests document elements against it. Matching starts at the rightmost part on the element itself
 * and walks left through parents or previous siblings, as each combinator requires, backtracking
 * over ancestors for descendant steps. Each Part reads its tag or "*", then classes, ids,
 * pseudo-classes and attribute tests, and checks them against an element's attribute set. Sorting
 * uses specificity, then read order, and an optional source class further requires a matching
 * element or ancestor to carry that class.
 */
using System;
using cytanor.html.parser.converter;
using java.util;
using javax.swing.text;
using Object = java.lang.Object;

namespace cytanor.html.css
{
	/// <summary>
	/// One CSS selector of a rule ("div.note > p", "#id", "*") with the rule's attributes and the
	/// order it was read in. Selectors sort the way the cascade takes them: the most specific
	/// first and, among equally specific ones, the later rule first, so the first match wins.
	/// </summary>
	public class Selector : Object, java.lang.Comparable
	{
		/// <summary>The cascade order; the same as the natural order.</summary>
		public static readonly Comparator SELECTOR_COMPARE = new CascadeComparator();

		/// <summary>
		/// Trimmed selector text; it is returned by toExternal and toString and compared by equals
		/// and hashCode.
		/// </summary>
		private readonly string text;

		private readonly AttributeSet rule;

		/// <summary>
		/// Position of the rule in reading order; among equally specific selectors, a higher index
		/// sorts first.
		/// </summary>
		private readonly int index;

		// The compound parts, the subject (rightmost) last; combinators[i] joins parts[i-1] and
		// parts[i]: ' ' descendant, '>' child, '+' adjacent sibling.
		private readonly Part[] parts;

		/// <summary>
		/// combinators[0] is always ' ' and is never read, because matchesFrom stops at part 0
		/// before looking at a combinator.
		/// </summary>
		private readonly char[] combinators;

		/// <summary>
		/// Sum of the parts' weights: 1 per tag, 100 per class, attribute test or pseudo-class,
		/// 10000 per id. For example, "div.note &gt; p" is 1 + 100 + 1 = 102.
		/// </summary>
		private readonly int specificity;

		/// <summary>
		/// When set, a match also needs this class on the element or on one of its ancestors.
		/// </summary>
		private string sourceClass;

		/// <summary>
		/// Parses the selector text; IllegalArgumentException when it is not a selector this
		/// engine understands.
		/// </summary>
		public Selector(string selector, AttributeSet rule, int index)
		{
			text = selector.Trim();
			this.rule = rule;
			this.index = index;
			ArrayList partList = new ArrayList();
			ArrayList combList = new ArrayList();
			int pos = 0;
			char comb = ' ';
			// Splits the text into parts and combinators. For "div > p" this yields parts [div, p]
			// and combinators [' ', '>']. comb keeps the pending combinator, so a part that
			// follows only whitespace is joined as a descendant.
			while (pos < text.Length)
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
				{
					pos++;
				}
				if (pos >= text.Length)
				{
					break;
				}
				char c = text[pos];
				if (c == '>' || c == '+')
				{
					// A leading combinator, or two in a row such as "a > + b", is rejected.
					if (partList.size() == 0 || comb != ' ')
					{
						throw new java.lang.IllegalArgumentException("Invalid selector: " + selector);
					}
					comb = c;
					pos++;
					continue;
				}
				int end = pos;
				int brackets = 0;
				// Inside [...] the bracket count keeps spaces, '>' and '+' in the part, so
				// "a[title=x y]" stays one part.
				while (end < text.Length && (brackets > 0 || (!char.IsWhiteSpace(text[end]) && text[end] != '>' && text[end] != '+')))
				{
					if (text[end] == '[')
					{
						brackets++;
					}
					else if (text[end] == ']')
					{
						brackets--;
					}
					end++;
				}
				partList.add(new Part(text.Substring(pos, end - pos), selector));
				combList.add(java.lang.Character.valueOf(comb));
				comb = ' ';
				pos = end;
			}
			// Catches empty text and a trailing combinator such as "a >".
			if (partList.size() == 0 || comb != ' ')
			{
				throw new java.lang.IllegalArgumentException("Invalid selector: " + selector);
			}
			parts = new Part[partList.size()];
			combinators = new char[parts.Length];
			int spec = 0;
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = (Part)partList.get(i);
				combinators[i] = ((java.lang.Character)combList.get(i)).charValue();
				spec += parts[i].specificity;
			}
			specificity = spec;
		}

		public virtual AttributeSet getRule()
		{
			return rule;
		}

		/// <summary>The selector as written in the style sheet.</summary>
		public virtual string toExternal()
		{
			return text;
		}

		public override string toString()
		{
			return text;
		}

		/// <summary>Scopes the selector to elements inside an element of this class.</summary>
		public virtual void setSourceClass(object nameSpace)
		{
			sourceClass = nameSpace == null ? null : nameSpace.ToString();
		}

		/// <summary>Whether the selector names a class generated for the editor ("jwe-style…").</summary>
		public virtual bool hasJWEclass()
		{
			return text.Contains(ClassIDGenerator.WEBENGINE_PREFIX);
		}

		/// <summary>The tag of a plain type selector ("p"); null for any other selector.</summary>
		public virtual HTML.Tag getMatchedTag()
		{
			// A selector with a source class is never reported as a plain tag, even if its only
			// part is a bare tag.
			if (parts.Length == 1 && sourceClass == null && parts[0].isTypeOnly())
			{
				return parts[0].tag;
			}
			return null;
		}

		/// <summary>Whether the selector is the universal selector "*" alone.</summary>
		public virtual bool isUnversalTagOnly()
		{
			return parts.Length == 1 && sourceClass == null && parts[0].isUniversalOnly();
		}

		/// <summary>The tag the matched element must have; null when the subject has none.</summary>
		public virtual HTML.Tag getPrimaryTag()
		{
			// Null when the subject is "*" or starts with a class, id, attribute or pseudo-class.
			return parts[parts.Length - 1].tag;
		}

		/// <summary>Whether the element matches this selector.</summary>
		public virtual bool matches(Element element)
		{
			if (!matchesFrom(element, parts.Length - 1))
			{
				return false;
			}
			if (sourceClass != null)
			{
				// The loop starts at the element itself, so an element that carries the source
				// class satisfies its own scope.
				for (Element e = element; e != null; e = e.getParentElement())
				{
					if (Part.hasClass(e, sourceClass))
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Recursive: part i must match element, then part i-1 must match the related element. A
		/// null element, such as a parent above the root or a missing previous sibling, fails the
		/// match.
		/// </summary>
		private bool matchesFrom(Element element, int i)
		{
			if (element == null || !parts[i].matches(element))
			{
				return false;
			}
			if (i == 0)
			{
				return true;
			}
			switch (combinators[i])
			{
				case '>':
					return matchesFrom(element.getParentElement(), i - 1);
				case '+':
					return matchesFrom(previousSibling(element), i - 1);
				default:
					// A descendant step tries every ancestor, not just the nearest match. In "div
					// p", an inner div that fails the left side lets an outer div be tried.
					for (Element e = element.getParentElement(); e != null; e = e.getParentElement())
					{
						if (matchesFrom(e, i - 1))
						{
							return true;
						}
					}
					return false;
			}
		}

		private static Element previousSibling(Element element)
		{
			Element parent = element.getParentElement();
			if (parent == null)
			{
				return null;
			}
			// Starts at 1 because the first child has no previous sibling. An element that is not
			// found also yields null.
			for (int i = 1; i < parent.getElementCount(); i++)
			{
				if (parent.getElement(i) == element)
				{
					return parent.getElement(i - 1);
				}
			}
			return null;
		}

		public virtual int compareTo(object o)
		{
			Selector other = (Selector)o;
			if (specificity != other.specificity)
			{
				// Higher specificity sorts first. For example, 102 against 1 returns -1.
				return specificity > other.specificity ? -1 : 1;
			}
			// Equal specificity: the later rule (higher index) sorts first, so it overrides
			// earlier ones in a first-match scan.
			return index == other.index ? 0 : (index > other.index ? -1 : 1);
		}

		int IComparable.CompareTo(object o)
		{
			return compareTo(o);
		}

		public override bool equals(object o)
		{
			return o is Selector s && s.index == index && s.specificity == specificity && s.text == text;
		}

		public override int hashCode()
		{
			return text.GetHashCode() ^ index;
		}

		private sealed class CascadeComparator : Object, Comparator
		{
			public int compare(object a, object b)
			{
				return ((Selector)a).compareTo(b);
			}
		}

		/// <summary>One compound selector: a tag or "*" plus ids, classes, attribute tests and pseudo-classes.</summary>
		private sealed class Part : Object
		{
			internal HTML.Tag tag;

			private bool universal;

			private readonly ArrayList ids = new ArrayList();

			private readonly ArrayList classes = new ArrayList();

			// [name] or [name=value]: pairs of name and value (null when only presence counts).
			private readonly ArrayList attributes = new ArrayList();

			private readonly ArrayList pseudos = new ArrayList();

			internal int specificity;

			internal Part(string s, string selector)
			{
				int pos = 0;
				int start = 0;
				// Reads the leading tag name; '*' is allowed among these characters but only
				// exactly "*" marks the part universal.
				while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '-' || s[pos] == '_' || s[pos] == '*'))
				{
					pos++;
				}
				// start is always 0, so this is the first pos characters.
				string name = s.Substring(start, pos);
				if (name == "*")
				{
					universal = true;
				}
				else if (name.Length > 0)
				{
					tag = HTML.getTag(name);
					if (tag == null)
					{
						throw new java.lang.IllegalArgumentException("Unknown tag in selector: " + selector);
					}
					specificity += 1;
				}
				while (pos < s.Length)
				{
					// kind is the character that introduces each suffix. For "p.note#x", the name
					// is "p", then '.' gives "note" and '#' gives "x". A character that is not
					// '.', '#', ':' or '[' throws.
					char kind = s[pos++];
					if (kind == '[')
					{
						int close = s.IndexOf(']', pos);
						if (close < 0)
						{
							throw new java.lang.IllegalArgumentException("Invalid selector: " + selector);
						}
						string body = s.Substring(pos, close - pos);
						int eq = body.IndexOf('=');
						string attrName = (eq < 0 ? body : body.Substring(0, eq)).Trim().ToLowerInvariant();
						// [type="text"] gives name "type" and value "text". Names are lower-cased
						// and surrounding quotes are stripped from values.
						string value = eq < 0 ? null : body.Substring(eq + 1).Trim().Trim('"', '\'');
						attributes.add(new string[] { attrName, value });
						specificity += 100;
						pos = close + 1;
						continue;
					}
					int end = pos;
					while (end < s.Length && s[end] != '.' && s[end] != '#' && s[end] != ':' && s[end] != '[')
					{
						end++;
					}
					string token = s.Substring(pos, end - pos);
					if (token.Length == 0)
					{
						throw new java.lang.IllegalArgumentException("Invalid selector: " + selector);
					}
					switch (kind)
					{
						case '.':
							classes.add(token);
							specificity += 100;
							break;
						case '#':
							ids.add(token);
							specificity += 10000;
							break;
						case ':':
							pseudos.add(token.ToLowerInvariant());
							specificity += 100;
							break;
						default:
							throw new java.lang.IllegalArgumentException("Invalid selector: " + selector);
					}
					pos = end;
				}
			}

			internal bool isTypeOnly()
			{
				return tag != null && ids.isEmpty() && classes.isEmpty() && attributes.isEmpty() && pseudos.isEmpty();
			}

			internal bool isUniversalOnly()
			{
				return tag == null && ids.isEmpty() && classes.isEmpty() && attributes.isEmpty() && pseudos.isEmpty();
			}

			internal bool matches(Element element)
			{
				AttributeSet attrs = element.getAttributes();
				// The tag is compared by reference with the element's NameAttribute value.
				if (tag != null && attrs.getAttribute(StyleConstants.NameAttribute) != tag)
				{
					return false;
				}
				for (int i = 0; i < ids.size(); i++)
				{
					object id = attrs.getAttribute(HTML.Attribute.ID);
					if (id == null || !string.Equals(id.ToString(), (string)ids.get(i)))
					{
						return false;
					}
				}
				for (int i = 0; i < classes.size(); i++)
				{
					if (!hasClass(element, (string)classes.get(i)))
					{
						return false;
					}
				}
				for (int i = 0; i < attributes.size(); i++)
				{
					string[] test = (string[])attributes.get(i);
					// An attribute name that HTML.getAttributeKey does not know has no key, so
					// that test never matches.
					HTML.Attribute key = HTML.getAttributeKey(test[0]);
					object value = key == null ? null : attrs.getAttribute(key);
					if (value == null || (test[1] != null && !string.Equals(value.ToString(), test[1])))
					{
						return false;
					}
				}
				for (int i = 0; i < pseudos.size(); i++)
				{
					string pseudo = (string)pseudos.get(i);
					if (pseudo == "link")
					{
						if (attrs.getAttribute(HTML.Attribute.HREF) == null)
						{
							return false;
						}
					}
					else if (pseudo == "first-child")
					{
						Element parent = element.getParentElement();
						// Only the parent's element at index 0 counts as the first child.
						if (parent == null || parent.getElement(0) != element)
						{
							return false;
						}
					}
					else
					{
						// Dynamic states (hover, focus, visited...) never hold in a laid-out document.
						return false;
					}
				}
				return true;
			}

			internal static bool hasClass(Element element, string name)
			{
				object value = element.getAttributes().getAttribute(HTML.Attribute.CLASS);
				// A ClassValue supplies its parsed name list. Any other non-null value is split on
				// whitespace, so "a  b" holds classes "a" and "b".
				if (value is ClassValue classValue)
				{
					ArrayList names = classValue.getClassNames();
					return names != null && names.contains(name);
				}
				if (value != null)
				{
					foreach (string part in value.ToString().Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
					{
						if (part == name)
						{
							return true;
						}
					}
				}
				return false;
			}
		}
	}
}
