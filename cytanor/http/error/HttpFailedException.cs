/*
 * Unchecked exception that carries an HTTP status code alongside its message and optional cause,
 * so a handler that catches it can read the status back through getHttpStatusCode.
 */
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace cytanor.http.error
{
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class HttpFailedException : RuntimeException
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int statusCode;

        [LineNumberTable(new byte[] { 159, 138, 162, 108 })]
        public HttpFailedException(int httpStatusCode, string message) : this(httpStatusCode, message, null) { }

        [LineNumberTable(new byte[] { 159, 135, 98, 107, 104 })]
        public HttpFailedException(int httpStatusCode, string message, System.Exception cause) : base(message, cause)
        {
            this.statusCode = httpStatusCode;
        }

        [LineNumberTable(38)]
        public virtual int getHttpStatusCode()
        {
            return this.statusCode;
        }

        /// <summary>
        /// Constructor used by .NET serialization; it hands the stored data to the base exception.
        /// </summary>
        [HideFromJava]
        protected HttpFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
