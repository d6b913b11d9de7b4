/*
 * Pairs a thread's name with its stack trace elements, refusing null for either.
 */
using global::System;

namespace cytanor.thread
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    public class ThreadStackTrace : global::java.lang.Object
    {

        private string threadName;
        private global::java.lang.StackTraceElement[] stackElements;
        /// <summary>
        /// Returns the very array given to the constructor, not a copy, so changes to it are seen
        /// by every holder; an empty array is accepted.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(37)]
        public virtual global::java.lang.StackTraceElement[] elements()
        {
            return this.stackElements;
        }
        
        [global::IKVM.Attributes.LineNumberTable(30)]
        public virtual string name()
        {
            return this.threadName;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 105, 100, 145, 100, 145, 104, 104 })]
        public ThreadStackTrace(string threadName, global::java.lang.StackTraceElement[] elements)
        {
            // Both checks run before any field is set, so a rejected call leaves no partly filled
            // object.
            if (threadName == null)
            {
                string msg = "thread name must not be null";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
            if (elements == null)
            {
                string msg = "array of stack trace elements must not be null";
                throw new global::java.lang.IllegalArgumentException(msg);
            }
            this.threadName = threadName;
            this.stackElements = elements;
        }
    }
}
