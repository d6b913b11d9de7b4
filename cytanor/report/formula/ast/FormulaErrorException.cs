/*
 * Builds formula exceptions that carry a localized message, a numeric error code and a source
 * span. Because the constructor is private, other code outside serialization must use Create,
 * which looks up the message text from the error code's name and then attaches the span.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.report.formula.ast
{
    [SourceFile("SourceFile")]
    [Serializable]
    public class FormulaErrorException : FormulaException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 66, 104, 136, 137, 105, 104
        })]
        public static FormulaErrorException Create(cytanor.report.i18n.ReportErrorCode reportErrorCode, SourceSpan position, params object[] args)
        {
            string name = reportErrorCode.name();
            int errorCodeNumber = reportErrorCode.getErrorCodeNumber();
            // The error code's name serves as the message key, and args fill in the message.
            string msg = cytanor.report.i18n.Msg.getMsg(name, args);
            FormulaErrorException exception = new FormulaErrorException(msg, errorCodeNumber);
            // The constructor takes no position, so the span is attached here before the exception
            // is returned.
            exception.setPosition(position);
            return exception;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159,
            136,
            98,
            107
        })]
        private FormulaErrorException(string message, int errorCode) : base(message, errorCode)
        {
        }

        [HideFromJava]
        protected FormulaErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
