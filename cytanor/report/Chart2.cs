/*
 * Report element that holds one chart (a plot, header, subtitle and footnote titles, a legend and
 * an orientation), reads and writes its settings as a Chart2Properties XML block and draws itself
 * through a ChartBuilder. When loading, ReadChartXml or parseDOM hands the property node to
 * ReadPropertyNodes, which passes each known child element to the title, legend or plot that reads
 * it; parseDOM then gives the remaining children to a ReportXmlHandler. Drawing goes through
 * RenderChart or DrawChartWithDatasets, which first run CheckChartLibrary and then DrawChart,
 * which refreshes auto titles, sets up the drawing area and disposes the graphics. The static
 * title templates set in the static constructor are cloned into each new chart and serve as the
 * baseline that decides which titles are saved. getReferencedObject gathers the plot's objects and
 * the title formulas, and setReferences and resetReferences register or unregister this chart as
 * their holder.
 */
using System;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.report.renderer;

namespace cytanor.report
{
    /// <summary>
    /// This element is able to display some kind of charts.
    /// </summary>
    [Serializable]
    public class Chart2 : Element, BorderProperties, HyperlinkProperties
    {
        /// <summary>
        /// Default style used by the constructor that takes only a section; the static constructor
        /// sets it to BarStyle.Bar2D and DEFAULT_CHART_STYLE returns it.
        /// </summary>
        internal static cytanor.report.chart.plot.ChartStyle BaseStyle;

        /// <summary>
        /// Font family shared by the three static title templates built in the static constructor.
        /// </summary>
        public const string DEFAULT_FONT_NAME = "SansSerif";

        /// <summary>
        /// Template for headers: each new chart receives a clone, and saveProperties writes the
        /// header only when it is not equal to this template.
        /// </summary>
        internal static cytanor.report.chart.ChartTitle HeaderTemplate;

        /// <summary>
        /// Template for subtitles, cloned per chart and compared in saveProperties in the same way
        /// as the header template.
        /// </summary>
        internal static cytanor.report.chart.ChartTitle SubtitleTemplate;

        /// <summary>
        /// Template for footnotes, cloned per chart and compared in saveProperties in the same way
        /// as the header template.
        /// </summary>
        internal static cytanor.report.chart.ChartTitle FootnoteTemplate;

        /// <summary>
        /// setPlotOrientation accepts only this string and PLOT_ORIENTATION_HORIZONTAL, compared
        /// exactly and case-sensitively.
        /// </summary>
        public const string PLOT_ORIENTATION_VERTICAL = "PlotOrientation.VERTICAL";

        /// <summary>
        /// saveProperties writes an Orientation element only when the chart holds this value, so
        /// vertical is what a missing element means on reading.
        /// </summary>
        public const string PLOT_ORIENTATION_HORIZONTAL = "PlotOrientation.HORIZONTAL";

        /// <summary>
        /// Shared by all instances: set only after every check in CheckChartLibrary has passed, so
        /// later calls skip the class loading; a failed check leaves it false and the checks run
        /// again on the next draw.
        /// </summary>
        private static bool libraryChecked;

        /// <summary>
        /// Holds one of the two PLOT_ORIENTATION constants: vertical from the constructor,
        /// otherwise whatever setPlotOrientation accepted.
        /// </summary>
        private string orientation;

        /// <summary>
        /// Starts as the default plot of the constructor's style; setPlot replaces it and
        /// re-registers references.
        /// </summary>
        private cytanor.report.chart.plot.ChartPlot chartPlot;

        private cytanor.report.chart.ChartTitle header;

        private cytanor.report.chart.ChartTitle subheader;

        private cytanor.report.chart.ChartTitle footer;

        /// <summary>
        /// Created fresh in the constructor; placement is set to None for stock and 3D styles.
        /// </summary>
        private cytanor.report.chart.Legend chartLegend;

        /// the parser which has read this chart
        [NonSerialized]
        private ReportParser reportParser;

        /// custom colors of the series, by key
        private java.util.HashMap keyColors;

        /// <summary>
        /// Counter read by NextSequence; starts at 0 for each chart.
        /// </summary>
        private int sequence;

        /// <summary>
        /// Has no body; the static setup of this class is done by the static constructor.
        /// </summary>
        public static void InitializeStatics2()
        {
        }

        /// <summary>
        /// Draws with no prepared datasets: bounds are null, so DrawChart derives the area from the
        /// element size, and withData is false, so auto titles are refreshed in the no-data form.
        /// If the library check throws, the graphics is disposed here before rethrowing, because
        /// DrawChart, which otherwise disposes it, is never reached.
        /// </summary>
        internal virtual void RenderChart(java.awt.Graphics2D gd)
        {
            try
            {
                CheckChartLibrary();
            }
            catch (ReportException)
            {
                gd.dispose();
                throw;
            }
            cytanor.report.chart.ChartBuilder builder = new cytanor.report.chart.ChartBuilder(this);
            DrawChart(gd, null, false, builder);
            BaseUtils.debugMemory("JFreeChart end");
        }

