/*
 * Renders report pages as standalone HTML documents and packs them, with their PNG images, into
 * length-prefixed entries that go to the output. Layout calls drive the work: startPage opens a
 * fresh entry buffer, drawing goes to the HtmlRenderContext that getLayout returns,
 * ResolveImageUrl adds images, and endPage turns the gathered content into an "N.html" entry
 * through WriteDocument. With layout "single" or "concat", all pages are collected into one
 * document that is written only at endDocument. endDocument then builds JSON describing the group
 * tree, page size, margins and title, and stores it as the "0.json" and "0.js" group-tree entries.
 */
using System;
using cytanor.graphics.encode;
using cytanor.lib.json;
using cytanor.lib.util;
using cytanor.report;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;
using ikvm.@internal;

namespace cytanor.report.renderer.html
{
    public class HtmlDocumentWriter : PageRendererBase
    {
        /// <summary>
        /// Length of the key text `,"url":"`, which is 8 characters. It is set in the static
        /// constructor and lets RemoveEmptyUrls find the character just after the key's opening
        /// quote.
        /// </summary>
        private static readonly int urlKeyLength;

        private readonly HtmlRenderContext renderContext;

        /// <summary>
        /// Set by the "single" layout property. Along with concatPages, it makes startPage switch
        /// on collectingPages and lets the reported height grow to fit the content.
        /// </summary>
        private bool singlePage;

        private bool concatPages;

        /// <summary>
        /// Turned on at the first startPage once single or concat layout is active. Later startPage
        /// calls then skip setup, endPage no longer writes a document, and endDocument writes the
        /// one combined document.
        /// </summary>
        private bool collectingPages;

        /// <summary>
        /// Holds the HTML text of the document being assembled. WriteDocument resets it once the
        /// document is copied into outputBuffer.
        /// </summary>
        private readonly MemoryStream pageBuffer;

        /// <summary>
        /// Entry container for the current page: image entries from ResolveImageUrl first, then the
        /// "N.html" entry. It is replaced at each startPage that is not collecting, and endDocument
        /// reuses it for the group-tree entries.
        /// </summary>
        private MemoryStream outputBuffer;

        private String reportName;

        private int pageWidth;

        private int pageHeight;

        private IRendererCapabilities capabilities;

        /// <summary>
        /// Counts emitted documents and names the html and image entries. In collecting mode it
        /// stays at 1 and is reported as pageCount.
        /// </summary>
        private int pageNumber;

        private int imageCount;

        /// <summary>
        /// Maps an image key to its final URL for the whole run. A later page reusing a key gets
        /// the URL of the entry written with an earlier page.
        /// </summary>
        private java.util.HashMap imageUrls;

        private IHtmlTagWriter groupTree;

        /// <summary>
        /// Prepended to image entry names in returned URLs, and only set when the report name is
        /// empty.
        /// </summary>
        private String imageUrlPrefix;

        private int topMargin;

        private int leftMargin;

        private int bottomMargin;

        private int rightMargin;

        /// <summary>
        /// Strips a trailing ".rpt", so "sales.rpt" becomes "sales". An empty result later triggers
        /// the image URL prefix in setUserProperties.
        /// </summary>
        public HtmlDocumentWriter(String name) : base()
        {
            if (name.EndsWith(".rpt", StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - ".rpt".Length);
            }
            this.reportName = name;
            this.pageBuffer = new MemoryStream();
            this.renderContext = new HtmlRenderContext(this);
            // Capabilities are built while singlePage is still false. The "single" layout later
            // switches fixed width on through SetFixedWidth.
            this.capabilities = new HtmlTextStyle(this.singlePage);
            this.imageUrls = new java.util.HashMap();
        }

        /// <summary>
        /// The charset meta tag is always written. The named tags are added only when metadata
        /// exists, and WriteMetaTag drops blank values.
        /// </summary>
        private void WriteMetaTags()
        {
            IDocumentProperties resources = this.GetMetaData();
            this.pageBuffer.writeASCII("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");
            if (resources != null)
            {
                this.WriteMetaTag("title", resources.getTitle());
                this.WriteMetaTag("keywords", resources.GetKeywords());
                this.WriteMetaTag("subject", resources.getSubject());
                this.WriteMetaTag("template", resources.getTemplate());
                this.WriteMetaTag("comments", resources.getComments());
                this.WriteDateMetaTag("createTime", resources.GetCreationDate());
                this.WriteMetaTag("generator", "solrivik Clear Reports");
            }
        }

