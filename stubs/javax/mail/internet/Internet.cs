// Stand-in for JavaMail's MIME classes (javax.mail.internet); a message is turned into a MimeKit message to be sent.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace javax.mail.internet
{
    public partial class ParseException : MessagingException
    {
        public ParseException() { }
        public ParseException(string s) : base(s) { }
    }

    public partial class AddressException : ParseException
    {
        protected string @ref; protected int pos = -1;
        public AddressException() { }
        public AddressException(string s) : base(s) { }
        public AddressException(string s, string @ref) : base(s) { this.@ref = @ref; }
        public AddressException(string s, string @ref, int pos) : base(s) { this.@ref = @ref; this.pos = pos; }
        public virtual string getRef() => @ref;
        public virtual int getPos() => pos;
        public override string toString() => base.toString() + (@ref == null ? "" : " in string ``" + @ref + "''" + (pos < 0 ? "" : " at position " + pos));
    }

    public partial class InternetAddress : Address, java.lang.Cloneable.__Interface
    {
        protected string address, personal;
        public InternetAddress() { }
        public InternetAddress(string address) : this(address, true) { }
        public InternetAddress(string address, bool strict)
        {
            if (address == null) throw new AddressException("Empty address", address);
            if (!MimeKit.MailboxAddress.TryParse(MimeKit.ParserOptions.Default, address, out var mb) || mb.Address.Length == 0)
                throw new AddressException("Illegal address", address);
            if (MimeKit.InternetAddressList.TryParse(address, out var list) && list.Count > 1)
                throw new AddressException("Illegal address", address);
            this.address = mb.Address; personal = string.IsNullOrEmpty(mb.Name) ? null : mb.Name;
            if (strict) validate();
        }
        public InternetAddress(string address, string personal) : this(address, personal, null) { }
        /// <summary>
        /// The charset argument is ignored and the personal name is stored as given, unlike
        /// JavaMail, which encodes the name with that charset and throws
        /// UnsupportedEncodingException for an unknown one.
        /// </summary>
        public InternetAddress(string address, string personal, string charset) { this.address = address; this.personal = personal; }
        public override string getType() => "rfc822";
        public virtual string getAddress() => address;
        public virtual void setAddress(string a) => address = a;
        public virtual string getPersonal() => personal;
        public virtual void setPersonal(string name) => personal = name;
        public virtual void validate()
        {
            int at = address?.LastIndexOf('@') ?? -1;
            if (string.IsNullOrEmpty(address)) throw new AddressException("Empty address", address);
            if (at < 0) throw new AddressException("Missing final '@domain'", address);
            if (at == 0) throw new AddressException("Missing local name", address);
            string domain = address.Substring(at + 1);
            if (domain.Length == 0 || domain.StartsWith(".") || domain.EndsWith(".") || domain.Contains("..") || domain.Any(ch => char.IsWhiteSpace(ch) || ch == '@'))
                throw new AddressException("Domain contains illegal character", address, at + 1);
            if (address.Substring(0, at).Any(ch => char.IsWhiteSpace(ch) || char.IsControl(ch)))
                throw new AddressException("Local address contains control or whitespace", address);
        }
        public override string toString() => personal == null ? address : MimeUtility.quotePhrase(personal) + " <" + address + ">";
        public virtual string toUnicodeString() => toString();
        public override bool equals(object o) => o is InternetAddress ia && string.Equals(address, ia.address, global::System.StringComparison.OrdinalIgnoreCase);
        public override int hashCode() => address == null ? 0 : java.lang.String.instancehelper_hashCode(address.ToLowerInvariant());
        public virtual object clone() => MemberwiseClone();
        public static InternetAddress[] parse(string addresslist) => parse(addresslist, true);
        public static InternetAddress[] parse(string addresslist, bool strict)
        {
            if (!MimeKit.InternetAddressList.TryParse(addresslist ?? "", out var list)) throw new AddressException("Illegal address", addresslist);
            var r = list.Mailboxes.Select(m => new InternetAddress(m.Address, string.IsNullOrEmpty(m.Name) ? null : m.Name)).ToArray();
            if (strict) foreach (var a in r) a.validate();
            return r;
        }
        internal MimeKit.MailboxAddress ToMimeKit() => new(personal, address);
    }

    public partial class MimeUtility : java.lang.Object
    {
        private MimeUtility() { }
        public static string encodeText(string text) => encodeText(text, null, null);
        public static string encodeText(string text, string charset, string encoding)
        {
            if (text == null || text.All(ch => ch < 0x80)) return text;
            charset ??= "UTF-8";
            Encoding enc;
            try { enc = Encoding.GetEncoding(charset); } catch { throw new java.io.UnsupportedEncodingException(charset); }
            bool b = encoding == null ? text.Count(ch => ch >= 0x80) * 3 > text.Length : encoding.Equals("B", global::System.StringComparison.OrdinalIgnoreCase);
            if (encoding != null && !b && !encoding.Equals("Q", global::System.StringComparison.OrdinalIgnoreCase)) throw new java.io.UnsupportedEncodingException("Unknown transfer encoding: " + encoding);
            var words = new List<string>();
            var chunk = new StringBuilder();
            int max = 75 - 7 - charset.Length;
            foreach (var te in Enumerate(text))
            {
                string next = chunk + te;
                if (EncodedLength(next, enc, b) > max && chunk.Length > 0) { words.Add(Word(chunk.ToString(), charset, enc, b)); chunk.Clear(); }
                chunk.Append(te);
            }
            if (chunk.Length > 0) words.Add(Word(chunk.ToString(), charset, enc, b));
            return string.Join(" ", words);
        }
        private static IEnumerable<string> Enumerate(string s)
        {
            var e = global::System.Globalization.StringInfo.GetTextElementEnumerator(s);
            while (e.MoveNext()) yield return e.GetTextElement();
        }
        private static int EncodedLength(string s, Encoding enc, bool b) => b ? (enc.GetByteCount(s) + 2) / 3 * 4 : Q(enc.GetBytes(s)).Length;
        private static string Word(string s, string charset, Encoding enc, bool b) =>
            "=?" + charset + "?" + (b ? "B" : "Q") + "?" + (b ? global::System.Convert.ToBase64String(enc.GetBytes(s)) : Q(enc.GetBytes(s))) + "?=";
        private static string Q(byte[] bytes)
        {
            var sb = new StringBuilder();
            foreach (byte x in bytes)
            {
                if (x == ' ') sb.Append('_');
                else if (x > 32 && x < 127 && "=?_\"(),.:;<>@[\\]".IndexOf((char)x) < 0) sb.Append((char)x);
                else sb.Append('=').Append(x.ToString("X2"));
            }
            return sb.ToString();
        }
        public static string decodeText(string etext) => MimeKit.Utils.Rfc2047.DecodeText(Encoding.ASCII.GetBytes(etext ?? ""));
        public static string encodeWord(string word) => encodeText(word);
        public static string quotePhrase(string phrase)
        {
            if (phrase.Any(ch => ch >= 0x80)) return encodeText(phrase);
            return phrase.Any(ch => "()<>@,;:\\\".[] \t".IndexOf(ch) >= 0) ? "\"" + phrase.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"" : phrase;
        }
    }

    // The headers and content shared by MimeMessage and MimeBodyPart.
    internal sealed class MimeContentHolder
    {
        public readonly List<KeyValuePair<string, string>> headers = new();
        public string text, textCharset = "us-ascii", textSubtype = "plain";
        public Multipart multipart;
        public javax.activation.DataHandler handler;
        public object content; public string contentType;
        public string fileName, disposition, contentId;

        public void Set(string n, string v) { headers.RemoveAll(h => h.Key.Equals(n, global::System.StringComparison.OrdinalIgnoreCase)); if (v != null) headers.Add(new(n, v)); }
        public void Add(string n, string v) => headers.Add(new(n, v));
        public string Get(string n) => headers.Where(h => h.Key.Equals(n, global::System.StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
        public void SetText(string t, string charset, string subtype)
        {
            text = t; textCharset = charset ?? (t != null && t.All(c => c < 0x80) ? "us-ascii" : "UTF-8"); textSubtype = (subtype ?? "plain").ToLowerInvariant();
            multipart = null; handler = null; content = null;
        }
        public string ContentType()
        {
            if (multipart != null) return multipart.getContentType();
            if (handler != null) return handler.getContentType();
            if (content != null) return contentType;
            if (text != null) return "text/" + textSubtype + "; charset=" + textCharset;
            return Get("Content-Type") ?? "text/plain";
        }

        public MimeKit.MimeEntity Build()
        {
            MimeKit.MimeEntity e;
            if (multipart != null)
            {
                var ct = MimeKit.ContentType.Parse(multipart.getContentType());
                var mp = new MimeKit.Multipart(ct.MediaSubtype);
                for (int i = 0; i < multipart.getCount(); i++) mp.Add(((MimeBodyPart)multipart.getBodyPart(i)).Holder.Build());
                e = mp;
            }
            else if (text != null || (handler == null && content is string))
            {
                var tp = new MimeKit.TextPart(text != null ? textSubtype : MimeKit.ContentType.Parse(contentType ?? "text/plain").MediaSubtype);
                string cs = text != null ? textCharset : MimeKit.ContentType.Parse(contentType ?? "text/plain").Charset ?? "UTF-8";
                tp.SetText(cs.Equals("us-ascii", global::System.StringComparison.OrdinalIgnoreCase) ? "us-ascii" : cs, text ?? (string)content);
                e = tp;
            }
            else
            {
                var dh = handler ?? new javax.activation.DataHandler(content ?? "", contentType ?? "application/octet-stream");
                var part = new MimeKit.MimePart(MimeKit.ContentType.Parse(dh.getContentType() ?? "application/octet-stream"))
                {
                    Content = new MimeKit.MimeContent(new global::System.IO.MemoryStream(dh.Bytes())),
                    ContentTransferEncoding = MimeKit.ContentEncoding.Base64,
                };
                e = part;
            }
            if (disposition != null || fileName != null)
            {
                e.ContentDisposition = new MimeKit.ContentDisposition(disposition ?? "attachment");
                if (fileName != null) e.ContentDisposition.FileName = fileName;
            }
            if (fileName != null) e.ContentType.Name = fileName;
            if (contentId != null) e.ContentId = contentId.Trim('<', '>');
            foreach (var h in headers)
            {
                if (h.Key.Equals("Content-Type", global::System.StringComparison.OrdinalIgnoreCase) || h.Key.Equals("Content-ID", global::System.StringComparison.OrdinalIgnoreCase)
                    || h.Key.Equals("Content-Disposition", global::System.StringComparison.OrdinalIgnoreCase) || h.Key.Equals("Content-Transfer-Encoding", global::System.StringComparison.OrdinalIgnoreCase)) continue;
                e.Headers.Add(h.Key, h.Value);
            }
            return e;
        }
    }

    public partial class MimeBodyPart : BodyPart, MimePart
    {
        internal readonly MimeContentHolder Holder = new();
        public MimeBodyPart() { }
        public override void setText(string text) => Holder.SetText(text, null, null);
        public virtual void setText(string text, string charset) => Holder.SetText(text, charset, null);
        public virtual void setText(string text, string charset, string subtype) => Holder.SetText(text, charset, subtype);
        public override void setContent(Multipart mp) { Holder.SetText(null, null, null); Holder.multipart = mp; }
        public override void setContent(object obj, string type)
        {
            if (obj is Multipart mp) { setContent(mp); return; }
            Holder.SetText(null, null, null); Holder.content = obj; Holder.contentType = type;
        }
        public override void setDataHandler(javax.activation.DataHandler dh) { Holder.SetText(null, null, null); Holder.handler = dh; }
        /// <summary>
        /// A part filled by setText, setContent or attachFile without a handler gives null here,
        /// unlike JavaMail, which builds a DataHandler from the part's content.
        /// </summary>
        public virtual javax.activation.DataHandler getDataHandler() => Holder.handler;
        public override void setFileName(string filename) => Holder.fileName = filename;
        public virtual string getFileName() => Holder.fileName;
        public override void setDisposition(string disposition) => Holder.disposition = disposition;
        public virtual string getDisposition() => Holder.disposition;
        public virtual void setContentID(string cid) => Holder.contentId = cid;
        public virtual string getContentID() => Holder.contentId;
        public override void setHeader(string name, string value) => Holder.Set(name, value);
        public override void addHeader(string name, string value) => Holder.Add(name, value);
        /// <summary>
        /// Only the first header with this name is returned and the delimiter is ignored, unlike
        /// JavaMail, which joins every value of the header with the delimiter.
        /// </summary>
        public virtual string getHeader(string name, string delimiter) => Holder.Get(name);
        public override string getContentType() => Holder.ContentType();
        public virtual void attachFile(java.io.File file)
        {
            var fds = new javax.activation.FileDataSource(file);
            setDataHandler(new javax.activation.DataHandler(fds));
            setFileName(fds.getName());
            setDisposition("attachment");
        }
    }

    public partial interface MimePart : Part
    {
        void setText(string text, string charset);
        void setText(string text, string charset, string subtype);
        void setContentID(string cid);
        string getContentID();
    }

    public partial class MimeMultipart : Multipart
    {
        public MimeMultipart() : this("mixed") { }
        public MimeMultipart(string subtype) { contentType = "multipart/" + subtype; }
        public virtual void setSubType(string subtype) => contentType = "multipart/" + subtype;
    }

    public partial class MimeMessage : Message, MimePart
    {
        private readonly MimeContentHolder holder = new();
        private readonly Dictionary<RecipientType, List<Address>> recipients = new();
        private readonly List<Address> from = new();
        private string subject;
        private global::System.DateTimeOffset? sent;
        private string messageId;
        public MimeMessage(Session session) : base(session) { }

        public override Address[] getFrom() => from.Count == 0 ? null : from.ToArray();
        public override void setFrom(Address address) { from.Clear(); if (address != null) from.Add(address); }
        public virtual void setFrom() { from.Clear(); string f = session?.getProperty("mail.from"); if (f != null) from.Add(new InternetAddress(f)); }
        public virtual void setFrom(string address) => setFrom(new InternetAddress(address));
        public virtual void addFrom(Address[] addresses) => from.AddRange(addresses ?? new Address[0]);
        public override Address[] getRecipients(RecipientType type) => recipients.TryGetValue(type, out var l) && l.Count > 0 ? l.ToArray() : null;
        public override void addRecipients(RecipientType type, Address[] addresses)
        {
            if (addresses == null) return;
            if (!recipients.TryGetValue(type, out var l)) recipients[type] = l = new List<Address>();
            l.AddRange(addresses);
        }
        public virtual void addRecipients(RecipientType type, string addresses) => addRecipients(type, InternetAddress.parse(addresses));
        public override void setRecipients(RecipientType type, Address[] addresses) { recipients.Remove(type); addRecipients(type, addresses); }
        public override string getSubject() => subject;
        public override void setSubject(string s) => subject = s;
        /// <summary>
        /// The charset argument is ignored and the subject is stored as given, unlike JavaMail,
        /// which encodes a non-ASCII subject with that charset.
        /// </summary>
        public virtual void setSubject(string s, string charset) => subject = s;
        /// <summary>
        /// The date stored by setSentDate is never returned: this stub always gives null, unlike
        /// JavaMail, which parses the Date header.
        /// </summary>
        public virtual java.util.Date getSentDate() => null;
        public override void setSentDate(java.util.Date date)
        {
            if (date == null) { sent = null; return; }
            sent = global::System.DateTimeOffset.FromUnixTimeMilliseconds(date.getTime());
        }
        public override void saveChanges()
        {
            holder.Set("MIME-Version", "1.0");
            // The ID is generated only on the first call and kept after that, unlike JavaMail,
            // which makes a new Message-ID on every saveChanges. It is also not added to the
            // headers that getHeader reads.
            messageId ??= "<" + global::System.Guid.NewGuid().ToString("N") + "." + java.lang.System.currentTimeMillis() + "@" + (session?.getProperty("mail.smtp.localhost") ?? global::System.Net.Dns.GetHostName()) + ">";
        }
        /// <summary>
        /// Only the ID from saveChanges is returned, so a Message-ID set through setHeader is not
        /// seen here, unlike JavaMail, which reads the Message-ID header.
        /// </summary>
        public virtual string getMessageID() => messageId;
        public override void setText(string text) => holder.SetText(text, null, null);
        public virtual void setText(string text, string charset) => holder.SetText(text, charset, null);
        public virtual void setText(string text, string charset, string subtype) => holder.SetText(text, charset, subtype);
        public override void setContent(Multipart mp) { holder.SetText(null, null, null); holder.multipart = mp; }
        public override void setContent(object obj, string type)
        {
            if (obj is Multipart mp) { setContent(mp); return; }
            holder.SetText(null, null, null); holder.content = obj; holder.contentType = type;
        }
        public override void setDataHandler(javax.activation.DataHandler dh) { holder.SetText(null, null, null); holder.handler = dh; }
        public override void setFileName(string filename) => holder.fileName = filename;
        public override void setDisposition(string disposition) => holder.disposition = disposition;
        public virtual void setContentID(string cid) => holder.contentId = cid;
        public virtual string getContentID() => holder.contentId;
        public override void setHeader(string name, string value) => holder.Set(name, value);
        public override void addHeader(string name, string value) => holder.Add(name, value);
        /// <summary>
        /// Only headers added through setHeader or addHeader are found, so From, Subject and
        /// recipients give null here, unlike JavaMail, which keeps those fields as headers.
        /// </summary>
        public virtual string[] getHeader(string name) { var v = holder.headers.Where(h => h.Key.Equals(name, global::System.StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).ToArray(); return v.Length == 0 ? null : v; }
        public override string getContentType() => holder.ContentType();

        internal MimeKit.MimeMessage ToMimeKit()
        {
            var m = new MimeKit.MimeMessage();
            m.From.AddRange(from.OfType<InternetAddress>().Select(a => a.ToMimeKit()));
            if (recipients.TryGetValue(RecipientType.TO, out var to)) m.To.AddRange(to.OfType<InternetAddress>().Select(a => a.ToMimeKit()));
            if (recipients.TryGetValue(RecipientType.CC, out var cc)) m.Cc.AddRange(cc.OfType<InternetAddress>().Select(a => a.ToMimeKit()));
            if (subject != null) m.Subject = subject;
            if (sent != null) m.Date = sent.Value;
            if (messageId != null) m.MessageId = messageId.Trim('<', '>');
            var body = holder.Build();
            foreach (var h in body.Headers.Where(h => !h.Field.StartsWith("Content-", global::System.StringComparison.OrdinalIgnoreCase)).ToList())
            {
                body.Headers.Remove(h);
                if (!h.Field.Equals("MIME-Version", global::System.StringComparison.OrdinalIgnoreCase)) m.Headers.Replace(h.Field, h.Value);
            }
            m.Body = body;
            return m;
        }
    }
}

namespace javax.mail.util
{
    public partial class ByteArrayDataSource : java.lang.Object, javax.activation.DataSource
    {
        private readonly byte[] data;
        private readonly string type;
        private string name = "";
        public ByteArrayDataSource(java.io.InputStream @is, string type) { data = ReadAll(@is); this.type = type; }
        public ByteArrayDataSource(byte[] data, string type) { this.data = data; this.type = type; }
        public ByteArrayDataSource(string data, string type)
        {
            string cs = null;
            try { cs = MimeKit.ContentType.Parse(type).Charset; } catch { }
            this.data = Encoding.GetEncoding(cs ?? "ISO-8859-1").GetBytes(data);
            this.type = type;
        }
        internal static byte[] ReadAll(java.io.InputStream @is)
        {
            var ms = new global::System.IO.MemoryStream();
            var buf = new byte[8192];
            int n;
            while ((n = @is.read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n);
            return ms.ToArray();
        }
        public virtual java.io.InputStream getInputStream() => new stubs.host.NetInputStream(new global::System.IO.MemoryStream(data, false));
        public virtual java.io.OutputStream getOutputStream() => throw new java.io.IOException("cannot do this");
        public virtual string getContentType() => type;
        public virtual string getName() => name;
        public virtual void setName(string name) => this.name = name;
    }
}
