/*
 * Records Java2D drawing calls as encoded commands in a DrawingRecorder's buffer instead of
 * drawing pixels. Most drawing and state calls first tell the recorder which graphics context is
 * active by passing graphicsId to SetDash, and push the current paint or font. They then open a
 * chunk with a numeric command code, write its operands with writeUTF8Int, writeFloat or
 * writeDouble, and close the chunk. Copies made through create share the recorder and buffer but
 * get a fresh id, announced by command 100. dispose closes that id with command 101. Clip,
 * transform, stroke and composite changes are recorded in the same stream as shapes, so reading
 * the buffer in order gives each shape the state it was drawn with.
 */
namespace cytanor.report.renderer.paged
{
    using global::cytanor.graphics;
    using global::cytanor.graphics.encode;
    using global::cytanor.font;
    using global::cytanor.lib.util;

	using global::cytanor.shared.utils;

    using global::IKVM.Attributes;

    using global::java.awt;
    using global::java.awt.geom;
    using global::java.awt.image;

    using global::System;
    using global::System.Runtime.CompilerServices;

    internal class RecordingGraphics : GraphicsBase
    {
        public static void InitializeStatics(){}

        /// <summary>
        /// Binds the new context to the recorder so that every later write goes into the recorder's
        /// buffer. graphicsId is left at its default of 0 here, so dispose on this instance returns
        /// at once until an id is assigned, as CreateCopy does for copies.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 128, 130, 105, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal RecordingGraphics(DrawingRecorder recorder)
        {
            Attach(recorder);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Makes a shallow clone that keeps the same recorder and buffer, then gives it its own id
        /// taken from the recorder's resources. The clone's id is cached with the recorder and
        /// announced as command 100, so later commands tagged with it can be told apart from the
        /// parent's. SetDash with the parent's id runs before the clone is made. If cloning is not
        /// supported, the stack trace is printed and null is returned, so callers of create must
        /// handle null.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 241, 130, 114, 109,
            119, 146, 105, 114, 103,
            120, 130, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecordingGraphics CreateCopy()
        {
            try
            {
                recorder.SetDash(graphicsId);
                RecordingGraphics i = (RecordingGraphics)clone();
                i.graphicsId = i.recorder.GetResources().NextId();
                i.recorder.CacheDash(i.graphicsId);
                i.StartCommand(100);
                i.buffer.writeUTF8Int(i.graphicsId);
                i.EndCommand();
                return i;
            }
            catch (global::java.lang.CloneNotSupportedException ex)
            {
                BaseUtils.printStackTrace(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes the recorder's buffer once and keeps it in a field, so each command writes
        /// straight into the recorder's stream. Calling this again moves later output to another
        /// recorder.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 126, 162, 104, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Attach(DrawingRecorder j)
        {
            recorder = j;
            buffer = j.GetBuffer();
        }

        /// <summary>
        /// Strokes an arc with the foreground paint (SetPaint). The arc differs from fillArc only
        /// in the command code given to WriteArc (43 here, 44 there) and in which paint is pushed.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 75, 98, 152, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            recorder.SetPaint(color, customPaint);
            WriteArc(43, x, y, width, height, startAngle, arcAngle);
        }

        /// <summary>
        /// Keeps the given transform in appliedTransform and also applies it. GetEffectiveClip
        /// later uses the kept transform to map the device clip, so it must be set before clips are
        /// recorded.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 236, 162, 104, 106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ApplyTransform(AffineTransform at)
        {
            appliedTransform = at;
            transform(at);
        }

        /// <summary>
        /// Fills an arc using the background paint (SetBackPaint), with command code 44 and the
        /// same operand layout as drawArc.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 73, 98, 152, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
            recorder.SetBackPaint(color, customPaint);
            WriteArc(44, x, y, width, height, startAngle, arcAngle);
        }

        /// <summary>
        /// Pushes the context id and background paint, writes code 35 straight into the buffer,
        /// then lets the recorder write the rectangle operands through WriteRect.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 89, 130, 114, 120,
            110, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillRect(int x, int y, int width, int height)
        {
            recorder.SetDash(graphicsId);
            recorder.SetBackPaint(color, customPaint);
            buffer.writeUTF8Int(35);
            WriteRect(x, y, width, height);
        }

        /// <summary>
        /// Updates the base clip first, so that WriteClip reads the new device clip when it
        /// computes the effective clip.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 43, 98, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setDeviceClip(Shape clip)
        {
            base.setDeviceClip(clip);
            WriteClip();
        }

        /// <summary>
        /// Closes the chunk opened by StartCommand. Every StartCommand in this class is followed by
        /// EndCommand on the same path, so chunks stay balanced.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 122, 162, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndCommand()
        {
            recorder.EndChunk();
        }

        /// <summary>
        /// Computes the clip in current user space. The device clip is mapped through
        /// appliedTransform and then through the inverse of the current transform, and is then
        /// intersected with the user clip when one is set. Example: with appliedTransform scaling
        /// by 2 and a current transform that also scales by 2, a device clip of 0,0,100,100 maps to
        /// 0,0,200,200 and then back to 0,0,100,100. If the current transform cannot be inverted,
        /// the trace is printed and null is returned.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 37, 66, 146, 109, 223,
            5, 227, 61, 98, 103, 131,
            104, 100, 105, 105, 131
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal Shape GetEffectiveClip()
        {
            Area area = new Area(getDeviceClip());
            try
            {
                area.transform(appliedTransform);
                area.transform(GetCurrentTransform().createInverse());
            }
            catch (NoninvertibleTransformException ex)
            {
                BaseUtils.printStackTrace(ex);
                return null;
            }
            // With no user clip, the transformed device clip is returned as it is.
            Shape shape = getClip();
            if (shape != null)
            {
                Area clipArea = new Area(shape);
                area.intersect(clipArea);
            }
            return area;
        }

        /// <summary>
        /// Records the effective clip as a shape under command 105. When GetEffectiveClip returns
        /// null, nothing is written, so the recorded clip stays whatever was last written.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 32, 162, 136, 100, 114,
            105, 104, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteClip()
        {
            Shape shape = GetEffectiveClip();
            if (shape != null)
            {
                recorder.SetDash(graphicsId);
                StartCommand(105);
                WriteShape(shape);
                EndCommand();
            }
        }

        /// <summary>
        /// Writes one image command (36). Its operands are x, y, width and height, four zero
        /// fields, a mode value, the byte length and the encoded image bytes. SetDash runs even
        /// when the image is then skipped because its width or height is zero or negative.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 219, 98, 114, 107,
            130, 105, 109, 109, 110,
            110, 109, 109, 109, 109,
            110, 110, 109, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void WriteImage(byte[] barr, int i1, int i2, int i3, int i4, int i5)
        {
            recorder.SetDash(graphicsId);
            if (i3 <= 0 || i4 <= 0)
            {
                return;
            }
            StartCommand(36);
            buffer.writeUTF8Int(i1);
            buffer.writeUTF8Int(i2);
            buffer.writeUTF8Int(i3);
            buffer.writeUTF8Int(i4);
            buffer.writeUTF8Int(0);
            buffer.writeUTF8Int(0);
            buffer.writeUTF8Int(0);
            buffer.writeUTF8Int(0);
            buffer.writeUTF8Int(i5);
            // The length comes before the bytes so that a reader knows how many raw bytes follow.
            buffer.writeUTF8Int(barr.Length);
            buffer.write(barr);
            EndCommand();
        }

        /// <summary>
        /// Writes a point list as a count followed by x,y pairs taken from the first i entries of
        /// each array. Afterwards the buffer size recorded at the start is used as an insertion
        /// point for the byte length of what was written. Example: if size was 120 before and 135
        /// after, the length 15 is inserted at offset 120, so a reader can skip the whole list.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 64, 66, 141, 141, 103,
            111, 15, 231, 69, 124
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WritePoints(int[] iarr1, int[] iarr2, int i)
        {
            int num = buffer.size();
            buffer.writeUTF8Int(i);
            for (int j = 0; j < i; j++)
            {
                buffer.writeUTF8Int(iarr1[j]);
                buffer.writeUTF8Int(iarr2[j]);
            }
            buffer.insertUTF8Int(num, buffer.size() - num);
        }

        /// <summary>
        /// Shared body for drawArc and fillArc. The first argument is the command code, and the
        /// other six are written in order as x, y, width, height, start angle and arc angle.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 71, 66, 114, 136, 109,
            109, 110, 110, 110, 142, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteArc(int i1, int i2, int i3, int i4, int i5, int i6, int i7)
        {
            recorder.SetDash(graphicsId);
            StartCommand(i1);
            buffer.writeUTF8Int(i2);
            buffer.writeUTF8Int(i3);
            buffer.writeUTF8Int(i4);
            buffer.writeUTF8Int(i5);
            buffer.writeUTF8Int(i6);
            buffer.writeUTF8Int(i7);
            EndCommand();
        }

        /// <summary>
        /// Crops the source region out of the image and then draws the result into the destination
        /// rectangle, whose size is computed as dx2 - dx1 by dy2 - dy1. Example: dx1 10, dx2 60
        /// gives width 50.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 232, 130, 127, 4
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.image.ImageObserver observer)
        {
            img = PictureImageHelper.CropImage(img, sx1, sy1, img.getWidth(observer) - sx2, img.getHeight(observer) - sy2);
            return drawImage(img, dx1, dy1, dx2 - dx1, dy2 - dy1, observer);
        }

        /// <summary>
        /// Paints the background first by swapping color to bgcolor for one fill of the target
        /// rectangle, then restores the previous color before writing the image. The image itself
        /// is recorded as PNG data.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 226, 162, 104, 110,
            114, 104, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer)
        {
            int ccColor = color;
            color = ColorUtils.toCcColor(bgcolor);
            fill(new global::java.awt.Rectangle(x, y, width, height));
            color = ccColor;
            WriteImage(PNGEncoder.getPNGImageData(img), x, y, width, height, 1);
            return true;
        }

