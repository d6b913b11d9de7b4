// Stand-in for JCommon's Rotation (org.jfree.util).
namespace org.jfree.util
{
    [global::System.Serializable]
    public sealed partial class Rotation : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly Rotation CLOCKWISE = new("Rotation.CLOCKWISE", -1.0), ANTICLOCKWISE = new("Rotation.ANTICLOCKWISE", 1.0);
        private readonly string name; private readonly double factor;
        private Rotation(string name, double factor) { this.name = name; this.factor = factor; }
        public double getFactor() => factor;
        public override string toString() => name;
    }
}
