/*
 * Defines a ReportException subtype whose fixed message and code give callers a distinct type to
 * catch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace cytanor.report.formula.userfunctions
{
	[Serializable]
	[SourceFile("SourceFile")]
	public class ExitFunctionException : ReportException
	{
		/// <summary>
		/// Always built with the message "ExitFunctionException" and code 0.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 139, 130, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExitFunctionException()
			: base("ExitFunctionException", 0)
		{
		}

		[HideFromJava]
		protected ExitFunctionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
