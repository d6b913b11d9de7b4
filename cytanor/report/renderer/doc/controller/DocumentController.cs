/*
 * Renders a report into a document format by appending draw commands to an ElementList that a
 * visitor also writes into, and by handing finished lists to an IRendererController. The main
 * report builds the session, capabilities, controller and visitor in OnInitialize. Subreport
 * renderers made by CloneRenderer reuse the parent's session, controller, list and capabilities,
 * and get their own visitor chained to the parent's. Each finished page ends with EndPage and is
 * either registered at once or parked in a page store. Field values that can only be evaluated
 * later leave marker commands, and ResolvePendingItems replaces those markers during
 * WriteOutputFile. ListCheckpoint objects mark and trim the list so rendered content can be rolled
 * back.
 */
using System;
using cytanor.graphics.buffered;
using cytanor.report.encode;
using cytanor.report.i18n;

namespace cytanor.report.renderer.doc.controller
{
  /// <summary>
  /// Of the instance fields, only format is not marked NonSerialized; every other instance field is
  /// rebuilt by OnInitialize after deserialization.
  /// </summary>
  [Serializable]
  public class DocumentController : ReportRendererBase, cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder, RotatedTextRenderer.ITextElementSink
  {
    /// <summary>
    /// Supplies the session writer, the controller and visitor factories, and the format name used
    /// in URLs; the recursive constructor copies the parent's instance, so subreports share it.
    /// </summary>
    private readonly DocumentFormat format;
    [NonSerialized]
    private IDocumentSession session;
    [NonSerialized]
    private IRendererCapabilities capabilities;
    [NonSerialized]
    private IRendererController rendererController;
    [NonSerialized]
    private RenderVisitor visitor;
    /// <summary>
    /// Command list currently being filled. SetPrinting swaps in a new list per page,
    /// ResolvePendingItems swaps it temporarily, subreports point at the parent's list, and the
    /// main report sets it to null once WriteOutputFile has registered it.
    /// </summary>
    [NonSerialized]
    private ElementList items;
    /// <summary>
    /// Created lazily by EnsureStoreMap; holds finished page lists under integer keys until
    /// ResolvePendingItems registers them in key order starting at 0.
    /// </summary>
    [NonSerialized]
    private cytanor.cache.StoreMap pageStore;
    /// <summary>
    /// Only the owning main report's counter is incremented (see GetElementValue), so marker ids
    /// stay unique across all subreports.
    /// </summary>
    [NonSerialized]
    private int placeholderCounter;
    /// <summary>
    /// Set by CreateGraphics and consumed, then cleared, by PaintBean.
    /// </summary>
    [NonSerialized]
    private ElementDrawCommand graphicsCommand;
    /// <summary>
    /// Receives a new HashMap each time a main report initializes.
    /// </summary>
    internal static readonly cytanor.thread.SessionLocal sessionMaps;
    [NonSerialized]
    private LayoutMode distribution;
    /// <summary>
    /// Set by BeginSection and cleared by OnSectionStarted and OnSectionClosed, so
    /// visitor.FinishDocument runs at most once per opened section.
    /// </summary>
    [NonSerialized]
    private bool sectionOpen;
    /// <summary>
    /// Cached by BuildBaseUrl; the text "no_base_url" tells MeasureSpacer and RenderSubreport to
    /// emit no link.
    /// </summary>
    [NonSerialized]
    private string baseUrl;
    private static readonly cytanor.config.ConfigValue cellDistributionConfig;
    /// <summary>
    /// Both flags are set, inverted, by SetSuppression. skipDocumentSetup skips setting the output,
    /// user properties, metadata and startDocument.
    /// </summary>
    [NonSerialized]
    private bool skipDocumentSetup;
    /// <summary>
    /// When true, the session is not cleaned in run, no EndDocument is appended, and SaveErrorState
    /// receives false.
    /// </summary>
    [NonSerialized]
    private bool keepOpen;

    /// <summary>
    /// Empty body. Because the class has an explicit static constructor, calling this method makes
    /// that constructor run first.
    /// </summary>
    public static void EnsureLoaded()
    {
    }

    /// <summary>
    /// CTOR, it is the first renderer for the report. This renderer must have the available Ouput
    /// </summary>
    public DocumentController(DocumentFormat format, cytanor.report.formula.FormulaScopes scopes) : base(scopes)
    {
      this.format = format;
    }

    /// <summary>
    /// CTOR, it is the first renderer for the report. This renderer must have the available Ouput
    /// </summary>
    public DocumentController(string str) : this(new DocumentFormat(str), null)
    {
    }

    /// <summary>
    /// Constructor for recursive renderer
    /// </summary>
    private DocumentController(DocumentController parent) : base(parent)
    {
      // The format is read from the parent renderer rather than passed in, so a subreport always
      // writes the same format as its parent.
      this.format = ((DocumentController) GetParentRenderer()).format;
    }

    /// <summary>
    /// Returns true when a store already exists or can be made. Returns false when
    /// ReportOutputCache reports cached type 0; SetPrinting then keeps appending pages to the same
    /// list.
    /// </summary>
    private bool EnsureStoreMap()
    {
      if (this.pageStore != null)
        return true;
      if (cytanor.report.cache.store.ReportOutputCache.GetCachedType() == 0)
        return false;
      this.pageStore = cytanor.report.cache.store.ReportOutputCache.CreateStoreMap(cytanor.cache.CacheStrategy.FrequentlyChanged);
      return true;
    }

    /// <summary>
    /// Drops every command after the last EndPage, or clears the list when there is none. Example:
    /// [A, EndPage, B, C] has its last EndPage at index 1, so index 3 (C) and then index 2 (B) are
    /// removed. Removing from the end keeps the lower indices valid.
    /// </summary>
    private void TrimAfterLastEndPage()
    {
      int lastEndPage = this.items.lastIndexOf(EndPage.instance);
      if (lastEndPage < 0)
        this.items.clear();
      else
      {
        int index = this.items.size() - 1;
        while (index > lastEndPage)
        {
          this.items.remove(index);
          index--;
        }
      }
    }

