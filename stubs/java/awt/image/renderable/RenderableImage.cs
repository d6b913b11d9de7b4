// Stand-in for java.awt.image.renderable.RenderableImage and RenderContext.
namespace java.awt.image.renderable
{
    public partial interface RenderableImage
    {
        java.util.Vector getSources();
        object getProperty(string name);
        string[] getPropertyNames();
        bool isDynamic();
        float getWidth();
        float getHeight();
        float getMinX();
        float getMinY();
        RenderedImage createScaledRendering(int w, int h, RenderingHints hints);
        RenderedImage createDefaultRendering();
        RenderedImage createRendering(RenderContext renderContext);
    }

    public partial class RenderContext : java.lang.Object, java.lang.Cloneable.__Interface
    {
        /// <summary>
        /// Unlike the JDK class, this stub has no concatenateTransform or preConcatenateTransform
        /// methods, so callers can change the transform only by replacing it through setTransform.
        /// </summary>
        private RenderingHints hints; private geom.AffineTransform usr2dev; private Shape aoi;
        public RenderContext(geom.AffineTransform usr2dev, Shape aoi, RenderingHints hints) { this.usr2dev = new geom.AffineTransform(usr2dev); this.aoi = aoi; this.hints = hints; }
        public RenderContext(geom.AffineTransform usr2dev) : this(usr2dev, null, null) { }
        public RenderContext(geom.AffineTransform usr2dev, RenderingHints hints) : this(usr2dev, null, hints) { }
        public RenderContext(geom.AffineTransform usr2dev, Shape aoi) : this(usr2dev, aoi, null) { }
        public virtual RenderingHints getRenderingHints() => hints;
        public virtual void setRenderingHints(RenderingHints hints) => this.hints = hints;
        public virtual void setTransform(geom.AffineTransform newTransform) => usr2dev = new geom.AffineTransform(newTransform);
        public virtual geom.AffineTransform getTransform() => new geom.AffineTransform(usr2dev);
        public virtual void setAreaOfInterest(Shape newAoi) => aoi = newAoi;
        public virtual Shape getAreaOfInterest() => aoi;
        public override object clone() => new RenderContext(usr2dev, aoi, hints);
    }
}
