/*
 * Tracks the formatting and parsing state of one nested brace group while the parser reads RTF
 * text into report layout data. Each instance is built with its parent group and copies the
 * parent's character and paragraph state, or resets to the parser's defaults when it has no
 * parent, so formatting set inside a group stays on that instance. HandleGroupStart fixes the
 * group type, and HandleControlWord then routes each control word by that type to the document,
 * font-table, color-table, numbering or picture handlers. FinishGroup and CloseGroup move
 * collected text into the parser's font table, color list and numbering data. Most handlers write
 * to the shared RtfParser and raise its text-break flag when visible formatting changes.
 */
using cytanor.report;

namespace cytanor.report.layout
{
	public class RtfGroupState : global::java.lang.Object
	{
		/// <summary>
		/// Set only for picture groups: true when there is no parent or the parent's type is not
		/// 61.
		/// </summary>
		private bool pictureAtTopLevel;

		/// <summary>
		/// Starts at 1 and is replaced through setGroupType; HandleControlWord, FinishGroup and
		/// CloseGroup all branch on it.
		/// </summary>
		internal int GroupType;

		/// <summary>
		/// -1 means no font-table entry is pending; StoreFontEntry puts it back to -1 once an entry
		/// is stored.
		/// </summary>
		internal int FontNumber;

		private bool groupTypeSet;

		internal RtfGroupState Parent;

		internal int Depth;

		private RtfParser parser;

		/// <summary>
		/// Set to 3 together with the parser's ParseMode when a picture group starts.
		/// </summary>
		internal int PendingMark;

		internal int FontIndex;

		internal string FontName;

		internal bool IsBold;

		internal bool IsItalic;

		internal bool IsUnderlined;

		internal bool IsStrikethrough;

		/// <summary>
		/// Holds the size parameter times ten, so a parameter of 12 is stored as 120.
		/// </summary>
		internal int FontSizeTwips;

		/// <summary>
		/// In font-table groups this takes the value of keyword 110; elsewhere it is copied from
		/// the selected RtfFont through GetFontIndex.
		/// </summary>
		internal int FontSize;

		internal int Alignment;

		/// <summary>
		/// The index into the parser's FontIds list that produced the current color; red, green and
		/// blue below are packed by GetColor.
		/// </summary>
		private int colorIndex;

		private int red;

		private int green;

		private int blue;

		internal bool InList;

		internal int FirstLineIndent;

		internal int LeftIndent;

		internal int TabPosition;

		internal LayoutConfig ListInfo;

		internal int ListNumber;

		internal int ListIndex;

		internal bool IsListPending;

		/// <summary>
		/// Starts at 1, changed by keyword 301, and copied into LastCharCode after each character
		/// appended by keyword 300.
		/// </summary>
		internal int SpacingMode;

		internal int LastCharCode;