    /// <summary>
    /// Replaces each pending placeholder's marker with the commands produced by writing it now.
    /// items is swapped for a scratch list that the visitor also targets, so each write fills the
    /// scratch list, which is then spliced in at the marker's index. With a page store, pages are
    /// loaded one by one, only moving forward, and each page is registered once the walk has moved
    /// past it.
    /// </summary>
    private void ResolvePendingItems()
    {
      java.util.ArrayList pending = this.GetPendingItems();
      if (pending == null && this.pageStore == null)
        return;
      this.SetSuppressOutput(true);
      // Computed once and passed to every placeholder's write call.
      int offset = printWidth - printHeight;
      ElementList current = this.items;
      this.items = new ElementList();
      this.visitor.ApplyElements(this.items);
      int page = 0;
      int startIndex = 0;
      ElementList pageItems = null;
      // Without a pending list, the loop is skipped and only the stored pages are flushed below.
      int count = pending != null ? pending.size() : 0;
      try
      {
        for (int n = 0; n < count; n++)
        {
          FormulaEvalException placeholder = (FormulaEvalException) pending.get(n);
          if (placeholder.getElement() == null)
            continue;
          // Walks forward until page passes the placeholder's page, registering the previous page
          // list before loading and removing the next key. Example: with page 0 and getPage() 2,
          // key 0 is loaded (page becomes 1), then key 0 is registered and key 1 is loaded (page
          // becomes 2). A page-2 placeholder is therefore searched in key 1, matching the
          // printWidth - 1 key used by SetPrinting.
          while (this.pageStore != null && placeholder.getPage() > page)
          {
            if (pageItems != null)
              this.rendererController.Register(pageItems);
            java.lang.Integer key = java.lang.Integer.valueOf(page++);
            pageItems = (ElementList)this.pageStore.get(key);
            // Each newly loaded page is searched from its start; within one page the search
            // resumes from the previous hit.
            startIndex = 0;
            this.pageStore.remove(key);
          }
          // Without a page store, pageItems stays null and the marker is searched in the live list
          // saved as current.
          ElementList target = pageItems ?? current;
          int index = target.IndexOfFrom(placeholder.GetMarker(), startIndex);
          if (index < 0)
          {
            // The marker is not in this renderer's pages. A subreport falls back to the parent's
            // stored page GetParentPage() - 1, using the same startIndex; any miss skips the
            // placeholder.
            if (this.IsMainReport())
              continue;
            cytanor.cache.StoreMap parentStore = ((DocumentController) this.GetParentRenderer()).pageStore;
            if (parentStore == null)
              continue;
            target = (ElementList) parentStore.get(java.lang.Integer.valueOf(placeholder.GetParentPage() - 1));
            if (target == null)
              continue;
            index = target.IndexOfFrom(placeholder.GetMarker(), startIndex);
            if (index < 0)
              continue;
          }
          startIndex = index;
          // write lays the element out again, through WriteElement, into the scratch list; those
          // commands replace the single marker at the same index, and the scratch list is emptied
          // for the next placeholder.
          placeholder.write(offset);
          target.remove(index);
          target.addAll(index, this.items);
          this.items.clear();
          // Where clipping is supported, the nearest StartBand at or before the insertion point is
          // reset. The search walks backwards and stops at the first StartBand it finds.
          if (this.capabilities.SupportsClipping())
          {
            while (index >= 0)
            {
              IRenderedPageInfo element = (IRenderedPageInfo) target.get(index--);
              if (element is StartBand)
              {
                ((StartBand) element).reset();
                break;
              }
            }
          }
        }
      }
      catch (Exception ex) when (ex is java.lang.ArrayIndexOutOfBoundsException || ex is IndexOutOfRangeException)
      {
      }
      // An out-of-range index ends placeholder processing early. This loop then registers the page
      // in hand and every page still stored, in increasing key order, until the store is empty and
      // no page remains in hand.
      while (pageItems != null || this.pageStore != null && !this.pageStore.isEmpty())
      {
        if (pageItems != null)
          this.rendererController.Register(pageItems);
        java.lang.Integer key = java.lang.Integer.valueOf(page++);
        pageItems = (ElementList)this.pageStore.get(key);
        this.pageStore.remove(key);
      }
      // Restores the live list and points the visitor back at it before output suppression is
      // lifted.
      this.items = current;
      this.visitor.ApplyElements(this.items);
      this.SetSuppressOutput(false);
    }

    /// <summary>
    /// With no supported paint-type set, a plain BufferedGraphics2D is made; otherwise a
    /// PaintTransformingBufferedGraphics receives that set. Each class's static initializer is run
    /// before construction.
    /// </summary>
    private BufferedGraphics2D CreateBufferedGraphics()
    {
      java.util.Set modifiers = this.capabilities.GetSupportedPaintTypes();
      if (modifiers == null)
      {
        BufferedGraphics2D.EnsureStaticInit();
        return new BufferedGraphics2D(this.capabilities);
      }
      PaintTransformingBufferedGraphics.InitializeClassData();
      return new PaintTransformingBufferedGraphics(this.capabilities, modifiers);
    }

    /// <summary>
    /// Computed once. It yields "no_base_url" when there are no user properties, when cmd is
    /// "export", or when patterns are supported but http_server_port is missing. Otherwise the
    /// prefix is port + application_context (default "") + context (default "/") with patterns, or
    /// "" without. Then "?init=", the format and "&amp;" are added, followed by the relevant
    /// parameters taken from a clone that lacks export_fmt and reorder. The engine's own properties
    /// stay unchanged.
    /// </summary>
    private void BuildBaseUrl()
    {
      if (this.baseUrl != null)
        return;
      java.util.Properties userProperties = this.getEngine().getUserProperties();
      if (userProperties == null)
      {
        this.baseUrl = "no_base_url";
      }
      else
      {
        string property = userProperties.getProperty("http_server_port");
        if (string.Equals("export", userProperties.get("cmd")))
        {
          this.baseUrl = "no_base_url";
        }
        else
        {
          if (this.capabilities.SupportsPatterns())
          {
            if (property == null)
            {
              this.baseUrl = "no_base_url";
              return;
            }
            // Example: port "P" with neither context property set gives "P/" before "?init=" is
            // appended.
            this.baseUrl = property + userProperties.getProperty("application_context", "") + userProperties.getProperty("context", "/");
          }
          else
            this.baseUrl = "";
          java.util.Properties properties = (java.util.Properties) userProperties.clone();
          properties.remove("export_fmt");
          properties.remove("reorder");
          java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
          this.baseUrl = stringBuilder.append(this.baseUrl).append("?init=").append(this.format.getFormat()).append("&").append(ReportKeyFactory.getRelevantParamsNoSort(properties)).toString();
        }
      }
    }

    private int GetBorderedBottom(Element element)
    {
      // Casts the element to BorderProperties; the result is its bottom edge plus the
      // bottom-border allowance.
      return this.ComputeBorderedHeight((BorderProperties) element, element.getY(), element.getHeight());
    }

    /// <summary>
    /// Returns i1 + i2 plus the amount capabilities.MeasureChar gives for the bottom line style and
    /// drop-shadow flag. Example: y 100 and height 200 with an allowance of 15 give 315.
    /// </summary>
    internal virtual int ComputeBorderedHeight(BorderProperties bp, int i1, int i2)
    {
      return i1 + i2 + this.capabilities.MeasureChar(BorderFormulas.GetBottomLineStyle(bp), BorderFormulas.GetDropShadow(bp));
    }

