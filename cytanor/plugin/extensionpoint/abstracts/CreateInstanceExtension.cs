/*
 * Extension that carries a class name, fixed at construction and returned unchanged by
 * getClassToInstanciate. The two additional-extension types reuse it without adding anything.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public class CreateInstanceExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension
	{
		private string className;

		/// <summary>
		/// Private constructor that leaves both the extension ID and the class name null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 138, 162, 106
		})]
		private CreateInstanceExtension()
			: base(null)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 66, 106,
			104
		})]
		public CreateInstanceExtension(string extensionID, string className)
			: base(extensionID)
		{
			this.className = className;
		}

		[global::IKVM.Attributes.LineNumberTable(37)]
		public virtual string getClassToInstanciate()
		{
			// Returns the constructor's className argument as given, with no check that it is
			// non-null or names a real class.
			return this.className;
		}
	}
}
