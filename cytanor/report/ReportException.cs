/*
 * Carries a report failure message together with an integer code, and prints it as an error or a
 * warning depending on the sign of that code.
 */
using System;
using System.Runtime.Serialization;
using cytanor.error;

namespace cytanor.report
{
	[Serializable]
	public class ReportException : java.lang.Exception, HasErrorCode
	{
		public virtual int getErrorCode()
		{
			return this.errorCode;
		}

		public override string toString()
		{
			// Zero and positive codes print as errors and negative codes as warnings; code -3 with
			// message "x" gives "Report Warning [-3] x".
			if (this.errorCode >= 0)
			{
				return new java.lang.StringBuilder().append("Report Error [").append(this.errorCode).append("] ").append(java.lang.Throwable.instancehelper_getMessage(this)).toString();
			}
			return new java.lang.StringBuilder().append("Report Warning [").append(this.errorCode).append("] ").append(java.lang.Throwable.instancehelper_getMessage(this)).toString();
		}

		[Obsolete]
		public virtual ReportException setCause(Exception cause)
		{
			// Returns this same exception, cast back, so a caller can chain the cause onto a new
			// exception in one expression.
			return (ReportException)java.lang.Throwable.instancehelper_initCause(this, cause);
		}

		public ReportException(string msg, int errorCode) : base(msg)
		{
			this.errorCode = 0;
			this.errorCode = errorCode;
		}

		protected ReportException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private int errorCode;
	}
}