    /// <summary>
    /// b1 and b2 decide whether the top and bottom lines are kept; GetBorderInfo passes true for
    /// both. For a Box, openEdges is 1 for b1 plus 2 for b2, and a drop shadow (1) is recoded when
    /// either edge is off. Example: b1 true and b2 false give openEdges 1 and shadow 5; both false
    /// give openEdges 0 and shadow 6. Other elements get zero corner sizes and openEdges 0.
    /// </summary>
    internal virtual BoxStyle CreateBoxStyle(BorderProperties bp, bool b1, bool b2)
    {
      int top = b1 ? BorderFormulas.GetTopLineStyle(bp) : 0;
      int bottom = b2 ? BorderFormulas.GetBottomLineStyle(bp) : 0;
      int left = BorderFormulas.GetLeftLineStyle(bp);
      int right = BorderFormulas.GetRightLineStyle(bp);
      int lineWidth = BorderFormulas.GetLineWidth(bp);
      int foreColor = BorderFormulas.GetForeColor(bp);
      int backColor = BorderFormulas.GetBackColor(bp);
      int shadow = BorderFormulas.GetDropShadow(bp) ? 1 : 0;
      int cornerWidth;
      int cornerHeight;
      int openEdges;
      if (bp is Box)
      {
        cornerWidth = ((Box) bp).getCornerEllipseWidth();
        cornerHeight = ((Box) bp).getCornerEllipseHeight();
        openEdges = (b1 ? 1 : 0) + (b2 ? 2 : 0);
        if (shadow == 1 && !(b1 && b2))
          shadow = b1 ? 5 : (b2 ? 7 : 6);
      }
      else
        cornerWidth = cornerHeight = openEdges = 0;
      return new BoxStyle(top, left, bottom, right, lineWidth, foreColor, backColor, shadow, cornerWidth, cornerHeight, openEdges);
    }

    /// <summary>
    /// Returns whatever the visitor reports for the element; MeasureText passes a null box.
    /// </summary>
    internal virtual int RenderElement(@base.ElementRenderer renderer, int i, BoxCommand box)
    {
      return this.visitor.ProcessElements(renderer, i, box);
    }

    /// <summary>
    /// The layout is cached on the renderer, so the font is created only on the first call for that
    /// renderer. The element must be an AbstractFontElement, and str is passed on to
    /// capabilities.CreateElement.
    /// </summary>
    internal virtual cytanor.font.layout.FontLayout ResolveFontLayout(@base.ElementRenderer renderer, string str)
    {
      cytanor.font.layout.FontLayout layout = renderer.GetFontLayout();
      if (layout == null)
      {
        AbstractFontElement element = (AbstractFontElement) renderer.GetElement();
        int style = FontFormulas.GetFontStyleFlags(element);
        SessionFontFlyweight font = this.capabilities.CreateElement(FontFormulas.GetFontName(element), style, FontFormulas.GetEffectiveFontSizeTwips(element), str);
        layout = new cytanor.font.layout.FontLayout(font, FontFormulas.GetFontColor(element), style);
        renderer.SetFontLayout(layout);
      }
      return layout;
    }

    internal virtual int RenderFieldElement(@base.FieldFormatter formatter, int i, BoxCommand box)
    {
      return this.visitor.ProcessGroup(formatter, i, box);
    }

    /// <summary>
    /// Draws the picture in vertical slices while the decoder has more to give. Each pass uses
    /// fresh graphics clipped to the element size, offers the width left in the section (section
    /// width - x) and the remaining height i, and emits only non-empty slices at the advancing y.
    /// Example: i = 1000 with 400-high slices runs two passes (i goes to 600, then 200) and stops
    /// because 400 is not below 200. An unfinished decoder stays in the state so the next call
    /// continues it. Returns the new y.
    /// </summary>
    private int DrawDecoderPicture(@base.PictureElementState state, int i, AbstractPictureElement ape, Decoder2 decoder)
    {
      BoxStyle style = this.GetBorderInfo(ape);
      int x = ape.getX();
      int y = ape.getY();
      int width = ape.getWidth();
      int height = ape.getHeight();
      string url = GeneralPropertyFormulas.GetHyperlinkUrl(ape);
      string toolTip = GeneralPropertyFormulas.GetToolTipText(ape);
      int drawnHeight;
      bool finished;
      do
      {
        BufferedGraphics2D graphics = this.CreateBufferedGraphics();
        graphics.setDeviceClip(new java.awt.Rectangle(width, height));
        java.awt.Point size = decoder.draw(graphics, ape, ((Section) ape.getParent()).getWidth() - x, i);
        int drawnWidth = size.x;
        drawnHeight = size.y;
        if (drawnWidth > 0 && drawnHeight > 0)
        {
          graphics.dispose();
          this.visitor.BeginTextBlock(x, y, drawnWidth, drawnHeight, style, graphics, url, toolTip);
        }
        y += drawnHeight;
        i -= drawnHeight;
        finished = decoder.isFinished();
      }
      while (!finished && drawnHeight > 0 && drawnHeight < i);
      ElementUtil.SetInverseFlag(ape, finished);
      if (finished)
      {
        state.SetDecoder(null);
        decoder.reset();
      }
      else
        state.SetDecoder(decoder);
      return y;
    }

    /// <summary>
    /// Crops the image, computes its bounds, then clamps them so x and y are not less than the
    /// element's and width and height are not more than the element's. Returns the element's top
    /// plus the clamped height, plus the border allowance. The decoder is stored in the state only
    /// while drawing.
    /// </summary>
    private int DrawPicture(@base.PictureElementState state, java.awt.Image image, IPictureData decoder, bool fromEncodedData)
    {
      AbstractPictureElement element = (AbstractPictureElement) state.GetElement();
      state.SetDecoder(decoder);
      java.awt.Rectangle bounds = new java.awt.Rectangle(element.getX(), element.getY(), element.getWidth(), element.getHeight());
      java.awt.Image cropped = PictureImageHelper.CropPicture(image, element);
      java.awt.Rectangle imageBounds = PictureImageHelper.CalculateImageBounds(state, cropped, bounds);
      imageBounds.x = Math.Max(imageBounds.x, bounds.x);
      imageBounds.y = Math.Max(imageBounds.y, bounds.y);
      imageBounds.width = Math.Min(imageBounds.width, bounds.width);
      imageBounds.height = Math.Min(imageBounds.height, bounds.height);
      java.awt.Image clipped = this.ClipImage(cropped, bounds, imageBounds);
      BoxStyle style = this.GetBorderInfo(element);
      string url = GeneralPropertyFormulas.GetHyperlinkUrl(element);
      string toolTip = GeneralPropertyFormulas.GetToolTipText(element);
      // A picture is drawn only when clipping left an image and the element is at least 15 in both
      // dimensions. Otherwise only the frame is drawn, and only when neither the back color nor
      // the fore color is -1.
      if (clipped != null && bounds.width >= 15 && bounds.height >= 15)
      {
        // Scaling options 0 and 6, or a picture that can grow, skip the refit. Example: width 3000
        // with a rendering factor of 1 gives 3000 / 1 / 15 = 200.
        bool fitToViewport = element.getScalingOption() != 0 && element.getScalingOption() != 6 && !GeneralPropertyFormulas.CanGrow(element);
        if (fitToViewport)
        {
          int viewWidth = (int) java.lang.Math.round(bounds.width / state.getWidthRenderingFactor() / 15d);
          int viewHeight = (int) java.lang.Math.round(bounds.height / state.getHeightRenderingFactor() / 15d);
          int horAlign = GeneralPropertyFormulas.GetHorizontalAlign(element);
          int verAlign = PictureImageHelper.GetVerticalAlign(element);
          clipped = PictureImageHelper.FitImageToViewport(clipped, viewWidth, viewHeight, horAlign, verAlign);
        }
        // Raw bytes are passed only for a GifJpegDecoder whose image came through cropping,
        // clipping and fitting as the same object and was not built from encoded data, so the
        // bytes still match what is drawn.
        byte[] buffer = decoder is GifJpegDecoder && clipped == image && !fromEncodedData ? decoder.getBuffer() : null;
        string imageKey = PictureImageHelper.GetImageKey(element);
        this.visitor.DrawImageData(clipped, buffer, imageKey, bounds, imageBounds, style, url, toolTip);
      }
      else if (style.getBackColor() != -1 && style.getForeColor() != -1)
      {
        this.visitor.DrawImageData(clipped, null, null, bounds, imageBounds, style, url, toolTip);
      }
      state.SetDecoder(null);
      return this.ComputeBorderedHeight(element, element.getY(), imageBounds.height);
    }

