/*
 * Records Graphics2D calls as command objects that can be replayed onto a LayerGraphics2D or
 * written as binary records to a DataOutput. Each GraphicsCommand holds a CommandType and a
 * positional argument list. Execute and writeTo both turn the type's ordinal into a case label
 * through CommandTypeMap and switch on that label, so the recorder, both switches and any stream
 * reader must agree on the slot order for every type. During replay two maps are shared across
 * commands: GetTransform and GetClip store state there, and later SetTransform and
 * SetClipWithShape read it back, so commands must run in recorded order. When the
 * RenderingHintLowerImage hint equals 1, image draws are first shrunk by repeated halving, and
 * each stream record is the enum ordinal followed by a payload specific to its type.
 */
using java.awt.image;
using java.awt;
using java.awt.geom;
using java.util;
using cytanor.shared.utils;

namespace cytanor.graphics.buffered
{
    /// <summary>
    /// One recorded Graphics2D call: its CommandType, its argument list in call order, and an id.
    /// The argument positions must match the casts in Execute and the reads in writeTo.
    /// </summary>
    public class GraphicsCommand : java.lang.Object
    {
        /// <summary>
        /// Selects the branch in Execute and writeTo through CommandTypeMap.commandIndexes. Its
        /// ordinal is also the first int of every record that writeTo emits.
        /// </summary>
        private CommandType commandType;

        /// <summary>
        /// Positional arguments of the recorded call, held by reference, so changes made through
        /// SetParameter and changes made by whoever passed the list are visible to each other.
        /// writeTo reads this list directly, while Execute works on a toArray snapshot taken at the
        /// start of each replay.
        /// </summary>
        private java.util.List parameters;

        /// <summary>
        /// Only getId and toString read this value. writeTo writes the enum ordinal and the
        /// payload, never this id.
        /// </summary>
        private int id = 0;

        /// <summary>
        /// Replaces one argument in place through List.set, so the slot must already exist;
        /// List.set does not grow the list, and an index outside it throws
        /// IndexOutOfBoundsException. Storing a different boxed type than the one the type's case
        /// expects makes the cast in Execute fail, which Execute reports as IllegalStateException.
        /// </summary>
        public virtual void SetParameter(int i, object o)
        {
            parameters.set(i, o);
        }

        /// <summary>
        /// Switches the command to another type while keeping the same argument list, so the new
        /// type must expect the same slots in the same order. Unlike the constructor, this setter
        /// does not check for null.
        /// </summary>
        public virtual void SetCommandType(CommandType f)
        {
            commandType = f;
        }

        /// <summary>
        /// A null command type is rejected. The parameter list is kept as passed, not copied.
        /// </summary>
        public GraphicsCommand(int id, CommandType f, java.util.List l)
        {
            commandType = null;
            parameters = null;
            // The type is checked before the list and the id are stored, so a rejected
            // construction never gets as far as storing them.
            if (f != null)
            {
                this.commandType = f;
            }
            else
            {
                // This branch runs only when f is null, so appending f always adds the text null
                // to the end of the message.
                string message = new java.lang.StringBuilder()
                    .append("Keine Methode mit diesem Namen vorhanden:")
                    .append(f).toString();
                throw new java.lang.IllegalArgumentException(message);
            }

            // A null list is accepted here. GetParameters then returns null, and toString prints a
            // marker instead of the arguments.
            this.parameters = l;
            this.id = id;
        }

