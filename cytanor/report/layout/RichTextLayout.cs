/*
 * Lays out a marked-up string, read by HtmlTokenizer, through a TextLayoutEngine. RenderField must
 * run first: it resets all state and creates the tokenizer. Render then alternates between reading
 * text runs and calling ParseTag, which updates a chain of TextStyle objects, the alignment and
 * two parallel list stacks, and returns a code telling Render to queue a break, open or close a
 * list, add an item or place an image. Render stops when the engine reports overflow and keeps its
 * progress in fields, so later calls continue; isFinished reports when the tokenizer is exhausted.
 */
using System;
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.util;
using ikvm.extensions;
using java.awt;
using java.awt.image;
using java.net;
using javax.imageio;

namespace cytanor.report.layout
{
	public sealed class RichTextLayout : LayoutHandler
	{
		/// <summary>
		/// Created by RenderField; Render and isFinished need it, so neither works before that
		/// call.
		/// </summary>
		private HtmlTokenizer tokenizer;

		/// <summary>
		/// Current style. Each pushed tag builds a new TextStyle whose parent is the old one, keyed
		/// by the tag code, so FindByKey can step back to the style in force before that tag.
		/// </summary>
		private TextStyle style;

		/// <summary>
		/// Alignment handed to the engine before each break, text run and image; it is restored
		/// from a style's weight when a block tag is left.
		/// </summary>
		private int alignment;

		/// <summary>
		/// Parallel with listCounters, one entry per open list. Their size is the nesting depth
		/// used as the indent level.
		/// </summary>
		private IntStack listTypes;

		private IntStack listCounters;

		/// <summary>
		/// Width and height use -1 for unset. An unset size on a failed image falls back to 24.
		/// </summary>
		private int width;

		private int height;

		private string imageSource;

		/// <summary>
		/// Zero means the image takes the current paragraph alignment.
		/// </summary>
		private int imageAlignment;

		/// <summary>
		/// Zero means no break is queued; otherwise the code of the tag that queued it, where 29
		/// makes the break soft. The break is emitted just before the next text run.
		/// </summary>
		private int pendingBreak;

		private bool atParagraphStart;

		private bool skipLeadingSpace;

		private bool endsWithSpace;

		/// <summary>
		/// Last text run read. It is kept after an overflow so state survives between Render calls.
		/// </summary>
		private string currentText;

		/// <summary>
		/// Tokenizer position before the last tag read, used to rewind when layout throws
		/// RtfParseException so the tag is parsed again on a later call.
		/// </summary>
		private int tagStart;

		/// <summary>
		/// Static caches, built once on first need and shared by every instance.
		/// </summary>
		private static BufferedImage notFoundImage;

		private static global::java.awt.Image placeholderImage;

		public RichTextLayout()
		{
			// Root style with no parent and key -1. RenderField replaces it.
			style = new TextStyle(null, -1);
			alignment = 1;
			listTypes = new IntStack();
			listCounters = new IntStack();
		}

		/// <summary>
		/// Builds the engine font for one run from the current style's name, flags, size and color;
		/// the run text goes to the provider with them.
		/// </summary>
		private cytanor.font.layout.FontLayout CreateFont(ITextLayoutProvider provider, string str)
		{
			int num = style.GetStyleFlags();
			cytanor.font.layout.FontMetrics metrics = provider.CreateLayout(style.getFontName(), num, style.getFontSize(), str);
			return new cytanor.font.layout.FontLayout(metrics, style.getColor(), num);
		}

		/// <summary>
		/// Maps a step of 1 to 7 onto a font size. Steps below 1 clamp to 1 and anything above 6
		/// gives 720; for example, step 3 gives 240.
		/// </summary>
		private static int ToFontSize(int i)
		{
			if (i < 1)
			{
				i = 1;
			}
			switch (i)
			{
			case 1:
				return 160;
			case 2:
				return 200;
			case 3:
				return 240;
			case 4:
				return 280;
			case 5:
				return 360;
			case 6:
				return 480;
			default:
				return 720;
			}
		}