    protected internal override int MeasureText(@base.TextRenderer renderer, int i)
    {
      return this.RenderElement(renderer, i, null);
    }

    /// <summary>
    /// Applies the base subreport offsets, then lets the visitor render the subreport;
    /// SetSubreportOffsets below routes here, and the base call avoids recursion.
    /// </summary>
    protected internal virtual void FinishSubreport(DocumentController renderer, Subreport s)
    {
      base.SetSubreportOffsets(renderer, s);
      this.visitor.RenderSubreport(s);
    }

    private string ToStringOrNull(object obj)
    {
      return obj != null ? obj.ToString() : null;
    }

    protected internal override bool AllowsPageBreak()
    {
      // When this is false, CreateGraphics returns null and PaintBean does nothing.
      return this.capabilities.SupportsMetadata();
    }

    protected internal override int GetColumnIndex()
    {
      return base.GetColumnIndex();
    }

    internal virtual BoxStyle GetBorderInfo(BorderProperties bp)
    {
      return this.CreateBoxStyle(bp, true, true);
    }

    /// <summary>
    /// Appends a command with -1 coordinates that holds the graphics, and remembers it so PaintBean
    /// can place it with the bean's size.
    /// </summary>
    protected internal override java.awt.Graphics2D CreateGraphics()
    {
      if (!this.AllowsPageBreak())
        return null;
      BufferedGraphics2D graphics = this.CreateBufferedGraphics();
      this.graphicsCommand = new ElementDrawCommand(-1, -1, -1, -1, null, graphics, null, null);
      this.items.add(this.graphicsCommand);
      return graphics;
    }

    protected internal override ReportRendererBase CloneRenderer()
    {
      // The new renderer gets its session, list and capabilities from this one in OnInitialize.
      return new DocumentController(this);
    }

    public virtual DocumentFormat GetSource()
    {
      return this.format;
    }

    public override void run()
    {
      base.run();
      // Only the main report cleans the shared session, and only when SetSuppression did not ask
      // to keep it open.
      if (this.IsMainReport() && this.session != null && !this.keepOpen)
        this.session.clean();
    }

    protected internal override void OnInitialize()
    {
      // Main report: creates the session state, a fresh command list and a new per-session map.
      // Subreport: shares the parent's state and builds a visitor chained to the parent's visitor.
      if (this.IsMainReport())
      {
        this.session = this.format.GetWriter();
        if (!this.skipDocumentSetup)
        {
          this.session.setOutput(this.GetDocumentOutput());
          this.session.setUserProperties(this.getEngine().getUserProperties());
        }
        this.capabilities = this.session.getCapabilities();
        this.rendererController = this.format.CreateController(this.session);
        this.visitor = this.format.CreateVisitor(this, this.session, null);
        sessionMaps.set(new java.util.HashMap());
        this.items = new ElementList();
        this.visitor.ApplyElements(this.items);
        java.util.Properties userProperties = this.getEngine().getUserProperties();
        if (userProperties != null)
        {
          try
          {
            // A celldistribution value that LayoutMode cannot parse is ignored, and the configured
            // default is used instead.
            string cellDistribution = userProperties.getProperty("celldistribution");
            if (cellDistribution != null)
              this.distribution = LayoutMode.valueOf(cellDistribution);
          }
          catch (Exception)
          {
          }
        }
        if (this.distribution == null)
          this.distribution = (LayoutMode) cellDistributionConfig.get();
      }
      else
      {
        DocumentController parent = (DocumentController) this.GetParentRenderer();
        this.session = parent.session;
        this.rendererController = parent.rendererController;
        this.items = parent.items;
        this.distribution = parent.distribution;
        this.capabilities = parent.capabilities;
        this.visitor = this.format.CreateVisitor(this, this.session, parent.visitor);
        this.visitor.ApplyElements(this.items);
      }
      // Kinds missing from SectionTypeMap map to 0 and match no case. Case 3 clears group
      // indentation, case 4 applies a text grid to the sections, and case 5 enables printing and
      // removes interactive-sorting elements.
      switch (SectionTypeMap.Ordinals[this.capabilities.GetElementKind().ordinal()])
      {
        case 1:
          break;
        case 2:
          LayoutAdjuster.SnapAllSections(this);
          break;
        case 3:
          Group[] groups = this.GetGroups();
          if (groups != null)
          {
            for (int n = 0; n < groups.Length; n++)
              groups[n].setIndentation(0);
          }
          break;
        case 4:
          cytanor.report.renderer.txt.TxtGridLayout.InitializeStatics();
          cytanor.report.renderer.txt.TxtGridLayout gridLayout = new cytanor.report.renderer.txt.TxtGridLayout(this.session);
          gridLayout.ApplyGridLayout(this.GetSections());
          break;
        case 5:
          this.getReportProperties().setPrintingEnabled(true);
          java.util.Iterator sections = this.GetSections().iterator();
          while (sections.hasNext())
          {
            Section section = (Section) sections.next();
            // Iterates backwards so that removing an element does not shift the indices still to
            // be visited.
            for (int n = section.getReportElementsCount() - 1; n >= 0; n--)
            {
              Element element = section.getReportElement(n);
              if (element.getType() == Element.INTERACTIVE_SORTING)
                section.remove(element);
            }
          }
          break;
      }
    }

    protected internal override void CreateElementWriter()
    {
      // Column widths are computed only for kind 3 and only by the main report, using the
      // distribution chosen in OnInitialize.
      if (SectionTypeMap.Ordinals[this.capabilities.GetElementKind().ordinal()] == 3 && this.IsMainReport())
      {
        cytanor.report.renderer.doc.layout.report.DocumentLayout layout = new cytanor.report.renderer.doc.layout.report.DocumentLayout(this.distribution);
        this.session.setColumnWidths(layout.BuildLayout(this));
      }
      if (this.IsMainReport())
      {
        if (!this.skipDocumentSetup)
          this.session.setMetaData(new DocumentInfo(this, this.format.getFormat()));
        ReportProperties properties = this.getReportProperties();
        // The page layout is always set for the main report, even when document setup is skipped;
        // orientation is passed as true when getPaperOrient returns 2.
        this.session.setPageLayout(properties.getPaperWidth(), properties.getPaperHeight(), properties.getPaperOrient() == 2, properties.getMarginTop(), properties.getMarginLeft(), properties.getMarginBottom(), properties.getMarginRight());
        if (!this.skipDocumentSetup)
          this.session.startDocument();
      }
    }

