namespace cytanor.report.layout
{
	/// <summary>
	/// Reads the simple HTML of a report's HTML text fields (text interpretation 1) for
	/// <see cref="RichTextLayout"/>: tags as numbers, their attributes as numbers with typed
	/// values, and runs of text with entities decoded and white space collapsed.
	/// Tag numbers: 1 span, 2 b, 3 strong, 4 i, 9 em, 18 cite, 20 var, 21 dfn, 22 address, 5 u,
	/// 12 ins, 6 s, 7 strike, 13 del, 8 font, 10 big, 11 small, 14 tt, 15 code, 16 kbd, 17 samp,
	/// 19 pre, 26 p, 28 div, 29 br (and a line end inside pre), 30 ol, 31 ul, 32 menu, 33 dir,
	/// 34 dl, 35 li, 40 img, 60 an element whose content is skipped (head, title, script, style),
	/// 61 a declaration (&lt;!...&gt;), 62 a comment, 63 a processing instruction, 101-106 h1-h6;
	/// 0 any other tag, -1 no tag here.
	/// Attribute numbers: 101 face, 102 color, 103 size, 104 align, 105 type, 106 start,
	/// 107 value, 108 src, 109 width, 110 height, 0 any other, 100 the end of the tag.
	/// </summary>
	public sealed class HtmlTokenizer : java.lang.Object
	{
		private readonly string text;

		/// <summary>The read position in the text.</summary>
		internal int position;

		private static readonly java.util.HashMap tags = new java.util.HashMap();

		private static readonly java.util.HashMap attributes = new java.util.HashMap();

		static HtmlTokenizer()
		{
			object[] tagCodes =
			{
				"span", 1, "b", 2, "strong", 3, "i", 4, "u", 5, "s", 6, "strike", 7, "font", 8, "em", 9,
				"big", 10, "small", 11, "ins", 12, "del", 13, "tt", 14, "code", 15, "kbd", 16, "samp", 17,
				"cite", 18, "pre", 19, "var", 20, "dfn", 21, "address", 22, "p", 26, "div", 28, "br", 29,
				"ol", 30, "ul", 31, "menu", 32, "dir", 33, "dl", 34, "li", 35, "img", 40,
				"head", 60, "title", 60, "script", 60, "style", 60,
				"h1", 101, "h2", 102, "h3", 103, "h4", 104, "h5", 105, "h6", 106
			};
			for (int i = 0; i < tagCodes.Length; i += 2)
			{
				tags.put(tagCodes[i], java.lang.Integer.valueOf((int)tagCodes[i + 1]));
			}
			object[] attributeCodes =
			{
				"face", 101, "color", 102, "size", 103, "align", 104, "type", 105, "start", 106,
				"value", 107, "src", 108, "width", 109, "height", 110
			};
			for (int i = 0; i < attributeCodes.Length; i += 2)
			{
				attributes.put(attributeCodes[i], java.lang.Integer.valueOf((int)attributeCodes[i + 1]));
			}
		}

		public HtmlTokenizer(string text)
		{
			this.text = text ?? "";
		}

		public bool IsAtEnd()
		{
			return position >= text.Length;
		}

		/// <summary>True when a tag starts at i: '&lt;' followed by a letter, '/', '!' or '?'.</summary>
		private bool IsTagStart(int i)
		{
			if (i + 1 >= text.Length || text[i] != '<')
			{
				return false;
			}
			char c = text[i + 1];
			return char.IsLetter(c) || c == '/' || c == '!' || c == '?';
		}

