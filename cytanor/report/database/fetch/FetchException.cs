/*
 * Runtime exception that wraps a ReportException as its cause; Throw creates and throws one, and
 * GetReportException casts the cause back.
 */
using System;
using cytanor.report;

namespace cytanor.report.database.fetch
{
	[Serializable]	public class FetchException : global::java.lang.RuntimeException
	{
		public virtual global::cytanor.report.ReportException GetReportException()
		{
			return (global::cytanor.report.ReportException)base.getCause();
		}
		
		/// <summary>
		/// Never returns normally; it always throws a new FetchException wrapping re.
		/// </summary>
		public static void Throw(global::cytanor.report.ReportException re)
		{
			global::cytanor.report.ReportException reportException = re;
			throw new global::cytanor.report.database.fetch.FetchException(reportException);
		}
		
		internal FetchException(global::cytanor.report.ReportException re)
			: base(re)
		{
		}
		
		protected FetchException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
