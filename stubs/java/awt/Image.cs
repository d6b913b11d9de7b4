// Stand-in for java.awt.Image.
namespace java.awt
{
    public abstract partial class Image : java.lang.Object
    {
        public static readonly object UndefinedProperty = new java.lang.Object();
        public const int SCALE_DEFAULT = 1, SCALE_FAST = 2, SCALE_SMOOTH = 4, SCALE_REPLICATE = 8, SCALE_AREA_AVERAGING = 16;
        protected float accelerationPriority = .5f;
        protected Image() { }
        public abstract int getWidth(image.ImageObserver observer);
        public abstract int getHeight(image.ImageObserver observer);
        public abstract image.ImageProducer getSource();
        public abstract Graphics getGraphics();
        public abstract object getProperty(string name, image.ImageObserver observer);
        public virtual Image getScaledInstance(int width, int height, int hints)
        {
            var src = image.BufferedImage.From(this);
            int w = src.getWidth(), h = src.getHeight();
            if (width < 0 && height < 0) { width = w; height = h; }
            else if (width < 0) width = global::System.Math.Max(1, (int)((long)w * height / global::System.Math.Max(1, h)));
            else if (height < 0) height = global::System.Math.Max(1, (int)((long)h * width / global::System.Math.Max(1, w)));
            if (width == 0 || height == 0) throw new java.lang.IllegalArgumentException("Width (" + width + ") and height (" + height + ") cannot be <= 0");
            // Here SCALE_SMOOTH or SCALE_AREA_AVERAGING only sets the smooth flag passed to
            // src.Scaled; the JDK instead returns an image fed through an AreaAveragingScaleFilter
            // for those hints and a ReplicateScaleFilter otherwise.
            return src.Scaled(width, height, (hints & (SCALE_SMOOTH | SCALE_AREA_AVERAGING)) != 0);
        }
        public virtual void flush() { }
        public virtual ImageCapabilities getCapabilities(GraphicsConfiguration gc) => new ImageCapabilities(false);
        public virtual void setAccelerationPriority(float priority)
        {
            if (priority < 0 || priority > 1) throw new java.lang.IllegalArgumentException("Priority must be a value between 0 and 1, inclusive");
            accelerationPriority = priority;
        }
        public virtual float getAccelerationPriority() => accelerationPriority;
    }
}

namespace java.awt
{
    public partial class ImageCapabilities : java.lang.Object, java.lang.Cloneable.__Interface
    {
        private readonly bool accelerated;
        public ImageCapabilities(bool accelerated) { this.accelerated = accelerated; }
        public virtual bool isAccelerated() => accelerated;
        public virtual bool isTrueVolatile() => false;
        public override object clone() => MemberwiseClone();
    }
}
