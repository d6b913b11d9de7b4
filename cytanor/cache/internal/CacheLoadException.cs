/*
 * Unchecked exception for a failed cache load, built in one of two ways: a message saying a key
 * differs from the key actually found, or a wrapped cause whose message is the key's string form.
 */
using IKVM.Attributes;
using java.lang;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace cytanor.cache.@internal
{
    [SourceFile("SourceFile")]
    [Serializable]
    internal class CacheLoadException : RuntimeException
    {
        /// <summary>
        /// The key and the key found are appended as text, so key 5 and keyFound 7 give the message
        /// "Key changed: 5 --&gt; 7".
        /// </summary>
        [LineNumberTable(new byte[]
        {
           159,
           136,
           130,
           127,
           20
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CacheLoadException(object key, object keyFound)
            : base(new StringBuilder().append("Key changed: ").append(key).append(" --> ").append(keyFound).toString())
        {
        }

        /// <summary>
        /// String.valueOf turns a null key into the message "null" rather than failing.
        /// </summary>
        [LineNumberTable(new byte[]
        {
           159,
           138,
           98,
           112
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CacheLoadException(object key, System.Exception cause)
            : base(java.lang.String.valueOf(key), cause)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data through the base class.
        /// </summary>
        [HideFromJava]
        protected CacheLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
