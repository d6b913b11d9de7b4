using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.config;
using cytanor.font.layout;
using cytanor.graphics;
using cytanor.report.layout;
using cytanor.report.database.fetch;
using cytanor.report.formula.javafunctions;
using cytanor.report.i18n;
using cytanor.report.output;
using cytanor.report.renderer;
using cytanor.report.renderer.@base;
using cytanor.report.util;
using IKVM.Attributes;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.lang;
using java.util;
using Object = java.lang.Object;

namespace cytanor.report
{

    public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, ILayoutRenderer, ITextLayoutProvider, Runnable
    {
        /// <summary>
        /// Returns null when CreateGraphics gives nothing. For a GraphicsBase target it moves the
        /// origin to the element's place on the page and clips to the element's box. For text
        /// elements with a non-zero rotation it also rotates about a center point; other targets
        /// are returned unmoved apart from that rotation.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            154, 147, 162, 104, 104, 100, 131, 105, 163, 108, 
            127, 38, 136, 119, 139, 136, 137, 100, 99, 201, 
            140, 110, 136, 112, 100, 99, 165, 105, 105, 153, 
            101, 131, 101, 131, 191, 1, 215
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Graphics2D GetGraphics(Element element, int height)
        {
            // Width comes from the element, but height comes from the caller, so the clip box can
            // differ from the element's own height.
            int width = element.getWidth();
            Graphics2D graphics = CreateGraphics();
            if (graphics == null)
            {
                return null;
            }
            if (!(graphics is Graphics2D))
            {
                return null;
            }
            Graphics2D target;
            if (graphics is GraphicsBase)
            {
                // The origin is the element position plus the running position and the stored
                // offsets, all divided by 15. For example, XPosition 150, currentX 0 and
                // leftOffset 150 give an x translation of 20.0.
                AffineTransform affineTransform = AffineTransform.getTranslateInstance((double)(element.XPosition + currentX + leftOffset) / 15, (double)(element.YPosition + currentY + offsetY) / 15);
                GraphicsBase graphicsBase = (GraphicsBase)graphics;
                // The clip box is built at the origin and then passed through the same transform,
                // so the device clip lands where the element is drawn.
                Rectangle rectangle = new Rectangle(0, 0, width / 15, height / 15);
                Shape shape = affineTransform.createTransformedShape(rectangle);
                // The transform is applied before the clip is set, and the clip is the
                // already-transformed shape.
                graphicsBase.transform(affineTransform);
                graphicsBase.setDeviceClip(shape);
                target = graphicsBase;
            }
            else
            {
                target = graphics;
            }
            // Only elements that carry text properties are rotated; any other element keeps the
            // upright graphics.
            if (element is TextProperties)
            {
                int textRotation = ((TextProperties)element).getTextRotation();
                if (textRotation != 0)
                {
                    // For quarter turns the box is turned on its side, so width and height trade
                    // places before the center is computed.
                    if (textRotation == 90 || textRotation == 270)
                    {
                        int swap = width;
                        width = height;
                        height = swap;
                    }
                    // Trace: width 3000, height 1500 and rotation 90 swap to 1500 by 3000, giving
                    // centerX 50 and centerY 100. The 90 branch then sets centerY to 50, so the
                    // turn is about (50, 50).
                    int centerX = width / 15 / 2;
                    int centerY = height / 15 / 2;
                    if (textRotation == 90)
                    {
                        centerY = centerX;
                    }
                    else if (textRotation == 270)
                    {
                        centerX = centerY;
                    }
                    else
                    {
                        // Any other non-zero angle is reported but still applied below, about the
                        // center of the unswapped box.
                        BaseUtils.warning("Illegal rotation value in Element " + element);
                    }
                    // The angle is negated, so a stored 90 turns the drawing counterclockwise in
                    // the usual y-down Java2D space.
                    target.rotate(-java.lang.Math.toRadians(textRotation), centerX, centerY);
                }
            }
            return target;
        }

        /// <summary>
        /// False only when the report properties report major version 8 together with minor version
        /// 0; every other version pair counts as standard paper.
        /// </summary>
        [LineNumberTable(5272)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasStandardPaper()
        {
            return getReportProperties().GetMajorVersion() != 8 || getReportProperties().GetMinorVersion() != 0;
        }

        /// <summary>
        /// True only when the database tables report exactly one table source; zero sources also
        /// give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(5388)]
        public virtual bool HasSingleLayout()
        {
            return GetDatabaseTables().GetTableSourceCount() == 1;
        }

        /// <summary>
        /// Builds a bordered, font-styled Text block that takes the subreport's place, size and
        /// look. When the engine runs behind a server and is not exporting, it gets a link that
        /// asks for the subreport on demand. Without a link, the tooltip becomes a fixed message
        /// instead of the subreport's own tooltip.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            154, 72, 162, 104, 100, 135, 105, 104, 106, 105, 
            109, 111, 109, 109, 109, 141, 109, 109, 109, 109, 
            141, 109, 109, 109, 141, 109, 141, 110, 141, 109, 
            109, 110, 110, 176, 110, 104, 111, 125, 141, 239, 
            70, 110, 127, 17, 119, 127, 12, 181, 99, 168, 
            105, 153, 173
        })]
        [ThrowsAttribute(new string[]{"cytanor.report.ReportException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual Text CreateSubreportText(Subreport subreport)
        {
            // A missing label becomes an empty string, so the block still gets one paragraph with
            // one text part for the styles below.
            string str = subreport.Label;
            if (str == null)
            {
                str = "";
            }
            Text text = new Text(this, null);
            text.addParagraph();
            Paragraph paragraph = text.paragraphs[0];
            paragraph.addTextPart(str);
            paragraph.HorAlign = GeneralPropertyFormulas.GetHorizontalAlign(subreport);
            TextPart textPart = (TextPart)paragraph.Elements[0];
            text.XPosition = subreport.XPosition;
            text.YPosition = subreport.YPosition;
            text.width = subreport.getWidth();
            text.Height = subreport.getHeight();
            text.BottomLineStyle = BorderFormulas.GetBottomLineStyle(subreport);
            text.TopLineStyle = BorderFormulas.GetTopLineStyle(subreport);
            text.LeftLineStyle = BorderFormulas.GetLeftLineStyle(subreport);
            text.RightLineStyle = BorderFormulas.GetRightLineStyle(subreport);
            text.ForeColor = BorderFormulas.GetForeColor(subreport);
            text.setBackColor(BorderFormulas.GetBackColor(subreport));
            text.CanGrow = subreport.isCanGrow();
            text.CanGrowCount = subreport.getCanGrowCount();
            text.DropShadow = BorderFormulas.GetDropShadow(subreport);
            text.setTextRotation(subreport.getTextRotation());
            text.setGlyphOrientation(subreport.getGlyphOrientation());
            textPart.fontColor = subreport.ResolveFontColor(this);
            textPart.fontName = FontFormulas.GetFontName(subreport);
            textPart.bold = subreport.isBold();
            textPart.italic = subreport.isItalic();
            textPart.underline = subreport.ResolveUnderline(this);
            textPart.strikeout = subreport.ResolveStrikeout(this);
            // Converts points to twips at 20 per point, so a 10 point font is stored as 200.
            textPart.fontSizeTwips = FontFormulas.GetFontSizePoints(subreport) * 20;
            Properties userProperties = getEngine().getUserProperties();
            // A link is made only when user properties exist, name a server port, and the cmd
            // property is not "export". Any of these failing leaves HyperlinkUrl null.
            if (userProperties != null)
            {
                string property = userProperties.getProperty("http_server_port");
                if (property == null || java.lang.String.instancehelper_equals("export", userProperties.get("cmd")))
                {
                    text.HyperlinkUrl = null;
                }
                else
                {
                    // The link is built from a clone so that removing export_fmt does not change
                    // the engine's own user properties.
                    Properties properties = (Properties)userProperties.clone();
                    properties.remove("export_fmt");
                    // The link is the port property, then application_context (empty by default),
                    // then context ("/" by default), then "?" and the relevant parameters. The
                    // subreport's own HyperlinkUrl follows as subreport_ondemand, and the engine
                    // id as init.
                    text.HyperlinkUrl = new StringBuilder().append(property).append(properties.getProperty("application_context", "")).append(properties.getProperty("context", "/")).append("?").append(ReportKeyFactory.getRelevantParamsNoSort(properties)).append("&subreport_ondemand=").append(subreport.HyperlinkUrl).append("&init=").append(GetEngineId()).ToString();
                }
            }
            else
            {
                text.HyperlinkUrl = null;
            }
            // The tooltip choice follows the link result, so every path above ends in one of these
            // two tooltips.
            if (text.HyperlinkUrl == null)
            {
                text.setToolTipsText(Msg.getMsg("NoSubReportLink"));
            }
            else
            {
                text.setToolTipsText(GeneralPropertyFormulas.GetToolTipText(subreport));
            }
            return text;
        }

        /// <summary>
        /// Returns null for a null image, or when nothing of it would remain visible. Returns the
        /// image unchanged when it fits, and otherwise a copy fitted to the reduced pixel size. It
        /// writes the reduced width and height back into both rectangles the caller passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            154, 49, 130, 100, 163, 105, 168, 109, 141, 99, 
            163, 105, 106, 106, 105, 117, 213, 146, 115, 117, 
            217, 159, 2, 115, 117, 217, 105, 99, 105, 131
        })]
        protected internal virtual java.awt.Image ClipImage(java.awt.Image image, Rectangle clipBounds, Rectangle imageBounds)
        {
            if (image == null)
            {
                return null;
            }
            // Images that are not buffered may still be loading; waiting first lets the width and
            // height reads below return real sizes.
            if (!(image is BufferedImage))
            {
                ImageUtils.WaitForImage(image);
            }
            int width = image.getWidth(ImageUtils.HostPanel);
            int height = image.getHeight(ImageUtils.HostPanel);
            int scaledWidth = width;
            int scaledHeight = height;
            ReportProperties reportProperties = getReportProperties();
            int paperWidth = reportProperties.getPaperWidth();
            int paperHeight = reportProperties.getPaperHeight();
            // Margins are taken off only for the main report; other renderers measure against the
            // full paper size.
            if (IsMainReport())
            {
                paperWidth -= reportProperties.getMarginLeft() + reportProperties.getMarginRight();
                paperHeight -= reportProperties.getMarginTop() + reportProperties.getMarginBottom();
            }
            // When the right edge passes the paper, the pixel width is scaled by available width
            // over layout width. A 400 px image with layout width 8000, x 0, currentX 0 and paper
            // width 6000 becomes 300 px, and both rectangles get width 6000.
            if (imageBounds.x + imageBounds.width + currentX > paperWidth)
            {
                int availableWidth = paperWidth - clipBounds.x - currentX;
                int product = scaledWidth * availableWidth;
                scaledWidth = imageBounds.width == -1 ? -product : product / imageBounds.width;
                imageBounds.width = availableWidth;
                clipBounds.width = availableWidth;
            }
            // In continuous mode the page has no fixed bottom, so only the width is ever clipped.
            if (!IsContinuousMode() && imageBounds.y + imageBounds.height + currentY > paperHeight)
            {
                int availableHeight = paperHeight - clipBounds.y - currentY;
                int product = scaledHeight * availableHeight;
                scaledHeight = imageBounds.height == -1 ? -product : product / imageBounds.height;
                imageBounds.height = availableHeight;
                clipBounds.height = availableHeight;
            }
            // A non-positive size means the image starts at or beyond the printable edge, so
            // nothing is drawn.
            if (scaledHeight <= 0 || scaledWidth <= 0)
            {
                return null;
            }
            // No shrinking happened, so the original image is returned without copying.
            if (scaledWidth >= width && scaledHeight >= height)
            {
                return image;
            }
            return PictureImageHelper.FitImageToViewport(image, scaledWidth, scaledHeight, 1, 1);
        }

        [LineNumberTable(5578)]
        protected internal virtual ElementCollection GetLayout()
        {
            return currentLayout;
        }

        [LineNumberTable(new byte[]
        {
            154, 20, 97, 67, 104
        })]
        protected internal virtual void SetSuppressOutput(bool suppress)
        {
            isPagingEnabled = suppress;
        }

        [LineNumberTable(new byte[]
        {
            154, 18, 98, 104
        })]
        internal virtual void SetPageLimit(int value)
        {
            pageLimit = value;
        }

        /// <summary>
        /// The output is told to use total pages even when the flag passed in is false; only the
        /// stored flag follows the argument.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            154, 16, 97, 67, 104, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetUsingTotalPage(bool usingTotalPage)
        {
            isPaged = usingTotalPage;
            documentOutput.setUsingTotalPage();
        }

        [LineNumberTable(new byte[]
        {
            154, 14, 129, 67, 104
        })]
        internal virtual void SetFitToPage(bool fitToPage)
        {
            isEnabled = fitToPage;
        }

        [LineNumberTable(new byte[]
        {
            154, 11, 130, 104
        })]
        [Signature("(Ljava/util/ArrayList<Lcom/solrivik/report/ca;>;)V")]
        internal virtual void SetFields(ArrayList value)
        {
            fieldList = value;
        }

        [LineNumberTable(5668)]
        protected internal virtual bool CanRenderText(string str, FontLayout layout)
        {
            return true;
        }

        [LineNumberTable(new byte[]
        {
            154, 3, 162, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void AddItem(ChartElement item)
        {
            pendingItems.add(item);
        }

        /// <summary>
        /// A reportFlags value of -1 marks the unlimited case; any other value, including 0, means
        /// a limit applies.
        /// </summary>
        [LineNumberTable(5701)]
        public virtual bool HasNoPageLimit()
        {
            return reportFlags == -1;
        }

        /// <summary>
        /// Looks up the time zone once and caches it; the result stays null unless the client time
        /// zone setting is on and a non-empty "timezone" user property exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            153, 251, 130, 105, 104, 119, 109, 100, 109, 109, 
            237, 69
        })]
        public virtual java.util.TimeZone getTimeZone()
        {
            if (!timeZoneLoaded)
            {
                // The loaded flag is set before the lookup, so later calls return the cached value
                // even when no zone was found.
                timeZoneLoaded = true;
                if (((java.lang.Boolean)ignoreFilteringOption.get()).booleanValue())
                {
                    Properties userProperties = getEngine().getUserProperties();
                    if (userProperties != null)
                    {
                        string property = userProperties.getProperty("timezone");
                        // Java's getTimeZone returns GMT for an ID it does not know rather than
                        // failing.
                        if (property != null && java.lang.String.instancehelper_length(property) > 0)
                        {
                            timeZone = java.util.TimeZone.getTimeZone(property);
                        }
                    }
                }
            }
            return timeZone;
        }

        [LineNumberTable(5740)]
        protected internal virtual GroupTree GetPageSource()
        {
            return elementStore;
        }

        [LineNumberTable(new byte[]
        {
            153, 241, 66, 104
        })]
        public virtual void SetPageSource(GroupTree tree)
        {
            elementStore = tree;
        }

        [LineNumberTable(5756)]
        public virtual int GetPageNumber()
        {
            return baseIndex;
        }

        /// <summary>
        /// Whether the row reader cuts the timestamps it reads to dates. The report model keeps
        /// no such setting, so timestamps stay timestamps, as the prompt-value reader keeps them.
        /// </summary>
        internal virtual bool CutsTimestampsToDates()
        {
            return false;
        }

        [LineNumberTable(5765)]
        [Signature("()Ljava/util/List<Lcom/solrivik/report/Field;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual List GetFields()
        {
            return GetDataSource().GetFields();
        }

        [LineNumberTable(5773)]
        public virtual bool IsDetailSuppressed()
        {
            return false;
        }

        /// <summary>
        /// Both values are converted to double first, so the result is not truncated: currentY 300
        /// and recordCount 4 give 75.0. A recordCount of 0 gives infinity or NaN rather than an
        /// exception.
        /// </summary>
        [LineNumberTable(5784)]
        public virtual double GetRelativeHeight()
        {
            return (double)currentY / (double)recordCount;
        }

        /// <summary>
        /// The left and top offsets are added to the element position in GetGraphics, so changing
        /// them shifts every graphics context created afterwards.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            153, 222, 66, 104
        })]
        protected internal virtual void SetLeftOffset(int offset)
        {
            leftOffset = offset;
        }

        [LineNumberTable(5832)]
        protected internal virtual int GetLeftOffset()
        {
            return leftOffset;
        }

        [LineNumberTable(new byte[]
        {
            153, 218, 66, 104
        })]
        protected internal virtual void SetTopOffset(int offset)
        {
            offsetY = offset;
        }

        [LineNumberTable(5848)]
        protected internal virtual int GetTopOffset()
        {
            return offsetY;
        }

        /// <summary>
        /// The base class stores the provider first. The main report then hands it to each
        /// subreport's formula context, so formulas everywhere use the same provider.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            153, 214, 130, 104, 127, 0, 127, 2, 109, 131
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetMethodProvider(MethodProvider mp)
        {
            base.SetMethodProvider(mp);
            // Subreports do not pass it on themselves, so only the main report walks this list.
            if (IsMainReport() && subReports != null && subReports.size() > 0)
            {
                java.util.Iterator it = subReports.iterator();
                while (it.hasNext())
                {
                    ReportRendererBase report = (ReportRendererBase)it.next();
                    report.GetFormulaContext().SetMethodProvider(mp);
                }
            }
        }

        [LineNumberTable(5871)]
        public virtual bool CanStretch()
        {
            return true;
        }

        /// <summary>
        /// Creates the fetcher on first use and reuses that one instance, bound to this renderer,
        /// on every later call.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            153, 204, 98, 105, 141
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DataFetcher GetDatabaseFetch()
        {
            if (databaseFetch == null)
            {
                databaseFetch = new DataFetcher(this);
            }
            return databaseFetch;
        }

        /// <summary>
        /// Narrows the parent report to the parent renderer's type.
        /// </summary>
        [LineNumberTable(107)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
        internal override ReportBase GetParentReport()
        {
            return GetParentRenderer();
        }

        [LineNumberTable(107)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
        public virtual IGroupedRows GetGroupedRows()
        {
            return GetDataSource();
        }

        /// <summary>
        /// Returns the value it stored, so the caller can use the assignment as an expression.
        /// </summary>
        [LineNumberTable(107)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static int SetMaximumErrors(int value)
        {
            return maximumErrors = value;
        }

        /// <summary>
        /// These static accessors let the nested classes read the owner's position, render canvas
        /// and page canvas.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(107)]
        internal static int GetYPosition(ReportRendererBase renderer)
        {
            return renderer.currentY;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(107)]
        internal static CompositeRegion GetRenderCanvas(ReportRendererBase renderer)
        {
            return renderer.graphicsTarget;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(107)]
        internal static LineRenderState GetPageCanvas(ReportRendererBase renderer)
        {
            return renderer.pageCanvas;
        }

        // Class-initialisation trigger (IKVM): callers make sure this class's statics are set
        // before their own.
        [System.Runtime.CompilerServices.SpecialName]
        internal static void Marker()
        {
        }

        /// <summary>
        /// Base statics are set up first, because the settings created here depend on the config
        /// machinery.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 115, 103, 236, 160, 196, 253, 103, 245, 72, 
            245, 72
        })]
        static ReportRendererBase()
        {
            ReportBase.InitializeStatics();
            EmptyBuffer = new byte[0];
            ErrorToleranceConfig errorTolerance = new ErrorToleranceConfig(new ConfigKey[]{ConfigKey.MAXIMUM_ERRORS, ConfigKey.TOLERATE_ERRORS});
            pageCacheSize = new ConfigValue(ConfigKey.STOP_AFTER_PAGE);
            // The call makes sure the nested setting type is ready before its first instance is
            // created on the next line.
            TimeZoneSetting.InitializeType();
            ignoreFilteringOption = new TimeZoneSetting(ConfigKey.USE_CLIENT_TIMEZONE);
            compatibilityLevelSetting = new ConfigValue(ConfigKey.COMPATIBILITY_LEVEL);
        }

        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// Creates one caller identity on first use and returns that same instance afterwards.
        /// </summary>
        internal static ikvm.@internal.CallerID GetCallerId()
        {
            if (callerId == null)
                callerId = new CallerIdentity();
            return callerId;
        }

        protected ReportRendererBase(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }

        /// <summary>
        /// Every caller gets the same zero-length array, which has no elements that could be
        /// changed.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static byte[] EmptyData
        {
            [HideFromJava]
            get { return EmptyBuffer; }
        }

        /// <summary>
        /// Wraps a document output so that each added page wakes a thread waiting on the engine
        /// object.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, "run", "()V")]
        internal class NotifyingPageOutput : DelegatingDocumentOutput
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ReportRendererBase owner;

            [LineNumberTable(1240)]
            internal NotifyingPageOutput(ReportRendererBase renderer, DocumentOutput documentOutput)
                : base(documentOutput)
            {
                owner = renderer;
            }

            [LineNumberTable(new byte[]
            {
                158, 88, 162, 115, 104, 113, 112
            })]
            [ThrowsAttribute(new string[]
            {
                "java.lang.IllegalStateException"
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void addPage(byte[] page)
            {
                // The engine's monitor is held while the page is added and while notify is called;
                // Java's notify requires the caller to hold that monitor.
                Engine engine = owner.getEngine();
                System.Threading.Monitor.Enter(engine);
                try
                {
                    base.addPage(page);
                    java.lang.Object.instancehelper_notify(owner.getEngine());
                }
                finally
                {
                    System.Threading.Monitor.Exit(engine);
                }
            }
        }

        /// <summary>
        /// Tracks the two error settings. On any change it recomputes the static maximum error
        /// count, which becomes unbounded when errors are tolerated.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, null, null)]
        internal sealed class ErrorToleranceConfig : ConfigValues
        {
            [LineNumberTable(305)]
            internal ErrorToleranceConfig(params ConfigKey[] ckarr)
                : base(ckarr)
            {
            }

            [LineNumberTable(new byte[]
            {
                159, 65, 98, 120, 142, 156
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void changed()
            {
                // int.MaxValue stands in for no limit; otherwise the configured maximum is used as
                // an int.
                if (((java.lang.Boolean)get(ConfigKey.TOLERATE_ERRORS)).booleanValue())
                {
                    ReportRendererBase.SetMaximumErrors(int.MaxValue);
                }
                else
                {
                    ReportRendererBase.SetMaximumErrors(((Integer)this.get(ConfigKey.MAXIMUM_ERRORS)).intValue());
                }
            }
        }

        /// <summary>
        /// A column callback tied to one band; it records or checks the owner's vertical position
        /// and print width, and unregisters itself from the render canvas.
        /// </summary>
        [SpecialName]
        [EnclosingMethod(null, "b", "(Lcytanor.report.renderer.base.b;)V")]
        internal class RenderCallback : Object, ColumnTracker
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal AreaBand renderState;

            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal ReportRendererBase owner;

            [LineNumberTable(3258)]
            internal RenderCallback(ReportRendererBase renderer, AreaBand band)
            {
                owner = renderer;
                renderState = band;
            }

            [LineNumberTable(new byte[]
            {
                156, 95, 98, 150, 127, 5, 212, 119, 127, 3, 
                180
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void SetCount(int state)
            {
                // State 1 captures the page canvas and records currentY and printWidth in the
                // band, then unregisters. State 2 unregisters only when the stored range no longer
                // matches. Any other state does nothing.
                if (state == 1)
                {
                    owner.CaptureState(ReportRendererBase.GetPageCanvas(owner));
                    renderState.SetRange(ReportRendererBase.GetYPosition(owner), owner.printWidth);
                    ReportRendererBase.GetRenderCanvas(owner).Remove(this);
                }
                else if (state == 2 && !renderState.MatchesRange(ReportRendererBase.GetYPosition(owner), owner.printWidth))
                {
                    ReportRendererBase.GetRenderCanvas(owner).Remove(this);
                }
            }
        }

        /// <summary>
        /// A boolean setting for the client time zone option; each time a value is set, it decides
        /// whether "timezone" is included in URL parameters.
        /// </summary>
        [SpecialName]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        [EnclosingMethod(null, null, null)]
        internal sealed class TimeZoneSetting : ConfigValue
        {
            [SpecialName]
            public static void InitializeType()
            {
            }

            [LineNumberTable(352)]
            internal TimeZoneSetting(ConfigKey configKey)
                : base(configKey)
            {
            }

            [ThrowsAttribute(new string[]
            {
                "java.lang.IllegalArgumentException"
            })]
            [LineNumberTable(new byte[]
            {
                159, 54, 162, 104, 125
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override void setValue([DynamicAnnotation(new object[]
            {
                (byte)64,
                "Ljavax/annotation/Nullable;"
            })] string strValue)
            {
                // The base stores the value first, so the get below reads the new setting.
                base.setValue(strValue);
                UrlParameters.SetParameterIncluded("timezone", ((java.lang.Boolean)this.get()).booleanValue());
            }
        }

        /// <summary>
        /// A concrete subtype that lets GetCallerId create an instance.
        /// </summary>
        private sealed class CallerIdentity : ikvm.@internal.CallerID
        {
            internal CallerIdentity()
            {
            }
        }
    }
}