    protected internal override bool IsContinuousMode()
    {
      return this.capabilities.SupportsTransparency();
    }

    /// <summary>
    /// The main report marks a new page. A subreport re-reads the parent's list because SetPrinting
    /// may have swapped it, which would otherwise leave the subreport writing into an old list.
    /// </summary>
    protected internal override void OnPageCompleted()
    {
      if (this.IsMainReport())
      {
        this.items.add(StartPageOperation.Instance);
      }
      else
      {
        this.items = ((DocumentController) this.GetParentRenderer()).items;
        this.visitor.ApplyElements(this.items);
      }
    }

    /// <summary>
    /// The skip argument is not read. The main report closes the page with EndPage, then registers
    /// the list at once when unpaged or stores it under printWidth - 1 when paged. If no store can
    /// be made, it returns early and keeps the same list, so later pages accumulate in it. A
    /// subreport instead adds an empty page at its current column.
    /// </summary>
    protected internal override void SetPrinting(bool skip)
    {
      this.visitor.BeginDocument();
      if (this.IsMainReport())
      {
        this.items.add(EndPage.instance);
        if (!this.IsPaged())
          this.rendererController.Register(this.items);
        else if (this.EnsureStoreMap())
          this.pageStore.put(java.lang.Integer.valueOf(printWidth - 1), this.items);
        else
          return;
        this.items = new ElementList();
        this.visitor.ApplyElements(this.items);
      }
      else
        this.AddPage(ReportRendererBase.EmptyBuffer, this.GetColumnIndex());
    }

    protected internal override void SaveErrorState(bool skip)
    {
      // The argument is replaced: the base receives true unless keepOpen is set.
      base.SaveErrorState(!this.keepOpen);
    }

    protected internal override void WriteOutputFile()
    {
      // A null list means the main report has already written its output, so a second call does
      // nothing.
      if (this.items == null)
        return;
      if (this.IsMainReport())
      {
        // Trailing commands after the last EndPage are dropped before the end marker is added and
        // placeholders are resolved. The finally block clears the list and visitor even if
        // Register throws.
        this.TrimAfterLastEndPage();
        if (!this.keepOpen)
          this.items.add(EndDocument.Instance);
        this.ResolvePendingItems();
        try
        {
          this.rendererController.Register(this.items);
        }
        finally
        {
          this.items = null;
          this.visitor = null;
        }
      }
      else
        this.ResolvePendingItems();
    }

    /// <summary>
    /// Defers the value: inserts a marker with a new id, links it to the task, and returns null.
    /// ResolvePendingItems later finds the marker and replaces it with the element rendered by the
    /// task.
    /// </summary>
    protected internal override object GetElementValue(Element element, FormulaEvalException task)
    {
      DocumentController owner = this.IsMainReport() ? this : (DocumentController) this.GetParentRenderer();
      int id = owner.placeholderCounter++;
      ElementKindValue value = new ElementKindValue(id);
      this.items.add(value);
      task.SetMarker(value);
      return null;
    }

    protected internal override @base.LineRenderState CreatePageStyle()
    {
      return new ListCheckpoint();
    }

    protected internal override bool CanRestore()
    {
      return true;
    }

    /// <summary>
    /// Cuts the list back with the checkpoint filled by ApplyRenderState's Mark, so commands added
    /// since then are dropped, and passes the checkpoint to the visitor.
    /// </summary>
    protected internal override void ApplyGroupState(@base.LineRenderState state)
    {
      ListCheckpoint checkpoint = (ListCheckpoint) state;
      checkpoint.TrimToMark(this.items);
      this.visitor.ApplyCommand(checkpoint);
    }

    protected internal override void ApplyRenderState(@base.LineRenderState state)
    {
      // Records the current list state in the checkpoint that a later ApplyGroupState uses.
      ListCheckpoint checkpoint = (ListCheckpoint) state;
      checkpoint.Mark(this.items);
      this.visitor.RevertCommand(checkpoint);
    }

    protected internal override void OnSectionClosed(@base.SectionRenderer sectionRenderer, bool flag, cytanor.report.GroupNode2 ab)
    {
      base.OnSectionClosed(sectionRenderer, flag, ab);
      // Returns early when no section is open, so FinishDocument is not run twice for one section.
      if (!this.sectionOpen)
        return;
      this.visitor.FinishDocument();
      this.sectionOpen = false;
      if (ab == null)
        return;
      // Walks NamedInstanceCommands from the end, removing those whose instance is at or above
      // ab's offset, and stops at the first one at or below it. Example: with offset 5 and
      // instances [3, 5, 7], 7 is removed, then 5 is removed and the walk stops, leaving 3.
      int index = this.items.LastIndexOfClass(ikvm.@internal.ClassLiteral<NamedInstanceCommand>.Value);
      while (index >= 0)
      {
        NamedInstanceCommand command = (NamedInstanceCommand) this.items.get(index);
        if (command.GetInstance() >= ab.GetOffset())
          this.items.remove(index);
        if (command.GetInstance() <= ab.GetOffset())
          break;
        index = this.items.IndexOfClassBefore(ikvm.@internal.ClassLiteral<NamedInstanceCommand>.Value, index);
      }
    }

    protected internal override void OnSectionStarted(Section section)
    {
      base.OnSectionStarted(section);
      // A new section starts closed; only BeginSection opens it.
      this.sectionOpen = false;
    }

    protected internal override void RenderSection(@base.SectionRenderer sectionRenderer)
    {
      this.visitor.BeginSection();
      base.RenderSection(sectionRenderer);
    }

    protected internal override void BeginSection(@base.SectionRenderer sectionRenderer, int i)
    {
      base.BeginSection(sectionRenderer, i);
      // sectionOpen is set only after the visitor has visited the node, which arms FinishDocument
      // in OnSectionClosed.
      this.visitor.VisitNode(sectionRenderer, i);
      this.sectionOpen = true;
    }

    protected internal override void ArrangeSection(@base.SectionRenderer sectionRenderer, int i1, int i2)
    {
      this.visitor.VisitNodeRange(sectionRenderer, i1, i2);
    }

    protected internal override void OnLayoutMetricsChanged(int i1, int i2, int i3)
    {
      this.visitor.MoveTo(i1, i2, i3);
    }

    protected internal override void OnPageStarted()
    {
      this.visitor.Reset();
    }

    protected internal override void FinishSection(@base.SectionRenderer sectionRenderer, int i)
    {
      this.visitor.SkipNode(sectionRenderer, i);
    }

    protected internal override void ArrangeLayout(cytanor.report.layout.LayoutElement element, int i1, int i2, int i3)
    {
      this.visitor.DrawLayoutElement(element, i1, i2, i3);
    }