        /// <summary>
        /// Taken from the report model of this element's engine, so all charts of one report share
        /// its bundle.
        /// </summary>
        public virtual java.util.ResourceBundle getLocalizationResources()
        {
            return getEngine().ReportModel.GetResourceBundle();
        }

        /// <summary>
        /// Returns the kind of chart and the amount of dimensions to display data.
        /// (2D or 3D) with some more properties.
        /// </summary>
        /// <returns> the plot </returns>
        public virtual cytanor.report.chart.plot.ChartPlot getPlot()
        {
            return chartPlot;
        }

        /// <summary>
        /// To show horizontal charts.
        /// The x-axis and y-axis become transposed. F. i. there is a horizontal
        /// orientation in AreaCharts, BarCharts, StackedAreaCharts and StackedBarCharts.
        /// </summary>
        /// <returns> <seealso cref="PLOT_ORIENTATION_VERTICAL"/> or <seealso cref="PLOT_ORIENTATION_HORIZONTAL"/> </returns>
        public virtual string getPlotOrientation()
        {
            return orientation;
        }

        /// <summary>
        /// Creates a new instance of Chart2 with default style and given parent section.
        /// </summary>
        /// <param name="parentSection"> the parent section </param>
        internal Chart2(Section parentSection, Engine engine)
            : this(BaseStyle, parentSection, engine)
        {
        }

        /// <summary>
        /// Reads the raw text of the Chart2Properties block from the reader, parses it into a DOM
        /// and applies it through ReadPropertyNodes. The parser is stored first so that
        /// GetChartContext can return it while properties are read. A SAX, IO or parser
        /// configuration error is logged and the method returns without applying any property,
        /// leaving the chart on its constructor defaults.
        /// </summary>
        internal virtual void ReadChartXml(java.io.BufferedReader br, ReportParser parser)
        {
            reportParser = parser;
            javax.xml.parsers.DocumentBuilderFactory factory = cytanor.classloader.LoaderUtils.newDocumentBuilderFactory();
            // The reader is given the tag name so ReadUntilCloseTag stops at the close tag of this
            // block and leaves the rest of the stream unread.
            cytanor.report.chart.ElementContentReader contentReader = new cytanor.report.chart.ElementContentReader("Chart2Properties");
            javax.xml.parsers.DocumentBuilder builder;
            org.w3c.dom.Document document;
            try
            {
                builder = factory.newDocumentBuilder();
                document = builder.parse(new org.xml.sax.InputSource(contentReader.ReadUntilCloseTag(br)));
            }
            catch (org.xml.sax.SAXException ex)
            {
                BaseUtils.error("Exception was occurs while parsing chart XML.");
                BaseUtils.printStackTrace(ex);
                return;
            }
            catch (java.io.IOException ex)
            {
                BaseUtils.error("Exception was occurs while reading chart XML.");
                BaseUtils.printStackTrace(ex);
                return;
            }
            catch (javax.xml.parsers.ParserConfigurationException ex)
            {
                BaseUtils.error("Exception was occurs while parsing chart XML by wrong parser configuration.");
                BaseUtils.printStackTrace(ex);
                return;
            }
            ReadPropertyNodes(document.getDocumentElement());
        }

        /// <summary>
        /// Returns the titleformula of the footer. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <returns> the footnote formula </returns>
        public virtual cytanor.report.chart.ChartTitle getFootnote()
        {
            return footer;
        }

        /// <summary>
        /// Returns the titleformula of the header. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <returns> the header titleformula </returns>
        public virtual cytanor.report.chart.ChartTitle getHeaderTitle()
        {
            return header;
        }

        /// <summary>
        /// Returns the titleformula of the subtitle. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <returns> the titleformula </returns>
        public virtual cytanor.report.chart.ChartTitle getSubtitle()
        {
            return subheader;
        }

