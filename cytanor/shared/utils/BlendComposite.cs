/*
 * Blends a source raster into a destination raster under one of 34 named modes, with an overall
 * opacity, an optional mask whose alpha replaces the source alpha, and an optional backdrop that
 * stands in for the destination. BlendComposite holds these settings; its derive methods return
 * either the same instance or an adjusted copy, and it answers equals and hashCode on mode and
 * alpha alone. BlendingContext reads those settings each time compose is called and walks the
 * pixels row by row. It unpacks each pixel into four channel slots, hands them to a Blender, then
 * mixes the blended colour with the destination using the source-over alpha formulas in alphaOf
 * and channelOf. BlendingMode gives every mode a byte id from 1 to 34, and getBlendingMode maps an
 * unknown id back to NORMAL.
 */
using System.Runtime.CompilerServices;
using cytanor.cache.image;
using cytanor.logging;
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.image;
using java.lang;
using java.util;

namespace cytanor.shared.utils
{
    /// <summary>
    /// Implements the AWT Composite interface. Mode and alpha are fixed at construction, while the
    /// mask and the backdrop can be swapped later through their setters.
    /// </summary>
    [SourceFile("SourceFile")]
    public class BlendComposite : Object, Composite
    {
        /// <summary>
        /// Static, so one switch is shared by every instance. It only decides whether compose
        /// writes a warning, with a stack trace, when a mask or backdrop does not cover the area
        /// being composed; it never changes any pixel results.
        /// </summary>
        public static bool ISDEBUG;

        /// <summary>
        /// Opacity in the closed range 0 to 1, checked once in the constructor. compose multiplies
        /// each source alpha by it, so 0.5 halves the source's weight in the mix.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private float alpha;
        
        /// <summary>
        /// Optional image whose per-pixel alpha replaces the source alpha in compose. It is read at
        /// the same offset as the destination raster, so it has to be at least as large as that
        /// offset plus the composed area, or it is skipped.
        /// </summary>
        private BufferedImage mask;
        
        /// <summary>
        /// Optional image that replaces the destination pixel as the blend partner wherever the
        /// source is not fully transparent. It is located the same way as the mask.
        /// </summary>
        private BufferedImage backdrop;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private BlendingMode mode;
        
        private BlendingContext context;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlendComposite(BlendingMode mode) : 
            this(mode, 1f)
        {
        }