        /// <summary>
        /// Replays this recorded command onto lgd. m1 holds transforms saved by GetTransform, keyed
        /// by CountedInteger. m2 holds clips saved by GetClip, keyed by Integer. Later SetTransform
        /// and stored-clip SetClipWithShape commands read from these maps, so the commands must be
        /// replayed in the order they were recorded. A null lgd makes this a no-op.
        /// </summary>
        public virtual void Execute(LayerGraphics2D lgd, Map m1, Map m2)
        {
            if (lgd != null)
            {
                // The transform is captured before any command runs. The image cases put it back
                // after ScaleDownImage has replaced it.
                AffineTransform currentTransform = lgd.getTransform();
                // Works as a flag: 1 when images may be shrunk before drawing, 0 otherwise. Each
                // image case tests it together with its own further conditions.
                int resampleHigherImages = 0;
                // Image shrinking is enabled only when the RenderingHintLowerImage hint equals 1.
                if (lgd.getRenderingHint(cytanor.cache.image.RenderingHintLowerImage.KEY) != null)
                {
                    // This cast runs before the try below, so a hint value that is not an Integer
                    // raises its cast exception directly instead of the wrapped
                    // IllegalStateException. Example: an Integer 1 sets the flag to 1, while an
                    // Integer 2 leaves it at 0.
                    resampleHigherImages = ((java.lang.Integer)lgd
                        .getRenderingHint(cytanor.cache.image.RenderingHintLowerImage.KEY))
                        .intValue() == 1 ? 1 : 0;
                }

                // A new array is taken on every call, so SetParameter calls made after this point
                // do not affect the replay in progress. Every case below reads this array at fixed
                // positions.
                object[] args = GetParameters();

                // Only index and cast failures are caught and rewrapped. Exceptions thrown by the
                // surface itself pass through unchanged.
                try
                {
                    // The ordinal is translated into a case label rather than used directly.
                    // Example: SetClip has ordinal 64 and label 70, so it reaches the four-int
                    // setClip case, while SetClipWithShape has ordinal 65 and label 69.
                    switch (CommandTypeMap.commandIndexes[commandType.ordinal()])
                    {
                        case 1:
                            // Slot 0 is a Map of hints that is merged into the hints already set.
                            // Label 36 replaces the whole set instead.
                            lgd.addRenderingHints((Map)args[0]);
                            break;

                        case 2:
                            // Intersects the current clip with the slot 0 shape. Labels 69 and 70
                            // replace the clip instead of narrowing it.
                            lgd.clip((Shape)args[0]);
                            break;

                        case 3:
                            // Strokes the outline of the slot 0 shape using the current stroke and
                            // paint.
                            lgd.draw((Shape)args[0]);
                            break;

                        case 4:
                            // Slots 1 and 2 must be boxed Float values. A Double or an Integer
                            // there fails the cast and is reported as wrong parameter types.
                            lgd.drawGlyphVector((java.awt.font.GlyphVector)args[0], ((java.lang.Float)args[1])
                                .floatValue(), ((java.lang.Float)args[2]).floatValue());
                            break;

                        case 5:
                            // Argument layout: slot 0 image, slot 1 AffineTransform from image
                            // space to user space, slot 2 ImageObserver.
                            java.awt.Image xformImage = (java.awt.Image)args[0];
                            // Shrinks oversized images before drawing, then restores the transform
                            // that ScaleDownImage changed.
                            if (resampleHigherImages != 0 && currentTransform != null)
                            {
                                // Only the hint and the transform captured at entry are checked
                                // here. Unlike the integer-position image cases, no SunGraphics2D
                                // test is made before shrinking.
                                xformImage = this.ScaleDownImage(lgd, currentTransform, xformImage);
                            }

                            AffineTransform imageTransform = (AffineTransform)args[1];
                            // The slot 1 transform is passed unchanged and is applied on top of
                            // whatever surface transform ScaleDownImage left in place.
                            lgd.drawImage(xformImage, imageTransform, (ImageObserver)args[2]);
                            if (resampleHigherImages != 0 && currentTransform != null)
                            {
                                // Puts back the transform captured before the switch, so the
                                // enlarged scale set by ScaleDownImage does not carry over into
                                // the commands replayed after this one.
                                lgd.setTransform(currentTransform);
                            }

                            break;

                        case 6:
                            // Slot 0 BufferedImage, slot 1 the BufferedImageOp applied while
                            // drawing, slots 2 and 3 the integer x and y. This variant is never
                            // shrunk.
                            lgd.drawImage((BufferedImage)args[0], (BufferedImageOp)args[1],
                                ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 7:
                            // Slot 0 RenderableImage and slot 1 AffineTransform. Renderable and
                            // rendered images skip the shrinking step.
                            lgd.drawRenderableImage((java.awt.image.renderable.RenderableImage)args[0],
                                (AffineTransform)args[1]);
                            break;

                        case 8:
                            // Same layout as the renderable case, for a RenderedImage.
                            lgd.drawRenderedImage((java.awt.image.RenderedImage)args[0], (AffineTransform)args[1]);
                            break;

                        case 9:
                            // Slot 0 string, slots 1 and 2 the boxed Integer x and y of the
                            // baseline start.
                            lgd.drawString((string)args[0], ((java.lang.Integer)args[1]).intValue(), ((java.lang.Integer)args[2])
                                .intValue());
                            break;

                        case 10:
                            // Same as the int variant, but slots 1 and 2 must be boxed Float.
                            // Recording them as Integer makes the cast fail.
                            lgd.drawString((string)args[0], ((java.lang.Float)args[1]).floatValue(),
                                ((java.lang.Float)args[2]).floatValue());
                            break;

                        case 11:
                            // Slot 0 is an AttributedCharacterIterator carrying styled text, with
                            // Integer coordinates in slots 1 and 2.
                            lgd.drawString((java.text.AttributedCharacterIterator)args[0], ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue());
                            break;

                        case 12:
                            // Styled text variant with Float coordinates in slots 1 and 2.
                            lgd.drawString((java.text.AttributedCharacterIterator)args[0],
                                ((java.lang.Float)args[1]).floatValue(), ((java.lang.Float)args[2])
                                .floatValue());
                            break;

                        case 13:
                            // Fills the interior of the slot 0 shape with the current paint.
                            lgd.fill((Shape)args[0]);
                            break;

                        case 14:
                            // Getter commands are replayed only for the call itself; their results
                            // are discarded.
                            lgd.getBackground();
                            break;

                        case 15:
                            lgd.getComposite();
                            break;

                        case 16:
                            lgd.getDeviceConfiguration();
                            break;

                        case 17:
                            lgd.getFontRenderContext();
                            break;

                        case 18:
                            lgd.getPaint();
                            break;

                        case 19:
                            // The key in slot 0 is still cast to RenderingHints.Key, so a wrong
                            // type there is reported even though the result is dropped.
                            lgd.getRenderingHint((RenderingHints.Key)args[0]);
                            break;

                        case 20:
                            lgd.getRenderingHints();
                            break;

                        case 21:
                            lgd.getStroke();
                            break;

                        case 22:
                            // Saves the surface's current transform so a later SetTransform with
                            // the same key can restore it.
                            m1.put((CountedInteger)args[0], lgd.getTransform());
                            break;

                        case 23:
                            // Slot 0 Rectangle in device space, slot 1 shape, slot 2 Boolean that
                            // picks whether the stroked outline is tested. The boolean result is
                            // dropped like the getter results.
                            lgd.hit((Rectangle)args[0], (Shape)args[1], ((java.lang.Boolean)args[2])
                                .booleanValue());
                            break;

                        case 24:
                            // Slot 0 is the angle in radians as a boxed Double. The rotation is
                            // concatenated onto the current transform.
                            lgd.rotate(((java.lang.Double)args[0]).doubleValue());
                            break;

                        case 25:
                            // Rotates by the slot 0 radians around the point given by slots 1 and
                            // 2, all boxed Double.
                            lgd.rotate(((java.lang.Double)args[0]).doubleValue(), ((java.lang.Double)args[1])
                                .doubleValue(), ((java.lang.Double)args[2]).doubleValue());
                            break;

                        case 26:
                            // Slots 0 and 1 are the x and y scale factors. They multiply into the
                            // current transform, so two recorded scales of 2 replay as a total
                            // scale of 4.
                            lgd.scale(((java.lang.Double)args[0]).doubleValue(), ((java.lang.Double)args[1])
                                .doubleValue());
                            break;

                        case 27:
                            // Sets the color that clearRect (label 43) fills with.
                            lgd.setBackground((Color)args[0]);
                            break;

                        case 28:
                            // The slot 0 Composite decides how drawn pixels combine with the
                            // pixels already on the surface.
                            lgd.setComposite((Composite)args[0]);
                            break;

                        case 29:
                        // Labels 29 to 34 all replay the same way, by setting slot 0 as the paint.
                        // They differ only in how writeTo encodes the paint. Example: a
                        // GradientPaint recorded as SetGradientPaint reaches setPaint here and the
                        // gradient layout in writeTo.
                        case 30:
                        case 31:
                        case 32:
                        case 33:
                        case 34:
                            lgd.setPaint((Paint)args[0]);
                            break;

                        case 35:
                            // Slot 0 is the key and slot 1 the value. The value is passed without
                            // a cast, so only the surface checks its type.
                            lgd.setRenderingHint((RenderingHints.Key)args[0], args[1]);
                            break;

                        case 36:
                            // Replaces all current hints with the slot 0 Map.
                            lgd.setRenderingHints((Map)args[0]);
                            break;

                        case 37:
                            // Any Stroke replays here, but writeTo casts the same slot to
                            // BasicStroke, so only BasicStroke commands can also be written.
                            lgd.setStroke((java.awt.Stroke)args[0]);
                            break;

                        case 38:
                            // If no transform was saved under this key, null is passed to
                            // setTransform.
                            lgd.setTransform((AffineTransform)m1.get(args[0]));
                            break;

                        case 39:
                            // Slots 0 and 1 are the x and y shear factors as boxed Double.
                            lgd.shear(((java.lang.Double)args[0]).doubleValue(), ((java.lang.Double)args[1])
                                .doubleValue());
                            break;

                        case 40:
                            // Concatenates the slot 0 transform with the current one. Label 38
                            // instead replaces the transform with one saved in m1.
                            lgd.transform((AffineTransform)args[0]);
                            break;

                        case 41:
                            // Integer translation; label 42 takes Double values. The boxed type
                            // that was recorded has to match the label, because the casts require
                            // it.
                            lgd.translate(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue());
                            break;

                        case 42:
                            lgd.translate(((java.lang.Double)args[0]).doubleValue(), ((java.lang.Double)args[1])
                                .doubleValue());
                            break;

                        case 43:
                            // Slots 0 to 3 are x, y, width and height as boxed Integer. The area
                            // is filled with the background color set by label 27.
                            lgd.clearRect(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 44:
                            // Intersects the clip with the rectangle, using the same four-Integer
                            // layout as clearRect.
                            lgd.clipRect(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 45:
                            // Slots 0 to 3 give the source rectangle, and slots 4 and 5 the dx and
                            // dy offset it is copied by.
                            lgd.copyArea(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue(), ((java.lang.Integer)args[4]).intValue(), ((java.lang.Integer)args[5])
                                .intValue());
                            break;

                        case 46:
                            // Takes no arguments, and writeTo writes no payload for it.
                            lgd.dispose();
                            break;

                        case 47:
                            // x, y, width and height of the bounding box, then the start angle and
                            // the arc angle in degrees: six boxed Integers.
                            lgd.drawArc(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue(), ((java.lang.Integer)args[4]).intValue(), ((java.lang.Integer)args[5])
                                .intValue());
                            break;

                        case 48:
                        {
                            // Slot 0 image, slots 1 and 2 the integer top-left corner, slot 3 the
                            // observer.
                            java.awt.Image image = (java.awt.Image)args[0];
                            // Shrinking is applied only when the root surface is the standard Java
                            // 2D SunGraphics2D.
                            bool sunGraphics = IsSunGraphics(lgd);
                            // All three conditions are needed: the hint, a transform captured at
                            // entry, and a root surface whose class is sun.java2d.SunGraphics2D.
                            // The same test guards the restore below, so the restore runs exactly
                            // when the shrink step ran.
                            if (resampleHigherImages != 0 && currentTransform != null && sunGraphics)
                            {
                                image = this.ScaleDownImage(lgd, currentTransform, image);
                            }

                            // Draws the possibly halved image at x, y under whatever transform
                            // ScaleDownImage left on the surface.
                            lgd.drawImage(image, ((java.lang.Integer)args[1]).intValue(), ((java.lang.Integer)args[2])
                                .intValue(), (ImageObserver)args[3]);
                            if (resampleHigherImages != 0 && currentTransform != null && sunGraphics)
                            {
                                lgd.setTransform(currentTransform);
                            }

                            break;
                        }

                        case 49:
                        {
                            // Same as the previous case, with a background Color in slot 3, which
                            // is painted under transparent pixels, and the observer in slot 4.
                            java.awt.Image image = (java.awt.Image)args[0];
                            bool sunGraphics = IsSunGraphics(lgd);
                            if (resampleHigherImages != 0 && currentTransform != null && sunGraphics)
                            {
                                image = this.ScaleDownImage(lgd, currentTransform, image);
                            }

                            lgd.drawImage(image, ((java.lang.Integer)args[1]).intValue(), ((java.lang.Integer)args[2])
                                .intValue(), (Color)args[3], (ImageObserver)args[4]);
                            if (resampleHigherImages != 0 && currentTransform != null && sunGraphics)
                            {
                                lgd.setTransform(currentTransform);
                            }

                            break;
                        }

                        case 50:
                        {
                            java.awt.Image image = (java.awt.Image)args[0];
                            // Slots 3 and 4 are the destination width and height. They are read
                            // before shrinking because they are also the shrink target.
                            int width = ((java.lang.Integer)args[3]).intValue();
                            int height = ((java.lang.Integer)args[4]).intValue();
                            bool sunGraphics = IsSunGraphics(lgd);
                            // These cases shrink to the requested draw size instead of by the
                            // transform, so no transform needs restoring.
                            if (resampleHigherImages != 0 && sunGraphics)
                            {
                                // Worked example: a 1000x800 image drawn into 100x100 halves to
                                // 500x400, then 250x200, then 125x100. Neither 125 nor 100 is
                                // above 200, so halving stops there, and drawImage scales 125x100
                                // down to 100x100.
                                image = this.ScaleImageToSize(java.lang.Integer.valueOf(width), java.lang.Integer
                                    .valueOf(height), image);
                            }

                            // Passing the original width and height makes the surface scale the
                            // shrunk image to exactly the requested box, so the drawn size does
                            // not depend on how often it was halved.
                            lgd.drawImage(image, ((java.lang.Integer)args[1]).intValue(), ((java.lang.Integer)args[2])
                                .intValue(), width, height, (ImageObserver)args[5]);
                            break;
                        }

                        case 51:
                        {
                            // Same as the sized case, with a background Color in slot 5 and the
                            // observer in slot 6.
                            java.awt.Image image = (java.awt.Image)args[0];
                            int width = ((java.lang.Integer)args[3]).intValue();
                            int height = ((java.lang.Integer)args[4]).intValue();
                            bool sunGraphics = IsSunGraphics(lgd);
                            if (resampleHigherImages != 0 && sunGraphics)
                            {
                                image = this.ScaleImageToSize(java.lang.Integer.valueOf(width), java.lang.Integer
                                    .valueOf(height), image);
                            }

                            lgd.drawImage(image, ((java.lang.Integer)args[1]).intValue(), ((java.lang.Integer)args[2])
                                .intValue(), width, height, (Color)args[5], (ImageObserver)args[6]);
                            break;
                        }

                        case 52:
                        {
                            java.awt.Image image = (java.awt.Image)args[0];
                            // Slots 1 to 4 are the destination corners and slots 5 to 8 the source
                            // corners in image pixels, all boxed Integer.
                            int dx1 = ((java.lang.Integer)args[1]).intValue();
                            int dy1 = ((java.lang.Integer)args[2]).intValue();
                            int dx2 = ((java.lang.Integer)args[3]).intValue();
                            int dy2 = ((java.lang.Integer)args[4]).intValue();
                            int sx1 = ((java.lang.Integer)args[5]).intValue();
                            int sy1 = ((java.lang.Integer)args[6]).intValue();
                            int sx2 = ((java.lang.Integer)args[7]).intValue();
                            int sy2 = ((java.lang.Integer)args[8]).intValue();
                            // The shrink target is the destination size whatever its orientation.
                            // Math.abs makes a mirrored destination such as dx1=100, dx2=0 still
                            // give 100.
                            int targetWidth = java.lang.Math.abs(dx1 - dx2);
                            int targetHeight = java.lang.Math.abs(dy1 - dy2);
                            // The direction preserves the sign of the source span when the source
                            // corner is recomputed from the shrunk size. Example: sx1=0, sx2=400
                            // with a 200 px result gives sx2=200.
                            int xDirection = sx1 >= sx2 ? -1 : 1;
                            int yDirection = sy1 >= sy2 ? -1 : 1;
                            bool sunGraphics = IsSunGraphics(lgd);
                            if (resampleHigherImages != 0 && sunGraphics)
                            {
                                // The whole image is halved toward the destination size, not only
                                // the source region. Example: an 800 px wide image with sx1=0 and
                                // sx2=800, drawn 200 wide, halves once to 400 (400 is not above
                                // 400), so sx2 becomes 400.
                                java.awt.Image scaled = this.ScaleImageToSize(java.lang.Integer.valueOf(targetWidth), java.lang.Integer
                                    .valueOf(targetHeight), image);
                                // Only the far source corner is recomputed, from the shrunk
                                // image's width and height. sx1 and sy1 keep their recorded
                                // values.
                                sx2 = sx1 + xDirection * scaled.getWidth(null);
                                sy2 = sy1 + yDirection * scaled.getHeight(null);
                                image = scaled;
                            }

                            // The destination rectangle is unchanged, so the drawn area keeps its
                            // size while the source now refers to the possibly shrunk image.
                            lgd.drawImage(image, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2,
                                (ImageObserver)args[9]);
                            break;
                        }

                        case 53:
                        {
                            // Identical to the corner case above, except for a background Color in
                            // slot 9 and the observer in slot 10.
                            java.awt.Image image = (java.awt.Image)args[0];
                            int dx1 = ((java.lang.Integer)args[1]).intValue();
                            int dy1 = ((java.lang.Integer)args[2]).intValue();
                            int dx2 = ((java.lang.Integer)args[3]).intValue();
                            int dy2 = ((java.lang.Integer)args[4]).intValue();
                            int sx1 = ((java.lang.Integer)args[5]).intValue();
                            int sy1 = ((java.lang.Integer)args[6]).intValue();
                            int sx2 = ((java.lang.Integer)args[7]).intValue();
                            int sy2 = ((java.lang.Integer)args[8]).intValue();
                            int targetWidth = java.lang.Math.abs(dx1 - dx2);
                            int targetHeight = java.lang.Math.abs(dy1 - dy2);
                            int xDirection = sx1 >= sx2 ? -1 : 1;
                            int yDirection = sy1 >= sy2 ? -1 : 1;
                            bool sunGraphics = IsSunGraphics(lgd);
                            if (resampleHigherImages != 0 && sunGraphics)
                            {
                                java.awt.Image scaled = this.ScaleImageToSize(java.lang.Integer.valueOf(targetWidth), java.lang.Integer
                                    .valueOf(targetHeight), image);
                                sx2 = sx1 + xDirection * scaled.getWidth(null);
                                sy2 = sy1 + yDirection * scaled.getHeight(null);
                                image = scaled;
                            }

                            lgd.drawImage(image, dx1, dy1, dx2, dy2, sx1, sy1, sx2, sy2,
                                (Color)args[9], (ImageObserver)args[10]);
                            break;
                        }

                        case 54:
                            // Slots 0 to 3: start x, start y, end x, end y.
                            lgd.drawLine(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 55:
                            // Draws the outline of the oval inscribed in the x, y, width, height
                            // box.
                            lgd.drawOval(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 56:
                            // Slot 0 holds the x coordinates and slot 1 the y coordinates as int
                            // arrays, and slot 2 the number of points to take from them.
                            lgd.drawPolygon((int[])args[0], (int[])args[1], ((java.lang.Integer)args[2])
                                .intValue());
                            break;

                        case 57:
                            // Same layout as drawPolygon, but the last point is not joined back to
                            // the first.
                            lgd.drawPolyline((int[])args[0], (int[])args[1], ((java.lang.Integer)args[2])
                                .intValue());
                            break;

                        case 58:
                            // Box x, y, width and height, followed by the arc width and arc height
                            // of the corners.
                            lgd.drawRoundRect(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue(), ((java.lang.Integer)args[4]).intValue(), ((java.lang.Integer)args[5])
                                .intValue());
                            break;

                        case 59:
                            // Same six Integers as drawArc, filling the pie-shaped region.
                            lgd.fillArc(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue(), ((java.lang.Integer)args[4]).intValue(), ((java.lang.Integer)args[5])
                                .intValue());
                            break;

                        case 60:
                            // Fills the oval inside the four-Integer box.
                            lgd.fillOval(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 61:
                            // Filled counterpart of label 56, with the same three slots.
                            lgd.fillPolygon((int[])args[0], (int[])args[1], ((java.lang.Integer)args[2])
                                .intValue());
                            break;

                        case 62:
                            // Fills x, y, width, height with the current paint.
                            lgd.fillRect(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 63:
                            // Filled counterpart of label 58, with the same six Integers.
                            lgd.fillRoundRect(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue(), ((java.lang.Integer)args[4]).intValue(), ((java.lang.Integer)args[5])
                                .intValue());
                            break;

                        case 64:
                            // Saves the current clip under the given key for a later
                            // SetClipWithShape that refers to it.
                            m2.put((java.lang.Integer)args[0], lgd.getClip());
                            break;

                        case 65:
                            // The result is dropped, as with the other getters.
                            lgd.getClipBounds();
                            break;

                        case 66:
                            lgd.getColor();
                            break;

                        case 67:
                            lgd.getFont();
                            break;

                        case 68:
                            // The slot 0 Font is cast, then the metrics result is dropped.
                            lgd.getFontMetrics((java.awt.Font)args[0]);
                            break;

                        case 69:
                            // The slot 0 Boolean decides what slot 1 means. True: slot 1 is a
                            // java.lang.Integer key into m2, stored earlier by label 64. False:
                            // slot 1 is the shape itself. A key that was never stored gives null
                            // from m2, and that null is passed on as the clip.
                            int storedClip = ((java.lang.Boolean)args[0]).booleanValue() ? 1 : 0;
                            if (storedClip != 0)
                            {
                                lgd.setClip((Shape)m2.get(args[1]));
                            }
                            else
                            {
                                lgd.setClip((Shape)args[1]);
                            }

                            break;

                        case 70:
                            // Replaces the clip with the rectangle x, y, width, height, dropping
                            // the previous clip instead of intersecting with it.
                            lgd.setClip(((java.lang.Integer)args[0]).intValue(), ((java.lang.Integer)args[1])
                                .intValue(), ((java.lang.Integer)args[2]).intValue(), ((java.lang.Integer)args[3])
                                .intValue());
                            break;

                        case 71:
                            lgd.setColor((Color)args[0]);
                            break;

                        case 72:
                            lgd.setFont((java.awt.Font)args[0]);
                            break;

                        case 73:
                            // Returns to overwrite painting after an earlier XOR mode. Takes no
                            // arguments.
                            lgd.setPaintMode();
                            break;

                        case 74:
                            // The slot 0 Color is the XOR alternation color: drawing swaps pixels
                            // of the current color with this color.
                            lgd.setXORMode((Color)args[0]);
                            break;

                        case 75:
                            // Slots 0 and 1 are Booleans and slot 2 a BlendComposite, all passed
                            // on to LayerGraphics2D.addLayer.
                            lgd.addLayer(((java.lang.Boolean)args[0]).booleanValue(), ((java.lang.Boolean)args[1])
                                .booleanValue(), (cytanor.shared.utils.BlendComposite)args[2]);
                            break;

                        case 76:
                            // The slot 0 Rectangle2D and the slot 1 AffineTransform are handed to
                            // the layered surface. writeTo stores them as four doubles followed by
                            // six doubles.
                            lgd.setInitialInformation((java.awt.geom.Rectangle2D)args[0], (AffineTransform)args[1]);
                            break;

                        case 77:
                            // Takes no arguments, and writeTo writes no payload for this label.
                            lgd.paintLastLayer();
                            break;

                        default:
                            // The message appends the upper-case name given to the constant in
                            // CommandType, such as CREATE.
                            string message = new java.lang.StringBuilder()
                                .append("Kein Methodenname gefunden:")
                                .append(commandType.toString())
                                .toString();
                            throw new java.lang.IllegalStateException(message);
                    }
                }
                catch (System.Exception ex) when (ex is System.IndexOutOfRangeException || ex is java.lang.ArrayIndexOutOfBoundsException)
                {
                    // Argument lists that are too short, or that hold the wrong types, are
                    // reported as IllegalStateException, with the original exception as the cause.
                    throw new java.lang.IllegalStateException("Nicht genügend Parameter übergeben", ex);
                }
                catch (System.Exception ex) when (ex is System.InvalidCastException || ex is java.lang.ClassCastException)
                {
                    // The message names the command type, so the failing command can be identified
                    // without inspecting the cause.
                    string message = new java.lang.StringBuilder()
                        .append("Falsche Parameter-Typen übergeben für ")
                        .append(commandType)
                        .toString();
                    throw new java.lang.IllegalStateException(message, ex);
                }
            }
        }

        public virtual CommandType GetCommandType()
        {
            return this.commandType;
        }

        public virtual int getId()
        {
            return this.id;
        }

        /// <summary>
        /// Writes nothing when out is null. Each record is the ordinal followed by a payload
        /// specific to the type, and no record length is stored, so a reader must consume exactly
        /// the fields written here for that type.
        /// </summary>
        public virtual void writeTo(java.io.DataOutput @out)
        {
            if (@out != null)
            {
                // A SetTransform whose CountedInteger key was never marked as used is dropped from
                // the stream entirely, with no command id either. Any reader must not expect it.
                if (CommandTypeMap.commandIndexes[commandType.ordinal()] != 38 ||
                    ((CountedInteger)parameters.get(0)).isUsed())
                {
                    // The stream stores the enum ordinal, not the CommandTypeMap label. Reordering
                    // the CommandType declarations therefore changes the binary format.
                    @out.writeInt(commandType.ordinal());
                    // Uses the same labels as Execute. The payload layout of each label below is
                    // the contract with whatever reads the stream.
                    switch (CommandTypeMap.commandIndexes[commandType.ordinal()])
                    {
                        // Custom paints are written with Java serialization, as a length-prefixed
                        // byte block.
                        case 34:
                            // The whole paint object goes through ObjectOutputStream, so it must
                            // be Serializable. Otherwise WriteSerialized throws
                            // IllegalArgumentException.
                            this.WriteSerialized(@out, parameters.get(0));
                            break;

                        // Create: only the ordinal is written.
                        case 78:
                            break;

                        case 1:
                            // Writes the entry count, then a key code and a value code for each
                            // entry.
                            this.WriteRenderingHints(@out, (Map)parameters.get(0));
                            break;

                        // Layout: a boolean, then either an int clip key (when the flag is true)
                        // or a shape. Execute uses the same flag to choose between a stored clip
                        // and an inline shape.
                        case 69:
                            Iterator clipArgs = parameters.iterator();
                            int clip = ((java.lang.Boolean)clipArgs.next()).booleanValue() ? 1 : 0;
                            @out.writeBoolean(clip != 0);
                            if (clip != 0)
                            {
                                @out.writeInt(((java.lang.Integer)clipArgs.next()).intValue());
                                break;
                            }

                            this.WriteNextShape(@out, clipArgs);
                            break;

                        case 2:
                        case 3:
                        case 13:
                            // Clip, Draw and Fill share one layout: the single shape from slot 0.
                            this.WriteNextShape(@out, parameters.iterator());
                            break;

                        case 5:
                        case 7:
                        case 8:
                            // Image, then transform. For label 5 the observer in slot 2 is never
                            // read and not written.
                            Iterator imageXformArgs = parameters.iterator();
                            WritePng(@out, imageXformArgs);
                            WriteNextTransform(@out, imageXformArgs);
                            break;

                        case 48:
                            // PNG image followed by x and y. The observer is not written.
                            Iterator imageObsArgs = parameters.iterator();
                            WritePng(@out, imageObsArgs);
                            this.WriteInts(2, @out, imageObsArgs);
                            break;

                        // The BufferedImageOp argument is skipped and never written, so a replay
                        // from the stream draws the image without the op.
                        case 6:
                            Iterator buffImgArgs = parameters.iterator();
                            WritePng(@out, buffImgArgs);
                            buffImgArgs.next();
                            this.WriteInts(2, @out, buffImgArgs);
                            break;

                        case 49:
                            // PNG, x, y, then the background color as an ARGB int. The observer
                            // slot is not written.
                            Iterator imageBgArgs = parameters.iterator();
                            WritePng(@out, imageBgArgs);
                            this.WriteInts(2, @out, imageBgArgs);
                            this.WriteNextColor(@out, imageBgArgs);
                            break;

                        case 50:
                            // PNG, then x, y, width and height. The observer is dropped.
                            Iterator imageSizeArgs = parameters.iterator();
                            WritePng(@out, imageSizeArgs);
                            this.WriteInts(4, @out, imageSizeArgs);
                            break;

                        case 51:
                            // The sized layout, plus the background color after the four ints.
                            Iterator imageSizeBgArgs = parameters.iterator();
                            WritePng(@out, imageSizeBgArgs);
                            this.WriteInts(4, @out, imageSizeBgArgs);
                            this.WriteNextColor(@out, imageSizeBgArgs);
                            break;

                        case 53:
                            // PNG, the eight corner ints, then the background color. No shrinking
                            // happens before encoding; that step exists only in Execute.
                            Iterator imageCornerBgArgs = parameters.iterator();
                            WritePng(@out, imageCornerBgArgs);
                            this.WriteInts(8, @out, imageCornerBgArgs);
                            this.WriteNextColor(@out, imageCornerBgArgs);
                            break;

                        case 9:
                            Iterator stringArgs = parameters.iterator();
                            // DataOutput.writeUTF stores a two-byte length followed by modified
                            // UTF-8, so a string whose encoding exceeds 65535 bytes throws
                            // UTFDataFormatException.
                            @out.writeUTF((string)stringArgs.next());
                            this.WriteInts(2, @out, stringArgs);
                            break;

                        case 10:
                            // Same string encoding, then two floats instead of two ints.
                            @out.writeUTF((string)parameters.get(0));
                            @out.writeFloat(((java.lang.Float)parameters.get(1)).floatValue());
                            @out.writeFloat(((java.lang.Float)parameters.get(2)).floatValue());
                            break;

                        case 23:
                            Iterator hitArgs = parameters.iterator();
                            // The Rectangle as four ints, then the shape in the WriteNextShape
                            // layout, then the onStroke flag. One iterator moves from the
                            // rectangle to the shape to the boolean.
                            java.awt.Rectangle hitRect = (java.awt.Rectangle)hitArgs.next();
                            @out.writeInt(hitRect.x);
                            @out.writeInt(hitRect.y);
                            @out.writeInt(hitRect.width);
                            @out.writeInt(hitRect.height);
                            this.WriteNextShape(@out, hitArgs);
                            @out.writeBoolean(((java.lang.Boolean)hitArgs.next()).booleanValue());
                            break;

                        case 25:
                            // The angle, then the x and y of the rotation center.
                            @out.writeDouble(((java.lang.Double)parameters.get(0)).doubleValue());
                            @out.writeDouble(((java.lang.Double)parameters.get(1)).doubleValue());
                            @out.writeDouble(((java.lang.Double)parameters.get(2)).doubleValue());
                            break;

                        case 26:
                        case 39:
                        case 42:
                            // Scale, Shear and TranslateWithDouble each write two doubles in slot
                            // order.
                            @out.writeDouble(((java.lang.Double)parameters.get(0)).doubleValue());
                            @out.writeDouble(((java.lang.Double)parameters.get(1)).doubleValue());
                            break;

                        case 24:
                            @out.writeDouble(((java.lang.Double)parameters.get(0)).doubleValue());
                            break;

                        case 28:
                            // Only AlphaComposite and BlendComposite produce bytes. Any other
                            // Composite leaves this record with no payload.
                            this.WriteComposite(@out, (Composite)parameters.get(0));
                            break;

                        case 33:
                            // Setpaint must hold a Color here, and its packed ARGB int is written.
                            // Example: opaque red gives 0xFFFF0000.
                            @out.writeInt(((Color)parameters.get(0)).getRGB());
                            break;

                        case 29:
                            // Layout: x1, y1 as floats, color 1 as ARGB, x2, y2 as floats, color 2
                            // as ARGB, then the cyclic flag. Point coordinates are narrowed from
                            // double to float.
                            java.awt.GradientPaint gradient = (java.awt.GradientPaint)parameters.get(0);
                            java.awt.geom.Point2D point1 = gradient.getPoint1();
                            @out.writeFloat((float)point1.getX());
                            @out.writeFloat((float)point1.getY());
                            @out.writeInt(gradient.getColor1().getRGB());
                            java.awt.geom.Point2D point2 = gradient.getPoint2();
                            @out.writeFloat((float)point2.getX());
                            @out.writeFloat((float)point2.getY());
                            @out.writeInt(gradient.getColor2().getRGB());
                            @out.writeBoolean(gradient.isCyclic());
                            break;

                        case 30:
                            // Layout: center x, y, radius, focus x, y as floats, then the
                            // length-prefixed fractions and colors, then the cycle method ordinal.
                            // The paint's color space and transform are not written.
                            java.awt.RadialGradientPaint radial = (java.awt.RadialGradientPaint)parameters.get(0);
                            java.awt.geom.Point2D center = radial.getCenterPoint();
                            @out.writeFloat((float)center.getX());
                            @out.writeFloat((float)center.getY());
                            @out.writeFloat(radial.getRadius());
                            java.awt.geom.Point2D focus = radial.getFocusPoint();
                            @out.writeFloat((float)focus.getX());
                            @out.writeFloat((float)focus.getY());
                            this.WriteFloats(@out, radial.getFractions());
                            this.WriteColors(@out, radial.getColors());
                            @out.writeInt(radial.getCycleMethod()
                                .ordinal());
                            break;

                        case 31:
                            // Layout: start and end points as floats, fractions, colors, cycle
                            // method ordinal, color space ordinal, then the gradient transform in
                            // WriteTransform order.
                            java.awt.LinearGradientPaint linear = (java.awt.LinearGradientPaint)parameters.get(0);
                            java.awt.geom.Point2D startPoint = linear.getStartPoint();
                            @out.writeFloat((float)startPoint.getX());
                            @out.writeFloat((float)startPoint.getY());
                            java.awt.geom.Point2D endPoint = linear.getEndPoint();
                            @out.writeFloat((float)endPoint.getX());
                            @out.writeFloat((float)endPoint.getY());
                            this.WriteFloats(@out, linear.getFractions());
                            this.WriteColors(@out, linear.getColors());
                            @out.writeInt(linear.getCycleMethod()
                                .ordinal());
                            @out.writeInt(linear.getColorSpace()
                                .ordinal());
                            this.WriteTransform(@out, linear.getTransform());
                            break;

                        case 32:
                            java.awt.TexturePaint texture = (java.awt.TexturePaint)parameters.get(0);
                            // The texture image is wrapped in a one-element iterator so that
                            // WritePng can take it like an argument slot.
                            this.WritePng(@out, Collections.singleton(texture.getImage()).iterator());
                            java.awt.geom.Rectangle2D anchor = texture.getAnchorRect();
                            @out.writeFloat((float)anchor.getX());
                            @out.writeFloat((float)anchor.getY());
                            @out.writeFloat((float)anchor.getWidth());
                            // Only the image and the anchor rectangle are written. The texture's
                            // image is PNG-encoded.
                            @out.writeFloat((float)anchor.getHeight());
                            break;

                        case 37:
                            // A BasicStroke is required here. Any other Stroke fails the cast, and
                            // writeTo does not catch that.
                            java.awt.BasicStroke stroke = (java.awt.BasicStroke)parameters.get(0);
                            @out.writeFloat(stroke.getLineWidth());
                            // The end cap and the line join are written as their int constants.
                            @out.writeInt(stroke.getEndCap());
                            @out.writeInt(stroke.getLineJoin());
                            @out.writeFloat(stroke.getMiterLimit());
                            float[] dashArray = stroke.getDashArray();
                            // A null dash array is written as a count of -1 with no entries. An
                            // empty array is written as 0.
                            int dashCount = dashArray != null ? dashArray.Length : -1;
                            @out.writeInt(dashCount);
                            int i = 0;

                            while (i < dashCount)
                            {
                                @out.writeFloat(dashArray[i]);
                                ++i;
                            }

                            @out.writeFloat(stroke.getDashPhase());
                            break;

                        case 40:
                            // Writes the six matrix values of the slot 0 transform.
                            WriteNextTransform(@out, parameters.iterator());
                            break;

                        // The stored-transform key is written as a plain int. It must match the
                        // key the reader assigns to the GetTransform it saved.
                        case 38:
                            @out.writeInt(((CountedInteger)parameters.get(0)).intValue());
                            break;

                        case 36:
                            this.WriteRenderingHints(@out, (Map)parameters.get(0));
                            break;

                        case 35:
                            // Label 35 reads its key and value from slots 0 and 1 inside
                            // WriteRenderingHint.
                            this.WriteRenderingHint(@out);
                            break;

                        case 52:
                            // PNG, then the eight destination and source corner ints. The observer
                            // is dropped.
                            Iterator cornerArgs = parameters.iterator();
                            WritePng(@out, cornerArgs);
                            this.WriteInts(8, @out, cornerArgs);
                            break;

                        case 45:
                        case 47:
                        case 58:
                        case 59:
                        case 63:
                            // CopyArea, DrawArc, DrawRoundRect, FillArc and FillRoundRect: six
                            // ints in slot order.
                            this.WriteInts(6, @out, parameters.iterator());
                            break;

                        case 43:
                        case 44:
                        case 54:
                        case 55:
                        case 60:
                        case 62:
                        case 70:
                            // ClearRect, ClipRect, DrawLine, DrawOval, FillOval, FillRect and
                            // SetClip: four ints in slot order.
                            this.WriteInts(4, @out, parameters.iterator());
                            break;

                        case 64:
                            // GetClip writes only its java.lang.Integer key, the key that a
                            // stored-clip SetClipWithShape record refers to later.
                            @out.writeInt(((java.lang.Integer)parameters.get(0)).intValue());
                            break;

                        case 41:
                            // Integer translate: two ints.
                            this.WriteInts(2, @out, parameters.iterator());
                            break;

                        case 46:
                        // Dispose and SetPaintMode carry no payload.
                        case 73:
                            break;

                        case 56:
                        case 57:
                        case 61:
                            Iterator polyArgs = parameters.iterator();
                            int arrayIndex = 0;

                            // Writes the x array and then the y array, each with its own length
                            // prefix, followed by the point count argument.
                            while (arrayIndex < 2)
                            {
                                // Example: xs {0,10,5}, ys {0,0,8} and a count of 3 are written as
                                // 3, 0, 10, 5, 3, 0, 0, 8, 3.
                                int[] coordinates = (int[])polyArgs.next();
                                @out.writeInt(coordinates.Length);
                                int count = coordinates.Length;
                                int index = 0;

                                while (index < count)
                                {
                                    int coordinate = coordinates[index];
                                    @out.writeInt(coordinate);
                                    ++index;
                                }

                                ++arrayIndex;
                            }

                            // The count may be smaller than the arrays, but both full arrays are
                            // still written above it.
                            @out.writeInt(((java.lang.Integer)polyArgs.next()).intValue());
                            break;

                        case 27:
                        case 71:
                        case 74:
                            // SetBackground, SetColor and SetXorMode write one ARGB int from slot
                            // 0.
                            this.WriteNextColor(@out, parameters.iterator());
                            break;

                        case 72:
                            // The font is written as name, style and integer size.
                            WriteFont(@out, parameters.iterator());
                            break;

                        // GetTransform writes only its id. Execute stores the live transform under
                        // the CountedInteger that a later SetTransform refers to.
                        case 22:
                            break;

                        case 75:
                            // Two flags, then the slot 2 composite in the tagged layout of
                            // WriteComposite.
                            @out.writeBoolean(((java.lang.Boolean)parameters.get(0)).booleanValue());
                            @out.writeBoolean(((java.lang.Boolean)parameters.get(1)).booleanValue());
                            this.WriteComposite(@out, (Composite)parameters.get(2));
                            break;

                        case 76:
                            // Initialize: the bounds as four doubles x, y, width, height, then the
                            // six-value transform.
                            java.awt.geom.Rectangle2D bounds = (java.awt.geom.Rectangle2D)parameters.get(0);
                            AffineTransform initialTransform = (AffineTransform)parameters.get(1);
                            @out.writeDouble(bounds.getX());
                            @out.writeDouble(bounds.getY());
                            @out.writeDouble(bounds.getWidth());
                            @out.writeDouble(bounds.getHeight());
                            this.WriteTransform(@out, initialTransform);
                            break;

                        case 77:
                            // Drawlayer carries no payload.
                            break;

                        default:
                            // The ordinal has already been written to the stream when this
                            // exception is thrown.
                            string message = new java.lang.StringBuilder()
                                .append("Kein Methodenname gefunden:")
                                .append(commandType.toString())
                                .toString();
                            throw new java.lang.IllegalStateException(message);
                    }
                }
            }
        }

        /// <summary>
        /// Reads exactly i1 boxed Integers from i2 and writes each as an int. The iterator is left
        /// after the last one, so the caller can continue with the next slot. A non-Integer slot
        /// fails the cast.
        /// </summary>
        private void WriteInts(int i1, java.io.DataOutput @do, Iterator i2)
        {
            int i = 0;

            while (i < i1)
            {
                @do.writeInt(((java.lang.Integer)i2.next()).intValue());
                ++i;
            }
        }

        /// <summary>
        /// Identifies the standard Java 2D surface by its class name. A null root surface counts as
        /// false.
        /// </summary>
        private static bool IsSunGraphics(LayerGraphics2D lgd)
        {
            // The comparison uses the exact runtime class name, so a subclass of SunGraphics2D or
            // any other Graphics2D type gives false, which turns off shrinking for the
            // integer-position image cases.
            if (lgd.getRootGraphics() == null)
            {
                return false;
            }
            else
            {
                java.awt.Graphics2D gfx = lgd.getRootGraphics();
                java.lang.Class cl = gfx.getClass();
                return java.lang.String.instancehelper_equals(cl.getName(), "sun.java2d.SunGraphics2D");
            }
        }

        /// <summary>
        /// Halves the image until the scale of the given transform is at least 0.5 in both axes,
        /// doubling the transform's scale once per halving so the drawn size stays the same.
        /// Example: at a scale of 0.2, two halvings give 0.4 and then 0.8, so a 1000 px image
        /// becomes 250 px. The transform is set on gd only when scaling happens. The caller has to
        /// restore the transform after drawing.
        /// </summary>
        protected internal virtual java.awt.Image ScaleDownImage(Graphics2D gd, AffineTransform at, java.awt.Image i)
        {
            // When both scales are at least 0.5, the image comes back unchanged and the surface is
            // left alone; for example, scale 0.6 skips this branch. The entry test uses the signed
            // scale but the loop the absolute one, so a mirrored transform with scaleX -1 enters
            // the branch, halves nothing and sets an equal copy.
            if (at.getScaleX() < 0.5 || at.getScaleY() < 0.5)
            {
                // A copy is changed, so that at, which Execute keeps as currentTransform for the
                // later restore, stays intact.
                AffineTransform afftranNew = new AffineTransform(at);

                // The loop stops once either side reaches 1 px, because halving further would give
                // a zero-size BufferedImage. In that case the transform can stay below 0.5.
                while ((java.lang.Math.abs(afftranNew.getScaleX()) < 0.5 ||
                            java.lang.Math.abs(afftranNew.getScaleY()) < 0.5) &&
                       (i.getWidth(null) > 1 && i.getHeight(null) > 1))
                {
                    // Each pass allocates a new buffer half the current size. If that allocation
                    // fails, the catch below falls back to getScaledInstance.
                    try
                    {
                        // Images that are not BufferedImages, and type 0 (custom), get type 2
                        // (TYPE_INT_ARGB), which keeps their alpha. Types 12 and above, and type 0,
                        // cannot be passed to the BufferedImage constructor, so 12 and above are
                        // mapped to type 1 (TYPE_INT_RGB).
                        int type = !(i is BufferedImage) || ((BufferedImage)i).getType() == 0
                            ? 2
                            : ((BufferedImage)i).getType();
                        if (type >= 12)
                        {
                            type = 1;
                        }

                        // Integer division rounds down. Example: a 5x3 image becomes 2x1, and the
                        // loop then stops because one side is 1 px.
                        BufferedImage resizedImage = new BufferedImage(i.getWidth(null) / 2,
                            i.getHeight(null) / 2, type);
                        // This Graphics2D draws only into the new half-size buffer. Bilinear
                        // interpolation is set first, so the downscale blends neighbouring pixels.
                        Graphics2D g = (Graphics2D)resizedImage.getGraphics();
                        g.setRenderingHint(RenderingHints.KEY_INTERPOLATION,
                            RenderingHints.VALUE_INTERPOLATION_BILINEAR);
                        // Drawing the whole source into the smaller bounds performs the actual
                        // halving.
                        g.drawImage(i, 0, 0, resizedImage.getWidth(), resizedImage.getHeight(), null);
                        i = resizedImage;
                    }
                    catch (System.Exception ex) when (ex is System.OutOfMemoryException || ex is java.lang.OutOfMemoryError)
                    {
                        // When the buffer cannot be allocated, getScaledInstance gives a scaled
                        // Image instead. That result is not a BufferedImage, so the next pass uses
                        // type 2.
                        i = i.getScaledInstance(i.getWidth(null) / 2,
                            i.getHeight(null) / 2, java.awt.Image.SCALE_SMOOTH);
                    }

                    // Each halving doubles the transform's scale. Example: 0.3 becomes 0.6 after
                    // one pass, and the loop ends.
                    afftranNew.scale(2.0, 2.0);
                }

                gd.setTransform(afftranNew);
            }

            // The result is either the untouched input, a BufferedImage, or a scaled Image from
            // the fallback path.
            return i;
        }

        /// <summary>
        /// A single hint is written in the same map format as a full set, with a count of 1.
        /// </summary>
        private void WriteRenderingHint(java.io.DataOutput @do)
        {
            // SetRenderingHint keeps its key in slot 0 and its value in slot 1, so both must be
            // present when it is written.
            RenderingHints.Key ky = (RenderingHints.Key)parameters.get(0);
            object value = parameters.get(1);
            this.WriteRenderingHints(@do, Collections.singletonMap(ky, value));
        }

        /// <summary>
        /// Tag byte 0 marks an AlphaComposite (rule and alpha), 1 a BlendComposite (a placeholder
        /// int, alpha, mode id byte and an optional PNG mask). Other Composite types write nothing.
        /// </summary>
        private void WriteComposite(java.io.DataOutput @do, Composite c)
        {
            if (c is AlphaComposite)
            {
                // Reads the composite from parameters slot 0 rather than from c; when the caller
                // is case 75, slot 0 holds a Boolean.
                AlphaComposite ac = (AlphaComposite)parameters.get(0);
                // Tag 0, then the rule constant and the alpha. Example: SrcOver at half opacity
                // writes 0, 3, 0.5.
                @do.writeByte(0);
                @do.writeInt(ac.getRule());
                @do.writeFloat(ac.getAlpha());
            }
            else if (c is cytanor.shared.utils.BlendComposite)
            {
                cytanor.shared.utils.BlendComposite bc = (cytanor.shared.utils.BlendComposite)c;
                @do.writeByte(1);
                @do.writeInt(0);
                @do.writeFloat(bc.getAlpha());
                // Only the low eight bits of the mode id survive the cast to sbyte.
                @do.writeByte((sbyte)bc.getMode().getId());
                // A boolean tells the reader whether a PNG mask block follows.
                int hasMask = bc.getMask() == null ? 0 : 1;
                @do.writeBoolean(hasMask != 0);
                if (hasMask != 0)
                {
                    this.WritePng(@do, Collections.singleton(bc.getMask()).iterator());
                }
            }
        }

        /// <summary>
        /// Writes the order that AffineTransform's six-value constructor expects: m00, m10, m01,
        /// m11, m02, m12.
        /// </summary>
        private void WriteTransform(java.io.DataOutput @do, AffineTransform at)
        {
            @do.writeDouble(at.getScaleX());
            @do.writeDouble(at.getShearY());
            @do.writeDouble(at.getShearX());
            @do.writeDouble(at.getScaleY());
            @do.writeDouble(at.getTranslateX());
            @do.writeDouble(at.getTranslateY());
        }

        /// <summary>
        /// The serialized size is written before the bytes so a reader can read exactly one object.
        /// </summary>
        private void WriteSerialized(java.io.DataOutput @do, object obj)
        {
            try
            {
                // The object is serialized into memory first because its byte length has to be
                // written before its bytes.
                java.io.ByteArrayOutputStream baos = new java.io.ByteArrayOutputStream();
                java.io.ObjectOutputStream oos = new java.io.ObjectOutputStream(baos);
                oos.writeObject(obj);
                // Closing flushes the internal buffer of ObjectOutputStream into baos. Reading the
                // size before this could miss the last bytes.
                oos.close();
                @do.writeInt(baos.size());
                @do.write(baos.toByteArray());
            }
            catch (java.io.IOException ex)
            {
                // A serialization failure, such as an object that is not Serializable, is rethrown
                // as IllegalArgumentException naming the object's class.
                string message = new java.lang.StringBuilder()
                    .append("Kann nicht serialisieren:")
                    .append(java.lang.Object.instancehelper_getClass(obj).getName()).toString();
                throw new java.lang.IllegalArgumentException(message, ex);
            }
        }

        private void WriteNextColor(java.io.DataOutput @do, Iterator i)
        {
            // Takes the next slot as a Color and writes its packed ARGB int, with alpha in the top
            // byte.
            @do.writeInt(((Color)i.next()).getRGB());
        }

        /// <summary>
        /// Each entry is written as a key code followed by a value code. The value code is -1 when
        /// the value is not one of the known constants. Entries whose key is not one of the known
        /// keys are written as -1, -1.
        /// </summary>
        private void WriteRenderingHints(java.io.DataOutput @do, Map m)
        {
            Set ks = m.keySet();
            // The count includes every key, even those later written as -1, -1, so a reader always
            // finds exactly that many pairs.
            @do.writeInt(ks.size());
            Iterator i = ks.iterator();

            while (i.hasNext())
            {
                object o1 = i.next();
                object o2 = m.get(o1);
                if (o1 is RenderingHints.Key)
                {
                    // Key codes run from 0 to 10 in the order of this chain, and value codes are
                    // local to each key. Example: KEY_ANTIALIASING with VALUE_ANTIALIAS_OFF writes
                    // 0, 1.
                    if (RenderingHints.KEY_ANTIALIASING.equals(o1))
                    {
                        @do.writeInt(0);
                        if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_ANTIALIAS_ON, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_ANTIALIAS_OFF, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_ANTIALIAS_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_RENDERING.equals(o1))
                    {
                        // Rendering: code 1; speed 0, quality 1, default 2, anything else -1.
                        @do.writeInt(1);
                        if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_RENDER_SPEED, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_RENDER_QUALITY, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_RENDER_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_DITHERING.equals(o1))
                    {
                        // Dithering: code 2; disable 0, enable 1, default 2.
                        @do.writeInt(2);
                        if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_DITHER_DISABLE, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_DITHER_ENABLE, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_DITHER_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_TEXT_ANTIALIASING.equals(o1))
                    {
                        // Text antialiasing has eight known values, coded 0 to 7. Example:
                        // VALUE_TEXT_ANTIALIAS_LCD_HRGB writes 3, 4.
                        @do.writeInt(3);
                        if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_ON, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_OFF, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_DEFAULT,
                            o2))
                        {
                            @do.writeInt(2);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_GASP, o2))
                        {
                            @do.writeInt(3);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_HRGB,
                            o2))
                        {
                            @do.writeInt(4);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_HBGR,
                            o2))
                        {
                            @do.writeInt(5);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_VRGB,
                            o2))
                        {
                            @do.writeInt(6);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_TEXT_ANTIALIAS_LCD_VBGR,
                            o2))
                        {
                            @do.writeInt(7);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_TEXT_LCD_CONTRAST.equals(o1))
                    {
                        // LCD contrast is code 4. Its value is written as the number itself, so a
                        // value of -1 here means a non-Integer value was stored.
                        @do.writeInt(4);
                        // The LCD contrast hint carries a numeric value rather than a constant, so
                        // the integer itself is written.
                        if (o2 is java.lang.Integer)
                        {
                            @do.writeInt(((java.lang.Integer)o2).intValue());
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_FRACTIONALMETRICS.equals(o1))
                    {
                        // Fractional metrics: code 5; off 0, on 1, default 2.
                        @do.writeInt(5);
                        if (java.lang.Object.instancehelper_equals(
                                RenderingHints.VALUE_FRACTIONALMETRICS_OFF, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_FRACTIONALMETRICS_ON, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_FRACTIONALMETRICS_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_INTERPOLATION.equals(o1))
                    {
                        // Interpolation: code 6; nearest neighbour 0, bilinear 1, bicubic 2.
                        @do.writeInt(6);
                        if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_INTERPOLATION_NEAREST_NEIGHBOR, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_INTERPOLATION_BILINEAR, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_INTERPOLATION_BICUBIC, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_ALPHA_INTERPOLATION.equals(o1))
                    {
                        // Alpha interpolation: code 7; speed 0, quality 1, default 2.
                        @do.writeInt(7);
                        if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_ALPHA_INTERPOLATION_SPEED, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_ALPHA_INTERPOLATION_QUALITY, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_ALPHA_INTERPOLATION_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_COLOR_RENDERING.equals(o1))
                    {
                        // Color rendering: code 8; speed 0, quality 1, default 2.
                        @do.writeInt(8);
                        if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_COLOR_RENDER_SPEED, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_COLOR_RENDER_QUALITY, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints
                            .VALUE_COLOR_RENDER_DEFAULT, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (RenderingHints.KEY_STROKE_CONTROL.equals(o1))
                    {
                        // Stroke control: code 9; default 0, normalize 1, pure 2.
                        @do.writeInt(9);
                        if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_STROKE_DEFAULT, o2))
                        {
                            @do.writeInt(0);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_STROKE_NORMALIZE, o2))
                        {
                            @do.writeInt(1);
                        }
                        else if (java.lang.Object.instancehelper_equals(RenderingHints.VALUE_STROKE_PURE, o2))
                        {
                            @do.writeInt(2);
                        }
                        else
                        {
                            @do.writeInt(-1);
                        }
                    }
                    else if (cytanor.cache.image.RenderingHintLowerImage.KEY.equals(o1))
                    {
                        // The RenderingHintLowerImage key is code 10, and its Integer value is
                        // written as it is. This is the hint Execute reads to turn on image
                        // shrinking. A value that is not an Integer fails the cast.
                        @do.writeInt(10);
                        @do.writeInt(((java.lang.Integer)o2).intValue());
                    }
                    else
                    {
                        // Any other RenderingHints.Key, including keys defined outside
                        // RenderingHints, writes -1 for both the key and the value.
                        @do.writeInt(-1);
                        @do.writeInt(-1);
                    }
                }
                else
                {
                    // Map keys that are not RenderingHints.Key also become -1, -1.
                    @do.writeInt(-1);
                    @do.writeInt(-1);
                }
            }
        }

        private void WriteFloats(java.io.DataOutput @do, float[] farr)
        {
            // The length comes first so the reader knows how many floats follow.
            @do.writeInt(farr.Length);
            int i = 0;

            while (i < farr.Length)
            {
                @do.writeFloat(farr[i]);
                ++i;
            }
        }

        private void WriteColors(java.io.DataOutput @do, Color[] carr)
        {
            // The length comes first, then each color as a packed ARGB int.
            @do.writeInt(carr.Length);
            int i = 0;

            while (i < carr.Length)
            {
                @do.writeInt(carr[i].getRGB());
                ++i;
            }
        }

        /// <summary>
        /// Halves i3 while it is more than twice the target size in either axis, so the result is
        /// never smaller than the target. Example: 1000x600 with a 200x200 target becomes 500x300,
        /// then 250x150, and stops there.
        /// </summary>
        protected internal virtual java.awt.Image ScaleImageToSize(java.lang.Integer i1, java.lang.Integer i2, java.awt.Image i3)
        {
            // The loop also stops once either side reaches 1 px, because halving further would
            // give a zero-size BufferedImage.
            while ((i3.getWidth(null) > i1.intValue() * 2 ||
                    i3.getHeight(null) > i2.intValue() * 2) &&
                   (i3.getWidth(null) > 1 && i3.getHeight(null) > 1))
            {
                // Same halving step as ScaleDownImage, but driven by a target size instead of a
                // transform, and it never touches the surface.
                try
                {
                    // Sources that are not BufferedImages, and type 0, get type 2. Every other
                    // type is reused as it is.
                    BufferedImage resizedImage = new BufferedImage(i3.getWidth(null) / 2,
                        i3.getHeight(null) / 2,
                        !(i3 is BufferedImage) || ((BufferedImage)i3).getType() == 0 ? 2 : ((BufferedImage)i3).getType());
                    Graphics2D g = (Graphics2D)resizedImage.getGraphics();
                    g.setRenderingHint(RenderingHints.KEY_INTERPOLATION,
                        RenderingHints.VALUE_INTERPOLATION_BILINEAR);
                    g.drawImage(i3, 0, 0, resizedImage.getWidth(), resizedImage.getHeight(), null);
                    i3 = resizedImage;
                }
                catch (System.Exception ex) when (ex is System.OutOfMemoryException || ex is java.lang.OutOfMemoryError)
                {
                    // If allocation fails, getScaledInstance halves the image instead, as in
                    // ScaleDownImage.
                    i3 = i3.getScaledInstance(i3.getWidth(null) / 2,
                        i3.getHeight(null) / 2, java.awt.Image.SCALE_SMOOTH);
                }
            }

            // When no halving is needed, the same image object comes back.
            return i3;
        }

        private void WriteNextTransform(java.io.DataOutput @do, Iterator i)
        {
            // Takes the next slot as an AffineTransform and writes its six values.
            AffineTransform at = (AffineTransform)i.next();
            this.WriteTransform(@do, at);
        }

        protected internal virtual void WriteFont(java.io.DataOutput @do, Iterator i)
        {
            // Only the name, the style bits and the integer point size are written. Font.getSize
            // rounds to an integer, so a fractional size is lost, and so are other attributes.
            java.awt.Font font = (java.awt.Font)i.next();
            @do.writeUTF(font.getName());
            @do.writeInt(font.getStyle());
            @do.writeInt(font.getSize());
        }

        /// <summary>
        /// Layout: -1 for a null shape; otherwise the winding rule, then each segment type with its
        /// coordinates, then -1 as the terminator. Segment types follow PathIterator: MOVETO and
        /// LINETO carry 2 floats, QUADTO 4, CUBICTO 6, CLOSE none.
        /// </summary>
        private void WriteNextShape(java.io.DataOutput @do, Iterator i)
        {
            // A null shape writes a lone -1. A reader can tell this from a winding rule, because
            // the winding rules are 0 and 1.
            Shape shape = (Shape)i.next();
            if (shape == null)
            {
                @do.writeInt(-1);
            }
            else
            {
                // A null transform yields the shape's own untransformed coordinates.
                java.awt.geom.PathIterator path = shape.getPathIterator(null);
                int windingRule = path.getWindingRule();
                @do.writeInt(windingRule);
                // Six floats hold the largest segment: a cubic with two control points and an end
                // point.
                float[] curData = new float[6];

                while (!path.isDone())
                {
                    // currentSegment fills curData and returns the segment type. Only the leading
                    // values for that type are meaningful.
                    int segmentType = path.currentSegment(curData);
                    @do.writeInt(segmentType);
                    switch (segmentType)
                    {
                        case 0:
                        case 1:
                            @do.writeFloat(curData[0]);
                            @do.writeFloat(curData[1]);
                            break;

                        case 2:
                            @do.writeFloat(curData[0]);
                            @do.writeFloat(curData[1]);
                            @do.writeFloat(curData[2]);
                            @do.writeFloat(curData[3]);
                            break;

                        case 3:
                            @do.writeFloat(curData[0]);
                            @do.writeFloat(curData[1]);
                            @do.writeFloat(curData[2]);
                            @do.writeFloat(curData[3]);
                            @do.writeFloat(curData[4]);
                            @do.writeFloat(curData[5]);
                            break;

                        case 4:
                            break;

                        default:
                            string message = new java.lang.StringBuilder()
                                .append("Unknown Shape Segment type:")
                                .append(segmentType).toString();
                            // An unknown type stops writing after the winding rule and the earlier
                            // segments are already in the stream.
                            throw new java.lang.RuntimeException(message);
                    }

                    path.next();
                }

                // The terminator -1 cannot be mistaken for a segment type, which is always 0 to 4.
                // Example: a line from (0,0) to (5,5) writes the winding rule, 0, 0, 0, 1, 5, 5,
                // -1.
                @do.writeInt(-1);
            }
        }

        /// <summary>
        /// Images are written as a length-prefixed PNG byte block.
        /// </summary>
        protected internal virtual void WritePng(java.io.DataOutput @do, Iterator i)
        {
            // The next slot is cast to java.awt.Image and encoded by PNGEncoder, and the byte
            // count is written before the bytes.
            byte[] ia = cytanor.graphics.encode.PNGEncoder.getPNGImageData((java.awt.Image)i.next());
            @do.writeInt(ia.Length);
            @do.write(ia);
        }

        /// <summary>
        /// Returns a fresh array from List.toArray, or null when there are no parameters.
        /// </summary>
        public virtual object[] GetParameters()
        {
            return this.parameters != null ? this.parameters.toArray() : null;
        }

        public override string toString()
        {
            // Format: [id]NAME( arg arg ). Example: id 7, FillRect with 0, 0, 10, 5 prints
            // [7]FILL_RECT( 0 0 10 5 ).
            java.lang.StringBuilder sb = new java.lang.StringBuilder();
            sb.append("[");
            sb.append(this.id);
            sb.append("]");
            sb.append(this.commandType.name());
            sb.append("( ");
            if (this.parameters == null)
            {
                sb.append("***NULL PARAMS***");
            }
            else
            {
                Iterator iterator = this.parameters.iterator();

                while (iterator.hasNext())
                {
                    object param = iterator.next();
                    // Strings are quoted and GeneralPaths are listed segment by segment. Every
                    // other value falls back to its toString.
                    if (param is string)
                    {
                        sb.append("\"").append(java.lang.Object.instancehelper_toString(param)).append("\"");
                    }
                    else if (param is java.awt.geom.GeneralPath)
                    {
                        // Every segment prints all six curData entries, so values left over from a
                        // longer earlier segment appear after a shorter one.
                        java.awt.geom.GeneralPath path = (java.awt.geom.GeneralPath)param;
                        java.awt.geom.PathIterator pi = path.getPathIterator(null);
                        int windingRule = pi.getWindingRule();
                        sb.append("windingRule=")
                            .append(windingRule);
                        sb.append("(");
                        float[] curData = new float[6];

                        while (!pi.isDone())
                        {
                            int segmentType = pi.currentSegment(curData);
                            sb.append("type=").append(segmentType).append("  ");
                            sb.append(java.util.Arrays.toString(curData));
                            sb.append(",");
                            pi.next();
                        }

                        sb.append(")");
                    }
                    else if (param is java.lang.Number)
                    {
                        sb.append(java.lang.Object.instancehelper_toString(param));
                    }
                    else if (param is java.lang.Double)
                    {
                        sb.append(java.lang.Object.instancehelper_toString(param));
                    }
                    else if (param is Paint)
                    {
                        sb.append(java.lang.Object.instancehelper_toString(param));
                    }
                    else if (param is Shape)
                    {
                        sb.append(java.lang.Object.instancehelper_toString(param));
                    }
                    else if (param is AffineTransform)
                    {
                        sb.append(java.lang.Object.instancehelper_toString(param));
                    }
                    else
                    {
                        // Other values print as their simple class name, a colon and their
                        // toString, or as the text null.
                        sb.append(param != null
                            ? new java.lang.StringBuilder()
                            .append(java.lang.Object.instancehelper_getClass(param).getSimpleName())
                            .append(":")
                            .append(java.lang.Object.instancehelper_toString(param)).toString()
                            : "null");
                    }

                    sb.append(" ");
                }
            }

            sb.append(")");
            return sb.toString();
        }

        /// <summary>
        /// Enum ordinals are written to the stream, so the declaration order here and in allValues
        /// must not change.
        /// </summary>
        [System.Serializable]
        public sealed class CommandType : java.lang.Enum
        {
            /// <summary>
            /// Each constant is created in the static constructor with an upper-case name and an
            /// ordinal, and writeTo emits that ordinal.
            /// </summary>
            internal static CommandType AddRenderingHints;

            internal static CommandType Clip;

            internal static CommandType Draw;

            internal static CommandType DrawGlyphVector;

            internal static CommandType DrawImageWithXform;

            internal static CommandType DrawImageWithBuffImg;

            internal static CommandType DrawRenderableImage;

            internal static CommandType DrawRenderedImage;

            internal static CommandType DrawStringWithInt;

            internal static CommandType DrawStringWithFloat;

            internal static CommandType DrawStringWithAciAndInt;

            internal static CommandType DrawStringWithAciAndFloat;

            internal static CommandType Fill;

            internal static CommandType GetBackground;

            internal static CommandType GetComposite;

            internal static CommandType GetDeviceConfiguration;

            internal static CommandType GetFontRenderContext;

            internal static CommandType GetPaint;

            internal static CommandType GetRenderingHint;

            internal static CommandType GetRenderingHints;

            internal static CommandType GetStroke;

            internal static CommandType GetTransform;

            internal static CommandType Hit;

            internal static CommandType Rotate;

            internal static CommandType RotateWithCoords;

            internal static CommandType Scale;

            internal static CommandType SetBackground;

            internal static CommandType SetComposite;

            internal static CommandType Setpaint;

            internal static CommandType SetRenderingHint;

            internal static CommandType SetRenderingHints;

            internal static CommandType SetStroke;

            internal static CommandType SetTransform;

            internal static CommandType Shear;

            internal static CommandType Transform;

            internal static CommandType TranslateWithInt;

            internal static CommandType TranslateWithDouble;

            internal static CommandType ClearRect;

            internal static CommandType ClipRect;

            internal static CommandType CopyArea;

            internal static CommandType Create;

            internal static CommandType Dispose;

            internal static CommandType DrawArc;

            internal static CommandType DrawImageWithObs;

            internal static CommandType DrawImageWithBg;

            internal static CommandType DrawImageWithSize;

            internal static CommandType DrawImageWithSizeAndBg;

            internal static CommandType DrawImageWithCorner;

            internal static CommandType DrawImageWithCornerAndBg;

            internal static CommandType DrawLine;

            internal static CommandType DrawOval;

            internal static CommandType DrawPolygon;

            internal static CommandType DrawPolyline;

            internal static CommandType DrawRoundRect;

            internal static CommandType FillArc;

            internal static CommandType FillOval;

            internal static CommandType FillPolygon;

            internal static CommandType FillRect;

            internal static CommandType FillRoundRect;

            internal static CommandType GetClip;

            internal static CommandType GetClipBounds;

            internal static CommandType GetColor;

            internal static CommandType GetFont;

            internal static CommandType GetFontMetrics;

            internal static CommandType SetClip;

            internal static CommandType SetClipWithShape;

            internal static CommandType SetColor;

            internal static CommandType SetFont;

            internal static CommandType SetPaintMode;

            internal static CommandType SetXorMode;

            internal static CommandType SetGradientPaint;

            internal static CommandType GraphicsSwitch;

            internal static CommandType EndFlag;

            internal static CommandType SetRadialGradientPaint;

            internal static CommandType SetLinearGradientPaint;

            internal static CommandType SetPaintCustom;

            internal static CommandType SetTexturePaint;

            internal static CommandType Addlayer;

            internal static CommandType Initialize;

            internal static CommandType Drawlayer;

            /// <summary>
            /// Backing array for values(), filled in ordinal order by the static constructor.
            /// </summary>
            private static CommandType[] allValues;

            /// <summary>
            /// Public read access to the internal constants. Each property returns the same
            /// instance every time, so reference comparison of command types works.
            /// </summary>
            public static CommandType AddRenderingHintsValue
            {
                get => AddRenderingHints;
            }

            public static CommandType ClipValue
            {
                get => Clip;
            }

            public static CommandType DrawValue
            {
                get => Draw;
            }

            public static CommandType DrawGlyphVectorValue
            {
                get => DrawGlyphVector;
            }

            public static CommandType DrawImageWithXformValue
            {
                get => DrawImageWithXform;
            }

            public static CommandType DrawImageWithBuffImgValue
            {
                get => DrawImageWithBuffImg;
            }

            public static CommandType DrawRenderableImageValue
            {
                get => DrawRenderableImage;
            }

            public static CommandType DrawRenderedImageValue
            {
                get => DrawRenderedImage;
            }

            public static CommandType DrawStringWithIntValue
            {
                get => DrawStringWithInt;
            }

            public static CommandType DrawStringWithFloatValue
            {
                get => DrawStringWithFloat;
            }

            public static CommandType DrawStringWithAciAndIntValue
            {
                get => DrawStringWithAciAndInt;
            }

            public static CommandType DrawStringWithAciAndFloatValue
            {
                get => DrawStringWithAciAndFloat;
            }

            public static CommandType FillValue
            {
                get => Fill;
            }

            public static CommandType GetBackgroundValue
            {
                get => GetBackground;
            }

            public static CommandType GetCompositeValue
            {
                get => GetComposite;
            }

            public static CommandType GetDeviceConfigurationValue
            {
                get => GetDeviceConfiguration;
            }

            public static CommandType GetFontRenderContextValue
            {
                get => GetFontRenderContext;
            }

            public static CommandType GetPaintValue
            {
                get => GetPaint;
            }

            public static CommandType GetRenderingHintValue
            {
                get => GetRenderingHint;
            }

            public static CommandType GetRenderingHintsValue
            {
                get => GetRenderingHints;
            }

            public static CommandType GetStrokeValue
            {
                get => GetStroke;
            }

            public static CommandType GetTransformValue
            {
                get => GetTransform;
            }

            public static CommandType HitValue
            {
                get => Hit;
            }

            public static CommandType RotateValue
            {
                get => Rotate;
            }

            public static CommandType RotateWithCoordsValue
            {
                get => RotateWithCoords;
            }

            public static CommandType ScaleValue
            {
                get => Scale;
            }

            public static CommandType SetBackgroundValue
            {
                get => SetBackground;
            }

            public static CommandType SetCompositeValue
            {
                get => SetComposite;
            }

            public static CommandType SetpaintValue
            {
                get => Setpaint;
            }

            public static CommandType SetRenderingHintValue
            {
                get => SetRenderingHint;
            }

            public static CommandType SetRenderingHintsValue
            {
                get => SetRenderingHints;
            }

            public static CommandType SetStrokeValue
            {
                get => SetStroke;
            }

            public static CommandType SetTransformValue
            {
                get => SetTransform;
            }

            public static CommandType ShearValue
            {
                get => Shear;
            }

            public static CommandType TransformValue
            {
                get => Transform;
            }

            public static CommandType TranslateWithIntValue
            {
                get => TranslateWithInt;
            }

            public static CommandType TranslateWithDoubleValue
            {
                get => TranslateWithDouble;
            }

            public static CommandType ClearRectValue
            {
                get => ClearRect;
            }

            public static CommandType ClipRectValue
            {
                get => ClipRect;
            }

            public static CommandType CopyAreaValue
            {
                get => CopyArea;
            }

            public static CommandType CreateValue
            {
                get => Create;
            }

            public static CommandType DisposeValue
            {
                get => Dispose;
            }

            public static CommandType DrawArcValue
            {
                get => DrawArc;
            }

            public static CommandType DrawImageWithObsValue
            {
                get => DrawImageWithObs;
            }

            public static CommandType DrawImageWithBgValue
            {
                get => DrawImageWithBg;
            }

            public static CommandType DrawImageWithSizeValue
            {
                get => DrawImageWithSize;
            }

            public static CommandType DrawImageWithSizeAndBgValue
            {
                get => DrawImageWithSizeAndBg;
            }

            public static CommandType DrawImageWithCornerValue
            {
                get => DrawImageWithCorner;
            }

            public static CommandType DrawImageWithCornerAndBgValue
            {
                get => DrawImageWithCornerAndBg;
            }

            public static CommandType DrawLineValue
            {
                get => DrawLine;
            }

            public static CommandType DrawOvalValue
            {
                get => DrawOval;
            }

            public static CommandType DrawPolygonValue
            {
                get => DrawPolygon;
            }

            public static CommandType DrawPolylineValue
            {
                get => DrawPolyline;
            }

            public static CommandType DrawRoundRectValue
            {
                get => DrawRoundRect;
            }

            public static CommandType FillArcValue
            {
                get => FillArc;
            }

            public static CommandType FillOvalValue
            {
                get => FillOval;
            }

            public static CommandType FillPolygonValue
            {
                get => FillPolygon;
            }

            public static CommandType FillRectValue
            {
                get => FillRect;
            }

            public static CommandType FillRoundRectValue
            {
                get => FillRoundRect;
            }

            public static CommandType GetClipValue
            {
                get => GetClip;
            }

            public static CommandType GetClipBoundsValue
            {
                get => GetClipBounds;
            }

            public static CommandType GetColorValue
            {
                get => GetColor;
            }

            public static CommandType GetFontValue
            {
                get => GetFont;
            }

            public static CommandType GetFontMetricsValue
            {
                get => GetFontMetrics;
            }

            public static CommandType SetClipValue
            {
                get => SetClip;
            }

            public static CommandType SetClipWithShapeValue
            {
                get => SetClipWithShape;
            }

            public static CommandType SetColorValue
            {
                get => SetColor;
            }

            public static CommandType SetFontValue
            {
                get => SetFont;
            }

            public static CommandType SetPaintModeValue
            {
                get => SetPaintMode;
            }

            public static CommandType SetXorModeValue
            {
                get => SetXorMode;
            }

            public static CommandType SetGradientPaintValue
            {
                get => SetGradientPaint;
            }

            public static CommandType GraphicsSwitchValue
            {
                get => GraphicsSwitch;
            }

            public static CommandType EndFlagValue
            {
                get => EndFlag;
            }

            public static CommandType SetRadialGradientPaintValue
            {
                get => SetRadialGradientPaint;
            }

            public static CommandType SetLinearGradientPaintValue
            {
                get => SetLinearGradientPaint;
            }

            public static CommandType SetPaintCustomValue
            {
                get => SetPaintCustom;
            }

            public static CommandType SetTexturePaintValue
            {
                get => SetTexturePaint;
            }

            public static CommandType AddlayerValue
            {
                get => Addlayer;
            }

            public static CommandType InitializeValue
            {
                get => Initialize;
            }

            public static CommandType DrawlayerValue
            {
                get => Drawlayer;
            }

            /// <summary>
            /// Lists the constants in the same order, so each member's numeric value equals the
            /// matching ordinal; for example, Fill is 12.
            /// </summary>
            [System.Serializable]
            public enum __Enum
            {
                AddRenderingHints,
                Clip,
                Draw,
                DrawGlyphVector,
                DrawImageWithXform,
                DrawImageWithBuffImg,
                DrawRenderableImage,
                DrawRenderedImage,
                DrawStringWithInt,
                DrawStringWithFloat,
                DrawStringWithAciAndInt,
                DrawStringWithAciAndFloat,
                Fill,
                GetBackground,
                GetComposite,
                GetDeviceConfiguration,
                GetFontRenderContext,
                GetPaint,
                GetRenderingHint,
                GetRenderingHints,
                GetStroke,
                GetTransform,
                Hit,
                Rotate,
                RotateWithCoords,
                Scale,
                SetBackground,
                SetComposite,
                Setpaint,
                SetRenderingHint,
                SetRenderingHints,
                SetStroke,
                SetTransform,
                Shear,
                Transform,
                TranslateWithInt,
                TranslateWithDouble,
                ClearRect,
                ClipRect,
                CopyArea,
                Create,
                Dispose,
                DrawArc,
                DrawImageWithObs,
                DrawImageWithBg,
                DrawImageWithSize,
                DrawImageWithSizeAndBg,
                DrawImageWithCorner,
                DrawImageWithCornerAndBg,
                DrawLine,
                DrawOval,
                DrawPolygon,
                DrawPolyline,
                DrawRoundRect,
                FillArc,
                FillOval,
                FillPolygon,
                FillRect,
                FillRoundRect,
                GetClip,
                GetClipBounds,
                GetColor,
                GetFont,
                GetFontMetrics,
                SetClip,
                SetClipWithShape,
                SetColor,
                SetFont,
                SetPaintMode,
                SetXorMode,
                SetGradientPaint,
                GraphicsSwitch,
                EndFlag,
                SetRadialGradientPaint,
                SetLinearGradientPaint,
                SetPaintCustom,
                SetTexturePaint,
                Addlayer,
                Initialize,
                Drawlayer
            }

            /// <summary>
            /// A clone is returned, so callers cannot reorder or replace entries in the shared
            /// backing array.
            /// </summary>
            public static CommandType[] values()
            {
                return (CommandType[])allValues.Clone();
            }

            /// <summary>
            /// str is the name that name() returns and valueOf matches, and i is the ordinal.
            /// </summary>
            private CommandType(string str, int i) : base(str, i)
            {
            }

            /// <summary>
            /// Looks up a constant by the upper-case name given in the static constructor, such as
            /// FILL_RECT, not by the C# member name FillRect.
            /// </summary>
            public static CommandType valueOf(string name)
            {
                return (CommandType)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CommandType>.Value,
                    name);
            }

            static CommandType()
            {
                // The names given here are what toString prints and what valueOf accepts.
                AddRenderingHints = new CommandType("ADD_RENDERING_HINTS", 0);
                Clip = new CommandType("CLIP", 1);
                Draw = new CommandType("DRAW", 2);
                DrawGlyphVector = new CommandType("DRAW_GLYPH_VECTOR", 3);
                DrawImageWithXform = new CommandType("DRAW_IMAGE_WITH_XFORM", 4);
                DrawImageWithBuffImg = new CommandType("DRAW_IMAGE_WITH_BUFF_IMG", 5);
                DrawRenderableImage = new CommandType("DRAW_RENDERABLE_IMAGE", 6);
                DrawRenderedImage = new CommandType("DRAW_RENDERED_IMAGE", 7);
                DrawStringWithInt = new CommandType("DRAW_STRING_WITH_INT", 8);
                DrawStringWithFloat = new CommandType("DRAW_STRING_WITH_FLOAT", 9);
                DrawStringWithAciAndInt = new CommandType("DRAW_STRING_WITH_ACI_AND_INT", 10);
                DrawStringWithAciAndFloat = new CommandType("DRAW_STRING_WITH_ACI_AND_FLOAT", 11);
                Fill = new CommandType("FILL", 12);
                GetBackground = new CommandType("GET_BACKGROUND", 13);
                GetComposite = new CommandType("GET_COMPOSITE", 14);
                GetDeviceConfiguration = new CommandType("GET_DEVICE_CONFIGURATION", 15);
                GetFontRenderContext = new CommandType("GET_FONT_RENDER_CONTEXT", 16);
                GetPaint = new CommandType("GET_PAINT", 17);
                GetRenderingHint = new CommandType("GET_RENDERING_HINT", 18);
                GetRenderingHints = new CommandType("GET_RENDERING_HINTS", 19);
                GetStroke = new CommandType("GET_STROKE", 20);
                GetTransform = new CommandType("GET_TRANSFORM", 21);
                Hit = new CommandType("HIT", 22);
                Rotate = new CommandType("ROTATE", 23);
                RotateWithCoords = new CommandType("ROTATE_WITH_COORDS", 24);
                Scale = new CommandType("SCALE", 25);
                SetBackground = new CommandType("SET_BACKGROUND", 26);
                SetComposite = new CommandType("SET_COMPOSITE", 27);
                Setpaint = new CommandType("SETPAINT", 28);
                SetRenderingHint = new CommandType("SET_RENDERING_HINT", 29);
                SetRenderingHints = new CommandType("SET_RENDERING_HINTS", 30);
                SetStroke = new CommandType("SET_STROKE", 31);
                SetTransform = new CommandType("SET_TRANSFORM", 32);
                Shear = new CommandType("SHEAR", 33);
                Transform = new CommandType("TRANSFORM", 34);
                TranslateWithInt = new CommandType("TRANSLATE_WITH_INT", 35);
                TranslateWithDouble = new CommandType("TRANSLATE_WITH_DOUBLE", 36);
                ClearRect = new CommandType("CLEAR_RECT", 37);
                ClipRect = new CommandType("CLIP_RECT", 38);
                CopyArea = new CommandType("COPY_AREA", 39);
                Create = new CommandType("CREATE", 40);
                Dispose = new CommandType("DISPOSE", 41);
                DrawArc = new CommandType("DRAW_ARC", 42);
                DrawImageWithObs = new CommandType("DRAW_IMAGE_WITH_OBS", 43);
                DrawImageWithBg = new CommandType("DRAW_IMAGE_WITH_BG", 44);
                DrawImageWithSize = new CommandType("DRAW_IMAGE_WITH_SIZE", 45);
                DrawImageWithSizeAndBg = new CommandType("DRAW_IMAGE_WITH_SIZE_AND_BG", 46);
                DrawImageWithCorner = new CommandType("DRAW_IMAGE_WITH_CORNER", 47);
                DrawImageWithCornerAndBg = new CommandType("DRAW_IMAGE_WITH_CORNER_AND_BG", 48);
                DrawLine = new CommandType("DRAW_LINE", 49);
                DrawOval = new CommandType("DRAW_OVAL", 50);
                DrawPolygon = new CommandType("DRAW_POLYGON", 51);
                DrawPolyline = new CommandType("DRAW_POLYLINE", 52);
                DrawRoundRect = new CommandType("DRAW_ROUND_RECT", 53);
                FillArc = new CommandType("FILL_ARC", 54);
                FillOval = new CommandType("FILL_OVAL", 55);
                FillPolygon = new CommandType("FILL_POLYGON", 56);
                FillRect = new CommandType("FILL_RECT", 57);
                FillRoundRect = new CommandType("FILL_ROUND_RECT", 58);
                GetClip = new CommandType("GET_CLIP", 59);
                GetClipBounds = new CommandType("GET_CLIP_BOUNDS", 60);
                GetColor = new CommandType("GET_COLOR", 61);
                GetFont = new CommandType("GET_FONT", 62);
                GetFontMetrics = new CommandType("GET_FONT_METRICS", 63);
                SetClip = new CommandType("SET_CLIP", 64);
                SetClipWithShape = new CommandType("SET_CLIP_WITH_SHAPE", 65);
                SetColor = new CommandType("SET_COLOR", 66);
                SetFont = new CommandType("SET_FONT", 67);
                SetPaintMode = new CommandType("SET_PAINT_MODE", 68);
                SetXorMode = new CommandType("SET_XOR_MODE", 69);
                SetGradientPaint = new CommandType("SET_GRADIENT_PAINT", 70);
                GraphicsSwitch = new CommandType("GRAPHICS_SWITCH", 71);
                EndFlag = new CommandType("END_FLAG", 72);
                SetRadialGradientPaint = new CommandType("SET_RADIAL_GRADIENT_PAINT", 73);
                SetLinearGradientPaint = new CommandType("SET_LINEAR_GRADIENT_PAINT", 74);
                SetPaintCustom = new CommandType("SET_PAINT_CUSTOM", 75);
                SetTexturePaint = new CommandType("SET_TEXTURE_PAINT", 76);
                Addlayer = new CommandType("ADDLAYER", 77);
                Initialize = new CommandType("INITIALIZE", 78);
                // Drawlayer has the highest ordinal, 79, so values() and commandIndexes both have
                // 80 entries.
                Drawlayer = new CommandType("DRAWLAYER", 79);
                // This order must equal the ordinals given above, because values() and
                // Enum.valueOf rely on it.
                allValues = new CommandType[]
                {
                    AddRenderingHints, Clip, Draw,
                    DrawGlyphVector, DrawImageWithXform, DrawImageWithBuffImg, DrawRenderableImage, DrawRenderedImage,
                    DrawStringWithInt, DrawStringWithFloat, DrawStringWithAciAndInt,
                    DrawStringWithAciAndFloat, Fill, GetBackground, GetComposite, GetDeviceConfiguration,
                    GetFontRenderContext, GetPaint, GetRenderingHint, GetRenderingHints,
                    GetStroke, GetTransform, Hit, Rotate, RotateWithCoords, Scale, SetBackground, SetComposite, Setpaint,
                    SetRenderingHint, SetRenderingHints, SetStroke, SetTransform, Shear, Transform, TranslateWithInt,
                    TranslateWithDouble, ClearRect,
                    ClipRect, CopyArea, Create, Dispose, DrawArc, DrawImageWithObs, DrawImageWithBg, DrawImageWithSize,
                    DrawImageWithSizeAndBg,
                    DrawImageWithCorner, DrawImageWithCornerAndBg, DrawLine, DrawOval, DrawPolygon, DrawPolyline,
                    DrawRoundRect, FillArc, FillOval,
                    FillPolygon, FillRect, FillRoundRect, GetClip, GetClipBounds, GetColor, GetFont, GetFontMetrics,
                    SetClip,
                    SetClipWithShape, SetColor, SetFont, SetPaintMode, SetXorMode, SetGradientPaint, GraphicsSwitch,
                    EndFlag, SetRadialGradientPaint,
                    SetLinearGradientPaint, SetPaintCustom, SetTexturePaint, Addlayer, Initialize, Drawlayer
                };
            }
        }

        /// <summary>
        /// Maps each CommandType ordinal to the case label used by the switches in Execute and
        /// writeTo. The labels are not the ordinals: for example SetGradientPaint is 29 but
        /// Setpaint is 33, and SetClipWithShape is 69 while SetClip is 70. Change a label here only
        /// together with both switches.
        /// </summary>
        internal class CommandTypeMap : java.lang.Object
        {
            /// <summary>
            /// Indexed by ordinal and holding the case label. It is sized from values(), so every
            /// ordinal has a slot.
            /// </summary>
            internal static int[] commandIndexes;

            /// <summary>
            /// Calling values() in the first line makes CommandType's static constructor run first,
            /// so every constant exists before its ordinal is read here.
            /// </summary>
            static CommandTypeMap()
            {
                // Types that get no entry here (GraphicsSwitch and EndFlag) keep 0. Label 0
                // matches no case, so both switches throw for them.
                commandIndexes = new int[CommandType.values().Length];
                // Labels 1 to 28 are the ordinals shifted up by one, from AddRenderingHints to
                // SetComposite.
                commandIndexes[CommandType.AddRenderingHints.ordinal()] = 1;
                commandIndexes[CommandType.Clip.ordinal()] = 2;
                commandIndexes[CommandType.Draw.ordinal()] = 3;
                commandIndexes[CommandType.DrawGlyphVector.ordinal()] = 4;
                commandIndexes[CommandType.DrawImageWithXform.ordinal()] = 5;
                commandIndexes[CommandType.DrawImageWithBuffImg.ordinal()] = 6;
                commandIndexes[CommandType.DrawRenderableImage.ordinal()] = 7;
                commandIndexes[CommandType.DrawRenderedImage.ordinal()] = 8;
                commandIndexes[CommandType.DrawStringWithInt.ordinal()] = 9;
                commandIndexes[CommandType.DrawStringWithFloat.ordinal()] = 10;
                commandIndexes[CommandType.DrawStringWithAciAndInt.ordinal()] = 11;
                commandIndexes[CommandType.DrawStringWithAciAndFloat.ordinal()] = 12;
                commandIndexes[CommandType.Fill.ordinal()] = 13;
                commandIndexes[CommandType.GetBackground.ordinal()] = 14;
                commandIndexes[CommandType.GetComposite.ordinal()] = 15;
                commandIndexes[CommandType.GetDeviceConfiguration.ordinal()] = 16;
                commandIndexes[CommandType.GetFontRenderContext.ordinal()] = 17;
                commandIndexes[CommandType.GetPaint.ordinal()] = 18;
                commandIndexes[CommandType.GetRenderingHint.ordinal()] = 19;
                commandIndexes[CommandType.GetRenderingHints.ordinal()] = 20;
                commandIndexes[CommandType.GetStroke.ordinal()] = 21;
                commandIndexes[CommandType.GetTransform.ordinal()] = 22;
                commandIndexes[CommandType.Hit.ordinal()] = 23;
                commandIndexes[CommandType.Rotate.ordinal()] = 24;
                commandIndexes[CommandType.RotateWithCoords.ordinal()] = 25;
                commandIndexes[CommandType.Scale.ordinal()] = 26;
                commandIndexes[CommandType.SetBackground.ordinal()] = 27;
                commandIndexes[CommandType.SetComposite.ordinal()] = 28;
                // The paint labels 29 to 34 keep every setPaint variant together, although their
                // ordinals are scattered: 70, 73, 74, 76, 28 and 75.
                commandIndexes[CommandType.SetGradientPaint.ordinal()] = 29;
                commandIndexes[CommandType.SetRadialGradientPaint.ordinal()] = 30;
                commandIndexes[CommandType.SetLinearGradientPaint.ordinal()] = 31;
                commandIndexes[CommandType.SetTexturePaint.ordinal()] = 32;
                commandIndexes[CommandType.Setpaint.ordinal()] = 33;
                commandIndexes[CommandType.SetPaintCustom.ordinal()] = 34;
                // From SetRenderingHint to GetFontMetrics the labels follow the ordinal order but
                // skip Create, whose label 78 is assigned last.
                commandIndexes[CommandType.SetRenderingHint.ordinal()] = 35;
                commandIndexes[CommandType.SetRenderingHints.ordinal()] = 36;
                commandIndexes[CommandType.SetStroke.ordinal()] = 37;
                commandIndexes[CommandType.SetTransform.ordinal()] = 38;
                commandIndexes[CommandType.Shear.ordinal()] = 39;
                commandIndexes[CommandType.Transform.ordinal()] = 40;
                commandIndexes[CommandType.TranslateWithInt.ordinal()] = 41;
                commandIndexes[CommandType.TranslateWithDouble.ordinal()] = 42;
                commandIndexes[CommandType.ClearRect.ordinal()] = 43;
                commandIndexes[CommandType.ClipRect.ordinal()] = 44;
                commandIndexes[CommandType.CopyArea.ordinal()] = 45;
                commandIndexes[CommandType.Dispose.ordinal()] = 46;
                commandIndexes[CommandType.DrawArc.ordinal()] = 47;
                commandIndexes[CommandType.DrawImageWithObs.ordinal()] = 48;
                commandIndexes[CommandType.DrawImageWithBg.ordinal()] = 49;
                commandIndexes[CommandType.DrawImageWithSize.ordinal()] = 50;
                commandIndexes[CommandType.DrawImageWithSizeAndBg.ordinal()] = 51;
                commandIndexes[CommandType.DrawImageWithCorner.ordinal()] = 52;
                commandIndexes[CommandType.DrawImageWithCornerAndBg.ordinal()] = 53;
                commandIndexes[CommandType.DrawLine.ordinal()] = 54;
                commandIndexes[CommandType.DrawOval.ordinal()] = 55;
                commandIndexes[CommandType.DrawPolygon.ordinal()] = 56;
                commandIndexes[CommandType.DrawPolyline.ordinal()] = 57;
                commandIndexes[CommandType.DrawRoundRect.ordinal()] = 58;
                commandIndexes[CommandType.FillArc.ordinal()] = 59;
                commandIndexes[CommandType.FillOval.ordinal()] = 60;
                commandIndexes[CommandType.FillPolygon.ordinal()] = 61;
                commandIndexes[CommandType.FillRect.ordinal()] = 62;
                commandIndexes[CommandType.FillRoundRect.ordinal()] = 63;
                commandIndexes[CommandType.GetClip.ordinal()] = 64;
                commandIndexes[CommandType.GetClipBounds.ordinal()] = 65;
                commandIndexes[CommandType.GetColor.ordinal()] = 66;
                commandIndexes[CommandType.GetFont.ordinal()] = 67;
                commandIndexes[CommandType.GetFontMetrics.ordinal()] = 68;
                commandIndexes[CommandType.SetClipWithShape.ordinal()] = 69;
                commandIndexes[CommandType.SetClip.ordinal()] = 70;
                commandIndexes[CommandType.SetColor.ordinal()] = 71;
                commandIndexes[CommandType.SetFont.ordinal()] = 72;
                commandIndexes[CommandType.SetPaintMode.ordinal()] = 73;
                commandIndexes[CommandType.SetXorMode.ordinal()] = 74;
                // Addlayer, Initialize and Drawlayer, with ordinals 77 to 79, take labels 75 to
                // 77.
                commandIndexes[CommandType.Addlayer.ordinal()] = 75;
                commandIndexes[CommandType.Initialize.ordinal()] = 76;
                commandIndexes[CommandType.Drawlayer.ordinal()] = 77;
                // Create is only handled by writeTo, which writes no arguments for it. Execute
                // reaches its default branch for Create.
                commandIndexes[CommandType.Create.ordinal()] = 78;
            }
        }
    }
}
