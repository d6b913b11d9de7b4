/*
 * Carries a numeric error code alongside the exception message, so callers can read it through
 * HasErrorCode. Each protected constructor builds the message first, either through one of the two
 * formatMessage overloads or from the cause, and hands it to the base exception. It then stores
 * the matching code number for getErrorCode. When the cause already implements HasErrorCode, its
 * message and code are passed through instead of any default.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.util;
using java.lang;
using java.text;
using java.util;
using javax.annotation;

namespace cytanor.error
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.error.HasErrorCode"
	})]
	public abstract class BaseException : java.lang.Exception, HasErrorCode
	{
		// Code number returned by getErrorCode; it is 0 when the ErrorCode constructor receives
		// null.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int errorCode;

		// Looks up errorNumber through ErrorCode.valueOf, and a known code supplies its own text,
		// so msg is ignored. Otherwise msg is used as a MessageFormat pattern: "file {0}" with
		// "a.txt" gives "file a.txt".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 104, 100,
			169, 159, 2, 35, 130
		})]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		private static string formatMessage(int errorNumber, string msg, params object[] parameters)
		{
			ErrorCode errorCode = ErrorCode.valueOf(errorNumber);
			bool found = errorCode != null;
			string result;
			if (found)
			{
				result = errorCode.getMsg(parameters);
			}
			else
			{
				// A formatting failure that maps to a java.lang.Exception is swallowed, leaving
				// msg unformatted; anything else is rethrown.
				try
				{
					msg = MessageFormat.format(msg, parameters);
				}
				catch (System.Exception exception)
				{
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(exception, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
				}
				result = msg;
			}
			return result;
		}

		// Without an ErrorCode, the message is just the parameter list, e.g. "[a, 3]".
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 100, 139
		})]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		private static string formatMessage(ErrorCode errorCode, params object[] parameters)
		{
			bool hasCode = errorCode != null;
			string result;
			if (hasCode)
			{
				result = errorCode.getMsg(parameters);
			}
			else
			{
				result = Arrays.toString(parameters);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 113, 115
		})]
		protected internal BaseException([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] ErrorCode errorCode, System.Exception cause, params object[] parameters) : base(BaseException.formatMessage(errorCode, parameters), cause)
		{
			this.errorCode = ((errorCode != null) ? errorCode.getErrorCodeNumber() : 0);
		}

		// The stored code is errorNumber even when ErrorCode.valueOf does not know it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 98, 115, 104
		})]
		protected internal BaseException(int errorNumber, string msg, System.Exception cause, params object[] parameters) : base(BaseException.formatMessage(errorNumber, msg, parameters), cause)
		{
			this.errorCode = errorNumber;
		}

		// A cause with its own code keeps its message and code. Any other cause gets
		// defaultErrorCode's text, filled with a user-friendly message of the cause, plus that
		// default's number. defaultErrorCode is only dereferenced in that second case.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 98, 127, 16,
			127, 3
		})]
		[Signature("<T:Ljava/lang/Throwable;:Lcom/solrivik/error/HasErrorCode;>(TT;Lcom/solrivik/error/ErrorCode;)V")]
		protected internal BaseException(System.Exception cause, ErrorCode defaultErrorCode) : base(!(cause is HasErrorCode) ? defaultErrorCode.getMsg(new object[]
		{
			StringFunctions.getUserFriendlyErrorMessage(cause)
		}) : java.lang.Throwable.instancehelper_getMessage(cause), cause)
		{
			this.errorCode = ((!(cause is HasErrorCode)) ? defaultErrorCode.getErrorCodeNumber() : ((HasErrorCode)cause).getErrorCode());
		}

		[LineNumberTable(100)]
		public virtual int getErrorCode()
		{
			return this.errorCode;
		}

		// Used by .NET serialization; errorCode is not read from info here.
		[HideFromJava]
		protected BaseException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