		/// <summary>
		/// Reads the tag at the position and returns its number, the position left after the tag
		/// name (before the attributes); isEnd[0] tells an end tag. Tags read the same way in
		/// preformatted text (outlined), whose line ends stay in the text. -1 when no tag starts here.
		/// </summary>
		public int ReadTag(bool[] isEnd, bool outlined)
		{
			isEnd[0] = false;
			if (!IsTagStart(position))
			{
				return -1;
			}
			char c = text[position + 1];
			if (c == '!')
			{
				if (string.CompareOrdinal(text, position, "<!--", 0, 4) == 0)
				{
					return 62;
				}
				return 61;
			}
			if (c == '?')
			{
				return 63;
			}
			position++;
			if (c == '/')
			{
				isEnd[0] = true;
				position++;
			}
			int start = position;
			while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == ':' || text[position] == '-'))
			{
				position++;
			}
			string name = java.lang.String.instancehelper_toLowerCase(text.Substring(start, position - start));
			java.lang.Integer code = (java.lang.Integer)tags.get(name);
			return code == null ? 0 : code.intValue();
		}

		/// <summary>Moves past the end of the current tag ('&gt;').</summary>
		public void SkipTagEnd()
		{
			int end = text.IndexOf('>', System.Math.Min(position, text.Length));
			position = end < 0 ? text.Length : end + 1;
		}

		/// <summary>Moves to the start of the next tag.</summary>
		public void SkipToNextTag()
		{
			while (position < text.Length && !IsTagStart(position))
			{
				position++;
			}
		}

		/// <summary>Moves past a comment (to after "--&gt;").</summary>
		public void SkipSpecialSectionA()
		{
			int end = text.IndexOf("-->", position + 4 <= text.Length ? position + 4 : text.Length, System.StringComparison.Ordinal);
			position = end < 0 ? text.Length : end + 3;
		}

		/// <summary>Moves past a declaration such as a document type (to after '&gt;').</summary>
		public void SkipSpecialSectionB()
		{
			SkipTagEnd();
		}

		/// <summary>Moves past a processing instruction (to after "?&gt;").</summary>
		public void SkipSpecialSectionC()
		{
			int end = text.IndexOf("?>", System.Math.Min(position + 2, text.Length), System.StringComparison.Ordinal);
			position = end < 0 ? text.Length : end + 2;
		}

		private void SkipSpaces()
		{
			while (position < text.Length && char.IsWhiteSpace(text[position]))
			{
				position++;
			}
		}

		/// <summary>
		/// The number of the next attribute of the tag, the position left at its value; 100 at the
		/// end of the tag, which is then passed.
		/// </summary>
		public int NextAttribute()
		{
			SkipSpaces();
			if (position >= text.Length)
			{
				return 100;
			}
			if (text[position] == '>')
			{
				position++;
				return 100;
			}
			if (text[position] == '/' && position + 1 < text.Length && text[position + 1] == '>')
			{
				position += 2;
				return 100;
			}
			int start = position;
			while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '=' && text[position] != '>' && text[position] != '/')
			{
				position++;
			}
			if (position == start)
			{
				// A stray character such as a lone '/' is passed over.
				position++;
				return 0;
			}
			string name = java.lang.String.instancehelper_toLowerCase(text.Substring(start, position - start));
			SkipSpaces();
			if (position < text.Length && text[position] == '=')
			{
				position++;
				SkipSpaces();
			}
			java.lang.Integer code = (java.lang.Integer)attributes.get(name);
			return code == null ? 0 : code.intValue();
		}

		/// <summary>True when the position is at an attribute value (not at the next attribute or the tag end).</summary>
		private bool AtValue()
		{
			return position < text.Length && PreviousNonSpace() == '=';
		}

		private char PreviousNonSpace()
		{
			int i = position - 1;
			while (i >= 0 && char.IsWhiteSpace(text[i]))
			{
				i--;
			}
			return i >= 0 ? text[i] : '\0';
		}

		/// <summary>The attribute value at the position, quoted or not; entities decoded when asked.</summary>
		public string ReadStringValue(bool decode)
		{
			if (!AtValue())
			{
				return "";
			}
			string value;
			char c = text[position];
			if (c == '"' || c == '\'')
			{
				int end = text.IndexOf(c, position + 1);
				if (end < 0)
				{
					end = text.Length;
				}
				value = text.Substring(position + 1, end - position - 1);
				position = System.Math.Min(end + 1, text.Length);
			}
			else
			{
				int start = position;
				while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '>')
				{
					position++;
				}
				value = text.Substring(start, position - start);
			}
			return decode ? System.Net.WebUtility.HtmlDecode(value) : value;
		}

		/// <summary>Passes over the value of an attribute that is not read.</summary>
		public void SkipValue()
		{
			ReadStringValue(false);
		}

		/// <summary>A colour value as RGB: "#rrggbb", "#rgb" or a colour name.</summary>
		public int ReadColorValue()
		{
			string value = java.lang.String.instancehelper_trim(ReadStringValue(true));
			if (value.StartsWith("#"))
			{
				value = value.Substring(1);
				if (value.Length == 3)
				{
					value = new string(new[] { value[0], value[0], value[1], value[1], value[2], value[2] });
				}
				return java.lang.Integer.parseInt(value, 16);
			}
			switch (java.lang.String.instancehelper_toLowerCase(value))
			{
				case "black": return 0x000000;
				case "white": return 0xFFFFFF;
				case "red": return 0xFF0000;
				case "lime": return 0x00FF00;
				case "green": return 0x008000;
				case "blue": return 0x0000FF;
				case "yellow": return 0xFFFF00;
				case "aqua": case "cyan": return 0x00FFFF;
				case "fuchsia": case "magenta": return 0xFF00FF;
				case "silver": return 0xC0C0C0;
				case "gray": case "grey": return 0x808080;
				case "maroon": return 0x800000;
				case "olive": return 0x808000;
				case "navy": return 0x000080;
				case "purple": return 0x800080;
				case "teal": return 0x008080;
				case "orange": return 0xFFA500;
			}
			// Digits without '#' are read as hexadecimal, as browsers do.
			return java.lang.Integer.parseInt(value, 16);
		}

		/// <summary>An alignment: 1 left, 2 center, 3 right, 4 justify (left for anything else).</summary>
		public int ReadAlignmentValue()
		{
			switch (java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(ReadStringValue(true))))
			{
				case "center":
				case "middle":
					return 2;
				case "right":
					return 3;
				case "justify":
					return 4;
			}
			return 1;
		}

		/// <summary>A bullet type: 0 disc, 1 square, 2 circle.</summary>
		public int ReadBulletValue()
		{
			switch (java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(ReadStringValue(true))))
			{
				case "square":
					return 1;
				case "circle":
					return 2;
			}
			return 0;
		}

		/// <summary>A numbering type: 5 "1", 6 "I", 7 "i", 8 "a", 9 "A".</summary>
		public int ReadNumberingValue()
		{
			switch (java.lang.String.instancehelper_trim(ReadStringValue(true)))
			{
				case "I":
					return 6;
				case "i":
					return 7;
				case "a":
					return 8;
				case "A":
					return 9;
			}
			return 5;
		}

		public int ReadIntValue()
		{
			return java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(ReadStringValue(true)));
		}

		/// <summary>
		/// The text up to the next tag, entities decoded. Outside preformatted text white space
		/// runs become one space, and a leading space is dropped at the start of a line or after a
		/// text that ended with one; preformatted text (outlined) is kept as it is, line ends included.
		/// Null when there is no text here.
		/// </summary>
		public string ReadText(bool outlined, bool skipLeadingSpace, bool endsWithSpace)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			bool space = skipLeadingSpace || endsWithSpace;
			while (position < text.Length && !IsTagStart(position))
			{
				char c = text[position];
				if (outlined)
				{
					if (c != '\r')
					{
						sb.Append(c);
					}
				}
				else if (char.IsWhiteSpace(c))
				{
					if (!space)
					{
						sb.Append(' ');
						space = true;
					}
				}
				else
				{
					sb.Append(c);
					space = false;
				}
				position++;
			}
			if (sb.Length == 0)
			{
				return null;
			}
			string result = sb.ToString();
			return result.IndexOf('&') < 0 ? result : System.Net.WebUtility.HtmlDecode(result);
		}
	}
}
