/*
 * A styled document keeps HTML source coloured while it is edited, with each insert or removal
 * re-highlighting the lines it touched. processChangedLines takes one snapshot of the text and
 * first decides whether the first changed line sits inside an open comment. It then styles each
 * changed line, either wholly as comment or as normal text scanned for tag names, attribute names
 * and quoted strings. Finally it extends comment styling past the range or re-highlights stale
 * comment lines after it. The multiLineComment flag carries comment state from line to line during
 * that pass. Delimiter searches count a match only when the trimmed line holding it starts or ends
 * with the delimiter.
 */
using System;
using cytanor.html.css;
using java.awt;
using java.util;
using javax.swing.text;

namespace cytanor.editor
{
	[Serializable]
	internal class SyntaxDocument : DefaultStyledDocument
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// The default root's children are the document's lines; every offset helper maps between
		/// offsets and these elements.
		/// </summary>
		private Element rootElement;

		/// <summary>
		/// Set from commentLinesBefore and changed by endingMultiLineComment and
		/// startingMultiLineComment, so its value depends on the order lines are processed.
		/// </summary>
		private bool multiLineComment;

		private MutableAttributeSet normal;

		private MutableAttributeSet keyword;

		private MutableAttributeSet attribute;

		private MutableAttributeSet comment;

		private MutableAttributeSet quote;

		private HashSet keywords;

		private HashSet attributes;

		public virtual void processChangedLines(int offset, int length)
		{
			string text = getText(0, getLength());
			int elementIndex = rootElement.getElementIndex(offset);
			int elementIndex2 = rootElement.getElementIndex(offset + length);
			// This must run before the loop so that the first changed line inherits a comment
			// opened on an earlier line.
			setMultiLineComment(commentLinesBefore(text, elementIndex));
			int num = elementIndex;
			while (num <= elementIndex2)
			{
				applyHighlighting(text, num);
				num++;
			}
			if (isMultiLineComment())
			{
				commentLinesAfter(text, elementIndex2);
			}
			else
			{
				highlightLinesAfter(text, elementIndex2);
			}
		}

		/// <summary>
		/// The backward search lets an opener start at num - 2 at the latest, the last character
		/// before the previous line's newline. If a closer lies after that opener but before this
		/// line, the comment is already shut; if there is no closer at all, it is still open.
		/// </summary>
		private bool commentLinesBefore(string content, int line)
		{
			int num = rootElement.getElement(line).getStartOffset();
			int num2 = lastIndexOf(content, getStartDelimiter(), num - 2);
			if (num2 < 0)
			{
				return false;
			}
			int num3 = indexOf(content, getEndDelimiter(), num2);
			if (num3 < num && num3 != -1)
			{
				return false;
			}
			// The length reaches one character past the line's first offset, so the styled span
			// covers the newline and the first character of this line.
			setCharacterAttributes(num2, num - num2 + 1, comment, false);
			return true;
		}

		private void setMultiLineComment(bool value)
		{
			multiLineComment = value;
		}

		private void applyHighlighting(string content, int line)
		{
			int startOffset = rootElement.getElement(line).getStartOffset();
			// The end offset points past the newline, so num is the line's last character; num2 is
			// measured before clamping, because the last line's end can exceed the text length.
			int num = rootElement.getElement(line).getEndOffset() - 1;
			int num2 = num - startOffset;
			int length = content.Length;
			if (num >= length)
			{
				num = length - 1;
			}
			// Short-circuiting sets the order: a closer on the line clears the flag but still
			// styles the whole line as comment, and the opener test runs only when no comment is
			// open.
			if (endingMultiLineComment(content, startOffset, num) || isMultiLineComment() || startingMultiLineComment(content, startOffset, num))
			{
				setCharacterAttributes(startOffset, num - startOffset + 1, comment, false);
				return;
			}
			// This replaces all earlier attributes with plain black before tokens add colour, so
			// stale keyword or quote colours never survive an edit.
			setCharacterAttributes(startOffset, num2, normal, true);
			checkForTokens(content, startOffset, num);
		}

		private bool isMultiLineComment()
		{
			return multiLineComment;
		}

		private void commentLinesAfter(string content, int line)
		{
			// Comment styling runs from the end of the last changed line to where the next closer
			// starts, but only if no other opener lies between the range and that closer.
			int endOffset = rootElement.getElement(line).getEndOffset();
			int num = indexOf(content, getEndDelimiter(), endOffset);
			if (num >= 0)
			{
				int num2 = lastIndexOf(content, getStartDelimiter(), num);
				if (num2 < 0 || num2 <= endOffset)
				{
					setCharacterAttributes(endOffset, num - endOffset + 1, comment, false);
				}
			}
		}

