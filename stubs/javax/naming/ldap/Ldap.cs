// Stand-in for javax.naming.ldap: LDAP is not rebuilt, so every directory operation reports it is not available.
namespace javax.naming.ldap
{
    public partial interface Control
    {
        string getID();
        bool isCritical();
        byte[] getEncodedValue();
    }

    public partial interface LdapContext : directory.DirContext
    {
        LdapContext newInstance(Control[] requestControls);
    }

    public partial class InitialLdapContext : directory.InitialDirContext, LdapContext
    {
        private readonly Control[] controls;
        public InitialLdapContext() { }
        public InitialLdapContext(java.util.Hashtable environment, Control[] connCtls) : base(environment) { controls = connCtls; }
        public virtual LdapContext newInstance(Control[] requestControls) => new InitialLdapContext(getEnvironment(), requestControls);

        /// <summary>
        /// Throws CommunicationException for any environment, where the real class would use the
        /// configured LDAP server.
        /// </summary>
        public override object lookup(string name) => throw Unavailable();
        public override NamingEnumeration list(string name) => throw Unavailable();
        public override directory.Attributes getAttributes(string name) => throw Unavailable();
        public override directory.Attributes getAttributes(string name, string[] attrIds) => throw Unavailable();
    }
}
