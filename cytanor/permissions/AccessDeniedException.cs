/*
 * Represents a refused access and carries an ErrorCode, whose number getErrorCode reports, plus an
 * optional URL that only setUrl fills in. There are three ways to build the message. Some
 * constructors format a caller-given code's message with arguments. One takes a ready message. The
 * permission constructor builds a localized text from the required permission's display name, read
 * from the Translations bundle beside this class's package.
 */
using System;
using System.Runtime.Serialization;
using cytanor.classloader;
using cytanor.error;
using cytanor.http.servlet;
using java.lang;
using java.net;
using java.text;
using java.util;

namespace cytanor.permissions
{

	[Serializable]
	public class AccessDeniedException : SecurityException, HasErrorCode
	{
		/// <summary>
		/// The no-argument form reports UserLoginRequired and passes one message argument.
		/// </summary>
		public AccessDeniedException() : this(BaseErrorCode.UserLoginRequired, new object[]
		{
			""
		})
		{
		}

		/// <summary>
		/// The message is code.getMsg formatted with the given arguments, and the stored code is
		/// the one passed in.
		/// </summary>
		public AccessDeniedException(ErrorCode code, params object[] @params) : base(code.getMsg(@params))
		{
			this.errorCode = BaseErrorCode.UserNotLoggedIn;
			this.errorCode = code;
		}

		/// <summary>
		/// The message is built in two guarded steps. A missing entry leaves the text empty, and a
		/// formatting failure keeps the unformatted pattern, so a string is always returned. For
		/// example, a pattern containing {0} gets the permission's display name at that spot.
		/// </summary>
		private static string createMessage(Permission requiredPermission)
		{
			string text = ikvm.@internal.ClassLiteral<AccessDeniedException>.Value.getName();
			// The bundle is looked up next to this class's package: "cytanor.permissions"
			// gives "cytanor.permissions.i18n.Translations".
			text = new StringBuilder().append(text.Substring(0, text.LastIndexOf('.'))).append(".i18n.Translations").toString();
			// The lookup uses the current thread's client locale, with this class as the loading
			// context.
			ResourceBundle bundle = LoaderUtils.getBundle(text, ClientLocale.getThreadLocale(), ikvm.@internal.ClassLiteral<AccessDeniedException>.Value);
			string text2 = "";
			try
			{
				text2 = bundle.getString("AccessDeniedException.msg");
			}
			catch (java.lang.Exception)
			{
			}
			try
			{
				text2 = MessageFormat.format(text2, new object[]
				{
					requiredPermission.getDisplayName()
				});
			}
			catch (java.lang.Exception)
			{
			}
			return text2;
		}

		public AccessDeniedException(string message) : base(message)
		{
			this.errorCode = BaseErrorCode.UserNotLoggedIn;
		}

		/// <summary>
		/// The URL is only a message argument here; getUrl still returns null until setUrl is
		/// called.
		/// </summary>
		public AccessDeniedException(URL url) : this(BaseErrorCode.UserNotLoggedIn, new object[]
		{
			url
		})
		{
		}

		public AccessDeniedException(Permission requiredPermission) : base(AccessDeniedException.createMessage(requiredPermission))
		{
			this.errorCode = BaseErrorCode.UserNotLoggedIn;
			this.errorCode = BaseErrorCode.forbidden;
		}

		public virtual void setUrl(URL url)
		{
			this.url = url;
		}

		public virtual URL getUrl()
		{
			return this.url;
		}

		/// <summary>
		/// Returns the numeric form of whichever code the constructor stored.
		/// </summary>
		public virtual int getErrorCode()
		{
			return this.errorCode.getErrorCodeNumber();
		}

		protected AccessDeniedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private URL url;

		private ErrorCode errorCode;

		private const long serialVersionUID = 1L;
	}
}
