/*
 * Lays text, images, list markers and fill runs out into width-limited TextLine objects for a
 * report paragraph. Callers set it up through the constructor or Reset, SetFont and SetContext,
 * then feed content through AddText, AddImage, AddBlockItem and AddFillRun. AddText tokenizes its
 * input and either appends each token to currentLine or splits it at the line's break index,
 * carrying the rest onto a fresh line. Each finished line goes through the ChunkFilter array in
 * ProcessLine; a rejection sets overflowed, and most paths then stop early. After BeginMeasure,
 * content is only concatenated into one text run so its extent can be measured.
 */
using cytanor.font.layout;
using java.awt;
using java.awt.image;
using java.lang;
using java.util;
using System;

namespace cytanor.report.layout
{
	public sealed class TextLayoutEngine : java.lang.Object
	{
		/// <summary>
		/// Full available width before paragraph indents; CalculatePreferredWidth subtracts indents
		/// from it and clamps the result into 0..maxWidth.
		/// </summary>
		private int maxWidth;

		private FontLayout font;

		/// <summary>
		/// Tab stop spacing: a tab at x advances to the next multiple, e.g. startX 500 gives a
		/// 575-wide separator ending at 1075.
		/// </summary>
		private int tabWidth;

		/// <summary>
		/// Line under construction; null means the next GetOrCreateLine builds a new one sized by
		/// CalculatePreferredWidth.
		/// </summary>
		private TextLine currentLine;

		/// <summary>
		/// Most recently accepted or committed line; overflow recovery re-flows text into it, and
		/// its trimmed count sizes the padding of continuation lines.
		/// </summary>
		private TextLine lastLine;

		private ChunkFilter[] filters;

		private readonly bool lineMode;

		/// <summary>
		/// Set when a filter rejects a line. AddText, SplitAtBreak and FlushPendingLine check it
		/// and stop; only Reset clears it.
		/// </summary>
		public bool overflowed;

		private bool allowFieldClipping;

		private bool useHashPlaceholder;

		private bool measuring;

		private bool preserveSpaces;

		/// <summary>
		/// Count of leading blank characters carried onto a continuation line; added to
		/// lastLine.GetTrimmedCount() to size padding strings.
		/// </summary>
		internal int indentOffset;

		/// <summary>
		/// Raised by ProcessLine when any filter sets isEnabled; the next non-tab token in AddText
		/// is then padded and fitted into lastLine.
		/// </summary>
		private bool pendingPadding;

		private readonly TextTokenizer tokenizer;

		private string currentToken;

		/// <summary>
		/// Set by SplitAtBreak when the break index equals the string length, so the call appends
		/// the whole string and returns without advancing the tokenizer.
		/// </summary>
		private bool reachedEnd;

		private int indentLevel;

		private ParagraphLayout paragraph;

		/// <summary>
		/// Applied through SetIndentMode to every new line; the value 4 also turns preserveSpaces
		/// off in AddText.
		/// </summary>
		internal int alignment;

		private int indentWidth;

		[Obsolete]
		public TextLayoutEngine(int i, ChunkFilter[] arr) : this(i, arr, false)
		{
		}

		/// <summary>
		/// Unlike SetAlignment, this also re-applies the mode to the line already being filled.
		/// </summary>
		public void UpdateAlignment(int alignment)
		{
			this.alignment = alignment;
			if (this.currentLine != null)
			{
				this.currentLine.SetIndentMode(alignment);
			}
		}

		public TextLayoutEngine(int i, ChunkFilter[] filters, bool lineMode)
		{
			this.tabWidth = 1075;
			this.allowFieldClipping = false;
			this.overflowed = false;
			this.useHashPlaceholder = false;
			this.measuring = false;
			this.preserveSpaces = false;
			this.alignment = 1;
			this.tokenizer = new TextTokenizer();
			this.reachedEnd = false;
			this.indentLevel = 0;
			this.indentWidth = 360;
			this.SetMaxWidth(i);
			this.filters = filters;
			this.lineMode = lineMode;
		}

