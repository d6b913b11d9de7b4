/*
 * Parses an RTF string character by character and sends styled text runs, pictures and numbered
 * lists to a TextLayoutEngine. RenderField must run first: it stores the text and sets the default
 * formatting; Render then walks the text. Each opening brace creates an RtfGroupState and pushes
 * the previous one on groupStack, and each closing brace pops it again. Control words go through
 * ProcessKeyword to the current group. Plain characters gather in TextBuffer, and raw bytes for
 * non-1252 code pages gather in byteBuffer. When a break is pending and the group's formatting
 * differs from the snapshot fields, the buffered run is flushed with a FontLayout built from that
 * snapshot.
 */
using System;
using cytanor.font.layout;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.renderer.rtf;
using cytanor.shared.utils;
using java.io;
using java.lang;
using java.util;

namespace cytanor.report.layout
{
    /// <summary>
    /// All parse state lives in instance fields, so each call of Render continues from where
    /// RenderField and the earlier calls left the buffers, groups and numerations.
    /// </summary>
    public class RtfParser : LayoutHandler
    {
        /// <summary>
        /// Set when an RtfParseException leaves Render; while it is set, Render no longer warns
        /// about unclosed groups.
        /// </summary>
        private bool errorOccurred;

        /// <summary>
        /// Created on the first call of InitPendingFlag and only cleared on later calls, so one
        /// instance is reused.
        /// </summary>
        private PendingFlag pendingFlag;

        /// <summary>
        /// Reused across pictures; BeginPicture creates it on first use and resets it afterwards.
        /// </summary>
        private PictureData currentPicture;

        /// <summary>
        /// 0 appends plain characters as text, 2 turns the next two hex digits into one character,
        /// and 3 writes hex digit pairs into the picture bytes; any other value makes Render throw
        /// on the next plain character.
        /// </summary>
        internal int ParseMode;

        /// <summary>
        /// Innermost open brace group; keyword handling, formatting lookups and the LastCharCode
        /// skip counter all read from it.
        /// </summary>
        private RtfGroupState currentGroup;

        /// <summary>
        /// Holds the groups that enclose the current one; OpenGroup pushes the previous current
        /// group (null for the outermost brace) and PopGroup restores it.
        /// </summary>
        private Stack groupStack;

        /// <summary>
        /// Number of braces open at this point; PopGroup throws if it drops below zero and ends the
        /// document when it reaches zero.
        /// </summary>
        private int groupDepth;

        /// <summary>
        /// Keys are "f" followed by the font number, e.g. "f2"; values are RtfFont objects.
        /// </summary>
        private Hashtable fontTable;

        private bool fontTableActive;

        internal IntList FontIds;

        /// <summary>
        /// Text collected since the last flush, all in the formatting held by the snapshot fields
        /// below.
        /// </summary>
        internal StringBuilder TextBuffer;

        internal StringBuilder KeywordBuffer;

        private StringBuilder parameterBuffer;

        /// <summary>
        /// Raw byte values waiting to be decoded with CodePage; FlushByteBuffer turns them into
        /// characters before any other character is appended, so the order is kept.
        /// </summary>
        private IntList byteBuffer;

        /// <summary>
        /// When false, the next ReadChar returns the character passed in instead of advancing; this
        /// pushes back the character that ended a control word.
        /// </summary>
        private bool consumeNext;

        /// <summary>
        /// Last layout built by CreateFontLayout.
        /// </summary>
        private FontLayout fontLayout;

        /// <summary>
        /// Snapshot of the formatting of the text now in TextBuffer; LoadGroupState fills these
        /// fields and FormatDiffers compares them with the current group.
        /// </summary>
        private int fontIndex;

        private string fontName;

        private bool bold;

        private bool italic;

        private bool underline;

        private bool strikethrough;

        private int fontSize;

        /// <summary>
        /// Used by CreateFontLayout as an index into FontIds to pick the color value.
        /// </summary>
        private int colorIndex;

        private int alignment;

        internal int CodePage;

        /// <summary>
        /// Cleared when the outermost group closes; Render warns at the end if it is still set.
        /// </summary>
        private bool groupsOpen;

        /// <summary>
        /// A flush on a formatting change happens only while this is set; AppendChar and AppendByte
        /// clear it after they reload the formatting.
        /// </summary>
        private bool textBreakPending;

        /// <summary>
        /// Number of soft line breaks that FlushLists emits, counting down to zero, before it
        /// renders the list tree.
        /// </summary>
        private int pendingLineBreaks;

        private TextLayoutEngine layoutEngine;

        private ITextLayoutProvider renderer;

        /// <summary>
        /// While true, Render drops plain characters and ReadControlWord returns right after
        /// reading the first character, so no keyword is processed.
        /// </summary>
        internal bool SkipContent;

        /// <summary>
        /// Source text; position is the index of the last character read, -1 before the first one.
        /// </summary>
        private string rtfText;

        private int position;

        /// <summary>
        /// currentContainer is where the next list element goes; rootContainer is the top of the
        /// same tree and is what FlushLists renders.
        /// </summary>
        private RtfContainer currentContainer;

        private RtfContainer rootContainer;

        /// <summary>
        /// List element being built; StoreElementText copies the buffered text into its fontFamily
        /// field.
        /// </summary>
        internal LayoutConfig CurrentElement;

        /// <summary>
        /// -1 means no font lookup is pending, and ApplyFontName then does nothing.
        /// </summary>
        internal int FontLookupIndex;

        internal string FontFamily;

        internal int DefaultFontSize;

        internal int BaseFontId;

        internal bool DefaultBold;

        internal bool DefaultItalic;

        internal bool DefaultUnderline;

        internal bool DefaultStrikethrough;

        internal int DefaultColor;

        /// <summary>
        /// Together with pendingChar this joins two hex escape bytes into one double-byte character
        /// for some font charsets.
        /// </summary>
        private bool expectLeadByte;

        private char pendingChar;

        /// <summary>
        /// Nesting depth while a list renders; RenderList raises it before a container and lowers
        /// it after.
        /// </summary>
        private int listLevel;

        /// <summary>
        /// Created on the first AddNumeration; a null list makes the numeration lookups log an
        /// error and return.
        /// </summary>
        private ArrayList numerations;

        internal ListNumeration CurrentNumeration;

        /// <summary>
        /// Values stored by SetPendingListParam and applied to matching numerations by
        /// AssignNumerationValues.
        /// </summary>
        internal int PendingListValue;

        internal int PendingListId;

        /// <summary>
        /// Filled in the static constructor with 32 entries, one per character code from 128 to
        /// 159.
        /// </summary>
        internal static int[] Windows1252Extras;

        /// <summary>
        /// Does nothing; the class setup runs in the static constructor.
        /// </summary>
        public static void InitializeClass()
        {
        }

