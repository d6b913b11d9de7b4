// Stand-in for the java.awt types the chart classes name (ext group's minimum until the awt group's versions land).
namespace java.awt
{
    public partial interface Paint { }
    public partial interface Stroke { }
    public partial interface Shape { }
    public partial class Font : java.lang.Object { }
    public partial class Color : java.lang.Object, Paint { }
    public abstract partial class Graphics : java.lang.Object { }
    public abstract partial class Graphics2D : Graphics { }
}
namespace java.awt.geom
{
    public abstract partial class Rectangle2D : java.lang.Object, java.awt.Shape { }
    public abstract partial class Point2D : java.lang.Object { }
}
