/*
 * Filter extension holding an integer type code and an array of integer values, both fixed at
 * construction and returned unchanged by the getters.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class DataFilterExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension
	{
		private int type;

		private int[] values;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 98, 106,
			104, 104
		})]
		public DataFilterExtension(string extensionId, int type, int[] values)
			: base(extensionId)
		{
			this.type = type;
			// The array is kept by reference, not copied, so later edits by the caller, or by
			// anyone holding the result of getValues, change what this extension reports.
			this.values = values;
		}

		[global::IKVM.Attributes.LineNumberTable(36)]
		public virtual int getType()
		{
			return this.type;
		}

		[global::IKVM.Attributes.LineNumberTable(44)]
		public virtual int[] getValues()
		{
			return this.values;
		}
	}
}