		/// <summary>
		/// Inverse of ToFontSize, with each bound between two adjacent sizes, so an arbitrary size
		/// snaps to its nearest step. For example, 250 gives 3, since it is above 220 and at most
		/// 260.
		/// </summary>
		private static int ToHtmlSize(int i)
		{
			if (i <= 180)
			{
				return 1;
			}
			if (i <= 220)
			{
				return 2;
			}
			if (i <= 260)
			{
				return 3;
			}
			if (i <= 330)
			{
				return 4;
			}
			if (i <= 420)
			{
				return 5;
			}
			if (i <= 600)
			{
				return 6;
			}
			return 7;
		}

		/// <summary>
		/// Called with the list depth after the new entry is pushed: depth 1 gives type 0, depth 2
		/// gives type 2, and depth 3 or more gives type 1.
		/// </summary>
		private int GetBulletType(int i)
		{
			switch (i)
			{
			case 0:
			case 1:
				return 0;
			case 2:
				return 2;
			default:
				return 1;
			}
		}

		/// <summary>
		/// 120 by 120 image: white fill, the not-found image drawn at offset 4,4, and a gray 3D
		/// border one pixel inside the edge.
		/// </summary>
		private global::java.awt.Image GetPlaceholderImage()
		{
			if (placeholderImage == null)
			{
				int num = 120;
				int num2 = num;
				placeholderImage = ImageUtils.CreateTransparentImage(num, num);
				BufferedImage bufferedImage = GetNotFoundImage();
				global::java.awt.Graphics graphics = placeholderImage.getGraphics();
				graphics.setColor(Color.white);
				graphics.fillRect(0, 0, 120, 120);
				graphics.drawImage(bufferedImage, 4, 4, ImageUtils.HostPanel);
				graphics.setColor(Color.gray);
				graphics.draw3DRect(0, 0, num - 1, num2 - 1, false);
				graphics.dispose();
			}
			return placeholderImage;
		}

		private BufferedImage GetNotFoundImage()
		{
			if (notFoundImage == null)
			{
				// Read through the class's resource lookup, so the GIF must sit beside this class.
				notFoundImage = ImageIO.read(this.getClass().getResource("ImageNotFound.gif"));
			}
			return notFoundImage;
		}

