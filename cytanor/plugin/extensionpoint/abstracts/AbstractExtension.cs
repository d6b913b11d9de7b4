/*
 * Base class that holds the one extension ID which every extension type below passes up through
 * its constructor. The ID is assigned only there and is read back through getExtensionID.
 */
using System;

namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class AbstractExtension : global::java.lang.Object
	{
		private string extensionID;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 105,
			104
		})]
		protected internal AbstractExtension(string extensionID)
		{
			this.extensionID = extensionID;
		}

		[global::IKVM.Attributes.LineNumberTable(29)]
		public virtual string getExtensionID()
		{
			return this.extensionID;
		}
	}
}
