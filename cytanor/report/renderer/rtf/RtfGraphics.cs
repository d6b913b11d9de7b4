/*
 * Records Java2D drawing calls as vector records for an RTF page. Shapes become path records, and
 * text and images go to an encoder. Dispose hands the finished picture to the page renderer at the
 * graphics' position. The constructor divides the target region by 15 and installs a translation
 * by that offset in the base transform; each drawing call maps its shape through the current
 * transform, and WritePath then subtracts the offset again so the encoder receives picture-local
 * coordinates. Paint and stroke changes reach the encoder only when the base class flags them
 * dirty, through ApplyPaintAndStroke. Drawing happens between construction or create and a single
 * effective dispose.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.font;
using java.awt.image;
using java.awt.image.renderable;
using java.text;
using java.util;
using cytanor.report.encode;
using cytanor.graphics;

namespace cytanor.report.renderer.rtf
{

    [Implements(new string[] {
        "java.lang.Cloneable"
    })]
    [SourceFile("SourceFile")]
    internal class RtfGraphics : GraphicsBase, java.lang.Cloneable.__Interface
    {
        private RtfDocumentWriter document;
        private ImageExportRenderer renderer;
        // Receives every path, pen, brush, font, transform and image record; create gives each
        // copy whatever encoder the renderer returns at that time.
        private EmfEncoder encoder;
        // Position of the picture after division by 15, kept as the translation part of the base
        // transform and subtracted from every coordinate written to the encoder.
        private float offsetX;
        private float offsetY;
        // Stays true until a writer has been attached and becomes true again on the first dispose,
        // so dispose emits the picture at most once and never for an instance built with a null
        // writer.
        private bool disposed;
        private java.awt.Shape currentClip;

        // Only a Color with alpha 0 counts as transparent; gradients, other Paint types and partly
        // transparent colours return false.
        private bool IsTransparentPaint()
        {
            java.awt.Paint paint = getPaint();
            if (paint is java.awt.Color && ((java.awt.Color)paint).getAlpha() == 0)
            {
                return true;
            }
            return false;
        }

        // When the base class holds no device clip, falls back to a rectangle at the origin sized
        // from the document's page width and height divided by 15.
        private java.awt.Shape GetDeviceClipOrPage()
        {
            java.awt.Shape deviceClip = getDeviceClip();
            if (deviceClip == null)
            {
                deviceClip = new java.awt.geom.Rectangle2D.Float(0f, 0f, document.GetPageWidth() / 15, document.GetPageHeight() / 15);
            }
            return deviceClip;
        }

        // Builds fresh Area objects, so neither argument shape is altered by the intersection.
        private static java.awt.geom.Area Intersect(java.awt.Shape first, java.awt.Shape second)
        {
            java.awt.geom.Area area = new java.awt.geom.Area(first);
            java.awt.geom.Area other = new java.awt.geom.Area(second);
            area.intersect(other);
            return area;
        }

        // With replace set (setClip) the new clip is the transformed shape, or the device clip or
        // page when the shape is null; otherwise (clip) the clip held by the base is intersected
        // with the shape and transformed. Either result is written as a path and the encoder's
        // transparent-background flag is set to true, then the shape dirty flag is cleared.
        private java.awt.Shape ApplyClip(java.awt.Shape shape, bool replace, bool unused)
        {
            java.awt.Shape result;
            if (replace)
            {
                if (shape != null)
                {
                    result = getTransform().createTransformedShape(shape);
                }
                else
                {
                    result = GetDeviceClipOrPage();
                }
                WritePath(result);
                encoder.SetTransparentBackground(replace);
            }
            else
            {
                java.awt.Shape current = getClip();
                // With no clip set yet, the shape alone is used.
                java.awt.Shape combined = current != null ? Intersect(current, shape) : shape;
                java.awt.geom.AffineTransform transform = getTransform();
                result = transform.createTransformedShape(combined);
                if (result != null)
                {
                    WritePath(result);
                    encoder.SetTransparentBackground(true);
                }
            }
            ClearShapeDirty();
            return result;
        }

        // Receives the two cubic control points and the end point, already offset-corrected by
        // WritePath, and passes them to the encoder's ApplyMatrix call.
        private void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            encoder.ApplyMatrix(x1, y1, x2, y2, x3, y3);
        }

        private void MoveTo(float x, float y)
        {
            encoder.MoveTo(x, y);
        }

        private void FillRoundRectShape(float x, float y, float w, float h, float arcw, float arch)
        {
            java.awt.geom.RoundRectangle2D.Float roundRect = new java.awt.geom.RoundRectangle2D.Float(x, y, w, h, arcw, arch);
            fill(roundRect);
        }

        private void LineTo(float x, float y)
        {
            encoder.LineTo(x, y);
        }

        private void DrawRoundRectShape(float x, float y, float w, float h, float arcw, float arch)
        {
            java.awt.geom.RoundRectangle2D.Float roundRect = new java.awt.geom.RoundRectangle2D.Float(x, y, w, h, arcw, arch);
            draw(roundRect);
        }

        private void SetEncoderFont(java.awt.Font font)
        {
            encoder.setFont(font);
        }

        // base.setClip runs first so the base state is updated before the encoder record is
        // written.
        public override void setClip(java.awt.Shape shape)
        {
            base.setClip(shape);
            bool flag = true;
            this.currentClip = this.ApplyClip(shape, flag, false);
        }

        // Passing replace as false makes ApplyClip intersect with the existing clip instead of
        // replacing it.
        public override void clip(java.awt.Shape shape)
        {
            base.clip(shape);
            bool flag = false;
            bool flag2 = false;
            this.currentClip = this.ApplyClip(shape, flag, flag2);
        }

        // Outlines use mode 0 of ApplyPaintAndStroke, which sends a changed paint and a changed
        // BasicStroke as the pen; the pen is released once the path is written.
        public override void draw(java.awt.Shape shape)
        {
            shape = TransformShape(shape);
            ApplyPaintAndStroke(0);
            WritePath(shape);
            ReleasePen();
        }

        public override bool drawImage(java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, java.awt.Color bgcolor, java.awt.image.ImageObserver observer)
        {
            GraphicsBase.ThrowUnsupported("drawImage in this version");
            java.awt.geom.AffineTransform transform = getTransform();
            bool flag = transform != null && !transform.isIdentity();
            // A non-identity transform goes to the encoder as a matrix with the page offset
            // removed by pre-concatenating a translation by minus the offset. With an identity
            // transform the offset is subtracted from the destination corners instead: with offset
            // (10,20), dx1 = 100 becomes 90 and dy1 = 50 becomes 30.
            if (flag)
            {
                double[] array = new double[6];
                transform.getMatrix(array);
                transform.preConcatenate(AffineTransform.getTranslateInstance((double)(-offsetX), (double)(-offsetY)));
                transform.getMatrix(array);
                encoder.SetTransform(array);
            }
            else
            {
                // f2i truncates toward zero, so a fractional offset loses its fraction here.
                dx1 = ByteCodeHelper.f2i((float)(dx1 - offsetX));
                dy1 = ByteCodeHelper.f2i((float)(dy1 - offsetY));
                dx2 = ByteCodeHelper.f2i((float)(dx2 - offsetX));
                dy2 = ByteCodeHelper.f2i((float)(dy2 - offsetY));
            }
            // The background is painted as a filled rectangle by swapping the current colour for
            // bgcolor and restoring it afterwards, so later fills keep the caller's colour.
            if (bgcolor != null)
            {
                java.awt.Color color = getColor();
                setColor(bgcolor);
                fillRect(dx1, dy1, dx2 - dx1, dy2 - dy1);
                setColor(color);
            }
            bool flag2 = false;
            bool flag3 = false;
            this.encoder.DrawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, bgcolor, observer, flag2, flag3);
            // The encoder transform is reset only when one was set above, so later records are not
            // drawn through the image's matrix.
            if (flag)
            {
                this.encoder.SetIdentityTransform();
            }
            // Reports false to the caller on every path.
            return false;
        }

        public override bool drawImage(java.awt.Image img, int x, int y, int width, int height, java.awt.Color bgcolor, java.awt.image.ImageObserver observer)
        {
            // Converts the destination to corner form; the source corners 0, 0, -1, -1 are passed
            // through to the encoder unchanged.
            return drawImage(img, x, y, x + width, y + height, 0, 0, -1, -1, bgcolor, observer);
        }

        public override bool drawImage(java.awt.Image image, int x, int y, java.awt.Color bgcolor, java.awt.image.ImageObserver observer)
        {
            // Width and height are whatever the image reports through the observer, so an image
            // whose size is not yet known is drawn with those reported values.
            int width = image.getWidth(observer);
            int height = image.getHeight(observer);
            return drawImage(image, x, y, width, height, bgcolor, observer);
        }

        public override bool drawImage(java.awt.Image image, int x, int y, java.awt.image.ImageObserver observer)
        {
            return drawImage(image, x, y, null, observer);
        }

        // The image transform is concatenated onto the current transform and installed only for
        // the duration of the draw, so the image lands at (0,0) in the combined space. When both
        // transforms are identity, or their product is, the current transform is left untouched.
        public override bool drawImage(java.awt.Image img, java.awt.geom.AffineTransform transf, java.awt.image.ImageObserver observer)
        {
            int num = 0;
            int num2 = 0;
            java.awt.geom.AffineTransform transform = getTransform();
            AffineTransform affineTransform = null;
            int unchanged = transform.isIdentity() && transf.isIdentity() ? 1 : 0;
            if (unchanged == 0)
            {
                transform.concatenate(transf);
                if (transform.isIdentity())
                {
                    unchanged = 1;
                }
                else
                {
                    // getTransform is read again here, and this value is handed back to
                    // setTransform after the draw.
                    affineTransform = getTransform();
                    setTransform(transform);
                }
            }
            drawImage(img, num, num2, null, observer);
            if (unchanged == 0)
            {
                setTransform(affineTransform);
            }
            return false;
        }

        public override void drawPolygon(java.awt.Polygon p)
        {
            draw(p);
        }

        public override void drawRenderedImage(java.awt.image.RenderedImage img, java.awt.geom.AffineTransform xform)
        {
            // The rendered image is copied into an ARGB BufferedImage so it can go through the
            // Image-based drawImage path.
            java.awt.image.BufferedImage bufferedImage = new java.awt.image.BufferedImage(img.getWidth(), img.getHeight(), java.awt.image.BufferedImage.TYPE_INT_ARGB);
            bufferedImage.setData(img.getData());
            drawImage(bufferedImage, xform, null);
        }

        public override void drawString(string text, float x, float y)
        {
            // The text position is shifted by the font ascent and by one twentieth of it, using
            // integer division: an ascent of 40 gives 2, and any ascent below 20 gives 0. With no
            // font metrics both shifts are 0.
            FontMetrics fontMetrics = getFontMetrics();
            int num = fontMetrics == null ? 0 : fontMetrics.getAscent();
            int num2 = num / 20;
            java.awt.geom.AffineTransform transform = getTransform();
            // The constructor installs a translation by the offset, so this branch is taken
            // whenever that offset is non-zero, not only for user transforms.
            int transformed = transform.isIdentity() ? 0 : 1;
            if (transformed != 0)
            {
                double[] array = new double[6];
                transform.getMatrix(array);
                // getMatrix fills m00, m10, m01, m11, m02, m12, so these values are the two shifts
                // run through the linear part of the transform; the translation then removes the
                // page offset and the shifts before the matrix goes to the encoder. Example: a
                // pure translation by offset (10,20) with ascent 40 gives shifts 40 and 2, leaving
                // a matrix that translates by (-2,-40).
                float num3 = (float)(array[0] * num + array[1] * num2);
                float num4 = (float)(array[2] * num + array[3] * num2);
                transform.preConcatenate(AffineTransform.getTranslateInstance((double)(-offsetX - num4), (double)(-offsetY - num3)));
                transform.getMatrix(array);
                encoder.SetTransform(array);
            }
            // Mode 2 sends a dirty paint and a dirty BasicStroke; the font goes to the encoder
            // only when the base flags it dirty.
            ApplyPaintAndStroke(2);
            if (IsFontDirty())
            {
                SetEncoderFont(getFont());
            }
            int num5 = 0;
            int num6;
            int num7;
            if (transformed != 0)
            {
                // In the transformed branch the shifts already sit in the matrix, so only the
                // point is scaled by 15. Otherwise the offset and shifts are subtracted first: x =
                // 100, y = 50, offset (10,20) and ascent 40 give 88 * 15 = 1320 and -10 * 15 =
                // -150.
                num6 = ByteCodeHelper.f2i(x) * 15;
                num7 = ByteCodeHelper.f2i(y) * 15;
            }
            else
            {
                num6 = ByteCodeHelper.f2i(x - offsetX - num2) * 15;
                num7 = ByteCodeHelper.f2i(y - offsetY - num) * 15;
            }
            // The first argument is 0 on every call.
            encoder.DrawText(num5, text, num6, num7);
            // This transform already includes the offset translation, so when that translation
            // cancels exactly, the encoder was given an identity matrix and needs no reset.
            if (!transform.isIdentity())
            {
                encoder.SetIdentityTransform();
            }
        }

        public override void drawString(java.text.AttributedCharacterIterator iterator, float x, float y)
        {
            GraphicsBase.ThrowUnsupported("drawString with AttributedCharacterIterator");
        }

        // Transparent colours are skipped entirely. Shapes using the non-zero winding rule
        // (PathIterator WIND_NON_ZERO is 1) switch the encoder's polygon fill mode for this fill.
        // The paint is then sent, the transformed path written and the brush released.
        public override void fill(java.awt.Shape shape)
        {
            bool flag = IsTransparentPaint();
            if (flag)
            {
                return;
            }
            java.awt.geom.PathIterator pathIterator = shape.getPathIterator(null);
            int windingRule = pathIterator.getWindingRule();
            if (windingRule == 1)
            {
                this.encoder.SetPolyFillMode(true);
            }
            // The paint is sent again for every fill: ApplyPaintAndStroke returns 0 for an unchanged
            // paint, so a second fill in the same colour would otherwise be refused.
            MarkPaintDirty();
            // Mode 1 sends only the paint. Results 1, 3 and 5 are drawn, 2 is reported as an
            // unsupported gradient, and 0 or any other value as an unsupported paint.
            int num = ApplyPaintAndStroke(1);
            switch (num)
            {
                case 0:
                    GraphicsBase.ThrowUnsupported("Paint is not supported: " + num);
                    return;
                case 1:
                case 3:
                case 5:
                    {
                        shape = TransformShape(shape);
                        WritePath(shape);
                        ReleaseBrush();
                        if (windingRule == 1)
                        {
                            // The fill mode is switched back after the path so the setting does
                            // not carry over to later fills.
                            encoder.SetPolyFillMode(false);
                        }
                        return;
                    }
                case 2:
                    {
                        GraphicsBase.ThrowUnsupported("Gradient paint in this version");
                        return;
                    }
            }
            GraphicsBase.ThrowUnsupported("Paint is not supported: " + num);
        }

        public override void fillRect(int x, int y, int width, int height)
        {
            fill(new Rectangle2D.Double(x, y, width, height));
        }

        // Segment codes follow PathIterator: 0 move, 1 line, 2 quadratic, 3 cubic, 4 close. num
        // and num2 track the current point, and num3 and num4 the start of the subpath, all in
        // untranslated coordinates; the offset is taken off only when a point goes to the encoder.
        private void WritePath(java.awt.Shape shape)
        {
            java.awt.geom.PathIterator pathIterator = shape.getPathIterator(null);
            float[] array = new float[6];
            float num = -1f;
            float num2 = -1f;
            float num3 = -1f;
            float num4 = -1f;
            BeginPath();
            while (!pathIterator.isDone())
            {
                switch (pathIterator.currentSegment(array))
                {
                    case 0:
                        {
                            MoveTo((float)(array[0] - offsetX), (float)(array[1] - offsetY));
                            num3 = (num = array[0]);
                            num4 = (num2 = array[1]);
                            break;
                        }
                    case 1:
                        {
                            LineTo((float)(array[0] - offsetX), (float)(array[1] - offsetY));
                            num = array[0];
                            num2 = array[1];
                            break;
                        }
                    case 2:
                        {
                            // A quadratic segment is raised to a cubic with control points (start
                            // + 2 * control) / 3 and (end + 2 * control) / 3. Example: start
                            // (0,0), control (3,6) and end (6,0) give controls (2,4) and (4,4).
                            float num5 = (num + array[0] * 2f) / 3f;
                            float num6 = (num2 + array[1] * 2f) / 3f;
                            float num7 = (array[2] + array[0] * 2f) / 3f;
                            float num8 = (array[3] + array[1] * 2f) / 3f;
                            CurveTo((float)(num5 - offsetX), (float)(num6 - offsetY), (float)(num7 - offsetX), (float)(num8 - offsetY), (float)(array[2] - offsetX), (float)(array[3] - offsetY));
                            num = array[2];
                            num2 = array[3];
                            break;
                        }
                    case 3:
                        {
                            CurveTo((float)(array[0] - offsetX), (float)(array[1] - offsetY), (float)(array[2] - offsetX), (float)(array[3] - offsetY), (float)(array[4] - offsetX), (float)(array[5] - offsetY));
                            num = array[4];
                            num2 = array[5];
                            break;
                        }
                    case 4:
                        {
                            // Close adds a line back to the subpath start only when the current
                            // point is elsewhere, so an already closed outline gets no zero-length
                            // segment.
                            if (num != num3 || num2 != num4)
                            {
                                LineTo((float)(num3 - offsetX), (float)(num4 - offsetY));
                            }
                            break;
                        }
                }
                pathIterator.next();
            }
            EndPath();
        }

        // Only a non-identity transform creates a new shape; with identity the caller's shape is
        // returned as is.
        private java.awt.Shape TransformShape(java.awt.Shape shape)
        {
            java.awt.geom.AffineTransform transform = getTransform();
            if (!transform.isIdentity())
            {
                shape = transform.createTransformedShape(shape);
            }
            return shape;
        }

        // The mode chooses what is sent: 0 for outlines (paint and stroke), 1 for fills (paint
        // only) and 2 for text (both). The return value is the last one assigned: the encoder's
        // SetPaint result, 5 after a BasicStroke is set, or 0 when nothing was dirty or sent. A
        // stroke that is not a BasicStroke stays dirty and is not sent. In mode 2 a dirty paint
        // goes to SetPaint twice, before and after the stroke, so the paint result is returned.
        private int ApplyPaintAndStroke(int i)
        {
            int num = 0;
            java.awt.Composite composite = getComposite();
            java.awt.AlphaComposite alphaComposite = null;
            if (composite is java.awt.AlphaComposite)
            {
                alphaComposite = (java.awt.AlphaComposite)composite;
            }
            bool paintDirty = IsPaintDirty();
            bool strokeDirty = IsStrokeDirty();
            if (paintDirty || strokeDirty)
            {
                java.awt.Paint paint = getPaint();
                if ((i == 2 || i == 0) && paintDirty)
                {
                    num = encoder.SetPaint(paint, alphaComposite);
                    ClearPaintDirty();
                }
                if ((i == 2 || i == 0) && strokeDirty)
                {
                    java.awt.Stroke stroke = getStroke();
                    if (stroke is java.awt.BasicStroke)
                    {
                        encoder.SetStroke(stroke, alphaComposite);
                        num = 5;
                        ClearStrokeDirty();
                    }
                }
                if ((i == 2 || i == 1) && paintDirty)
                {
                    num = encoder.SetPaint(paint, alphaComposite);
                    ClearPaintDirty();
                }
            }
            return num;
        }

        private void BeginPath()
        {
            encoder.BeginRecord();
        }

        private void EndPath()
        {
            encoder.EndRecord();
        }

        private void ReleasePen()
        {
            encoder.ReleasePen();
        }

        // The brush is released only for a paint that is not a fully transparent colour.
        private void ReleaseBrush()
        {
            bool flag = IsTransparentPaint();
            if (!flag)
            {
                encoder.ReleaseBrush();
            }
        }

        // x / 15 and y / 15 are integer divisions (x = 1000 gives an offset of 66), while width
        // and height are divided as doubles. As a result, the device clip covers the region in
        // offset coordinates. Outline drawing is turned off on the encoder.
        internal RtfGraphics(int x, int y, int width, int height, RtfDocumentWriter writer)
        {
            this.disposed = true;
            // A null writer leaves the instance marked disposed, with no document, renderer or
            // encoder.
            if (writer == null)
            {
                GC.KeepAlive(this);
                return;
            }
            this.document = writer;
            this.renderer = writer.PageHandler();
            this.encoder = this.renderer.GetEncoder();
            this.encoder.SetOutlineEnabled(false);
            this.disposed = false;
            this.offsetX = x / 15;
            this.offsetY = y / 15;
            java.awt.geom.AffineTransform affineTransform = new java.awt.geom.AffineTransform();
            affineTransform.translate(this.offsetX, this.offsetY);
            base.setTransform(affineTransform);
            base.setDeviceClip(new Rectangle2D.Double(this.offsetX, this.offsetY, width / 15d, height / 15d));
            GC.KeepAlive(this);
        }

        // The clone shares document, renderer, offsets and flags with this instance; only the
        // encoder is replaced by a new fetch from the renderer. Clone failures become a
        // RuntimeException carrying the exception text.
        public override java.awt.Graphics create()
        {
            try
            {
                RtfGraphics copy = (RtfGraphics)clone();
                copy.encoder = renderer.GetEncoder();
                return copy;
            }
            catch (java.lang.Exception e)
            {
                throw new java.lang.RuntimeException(e.ToString());
            }
        }

        // The transform is reset to identity on every call. Only the first call on a live instance
        // hands the encoded picture to the renderer at the stored offset; later calls return after
        // the reset.
        public override void dispose()
        {
            base.setTransform(new java.awt.geom.AffineTransform());
            if (this.disposed)
            {
                return;
            }
            this.disposed = true;
            this.renderer.DrawEncodedImage(this.document, this.offsetX, this.offsetY);
        }

        // Left empty because the base class keeps the transform, and each drawing call applies it
        // itself through TransformShape or an encoder matrix.
        protected internal override void setTransformImpl(java.awt.geom.AffineTransform tx)
        {
        }

        // Empty for the same reason as setTransformImpl.
        protected internal override void transformImpl(java.awt.geom.AffineTransform tx)
        {
        }

        public override void copyArea(int arg0, int arg1, int arg2, int arg3, int arg4, int arg5)
        {
            GraphicsBase.ThrowUnsupported("copyArea(int x, int y, int width, int height, int dx, int dy)");
        }

        // A non-null op filters the image into a destination it creates with the image's colour
        // model, and that result is drawn at (x, y).
        public override void drawImage(java.awt.image.BufferedImage image, java.awt.image.BufferedImageOp op, int x, int y)
        {
            if (op != null)
            {
                java.awt.image.BufferedImage bufferedImage = op.createCompatibleDestImage(image, image.getColorModel());
                java.awt.image.BufferedImage bufferedImage2 = op.filter(image, bufferedImage);
                drawImage(bufferedImage2, x, y, null);
            }
            else
            {
                drawImage(image, x, y, null);
            }
        }

        public override bool drawImage(java.awt.Image img, int x, int y, int width, int height, java.awt.image.ImageObserver observer)
        {
            return drawImage(img, x, y, width, height, null, observer);
        }

        public override bool drawImage(java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, java.awt.image.ImageObserver observer)
        {
            return drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, null, observer);
        }

        public override void drawRenderableImage(java.awt.image.renderable.RenderableImage img, java.awt.geom.AffineTransform xform)
        {
            drawRenderedImage(img.createDefaultRendering(), xform);
        }

        public override void drawLine(int x1, int y1, int x2, int y2)
        {
            // draw calls ApplyPaintAndStroke(0) again, but by then the flags are clear unless the
            // stroke is not a BasicStroke, so the second call normally sends nothing.
            ApplyPaintAndStroke(0);
            draw(new java.awt.geom.Line2D.Float(x1, y1, x2, y2));
        }

        // Returns without drawing for null arrays, fewer than two points, or arrays shorter than
        // nPoints; otherwise the first nPoints points become one open path.
        public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
        {
            if (xPoints == null || yPoints == null)
            {
                return;
            }
            if (nPoints < 2)
            {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints)
            {
                return;
            }
            java.awt.geom.GeneralPath generalPath = new java.awt.geom.GeneralPath();
            generalPath.moveTo(xPoints[0], yPoints[0]);
            int num = 1;
            while (num < nPoints)
            {
                generalPath.lineTo(xPoints[num], yPoints[num]);
                num++;
            }
            draw(generalPath);
        }

        // A single point is enough here; the Polygon's path ends with a close segment, so
        // WritePath joins the outline back to its first point.
        public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            if (xPoints == null || yPoints == null)
            {
                return;
            }
            if (nPoints < 1)
            {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints)
            {
                return;
            }
            drawPolygon(new java.awt.Polygon(xPoints, yPoints, nPoints));
        }

        public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            if (xPoints == null || yPoints == null)
            {
                return;
            }
            if (nPoints < 1)
            {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints)
            {
                return;
            }
            fill(new java.awt.Polygon(xPoints, yPoints, nPoints));
        }

        public override void fillPolygon(java.awt.Polygon p)
        {
            fill(p);
        }

        public override void drawRect(int arg0, int arg1, int arg2, int arg3)
        {
            java.awt.geom.Rectangle2D.Float rectangle = new java.awt.geom.Rectangle2D.Float(arg0, arg1, arg2, arg3);
            draw(rectangle);
        }

        public override void fillRoundRect(int x, int y, int w, int h, int arcw, int arch)
        {
            FillRoundRectShape(x, y, w, h, arcw, arch);
        }

        public override void drawRoundRect(int x, int y, int w, int h, int arcw, int arch)
        {
            DrawRoundRectShape(x, y, w, h, arcw, arch);
        }

        public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            // OPEN leaves the arc unclosed for outlining, while fillArc uses PIE so the fill
            // includes the wedge to the centre.
            java.awt.geom.Arc2D.Float @float = new java.awt.geom.Arc2D.Float(x, y, width, height, startAngle, arcAngle, java.awt.geom.Arc2D.OPEN);
            draw(@float);
        }

        public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            java.awt.geom.Arc2D.Float @float = new java.awt.geom.Arc2D.Float(x, y, width, height, startAngle, arcAngle, java.awt.geom.Arc2D.PIE);
            fill(@float);
        }

        public override void drawOval(int x1_pixels, int y1_pixels, int width_pixels, int height_pixels)
        {
            java.awt.geom.Ellipse2D.Float @float = new java.awt.geom.Ellipse2D.Float(x1_pixels, y1_pixels, width_pixels, height_pixels);
            draw(@float);
        }

        public override void fillOval(int x, int y, int width, int height)
        {
            java.awt.geom.Ellipse2D.Float @float = new java.awt.geom.Ellipse2D.Float(x, y, width, height);
            fill(@float);
        }

        // Glyphs are emitted as their filled outline at (x, y) with the current paint, not as
        // encoder text.
        public override void drawGlyphVector(java.awt.font.GlyphVector gv, float x, float y)
        {
            java.awt.Shape outline = gv.getOutline((float)x, (float)y);
            fill(outline);
        }

        public override void drawString(string text, int x, int y)
        {
            drawString(text, x, y);
        }

        public override void drawString(java.text.AttributedCharacterIterator iterator, int x, int y)
        {
            drawString(iterator, x, y);
        }
    }
}
