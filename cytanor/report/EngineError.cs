/*
 * Holds an error's message, its underlying exception and a subreport index, all set once by the
 * internal constructor and read back through the getters.
 */
using System;

namespace cytanor.report
{
	[Serializable]
	public class EngineError : Object, java.io.Serializable.__Interface
	{
		private string message;

		private Exception cause;

		private int subreportIndex;

		public virtual Exception getCause()
		{
			return cause;
		}

		public virtual string getMessage()
		{
			return message;
		}

		internal EngineError(Exception cause, int index, string message)
		{
			this.cause = cause;
			subreportIndex = index;
			this.message = message;
		}

		public virtual int getSubreportIndex()
		{
			return subreportIndex;
		}
	}
}
