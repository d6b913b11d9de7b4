/*
 * Tests a mail server configuration by running the inherited send path with the configured SMTP
 * and POP3 settings, then turns the outcome into a MailServerProbeResult status. Callers set the
 * fields with the chained setters and then call probe(). For the length of the probe, the thread's
 * context class loader is swapped and then restored. A MessagingException is reported as a login
 * failure if the SMTP host name resolves, and as an unknown host if it does not. Other exceptions
 * become internal failures, and the authentication hook can turn a failed login into
 * STARTTLS_REQUIRED.
 */
using java.lang;
using java.net;
using java.util;
using javax.mail;
using javax.mail.internet;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.plugin;

namespace cytanor.mail
{
	public class MailServerProbe : BaseEmail
	{
		private string smtpHost;
		private int smtpPort;
		private MailAuthenticationMethod authenticationMethod;
		private string user;
		private string password;
		private string pop3Host;
		private int pop3Port;
		/// <summary>
		/// NONE is the default, and it is the only setting under which authenticationFailedHook
		/// retries with STARTTLS.
		/// </summary>
		private MailEncryption encryption = MailEncryption.NONE;
		private string emailRecipient;
		private string subject;
		private string message;
		private string sender;

		public MailServerProbe(string subject, string message)
		{
			this.subject = subject;
			this.message = message;
		}

		public virtual MailServerProbeResult probe()
		{
			// The loader that loaded Session becomes the context loader, and the previous one is
			// kept so the finally block can put it back. If the swap is refused, the error is only
			// logged and the probe still runs.
			ClassLoader classLoader = ikvm.@internal.ClassLiteral<Session>.Value.getClassLoader();
			Thread thread = Thread.currentThread();
			ClassLoader contextClassLoader = thread.getContextClassLoader();
			try
			{
				thread.setContextClassLoader(classLoader);
			}
			catch (SecurityException securityException)
			{
				if (BaseEmail.mailLogger.isError())
				{
					BaseEmail.mailLogger.error(securityException);
				}
			}
			try
			{
				// This early return still goes through the finally block, so the class loader is
				// restored.
				if (string.IsNullOrEmpty(this.smtpHost))
				{
					return new MailServerProbeResult(MailServerProbeResult.Status.UNKNOWN_HOST_SMTP, "SMTP host not set");
				}
				InternetAddress internetAddress;
				// Only null triggers the fallback. An empty string is passed to the
				// InternetAddress constructor, and any MessagingException it throws goes to the
				// handlers below.
				if (this.sender != null)
				{
					internetAddress = new InternetAddress(this.sender);
				}
				else
				{
					// With no explicit sender, the first parsed recipient is used. A missing or
					// unparsable recipient leaves the array null or empty.
					InternetAddress[] to = this.getTo();
					if (to == null || to.Length == 0)
					{
						return new MailServerProbeResult(MailServerProbeResult.Status.INVALID_SENDER, "Sender is empty.");
					}
					internetAddress = to[0];
				}
				// Ports that were never set go in as "0". The result is a plain object, so only a
				// MailServerProbeResult, such as the one from the hook, is returned directly.
				object obj = this.send(this.smtpHost, Integer.toString(this.smtpPort), this.pop3Host, Integer.toString(this.pop3Port), this.authenticationMethod, this.encryption, this.user, this.password, internetAddress);
				if (obj is MailServerProbeResult)
				{
					return (MailServerProbeResult)obj;
				}
			}
			catch (NoSuchProviderException ex)
			{
				// NoSuchProviderException derives from MessagingException, so this handler must
				// stay ahead of the next one, or it would be reported as a login failure.
				if (BaseEmail.mailLogger.isDebug())
				{
					BaseEmail.mailLogger.debug(new StringBuilder().append("Mail probe failure: ").append(ex).toString());
				}
				return new MailServerProbeResult(MailServerProbeResult.Status.INTERNAL_FAILURE, StringFunctions.getUserFriendlyErrorMessage(ex));
			}
			catch (MessagingException ex2)
			{
				if (BaseEmail.mailLogger.isDebug())
				{
					BaseEmail.mailLogger.debug(new StringBuilder().append("Mail probe failure: ").append(ex2).toString());
				}
				try
				{
					// A successful lookup means the host exists. Any messaging error from a
					// resolvable host is then reported as LOGIN_FAILURE_SMTP.
					InetAddress.getByName(this.smtpHost);
					return new MailServerProbeResult(MailServerProbeResult.Status.LOGIN_FAILURE_SMTP, StringFunctions.getUserFriendlyErrorMessage(ex2));
				}
				catch (UnknownHostException unknownHostException)
				{
					return new MailServerProbeResult(MailServerProbeResult.Status.UNKNOWN_HOST_SMTP, StringFunctions.getUserFriendlyErrorMessage(unknownHostException));
				}
			}
			catch (System.Exception ex3)
			{
				if (BaseEmail.mailLogger.isDebug())
				{
					BaseEmail.mailLogger.debug(new StringBuilder().append("Mail probe failure: ").append(ex3).toString());
				}
				return new MailServerProbeResult(MailServerProbeResult.Status.INTERNAL_FAILURE, StringFunctions.getUserFriendlyErrorMessage(ex3));
			}
			finally
			{
				try
				{
					thread.setContextClassLoader(contextClassLoader);
				}
				catch (SecurityException securityException2)
				{
					if (BaseEmail.mailLogger.isError())
					{
						BaseEmail.mailLogger.error(securityException2);
					}
				}
			}
			// This line is reached when send returns without throwing and its result is not a
			// MailServerProbeResult.
			return new MailServerProbeResult(MailServerProbeResult.Status.OK);
		}

