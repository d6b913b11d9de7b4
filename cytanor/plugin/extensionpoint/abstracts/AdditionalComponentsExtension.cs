/*
 * Extension that only names a class to instantiate: it passes the ID and class name straight to
 * CreateInstanceExtension and adds no fields or behavior of its own.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public class AdditionalComponentsExtension : global::cytanor.plugin.extensionpoint.abstracts.CreateInstanceExtension
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 107
		})]
		public AdditionalComponentsExtension(string extensionID, string extensionClass)
			: base(extensionID, extensionClass)
		{
		}
	}
}
