/*
 * Exception for report errors that carries a numeric error code with its message. The code and
 * message come either from an ErrorCode, whose message is formatted with the given arguments, or
 * are passed in directly.
 */
using System;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.error;
using cytanor.report;

namespace cytanor.report
{
	[Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	[SourceFile("SourceFile")]
	public class CodedReportException : ReportException, java.io.Serializable.__Interface
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 137, 98, 118})]
        internal CodedReportException(ErrorCode errorCode, params object[] args) : base(errorCode.getMsg(args), errorCode.getErrorCodeNumber())
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 140, 98, 107})]
        internal CodedReportException(string message, int errorCode) : base(message, errorCode)
        {
        }
        // Serialization constructor, used when an instance is deserialized.
        [HideFromJava]
        protected CodedReportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
