/*
 * Displays an element's image as a box view. It takes the image either from a DocumentImage held
 * in the element's icon attribute or from the shared ImageCache, using the resolved src and base
 * URL. It sizes itself from the intrinsic image size, CSS width and height, and optional min/max
 * and auto-scale controls. Its ImageHandler observer feeds load progress back through the static
 * accessors at the end of the class, which update the image, size, load flag and animation region
 * and trigger relayouts or repaints. setPropertiesFromAttributes starts loading and runs
 * performLayoutWidth, performLayout finishes the size, and paint draws the image, a list item
 * fallback view, or an icon with alt text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using javax.swing.text;

using IKVM.Runtime;

using cytanor.html.utils;
using cytanor.html.image;

namespace cytanor.html.views
{

    public class ImageView : BoxView
    {
        /// <summary>
        /// Fallback side length in pixels. It is the initial imageSize, it replaces non-positive
        /// content sizes, and it is the minimum width of alt text.
        /// </summary>
        private static readonly int DEFAULT_SIZE = 32;

        /// <summary>
        /// Changed only through setImage, which also sets loadComplete to match whether an image is
        /// present.
        /// </summary>
        private java.awt.Image image;

        /// <summary>
        /// Holds the last progressively downscaled copy made by drawImage. The garbage collector
        /// may clear it, so its content is checked for null before reuse.
        /// </summary>
        [Signature("Ljava/lang/ref/SoftReference<Ljava/awt/Image;>;")]
        private java.lang.@ref.SoftReference scaledImage;

        /// <summary>
        /// Target size the cached scaled image was built for; null until drawImage first
        /// downscales.
        /// </summary>
        private java.awt.Dimension scaledImageSize;

        /// <summary>
        /// Load handle returned by ImageCache. When the view is detached, the observer is removed
        /// from it.
        /// </summary>
        private RemoteImage fetcher;


        /// <summary>
        /// Bounds from the latest paint call. repaint(false) and the handler's partial frame
        /// repaints use it. It starts as an empty rectangle, so repainting before the first paint
        /// covers no area.
        /// </summary>
        private java.awt.Rectangle lastPaint;

        /// <summary>
        /// True once an image is set, and also set directly by the handler. paint draws the real
        /// image only while it is true.
        /// </summary>
        private bool loadComplete;

        /// <summary>
        /// The ImageHandler passed to every getWidth, getHeight and drawImage call, so that AWT
        /// reports loading progress back to this view.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private readonly AnimationObserver imageObserver;

        /// <summary>
        /// When set, getImageSrc returns it instead of the element's src attribute.
        /// </summary>
        private string predictedSource;

        /// <summary>
        /// When set, getBaseUrl returns it instead of the document base.
        /// </summary>
        private java.net.URL baseURL;

        /// <summary>
        /// Intrinsic image size, starting at 32x32. setImage and the handler update it. Its parts
        /// may be -1 while AWT does not yet know the dimensions.
        /// </summary>
        private java.awt.Dimension imageSize;


        /// <summary>
        /// imageSize adjusted for CSS width and height by performLayoutWidth. It is null before
        /// that runs, and performLayout then falls back to imageSize.
        /// </summary>
        private java.awt.Dimension calculatedSize;

        /// <summary>
        /// Final size after the min/max controls; performLayoutWidth and performLayout both rebuild
        /// it.
        /// </summary>
        private java.awt.Dimension displaySize;

        /// <summary>
        /// Loaded lazily from the look-and-feel defaults. It stays null if the lookup fails, and
        /// the lookup is retried on the next call.
        /// </summary>
        private static javax.swing.Icon pendingImage;

        private static javax.swing.Icon missingImage;

        /// <summary>
        /// Substitute view that is measured and painted when no image is present. setImage clears
        /// it as soon as an image arrives.
        /// </summary>
        private BoxView listItemFallback;

        /// <summary>
        /// Set only by setParent. Every size getter and paint require both this flag and a non-null
        /// fallback before they delegate.
        /// </summary>
        private bool listItemFallBackActive;

        private java.net.URL url;


        /// <summary>
        /// Created in the static constructor; used for measuring and drawing alt text.
        /// </summary>
        private static java.awt.Font ALT_TEXT_FONT;


        /// <summary>
        /// Region, relative to the content origin, that the latest animation frame changed. It is
        /// null when the last update covered the whole frame.
        /// </summary>
        private java.awt.Rectangle gifDeltaBounds;

        /// <summary>
        /// Built in setPropertiesFromAttributes and kept only when the element has width or height
        /// constraints.
        /// </summary>
        private MinMaxControl minMaxControl;

        /// <summary>
        /// Present only in auto-scale mode. It is applied after minMaxControl in both layout
        /// passes.
        /// </summary>
        private MinMaxControl sizeLimitControl;

        /// <summary>
        /// When true, paint draws a 20x20 marker square at the content origin.
        /// </summary>
        private bool showZoomIcon;

        /// <summary>
        /// Starts with a 32x32 intrinsic size and no computed sizes. The observer's animation flag
        /// comes from comparing the document's media property with "print".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{ 159, 111, 98, 235, 9, 200, 108, 232,
                72, 112, 104, 232, 81, 232, 70, 232,
                82, 127, 8 })]
        public ImageView(javax.swing.text.Element elem, ViewPainter painter) : base(elem, painter)
        {
            this.scaledImageSize = null;
            this.lastPaint = new java.awt.Rectangle();
            this.loadComplete = false;
            this.imageSize = new java.awt.Dimension(DEFAULT_SIZE, DEFAULT_SIZE);
            this.calculatedSize = null;
            this.displaySize = null;
            this.gifDeltaBounds = null;
            this.showZoomIcon = false;
            this.imageObserver = new ImageHandler(this, elem.getDocument().getProperty(SolrivikHtmlDocument.PROPERTY_MEDIA) != (object)"print");
        }


        /// <summary>
        /// Switching on builds a MinMaxControl from a "100%" length; switching off removes it. A
        /// relayout is requested only when the view is attached, because repaint(true) runs layout
        /// code that needs the parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 148, 97, 67, 100, 154, 136, 105,
                138})]
        public virtual void setAutoScaleMode(bool active)
        {
            if (active)
            {
                this.sizeLimitControl = new MinMaxControl(this, new cytanor.html.parser.converter.LengthUnit("100%"), null);
            }
            else
            {
                this.sizeLimitControl = null;
            }
            if (null != base.getParent())
            {
                this.repaint(true);
            }
            return;
        }

        [LineNumberTable(new byte[]{158, 158, 66, 104})]
        public virtual void setBase(java.net.URL @base)
        {
            this.baseURL = @base;
        }

        [LineNumberTable(new byte[]{158, 160, 66, 104})]
        public virtual void predictSource(string newSource)
        {
            this.predictedSource = newSource;
        }

        [LineNumberTable(new byte[]{158, 156, 98, 104})]
        public virtual void setListItemFallback(BoxView view)
        {
            this.listItemFallback = view;
        }

        /// <summary>
        /// Synchronized because the observer calls it during image loading. A null image with no
        /// fallback resizes the view to fit its alt text, but only when CSS gives no explicit
        /// width. A non-null image clears any fallback and remeasures the intrinsic size. A
        /// SecurityException while measuring logs the error and retries with null, which takes the
        /// alt-text path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        [LineNumberTable(new byte[]{158, 213, 130, 104, 110, 103, 140, 118,
                130, 104, 103, 104, 105, 118, 111, 106,
                110, 103, 168, 134, 104, 136, 255, 30,
                70, 227, 59, 99, 105, 159, 16, 168})]
        private void setImage(java.awt.Image img)
        {
            this.image = img;
            this.loadComplete = null != img;
            if (null == img)
            {
                if (null == this.listItemFallback)
                {
                    // An explicit, non-auto width wins, so the alt-text sizing below is skipped.
                    if (null != base.getWidthUnit() && !base.getWidthUnit().isAuto())
                    {
                        return;
                    }
                    string altText = this.getAltText();
                    if (null != altText)
                    {
                        java.awt.FontMetrics fontMetrics = this.getFontMetrics();
                        int stringWidth = fontMetrics.stringWidth(altText);
                        int num = (null != ImageView.getMissingImage()) ? ImageView.getMissingImage().getIconWidth() : 0;
                        // Example: alt text 40 px wide next to a 16 px missing icon gives max(32,
                        // 40+16+1) = 57. A result of exactly 32 needs no relayout.
                        int num2 = java.lang.Math.max(DEFAULT_SIZE, stringWidth + num + 1);
                        base.setContentWidth(num2);
                        this.imageSize.width = num2;
                        if (num2 != DEFAULT_SIZE)
                        {
                            this.repaint(true);
                        }
                    }
                }
            }
            else
            {
                this.listItemFallBackActive = false;
                this.listItemFallback = null;
                try{
                    // AWT returns -1 for a dimension it does not yet know; performLayoutWidth
                    // later turns negative sizes into 32.
                    this.imageSize = new java.awt.Dimension(img.getWidth(this.imageObserver), img.getHeight(this.imageObserver));
                }catch( java.lang.SecurityException){
                    if(Logger.doesLog(1))
                    {
                        Logger.error(new java.lang.StringBuilder().append("Unable to display image '").append(this.getImageSrc()).append("' due to security restrictions").toString());
                    }
                    this.setImage(null);
                }
            }
        }


        /// <summary>
        /// Delegates to the active fallback. Otherwise it returns 32 whenever the base width is
        /// zero or negative, so an unsized image still takes space.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 109, 130, 113, 143, 104, 101, 132})]
        public override int getContentWidth()
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return this.listItemFallback.getContentWidth();
            }
            int contentWidth = base.getContentWidth();
            if (contentWidth <= 0)
            {
                return DEFAULT_SIZE;
            }
            return contentWidth;
        }

        /// <summary>
        /// When the base height is not positive, it uses 32 plus the top and bottom insets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 101, 130, 113, 143, 104, 101, 146})]
        public override int getOuterHeight()
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return this.listItemFallback.getOuterHeight();
            }
            int outerHeight = base.getOuterHeight();
            if (outerHeight <= 0)
            {
                return DEFAULT_SIZE + base.getTopInset() + base.getBottomInset();
            }
            return outerHeight;
        }

        /// <summary>
        /// Uses the same 32 fallback as getContentWidth, but for height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 105, 130, 113, 143, 104, 101, 132})]
        public override int getContentHeight()
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return this.listItemFallback.getContentHeight();
            }
            int contentHeight = base.getContentHeight();
            if (contentHeight <= 0)
            {
                return DEFAULT_SIZE;
            }
            return contentHeight;
        }

        [LineNumberTable(734)]
        public virtual java.awt.Image getImage()
        {
            return this.image;
        }

        [LineNumberTable(463)]
        public virtual bool isLoadComplete()
        {
            return this.loadComplete;
        }

        /// <summary>
        /// Two paths. When the load is not complete, or the target is at least half the source size
        /// on both axes, the image is drawn directly. Otherwise it is halved step by step into
        /// buffered images, which gives better quality than a single large reduction. The result is
        /// cached in scaledImage with its target size, and reused while the target size matches and
        /// the soft reference survives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 40, 162, 106, 106, 127, 12, 104,
                109, 100, 155, 113, 164, 114, 104, 143,
                162, 127, 8, 115, 101, 111, 162, 104,
                101, 101, 107, 114, 109, 143, 104, 127,
                5, 124, 111, 114, 123, 101, 102, 109,
                112, 110})]
        private void drawImage(java.awt.Image image, java.awt.Graphics g, int x, int y, int width, int height, java.awt.image.ImageObserver obs)
        {

            int width2 = image.getWidth(obs);
            int height2 = image.getHeight(obs);
            if (!this.isLoadComplete() || (width >= image.getWidth(obs) / 2 && height >= image.getHeight(obs) / 2))
            {

                java.awt.Graphics2D graphics2D = (java.awt.Graphics2D)g;
                object value = graphics2D.getRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION);
                int num = 0;
                // Bilinear interpolation is switched on only when the image is actually scaled and
                // no bilinear or bicubic hint is already set.
                if ((width != width2 || height != height2) && value != java.awt.RenderingHints.VALUE_INTERPOLATION_BICUBIC && value != java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR)
                {
                    graphics2D.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR);
                    num = 1;
                }
                g.drawImage(image, x, y, width, height, obs);
                // The earlier hint is put back only when there was a non-null earlier value.
                if (null != value && (0 != num))
                {
                    graphics2D.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, value);
                }
                return;
            }

            // The cache is matched by target size alone.
            if (null != this.scaledImageSize && this.scaledImageSize.width == width && this.scaledImageSize.height == height)
            {
                java.awt.Image image2 = (java.awt.Image)this.scaledImage.get();
                if (null != image2)
                {
                    g.drawImage(image2, x, y, obs);
                    return;
                }
            }
            // Example: a 400x300 source drawn at 90x60 collects 90x60, 180x120 and 360x240. The
            // next step is clamped to 400x300 and ends the loop. After reversing, the source is
            // drawn at 360x240, then at 180x120, then at 90x60.
            List<java.awt.Dimension> list = new List<java.awt.Dimension>();
            int num2 = width;
            int num3 = height;
            while (num2 < width2 || num3 < height2)
            {
                list.Add(new java.awt.Dimension(num2, num3));
                num2 = java.lang.Math.min(num2 * 2, width2);
                num3 = java.lang.Math.min(num3 * 2, height2);
            }
            list.Reverse();
            foreach (java.awt.Dimension current in list)
            {
                java.awt.image.BufferedImage bufferedImage = new java.awt.image.BufferedImage(current.width, current.height, 6);
                java.awt.Graphics2D graphics2D2 = (java.awt.Graphics2D)bufferedImage.getGraphics();
                graphics2D2.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_BILINEAR);
                graphics2D2.drawImage(image, 0, 0, current.width, current.height, null);
                image = bufferedImage;
            }
            this.scaledImage = new java.lang.@ref.SoftReference(image);
            this.scaledImageSize = new java.awt.Dimension(width, height);
            g.drawImage(image, x, y, obs);
        }

        /// <summary>
        /// Any exception from the look-and-feel lookup is swallowed, so callers must handle null.
        /// setImage then counts the icon width as 0, and paint skips the icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 178, 66, 136, 191, 13, 3, 194})]
        private static javax.swing.Icon getMissingImage()
        {
            if (null == ImageView.missingImage)
            {
                try
                {
                    ImageView.missingImage = (javax.swing.Icon)javax.swing.UIManager.getLookAndFeelDefaults().get("html.missingImage");
                }
                catch (System.Exception)
                {
                }
            }
            return ImageView.missingImage;
        }

        /// <summary>
        /// Same lazy, exception-swallowing lookup as getMissingImage. paint uses this icon while an
        /// image exists but is not ready.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 175, 162, 136, 191, 13, 3, 194})]
        private static javax.swing.Icon getPendingImage()
        {
            if (null == ImageView.pendingImage)
            {
                try
                {
                    ImageView.pendingImage = (javax.swing.Icon)javax.swing.UIManager.getLookAndFeelDefaults().get("html.pendingImage");
                }
                catch (System.Exception) { }
            }
            return ImageView.pendingImage;
        }

        /// <summary>
        /// Falls back to the source string when the ALT attribute is missing, and returns null when
        /// neither exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 245, 162, 115, 153})]
        private string getAltText()
        {
            if (base.getAttributes().isDefined((object)cytanor.html.css.HTML.Attribute.ALT))
            {
                return base.getAttributes().getAttribute((object)cytanor.html.css.HTML.Attribute.ALT).ToString();
            }
            return this.getImageSrc();
        }

        /// <summary>
        /// Returns at once if an image is already set. A DocumentImage in the icon attribute takes
        /// precedence over the src attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 10, 98, 137, 130, 104, 110, 168,
                118, 119, 114, 109, 113, 105, 104, 135,
                103, 110, 106, 194, 132, 110, 105, 106,
                162, 105, 237, 69, 132, 106, 162, 232,
                69, 103, 100, 110, 147, 127, 13, 119,
                146, 131, 138})]
        private void loadImage()
        {
            if (null != this.getImage())
            {
                return;
            }
            string src = this.getImageSrc();
            src = (null == src) ? null : src.Trim();
            java.net.URL baseUrl = this.getBaseUrl();
            // Without a cache reference: a DocumentImage with a URL and image moves the image into
            // the cache under that URL. One without a URL registers the image and stores the
            // returned key as its URL. With a cache reference, the image is used directly if
            // present, and otherwise its URL is fetched. Any case that does not return falls
            // through to fetching by src.
            if (this.getAttributes().isDefined(StyleConstants.IconAttribute))
            {
                cytanor.html.utils.DocumentImage di = (cytanor.html.utils.DocumentImage)this.getAttributes().getAttribute(StyleConstants.IconAttribute);
                if (null != di && null != di.getImageData())
                {
                    java.awt.Image image = di.getImageData().getImage();
                    if (!ImageCache.isCacheReference(di.getUrl()))
                    {
                        if (null != di.getUrl())
                        {
                            src = di.getUrl();
                            if (null != image)
                            {
                                di.removeChachedImage();
                                ImageCache.getStaticInstance().addImage(src, baseUrl, image);
                                this.setImage(image);
                                return;
                            }
                        }
                        else
                        {
                            if (null != image)
                            {
                                string text = ImageCache.getStaticInstance().registerImage(image);
                                di.setURL(text);
                                this.setImage(image);
                                return;
                            }
                            if(Logger.doesLog(2))
                            {
                                Logger.warning("Image load failed: empty document image.");
                            }
                        }
                    }
                    else
                    {
                        if (null != image)
                        {
                            this.setImage(image);
                            return;
                        }
                        src = di.getUrl();
                    }
                }
            }
            if (null != src)
            {
                SolrivikHtmlDocument.TimeoutProvider timeoutProvider = null;
                if (base.getDocument() is SolrivikHtmlDocument)
                {
                    timeoutProvider = ((SolrivikHtmlDocument)base.getDocument()).getTimeoutProvider();
                }
                // The fetch is non-blocking unless the render context blocks on image loading. The
                // observer is registered, so progress arrives through ImageHandler.
                this.fetcher = ImageCache.getStaticInstance().getImage(src, baseUrl, timeoutProvider, !this.getRenderContext().isBlockOnImageLoad(), this.imageObserver);
                // A status of at most 1 is reported to the render context as a pending load.
                if (null != this.fetcher && this.fetcher.getStatus() <= 1)
                {
                    this.getRenderContext().notifyImageLoad(this.fetcher);
                    return;
                }
            }
            else
            {
                // No source at all: setImage(null) sizes the view for its alt text.
                this.setImage(null);
            }
        }

        /// <summary>
        /// Does nothing while the view is detached. With an active fallback, the content takes the
        /// fallback's preferred size. Otherwise it starts from the intrinsic size, applies explicit
        /// CSS width and height against the layout's current size, and keeps the aspect ratio when
        /// only one of them is given. Negative results become 32. The min/max controls may then
        /// change only the width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 193, 162, 105, 130, 113, 127, 14,
                130, 151, 109, 100, 130, 104, 99, 99,
                121, 127, 5, 131, 121, 127, 5, 131,
                127, 4, 159, 24, 127, 4, 159, 24,
                127, 44, 127, 1, 127, 6, 179, 127,
                1, 127, 6, 147, 115, 127, 2})]
        public override void performLayoutWidth()
        {
            if (null == base.getParent())
            {
                return;
            }
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                base.setSizeContent((int)this.listItemFallback.getPreferredSpan(0), (int)this.listItemFallback.getPreferredSpan(1));
                return;
            }
            this.calculatedSize = new java.awt.Dimension(this.imageSize);
            cytanor.html.views.layouts.ILayouted iLayouted = (cytanor.html.views.layouts.ILayouted)base.getParent();
            if (null == iLayouted)
            {
                return;
            }
            cytanor.html.views.layouts.Layout layout = iLayouted.getLayout();
            bool flag = false;
            bool flag2 = false;
            if (null != base.getWidthUnit() && !base.getWidthUnit().isAuto() && null != layout)
            {
                this.calculatedSize.width = (int)base.getWidthUnit().calculateValue(layout.getCurrentWidth(), this);
                flag = true;
            }
            if (null != base.getHeightUnit() && !base.getHeightUnit().isAuto() && null != layout)
            {
                this.calculatedSize.height = (int)base.getHeightUnit().calculateValue(layout.getCurrentHeight(), this);
                flag2 = true;
            }
            // Only the width is explicit, so the height still holds the intrinsic height. Example:
            // a 200x100 image with width 50% of 300 = 150 gets height 150*100/200 = 75.
            if (flag && !flag2 && this.imageSize.width > 0 && this.calculatedSize.width > 0)
            {
                this.calculatedSize.height = this.calculatedSize.width * this.calculatedSize.height / this.imageSize.width;
            }
            // Only the height is explicit, so the width still holds the intrinsic width. Example:
            // a 200x100 image with height 50 gets width 200*50/100 = 100.
            if (flag2 && !flag && this.imageSize.height > 0 && this.calculatedSize.height > 0)
            {
                this.calculatedSize.width = this.calculatedSize.width * this.calculatedSize.height / this.imageSize.height;
            }
            this.displaySize = new java.awt.Dimension(this.calculatedSize.width >= 0 ? this.calculatedSize.width : DEFAULT_SIZE, this.calculatedSize.height >= 0 ? this.calculatedSize.height : DEFAULT_SIZE);
            // The controls apply only once the parent layout reports it is pre-layouted, and only
            // their width result is kept here.
            if (null != this.minMaxControl && ((cytanor.html.views.layouts.ILayouted)base.getParent()).getLayout().isPreLayouted())
            {
                java.awt.Dimension minMaxValues = this.minMaxControl.getMinMaxValues(true, this.displaySize.width, this.displaySize.height);
                this.displaySize.width = minMaxValues.width;
            }
            if (null != this.sizeLimitControl && ((cytanor.html.views.layouts.ILayouted)base.getParent()).getLayout().isPreLayouted())
            {
                java.awt.Dimension minMaxValues = this.sizeLimitControl.getMinMaxValues(true, this.displaySize.width, this.displaySize.height);
                this.displaySize.width = minMaxValues.width;
            }
            // The baseline sits at the bottom of the displayed image.
            base.setFirstLineBaseLine((short)this.displaySize.height);
            base.setSizeContent(this.displaySize.width, this.displaySize.height);
        }

        /// <summary>
        /// A predicted source wins over the element's SRC value, which is resolved through
        /// StyleResolver. Returns null when neither is present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 249, 162, 105, 136, 119, 100, 138})]
        protected internal virtual string getImageSrc()
        {
            if (this.predictedSource != null)
            {
                return this.predictedSource;
            }
            cytanor.html.parser.converter.UrlValue urlValue = (cytanor.html.parser.converter.UrlValue)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.SRC);
            if (null != urlValue)
            {
                return urlValue.getUrl();
            }
            return null;
        }

        /// <summary>
        /// Falls back to the document's base. This assumes the document is a SolrivikHtmlDocument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 13, 130, 105, 136, 109 })]
        private java.net.URL getBaseUrl()
        {
            if (null != this.baseURL)
            {
                return this.baseURL;
            }
            SolrivikHtmlDocument document = (SolrivikHtmlDocument)base.getDocument();
            return document.getBase();
        }

        /// <summary>
        /// Used to measure alt text. It prefers the text container's metrics and falls back to the
        /// default toolkit when there is no container.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 202, 66, 109})]
        private java.awt.FontMetrics getFontMetrics()
        {
            javax.swing.JEditorPane textContainer = this.getRenderContext().getTextContainer();
            return (null == textContainer) ? java.awt.Toolkit.getDefaultToolkit().getFontMetrics(ImageView.ALT_TEXT_FONT) : textContainer.getFontMetrics(ImageView.ALT_TEXT_FONT);
        }

        /// <summary>
        /// A size change sets status 2, recomputes the width and forces a layout. Otherwise only
        /// the rectangle from the last paint is repainted, which is a zero-size area before the
        /// first paint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 242, 129, 67, 100, 104, 103, 143,
                105, 130, 104, 100, 191, 22})]
        internal virtual void repaint(bool sizeChange)
        {
            if (sizeChange)
            {
                base.setStatus(2);
                this.performLayoutWidth();
                base.forceLayout(500L);
            }
            else
            {
                if (null == this.lastPaint)
                {
                    return;
                }
                java.awt.Container container = base.getContainer();
                if (null != container)
                {
                    container.repaint(this.lastPaint.x, this.lastPaint.y, this.lastPaint.width, this.lastPaint.height);
                }
            }
        }

        /// <summary>
        /// Does nothing while the view is detached. The order matters: loadImage may set the image
        /// and intrinsic size before HSPACE and VSPACE become margins and performLayoutWidth runs.
        /// minMaxControl is built only after that call, so the first layout pass runs without one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 25, 162, 137, 130, 104, 167, 119,
                119, 103, 119, 113, 151, 119, 113, 183,
                103, 120, 115, 151, 120, 115, 183, 135,
                120, 112, 136, 109, 110, 136})]
        protected internal override void setPropertiesFromAttributes(bool inline)
        {
            if (null == base.getParent())
            {
                return;
            }
            base.setPropertiesFromAttributes(false);
            this.loadImage();
            cytanor.html.parser.converter.IntegerValue integerValue = (cytanor.html.parser.converter.IntegerValue)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.VSPACE);
            cytanor.html.parser.converter.IntegerValue integerValue2 = (cytanor.html.parser.converter.IntegerValue)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.HSPACE);
            // HSPACE and VSPACE fill only those margins that CSS leaves unset or at zero. Example:
            // vspace 5 with margin-top 0 and margin-bottom 3px gives top 5 and bottom 3.
            if (null != integerValue)
            {
                cytanor.html.parser.converter.LengthUnit lengthUnit = (cytanor.html.parser.converter.LengthUnit)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.MARGIN_TOP);
                if (null == lengthUnit || lengthUnit.getValue() == 0f)
                {
                    base.getBox().setMargins().top = (int)integerValue.getInt();
                }
                cytanor.html.parser.converter.LengthUnit lengthUnit2 = (cytanor.html.parser.converter.LengthUnit)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.MARGIN_BOTTOM);
                if (null == lengthUnit2 || lengthUnit2.getValue() == 0f)
                {
                    base.getBox().setMargins().bottom = (int)integerValue.getInt();
                }
            }
            if (null != integerValue2)
            {
                cytanor.html.parser.converter.LengthUnit lengthUnit = (cytanor.html.parser.converter.LengthUnit)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.MARGIN_LEFT);
                if (null == lengthUnit || lengthUnit.getValue() == 0f)
                {
                    base.getBox().setMargins().left = (int)integerValue2.getInt();
                }
                cytanor.html.parser.converter.LengthUnit lengthUnit3 = (cytanor.html.parser.converter.LengthUnit)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.MARGIN_RIGHT);
                if (null == lengthUnit3 || lengthUnit3.getValue() == 0f)
                {
                    base.getBox().setMargins().right = (int)integerValue2.getInt();
                }
            }
            this.performLayoutWidth();
            cytanor.html.parser.converter.FloatValue floatValue = (cytanor.html.parser.converter.FloatValue)cytanor.html.css.StyleResolver.getAttributeValue(base.getElement(), cytanor.html.finder.AttributeFinder.FLOAT_ALIGN);
            // A center float value sets justification 1 instead of floating the image.
            if (null != floatValue && (sbyte)floatValue.getFloat() == cytanor.html.parser.converter.FloatValue.CENTER)
            {
                base.setJustification(1);
            }
            this.minMaxControl = new MinMaxControl(this);
            if (!this.minMaxControl.hasWHConstraint())
            {
                this.minMaxControl = null;
            }
        }

        /// <summary>
        /// Same setup as the constructor that takes a painter, but uses the base class's default
        /// painter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 114, 162, 234, 19, 200, 108, 232,
                72, 112, 104, 232, 81, 232, 70, 232,
                72, 127, 8})]
        public ImageView(javax.swing.text.Element elem) : base(elem)
        {
            this.scaledImageSize = null;
            this.lastPaint = new java.awt.Rectangle();
            this.loadComplete = false;
            this.imageSize = new java.awt.Dimension(DEFAULT_SIZE, DEFAULT_SIZE);
            this.calculatedSize = null;
            this.displaySize = null;
            this.gifDeltaBounds = null;
            this.showZoomIcon = false;
            this.imageObserver = new ImageHandler(this, elem.getDocument().getProperty(SolrivikHtmlDocument.PROPERTY_MEDIA) != (object)"print");
        }

        /// <summary>
        /// When the base width is not positive, it uses 32 plus the left and right insets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 97, 130, 113, 143, 104, 101, 146})]
        public override int getOuterWidth()
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return this.listItemFallback.getOuterWidth();
            }
            int outerWidth = base.getOuterWidth();
            if (outerWidth <= 0)
            {
                return DEFAULT_SIZE + base.getLeftInset() + base.getRightInset();
            }
            return outerWidth;
        }

        /// <summary>
        /// Axis 0 gives content width plus horizontal insets. Axis 2 depends on the vertical
        /// alignment code: 2 gives half the outer height, 5 and 7 give 0, and any other code gives
        /// the full outer height. Any other axis gives content height plus vertical insets.
        /// Example: outer height 50 with alignment 2 on axis 2 returns 25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 93, 130, 113, 144, 100, 151, 104,
                113, 151, 191, 6, 135, 139, 201})]
        public override float getPreferredSpan(int axis)
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return this.listItemFallback.getPreferredSpan(axis);
            }
            if (axis == 0)
            {
                return (float)(this.getContentWidth() + base.getLeftInset() + base.getRightInset());
            }
            if (axis == 2)
            {
                if (null != this.listItemFallback && this.listItemFallBackActive)
                {
                    return (float)(this.listItemFallback.getPreferredSpan(2) + base.getTopInset());
                }
                switch ((int)base.getAlignment(1))
                {
                    case 2:
                        return (float)(this.getOuterHeight() / 2);
                    case 5:
                    case 7:
                        return 0f;
                }
                return (float)(this.getOuterHeight());
            }
            return (float)(this.getContentHeight() + base.getTopInset() + base.getBottomInset());
        }

        /// <summary>
        /// A weight of 0 keeps the image at its preferred size when the parent distributes space.
        /// </summary>
        [LineNumberTable(228)]
        public override int getResizeWeight(int axis)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(236)]
        protected internal override IBoxPainter createBoxPainter()
        {
            return BoxPainter.createRootPainter(this);
        }

        /// <summary>
        /// Positions from the start to the end offset map to a zero-width caret rectangle. The end
        /// offset sits at the right edge and the other offsets at the left edge. Positions outside
        /// the range return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "javax.swing.text.BadLocationException" })]
        [LineNumberTable(new byte[]{159, 81, 66, 104, 104, 105, 104, 101,
                148, 104, 131})]
        public override java.awt.Shape modelToView(int pos, java.awt.Shape a, javax.swing.text.Position.Bias b)
        {
            int startOffset = base.getStartOffset();
            int endOffset = base.getEndOffset();
            if (pos >= startOffset && pos <= endOffset)
            {
                java.awt.Rectangle bounds = a.getBounds();
                if (pos == endOffset)
                {
                    bounds.x += bounds.width;
                }
                bounds.width = 0;
                return bounds;
            }
            return null;
        }

        /// <summary>
        /// Expects a Rectangle allocation. Any x left of its right edge maps to the start offset
        /// with forward bias, and anything else to the end offset with backward bias.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 77, 130, 104, 115, 106, 138, 106})]
        public override int viewToModel(float x, float y, java.awt.Shape a, javax.swing.text.Position.Bias[] biasReturn)
        {
            java.awt.Rectangle rectangle = (java.awt.Rectangle)a;
            if (x < (float)(rectangle.x + rectangle.width))
            {
                biasReturn[0] = javax.swing.text.Position.Bias.Forward;
                return base.getStartOffset();
            }
            biasReturn[0] = javax.swing.text.Position.Bias.Backward;
            return base.getEndOffset();
        }

        /// <summary>
        /// Skips invisible views, allocations outside the clip, and paints a painter cancels. It
        /// paints the box, records lastPaint, and checks the highlighter for a selection over this
        /// view. It then draws the image (or only the changed frame region), or else the fallback
        /// view, or an icon with alt text inside a bevel. A translucent selection overlay goes on
        /// top, and any clip changed for a frame region is restored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 73, 98, 105, 130, 104, 104, 141,
                130, 107, 130, 99, 191, 19, 116, 104,
                109, 159, 53, 176, 173, 104, 100, 119,
                105, 106, 109, 105, 105, 118, 127, 0,
                183, 228, 60, 233, 73, 100, 137, 191,
                40, 3, 195, 104, 105, 255, 25, 69,
                159, 57, 108, 123, 191, 11, 113, 142,
                130, 115, 112, 112, 108, 108, 105, 108,
                105, 101, 159, 7, 132, 101, 109, 191,
                10, 104, 108, 105, 114, 153, 156, 152,
                169, 108, 111, 111, 108, 111, 143, 136,
                105, 106, 127, 8, 105, 159, 14, 100,
                141})]
        public override void paint(java.awt.Graphics g, java.awt.Shape allocation)
        {
            if (base.getVisibility() != cytanor.html.parser.converter.VisibilityValue.VISIBLE)
            {
                return;
            }
            java.awt.Rectangle rectangle = g.getClipBounds();
            java.awt.Rectangle rectangle2 = (java.awt.Rectangle)allocation;
            if (null != rectangle && !rectangle.intersects(rectangle2))
            {
                return;
            }
            if (this.isCanceledByPainter(g, allocation))
            {
                return;
            }
            java.awt.Rectangle rectangle3 = null;
            // A frame region that covers the whole content area is treated like a full frame.
            // Otherwise the clip is limited to that region, and the old clip is saved in
            // rectangle3.
            if (null != this.gifDeltaBounds && (this.gifDeltaBounds.x != 0 || this.gifDeltaBounds.y != 0 || this.gifDeltaBounds.width != this.getContentWidth() || this.gifDeltaBounds.height != this.getContentHeight()))
            {
                rectangle3 = ((java.awt.Graphics2D)g).getClipBounds();
                ((java.awt.Graphics2D)g).setClip(rectangle2.x + base.getLeftInset() + this.gifDeltaBounds.x, rectangle2.y + base.getTopInset() + this.gifDeltaBounds.y, this.gifDeltaBounds.width, this.gifDeltaBounds.height);
            }

            base.getBox().paint(g, rectangle2, 0, this);

            // Recorded before drawing, so repaint(false) and the handler's frame repaints target
            // this allocation.
            this.lastPaint.setBounds(rectangle2);
            java.awt.Container container = base.getContainer();
            int num = 0;
            if (container is javax.swing.text.JTextComponent && !base.isMarker())
            {
                javax.swing.text.JTextComponent jTextComponent = (javax.swing.text.JTextComponent)container;
                javax.swing.text.Highlighter highlighter = jTextComponent.getHighlighter();
                if (highlighter is javax.swing.text.LayeredHighlighter)
                {
                    int startOffset = base.getStartOffset();
                    int endOffset = base.getEndOffset();
                    ((javax.swing.text.LayeredHighlighter)highlighter).paintLayeredHighlights(g, startOffset, endOffset, allocation, jTextComponent, this);
                    javax.swing.text.Highlighter.Highlight[] highlights = highlighter.getHighlights();
                    int num2 = highlights.Length;
                    int num3 = 0;
                    while (num3 < num2)
                    {
                        javax.swing.text.Highlighter.Highlight highlight = highlights[num3];
                        // A highlight overlaps when it ends after this view's start and begins
                        // before its end. Example: a view at 10 to 11 and a highlight at 5 to 11
                        // overlap.
                        if (highlight.getEndOffset() > startOffset && highlight.getStartOffset() < endOffset)
                        {
                            num = 1;
                        }
                        num3++;
                    }
                }
            }
            bool imageReady = false;
            java.awt.Image currentImage = this.getImage();
            try
            {
                // Requires positive dimensions and a completed load. A SecurityException leaves
                // imageReady false, so the placeholder is drawn.
                imageReady = null != currentImage && currentImage.getWidth(this.imageObserver) > 0 && currentImage.getHeight(this.imageObserver) > 0 && this.isLoadComplete();
            }
            catch (java.lang.SecurityException)
            {
            }
            if (imageReady)
            {
                if (null == this.gifDeltaBounds)
                {
                    this.drawImage(currentImage, g, rectangle2.x + base.getLeftInset(), rectangle2.y + base.getTopInset(), this.getContentWidth(), this.getContentHeight(), this.imageObserver);
                }
                else
                {
                    g.drawImage(currentImage, rectangle2.x + base.getLeftInset() + this.gifDeltaBounds.x, rectangle2.y + base.getTopInset() + this.gifDeltaBounds.y, this.gifDeltaBounds.width, this.gifDeltaBounds.height, this.imageObserver);
                }
                if (this.showZoomIcon)
                {
                    // Green marks auto-scale mode off and red marks it on.
                    g.setColor((null == this.sizeLimitControl) ? java.awt.Color.GREEN : java.awt.Color.RED);
                    g.fillRect(rectangle2.x + base.getLeftInset(), rectangle2.y + base.getTopInset(), 20, 20);
                }
            }
            else
            {
                // The fallback paints instead of the placeholder, and the method returns before
                // the selection overlay.
                if (null != this.listItemFallback && this.listItemFallBackActive)
                {
                    this.listItemFallback.paint(g, allocation);
                    return;
                }
                // Pending icon while an image exists but is not ready; missing icon when there is
                // none.
                javax.swing.Icon icon = (null != currentImage) ? ImageView.getPendingImage() : ImageView.getMissingImage();
                int num4 = rectangle2.y + base.getTopInset();
                int num5 = rectangle2.x + base.getLeftInset();
                int num6 = num5 + this.getContentWidth();
                int num7 = num4 + this.getContentHeight();
                string altText = this.getAltText();
                if (null != icon || null != altText)
                {
                    java.awt.Shape clip = g.getClip();
                    if (null != clip)
                    {
                        // Text and icon are clipped to the content box intersected with the
                        // current clip, and the old clip is restored afterwards.
                        g.setClip(new java.awt.Rectangle(num5, num4, num6 - num5, num7 - num4).intersection(clip.getBounds()));
                    }
                    int num8 = 0;
                    if (null != icon)
                    {
                        num8 += icon.getIconWidth();
                        icon.paintIcon(base.getContainer(), g, rectangle2.x + base.getLeftInset(), rectangle2.y + base.getTopInset());
                    }
                    if (null != altText)
                    {
                        g.setFont(ImageView.ALT_TEXT_FONT);
                        java.awt.FontMetrics fontMetrics = g.getFontMetrics();
                        if (0 != num && null != base.getRenderContext().getTextContainer())
                        {
                            g.setColor(base.getRenderContext().getTextContainer().getSelectedTextColor());
                        }
                        else
                        {
                            g.setColor(((cytanor.html.parser.converter.ColorValue)cytanor.html.finder.AttributeFinder.COLOR.getAttributeValue(this)).getValue());
                        }
                        // Alt text starts right of the icon, with its baseline one font height
                        // below the content top.
                        g.drawString(altText, num5 + num8, num4 + fontMetrics.getHeight());
                    }
                    g.setClip(clip);
                }
                // Dark top and left edges with light bottom and right edges give the placeholder a
                // sunken bevel.
                g.setColor(cytanor.html.utils.ColorUtils.get3DDark());
                g.drawLine(num5, num4, num6, num4);
                g.drawLine(num5, num4, num5, num7);
                g.setColor(cytanor.html.utils.ColorUtils.get3DLight());
                g.drawLine(num5, num7, num6, num7);
                g.drawLine(num6, num4, num6, num7);
            }
            if (0 != num)
            {
                javax.swing.text.JTextComponent textComponent = (javax.swing.text.JTextComponent)container;
                java.awt.Color selectionColor = textComponent.getSelectionColor();
                // Alpha 128 of 255 makes the selection color half transparent over the content.
                java.awt.Color color = new java.awt.Color(selectionColor.getRed(), selectionColor.getGreen(), selectionColor.getBlue(), 128);
                g.setColor(color);
                g.fillRect(rectangle2.x + base.getLeftInset(), rectangle2.y + base.getTopInset(), this.getContentWidth(), this.getContentHeight());
            }
            if (null != rectangle3)
            {
                ((java.awt.Graphics2D)g).setClip(rectangle3);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 200, 98, 104, 106})]
        public override void performPreLayout()
        {
            base.setStatusLocal(1);
            base.setStatus(1);
        }

        /// <summary>
        /// Uses calculatedSize, or imageSize if performLayoutWidth has not run. Unlike
        /// performLayoutWidth, the min/max controls here replace both width and height. Returns a
        /// rectangle at the origin with the final size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 198, 130, 136, 127, 8, 127, 1,
                191, 10, 127, 1, 159, 10, 115, 159,
                0})]
        public override java.awt.Rectangle performLayout(bool hard)
        {
            base.setStatusLocal(0);
            this.displaySize = new java.awt.Dimension(this.calculatedSize == null ? this.imageSize : this.calculatedSize);
            if (null != this.minMaxControl && ((cytanor.html.views.layouts.ILayouted)base.getParent()).getLayout().isPreLayouted())
            {
                this.displaySize = this.minMaxControl.getMinMaxValues(false, this.displaySize.width, this.displaySize.height);
            }
            if (null != this.sizeLimitControl && ((cytanor.html.views.layouts.ILayouted)base.getParent()).getLayout().isPreLayouted())
            {
                this.displaySize = this.sizeLimitControl.getMinMaxValues(false, this.displaySize.width, this.displaySize.height);
            }
            base.setFirstLineBaseLine((short)this.displaySize.height);
            base.setSizeContent(this.displaySize.width, this.displaySize.height);
            return new java.awt.Rectangle(this.displaySize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(872)]
        public override string ToString()
        {
            return new java.lang.StringBuilder().append("IMG: ").append(this.getImageSrc()).toString();
        }

        /// <summary>
        /// Does nothing while the fallback is active. The offset is the content height minus the
        /// intrinsic image height, with 32 used when there is no image. Alignment 8 uses the full
        /// offset, 2 uses half of it and 7 uses 0; other codes leave the earlier offset in place. A
        /// zero or negative difference resets the offset to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 171, 130, 113, 130, 104, 104, 100,
                135, 255, 1, 70, 227, 59, 99, 105,
                159, 16, 168, 102, 102, 159, 23, 105,
                131, 107, 131, 104, 229, 69, 136})]
        public override void performLayoutVAlign(int baseline)
        {
            if (null != this.listItemFallback && this.listItemFallBackActive)
            {
                return;
            }
            int contentHeight = this.getContentHeight();
            java.awt.Image image = this.getImage();
            int num = DEFAULT_SIZE;
            if (null != image)
            {
                try
                {
                    num = image.getHeight(this.imageObserver);
                }
                catch (java.lang.SecurityException)
                {
                    if(Logger.doesLog(1))
                    {
                        Logger.error(new java.lang.StringBuilder().append("Unable to display image '").append(this.getImageSrc()).append("' due to security restrictions").toString());
                    }
                    this.setImage(null);
                }
            }
            // Example: content height 100 and image height 60 give 40, so alignment 2 offsets the
            // image by 20.
            int num3 = contentHeight - num;
            if (num3 > 0)
            {
                switch ((int)base.getAlignment(1))
                {
                    case 8:
                        base.setContentVerticalOffset(num3);
                        break;
                    case 2:
                        base.setContentVerticalOffset(num3 / 2);
                        break;
                    case 7:
                        base.setContentVerticalOffset(0);
                        break;
                }
                return;
            }
            base.setContentVerticalOffset(0);
        }

        [LineNumberTable(977)]
        public virtual java.net.URL getUrl()
        {
            return this.url;
        }

        /// <summary>
        /// Detaching removes the observer from the fetcher, so load updates no longer reach this
        /// view. Attaching with no image makes any fallback view a child of this view and activates
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 152, 98, 104, 108, 178, 116, 109,
                136})]
        public override void setParent(javax.swing.text.View parent)
        {
            base.setParent(parent);
            if (null == parent && null != this.fetcher)
            {
                this.fetcher.removeObserver(this.imageObserver);
            }
            if (null != parent && null != this.listItemFallback && null == this.image)
            {
                this.listItemFallback.setParent(this);
                this.listItemFallBackActive = true;
            }
        }

        [LineNumberTable(1016)]
        public virtual bool isAutoScaleMode()
        {
            return (null != this.sizeLimitControl);
        }

        /// <summary>
        /// Repaints only the last painted area; no relayout follows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 142, 65, 67, 104, 106})]
        public virtual void setZoomIconVisible(bool show)
        {
            this.showZoomIcon = show;
            this.repaint(false);
        }

        /// <summary>
        /// Handles only extended document events whose structure-change range touches this view's
        /// offsets. For each attribute edit on this element, it reapplies the base class
        /// properties, which does not reload the image, and sets status 2. If display or float
        /// changed, the parent is detached and reattached to its own parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{158, 140, 98, 108, 104, 127, 5, 130,
                104, 127, 0, 127, 3, 105, 111, 104,
                104, 155, 105, 106, 105, 170, 134})]
        public override void changedUpdate(javax.swing.@event.DocumentEvent e, java.awt.Shape a, javax.swing.text.ViewFactory f)
        {
            if (e is SolrivikHtmlDocument.ExtendedDocuementEvent)
            {
                SolrivikHtmlDocument.ExtendedDocuementEvent extendedDocuementEvent = (SolrivikHtmlDocument.ExtendedDocuementEvent)e;
                if (extendedDocuementEvent.getStructureChangeStart() > base.getEndOffset() || extendedDocuementEvent.getStructureChangeStart() + extendedDocuementEvent.getStructureChangeLen() < base.getStartOffset())
                {
                    return;
                }
                java.util.Iterator iterator = extendedDocuementEvent.getAllChanges().iterator();
                while (iterator.hasNext())
                {
                    javax.swing.undo.UndoableEdit undoableEdit = (javax.swing.undo.UndoableEdit)iterator.next();
                    if (undoableEdit is cytanor.html.@event.AttributeUndoableEdit && ((cytanor.html.@event.AttributeUndoableEdit)undoableEdit).getElement() == base.getElement())
                    {
                        int display = base.getDisplay();
                        int num = (0 != base.getFloat()) ? 1 : 0;
                        base.setPropertiesFromAttributes(false);
                        base.setStatus(2);
                        if (base.getDisplay() != display || ((0 != base.getFloat()) ? 1 : 0) != num)
                        {
                            javax.swing.text.View parent = base.getParent();
                            javax.swing.text.View parent2 = parent.getParent();
                            parent.setParent(null);
                            parent.setParent(parent2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The static accessors from here on give ImageHandler access to private state. setImageOf
        /// goes through setImage, while the setters for load state, size and frame region write the
        /// fields directly.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static java.awt.Dimension getImageSizeOf(ImageView view)
        {
            return view.imageSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static void setImageOf(ImageView view, java.awt.Image image)
        {
            view.setImage(image);
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static java.awt.Dimension setImageSizeOf(ImageView view, java.awt.Dimension imageSize)
        {
            return view.imageSize = imageSize;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(new byte[]{159, 126, 65, 67})]
        internal static bool setLoadCompleteOf(ImageView view, bool loadComplete)
        {
            return (view.loadComplete = loadComplete);
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static RemoteImage getFetcherOf(ImageView view)
        {
            return view.fetcher;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static java.awt.Rectangle setGifDeltaBoundsOf(ImageView view, java.awt.Rectangle gifDeltaBounds)
        {
            return view.gifDeltaBounds = gifDeltaBounds;
        }

        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(64)]
        internal static java.awt.Rectangle getLastPaintOf(ImageView view)
        {
            return view.lastPaint;
        }

        [LineNumberTable(99)]
        static ImageView()
        {
            // Plain sans-serif font at 10 points, used for all alt text.
            ImageView.ALT_TEXT_FONT = new java.awt.Font("Sans Serif", java.awt.Font.PLAIN, 10);
        }
    }
}
