// Stand-in for java.awt.AWTPermission: a named AWT permission; it implies one of the same name, "*" implies all.
namespace java.awt
{
    public sealed partial class AWTPermission : java.security.Permission
    {
        public AWTPermission(string name) : base(name) { }
        public AWTPermission(string name, string actions) : base(name) { }
        public override bool implies(java.security.Permission p) => p is AWTPermission && (getName() == "*" || getName() == p.getName());
        public override string getActions() => "";
        public override bool equals(object obj) => obj is AWTPermission other && other.getName() == getName();
        public override int hashCode() => getName() == null ? 0 : getName().GetHashCode();
    }
}
