namespace cytanor.plugin.veto
{
	/// <summary>
	/// Holds a veto until it is completed, and carries the status shown meanwhile: a message (a
	/// key of the messages with its parameters) and a percentage.
	/// </summary>
	public class VetoSemaphore : java.lang.Object
	{
		private readonly global::cytanor.classloader.I18nMessages messages;

		private string statusKey;

		private object[] statusParams;

		private volatile int statusPercentage;

		private volatile bool done;

		public VetoSemaphore(global::cytanor.classloader.I18nMessages messages)
		{
			this.messages = messages;
		}

		public virtual void setStatusMessage(string key, string[] @params)
		{
			statusKey = key;
			statusParams = @params;
		}

		// The status message in the thread's locale; null while no message is set.
		public virtual string getStatusMessage()
		{
			string key = statusKey;
			if (key == null)
			{
				return null;
			}
			return messages.getMsg(key, statusParams ?? new object[0]);
		}

		public virtual void setStatusPercentage(int percentage)
		{
			statusPercentage = percentage;
		}

		public virtual int getStatusPercentage()
		{
			return statusPercentage;
		}

		// Ends the veto; the value is not used.
		public virtual bool complete(object value)
		{
			bool wasDone = done;
			done = true;
			return !wasDone;
		}

		public virtual bool isDone()
		{
			return done;
		}
	}
}
