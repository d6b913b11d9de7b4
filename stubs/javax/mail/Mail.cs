// Stand-in for the JavaMail API core (javax.mail): Session, Transport, Store, Message, Multipart, exceptions; SMTP and POP3 hand on to MailKit.
using System.Linq;

namespace javax.mail
{
    public partial class MessagingException : java.lang.Exception
    {
        public MessagingException() { }
        public MessagingException(string s) : base(s) { }
        public MessagingException(string s, global::System.Exception e) : base(s, e) { }
        public virtual global::System.Exception getNextException() => getCause();
    }
    public partial class AuthenticationFailedException : MessagingException
    {
        public AuthenticationFailedException() { }
        public AuthenticationFailedException(string message) : base(message) { }
        public AuthenticationFailedException(string message, global::System.Exception e) : base(message, e) { }
    }
    public partial class NoSuchProviderException : MessagingException
    {
        public NoSuchProviderException() { }
        public NoSuchProviderException(string message) : base(message) { }
    }
    public partial class SendFailedException : MessagingException
    {
        private readonly Address[] invalid;
        public SendFailedException(string msg) : base(msg) { }
        public SendFailedException(string msg, global::System.Exception ex, Address[] invalid) : base(msg, ex) { this.invalid = invalid; }
        public virtual Address[] getInvalidAddresses() => invalid;
    }

    public abstract partial class Address : java.lang.Object, java.io.Serializable.__Interface
    {
        public abstract string getType();
        public abstract override string toString();
    }

    public partial class PasswordAuthentication : java.lang.Object
    {
        private readonly string user, password;
        public PasswordAuthentication(string userName, string password) { user = userName; this.password = password; }
        public virtual string getUserName() => user;
        public virtual string getPassword() => password;
    }

    public abstract partial class Authenticator : java.lang.Object
    {
        protected virtual PasswordAuthentication getPasswordAuthentication() => null;
        internal PasswordAuthentication Request() => getPasswordAuthentication();
    }

    public sealed partial class Session : java.lang.Object
    {
        private readonly java.util.Properties props;
        private readonly Authenticator auth;
        private static Session defaultSession;
        private Session(java.util.Properties props, Authenticator auth) { this.props = props; this.auth = auth; }
        public static Session getInstance(java.util.Properties props, Authenticator authenticator) => new Session(props, authenticator);
        public static Session getInstance(java.util.Properties props) => new Session(props, null);
        public static Session getDefaultInstance(java.util.Properties props, Authenticator authenticator)
        {
            // Later calls get the first session whatever properties and authenticator they pass,
            // and no check of the authenticator is made as in JavaMail.
            lock (typeof(Session)) return defaultSession ??= new Session(props, authenticator);
        }
        public static Session getDefaultInstance(java.util.Properties props) => getDefaultInstance(props, null);
        public java.util.Properties getProperties() => props;
        public string getProperty(string name) => props?.getProperty(name);
        internal object GetObject(string name) => props?.get(name);
        internal bool Flag(string name) => "true".Equals(getProperty(name)?.Trim(), global::System.StringComparison.OrdinalIgnoreCase);
        internal int Int(string name, int def) => int.TryParse(getProperty(name), out int v) ? v : def;
        internal PasswordAuthentication Ask() => auth?.Request();

        public Transport getTransport() => getTransport(getProperty("mail.transport.protocol") ?? "smtp");
        public Transport getTransport(string protocol)
        {
            // Only smtp and smtps have a transport here, whereas JavaMail looks a protocol up
            // among its registered providers.
            if (protocol == "smtp" || protocol == "smtps") return new SmtpTransport(this, protocol == "smtps");
            throw new NoSuchProviderException("No provider for " + protocol);
        }
        /// <summary>
        /// The address type is ignored and SMTP is always chosen, unlike JavaMail, which maps each
        /// address type to a protocol.
        /// </summary>
        public Transport getTransport(Address address) => getTransport("smtp");
        /// <summary>
        /// With mail.store.protocol unset this falls back to pop3, whereas JavaMail throws
        /// NoSuchProviderException for the missing protocol.
        /// </summary>
        public Store getStore() => getStore(getProperty("mail.store.protocol") ?? "pop3");
        public Store getStore(string protocol)
        {
            if (protocol == "pop3" || protocol == "pop3s") return new Pop3Store(this, protocol == "pop3s");
            throw new NoSuchProviderException("No provider for " + protocol);
        }
    }

