/*
 * Reports an I/O failure as a ReportException while keeping the underlying exception attached as
 * its cause.
 */
using System;

namespace cytanor.report
{
	[Serializable]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class ReportIoException : cytanor.report.ReportException
	{
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 112, 105, 99 })]
        public ReportIoException(java.io.IOException ioe) : base(ioe.getMessage(), 0)
		{
            base.initCause(ioe);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 162, 107, 105, 99 })]
        public ReportIoException(string str, int i, Exception t) : base(str, i)
		{
            base.initCause(t);
        }

        /// <summary>
        /// Lets the Serializable type be deserialized, with the base constructor restoring its
        /// state.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ReportIoException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