		/// <summary>
		/// Applies control words in groups of type -1 and 1; the keyword is the numeric code from
		/// RtfKeyword, and unlisted codes are ignored.
		/// </summary>
		private void HandleDocumentControl(int value, bool hasParam, int keyword)
		{
			switch (keyword)
			{
				case 3:
				{
					LeftIndent = value;
					return;
				}
				case 5:
				{
					FirstLineIndent = value;
					return;
				}
				case 20:
				{
					Alignment = 1;
					// Each alignment keyword raises the parser's text-break flag, even when the
					// alignment already has that value.
					parser.SetTextBreakPending(true);
					return;
				}
				case 21:
				{
					Alignment = 2;
					parser.SetTextBreakPending(true);
					return;
				}
				case 22:
				{
					Alignment = 3;
					parser.SetTextBreakPending(true);
					return;
				}
				case 23:
				{
					Alignment = 4;
					parser.SetTextBreakPending(true);
					return;
				}
				case 30:
				{
					parser.CloseParagraph();
					return;
				}
				case 31:
				{
					ResetParagraphFormat();
					parser.SetTextBreakPending(true);
					return;
				}
				case 32:
				{
					parser.AppendIndentSpaces();
					return;
				}
				case 33:
				{
					LeftIndent = value;
					return;
				}
				case 34:
				{
					TabPosition = value;
					return;
				}
				case 40:
				{
					parser.CloseParagraphAlt();
					return;
				}
				case 100:
				{
					if (!hasParam)
					{
						throw new global::java.lang.RuntimeException("default font not defined");
					}
					// Sets the parser's FontLookupIndex, which ResetCharacterFormat later copies
					// into FontIndex.
					parser.FontLookupIndex = value;
					return;
				}
				case 114:
				{
					if (!hasParam)
					{
						throw new global::java.lang.RuntimeException("font size not defined");
					}
					// Returning early when the index is unchanged keeps the text-break flag from
					// being raised.
					if (value == FontIndex)
					{
						return;
					}
					// Accepts the index only when it is non-negative, below the font table size
					// and present in the table under the key "f" plus the number.
					RtfFont font = (RtfFont)parser.GetFontTable().get(new global::java.lang.StringBuilder().append("f").append(value).toString());
					if (value >= 0 && value != FontIndex && parser.GetFontTable().size() > value && font != null)
					{
						FontIndex = value;
						FontSize = font.GetFontIndex();
						FontName = font.getFontName();
					}
					else
					{
						// A rejected index falls back to 0 and still raises the break flag; for
						// example, a value of 7 with a five-entry table fails the size check.
						FontIndex = 0;
					}
					parser.SetTextBreakPending(true);
					return;
				}
				case 115:
				{
					if (!hasParam)
					{
						throw new global::java.lang.RuntimeException("font size not defined");
					}
					// For example, a parameter of 12 gives 120, and an unchanged result returns
					// without raising the break flag.
					int sizeTwips = value * 10;
					if (sizeTwips == FontSizeTwips)
					{
						return;
					}
					FontSizeTwips = sizeTwips;
					parser.SetTextBreakPending(true);
					return;
				}
				case 116:
				{
					if (!hasParam)
					{
						throw new global::java.lang.RuntimeException("font size not defined");
					}
					// The parameter indexes the parser's FontIds list, whose entries are packed
					// colors in the layout GetColor uses. An out-of-range index resets the color
					// to 0 without raising the break flag.
					if (value >= 0 && parser.FontIds != null && parser.FontIds.size() > value)
					{
						int newColor = parser.FontIds.elementAt(value);
						int currentColor = GetColor();
						if (newColor != currentColor)
						{
							colorIndex = value;
							SetColor(newColor);
							parser.SetTextBreakPending(true);
						}
					}
					else
					{
						colorIndex = 0;
						SetColor(0);
					}
					return;
				}
				case 117:
				{
					bool bold = ReadFlag(hasParam, value);
					if (bold == IsBold)
					{
						return;
					}
					IsBold = bold;
					parser.SetTextBreakPending(true);
					return;
				}
				case 118:
				{
					bool italic = ReadFlag(hasParam, value);
					if (italic == IsItalic)
					{
						return;
					}
					IsItalic = italic;
					parser.SetTextBreakPending(true);
					return;
				}
				case 119:
				case 120:
				{
					// Keyword 120 always clears underlining, whatever its parameter; keyword 119
					// reads the flag through ReadFlag.
					bool underlined = (keyword != 120) && ReadFlag(hasParam, value);
					if (underlined == IsUnderlined)
					{
						return;
					}
					IsUnderlined = underlined;
					parser.SetTextBreakPending(true);
					return;
				}
				case 122:
				{
					bool strikethrough = ReadFlag(hasParam, value);
					if (strikethrough == IsStrikethrough)
					{
						return;
					}
					IsStrikethrough = strikethrough;
					parser.SetTextBreakPending(true);
					return;
				}
				case 125:
				{
					ResetCharacterFormat();
					parser.SetTextBreakPending(true);
					return;
				}
				case 201:
				{
					// The parameter is kept both as ListIndex and as the current element's spacing
					// before the numeration is selected.
					InList = true;
					LayoutConfig element = parser.CurrentElement;
					ListIndex = value;
					element.spacing = value;
					parser.SelectNumeration(value);
					return;
				}
				case 212:
				{
					InList = true;
					LayoutConfig element = parser.CurrentElement;
					ListNumber = value;
					element.indent = value;
					return;
				}
				case 213:
				{
					InList = true;
					return;
				}
				case 300:
				{
					// Masking keeps the low 16 bits, so a parameter of -3913 becomes 61623 before
					// the cast to char.
					int charCode = 0xFFFF & value;
					parser.AppendChar((char)charCode);
					LastCharCode = SpacingMode;
					return;
				}
				case 301:
				{
					SpacingMode = value;
					return;
				}
				case 302:
				{
					parser.CodePage = value;
					return;
				}
			}
		}