    public abstract partial class Service : java.lang.Object, java.lang.AutoCloseable
    {
        protected Session session;
        protected Service(Session session) { this.session = session; }
        public virtual void connect() => connect(null, -1, null, null);
        public virtual void connect(string user, string password) => connect(null, -1, user, password);
        public virtual void connect(string host, string user, string password) => connect(host, -1, user, password);
        public abstract void connect(string host, int port, string user, string password);
        public abstract bool isConnected();
        public abstract void close();
        void global::System.IDisposable.Dispose() => close();

        internal static MessagingException Wrap(global::System.Exception e, string host, int port)
        {
            switch (e)
            {
                case MessagingException me: return me;
                case MailKit.Security.AuthenticationException: return new AuthenticationFailedException(e.Message, e);
                case MailKit.ProtocolException or MailKit.CommandException or global::System.IO.IOException or global::System.Net.Sockets.SocketException or global::System.Security.Authentication.AuthenticationException or global::System.OperationCanceledException or global::System.TimeoutException:
                    return new MessagingException("Could not connect to host: " + host + ", port: " + port + "; " + e.Message, e);
                default: return new MessagingException(e.Message, e);
            }
        }
    }

    public abstract partial class Transport : Service
    {
        protected Transport(Session session) : base(session) { }
        public abstract void sendMessage(Message msg, Address[] addresses);
        public static void send(Message msg) => send(msg, msg.getAllRecipients());
        public static void send(Message msg, Address[] addresses)
        {
            msg.saveChanges();
            var t = msg.GetSession().getTransport("smtp");
            try { t.connect(); t.sendMessage(msg, addresses); }
            finally { t.close(); }
        }
        public static void send(Message msg, string user, string password)
        {
            msg.saveChanges();
            var t = msg.GetSession().getTransport("smtp");
            try { t.connect(user, password); t.sendMessage(msg, msg.getAllRecipients()); }
            finally { t.close(); }
        }
    }

    public abstract partial class Store : Service
    {
        protected Store(Session session) : base(session) { }
    }

    internal sealed class SmtpTransport : Transport
    {
        private readonly bool ssl;
        private MailKit.Net.Smtp.SmtpClient client;
        public SmtpTransport(Session s, bool ssl) : base(s) { this.ssl = ssl; }
        public override bool isConnected() => client?.IsConnected == true;

        public override void connect(string host, int port, string user, string password)
        {
            if (isConnected()) throw new java.lang.IllegalStateException("already connected");
            string p = ssl ? "mail.smtps." : "mail.smtp.";
            host ??= session.getProperty(p + "host") ?? session.getProperty("mail.host") ?? "localhost";
            if (port < 0) port = session.Int(p + "port", ssl ? 465 : 25);
            bool implicitTls = ssl || session.Flag(p + "ssl.enable");
            // One timeout serves both connect and reads, timeout taking precedence over
            // connectiontimeout, and 100000 ms applies when neither is set; JavaMail keeps the two
            // settings apart and by default waits without limit.
            var c = new MailKit.Net.Smtp.SmtpClient { Timeout = session.Int(p + "timeout", session.Int(p + "connectiontimeout", 100000)) };
            string local = session.getProperty(p + "localhost");
            if (!string.IsNullOrEmpty(local)) c.LocalDomain = local;
            if (session.GetObject(p + "ssl.socketFactory") is com.sun.mail.util.MailSSLSocketFactory f && f.TrustsAll())
                c.ServerCertificateValidationCallback = (_, _, _, _) => true;
            var opts = implicitTls ? MailKit.Security.SecureSocketOptions.SslOnConnect
                : session.Flag(p + "starttls.required") ? MailKit.Security.SecureSocketOptions.StartTls
                : session.Flag(p + "starttls.enable") ? MailKit.Security.SecureSocketOptions.StartTlsWhenAvailable
                : MailKit.Security.SecureSocketOptions.None;
            try
            {
                c.Connect(host, port, opts);
                if (session.Flag(p + "auth"))
                {
                    if (user == null) { var pa = session.Ask(); user = pa?.getUserName(); password = pa?.getPassword(); }
                    user ??= session.getProperty(p + "user") ?? session.getProperty("mail.user");
                    if (user != null && c.Capabilities.HasFlag(MailKit.Net.Smtp.SmtpCapabilities.Authentication))
                        c.Authenticate(user, password ?? "");
                    else if (user != null) throw new AuthenticationFailedException("No authentication mechanisms supported by both server and client");
                }
            }
            catch (global::System.Exception e)
            {
                try { c.Dispose(); } catch { }
                throw Wrap(e, host, port);
            }
            client = c;
        }

