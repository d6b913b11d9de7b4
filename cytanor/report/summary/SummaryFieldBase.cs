/*
 * Abstract holder of summary values addressed by index. Create chooses the holder type from a
 * SummaryField's settings and passes orignalValue to it.
 */
using java.lang;
using cytanor.report;

namespace cytanor.report.summary
{
	
	public abstract class SummaryFieldBase : Object
	{
		
		public abstract object GetValue(int index);
		
		public abstract SummaryFieldBase CreateCopy();
		
		public abstract void Update(object value, int index);
		
		public abstract void reset();
		
		public SummaryFieldBase()
		{
		}
		
		internal static SummaryFieldBase Create(SummaryField summaryField, int groupAmount, object orignalValue)
		{
			if (summaryField == null)
			{
				return null;
			}
			if (summaryField.getRunningTotal())
			{
				if (summaryField.getChangeField() == null)
				{
					// Running totals without a change field get a DefaultValueList built with
					// groupAmount, or with 512 when groupAmount is negative.
					return new DefaultValueList((groupAmount < 0) ? 512 : groupAmount, orignalValue);
				}
				return new ValueTimeline(orignalValue);
			}
			else
			{
				if (summaryField.getChangeField() != null || summaryField.getGroup() != null)
				{
					return new ValueTimeline(orignalValue);
				}
				return new ValueStore(orignalValue);
			}
		}
	}
}