		/// <summary>
		/// Used only in font-table and font-entry groups. Keyword 110 stores the value in FontSize
		/// and turns on the parser's font-table flag for the values 128, 134 and 136; keyword 114
		/// starts a new font entry.
		/// </summary>
		private void HandleFontControl(int value, bool hasParam, int keyword)
		{
			switch (keyword)
			{
				case 110:
				{
					FontSize = value;
					if (FontSize == 128 || FontSize == 134 || FontSize == 136)
					{
						parser.SetFontTableActive(true);
					}
					break;
				}
				case 114:
				{
					BeginFontEntry(value, hasParam);
					break;
				}
			}
		}

		/// <summary>
		/// Any control word in a color group must carry a parameter, or this throws; only keywords
		/// 51, 52 and 53 store a channel.
		/// </summary>
		private void HandleColorControl(int value, bool hasParam, int keyword)
		{
			if (!hasParam)
			{
				throw new global::java.lang.RuntimeException("color not defined");
			}
			switch (keyword)
			{
				case 51:
				{
					red = value;
					break;
				}
				case 52:
				{
					green = value;
					break;
				}
				case 53:
				{
					blue = value;
					break;
				}
			}
		}

		/// <summary>
		/// Copies the character, paragraph and list fields from the parent. TabPosition,
		/// SpacingMode and PendingMark are not copied and keep the constructor's values. A root
		/// group reads the parser defaults instead, so those defaults must be set before the root
		/// state is created.
		/// </summary>
		private void InheritFromParent()
		{
			if (Parent == null)
			{
				ResetCharacterFormat();
				ResetParagraphFormat();
			}
			else
			{
				FontIndex = Parent.FontIndex;
				FontName = Parent.FontName;
				IsBold = Parent.IsBold;
				IsItalic = Parent.IsItalic;
				IsUnderlined = Parent.IsUnderlined;
				IsStrikethrough = Parent.IsStrikethrough;
				FontSizeTwips = Parent.FontSizeTwips;
				FontSize = Parent.FontSize;
				red = Parent.red;
				green = Parent.green;
				blue = Parent.blue;
				colorIndex = Parent.colorIndex;
				Alignment = Parent.Alignment;
				InList = Parent.InList;
				FirstLineIndent = Parent.FirstLineIndent;
				LeftIndent = Parent.LeftIndent;
				ListInfo = Parent.ListInfo;
				ListNumber = Parent.ListNumber;
				ListIndex = Parent.ListIndex;
				IsListPending = Parent.IsListPending;
				LastCharCode = Parent.LastCharCode;
			}
		}

		private void SetColor(int i)
		{
			// Unpacks the low byte to red, the next byte to green and the third byte to blue;
			// 0x336699 gives red 153, green 102 and blue 51.
			red = i & 0xFF;
			green = (i & 0xFF00) >> 8;
			blue = (i & 0xFF0000) >> 16;
		}