    /// <summary>
    /// Public sink for positioned text runs; it appends directly to the list rather than going
    /// through the visitor.
    /// </summary>
    public virtual void DrawElement(cytanor.report.layout.TextRun run, int i1, int i2, int i3)
    {
      this.items.add(new PositionedLayoutCommand(run, i1, i2, i3));
    }

    protected internal override void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b)
    {
      this.visitor.DrawLineElement(i1, i2, i3, i4, ale, b);
    }

    protected internal override void PaintLineElement(@base.LineElementState grAdapter, int i1, int i2, int i3, int i4, AbstractLineElement ale)
    {
      this.visitor.DrawLineState(grAdapter, i1, i2, i3, i4, ale);
    }

    /// <summary>
    /// Renders the chart into buffered graphics. If that fails for any reason, the error message is
    /// recorded and the chart is drawn again into an ARGB bitmap of width/15 by height/15, which is
    /// placed as an image. A ReportException during that second attempt is only printed. Either
    /// way, the result is the bordered bottom.
    /// </summary>
    protected internal override int MeasureChart(Chart2 c)
    {
      BoxStyle style = this.GetBorderInfo(c);
      string url = GeneralPropertyFormulas.GetHyperlinkUrl(c);
      string toolTip = GeneralPropertyFormulas.GetToolTipText(c);
      try
      {
        BufferedGraphics2D.EnsureStaticInit();
        BufferedGraphics2D bufferedGraphics2D = new BufferedGraphics2D(this.capabilities);
        ReportRuntimeSupport.RenderChart(c, bufferedGraphics2D);
        this.visitor.BeginTextBlock(c.getX(), c.getY(), c.getWidth(), c.getHeight(), style, bufferedGraphics2D, url, toolTip);
      }
      catch (Exception ex)
      {
        this.getEngine().setErrorMsg(ex.Message);
        BaseUtils.printStackTrace(ex);
        try
        {
          java.awt.image.BufferedImage bufferedImage = new java.awt.image.BufferedImage(c.getWidth() / 15, c.getHeight() / 15, java.awt.image.BufferedImage.TYPE_INT_ARGB);
          java.awt.Graphics2D graphics = bufferedImage.createGraphics();
          ReportRuntimeSupport.RenderChart(c, graphics);
          graphics.dispose();
          java.awt.Rectangle rectangle = new java.awt.Rectangle(c.getX(), c.getY(), c.getWidth(), c.getHeight());
          this.visitor.DrawImageData(bufferedImage, null, null, rectangle, rectangle, style, url, toolTip);
        }
        catch (ReportException ex2)
        {
          BaseUtils.printStackTrace(ex2);
        }
      }
      return this.GetBorderedBottom(c);
    }

    /// <summary>
    /// EndSection before and BeginRow after bracket the crosstab output. This renderer is passed
    /// both as the layout builder and as the text sink, and CrossTabHost supplies the metrics.
    /// </summary>
    protected internal override int ComputeHeight(@base.CrossTabRenderer renderer, int i)
    {
      if (this.IsMainReport())
      {
        int backColor = ((CrossTab) renderer.GetElement()).getBackColor();
        if (backColor != -1)
          this.visitor.ReportProgress(backColor);
      }
      this.visitor.EndSection();
      // Where transparency is supported, wrapping is enabled on the crosstab's options before it
      // is rendered.
      if (this.capabilities.SupportsTransparency())
        ((CrossTab) renderer.GetElement()).getOptions().setWrapEnabled(true);
      int num = new cytanor.report.renderer.crosstab.CrossTabRenderer().RenderCrossTab(renderer, i, this, this, new CrossTabHost(this));
      this.visitor.BeginRow();
      return num;
    }

    /// <summary>
    /// Creates a CrossTabLayout
    /// </summary>
    public virtual cytanor.report.renderer.crosstab.CrossTabTableBuilder CreateLayout(CrossTab ct, cytanor.report.renderer.crosstab.CrossTabLayout2 layout, cytanor.report.renderer.crosstab.ICrossTabMetrics metrics)
    {
      // A cell-based renderer is used when the controller supports ITableRenderer; otherwise the
      // grid renderer is used.
      if (this.rendererController.Supports(ikvm.@internal.ClassLiteral<ITableRenderer>.Value))
        return new cytanor.report.renderer.crosstab.CrossTabCellRenderer(ct, layout, new ElementRenderer(this, metrics));
      return new cytanor.report.renderer.crosstab.CrossTabGridRenderer(ct, layout, new CrossTabGridRenderer(this));
    }

    /// <summary>
    /// Returns 0 when shapes are unsupported or no certificate factory is available. Otherwise it
    /// emits a SignatureCommand, the scaled text blocks and an EndOfPage, and returns the form's
    /// bottom edge.
    /// </summary>
    protected internal override int MeasureBlock(@base.ElementRenderer b)
    {
      if (!this.capabilities.SupportsShapes())
        return 0;
      SignatureForm form = (SignatureForm) b.GetElement();
      BoxStyle style = this.GetBorderInfo(form);
      cytanor.report.certificate.CertificateInfoFactory certificateFactory = RenderDataCache.getCertificateFactory();
      if (certificateFactory == null)
      {
        BaseUtils.error("There is no certificate in configuration or the configured certificate is invalid.");
        return 0;
      }
      this.items.add(new SignatureCommand(form.getX(), form.getY(), form.getWidth(), form.getHeight(), style, certificateFactory.getCertificateInfo(this.getEngine())));
      java.util.List blocks = SignatureBuilder.BuildSignatureBlocks(form, this);
      java.util.Iterator iterator = blocks.iterator();
      while (iterator.hasNext())
      {
        @base.TextRenderer current = (@base.TextRenderer) iterator.next();
        Element element = current.GetElement();
        SignatureBuilder.ScaleTextFonts(element, this);
        this.visitor.ProcessElements(current, element.getHeight(), null);
      }
      this.items.add(EndOfPage.Instance);
      return form.getY() + form.getHeight();
    }

    /// <summary>
    /// Returns 0 without alpha support. The evaluated item labels are normalized to a string array:
    /// null or a string array is used as is, another array is converted element by element keeping
    /// nulls, and a single value becomes a one-element array.
    /// </summary>
    protected internal override int GetContentHeight(@base.ElementRenderer b)
    {
      if (!this.capabilities.SupportsAlpha())
        return 0;
      FormFieldElement field = (FormFieldElement) b.GetElement();
      BoxStyle style = this.GetBorderInfo(field);
      java.util.List itemLabels = field.getItemLabels();
      string[] labels = itemLabels != null ? (string[]) itemLabels.toArray(new string[itemLabels.size()]) : null;
      object obj = FormulaEvaluator.EvaluateObject(field.getItemLabelsFormula(), labels, null);
      string[] strArray;
      if (obj == null || obj is string[])
      {
        strArray = (string[]) obj;
      }
      else if (obj.GetType().IsArray)
      {
        object[] objArray = (object[]) obj;
        int length = objArray.Length;
        strArray = new string[length];
        for (int index = 0; index < length; ++index)
          strArray[index] = this.ToStringOrNull(objArray[index]);
      }
      else
        strArray = new string[1] { this.ToStringOrNull(obj) };
      bool canGrow = GeneralPropertyFormulas.CanGrow(field);
      int height = field.getHeight();
      int formFieldType = field.getFormFieldType();
      cytanor.font.layout.FontLayout font = this.ResolveFontLayout(b, "");
      // Only a form field that can grow takes its height from MeasureTextWidth; otherwise the
      // designed height is kept.
      if (canGrow)
        height = this.capabilities.MeasureTextWidth(height, formFieldType, strArray, font);
      this.items.add(new cytanor.report.renderer.doc.controller.DrawText(field.getX(), field.getY(), field.getWidth(), height, style, formFieldType, strArray, font, field.getName()));
      return field.getY() + height;
    }

