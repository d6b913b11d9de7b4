/*
 * Parses CSS text from a shared push-back reader or from a URL's stream, and registers each
 * selector's declarations as a rule in a Styles store. parseWithID registers the source, then
 * parseLoop scans characters: it collects selector text in content and hands each block to
 * parseStyle, which fills an attribute set through addAttribute. @-rule blocks such as @media are
 * handed to a nested parser on the same reader, and screen-targeted @import lines start a separate
 * parser for the imported URL. The helper skip methods all read the reader field that getReader
 * sets, so they consume the same stream as the main loop.
 */
using cytanor.html.css;

using cytanor.html.parser;

using cytanor.html.parser.converter;

using cytanor.html.utils;

using java.io;

using java.lang;

using java.net;

using java.util;

using java.util.regex;

using javax.swing.text;

namespace cytanor.html.parser
{
	public class CssParser : Object
	{
		/// <summary>
		/// Holds the lowercased @-rule prelude, whether its styles apply, and the enclosing source
		/// ID; it is passed as the sourceID of the nested parser that reads the block.
		/// </summary>
		public class MediaSelector : Object
		{
			private string selector;

			private bool useStyles;

			private object sourceID;

			public MediaSelector(string selector, bool useStyles, object sourceID)
			{
				this.selector = selector;
				this.useStyles = useStyles;
				this.sourceID = sourceID;
			}

			public virtual object getSourceID()
			{
				return sourceID;
			}

			public virtual bool isUseStyles()
			{
				return useStyles;
			}

			public override string toString()
			{
				return selector;
			}
		}

		// marks a parser whose connection timeout was never set
		private const int NO_TIMEOUT = -4242;

		private const string IMPORT_REGEX = "@import[\\t\\s]+(?:url\\([\\t\\s]*\"?(.+?)\"?[\\t\\s]*\\)|\"(.+)\")[\\t\\s]*(.*?)[\\t\\s]*";

		private PushReader reader;

		private readonly URL baseURL;

		private readonly StringBuilder content = new StringBuilder();

		private readonly Styles styles;

		private readonly object sourceID;

		private bool ignoreUnknown = false;

		private Pattern importPattern = Pattern.compile(IMPORT_REGEX, Pattern.CASE_INSENSITIVE);

		private bool avoidDuplicates;

		private bool isInline = true;

		private bool isInStyleElement = false;

		/// <summary>
		/// Stays at NO_TIMEOUT unless set; any other negative value makes getStream return an empty
		/// stream.
		/// </summary>
		private int timeout = NO_TIMEOUT;

		private string charset;

		/// <summary>
		/// Reads one declaration block up to '}' or end of input as a small state machine. For
		/// example, "color: Red !important;" collects key "color ", value " Red " and priority
		/// "important", then flushes them at ';'.
		/// </summary>
		public virtual void parseStyle(MutableAttributeSet attrs)
		{
			// ';' collects the property name, ':' the value and '!' the priority
			int mode = ';';
			StringBuilder key = new StringBuilder();
			StringBuilder value = new StringBuilder();
			StringBuilder important = null;
			bool inParentheses = false;
			bool slash = false;
			while (true)
			{
				int ch = reader.read();
				if (ch == -1 || ch == '}')
				{
					addStyleToSet(attrs, key, value, important);
					return;
				}
				if (ch == ':' && !inParentheses)
				{
					mode = ch;
					continue;
				}
				// A closing style tag ends the block early; pushing '<' back lets parseLoop see it
				// and stop.
				if (ch == '<' && isInStyleElement && isClosingStyleTag())
				{
					addStyleToSet(attrs, key, value, important);
					reader.push('<');
					return;
				}
				if (ch == ';' && !inParentheses)
				{
					addStyleToSet(attrs, key, value, important);
					important = null;
					mode = ch;
					continue;
				}
				if (ch == '/' && !slash)
				{
					slash = true;
					continue;
				}
				if (ch == '!')
				{
					important = new StringBuilder();
					mode = ch;
					continue;
				}
				if (ch == '(')
				{
					inParentheses = true;
				}
				else if (ch == ')')
				{
					inParentheses = false;
				}
				if (slash)
				{
					if (ch == '*')
					{
						skipComment();
					}
					else if (mode == ';')
					{
						key.append('/');
						key.append((char)ch);
					}
					else
					{
						value.append('/');
						value.append((char)ch);
					}
					slash = false;
				}
				else if (mode == ';')
				{
					key.append((char)ch);
				}
				else if (mode == '!' && important != null)
				{
					important.append((char)ch);
				}
				else
				{
					value.append((char)ch);
				}
			}
		}