        /// <summary>
        /// Encodes the image as PNG and records it scaled to the given rectangle. It always returns
        /// true, because recording never waits on the observer.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 230, 98, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int x, int y, int width, int height, global::java.awt.image.ImageObserver observer)
        {
            WriteImage(PNGEncoder.getPNGImageData(img), x, y, width, height, 1);
            return true;
        }

        /// <summary>
        /// Uses the image's own width and height, read through the observer. If either is zero or
        /// negative, WriteImage records nothing.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 234, 162, 127, 1
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.image.ImageObserver observer)
        {
            WriteImage(PNGEncoder.getPNGImageData(img), x, y, img.getWidth(observer), img.getHeight(observer), 1);
            return true;
        }

        /// <summary>
        /// Writes code 38 straight into the buffer and then the length-prefixed point list. Only
        /// the foreground paint is pushed before it.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 67, 66, 120, 110,
            108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            recorder.SetPaint(color, customPaint);
            buffer.writeUTF8Int(38);
            WritePoints(xPoints, yPoints, nPoints);
        }

        /// <summary>
        /// Applies xform for one image and then restores the earlier transform. Both changes are
        /// recorded, so the image command sits between a transform command and a set-transform
        /// command. The image is placed at the origin with its own pixel size.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 3, 66, 104, 104,
            124, 106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawRenderedImage(global::java.awt.image.RenderedImage img, AffineTransform xform)
        {
            AffineTransform previous = getTransform();
            transform(xform);
            WriteImage(PNGEncoder.getPNGImageData(img), 0, 0, img.getWidth(), img.getHeight(), 1);
            setTransform(previous);
        }

        /// <summary>
        /// Records a text run under command 110. Its operands are the float position, the advance
        /// width and the string. The font is resolved to a run index, and the recorder gets the
        /// context id, font and foreground paint before the chunk opens.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 12, 162, 104, 127,
            5, 159, 18, 114, 109,
            152, 137, 110, 110, 123,
            157, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawString(string str, float x, float y)
        {
            global::java.awt.Font font = getFont();
            int num = recorder.GetResources().GetRunIndex(font.getName(), font.getStyle(), font.getSize());
            // Layout metrics are requested at size times 10000 as an integer, and the measured
            // width is divided by 10000 again. Example: a 12.5 pt font is requested at 125000, and
            // a measured width of 600000 is written as 60.
            global::cytanor.font.layout.FontMetrics layoutMetrics = recorder.GetResources().GetLayoutFont(font.getName(), font.getStyle(), (int)(font.getSize2D() * 10000f), null);
            recorder.SetDash(graphicsId);
            recorder.SetFont(num);
            recorder.SetPaint(color, customPaint);
            StartCommand(110);
            buffer.writeFloat(x);
            buffer.writeFloat(y);
            buffer.writeFloat((float)(layoutMetrics.stringWidth(str) / 10000f));
            buffer.writeStringJava2(str);
            EndCommand();
        }

        /// <summary>
        /// Attributed text is not recorded. This overload always calls ThrowUnsupported, and the
        /// float overload delegates here.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 5, 130, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawString(global::java.text.AttributedCharacterIterator iterator, int x, int y)
        {
            GraphicsBase.ThrowUnsupported("drawString with AttributedCharacterIterator");
        }

        /// <summary>
        /// Writes the six matrix entries as doubles, in the column order scaleX, shearY, shearX,
        /// scaleY, translateX, translateY. This is the same order as AffineTransform.getMatrix, so
        /// a reader can rebuild the transform with the six-value constructor.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 50, 66, 114, 114,
            114, 114, 114, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTransform(AffineTransform at)
        {
            buffer.writeDouble(at.getScaleX());
            buffer.writeDouble(at.getShearY());
            buffer.writeDouble(at.getShearX());
            buffer.writeDouble(at.getScaleY());
            buffer.writeDouble(at.getTranslateX());
            buffer.writeDouble(at.getTranslateY());
        }

        /// <summary>
        /// Serializes a shape's outline without any extra transform. It writes the winding rule
        /// first, then each segment's type followed by its coordinates, and ends with -1.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 28, 130, 105, 104,
            109, 104, 108, 105, 109,
            191, 1, 111, 111, 134,
            111, 111, 111, 111, 131,
            111, 111, 111, 111, 111,
            111, 131, 163, 103, 102,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteShape(Shape s)
        {
            PathIterator pathIterator = s.getPathIterator(null);
            int windingRule = pathIterator.getWindingRule();
            buffer.writeUTF8Int(windingRule);
            float[] array = new float[6];
            while (!pathIterator.isDone())
            {
                int num = pathIterator.currentSegment(array);
                buffer.writeUTF8Int(num);
                // Segment types follow PathIterator: move and line take one point, a quadratic
                // takes two, a cubic takes three, and close takes none. That is 2, 4, 6 or 0
                // floats.
                switch (num)
                {
                case 0:
                case 1:
                    buffer.writeFloat(array[0]);
                    buffer.writeFloat(array[1]);
                    break;
                case 2:
                    buffer.writeFloat(array[0]);
                    buffer.writeFloat(array[1]);
                    buffer.writeFloat(array[2]);
                    buffer.writeFloat(array[3]);
                    break;
                case 3:
                    buffer.writeFloat(array[0]);
                    buffer.writeFloat(array[1]);
                    buffer.writeFloat(array[2]);
                    buffer.writeFloat(array[3]);
                    buffer.writeFloat(array[4]);
                    buffer.writeFloat(array[5]);
                    break;
                case 4:
                    break;
                }
                pathIterator.next();
            }
            // -1 cannot be a segment type, so it marks the end of the path for a reader.
            buffer.writeUTF8Int(-1);
        }

        /// <summary>
        /// Fills any shape under command 107 with the background paint. The bgcolor paths of
        /// drawImage and drawGlyphVector also go through here.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 16, 162, 114, 120,
            105, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fill(Shape s)
        {
            recorder.SetDash(graphicsId);
            recorder.SetBackPaint(color, customPaint);
            StartCommand(107);
            WriteShape(s);
            EndCommand();
        }

        /// <summary>
        /// Like drawPolygon, but with code 39 and the background paint.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 59, 98, 120, 110,
            108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
        {
            recorder.SetBackPaint(color, customPaint);
            buffer.writeUTF8Int(39);
            WritePoints(xPoints, yPoints, nPoints);
        }

        /// <summary>
        /// Opens a recorder chunk tagged with the command code. It must be paired with EndCommand.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 123, 66, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCommand(int i)
        {
            recorder.BeginChunk(i);
        }

        /// <summary>
        /// Rectangle operands are written by the recorder itself, after the caller has already
        /// written the command code into the buffer.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [LineNumberTable(new byte[]
        {
            159, 119, 130, 115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteRect(int i1, int i2, int i3, int i4)
        {
            recorder.WriteRect(i1, i2, i3, i4);
        }

        /// <summary>
        /// Stores the color as an int through ColorUtils.toCcColor, and clears any gradient or
        /// texture paint, so later SetPaint and SetBackPaint calls use the plain color.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 117, 66, 104, 109,
            104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setColor(global::java.awt.Color c)
        {
            base.setColor(c);
            color = ColorUtils.toCcColor(c);
            customPaint = null;
        }

        /// <summary>
        /// Gradient and texture paints are kept in customPaint and go to the recorder with each
        /// paint push. A Color clears customPaint. Any other paint type calls ThrowUnsupported
        /// after the base state has already been updated.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 115, 66, 104, 113,
            104, 130, 104, 137, 130,
            127, 23
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void setPaint(global::java.awt.Paint paint)
        {
            base.setPaint(paint);
            if (paint is GradientPaint || paint is TexturePaint)
            {
                customPaint = paint;
                return;
            }
            customPaint = null;
            if (paint is global::java.awt.Color)
            {
                return;
            }
            GraphicsBase.ThrowUnsupported("setPaint(" + global::java.lang.Object.instancehelper_getClass(paint).getName() + ")");
        }

        /// <summary>
        /// An equal composite is skipped, so no duplicate command is written. An AlphaComposite
        /// records its rule and alpha under command 109, and a BlendComposite records rule value 3
        /// with its alpha. Any other composite calls ThrowUnsupported after the base state has
        /// already changed.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 111, 66, 111, 130,
            104, 105, 104, 105, 114,
            114, 105, 98, 105, 104,
            105, 109, 114, 103, 99,
            159, 13
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setComposite(global::java.awt.Composite comp)
        {
            if (global::java.lang.Object.instancehelper_equals(comp, getComposite()))
            {
                return;
            }
            base.setComposite(comp);
            if (comp is global::java.awt.AlphaComposite)
            {
                AlphaComposite alphaComposite = (AlphaComposite)comp;
                StartCommand(109);
                buffer.writeUTF8Int(alphaComposite.getRule());
                buffer.writeFloat(alphaComposite.getAlpha());
                EndCommand();
                return;
            }
            if (comp is BlendComposite)
            {
                BlendComposite blendComposite = (BlendComposite)comp;
                StartCommand(109);
                buffer.writeUTF8Int(3);
                buffer.writeFloat(blendComposite.getAlpha());
                EndCommand();
                return;
            }
            GraphicsBase.ThrowUnsupported("Composite class:" + global::java.lang.Object.instancehelper_getClass(comp).getName());
        }

        /// <summary>
        /// Only BasicStroke is recorded, under command 108. Its operands are width, end cap, line
        /// join, miter limit, the dash count and dashes, and the phase. Other stroke types change
        /// the base state but write nothing.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 105, 98, 104, 108,
            136, 114, 169, 114, 114,
            114, 146, 104, 106, 109,
            103, 47, 199, 146, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setStroke(global::java.awt.Stroke stroke)
        {
            base.setStroke(stroke);
            if (stroke is global::java.awt.BasicStroke)
            {
                BasicStroke basicStroke = (BasicStroke)stroke;
                recorder.SetDash(graphicsId);
                StartCommand(108);
                buffer.writeFloat(basicStroke.getLineWidth());
                buffer.writeUTF8Int(basicStroke.getEndCap());
                buffer.writeUTF8Int(basicStroke.getLineJoin());
                buffer.writeFloat(basicStroke.getMiterLimit());
                float[] dashArray = basicStroke.getDashArray();
                // A null dash array is written as count -1. The loop then runs zero times, so a
                // reader can tell a solid line from an empty dash array, which has count 0.
                int num = (dashArray != null) ? dashArray.Length : -1;
                buffer.writeUTF8Int(num);
                for (int i = 0; i < num; i++)
                {
                    buffer.writeFloat(dashArray[i]);
                }
                buffer.writeFloat(basicStroke.getDashPhase());
                EndCommand();
            }
        }

        /// <summary>
        /// Null or equal fonts are ignored. A real change drops the cached metrics, so
        /// getFontMetrics rebuilds them for the new font.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 98, 130, 104, 109,
            104, 138
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setFont(global::java.awt.Font f)
        {
            global::java.awt.Font font = getFont();
            if (f != null && !f.equals(font))
            {
                fontMetrics = null;
                base.setFont(f);
            }
        }

        /// <summary>
        /// Builds the metrics lazily from FontManager, using the current font's name, style and
        /// integer size. The result is cached until setFont changes the font.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 95, 66, 105, 104,
            159, 4
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override global::java.awt.FontMetrics getFontMetrics()
        {
            if (fontMetrics == null)
            {
                global::java.awt.Font font = getFont();
                fontMetrics = FontManager.getFontMetrics(FontManager.getFont(font.getName(), font.getStyle(), font.getSize()));
            }
            return fontMetrics;
        }

        /// <summary>
        /// Records a line under command 32 as four integer coordinates, with the foreground paint
        /// pushed first.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 93, 130, 114, 152,
            137, 109, 109, 109, 142,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawLine(int x1, int y1, int x2, int y2)
        {
            recorder.SetDash(graphicsId);
            recorder.SetPaint(color, customPaint);
            StartCommand(32);
            buffer.writeUTF8Int(x1);
            buffer.writeUTF8Int(y1);
            buffer.writeUTF8Int(x2);
            buffer.writeUTF8Int(y2);
            EndCommand();
        }

        /// <summary>
        /// Same pattern as fillRect, but with code 33 and the foreground paint.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 82, 130, 114, 120,
            110, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawRect(int x, int y, int width, int height)
        {
            recorder.SetDash(graphicsId);
            recorder.SetPaint(color, customPaint);
            buffer.writeUTF8Int(33);
            WriteRect(x, y, width, height);
        }

        /// <summary>
        /// Ovals reuse the rectangle operand layout, with code 41 for the outline.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 80, 162, 114, 120,
            110, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawOval(int x, int y, int width, int height)
        {
            recorder.SetDash(graphicsId);
            recorder.SetPaint(color, customPaint);
            buffer.writeUTF8Int(41);
            WriteRect(x, y, width, height);
        }

        /// <summary>
        /// Filled ovals use code 42 and the background paint, with the same rectangle operands.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 77, 66, 114, 120,
            110, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillOval(int x, int y, int width, int height)
        {
            recorder.SetDash(graphicsId);
            recorder.SetBackPaint(color, customPaint);
            buffer.writeUTF8Int(42);
            WriteRect(x, y, width, height);
        }

        /// <summary>
        /// Unpacks the polygon into its point arrays and count, so only the first npoints entries
        /// are written.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 61, 162, 123
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawPolygon(global::java.awt.Polygon p)
        {
            drawPolygon(p.xpoints, p.ypoints, p.npoints);
        }

        /// <summary>
        /// Unpacks the polygon the same way as drawPolygon, for the fill variant.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 57, 98, 123
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillPolygon(global::java.awt.Polygon p)
        {
            fillPolygon(p.xpoints, p.ypoints, p.npoints);
        }

        [LineNumberTable(new byte[]
        {
            159, 56, 162, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawString(string str, int x, int y)
        {
            drawString(str, x, y);
        }

        /// <summary>
        /// Only a context with a positive id is closed. The id is then set to -1, so a second
        /// dispose does nothing. Command 101 marks the end of this context, and the recorder then
        /// writes its header.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 54, 98, 106, 130,
            114, 105, 103, 108, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void dispose()
        {
            if (graphicsId <= 0)
            {
                return;
            }
            recorder.SetDash(graphicsId);
            StartCommand(101);
            EndCommand();
            recorder.WriteHeader();
            graphicsId = -1;
        }

        /// <summary>
        /// Records a replacement of the whole transform (command 104), in contrast with
        /// transformImpl, which records a concatenation (command 103).
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 48, 162, 114, 105,
            104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal sealed override void setTransformImpl(AffineTransform tx)
        {
            recorder.SetDash(graphicsId);
            StartCommand(104);
            WriteTransform(tx);
            EndCommand();
        }

        /// <summary>
        /// Records a transform concatenated onto the current one. The reader must apply it relative
        /// to the existing matrix.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 45, 66, 114, 105,
            104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal sealed override void transformImpl(AffineTransform tx)
        {
            recorder.SetDash(graphicsId);
            StartCommand(103);
            WriteTransform(tx);
            EndCommand();
        }

        /// <summary>
        /// Updates the base clip, then records the combined effective clip.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 41, 66, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void setClip(Shape clip)
        {
            base.setClip(clip);
            WriteClip();
        }

        /// <summary>
        /// Intersects the clip in the base state first, so that the recorded clip reflects the
        /// narrowed area.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 40, 162, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void clip(Shape clip)
        {
            base.clip(clip);
            WriteClip();
        }

        /// <summary>
        /// Strokes any shape under command 106 with the foreground paint, using the same path
        /// encoding as fill.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 18, 98, 114, 120,
            105, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void draw(Shape s)
        {
            recorder.SetDash(graphicsId);
            recorder.SetPaint(color, customPaint);
            StartCommand(106);
            WriteShape(s);
            EndCommand();
        }

        /// <summary>
        /// Glyphs are recorded as a filled outline placed at x,y, not as text. No font resource is
        /// involved.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 13, 98, 115
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawGlyphVector(global::java.awt.font.GlyphVector g, float x, float y)
        {
            fill(g.getOutline(x, y));
        }

        /// <summary>
        /// Truncates the position to ints and forwards to the unsupported attributed-text overload.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 6, 66, 120
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawString(global::java.text.AttributedCharacterIterator iterator, float x, float y)
        {
            drawString(iterator, (int)x, (int)y);
        }

        /// <summary>
        /// Renders the image at its default size and records it through the RenderedImage path with
        /// the same transform handling.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 1, 98, 112
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawRenderableImage(global::java.awt.image.renderable.RenderableImage img, AffineTransform xform)
        {
            drawRenderedImage(img.createDefaultRendering(), xform);
        }

        /// <summary>
        /// Records the buffered image at its own size. The op argument is not applied.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 0, 162, 127, 0
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawImage(global::java.awt.image.BufferedImage img, BufferedImageOp op, int x, int y)
        {
            WriteImage(PNGEncoder.getPNGImageData((global::java.awt.image.RenderedImage)img), x, y, img.getWidth(), img.getHeight(), 1);
        }

        /// <summary>
        /// Applies xform, draws the image at the origin at its natural size, and restores the
        /// earlier transform. Returns true as the other overloads do.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 254, 98, 104, 104,
            108, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, AffineTransform xform, global::java.awt.image.ImageObserver obs)
        {
            AffineTransform previous = getTransform();
            transform(xform);
            drawImage(img, 0, 0, obs);
            setTransform(previous);
            return true;
        }

        /// <summary>
        /// Copying pixels has no meaning in a command recording, so this always calls
        /// ThrowUnsupported.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 252, 162, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void copyArea(int x, int y, int width, int height, int dx, int dy)
        {
            GraphicsBase.ThrowUnsupported("copyArea");
        }

        /// <summary>
        /// Records a rounded-rectangle outline under command 46 with six integer operands, the last
        /// two being the corner arc sizes.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 250, 98, 114, 120,
            105, 109, 109, 109, 110,
            110, 110, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            recorder.SetDash(graphicsId);
            recorder.SetPaint(color, customPaint);
            StartCommand(46);
            buffer.writeUTF8Int(x);
            buffer.writeUTF8Int(y);
            buffer.writeUTF8Int(width);
            buffer.writeUTF8Int(height);
            buffer.writeUTF8Int(arcWidth);
            buffer.writeUTF8Int(arcHeight);
            EndCommand();
        }

        /// <summary>
        /// The filled rounded rectangle uses command 47, the background paint and the same six
        /// operands.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 246, 66, 114, 120,
            105, 109, 109, 109, 110,
            110, 110, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            recorder.SetDash(graphicsId);
            recorder.SetBackPaint(color, customPaint);
            StartCommand(47);
            buffer.writeUTF8Int(x);
            buffer.writeUTF8Int(y);
            buffer.writeUTF8Int(width);
            buffer.writeUTF8Int(height);
            buffer.writeUTF8Int(arcWidth);
            buffer.writeUTF8Int(arcHeight);
            EndCommand();
        }

        [LineNumberTable(new byte[]
        {
            158, 243, 162, 109
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override void drawPolyline(int[] xPoints, int[] yPoints, int nPoints)
        {
            GraphicsBase.ThrowUnsupported("drawPolyline");
        }

        /// <summary>
        /// Fills the destination rectangle with bgcolor by swapping the color for one fill, then
        /// restores the color and delegates to the cropping overload.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 228, 98, 104, 110,
            118, 104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int dx1, int dy1, int dx2, int dy2, int sx1, int sy1, int sx2, int sy2, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer)
        {
            int ccColor = color;
            color = ColorUtils.toCcColor(bgcolor);
            fill(new global::java.awt.Rectangle(dx1, dy1, dx2 - dx1, dy2 - dy1));
            color = ccColor;
            return drawImage(img, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2, observer);
        }

        /// <summary>
        /// Reads the image's natural size and forwards to the sized bgcolor overload. That overload
        /// fills the background, then records the image.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            158, 223, 130, 106, 106
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sealed override bool drawImage(global::java.awt.Image img, int x, int y, global::java.awt.Color bgcolor, global::java.awt.image.ImageObserver observer)
        {
            int width = img.getWidth(observer);
            int height = img.getHeight(observer);
            return drawImage(img, x, y, width, height, bgcolor, observer);
        }

        /// <summary>
        /// The Graphics.create entry point. It returns the same result as CreateCopy, including
        /// null when cloning fails.
        /// </summary>
        [LineNumberTable(45)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Synthetic)]
        public override global::java.awt.Graphics create()
        {
            return CreateCopy();
        }

        [HideFromJava]
        static RecordingGraphics() => GraphicsBase.EmptyHook();

        /// <summary>
        /// Shared with every copy made by CreateCopy. All copies write into the same recorder.
        /// </summary>
        private DrawingRecorder recorder;
        /// <summary>
        /// The current color as an int from ColorUtils.toCcColor. It is passed to the recorder as
        /// the paint whenever customPaint is null.
        /// </summary>
        private int color;
        /// <summary>
        /// A gradient or texture paint, or null when the plain color applies.
        /// </summary>
        private global::java.awt.Paint customPaint;
        /// <summary>
        /// The recorder's own buffer, taken in Attach. Commands are written straight into it
        /// between BeginChunk and EndChunk.
        /// </summary>
        private MemoryStream buffer;
        /// <summary>
        /// Cached metrics for the current font. setFont clears it and getFontMetrics rebuilds it.
        /// </summary>
        private global::java.awt.FontMetrics fontMetrics;
        /// <summary>
        /// Id of this context in the recorder. It is given out by CreateCopy, and dispose sets it
        /// to -1 once the context is closed.
        /// </summary>
        private int graphicsId;
        /// <summary>
        /// The last transform passed to ApplyTransform. GetEffectiveClip uses it to map the device
        /// clip.
        /// </summary>
        private AffineTransform appliedTransform;
    }
}
