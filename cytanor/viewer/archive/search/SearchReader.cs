/*
 * Searches a stream of text records for a phrase and writes each hit to an output stream. While
 * the base reader walks the records, load collects text runs as MatchSpan objects. Each run is
 * placed with the current page transform, and load also keeps a page lookup list. search then
 * sorts the runs into reading order with MatchComparer. It either runs a regular expression over
 * their joined text, or splits them with Tokenizer into one shared word list and matches phrase
 * tokens word by word with wildcards. DrawMatch counts each hit and writes its context text plus
 * the character ranges and positions of the runs involved.
 */
using System;
using System.Text;

namespace cytanor.viewer.archive.search
{
	public class SearchReader : cytanor.viewer.TokenReader
	{
		/// <summary>
		/// Receives one record per hit from DrawMatch.
		/// </summary>
		private cytanor.shared.utils.MemoryStream os;
		
		/// <summary>
		/// Words of the search phrase; in regex mode only the first element is used, as the
		/// pattern.
		/// </summary>
		private string[] phraseTokens;
		/// <summary>
		/// How many phrase tokens the current attempt has matched; zero means no attempt is in
		/// progress.
		/// </summary>
		private int phraseTokenIndex;
		/// <summary>
		/// Integers collected from record 10; record 16 reads an index into this list to set
		/// currentPageNumber.
		/// </summary>
		private java.util.ArrayList positions;
		
		/// <summary>
		/// Spans gathered by load; search copies them into searchRectArray and then drops the list.
		/// </summary>
		private java.util.ArrayList searchRectangles;
		private SearchReader.MatchSpan[] searchRectArray;
		/// <summary>
		/// Set only by record 6; stays 0 if that record never appears.
		/// </summary>
		private long totalPageCount;
		/// <summary>
		/// Every word of every span in sorted order; wordStart, wordEnd, wordIndex and
		/// lastWordIndex of a span all index into this list.
		/// </summary>
		private java.util.ArrayList tokens;
		/// <summary>
		/// Parallel to tokens: the end offset of each word within its span's text, as reported by
		/// Tokenizer.GetPosition.
		/// </summary>
		private java.util.ArrayList tokenIndices;
		
		private int page;
		
		private bool matchAsFilename;
		
		private bool regex;
		private int searchCount;
		
		/// <summary>
		/// Transforms keyed by Integer page key; key 0 holds the base transform made in the
		/// constructor.
		/// </summary>
		private java.util.Hashtable pages;
		private java.awt.geom.AffineTransform transform;
		private java.lang.Integer selectedPage;
		private int currentPageNumber;
		/// <summary>
		/// Index in searchRectArray of the span where the current match began; DrawMatch receives
		/// it as its first span.
		/// </summary>
		private int rectIndex;
		
		/// <summary>
		/// Bit 2 of flags turns off upper-casing in match and bit 4 selects regex mode; flags 6
		/// sets both. The starting transform is an identity translation stored under key 0, the key
		/// that record 101 returns to.
		/// </summary>
		public SearchReader(byte[] data, string[] phraseTokens, int page, int flags, cytanor.shared.utils.MemoryStream @out)
		{
			this.positions = new java.util.ArrayList();
			this.searchRectangles = new java.util.ArrayList();
			this.tokens = new java.util.ArrayList();
			this.tokenIndices = new java.util.ArrayList();
			this.pages = new java.util.Hashtable();
			this.selectedPage = new java.lang.Integer(0);
			this.data = data;
			this.phraseTokens = phraseTokens;
			this.page = page;
			this.matchAsFilename = ((flags & 2) == 2);
			this.regex = ((flags & 4) == 4);
			this.os = @out;
			this.transform = java.awt.geom.AffineTransform.getTranslateInstance(0, 0);
			this.pages.put(new java.lang.Integer(0), this.transform);
		}
		
		/// <summary>
		/// Returns the long read from record 6, or 0 if none was read.
		/// </summary>
		internal long GetTotalLength()
		{
			return this.totalPageCount;
		}
		
		protected internal virtual int getSearchCount()
		{
			return this.searchCount;
		}
		
