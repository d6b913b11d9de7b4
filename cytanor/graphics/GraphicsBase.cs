/*
 * Holds the drawing state shared by a Graphics2D-style renderer (paint, color, composite, stroke,
 * font, rendering hints, transform and clip) and leaves the actual drawing to subclasses. The clip
 * is kept in device space: clip and setClip map the caller's shape through the current transform
 * into transformedClip. getClip maps it back through the inverse transform and caches that in
 * userClip, and GetCombinedDeviceClip intersects it lazily with the device clip. Setters raise
 * dirty flags that subclasses read through the Is...Dirty methods and reset with the Clear...
 * methods, so they can resend only state that changed. Transform changes go first to the abstract
 * setTransformImpl or transformImpl hook, then update currentTransform and invalidate clip caches.
 * The integer and polygon shortcuts build shapes and route them to draw or fill.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using cytanor.font;
using cytanor.logging;
using cytanor.shared.utils;
using java.awt;
using java.awt.font;
using java.awt.geom;
using java.lang;
using java.util;

namespace cytanor.graphics
{
    [Implements(new[]{"java.lang.Cloneable"})]
    [SourceFile("SourceFile")]
    public abstract class GraphicsBase : LayerGraphics2D, java.lang.Cloneable.__Interface
    {
        // Subclass hook that replaces the device transform outright; setTransform calls it before
        // currentTransform is overwritten, so GetCurrentTransform still returns the previous
        // matrix while it runs.
        protected internal abstract void setTransformImpl(AffineTransform at);

        // Subclass hook for a relative transform; transform calls it before concatenating, so
        // currentTransform still holds the previous matrix while it runs.
        protected internal abstract void transformImpl(AffineTransform at);

        [LineNumberTable(131)]
        public override Stroke getStroke()
        {
            return currentStroke;
        }

        [LineNumberTable(new byte[]{ 159, 72, 98, 100, 104, 104, 137 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setColor(Color c)
        {
            // A null color is ignored, so color and paint keep their earlier values.
            if (c != null)
            {
                currentColor = c;
                // The color also becomes the paint, so getPaint returns it until a later setPaint
                // replaces it.
                currentPaint = c;
                MarkPaintDirty();
            }
        }

        [LineNumberTable(new byte[]{ 159, 57, 98, 104, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setDeviceClip(Shape deviceClip)
        {
            // The device clip is stored as given, in device coordinates, and is not mapped through
            // currentTransform.
            this.deviceClip = deviceClip;
            // transformedClip is kept; only the cached user-space clip is dropped, shapeDirty is
            // set and the combined clip is marked for recomputation.
            SetUserClip(null);
            InvalidateClip();
        }

        [LineNumberTable(new byte[]{ 159, 108, 98, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setStroke(Stroke s)
        {
            currentStroke = s;
            MarkStrokeDirty();
        }

        [LineNumberTable(new byte[]{ 159, 92, 162, 104, 109, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void transform(AffineTransform tx)
        {
            // The hook runs first, then concatenation makes the new matrix current × tx, so tx
            // acts in user space before the existing transform. Example: translate(10,0) then
            // scale(2,2) maps point (1,1) to (2,2) and then to (12,2).
            transformImpl(tx);
            currentTransform.concatenate(tx);
            // transformedClip is already in device space and stays valid; only the user-space view
            // of it becomes stale.
            InvalidateClip();
        }

        [LineNumberTable(new byte[]{ 159, 6, 98, 104, 104 })]
        private void SetUserClip(Shape s)
        {
            // Any change to the user clip also marks the clip shape dirty for subclasses.
            shapeDirty = true;
            userClip = s;
        }

        [LineNumberTable(new byte[]{ 159, 48, 97, 67, 105, 147, 105, 114, 114, 105, 137, 163, 123, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void clip(Shape s)
        {
            object obj = s;
            if (obj != null)
            {
                // The new clip is moved into device space right away, so later transform changes
                // do not move it.
                obj = currentTransform.createTransformedShape((Shape) obj);
            }

            // Intersection happens only when a clip already exists. With no earlier clip the new
            // shape becomes the clip, and a null argument removes the clip. Example: an existing
            // device clip (0,0,100,100) and clip(new Rectangle(50,50,100,100)) under identity give
            // the area (50,50,50,50).
            if (transformedClip != null && obj != null)
            {
                Area area = new Area(transformedClip);
                area.intersect(new Area((Shape) obj));
                if (area.isEmpty())
                {
                    // A disjoint intersection becomes the shared zero-size EmptyClip instead of an
                    // empty Area.
                    obj = EmptyClip;
                }
                else
                {
                    obj = area;
                }
            }

            transformedClip = (Shape) obj;
            SetUserClip(null);
            InvalidateClip();
        }

        [LineNumberTable(new byte[]{ 159, 43, 130, 104, 104 })]
        private void InvalidateClip()
        {
            // Clearing userClip forces getClip to rebuild it from transformedClip under the
            // current transform; the flag makes GetCombinedDeviceClip recompute on its next call.
            deviceClipDirty = true;
            userClip = null;
        }

        [LineNumberTable(new byte[]{ 159, 2, 162, 104 })]
        protected internal virtual void MarkFontDirty()
        {
            fontDirty = true;
        }

        [LineNumberTable(new byte[]{ 158, 255, 162, 104 })]
        protected internal virtual void MarkPaintDirty()
        {
            paintDirty = true;
        }

        [LineNumberTable(new byte[]{ 158, 252, 162, 104 })]
        protected internal virtual void MarkStrokeDirty()
        {
            strokeDirty = true;
        }

        [LineNumberTable(new byte[]{ 159, 29, 98, 115 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillRect(int x, int y, int width, int height)
        {
            fill(new Rectangle(x, y, width, height));
        }

        [LineNumberTable(80)]
        public override Color getBackground()
        {
            return backgroundColor;
        }

        [LineNumberTable(new byte[]{ 159, 62, 130, 105, 136, 105, 163, 127, 25, 98 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override Shape getClip()
        {
            // The cached user-space clip is reused until InvalidateClip clears it.
            if (userClip != null)
            {
                return userClip;
            }

            if (transformedClip == null)
            {
                return null;
            }

            try
            {
                // The inverse transform brings the device-space clip back into current user
                // coordinates, and the result is cached.
                Shape shape = currentTransform.createInverse().createTransformedShape(transformedClip);
                userClip = shape;
                return shape;
            }
            catch (NoninvertibleTransformException)
            {
                // For a singular transform, such as a scale by zero, no user-space clip can be
                // built, so null is returned as if unclipped and nothing is cached.
                return null;
            }
        }

        [LineNumberTable(new byte[]{ 159, 51, 130, 99, 100, 143, 104, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setClip(Shape clip)
        {
            // The caller's shape is kept before clip is rebound to its device-space form.
            Shape @new = clip;
            if (clip != null)
            {
                clip = currentTransform.createTransformedShape(clip);
            }

            transformedClip = clip;
            // SetUserClip sets shapeDirty; InvalidateClip then clears userClip again, so getClip
            // rebuilds it from transformedClip.
            SetUserClip(@new);
            InvalidateClip();
        }

        [LineNumberTable(new byte[]{ 159, 118, 98, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setComposite(Composite comp)
        {
            currentComposite = comp;
            // The composite counts as paint state, so it shares the paint dirty flag.
            MarkPaintDirty();
        }

        [LineNumberTable(new byte[]{ 159, 114, 162, 100, 104, 105, 141, 137 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setPaint(Paint paint)
        {
            // A null paint is ignored.
            if (paint != null)
            {
                currentPaint = paint;
                // A Color is routed through setColor so currentColor follows it; any other paint
                // leaves currentColor at its last value.
                if (paint is Color)
                {
                    setColor((Color) paint);
                }

                MarkPaintDirty();
            }
        }

        [LineNumberTable(new byte[]{ 159, 131, 231, 72, 108, 108, 237, 69, 108, 113, 108, 204, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsBase()
        {
            // Defaults are SrcOver blending, black, a 1-unit BasicStroke, a plain 12-point
            // SansSerif font and an identity transform; backgroundColor and both clips start as
            // null.
            currentComposite = AlphaComposite.SrcOver;
            currentPaint = DefaultColor;
            renderingHints = new RenderingHints(null);
            currentFont = DEFAULT_FONT;
            currentStroke = new BasicStroke(1f);
            currentTransform = new AffineTransform();
            currentColor = DefaultColor;
            // All four flags start raised so subclasses send the full state before the first
            // drawing.
            shapeDirty = true;
            paintDirty = true;
            strokeDirty = true;
            fontDirty = true;
            GC.KeepAlive(this);
        }

        [LineNumberTable(new byte[]{ 159, 119, 98, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setBackground(Color color)
        {
            backgroundColor = color;
            MarkPaintDirty();
        }

        [LineNumberTable(91)]
        public override Composite getComposite()
        {
            return currentComposite;
        }

        [LineNumberTable(new byte[]{ 159, 117, 130, 116, 104, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override GraphicsConfiguration getDeviceConfiguration()
        {
            // A throwaway 1×1 TYPE_INT_ARGB image supplies a configuration, and its graphics is
            // disposed before returning.
            Graphics2D graphics2D = (Graphics2D) new java.awt.image.BufferedImage(1, 1, 2).getGraphics();
            GraphicsConfiguration deviceConfiguration = graphics2D.getDeviceConfiguration();
            graphics2D.dispose();
            return deviceConfiguration;
        }

        [LineNumberTable(76)]
        protected override void finalize()
        {
        }

        [LineNumberTable(110)]
        public override Paint getPaint()
        {
            return currentPaint;
        }

        [LineNumberTable(126), MethodImpl(MethodImplOptions.NoInlining)]
        public override RenderingHints getRenderingHints()
        {
            // A copy is returned so callers cannot change the stored hints without going through
            // the setters.
            return (RenderingHints) renderingHints.clone();
        }

        [LineNumberTable(142), MethodImpl(MethodImplOptions.NoInlining)]
        public override FontRenderContext getFontRenderContext()
        {
            // The render context uses the live transform with antialiasing and fractional metrics
            // both on.
            return new FontRenderContext(currentTransform, true, true);
        }

        [LineNumberTable(147), MethodImpl(MethodImplOptions.NoInlining)]
        public override AffineTransform getTransform()
        {
            // A copy is returned, so changes to it do not affect this object.
            return new AffineTransform(currentTransform);
        }

        [LineNumberTable(151)]
        protected internal virtual AffineTransform GetCurrentTransform()
        {
            // Returns the live object; changing it directly skips the hooks and clip invalidation
            // that transform and setTransform perform.
            return currentTransform;
        }

        [LineNumberTable(new byte[]{ 159, 103, 98, 116 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void rotate(double theta, double x, double y)
        {
            // All rotate, scale, shear and translate overloads go through transform, so the
            // subclass hook and clip invalidation apply to each.
            transform(AffineTransform.getRotateInstance(theta, x, y));
        }

        [LineNumberTable(new byte[]{ 159, 102, 130, 112 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void rotate(double theta)
        {
            transform(AffineTransform.getRotateInstance(theta));
        }

        [LineNumberTable(new byte[]{ 159, 101, 130, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void scale(double sx, double sy)
        {
            transform(AffineTransform.getScaleInstance(sx, sy));
        }

        [LineNumberTable(new byte[]{ 159, 100, 162, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void shear(double shx, double shy)
        {
            transform(AffineTransform.getShearInstance(shx, shy));
        }

        [LineNumberTable(new byte[]{ 159, 98, 162, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void translate(double tx, double ty)
        {
            transform(AffineTransform.getTranslateInstance(tx, ty));
        }

        [LineNumberTable(new byte[]{ 159, 97, 162, 114 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void translate(int x, int y)
        {
            transform(AffineTransform.getTranslateInstance(x, y));
        }

        [Throws(new[]{"java.lang.CloneNotSupportedException"})]
        [LineNumberTable(new byte[]{ 159, 96, 130, 109, 119, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            // base.clone copies fields shallowly; the transform and hints are then copied so later
            // changes on the clone do not reach the original, while the other fields share their
            // objects.
            GraphicsBase obj = (GraphicsBase) base.clone();
            GraphicsBase obj2 = obj;
            obj2.currentTransform = new AffineTransform(currentTransform);
            obj.renderingHints = (RenderingHints) renderingHints.clone();
            return obj;
        }

        [LineNumberTable(new byte[]{ 159, 94, 130, 111, 104, 109, 137 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setTransform(AffineTransform tx)
        {
            // An equal transform returns early without calling the hook or invalidating the clip.
            if (currentTransform.equals(tx))
            {
                return;
            }

            setTransformImpl(tx);
            currentTransform.setTransform(tx);
            InvalidateClip();
        }

        [LineNumberTable(new byte[]{ 159, 88, 162, 111 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void addRenderingHints(Map hints)
        {
            // Merges into the existing hints; setRenderingHints below replaces them. Neither
            // raises a dirty flag.
            renderingHints.putAll(hints);
        }

        [LineNumberTable(new byte[]{ 159, 86, 162, 109 }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Map<**>;)V")]
        public override void setRenderingHints(Map hints)
        {
            renderingHints = new RenderingHints(hints);
        }

        [LineNumberTable(new byte[]{ 159, 84, 66, 99, 100, 201, 104 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override bool hit(Rectangle rect, Shape s, bool onStroke)
        {
            bool result = onStroke;
            if (result)
            {
                // With onStroke the shape's outline under the current stroke is tested instead of
                // its interior. The current transform is not applied to either argument.
                s = currentStroke.createStrokedShape(s);
            }

            return s.intersects(rect);
        }

        [LineNumberTable(243)]
        public override object getRenderingHint(RenderingHints.Key hintKey)
        {
            return renderingHints.get(hintKey);
        }

        [LineNumberTable(new byte[]{ 159, 80, 155, 237, 27, 237, 36, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setRenderingHint(RenderingHints.Key hintKey, object hintValue)
        {
            renderingHints.put(hintKey, hintValue);
        }

        [LineNumberTable(new byte[]{ 159, 79, 162, 108, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setPaintMode()
        {
            // setComposite already raises the paint flag, so this call raises it a second time.
            setComposite(AlphaComposite.SrcOver);
            MarkPaintDirty();
        }

        [LineNumberTable(new byte[]{ 159, 78, 130, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setXORMode(Color c)
        {
            MarkPaintDirty();
        }

        [LineNumberTable(new byte[]{ 159, 76, 98, 104, 104, 108, 109, 108, 104, 110 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void clearRect(int x, int y, int width, int height)
        {
            // Composite and paint are saved because the clear temporarily changes both.
            Composite composite = currentComposite;
            Paint paint = currentPaint;
            // Src replaces the pixels with the background instead of blending over them.
            setComposite(AlphaComposite.Src);
            setColor(getBackground());
            fillRect(x, y, width, height);
            setPaint(paint);
            setComposite(composite);
        }

        [LineNumberTable(275)]
        public override Color getColor()
        {
            return currentColor;
        }

        [LineNumberTable(289)]
        public override Font getFont()
        {
            return currentFont;
        }

        [LineNumberTable(new byte[]{ 159, 69, 66, 104, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setFont(Font font)
        {
            // Cached font metrics are not cleared here; getFontMetrics compares fonts, so metrics
            // for the old font are not returned.
            currentFont = font;
            MarkFontDirty();
        }

        [LineNumberTable(new byte[]{ 159, 66, 194, 105, 143 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override Rectangle getClipBounds()
        {
            // Gives the bounds of the user-space clip, or null when there is no clip.
            if (transformedClip != null)
            {
                return getClip().getBounds();
            }

            return null;
        }

        [LineNumberTable(new byte[]{ 159, 64, 66, 115 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void clipRect(int x, int y, int width, int height)
        {
            clip(new Rectangle(x, y, width, height));
        }

        [LineNumberTable(new byte[]{ 159, 63, 226, 97, 115 })]
        public override void setClip(int x, int y, int width, int height)
        {
            setClip(new Rectangle(x, y, width, height));
        }

        [LineNumberTable(336)]
        public virtual Shape getDeviceClip()
        {
            return deviceClip;
        }

        [LineNumberTable(new byte[]{ 159, 56, 130, 108, 105, 114, 114, 104, 105, 142, 136, 99, 141, 136 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual Shape GetCombinedDeviceClip()
        {
            // Recomputed only after InvalidateClip or setDeviceClip has raised the flag; otherwise
            // the cached result is returned.
            if (deviceClipDirty)
            {
                // The test goes through getClip, so a singular transform also falls to the branch
                // that uses the device clip alone.
                if (getClip() != null)
                {
                    // Both shapes are in device space, so they can be intersected directly.
                    Area area = new Area(deviceClip);
                    Area area2 = new Area(transformedClip);
                    area.intersect(area2);
                    if (area.isEmpty())
                    {
                        combinedDeviceClip = EmptyClip;
                    }
                    else
                    {
                        combinedDeviceClip = area;
                    }
                }
                else
                {
                    combinedDeviceClip = deviceClip;
                }

                deviceClipDirty = false;
            }

            return combinedDeviceClip;
        }

        [LineNumberTable(new byte[]{ 159, 40, 98, 119, 143, 149, 2, 200, 136, 111, 136 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override FontMetrics getFontMetrics(Font f)
        {
            // The cache serves only the current font and is used only when the cached metrics
            // report that same font, so metrics stay correct after setFont.
            if (f.equals(currentFont) && cachedFontMetrics != null && cachedFontMetrics.getFont() != null && cachedFontMetrics.getFont().equals(f))
            {
                return cachedFontMetrics;
            }

            // Metrics for any other font are fetched on each call and not cached.
            FontMetrics fontMetrics = FontManager.getFontMetrics(f);
            if (f.equals(currentFont))
            {
                cachedFontMetrics = fontMetrics;
            }

            return fontMetrics;
        }

        [LineNumberTable(new byte[]{ 159, 35, 98, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawLine(int x1, int y1, int x2, int y2)
        {
            draw(new Line2D.Float(x1, y1, x2, y2));
        }

        [LineNumberTable(new byte[]{ 159, 33, 98, 125 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            draw(new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
        }

        [LineNumberTable(new byte[]{ 159, 31, 98, 125 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            fill(new RoundRectangle2D.Float(x, y, width, height, arcWidth, arcHeight));
        }

        [LineNumberTable(new byte[]{ 159, 27, 98, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawOval(int x, int y, int width, int height)
        {
            draw(new Ellipse2D.Float(x, y, width, height));
        }

        [LineNumberTable(new byte[]{ 159, 25, 98, 119 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillOval(int x, int y, int width, int height)
        {
            fill(new Ellipse2D.Float(x, y, width, height));
        }

        [LineNumberTable(new byte[]{ 159, 23, 130, 126 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            // OPEN closure draws only the curve, without a chord or radii.
            draw(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, Arc2D.OPEN));
        }

        // Filled with PIE closure. The two radii of a pie close the filled area, not the arc's
        // chord.
        [LineNumberTable(new byte[]{ 159, 21, 130, 126 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            fill(new Arc2D.Float(x, y, width, height, startAngle, arcAngle, Arc2D.PIE));
        }

        [LineNumberTable(new byte[]{ 159, 19, 98, 103, 111, 107, 141, 237, 5 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
        {
            // Builds an open path that, unlike drawPolygon, is not closed back to the first point.
            // Index 0 is read before nPoints is checked, and an nPoints of 1 gives a path with
            // only a moveTo.
            GeneralPath generalPath = new GeneralPath();
            generalPath.moveTo(xPoints[0], yPoints[0]);

            for (int num = 1; num < nPoints; num++)
            {
                generalPath.lineTo(xPoints[num], yPoints[num]);
            }

            draw(generalPath);
        }

        [LineNumberTable(new byte[]{ 159, 16, 130, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            // Polygon closes the outline from the last point back to the first.
            draw(new Polygon(xPoints, yPoints, nPoints));
        }

        [LineNumberTable(new byte[]{ 159, 14, 98, 106 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void drawPolygon(Polygon p)
        {
            draw(p);
        }

        [LineNumberTable(new byte[]{ 159, 12, 98, 106 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillPolygon(Polygon p)
        {
            fill(p);
        }

        [LineNumberTable(new byte[]{ 159, 10, 98, 113 }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            fill(new Polygon(xPoints, yPoints, nPoints));
        }

        [LineNumberTable(new byte[]{ 159, 4, 98, 104 })]
        protected internal virtual void ClearShapeDirty()
        {
            // Subclasses call this after applying the clip shape that SetUserClip marked dirty.
            shapeDirty = false;
        }
        
        [LineNumberTable(556)]
        protected internal virtual bool IsFontDirty()
        {
            return fontDirty;
        }

        [LineNumberTable(567)]
        protected internal virtual bool IsPaintDirty()
        {
            return paintDirty;
        }

        [LineNumberTable(new byte[]{ 159, 0, 162, 104 })]
        protected internal virtual void ClearPaintDirty()
        {
            paintDirty = false;
        }

        [LineNumberTable(579)]
        protected internal virtual bool IsStrokeDirty()
        {
            return strokeDirty;
        }

        [LineNumberTable(new byte[]{ 158, 253, 162, 104 })]
        protected internal virtual void ClearStrokeDirty()
        {
            strokeDirty = false;
        }

        [LineNumberTable(new byte[]{ 158, 249, 130, 103, 105, 159, 12 }), MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>Does nothing; calling it makes sure the class is initialised.</summary>
        public static void EmptyHook()
        {
        }

        // Logs a warning only when warnings are enabled, then throws UnsupportedOperationException
        // in every case, so it never returns normally.
        protected internal static void ThrowUnsupported(string str)
        {
            Logger applicationLogger = LogManager.getApplicationLogger();
            if (applicationLogger.isWarning())
            {
                applicationLogger.warn(new StringBuilder().append("Rendering as Image\n").append(str).append(" is not supported").toString());
            }

            string message = str;
            throw new UnsupportedOperationException(message);
        }

        [LineNumberTable(610)]
        public virtual bool isSupportLocalCoordinates()
        {
            // Returns false here; subclasses can override it.
            return false;
        }

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Shape EmptyClip = new Rectangle(0, 0, 0, 0);

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Color DefaultColor = Color.BLACK;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Font DEFAULT_FONT = new Font("SansSerif", Font.PLAIN, 12);

        private Color backgroundColor;

        private Composite currentComposite;

        private Paint currentPaint;

        private RenderingHints renderingHints;

        // User clip in device space; null means unclipped.
        private Shape transformedClip;

        // Cache of transformedClip mapped back into user space; null until getClip computes it.
        private Shape userClip;

        private Shape deviceClip;

        // Valid only while deviceClipDirty is false.
        private Shape combinedDeviceClip;

        private Font currentFont;

        private Stroke currentStroke;

        private AffineTransform currentTransform;

        private Color currentColor;

        // Metrics for the font that was current when they were fetched.
        private FontMetrics cachedFontMetrics;

        private bool deviceClipDirty;

        // Set on every user-clip change and cleared only by ClearShapeDirty.
        private bool shapeDirty;

        private bool paintDirty;

        private bool strokeDirty;

        private bool fontDirty;
    }
}