        /// <summary>
        /// Maps codes 5 to 9 onto 0 to 4, 1 onto -2 and 2 onto 18; 0 and every other code give -1.
        /// Example: 7 returns 2.
        /// </summary>
        public static int MapControlCode(int i)
        {
            int num = -1;
            switch (i)
            {
                case 1:
                    {
                        num = -2;
                        break;
                    }
                case 2:
                    {
                        num = 18;
                        break;
                    }
                case 0:
                    {
                        break;
                    }
                case 5:
                    {
                        num = 0;
                        break;
                    }
                case 6:
                    {
                        num = 1;
                        break;
                    }
                case 7:
                    {
                        num = 2;
                        break;
                    }
                case 8:
                    {
                        num = 3;
                        break;
                    }
                case 9:
                    {
                        num = 4;
                        break;
                    }
            }
            return num;
        }

        /// <summary>
        /// position starts at -1 and consumeNext at true, so the first ReadChar advances to index
        /// 0; expectLeadByte true means the next double-byte escape is taken as a lead byte.
        /// </summary>
        public RtfParser()
        {
            this.pendingFlag = null;
            this.currentPicture = null;
            this.groupStack = new Stack();
            this.groupDepth = 0;
            this.fontTable = new Hashtable();
            this.FontIds = new IntList();
            this.TextBuffer = new StringBuilder();
            this.KeywordBuffer = new StringBuilder();
            this.parameterBuffer = new StringBuilder();
            this.byteBuffer = new IntList();
            this.consumeNext = true;
            this.colorIndex = -1;
            this.groupsOpen = true;
            this.textBreakPending = false;
            this.pendingLineBreaks = 0;
            this.SkipContent = false;
            this.position = -1;
            this.FontLookupIndex = -1;
            this.expectLeadByte = true;
            this.pendingChar = '\0';
        }

        /// <summary>
        /// Builds the font table key from FontLookupIndex, e.g. 3 gives "f3"; an unknown key leaves
        /// FontFamily unchanged.
        /// </summary>
        internal virtual void ApplyFontName()
        {
            if (this.FontLookupIndex != -1)
            {
                string key = new StringBuilder().append("f").append(this.FontLookupIndex).toString();
                RtfFont font = (RtfFont)this.fontTable.get(key);
                if (font != null)
                {
                    this.FontFamily = font.getFontName();
                }
            }
        }

        internal virtual void AppendIndentSpaces()
        {
            for (int i = 0; i < 4; i++)
            {
                this.TextBuffer.append(' ');
            }
        }

        /// <summary>
        /// The new numeration becomes the current one and is appended after all earlier ones, so
        /// lookups by position see them in creation order.
        /// </summary>
        internal virtual void AddNumeration()
        {
            this.CurrentNumeration = new ListNumeration();
            if (this.numerations == null)
            {
                this.numerations = new ArrayList();
            }
            this.numerations.add(this.CurrentNumeration);
        }

        /// <summary>
        /// Every numeration whose ListId equals PendingListId gets PendingListValue, so duplicate
        /// ids are all updated and no match changes nothing.
        /// </summary>
        internal virtual void AssignNumerationValues()
        {
            if (this.numerations == null)
            {
                BaseUtils.error("Numeration not saved");
                return;
            }
            for (int i = 0; i < this.numerations.size(); i++)
            {
                ListNumeration numeration = (ListNumeration)this.numerations.get(i);
                if (numeration.ListId == this.PendingListId)
                {
                    numeration.ListValue = this.PendingListValue;
                }
            }
        }

        /// <summary>
        /// Creates the flag on first use; after that it only clears the mark, so the same object is
        /// kept.
        /// </summary>
        internal virtual void InitPendingFlag()
        {
            if (this.pendingFlag == null)
            {
                this.pendingFlag = new PendingFlag();
            }
            else
            {
                this.pendingFlag.ClearMark();
            }
        }

        internal virtual void MarkPendingFlag()
        {
            if (this.pendingFlag != null)
            {
                this.pendingFlag.MarkOnce();
            }
        }

        /// <summary>
        /// Drops any bytes collected so far and switches to mode 3, so the following hex digits go
        /// into the picture instead of the text.
        /// </summary>
        internal virtual void ResetPictureBuffer()
        {
            this.currentPicture.PictureBytes.setLength(0);
            this.ParseMode = 3;
        }

        internal virtual Hashtable GetFontTable()
        {
            return this.fontTable;
        }

        /// <summary>
        /// Only type 202 has an effect; it needs CurrentNumeration to be set. Type 35 and all
        /// others are ignored.
        /// </summary>
        internal virtual void SetNumerationId(int type, int value)
        {
            if (type == 35)
            {
                return;
            }
            if (type == 202)
            {
                this.CurrentNumeration.ListId = value;
            }
        }

        /// <summary>
        /// Writes into the slot at CurrentLevel, which must already be in the range 0 to 8; a fresh
        /// ListNumeration starts at -1.
        /// </summary>
        internal virtual void SetNumerationLevelValue(int type, int value)
        {
            switch (type)
            {
                case 3:
                case 33:
                    this.CurrentNumeration.StartValues[this.CurrentNumeration.CurrentLevel] = value;
                    break;
                case 5:
                    this.CurrentNumeration.RestartLevels[this.CurrentNumeration.CurrentLevel] = value;
                    break;
                case 36:
                case 37:
                    // The value goes through MapNumberingType first, e.g. 4 is stored as 9 and 23
                    // as -1.
                    this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel] = MapNumberingType(value);
                    break;
            }
        }

