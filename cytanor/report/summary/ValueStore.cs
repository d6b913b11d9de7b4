/*
 * Holds one summary value and ignores the index on update and read. It falls back to the
 * construction default while unset or after reset, and a copy keeps only that default.
 */
namespace cytanor.report.summary
{
	using System;
	using Object = java.lang.Object;

	public class ValueStore : SummaryFieldBase
	{
		public ValueStore(object obj) 
		{
			defaultValue = obj;
		}

		public override void Update(object obj, int i)
		{
			value = obj;
		}

		public override object GetValue(int i)
		{
			return value == null ? defaultValue : value;
		}

		public override void reset()
		{
			value = null;
		}

		public override SummaryFieldBase CreateCopy()
		{
			return new ValueStore(defaultValue);
		}

		private object value;

		private object defaultValue;
	}
}
