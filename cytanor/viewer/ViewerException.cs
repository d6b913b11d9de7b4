/*
 * Holds an unchecked exception for viewer failures. It carries a server error code, server
 * environment details, a stack trace string, a support contact, and optionally prompt data marking
 * that the report needs prompt values. Public constructors that take an error code all chain into
 * one private constructor that sets the base fields, and each then adds a cause, stack trace or
 * support contact. The static factories wrap an arbitrary exception into this type and reuse an
 * existing instance instead of wrapping it twice. getErrorMessage builds readable text for
 * exceptions whose own message is missing or terse.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

using cytanor.annotations;
using cytanor.error;

using IKVM.Attributes;

using java.lang;
using Exception = System.Exception;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.viewer
{
	[Implements(new string[] { "cytanor.error.HasErrorCode", "java.io.Serializable" })]
	[JsonData(new object[] { (byte)64, "Lcom/solrivik/annotations/JsonData;" })]
	[Serializable]
	[SourceFile("SourceFile")]
	public class ViewerException : RuntimeException, java.io.Serializable.__Interface, HasErrorCode
	{
		[LineNumberTable(new byte[]
		{
			159, 103, 66, 234, 159, 134, 232, 71,
			232, 160, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(string message) : base(message)
		{
			prompts = null;
			needPrompts = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 130, 235, 159, 124, 232, 71,
			232, 160, 126
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(string message, Exception cause) : base(message, cause)
		{
			prompts = null;
			needPrompts = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 98, 124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache, string stacktrace) : this(errorCode, message, format, srvVersion, srvJVM, srvOS, srvCache, stacktrace, (string)null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 162, 116, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache, string stacktrace, string supportEmail) : this(errorCode, message, format, srvVersion, srvJVM, srvOS, srvCache)
		{
			this.stacktrace = stacktrace;
			this.supportEmail = supportEmail;
		}

		[LineNumberTable(new byte[]
		{
			159, 76, 98, 238, 159, 25, 232, 71,
			232, 160, 225, 104, 104, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(PromptData[] prompts) : base("NeedsPrompts")
		{
			this.prompts = null;
			needPrompts = false;
			setPrompts(prompts);
			setNeedPrompts(true);
			ViewerUtils.debug("Creating Viewer Exception - PROMPTS!");
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 66, 105, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ViewerException createViewerException(Exception cause)
		{
			if (cause is ViewerException)
			{
				return (ViewerException)cause;
			}
			return new ViewerException(getErrorMessage(cause), cause);
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 98, 118, 106, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache, string protocol, Exception cause, string supportEmail) : this(errorCode, message, format, srvVersion, srvJVM, srvOS, srvCache, cause)
		{
			ViewerUtils.setVersionInfo(protocol, srvVersion);
			this.supportEmail = supportEmail;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 162, 105, 104, 191, 57
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ViewerException createViewerExceptionWithMessage(string message, Exception cause)
		{
			if (!(cause is ViewerException))
			{
				return new ViewerException(message, cause);
			}
			ViewerException ex = (ViewerException)cause;
			return new ViewerException(ex.errorCode, "" + message + "\n" + ex.getMessage(), ex.format, ex.srvVersion, ex.srvJVM, ex.srvOS, ex.srvCache, ex.stacktrace, (string)null);
		}

		[LineNumberTable(new byte[]
		{
			159, 88, 130, 232, 71, 124, 109, 114,
			150, 132, 135, 131, 103, 142, 122, 120,
			131, 106, 141, 234, 57, 233, 73, 100,
			147, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getErrorMessage(Exception th)
		{
			string text = Throwable.instancehelper_getLocalizedMessage(th);
			if (text == null || text.Length < 20 || text.IndexOf(' ') < 0)
			{
				string text2 = java.lang.Object.instancehelper_getClass(th).getName();
				// For a name without a dot, LastIndexOf gives -1, so the whole name is kept.
				string text3 = text2.Substring(text2.LastIndexOf('.') + 1);
				if (th is ViewerException || text3.Equals("ReportException"))
				{
					if (text == null)
					{
						text = "";
					}
					return text;
				}
				StringBuilder stringBuilder = new StringBuilder();
				foreach (string text4 in Regex.Split(text3, "(?<=[a-z])(?=[A-Z])"))
				{
					// "Exception" is kept only as the first word, so a class named just Exception
					// still yields "Exception".
					if (!text4.Equals("Exception") || stringBuilder.length() <= 0)
					{
						if (stringBuilder.length() > 0)
						{
							stringBuilder.append(" ");
						}
						stringBuilder.append(text4);
					}
				}
				if (text != null)
				{
					stringBuilder.append(": ").append(text);
				}
				return stringBuilder.ToString();
			}
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159, 116, 130, 116, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache, Exception cause) : this(errorCode, message, format, srvVersion, srvJVM, srvOS, srvCache)
		{
			initCause(cause);
		}

		[LineNumberTable(208)]
		public virtual int getErrorCode()
		{
			return this.errorCode;
		}

		[LineNumberTable(289)]
		public virtual PromptData[] getPrompts()
		{
			return this.prompts;
		}

		[LineNumberTable(311)]
		public virtual bool isNeedPrompts()
		{
			return this.needPrompts;
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 65, 67, 104
		})]
		public virtual void setNeedPrompts(bool needPrompts)
		{
			this.needPrompts = needPrompts;
		}

		[LineNumberTable(new byte[]
		{
			159, 73, 130, 104
		})]
		public virtual void setPrompts(PromptData[] prompts)
		{
			this.prompts = prompts;
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 130, 126
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache, string protocol, Exception cause) : this(errorCode, message, format, srvVersion, srvJVM, srvOS, srvCache, protocol, cause, null)
		{
		}

		[LineNumberTable(320)]
		internal virtual string getSupportEmail()
		{
			return this.supportEmail;
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 130, 234, 52, 232, 71, 232,
			70, 104, 104, 105, 105, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ViewerException(int errorCode, string message, string format, string srvVersion, string srvJVM, string srvOS, int srvCache) : base(message)
		{
			prompts = null;
			needPrompts = false;
			this.errorCode = errorCode;
			this.format = format;
			this.srvVersion = srvVersion;
			this.srvJVM = srvJVM;
			this.srvOS = srvOS;
			this.srvCache = srvCache;
		}

		[HideFromJava]
		protected ViewerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		// 0 for exceptions built from a message alone.
		private int errorCode;

		internal string format;

		internal string srvVersion;

		internal string srvJVM;

		internal string srvOS;

		internal int srvCache;

		internal string stacktrace;

		// null unless set by the prompt constructor or setPrompts.
		private PromptData[] prompts;

		private string supportEmail;

		private bool needPrompts;

		private new const long serialVersionUID = 8174976235156271L;
	}
}
