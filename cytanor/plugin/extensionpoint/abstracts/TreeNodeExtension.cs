/*
 * Describes a tree node contributed by an extension: an RPC command, display text, a description
 * and an icon path. All four are fixed at construction and read back through getters.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"cytanor.plugin.extensionpoint.abstracts.IconExtension"
	})]
	public abstract class TreeNodeExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension, global::cytanor.plugin.extensionpoint.abstracts.IconExtension
	{
		private string rpcCommand;

		private string text;

		private string iconPath;

		private string description;

		// In the argument order, description comes before iconPath, while the fields are declared
		// with iconPath first. Callers must follow the parameter order shown here.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 98, 106,
			104, 104, 105, 105
		})]
		public TreeNodeExtension(string extensionId, string rpcCommand, string text, string description, string iconPath)
			: base(extensionId)
		{
			this.rpcCommand = rpcCommand;
			this.text = text;
			this.description = description;
			this.iconPath = iconPath;
		}

		[global::IKVM.Attributes.LineNumberTable(36)]
		public virtual string getIconPath()
		{
			return this.iconPath;
		}

		[global::IKVM.Attributes.LineNumberTable(44)]
		public virtual string getRpcCommand()
		{
			return this.rpcCommand;
		}

		[global::IKVM.Attributes.LineNumberTable(52)]
		public virtual string getText()
		{
			return this.text;
		}

		[global::IKVM.Attributes.LineNumberTable(60)]
		public virtual string getDescription()
		{
			return this.description;
		}
	}
}
