// Stand-in for java.awt.AWTPermission.
namespace java.awt
{
    // A named AWT permission ("accessClipboard", "showWindowWithoutWarningBanner", ...); a name ending in "*" implies those it prefixes.
    public sealed partial class AWTPermission : java.security.Permission
    {
        public AWTPermission(string name) : base(name) { }
        public AWTPermission(string name, string actions) : this(name) { }
        public override bool implies(java.security.Permission p)
        {
            if (!(p is AWTPermission)) return false;
            string mine = getName(), other = p.getName();
            return mine == other || mine == "*" || (mine.EndsWith(".*") && other.StartsWith(mine.Substring(0, mine.Length - 1)));
        }
        public override string getActions() => "";
        public override bool equals(object o) => o is AWTPermission a && a.getName() == getName();
        /// <summary>
        /// Uses .NET string hashing, which can differ between runs, unlike Java's fixed
        /// String.hashCode.
        /// </summary>
        public override int hashCode() => getName().GetHashCode();
    }
}