		/// <summary>
		/// Clears per-layout state only; alignment, paragraph, tabWidth, indentWidth, lineMode and
		/// the tokenizer instance carry over to the next layout.
		/// </summary>
		public void Reset(int i, ChunkFilter[] filters)
		{
			this.SetMaxWidth(i);
			this.filters = filters;
			this.font = null;
			this.currentLine = null;
			this.lastLine = null;
			this.indentOffset = 0;
			this.overflowed = false;
			this.preserveSpaces = false;
			this.measuring = false;
			this.useHashPlaceholder = false;
			this.allowFieldClipping = false;
			this.pendingPadding = false;
			this.currentToken = null;
			this.reachedEnd = false;
			this.indentLevel = 0;
		}

		public void SetFont(FontLayout fontLayout)
		{
			this.font = fontLayout;
		}

		public void SetContext(ParagraphLayout paragraphLayout)
		{
			this.paragraph = paragraphLayout;
		}

		public void SetPreserveSpaces(bool preserveSpaces)
		{
			this.preserveSpaces = preserveSpaces;
		}

		public void SetUseHashPlaceholder(bool useHashPlaceholder)
		{
			this.useHashPlaceholder = useHashPlaceholder;
		}

		/// <summary>
		/// In measuring mode this adds placeholder text to the measured run and returns an element
		/// that is never placed on a line. Otherwise a width or height of -1 is taken from the
		/// image itself. The image gets a line of its own: any pending content is flushed before it
		/// and the image line is flushed right after. i4 becomes that line's indent mode.
		/// </summary>
		public ImageElement AddImage(Image i1, int i2, int i3, int i4)
		{
			if (this.measuring)
			{
				this.AppendMeasuredText(" <img> ");
				return new ImageElement(i1, i2, i3);
			}
			if (i2 == -1)
			{
				i2 = i1.getWidth(null);
			}
			if (i3 == -1)
			{
				i3 = i1.getHeight(null);
			}
			// A line holding only a single LineBreak is reused; any other non-empty line is
			// flushed first.
			if (this.currentLine != null && (this.currentLine.GetElements().size() > 1 || (this.currentLine.GetElements().size() == 1 && !(this.currentLine.GetElements().get(0) is LineBreak))))
			{
				this.FlushPendingLine();
			}
			ImageElement result = this.GetOrCreateLine().AddImage(i1, i2, i3);
			this.currentLine.SetIndentMode(i4);
			this.FlushPendingLine();
			return result;
		}