		/// <summary>
		/// Nested or inline parser reading from an existing reader; isInline keeps its default of
		/// true.
		/// </summary>
		public CssParser(PushReader reader, Styles styles, object sourceID, URL baseURL, bool ignoreUnknown, bool avoidDuplicates, bool isStyleElement)
		{
			this.reader = reader;
			this.styles = styles;
			this.baseURL = baseURL;
			this.sourceID = sourceID;
			this.ignoreUnknown = ignoreUnknown;
			this.avoidDuplicates = avoidDuplicates;
			isInStyleElement = isStyleElement;
		}

		public virtual object parseWithID()
		{
			// The third argument is true whenever a source ID was given.
			object result = styles.register(sourceID, isInline, sourceID != null);
			// For this source the input is still consumed, so the reader moves past it, but no
			// rules are added, and the existing class name is returned.
			if (result == Styles.DONT_PARSE)
			{
				parseLoop(true);
				return styles.getClassName(sourceID);
			}
			// parseLoop returns true when every addRule call returned true, which includes the
			// case where none were made; the registration is then dropped and null is returned.
			if (parseLoop(false))
			{
				result = null;
				styles.unregister(null);
			}
			styles.updateIndex();
			return result;
		}

		/// <summary>
		/// URL-based parser: reader stays null, so getReader opens the URL with the given charset.
		/// </summary>
		public CssParser(URL url, object sourceID, Styles styles, string charset, bool ignoreUnknown)
		{
			this.charset = charset;
			this.ignoreUnknown = ignoreUnknown;
			isInline = false;
			this.styles = styles;
			baseURL = url;
			this.sourceID = sourceID;
		}

		public virtual void setConnectionTimtout(int timeout)
		{
			this.timeout = timeout;
		}

		public virtual void parse()
		{
			parseWithID();
		}

		private InputStream getStream(URL url)
		{
			// A null URL or a negative explicit timeout yields an empty stream, so parsing sees
			// end of input at once.
			if (url == null || (timeout != NO_TIMEOUT && timeout < 0))
			{
				return new ByteArrayInputStream(new byte[0]);
			}
			URLConnection connection = url.openConnection();
			if (timeout != NO_TIMEOUT)
			{
				connection.setConnectTimeout(timeout);
				connection.setReadTimeout(timeout);
			}
			return connection.getInputStream();
		}