		/// <summary>
		/// Reads tags until one needs Render's attention and returns its code: 26 for a block tag,
		/// 36 for leaving a list, 29, 30, 35 or 40. Tags that only change style, or are skipped,
		/// keep the loop going. It returns 0 at the end of input or when ReadTag yields -1.
		/// </summary>
		private int ParseTag()
		{
			// One-element array, so ReadTag can report a second result through it.
			bool[] flag = new bool[1];
			while (!tokenizer.IsAtEnd())
			{
				tagStart = tokenizer.position;
				int num = tokenizer.ReadTag(flag, style.IsOutlined());
				switch (num)
				{
				case 0:
					tokenizer.SkipTagEnd();
					continue;
				case -1:
					return 0;
				}
				// Flagged tags need no attributes: the tag end is skipped and the style steps back
				// through FindByKey to the style in force before that code was pushed.
				if (flag[0])
				{
					tokenizer.SkipTagEnd();
					switch (num)
					{
					case 19:
					case 26:
					case 28:
					case 101:
					case 102:
					case 103:
					case 104:
					case 105:
					case 106:
						style = style.FindByKey((short)num);
						// The restored style's weight carries the alignment that held before the
						// block, because RenderField and attribute 104 on tag 28 store alignment
						// as weight.
						alignment = style.GetWeight();
						return 26;
					case 30:
					case 31:
					case 32:
					case 33:
					case 34:
						return 36;
					case 35:
						skipLeadingSpace = true;
						continue;
					}
					style = style.FindByKey((short)num);
					continue;
				}
				switch (num)
				{
				case 60:
					// Discards everything up to and including the next flagged tag with the same
					// code 60. Tags with other codes in between are ignored.
					do
					{
						tokenizer.SkipToNextTag();
						int num2 = tokenizer.ReadTag(flag, style.IsOutlined());
						tokenizer.SkipTagEnd();
						if (num == num2 && flag[0])
						{
							break;
						}
					}
					while (!tokenizer.IsAtEnd());
					continue;
				case 62:
					tokenizer.SkipSpecialSectionA();
					continue;
				case 61:
					tokenizer.SkipSpecialSectionB();
					continue;
				case 63:
					tokenizer.SkipSpecialSectionC();
					continue;
				case 29:
					tokenizer.SkipTagEnd();
					// Returns before the attribute loop, so attributes on this tag are never read.
					return 29;
				case 2:
				case 3:
					style = new TextStyle(style, (short)num);
					style.setBold(true);
					break;
				case 4:
				case 9:
				case 18:
				case 20:
				case 21:
				case 22:
					style = new TextStyle(style, (short)num);
					style.setItalic(true);
					break;
				case 5:
				case 12:
					style = new TextStyle(style, (short)num);
					style.setUnderline(true);
					break;
				case 6:
				case 7:
				case 13:
					style = new TextStyle(style, (short)num);
					style.setStrikeout(true);
					break;
				case 10:
				{
					int num4 = ToHtmlSize(style.getFontSize());
					style = new TextStyle(style, (short)num);
					// Steps one size up from the current one; for example, 240 is step 3, so the
					// new size is ToFontSize(4) = 280.
					style.setFontSize(ToFontSize(num4 + 1));
					break;
				}
				case 11:
				{
					int num3 = ToHtmlSize(style.getFontSize());
					style = new TextStyle(style, (short)num);
					style.setFontSize(ToFontSize(num3 - 1));
					break;
				}
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
					style = new TextStyle(style, (short)num);
					// 107 - num maps 101..106 to steps 6..1, so tag 101 gets 480 and tag 106 gets
					// 160.
					style.setFontSize(ToFontSize(107 - num));
					style.setBold(true);
					alignment = style.GetWeight();
					break;
				case 8:
					style = new TextStyle(style, (short)num);
					break;
				case 14:
				case 15:
				case 16:
				case 17:
					style = new TextStyle(style, (short)num);
					style.setFontName("Monospaced");
					break;
				case 19:
					style = new TextStyle(style, (short)num);
					style.SetOutlined(true);
					style.setFontName("Monospaced");
					break;
				case 1:
					style = new TextStyle(style, (short)num);
					break;
				case 26:
					alignment = style.GetWeight();
					break;
				case 28:
					style = new TextStyle(style, (short)num);
					break;
				case 31:
				case 32:
				case 33:
				case 34:
					listCounters.push(1);
					// The new counter starts at 1. The bullet type depends on the depth after this
					// push, so nested lists cycle their bullet types.
					listTypes.push(GetBulletType(listCounters.size()));
					break;
				case 30:
					listCounters.push(1);
					listTypes.push(5);
					break;
				case 40:
					// Image attributes are reset so values from an earlier image tag cannot carry
					// over.
					width = -1;
					height = -1;
					imageSource = null;
					imageAlignment = 0;
					break;
				}
				// Attribute codes are read until 100. An attribute that does not apply to the
				// current tag falls through to SkipValue. Any exception while reading a value is
				// swallowed, and the loop continues with the next attribute.
				for (int attribute = tokenizer.NextAttribute(); attribute != 100; attribute = tokenizer.NextAttribute())
				{
					try
					{
						switch (attribute)
						{
						case 101:
							if (num == 8)
							{
								style.setFontName(tokenizer.ReadStringValue(true));
								continue;
							}
							break;
						case 102:
							if (num == 8)
							{
								style.setColor(tokenizer.ReadColorValue());
								continue;
							}
							break;
						case 103:
						{
							if (num != 8)
							{
								break;
							}
							string text = tokenizer.ReadStringValue(true);
							// A leading + or - makes the value relative to the current step. For
							// example, "+2" on size 240 gives 3 + 2 = 5, so 360. The + is removed
							// before parsing and the - stays as the number's sign.
							char sign = text[0];
							int num8;
							if (sign == '+' || sign == '-')
							{
								if (sign == '+')
								{
									text = text.Substring(1);
								}
								num8 = ToHtmlSize(style.getFontSize()) + java.lang.Integer.parseInt(text);
							}
							else
							{
								num8 = java.lang.Integer.parseInt(text);
							}
							style.setFontSize(ToFontSize(num8));
							continue;
						}
						case 104:
							switch (num)
							{
							case 26:
							case 101:
							case 102:
							case 103:
							case 104:
							case 105:
							case 106:
								alignment = tokenizer.ReadAlignmentValue();
								continue;
							case 28:
								alignment = tokenizer.ReadAlignmentValue();
								// Also stored as the style's weight, so closing this tag restores
								// the alignment that held before it.
								style.SetWeight(alignment);
								continue;
							case 40:
								imageAlignment = tokenizer.ReadAlignmentValue();
								break;
							}
							break;
						case 105:
							switch (num)
							{
							case 31:
							case 32:
							case 33:
							case 34:
								// Replaces the bullet type chosen by depth for the list just
								// pushed.
								listTypes.popPush(tokenizer.ReadBulletValue());
								continue;
							case 30:
								listTypes.popPush(tokenizer.ReadNumberingValue());
								continue;
							}
							break;
						case 106:
							if (num == 30)
							{
								try
								{
									// Sets the first number of this list. A value that does not
									// parse leaves the counter at 1.
									listCounters.popPush(tokenizer.ReadIntValue());
								}
								catch (System.Exception)
								{
								}
							}
							continue;
						case 107:
							if (num == 35)
							{
								try
								{
									// Overrides the current list's counter, so this item and the
									// ones after it number from the given value.
									listCounters.popPush(tokenizer.ReadIntValue());
								}
								catch (System.Exception)
								{
								}
							}
							continue;
						case 108:
							imageSource = tokenizer.ReadStringValue(true);
							continue;
						case 109:
							try
							{
								width = tokenizer.ReadIntValue();
							}
							catch (System.Exception)
							{
							}
							continue;
						case 110:
							try
							{
								height = tokenizer.ReadIntValue();
							}
							catch (System.Exception)
							{
							}
							continue;
						}
						tokenizer.SkipValue();
					}
					catch (System.Exception)
					{
					}
				}
				// Attributes are read. Only tags that affect layout end the loop here; style tags
				// go on to the next tag.
				switch (num)
				{
				case 19:
				case 26:
				case 28:
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
					return 26;
				case 30:
				case 31:
				case 32:
				case 33:
				case 34:
					return 30;
				case 35:
					return 35;
				case 40:
					return 40;
				}
			}
			return 0;
		}