		protected internal virtual void search()
		{
			this.readTokens();
			// The spans that load collected from records 31 and 110 are copied to an array and
			// sorted into reading order: top to bottom by y with a tolerance, then left to right
			// by x.
			this.searchRectArray = new SearchReader.MatchSpan[this.searchRectangles.size()];
			this.searchRectangles.toArray(this.searchRectArray);
			this.searchRectangles = null;
			java.util.Arrays.sort(this.searchRectArray, new SearchReader.MatchComparer());
			// Regex mode tokenizes and matches on its own and skips the word matching below.
			if (this.regex)
			{
				this.RegexMatch();
				return;
			}
			// Every span is tokenized before any matching, so tokens is one continuous word list
			// and a phrase can run from the end of one span into the next.
			for (int i = 0; i < this.searchRectArray.Length; i++)
			{
				SearchReader.MatchSpan searchText = this.searchRectArray[i];
				this.Tokenize(searchText);
			}
			for (int j = 0; j < this.searchRectArray.Length; j++)
			{
				SearchReader.MatchSpan searchText2 = this.searchRectArray[j];
				int num4 = SearchReader.MatchSpan.GetWordStart(searchText2);
				// Each word of the span is offered to IndicesMatch in turn; a true result means an
				// attempt ended, either completed and drawn or broken by a mismatch after a
				// partial match.
				while (num4 < SearchReader.MatchSpan.GetWordEnd(searchText2))
				{
					if (this.IndicesMatch(num4, searchText2, j))
					{
						int num5 = j;
						// On true the scan rewinds to the span and word where the attempt began
						// and, after num4++, resumes at the following word, so every word gets a
						// turn as the first phrase token. Example: phrase A B over words A A B:
						// word 0 matches A, word 1 fails B, the scan rewinds to word 0, goes on at
						// word 1, and A B then matches at words 1 and 2.
						j = this.rectIndex;
						searchText2 = this.searchRectArray[j];
						num4 = SearchReader.MatchSpan.GetWordIndex(searchText2);
						for (int k = j; k <= num5; k++)
						{
							// Resetting charStart to -1 marks every run the attempt touched as free,
							// so the next match records a fresh start offset instead of extending an
							// old one.
							SearchReader.MatchSpan.SetCharStart(this.searchRectArray[k], -1);
						}
					}
					num4++;
				}
			}
		}

		/// <summary>
		/// Joins the sorted spans' text with no separator, noting each span's start and end offsets
		/// in the joined string, and runs the first phrase token as a pattern over it.
		/// </summary>
		private void RegexMatch()
		{
			java.util.HashMap hashMap = new java.util.HashMap();
			StringBuilder combinedSearchTokens = new StringBuilder();
			int length = 0;
			for (int i = 0; i < this.searchRectArray.Length; i++)
			{
				SearchReader.MatchSpan span = this.searchRectArray[i];
				// Tokenize is still needed here because DrawMatch skips spans whose wordStart
				// equals wordEnd, that is, spans with no word.
				this.Tokenize(span);
				string text = SearchReader.MatchSpan.GetText(span);
				combinedSearchTokens.Append(text);
				hashMap.put(span, new int[] { length, length + text.Length });
				length += text.Length;
			}
			java.util.regex.Pattern pattern = java.util.regex.Pattern.compile(this.phraseTokens[0]);
			java.util.regex.Matcher matcher = pattern.matcher(combinedSearchTokens.ToString());
			while (matcher.find())
			{
				this.rectIndex = -1;
				int num = 0;
				int num2 = -1;
				SearchReader.MatchSpan[] array = this.searchRectArray;
				foreach (SearchReader.MatchSpan sr in array)
				{
					int[] array2 = (int[])hashMap.get(sr);
					// A span takes part when it holds the match start, holds the match end, or
					// lies wholly inside the match; bounds are inclusive, so a span ending exactly
					// where the match starts also qualifies, with an empty range.
					if ((array2[1] >= matcher.start() && array2[0] <= matcher.start()) || (array2[1] >= matcher.end() && array2[0] <= matcher.end()) || (array2[1] <= matcher.end() && array2[0] >= matcher.start()))
					{
						// Offsets are made relative to the span and clamped to its text. Example:
						// spans "Hello " at 0..6 and "World" at 6..11 with a match at 3..8 give
						// 3..6 in the first span and 0..2 in the second, its start of -3 clamped
						// to 0.
						SearchReader.MatchSpan.SetCharStart(sr, matcher.start() - array2[0]);
						if (SearchReader.MatchSpan.GetCharStart(sr) < 0)
						{
							SearchReader.MatchSpan.SetCharStart(sr, 0);
						}
						SearchReader.MatchSpan.SetCharEnd(sr, matcher.end() - array2[0]);
						if (SearchReader.MatchSpan.GetCharEnd(sr) > SearchReader.MatchSpan.GetText(sr).Length)
						{
							SearchReader.MatchSpan.SetCharEnd(sr, SearchReader.MatchSpan.GetText(sr).Length);
						}
						// rectIndex keeps the first qualifying span and num2 the last, since the
						// offsets rise in array order.
						if (this.rectIndex < 0)
						{
							this.rectIndex = num;
						}
						num2 = num;
					}
					num++;
				}
				this.DrawMatch(this.rectIndex, num2);
			}
		}
		