		private bool parseLoop(bool skipSelectorAdd)
		{
			bool result = true;
			bool slash = false;
			// For URL parsers this also stores the reader in the field the skip helpers use.
			PushReader input = getReader(baseURL, charset);
			try
			{
				while (true)
				{
					int ch = input.read();
					if (ch == -1)
					{
						input.close();
						return result;
					}
					// "<!--" is skipped; any other '<' is pushed back and ends the loop, leaving
					// the markup for the caller.
					if (ch == '<')
					{
						if (skipHTMLCommentStart())
						{
							continue;
						}
						input.push('<');
						return result;
					}
					// A '}' at top level is ignored; inside a MediaSelector parser it closes the
					// @-block, and leftover text is added as a rule with no attributes.
					if (ch == '}')
					{
						if (!(sourceID is MediaSelector))
						{
							continue;
						}
						string rest = String.instancehelper_trim(content.toString());
						if (rest.Length > 0)
						{
							result &= styles.addRule(rest, new SimpleAttributeSet(), sourceID, avoidDuplicates);
						}
						return result;
					}
					if (ch == '{')
					{
						string selector = String.instancehelper_trim(content.toString());
						// Line breaks are removed and whitespace runs collapsed, so "a,\n  b"
						// becomes "a, b".
						selector = String.instancehelper_replaceAll(selector.Replace("\n", "").Replace("\r", ""), "\\s+", " ");
						content.setLength(0);
						if (selector.Contains("@"))
						{
							string media = String.instancehelper_toLowerCase(selector);
							// For example, "@media screen and (max-width: 600px)" gives useStyles
							// false because it contains "max-", while "@media all" gives true.
							bool useStyles = (media.Contains("screen") || media.Contains("all")) && !media.Contains("max-");
							CssParser mediaParser = new CssParser(input, styles, new MediaSelector(media, useStyles, sourceID), baseURL, ignoreUnknown, avoidDuplicates, true);
							// The nested parser reads the same input up to the block's closing
							// '}', so this loop resumes right after the block.
							mediaParser.parseWithID();
							continue;
						}
						SimpleAttributeSet attrs = new SimpleAttributeSet();
						parseStyle(attrs);
						if (attrs.getAttributeCount() > 0)
						{
							Enumeration names = attrs.getAttributeNames();
							while (names.hasMoreElements())
							{
								object value = attrs.getAttribute(names.nextElement());
								// Sets the stylesheet URL as the base on each AttributeValue, so
								// relative values resolve against it.
								if (value is AttributeValue)
								{
									((AttributeValue)value).setBase(baseURL);
								}
							}
						}
						// In the DONT_PARSE path declarations are still read to consume the block,
						// but they are discarded.
						if (!skipSelectorAdd)
						{
							result &= styles.addRule(selector, attrs, sourceID, avoidDuplicates);
						}
						continue;
					}
					if (ch == 0xFEFF)
					{
						// byte order mark
						continue;
					}
					if (ch == ';')
					{
						string rule = String.instancehelper_trim(content.toString());
						Matcher matcher = importPattern.matcher(CharSequence.Cast(rule));
						// Statements that are not @import keep their ';' in content and become
						// part of the following text.
						if (rule.Length <= 10 || !matcher.matches())
						{
							content.append((char)ch);
							continue;
						}
						// For '@import url("a.css") screen', group 1 is a.css and group 3 is
						// screen; for '@import "b.css"', group 2 holds the href.
						string href = matcher.group(1) == null ? matcher.group(2) : matcher.group(1);
						string media = matcher.groupCount() <= 2 ? null : matcher.group(3);
						// Imports with a media list lacking "screen", such as print, are
						// discarded.
						if (media != null && media.Length > 0 && !String.instancehelper_toLowerCase(media).Contains("screen"))
						{
							content.setLength(0);
							continue;
						}
						if (href.Length <= 0)
						{
							continue;
						}
						try
						{
							URL url = baseURL != null ? new URL(baseURL, href) : new URL(href);
							if (!skipSelectorAdd)
							{
								// The result is unused; the call makes a malformed URI raise
								// URISyntaxException, which is logged below.
								url.toURI();
								// The imported sheet shares the same Styles and source ID and
								// inherits the timeout, so its rules join this source.
								CssParser importParser = new CssParser(url, styles, ignoreUnknown, sourceID);
								importParser.setConnectionTimtout(timeout);
								importParser.parse();
							}
						}
						catch (MalformedURLException)
						{
							Logger.warning("Invalid CSS @import: " + href);
						}
						catch (IOException ex)
						{
							Logger.warning("Unable to parse CSS @import: " + href);
							Logger.debug(Throwable.instancehelper_getMessage(ex));
						}
						catch (URISyntaxException)
						{
							Logger.warning("Invalid CSS @import: " + href);
						}
						content.setLength(0);
						continue;
					}
					if (ch == '/' && !slash)
					{
						slash = true;
						continue;
					}
					// A '-' followed by "->" closes an HTML comment wrapper and is skipped.
					if (ch == '-' && skipHTMLCommentEnd())
					{
						continue;
					}
					if (slash)
					{
						if (ch == '*')
						{
							skipComment();
						}
						else
						{
							content.append('/');
							content.append((char)ch);
						}
						slash = false;
					}
					else
					{
						content.append((char)ch);
					}
				}
			}
			catch (SocketTimeoutException)
			{
			}
			// Reached on a socket timeout; rules added before the timeout remain in Styles.
			return result;
		}

		/// <summary>
		/// Returns the existing reader if there is one; otherwise it builds one and stores it in
		/// the field.
		/// </summary>
		private PushReader getReader(URL url, string charset)
		{
			if (reader != null)
			{
				return reader;
			}
			InputStream stream = getStream(url);
			BufferedInputStream buffered = new BufferedInputStream(stream, 8192);
			// Marking the first 8192 bytes allows a reset and re-read if the prefix check reports
			// a different charset.
			buffered.mark(8192);
			InputStreamReader streamReader;
			try
			{
				streamReader = charset != null ? new InputStreamReader(buffered, charset) : new InputStreamReader(buffered);
			}
			catch (System.Exception)
			{
				// An unsupported charset name falls back to the default decoding of the raw
				// stream.
				streamReader = new InputStreamReader(stream);
			}
			PushReader pushReader = new PushReader(streamReader);
			if (!String.instancehelper_equalsIgnoreCase("UTF8", charset))
			{
				try
				{
					pushReader.checkForUtf8Prefix();
				}
				catch (ChangedCharSetException ex)
				{
					charset = ex.getCharSetSpec();
					buffered.reset();
					pushReader = new PushReader(new InputStreamReader(buffered, charset));
				}
			}
			reader = pushReader;
			return pushReader;
		}