    /// <summary>
    /// Emits a sort link made of the base URL, "&amp;reorder=" and the renderer's sort key. With no
    /// base URL, nothing is added and 0 is returned.
    /// </summary>
    protected internal override int MeasureSpacer(@base.InteractiveSortRenderer renderer)
    {
      this.BuildBaseUrl();
      if (this.baseUrl.Equals("no_base_url"))
        return 0;
      string str = new java.lang.StringBuilder().append(this.baseUrl).append("&reorder=").append(renderer.BuildSortKey(this)).toString();
      InteractiveSorting interactiveSorting = (InteractiveSorting) renderer.GetElement();
      BoxStyle style = this.GetBorderInfo(interactiveSorting);
      string toolTip = GeneralPropertyFormulas.GetToolTipText(interactiveSorting);
      LinkCommand link = new LinkCommand(interactiveSorting.getX(), interactiveSorting.getY(), interactiveSorting.getWidth(), interactiveSorting.getHeight(), style, str, toolTip, renderer.IsAscending(), renderer.IsReversed());
      this.items.add(link);
      return interactiveSorting.getY() + interactiveSorting.getHeight();
    }

    protected internal override int MeasureFieldElement(@base.FieldFormatter b, int i)
    {
      return this.RenderFieldElement(b, i, null);
    }

    /// <summary>A pending field element (FormulaEvalException.write), laid out again now that its value is known.</summary>
    protected internal override void WriteElement(int x, int y, int width, int height, Element e, cytanor.shared.utils.MemoryStream ms)
    {
      this.MeasureFieldElement((@base.FieldFormatter) ElementRenderer.getElementState(e), height);
    }

    /// <summary>
    /// Despite the name, emits a hyperlink: s1 is normalized as a URL and s2 is passed alongside
    /// it.
    /// </summary>
    public override void DrawText(int i1, int i2, int i3, int i4, string s1, string s2)
    {
      this.visitor.DrawLink(i1, i2, i3, i4, GeneralPropertyFormulas.NormalizeUrl(s1), s2);
    }

    protected internal override void DrawLine(int i1, int i2, int i3, int i4, Line l, bool b)
    {
      this.visitor.DrawLineElement(i1, i2, i3, i4, l, b);
    }

    protected internal override int ArrangeContent(@base.PictureElementState b, int i)
    {
      AbstractPictureElement element = (AbstractPictureElement) b.GetElement();
      IPictureData decoder = b.GetDecoder();
      // Without a decoder in the state, one is built from the field value; a ReportException while
      // reading it leaves the value null. Returns 0 when no decoder results.
      if (decoder == null)
      {
        object value = null;
        try
        {
          value = this.GetDataSource().GetFieldValue(false, element.getField());
        }
        catch (ReportException)
        {
        }
        decoder = DecoderFactory.getDecoder(value);
        if (decoder == null)
          return 0;
      }
      if (decoder is Decoder2)
        return this.DrawDecoderPicture(b, i, element, (Decoder2) decoder);
      // A null image is replaced by an error image with a localized message, so the element still
      // occupies its area.
      java.awt.Image image = decoder.getImage(element.getWidth() / 15, element.getHeight() / 15);
      if (image == null)
      {
        string msg = Msg.getMsg(ReportErrorCode.fen.name(), new object[0]);
        image = DecoderFactory.getErrorImage(msg, element.getWidth() / 15, element.getHeight() / 15);
        if (BaseUtils.isDebug())
          BaseUtils.debug(msg);
      }
      return this.DrawPicture(b, image, decoder, false);
    }

    /// <summary>
    /// Unlike ArrangeContent, a missing decoder never returns 0: it falls back to an ErrDecoder.
    /// The state's encoded-data flag decides whether raw bytes may be passed to DrawPicture.
    /// </summary>
    protected internal override int MeasureElement(@base.PictureElementState b, int i)
    {
      AbstractPictureElement element = (AbstractPictureElement) b.GetElement();
      IPictureData decoder = b.GetDecoder();
      if (decoder == null)
        decoder = b.ResolveDecoder();
      if (decoder == null)
      {
        if (BaseUtils.isWarning())
          BaseUtils.warning(new java.lang.StringBuilder().append("Could not create decoder for picture ").append(b.GetElement()).toString());
        decoder = new ErrDecoder(null, 0, 0, ReportErrorCode.fkf);
      }
      if (decoder is Decoder2)
        return this.DrawDecoderPicture(b, i, element, (Decoder2) decoder);
      int width = element.getWidth();
      int height = element.getHeight();
      java.awt.Image image = PictureImageHelper.GetDecodedImage(decoder, width, height);
      return this.DrawPicture(b, image, decoder, b.HasEncodedData());
    }

    public override java.awt.Graphics2D GetGraphics(Element element, int i)
    {
      return this.CreateGraphics();
    }

    protected internal override void RenderSubreport(ReportRendererBase renderer, Subreport s, int i, bool b, byte[] cache)
    {
      // An on-demand subreport renders as a text link instead of its content. With no base URL, it
      // gets no link and a localized tooltip. Otherwise the URL gets "&subreport_ondemand=" and,
      // when the evaluated tab label is non-empty, "&tabname=". Example: a label "Sales" adds
      // "&tabname=Sales".
      if (s.isOnDemand())
      {
        Text textElement = this.CreateSubreportText(s);
        this.BuildBaseUrl();
        if (this.baseUrl.Equals("no_base_url"))
        {
          textElement.setHyperlinkUrl(null);
          textElement.setToolTipsText(Msg.getMsg("NoSubReportLink", new object[0]));
        }
        else
        {
          string str;
          if (s.getOnDemandTabLabel() != null)
          {
            FormulaField onDemandTabLabel = s.getOnDemandTabLabel();
            string s1 = FormulaEvaluator.EvaluateString(onDemandTabLabel, null, null);
            str = s1 == null || s1.Length == 0 ? "" : "&tabname=" + s1;
          }
          else
            str = "";
          textElement.setHyperlinkUrl(new java.lang.StringBuilder().append(this.baseUrl).append("&subreport_ondemand=").append(s.getHyperlinkUrl()).append(str).toString());
          textElement.setToolTipsText(GeneralPropertyFormulas.GetToolTipText(s));
        }
        this.MeasureText(new @base.TextRenderer(null, textElement), s.getHeight());
      }
      else
        this.visitor.SetPageNumber(i);
    }