		/// <summary>
		/// Main text path: tokens are placed one by one, and newline tokens, tabs, pending padding
		/// and tokens that do not fit each take their own branch. In preserveSpaces mode, widths
		/// are added without text, and the original substring of str is written back later through
		/// ReplaceText, tracked by consumed.
		/// </summary>
		public void AddText(string str)
		{
			// Blank text right after a list marker with no visible content is dropped.
			if (!(this.HasHiddenMarker() && IsBlank(str)))
			{
				int pendingBreaks = 0;
				if (str.IndexOf('\t') != -1 || this.alignment == 4)
				{
					this.preserveSpaces = false;
				}
				if (this.measuring)
				{
					this.AppendMeasuredText(str);
				}
				else
				{
					TextLine line = this.GetOrCreateLine();
					// Indent tabs are added only when the line holds no element whose GetOffset is
					// 3 or 5.
					if (this.indentLevel > 0)
					{
						bool hasBullet = false;
						if (this.currentLine != null && this.currentLine.GetElements() != null)
						{
							Iterator iterator = this.currentLine.GetElements().iterator();
							while (iterator.hasNext())
							{
								LayoutElement element = (LayoutElement)iterator.next();
								if (element.GetOffset() == 3 || element.GetOffset() == 5)
								{
									hasBullet = true;
									break;
								}
							}
						}
						if (!hasBullet)
						{
							this.AddIndent(line);
						}
					}
					// Index into str of the characters already written back by ReplaceText in
					// preserveSpaces mode.
					int consumed = 0;
					if (line.GetFontLayout() == null)
					{
						line.SetFontLayout(this.font);
					}
					this.tokenizer.SetText(str);
					this.currentToken = this.tokenizer.NextToken();
					for (;;)
					{
						if (this.currentToken == null || this.currentToken.Length == 0)
						{
							break;
						}
						// A newline on a line with content flushes it at once. Newlines arriving
						// while the line is still empty are counted in pendingBreaks. E.g.
						// "a\n\nb": the first newline flushes "a"; the second finds LayoutOffset
						// 0, so pendingBreaks becomes 1 and "b" is preceded by a LineBreak line.
						if ("\n" == this.currentToken)
						{
							if (line.LayoutOffset == 0)
							{
								pendingBreaks++;
							}
							this.currentToken = this.tokenizer.NextToken();
							if (this.preserveSpaces)
							{
								string text = str.Substring(consumed, line.LayoutOffset);
								if (text.Length > 0)
								{
									line.ReplaceText(text);
								}
								consumed = this.tokenizer.tokenStart;
							}
							if (pendingBreaks == 0)
							{
								this.FlushPendingLine();
								line = this.GetOrCreateLine();
							}
						}
						else
						{
							// Counted newlines become explicit LineBreak lines before the next
							// real token. An empty currentLine is dropped first so CreateLineBreak
							// does not flush an empty line. Every break after the first is soft
							// and re-indented.
							if (pendingBreaks >= 1)
							{
								if (this.currentLine != null && this.currentLine.GetElements().size() == 0)
								{
									this.currentLine = null;
								}
								LineBreak lineBreak = this.CreateLineBreak();
								line = this.GetOrCreateLine();
								if (this.GetNestedItems().size() == 0)
								{
									lineBreak.SetSpaced(true);
								}
								if (this.overflowed)
								{
									return;
								}
							}
							while (pendingBreaks > 1)
							{
								LineBreak emptyLine = this.CreateLineBreak();
								line = this.GetOrCreateLine();
								if (this.overflowed)
								{
									return;
								}
								emptyLine.SetSoftBreak(true);
								pendingBreaks--;
								this.AddIndent(line);
							}
							pendingBreaks = 0;
							// A tab adds a separator reaching the next multiple of tabWidth from
							// the line's current width.
							if (this.currentToken.Equals("\t"))
							{
								this.currentToken = this.tokenizer.NextToken();
								int startX = line.getWidth();
								line.SetFontLayout(this.font);
								TabSeparator.Reset();
								line.TryAddElement(new TabSeparator(this.tabWidth - startX % this.tabWidth, true));
							}
							else if (this.pendingPadding)
							{
								char[] padding = new char[this.indentOffset + this.lastLine.GetTrimmedCount()];
								Arrays.fill(padding, ' ');
								this.pendingPadding = false;
								string prefix = new string(padding);
								string paddedText = new StringBuilder().append(prefix).append(this.currentToken).toString();
								this.lastLine.FindBreakIndex(paddedText, this.font);
								this.currentToken = this.SplitAtBreak(paddedText, this.lastLine, false);
								this.currentLine = null;
								return;
							}
							else
							{
								// A non-negative index means the token fits. In preserveSpaces
								// mode only its width is recorded, because the text is replaced
								// from str later.
								int breakIndex = line.FindBreakIndex(this.currentToken, this.font);
								if (breakIndex >= 0)
								{
									line.SetFontLayout(this.font);
									if (!this.preserveSpaces)
									{
										line.AppendText(this.currentToken, breakIndex);
									}
									else
									{
										line.AddWidth(breakIndex);
									}
									this.currentToken = this.tokenizer.NextToken();
								}
								else if (this.useHashPlaceholder)
								{
									if (this.allowFieldClipping)
									{
										if (this.preserveSpaces)
										{
											string text2 = str.Substring(consumed, line.LayoutOffset);
											consumed += line.LayoutOffset;
											if (text2.Length > 0)
											{
												line.ReplaceText(text2);
											}
										}
										this.SplitAtBreak(this.currentToken, line, true);
									}
									else
									{
										char[] hashes = new char[this.currentToken.Length];
										Arrays.fill(hashes, '#');
										string placeholder = new string(hashes);
										line.GetFitLength(placeholder);
										this.SplitAtBreak(placeholder, line, true);
									}
									if (this.overflowed)
									{
										return;
									}
									this.currentLine = (line = this.StartNextLine(line));
									this.currentToken = null;
								}
								else if ((line.LayoutOffset == 0 && line.isEmpty()) || (!line.IsEndsWithSpace() && !this.currentToken.StartsWith(" ", StringComparison.Ordinal)))
								{
									if (this.preserveSpaces)
									{
										string text3 = str.Substring(consumed, line.LayoutOffset);
										// Advancing by at least 1 keeps consumed moving when both
										// offsets are zero.
										int advance = line.LayoutOffset + line.BreakIndex;
										if (advance == 0)
										{
											advance = 1;
										}
										consumed += advance;
										if (text3.Length > 0)
										{
											line.ReplaceText(text3);
										}
									}
									this.currentToken = this.SplitAtBreak(this.currentToken, line, true);
									if (this.overflowed)
									{
										return;
									}
									this.currentLine = (line = this.StartNextLine(line));
									int trimmedCount = 0;
									if (this.lastLine != null)
									{
										trimmedCount = this.lastLine.GetTrimmedCount();
									}
									FontLayout padFont = (trimmedCount <= 0) ? this.font : this.lastLine.GetFontLayout();
									StringBuilder stringBuilder = new StringBuilder();
									while (trimmedCount > 0)
									{
										stringBuilder.append(" ");
										trimmedCount--;
									}
									LineBreak continuation = line.AddSpacer();
									continuation.SetSoftBreak(true);
									continuation.SetBreakBefore(true);
									continuation.ApplyTextRun(new TextRun(stringBuilder.toString(), padFont));
									this.AddIndent(line);
								}
								else
								{
									if (this.preserveSpaces)
									{
										string text4 = str.Substring(consumed, line.LayoutOffset);
										consumed += line.LayoutOffset;
										if (text4.Length > 0)
										{
											line.ReplaceText(text4);
										}
										// When only blanks remain in str, the trailing element is
										// trimmed, the line is finished, and overflowed is set to
										// end layout of this text.
										if (IsBlank(str.Substring(consumed)))
										{
											line.TrimLastElement();
											this.FinishLine(line);
											this.overflowed = true;
											return;
										}
									}
									this.FinishLine(line);
									if (this.overflowed)
									{
										return;
									}
									this.currentLine = (line = this.StartNextLine(line));
									int padCount = 0;
									if (this.lastLine != null)
									{
										padCount = this.lastLine.GetTrimmedCount();
									}
									LineBreak continuation2 = line.AddSpacer();
									continuation2.SetSoftBreak(true);
									continuation2.SetBreakBefore(true);
									this.AddIndent(line);
									this.indentOffset = 0;
									// Whole-blank tokens are skipped. Their length advances the
									// tokenizer, padCount, consumed and indentOffset together so
									// all four stay aligned. A null token becomes "" to end both
									// loops.
									while (IsBlank(this.currentToken) && this.currentToken.Length > 0)
									{
										int length = this.currentToken.Length;
										this.tokenizer.tokenStart += length;
										padCount += length;
										consumed += length;
										this.currentToken = this.tokenizer.NextToken();
										this.indentOffset += length;
										if (this.currentToken == null)
										{
											this.currentToken = "";
											break;
										}
									}
									int leading = 0;
									// Leading characters at or below space in the next token also
									// move into the padding run. E.g. "  word" with padCount 0
									// gives the run "  " and the token "word", and indentOffset
									// grows by 2.
									while (leading < this.currentToken.Length && this.currentToken[leading] <= ' ')
									{
										leading++;
									}
									FontLayout padFont2 = (padCount <= 0) ? this.font : this.lastLine.GetFontLayout();
									char[] spaces = new char[padCount];
									Arrays.fill(spaces, ' ');
									string text5 = new string(spaces);
									continuation2.ApplyTextRun(new TextRun(new StringBuilder().append(text5).append(this.currentToken.Substring(0, leading)).toString(), padFont2));
									this.currentToken = this.currentToken.Substring(leading);
									this.indentOffset += leading;
									consumed += leading;
									this.tokenizer.tokenStart += leading;
								}
							}
						}
					}
					// Writes back the final stretch of str not yet replaced.
					if (this.preserveSpaces)
					{
						string text6 = str.Substring(consumed, line.LayoutOffset);
						line.ReplaceText(text6);
					}
					// Newlines at the very end of str become LineBreak lines here. Unlike the
					// in-loop case, the first break is also marked soft when there are no nested
					// items.
					if (pendingBreaks >= 1)
					{
						if (this.currentLine != null && this.currentLine.GetElements().size() == 0)
						{
							this.currentLine = null;
						}
						LineBreak lineBreak2 = this.CreateLineBreak();
						line = this.GetOrCreateLine();
						if (this.GetNestedItems().size() == 0)
						{
							lineBreak2.SetSoftBreak(true);
							lineBreak2.SetSpaced(true);
						}
						if (this.overflowed)
						{
							return;
						}
					}
					while (pendingBreaks > 1)
					{
						LineBreak emptyLine2 = this.CreateLineBreak();
						line = this.GetOrCreateLine();
						line.TrimElements();
						if (this.overflowed)
						{
							return;
						}
						emptyLine2.SetSoftBreak(true);
						pendingBreaks--;
						this.AddIndent(line);
					}
					// A line that ended up trimmed is not kept as the current line.
					this.currentLine = (line.IsTrimmed() ? null : line);
				}
			}
		}

