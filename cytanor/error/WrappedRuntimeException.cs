/*
 * Wraps a throwable in an unchecked exception while keeping an error code, so the code still
 * reaches callers through HasErrorCode. The one-argument form takes the code from the cause. The
 * two-argument form falls back to a default ErrorCode for causes without one, following the same
 * rule as BaseException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.util;
using java.lang;

namespace cytanor.error
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[]
	{
		"cytanor.error.HasErrorCode"
	})]
	public class WrappedRuntimeException : java.lang.RuntimeException, HasErrorCode
	{
		private int errorCode;

		// The cause must implement HasErrorCode, since it is cast to read the code; any other type
		// fails the cast.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 137, 130, 106, 114
		})]
		[Signature("<T:Ljava/lang/Throwable;:Lcom/solrivik/error/HasErrorCode;>(TT;)V")]
		public WrappedRuntimeException(System.Exception cause) : base(cause)
		{
			this.errorCode = ((HasErrorCode)cause).getErrorCode();
		}

		// The cause's own message and code are kept when it has a code. Otherwise
		// defaultErrorCode's text, filled with the cause's user-friendly message, and its number
		// are used.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<T:Ljava/lang/Throwable;:Lcom/solrivik/error/HasErrorCode;>(TT;Lcom/solrivik/error/ErrorCode;)V")]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 127, 16,
			127, 3
		})]
		public WrappedRuntimeException(System.Exception cause, ErrorCode defaultErrorCode) : base(!(cause is HasErrorCode) ? defaultErrorCode.getMsg(new object[]
		{
			StringFunctions.getUserFriendlyErrorMessage(cause)
		}) : java.lang.Throwable.instancehelper_getMessage(cause), cause)
		{
			this.errorCode = (!(cause is HasErrorCode) ? defaultErrorCode.getErrorCodeNumber() : ((HasErrorCode)cause).getErrorCode());
		}

		[LineNumberTable(43)]
		public virtual int getErrorCode()
		{
			return this.errorCode;
		}

		// Used by .NET serialization; errorCode is not read from info here.
		[HideFromJava]
		protected WrappedRuntimeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