		/// <summary>
		/// Matches str1 against pattern str2, where '*' stands for any run of characters and '?'
		/// for exactly one; an empty pattern never matches. A literal after '*' is searched for
		/// forward in str1, and the pattern characters after it are then compared one by one.
		/// </summary>
		private static bool WildcardMatch(string str1, string str2)
		{
			if (str2.Length == 0)
			{
				return false;
			}
			char[] charStream = str1.ToCharArray();
			char[] array = str2.ToCharArray();
			int num = 0;
			int num2 = 0;
			bool flag = false;
			while (array.Length > num && charStream.Length > num2)
			{
				// Characters 42 and 63 are '*' and '?'.
				int num4 = array[num++];
				switch (num4)
				{
				// '*' only sets flag; the characters it covers are skipped when the next literal
				// is looked for.
				case 42:
					flag = true;
					break;

				// '?' consumes one character of str1, whatever it is.
				case 63:
					num2++;
					break;

				default:
					if (!flag)
					{
						if (charStream[num2] != (char)num4)
						{
							return false;
						}
						num2++;
					}
					else
					{
						while (num2 < charStream.Length && charStream[num2] != (char)num4)
						{
							num2++;
						}
						if (num2 >= charStream.Length)
						{
							return false;
						}
						// num5 remembers the literal's pattern index so a failed try can restart
						// from it, with num2 already past the occurrence just tried.
						int num5 = num - 1;
						num2++;
						bool restart = false;
						while (array.Length > num && charStream.Length > num2)
						{
							int num6 = array[num++];
							if (charStream[num2] != (char)num6)
							{
								// A differing literal restarts the search for the literal after
								// '*'; a differing wildcard steps num back so the outer loop
								// handles it, which ends this '*'.
								if (num6 != 42 && num6 != 63)
								{
									num = num5;
									restart = true;
									break;
								}
								num += -1;
								break;
							}
							else
							{
								num2++;
							}
						}
						if (!restart)
						{
							flag = false;
						}
					}
					break;
				}
			}
			// Pattern left over after str1 runs out matches only if it is all '*'.
			while (array.Length > num)
			{
				if (array[num++] != '*')
				{
					return false;
				}
			}
			// Leftover text is allowed only while a '*' is pending. Examples: "SEARCH" matches
			// "SEA*" and "*CH" but not "SEA?", which leaves "CH" unmatched.
			if (charStream.Length > num2 && !flag)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Compares global word wordIndex of span sr, found at searchRectarrayIndex, with the next
		/// expected phrase token. Returns false while a match is growing or no attempt is under
		/// way, and true, with phraseTokenIndex reset, when an attempt ends, completed or not.
		/// </summary>
		private bool IndicesMatch(int wordIndex, SearchReader.MatchSpan sr, int searchRectarrayIndex)
		{
			string text = (string)this.tokens.get(wordIndex);
			string text2 = this.phraseTokens[this.phraseTokenIndex];
			if (this.match(text, text2))
			{
				if (this.phraseTokenIndex == 0)
				{
					this.rectIndex = searchRectarrayIndex;
				}
				this.phraseTokenIndex++;
				// num is the word's end offset in the span text, so num - text.Length is its
				// start. Example: in "Hello, world" the word "Hello, " ends at 7, giving charStart
				// 0 and, with the trailing space trimmed, charEnd 6.
				int num = ((java.lang.Integer)this.tokenIndices.get(wordIndex)).intValue();
				// Only the first word matched in a span sets its wordIndex and charStart; later
				// words in the same span extend charEnd and lastWordIndex.
				if (SearchReader.MatchSpan.GetCharStart(sr) == -1)
				{
					SearchReader.MatchSpan.SetWordIndex(sr, wordIndex);
					SearchReader.MatchSpan.SetCharStart(sr, num - text.Length);
				}
				SearchReader.MatchSpan.SetCharEnd(sr, num - text.Length + text.Trim().Length);
				SearchReader.MatchSpan.SetLastWordIndex(sr, wordIndex);
				if (this.phraseTokenIndex < this.phraseTokens.Length)
				{
					return false;
				}
				// The whole phrase has matched, running from span rectIndex to this span.
				this.DrawMatch(this.rectIndex, searchRectarrayIndex);
			}
			if (this.phraseTokenIndex > 0)
			{
				this.phraseTokenIndex = 0;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Appends the span's words to tokens and their end offsets to tokenIndices, and records
		/// their range as wordStart inclusive to wordEnd exclusive; a span with no words gets an
		/// empty range.
		/// </summary>
		private void Tokenize(SearchReader.MatchSpan sr)
		{
			SearchReader.MatchSpan.SetWordStart(sr, tokens.size());
			SearchReader.Tokenizer tokenizer = new SearchReader.Tokenizer(SearchReader.MatchSpan.GetText(sr));
			for (string text = tokenizer.nextToken(); text != null; text = tokenizer.nextToken())
			{
				this.tokens.add(text);
				java.util.ArrayList arrayList = this.tokenIndices;
				arrayList.add(new java.lang.Integer(tokenizer.GetPosition()));
			}
			SearchReader.MatchSpan.SetWordEnd(sr, tokens.size());
		}
		
		/// <summary>
		/// Writes one hit covering spans i1 through i2 of searchRectArray, using the charStart and
		/// charEnd each holds; spans with no words are left out of both the text and the position
		/// list.
		/// </summary>
		private void DrawMatch(int i1, int i2)
		{
			this.searchCount++;
			StringBuilder before = new StringBuilder();
			StringBuilder value = new StringBuilder();
			StringBuilder after = new StringBuilder();
			int num = 0;
			for (int i3 = i1; i3 <= i2; i3++)
			{
				SearchReader.MatchSpan searchableText = this.searchRectArray[i3];
				if (SearchReader.MatchSpan.GetWordStart(searchableText) < SearchReader.MatchSpan.GetWordEnd(searchableText))
				{
					num++;
					string tokenString = SearchReader.MatchSpan.GetText(searchableText);
					int charStart = SearchReader.MatchSpan.GetCharStart(searchableText);
					int charEnd = SearchReader.MatchSpan.GetCharEnd(searchableText);
					// In regex mode the context comes from the first and last span: all text
					// before the match and at most 20 characters after it.
					if (this.regex)
					{
						value.Append(tokenString.Substring(charStart, charEnd - charStart));
						if (i3 == i1 && charStart > 0)
						{
							before.Append(tokenString.Substring(0, charStart));
						}
						if (i3 == i2 && charEnd < tokenString.Length)
						{
							string text = tokenString.Substring(charEnd, tokenString.Length - charEnd);
							if (text.Length > 20)
							{
								text = text.Substring(0, 20);
							}
							after.Append(text);
						}
					}
					else
					{
						// Word mode joins the matched piece of each span with one space.
						if (value.Length > 0)
						{
							value.Append(' ');
						}
						value.Append(tokenString.Substring(charStart, charEnd - charStart));
						// The before context is the single word ahead of the match start, which
						// may belong to the previous span.
						if (i3 == i1 && SearchReader.MatchSpan.GetWordIndex(searchableText) > 0)
						{
							before.Append((string)this.tokens.get(SearchReader.MatchSpan.GetWordIndex(searchableText) - 1));
						}
						if (i3 == i2)
						{
							int tokenIndex;
							tokenIndex = SearchReader.MatchSpan.GetLastWordIndex(searchableText) + 1;
							// The after context takes whole words following the last matched word
							// until it holds at least 20 characters or the words run out.
							while (after.Length < 20 && tokenIndex < this.tokens.size())
							{
								// When the next word lies past the current span, a space is added
								// and searchableText moves to the next span; this moves i3 past
								// i2, so the outer loop ends after this pass.
								if (SearchReader.MatchSpan.GetWordEnd(searchableText) <= tokenIndex)
								{
									if (after.Length > 0)
									{
										after.Append(' ');
									}
									SearchReader.MatchSpan[] array = this.searchRectArray;
									int num2 = i3;
									i3 = num2 + 1;
									searchableText = array[i3];
								}
								after.Append((string)this.tokens.get(tokenIndex));
								tokenIndex++;
							}
						}
					}
				}
			}
			// The record length is reserved first and filled in at the end by insertUTF8Int, once the size of
			// the record is known.
			this.os.writeUTF8Int(50);
			// size is the offset just after the value 50; at the end, os.size() - size is the byte
			// count of everything written from the page number on, and insertUTF8Int receives
			// both.
			int size = this.os.size();
			this.os.writeUTF8Int(this.page);
			this.os.writeStringJava2(java.lang.CharSequence.Cast(before.ToString()));
			this.os.writeStringJava2(java.lang.CharSequence.Cast(value.ToString()));
			this.os.writeStringJava2(java.lang.CharSequence.Cast(after.ToString()));
			// num equals the number of four-value groups below, since both loops apply the same
			// wordStart < wordEnd test over i1..i2.
			this.os.writeUTF8Int(num);
			for (int i3 = i1; i3 <= i2; i3++)
			{
				SearchReader.MatchSpan searchableText2 = this.searchRectArray[i3];
				if (SearchReader.MatchSpan.GetWordStart(searchableText2) < SearchReader.MatchSpan.GetWordEnd(searchableText2))
				{
					// Each group is charStart, charEnd, then the span's transformed x and y.
					this.os.writeUTF8Int(SearchReader.MatchSpan.GetCharStart(searchableText2));
					this.os.writeUTF8Int(SearchReader.MatchSpan.GetCharEnd(searchableText2));
					this.os.writeUTF8Int(SearchReader.MatchSpan.GetPositionX(searchableText2));
					this.os.writeUTF8Int(SearchReader.MatchSpan.GetPositionY(searchableText2));
				}
			}
			this.os.insertUTF8Int(size, this.os.size() - size);
		}

		/// <summary>
		/// Cuts every trailing character that is not a letter or digit: "world!?" becomes "world",
		/// and a word with no letter or digit becomes empty.
		/// </summary>
		private string GetFilterExcludingLastNonChar(string str)
		{
			int num = str.Length;
			while (num > 0 && !char.IsLetterOrDigit(str[num - 1]))
			{
				num--;
			}
			return str.Substring(0, num);
		}

		/// <summary>
		/// Makes i the selected key and its stored transform current; Hashtable.get gives null for
		/// a key with nothing stored.
		/// </summary>
		private void SetTransformerToPage(int i)
		{
			this.selectedPage = new java.lang.Integer(i);
			this.transform = (java.awt.geom.AffineTransform)this.pages.get(this.selectedPage);
		}
		
		/// <summary>
		/// A word matches if it or its form without trailing punctuation matches, so the word
		/// "Hello," matches the token "hello".
		/// </summary>
		protected internal virtual bool match(string word, string phraseToken)
		{
			// Unless flag 2 (case sensitive) is set, the word and a plain phrase token are
			// compared upper-cased; a regular expression is left as it is.
			word = word.Trim();
			if (!this.matchAsFilename)
			{
				word = word.ToUpper();
				if (!this.regex) phraseToken = phraseToken.ToUpper();
			}
			if (!this.regex)
			{
				if (!SearchReader.WildcardMatch(word, phraseToken) && !SearchReader.WildcardMatch(this.GetFilterExcludingLastNonChar(word), phraseToken))
				{
					return false;
				}
				return true;
			}
			else
			{
				// Pattern.matches requires the pattern to cover the whole word, not just part of
				// it.
				if (!java.util.regex.Pattern.matches(phraseToken, word) && !java.util.regex.Pattern.matches(phraseToken, this.GetFilterExcludingLastNonChar(word)))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Concatenates t onto the current transform in place; that object is the one stored in
		/// pages, so the stored entry changes too.
		/// </summary>
		private void Transform(java.awt.geom.AffineTransform t)
		{
			this.transform.concatenate(t);
		}
		
		/// <summary>
		/// Handles one record of type token, reading its fields through the base reader; types with
		/// no case read nothing, and every type returns true.
		/// </summary>
		protected internal override bool load(int token)
		{
			switch (token)
			{
			case 6:
			{
				// Record 6 skips eight ints and keeps the following 8-byte long for
				// GetTotalLength.
				this.readInt();
				this.readInt();
				this.readInt();
				this.readInt();
				this.readInt();
				this.readInt();
				this.readInt();
				this.readInt();
				this.totalPageCount = this.read8ByteLong();
				break;
			}
			case 10:
			{
				// Record 10 holds entries up to the record's end at oldOffset + tokenSize. Each
				// has an int, then a length counted from after that field, and offset jumps by
				// that length so unread fields are skipped.
				while (base.offset < base.oldOffset + base.tokenSize)
				{
					this.readInt();
					int num = this.readInt();
					int num2 = base.offset;
					this.readString();
					this.readInt();
					int item = this.readInt();
					this.positions.add(new java.lang.Integer(item));
					base.offset = num2 + num;
				}
				break;
			}
			case 16:
			{
				// Record 16 gives an index into positions, so a record 10 must come first; the
				// value found becomes currentPageNumber.
				this.currentPageNumber = ((java.lang.Integer)this.positions.get(this.readInt())).intValue();
				break;
			}
			case 31:
			{
				// Record 31 gives x and y in twips, then fields that are skipped, then the run's
				// text.
				int x = this.readTwip();
				int y = this.readTwip();
				this.readInt();
				this.readInt();
				this.readTwip();
				this.readTwip();
				string text = this.readString();
				SearchReader.MatchSpan textRectangle = new SearchReader.MatchSpan();
				SearchReader.MatchSpan.SetText(textRectangle, text);
				// The span's fontSize field takes currentPageNumber; MatchComparer sizes its line
				// tolerance from it.
				SearchReader.MatchSpan.SetFontSize(textRectangle, this.currentPageNumber);
				java.awt.Point point = new java.awt.Point(x, y);
				// The position is mapped through the transform current when the record is read.
				this.transform.transform(point, point);
				SearchReader.MatchSpan.SetPositionX(textRectangle, point.x);
				SearchReader.MatchSpan.SetPositionY(textRectangle, point.y);
				SearchReader.MatchSpan.SetCharStart(textRectangle, -1);
				this.searchRectangles.add(textRectangle);
				break;
			}
			case 100:
			{
				int selectedPage = this.readInt();
				this.selectedPage = new java.lang.Integer(selectedPage);
				// Record 100 stores a clone under the new key, so record 103 changes made under it
				// leave the transform it was copied from untouched.
				this.transform = (java.awt.geom.AffineTransform)this.transform.clone();
				this.pages.put(this.selectedPage, this.transform);
				break;
			}
			// Record 101 discards the selected key and returns to the base transform under key 0.
			case 101:
				this.pages.remove(this.selectedPage);
				this.SetTransformerToPage(0);
				break;
			case 102:
				this.SetTransformerToPage(this.readInt());
				break;
			case 103:
			{
				java.awt.geom.AffineTransform affineTransform = this.readTransform();
				this.Transform(affineTransform);
				break;
			}
			// Record 104 replaces the current transform outright and stores it under the selected
			// key.
			case 104:
			{
				java.awt.geom.AffineTransform affineTransform2 = this.readTransform();
				this.transform = affineTransform2;
				this.pages.put(this.selectedPage, this.transform);
				break;
			}
			// Record 110 works like 31 but with float coordinates; the third float is skipped, and
			// d2i converts with Java rules, truncating toward zero.
			case 110:
			{
				float minx = this.readFloat();
				float miny = this.readFloat();
				this.readFloat();
				string text2 = this.readString();
				SearchReader.MatchSpan searchableText = new SearchReader.MatchSpan();
				SearchReader.MatchSpan.SetText(searchableText, text2);
				SearchReader.MatchSpan.SetFontSize(searchableText, this.currentPageNumber);
				java.awt.geom.Point2D.Float @float = new java.awt.geom.Point2D.Float(minx, miny);
				this.transform.transform(@float, @float);
				SearchReader.MatchSpan.SetPositionX(searchableText, IKVM.Runtime.ByteCodeHelper.d2i(@float.getX()));
				SearchReader.MatchSpan.SetPositionY(searchableText, IKVM.Runtime.ByteCodeHelper.d2i(@float.getY()));
				SearchReader.MatchSpan.SetCharStart(searchableText, -1);
				this.searchRectangles.add(searchableText);
				break;
			}
			}
			return true;
		}
		
		/// <summary>
		/// Orders spans with a line tolerance of (fontSize1 + fontSize2) / 4 in integer division: y
		/// values within it count as one line and are ordered by x. Example: sizes 12 and 12 give
		/// 6, so y 100 and 104 compare by x, while y 100 against 110 gives -1.
		/// </summary>
		internal class MatchComparer : object, java.util.Comparator
		{
			internal MatchComparer()
			{
			}
			
			public virtual int compare(object o1, object o2)
			{
				SearchReader.MatchSpan searchableText = (SearchReader.MatchSpan)o1;
				SearchReader.MatchSpan searchableText2 = (SearchReader.MatchSpan)o2;
				int num = (SearchReader.MatchSpan.GetFontSize(searchableText) + SearchReader.MatchSpan.GetFontSize(searchableText2)) / 4;
				if (SearchReader.MatchSpan.GetPositionY(searchableText) < SearchReader.MatchSpan.GetPositionY(searchableText2) - num)
				{
					return -1;
				}
				if (SearchReader.MatchSpan.GetPositionY(searchableText) > SearchReader.MatchSpan.GetPositionY(searchableText2) + num)
				{
					return 1;
				}
				if (SearchReader.MatchSpan.GetPositionX(searchableText) < SearchReader.MatchSpan.GetPositionX(searchableText2))
				{
					return -1;
				}
				if (SearchReader.MatchSpan.GetPositionX(searchableText) > SearchReader.MatchSpan.GetPositionX(searchableText2))
				{
					return 1;
				}
				return 0;
			}
		}
		
		/// <summary>
		/// One text run with its position and the state of any match in it: wordStart..wordEnd is
		/// its range in tokens, and charStart..charEnd the matched characters of its text, with
		/// charStart -1 for none. Each static setter returns the value it stored.
		/// </summary>
		internal class MatchSpan : object
		{
			private string text;
			private int fontSize;
			private int positionX;
			private int positionY;
			private int wordStart;
			private int wordEnd;
			private int wordIndex;
			private int lastWordIndex;
			private int charStart;
			private int charEnd;
			
			internal MatchSpan()
			{
			}
			
			internal static int SetCharStart(SearchReader.MatchSpan sr, int i)
			{
				sr.charStart = i;
				return i;
			}
			
			internal static string SetText(SearchReader.MatchSpan sr, string str)
			{
				sr.text = str;
				return str;
			}
			
			internal static int GetWordStart(SearchReader.MatchSpan sr)
			{
				return sr.wordStart;
			}
			
			internal static int SetCharEnd(SearchReader.MatchSpan sr, int i)
			{
				sr.charEnd = i;
				return i;
			}
			
			internal static int GetWordEnd(SearchReader.MatchSpan sr)
			{
				return sr.wordEnd;
			}
			
			internal static int SetFontSize(SearchReader.MatchSpan sr, int i)
			{
				sr.fontSize = i;
				return i;
			}
			
			internal static int GetWordIndex(SearchReader.MatchSpan sr)
			{
				return sr.wordIndex;
			}
			
			internal static int SetPositionX(SearchReader.MatchSpan sr, int i)
			{
				sr.positionX = i;
				return i;
			}
			
			internal static string GetText(SearchReader.MatchSpan sr)
			{
				return sr.text;
			}
			
			internal static int SetPositionY(SearchReader.MatchSpan sr, int i)
			{
				sr.positionY = i;
				return i;
			}
			
			internal static int GetCharStart(SearchReader.MatchSpan sr)
			{
				return sr.charStart;
			}
			
			internal static int SetWordStart(SearchReader.MatchSpan sr, int i)
			{
				sr.wordStart = i;
				return i;
			}
			
			internal static int GetCharEnd(SearchReader.MatchSpan sr)
			{
				return sr.charEnd;
			}
			
			internal static int SetWordEnd(SearchReader.MatchSpan sr, int i)
			{
				sr.wordEnd = i;
				return i;
			}
			
			internal static int GetLastWordIndex(SearchReader.MatchSpan sr)
			{
				return sr.lastWordIndex;
			}
			
			internal static int SetWordIndex(SearchReader.MatchSpan sr, int i)
			{
				sr.wordIndex = i;
				return i;
			}
			
			internal static int GetPositionX(SearchReader.MatchSpan sr)
			{
				return sr.positionX;
			}
			
			internal static int SetLastWordIndex(SearchReader.MatchSpan sr, int i)
			{
				sr.lastWordIndex = i;
				return i;
			}
			
			internal static int GetPositionY(SearchReader.MatchSpan sr)
			{
				return sr.positionY;
			}
			
			internal static int GetFontSize(SearchReader.MatchSpan sr)
			{
				return sr.fontSize;
			}
		}
		
		/// <summary>
		/// Splits a string into words; a word keeps trailing punctuation and spaces until the next
		/// letter, digit, '*' or '?', or until punctuation after a space. Example: "Hello, world"
		/// yields "Hello, " and "world"; leading spaces are skipped.
		/// </summary>
		public class Tokenizer : object
		{
			private char[] charArray;
			private int index;
			
			public Tokenizer(string str)
			{
				this.charArray = str.ToCharArray();
			}
			
			/// <summary>
			/// num marks the word's start, num2 notes a separator after the word, and num3 a space
			/// after it; returns null when nothing but spaces remains.
			/// </summary>
			public virtual string nextToken()
			{
				int num = this.index;
				int num2 = 0;
				int num3 = 0;
				while (this.index < this.charArray.Length)
				{
					int num4 = this.charArray[this.index];
					if (char.IsLetterOrDigit((char)num4) || num4 == 42 || num4 == 63)
					{
						if (num2 != 0)
						{
							return new string(this.charArray, num, this.index - num);
						}
					}
					else if (num4 == 32)
					{
						if (this.index > num)
						{
							num3 = 1;
							num2 = 1;
						}
						else
						{
							num++;
						}
					}
					else
					{
						// Punctuation after a space starts a new word, while punctuation right
						// after the word stays with it.
						if (num3 != 0)
						{
							return new string(this.charArray, num, this.index - num);
						}
						num2 = 1;
					}
					this.index++;
				}
				if (num < this.index)
				{
					return new string(this.charArray, num, this.index - num);
				}
				return null;
			}
			
			/// <summary>
			/// After nextToken this is the exclusive end offset of the word just returned.
			/// </summary>
			internal virtual int GetPosition()
			{
				return this.index;
			}
		}
	}
}
