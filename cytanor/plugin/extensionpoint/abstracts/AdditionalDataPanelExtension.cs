/*
 * Extension kind with no state of its own; its constructor forwards the ID and class name to
 * CreateInstanceExtension, which keeps the class name for getClassToInstanciate.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public class AdditionalDataPanelExtension : global::cytanor.plugin.extensionpoint.abstracts.CreateInstanceExtension
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 138, 130, 107
		})]
		public AdditionalDataPanelExtension(string extensionID, string extensionClass)
			: base(extensionID, extensionClass)
		{
		}
	}
}
