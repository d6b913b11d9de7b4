/*
 * Unchecked exception with a fixed message for a formula run stopped by the user.
 */
using System;
using java.lang;

namespace cytanor.report.formula.debug
{
	[global::System.Serializable]
	public class FormulaStopException : RuntimeException
	{
		public FormulaStopException() : base("Formula interrupted by user")
		{
		}

		/// <summary>
		/// Serialization constructor required by the Serializable attribute.
		/// </summary>
		protected FormulaStopException(
			global::System.Runtime.Serialization.SerializationInfo info,
			global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