		public virtual MailServerProbe setAuthenticationMethod(MailAuthenticationMethod authenticationMethod)
		{
			this.authenticationMethod = authenticationMethod;
			return this;
		}

		public virtual MailServerProbe setEmailRecipient(string email)
		{
			this.emailRecipient = email;
			return this;
		}

		public virtual MailServerProbe setEncryption(MailEncryption encryption)
		{
			this.encryption = encryption;
			return this;
		}

		public virtual MailServerProbe setPassword(string password)
		{
			this.password = password;
			return this;
		}

		public virtual MailServerProbe setPop3Host(string pop3Host)
		{
			this.pop3Host = pop3Host;
			return this;
		}

		public virtual MailServerProbe setPop3Port(int pop3Port)
		{
			this.pop3Port = pop3Port;
			return this;
		}

		public virtual MailServerProbe setSender(string address)
		{
			this.sender = address;
			return this;
		}

		public virtual MailServerProbe setSmtpHost(string smtpHost)
		{
			this.smtpHost = smtpHost;
			return this;
		}

		public virtual MailServerProbe setSmtpPort(int smtpPort)
		{
			this.smtpPort = smtpPort;
			return this;
		}

		public virtual MailServerProbe setUser(string user)
		{
			this.user = user;
			return this;
		}

		protected internal override Logger getLogger()
		{
			return LogManager.getConfigLogger();
		}

		protected internal override InternetAddress[] getTo()
		{
			// The recipient string is parsed with the configuration logger, so parse problems are
			// logged there.
			return BaseEmail.getAddresses(this.emailRecipient, this.getLogger());
		}

		[System.Obsolete]
		public MailServerProbe()
		{
			LogManager.deprecatedMessage();
			// This deprecated path builds its default subject and message from the application
			// name, which it gets from the plugin manager's ApplicationDescription instance.
			ApplicationDescription applicationDescription = (ApplicationDescription)ServerPluginManager.getInstance().getSingleInstance(ikvm.@internal.ClassLiteral<ApplicationDescription>.Value);
			subject = new StringBuilder().append("Validation email from ").append(applicationDescription.getApplicationName()).toString();
			message = new StringBuilder().append("This is a test email from ").append(applicationDescription.getApplicationName()).append('.').toString();
		}

		protected internal override object authenticationFailedHook(AuthenticationFailedException afe, Transport transport, Session session, Properties props)
		{
			// The STARTTLS retry happens only under the default encryption. Success closes the
			// connection and returns, without sending a message. If the retry fails, the original
			// authentication failure is rethrown.
			if (this.encryption == MailEncryption.NONE)
			{
				try
				{
					transport.close();
					// The caller's Properties object is changed in place, so the STARTTLS flag
					// stays set after this hook.
					props.put("mail.smtp.starttls.enable", "true");
					Session instance = Session.getInstance(props, null);
					transport = instance.getTransport("smtp");
					// The retry reuses the configured host, port and credentials, and only
					// connects.
					transport.connect(this.smtpHost, this.smtpPort, this.user, this.password);
					transport.close();
					return new MailServerProbeResult(MailServerProbeResult.Status.STARTTLS_REQUIRED);
				}
				catch (MessagingException)
				{
				}
			}
			throw afe;
		}

		protected internal override string getSubject()
		{
			return this.subject;
		}

		protected internal override string getMessage()
		{
			return this.message;
		}
	}
}