		public override void RenderField(string text, string fontName, int fontSize, int styleFlags, int color, int align)
		{
			// Resets every field, so a handler can be reused for another text. styleFlags bits 1,
			// 2, 4 and 8 give bold, italic, underline and strikeout. A size of zero or less
			// becomes 1, and a negative color becomes 0.
			tokenizer = new HtmlTokenizer(text);
			style = new TextStyle(null, -1);
			style.setFontName(fontName);
			style.setFontSize((fontSize <= 0) ? 1 : fontSize);
			style.setBold((styleFlags & 1) > 0);
			style.setItalic((styleFlags & 2) > 0);
			style.setUnderline((styleFlags & 4) > 0);
			style.setStrikeout((styleFlags & 8) > 0);
			style.setColor((color >= 0) ? color : 0);
			// The base alignment is kept as the root style's weight, so stepping back to the root
			// restores it.
			style.SetWeight(align);
			alignment = align;
			listTypes.clear();
			listCounters.clear();
			pendingBreak = 0;
			atParagraphStart = true;
			skipLeadingSpace = true;
			endsWithSpace = false;
			currentText = null;
			width = -1;
			height = -1;
			imageSource = null;
			imageAlignment = 0;
		}

		/// <summary>
		/// Lays out one plain string with the current style, without the tokenizer. Leading spaces
		/// are removed and their count goes into indentOffset; for example, "  abc" adds "abc" with
		/// offset 2.
		/// </summary>
		public override sealed void RenderNamed(TextLayoutEngine engine, ITextLayoutProvider provider, string text)
		{
			engine.SetFont(CreateFont(provider, text));
			engine.SetAlignment(alignment);
			engine.SetIndentLevel(listCounters.size());
			int num = 0;
			int num2 = text.Length;
			while (num < num2 && text[num] == ' ')
			{
				num++;
			}
			string text2 = text.Substring(num);
			engine.indentOffset = num;
			engine.AddText(text2);
		}