		/// <summary>
		/// Places str up to line.BreakIndex on line and returns the rest. An empty line with break
		/// 0 still takes one character, sized by the width of the first character of currentToken
		/// or str, so layout always progresses. With process set, the line is run through the
		/// filters and a new line is started; StartNextLine's return value is unused here, and the
		/// call only trims the line and records lastLine.
		/// </summary>
		private string SplitAtBreak(string str, TextLine line, bool process)
		{
			if (str.Length == 0)
			{
				return str;
			}
			int breakIndex = line.BreakIndex;
			if (line.isEmpty() && breakIndex == 0)
			{
				breakIndex = 1;
				int firstChar;
				if (this.currentToken != null)
				{
					firstChar = this.currentToken[0];
				}
				else
				{
					firstChar = str[0];
				}
				line.BreakWidth = this.font.GetMetrics().GetCharWidth(firstChar);
			}
			if (breakIndex > str.Length)
			{
				return str;
			}
			if (breakIndex == str.Length)
			{
				this.reachedEnd = true;
			}
			string head = str.Substring(0, (breakIndex < 0) ? 0 : breakIndex);
			if (head.Length > 0)
			{
				line.SetFontLayout(this.font);
				line.AppendText(head, line.BreakWidth);
			}
			string rest = str.Substring(breakIndex);
			if (this.reachedEnd)
			{
				return rest;
			}
			this.tokenizer.tokenStart += breakIndex;
			line.SetEndsWithSpace(true);
			if (process)
			{
				this.ProcessLine(line);
				// On rejection, when lastLine did not end in a hard break, the first TextRun of
				// the rejected line is padded and fitted into lastLine instead. Setting reachedEnd
				// first makes the nested call append only its head and return without touching the
				// tokenizer. Returning null stops AddText's loop.
				if (this.overflowed)
				{
					if (this.lastLine != null && !this.lastLine.IsLastWasBreak() && !this.reachedEnd)
					{
						this.reachedEnd = true;
						java.util.ArrayList elements = line.GetElements();
						int count = elements.size();
						for (int i = 0; i < count; i++)
						{
							LayoutElement element = (LayoutElement)elements.get(i);
							if (element is TextRun)
							{
								string text = ((TextRun)element).getText();
								char[] padding = new char[this.indentOffset + this.lastLine.GetTrimmedCount()];
								Arrays.fill(padding, ' ');
								string paddedText = new StringBuilder().append(new string(padding)).append(text).toString();
								this.lastLine.FindBreakIndex(paddedText, ((TextRun)element).GetFont());
								this.font = ((TextRun)element).GetFont();
								this.SplitAtBreak(paddedText, this.lastLine, false);
								break;
							}
						}
					}
					this.reachedEnd = false;
					this.CommitLine(this.lastLine);
					return null;
				}
			}
			this.StartNextLine(line);
			return rest;
		}

