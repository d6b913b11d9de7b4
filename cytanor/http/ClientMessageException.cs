/*
 * Defines an unchecked runtime exception that carries only a message, plus a protected constructor
 * for rebuilding it during .NET deserialization.
 */
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace cytanor.http
{
    [System.Serializable]
    [SourceFile("SourceFile")]
    public class ClientMessageException : RuntimeException
    {
        private const long serialVersionUID = 1L;

        [LineNumberTable(new byte[]
        {
            159, 137, 66, 106
        })]
        public ClientMessageException(string message) : base(message)
        {
        }

        /// <summary>
        /// Deserialization passes straight to the base, since this class holds no instance fields
        /// of its own to restore.
        /// </summary>
        [HideFromJava]
        protected ClientMessageException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
