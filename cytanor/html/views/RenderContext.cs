/*
 * Holds the per-render state that views share while laying out and painting an HTML document: the
 * font render context and its anti-aliasing hint, fonts built from resolved CSS, the selection and
 * locale of an attached editor pane, layout options read from document properties, and bidi and
 * relative-height tracking. It also counts images still loading. notifyImageLoad raises a
 * per-image counter and notifyImageLoadDone lowers it, while checkImageLoading, for print media,
 * waits on this object's monitor until the count reaches zero or a Timeout thread wakes it. A
 * static initializer builds a TLS socket factory that setSSLSocketFactory applies to HTTPS
 * connections.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.net;
using java.awt;
using java.awt.font;
using java.util;
using java.util.concurrent;
using java.util.concurrent.atomic;
using javax.swing;
using javax.swing.text;
using javax.swing.border;
using javax.net.ssl;
using java.security;
using cytanor.html.css;
using cytanor.html.finder;
using cytanor.html.image;
using cytanor.html.parser.converter;
using cytanor.html.utils;
using Border = javax.swing.border.Border;

namespace cytanor.html.views
{
    public class RenderContext : Object
    {
        /// <summary>
        /// Initial value of deviceType; checkImageLoading treats it, and any type other than 0 or
        /// 1, as "use the document's media property".
        /// </summary>
        public const int DEVICE_TYPE_UNDEFINED = -1;
        /// <summary>
        /// Values for bidiMode, reported through notifiyBidi; BIDI_MIXED is stored when two
        /// different directions are reported without overwrite.
        /// </summary>
        public const int BIDI_LTR = 0;
        public const int BIDI_RTL = 1;
        public const int BIDI_MIXED = 2;
        /// <summary>
        /// Values for breakMode; getPropertiesFromDocument maps the document's break-mode property
        /// onto them, keeping overflow otherwise.
        /// </summary>
        public const int BREAK_MODE_OVERFLOW = 0;
        public const int BREAK_MODE_WORDBREAK = 1;
        public const int BREAK_MODE_WORDBREAKINLINE = 2;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Document document;
        /// <summary>
        /// Set true once media is print; only the constructor sets it false.
        /// </summary>
        private bool blockOnImageLoad;
        private cytanor.html.views.form.FormRegistry formReg;
        /// <summary>
        /// Cached copies taken in setTextContainer, not tracked live; they change only when
        /// setTextContainer is called again.
        /// </summary>
        private int selectionStart;
        private int selectionEnd;
        private JEditorPane textContainer;
        /// <summary>
        /// Current text anti-aliasing hint; setTextContainer treats VALUE_TEXT_ANTIALIAS_OFF as an
        /// explicit opt-out and leaves it alone.
        /// </summary>
        private object renderHint;
        private FontRenderContext frc;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SolrivikHtmlFontFactory fontFactory;
        /// <summary>
        /// True when the font factory needs text to choose a font, so each fragment of a split view
        /// may need its own font.
        /// </summary>
        private bool requiresFontRefreshOnSplit = false;
        private SolrivikHtmlConfiguration config;
        private int bidiMode;
        private Locale locale;

        /// <summary>
        /// Maps each image still loading to the number of load notifications not yet matched by a
        /// done notification; all updates happen in synchronized methods.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/Object;Ljava/util/concurrent/atomic/AtomicInteger;>;")]
        private Map pendingImages;
        /// <summary>
        /// Milliseconds; Timeout reads it when setting its deadline, and checkImageLoading waits up
        /// to twice this value.
        /// </summary>
        private int imageLoadTimeout;
        /// <summary>
        /// At most one timer thread is held; startTimeout creates it and resetImageTimeout clears
        /// it.
        /// </summary>
        private Thread imageLoadTimeoutThread;
        private RenderContext.Timeout imageLoadTimeoutRunnable;
        private object media;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static IBoxPainter EMPTY_PAINTER;
        /// <summary>
        /// Tab-stop width; -1 means no tab stops, so getTabSize returns the space width.
        /// </summary>
        private int tabSize;
        private int breakMode;
        private bool allowesFontFallback;
        /// <summary>
        /// Number of views registered as depending on the viewport height; see
        /// isLayoutOnHeightChange.
        /// </summary>
        private AtomicInteger heightAutoCounter;
        private bool isBodyHeightFixed;
        /// <summary>
        /// Set by updateTargetDevice from GraphicsDevice.getType, where 0 is a raster screen and 1
        /// a printer.
        /// </summary>
        private int deviceType;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static SSLSocketFactory JWEBENGINE_SSL_FACTORY;

        /// <summary>
        /// Created on first use by getCallerId.
        /// </summary>
        [SpecialName]
        private static CallerID callerId;

        [LineNumberTable(new byte[]
		{
			159, 16, 129, 67, 110, 127, 
			9
		})]
        public virtual void setTextAntiAlias(bool useTextAntiAlias)
        {
            // The hint may come from desktop settings; the context is rebuilt because
            // FontRenderContext is immutable, keeping its transform and fractional-metrics hint.
            renderHint = getTextAntiAliasHint(useTextAntiAlias);
            frc = new FontRenderContext(this.frc.getTransform(), renderHint, this.frc.getFractionalMetricsHint());
        }

        [LineNumberTable(new byte[]
		{
			159, 11, 98, 136, 114, 141, 99, 114, 
			118, 165, 114, 118, 165, 108, 113, 104, 
			137, 191, 3, 3, 99, 168, 146, 177, 112, 107, 
			139
		})]
        public virtual Font getFont(BoxView view)
        {
            // The font is built from the element's resolved family, style and weight plus the
            // view's size.
            float fontSize = view.getFontSize();
            // The cast assumes the resolved font-family value is always a FontFamily.
            FontFamily fontFamily = (FontFamily)StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.FONT_FAMILY);
            string family = fontFamily.getFamily();
            // Style bits are OR-ed, so an italic bold element gives Font.ITALIC | Font.BOLD.
            int style = 0;
            object value = StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.FONT_STYLE);
            if (value is FontStyle && ((FontStyle)value).isItalic())
            {
                style |= Font.ITALIC;
            }
            value = StyleResolver.getAttributeValue(view.getElement(), AttributeFinder.FONT_WEIGHT);
            if (value is FontWeight && ((FontWeight)value).isBold())
            {
                style |= Font.BOLD;
            }
            if (this.fontFactory != null)
            {
                // A factory that needs text gets the view's own text; views that are not
                // ContentView, or whose text cannot be read, pass a single space.
                if (this.fontFactory.requiresText())
                {
                    string text = " ";
                    if (view is ContentView)
                    {
                        try
                        {
                            text = ((ContentView)view).getText();
                        }
                        catch (BadLocationException ex)
                        {
                            Logger.error(ex);
                        }
                    }
                    return this.fontFactory.getFont(family, style, fontSize, text);
                }
                // Factories that do not need text get null in place of the text.
                return this.fontFactory.getFont(family, style, fontSize, null);
            }
            // Without a factory the Font constructor takes an int size, so 10.5 first becomes 10;
            // the check below then derives a 10.5f font, while whole sizes such as 12.0 keep the
            // constructed font.
            Font font = new Font(family, style, (int)fontSize);
            if (fontSize != (double)((int)fontSize))
            {
                font = font.deriveFont(fontSize);
            }
            return font;
        }

        [LineNumberTable(761)]
        public virtual bool isFontFallbackAllowed()
        {
            return this.allowesFontFallback;
        }

        [LineNumberTable(569)]
        public virtual bool isRefreshFontRequiredOnSplit()
        {
            return this.requiresFontRefreshOnSplit;
        }

        [LineNumberTable(426)]
        public virtual JEditorPane getTextContainer()
        {
            return this.textContainer;
        }

        [LineNumberTable(410)]
        public virtual int getSelectionStart()
        {
            return this.selectionStart;
        }

        [LineNumberTable(418)]
        public virtual int getSelectionEnd()
        {
            return this.selectionEnd;
        }

        [LineNumberTable(new byte[]
		{
			159, 19, 66, 105, 109, 100, 170
		})]
        public virtual bool paintSelection()
        {
            // True only when a container is attached, it has a caret, and that caret reports its
            // selection as visible.
            if (this.textContainer != null)
            {
                Caret caret = this.textContainer.getCaret();
                if (caret != null)
                {
                    return caret.isSelectionVisible();
                }
            }
            return false;
        }

        [LineNumberTable(279)]
        public virtual FontRenderContext getFontRenderContext()
        {
            return this.frc;
        }

        [LineNumberTable(new byte[]
		{
			159, 57, 66, 111
		})]
        public virtual void deregisterControl(ControlView control)
        {
            this.formReg.removeControl(control);
        }

        [LineNumberTable(new byte[]
		{
			159, 59, 66, 111
		})]
        public virtual void registerControl(ControlView control)
        {
            this.formReg.addControl(control);
        }

        [LineNumberTable(new byte[]
		{
			158, 235, 98, 117, 115, 100, 104, 145, 
			168, 105
		})]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void notifyImageLoad(RemoteImage img)
        {
            if (img != null)
            {
                // Only images whose status is 0 or 1 are counted; other statuses are ignored,
                // though the timeout is still extended.
                if (img.getStatus() == 0 || img.getStatus() == 1)
                {
                    // Repeated notifications for the same image stack, so two calls leave a count
                    // of 2 that needs two done calls to clear.
                    AtomicInteger counter = (AtomicInteger)this.pendingImages.get(img);
                    if (counter != null)
                    {
                        counter.incrementAndGet();
                    }
                    else
                    {
                        counter = new AtomicInteger(1);
                        this.pendingImages.put(img, counter);
                    }
                }
            }
            // Pushes a running timer's deadline to imageLoadTimeout from now, even when img was
            // null.
            updateTimeout();
        }

        [LineNumberTable(718)]
        public static IBoxPainter getEmptyBoxPainter()
        {
            return RenderContext.EMPTY_PAINTER;
        }

        [LineNumberTable(new byte[]
		{
			159, 96, 130, 105, 130, 114, 105, 173, 
			119, 118, 136, 114, 100, 105, 136, 105, 
			168, 114, 105, 178, 127, 8
		})]
        private void getPropertiesFromDocument()
        {
            // Without a document the constructor's defaults stay in place.
            if (this.document == null)
            {
                return;
            }
            // The configuration is replaced only when the property holds one; otherwise the mail
            // editor default from the constructor is kept.
            object configValue = document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_CONFIGURATION);
            if (configValue is SolrivikHtmlConfiguration)
            {
                this.config = (SolrivikHtmlConfiguration)configValue;
            }
            this.media = document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_MEDIA);
            if (this.media != null && this.media == (object)"print")
            {
                this.blockOnImageLoad = true;
            }
            // The property is compared by identity with the document's two constants; any other
            // value leaves BREAK_MODE_OVERFLOW.
            object wordBreak = document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_BREAK_MODE);
            if (wordBreak != null)
            {
                if (wordBreak == cytanor.html.SolrivikHtmlDocument.BREAK_MODE_WORDBREAK)
                {
                    this.breakMode = 1;
                }
                if (wordBreak == cytanor.html.SolrivikHtmlDocument.BREAK_MODE_WORDBREAKINLINE)
                {
                    this.breakMode = 2;
                }
            }
            object tabValue = document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_TAB_WIDTH);
            // Only numeric values set tab stops; a width of 8 makes tabSize 8 and enables
            // allowTabs.
            if (tabValue is Number)
            {
                this.tabSize = ((Number)tabValue).intValue();
            }
            // Fallback stays allowed unless the property is exactly Boolean.FALSE; null or other
            // values keep it on.
            this.allowesFontFallback = !Boolean.FALSE.equals(document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_USE_FONT_FALLBACK));
        }

        [LineNumberTable(new byte[]
		{
			158, 194, 98, 105, 109, 124, 142
		})]
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void startTimeout()
        {
            // Does nothing while a thread reference is held, even one whose thread has ended;
            // resetImageTimeout clears the reference.
            if (this.imageLoadTimeoutThread == null)
            {
                this.imageLoadTimeoutRunnable = new RenderContext.Timeout(this);
                this.imageLoadTimeoutThread = new Thread(this.imageLoadTimeoutRunnable, "Image Load Timeout");
                this.imageLoadTimeoutThread.start();
            }
        }

        [LineNumberTable(new byte[]
		{
			159, 68, 129, 67
		})]
        private object getMetricsHint(bool fractional)
        {
            return fractional ? RenderingHints.VALUE_FRACTIONALMETRICS_ON : RenderingHints.VALUE_FRACTIONALMETRICS_OFF;
        }

        [LineNumberTable(new byte[]
		{
			159, 66, 161, 67, 103, 103, 104, 144, 
			114, 105, 105, 111, 101, 196, 131
		})]
        public virtual object getTextAntiAliasHint(bool active)
        {
            // When active, the desktop's text anti-alias hint from the toolkit's
            // "awt.font.desktophints" property is preferred, but only with a container attached
            // and a rendering mode other than java_custom; otherwise VALUE_TEXT_ANTIALIAS_ON is
            // used.
            if (active)
            {
                object obj = RenderingHints.VALUE_TEXT_ANTIALIAS_ON;
                JEditorPane value = getTextContainer();
                if (value != null && SolrivikHtmlEditorKit.getRenderingMode() != SolrivikHtmlEditorKit.RENDER_MODE.java_custom)
                {
                    object desktopProperty = value.getToolkit().getDesktopProperty("awt.font.desktophints");
                    if (desktopProperty is Map)
                    {
                        Map map = (Map)desktopProperty;
                        object obj2 = map.get(RenderingHints.KEY_TEXT_ANTIALIASING);
                        if (obj2 != null)
                        {
                            obj = obj2;
                        }
                    }
                }
                return obj;
            }
            return RenderingHints.VALUE_TEXT_ANTIALIAS_OFF;
        }

        [LineNumberTable(new byte[]
		{
			158, 191, 66, 118, 142
		})]
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void updateTimeout()
        {
            // Only a live timer has its deadline moved; otherwise this is a no-op.
            if (this.imageLoadTimeoutThread != null && this.imageLoadTimeoutThread.isAlive())
            {
                this.imageLoadTimeoutRunnable.updateTimeout();
            }
        }

        [LineNumberTable(new byte[]
		{
			158, 198, 130, 105, 140, 158, 35, 130, 104, 
			136
		})]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void resetImageTimeout()
        {
            if (this.imageLoadTimeoutThread != null)
            {
                // Interrupting makes Timeout.run return without notifying; join then waits for the
                // thread to end so that a later startTimeout builds a fresh one.
                this.imageLoadTimeoutThread.interrupt();
                try
                {
                    this.imageLoadTimeoutThread.join();
                }
                catch (InterruptedException)
                {
                }
                this.imageLoadTimeoutThread = null;
                this.imageLoadTimeoutRunnable = null;
            }
        }

        [LineNumberTable(new byte[]
		{
			159, 101, 162, 233, 159, 160, 232, 74, 172, 
			207, 136, 140, 136, 236, 73, 236, 69, 236, 
			73, 136, 136, 136, 172, 104, 232, 105, 104, 
			104, 172, 136, 100, 136, 104, 105
		})]
        public RenderContext(Document document, cytanor.html.views.form.FormRegistry formReg, SolrivikHtmlFontFactory fontFactory)
        {
            // Defaults are set first because getPropertiesFromDocument, run last, overwrites some
            // of them.
            this.blockOnImageLoad = false;
            this.renderHint = RenderingHints.VALUE_TEXT_ANTIALIAS_ON;
            // A null transform gives an identity transform, with anti-aliasing and fractional
            // metrics both off.
            this.frc = new FontRenderContext(null, false, false);
            this.requiresFontRefreshOnSplit = false;
            this.config = SolrivikHtmlConfiguration.getMailEditorConfig();
            this.bidiMode = 0;
            this.locale = Locale.getDefault();
            this.pendingImages = new ConcurrentHashMap();
            this.imageLoadTimeout = 30000;
            this.tabSize = -1;
            this.breakMode = 0;
            this.allowesFontFallback = true;
            this.heightAutoCounter = new AtomicInteger();
            this.isBodyHeightFixed = false;
            this.deviceType = -1;
            this.document = document;
            this.fontFactory = fontFactory;
            // A factory that chooses fonts from text means split views must refresh their font.
            if (fontFactory != null && fontFactory.requiresText())
            {
                this.requiresFontRefreshOnSplit = true;
            }
            // A null registry is replaced with an empty one so register, deregister and clearForms
            // can call it.
            if (formReg == null)
            {
                formReg = new cytanor.html.views.form.FormRegistry();
            }
            this.formReg = formReg;
            getPropertiesFromDocument();
        }

        [LineNumberTable(new byte[]
		{
			159, 87, 66, 138, 105, 110, 106, 238, 
			69, 217, 151, 113, 136, 137, 127, 5, 
			199, 144, 191, 44, 3, 99, 162
		})]
        public virtual void checkImageLoading()
        {
            // A known target device decides the media (0 screen, 1 print); otherwise the
            // document's property is read again.
            if (deviceType == 0)
            {
                media = "screen";
            }
            else if (deviceType == 1)
            {
                media = "print";
            }
            else
            {
                media = document.getProperty(cytanor.html.SolrivikHtmlDocument.PROPERTY_MEDIA);
            }
            // For print, the calling thread blocks so the output is not produced before images
            // finish loading.
            if (this.media == (object)"print")
            {
                this.blockOnImageLoad = true;
                try
                {
                    lock (this)
                    {
                        // Waits only while images are pending and there is either no timer yet or
                        // a live one; startTimeout is a no-op when a thread already exists.
                        if (this.pendingImages.size() > 0 && (this.imageLoadTimeoutThread == null || this.imageLoadTimeoutThread.isAlive()))
                        {
                            startTimeout();
                            // A single bounded wait: with the default 30000 ms it lasts at most
                            // 60000 ms, ending earlier when notifyImageLoadDone empties the map or
                            // Timeout passes its deadline.
                            Object.instancehelper_wait(this, (long)(this.imageLoadTimeout * 2));
                        }
                    }
                }
                catch (InterruptedException)
                {
                }
            }
        }

        [LineNumberTable(261)]
        public virtual bool isBlockOnImageLoad()
        {
            return this.blockOnImageLoad;
        }

        [LineNumberTable(new byte[]
		{
			159, 75, 161, 67, 127, 10
		})]
        public virtual void setFraction(bool useFractional)
        {
            // Rebuilds the immutable context, keeping its transform and anti-aliasing hint and
            // changing only fractional metrics.
            this.frc = new FontRenderContext(this.frc.getTransform(), this.frc.getAntiAliasingHint(), getMetricsHint(useFractional));
        }

        [LineNumberTable(new byte[]
		{
			159, 70, 66, 104, 109
		})]
        public virtual void setFontRenderContext(FontRenderContext frc)
        {
            this.frc = frc;
            // Keeps renderHint consistent with the supplied context so getTextAntiAliasHint()
            // reports the same value.
            this.renderHint = frc.getAntiAliasingHint();
        }

        [LineNumberTable(new byte[]
		{
			159, 56, 162, 110
		})]
        public virtual void clearForms()
        {
            this.formReg.clear();
        }

        [LineNumberTable(new byte[]
		{
			159, 53, 66, 106, 100, 114, 146, 130, 
			104, 100, 104, 104, 130, 105, 173, 114, 
			114, 110, 110, 121, 191, 9
		})]
        public virtual void setTextContainer(JEditorPane container)
        {
            // Reattaching the same container only refreshes the cached selection.
            if (container == this.textContainer)
            {
                if (container != null)
                {
                    this.selectionStart = this.textContainer.getSelectionStart();
                    this.selectionEnd = this.textContainer.getSelectionEnd();
                }
                return;
            }
            this.textContainer = container;
            // Detaching resets the selection to 0, while locale, hint and render context keep
            // their values.
            if (container == null)
            {
                this.selectionStart = 0;
                this.selectionEnd = 0;
                return;
            }
            if (container.getLocale() != null)
            {
                this.locale = container.getLocale();
            }
            this.selectionStart = this.textContainer.getSelectionStart();
            this.selectionEnd = this.textContainer.getSelectionEnd();
            // An explicit anti-aliasing opt-out survives container changes; otherwise the hint is
            // reread for the new container's desktop.
            if (this.renderHint != RenderingHints.VALUE_TEXT_ANTIALIAS_OFF)
            {
                this.renderHint = getTextAntiAliasHint(true);
                // The context is rebuilt only when the hint actually changed.
                if (!Object.instancehelper_equals(this.renderHint, frc.getAntiAliasingHint()))
                {
                    this.frc = new FontRenderContext(this.frc.getTransform(), this.renderHint, this.frc.getFractionalMetricsHint());
                }
            }
        }

        [LineNumberTable(391)]
        public virtual Document getTextContainerDocument()
        {
            if (this.textContainer == null)
            {
                return null;
            }
            return textContainer.getDocument();
        }

        [LineNumberTable(402)]
        public virtual EditorKit getTextContainerKit()
        {
            if (this.textContainer == null)
            {
                return null;
            }
            return textContainer.getEditorKit();
        }

        [LineNumberTable(new byte[]
		{
			159, 34, 130, 108, 109, 109, 108, 99, 
			174, 104, 109, 100, 106, 179, 152, 
			219
		})]
        public virtual int getViewportHeight()
        {
            // Returns -1 when no container is attached.
            if (this.textContainer != null)
            {
                Insets insets = textContainer.getInsets();
                Container parent = textContainer.getParent();
                // Inside a scroll pane the visible height is used: a 400 px scroll pane with
                // border insets 1+1 and container insets 2+2 gives 400-2-2-2 = 394.
                if (parent is JViewport)
                {
                    int borderHeight = 0;
                    if (((JViewport)parent).getParent() is JScrollPane)
                    {
                        parent = ((JViewport)parent).getParent();
                        Border border = ((JScrollPane)parent).getBorder();
                        if (border != null)
                        {
                            Insets borderInsets = border.getBorderInsets(parent);
                            borderHeight += borderInsets.top + borderInsets.bottom;
                        }
                    }
                    return parent.getHeight() - insets.top - insets.bottom - borderHeight;
                }
                // Outside a viewport the container's own height minus its top and bottom insets is
                // used.
                return this.textContainer.getHeight() - insets.top - insets.bottom;
            }
            return -1;
        }

        [LineNumberTable(new byte[]
		{
			159, 27, 161, 67, 100, 143, 141
		})]
        public virtual void registerRelativeHeight(bool register)
        {
            // Calls must be paired; each true registration must be matched by a false one, or
            // isLayoutOnHeightChange stays true.
            if (register)
            {
                this.heightAutoCounter.incrementAndGet();
            }
            else
            {
                this.heightAutoCounter.decrementAndGet();
            }
        }

        [LineNumberTable(new byte[]
		{
			159, 24, 161, 67, 104
		})]
        public virtual void setBodyHeightFixed(bool isBodyHeightFixed)
        {
            this.isBodyHeightFixed = isBodyHeightFixed;
        }

        [LineNumberTable(484)]
        public virtual bool isLayoutOnHeightChange()
        {
            // True only when the body height is not fixed and at least one view registered a
            // relative height.
            return !this.isBodyHeightFixed && this.heightAutoCounter.get() > 0;
        }

        [LineNumberTable(515)]
        public virtual object getTextAntiAliasHint()
        {
            return this.renderHint;
        }

        [LineNumberTable(578)]
        public static float getFontSize(Element elem)
        {
            // Reads the font-size attribute directly; the cast assumes the element carries it as a
            // Float.
            return ((Float)elem.getAttributes().getAttribute(TemporaryStyle.Attribute.FONT_SIZE)).floatValue();
        }

        [LineNumberTable(588)]
        public virtual bool collapseEmptyBlocks()
        {
            // Empty blocks collapse unless the configuration asks to transform them.
            return !this.config.isTransformEmptyBlocks();
        }

        [LineNumberTable(597)]
        public virtual bool collapseTailingBreak()
        {
            // A trailing break collapses unless the configuration asks to always break.
            return !this.config.isDoAlwaysBreak();
        }

        [LineNumberTable(new byte[]
		{
			158, 246, 65, 67, 100, 138, 106, 168
		})]
        public virtual void notifiyBidi(int bidiConstant, bool overwrite)
        {
            // Without overwrite, any direction that differs from the current one gives mixed: LTR
            // then RTL yields 2, and a later LTR leaves it at 2.
            if (overwrite)
            {
                this.bidiMode = bidiConstant;
            }
            else if (bidiConstant != this.bidiMode)
            {
                this.bidiMode = 2;
            }
        }

        [LineNumberTable(623)]
        public virtual bool requiresBidiCheck()
        {
            return this.bidiMode == 2;
        }

        [LineNumberTable(new byte[]
		{
			158, 240, 130, 100, 136
		})]
        public virtual void setLocale(Locale locale)
        {
            // A null locale is ignored and the current one kept.
            if (locale != null)
            {
                this.locale = locale;
            }
        }

        [LineNumberTable(644)]
        public virtual Locale getLocale()
        {
            return this.locale;
        }

        [LineNumberTable(new byte[]
		{
			158, 231, 162, 113, 130, 115, 132, 127, 
			8, 130, 105, 142, 110, 103, 137
		})]
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void notifyImageLoadDone(RemoteImage img)
        {
            // Done events are ignored when nothing is pending.
            if (img == null || this.pendingImages.size() == 0)
            {
                return;
            }
            AtomicInteger counter = (AtomicInteger)this.pendingImages.get(img);
            // Images never counted, such as those whose status was not 0 or 1 when notified, are
            // only logged.
            if (counter == null)
            {
                Logger.debug(new StringBuilder().append("LoadDone event for unregistered image ").append(img.getLocation()).toString());
                return;
            }
            // An image leaves the map only once its done calls match its load calls.
            if (counter.decrementAndGet() == 0)
            {
                this.pendingImages.remove(img);
            }
            // When the last image finishes, the timer is stopped and threads waiting in
            // checkImageLoading are woken.
            if (this.pendingImages.size() == 0)
            {
                resetImageTimeout();
                Object.instancehelper_notifyAll(this);
            }
        }

        [System.Obsolete]
        [LineNumberTable(697)]
        public virtual int countBlockingImages()
        {
            // Reports 0 unless print-mode blocking is on.
            return this.blockOnImageLoad ? this.pendingImages.size() : 0;
        }

        [LineNumberTable(new byte[]
		{
			159, 114, 98, 235, 84, 240, 80, 131, 
			108, 110, 104, 190, 3, 99, 136, 103
		})]
        static RenderContext()
        {
            // One blank painter is shared by all instances through getEmptyBoxPainter.
            RenderContext.EMPTY_PAINTER = new BlankBoxPainter();
            SSLSocketFactory factory = null;
            try
            {
                // Null key and trust managers make the TLS context use the platform defaults.
                SSLContext sslContext = SSLContext.getInstance("TLS");
                sslContext.init(null, null, new SecureRandom());
                factory = sslContext.getSocketFactory();
                // The factory also becomes the process-wide default for every HttpsURLConnection,
                // not only those passed to setSSLSocketFactory.
                HttpsURLConnection.setDefaultSSLSocketFactory(factory);
            }
            catch (Exception ex)
            {
                // On failure the factory stays null.
                Logger.error(ex);
            }
            RenderContext.JWEBENGINE_SSL_FACTORY = factory;
        }

        internal static CallerID getCallerId()
        {
            if (callerId == null)
            {
                callerId = new RenderContext.CallerIdentity();
            }
            return callerId;
        }

        [System.Obsolete]
        [LineNumberTable(709)]
        public virtual object getMedia()
        {
            return this.media;
        }

        [LineNumberTable(new byte[]
		{
			158, 216, 98, 106, 154
		})]
        public virtual int getTabSize(int xOffset, int spaceWidth)
        {
            // Returns the distance to the next tab stop: with tabSize 40, offset 100 gives 40 - 20
            // = 20, and offset 80 gives a full 40.
            if (this.tabSize > 0)
            {
                return this.tabSize - xOffset % this.tabSize;
            }
            // Without tab stops a tab is as wide as one space.
            return spaceWidth;
        }

        [LineNumberTable(741)]
        public virtual bool allowTabs()
        {
            return this.tabSize > 0;
        }

        [LineNumberTable(752)]
        public virtual int getBreakMode()
        {
            return this.breakMode;
        }

        [LineNumberTable(new byte[]
		{
			158, 206, 130, 115
		})]
        public virtual void updateTargetDevice(GraphicsDevice device)
        {
            // A null device is treated as a screen (0).
            this.deviceType = ((device == null) ? 0 : device.getType());
        }

        [LineNumberTable(new byte[]
		{
			158, 204, 162, 112, 242, 79
		})]
        public static void setSSLSocketFactory(URLConnection connection)
        {
            // Only HTTPS connections are changed, and only when the static factory was created;
            // the setup runs as a privileged action using this class's caller ID.
            if (RenderContext.JWEBENGINE_SSL_FACTORY != null && connection is HttpsURLConnection)
            {
                AccessController.doPrivileged(new RenderContext.SslConnectionSetup(connection), getCallerId());
            }
        }

        [LineNumberTable(new byte[]
		{
			158, 188, 66, 110
		})]
        public virtual void setImageLoadTimeout(int imageLoadTimeout)
        {
            // Negative values are clamped to 0.
            this.imageLoadTimeout = Math.max(0, imageLoadTimeout);
        }

        [LineNumberTable(56)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static SSLSocketFactory getSslFactory()
        {
            // Static access used by SslConnectionSetup.
            return RenderContext.JWEBENGINE_SSL_FACTORY;
        }

        [LineNumberTable(56)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        internal static int accessImageLoadTimeout(RenderContext context)
        {
            // Static access used by Timeout to read a context's private timeout.
            return context.imageLoadTimeout;
        }

        /// <summary>
        /// Privileged action that gives one HTTPS connection the shared factory, a hostname
        /// verifier and redirect following.
        /// </summary>
        [Signature("Ljava/lang/Object;Ljava/security/PrivilegedAction<Ljava/lang/Object;>;")]
        [SpecialName]
        [EnclosingMethod(null, "setSSLSocketFactory", "(Ljava.net.URLConnection;)V")]
        internal sealed class SslConnectionSetup : Object, PrivilegedAction
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal URLConnection connection;

            [LineNumberTable(780)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SslConnectionSetup(URLConnection urlc)
            {
                this.connection = urlc;
            }

            /// <summary>
            /// The casts rely on setSSLSocketFactory having checked that the connection is an
            /// HttpsURLConnection.
            /// </summary>
            [LineNumberTable(new byte[]
			{
				158, 203, 162, 118, 247, 70, 114
			})]
            public object run()
            {
                ((HttpsURLConnection)this.connection).setSSLSocketFactory(RenderContext.getSslFactory());
                ((HttpsURLConnection)this.connection).setHostnameVerifier(new RenderContext.SslConnectionSetup.HostVerifier(this));
                ((HttpsURLConnection)this.connection).setInstanceFollowRedirects(true);
                // The privileged action's result is not used.
                return null;
            }

            [SpecialName]
            [EnclosingMethod(null, "run", "()Ljava.lang.Object;")]
            internal class HostVerifier : Object, HostnameVerifier
            {
                [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
                internal RenderContext.SslConnectionSetup outer;

                [LineNumberTable(784)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                internal HostVerifier(RenderContext.SslConnectionSetup setup)
                {
                    this.outer = setup;
                }

                [LineNumberTable(787)]
                public virtual bool verify(string hostname, SSLSession session)
                {
                    // Delegates to whichever default verifier is installed when the check happens,
                    // not when the connection was set up.
                    return HttpsURLConnection.getDefaultHostnameVerifier().verify(hostname, session);
                }
            }
        }

        /// <summary>
        /// Timer runnable whose deadline can be pushed back while it runs; it wakes the context
        /// when the deadline passes.
        /// </summary>
        [InnerClass(null, Modifiers.Private)]
        internal class Timeout : Object, Runnable
        {
            /// <summary>
            /// Absolute deadline in milliseconds since the epoch.
            /// </summary>
            private long endTime;

            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal RenderContext context;

            [LineNumberTable(new byte[]
			{
				158, 185, 98, 112, 105
			})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Timeout(RenderContext rc)
            {
                this.context = rc;
                // The deadline starts at construction, imageLoadTimeout from now.
                updateTimeout();
            }

            [LineNumberTable(new byte[]
			{
				158, 183, 98, 121
			})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void updateTimeout()
            {
                // With the default timeout the deadline becomes now plus 30000 ms; a later call
                // replaces it, so each new image load extends the wait.
                this.endTime = java.lang.System.currentTimeMillis() + (long)RenderContext.accessImageLoadTimeout(this.context);
            }

            [LineNumberTable(new byte[]
			{
				158, 181, 98, 142, 222, 227, 61, 130, 
				194, 110, 108, 112
			})]
            public virtual void run()
            {
                try
                {
                    // Polling every 500 ms lets a moved deadline take effect, at the cost of up to
                    // 500 ms of extra delay.
                    while (java.lang.System.currentTimeMillis() < this.endTime)
                    {
                        Thread.sleep(500L);
                    }
                }
                catch (InterruptedException)
                {
                    // An interrupt from resetImageTimeout ends the thread without waking waiters.
                    return;
                }
                // notifyAll needs the context's monitor; it wakes a thread blocked in
                // checkImageLoading once the deadline has passed.
                lock (this.context)
                {
                    Object.instancehelper_notifyAll(this.context);
                }
            }
        }

        /// <summary>
        /// Empty CallerID subclass; getCallerId keeps one instance of it for privileged calls.
        /// </summary>
        private sealed class CallerIdentity : CallerID
        {
            internal CallerIdentity()
            {
            }
        }
    }

}