		/// <summary>
		/// True when the latest relevant element is a starting ListChunk (GetOffset 4) with no
		/// later GetOffset 3 element or non-blank TextRun after it. Blank runs are skipped rather
		/// than clearing the flag.
		/// </summary>
		internal bool HasHiddenMarker()
		{
			bool hidden = false;
			if (this.currentLine != null)
			{
				Iterator iterator = this.currentLine.GetElements().iterator();
				while (iterator.hasNext())
				{
					LayoutElement element = (LayoutElement)iterator.next();
					if (element.GetOffset() == 3 || element.GetOffset() == 1)
					{
						if (element.GetOffset() == 1 && IsBlank(((TextRun)element).getText()))
						{
							continue;
						}
						hidden = false;
					}
					else if (element.GetOffset() == 4 && ((ListChunk)element).IsBeginning())
					{
						hidden = true;
					}
				}
			}
			return hidden;
		}

		public void setAllowFieldClipping(bool allowFieldClipping)
		{
			this.allowFieldClipping = allowFieldClipping;
		}

		/// <summary>
		/// The line is marked as ending in a hard break and filtered. Only an accepted line is
		/// committed and cleared; after overflow it stays current.
		/// </summary>
		public void FlushPendingLine()
		{
			if (this.currentLine != null)
			{
				this.currentLine.SetLastWasBreak(true);
				this.FinishLine(this.currentLine);
				if (!this.overflowed)
				{
					this.CommitLine(this.currentLine);
					this.currentLine = null;
					this.pendingPadding = false;
				}
			}
		}

