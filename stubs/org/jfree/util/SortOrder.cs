// Stand-in for JCommon's SortOrder (org.jfree.util).
namespace org.jfree.util
{
    [global::System.Serializable]
    public sealed partial class SortOrder : java.lang.Object, java.io.Serializable.__Interface
    {
        public static readonly SortOrder ASCENDING = new("SortOrder.ASCENDING"), DESCENDING = new("SortOrder.DESCENDING");
        private readonly string name;
        private SortOrder(string name) { this.name = name; }
        public override string toString() => name;
    }
}