    protected internal override void OnSubreportRendered(ReportRendererBase renderer, Subreport s)
    {
      this.visitor.FlushRow();
    }

    protected internal override void PaintBean(JavaBean jb)
    {
      if (!this.AllowsPageBreak())
        return;
      base.PaintBean(jb);
      // Uses the command from the most recent CreateGraphics, then clears it.
      this.visitor.DrawElement(this.graphicsCommand, jb, jb.getHeight());
      this.graphicsCommand = null;
    }

    protected internal override bool CanMergeRows()
    {
      // Rows may merge only while the controller reports no pending changes.
      return !this.rendererController.HasPendingChanges();
    }

    public override bool IsDetailSuppressed()
    {
      return this.capabilities.SupportsGradients();
    }

    protected internal override void OnBeginRender(cytanor.report.GroupNode2 node)
    {
      // These markers are what OnSectionClosed prunes by offset.
      this.items.add(new NamedInstanceCommand(node));
    }

    /// <summary>
    /// Inserts the spacer before a trailing EndPage so the page still ends with EndPage. Example:
    /// [A, EndPage] becomes [A, SpacerBand, EndPage], while [A] becomes [A, SpacerBand].
    /// </summary>
    protected internal override void OnPagePrepared()
    {
      int index = this.items.size();
      if (index > 0 && this.items.get(index - 1) == EndPage.instance)
        index--;
      this.items.add(index, SpacerBand.Instance);
    }

    public virtual LayoutMode GetDistribution()
    {
      return this.distribution;
    }

    internal virtual void AddCommand(IRenderedPageInfo g)
    {
      this.items.add(g);
    }

    /// <summary>
    /// WriteState and RenderToStream are complementary: exactly one of them forwards to
    /// base.RenderToStream, depending on SupportsImages.
    /// </summary>
    protected internal override void WriteState(cytanor.shared.utils.MemoryStream ms)
    {
      if (!this.capabilities.SupportsImages())
        return;
      base.RenderToStream(ms);
    }

    protected internal override void RenderToStream(cytanor.shared.utils.MemoryStream ms)
    {
      if (this.capabilities.SupportsImages())
        return;
      base.RenderToStream(ms);
    }

    public override cytanor.font.layout.FontMetrics CreateLayout(string fontName, int fontSize, int fontStyle, string s4)
    {
      return this.capabilities.CreateElement(fontName, fontSize, fontStyle, s4);
    }

    public override bool CanStretch()
    {
      return this.capabilities.SupportsUnicode();
    }

    internal virtual IRendererCapabilities getCapabilities()
    {
      return this.capabilities;
    }

    protected internal override void PaintRange(int x, int y, bool b)
    {
      base.PaintRange(x, y, b);
      // An end-of-row command is added only for controllers that support IDocumentPageRenderer.
      if (!this.rendererController.Supports(ikvm.@internal.ClassLiteral<IDocumentPageRenderer>.Value))
        return;
      this.items.add(new EndRowCommand());
    }

    protected internal override int GetRowIndex()
    {
      return base.GetRowIndex();
    }

    protected internal override void SetColumnIndex(int i)
    {
      base.SetColumnIndex(i);
    }

    protected internal override cytanor.report.ElementCollection GetLayout()
    {
      return base.GetLayout();
    }

    protected internal virtual void DrawLineElementDefault(@base.LineElementState grAdapter, int x, int y, int width, int height, AbstractLineElement ale)
    {
      base.PaintLineElement(grAdapter, x, y, width, height, ale);
    }

    /// <summary>
    /// flag false sets skipDocumentSetup, and flag2 false sets keepOpen.
    /// </summary>
    public virtual void SetSuppression(bool flag, bool flag2)
    {
      this.skipDocumentSetup = !flag;
      this.keepOpen = !flag2;
    }

    protected internal override void SetSubreportOffsets(ReportRendererBase renderer, Subreport s)
    {
      this.FinishSubreport((DocumentController) renderer, s);
    }

    static DocumentController()
    {
      // Forces the base class's static initialization before this class's statics are created.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ReportRendererBase).TypeHandle);
      sessionMaps = new cytanor.thread.SessionLocal();
      cellDistributionConfig = new CellDistributionConfig(cytanor.config.ConfigKey.XLS_CELLDISTRIBUTION);
    }

    protected DocumentController(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }

    /// <summary>
    /// Maps each ElementKind ordinal to the case number used in OnInitialize and
    /// CreateElementWriter. A kind absent from the enum raises NoSuchFieldError, which is swallowed
    /// so that its entry stays 0.
    /// </summary>
    internal class SectionTypeMap : java.lang.Object
    {
      internal static int[] Ordinals;

      static SectionTypeMap()
      {
        Ordinals = new int[IRendererCapabilities.ElementKind.values().Length];
        try
        {
          Ordinals[IRendererCapabilities.ElementKind.None2.ordinal()] = 1;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          Ordinals[IRendererCapabilities.ElementKind.Pixel2.ordinal()] = 2;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          Ordinals[IRendererCapabilities.ElementKind.ResetGroupIndentation2.ordinal()] = 3;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          Ordinals[IRendererCapabilities.ElementKind.Text2.ordinal()] = 4;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
        try
        {
          Ordinals[IRendererCapabilities.ElementKind.Image2.ordinal()] = 5;
        }
        catch (java.lang.NoSuchFieldError)
        {
        }
      }
    }

    internal sealed class CellDistributionConfig : cytanor.config.ConfigValue
    {
      internal CellDistributionConfig(cytanor.config.ConfigKey ck) : base(ck)
      {
      }

      /// <summary>
      /// An unparsable value is logged, and the default of the XLS_CELLDISTRIBUTION key is parsed
      /// instead.
      /// </summary>
      protected internal LayoutMode ParseDistribution(string value)
      {
        try
        {
          return LayoutMode.valueOf(value);
        }
        catch (Exception ex)
        {
          BaseUtils.error(ex);
          return LayoutMode.valueOf(cytanor.config.ConfigKey.XLS_CELLDISTRIBUTION.getDefault());
        }
      }

      protected internal override object convert(string str)
      {
        return this.ParseDistribution(str);
      }
    }

    /// <summary>
    /// Adapts the host's capabilities and controller to the metrics interface that the crosstab
    /// renderer queries.
    /// </summary>
    internal class CrossTabHost : java.lang.Object, cytanor.report.renderer.crosstab.ICrossTabMetrics
    {
      internal readonly DocumentController host;

      internal CrossTabHost(DocumentController bn2)
      {
        this.host = bn2;
      }

      public virtual bool HasRowTotals()
      {
        return this.host.capabilities.IsRotationSupported();
      }

      public virtual bool HasColumnTotals()
      {
        return this.host.rendererController.Supports(ikvm.@internal.ClassLiteral<ITableRenderer>.Value);
      }

      public virtual int ComputeSpan(int a0, bool b1)
      {
        return this.host.capabilities.MeasureChar(a0, b1);
      }
    }
  }
}