		public string GetRemainingText()
		{
			return this.tokenizer.GetRemainingText();
		}

		public void SetIndentLevel(int indentLevel)
		{
			this.indentLevel = indentLevel;
		}

		/// <summary>
		/// Measuring mode reports success without changes. A starting item (b true) flushes unless
		/// a list marker is still waiting for text; a non-starting item flushes only when there is
		/// visible text. A non-starting item attaches to lastLine when there is one. If the line
		/// refuses the chunk, it is retried on the line GetOrCreateLine returns.
		/// </summary>
		public bool AddBlockItem(int i1, int indentLevel, bool b)
		{
			if (this.measuring)
			{
				return true;
			}
			this.indentLevel = indentLevel;
			if ((!this.HasHiddenMarker() && b) || (this.HasVisibleText(this.currentLine) && !b))
			{
				this.FlushPendingLine();
			}
			ListChunk chunk = new ListChunk(i1, b, indentLevel);
			TextLine line;
			if (this.lastLine != null && !b)
			{
				line = this.lastLine;
			}
			else
			{
				if (this.lastLine != null)
				{
					this.lastLine.SetLastWasBreak(true);
				}
				line = this.GetOrCreateLine();
			}
			bool added = line.AddWidthElement(chunk);
			if (!added)
			{
				line = this.GetOrCreateLine();
				added = line.AddWidthElement(chunk);
			}
			if (this.HasVisibleText(line))
			{
				line.SetLastWasBreak(true);
			}
			return added;
		}

