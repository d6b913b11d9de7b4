/*
 * Converts between plain text and HTML, and rewrites HTML through the SolrivikHtmlDocument and
 * SolrivikHtmlWriter pair. html2text feeds Swing's ParserDelegator into a nested ParserCallback
 * that builds plain text from parser events, and can stop at a length limit. text2html goes the
 * other way one line at a time: it escapes characters, keeps runs of spaces with &nbsp;, and turns
 * blank lines and rule lines into paragraphs, breaks or <hr>. The inlining and compacting methods
 * parse into a SolrivikHtmlDocument and write it back with different writer settings. The shorter
 * overloads only fill in defaults and forward to the fullest version.
 */
using System;
using System.Runtime.Serialization;
using cytanor.html;
using cytanor.html.utils;
using java.util;
using javax.swing.text;
using HTML = javax.swing.text.html.HTML;

namespace cytanor.editor
{
	public class HtmlConverter : java.lang.Object
	{
		/// <summary>
		/// Null input gives an empty string. maxLength -1 means no limit, so the callback never
		/// interrupts. A parse IOException is logged, and whatever text was gathered before it is
		/// still returned.
		/// </summary>
		public static string html2text(string htmlText)
		{
			if (htmlText == null)
			{
				return "";
			}
			java.io.StringReader reader = new java.io.StringReader(htmlText);
			ParserCallback parserCallback = new ParserCallback(-1);
			try
			{
				new javax.swing.text.html.parser.ParserDelegator().parse(reader, parserCallback, true);
			}
			catch (java.io.IOException exception)
			{
				cytanor.html.utils.Logger.error(exception);
			}
			return parserCallback.text.toString();
		}