        /// <summary>
        /// Chained to by the one-argument constructor with an opacity of 1, so an instance built
        /// without an alpha is fully opaque.
        /// </summary>
        [ThrowsAttribute(new string[] {"java.lang.IllegalArgumentException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BlendComposite(BlendingMode mode, float alpha) : base()
        {
            context = null;
            this.mode = mode;
            // Bounds are inclusive: 0 and 1 are both accepted, while something like 1.01f or -0.1f
            // throws before the field is set.
            if (alpha < 0 || alpha > 1)
            {
                throw new IllegalArgumentException("alpha must be comprised between 0.0f and 1.0f");
            }

            this.alpha = alpha;
        }

        public virtual float getAlpha()
        {
            return alpha;
        }

        public virtual BufferedImage getMask()
        {
            return mask;
        }

        public virtual BlendingMode getMode()
        {
            return mode;
        }

        public virtual void setMaskImage(BufferedImage image)
        {
            mask = image;
        }

        public virtual void setBackdrop(BufferedImage backdrop)
        {
            this.backdrop = backdrop;
        }

        public virtual BufferedImage getBackdrop()
        {
            return backdrop;
        }

        /// <summary>
        /// Static factories that do nothing beyond calling the matching constructor. The
        /// two-argument one therefore throws on the same out-of-range alpha.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BlendComposite getInstance(BlendingMode mode)
        {
            return new BlendComposite(mode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BlendComposite getInstance(BlendingMode mode, float alpha)
        {
            return new BlendComposite(mode, alpha);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BlendComposite derive(BlendingMode mode)
        {
            // An unchanged mode returns the same object, so callers cannot rely on getting a fresh
            // copy back.
            if (getMode() == mode)
            {
                return this;
            }

            // The new instance keeps only the mode and alpha. Its mask and backdrop start as null
            // and are not carried over from this one.
            return new BlendComposite(mode, getAlpha());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BlendComposite derive(int maskWidth, int maskHeight)
        {
            // Returns this when there is no mask to resize or when the mask already has the
            // requested size. For example, a 100x50 mask asked for 100x50 comes back unchanged.
            if (mask == null || mask.getWidth() == maskWidth && mask.getHeight() == maskHeight)
            {
                return this;
            }

            // Only the mode, the alpha and the rescaled mask go into the copy, so the backdrop is
            // not carried over.
            BlendComposite composite = new BlendComposite(getMode(), alpha);
            // getScaledInstance with SCALE_SMOOTH produces an AWT Image rather than a
            // BufferedImage. That image is wrapped in SerializableImage so it fits the
            // BufferedImage mask field.
            composite.setMaskImage(
                new SerializableImage(
                    mask.getScaledInstance(maskWidth, maskHeight, Image.SCALE_SMOOTH), null));
            return composite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual BlendComposite derive(float alpha)
        {
            // The comparison is an exact float equality, so 0.5f against 0.5f returns this. Any
            // different value, however close, builds a new instance.
            if (this.alpha == alpha)
            {
                return this;
            }

            // The constructor checks the new alpha's range, so an out-of-range value throws here.
            BlendComposite composite = new BlendComposite(getMode(), alpha);
            // The copy shares the same mask object rather than a duplicate, so later changes to
            // that image's pixels show in both composites. The backdrop is not copied.
            composite.setMaskImage(getMask());
            return composite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            // Uses the same two fields as equals, so composites that differ only in mask or
            // backdrop hash alike. Example: alpha 1f has the bit pattern 0x3F800000, which is
            // multiplied by 31 with wrap-around and then added to the mode's hash.
            return Float.floatToIntBits(alpha) * 31 + mode.hashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            // Any object that is not a BlendComposite, including null, is unequal.
            if (!(obj is BlendComposite))
            {
                return false;
            }

            BlendComposite other = (BlendComposite)obj;
            // Modes are compared through their hash codes and alphas by exact float equality. The
            // mask and backdrop play no part in equality.
            return (mode.hashCode() == other.mode.hashCode() && alpha == other.alpha ? 1 : 0) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CompositeContext createContext(ColorModel srcColorModel, ColorModel dstColorModel, RenderingHints hints)
        {
            // The returned context comes from AlphaComposite's SRC_OVER rule at this composite's
            // alpha. The blending mode, mask and backdrop are not passed to it.
            return AlphaComposite.getInstance(AlphaComposite.SRC_OVER, alpha).createContext(srcColorModel, dstColorModel, hints);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // The mode prints through BlendingMode.toString, so the text reads like
            // "BlendComposite{alpha=1.0, mode=BlendingMode{mode=MULTIPLY}, mask=null}". The
            // backdrop is not included.
            return new StringBuilder().append("BlendComposite{alpha=").append(alpha).append(", mode=").append(mode).append(", mask=").append(mask).append('}').toString();
        }

        /// <summary>
        /// Does the per-pixel work of a BlendComposite. It reads the composite's alpha, mask and
        /// backdrop again on every compose call, so changes made through the setters apply to later
        /// calls.
        /// </summary>
        [InnerClass(null, Modifiers.Private)]
        internal class BlendingContext : Object, CompositeContext
        {
            /// <summary>
            /// Computes the raw blended colour for one pixel; compose combines that colour with the
            /// destination afterwards, according to the alphas.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private Blender blender;

            /// <summary>
            /// Source of the opacity, mask and backdrop that compose reads.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private BlendComposite composite;

            /// <summary>
            /// Source-over coverage, sa + (1 - sa) * da, scaled to 0..255 and rounded. Example: sa
            /// 0.5 and da 0.5 give 0.75, and 255 * 0.75 = 191.25 rounds to 191.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int alphaOf(float srcAlpha, float dstAlpha)
            {
                return Math.round(255f * (float)((float)srcAlpha + (float)((float)(1f - (float)srcAlpha) * (float)dstAlpha)));
            }

            /// <summary>
            /// Applies the opacity to the source alpha first. With opacity 0.5, sa 1 and da 0.5,
            /// the effective sa is 0.5 and the result is again 191.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int alphaOf(float opacity, float srcAlpha, float dstAlpha)
            {
                return this.alphaOf(srcAlpha * opacity, dstAlpha);
            }

            /// <summary>
            /// Scales the source alpha by the opacity in the same way before delegating to the
            /// four-argument overload.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int channelOf(float opacity, float srcAlpha, float dstAlpha, int dstValue, int blendedValue)
            {
                return this.channelOf(srcAlpha * opacity, dstAlpha, dstValue, blendedValue);
            }

            /// <summary>
            /// Returns one colour channel as the alpha-weighted average of the blended value and
            /// the destination value. The weights are sa and (1 - sa) * da, and the sum is divided
            /// by the same coverage that alphaOf computes.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private int channelOf(float srcAlpha, float dstAlpha, int dstValue, int blendedValue)
            {
                // Example: sa 0.5, da 1, blended 200 and destination 100 give (100 + 50) / 1 =
                // 150. When both alphas are 0, the divisor is 0, 1/0 is infinity and infinity
                // times 0 is NaN, which Java's Math.round turns into 0.
                return Math.round(1 / (float)((float)srcAlpha + (float)((float)(1f - (float)srcAlpha) * (float)dstAlpha)) *
                                  (float)((float)((float)srcAlpha * blendedValue) + (float)((float)((float)(1f - (float)srcAlpha) * (float)dstAlpha) * dstValue)));
            }

            /// <summary>
            /// Holds no native or pooled resources, so there is nothing to release.
            /// </summary>
            public virtual void dispose()
            {
            }

            /// <summary>
            /// Reads rows with getDataElements into int arrays and unpacks each element as packed
            /// ARGB, with alpha in bits 24 to 31 and then red, green and blue. The source,
            /// destination and output rasters are expected to use that int-per-pixel layout.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void compose(Raster src, Raster dstIn, WritableRaster dstOut)
            {
                // Only the overlap of the source and destination is processed. For example, a
                // 40x30 source over a 32x32 destination composes a 32x30 block.
                int width = Math.min(src.getWidth(), dstIn.getWidth());
                int height = Math.min(src.getHeight(), dstIn.getHeight());
                // These three settings are read once per call, so every row of this call uses the
                // same values.
                float opacity = composite.getAlpha();
                BufferedImage maskImage = composite.getMask();
                BufferedImage backdropImage = composite.getBackdrop();
                WritableRaster maskRaster = null;
                WritableRaster backdropRaster = null;
                if (maskImage != null)
                {
                    // The absolute sample-model translation of the destination raster is taken as
                    // its position within the full image, which is where the matching mask window
                    // is read from.
                    int offsetX = Math.abs(dstIn.getSampleModelTranslateX());
                    int offsetY = Math.abs(dstIn.getSampleModelTranslateY());
                    // The mask has to cover offset + width by offset + height. Otherwise
                    // maskRaster stays null, and every pixel then uses an alpha of 255 for the
                    // mask.
                    if (maskImage.getWidth() >= offsetX + width && maskImage.getHeight() >= offsetY + height)
                    {
                        maskRaster = maskImage.getSubimage(offsetX, offsetY, width, height).getRaster();
                    }
                    else if (BlendComposite.ISDEBUG)
                    {
                        // Only logs: the message, the sizes and the stack trace are built only
                        // while ISDEBUG is set.
                        LogManager.getApplicationLogger().warn(new StringBuilder()
                            .append("Mask Image outside the range. Mask size is ")
                            .append(maskImage.getWidth())
                            .append("x")
                            .append(maskImage.getHeight())
                            .append("\tMaxposition is ")
                            .append(offsetX + width)
                            .append("(")
                            .append(width)
                            .append("):")
                            .append(offsetY + height)
                            .append("(")
                            .append(height)
                            .append(")\nSrc Bounds => ")
                            .append(src.getBounds())
                            .append("\tDst Bounds => ")
                            .append(dstIn.getBounds())
                            .append("\n")
                            .append(Arrays.toString(Thread.currentThread().getStackTrace())).toString());
                    }
                }

                if (backdropImage != null)
                {
                    // Uses the same offset as the mask, so the backdrop lines up with the
                    // destination raster.
                    int backdropX = Math.abs(dstIn.getSampleModelTranslateX());
                    int backdropY = Math.abs(dstIn.getSampleModelTranslateY());
                    // If the backdrop is large enough, the window of exactly width x height is cut
                    // from it.
                    if (backdropImage.getWidth() >= backdropX + width && backdropImage.getHeight() >= backdropY + height)
                    {
                        backdropRaster = backdropImage.getSubimage(backdropX, backdropY, width, height).getRaster();
                    }
                    else if (backdropImage.getWidth() > backdropX || backdropImage.getHeight() > backdropY)
                    {
                        // Reached when the backdrop reaches past the offset on at least one axis
                        // but is still too small. The code only logs here, so backdropRaster stays
                        // null and this call composes against the destination.
                        if (BlendComposite.ISDEBUG)
                        {
                            LogManager.getApplicationLogger().warn(new StringBuilder()
                                .append("Backdrop Image outside the range. Mask size is ")
                                .append(backdropImage.getWidth())
                                .append("x")
                                .append(backdropImage.getHeight())
                                .append("\tMaxposition is ")
                                .append(backdropX + width)
                                .append("(")
                                .append(width)
                                .append("):")
                                .append(backdropY + height)
                                .append("(")
                                .append(height)
                                .append(")\nSrc Bounds => ")
                                .append(src.getBounds())
                                .append("\tDst Bounds => ")
                                .append(dstIn.getBounds())
                                .append("\n")
                                .append(Arrays.toString(Thread.currentThread().getStackTrace())).toString());
                        }
                    }
                    else
                    {
                        // Reached when the backdrop lies entirely above and to the left of the
                        // offset on both axes. After the optional log, a padded image is built so
                        // a raster of the required size still exists.
                        if (BlendComposite.ISDEBUG)
                        {
                            LogManager.getApplicationLogger().warn(new StringBuilder()
                                .append("Backdrop Image outside the range. Mask size is ")
                                .append(backdropImage.getWidth())
                                .append("x")
                                .append(backdropImage.getHeight())
                                .append("\tMaxposition is ")
                                .append(backdropX + width)
                                .append("(")
                                .append(width)
                                .append("):")
                                .append(backdropY + height)
                                .append("(")
                                .append(height)
                                .append(")\nSrc Bounds => ")
                                .append(src.getBounds())
                                .append("\tDst Bounds => ")
                                .append(dstIn.getBounds())
                                .append("\n")
                                .append(Arrays.toString(Thread.currentThread().getStackTrace())).toString());
                        }

                        // The padded image is exactly width + backdropX by height + backdropY, so
                        // the window at (backdropX, backdropY) fits. Every pixel the drawImage
                        // call does not cover stays 0 in a new TYPE_INT_ARGB image.
                        BufferedImage padded = new BufferedImage(width + backdropX, height + backdropY, BufferedImage.TYPE_INT_ARGB);
                        Graphics2D graphics = padded.createGraphics();
                        // The backdrop is drawn at the origin of the padded image, not at the
                        // offset.
                        graphics.drawImage(backdropImage, 0, 0, null);
                        graphics.dispose();
                        // Cropping to width x height here lets the row loop read the backdrop
                        // raster with the same indices as the source.
                        backdropRaster = padded.getSubimage(backdropX, backdropY, width, height).getRaster();
                    }
                }

                // Work buffers are reused for every pixel, and each holds the channels in the
                // order red, green, blue, alpha. That is the order the Blender reads and writes.
                int[] blended = new int[4];
                int[] srcPixel = new int[4];
                int[] dstPixel = new int[4];
                // The starting values are overwritten from backdropRow for every pixel before they
                // are used.
                int[] backdropPixel = new int[4] { 0, 0, 0, 255 };
                // These row buffers are sized to the overlap width and refilled once per row.
                // backdropRow stays zero-filled whenever there is no backdrop raster.
                int[] srcRow = new int[width];
                int[] dstRow = new int[width];
                int[] backdropRow = new int[width];
                for (int y = 0; y < height; y++)
                {
                    // Source and destination rows are both read from column 0 of their own
                    // rasters, so the two are matched by relative position.
                    src.getDataElements(0, y, width, 1, srcRow);
                    dstIn.getDataElements(0, y, width, 1, dstRow);
                    if (backdropRaster != null)
                    {
                        backdropRaster.getDataElements(0, y, width, 1, backdropRow);
                    }

                    // Per-pixel steps run in this order: unpack, optionally swap in the backdrop,
                    // blend, optionally apply the mask alpha, then mix. The blend sees the
                    // original source alpha, and only the mixing sees the mask alpha.
                    for (int x = 0; x < width; x++)
                    {
                        int srcValue = srcRow[x];
                        // Example: the element 0x80FF4020 unpacks to red 255, green 64, blue 32
                        // and alpha 128. Masking each shifted value with 255 keeps every channel
                        // in the range 0 to 255, even when the element is negative as a signed
                        // int.
                        srcPixel[0] = srcValue >> 16 & 255;
                        srcPixel[1] = srcValue >> 8 & 255;
                        srcPixel[2] = srcValue & 255;
                        srcPixel[3] = srcValue >> 24 & 255;
                        int backdropValue = backdropRow[x];
                        backdropPixel[0] = backdropValue >> 16 & 255;
                        backdropPixel[1] = backdropValue >> 8 & 255;
                        backdropPixel[2] = backdropValue & 255;
                        backdropPixel[3] = backdropValue >> 24 & 255;
                        int dstValue = dstRow[x];
                        dstPixel[0] = dstValue >> 16 & 255;
                        dstPixel[1] = dstValue >> 8 & 255;
                        dstPixel[2] = dstValue & 255;
                        dstPixel[3] = dstValue >> 24 & 255;
                        // A new array is made for every pixel, and its alpha of 255 is what an
                        // absent mask contributes. The array is also reused below to hold the
                        // computed output alpha.
                        int[] maskPixel = new int[4] { 0, 0, 0, 255 };
                        // Fully transparent source pixels keep the real destination. Every other
                        // pixel is blended against the backdrop, and the mixing then uses the
                        // backdrop's alpha too.
                        if (backdropRaster != null && srcPixel[3] != 0)
                        {
                            // Makes a copy rather than assigning the array itself. Otherwise
                            // dstPixel and backdropPixel would share one array, and unpacking the
                            // next pixel's destination would overwrite the backdrop values before
                            // they are used.
                            dstPixel = Arrays.copyOf(backdropPixel, backdropPixel.Length);
                        }

                        // Only blended[0..2] are read afterwards; the alpha for the result is
                        // computed separately below.
                        blender.blend(srcPixel, dstPixel, blended);
                        if (maskRaster != null)
                        {
                            // getPixel fills one slot per band. For a four-band RGBA-ordered
                            // raster such as TYPE_INT_ARGB, index 3 is the mask's alpha, and for a
                            // three-band mask it keeps the default of 255.
                            maskRaster.getPixel(x, y, maskPixel);
                            // From here on, the mask's alpha replaces the source alpha in the
                            // mixing, but not in the blend already done above.
                            srcPixel[3] = maskPixel[3];
                        }

                        // This product is opacity times the normalized source alpha times the
                        // normalized destination alpha. It reaches exactly 1 when the opacity is 1
                        // and both alphas are 255, for example 1 * 255 / 255 * 255 / 255.
                        if ((float)((float)((float)((float)(opacity * srcPixel[3]) / 255f) * dstPixel[3]) / 255f) == 1f)
                        {
                            // Fully covered pixel: the blended colour is written unchanged. The
                            // alpha comes from maskPixel[3], which is 255 here either by default
                            // or because it equals the source alpha that passed the test.
                            dstRow[x] = ((maskPixel[3] & 255) << 24 | (blended[0] & 255) << 16 | (blended[1] & 255) << 8 | blended[2] & 255);
                        }
                        else
                        {
                            // The coverage of the mix is stored in maskPixel[3], and that slot
                            // becomes the output alpha.
                            maskPixel[3] = this.alphaOf(opacity, (float)(srcPixel[3] / 255f), (float)(dstPixel[3] / 255f));
                            // Each colour channel mixes blended and destination values through
                            // channelOf. Example: opacity 1, source alpha 128 (about 0.502) and
                            // destination alpha 255, with blended 200 and destination 100, gives
                            // about 100.4 + 49.8 = 150.2, which rounds to 150, and the output
                            // alpha is 255.
                            dstRow[x] = ((maskPixel[3] & 255) << 24 | (this.channelOf(opacity, (float)(srcPixel[3] / 255f), (float)(dstPixel[3] / 255f), dstPixel[0], blended[0]) & 255) << 16 | (this.channelOf(opacity, (float)(srcPixel[3] / 255f), (float)(dstPixel[3] / 255f), dstPixel[1], blended[1]) & 255) << 8 | this.channelOf(opacity, (float)(srcPixel[3] / 255f), (float)(dstPixel[3] / 255f), dstPixel[2], blended[2]) & 255);
                        }
                    }

                    // A whole row is written back at once into the output raster at the same
                    // column-0 origin.
                    dstOut.setDataElements(0, y, width, 1, dstRow);
                }
            }
        }

        /// <summary>
        /// A Java-style enum of 34 modes. Each constant carries its ordinal and a separate byte id,
        /// and the id always equals the ordinal plus one.
        /// </summary>
        [System.Serializable]
        [Signature("Ljava/lang/Enum<Lcom/solrivik/shared/utils/BlendComposite$BlendingMode;>;")]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class BlendingMode : Enum
        {
            /// <summary>
            /// Backing fields for the constants, assigned in the static constructor and exposed
            /// through the uppercase read-only properties below.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode average;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode multiply;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode screen;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode darken;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode lighten;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode overlay;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode hardLight;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode softLight;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode difference;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode negation;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode exclusion;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode colorDodge;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode inverseColorDodge;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode softDodge;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode colorBurn;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode inverseColorBurn;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode softBurn;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode reflect;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode glow;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode freeze;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode heat;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode add;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode subtract;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode stamp;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode red;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode green;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode blue;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode hue;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode saturation;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode color;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode luminosity;
            
            /// <summary>
            /// Id 32; getBlendingMode also returns this constant for any id that matches no mode.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode normal;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode addAlpha;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static BlendingMode withoutAlpha;

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode MULTIPLY
            {
                [HideFromJava]
                get => multiply;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SCREEN
            {
                [HideFromJava]
                get => screen;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode DARKEN
            {
                [HideFromJava]
                get => darken;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode LIGHTEN
            {
                [HideFromJava]
                get => lighten;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode OVERLAY
            {
                [HideFromJava]
                get => overlay;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode HARD_LIGHT
            {
                [HideFromJava]
                get => hardLight;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SOFT_LIGHT
            {
                [HideFromJava]
                get => softLight;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode DIFFERENCE
            {
                [HideFromJava]
                get => difference;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode NEGATION
            {
                [HideFromJava]
                get => negation;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode EXCLUSION
            {
                [HideFromJava]
                get => exclusion;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode COLOR_DODGE
            {
                [HideFromJava]
                get => colorDodge;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode INVERSE_COLOR_DODGE
            {
                [HideFromJava]
                get => inverseColorDodge;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SOFT_DODGE
            {
                [HideFromJava]
                get => softDodge;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode COLOR_BURN
            {
                [HideFromJava]
                get => colorBurn;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode INVERSE_COLOR_BURN
            {
                [HideFromJava]
                get => inverseColorBurn;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SOFT_BURN
            {
                [HideFromJava]
                get => softBurn;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode REFLECT
            {
                [HideFromJava]
                get => reflect;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode GLOW
            {
                [HideFromJava]
                get => glow;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode FREEZE
            {
                [HideFromJava]
                get => freeze;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode HEAT
            {
                [HideFromJava]
                get => heat;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode ADD
            {
                [HideFromJava]
                get => add;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SUBTRACT
            {
                [HideFromJava]
                get => subtract;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode STAMP
            {
                [HideFromJava]
                get => stamp;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode RED
            {
                [HideFromJava]
                get => red;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode GREEN
            {
                [HideFromJava]
                get => green;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode BLUE
            {
                [HideFromJava]
                get => blue;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode HUE
            {
                [HideFromJava]
                get => hue;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode SATURATION
            {
                [HideFromJava]
                get => saturation;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode COLOR
            {
                [HideFromJava]
                get => color;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode LUMINOSITY
            {
                [HideFromJava]
                get => luminosity;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode NORMAL
            {
                [HideFromJava]
                get => normal;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode ADDALPHA
            {
                [HideFromJava]
                get => addAlpha;
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode WITHOUTALPHA
            {
                [HideFromJava]
                get => withoutAlpha;
            }
            
            /// <summary>
            /// Small positive id, 1 to 34 for the constants defined here, so the byte and sbyte
            /// casts around it keep the value unchanged.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private byte id;
            
            /// <summary>
            /// Lists the constants in ordinal order and backs values(), which is also the order
            /// getBlendingMode searches.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static BlendingMode[] allValues;
            
            /// <summary>
            /// The name and ordinal go to the Enum base class, and the id is stored separately.
            /// </summary>
            [Signature("(I)V")]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private BlendingMode(string str, int i, int id) : base(str, i)
            {
                this.id = (byte)(sbyte)id;
            }

            /// <summary>
            /// For every constant, getBlendingMode(getId()) returns that same constant, because
            /// each id is unique.
            /// </summary>
            public byte getId()
            {
                return (byte)(sbyte)id;
            }

            /// <summary>
            /// Returns a copy, so callers can reorder or overwrite the array without affecting
            /// allValues or later lookups.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BlendingMode[] values()
            {
                return (BlendingMode[])allValues.Clone();
            }

            /// <summary>
            /// Matches the upper-case constant name such as "HARD_LIGHT", not the camel-case field
            /// name; Java's Enum.valueOf throws IllegalArgumentException for an unknown name.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BlendingMode valueOf(string name)
            {
                return (BlendingMode)Enum.valueOf(ClassLiteral<BlendingMode>.Value, name);
            }

            /// <summary>
            /// A linear search through all 34 constants. Example: id 7 returns HARD_LIGHT, while 0
            /// or 99 match nothing and fall through to NORMAL instead of throwing.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static BlendingMode getBlendingMode(byte id)
            {
                // Both sides of the comparison go through sbyte, so the values compare the same
                // way whatever the sign of the byte.
                int wanted = (sbyte)id;
                foreach (BlendingMode blendingMode in values())
                {
                    if ((sbyte)blendingMode.getId() == wanted)
                    {
                        return blendingMode;
                    }
                }

                // The fallback means a caller cannot tell a missing id from one that really is
                // NORMAL.
                return normal;
            }

            /// <summary>
            /// Produces text such as "BlendingMode{mode=SCREEN}", which also appears inside
            /// BlendComposite.toString.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string toString()
            {
                return new StringBuilder().append("BlendingMode{mode=").append(name()).append('}').toString();
            }

            /// <summary>
            /// Runs once before any constant is used. allValues is filled last, so every constant
            /// exists before values() can return it.
            /// </summary>
            static BlendingMode()
            {
                // Arguments are the name, the ordinal and the id; each id is the ordinal plus one,
                // so AVERAGE is id 1 and WITHOUTALPHA is id 34.
                average = new BlendingMode("AVERAGE", 0, 1);
                multiply = new BlendingMode("MULTIPLY", 1, 2);
                screen = new BlendingMode("SCREEN", 2, 3);
                darken = new BlendingMode("DARKEN", 3, 4);
                lighten = new BlendingMode("LIGHTEN", 4, 5);
                overlay = new BlendingMode("OVERLAY", 5, 6);
                hardLight = new BlendingMode("HARD_LIGHT", 6, 7);
                softLight = new BlendingMode("SOFT_LIGHT", 7, 8);
                difference = new BlendingMode("DIFFERENCE", 8, 9);
                negation = new BlendingMode("NEGATION", 9, 10);
                exclusion = new BlendingMode("EXCLUSION", 10, 11);
                colorDodge = new BlendingMode("COLOR_DODGE", 11, 12);
                inverseColorDodge = new BlendingMode("INVERSE_COLOR_DODGE", 12, 13);
                softDodge = new BlendingMode("SOFT_DODGE", 13, 14);
                colorBurn = new BlendingMode("COLOR_BURN", 14, 15);
                inverseColorBurn = new BlendingMode("INVERSE_COLOR_BURN", 15, 16);
                softBurn = new BlendingMode("SOFT_BURN", 16, 17);
                reflect = new BlendingMode("REFLECT", 17, 18);
                glow = new BlendingMode("GLOW", 18, 19);
                freeze = new BlendingMode("FREEZE", 19, 20);
                heat = new BlendingMode("HEAT", 20, 21);
                add = new BlendingMode("ADD", 21, 22);
                subtract = new BlendingMode("SUBTRACT", 22, 23);
                stamp = new BlendingMode("STAMP", 23, 24);
                red = new BlendingMode("RED", 24, 25);
                green = new BlendingMode("GREEN", 25, 26);
                blue = new BlendingMode("BLUE", 26, 27);
                hue = new BlendingMode("HUE", 27, 28);
                saturation = new BlendingMode("SATURATION", 28, 29);
                color = new BlendingMode("COLOR", 29, 30);
                luminosity = new BlendingMode("LUMINOSITY", 30, 31);
                normal = new BlendingMode("NORMAL", 31, 32);
                addAlpha = new BlendingMode("ADDALPHA", 32, 33);
                withoutAlpha = new BlendingMode("WITHOUTALPHA", 33, 34);
                // The order here has to match the ordinals, since values() returns the constants
                // in this order and getBlendingMode searches them in it.
                allValues = new BlendingMode[]
                {
                    average, multiply, screen, darken, lighten, overlay, hardLight, softLight, difference,
                    negation, exclusion, colorDodge, inverseColorDodge, softDodge, colorBurn, inverseColorBurn,
                    softBurn, reflect, glow, freeze, heat, add, subtract, stamp, red, green, blue, hue,
                    saturation, color, luminosity, normal, addAlpha, withoutAlpha
                };
            }

            /// <summary>
            /// Exposes the first constant, ordinal 0 and id 1.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static BlendingMode AVERAGE
            {
                [HideFromJava]
                get => average;
            }

            /// <summary>
            /// Lists the same 34 names in the same order, so each member's numeric value equals the
            /// matching constant's ordinal, not its id.
            /// </summary>
            [HideFromJava]
            [System.Serializable]
            public enum __Enum
            {
                AVERAGE,
                MULTIPLY,
                SCREEN,
                DARKEN,
                LIGHTEN,
                OVERLAY,
                HARD_LIGHT,
                SOFT_LIGHT,
                DIFFERENCE,
                NEGATION,
                EXCLUSION,
                COLOR_DODGE,
                INVERSE_COLOR_DODGE,
                SOFT_DODGE,
                COLOR_BURN,
                INVERSE_COLOR_BURN,
                SOFT_BURN,
                REFLECT,
                GLOW,
                FREEZE,
                HEAT,
                ADD,
                SUBTRACT,
                STAMP,
                RED,
                GREEN,
                BLUE,
                HUE,
                SATURATION,
                COLOR,
                LUMINOSITY,
                NORMAL,
                ADDALPHA,
                WITHOUTALPHA
            }
        }

        /// <summary>
        /// A blend rule for one pixel. compose calls it with four-slot arrays ordered red, green,
        /// blue, alpha, each holding values from 0 to 255.
        /// </summary>
        [InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Interface | Modifiers.Abstract)]
        internal interface Blender
        {
            /// <summary>
            /// Reads src and dst and writes the blended channels into result; compose then uses
            /// only result[0] through result[2].
            /// </summary>
            void blend(int[] src, int[] dst, int[] result);
        }
    }
}
