/*
 * Carries failures from the transfer servlet, which serializes it into its reply.
 * BeanDataSource.getObject rethrows it on the client when it reads one back.
 */
using System;
using System.Runtime.Serialization;

namespace cytanor.report.database.beans
{
	[Serializable]
	public class TransferServletException : java.lang.Exception, java.io.Serializable.__Interface
	{
		public TransferServletException(string message, System.Exception cause) : base(message, cause)
		{
		}

		public TransferServletException(string message) : base(message)
		{
		}

		protected TransferServletException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