        public override void sendMessage(Message msg, Address[] addresses)
        {
            if (!isConnected()) throw new java.lang.IllegalStateException("Not connected");
            if (!(msg is internet.MimeMessage mm)) throw new MessagingException("SMTP can only send RFC822 messages");
            if (addresses == null || addresses.Length == 0) throw new SendFailedException("No recipient addresses");
            var from = mm.getFrom()?.FirstOrDefault() as internet.InternetAddress;
            string fromAddr = session.getProperty("mail.smtp.from") ?? from?.getAddress() ?? session.getProperty("mail.from")
                ?? throw new SendFailedException("No from address");
            // Addresses that are not InternetAddress are dropped without error, where JavaMail's
            // SMTP transport rejects them with a MessagingException.
            var recipients = addresses.OfType<internet.InternetAddress>().Select(a => new MimeKit.MailboxAddress(a.getPersonal(), a.getAddress())).ToList();
            try { client.Send(mm.ToMimeKit(), new MimeKit.MailboxAddress(null, fromAddr), recipients); }
            catch (MailKit.Net.Smtp.SmtpCommandException e)
            {
                throw new SendFailedException(e.Message, e, e.Mailbox == null ? null : new Address[] { new internet.InternetAddress(e.Mailbox.Address) });
            }
            catch (global::System.Exception e) { throw Wrap(e, "smtp", 0); }
        }

        public override void close()
        {
            var c = client; client = null;
            if (c == null) return;
            try { if (c.IsConnected) c.Disconnect(true); } catch (global::System.Exception) { } finally { c.Dispose(); }
        }
    }

    internal sealed class Pop3Store : Store
    {
        private readonly bool ssl;
        private MailKit.Net.Pop3.Pop3Client client;
        public Pop3Store(Session s, bool ssl) : base(s) { this.ssl = ssl; }
        public override bool isConnected() => client?.IsConnected == true;
        /// <summary>
        /// Unlike JavaMail, a second call while connected is not refused with
        /// IllegalStateException; a new client replaces the stored one without closing it.
        /// </summary>
        public override void connect(string host, int port, string user, string password)
        {
            string p = ssl ? "mail.pop3s." : "mail.pop3.";
            host ??= session.getProperty(p + "host") ?? session.getProperty("mail.host") ?? "localhost";
            if (port < 0) port = session.Int(p + "port", ssl ? 995 : 110);
            if (user == null) { var pa = session.Ask(); user = pa?.getUserName(); password = pa?.getPassword(); }
            // As for SMTP, a 100000 ms default applies when no timeout is set, where JavaMail by
            // default has none.
            var c = new MailKit.Net.Pop3.Pop3Client { Timeout = session.Int(p + "timeout", 100000) };
            var opts = ssl || session.Flag(p + "ssl.enable") ? MailKit.Security.SecureSocketOptions.SslOnConnect
                : session.Flag(p + "starttls.enable") ? MailKit.Security.SecureSocketOptions.StartTlsWhenAvailable : MailKit.Security.SecureSocketOptions.None;
            try
            {
                c.Connect(host, port, opts);
                c.Authenticate(user ?? "", password ?? "");
            }
            catch (global::System.Exception e) { try { c.Dispose(); } catch { } throw Wrap(e, host, port); }
            client = c;
        }
        public override void close()
        {
            var c = client; client = null;
            if (c == null) return;
            try { if (c.IsConnected) c.Disconnect(true); } catch (global::System.Exception) { } finally { c.Dispose(); }
        }
    }

