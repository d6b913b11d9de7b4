/*
 * Keeps the first value passed to Accumulate and returns it from Result until reset clears it.
 */
namespace cytanor.report.summary
{
	
	public class FirstValueSummary : SummaryAccumulator
	{
		private object firstValue;

		private bool hasValue;
		
		public FirstValueSummary()
		{
			this.firstValue = null;
			this.hasValue = false;
		}
		
		internal override void Accumulate(object value, object secondValue)
		{
			// A null first value still sets hasValue, so later values never replace it.
			if (!this.hasValue)
			{
				this.firstValue = value;
				this.hasValue = true;
			}
		}
		
		internal override object Result()
		{
			return this.firstValue;
		}
		
		internal override void reset()
		{
			this.firstValue = null;
			this.hasValue = false;
		}
	}
}
