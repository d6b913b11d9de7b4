// Stand-in for JCommon's table order constants (org.jfree.util).
namespace org.jfree.util
{
    [global::System.Serializable]
    public sealed partial class TableOrder : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly TableOrder
            BY_ROW = new("TableOrder.BY_ROW"),
            BY_COLUMN = new("TableOrder.BY_COLUMN");
        private readonly string name;
        private TableOrder(string name) { this.name = name; }
        public override string toString() => name;
        public override bool equals(object o) => o is TableOrder x && x.name == name;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(name);
    }
}
