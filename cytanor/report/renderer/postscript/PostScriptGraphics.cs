namespace cytanor.report.renderer.postscript {
    internal class PostScriptGraphics : cytanor.graphics.GraphicsBase {
        private RenderContext context;
        private PostScriptRenderer renderer;
        private PostScriptFontResources fontResources;
        private PostScriptWriter textWriter;
        private PostScriptColorWriter colorWriter;
        private PostScriptImageWriter2 imageWriter;
        private cytanor.shared.utils.MemoryStream buffer;
        private cytanor.shared.utils.MemoryStream output;
        private bool released;
        private bool clipActive;
        private int clipDepth;
        private int level;
        private int offsetX;
        private int offsetY;
        /// <summary>
        /// A null renderContext makes the constructor return early, leaving every writer, buffer
        /// and renderer field unset and released true. Otherwise the device clip is set before
        /// setFont, and setDeviceClip itself opens the first saved graphics state, so clipDepth
        /// becomes 1. Width and height are divided by 15 for that clip, so a 1500 by 900 area gives
        /// a 100 by 60 clip rectangle.
        /// </summary>
        internal PostScriptGraphics(int x, int y, int width, int height, RenderContext renderContext) {
            released = true;
            clipActive = false;
            clipDepth = 0;
            level = 0;
            offsetX = 0;
            offsetY = 0;
            if (renderContext == null) {
                return;
            }
            context = renderContext;
            renderer = (PostScriptRenderer)(object)renderContext.getLayout();
            fontResources = renderContext.GetFontResources();
            textWriter = renderContext.GetTextWriter();
            colorWriter = renderContext.GetColorWriter();
            imageWriter = renderContext.GetImageWriter();
            buffer = renderContext.GetDrawingBuffer();
            output = renderContext.GetContentStream();
            offsetX = x;
            offsetY = y;
            clipDepth = 0;
            clipActive = false;
            released = false;
            base.setDeviceClip(new global::java.awt.geom.Rectangle2D.Double(0d, 0d, width / 15d, height / 15d));
            setFont(getFont());
        }
        public override void setClip(global::java.awt.Shape clip) {
            base.setClip(clip);
            ApplyClip(clip);
        }
        /// <summary>
        /// Keeps the scale and shear of the current transform but replaces its translation with the
        /// device position of (x, y). With an identity transform and x = 10, matrix[4] becomes 150
        /// + GetOriginX() + offsetX. The image is then written at 0,0 in that matrix, with its size
        /// multiplied by 15.
        /// </summary>
        private bool DrawImageAt(global::java.awt.Image image, int x, int y, int width, int height, global::java.awt.Color background) {
            // This method writes the saved state but never the matching restore.
            PostScriptWriter2.WriteSaveState(buffer);
            global::java.awt.geom.Point2D.Double origin = new global::java.awt.geom.Point2D.Double(x, y);
            global::java.awt.geom.Point2D position = getTransform().transform(origin, null);
            double[] matrix = new double[]{1f, 0f, 0f, 1f, 0f, 0f};
            getTransform().getMatrix(matrix);
            matrix[4] = position.getX() * 15d + context.GetOriginX() + offsetX;
            matrix[5] = position.getY() * 15d + context.GetOriginY() + offsetY;
            PostScriptWriter2.WriteConcatMatrix(buffer, matrix);
            return imageWriter.DrawImageWithMask(image, 0, 0, width * 15, height * 15, background);
        }
        /// <summary>
        /// A single point yields only a moveTo. Otherwise each consecutive pair of points becomes a
        /// connected line segment, so three points give two segments, and close adds the closing
        /// edge for polygons.
        /// </summary>
        private global::java.awt.Shape CreatePolyShape(int[] xPoints, int[] yPoints, int count, bool close) {
            global::java.awt.geom.GeneralPath path = new global::java.awt.geom.GeneralPath();
            if (count == 1) {
                path.moveTo(xPoints[0], yPoints[0]);
            } else {
                for (int i = 0; i < count; i++) {
                    if (i < count - 1) {
                        path.append(new global::java.awt.geom.Line2D.Double(xPoints[i], yPoints[i], xPoints[i + 1], yPoints[i + 1]), true);
                    }
                }
                if (close) {
                    path.closePath();
                }
            }
            return path;
        }
        /// <summary>
        /// Each call removes one level from clipDepth, even when no restore is written. The restore
        /// is written only while clipActive is true. When the depth reaches zero, the clip is
        /// marked inactive and released.
        /// </summary>
        private void RestoreClip(cytanor.shared.utils.MemoryStream stream) {
            if (clipDepth <= 0) {
                return;
            }
            clipDepth--;
            if (!clipActive) {
                return;
            }
            if (clipDepth <= 0) {
                clipActive = false;
                released = true;
            }
            PostScriptWriter2.WriteRestoreState(stream);
        }
        /// <summary>
        /// With a stroke set, the stroke's outline of the untransformed shape goes to fill, which
        /// applies the transform itself. In that case the path built here is not used. Without a
        /// stroke, the path is written as a stroked path with line width 10.
        /// </summary>
        public override void draw(global::java.awt.Shape s) {
            global::java.awt.Shape transformed = getTransform().createTransformedShape(s);
            // The final argument is false here and true in fill and ApplyClip.
            ItemList path = PathSegment.FromShapeScaled(transformed, context.GetOriginX() + offsetX, context.GetOriginY() + offsetY, false);
            global::java.awt.Stroke stroke = getStroke();
            if (stroke != null) {
                global::java.awt.Shape stroked = stroke.createStrokedShape(s);
                global::java.awt.geom.GeneralPath outline = new global::java.awt.geom.GeneralPath(stroked);
                outline.setWindingRule(global::java.awt.geom.Path2D.WIND_NON_ZERO);
                fill(outline);
            } else {
                if (getColor() == null) {
                    PostScriptBorderPainter.DrawStrokedPath(buffer, path, global::java.awt.Color.black, 10d, null, 1f);
                } else {
                    PostScriptBorderPainter.DrawStrokedPath(buffer, path, null, 10d, null, 1f);
                }
            }
        }
        /// <summary>
        /// The paint and colour are saved before the background fill changes them, and both are put
        /// back after the image is written. A null bgcolor is replaced by the renderer's primary or
        /// secondary colour, depending on IsPrimary.
        /// </summary>
        public override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) {
            global::java.awt.Paint savedPaint = getPaint();
            global::java.awt.Color savedColor = getColor();
            if (bgcolor == null) {
                if (renderer.IsPrimary()) {
                    bgcolor = cytanor.lib.util.ColorUtils.toJavaColor(renderer.GetPrimaryColor());
                } else {
                    bgcolor = cytanor.lib.util.ColorUtils.toJavaColor(renderer.GetSecondaryColor());
                }
            }
            if (bgcolor != null) {
                setPaint(bgcolor);
                fillRect(x, y, width, height);
            }
            bool drawn = DrawImageAt(img, x, y, width, height, bgcolor);
            if (bgcolor != null) {
                setPaint(savedPaint);
                setColor(savedColor);
            }
            return drawn;
        }
        public override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.image.ImageObserver observer) {
            return drawImage(img, x, y, width, height, null, observer);
        }
        /// <summary>
        /// The current transform is concatenated with xform, so xform applies first to the image.
        /// Only the translation of the combined matrix is scaled by 15 and offset; its scale and
        /// shear entries pass through unchanged.
        /// </summary>
        public override bool drawImage(global::java.awt.Image img, global::java.awt.geom.AffineTransform xform, global::java.awt.image.ImageObserver obs) {
            PostScriptWriter2.WriteSaveState(buffer);
            global::java.awt.geom.AffineTransform combined = new global::java.awt.geom.AffineTransform(getTransform());
            combined.concatenate(xform);
            double[] matrix = new double[]{1f, 0f, 0f, 1f, 0f, 0f};
            combined.getMatrix(matrix);
            matrix[4] = matrix[4] * 15d + context.GetOriginX() + offsetX;
            matrix[5] = matrix[5] * 15d + context.GetOriginY() + offsetY;
            PostScriptWriter2.WriteConcatMatrix(buffer, matrix);
            return imageWriter.DrawImageWithMask(img, 0, 0, img.getWidth(obs) * 15, img.getHeight(obs) * 15, null);
        }
        /// <summary>
        /// The image is first copied into a 4-byte ABGR BufferedImage so that it can go through the
        /// Image-based drawImage path. xform is concatenated only for the duration of that call,
        /// and the saved transform is then set back.
        /// </summary>
        public override void drawRenderedImage(global::java.awt.image.RenderedImage img, global::java.awt.geom.AffineTransform xform) {
            global::java.awt.geom.AffineTransform savedTransform = getTransform();
            transform(xform);
            global::java.awt.image.BufferedImage copy = new global::java.awt.image.BufferedImage(img.getWidth(), img.getHeight(), global::java.awt.image.BufferedImage.TYPE_4BYTE_ABGR);
            copy.getGraphics().drawImage((global::java.awt.Image)(object)img, 0, 0, img.getWidth(), img.getHeight(), null);
            copy.flush();
            drawImage(copy, 0, 0, img.getWidth(), img.getHeight(), null, null);
            setTransform(savedTransform);
        }
        /// <summary>
        /// The device position and matrix are built the same way as in DrawImageAt. The text is
        /// then written at 0,0 inside the concatenated matrix, so the current transform's scale and
        /// rotation also apply to the glyphs.
        /// </summary>
        public override void drawString(string str, float x, float y) {
            PostScriptWriter2.WriteSaveState(buffer);
            global::java.awt.geom.Point2D.Double origin = new global::java.awt.geom.Point2D.Double((double)x, (double)y);
            global::java.awt.geom.Point2D position = getTransform().transform(origin, null);
            double[] matrix = new double[]{1f, 0f, 0f, 1f, 0f, 0f};
            getTransform().getMatrix(matrix);
            matrix[4] = position.getX() * 15d + context.GetOriginX() + offsetX;
            matrix[5] = position.getY() * 15d + context.GetOriginY() + offsetY;
            PostScriptWriter2.WriteConcatMatrix(buffer, matrix);
            textWriter.WriteText(str, 0f, 0f, true);
        }
        public override void drawString(global::java.text.AttributedCharacterIterator iterator, float x, float y) {
            cytanor.graphics.GraphicsBase.ThrowUnsupported("drawString with AttributedCharacterIterator");
        }
        /// <summary>
        /// The winding rule is read from the untransformed shape's path iterator. A Color paint is
        /// converted to an int colour. A null paint falls back to getColor, and a conversion
        /// exception there gives 0. A paint of any other type that is not handled below leaves
        /// color at 0.
        /// </summary>
        public override void fill(global::java.awt.Shape s) {
            global::java.awt.Shape transformed = getTransform().createTransformedShape(s);
            ItemList path = PathSegment.FromShapeScaled(transformed, context.GetOriginX() + offsetX, context.GetOriginY() + offsetY, true);
            global::java.awt.geom.PathIterator iterator = s.getPathIterator(null);
            int windingRule = iterator.getWindingRule();
            global::java.awt.Paint paint = getPaint();
            int color = 0;
            if (paint != null) {
                if (paint is global::java.awt.Color) {
                    color = cytanor.lib.util.ColorUtils.toCcColor((global::java.awt.Color)(object)paint);
                } else if (paint is global::java.awt.TexturePaint) {
                    cytanor.graphics.GraphicsBase.ThrowUnsupported("TexturePaint");
                } else if (paint is global::java.awt.GradientPaint) {
                    // Both gradient end points go through the current transform and are then
                    // scaled by 15 and offset, just like path coordinates. This keeps the shading
                    // axis aligned with the filled path.
                    global::java.awt.GradientPaint gradient = (global::java.awt.GradientPaint)(object)paint;
                    bool cyclic = gradient.isCyclic();
                    float[] startColor = gradient.getColor1().getRGBColorComponents(null);
                    float[] endColor = gradient.getColor2().getRGBColorComponents(null);
                    global::java.awt.geom.Point2D start = getTransform().transform(gradient.getPoint1(), null);
                    global::java.awt.geom.Point2D end = getTransform().transform(gradient.getPoint2(), null);
                    double startX = start.getX() * 15d + context.GetOriginX() + offsetX;
                    double startY = start.getY() * 15d + context.GetOriginY() + offsetY;
                    double endX = end.getX() * 15d + context.GetOriginX() + offsetX;
                    double endY = end.getY() * 15d + context.GetOriginY() + offsetY;
                    if (cyclic) {
                        // Before throwing, the transform is reset and all drawing buffered since
                        // the last flush is discarded.
                        base.setTransform(new global::java.awt.geom.AffineTransform());
                        buffer.reset();
                        released = true;
                        cytanor.graphics.GraphicsBase.ThrowUnsupported("PS: GradientPaint Cyclic");
                    } else {
                        // Axial shading is written only when GetLevel is at least 3; otherwise the fill
                        // uses a single color averaged from both ends.
                        if (context.GetLevel() >= 3) {
                            PostScriptColorWriter.WriteAxialShading(startColor, endColor, startX, startY, endX, endY, context, cyclic);
                        } else {
                            colorWriter.SetAverageColor(startColor, endColor);
                        }
                    }
                    // The gradient branch fills with the shading or averaged colour set above, so
                    // it returns here instead of reaching the coloured fill below.
                    PathSegment.WriteFill(buffer, path, windingRule);
                    return;
                }
            } else {
                try {
                    color = cytanor.lib.util.ColorUtils.toCcColor(getColor());
                } catch (System.Exception) {
                    color = 0;
                }
            }
            PathSegment.WriteColoredFill(buffer, path, windingRule, color);
        }
        public override void fillRect(int x, int y, int width, int height) {
            fill(new global::java.awt.geom.Rectangle2D.Double(x, y, width, height));
        }
        /// <summary>
        /// Any open clip save is restored first, so each new clip replaces the previous one instead
        /// of nesting inside it. The path written is GetCombinedDeviceClip, not the shape passed
        /// in, scaled and shifted by the context origin plus this instance's offset.
        /// </summary>
        private void ApplyClip(global::java.awt.Shape s) {
            if (clipActive) {
                RestoreClip(buffer);
            }
            clipActive = true;
            PostScriptWriter2.WriteSaveState(buffer);
            clipDepth++;
            global::java.awt.Shape deviceClip = GetCombinedDeviceClip();
            ItemList path = PathSegment.FromShapeScaled(deviceClip, context.GetOriginX() + offsetX, context.GetOriginY() + offsetY, true);
            PostScriptWriter2.WriteClipPath(buffer, path, 1);
        }
        /// <summary>
        /// The colour is forwarded to the colour writer so that later PostScript output uses it.
        /// </summary>
        public override void setColor(global::java.awt.Color c) {
            base.setColor(c);
            colorWriter.setColor(c);
        }
        /// <summary>
        /// The font size is scaled by 15 and truncated: 10.5 points becomes 157. Names with the
        /// listed prefixes are resolved through FontManager; any other name is resolved through
        /// fontResources. In both cases the result becomes the current font in fontResources.
        /// </summary>
        public override void setFont(global::java.awt.Font f) {
            base.setFont(f);
            if (f == null) {
                return;
            }
            string name = f.getName();
            global::java.awt.Font scaled;
            if (name.StartsWith("fHelvetica", System.StringComparison.Ordinal) || name.StartsWith("fTimes", System.StringComparison.Ordinal) || name.StartsWith("fCourier", System.StringComparison.Ordinal)) {
                scaled = cytanor.font.FontManager.getFont(name, f.getStyle(), (int)(f.getSize2D() * 15f));
            } else {
                scaled = fontResources.getFont(name, f.getStyle(), (int)(f.getSize2D() * 15f));
            }
            fontResources.setFont(scaled);
        }
        public override void setTransform(global::java.awt.geom.AffineTransform tx) {
            base.setTransform(tx);
        }
        public override void transform(global::java.awt.geom.AffineTransform tx) {
            base.transform(tx);
        }
        /// <summary>
        /// The clone starts with no open clips and a level one deeper than its parent. It is added
        /// to the renderer's clip list so that a top-level dispose can later unwind its saves.
        /// </summary>
        public override global::java.awt.Graphics create() {
            try {
                PostScriptGraphics copy = (PostScriptGraphics)clone();
                copy.clipActive = false;
                copy.released = false;
                copy.clipDepth = 0;
                copy.level = level + 1;
                renderer.GetClipList().@add(copy);
                return copy;
            } catch (global::java.lang.Exception ex) {
                throw new global::java.lang.RuntimeException(global::java.lang.Throwable.instancehelper_toString(ex));
            }
        }
        /// <summary>
        /// Unlike ApplyClip, the device clip path is built with zero offsets and without the
        /// context origin. It is written inside a new saved state after any open clip is restored.
        /// </summary>
        public override void setDeviceClip(global::java.awt.Shape deviceClip) {
            base.setDeviceClip(deviceClip);
            released = false;
            if (clipActive) {
                RestoreClip(buffer);
            }
            clipActive = true;
            PostScriptWriter2.WriteSaveState(buffer);
            clipDepth++;
            ItemList path = PathSegment.FromShape(deviceClip, 0, 0, true);
            PostScriptWriter2.WriteClipPath(buffer, path, 1);
        }
        public override void clip(global::java.awt.Shape clip) {
            base.clip(clip);
            ApplyClip(clip);
        }
        /// <summary>
        /// A child with no open clip only marks itself released. Otherwise clipActive is forced
        /// true so that up to two restores are actually written. For example, a depth of 2 closes
        /// both saves, while a depth of 3 leaves one open.
        /// </summary>
        public override void dispose() {
            base.setTransform(new global::java.awt.geom.AffineTransform());
            if (clipDepth < 1 && level > 0) {
                released = true;
                clipActive = false;
                return;
            }
            released = false;
            clipActive = true;
            if (clipDepth > 0) {
                RestoreClip(buffer);
                RestoreClip(buffer);
            }
            // At the top level, with no saves left, the first level-1 child that still has open
            // clips has all its saves restored into this buffer. The loop stops after that one
            // child.
            if (level == 0 && clipDepth == 0) {
                int count = renderer.GetClipList().size();
                for (int i = 0; i < count; i++) {
                    PostScriptGraphics child = (PostScriptGraphics)renderer.GetClipList().@get(i);
                    if (child.level == 1 && child.clipDepth > 0) {
                        int depth = child.clipDepth;
                        for (int j = 0; j < depth; j++) {
                            child.clipActive = true;
                            child.released = false;
                            child.RestoreClip(buffer);
                        }
                        break;
                    }
                }
            }
            // The buffered drawing is appended to the content stream and the buffer is emptied, so
            // the next drawing starts fresh. The content stream is then selected in the context.
            buffer.writeTo(output);
            buffer.reset();
            context.SelectStream(output);
        }
        public override void scale(double sx, double sy) {
            base.scale(sx, sy);
        }
        public override void translate(int dx, int dy) {
            base.translate(dx, dy);
        }
        public override void translate(double dx, double dy) {
            base.translate(dx, dy);
        }
        protected internal override void setTransformImpl(global::java.awt.geom.AffineTransform tx) {
        }
        protected internal override void transformImpl(global::java.awt.geom.AffineTransform tx) {
            double[] matrix = new double[6];
            tx.getMatrix(matrix);
        }
        public override void drawString(string str, int x, int y) {
            drawString(str, x, y);
        }
        public override void drawString(global::java.text.AttributedCharacterIterator iterator, int x, int y) {
            drawString(iterator, x, y);
        }
        /// <summary>
        /// Glyphs are drawn as filled outlines, not as text, so no font resource is involved.
        /// </summary>
        public override void drawGlyphVector(global::java.awt.font.GlyphVector g, float x, float y) {
            fill(g.getOutline(x, y));
        }
        public override void copyArea(int x, int y, int width, int height, int dx, int dy) {
            cytanor.graphics.GraphicsBase.ThrowUnsupported("copyArea(int x, int y, int width, int height, int dx, int dy)");
        }
        public override void drawLine(int x1, int y1, int x2, int y2) {
            draw(new global::java.awt.geom.Line2D.Double(x1, y1, x2, y2));
        }
        /// <summary>
        /// The bitwise OR is positive only when neither arc value is negative and at least one is
        /// non-zero. For example, arcs of 0 and 5 give a rounded rectangle, while -1 and 5 give a
        /// plain rectangle.
        /// </summary>
        public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
            if ((arcWidth | arcHeight) > 0) {
                draw(new global::java.awt.geom.RoundRectangle2D.Double(x, y, width, height, arcWidth, arcHeight));
            } else {
                this.drawRect(x, y, width, height);
            }
        }
        public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
            if ((arcWidth | arcHeight) > 0) {
                fill(new global::java.awt.geom.RoundRectangle2D.Double(x, y, width, height, arcWidth, arcHeight));
            } else {
                fillRect(x, y, width, height);
            }
        }
        public override void drawOval(int x, int y, int width, int height) {
            draw(new global::java.awt.geom.Ellipse2D.Double(x, y, width, height));
        }
        public override void fillOval(int x, int y, int width, int height) {
            fill(new global::java.awt.geom.Ellipse2D.Double(x, y, width, height));
        }
        public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) {
            draw(new global::java.awt.geom.Arc2D.Double(x, y, width, height, startAngle, arcAngle, global::java.awt.geom.Arc2D.OPEN));
        }
        public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) {
            fill(new global::java.awt.geom.Arc2D.Double(x, y, width, height, startAngle, arcAngle, global::java.awt.geom.Arc2D.PIE));
        }
        /// <summary>
        /// Null arrays, fewer than one point, or arrays shorter than nPoints make this call draw
        /// nothing instead of throwing.
        /// </summary>
        public override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints) {
            if (xPoints == null || yPoints == null) {
                return;
            }
            if (nPoints < 1) {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints) {
                return;
            }
            draw(CreatePolyShape(xPoints, yPoints, nPoints, false));
        }
        public override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints) {
            if (xPoints == null || yPoints == null) {
                return;
            }
            if (nPoints < 1) {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints) {
                return;
            }
            draw(CreatePolyShape(xPoints, yPoints, nPoints, true));
        }
        /// <summary>
        /// The polygon is closed before filling, so the last point joins the first.
        /// </summary>
        public override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints) {
            if (xPoints == null || yPoints == null) {
                return;
            }
            if (nPoints < 1) {
                return;
            }
            if (xPoints.Length < nPoints || yPoints.Length < nPoints) {
                return;
            }
            fill(CreatePolyShape(xPoints, yPoints, nPoints, true));
        }
        /// <summary>
        /// The filtered image is drawn through the AffineTransform overload with a pure translation
        /// to (x, y). Its size therefore comes from the image itself.
        /// </summary>
        public override void drawImage(global::java.awt.image.BufferedImage img, global::java.awt.image.BufferedImageOp op, int x, int y) {
            global::java.awt.image.BufferedImage filtered = op.filter(img, null);
            drawImage(filtered, new global::java.awt.geom.AffineTransform(1f, 0f, 0f, 1f, x, y), null);
        }
        public override void drawRenderableImage(global::java.awt.image.renderable.RenderableImage img, global::java.awt.geom.AffineTransform xform) {
            drawRenderedImage(img.createDefaultRendering(), xform);
        }
        /// <summary>
        /// The destination size comes from the image as reported to the observer. A negative value,
        /// returned for an image that is not yet loaded, is passed on unchanged.
        /// </summary>
        public override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.image.ImageObserver observer) {
            return drawImage(img, x, y, img.getWidth(observer), img.getHeight(observer), observer);
        }
        public override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) {
            return drawImage(img, x, y, img.getWidth(observer), img.getHeight(observer), bgcolor, observer);
        }
        /// <summary>
        /// The crop receives sx1 and sy1 plus the image width minus sx2 and the height minus sy2.
        /// For a 100-pixel-wide image with sx2 = 80, the third crop argument is 20. The destination
        /// size is the difference of the destination corners.
        /// </summary>
        public override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.image.ImageObserver observer) {
            img = PictureImageHelper.CropImage(img, sx1, sy1, img.getWidth(observer) - sx2, img.getHeight(observer) - sy2);
            return drawImage(img, dx1, dy1, dx2 - dx1, dy2 - dy1, observer);
        }
        /// <summary>
        /// Unlike the shorter bgcolor overload, a null bgcolor here means no background fill and no
        /// paint restore. The crop and placement follow the same rules as the overload above.
        /// </summary>
        public override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer) {
            global::java.awt.Paint savedPaint = getPaint();
            global::java.awt.Color savedColor = getColor();
            if (bgcolor != null) {
                setPaint(bgcolor);
                fillRect(dx1, dy1, dx2 - dx1, dy2 - dy1);
            }
            img = PictureImageHelper.CropImage(img, sx1, sy1, img.getWidth(observer) - sx2, img.getHeight(observer) - sy2);
            bool drawn = DrawImageAt(img, dx1, dy1, dx2 - dx1, dy2 - dy1, bgcolor);
            if (bgcolor != null) {
                setPaint(savedPaint);
                setColor(savedColor);
            }
            return drawn;
        }
    }
}