        /// <summary>
        /// Only type 300 is handled; the value is a character code, and codes not listed here are
        /// only logged as a warning.
        /// </summary>
        internal virtual void SetNumerationType(int type, int value)
        {
            if (type != 300)
            {
                return;
            }
            switch (value)
            {
                case -3913:
                case 8226:
                    // These codes are accepted only while the level's type is still -2 or -1; any
                    // type already set makes the call throw.
                    if (this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel] != -2 && this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel] != -1)
                    {
                        string message = new StringBuilder().append("numeration type not allowed here: ").append(this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel]).toString();
                        throw new RuntimeException(message);
                    }
                    this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel] = 0;
                    break;
                case -3929:
                case 57354:
                    this.CurrentNumeration.NumberingTypes[this.CurrentNumeration.CurrentLevel] = 1;
                    break;
                default:
                    BaseUtils.warning(new StringBuilder().append("rich text parser unicode character not recognized ").append(value).toString());
                    break;
            }
        }

        /// <summary>
        /// Type 201 sets the pending value and type 202 the pending id; other types are ignored.
        /// </summary>
        internal virtual void SetPendingListParam(int type, int value)
        {
            if (type == 201)
            {
                this.PendingListValue = value;
            }
            else if (type == 202)
            {
                this.PendingListId = value;
            }
        }

        /// <summary>
        /// Codes 411 to 416 set goal size, extent and scale of the current picture; other codes are
        /// ignored, and a picture must have been begun.
        /// </summary>
        internal virtual void SetPictureSize(int type, int value)
        {
            switch (type)
            {
                case 411:
                    this.currentPicture.GoalWidth = value;
                    break;
                case 412:
                    this.currentPicture.GoalHeight = value;
                    break;
                case 413:
                    this.currentPicture.ExtentWidth = value;
                    break;
                case 414:
                    this.currentPicture.ExtentHeight = value;
                    break;
                case 415:
                    this.currentPicture.ScaleX = value;
                    break;
                case 416:
                    this.currentPicture.ScaleY = value;
                    break;
            }
        }

        /// <summary>
        /// A W95 begin that follows a W97 begin on the same object keeps the W97 flags; every other
        /// begin resets all fields. A W95 begin also empties the byte buffer.
        /// </summary>
        internal virtual void BeginPicture(bool isW95)
        {
            if (this.currentPicture == null)
            {
                this.currentPicture = new PictureData();
            }
            else if (!isW95 || !this.currentPicture.W97Picture)
            {
                this.currentPicture.reset();
            }
            if (isW95)
            {
                this.currentPicture.W95Picture = true;
                this.currentPicture.PictureBytes.setLength(0);
            }
            else
            {
                this.currentPicture.W97Picture = true;
            }
        }

        /// <summary>
        /// A W97 end only marks that picture as processed. A W95 end decodes the collected bytes
        /// with WMFDecoder and adds the image. Both successful paths set ParseMode back to 0; the
        /// error paths return and leave the mode as it was.
        /// </summary>
        internal virtual void EndPicture(bool isW95)
        {
            if (this.currentPicture == null)
            {
                BaseUtils.error("rtf parser: no current picture found");
                return;
            }
            if (!isW95)
            {
                if (!this.currentPicture.W97Picture || this.currentPicture.W97Processed)
                {
                    BaseUtils.error(new StringBuilder().append("rtf parser: picture format w97 expected; found ").append(this.currentPicture.W97Picture).append(" : ").append(this.currentPicture.W97Processed).toString());
                    return;
                }
                this.currentPicture.W97Processed = true;
            }
            else
            {
                if (!this.currentPicture.W95Picture || this.currentPicture.W95Processed)
                {
                    BaseUtils.error(new StringBuilder().append("rtf parser: picture format w95 expected; found ").append(this.currentPicture.W95Picture).append(" : ").append(this.currentPicture.W95Processed).toString());
                    return;
                }
                byte[] buffer = this.currentPicture.PictureBytes.toByteArray();
                cytanor.report.encode.WMFDecoder decoder = new cytanor.report.encode.WMFDecoder(buffer, 0, buffer.Length);
                int width;
                int height;
                // Extent takes priority when both sides are non-zero: width 3000 at scale 100
                // gives 3000 * 100 / 1500 = 200. Otherwise goal width 3000 gives 3000 / 15 = 200.
                if (this.currentPicture.ExtentWidth != 0 && this.currentPicture.ExtentHeight != 0)
                {
                    width = this.currentPicture.ExtentWidth * this.currentPicture.ScaleX / 1500;
                    height = this.currentPicture.ExtentHeight * this.currentPicture.ScaleY / 1500;
                }
                else
                {
                    width = this.currentPicture.GoalWidth / 15;
                    height = this.currentPicture.GoalHeight / 15;
                }
                java.awt.Image image = decoder.getImage(width, height);
                try
                {
                    // A failure to add the image is printed and the picture is still marked
                    // processed, so parsing goes on.
                    this.layoutEngine.AddImage(image, -1, -1, 0);
                }
                catch (System.Exception ex)
                {
                    BaseUtils.printStackTrace(ex);
                }
                this.currentPicture.W95Processed = true;
            }
            this.ParseMode = 0;
        }

        internal virtual void SetFontTableActive(bool active)
        {
            this.fontTableActive = active;
        }

        internal virtual void SetTextBreakPending(bool pending)
        {
            this.textBreakPending = pending;
        }

        /// <summary>
        /// FontIds is indexed by colorIndex in CreateFontLayout, so the order of these calls sets
        /// which value each index picks.
        /// </summary>
        internal virtual void AddFontIndex(int i)
        {
            this.FontIds.addElement(i);
        }

        /// <summary>
        /// Returns at once if the current numeration already has this ListValue; otherwise the
        /// first match in creation order becomes current, and no match logs an error and keeps the
        /// old one.
        /// </summary>
        internal virtual void SelectNumeration(int i)
        {
            if (this.numerations == null)
            {
                BaseUtils.error("numeration list not found");
                return;
            }
            if (this.CurrentNumeration != null && this.CurrentNumeration.ListValue == i)
            {
                return;
            }
            for (int k = 0; k < this.numerations.size(); k++)
            {
                ListNumeration numeration = (ListNumeration)this.numerations.get(k);
                if (numeration.ListValue == i)
                {
                    this.CurrentNumeration = numeration;
                    return;
                }
            }
            BaseUtils.error(new StringBuilder().append("numeration not found: ").append(i).toString());
        }

        /// <summary>
        /// Pending bytes are decoded first so they stay ahead of this character. If the formatting
        /// changed while a break was pending, the old run is written and the snapshot reloaded
        /// before the character is added.
        /// </summary>
        internal virtual void AppendChar(char ch)
        {
            this.FlushByteBuffer();
            if (this.NeedsFlush())
            {
                if (this.TextBuffer.length() > 0)
                {
                    this.textBreakPending = false;
                    this.FlushText();
                    this.TextBuffer.setLength(0);
                }
                this.LoadGroupState();
                this.textBreakPending = false;
            }
            // While the group's LastCharCode counter is positive, each character only lowers it by
            // one and is not stored.
            if (this.currentGroup.LastCharCode > 0)
            {
                this.currentGroup.LastCharCode--;
            }
            else
            {
                this.TextBuffer.append(ch);
            }
            // The first non-whitespace character in a group that has no type yet marks the group
            // as type -1.
            if (!this.currentGroup.HasGroupTypeSet() && !Character.isWhitespace(ch))
            {
                this.currentGroup.setGroupType(-1);
            }
        }

        /// <summary>
        /// Copies the byte values into an array and decodes them as one string, so multi-byte
        /// sequences split across escapes are decoded together.
        /// </summary>
        internal virtual void FlushByteBuffer()
        {
            if (this.byteBuffer.size() > 0)
            {
                byte[] array = new byte[this.byteBuffer.size()];
                for (int i = 0; i < this.byteBuffer.size(); i++)
                {
                    array[i] = (byte)this.byteBuffer.elementAt(i);
                }
                // A code page of 0 is replaced by 1252, and the field keeps that value for later
                // calls.
                if (this.CodePage == 0)
                {
                    this.CodePage = 1252;
                }
                string text;
                try
                {
                    // The charset name is "Cp" plus the code page, e.g. "Cp1251". If it is
                    // unsupported, the system file.encoding is tried, then the platform default.
                    text = java.lang.String.newhelper(array, new StringBuilder().append("Cp").append(this.CodePage).toString());
                }
                catch (UnsupportedEncodingException ex)
                {
                    BaseUtils.printStackTrace(ex);
                    try
                    {
                        string encoding = new CharEncoding(SecurityUtils.getSystemProperty("file.encoding")).ToString();
                        text = java.lang.String.newhelper(array, encoding);
                    }
                    catch (UnsupportedEncodingException ex2)
                    {
                        BaseUtils.printStackTrace(ex2);
                        text = java.lang.String.newhelper(array);
                    }
                }
                for (int num = 0; num < text.Length; num++)
                {
                    this.TextBuffer.append(text[num]);
                }
                this.byteBuffer.clear();
            }
        }

        /// <summary>
        /// Inside a list the text becomes the current element's text and the element is placed in
        /// the list tree. Otherwise the text run is written and any list built so far is rendered.
        /// In both cases a soft line break with the current alignment follows.
        /// </summary>
        internal virtual void CloseParagraph()
        {
            try
            {
                if (this.currentGroup.InList)
                {
                    this.StoreElementText();
                    this.TextBuffer.setLength(0);
                    this.AddListElement();
                }
                else
                {
                    if (this.TextBuffer.length() > 0 || this.byteBuffer.size() > 0)
                    {
                        this.FlushText();
                    }
                    if (this.rootContainer != null)
                    {
                        this.FlushLists();
                    }
                }
                this.layoutEngine.SetAlignment(this.alignment);
                LineBreak lineBreak = this.layoutEngine.CreateLineBreak();
                lineBreak.SetSoftBreak(true);
            }
            catch (RtfParseException)
            {
                this.TextBuffer.setLength(0);
                throw;
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// Runs the same steps as CloseParagraph, including the same exception handling.
        /// </summary>
        internal virtual void CloseParagraphAlt()
        {
            try
            {
                if (this.currentGroup.InList)
                {
                    this.StoreElementText();
                    this.TextBuffer.setLength(0);
                    this.AddListElement();
                }
                else
                {
                    if (this.TextBuffer.length() > 0 || this.byteBuffer.size() > 0)
                    {
                        this.FlushText();
                    }
                    if (this.rootContainer != null)
                    {
                        this.FlushLists();
                    }
                }
                this.layoutEngine.SetAlignment(this.alignment);
                LineBreak lineBreak = this.layoutEngine.CreateLineBreak();
                lineBreak.SetSoftBreak(true);
            }
            catch (RtfParseException)
            {
                this.TextBuffer.setLength(0);
                throw;
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// Called for the character after a backslash. Returning true means the control symbol was
        /// fully handled and no keyword is read. An apostrophe starts a hex escape, and an escaped
        /// backslash or brace becomes literal text. '-', ':', '_', '|' and '~' are consumed with no
        /// output, and '*' returns false.
        /// </summary>
        private bool HandleSpecialChar(char ch)
        {
            switch ((int)ch)
            {
                case 39:
                    this.ParseMode = 2;
                    return true;
                case 42:
                    return false;
                case 45:
                case 58:
                case 95:
                case 124:
                case 126:
                    return true;
                case 92:
                case 123:
                case 125:
                    this.AppendChar(ch);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Places CurrentElement in the list tree. With no tree, the element must have indent 0 or
        /// the call throws, and a new root is made. A top-level element whose spacing differs from
        /// the root's Position renders the old list and starts a new one. A deeper indent builds
        /// nested containers; a shallower one climbs back up.
        /// </summary>
        private void AddListElement()
        {
            int numberingType = 0;
            this.currentGroup.ApplyToList();
            LayoutConfig element = this.CurrentElement;
            if (this.currentContainer == null)
            {
                if (element.indent != 0)
                {
                    string message = new StringBuilder().append("list element level != 0 :").append(element.indent).toString();
                    throw new RuntimeException(message);
                }
                numberingType = this.GetNumberingType(0);
                RtfContainer container = new RtfContainer(null, element.spacing, numberingType);
                this.currentContainer = container;
                this.rootContainer = container;
            }
            else if (this.currentContainer.Position != element.spacing && this.currentContainer.Depth == 0 && element.indent == 0)
            {
                this.FlushLists();
                numberingType = this.GetNumberingType(0);
                RtfContainer container = new RtfContainer(null, element.spacing, numberingType);
                this.currentContainer = container;
                this.rootContainer = container;
            }
            else if (element.indent > this.currentContainer.Depth)
            {
                // Each pass nests a container under the last element of the current one, adding an
                // empty child first if it has none, and passes that parent's indent + 1.
                while (element.indent > this.currentContainer.Depth)
                {
                    LayoutConfig parent = this.currentContainer.GetLastElement();
                    if (parent == null)
                    {
                        parent = this.currentContainer.AddChild();
                    }
                    int depth = parent.indent + 1;
                    this.currentContainer = new RtfContainer(parent, element.spacing, depth);
                }
            }
            else if (element.indent < this.currentContainer.Depth)
            {
                // Climbs through each parent element's startBorder; a container with no parent
                // falls back to the root and stops.
                while (this.currentContainer.Depth > element.indent)
                {
                    LayoutConfig parent = this.currentContainer.Parent;
                    if (parent == null)
                    {
                        this.currentContainer = this.rootContainer;
                        break;
                    }
                    this.currentContainer = parent.startBorder;
                }
            }
            this.currentContainer.AddElement(element);
        }

        /// <summary>
        /// After rendering, both container fields are cleared so the next list element starts a new
        /// tree.
        /// </summary>
        private void FlushLists()
        {
            while (this.pendingLineBreaks > 0)
            {
                this.pendingLineBreaks--;
                this.layoutEngine.SetAlignment(this.alignment);
                LineBreak lineBreak = this.layoutEngine.CreateLineBreak();
                lineBreak.SetSoftBreak(true);
            }
            this.RenderList(this.rootContainer);
            this.currentContainer = null;
            this.rootContainer = null;
        }

        private void StoreElementText()
        {
            if (this.CurrentElement != null)
            {
                this.CurrentElement.fontFamily = this.TextBuffer.toString();
            }
        }

        /// <summary>
        /// Codes 128 to 159 are replaced by the table entry at code - 128, e.g. 130 reads index 2;
        /// all other codes pass through unchanged.
        /// </summary>
        internal static char MapWindows1252(char ch)
        {
            int num = ch;
            if (num < 160 && num >= 128)
            {
                return (char)Windows1252Extras[num - 128];
            }
            return (char)num;
        }

        /// <summary>
        /// A null on either side gives false, so two null font names count as different and
        /// FormatDiffers reports a change.
        /// </summary>
        private bool AreEqual(string first, string second)
        {
            return first != null && second != null && first.Equals(second);
        }

        /// <summary>
        /// Style comes from the snapshot flags, and a font size of 0 is replaced by the default for
        /// good. The color is FontIds[colorIndex] when FontIds has entries, else 0. A list element
        /// supplies its own font fields; otherwise the snapshot font name and the text are used.
        /// The result is also kept in fontLayout.
        /// </summary>
        private FontLayout CreateFontLayout(ITextLayoutProvider reportRenderer, string text, LayoutConfig element)
        {
            int style = this.GetStyleFlags();
            if (this.fontSize == 0)
            {
                this.fontSize = this.DefaultFontSize;
            }
            int color = 0;
            if (this.FontIds != null && this.FontIds.size() != 0)
            {
                color = this.FontIds.elementAt(this.colorIndex);
            }
            cytanor.font.layout.FontMetrics metrics;
            if (element != null)
            {
                metrics = reportRenderer.CreateLayout(element.fontName, element.lineIndex, element.defaultFontSize, element.fontFamily);
            }
            else
            {
                metrics = reportRenderer.CreateLayout(this.fontName, style, this.fontSize, text);
            }
            this.fontLayout = new FontLayout(metrics, color, style);
            return this.fontLayout;
        }

        /// <summary>
        /// Unless the element wraps text, the item is emitted with a fill run numbered index + 1,
        /// so the first item gets 1. Nested children in endBorder are rendered even when the item
        /// itself is skipped.
        /// </summary>
        private void RenderListItem(LayoutConfig element, int index, int type)
        {
            if (!element.wrapText)
            {
                try
                {
                    this.layoutEngine.SetIndentLevel(this.listLevel);
                    this.layoutEngine.AddFillRun(index + 1, type, this.listLevel);
                    FontLayout layout = this.CreateFontLayout(this.renderer, element.fontFamily, element);
                    if (layout == null)
                    {
                        BaseUtils.error("rtf parser: fontContext==null");
                    }
                    this.layoutEngine.SetFont(layout);
                    this.layoutEngine.AddText(element.fontFamily);
                }
                catch (System.Exception ex)
                {
                    BaseUtils.printStackTrace(ex);
                }
            }
            this.RenderList(element.endBorder);
        }

        /// <summary>
        /// A null or empty container emits nothing and leaves listLevel alone. Otherwise items are
        /// enclosed between a block start at the raised level and a block end at the lowered one.
        /// </summary>
        private void RenderList(RtfContainer container)
        {
            if (container == null || container.size() == 0)
            {
                return;
            }
            try
            {
                this.layoutEngine.AddBlockItem(container.type, ++this.listLevel, true);
                for (int i = 0; i < container.size(); i++)
                {
                    LayoutConfig item = container.GetElement(i);
                    this.RenderListItem(item, i, container.type);
                }
                this.layoutEngine.AddBlockItem(container.type, --this.listLevel, false);
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// Delegates to the current group; true means the keyword was consumed as a group start.
        /// </summary>
        private bool HandleKeyword(int category, int value, bool hasParameter)
        {
            return this.currentGroup.HandleGroupStart(category, value, hasParameter);
        }

        /// <summary>
        /// Receives a byte from a hex escape. Double-byte charsets 136, 134 and 128 pair two
        /// escapes into one character. Otherwise code page 1252 maps the byte to a character
        /// directly, and any other code page buffers it for FlushByteBuffer.
        /// </summary>
        internal virtual void AppendFontChar(int i)
        {
            int codePage = this.CodePage;
            if (this.fontTableActive)
            {
                int fontNumber = this.currentGroup.FontNumber;
                // A group font number of -1 falls back to the group's FontIndex.
                if (fontNumber == -1)
                {
                    fontNumber = this.currentGroup.FontIndex;
                }
                RtfFont font = (RtfFont)this.fontTable.get(new StringBuilder().append("f").append(fontNumber).toString());
                if (font != null)
                {
                    int charset = font.GetFontIndex();
                    if (charset == 136 || charset == 134 || charset == 128)
                    {
                        if (this.expectLeadByte)
                        {
                            // The lead byte becomes the high half: 0x81 followed by 0x40 gives
                            // 0x8140, which EncodingBase then decodes.
                            this.pendingChar = (char)(65280 & i << 8);
                            this.expectLeadByte = false;
                        }
                        else
                        {
                            this.pendingChar = (char)(this.pendingChar | i & 255);
                            this.expectLeadByte = true;
                            EncodingBase encoding = EncodingBase.ForCharset(charset);
                            // With no encoding for the charset, the pair is not appended and
                            // pendingChar keeps the joined value.
                            if (encoding != null)
                            {
                                this.pendingChar = encoding.Decode(this.pendingChar);
                                this.AppendChar(this.pendingChar);
                                this.pendingChar = '\0';
                            }
                        }
                        return;
                    }
                }
            }
            // Uses the code page read at entry; a code page of 0 goes to AppendByte and is
            // defaulted to 1252 only when the bytes are decoded.
            if (codePage == 1252)
            {
                this.AppendChar(MapWindows1252((char)i));
            }
            else
            {
                this.AppendByte(i);
            }
        }

        /// <summary>
        /// Follows the same steps as AppendChar but stores a byte. On a formatting change the
        /// earlier bytes are decoded first, so they are written in the old formatting.
        /// </summary>
        internal virtual void AppendByte(int i)
        {
            if (this.NeedsFlush())
            {
                this.FlushByteBuffer();
                if (this.TextBuffer.length() > 0)
                {
                    this.textBreakPending = false;
                    this.FlushText();
                    this.TextBuffer.setLength(0);
                }
                this.LoadGroupState();
                this.textBreakPending = false;
            }
            if (this.currentGroup.LastCharCode > 0)
            {
                this.currentGroup.LastCharCode--;
            }
            else
            {
                this.byteBuffer.addElement(i);
            }
            if (!this.currentGroup.HasGroupTypeSet() && !Character.isWhitespace((char)i))
            {
                this.currentGroup.setGroupType(-1);
            }
        }

        /// <summary>
        /// Unlisted values give -2. Examples: 0 and 5 to 7 give 5, 14 and 15 give 9, 18 gives 2.
        /// </summary>
        private static int MapNumberingType(int i)
        {
            int num = -2;
            switch (i)
            {
                case 0:
                    num = 5;
                    break;
                case 1:
                    num = 6;
                    break;
                case 2:
                    num = 7;
                    break;
                case 3:
                    num = 8;
                    break;
                case 4:
                    num = 9;
                    break;
                case 5:
                case 6:
                case 7:
                    num = 5;
                    break;
                case 14:
                case 15:
                    num = 9;
                    break;
                case 18:
                    num = 2;
                    break;
                case 23:
                    num = -1;
                    break;
            }
            return num;
        }

        /// <summary>
        /// No current numeration gives 0 with a warning; a level outside the NumberingTypes array
        /// also gives 0.
        /// </summary>
        private int GetNumberingType(int level)
        {
            if (this.CurrentNumeration == null)
            {
                if (BaseUtils.isWarning())
                {
                    BaseUtils.warning("rich text 6.0 found");
                }
                return 0;
            }
            if (this.CurrentNumeration.NumberingTypes != null && this.CurrentNumeration.NumberingTypes.Length > level)
            {
                return this.CurrentNumeration.NumberingTypes[level];
            }
            return 0;
        }

        private char ReadChar(char ch)
        {
            int c = ch;
            if (this.position >= this.rtfText.Length - 1)
            {
                return '\uFFFF';
            }
            if (this.consumeNext)
            {
                c = this.rtfText[++this.position];
            }
            else
            {
                this.consumeNext = true;
            }
            return (char)c;
        }

        /// <summary>
        /// Looks up the keyword's category; 22 is treated as 0 once any numeration exists. The
        /// group can claim the keyword only while it has no type yet. Category 10 marks a list as
        /// pending and restores ParseMode from the group's PendingMark. Anything left unclaimed,
        /// and every keyword in a group that already has a type, goes to HandleControlWord by name.
        /// </summary>
        private void ProcessKeyword(int value, bool hasParameter)
        {
            string keyword = this.KeywordBuffer.toString();
            int category = RtfKeyword.GetCategory(keyword);
            if (category == 22)
            {
                if (this.CurrentNumeration != null || this.numerations != null && this.numerations.size() != 0)
                {
                    category = 0;
                }
            }
            if (category >= -1 && !this.currentGroup.HasGroupTypeSet())
            {
                if (category == 10)
                {
                    this.currentGroup.IsListPending = true;
                    this.ParseMode = this.currentGroup.PendingMark;
                    return;
                }
                if (this.currentGroup.IsListPending && category == -1)
                {
                    this.currentGroup.HandleGroupStart(0, 0, false);
                    return;
                }
                if (this.HandleKeyword(category, value, hasParameter))
                {
                    return;
                }
            }
            this.currentGroup.HandleControlWord(keyword, value, hasParameter);
        }

        /// <summary>
        /// Chooses the parent by depth. A current group at the new depth is a sibling, so its
        /// parent is used; a shallower current group becomes the parent; a deeper one is climbed
        /// until a shallower ancestor is found.
        /// </summary>
        private void OpenGroup()
        {
            this.groupDepth++;
            RtfGroupState parent = null;
            if (this.currentGroup != null)
            {
                if (this.currentGroup.Depth == this.groupDepth)
                {
                    parent = this.currentGroup.Parent;
                }
                else if (this.currentGroup.Depth < this.groupDepth)
                {
                    parent = this.currentGroup;
                }
                else
                {
                    RtfGroupState candidate = this.currentGroup.Parent;
                    while (candidate.Depth >= this.groupDepth)
                    {
                        candidate = candidate.Parent;
                    }
                    parent = candidate;
                }
            }
            RtfGroupState group = new RtfGroupState(this, parent, this.groupDepth);
            this.groupStack.push(this.currentGroup);
            this.currentGroup = group;
            // A child of a type-0 group is itself type 0 and sets SkipContent, so everything
            // nested inside skipped content is skipped too.
            if (parent != null && parent.GroupType == 0)
            {
                this.currentGroup.setGroupType(0);
                this.SkipContent = true;
            }
        }

        /// <summary>
        /// SkipContent is cleared before popping; PopGroup sets it again if the restored group is
        /// type 0.
        /// </summary>
        private void CloseGroupScope()
        {
            this.currentGroup.CloseGroup();
            this.SkipContent = false;
            this.PopGroup();
        }

        /// <summary>
        /// At depth 0 only groupsOpen is cleared and the outermost group stays current. Deeper
        /// closes restore the enclosing group and its ParseMode.
        /// </summary>
        private void PopGroup()
        {
            this.groupDepth--;
            if (this.groupDepth < 0)
            {
                string message = new StringBuilder().append("negative group count found= ").append(this.groupDepth).toString();
                throw new RuntimeException(message);
            }
            if (this.groupDepth == 0)
            {
                this.groupsOpen = false;
            }
            else
            {
                this.currentGroup = (RtfGroupState)this.groupStack.pop();
                this.ParseMode = this.currentGroup.PendingMark;
                if (this.currentGroup.GroupType == 0)
                {
                    this.SkipContent = true;
                }
            }
        }

        /// <summary>
        /// Called after a backslash; it reads letters as the keyword, then an optional '-' and
        /// digits as the parameter. "\fs24 " gives keyword "fs", value 24, and the space is
        /// consumed; "\li-720" gives -720. It returns the character that ended the word so Render
        /// can hand it back on pushback.
        /// </summary>
        private char ReadControlWord()
        {
            int ch = 0;
            this.KeywordBuffer.setLength(0);
            this.parameterBuffer.setLength(0);
            bool negative = false;
            bool hasParameter = false;
            int value = 0;
            int first = this.ReadChar((char)ch);
            if (this.SkipContent)
            {
                return (char)first;
            }
            if (!Character.isLetter((char)first) && this.HandleSpecialChar((char)first))
            {
                return (char)first;
            }
            this.KeywordBuffer.append((char)first);
            int next = this.ReadChar((char)first);
            while (Character.isLetter((char)next))
            {
                this.KeywordBuffer.append((char)next);
                next = this.ReadChar((char)next);
            }
            // In groups of type 6 a single space between the keyword and its number is skipped.
            if (next == 32 && this.currentGroup.GroupType == 6)
            {
                next = this.ReadChar((char)next);
            }
            if (next == -1)
            {
                throw new RuntimeException("unexpected end of file");
            }
            if (next == 45)
            {
                negative = true;
                next = this.ReadChar((char)next);
                if (next == -1)
                {
                    throw new RuntimeException("unexpected end of file");
                }
            }
            if (Character.isDigit((char)next))
            {
                hasParameter = true;
                while (Character.isDigit((char)next))
                {
                    this.parameterBuffer.append((char)next);
                    next = this.ReadChar((char)next);
                }
                // A parameter that does not parse, such as one too long for an int, is printed and
                // leaves the value at 0.
                try
                {
                    value = Integer.parseInt(this.parameterBuffer.toString());
                }
                catch (System.Exception ex)
                {
                    BaseUtils.printStackTrace(ex);
                    this.parameterBuffer.setLength(0);
                }
                if (negative)
                {
                    value = -value;
                }
            }
            else if (negative)
            {
                throw new RuntimeException("negative Number not defined");
            }
            this.ProcessKeyword(value, hasParameter);
            // A terminating ';' finishes the group's entry and whitespace is consumed; any other
            // character is pushed back so Render reads it next.
            if (next == 59)
            {
                this.currentGroup.FinishGroup();
            }
            else if (Character.isWhitespace((char)next))
            {
                // In groups of type 60 the whitespace after a keyword starts hex picture data.
                if (this.currentGroup.GroupType == 60)
                {
                    this.ResetPictureBuffer();
                }
            }
            else
            {
                this.consumeNext = false;
            }
            return (char)next;
        }

        /// <summary>
        /// A flush needs all three: a pending break, a group of type 1 or -1, and formatting that
        /// differs from the snapshot.
        /// </summary>
        private bool NeedsFlush()
        {
            return this.textBreakPending && (this.currentGroup.GroupType == 1 || this.currentGroup.GroupType == -1) && this.FormatDiffers();
        }

        /// <summary>
        /// Writes the buffered run with the snapshot formatting and the current group's alignment.
        /// The buffer is always emptied in finally; an RtfParseException also sets the break flag
        /// again before propagating.
        /// </summary>
        private void FlushText()
        {
            if (this.currentGroup != null)
            {
                this.layoutEngine.UpdateAlignment(this.currentGroup.GetAlignment());
            }
            this.FlushByteBuffer();
            string text = this.TextBuffer.toString();
            FontLayout layout = this.CreateFontLayout(this.renderer, text, null);
            this.layoutEngine.SetFont(layout);
            try
            {
                this.layoutEngine.AddText(text);
            }
            catch (RtfParseException)
            {
                this.SetTextBreakPending(true);
                throw;
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
            finally
            {
                this.TextBuffer.setLength(0);
            }
        }

        /// <summary>
        /// Writes any remaining run and renders any open list at the end of the document.
        /// </summary>
        private void FinishText()
        {
            try
            {
                if (this.TextBuffer.length() > 0 || this.byteBuffer.size() > 0)
                {
                    this.FlushText();
                }
                this.FlushLists();
            }
            catch (RtfParseException)
            {
                this.TextBuffer.setLength(0);
                throw;
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// Copies the current group's formatting into the snapshot; the fields here must match the
        /// ones FormatDiffers compares.
        /// </summary>
        internal virtual void LoadGroupState()
        {
            this.fontIndex = this.currentGroup.FontIndex;
            this.fontName = this.currentGroup.FontName;
            this.bold = this.currentGroup.IsBold;
            this.italic = this.currentGroup.IsItalic;
            this.underline = this.currentGroup.IsUnderlined;
            this.strikethrough = this.currentGroup.IsStrikethrough;
            this.fontSize = this.currentGroup.FontSizeTwips;
            this.colorIndex = this.currentGroup.GetColorIndex();
            this.alignment = this.currentGroup.Alignment;
        }

        /// <summary>
        /// Bold 1, italic 2, underline 4, strikethrough 8; bold plus underline gives 5. RenderField
        /// decodes the same bits.
        /// </summary>
        internal virtual int GetStyleFlags()
        {
            int flags = 0;
            if (this.bold)
            {
                flags = 1;
            }
            if (this.italic)
            {
                flags |= 2;
            }
            if (this.underline)
            {
                flags |= 4;
            }
            if (this.strikethrough)
            {
                flags |= 8;
            }
            return flags;
        }

        private bool FormatDiffers()
        {
            return this.fontIndex != this.currentGroup.FontIndex || !this.AreEqual(this.fontName, this.currentGroup.FontName) || this.bold != this.currentGroup.IsBold || this.italic != this.currentGroup.IsItalic || this.underline != this.currentGroup.IsUnderlined || this.strikethrough != this.currentGroup.IsStrikethrough || this.fontSize != this.currentGroup.FontSizeTwips || this.colorIndex != this.currentGroup.GetColorIndex() || this.alignment != this.currentGroup.Alignment;
        }

        /// <summary>
        /// Stores the text and rewinds to the start. Each style bit sets both the default and the
        /// current flag, and a font id of -1 becomes 0.
        /// </summary>
        public override void RenderField(string text, string defaultFontName, int defaultFontSize, int style, int fontId, int defaultAlignment)
        {
            this.rtfText = text;
            this.position = -1;
            this.FontFamily = this.fontName = defaultFontName;
            this.DefaultFontSize = this.fontSize = defaultFontSize;
            this.DefaultBold = this.bold = (style & 1) > 0;
            this.DefaultItalic = this.italic = (style & 2) > 0;
            this.DefaultUnderline = this.underline = (style & 4) > 0;
            this.DefaultStrikethrough = this.strikethrough = (style & 8) > 0;
            this.DefaultColor = this.alignment = defaultAlignment;
            this.BaseFontId = fontId == -1 ? 0 : fontId;
            this.colorIndex = 0;
        }

        /// <summary>
        /// Main loop. CR and LF are ignored, ';' ends entries in groups of type 6, 4 and 5,
        /// backslashes and braces are dispatched, and other characters are text or hex digits
        /// depending on ParseMode. validStart is true if reading had already begun or if the first
        /// character read is '{'.
        /// </summary>
        public override void Render(TextLayoutEngine engine, ITextLayoutProvider reportRenderer)
        {
            bool validStart = this.position != -1;
            this.layoutEngine = engine;
            this.renderer = reportRenderer;
            int hexValue = 0;
            int hexDigits = 2;
            int ch = 0;
            try
            {
                while (this.position < this.rtfText.Length - 1)
                {
                    ch = this.ReadChar((char)ch);
                    if (ch == 10 || ch == 13)
                    {
                        continue;
                    }
                    if (ch == 59)
                    {
                        if (this.currentGroup.GroupType == 6 || this.currentGroup.GroupType == 4 || this.currentGroup.GroupType == 5)
                        {
                            this.currentGroup.FinishGroup();
                            continue;
                        }
                    }
                    else if (ch == 92)
                    {
                        // The returned terminator is kept in ch so that a pushback hands it back
                        // on the next ReadChar.
                        ch = this.ReadControlWord();
                        continue;
                    }
                    else if (ch == 123)
                    {
                        this.OpenGroup();
                        if (this.position == 0)
                        {
                            validStart = true;
                        }
                        continue;
                    }
                    else if (ch == 125)
                    {
                        this.CloseGroupScope();
                        continue;
                    }
                    if (this.SkipContent)
                    {
                        continue;
                    }
                    if (this.ParseMode == 0)
                    {
                        this.AppendChar((char)ch);
                        continue;
                    }
                    if (this.ParseMode != 2 && this.ParseMode != 3)
                    {
                        throw new java.lang.Exception("Binary state processing is not implemented");
                    }
                    // Builds a byte from two hex digits in either case: "e9" gives 14 * 16 + 9 =
                    // 233. Any other letter throws.
                    int shifted = hexValue << 4;
                    if (Character.isDigit((char)ch))
                    {
                        hexValue = shifted + (ch - 48);
                    }
                    else if (Character.isLowerCase((char)ch))
                    {
                        if (ch < 97 || ch > 102)
                        {
                            throw new RuntimeException(new StringBuilder().append("invalid hex: ").append((char)ch).toString());
                        }
                        hexValue = shifted + (ch - 97 + 10);
                    }
                    else
                    {
                        if (ch < 65 || ch > 70)
                        {
                            throw new RuntimeException(new StringBuilder().append("invalid hex: ").append((char)ch).toString());
                        }
                        hexValue = shifted + (ch - 65 + 10);
                    }
                    hexDigits--;
                    if (hexDigits == 0)
                    {
                        // In picture mode the byte goes to the picture stream and the mode stays;
                        // in text mode it goes to AppendFontChar and the mode returns to 0.
                        if (this.ParseMode == 3)
                        {
                            this.currentPicture.PictureBytes.write(hexValue);
                        }
                        else
                        {
                            this.AppendFontChar(hexValue);
                            this.ParseMode = 0;
                        }
                        hexDigits = 2;
                        hexValue = 0;
                    }
                }
                // Reaching the end with groups still open only logs a warning, and the text is
                // still flushed.
                if (this.groupsOpen && !this.errorOccurred)
                {
                    BaseUtils.warning("An unread content may be left");
                }
                this.FinishText();
            }
            catch (RtfParseException)
            {
                this.errorOccurred = true;
                this.TextBuffer.setLength(0);
                throw;
            }
            catch (System.Exception ex)
            {
                FallbackLayout.EnsureStaticInit();
                FallbackLayout fallback = new FallbackLayout(new java.awt.Font("Arial", java.awt.Font.PLAIN, 12), "Arial", 240);
                FontLayout layout = new FontLayout(fallback, 255, 0);
                this.layoutEngine.SetFont(layout);
                if (!validStart)
                {
                    this.layoutEngine.AddText("Invalid RTF text:\nThe text doesn't\nbegin with '{'.");
                }
                else
                {
                    BaseUtils.printStackTrace(ex);
                    if (ex is NullPointerException || ex is NullReferenceException)
                    {
                        this.layoutEngine.AddText(new StringBuilder().append("Error by processing RTF text: ").append(ex).toString());
                    }
                    else
                    {
                        this.layoutEngine.AddText(new StringBuilder().append("Invalid RTF text:\n").append(ex.Message).toString());
                    }
                }
            }
        }

        /// <summary>
        /// Returns true while unflushed text remains in TextBuffer.
        /// </summary>
        public override bool isFinished()
        {
            return this.TextBuffer.length() > 0;
        }

        /// <summary>
        /// Uses the snapshot font; leading spaces become the engine's indentOffset, e.g. "  abc"
        /// sets offset 2 and adds "abc".
        /// </summary>
        public override void RenderNamed(TextLayoutEngine engine, ITextLayoutProvider reportRenderer, string text)
        {
            try
            {
                engine.SetFont(this.CreateFontLayout(reportRenderer, text, null));
                int i = 0;
                int length = text.Length;
                while (i < length && text[i] == ' ')
                {
                    i++;
                }
                string trimmed = text.Substring(i);
                engine.indentOffset = i;
                engine.AddText(trimmed);
            }
            catch (RtfParseException)
            {
                this.TextBuffer.setLength(0);
                throw;
            }
            catch (System.Exception ex)
            {
                BaseUtils.printStackTrace(ex);
            }
        }

        /// <summary>
        /// Runs before any parsing, so the keyword table and the 32-entry character table are
        /// ready.
        /// </summary>
        static RtfParser()
        {
            RtfKeyword.InitializeKeywords();
            Windows1252Extras = new int[]
            {
                8364,
                129,
                8218,
                402,
                8222,
                8230,
                8224,
                8225,
                710,
                8240,
                352,
                8249,
                338,
                141,
                381,
                143,
                144,
                8216,
                8217,
                8220,
                8221,
                8226,
                8211,
                8212,
                732,
                8482,
                353,
                8250,
                339,
                157,
                382,
                376
            };
        }

        /// <summary>
        /// Numbering settings for one list, with one slot for each of 9 levels; CurrentLevel is -1
        /// until a level is selected, and ListValue is what SelectNumeration matches on.
        /// </summary>
        internal class ListNumeration
        {
            internal int[] NumberingTypes;

            internal int[] StartValues;

            internal int[] RestartLevels;

            internal int[][] Prefixes;

            internal int[][] Suffixes;

            internal int CurrentLevel;

            internal int ListId;

            internal int ListValue;

            internal ListNumeration()
            {
                this.CurrentLevel = -1;
                this.NumberingTypes = new int[9];
                this.StartValues = new int[9];
                this.RestartLevels = new int[9];
                this.Prefixes = new int[9][];
                this.Suffixes = new int[9][];
            }
        }

        /// <summary>
        /// Holds the flags and sizes of the picture being read; scale defaults to 100, so the
        /// extent formula in EndPicture gives extent / 15 unless the scale is changed.
        /// </summary>
        internal class PictureData
        {
            internal bool W97Picture;

            internal bool W97Processed;

            internal bool W95Picture;

            internal bool W95Processed;

            internal int GoalWidth;

            internal int GoalHeight;

            internal int ScaleX;

            internal int ScaleY;

            internal int ExtentWidth;

            internal int ExtentHeight;

            internal MemoryStream PictureBytes;

            internal PictureData()
            {
                this.W97Picture = false;
                this.W97Processed = false;
                this.W95Picture = false;
                this.W95Processed = false;
                this.ScaleX = 100;
                this.ScaleY = 100;
                this.PictureBytes = new MemoryStream();
            }

            internal virtual void reset()
            {
                this.W97Picture = false;
                this.W97Processed = false;
                this.W95Picture = false;
                this.W95Processed = false;
                this.GoalWidth = 0;
                this.GoalHeight = 0;
                this.ScaleX = 100;
                this.ScaleY = 100;
                this.ExtentWidth = 0;
                this.ExtentHeight = 0;
                this.PictureBytes.setLength(0);
            }
        }

        /// <summary>
        /// A mark that MarkOnce sets and only ClearMark resets.
        /// </summary>
        internal class PendingFlag
        {
            internal bool isMarked;

            internal PendingFlag()
            {
                this.isMarked = false;
            }

            internal virtual void MarkOnce()
            {
                if (!this.isMarked)
                {
                    this.isMarked = true;
                }
            }

            internal virtual void ClearMark()
            {
                this.isMarked = false;
            }
        }
    }
}
