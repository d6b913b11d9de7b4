/*
 * Builds and sends MIME email over SMTP with JavaMail. Subclasses supply the subject, body and
 * recipients, and may add copies, headers and file parts. Connection settings come from shared
 * static config values created in the static constructor. send() reads those values and hands them
 * to the nine-argument send, which builds session properties, optionally logs in over POP3, builds
 * the message through createMessage and sends each message willSend returns. createMessage picks
 * the multipart layout from how many files are marked inlined, and run lets an instance be handed
 * to a thread, logging instead of throwing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.config;
using cytanor.lib.util;
using cytanor.logging;
using com.sun.mail.util;
using javax.activation;
using javax.mail;
using javax.mail.internet;

namespace cytanor.mail
{

	[SourceFile("SourceFile")]
	public abstract class BaseEmail : java.lang.Object
	, java.lang.Runnable
	{
		/// <summary>
		/// Creates every config value this class reads, each bound to its key and, for several, to
		/// a nested subclass whose convert turns the stored string into a typed value, then wires
		/// JavaMail's logging into the "Mail" logger.
		/// </summary>
		static BaseEmail()
		{
			smtpHostConfig = new ConfigValue(ConfigKey.MAIL_SMTPHOST);
			smtpPortConfig = new ConfigValue(ConfigKey.MAIL_SMTPPORT);
			pop3HostConfig = new ConfigValue(ConfigKey.MAIL_POP3HOST);
			pop3PortConfig = new ConfigValue(ConfigKey.MAIL_POP3PORT);
			authenticationConfig = new BaseEmail.AuthenticationMethodConfigValue(ConfigKey.MAIL_AUTHENTICATION);
			userConfig = new ConfigValue(ConfigKey.MAIL_USER);
			encryptionConfig = new BaseEmail.EncryptionConfigValue(ConfigKey.MAIL_ENCRYPTION);
			passwordConfig = new BaseEmail.DecryptingConfigValue(ConfigKey.MAIL_PASSWORD);
			senderConfig = new BaseEmail.AddressConfigValue(ConfigKey.MAIL_SENDER);
			localHostConfig = new BaseEmail.UrlHostConfigValue(ConfigKey.SERVER_URL);
			mailLogger = LogManager.getLogger("Mail");
			// The handlers are built for the com.sun.mail and javax.mail logger names with
			// mailLogger, and their references are not kept here.
			new JavaLogHandler("com.sun.mail", mailLogger);
			new JavaLogHandler("javax.mail", mailLogger);
		}

		/// <summary>
		/// This and the accessors below hand subclasses the shared static config values, so every
		/// instance reads the same settings at send time.
		/// </summary>
		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_SMTP_HOST
		{
			get {
				return smtpHostConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_SMTP_PORT
		{
			get {
				return smtpPortConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_POP3_HOST
		{
			get {
				return pop3HostConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_POP3_PORT
		{
			get {
				return pop3PortConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_EMAIL_AUTHENTICATION
		{
			get {
				return authenticationConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_USER
		{
			get {
				return userConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_MAIL_ENCRYPTION
		{
			get {
				return encryptionConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_PASSWORD
		{
			get {
				return passwordConfig;
			}
		}

		[HideFromJava]
		protected internal static cytanor.config.ConfigValue PROPERTY_SENDER
		{
			get {
				return senderConfig;
			}
		}

		/// <summary>
		/// Adds one body part holding getMessage() as UTF-8 text whose subtype comes from
		/// getMessageMime(), for example text/HTML with the default.
		/// </summary>
		[LineNumberTable(new byte[] {159, 43, 98, 103, 120, 106})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		private void addText(Multipart m)
		{
			MimeBodyPart mbp2 = new MimeBodyPart();
			mbp2.setText(getMessage(), "UTF-8", getMessageMime());
			m.addBodyPart(mbp2);
		}

		/// <summary>
		/// Wraps the text and the inlined files in a multipart/related, then nests that as a single
		/// body part of m, so the text can refer to the inline parts while m can still carry
		/// attachments beside it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 56, 66, 108, 104, 137, 103, 104, 106})]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		private void addRelatedText(Multipart m, MailDataSource[] mdsarr)
		{
			MimeMultipart m2 = new MimeMultipart("related");
			addText(m2);
			addInlineParts(m2, mdsarr);
			MimeBodyPart mbp2 = new MimeBodyPart();
			mbp2.setContent(m2);
			m.addBodyPart(mbp2);
		}

		/// <summary>
		/// Builds the message from the subclass getters. The body layout follows InlineMode: no
		/// inlined files gives multipart/mixed with text then attachments, all inlined gives
		/// multipart/related with text then inline parts, and a mix gives a mixed container whose
		/// first part is the related block.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 73, 162, 104, 108, 146, 100, 136, 114, 104,
				100, 141, 104, 100, 173, 104, 100, 127, 6, 127,
				0, 163, 136, 105, 113, 191, 12, 109, 105, 107,
				163, 109, 107, 107, 163, 109, 105, 107, 163, 163,
				137, 105, 103
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		private MimeMessage createMessage(Session s, InternetAddress ia)
		{
			MimeMessage mm = new MimeMessage(s);
			mm.setSentDate(new java.util.Date());
			mm.setSubject(getSubject(), "UTF-8");
			// A null sender, which AddressConfigValue yields when no address parses, leaves the
			// From header unset here.
			if (ia != null)
				mm.setFrom(ia);
			mm.addRecipients(Message.RecipientType.TO, getTo());
			InternetAddress[] iaarr = getCc();
			if (iaarr != null)
				mm.addRecipients(Message.RecipientType.CC, iaarr);
			InternetAddress[] iaarr2 = getBcc();
			if (iaarr2 != null)
				mm.addRecipients(Message.RecipientType.BCC, iaarr2);
			// Each entry is cast to strings and applied with setHeader, which replaces any header
			// of the same name, so an entry can override one already set above.
			java.util.Properties p = getHeaders();
			if (p != null)
			{
				java.util.Iterator iterator = p.entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					mm.setHeader((string)entry.getKey(), (string)entry.getValue());
				}
			}
			// With no files this default multipart, of JavaMail's default subtype mixed, holds
			// only the text part.
			MimeMultipart m = new MimeMultipart();
			MailDataSource[] mdsarr = getFiles();
			if (mdsarr != null && mdsarr.Length > 0)
			{
				// For example, three files with one inlined give SOME_INLINED: the inlined one
				// goes into the related block and the other two become attachments, so each file
				// appears once.
				BaseEmail.InlineMode mode = BaseEmail.InlineMode.fromAttachments(mdsarr);
				if (mode == BaseEmail.InlineMode.NONE_INLINED)
				{
					m = new MimeMultipart("mixed");
					addText(m);
					addAttachments(m, mdsarr);
				}
				else if (mode == BaseEmail.InlineMode.SOME_INLINED)
				{
					m = new MimeMultipart("mixed");
					addRelatedText(m, mdsarr);
					addAttachments(m, mdsarr);
				}
				else if (mode == BaseEmail.InlineMode.ALL_INLINED)
				{
					m = new MimeMultipart("related");
					addText(m);
					addInlineParts(m, mdsarr);
				}
			}
			else
			{
				addText(m);
			}
			mm.setContent(m);
			// Updates the derived headers, such as Content-Type, to match the content just set
			// before the message is handed to the transport.
			mm.saveChanges();
			return mm;
		}

		/// <summary>
		/// Called by send when the SMTP login is rejected, with the transport, session and
		/// properties it built, so an override can work with them or return a result for send to
		/// pass back.
		/// </summary>
		[LineNumberTable(469)]
		[Throws(new string[] {"javax.mail.AuthenticationFailedException"})]
		protected internal virtual object authenticationFailedHook(AuthenticationFailedException afe, Transport transport, Session session, java.util.Properties props)
		{
			throw afe;
		}

		/// <summary>
		/// Adds only the files not marked inlined, each with its name and an attachment
		/// disposition; addInlineParts takes the rest, so together they cover every file once.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 53, 162, 112, 105, 131, 104, 110, 110, 109,
				233, 56, 234, 74
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		private void addAttachments(Multipart m, MailDataSource[] mdsarr)
		{
			foreach (MailDataSource mailDataSource in mdsarr)
			{
				if (mailDataSource.isInlined())
					continue;
				MimeBodyPart mbp2 = new MimeBodyPart();
				mbp2.setDataHandler(new DataHandler(mailDataSource));
				mbp2.setFileName(mailDataSource.getName());
				mbp2.setDisposition("attachment");
				m.addBodyPart(mbp2);
			}
		}

		/// <summary>
		/// Adds only the inlined files, each with an inline disposition and its content ID, so text
		/// in the same related block can reference them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 48, 98, 115, 105, 134, 104, 110, 110, 109,
				105, 105, 127, 8, 239, 53, 234, 77
			})]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		private void addInlineParts(Multipart m, MailDataSource[] mdsarr)
		{
			foreach (MailDataSource mailDataSource in mdsarr)
			{
				if (!mailDataSource.isInlined())
					continue;
				MimeBodyPart mbp2 = new MimeBodyPart();
				mbp2.setDataHandler(new DataHandler(mailDataSource));
				mbp2.setFileName(mailDataSource.getName());
				mbp2.setDisposition("inline");
				m.addBodyPart(mbp2);
				string cID = mailDataSource.getCID();
				// The Content-ID header carries the ID in angle brackets, while X-Attachment-Id
				// carries the bare value from getCID().
				mbp2.setContentID("<" + cID + ">");
				mbp2.addHeader("X-Attachment-Id", cID);
			}
		}

		/// <summary>
		/// Null, the default, makes createMessage add no Bcc recipients; getCc below follows the
		/// same rule for Cc.
		/// </summary>
		[LineNumberTable(503)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal virtual InternetAddress[] getBcc()
		{
			return null;
		}

		[LineNumberTable(493)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal virtual InternetAddress[] getCc()
		{
			return null;
		}

		/// <summary>
		/// Null or an empty array, the default, gives a body holding only the text part.
		/// </summary>
		[LineNumberTable(539)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal virtual MailDataSource[] getFiles()
		{
			return null;
		}

		/// <summary>
		/// Null, the default, adds no extra headers; otherwise each property becomes a message
		/// header.
		/// </summary>
		[LineNumberTable(512)]
		protected internal virtual java.util.Properties getHeaders()
		{
			return null;
		}

		/// <summary>
		/// Subtype passed to setText, so the default body is sent as text/HTML.
		/// </summary>
		[LineNumberTable(529)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal virtual string getMessageMime()
		{
			return "HTML";
		}

		/// <summary>
		/// Sends with the configured sender address, which is null when the sender setting holds no
		/// parseable address.
		/// </summary>
		[LineNumberTable(new byte[] {159, 102, 130, 103, 43, 168})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		public virtual void send()
		{
			send((InternetAddress)BaseEmail.PROPERTY_SENDER.get());
		}

		/// <summary>
		/// Configures a JavaMail session from the given settings, then connects, sends and closes
		/// one SMTP transport. Returns null after a normal send, or the value
		/// authenticationFailedHook returns when an override of it returns instead of throwing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		[LineNumberTable(new byte[]
			{
				159, 97, 130, 123, 103, 108, 136, 110, 110, 114,
				252, 69, 114, 100, 142, 101, 143, 115, 178, 103,
				104, 255, 1, 69, 227, 60, 98, 109, 172, 159,
				0, 114, 131, 114, 163, 109, 237, 73, 234, 69,
				147, 114, 111, 255, 1, 69, 227, 61, 99, 238,
				69, 141, 175, 106, 138, 223, 1, 3, 99, 175,
				109, 127, 2, 113, 99, 104
			})]
		protected internal virtual object send(string host, string port, string pop3Host, string pop3Port, MailAuthenticationMethod authMode, MailEncryption encryption, string user, string password, InternetAddress sender)
		{
			// JavaMail looks up providers and resources through the thread context class loader,
			// so it is set to the loader of the concrete email class before the session is
			// created.
			java.lang.Thread.currentThread().setContextClassLoader(ikvm.runtime.Util.getClassFromObject(this).getClassLoader());
			java.util.Properties p = new java.util.Properties();
			// A null or empty port falls back to 25, the standard SMTP port.
			if (port == null || port.Length == 0)
				port = "25";
			p.setProperty("mail.smtp.host", host);
			p.setProperty("mail.smtp.port", port);
			// JavaMail reads these in milliseconds: 60000 allows one minute to connect and 600000
			// allows ten minutes for each socket read.
			p.setProperty("mail.smtp.connectiontimeout", "60000");
			// The host part of the server URL setting, used as the local host name the SMTP client
			// announces.
			p.setProperty("mail.smtp.localhost", (string)localHostConfig.get());
			p.setProperty("mail.smtp.timeout", "600000");
			if (pop3Host != null)
				p.setProperty("mail.pop3.host", pop3Host);
			if (pop3Port != null)
				p.setProperty("mail.pop3.port", pop3Port);
			// mail.smtp.auth is turned on only for SMTP or POP3_AND_SMTP.
			if (authMode == MailAuthenticationMethod.SMTP || authMode == MailAuthenticationMethod.POP3_AND_SMTP)
				p.setProperty("mail.smtp.auth", "true");
			// If the custom SSL socket factory cannot be created, the error is logged and the
			// session is built without it.
			try
			{
				MailSSLSocketFactory mssf = new MailSSLSocketFactory();
				p.put("mail.smtp.ssl.socketFactory", mssf);
			}
			catch (java.security.GeneralSecurityException generalSecurityException)
			{
				if (mailLogger.isError())
					mailLogger.error(generalSecurityException);
			}
			if (encryption == MailEncryption.STARTTLS)
			{
				p.put("mail.smtp.starttls.enable", "true");
			}
			else if (encryption == MailEncryption.SSL)
			{
				p.put("mail.smtp.ssl.enable", "true");
			}
			else
			{
				p.remove("mail.smtp.ssl.enable");
				p.remove("mail.smtp.starttls.enable");
			}
			// No authenticator is given, so credentials reach the server only through the explicit
			// connect calls below.
			Session session = Session.getInstance(p, null);
			if (authMode == MailAuthenticationMethod.POP3 || authMode == MailAuthenticationMethod.POP3_AND_SMTP)
			{
				try
				{
					// The POP-before-SMTP login runs only for POP3 or POP3_AND_SMTP with a non-blank POP3
					// host. Any failure is only logged at debug level, and the SMTP attempt still
					// follows.
					if (pop3Host != null && pop3Host.Trim().Length > 0)
					{
						Store store = session.getStore("pop3");
						store.connect(user, password);
						store.close();
					}
				}
				catch (System.Exception e)
				{
					getLogger().debug(e);
				}
			}
			// The message is built before the transport is opened, so a failure in a subclass
			// getter stops the send before any SMTP connection.
			MimeMessage m = createMessage(session, sender);
			Transport transport = session.getTransport("smtp");
			try
			{
				// Only NONE connects without credentials. Every other mode passes user and
				// password, even when mail.smtp.auth was not set.
				if (authMode == MailAuthenticationMethod.NONE)
					transport.connect();
				else
					transport.connect(user, password);
			}
			catch (AuthenticationFailedException e2)
			{
				// The default hook rethrows, which ends the send. An override that returns instead
				// ends the send with the hook's result, and no message is sent.
				return authenticationFailedHook(e2, transport, session, p);
			}
			// Every message returned by willSend goes out over the one open transport, each to the
			// recipients stored in that message. The transport is closed even when a send fails.
			try
			{
				java.util.Collection collection = willSend(m, session);
				java.util.Iterator iterator = collection.iterator();
				while (iterator.hasNext())
				{
					MimeMessage mimeMessage = (MimeMessage)iterator.next();
					transport.sendMessage(mimeMessage, mimeMessage.getAllRecipients());
				}
			}
			finally
			{
				transport.close();
			}
			return null;
		}

		/// <summary>
		/// Reads every connection setting from config and sends from the given address. Both port
		/// settings hold Integer values and are turned into strings here.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				159, 106, 98, 103, 112, 117, 112, 117, 112, 112,
				112, 236, 56, 231, 75
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		public virtual void send(InternetAddress absender)
		{
			send((string)BaseEmail.PROPERTY_SMTP_HOST.get(), ((java.lang.Integer)BaseEmail.PROPERTY_SMTP_PORT.get()).toString(), (string)BaseEmail.PROPERTY_POP3_HOST.get(), ((java.lang.Integer)BaseEmail.PROPERTY_POP3_PORT.get()).toString(), (MailAuthenticationMethod)BaseEmail.PROPERTY_EMAIL_AUTHENTICATION.get(), (MailEncryption)BaseEmail.PROPERTY_MAIL_ENCRYPTION.get(), (string)BaseEmail.PROPERTY_USER.get(), (string)BaseEmail.PROPERTY_PASSWORD.get(), absender);
		}

		/// <summary>
		/// Returns the messages to send for the built message. The default is a one-element list
		/// holding m, and an override may return any number of messages.
		/// </summary>
		[LineNumberTable(454)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] {"javax.mail.MessagingException"})]
		[Signature("(Ljavax/mail/internet/MimeMessage;Ljavax/mail/Session;)Ljava/util/Collection<Ljavax/mail/internet/MimeMessage;>;")]
		protected internal virtual java.util.Collection willSend(MimeMessage m, Session session)
		{
			return new BaseEmail.SingleMessageList(m);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		public BaseEmail()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
			{
				159, 116, 162, 113, 136, 135, 109, 137, 191, 11,
				3, 98, 104, 131, 105, 101, 131
			})]
		protected internal static InternetAddress[] getAddresses(string recipient, Logger logger)
		{
			// A null or blank string yields an empty array, not null.
			if (recipient == null || recipient.Trim().Length == 0)
				return new InternetAddress[0];
			java.util.ArrayList arrayList = new java.util.ArrayList();
			java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(recipient, ";");
			while (stringTokenizer.hasMoreTokens())
			{
				try
				{
					arrayList.add(new InternetAddress(stringTokenizer.nextToken()));
				}
				catch (AddressException ie)
				{
					logger.error(ie);
				}
			}
			// A non-blank string in which no token parses yields null, so callers must handle both
			// null and empty.
			int num = arrayList.size();
			if (num == 0)
				return null;
			return (InternetAddress[])arrayList.toArray(new InternetAddress[num]);
		}

		/// <summary>
		/// Lets the email run on a thread: any exception from send() is logged through the subclass
		/// logger and goes no further.
		/// </summary>
		[LineNumberTable(new byte[] {159, 109, 98, 185, 3, 98, 141})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void run()
		{
			try
			{
				send();
			}
			catch (System.Exception ex)
			{
				getLogger().error(ex);
			}
		}

		/// <summary>
		/// URL-path-encodes the text, then MIME-encodes it as UTF-8, with the null argument leaving
		/// the choice of encoding to MimeUtility.
		/// </summary>
		[LineNumberTable(new byte[] {159, 3, 130, 105, 191, 7, 3, 98, 140})]
		public static string encodeMIMEText(string text)
		{
			try
			{
				text = EncodingFunctions.encodeUrlPath(text);
				text = MimeUtility.encodeText(text, "UTF-8", null);
			}
			catch (System.Exception exception)
			{
				// Exceptions that map to a Java exception are logged and the text is returned as
				// far as it got, which is the URL-encoded form if only the second step failed;
				// others are rethrown.
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (e == null)
					throw;
				LogManager.getConfigLogger().error(e);
			}
			return text;
		}

		protected internal abstract cytanor.logging.Logger getLogger();

		/// <summary>
		/// Body text that addText puts into the message with the configured subtype.
		/// </summary>
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal abstract string getMessage();

		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal abstract string getSubject();

		/// <summary>
		/// Passed straight to addRecipients as the To list.
		/// </summary>
		[Throws(new string[] {"javax.mail.MessagingException"})]
		protected internal abstract InternetAddress[] getTo();

		/// <summary>
		/// Each of these fields is assigned once in the static constructor and returned by the
		/// matching accessor above.
		/// </summary>
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		internal static cytanor.config.ConfigValue smtpHostConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
		internal static cytanor.config.ConfigValue smtpPortConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		internal static cytanor.config.ConfigValue pop3HostConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Integer;>;")]
		internal static cytanor.config.ConfigValue pop3PortConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/mail/MailAuthenticationMethod;>;")]
		internal static cytanor.config.ConfigValue authenticationConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		internal static cytanor.config.ConfigValue userConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/mail/MailEncryption;>;")]
		internal static cytanor.config.ConfigValue encryptionConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		internal static cytanor.config.ConfigValue passwordConfig;

		[Signature("Lcom/solrivik/config/ConfigValue<Ljavax/mail/internet/InternetAddress;>;")]
		internal static cytanor.config.ConfigValue senderConfig;

		/// <summary>
		/// Target of the JavaMail log handlers and of the error logged when the SSL socket factory
		/// cannot be created.
		/// </summary>
		internal static cytanor.logging.Logger mailLogger;

		/// <summary>
		/// Read only by send, for the announced local host name.
		/// </summary>
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static cytanor.config.ConfigValue localHostConfig;

		/// <summary>
		/// The default result of willSend: an ArrayList that holds the one message passed in.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Ljavax/mail/internet/MimeMessage;>;")]
		[EnclosingMethod(null, "willSend", "(Ljavax.mail.internet.MimeMessage;Ljavax.mail.Session;)Ljava.util.Collection;")]
		internal class SingleMessageList : java.util.ArrayList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] {159, 29, 130, 119, 110})]
			internal SingleMessageList(MimeMessage mm)
			{
				add(mm);
			}
		}

		[EnclosingMethod(null, null, null)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljavax/mail/internet/InternetAddress;>;")]
		internal sealed class AddressConfigValue : cytanor.config.ConfigValue
		{
			[LineNumberTable(74)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal AddressConfigValue(ConfigKey ck)
				: base(ck)
			{
			}

			/// <summary>
			/// Parses the setting with getAddresses and keeps only the first address, or null when
			/// none parses.
			/// </summary>
			[LineNumberTable(new byte[] {159, 123, 98, 109})]
			[Throws(new string[] {"java.lang.IllegalArgumentException"})]
			protected internal override object convert(string strValue)
			{
				InternetAddress[] iaarr = BaseEmail.getAddresses(strValue, LogManager.getConfigLogger());
				return (iaarr != null && iaarr.Length > 0) ? iaarr[0] : null;
			}
		}

		[EnclosingMethod(null, null, null)]
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		internal sealed class DecryptingConfigValue : cytanor.config.ConfigValue
		{
			[LineNumberTable(67)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DecryptingConfigValue(ConfigKey ck)
				: base(ck)
			{
			}

			/// <summary>
			/// The stored password string is passed through Encryption.decrypt before it is used
			/// for a login.
			/// </summary>
			[LineNumberTable(70)]
			[Throws(new string[] {"java.lang.IllegalArgumentException"})]
			protected internal override object convert(string strValue)
			{
				return cytanor.lib.util.Encryption.decrypt(strValue);
			}
		}

		[EnclosingMethod(null, null, null)]
		[Signature("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/mail/MailAuthenticationMethod;>;")]
		internal sealed class AuthenticationMethodConfigValue : cytanor.config.ConfigValue
		{
			[LineNumberTable(50)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal AuthenticationMethodConfigValue(ConfigKey ck)
				: base(ck)
			{
			}

			/// <summary>
			/// The base conversion's result is cast to Integer and mapped to an authentication
			/// method by its ID.
			/// </summary>
			[LineNumberTable(new byte[] {159, 129, 98, 105})]
			[Throws(new string[] {"java.lang.IllegalArgumentException"})]
			protected internal override object convert(string strValue)
			{
				object value = base.convert(strValue);
				return MailAuthenticationMethod.fromID(((java.lang.Integer)value).intValue());
			}
		}

		[EnclosingMethod(null, null, null)]
		[Signature("Lcom/solrivik/config/ConfigValue<Lcom/solrivik/mail/MailEncryption;>;")]
		internal sealed class EncryptionConfigValue : cytanor.config.ConfigValue
		{
			[LineNumberTable(60)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EncryptionConfigValue(ConfigKey ck)
				: base(ck)
			{
			}

			/// <summary>
			/// The stored string is mapped to a MailEncryption constant through valueOfImpl.
			/// </summary>
			[LineNumberTable(63)]
			[Throws(new string[] {"java.lang.IllegalArgumentException"})]
			protected internal override object convert(string strValue)
			{
				return MailEncryption.valueOfImpl(strValue);
			}
		}

		/// <summary>
		/// Classifies a set of files by how many are marked inlined, which selects the multipart
		/// layout in createMessage.
		/// </summary>
		[Signature("Ljava/lang/Enum<Lcom/solrivik/mail/BaseEmail$a;>;")]
		internal sealed class InlineMode : java.lang.Enum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] {159, 39, 98, 100, 177, 136, 100, 135, 102, 167})]
			public static BaseEmail.InlineMode fromAttachments(MailDataSource[] mdsarr)
			{
				// A null array is rejected, so callers check for null before classifying, as
				// createMessage does.
				if (mdsarr == null)
				{
					throw new java.lang.IllegalArgumentException("given array of attachments must not be null");
				}
				// For three files, a count of 0 gives NONE_INLINED, 3 gives ALL_INLINED, and 1 or
				// 2 give SOME_INLINED. An empty array counts 0 and so yields NONE_INLINED, because
				// the zero test comes first.
				int num = countInlined(mdsarr);
				if (num == 0)
					return NONE_INLINED;
				if (num == mdsarr.Length)
					return ALL_INLINED;
				return SOME_INLINED;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] {159, 34, 162, 99, 113, 106, 5, 231, 69})]
			private static int countInlined(MailDataSource[] mdsarr)
			{
				int num = 0;
				foreach (MailDataSource mailDataSource in mdsarr)
				{
					if (mailDataSource.isInlined())
						num++;
				}
				return num;
			}

			[LineNumberTable(new byte[] {159, 41, 98, 63, 18})]
			static InlineMode()
			{
				ALL_INLINED = new InlineMode("ALL_INLINED", 0);
				NONE_INLINED = new InlineMode("NONE_INLINED", 1);
				SOME_INLINED = new InlineMode("SOME_INLINED", 2);
			}

			[Signature("()V")]
			[LineNumberTable(404)]
			private InlineMode(string str, int i)
				: base(str, i)
			{
			}

			[ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BaseEmail.InlineMode ALL_INLINED;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BaseEmail.InlineMode NONE_INLINED;

			[ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static BaseEmail.InlineMode SOME_INLINED;
		}

		/// <summary>
		/// Converts the server URL setting to its host name for the SMTP local host property.
		/// </summary>
		[Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		[EnclosingMethod(null, null, null)]
		internal sealed class UrlHostConfigValue : cytanor.config.ConfigValue
		{
			[LineNumberTable(82)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UrlHostConfigValue(ConfigKey ck)
				: base(ck)
			{
			}

			[LineNumberTable(new byte[] {159, 121, 130, 127, 3, 98})]
			[Throws(new string[] {"java.lang.IllegalArgumentException"})]
			protected internal override object convert(string strValue)
			{
				try
				{
					return new java.net.URL(strValue).getHost();
				}
				catch (java.net.MalformedURLException)
				{
					return "";
				}
			}
		}
	}
}