        /// <summary>
        /// Sets the titleformula of the footer. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <param name="footnote"> the footnote </param>
        public virtual void setFootnote(cytanor.report.chart.ChartTitle footnote)
        {
            // Null is rejected, so the footer stays a non-null title after the constructor has
            // filled it.
            if (footnote == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("footnote");
            footer = footnote;
        }

        /// <summary>
        /// Sets the titleformula of the header. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <param name="headerTitle"> the headerTitle </param>
        public virtual void setHeaderTitle(cytanor.report.chart.ChartTitle headerTitle)
        {
            if (headerTitle == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("headerTitle");
            header = headerTitle;
        }

        /// <summary>
        /// Sets the titleformula of the legend. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <param name="legend"> the legend </param>
        public virtual void setLegend(cytanor.report.chart.Legend legend)
        {
            if (legend == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("legend");
            chartLegend = legend;
        }

        /// <summary>
        /// Sets the plot.
        /// </summary>
        /// <param name="plot"> the plot to set </param>
        public virtual void setPlot(cytanor.report.chart.plot.ChartPlot plot)
        {
            // After the field is replaced, updateReferences runs so the holder links follow the
            // objects of the new plot.
            if (plot == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("plot");
            chartPlot = plot;
            updateReferences();
        }

        /// <summary>
        /// To show horizontal charts.
        /// The x-axis and y-axis become transposed. F. i. there is a horizontal
        /// orientation in AreaCharts, BarCharts, StackedAreaCharts and StackedBarCharts.
        /// </summary>
        /// <param name="plotOrientation"> <seealso cref="PLOT_ORIENTATION_VERTICAL"/> or
        ///        <seealso cref="PLOT_ORIENTATION_HORIZONTAL"/> </param>
        public virtual void setPlotOrientation(string plotOrientation)
        {
            if (plotOrientation == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("plotOrientation");
            // For example, "PlotOrientation.horizontal" differs in case from both constants and
            // therefore ends in the IllegalArgumentException below.
            if (string.Equals(plotOrientation, PLOT_ORIENTATION_HORIZONTAL) || string.Equals(plotOrientation, PLOT_ORIENTATION_VERTICAL))
            {
                orientation = plotOrientation;
            }
            else
            {
                throw new java.lang.IllegalArgumentException("Wrong plot orientation: " + plotOrientation);
            }
        }

        /// <summary>
        /// Sets the titleformula of the subtitle. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <param name="subtitle"> the subtitle </param>
        public virtual void setSubtitle(cytanor.report.chart.ChartTitle subtitle)
        {
            if (subtitle == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("subtitle");
            subheader = subtitle;
        }

        /// update references, if an object like Formulas has been removed or added
        public virtual void updateReferences()
        {
            // Reset comes before set, so each referenced object first drops this chart as holder
            // and then gets it again, without a duplicate registration for objects whose lists
            // don't already skip one.
            resetReferences();
            setReferences();
        }

        /// <summary>
        /// Returns the titleformula of the legend. Use this to set individual text or to set the font of the titleformula.
        /// </summary>
        /// <returns> the titleformula </returns>
        public virtual cytanor.report.chart.Legend getLegend()
        {
            return chartLegend;
        }

        /// <summary>
        /// Creates a new instance of Chart2 with a specified style and given parent
        /// section.
        /// </summary>
        /// <param name="style"> the ChartStyle </param>
        /// <param name="parentSection"> the parent section </param>
        internal Chart2(cytanor.report.chart.plot.ChartStyle style, Section parentSection, Engine engine)
            : base(Element.CHART, engine.ReportModel, parentSection)
        {
            // A null style is rejected before any field is set; each title is a clone of its
            // static template rather than the shared object.
            if (style == null) throw cytanor.report.chart.axis.ArgumentChecks.CreateNullArgumentException("style");
            orientation = PLOT_ORIENTATION_VERTICAL;

            // The default plot of the style.
            chartPlot = style.getDefaultPlot();

            header = HeaderTemplate.clone();
            subheader = SubtitleTemplate.clone();
            footer = FootnoteTemplate.clone();
            chartLegend = new cytanor.report.chart.Legend();
            // Stock and 3D styles start with legend placement None; every other style keeps the
            // placement of a new Legend.
            if (style is cytanor.report.chart.plot.StockStyle || style is cytanor.report.chart.plot.Chart3DStyle)
            {
                chartLegend.setLegendPlacement(cytanor.report.chart.LegendPlacement.NoneInstance);
            }
        }

        /// <summary>
        /// Refreshes auto titles only when isValid holds, choosing the with-data or no-data form by
        /// withData. The area is the given bounds, or else the element size divided by 15 with its
        /// origin at zero. On a GraphicsBase, a device clip of that size is set, translated first
        /// when the graphics has no local coordinates. An UnsupportedOperationException is
        /// rethrown; any other exception sets the engine error message and is logged, so the chart
        /// is skipped. The finally block disposes the graphics on every path.
        /// </summary>
        private void DrawChart(java.awt.Graphics2D gd, java.awt.geom.Rectangle2D bounds, bool withData, cytanor.report.chart.ChartBuilder builder)
        {
            try
            {
                if (isValid())
                {
                    if (withData)
                    {
                        RefreshAutoTitlesWithData();
                    }
                    else
                    {
                        refreshAutoTitles();
                    }
                }
                java.awt.geom.Rectangle2D area;
                if (bounds != null)
                {
                    area = bounds;
                }
                else
                {
                    // Element sizes and positions are divided by this factor: a width of 3000
                    // becomes 200, and XPosition 1500 with zero offsets and a left margin of 300
                    // gives a translation of 120.
                    double scale = 15d;
                    if (gd is cytanor.graphics.GraphicsBase)
                    {
                        java.awt.geom.AffineTransform translation = java.awt.geom.AffineTransform.getTranslateInstance((XPosition + Renderer.GetLeftOffset() + Renderer.getReportProperties().getMarginLeft()) / scale, (YPosition + Renderer.GetTopOffset() + Renderer.getReportProperties().getMarginTop()) / scale);

                        cytanor.graphics.GraphicsBase graphics = (cytanor.graphics.GraphicsBase)(object)gd;
                        java.awt.Shape clip = new java.awt.geom.Rectangle2D.Double(0d, 0d, getWidth() / scale, getHeight() / scale);
                        // Without local coordinate support, the translation to the element's place
                        // on the page is applied both to the clip and to the graphics, so drawing
                        // at the area's origin lands at the element's position.
                        if (!graphics.isSupportLocalCoordinates())
                        {
                            clip = translation.createTransformedShape(clip);
                            graphics.transform(translation);
                        }
                        graphics.setDeviceClip(clip);
                    }
                    area = new java.awt.geom.Rectangle2D.Double(0d, 0d, getWidth() / scale, getHeight() / scale);
                }
                if (Renderer.IsRenderingSuspended())
                {
                    // While rendering is suspended, drawing goes through a MirroredGraphics
                    // wrapper that is given the area width.
                    gd = new MirroredGraphics(gd, area.getWidth());
                }
                builder.Draw(gd, area);
            }
            catch (java.lang.UnsupportedOperationException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                string message = Msg.getMsg("UsingChartFailed", new object[0]);
                base.getEngine().setErrorMsg(message);
                BaseUtils.error(message);
                BaseUtils.error(ex);
            }
            finally
            {
                gd.dispose();
            }
        }

        /// <summary>
        /// Walks the direct children of the node and handles only element nodes, matching each by
        /// name: Orientation, Header, Subtitle, Footnote, Legend, Plot and CombinedPlot. Other
        /// names are ignored. An IllegalArgumentException from one child is logged and the loop
        /// goes on with the next child, so one bad entry doesn't lose the rest. An Orientation
        /// value other than the two constants is ignored and the current orientation is kept.
        /// </summary>
        internal virtual void ReadPropertyNodes(org.w3c.dom.Node n)
        {
            org.w3c.dom.NodeList children = n.getChildNodes();
            for (int index = 0; index < children.getLength(); index++)
            {
                if (children.item(index) is org.w3c.dom.Element)
                {
                    org.w3c.dom.Element element = (org.w3c.dom.Element)(object)children.item(index);
                    try
                    {
                        string nodeName = element.getNodeName();
                        if (string.Equals(nodeName, "Orientation"))
                        {
                            if (string.Equals(element.getAttribute("value"), PLOT_ORIENTATION_HORIZONTAL))
                            {
                                setPlotOrientation(PLOT_ORIENTATION_HORIZONTAL);
                            }
                            else
                            {
                                if (string.Equals(element.getAttribute("value"), PLOT_ORIENTATION_VERTICAL))
                                {
                                    setPlotOrientation(PLOT_ORIENTATION_VERTICAL);
                                }
                            }
                        }
                        if (string.Equals(nodeName, "Header"))
                        {
                            getHeaderTitle().readProperties(element, this);
                        }
                        if (string.Equals(nodeName, "Subtitle"))
                        {
                            getSubtitle().readProperties(element, this);
                        }
                        if (string.Equals(nodeName, "Footnote"))
                        {
                            getFootnote().readProperties(element, this);
                        }
                        if (string.Equals(nodeName, "Legend"))
                        {
                            getLegend().readProperties(element);
                        }
                        if (string.Equals(nodeName, "Plot"))
                        {
                            // The style attribute is required: an empty value throws, and the
                            // exception is caught and logged at the end of the loop body. When it
                            // names BarPlot's default style, the current plot is kept; any other
                            // name replaces the plot with that style's default plot through
                            // setPlot. The properties are then read into whichever plot is
                            // current.
                            string styleName = element.getAttribute("style");
                            if (styleName.Length > 0)
                            {
                                if (!string.Equals(styleName, cytanor.report.chart.plot.BarPlot.DEFAULT_STYLE.toString()))
                                {
                                    cytanor.report.chart.plot.AbstractPlot plot = cytanor.report.chart.ChartXmlWriter.GetChartStyle(styleName).getDefaultPlot();
                                    setPlot(plot);
                                }
                            }
                            else
                            {
                                throw new java.lang.IllegalArgumentException("Chart style name missing.");
                            }
                            getPlot().readProperties(element, this);
                        }
                        if (string.Equals(nodeName, "CombinedPlot"))
                        {
                            // A new CombinedPlot is installed with setPlot before its properties
                            // are read from the element.
                            cytanor.report.chart.plot.CombinedPlot combinedPlot = new cytanor.report.chart.plot.CombinedPlot();
                            setPlot(combinedPlot);
                            combinedPlot.readProperties(element, this);
                        }
                    }
                    catch (java.lang.IllegalArgumentException ex)
                    {
                        BaseUtils.error("Parsing Chart2 failed!");
                        BaseUtils.error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the node back to indented XML text without a declaration and parses that text
        /// with a ReportXmlHandler into this element. When the node's name equals XMLTag.Element,
        /// everything up to and including the first '&gt;' is replaced by the text of
        /// ReportPackageWriter.WrapTag. For "&lt;Element a=\"1\"&gt;&lt;X/&gt;&lt;/Element&gt;",
        /// the part before "&lt;X/&gt;" is what gets replaced. Transformer and report errors are
        /// logged and not rethrown.
        /// </summary>
        private void ParseRemainingNodes(org.w3c.dom.Node n)
        {
            string xml, tagName;
            try
            {
                javax.xml.transform.TransformerFactory factory = javax.xml.transform.TransformerFactory.newInstance();
                javax.xml.transform.Transformer transformer = factory.newTransformer();
                transformer.setOutputProperty("omit-xml-declaration", "yes");
                transformer.setOutputProperty("indent", "yes");
                java.io.StringWriter writer = new java.io.StringWriter();
                javax.xml.transform.stream.StreamResult result = new javax.xml.transform.stream.StreamResult(writer);
                javax.xml.transform.dom.DOMSource source = new javax.xml.transform.dom.DOMSource(n);
                transformer.transform(source, result);
                xml = writer.toString();
                tagName = XMLTag.Element.name();
                if (string.Equals(tagName, n.getNodeName()))
                {
                    int end = xml.IndexOf(">");
                    if (end > 0)
                    {
                        xml = ReportPackageWriter.WrapTag(tagName) + xml.Substring(end + 1);
                    }
                }
                ReportXmlHandler handler = new ReportXmlHandler();
                handler.Parse(this, XMLTag.Element, java.lang.String.instancehelper_getBytes(xml));
            }
            catch (javax.xml.transform.TransformerException)
            {
                BaseUtils.error("Parsing Chart2 failed!");
                return;
            }
            catch (ReportException)
            {
                BaseUtils.error("Parsing Chart2 failed!");
            }
        }

        /// <summary>
        /// Same steps as refreshAutoTitles, but the group-name subtitle is requested with true
        /// instead of false.
        /// </summary>
        private void RefreshAutoTitlesWithData()
        {
            chartPlot.refreshAutoTitles(this);
            cytanor.report.chart.ChartBuilder.setAutoTitle(subheader, DChartUtilities.getGroupNameSubtitle(this, true));
        }

        /// <summary>
        /// Runs its checks in order: JCommon must load (else error fta); a warning is logged when
        /// the class org.jfree.chart.JFreeChart also loads; cytanor.jfree.chart.JFreeChart must
        /// load (else ftb); and that library's INFO name and version must equal the expected
        /// strings exactly (else ftc, whose arguments hold the found and the expected name and
        /// version). The static flag is set only after all of these pass.
        /// </summary>
        private void CheckChartLibrary()
        {
            if (libraryChecked)
            {
                return;
            }
            try
            {
                cytanor.classloader.LoaderUtils.classForName("org.jfree.JCommon", this);
            }
            catch (java.lang.ClassNotFoundException ex)
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fta, new object[] { ex });
            }
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("JCommon: " + org.jfree.JCommon.INFO.getName() + " " + org.jfree.JCommon.INFO.getVersion());
            }
            try
            {
                cytanor.classloader.LoaderUtils.classForName("org.jfree.chart.JFreeChart", this);
                BaseUtils.warning("Original version of JFreeChart found in the classpath, this may cause a problem.");
            }
            catch (java.lang.ClassNotFoundException)
            {
            }
            try
            {
                cytanor.classloader.LoaderUtils.classForName("cytanor.jfree.chart.JFreeChart", this);
            }
            catch (java.lang.ClassNotFoundException ex)
            {
                throw ReportExceptionFactory.createReportException(ReportErrorCode.ftb, new object[] { ex });
            }
            org.jfree.@base.Library chartLibrary = cytanor.jfree.chart.JFreeChart.INFO;
            if (!string.Equals(chartLibrary.getName(), "JFreeChart for solrivik Clear Reports") || !string.Equals(chartLibrary.getVersion(), "1.0.13.3"))
            {
                object[] arguments = new object[] { chartLibrary.getName(), chartLibrary.getVersion(), "JFreeChart for solrivik Clear Reports", "1.0.13.3" };
                throw ReportExceptionFactory.createReportException(ReportErrorCode.ftc, arguments);
            }
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("The solrivik version of JFreeChart found.");
            }
            libraryChecked = true;
        }

        /// <summary>
        /// Returns all objects that should be updated on changes, such as the formulas of the plot and of the titles.
        /// </summary>
        /// <returns> Referenced objects. </returns>
        private java.util.List getReferencedObject()
        {
            java.util.List referenced = new java.util.ArrayList();
            if (getPlot() != null)
            {
                referenced = getPlot().getReferencedObject();
            }
            cytanor.report.chart.ChartTitle[] titles = new cytanor.report.chart.ChartTitle[] { getHeaderTitle(), getSubtitle(), getFootnote() };
            foreach (cytanor.report.chart.ChartTitle title in titles)
            {
                if (title != null && title.getTitleFormula() != null)
                {
                    referenced.@add(title.getTitleFormula());
                }
            }
            return referenced;
        }

        /// <summary>
        /// A single AbstractPlot is valid when its dataset is non-null and verify for the plot's
        /// style returns zero entries. A CombinedPlot is valid only when every sub-plot passes the
        /// same test, so an empty combined plot counts as valid. Any other plot type, or a null
        /// plot, is invalid. DrawChart refreshes auto titles only for a valid chart.
        /// </summary>
        private bool isValid()
        {
            if (getPlot() is cytanor.report.chart.plot.AbstractPlot)
            {
                cytanor.report.chart.plot.AbstractPlot plot = (cytanor.report.chart.plot.AbstractPlot)(object)getPlot();
                return getPlot().getDataset() != null && getPlot().getDataset().verify(plot.getStyle()).Length == 0;
            }
            if (getPlot() is cytanor.report.chart.plot.CombinedPlot)
            {
                cytanor.report.chart.plot.CombinedPlot combinedPlot = (cytanor.report.chart.plot.CombinedPlot)(object)getPlot();
                for (int index = 0; index < combinedPlot.size(); index++)
                {
                    cytanor.report.chart.plot.AbstractPlot plot = combinedPlot.getPlot(index);
                    cytanor.report.chart.dataset.BaseDataset dataset = plot.getDataset();
                    if (dataset == null || dataset.verify(plot.getStyle()).Length != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// replace title if autotitle
        /// </summary>
        public virtual void refreshAutoTitles()
        {
            chartPlot.refreshAutoTitles(this);
            cytanor.report.chart.ChartBuilder.setAutoTitle(subheader, DChartUtilities.getGroupNameSubtitle(this, false));
        }

        /// <summary>
        /// Resets all references that are on objects that could be changed (such as a Formula in any ChartTitle).
        /// </summary>
        /// <seealso cref="setReferences"/>
        public override void resetReferences()
        {
            base.resetReferences();
            java.util.List referenced = getReferencedObject();
            for (int index = 0; index < referenced.size(); index++)
            {
                object item = referenced.@get(index);
                if (item is ReferencedObject)
                {
                    // Groups are never registered as holders of this chart, so they are not removed
                    // here; summary fields are dropped by base.resetReferences and set again by
                    // setReferences (the chart must hold them, or their values are never computed).
                    if (!(item is SummaryField) && !(item is Group))
                    {
                        ((ReferencedObject)item).removeReferenceHolder(this);
                    }
                    if (item is ReferenceHolder)
                    {
                        ((ReferenceHolder)item).resetReferences();
                    }
                }
                if (item is SpecifiedOrder)
                {
                    SpecifiedOrder order = (SpecifiedOrder)item;
                    for (int formulaIndex = 0; formulaIndex < order.getCount(); formulaIndex++)
                    {
                        order.getFormulaField(formulaIndex).resetReferences();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Chart2Properties block: Orientation only when horizontal, then Header,
        /// Footnote and Subtitle, each only when it differs from its template. These go into a
        /// buffer that is printed after the opening tag, followed by the legend and the plot, which
        /// are always written. depth is raised once, so all children are indented one level deeper
        /// than the tag.
        /// </summary>
        private void saveProperties(java.io.PrintWriter @out, int depth)
        {
            string indent = BaseUtils.getIndent(depth);
            depth++;
            java.lang.StringBuilder properties = new java.lang.StringBuilder();

            if (string.Equals(getPlotOrientation(), PLOT_ORIENTATION_HORIZONTAL))
            {
                cytanor.report.chart.ChartXmlWriter.WriteValueElement(properties, depth, "Orientation", getPlotOrientation());
            }

            if (!header.isEqualToDefault(HeaderTemplate))
            {
                header.saveProperties(properties, "Header", depth);
            }
            if (!footer.isEqualToDefault(FootnoteTemplate))
            {
                footer.saveProperties(properties, "Footnote", depth);
            }
            if (!subheader.isEqualToDefault(SubtitleTemplate))
            {
                subheader.saveProperties(properties, "Subtitle", depth);
            }

            cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(@out, indent, "Chart2Properties", null, false);
            if (properties.length() > 0)
            {
                @out.print(properties.toString());
            }
            chartLegend.saveProperties(@out, depth);
            chartPlot.saveProperties(@out, depth);
            cytanor.report.chart.ChartXmlWriter.WriteTagToWriter(@out, indent, "Chart2Properties", null, true);
        }

        /// <summary>
        /// Sets the references on objects that could be changed (such as a Formula in any ChartTitle).
        /// </summary>
        public override void setReferences()
        {
            // Runs the base setup first, then adds this chart as holder to every referenced object
            // except groups (summary fields included) and lets nested holders set their own
            // references. SpecifiedOrder formulas are not visited here, unlike in resetReferences.
            base.setReferences();
            java.util.List referenced = getReferencedObject();
            for (int index = 0; index < referenced.size(); index++)
            {
                object item = referenced.@get(index);
                if (item is ReferencedObject)
                {
                    if (!(item is Group))
                    {
                        ((ReferencedObject)item).addReferenceHolder(this);
                    }
                    if (item is ReferenceHolder)
                    {
                        ((ReferenceHolder)item).setReferences();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the parser stored by ReadChartXml; it stays null when the chart was not read
        /// that way, and after deserialization, because the field is not serialized.
        /// </summary>
        internal virtual ReportParser GetChartContext()
        {
            return reportParser;
        }

        /// <summary>
        /// Draws the chart with the given datasets.
        /// </summary>
        /// <param name="gd"> the graphics to draw on </param>
        /// <param name="datasets"> the datasets </param>
        /// <param name="rd"> the area of the chart </param>
        internal virtual void DrawChartWithDatasets(java.awt.Graphics2D gd, cytanor.jfree.data.general.Dataset[] datasets, java.awt.geom.Rectangle2D rd)
        {
            // Runs the library check and builds the chart from the given datasets together with
            // the validity flag, then draws into rd with the with-data auto titles. When the
            // library check throws, builder stays null, so the graphics is disposed and the error
            // is logged here and nothing is drawn.
            cytanor.report.chart.ChartBuilder builder = null;
            try
            {
                CheckChartLibrary();
                builder = new cytanor.report.chart.ChartBuilder(this);
                builder.SetData(java.lang.Boolean.valueOf(isValid()), datasets);
            }
            catch (ReportException ex)
            {
                gd.dispose();
                BaseUtils.error(ex);
            }
            if (builder != null)
            {
                DrawChart(gd, rd, true, builder);
            }
        }

        /// <summary>
        /// Created on first call and the same map is returned afterwards; it is serialized with the
        /// chart.
        /// </summary>
        internal virtual java.util.HashMap GetColorMap()
        {
            if (keyColors == null)
            {
                keyColors = new java.util.HashMap();
            }
            return keyColors;
        }

        /// <summary>
        /// Returns the current value and then increments it: the first call gives 0, the next 1.
        /// </summary>
        internal virtual int NextSequence()
        {
            return sequence++;
        }

        /// <summary>
        /// Only Field and Group entries of the referenced list receive the alias change; the base
        /// element follows.
        /// </summary>
        internal override void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
        {
            java.util.List referenced = getReferencedObject();
            for (int index = 0; index < referenced.size(); index++)
            {
                if (referenced.@get(index) is Field)
                {
                    ((Field)referenced.@get(index)).changeAllAliases(oldAlias, newAlias, dc);
                }
                else
                {
                    if (referenced.@get(index) is Group)
                    {
                        ((Group)referenced.@get(index)).changeAllAliases(oldAlias, newAlias, dc);
                    }
                }
            }
            base.changeAllAliases(oldAlias, newAlias, dc);
        }

        /// <summary>
        /// Returns a list of formulas used in this report item.
        /// </summary>
        /// <returns> a list of formulas. </returns>
        public override java.util.List getPropertyFormulas()
        {
            java.util.List formulas = base.getPropertyFormulas();
            java.util.List referenced = getReferencedObject();
            java.util.Iterator iterator = referenced.iterator();
            while (iterator.hasNext())
            {
                object item = iterator.next();
                if (item is FormulaField && ((FormulaField)item).getFormulaType() == 3)
                {
                    formulas.@add((FormulaField)item);
                }
                else
                {
                    if (item is Group)
                    {
                        Group group = (Group)item;
                        formulas.@add(group.getGroupDirectionFormula());
                        formulas.@add(group.getGroupNameFormula());
                        SpecifiedOrder order = group.getSpecifiedOrder();
                        if (order != null && order.getCount() > 0)
                        {
                            for (int index = 0; index < order.getCount(); index++)
                            {
                                formulas.@add(order.getFormulaField(index));
                            }
                        }
                    }
                }
            }
            java.util.Iterator formulaIterator = formulas.iterator();
            while (formulaIterator.hasNext())
            {
                FormulaField formula = (FormulaField)formulaIterator.next();
                formula.propertyElement = this;
            }
            return formulas;
        }

        /// <summary>
        /// Writes the Element tag with type, the subtype "extended" and the position attributes,
        /// then the chart property block, then the common, border and hyperlink properties. The
        /// property block comes first, in line with parseDOM, which reads the first child as that
        /// block and hands the rest to ParseRemainingNodes.
        /// </summary>
        internal override void WriteElementXml(java.io.PrintWriter pw, int depth)
        {
            string indent = BaseUtils.getIndent(depth);
            depth++;
            pw.print(indent + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + XmlHelper.FormatAttribute("subtype", "extended") + BuildPositionProperties() + ">\n");
            saveProperties(pw, depth);
            WriteCommonProperties(pw, depth, DefaultProperties);
            WriteBorderProperties(pw, depth, DefaultProperties);
            WriteHyperlinkProperties(pw, depth);
            pw.print(indent + "<" + "/" + "Element" + ">\n");
        }

        /// <summary>
        /// </summary>
        /// <returns> always true </returns>
        public override bool isDOMParser()
        {
            return true;
        }

        /// <summary>
        /// Reads the chart properties from the first child node and parses the remaining child nodes.
        /// </summary>
        /// <param name="node"> current node </param>
        /// <param name="parserMap"> </param>
        public override void parseDOM(org.w3c.dom.Node node, java.util.Map parserMap)
        {
            // The first child is removed after it is read, so ParseRemainingNodes serializes only
            // the other children, and it is called only when some remain.
            org.w3c.dom.Node first = node.getFirstChild();
            ReadPropertyNodes(first);
            node.removeChild(first);
            if (node.hasChildNodes())
                this.ParseRemainingNodes(node);
        }

        // charts don't have sub components like Text or Field
        public override java.util.List getSubComponents()
        {
            // Returns null rather than an empty list.
            return null;
        }

        /// <summary>
        /// Returns the shared template itself, not a copy, so a change made through it reaches
        /// every chart created afterwards.
        /// </summary>
        public static cytanor.report.chart.plot.ChartStyle DEFAULT_CHART_STYLE
        {
            get
            {
                return BaseStyle;
            }
        }

        /// <summary>
        /// Returns the shared header template itself, so a change reaches charts created later and
        /// the isEqualToDefault check in saveProperties.
        /// </summary>
        public static cytanor.report.chart.ChartTitle DEFAULT_HEADER_TITLE
        {
            get
            {
                return HeaderTemplate;
            }
        }

        public static cytanor.report.chart.ChartTitle DEFAULT_SUBTITLE_TITLE
        {
            get
            {
                return SubtitleTemplate;
            }
        }

        public static cytanor.report.chart.ChartTitle DEFAULT_FOOTNOTE_TITLE
        {
            get
            {
                return FootnoteTemplate;
            }
        }

        protected Chart2(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Base element statics are set up first; then the default style and the three title
        /// templates are built (italic 18, bold 14 and italic 12 point) that the constructors and
        /// saveProperties rely on.
        /// </summary>
        static Chart2()
        {
            Element.InitializeStatics();
            BaseStyle = cytanor.report.chart.plot.BarStyle.Bar2D;
            HeaderTemplate = new cytanor.report.chart.ChartTitle(new java.awt.Font(Chart2.DEFAULT_FONT_NAME, java.awt.Font.ITALIC, 18), 0x0000FF);
            SubtitleTemplate = new cytanor.report.chart.ChartTitle(new java.awt.Font(Chart2.DEFAULT_FONT_NAME, java.awt.Font.BOLD, 14), 0xFF0000);
            FootnoteTemplate = new cytanor.report.chart.ChartTitle(new java.awt.Font(Chart2.DEFAULT_FONT_NAME, java.awt.Font.ITALIC, 12), 0x000000);
        }
    }
}
