// Stand-in for java.awt.geom.Dimension2D.
namespace java.awt.geom
{
    public abstract partial class Dimension2D : java.lang.Object, java.lang.Cloneable.__Interface
    {
        protected Dimension2D() { }
        public abstract double getWidth();
        public abstract double getHeight();
        public abstract void setSize(double width, double height);
        public virtual void setSize(Dimension2D d) => setSize(d.getWidth(), d.getHeight());
        public override object clone() => MemberwiseClone();
    }
}
