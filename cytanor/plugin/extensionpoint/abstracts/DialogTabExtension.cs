/*
 * Extension that records the name of a dialog tab class alongside its ID. Both are set once in the
 * constructor and only read back afterwards, and neither string is validated.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class DialogTabExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension
	{
		private string dialogTabClass;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 98, 106,
			104
		})]
		public DialogTabExtension(string extensionId, string dialogTabClass)
			: base(extensionId)
		{
			this.dialogTabClass = dialogTabClass;
		}

		[global::IKVM.Attributes.LineNumberTable(30)]
		public virtual string getDialogTabClass()
		{
			return this.dialogTabClass;
		}
	}
}