		/// <summary>
		/// Places i3 default tab separators (or one TabSeparator(45) when i3 is 0) and then a
		/// BulletChunk; the return value says whether the bullet fit.
		/// </summary>
		public bool AddFillRun(int i1, int i2, int i3)
		{
			if (this.measuring)
			{
				this.AppendMeasuredText(" ");
				return true;
			}
			if (!this.HasHiddenMarker())
			{
				this.FlushPendingLine();
			}
			this.GetOrCreateLine();
			for (int i4 = 0; i4 < i3; i4++)
			{
				this.currentLine.TryAddElement(TabSeparator.DefaultInstance);
			}
			if (i3 == 0)
			{
				this.currentLine.TryAddElement(new TabSeparator(45));
			}
			BulletChunk bullet = new BulletChunk(i1, i2, i3, this.font);
			return this.currentLine.TryAddElement(bullet);
		}

		/// <summary>
		/// Each filter's isEnabled is cleared before Accepts. The first rejection sets overflowed
		/// and returns without updating lastLine or pendingPadding. Only a line every filter
		/// accepts becomes lastLine.
		/// </summary>
		public void ProcessLine(TextLine line)
		{
			bool paddingRequested = false;
			for (int i = 0; i < this.filters.Length; i++)
			{
				this.filters[i].isEnabled = false;
				if (!this.filters[i].Accepts(line))
				{
					this.overflowed = true;
					return;
				}
				paddingRequested = paddingRequested || this.filters[i].isEnabled;
			}
			if (paddingRequested)
			{
				this.pendingPadding = true;
			}
			this.lastLine = line;
		}

		public void SetAlignment(int alignment)
		{
			this.alignment = alignment;
		}

		/// <summary>
		/// Items of the first LayoutList filter, or a new empty list; AddText treats an empty
		/// result as "no nesting" and spaces its breaks.
		/// </summary>
		public java.util.ArrayList GetNestedItems()
		{
			for (int i = 0; i < this.filters.Length; i++)
			{
				if (this.filters[i] is LayoutList)
				{
					return ((LayoutList)this.filters[i]).GetItems();
				}
			}
			return new java.util.ArrayList();
		}

		/// <summary>
		/// Flushes the pending line and starts a new one holding the spacer. In measuring mode it
		/// returns a LineBreak that is never placed.
		/// </summary>
		public LineBreak CreateLineBreak()
		{
			if (this.measuring)
			{
				this.AppendMeasuredText(" ");
				return new LineBreak(this.paragraph);
			}
			this.FlushPendingLine();
			return this.GetOrCreateLine().AddSpacer();
		}

		public bool HasPendingPadding()
		{
			return this.pendingPadding;
		}

		private void SetMaxWidth(int maxWidth)
		{
			this.maxWidth = maxWidth;
		}

		/// <summary>
		/// Gathers all measured content into one text run. An empty line takes str directly, and a
		/// line starting with TextRun has str appended to that run. A line starting with LineBreak
		/// is replaced by a fresh full-width line. Any other first element leaves str unrecorded.
		/// </summary>
		public void AppendMeasuredText(string str)
		{
			this.currentLine = this.GetOrCreateLine();
			java.util.ArrayList elements = this.currentLine.GetElements();
			if (elements.isEmpty())
			{
				this.currentLine.SetFontLayout(this.font);
				this.currentLine.AppendText(str, 0);
			}
			else if (elements.get(0) is LineBreak)
			{
				this.currentLine = new TextLine(this.GetMaxWidth(), this.paragraph, this.font, this.lineMode);
				this.currentLine.AppendText(str, 0);
				this.currentLine.SetIndentMode(this.alignment);
			}
			else if (elements.get(0) is TextRun)
			{
				((TextRun)elements.get(0)).AppendText(str);
			}
		}

		/// <summary>
		/// One default tab per indent level, then a separator of indentWidth; TabSeparator.Reset
		/// precedes the new separator, as in the tab branch of AddText.
		/// </summary>
		private void AddIndent(TextLine line)
		{
			if (this.indentLevel > 0)
			{
				for (int i = 0; i < this.indentLevel; i++)
				{
					line.TryAddElement(TabSeparator.DefaultInstance);
				}
				TabSeparator.Reset();
				line.TryAddElement(new TabSeparator(this.indentWidth));
			}
		}

