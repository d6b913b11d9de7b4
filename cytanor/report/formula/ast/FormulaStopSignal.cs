namespace cytanor.report.formula.ast
{
	/// <summary>
	/// Thrown to break off a report run from inside a formula. Formula error handling passes it on
	/// unwrapped.
	/// </summary>
	[System.Serializable]
	public class FormulaStopSignal : java.lang.RuntimeException
	{
		public FormulaStopSignal(string message) : base(message)
		{
		}

		protected FormulaStopSignal(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
