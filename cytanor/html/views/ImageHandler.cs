/*
 * Turns AWT image-loading notifications for one ImageView into changes to the view's image, its
 * intrinsic size, its load state and the region of the latest animation frame, followed by
 * relayouts or partial repaints. It reaches the view's private state only through ImageView's
 * static accessor methods, and it reports finished or failed loads to the view's render context
 * together with the view's fetcher. Its return value tells the image producer whether to keep
 * sending updates. The answer is false once the view is detached, the load fails or the whole
 * image (ALLBITS) has arrived, and true otherwise.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.html.views
{
    /// <summary>
    /// Observer created by each ImageView constructor. It keeps its view for its whole life, and
    /// its animation flag is fixed when it is built.
    /// </summary>
    [Implements(new string[] { "cytanor.html.image.AnimationObserver" })]
    internal class ImageHandler : java.lang.Object, cytanor.html.image.AnimationObserver, java.awt.image.ImageObserver
    {
        // Returned unchanged by doAnimate. ImageView sets it by comparing the document's media
        // property with "print".
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private bool animate;
        [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
        internal ImageView view;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158,
            235,
            97,
            67,
            112,
            104
        })]
        public ImageHandler(ImageView iv, bool doAnimate)
        {
            this.view = iv;
            this.animate = doAnimate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            158,
            233,
            130,
            109,
            107,
            107,
            113,
            109,
            109,
            116,
            173,
            110,
            163,
            127,
            22,
            135,
            101,
            127,
            38,
            237,
            69,
            106,
            110,
            109,
            124,
            195,
            170,
            110,
            110,
            101,
            159,
            38,
            144,
            121,
            110,
            110,
            101,
            223,
            18,
            124,
            112,
            102,
            142
        })]
        public virtual bool imageUpdate(java.awt.Image img, int flags, int x, int y, int newWidth, int newHeight)
        {
            java.awt.Image image = this.view.getImage();
            // Bits 1 and 2 are the ImageObserver WIDTH and HEIGHT flags; newWidth and newHeight
            // carry meaning only when the matching bit is set.
            bool newWidthCheck = 0 != ( flags & 1);
            bool newHeightCheck = 0 != (flags & 2);
            // 192 combines ERROR and ABORT. A different non-null image that arrives without
            // failure replaces the view's image. setImageOf goes through setImage, which
            // remeasures imageSize, so a relayout follows only when that measured size differs
            // from the old one.
            if (img != null && image != img && (flags & 192) == 0)
            {
                java.awt.Dimension imageSize = ImageView.getImageSizeOf(this.view);
                ImageView.setImageOf(this.view, img);
                if (!imageSize.equals(ImageView.getImageSizeOf(this.view)))
                {
                    this.view.repaint(true);
                }
            }
            // A detached view asks for no further notifications for this image.
            if (this.view.getParent() == null)
            {
                return false;
            }
            // Example: WIDTH set with newWidth 120 while imageSize is 32x32 makes sizeChanged
            // true; the new size is then 120x32, because HEIGHT is not set.
            bool sizeChanged = (newWidthCheck && newWidth != ImageView.getImageSizeOf(this.view).width ||
                newHeightCheck && newHeight != ImageView.getImageSizeOf(this.view).height);
            if (newWidthCheck || newHeightCheck)
            {
                if (sizeChanged)
                {
                    ImageView.setImageSizeOf(this.view, new java.awt.Dimension((!newWidthCheck) ? ImageView.getImageSizeOf(this.view).width : newWidth,
                        (!newHeightCheck) ? ImageView.getImageSizeOf(this.view).height : newHeight));
                    this.view.repaint(true);
                }
            }
            // On ERROR or ABORT the image is dropped, the render context is told that the load has
            // ended, and updates stop.
            if ((flags & 192) != 0)
            {
                ImageView.setLoadCompleteOf(this.view, false);
                ImageView.setImageOf(this.view, null);
                this.view.getRenderContext().notifyImageLoadDone(ImageView.getFetcherOf(this.view));
                return false;
            }
            // 48 combines FRAMEBITS and ALLBITS, meaning a frame or the whole image is ready to
            // draw.
            if ((flags & 48) != 0)
            {
                // An update at origin 0,0 counts as a full frame. Clearing the delta bounds makes
                // paint draw the whole image, and a relayout runs only if the size changed.
                if (x == 0 && y == 0)
                {
                    ImageView.setGifDeltaBoundsOf(this.view, null);
                    if (sizeChanged)
                    {
                        ImageView.setImageSizeOf(this.view, new java.awt.Dimension((!newWidthCheck) ? ImageView.getImageSizeOf(this.view).width : newWidth,
                        (!newHeightCheck) ? ImageView.getImageSizeOf(this.view).height : newHeight));
                    }
                    this.view.repaint(sizeChanged);
                }
                else
                {
                    // Any other origin records just the changed region. Only that region is
                    // repainted, offset by the view's last painted position, and the repaint is
                    // skipped when the view has no container.
                    ImageView.setGifDeltaBoundsOf(this.view, new java.awt.Rectangle(x, y, newWidth, newHeight));
                    if (ImageView.getLastPaintOf(this.view) != null)
                    {
                        java.awt.Container container = this.view.getContainer();
                        if (container != null)
                        {
                            container.repaint(ImageView.getLastPaintOf(this.view).x + x, ImageView.getLastPaintOf(this.view).y + y, newWidth, newHeight);
                        }
                    }
                }
                this.view.getRenderContext().notifyImageLoadDone(ImageView.getFetcherOf(this.view));
                ImageView.setLoadCompleteOf(this.view, true);
                // Returns false when ALLBITS is set, ending updates for a complete image. A plain
                // frame returns true, so an animation keeps receiving frames.
                return ( ( flags & 32 ) != 0 ? 0 : 1 ) != 0;
            }
            else
            {
                // SOMEBITS alone marks the load as incomplete, so paint keeps showing the pending
                // icon instead of the partial image.
                if ((flags & 8) != 0)
                {
                    ImageView.setLoadCompleteOf(this.view, false);
                }
                return ( ( flags & 32 ) != 0 ? 0 : 1 ) != 0;
            }
        }

        [LineNumberTable(725)]
        public virtual bool doAnimate()
        {
            return this.animate;
        }
    }
}
