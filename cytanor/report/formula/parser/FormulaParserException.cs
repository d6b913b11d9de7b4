/*
 * A parser error that carries the offending token plus a list of further recoverable errors
 * gathered with it. While a token is set, the row, column, end, start index and length getters
 * report the token's position; otherwise they use the base class values. The insertMarker flag
 * shrinks that span to a zero-length point at the token. Static create overloads build instances
 * from a localized error code, from a raw message with the token details appended, or by adapting
 * any ReportException so that it carries a token. The inner errors can be walked through both the
 * Java Iterable methods and .NET IEnumerable.
 */
using System;
using System.Runtime.Serialization;

using cytanor.report;
using cytanor.report.formula;
using cytanor.report.i18n;

using java.lang;
using java.util;
using java.util.function;

namespace cytanor.report.formula.parser
{
    [Serializable]
    public partial class FormulaParserException : FormulaException, Iterable
    {
        /// <summary>
        /// Source of the reported position; OnPositionChanging clears it so the getters fall back
        /// to the base class.
        /// </summary>
        private Token token;
        /// <summary>
        /// When true, the error marks a point at the token rather than the token's whole span.
        /// </summary>
        private bool insertMarker;
        /// <summary>
        /// Created only when the first recoverable error is added; null means none.
        /// </summary>
        private ArrayList innerExceptions;
        /// <summary>
        /// The message as given, kept so that create can rebuild the exception with a token and the
        /// same text.
        /// </summary>
        private string errorMessage;

        public FormulaParserException(string message, int errorCode, Token token, bool insertMarker) : base(message, errorCode)
        {
            this.errorMessage = message;
            this.token = token;
            this.insertMarker = insertMarker;
        }

        /// <summary>
        /// Wraps iterator() so that a C# foreach walks the recoverable errors.
        /// </summary>
        global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
        {
            return new global::ikvm.lang.IterableEnumerator(this);
        }

        public virtual Token getToken()
        {
            return token;
        }

        public static FormulaParserException create(ReportErrorCode reportErrorCode, bool insertMarker, Token token, params object[] msgParameter)
        {
            // The error code's name is the message key, and msgParameter fills the localized text.
            string msg = Msg.getMsg(reportErrorCode.name(), msgParameter);
            int errorCodeNumber = reportErrorCode.getErrorCodeNumber();
            return new FormulaParserException(msg, errorCodeNumber, token, insertMarker);
        }

        public static FormulaParserException create(string message, bool insertMarker, Token token, int id)
        {
            if (token != null)
            {
                // With a token, the message gains the token text, line, column and character
                // index; without one it is used unchanged.
                message = message + " Token:" + token.GetText() + " Line:" + token.getRow() + " Col:" + token.GetRowColumn() + " starts at char nr.:" + token.GetIndex();
            }
            return new FormulaParserException(message, id, token, insertMarker);
        }

        public static FormulaParserException create(ReportException e, Token errorToken)
        {
            if (e is FormulaParserException)
            {
                FormulaParserException parserException = (FormulaParserException)e;
                // A parser exception that already has a token is returned as is; one without a
                // token is rebuilt with errorToken and keeps the original as its cause.
                if (parserException.getToken() == null)
                {
                    FormulaParserException withToken = new FormulaParserException(parserException.errorMessage, parserException.getErrorCode(), errorToken, parserException.insertMarker);
                    withToken.initCause(e);
                    e = withToken;
                }
                return (FormulaParserException)e;
            }
            int errorCode = e.getErrorCode();
            if (errorCode == 0)
            {
                // Any other ReportException becomes a parser exception with its message and code,
                // errorToken details appended and no insert marker.
                return create(e.getMessage(), false, errorToken, 0);
            }
            return create(e.getMessage(), false, errorToken, errorCode);
        }

        public virtual void addRecoverableException(ReportException exception)
        {
            // A null exception is ignored.
            if (exception != null)
            {
                if (innerExceptions == null)
                {
                    innerExceptions = new ArrayList();
                }
                innerExceptions.add(exception);
            }
        }

        public virtual void addRecoverableExceptionList(List exceptionList)
        {
            // A null or empty list is ignored, so the inner list is never created empty.
            if (exceptionList != null && exceptionList.size() > 0)
            {
                if (innerExceptions == null)
                {
                    innerExceptions = new ArrayList();
                }
                innerExceptions.addAll(exceptionList);
            }
        }

        public virtual int countInnerExceptions()
        {
            if (innerExceptions != null)
            {
                return innerExceptions.size();
            }
            return 0;
        }

        public virtual Iterator iterator()
        {
            if (innerExceptions != null)
            {
                return innerExceptions.iterator();
            }
            // With no inner errors, an empty iterator is returned so callers need no null check.
            return new ArrayList().iterator();
        }

        public virtual void setToken(Token token)
        {
            this.token = token;
        }

        public override int getRow()
        {
            if (token != null)
            {
                // These getters read the token's position while a token is set and the base values
                // otherwise.
                return token.getPosition().getLine();
            }
            return base.getRow();
        }

        public override int getColumn()
        {
            if (token != null)
            {
                return token.getPosition().getColumn();
            }
            return base.getColumn();
        }

        public override int getEndRow()
        {
            if (token != null)
            {
                // With insertMarker, the end is the token's own row and column and the length is
                // 0, a caret rather than a highlight.
                if (insertMarker)
                {
                    return token.getRow();
                }
                return token.getPosition().EndLine();
            }
            return base.getEndRow();
        }

        public override int getEndColumn()
        {
            if (token != null)
            {
                if (insertMarker)
                {
                    return token.GetRowColumn();
                }
                return token.getPosition().getEndColumn();
            }
            return base.getEndColumn();
        }

        public override int getStartIndex()
        {
            if (token != null)
            {
                return token.GetIndex();
            }
            return base.getStartIndex();
        }

        public override int getLength()
        {
            if (token != null)
            {
                if (insertMarker)
                {
                    return 0;
                }
                return token.getLength();
            }
            return base.getLength();
        }

        protected internal override void OnPositionChanging()
        {
            token = null;
        }

        public virtual void forEach(Consumer action)
        {
            // Delegates to the Iterable default methods, which iterate over iterator().
            Iterable.__DefaultMethods.forEach(this, action);
        }

        public virtual Spliterator spliterator()
        {
            return Iterable.__DefaultMethods.spliterator(this);
        }

        /// <summary>
        /// Deserialization constructor for the [Serializable] type; it only passes to the base
        /// class.
        /// </summary>
        protected FormulaParserException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