		private bool ReadFlag(bool hasParam, int i)
		{
			// With no parameter the flag is on; a parameter of 0 turns it off, 1 turns it on, and
			// any other value throws.
			bool result = true;
			if (hasParam)
			{
				if (i == 0)
				{
					result = false;
				}
				else
				{
					if (i != 1)
					{
						string message = new global::java.lang.StringBuilder().append("font param not valid: ").append(i).toString();
						throw new global::java.lang.RuntimeException(message);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Also records that a type was set, which HasGroupTypeSet reports.
		/// </summary>
		internal virtual void setGroupType(int groupType)
		{
			GroupType = groupType;
			groupTypeSet = true;
		}

		/// <summary>
		/// A still-pending entry is stored first, so several entries declared in one group are each
		/// kept. A missing parameter is logged as an error, and number 0 is used.
		/// </summary>
		private void BeginFontEntry(int i, bool hasParam)
		{
			if (FontNumber != -1)
			{
				StoreFontEntry();
			}
			if (hasParam)
			{
				FontNumber = i;
			}
			else
			{
				BaseUtils.error("rtf parser: font number not defined");
				FontNumber = 0;
			}
		}

		/// <summary>
		/// A root group never reports a change. Otherwise the font, style flags, size, color
		/// channels, color index and alignment are compared with the parent; the indent and list
		/// fields are not compared.
		/// </summary>
		private bool HasFormattingChanged()
		{
			bool changed = false;
			if (Parent != null)
			{
				changed = !((FontIndex == Parent.FontIndex && java.lang.String.instancehelper_equals(FontName, Parent.FontName)) && IsBold == Parent.IsBold && IsItalic == Parent.IsItalic && IsUnderlined == Parent.IsUnderlined && IsStrikethrough == Parent.IsStrikethrough && FontSizeTwips == Parent.FontSizeTwips && red == Parent.red && green == Parent.green && blue == Parent.blue && colorIndex == Parent.colorIndex && Alignment == Parent.Alignment);
			}
			return changed;
		}

		/// <summary>
		/// Restores character formatting from the parser defaults. FontSize is not touched here,
		/// and the color comes from unpacking BaseFontId.
		/// </summary>
		private void ResetCharacterFormat()
		{
			FontIndex = parser.FontLookupIndex;
			FontName = parser.FontFamily;
			IsBold = parser.DefaultBold;
			IsItalic = parser.DefaultItalic;
			IsUnderlined = parser.DefaultUnderline;
			IsStrikethrough = parser.DefaultStrikethrough;
			FontSizeTwips = parser.DefaultFontSize;
			SetColor(parser.BaseFontId);
		}

		private void ResetParagraphFormat()
		{
			Alignment = parser.DefaultColor;
			InList = false;
			FirstLineIndent = 0;
			LeftIndent = 0;
			TabPosition = 0;
			ListIndex = 0;
			ListNumber = 0;
		}

		private int GetColor()
		{
			// Packs the channels back in SetColor's layout, so a SetColor followed by GetColor
			// returns the same low 24 bits.
			return blue << 16 | green << 8 | red;
		}

		/// <summary>
		/// Logs a warning for a first-line indent of zero or more, a negative left indent, or a tab
		/// position that differs from the left indent; it returns false if any check fails.
		/// </summary>
		private bool CheckListIndents()
		{
			bool valid = true;
			if (FirstLineIndent >= 0)
			{
				BaseUtils.warning(new global::java.lang.StringBuilder().append("rtf parser: first line indent ").append(FirstLineIndent).toString());
				valid = false;
			}
			if (LeftIndent < 0)
			{
				BaseUtils.warning(new global::java.lang.StringBuilder().append("rtf parser: left indent ").append(LeftIndent).toString());
				valid = false;
			}
			if (TabPosition != LeftIndent)
			{
				BaseUtils.warning(new global::java.lang.StringBuilder().append("rtf parser: left indent ").append(LeftIndent).append(" <> tab=").append(TabPosition).toString());
				valid = false;
			}
			return valid;
		}

		private void StoreFontEntry()
		{
			// An entry is stored only while a number is pending and the name is non-empty;
			// otherwise FontNumber stays pending. Font number 2 is stored under the key "f2",
			// which is the key the document handler's font lookup builds.
			if (FontNumber != -1 && FontName != null && java.lang.String.instancehelper_length(FontName) > 0)
			{
				string key = new global::java.lang.StringBuilder().append("f").append(FontNumber).toString();
				RtfFont font = new RtfFont(FontName, FontSize);
				parser.GetFontTable().put(key, font);
				FontNumber = -1;
			}
		}

		/// <summary>
		/// The parser and parent are assigned before InheritFromParent runs because that method
		/// reads both.
		/// </summary>
		internal RtfGroupState(RtfParser parser, RtfGroupState parent, int depth)
		{
			pictureAtTopLevel = false;
			GroupType = 1;
			FontNumber = -1;
			groupTypeSet = false;
			PendingMark = 0;
			InList = false;
			IsListPending = false;
			SpacingMode = 1;
			this.parser = parser;
			Parent = parent;
			Depth = depth;
			InheritFromParent();
		}

		internal virtual bool HandleGroupStart(int groupType, int value, bool hasParam)
		{
			// Every group start clears the parser's ParseMode; only picture groups set it again.
			parser.ParseMode = 0;
			switch (groupType)
			{
				case 4:
				{
					parser.TextBuffer.setLength(0);
					break;
				}
				case 5:
				{
					// A font-entry group is accepted only directly inside a font-table group;
					// otherwise this returns false and no type is recorded.
					if (Parent == null || Parent.GroupType != 4)
					{
						if (BaseUtils.isParanoid())
						{
							BaseUtils.paranoid("super group not defined");
						}
						return false;
					}
					BeginFontEntry(value, hasParam);
					parser.TextBuffer.setLength(0);
					break;
				}
				case 6:
				{
					parser.TextBuffer.setLength(0);
					break;
				}
				case 1:
				{
					break;
				}
				case 0:
				{
					parser.SkipContent = true;
					break;
				}
				case 20:
				case 22:
				{
					InList = true;
					// A fresh LayoutConfig is seeded from the inherited list numbers. This case
					// writes to Parent, so it needs a parent group.
					parser.CurrentElement = new LayoutConfig();
					parser.CurrentElement.spacing = ListIndex;
					parser.CurrentElement.indent = ListNumber;
					Parent.InList = true;
					break;
				}
				case 13:
				{
					parser.TextBuffer.setLength(0);
					break;
				}
				case 14:
				{
					parser.AddNumeration();
					break;
				}
				case 15:
				{
					// Each list-level group moves the current numeration to its next level slot.
					parser.CurrentNumeration.CurrentLevel++;
					break;
				}
				case 16:
				{
					break;
				}
				case 17:
				{
					break;
				}
				case 24:
				{
					break;
				}
				case 25:
				{
					parser.TextBuffer.setLength(0);
					break;
				}
				case 55:
				{
					parser.InitPendingFlag();
					break;
				}
				case 56:
				case 57:
				{
					break;
				}
				case 60:
				{
					pictureAtTopLevel = Parent == null || Parent.GroupType != 61;
					parser.BeginPicture(pictureAtTopLevel);
					parser.ParseMode = (PendingMark = 3);
					break;
				}
				case 61:
				case 62:
				case 64:
				case 65:
				{
					break;
				}
				default:
				{
					// Unknown group types return false and leave GroupType and groupTypeSet
					// unchanged.
					return false;
				}
			}
			setGroupType(groupType);
			return true;
		}

		internal virtual bool HasGroupTypeSet()
		{
			return groupTypeSet;
		}

		/// <summary>
		/// Color groups pack the collected channels, pass the color to the parser and zero the
		/// channels for the next entry. Font groups flush the parser's pending bytes, take the
		/// trimmed text as the font name and store the entry.
		/// </summary>
		internal virtual void FinishGroup()
		{
			switch (GroupType)
			{
				case 6:
				{
					int color = GetColor();
					parser.AddFontIndex(color);
					blue = (green = (red = 0));
					break;
				}
				case 4:
				case 5:
				{
					parser.FlushByteBuffer();
					FontName = java.lang.String.instancehelper_trim(parser.TextBuffer.toString());
					parser.TextBuffer.setLength(0);
					StoreFontEntry();
					break;
				}
			}
		}

		internal virtual void CloseGroup()
		{
			switch (GroupType)
			{
				case -1:
				{
					// A group of unknown type directly inside a picture group clears the parser's
					// picture buffer.
					if (Parent != null && Parent.GroupType == 60)
					{
						parser.ResetPictureBuffer();
					}
					if (HasFormattingChanged())
					{
						parser.SetTextBreakPending(true);
					}
					break;
				}
				case 4:
				{
					parser.ApplyFontName();
					break;
				}
				case 6:
				{
					// Slot 0 of FontIds is always set to BaseFontId, either by replacing it or by
					// adding it; GetColorIndex falls back to that slot.
					if (parser.FontIds.size() > 0)
					{
						parser.FontIds.setElementAt(parser.BaseFontId, 0);
					}
					else
					{
						parser.FontIds.addElement(parser.BaseFontId);
					}
					break;
				}
				case 16:
				{
					// The first buffered character is a count, and only counts from 1 to 9 are
					// used. For a count of 3, characters 1 through 3 are copied into a
					// three-element prefix array for the current level.
					int count = parser.TextBuffer.charAt(0);
					if (count > 0 && count < 10)
					{
						int[] levelText = new int[count];
						parser.CurrentNumeration.Prefixes[parser.CurrentNumeration.CurrentLevel] = levelText;
						for (int i = 0; i < count; i++)
						{
							levelText[i] = parser.TextBuffer.charAt(1 + i);
						}
						// When the level has no numbering type yet (-1) and its first prefix code
						// is 111, the level's type becomes 2.
						if (parser.CurrentNumeration.NumberingTypes[parser.CurrentNumeration.CurrentLevel] == -1 && count > 0)
						{
							int firstChar = 0xFFFF & levelText[0];
							if (firstChar == 111)
							{
								parser.CurrentNumeration.NumberingTypes[parser.CurrentNumeration.CurrentLevel] = 2;
							}
						}
					}
					parser.TextBuffer.setLength(0);
					break;
				}
				case 17:
				{
					int length;
					// Scans up to the first whitespace character or character code 59; for
					// example, codes 2 and 4 before code 59 are stored as suffixes 1 and 3.
					for (length = 0; length < parser.TextBuffer.length(); length++)
					{
						int c = parser.TextBuffer.charAt(length);
						if (java.lang.Character.isWhitespace((char)c))
						{
							break;
						}
						if (c == 59)
						{
							break;
						}
					}
					if (length > 0)
					{
						int[] levelNumbers = new int[length];
						parser.CurrentNumeration.Suffixes[parser.CurrentNumeration.CurrentLevel] = levelNumbers;
						for (int i = 0; i < length; i++)
						{
							int c = parser.TextBuffer.charAt(i);
							levelNumbers[i] = c - 1;
						}
					}
					parser.TextBuffer.setLength(0);
					break;
				}
				case 20:
				{
					parser.TextBuffer.setLength(0);
					break;
				}
				case 24:
				{
					// Closing the override table clears the current numeration.
					parser.CurrentNumeration = null;
					break;
				}
				case 25:
				{
					parser.AssignNumerationValues();
					break;
				}
				case 55:
				{
					parser.MarkPendingFlag();
					break;
				}
				case 60:
				{
					// Uses the same parent test as HandleGroupStart, so the parser receives the
					// same top-level answer when the picture ends.
					bool topLevel = Parent == null || Parent.GroupType != 61;
					parser.EndPicture(topLevel);
					break;
				}
				default:
				{
					if (HasFormattingChanged())
					{
						parser.SetTextBreakPending(true);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Turns the word into its numeric code through RtfKeyword and dispatches on the group
		/// type; control words in group types that are not listed, such as 0 and 13, are ignored.
		/// </summary>
		internal virtual void HandleControlWord(string str, int i, bool hasParam)
		{
			int keyword = RtfKeyword.GetValue(str);
			switch (GroupType)
			{
				case -1:
				case 1:
				{
					HandleDocumentControl(i, hasParam, keyword);
					break;
				}
				case 4:
				case 5:
				{
					HandleFontControl(i, hasParam, keyword);
					break;
				}
				case 6:
				{
					HandleColorControl(i, hasParam, keyword);
					break;
				}
				case 13:
				{
					break;
				}
				case 14:
				{
					parser.SetNumerationId(keyword, i);
					break;
				}
				case 15:
				{
					parser.SetNumerationLevelValue(keyword, i);
					break;
				}
				case 16:
				{
					parser.SetNumerationType(keyword, i);
					break;
				}
				case 25:
				{
					parser.SetPendingListParam(keyword, i);
					break;
				}
				case 60:
				{
					parser.SetPictureSize(keyword, i);
					break;
				}
			}
		}

		internal virtual int GetAlignment()
		{
			return Alignment;
		}

		/// <summary>
		/// Looks up the packed current color in FontIds; a color that is not found gives index 0,
		/// with a debug message.
		/// </summary>
		internal virtual int GetColorIndex()
		{
			int color = GetColor();
			int index = parser.FontIds.indexOf(color);
			if (index < 0)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new string("font color not defined. Default color (black) will be used".ToCharArray()));
				}
				index = 0;
			}
			return index;
		}

		/// <summary>
		/// Writes this group's size, font name and list numbers onto the parser's current element;
		/// if there is no element, it only logs an info message.
		/// </summary>
		internal virtual void ApplyToList()
		{
			if (parser.CurrentElement == null)
			{
				if (BaseUtils.isInfo())
				{
					BaseUtils.info(new string("rtf reader: null list found".ToCharArray()));
				}
			}
			else
			{
				// The return value is not used here, so these checks only produce warnings.
				CheckListIndents();
				parser.CurrentElement.defaultFontSize = FontSizeTwips;
				parser.CurrentElement.fontName = FontName;
				parser.CurrentElement.indent = ListNumber;
				parser.CurrentElement.spacing = ListIndex;
			}
		}

		/// <summary>
		/// Gives a readable name for the group type, mainly for diagnostics; types without a name
		/// return "TYPE NOT FOUND".
		/// </summary>
		public override string toString()
		{
			switch (GroupType)
			{
				case -2:
				{
					return new string("NOT_A_GROUP".ToCharArray());
				}
				case -1:
				{
					return new string("GROUP_TYPE_UNKNOWN".ToCharArray());
				}
				case 0:
				{
					return new string("GROUP_TYPE_SKIP".ToCharArray());
				}
				case 1:
				{
					return new string("GROUP_TYPE_DOCUMENT".ToCharArray());
				}
				case 60:
				{
					return new string("GROUP_TYPE_PICTURE".ToCharArray());
				}
				case 3:
				{
					return new string("GROUP_TYPE_POSITION".ToCharArray());
				}
				case 4:
				{
					return new string("GROUP_TYPE_FONTS".ToCharArray());
				}
				case 5:
				{
					return new string("GROUP_TYPE_FONT".ToCharArray());
				}
				case 6:
				{
					return new string("GROUP_TYPE_COLORS".ToCharArray());
				}
				case 8:
				{
					return new string("GROUP_TYPE_STYLES".ToCharArray());
				}
				case 10:
				{
					return new string("GROUP_TYPE_CHECK_IMPL".ToCharArray());
				}
				case 13:
				{
					return new string("GROUP_TYPE_LISTTABLE".ToCharArray());
				}
				case 14:
				{
					return new string("GROUP_TYPE_LIST".ToCharArray());
				}
				case 15:
				{
					return new string("GROUP_TYPE_LISTLEVEL".ToCharArray());
				}
				case 16:
				{
					return new string("GROUP_TYPE_LEVELTEXT".ToCharArray());
				}
				case 17:
				{
					return new string("GROUP_TYPE_LEVELNUMBERS".ToCharArray());
				}
				case 20:
				{
					return new string("GROUP_TYPE_LISTTEXT".ToCharArray());
				}
				case 22:
				{
					return new string("GROUP_TYPE_WORDPAD_LISTITEM".ToCharArray());
				}
				case 24:
				{
					return new string("GROUP_TYPE_LISTOVERRIDE_TABLE".ToCharArray());
				}
				case 25:
				{
					return new string("GROUP_TYPE_LISTOVERRIDE".ToCharArray());
				}
				case 55:
				{
					return new string("GROUP_TYPE_SHAPE".ToCharArray());
				}
				case 56:
				{
					return new string("GROUP_TYPE_SHAPE_INSTANCE".ToCharArray());
				}
				case 57:
				{
					return new string("GROUP_TYPE_SHAPE_RESULT".ToCharArray());
				}
				default:
				{
					return new string("TYPE NOT FOUND".ToCharArray());
				}
			}
		}
	}
}
