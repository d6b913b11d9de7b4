/*
 * Builds exceptions for callers to throw rather than throwing them itself. Each message is
 * assembled in a StringBuilder as a bracketed error-code prefix followed by localized text from
 * Msg.getMsg, looked up by a fixed key with the caller's values as format arguments. The argument
 * factories return IllegalArgumentException, while CreateStateException returns
 * IllegalStateException. All of them share FormatErrorCode for the prefix, so every message starts
 * the same way even when no error code is given.
 */
namespace cytanor.report
{
    using System;

    public class ExceptionFactory : java.lang.Object
    {
        public static java.lang.IllegalArgumentException NegativeParameterException(string str, int i, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            // The argument name goes first in the format arguments and the offending number
            // second, so the localized "negativeParam" text can place both.
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("negativeParam", new object[]
            {
                str,
                java.lang.String.valueOf(i)
            })).toString());
        }

        public static java.lang.IllegalArgumentException InvalidPropertyException(string str, int i, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("InvalidPropertyArgument", new object[]
            {
                str,
                java.lang.String.valueOf(i)
            })).toString());
        }

        public static java.lang.IllegalArgumentException InvalidIntArgumentException(int i, string str, cytanor.error.ErrorCode ec)
        {
            // The integer is turned into its string form and passed on, so it shares the
            // "InvalidArgument" message; the parameter order (value, name) is swapped into (name,
            // value) for formatting.
            object value = java.lang.String.valueOf(i);
            return InvalidArgumentException(value, str, ec);
        }

        public static java.lang.IllegalArgumentException NameAlreadyExistsException(string str1, string str2, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("NameAlreadyExists", new object[]
            {
                str1,
                str2
            })).toString());
        }

        public static java.lang.IllegalArgumentException InvalidArgumentException(object obj, string str, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("InvalidArgument", new object[]
            {
                str,
                java.lang.String.valueOf(obj)
            })).toString());
        }

        public static java.lang.IllegalArgumentException EmptyArgumentException(string str, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("ArgumentIsEmpty", new object[]
            {
                str
            })).toString());
        }

        public static java.lang.IllegalArgumentException NameNotFoundException(string str, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("NameNotFound", new object[]
            {
                str
            })).toString());
        }

        public static java.lang.IllegalArgumentException JoinAlreadyExistsException(string str1, string str2, cytanor.error.ErrorCode ec)
        {
            string prefix = FormatErrorCode(ec);
            return new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg("JoinAlreadyExists", new object[]
            {
                str1,
                str2
            })).toString());
        }

        public static java.lang.IllegalStateException CreateStateException(cytanor.error.ErrorCode ec, params object[] objarr)
        {
            string prefix = FormatErrorCode(ec);
            // Unlike the other factories, the lookup key here is the error code's own name, so
            // this step needs a non-null ec even though FormatErrorCode accepts null; any number
            // of extra values are passed through as format arguments.
            return new java.lang.IllegalStateException(new java.lang.StringBuilder().append(prefix).append(cytanor.report.i18n.Msg.getMsg(ec.name(), objarr)).toString());
        }

        private static string FormatErrorCode(cytanor.error.ErrorCode ec)
        {
            // For a code whose number is 42 this yields "[42] ", and for a null code it yields
            // "[-1] "; the trailing space separates the prefix from the message text.
            return ec != null ? new java.lang.StringBuilder().append("[").append(ec.getErrorCodeNumber()).append("] ").toString() : "[-1] ";
        }

        /// <summary>
        /// Internal constructor: all members are static, and only code in the same assembly can
        /// create an instance.
        /// </summary>
        internal ExceptionFactory()
        {
        }
    }
}