		/// <summary>
		/// Returns null for null input. With a font, the output is wrapped in a head whose style
		/// sets the body font family and point size, and a closing &lt;/body&gt; is added at the
		/// very end.
		/// </summary>
		public static string text2html(string plainText, java.awt.Font font, bool startWithP, string defaultClass)
		{
			int a = startWithP ? 1 : 0;
			if (plainText == null)
			{
				return null;
			}
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			if (font != null)
			{
				stringBuffer.append("<head><style>body{font-family:").append(font.getName()).append("; font-size:")
					.append(font.getSize())
					.append("pt;}</style></head><body>");
			}
			try
			{
				java.io.BufferedReader bufferedReader = new java.io.BufferedReader(new java.io.StringReader(plainText));
				// flag: no text or blank line has been written yet. flag2: the last line was blank
				// or a rule, so no paragraph is open. flag3: output uses <p> paragraphs, which the
				// first text or blank line decides from startWithP. A leading rule line leaves
				// flag set.
				bool flag = true;
				bool flag2 = false;
				bool flag3 = false;
				string lineStr;
				while ((lineStr = bufferedReader.readLine()) != null)
				{
					// A line counts as blank if it is empty or holds only U+00A0.
					if (lineStr.Length == 0 || (lineStr.Length == 1 && lineStr[0] == '\u00a0'))
					{
						if (flag)
						{
							if (a != 0)
							{
								stringBuffer.append(new java.lang.StringBuilder().append(getElement("p", defaultClass)).append("&nbsp;</p>").toString());
								flag3 = true;
							}
							else
							{
								stringBuffer.append("<br>");
								flag3 = false;
							}
						}
						else if (flag3)
						{
							// A paragraph is still open here, so it is closed before the &nbsp;
							// paragraph. With startWithP, "a\n\nb" becomes
							// "<p>a</p><p>&nbsp;</p><p>b</p>".
							if (!flag2)
							{
								stringBuffer.append(new java.lang.StringBuilder().append("</p>").append(getElement("p", defaultClass))
									.append("&nbsp;</p>").toString());
							}
							else
							{
								stringBuffer.append(new java.lang.StringBuilder().append(getElement("p", defaultClass)).append("&nbsp;</p>").toString());
							}
						}
						else
						{
							// Without paragraph mode, a blank line still becomes an &nbsp;
							// paragraph, so "a\n\nb" becomes "a<p>&nbsp;</p>b".
							stringBuffer.append(new java.lang.StringBuilder().append(getElement("p", defaultClass)).append("&nbsp;</p>").toString());
						}
						flag2 = true;
						flag = false;
					}
					else if (linePattern.matcher(lineStr).matches())
					{
						if (flag3)
						{
							if (flag2)
							{
								stringBuffer.append(getElement("hr", defaultClass));
							}
							else
							{
								stringBuffer.append(new java.lang.StringBuilder().append("</p>").append(getElement("hr", defaultClass)).toString());
							}
							flag2 = true;
						}
						else
						{
							stringBuffer.append(getElement("hr", defaultClass));
							flag2 = true;
						}
					}
					else
					{
						if (flag)
						{
							if (a != 0)
							{
								stringBuffer.append(getElement("p", defaultClass));
								flag3 = true;
							}
							else
							{
								flag3 = false;
							}
							flag = false;
						}
						else
						{
							// After a blank or rule line, a new <p> is opened only in paragraph
							// mode. Otherwise consecutive text lines are joined with <br>, so
							// "a\nb" gives "a<br>b".
							if (flag2)
							{
								if (flag3)
								{
									stringBuffer.append(getElement("p", defaultClass));
								}
							}
							else
							{
								stringBuffer.append("<br>");
							}
							flag2 = false;
						}
						for (int i = 0; i < lineStr.Length; i++)
						{
							int num = lineStr[i];
							// At the end of the line the next char is 65535, which matches no case
							// below, so a trailing space or tab ends with a plain space.
							int num2 = ((i + 1 >= lineStr.Length) ? 65535 : lineStr[i + 1]);
							switch (num)
							{
								case 9:
									// A tab becomes seven &nbsp; plus one more character chosen by
									// the same rule as spaces, so it is eight columns wide.
									stringBuffer.append("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
									switch (num2)
									{
										case 32:
										case 9:
										case 160:
											stringBuffer.append("&nbsp;");
											break;
										default:
											stringBuffer.append(' ');
											break;
									}
									break;
								// A space followed by another space, a tab or U+00A0 becomes
								// &nbsp; so the run survives HTML whitespace collapsing. The last
								// space of the run stays plain so the line can still wrap.
								// Example: "a  b" becomes "a&nbsp; b".
								case 32:
									switch (num2)
									{
										case 32:
										case 9:
										case 160:
											stringBuffer.append("&nbsp;");
											break;
										default:
											stringBuffer.append(' ');
											break;
									}
									break;
								// Quote, ampersand and angle brackets are escaped so the text
								// cannot form markup.
								case 34:
									stringBuffer.append("&quot;");
									break;
								case 38:
									stringBuffer.append("&amp;");
									break;
								case 60:
									stringBuffer.append("&lt;");
									break;
								case 62:
									stringBuffer.append("&gt;");
									break;
								case 160:
									stringBuffer.append("&nbsp;");
									break;
								default:
									stringBuffer.append((char)num);
									break;
							}
						}
					}
				}
				// Closes the last paragraph if one is still open after the final line.
				if (flag3 && !flag2)
				{
					stringBuffer.append("</p>");
				}
			}
			catch (java.io.IOException exception)
			{
				cytanor.html.utils.Logger.error(exception);
			}
			if (font != null)
			{
				stringBuffer.append("</body>");
			}
			return stringBuffer.toString();
		}

		/// <summary>
		/// Builds an opening tag such as &lt;p&gt; or &lt;p class="x"&gt;. A null class gives the
		/// bare tag.
		/// </summary>
		private static string getElement(string name, string cssClass)
		{
			return "<" + name + (cssClass == null ? ">" : " class=\"" + cssClass + "\">");
		}

		public static string html2inlinedHtml(string htmlText, bool inlineImages)
		{
			int num = (inlineImages ? 1 : 0);
			return html2inlinedHtml(htmlText, num != 0, (java.net.URL)null);
		}

		public static string html2inlinedHtml(string htmlText, bool inlineImages, java.net.URL baseURL)
		{
			int num = (inlineImages ? 1 : 0);
			return html2inlinedHtml(htmlText, num != 0, false, baseURL);
		}

		/// <summary>
		/// Parse errors are logged and writing goes on with whatever the document holds.
		/// contentOnly writes just the body element; otherwise the whole range 0..getLength() is
		/// written. Inline mode is always on here.
		/// </summary>
		public static string html2inlinedHtml(string htmlText, bool inlineImages, bool contentOnly, java.net.URL baseURL)
		{
			int num = (inlineImages ? 1 : 0);
			int num2 = (contentOnly ? 1 : 0);
			SolrivikHtmlDocument solrivikHtmlDocument = new SolrivikHtmlDocument();
			solrivikHtmlDocument.setDocumentProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, SolrivikHtmlConfiguration.getBrowserConfig());
			solrivikHtmlDocument.putProperty("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
			try
			{
				// baseURL is stored under the "stream" property before parse, so it is already set
				// while parsing runs.
				if (baseURL != null)
				{
					solrivikHtmlDocument.putProperty("stream", baseURL);
				}
				solrivikHtmlDocument.parse(new java.io.StringReader(htmlText), 0);
			}
			catch (Exception ex)
			{
				cytanor.html.utils.Logger.error(ex);
			}
			// Images are inlined after parsing and before writing, so the writer sees the changed
			// document.
			if (num != 0)
			{
				new ImageInliner().inlineImages(solrivikHtmlDocument);
			}
			java.io.StringWriter stringWriter = new java.io.StringWriter();
			SolrivikHtmlWriter htmlWriter;
			if (num2 != 0)
			{
				Element bodyElement = ElementUtils.getBodyElement(solrivikHtmlDocument);
				htmlWriter = new SolrivikHtmlWriter(stringWriter, bodyElement);
			}
			else
			{
				htmlWriter = new SolrivikHtmlWriter(stringWriter, solrivikHtmlDocument, 0, solrivikHtmlDocument.getLength());
			}
			htmlWriter.setInlineMode(true);
			try
			{
				htmlWriter.write();
			}
			catch (Exception ex2)
			{
				cytanor.html.utils.Logger.error(ex2);
			}
			return stringWriter.toString();
		}

		public static string getCompactHtmlText(string htmlText, Map imageMap, Map tagWritingOptions)
		{
			return getCompactHtmlText(htmlText, imageMap, tagWritingOptions, trustedImagePath: false);
		}

		/// <summary>
		/// Any exception, including one from the document overload it calls, returns the input text
		/// unchanged. The error is logged only if level 1 is enabled.
		/// </summary>
		public static string getCompactHtmlText(string htmlText, Map imageMap, Map tagWritingOptions, bool trustedImagePath)
		{
			int num = (trustedImagePath ? 1 : 0);
			SolrivikHtmlDocument solrivikHtmlDocument = new SolrivikHtmlDocument();
			solrivikHtmlDocument.putProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, SolrivikHtmlConfiguration.getBrowserConfig());
			solrivikHtmlDocument.putProperty("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
			try
			{
				solrivikHtmlDocument.parse(new java.io.StringReader(htmlText), 0);
				return getCompactHtmlText(solrivikHtmlDocument, imageMap, tagWritingOptions, num != 0);
			}
			catch (Exception ex)
			{
				if (cytanor.html.utils.Logger.doesLog(1))
				{
					cytanor.html.utils.Logger.error(ex);
				}
				return htmlText;
			}
		}

		/// <summary>
		/// Writes the model range 0..getModelLength() with the given tag options, image src
		/// replacements and trusted-path flag. The error logger level is set to 0 while writing.
		/// The previous level is restored only if one was set; if none was, 0 stays. The
		/// configuration property is left set to the browser config afterwards.
		/// </summary>
		public static string getCompactHtmlText(SolrivikHtmlDocument doc, Map imageMap, Map tagWritingOptions, bool trustedImagePath)
		{
			int num = (trustedImagePath ? 1 : 0);
			object property = doc.getProperty(SolrivikHtmlDocument.P_ERROR_LOGGER_LEVEL);
			doc.putProperty(SolrivikHtmlDocument.P_ERROR_LOGGER_LEVEL, new java.lang.Integer(0));
			doc.putProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, SolrivikHtmlConfiguration.getBrowserConfig());
			java.io.StringWriter stringWriter = new java.io.StringWriter();
			SolrivikHtmlWriter htmlWriter = new SolrivikHtmlWriter(stringWriter, doc, 0, doc.getModelLength());
			htmlWriter.setTagWritingOptions(tagWritingOptions);
			htmlWriter.registerImageSRCreplace(imageMap);
			htmlWriter.setTrustedImagePath(num != 0);
			try
			{
				htmlWriter.write();
			}
			catch (java.io.IOException exception)
			{
				cytanor.html.utils.Logger.error(exception);
			}
			if (property != null)
			{
				doc.putProperty(SolrivikHtmlDocument.P_ERROR_LOGGER_LEVEL, property);
			}
			return stringWriter.toString();
		}