    public partial interface Part
    {
        void setText(string text);
        void setContent(Multipart mp);
        void setContent(object obj, string type);
        void setDataHandler(javax.activation.DataHandler dh);
        void setFileName(string filename);
        void setDisposition(string disposition);
        void setHeader(string name, string value);
        void addHeader(string name, string value);
        string getContentType();
    }

    public abstract partial class Message : java.lang.Object, Part
    {
        protected Session session;
        protected Message() { }
        protected Message(Session session) { this.session = session; }
        internal Session GetSession() => session;

        public partial class RecipientType : java.lang.Object, java.io.Serializable.__Interface
        {
            public static readonly RecipientType TO = new("To"), CC = new("Cc"), BCC = new("Bcc");
            protected string type;
            protected RecipientType(string type) { this.type = type; }
            public override string toString() => type;
        }

        public abstract Address[] getFrom();
        public abstract void setFrom(Address address);
        public abstract Address[] getRecipients(RecipientType type);
        public virtual Address[] getAllRecipients()
        {
            var all = new[] { RecipientType.TO, RecipientType.CC, RecipientType.BCC }.SelectMany(t => getRecipients(t) ?? new Address[0]).ToArray();
            return all.Length == 0 ? null : all;
        }
        public abstract void addRecipients(RecipientType type, Address[] addresses);
        public virtual void addRecipient(RecipientType type, Address address) => addRecipients(type, new[] { address });
        public abstract void setRecipients(RecipientType type, Address[] addresses);
        public virtual void setRecipient(RecipientType type, Address address) => setRecipients(type, address == null ? null : new[] { address });
        public abstract string getSubject();
        public abstract void setSubject(string subject);
        public abstract void setSentDate(java.util.Date date);
        public abstract void saveChanges();
        public abstract void setText(string text);
        public abstract void setContent(Multipart mp);
        public abstract void setContent(object obj, string type);
        public abstract void setDataHandler(javax.activation.DataHandler dh);
        public abstract void setFileName(string filename);
        public abstract void setDisposition(string disposition);
        public abstract void setHeader(string name, string value);
        public abstract void addHeader(string name, string value);
        public abstract string getContentType();
    }

    public abstract partial class BodyPart : java.lang.Object, Part
    {
        protected Multipart parent;
        public virtual Multipart getParent() => parent;
        internal void SetParent(Multipart p) => parent = p;
        public abstract void setText(string text);
        public abstract void setContent(Multipart mp);
        public abstract void setContent(object obj, string type);
        public abstract void setDataHandler(javax.activation.DataHandler dh);
        public abstract void setFileName(string filename);
        public abstract void setDisposition(string disposition);
        public abstract void setHeader(string name, string value);
        public abstract void addHeader(string name, string value);
        public abstract string getContentType();
    }

    public abstract partial class Multipart : java.lang.Object
    {
        protected readonly global::System.Collections.Generic.List<BodyPart> parts = new();
        protected string contentType = "multipart/mixed";
        protected Multipart() { }
        public virtual string getContentType() => contentType;
        public virtual int getCount() => parts.Count;
        public virtual BodyPart getBodyPart(int index) => index >= 0 && index < parts.Count ? parts[index] : throw new java.lang.IndexOutOfBoundsException(index);
        public virtual void addBodyPart(BodyPart part) { part.SetParent(this); parts.Add(part); }
        public virtual void addBodyPart(BodyPart part, int index) { part.SetParent(this); parts.Insert(index, part); }
        /// <summary>
        /// A removed part keeps this multipart as its parent, whereas JavaMail's removeBodyPart
        /// clears the parent.
        /// </summary>
        public virtual bool removeBodyPart(BodyPart part) => parts.Remove(part);
    }
}