		/// <summary>
		/// Called after '&lt;' has been read; it consumes "!--" or pushes back what it read in
		/// reverse, so later reads return it in its original order.
		/// </summary>
		private bool skipHTMLCommentStart()
		{
			int[] read = new int[2];
			int ch = reader.read();
			if (ch != '!')
			{
				reader.push((char)ch);
				return false;
			}
			read[0] = ch;
			ch = reader.read();
			if (ch != '-')
			{
				reader.push((char)ch);
				reader.push((char)read[0]);
				return false;
			}
			read[1] = ch;
			ch = reader.read();
			if (ch != '-')
			{
				reader.push((char)ch);
				reader.push((char)read[1]);
				reader.push((char)read[0]);
				return false;
			}
			return true;
		}

		public CssParser(URL url, Styles styles, bool ignoreUnknown, object sourceID)
		{
			isInline = false;
			this.styles = styles;
			baseURL = url;
			this.sourceID = sourceID;
			this.ignoreUnknown = ignoreUnknown;
		}

		/// <summary>
		/// Called after one '-' has been read; it consumes "-&gt;" or restores the stream.
		/// </summary>
		private bool skipHTMLCommentEnd()
		{
			int ch = reader.read();
			if (ch != '-')
			{
				reader.push((char)ch);
				return false;
			}
			int first = ch;
			ch = reader.read();
			if (ch != '>')
			{
				reader.push((char)ch);
				reader.push((char)first);
				return false;
			}
			return true;
		}

		private void skipComment()
		{
			bool star = false;
			while (true)
			{
				int ch = reader.read();
				if (ch == -1)
				{
					return;
				}
				if (ch == '*')
				{
					star = true;
					continue;
				}
				if (ch == '/' && star)
				{
					return;
				}
				star = false;
			}
		}

		public virtual void addStyleToSet(MutableAttributeSet attrs, StringBuilder key, StringBuilder value, StringBuilder important)
		{
			// Only text after '!' that trims to "important" in any case, such as " IMPORTANT ",
			// marks the declaration as important.
			bool isImportant = important != null && String.instancehelper_equalsIgnoreCase(String.instancehelper_trim(important.toString()), "important");
			addAttribute(attrs, key, value, isImportant);
		}

		/// <summary>
		/// Checks, case-insensitively, whether "/style&gt;" follows the consumed '&lt;', then
		/// pushes every read character back so the stream is unchanged.
		/// </summary>
		private bool isClosingStyleTag()
		{
			string tag = "/style>";
			StringBuilder buffer = new StringBuilder(7);
			int index = 0;
			int ch = reader.read();
			buffer.append((char)ch);
			bool closing = false;
			while (tag[index] == Character.toLowerCase((char)ch) && index < tag.Length)
			{
				index++;
				if (index == tag.Length)
				{
					closing = true;
					break;
				}
				ch = reader.read();
				buffer.append((char)ch);
			}
			index = buffer.length() - 1;
			do
			{
				reader.push(buffer.charAt(index--));
			}
			while (index >= 0);
			return closing;
		}

		private void addAttribute(MutableAttributeSet attrs, StringBuilder key, StringBuilder value, bool important)
		{
			string name = String.instancehelper_toLowerCase(String.instancehelper_trim(key.toString()));
			string text = String.instancehelper_trim(value.toString());
			// The builders are cleared here because parseStyle reuses them for the next
			// declaration.
			key.setLength(0);
			value.setLength(0);
			// Empty names, such as from ";;" or a trailing ';', are dropped.
			if (name.Length == 0)
			{
				return;
			}
			CSS.Attribute attribute = CSS.getAttribute(name);
			if (attribute != null)
			{
				try
				{
					AttributeValue.addCssAtrributes(attrs, attribute, text, important);
					return;
				}
				catch (System.Exception ex) when (!(ex is Error))
				{
					Logger.error(ex);
				}
			}
			if (!ignoreUnknown)
			{
				attrs.addAttribute(new CSS.UnknownAttribute(name), text);
			}
		}

		/// <summary>
		/// Reader-based parser with no base URL or source ID; avoidDuplicates stays false.
		/// </summary>
		public CssParser(PushReader reader, Styles styles, bool ignoreUnknown)
		{
			this.reader = reader;
			this.styles = styles;
			baseURL = null;
			sourceID = null;
			this.ignoreUnknown = ignoreUnknown;
		}

		/// <summary>
		/// Consumes input up to the '}' that balances an already consumed '{'; for "a{b}c}" it
		/// stops after the second '}'.
		/// </summary>
		private void skipUnsupportedTarget()
		{
			int depth = 1;
			while (true)
			{
				int ch = reader.read();
				if (ch == -1)
				{
					return;
				}
				if (ch == '{')
				{
					depth++;
				}
				else if (ch == '}')
				{
					depth--;
				}
				if (depth == 0)
				{
					return;
				}
			}
		}
	}
}
