// Stand-in for JavaMail's MailSSLSocketFactory: holds the trust settings the SMTP/POP3 clients read.
namespace com.sun.mail.util
{
    public partial class MailSSLSocketFactory : java.lang.Object
    {
        private bool trustAllHosts;
        private string[] trustedHosts;
        public MailSSLSocketFactory() { }
        /// <summary>
        /// Ignores protocol; JavaMail's factory creates its SSLContext for that protocol.
        /// </summary>
        public MailSSLSocketFactory(string protocol) { }
        public virtual bool isTrustAllHosts() => trustAllHosts;
        public virtual void setTrustAllHosts(bool trustAllHosts) => this.trustAllHosts = trustAllHosts;
        public virtual string[] getTrustedHosts() => (string[])trustedHosts?.Clone();
        public virtual void setTrustedHosts(string[] hosts) => trustedHosts = (string[])hosts?.Clone();
        internal bool TrustsAll() => trustAllHosts;
    }
}
