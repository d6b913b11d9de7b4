// Stand-in for javax.xml.namespace.QName.
namespace javax.xml.@namespace
{
    public partial class QName : java.lang.Object
    {
        private readonly string namespaceURI, localPart, prefix;
        public QName(string localPart) : this("", localPart, "") { }
        public QName(string namespaceURI, string localPart) : this(namespaceURI, localPart, "") { }
        public QName(string namespaceURI, string localPart, string prefix)
        {
            this.namespaceURI = namespaceURI ?? "";
            this.localPart = localPart ?? throw new java.lang.IllegalArgumentException("local part cannot be \"null\" when creating a QName");
            this.prefix = prefix ?? throw new java.lang.IllegalArgumentException("prefix cannot be \"null\" when creating a QName");
        }
        public virtual string getNamespaceURI() => namespaceURI;
        public virtual string getLocalPart() => localPart;
        public virtual string getPrefix() => prefix;
        public override bool equals(object o) => o is QName q && q.namespaceURI == namespaceURI && q.localPart == localPart;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(namespaceURI) ^ java.lang.String.instancehelper_hashCode(localPart);
        public override string toString() => namespaceURI.Length == 0 ? localPart : "{" + namespaceURI + "}" + localPart;
        public static QName valueOf(string s)
        {
            if (s == null) throw new java.lang.IllegalArgumentException("cannot create QName from \"null\" or \"\" String");
            if (s.Length == 0 || s[0] != '{') return new QName("", s, "");
            int end = s.IndexOf('}');
            if (end < 0) throw new java.lang.IllegalArgumentException("cannot create QName from \"" + s + "\", missing closing \"}\"");
            // Accepts "{}local" as a name with no namespace, whereas javax.xml's QName.valueOf
            // rejects an empty URI in braces with IllegalArgumentException.
            return new QName(s.Substring(1, end - 1), s.Substring(end + 1), "");
        }
    }
}