        /// <summary>
        /// Closing open elements and collecting styles must happen before the head is written,
        /// because WriteStyles emits the styles collected from the body content.
        /// </summary>
        internal virtual void WriteDocument()
        {
            this.renderContext.CloseOpenElements();
            this.renderContext.CollectStyles();
            this.pageBuffer.writeASCII("<!DOCTYPE html>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("<html>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("<head>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.WriteMetaTags();
            this.pageBuffer.writeASCII("<style type=\"text/css\">");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.renderContext.WriteStyles(this.pageBuffer);
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("</style>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("<script type=\"text/javascript\">");
            // The permissions object is emitted only into the document numbered 1. In collecting
            // mode that is the single combined document.
            if (this.pageNumber == 1)
            {
                IDocumentProperties resources = this.GetMetaData();
                HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
                this.pageBuffer.writeASCII("var permissions={allowprint:");
                this.pageBuffer.writeASCII(java.lang.Boolean.toString(resources.isPrintingEnabled()));
                this.pageBuffer.writeASCII(",enabledFormats:");
                var formats = resources.getEnabledFormats();
                try
                {
                    // A serialization failure is logged and writing continues, which leaves the
                    // permissions object without its value.
                    new Json().toJson(formats, this.pageBuffer);
                }
                catch (java.io.IOException exception)
                {
                    BaseUtils.error(exception.getMessage());
                }

                this.pageBuffer.writeASCII("};");
                HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            }
            try
            {
                // Both scripts are inlined from resources. A read failure is logged, and the
                // document still gets its closing script tag.
                HtmlDocumentWriter.WriteResource("viewer/helper/events.js", this.pageBuffer);
                HtmlDocumentWriter.WriteResource("viewer/page.js", this.pageBuffer);
            }
            catch (java.io.IOException exception2)
            {
                BaseUtils.error(exception2.getMessage());
            }

            this.pageBuffer.writeASCII("</script>");
            this.pageBuffer.writeASCII("</head>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            // The body class carries the document number, so page 2 gets class "page2".
            this.pageBuffer.writeASCII("<body" + (" class=\"page" + this.pageNumber + "\">"));
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            // Text already in the body buffer comes first, then the context's content. The buffer
            // is reset so its contents do not carry into the next document.
            this.renderContext.GetBodyBuffer().writeTo(this.pageBuffer);
            this.renderContext.WriteContent(this.pageBuffer, false, true);
            this.renderContext.GetBodyBuffer().reset();
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("</body>");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
            this.pageBuffer.writeASCII("</html>");
            var name = this.pageNumber + ".html";
            // The html entry is appended after any image entries already in outputBuffer, and the
            // whole buffer is then added as one new page (index -1).
            HtmlDocumentWriter.WriteEntry(name, this.pageBuffer.toByteArray(), this.outputBuffer);
            this.StorePage(this.outputBuffer, -1);
            // Resetting the page buffer, styles and content here leaves the context empty for the
            // next startPage.
            this.pageBuffer.reset();
            this.renderContext.ClearStyles();
            this.renderContext.ClearContent();
        }

        /// <summary>
        /// Skips null or whitespace-only values, so empty metadata fields produce no tag at all.
        /// </summary>
        private void WriteMetaTag(String str1, String str2)
        {
            if (str2 == null || java.lang.String.instancehelper_trim(str2).Length == 0)
            {
                return;
            }
            this.pageBuffer.writeASCII("<meta name=\"" + str1 + "\" content=\"" + str2 + "\" />");
            HtmlDocumentWriter.WriteNewLine(this.pageBuffer);
        }

        public static void Log(String str1, String str2)
        {
        }

        public static void WriteNewLine(MemoryStream ms)
        {
            ms.write(10);
        }

        /// <summary>
        /// Writes one entry: the length of the UTF-8 name, the name bytes, the data length, then
        /// the data. Readers must consume the entries in this same order.
        /// </summary>
        private static void WriteEntry(String str, byte[] barr, MemoryStream ms)
        {
            var bytesUTF = BaseUtils.getBytesUTF8(str);
            ms.writeInverseInt(bytesUTF.Length);
            ms.write(bytesUTF);
            ms.writeInverseInt(barr.Length);
            ms.write(barr);
        }

        /// <summary>
        /// Loads the named resource relative to this class and copies its bytes whole into the
        /// stream. A missing resource logs a warning when warnings are enabled.
        /// </summary>
        internal static void WriteResource(String str, MemoryStream ms)
        {
            var resource = ClassLiteral<HtmlDocumentWriter>.Value.getResource(str);
            if (resource == null && BaseUtils.isWarning())
            {
                BaseUtils.warning("resource: " + str + " not found");
            }
            var fileBuffer = IOFunctions.getFileBuffer(resource);
            ms.write(fileBuffer);
        }

        private void WriteDateMetaTag(String str, java.util.Date d)
        {
            if (d == null)
            {
                return;
            }
            // Formats the date in local ISO-like form without a zone, for example
            // "2020-01-31T14:05:00", before passing it through WriteMetaTag.
            var simpleDateFormat = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss");
            var text = simpleDateFormat.format(d);
            this.WriteMetaTag(str, text);
        }

        /// <summary>
        /// Removes every `,"url":""` pair, meaning a url key whose value is empty, from the
        /// group-tree JSON. For `{"a":1,"url":""}`, the key is found at 6, end is 14, and index 14
        /// holds a quote. So `{"a":1` is kept, start moves to 15, and the tail `}` gives `{"a":1}`.
        /// If nothing was removed, start stays 0 and the input is returned unchanged.
        /// </summary>
        private String RemoveEmptyUrls(String str)
        {
            var stringBuffer = new java.lang.StringBuilder();
            // Starting at -6 makes the first search begin at 0. Each later search starts 6 past
            // the previous match.
            var index = -6;
            var start = 0;
            while (true)
            {
                if ((index = str.IndexOf(",\"url\":\"", index + 6, StringComparison.Ordinal)) == -1)
                {
                    break;
                }
                var end = index + HtmlDocumentWriter.urlKeyLength;
                if (end < str.Length && str[end] == '"')
                {
                    stringBuffer.append(str.Substring(start, index - start));
                    start = end + 1;
                }
            }
            if (start != 0)
            {
                stringBuffer.append(str.Substring(start));
                str = stringBuffer.toString();
            }
            return str;
        }

        /// <summary>
        /// An index of -1 appends a new page. Any other index overwrites that page's data.
        /// </summary>
        private void StorePage(MemoryStream ms, int i)
        {
            if (i == -1)
            {
                this.GetOutput().addPage(ms.toByteArray());
                return;
            }
            this.GetOutput().setPageData(ms.toByteArray(), i);
        }

        /// <summary>
        /// The group-tree text is inserted raw, not re-encoded, so it must already be valid JSON.
        /// The three closing braces after the margins nest margin inside print inside page.
        /// </summary>
        private String BuildGroupTreeJson(String str, int i)
        {
            var stringBuffer = new java.lang.StringBuilder();
            stringBuffer.append("{\"grouptreeData\":");
            if (str != null)
            {
                stringBuffer.append(str);
            }
            stringBuffer.append(',');
            stringBuffer.append(" \"pageCount\":");
            stringBuffer.append('"');
            stringBuffer.append(java.lang.String.valueOf(i));
            stringBuffer.append('"');
            // Page sizes are divided by 15 for the on-screen size and by 566.92914, times 10, for
            // the print size labelled mm. A width of 12240 gives 816 and 216.
            var widthPx = java.lang.Math.round(this.pageWidth / 15f);
            var heightPx = java.lang.Math.round(this.pageHeight / 15f);
            var printWidth = java.lang.Math.round(this.pageWidth / 566.92914f * 10f);
            var printHeight = java.lang.Math.round(this.pageHeight / 566.92914f * 10f);
            // In continuous layouts the height becomes content height plus top and bottom margins
            // when that is larger than one page. This matches GetDocumentHeight.
            if (this.singlePage || this.concatPages)
            {
                heightPx = Math.Max(java.lang.Math.round((this.renderContext.GetContentHeight() + this.topMargin + this.bottomMargin) / 15f), heightPx);
                printHeight = Math.Max(java.lang.Math.round((this.renderContext.GetContentHeight() + this.topMargin + this.bottomMargin) / 566.92914f * 10f), printHeight);
            }
            stringBuffer.append(',');
            stringBuffer.append(" \"page\":{\"width\":\"");
            stringBuffer.append(java.lang.String.valueOf(widthPx));
            stringBuffer.append('"');
            stringBuffer.append(',');
            stringBuffer.append(" \"height\":\"");
            stringBuffer.append(java.lang.String.valueOf(heightPx));
            stringBuffer.append('"');
            stringBuffer.append(',');
            stringBuffer.append(" \"print\":{\"width\":\"");
            stringBuffer.append(java.lang.String.valueOf(printWidth));
            stringBuffer.append("mm\"");
            stringBuffer.append(',');
            stringBuffer.append(" \"height\":\"");
            stringBuffer.append(java.lang.String.valueOf(printHeight));
            stringBuffer.append("mm\"");
            stringBuffer.append(',');
            stringBuffer.append(" \"margin\":{\"left\":\"");
            stringBuffer.append(java.lang.String.valueOf(this.leftMargin / 566.92914f));
            stringBuffer.append("cm\"");
            stringBuffer.append(',');
            stringBuffer.append(" \"right\":\"");
            stringBuffer.append(java.lang.String.valueOf(this.rightMargin / 566.92914f));
            stringBuffer.append("cm\"");
            stringBuffer.append(',');
            stringBuffer.append(" \"bottom\":\"");
            stringBuffer.append(java.lang.String.valueOf(this.bottomMargin / 566.92914f));
            stringBuffer.append("cm\"");
            stringBuffer.append(',');
            stringBuffer.append(" \"top\":\"");
            stringBuffer.append(java.lang.String.valueOf(this.topMargin / 566.92914f));
            stringBuffer.append("cm\"");
            stringBuffer.append('}');
            stringBuffer.append('}');
            stringBuffer.append('}');
            var resources = this.GetMetaData();
            stringBuffer.append(',');
            stringBuffer.append("\"title\":");
            var json = new Json();
            json.toJson(resources.getTitle(), stringBuffer);
            // Reported as "true" only when an output exists and says its page limit was exceeded.
            var text = (this.GetOutput() == null || !this.GetOutput().isPageLimitExceeded()) ? "false" : "true";
            stringBuffer.append(',');
            stringBuffer.append("\"isPageLimitExceeded\":\"");
            stringBuffer.append(text);
            stringBuffer.append('"');
            stringBuffer.append('}');
            return stringBuffer.toString();
        }

        public override void startDocument()
        {
            base.startDocument();
        }

        public override IGraphicsSurface getLayout()
        {
            return this.renderContext;
        }

        /// <summary>
        /// Only the first startPage of a collecting run does setup, so single and concat layouts
        /// keep one buffer, one page number and one image counter.
        /// </summary>
        public override void startPage()
        {
            base.startPage();
            if (!this.collectingPages)
            {
                this.outputBuffer = new MemoryStream();
                this.pageNumber++;
                this.imageCount = 0;
                this.renderContext.refresh();
                this.renderContext.startPage();
                if (this.concatPages || this.singlePage)
                {
                    this.collectingPages = true;
                }
            }
        }

        public override void endPage()
        {
            base.endPage();
            HtmlDocumentWriter.Log(null, ".........endPage..........");
            if (this.collectingPages)
            {
                // In collecting mode the page is not written. The context shifts its offset and
                // closes elements so the next page continues below this one.
                this.renderContext.AdvancePageOffset();
                this.renderContext.CloseOpenElements();
                this.renderContext.CollectStyles();
            }
            else
            {
                this.WriteDocument();
            }
            this.renderContext.SetPageOpen(false);
        }

        public override void endDocument()
        {
            // A collected document is written here, before the group tree, so its html entry is
            // stored as the only page.
            if (this.collectingPages)
            {
                this.WriteDocument();
            }
            base.endDocument();
            // A group tree that was never requested through GetGroupTree is reported as an empty
            // array.
            var s = (this.groupTree == null) ? "[]" : this.groupTree.GetTextContent();
            var url = this.RemoveEmptyUrls(s);
            var text = this.BuildGroupTreeJson(url, this.pageNumber);
            if (this.outputBuffer == null)
            {
                this.outputBuffer = new MemoryStream();
            }
            else
            {
                // Clearing reuses the buffer whose contents were already stored with the last
                // page, so old entries are not repeated in the group-tree data.
                this.outputBuffer.setLength(0);
            }
            HtmlDocumentWriter.WriteEntry("0.json", BaseUtils.getBytesUTF8(text), this.outputBuffer);
            var ms = new MemoryStream();
            // The .js entry holds the same JSON, encoded as a string literal and assigned to
            // groupTreeJson.
            ms.writeString("var groupTreeJson=");
            var json = new Json();
            var stringBuffer = new java.lang.StringBuilder();
            json.toJson(text, stringBuffer);
            ms.write(BaseUtils.getBytesUTF8(stringBuffer.toString()));
            ms.writeString(";");
            HtmlDocumentWriter.WriteEntry("0.js", ms.toByteArray(), this.outputBuffer);
            this.GetOutput().setGroupTree(this.outputBuffer.toByteArray());
        }

        /// <summary>
        /// Stores the raw sizes and margins that BuildGroupTreeJson and GetDocumentHeight convert.
        /// They are in the same units as width and height.
        /// </summary>
        public override void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
        {
            base.setPageLayout(width, height, landscape, topMargin, leftMargin, bottomMargin, rightMargin);
            this.pageWidth = width;
            this.pageHeight = height;
            this.topMargin = topMargin;
            this.leftMargin = leftMargin;
            this.bottomMargin = bottomMargin;
            this.rightMargin = rightMargin;
        }

        internal virtual string GetPageNumberText()
        {
            return java.lang.String.valueOf(this.pageNumber);
        }

        public virtual int GetPageHeight()
        {
            return this.pageHeight;
        }

        /// <summary>
        /// Single and concat layouts report the larger of one page or the content plus top and
        /// bottom margins. Paged layout always reports one page height.
        /// </summary>
        public virtual int GetDocumentHeight()
        {
            if (this.singlePage || this.concatPages)
            {
                return Math.Max(this.renderContext.GetContentHeight() + this.topMargin + this.bottomMargin, this.pageHeight);
            }
            return this.pageHeight;
        }

        public virtual int GetPageWidth()
        {
            return this.pageWidth;
        }

        public override IRendererCapabilities getCapabilities()
        {
            return this.capabilities;
        }

        /// <summary>
        /// Returns the cached URL for a known key. Otherwise it stores the image as a PNG entry in
        /// this page's outputBuffer, so startPage must already have run. It returns an empty string
        /// when no image is given or the PNG bytes cannot be produced.
        /// </summary>
        internal virtual string ResolveImageUrl(string str, java.awt.Image i, byte[] barr)
        {
            var url = str == null ? null : ((string)this.imageUrls.get(str));
            if (url == null)
            {
                if (i == null)
                {
                    return "";
                }
                if (barr == null)
                {
                    barr = PNGEncoder.getPNGImageData(i);
                }
                if (barr != null)
                {
                    // Names the entry by document number and a per-page counter, so the second
                    // image on page 3 becomes "3-2.png".
                    var stringBuffer = new java.lang.StringBuilder().append(java.lang.String.valueOf(this.pageNumber) + "-");
                    url = stringBuffer.append(++this.imageCount).append(".png").toString();
                    HtmlDocumentWriter.WriteEntry(url, barr, this.outputBuffer);
                    if (this.imageUrlPrefix != null)
                    {
                        url = new java.lang.StringBuilder().append(this.imageUrlPrefix).append(url).toString();
                    }
                    // The prefixed URL is what gets cached. An image without a key is written
                    // again on every call.
                    if (str != null)
                    {
                        this.imageUrls.put(str, url);
                    }
                }
                else
                {
                    return "";
                }
            }
            return url;
        }

        public override void setUserProperties(java.util.Properties props)
        {
            base.setUserProperties(props);
            if (props == null)
            {
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("html export: user properties not defined");
                }
                return;
            }
            // Only "single" and "concat" are recognised. Any other value leaves paged output, with
            // one document per page. These flags are read in startPage, so they affect only pages
            // started afterwards.
            var property = props.getProperty("layout");
            if (property != null)
            {
                if (property.Equals("single"))
                {
                    this.singlePage = true;
                    ((HtmlTextStyle)this.capabilities).SetFixedWidth(this.singlePage);
                    this.renderContext.EnableContinuousLayout();
                }
                else if (property.Equals("concat"))
                {
                    this.concatPages = true;
                    this.renderContext.EnableContinuousLayout();
                }
            }
            if (this.reportName.Length == 0)
            {
                var relevantParamsNoSort = ReportKeyFactory.getRelevantParamsNoSort(props);
                // With an empty report name, image URLs become query strings of the form
                // "?init=htm&<params>&page=3-2.png".
                this.imageUrlPrefix = new java.lang.StringBuilder().append("?init=htm&" + relevantParamsNoSort + "&page=").toString();
            }
        }

        /// <summary>
        /// Creates the builder on first use. endDocument reads its text content as the group-tree
        /// data.
        /// </summary>
        internal virtual IHtmlTagWriter GetGroupTree()
        {
            if (this.groupTree == null)
            {
                this.groupTree = new GroupTreeBuilder();
            }
            return this.groupTree;
        }

        internal virtual int GetLeftMargin()
        {
            return this.leftMargin;
        }

        internal virtual int GetTopMargin()
        {
            return this.topMargin;
        }

        internal virtual int GetRightMargin()
        {
            return this.rightMargin;
        }

        internal virtual int GetBottomMargin()
        {
            return this.bottomMargin;
        }

        public static void InitStatics() { }

        static HtmlDocumentWriter()
        {
            HtmlDocumentWriter.urlKeyLength = ",\"url\":\"".Length;
        }
    }
}