		public static string getCompactHtmlText(SolrivikHtmlDocument doc, Map imageMap, Map tagWritingOptions)
		{
			return getCompactHtmlText(doc, imageMap, tagWritingOptions, trustedImagePath: false);
		}

		public static string getCompactHtmlText(SolrivikHtmlDocument doc, Map imageMap)
		{
			return getCompactHtmlText(doc, imageMap, null);
		}

		public HtmlConverter()
		{
		}

		public static string text2html(string plainText, java.awt.Font font)
		{
			return text2html(plainText, font, startWithP: false, null);
		}

		public static string text2html(string plainText, java.awt.Font font, bool startWithP)
		{
			int num = (startWithP ? 1 : 0);
			return text2html(plainText, font, num != 0, null);
		}

		/// <summary>
		/// The completeness flag comes from wasInterrupted, which the callback sets just before it
		/// throws InterruptParserException once the limit is reached.
		/// </summary>
		public static ConvertResult html2text(string htmlText, int maxLength)
		{
			if (htmlText == null)
			{
				return new ConvertResult("", isComplete: true);
			}
			java.io.StringReader reader = new java.io.StringReader(htmlText);
			ParserCallback parserCallback = new ParserCallback(maxLength);
			try
			{
				new javax.swing.text.html.parser.ParserDelegator().parse(reader, parserCallback, true);
			}
			catch (java.io.IOException exception)
			{
				cytanor.html.utils.Logger.error(exception);
			}
			return new ConvertResult(parserCallback.text.toString(), !parserCallback.wasInterrupted);
		}