		/// <summary>
		/// Filters the line and applies the same lastLine recovery as SplitAtBreak, but also skips
		/// it when lastLine is no-wrap. It neither commits the line nor clears overflowed.
		/// </summary>
		private void FinishLine(TextLine line)
		{
			this.ProcessLine(line);
			if (this.overflowed && this.lastLine != null && !this.lastLine.IsLastWasBreak() && !this.lastLine.IsNoWrap())
			{
				for (int i = 0; i < line.GetElements().size(); i++)
				{
					LayoutElement element = (LayoutElement)line.GetElements().get(i);
					if (element is TextRun)
					{
						string text = ((TextRun)element).getText();
						char[] padding = new char[this.indentOffset + this.lastLine.GetTrimmedCount()];
						Arrays.fill(padding, ' ');
						string paddedText = new StringBuilder().append(new string(padding)).append(text).toString();
						this.lastLine.FindBreakIndex(paddedText, ((TextRun)element).GetFont());
						this.font = ((TextRun)element).GetFont();
						this.SplitAtBreak(paddedText, this.lastLine, false);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Trimming is skipped while measuring so measured text keeps its spaces.
		/// </summary>
		private void CommitLine(TextLine line)
		{
			if (line != null)
			{
				if (!this.measuring)
				{
					line.TrimElements();
				}
				this.lastLine = line;
			}
		}

		/// <summary>
		/// Records line as lastLine before creating the next one. CalculatePreferredWidth then sees
		/// a lastLine, so the new line usually gets no first-line indent.
		/// </summary>
		private TextLine StartNextLine(TextLine line)
		{
			if (!this.measuring)
			{
				line.TrimElements();
			}
			this.lastLine = line;
			TextLine next = new TextLine(this.CalculatePreferredWidth(), this.paragraph, this.font, this.lineMode);
			next.SetIndentMode(this.alignment);
			return next;
		}

		/// <summary>
		/// Visible means an element with GetOffset 3 or a TextRun (GetOffset 1) holding a non-blank
		/// character.
		/// </summary>
		private bool HasVisibleText(TextLine line)
		{
			if (line != null)
			{
				Iterator iterator = line.GetElements().iterator();
				while (iterator.hasNext())
				{
					LayoutElement element = (LayoutElement)iterator.next();
					if (element.GetOffset() == 3 || element.GetOffset() == 1)
					{
						if (!(element.GetOffset() == 1 && IsBlank(((TextRun)element).getText())))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private TextLine GetOrCreateLine()
		{
			if (this.currentLine != null)
			{
				return this.currentLine;
			}
			this.currentLine = new TextLine(this.CalculatePreferredWidth(), this.paragraph, this.font, this.lineMode);
			this.currentLine.SetIndentMode(this.alignment);
			return this.currentLine;
		}

		private int GetMaxWidth()
		{
			return this.maxWidth;
		}

		private int CalculatePreferredWidth()
		{
			if (this.paragraph != null)
			{
				int width = this.maxWidth - this.paragraph.getLeftIndent() - this.paragraph.getRightIndent();
				if (this.lastLine == null || (this.lastLine.IsLastWasBreak() && this.currentLine == null))
				{
					width -= this.paragraph.getFirstLineIndent();
				}
				if (width < 0)
				{
					width = 0;
				}
				else if (width > this.maxWidth)
				{
					width = this.maxWidth;
				}
				return width;
			}
			return this.maxWidth;
		}

		/// <summary>
		/// Every character at or below space counts as blank, control characters included; an empty
		/// string is blank.
		/// </summary>
		private static bool IsBlank(string text)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] > ' ')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Nothing here turns measuring off again except Reset.
		/// </summary>
		public void BeginMeasure()
		{
			this.measuring = true;
		}
	}
}
