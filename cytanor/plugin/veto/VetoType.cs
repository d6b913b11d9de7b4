namespace cytanor.plugin.veto
{
	/// <summary>
	/// The kind of a veto (for example "searchindex"); when several vetoes hold at once, the one
	/// whose type has the highest priority is reported.
	/// </summary>
	public class VetoType : java.lang.Object
	{
		private readonly string name;

		private readonly int priority;

		public VetoType(string name, int priority)
		{
			this.name = name;
			this.priority = priority;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual int getPriority()
		{
			return priority;
		}

		public override string toString()
		{
			return name;
		}
	}
}