		public static string html2inlinedHtml(string htmlText)
		{
			return html2inlinedHtml(htmlText, inlineImages: true);
		}

		public static string getCompactHtmlText(string htmlText, Map imageMap)
		{
			return getCompactHtmlText(htmlText, imageMap, null);
		}

		/// <summary>
		/// Same flow as html2inlinedHtml with contentOnly set and no image inlining, but the writer
		/// also has style spans disabled.
		/// </summary>
		public static string getInlinedHtml(string htmlText)
		{
			SolrivikHtmlDocument solrivikHtmlDocument = new SolrivikHtmlDocument();
			solrivikHtmlDocument.setDocumentProperty(SolrivikHtmlDocument.PROPERTY_CONFIGURATION, SolrivikHtmlConfiguration.getBrowserConfig());
			solrivikHtmlDocument.putProperty("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
			try
			{
				solrivikHtmlDocument.parse(new java.io.StringReader(htmlText), 0);
			}
			catch (Exception ex)
			{
				cytanor.html.utils.Logger.error(ex);
			}
			java.io.StringWriter stringWriter = new java.io.StringWriter();
			SolrivikHtmlWriter obj = new SolrivikHtmlWriter(stringWriter, ElementUtils.getBodyElement(solrivikHtmlDocument));
			obj.setAllowStyleSpan(false);
			obj.setInlineMode(true);
			try
			{
				obj.write();
			}
			catch (Exception ex2)
			{
				cytanor.html.utils.Logger.error(ex2);
			}
			return stringWriter.toString();
		}

		static HtmlConverter()
		{
			// Matches a whole line of three or more '-' or three or more '_', such as "---" or
			// "_____". Mixed lines like "-_-" do not match. readLine has already removed the line
			// terminator.
			linePattern = java.util.regex.Pattern.compile("^(-{3,}|_{3,})$");
		}

		private static java.util.regex.Pattern linePattern;

		/// <summary>
		/// Result of a length-limited html2text: the text, and whether the whole input was
		/// converted.
		/// </summary>
		public class ConvertResult : java.lang.Object
		{
			private string content;
			private bool complete;

			internal ConvertResult(string content, bool isComplete)
			{
				int num = (isComplete ? 1 : 0);
				this.content = content;
				this.complete = num != 0;
			}

			public virtual bool isComplete()
			{
				return complete;
			}

			public virtual string getContent()
			{
				return content;
			}
		}

		/// <summary>
		/// Builds plain text from Swing parser events. The recentBlockOpen and recentBlockClose
		/// flags track whether the last event opened or closed a block, so nested blocks produce
		/// one newline rather than several. cellCount and multiLineCell decide how table cells are
		/// separated.
		/// </summary>
		internal class ParserCallback : javax.swing.text.html.HTMLEditorKit.ParserCallback
		{
			public ParserCallback(int maxLength)
			{
				text = new java.lang.StringBuffer();
				nbspPending = false;
				recentBlockClose = false;
				recentBlockOpen = false;
				multiLineCell = false;
				cellCount = 0;
				bodyPos = 0;
				wasInterrupted = false;
				this.maxLength = maxLength;
			}

			public override void handleText(char[] data, int pos)
			{
				if (!dontWrite)
				{
					if (nbspPending)
					{
						text.append(' ');
						nbspPending = false;
					}
					// A lone U+00A0 right after a block opens is held back. It becomes a space
					// only if more text follows in the same block, and a block end clears it, so
					// paragraphs that hold only &nbsp; add no stray spaces.
					if (data != null && data.Length == 1 && data[0] == 160 && recentBlockOpen)
					{
						nbspPending = true;
					}
					else
					{
						// U+00A0 is replaced by a space in the parser's own array before
						// appending.
						if (data != null && data.Length > 0)
						{
							for (int i = 0; i < data.Length; i++)
							{
								if (data[i] == 160)
								{
									data[i] = ' ';
								}
							}
						}
						// maxLength of zero or less means no limit.
						if (maxLength <= 0)
						{
							text.append(data);
						}
						else if (text.length() + data.Length > maxLength)
						{
							// Only the part that fits is appended before stopping. With maxLength
							// 10, 7 chars written and 5 incoming, 3 are appended.
							if (text.length() < maxLength)
							{
								text.append(data, 0, maxLength - text.length());
							}
							wasInterrupted = true;
							throw new InterruptParserException();
						}
						else
						{
							text.append(data);
						}
					}
				}
				// Any text event, even one suppressed inside title or style, ends the just-opened
				// or just-closed state.
				recentBlockOpen = false;
				recentBlockClose = false;
			}

			public override void handleStartTag(HTML.Tag t, MutableAttributeSet a, int pos)
			{
				// Recording the body position and marking a block open keeps the first block in
				// the body from adding a leading newline.
				if (t == HTML.Tag.BODY)
				{
					bodyPos = pos;
					recentBlockOpen = true;
				}
				if (t == HTML.Tag.P || t == HTML.Tag.DIV || t == HTML.Tag.H1 || t == HTML.Tag.H2 || t == HTML.Tag.H3 || t == HTML.Tag.H4 || t == HTML.Tag.LI || t == HTML.Tag.PRE || t == HTML.Tag.UL || t == HTML.Tag.BLOCKQUOTE)
				{
					// A newline is added only if no block just closed (which already wrote one) or
					// just opened, and the tag lies past the body start.
					if (!recentBlockClose && !recentBlockOpen && pos > bodyPos)
					{
						text.append('\n');
					}
					recentBlockOpen = true;
				}
				if (t == HTML.Tag.LI && !dontWrite)
				{
					text.append("* ");
				}
				// This is an else-if chain: TITLE, STYLE, TD and TH are only checked when the
				// TABLE condition fails.
				if (t == HTML.Tag.TABLE && !recentBlockOpen && pos > bodyPos)
				{
					text.append('\n');
				}
				else if (t == HTML.Tag.TITLE || t == HTML.Tag.STYLE)
				{
					dontWrite = true;
				}
				else if (t == HTML.Tag.TD || t == HTML.Tag.TH)
				{
					cellCount++;
				}
				recentBlockClose = false;
			}

			public override void handleEndTag(HTML.Tag t, int pos)
			{
				// num keeps the previous recentBlockClose unless this is a block end, so inline
				// end tags such as </b> leave the state as it was.
				int num = (recentBlockClose ? 1 : 0);
				if (t == HTML.Tag.P || t == HTML.Tag.DIV || t == HTML.Tag.H1 || t == HTML.Tag.H2 || t == HTML.Tag.H3 || t == HTML.Tag.H4 || t == HTML.Tag.TD || t == HTML.Tag.TH || t == HTML.Tag.LI || t == HTML.Tag.PRE || t == HTML.Tag.UL || t == HTML.Tag.BLOCKQUOTE)
				{
					nbspPending = false;
					num = 1;
					recentBlockOpen = false;
				}
				// Body and html ends return before recentBlockClose is updated, so they change
				// none of the tracking state.
				if (t == HTML.Tag.BODY || t == HTML.Tag.HTML)
				{
					return;
				}
				// Each table row or caption ends on its own line, with no doubled newline.
				if (t == HTML.Tag.TR || t == HTML.Tag.CAPTION) { if (text.length() == 0 || text.charAt(text.length() - 1) != '\n') { text.append('\n'); } }
				if (t == HTML.Tag.P || t == HTML.Tag.DIV || t == HTML.Tag.H1 || t == HTML.Tag.H2 || t == HTML.Tag.H3 || t == HTML.Tag.H4 || t == HTML.Tag.LI)
				{
					// The newline is skipped when a block just closed, so "</p></div>" yields one
					// newline.
					if (!recentBlockClose)
					{
						text.append('\n');
					}
				}
				else if (t == HTML.Tag.TD
					|| t == HTML.Tag.TH)
				{
					// A cell that held a <br> or a nested table ends with a newline. Other cells
					// are separated by a space, so a row reads "a b ".
					if (multiLineCell)
					{
						text.append('\n');
					}
					else
					{
						text.append(' ');
					}

					multiLineCell = false;
					cellCount--;
				}
				else if (t == HTML.Tag.TITLE || t == HTML.Tag.STYLE)
				{
					dontWrite = false;
				}
				else if (t == HTML.Tag.TABLE && cellCount > 0)
				{
					multiLineCell = true;
				}
				recentBlockClose = num != 0;
			}

			public override void handleSimpleTag(HTML.Tag t, MutableAttributeSet a, int pos)
			{
				if (t == HTML.Tag.HR)
				{
					try
					{
						// The rule goes on its own line: a newline is added first unless the text
						// is empty or already ends with one.
						int num = text.length();
						if (num > 0)
						{
							int num2 = text.charAt(num - 1);
							if (num2 != 10)
							{
								text.append('\n');
							}
						}

						text.append("________________________________\n");
					}
					catch (Exception e)
					{
						if (cytanor.html.utils.Logger.doesLog(2))
						{
							cytanor.html.utils.Logger.warning(e.Message);
						}
					}
				}
				else if (t == HTML.Tag.BR)
				{
					text.append('\n');
					if (cellCount > 0)
					{
						multiLineCell = true;
					}
				}
				// The limit is checked after this tag's output has been appended.
				if (maxLength > 0 && text.length() > maxLength)
				{
					wasInterrupted = true;
					throw new InterruptParserException();
				}
				recentBlockOpen = false;
				recentBlockClose = false;
			}

			/// <summary>
			/// Read by the outer methods after parsing. The internal flag wasInterrupted tells them
			/// that the limit cut the text short.
			/// </summary>
			internal readonly java.lang.StringBuffer text;
			private bool dontWrite;
			private bool nbspPending;
			private bool recentBlockClose;
			private bool recentBlockOpen;
			private bool multiLineCell;
			private int cellCount;
			private int bodyPos;
			private int maxLength;
			internal bool wasInterrupted;
		}

		[Serializable]
		internal class InterruptParserException : java.lang.RuntimeException
		{
			internal InterruptParserException()
			{
			}

			public override void printStackTrace()
			{
			}

			protected InterruptParserException(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}
	}
}