		private void highlightLinesAfter(string content, int line)
		{
			// Lines after the range that still carry comment styling, up to the next delimiter of
			// either kind, are re-highlighted. A missing delimiter counts as the end of the text.
			int endOffset = rootElement.getElement(line).getEndOffset();
			int num = indexOf(content, getStartDelimiter(), endOffset);
			int num2 = indexOf(content, getEndDelimiter(), endOffset);
			if (num < 0)
			{
				num = content.Length;
			}
			if (num2 < 0)
			{
				num2 = content.Length;
			}
			int num3 = Math.Min(num, num2);
			// On the document's last line the end offset is one past the text length, so num3
			// falls below it and nothing follows.
			if (num3 < endOffset)
			{
				return;
			}
			int elementIndex = rootElement.getElementIndex(num3);
			int num4 = line + 1;
			while (num4 < elementIndex)
			{
				// Only the style of each line's first character is checked, and the line holding
				// the delimiter itself is excluded.
				Element characterElement = getCharacterElement(rootElement.getElement(num4).getStartOffset());
				AttributeSet attributeSet = characterElement.getAttributes();
				if (attributeSet.isEqual(comment))
				{
					applyHighlighting(content, num4);
				}
				num4++;
			}
		}

		protected internal virtual string getStartDelimiter()
		{
			return "<!--";
		}

		private int lastIndexOf(string content, string needle, int offset)
		{
			int num;
			// A rejected match moves the search one character before it; for example, a line
			// reading "a <!-- b" is skipped, while "<!-- b" is accepted.
			for (num = lastIndexOfFrom(content, needle, offset); num != -1; num = lastIndexOfFrom(content, needle, offset))
			{
				string text = getLine(content, num).Trim();
				if (!text.StartsWith(needle, StringComparison.Ordinal) && !text.EndsWith(needle, StringComparison.Ordinal))
				{
					offset = num - 1;
					continue;
				}
				break;
			}
			return num;
		}

		protected internal virtual string getEndDelimiter()
		{
			return "-->";
		}

		private int indexOf(string content, string needle, int offset)
		{
			int num;
			for (num = indexOfFrom(content, needle, offset); num != -1; num = indexOfFrom(content, needle, offset))
			{
				string text = getLine(content, num).Trim();
				if (!text.StartsWith(needle, StringComparison.Ordinal) && !text.EndsWith(needle, StringComparison.Ordinal))
				{
					offset = num + 1;
					continue;
				}
				break;
			}
			return num;
		}

		private static int indexOfFrom(string content, string needle, int offset)
		{
			if (offset < 0)
			{
				offset = 0;
			}
			if (offset > content.Length)
			{
				return -1;
			}
			return content.IndexOf(needle, offset, StringComparison.Ordinal);
		}

		private static int lastIndexOfFrom(string content, string needle, int offset)
		{
			// This turns "a match starts at or before offset" into .NET's backward search, whose
			// start index is the last character a match may cover. With length 20, needle "<!--"
			// and offset 30, start is 16, so a match may start at 16 at the latest; a negative
			// start gives -1.
			int start = Math.Min(offset, content.Length - needle.Length);
			if (start < 0)
			{
				return -1;
			}
			return content.LastIndexOf(needle, start + needle.Length - 1, StringComparison.Ordinal);
		}

		private bool endingMultiLineComment(string content, int startOffset, int endOffset)
		{
			int num = indexOf(content, getEndDelimiter(), startOffset);
			if (num < 0 || num > endOffset)
			{
				return false;
			}
			setMultiLineComment(false);
			return true;
		}

		private bool startingMultiLineComment(string content, int startOffset, int endOffset)
		{
			int num = indexOf(content, getStartDelimiter(), startOffset);
			if (num < 0 || num > endOffset)
			{
				return false;
			}
			setMultiLineComment(true);
			return true;
		}

		private void checkForTokens(string content, int startOffset, int endOffset)
		{
			while (startOffset <= endOffset)
			{
				// When a run of delimiters reaches the line's last character, the scan ends.
				while (isDelimiter(content.Substring(startOffset, 1)))
				{
					if (startOffset >= endOffset)
					{
						return;
					}
					startOffset++;
				}
				if (isQuoteDelimiter(content.Substring(startOffset, 1)))
				{
					// Each handler returns the next index to scan, skipping the character that
					// ended the token.
					startOffset = getQuoteToken(content, startOffset, endOffset);
				}
				else
				{
					startOffset = getOtherToken(content, startOffset, endOffset);
				}
			}
		}

		protected internal virtual bool isDelimiter(string character)
		{
			string text = ";{}()[]+/%<=>!&|^~*";
			// Hyphens, dots and quotes are not delimiters, so "data-x" is a single token.
			if (java.lang.Character.isWhitespace(character[0]) || text.IndexOf(character, StringComparison.Ordinal) != -1)
			{
				return true;
			}
			return false;
		}

