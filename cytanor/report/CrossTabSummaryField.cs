/*
 * A summary field that lives inside a cross-tab. It shares one reference holder with its
 * ReferenceTracker and registers that holder on every field and group it depends on. It always
 * reports itself as used and rejects an empty name.
 */
using java.lang;

namespace cytanor.report
{
	[System.Serializable]
	public class CrossTabSummaryField : SummaryField
	{
		/// <summary>
		/// The holder that setReferences registers on each dependency, and that also backs
		/// References.
		/// </summary>
		private ReferenceHolder referenceHolder;

		internal CrossTabSummaryField(ReportRendererBase renderer, ReferenceHolder referenceHolder) : base(renderer)
		{
			this.referenceHolder = referenceHolder;
			// The tracker and setReferences use the same holder, so the references they record
			// point to one object.
			this.References = new ReferenceTracker(referenceHolder);
		}

		public sealed override void setReferences()
		{
			if (this.getField() != null)
			{
				this.getField().addReferenceHolder(this.referenceHolder);
			}
			if (this.getGroup() != null)
			{
				this.getGroup().addReferenceHolder(this.referenceHolder);
			}
			// An exception from the change or reset field lookup is printed and swallowed, so
			// ResetGroup and SecondField are still registered afterwards.
			try
			{
				if (this.getChangeField() != null)
				{
					this.getChangeField().addReferenceHolder(this.referenceHolder);
				}
				if (this.getResetField() != null)
				{
					this.getResetField().addReferenceHolder(this.referenceHolder);
				}
			}
			catch (Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			if (this.ResetGroup != null)
			{
				this.ResetGroup.addReferenceHolder(this.referenceHolder);
			}
			if (this.SecondField != null)
			{
				this.SecondField.addReferenceHolder(this.referenceHolder);
			}
		}

		public override bool isUsed()
		{
			return true;
		}

		public override void setName(string name)
		{
			// Both null and "" are rejected before the name is stored.
			if (name == null || name.Length == 0)
			{
				throw new IllegalArgumentException("The name of a sum field cannot be empty.");
			}
			this.name = name;
		}

		/// <summary>
		/// Deserialization constructor; all state is restored by the base class.
		/// </summary>
		protected CrossTabSummaryField(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