		public override sealed void Render(TextLayoutEngine engine, ITextLayoutProvider provider)
		{
			engine.SetAlignment(alignment);
			engine.SetIndentLevel(listCounters.size());
			// When an earlier call left both a queued break and a text run it had not finished,
			// that break and text are emitted before any new input is read.
			if (pendingBreak > 0 && currentText != null)
			{
				LineBreak lineBreak = engine.CreateLineBreak();
				lineBreak.SetSoftBreak(pendingBreak == 29);
				pendingBreak = 0;
				engine.SetFont(CreateFont(provider, currentText));
				engine.AddText(currentText);
				if (engine.overflowed)
				{
					return;
				}
			}
			while (!tokenizer.IsAtEnd())
			{
				// skipLeadingSpace and endsWithSpace from the previous run tell the tokenizer how
				// to treat whitespace at the start of this run.
				currentText = tokenizer.ReadText(style.IsOutlined(), skipLeadingSpace, endsWithSpace);
				while (currentText == null && !tokenizer.IsAtEnd())
				{
					bool resetPosition = true;
					// Saved here and updated inside ParseTag for each tag it reads. The catch
					// below rewinds to it.
					tagStart = tokenizer.position;
					int num = ParseTag();
					try
					{
						switch (num)
						{
						case 29:
							// A break already queued is emitted now, so consecutive breaks each
							// produce their own line break.
							if (pendingBreak > 0)
							{
								if (style.IsOutlined() && atParagraphStart)
								{
									pendingBreak = num;
								}
								engine.SetAlignment(alignment);
								engine.CreateLineBreak().SetSoftBreak(pendingBreak == 29);
							}
							pendingBreak = num;
							if (!style.IsOutlined())
							{
								skipLeadingSpace = true;
							}
							break;
						case 36:
							// Inside a list, the list's block is closed at its own depth, one
							// below the stack size, and both stacks are popped. Outside a list
							// this code acts like a paragraph end.
							if (listCounters.size() > 0)
							{
								engine.AddBlockItem(listTypes.peek(), listCounters.size() - 1, false);
								listCounters.pop();
								listTypes.pop();
								skipLeadingSpace = true;
								break;
							}
							if (!atParagraphStart)
							{
								pendingBreak = 26;
								skipLeadingSpace = true;
							}
							if (style.IsOutlined())
							{
								skipLeadingSpace = false;
								atParagraphStart = true;
							}
							break;
						case 26:
							// Nothing is queued at a paragraph start, so a block tag before any
							// text adds no empty paragraph.
							if (!atParagraphStart)
							{
								pendingBreak = num;
								skipLeadingSpace = true;
							}
							if (style.IsOutlined())
							{
								skipLeadingSpace = false;
								atParagraphStart = true;
							}
							break;
						case 30:
							try
							{
								// ParseTag has already pushed this list, so the block opens at the
								// new depth.
								engine.AddBlockItem(listTypes.peek(), listCounters.size(), true);
							}
							catch (RtfParseException)
							{
								// The pushed entries are undone before rethrowing, because the tag
								// is rewound and will push them again when parsed once more.
								if (listTypes.size() > 0)
								{
									listTypes.pop();
								}
								if (listCounters.size() > 0)
								{
									listCounters.pop();
								}
								throw;
							}
							break;
						case 35:
						{
							pendingBreak = 0;
							skipLeadingSpace = true;
							atParagraphStart = true;
							int num2 = 1;
							try
							{
								// Falls back to 1 when no list is open. Otherwise the current
								// counter numbers this item.
								num2 = listCounters.peek();
							}
							catch (System.Exception)
							{
							}
							engine.UpdateAlignment(alignment);
							engine.SetFont(CreateFont(provider, " "));
							int listType = ((listTypes.size() == 0) ? 0 : listTypes.peek());
							engine.AddFillRun(num2, listType, listCounters.size());
							try
							{
								// Advances the counter for the next item; for example, item 3
								// leaves 4. With no list open this fails and is ignored.
								listCounters.popPush(num2 + 1);
							}
							catch (System.Exception)
							{
							}
							break;
						}
						case 40:
						{
							skipLeadingSpace = true;
							try
							{
								global::java.awt.Image image;
								try
								{
									// The image is loaded synchronously: MediaTracker blocks until
									// loading finishes or fails.
									URL url = new URL(imageSource);
									MediaTracker tracker = new MediaTracker(ImageUtils.HostPanel);
									image = Toolkit.getDefaultToolkit().createImage(url);
									tracker.addImage(image, 0);
									tracker.waitForAll();
									if (tracker.isErrorAny())
									{
										image = null;
										if (BaseUtils.isWarning())
										{
											string text = new java.lang.StringBuilder().append("Image can't load from URL '").append(imageSource).toString();
											BaseUtils.warning(text);
										}
										if (BaseUtils.isDebug())
										{
											// In debug mode the URL is opened directly so that its
											// exception reaches the logging catch below.
											url.openStream().close();
										}
									}
								}
								catch (MalformedURLException ex)
								{
									if (BaseUtils.isWarning())
									{
										BaseUtils.warning(new java.lang.StringBuilder().append("Image can't load from URL '").append(imageSource).append("' :").append(ex.getMessage()).toString());
									}
									image = null;
								}
								catch (java.lang.Exception ex)
								{
									if (BaseUtils.isWarning())
									{
										BaseUtils.warning(ex);
									}
									image = null;
								}
								// Any failed load is replaced by the shared placeholder, sized 24
								// by 24 unless the tag gave positive sizes.
								if (image == null)
								{
									if (width <= 0)
									{
										width = 24;
									}
									if (height <= 0)
									{
										height = 24;
									}
									image = GetPlaceholderImage();
								}
								if (imageAlignment == 0)
								{
									imageAlignment = alignment;
								}
								engine.AddImage(image, width, height, imageAlignment);
							}
							catch (RtfParseException ex)
							{
								java.util.ArrayList elements = ex.GetParseState().GetElements();
								for (int index = elements.size() - 1; index >= 0; index--)
								{
									// If the parse state already holds an image element, the
									// tokenizer is not rewound, so this image tag is not parsed
									// again.
									if (elements.get(index) is ImageElement)
									{
										resetPosition = false;
										break;
									}
								}
								throw;
							}
							catch (java.lang.Exception ex)
							{
								BaseUtils.printStackTrace(ex);
							}
							break;
						}
						default:
							// ParseTag returned 0, which means input ended or ReadTag yielded -1;
							// another text read is tried.
							currentText = tokenizer.ReadText(style.IsOutlined(), skipLeadingSpace, endsWithSpace);
							break;
						}
					}
					catch (RtfParseException)
					{
						if (resetPosition)
						{
							tokenizer.position = tagStart;
						}
						throw;
					}
				}
				if (currentText == null)
				{
					continue;
				}
				atParagraphStart = false;
				// Remembered so the next ReadText knows this run ended in a space. The run is
				// never empty here, so the last index exists.
				endsWithSpace = currentText[currentText.Length - 1] == ' ';
				skipLeadingSpace = false;
				engine.SetAlignment(alignment);
				if (pendingBreak > 0)
				{
					LineBreak lineBreak = engine.CreateLineBreak();
					lineBreak.SetSoftBreak(pendingBreak == 29);
					pendingBreak = 0;
				}
				engine.SetFont(CreateFont(provider, currentText));
				engine.AddText(currentText);
				// The engine has no more room. The loop stops, and the fields hold the position
				// for a later call.
				if (engine.overflowed)
				{
					break;
				}
			}
		}

		public override bool isFinished()
		{
			// Only tokenizer progress counts here. A run the engine refused is not taken into
			// account.
			return tokenizer.IsAtEnd();
		}

		public override void OnBegin()
		{
			listTypes.clear();
		}

		public override void OnEnd()
		{
			listCounters.clear();
		}
	}
}