		protected internal virtual bool isQuoteDelimiter(string character)
		{
			string text = "\"'";
			if (text.IndexOf(character, StringComparison.Ordinal) < 0)
			{
				return false;
			}
			return true;
		}

		private int getQuoteToken(string content, int startOffset, int endOffset)
		{
			string text = content.Substring(startOffset, 1);
			string escapeString = getEscapeString(text);
			int num = startOffset;
			// Escaped quotes are skipped first. For the text "a\"b" in double quotes starting at
			// 0, the escape at 2 moves num to 3, the closing quote is found at 5, six characters
			// are styled and 6 is returned. A quote left open styles through the line's end.
			for (int num2 = indexOfFrom(content, escapeString, num + 1); num2 > -1 && num2 < endOffset; num2 = indexOfFrom(content, escapeString, num))
			{
				num = num2 + 1;
			}
			int num3 = indexOfFrom(content, text, num + 1);
			if (num3 < 0 || num3 > endOffset)
			{
				num = endOffset;
			}
			else
			{
				num = num3;
			}
			setCharacterAttributes(startOffset, num - startOffset + 1, quote, false);
			return num + 1;
		}

		private int getOtherToken(string content, int startOffset, int endOffset)
		{
			int num = startOffset + 1;
			while (num <= endOffset)
			{
				if (isDelimiter(content.Substring(num, 1)))
				{
					break;
				}
				num++;
			}
			// The token runs up to the next delimiter or the line's end. Keywords win over
			// attributes, so "title", which is both an HTML tag and an attribute, gets keyword
			// colour. The match is case-sensitive against lowercase sets, so "HREF" stays normal.
			string text = content.Substring(startOffset, num - startOffset);
			if (isKeyword(text))
			{
				setCharacterAttributes(startOffset, num - startOffset, keyword, false);
			}
			else if (isAttribute(text))
			{
				setCharacterAttributes(startOffset, num - startOffset, attribute, false);
			}
			return num + 1;
		}

		protected internal virtual string getEscapeString(string quoteDelimiter)
		{
			return new java.lang.StringBuilder().append("\\").append(quoteDelimiter).toString();
		}

		protected internal virtual bool isKeyword(string token)
		{
			return keywords.contains(token);
		}

		protected internal virtual bool isAttribute(string token)
		{
			return attributes.contains(token);
		}

		private string getLine(string content, int offset)
		{
			int elementIndex = rootElement.getElementIndex(offset);
			Element element = rootElement.getElement(elementIndex);
			int startOffset = element.getStartOffset();
			int endOffset = element.getEndOffset();
			// The length excludes the trailing newline.
			return content.Substring(startOffset, endOffset - 1 - startOffset);
		}

		public SyntaxDocument()
		{
			rootElement = getDefaultRootElement();
			// This is Swing's end-of-line property, which fixes "\n" as the line separator.
			putProperty("__EndOfLine__", "\n");
			normal = new SimpleAttributeSet();
			StyleConstants.setForeground(normal, Color.black);
			comment = new SimpleAttributeSet();
			StyleConstants.setForeground(comment, Color.gray);
			StyleConstants.setItalic(comment, true);
			keyword = new SimpleAttributeSet();
			StyleConstants.setForeground(keyword, new Color(91, 9, 112));
			StyleConstants.setBold(keyword, true);
			attribute = new SimpleAttributeSet();
			StyleConstants.setForeground(attribute, Color.blue);
			quote = new SimpleAttributeSet();
			StyleConstants.setForeground(quote, Color.red);
			keywords = new HashSet();
			HTML.Tag[] array = HTML.Tag.values();
			int i = 0;
			int num = array.Length;
			while (i < num)
			{
				HTML.Tag tag = array[i];
				string text = tag.ToString().ToLower();
				// The pseudo tag for text content is left out, so the word "content" is not
				// coloured as a keyword.
				if (text != "content")
				{
					keywords.add(text);
				}
				i++;
			}
			attributes = new HashSet();
			HTML.Attribute[] array2 = HTML.Attribute.values();
			int j = 0;
			int num2 = array2.Length;
			while (j < num2)
			{
				HTML.Attribute attr = array2[j];
				string text2 = attr.ToString().ToLower();
				attributes.add(text2);
				j++;
			}
		}

		public override void insertString(int offset, string str, AttributeSet a)
		{
			base.insertString(offset, str, a);
			processChangedLines(offset, str.Length);
		}

		public override void remove(int offset, int length)
		{
			base.remove(offset, length);
			// The removed text is gone, so only the line now holding offset is re-highlighted,
			// plus any follow-up work after it.
			processChangedLines(offset, 0);
		}
	}
}
