// Stand-in for java.awt.Dimension.
namespace java.awt
{
    public partial class Dimension : geom.Dimension2D, java.io.Serializable.__Interface
    {
        /// <summary>
        /// An integer width and height pair whose double setter rounds up, as in AWT.
        /// </summary>
        public int width;
        public int height;
        public Dimension() { }
        public Dimension(int width, int height) { this.width = width; this.height = height; }
        public Dimension(Dimension d) : this(d.width, d.height) { }
        public override double getWidth() => width;
        public override double getHeight() => height;
        public override void setSize(double width, double height) { this.width = (int)global::System.Math.Ceiling(width); this.height = (int)global::System.Math.Ceiling(height); }
        public virtual void setSize(Dimension d) => setSize(d.width, d.height);
        public virtual void setSize(int width, int height) { this.width = width; this.height = height; }
        public virtual Dimension getSize() => new Dimension(width, height);
        public override bool equals(object obj) => obj is Dimension d && d.width == width && d.height == height;
        public override int hashCode() { int sum = width + height; return sum * (sum + 1) / 2 + width; }
        public override string toString() => getClass().getName() + "[width=" + width + ",height=" + height + "]";
    }
}
