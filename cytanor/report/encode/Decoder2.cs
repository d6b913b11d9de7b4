/*
 * Base for pictures that subclasses render with Graphics2D instead of decoding into pixels.
 * getUsedWidth and getUsedHeight size the object box from its grow and shrink flags or formulas,
 * getScaling turns a scaling option into x and y factors, and getDrawPosition places the picture
 * inside the box by its alignment. decodeImage makes a transparent image, fills in settings that
 * fit the whole picture, and hands both to the subclass's draw; the base class getImage calls it
 * and caches the result.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using java.awt;
using java.awt.geom;
using java.awt.image;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report;

namespace cytanor.report.encode {
    /// <summary>
    /// Base for vector pictures that are drawn rather than decoded into pixels, scaled and aligned
    /// with the grow and shrink settings.
    /// </summary>
    [SourceFile("SourceFile")]
    public abstract class Decoder2 : PictureDecoderBase
    {
        
        #region Constructors
        /// <summary>
        /// Grow, from the flag or a formula that evaluates true, widens the object to maxWidth, and
        /// the result is then clipped to drawableWidth. Without shrink the result never falls below
        /// the object's own width capped at maxWidth. Width 500, drawable 300, max 800, no grow and
        /// no shrink: min(300, 500) is 300, then max(300, min(500, 800)) returns 500. With shrink
        /// it returns 300.
        /// </summary>
        [LineNumberTable(new byte[] {159, 99, 98, 104, 120, 163, 105, 152, 182})] [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public int getUsedWidth(PictureProperties blob, int drawableWidth, int maxWidth){
            var WidthOfObject = blob.getWidth();
            if (blob.isCanGrow() || FormulaEvaluator.EvaluateBool(blob.getCanGrowFormula(), false, null))
            {
                WidthOfObject = maxWidth;
            }
            var RealWidth = global::System.Math.Min(drawableWidth, WidthOfObject);
            if (!blob.isCanShrink() && !FormulaEvaluator.EvaluateBool(blob.getCanShrinkFormula(), false, null))
            {
                return global::System.Math.Max(RealWidth, global::System.Math.Min(blob.getWidth(), maxWidth));
            }
            return RealWidth;
        }

        /// <summary>
        /// Keeps the raw picture bytes in the base class; nothing is drawn until an image is
        /// requested.
        /// </summary>
        [LineNumberTable(new byte[] {159, 134, 130, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Decoder2(byte[] buffer, int offset, int length)
          : base(buffer, offset, length)
        {
        }
        #endregion
        
        #region Methods
        [LineNumberTable(new byte[] {159, 121, 98, 104, 200, 141, 159, 14, 104, 99,
            134, 104, 104, 134, 104, 105, 134, 105, 104, 134, 105, 105, 131, 104,
            136, 101, 133, 131, 131, 104, 99, 227, 70})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public Point2D.Double getScaling(PictureProperties blob, int docWidth, int docHeight)
        {
            // Each factor is the object size divided by the picture size; options not matched
            // below leave both at 1. The division is in double, so a docWidth or docHeight of 0
            // gives infinity or NaN and does not throw.
            var width = (double) blob.getWidth();
            var height = (double) blob.getHeight();
            double scaleX = 1;
            double scaleY = 1;
            switch (blob.getScalingOption()) {
            // Option 5 fits height and keeps the aspect ratio.
            case 5:
                scaleY = height / docHeight;
                scaleX = scaleY;
                break;
            // Option 0 stretches each axis on its own, so the aspect ratio may change: 3000x1500
            // over 200x200 gives 15 and 7.5.
            case 0:
                scaleX = width / docWidth;
                scaleY = height / docHeight;
                break;
            // Options 2 and 3 fit one axis and take the stored rendering factor for the other.
            case 2:
                scaleX = width / docWidth;
                scaleY = blob.getHeightRenderingFactor();
                break;
            case 3:
                scaleX = blob.getWidthRenderingFactor();
                scaleY = height / docHeight;
                break;
            // Option 1 ignores the picture size and takes both stored rendering factors.
            case 1:
                scaleX = blob.getWidthRenderingFactor();
                scaleY = blob.getHeightRenderingFactor();
                break;
            // Option 6 uses the smaller factor so the whole picture fits with its aspect kept:
            // 2000x1000 into 1000x1000 gives 0.5 on both axes.
            case 6:
                scaleX = width / docWidth;
                scaleY = height / docHeight;
                if (scaleX < scaleY) {
                    scaleY = scaleX;
                } else {
                    scaleX = scaleY;
                }
                break;
            // Option 4 fits width and keeps the aspect ratio.
            case 4:
                scaleX = scaleY = width / docWidth;
                break;
            }
            return new Point2D.Double(scaleX, scaleY);
        }
        
        /// <summary>
        /// Same rules as getUsedWidth, on the vertical axis: grow takes maxHeight, the result is
        /// clipped to drawableHeight, and without shrink it never drops below the object height
        /// capped at maxHeight.
        /// </summary>
        [LineNumberTable(new byte[] {159, 105, 66, 104, 120, 163, 105, 152, 182})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public int getUsedHeight(PictureProperties blob, int drawableHeight, int maxHeight){
            var HeightOfObject = blob.getHeight();
            if (blob.isCanGrow() || FormulaEvaluator.EvaluateBool(blob.getCanGrowFormula(), false, null))
            {
                HeightOfObject = maxHeight;
            }
            var RealHeight = global::System.Math.Min(drawableHeight, HeightOfObject);
            if (!blob.isCanShrink() && !FormulaEvaluator.EvaluateBool(blob.getCanShrinkFormula(), false, null))
            {
                return global::System.Math.Max(RealHeight, global::System.Math.Min(blob.getHeight(), maxHeight));
            }
            return RealHeight;
        }
        
        /// <summary>
        /// Returns the offset of the picture's top-left corner inside the object box, starting at
        /// 0,0. The offset turns negative when the picture is larger than the box and shrinking
        /// does not apply. With right alignment, box 100 and picture 300 give x = -200.
        /// </summary>
        [LineNumberTable(new byte[] {159, 93, 98, 167, 104, 156, 134, 165, 164, 190,
            106, 110, 106, 234, 70, 104, 156, 134, 165, 134, 156, 195, 106, 110, 106,
            202})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public Point getDrawPosition(PictureProperties blob, int docWidth, int docHeight, int maxWidth, int maxHeight)
        {
            var result = new Point();
            var objectWidth = blob.getWidth();
            // Grow enlarges the object width toward the picture width, capped at maxWidth.
            if (blob.isCanGrow() || FormulaEvaluator.EvaluateBool(blob.getCanGrowFormula(), false, null))
				if (docWidth > objectWidth)
					if (docWidth <= maxWidth)
						objectWidth = docWidth;
					else
						objectWidth = maxWidth;
            // When shrinking applies and the picture fits, the object hugs it, so no horizontal
            // offset is needed.
            if ((blob.isCanShrink() || FormulaEvaluator.EvaluateBool(blob.getCanShrinkFormula(), false, null)) && docWidth <= objectWidth)
            {
            }
            else {
                // Alignment 2 centres and 3 aligns to the far edge; any other value leaves x at 0.
                // Centring box 600 over picture 200 gives (600-200)/2 = 200, and integer division
                // drops any odd pixel.
                if (blob.getHorAlign() == 2) {
                    result.x = (objectWidth - docWidth) / 2;
                } else {
                    if (blob.getHorAlign() == 3) {
                        result.x = objectWidth - docWidth;
                    }
                }
            }
            // The height is taken fresh from blob, so the width adjustment above does not carry
            // over.
            var objectHeight = blob.getHeight();
            if ((blob.isCanGrow() || FormulaEvaluator.EvaluateBool(blob.getCanGrowFormula(), false, null)) && docHeight > objectHeight)
            {
                if (docHeight <= maxHeight)
                    objectHeight = docHeight;
                else
                    objectHeight = maxHeight;
            }
            else if ((blob.isCanShrink() || FormulaEvaluator.EvaluateBool(blob.getCanShrinkFormula(), false, null)) && docHeight < objectHeight)
            {
                // Shrinking fits the object to the picture, so no vertical offset applies.
                return result;
            }
            // Vertical alignment uses the same codes as horizontal: 2 centres, 3 aligns to the
            // bottom, and anything else stays at the top.
            if (blob.getVerAlign() == 2)
            {
                result.y = (objectHeight - docHeight) / 2;
            }
            else
            {
                if (blob.getVerAlign() == 3)
                {
                    result.y = objectHeight - docHeight;
                }
            }
            return result;
        }
        
        [LineNumberTable(new byte[] {159, 125, 66, 106, 103, 107, 107, 104, 113})] [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Image decodeImage(int width, int height) {
            // Type 2 is BufferedImage.TYPE_INT_ARGB, so areas not drawn stay transparent.
            var bufferedImage = new BufferedImage(width, height, 2);
            // Fresh default properties are used, so the caller's picture settings never reach this
            // render.
            PictureProperties pictureProperties = new DefaultPictureProperties();
            // Sizes are given at 15 units per pixel, the same unit getWidth reports; option 6 fits
            // the whole picture in the box.
            pictureProperties.setWidth(width*15);
            pictureProperties.setHeight(height*15);
            pictureProperties.setScalingOption(6);
            // The graphics context draws straight into bufferedImage, so whatever draw paints
            // becomes the returned image.
            draw(bufferedImage.createGraphics(), pictureProperties, width, height);
            return bufferedImage;
        }

        /// <summary>
        /// Implemented by subclasses to paint the picture; decodeImage passes the target width and
        /// height in pixels as the last two arguments.
        /// </summary>
        public abstract Point draw(Graphics2D gd, PictureProperties pp, int i1, int i2);

        public abstract void reset();

        [LineNumberTable(252)] [MethodImpl(MethodImplOptions.NoInlining)]
        public override Image createThumbnail(int maxWidth, int maxHeight) {
            // Draws fresh at the thumbnail size, bypassing the cached image.
            return decodeImage(maxWidth, maxHeight);
        }

        /// <summary>
        /// Overrides the base default of false for every drawn picture.
        /// </summary>
        [LineNumberTable(258)]
        public override bool isAutoScaledAndAligned() => true;

        public abstract bool isFinished();

        /// <summary>
        /// Leaves buffer, offset and length unset; only the base constructor's hash reset runs.
        /// </summary>
        [LineNumberTable(new byte[] {159, 136, 66, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal Decoder2()
        {
            
        }
        #endregion
    }
}
