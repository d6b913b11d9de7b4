/*
 * Action extension for a toolbar that adds a custom ID and a key character to the inherited action
 * fields. It keeps an optional action-list provider class name among the inherited action
 * properties rather than in a field of its own.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class ToolbarExtension : global::cytanor.plugin.extensionpoint.abstracts.ActionExtension
	{
		public const string KEY_ACTION_LIST_PROVIDER = "actionListProviderClass";

		private string customId;

		/// <summary>
		/// Holds the NUL character until setKey is called, so getKey returns that value for a
		/// freshly constructed toolbar extension.
		/// </summary>
		private char key = '\0';

		/// <summary>
		/// customId comes third in the argument list, between actionClass and text; it is kept here
		/// and not passed to the base constructor.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 66, 239,
			52, 232, 77, 104
		})]
		public ToolbarExtension(string extensionID, string actionClass, string customId, string text, string iconPath)
			: base(extensionID, actionClass, text, iconPath)
		{
			this.customId = customId;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 98, 111
		})]
		public virtual void setActionListProviderClass(string actionListProviderClass)
		{
			// Stored under KEY_ACTION_LIST_PROVIDER in the action properties; passing null makes
			// Properties throw a NullPointerException.
			this.addActionProperty("actionListProviderClass", actionListProviderClass);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(46)]
		public virtual string getActionListProviderClass()
		{
			// Returns null when the provider class was never set, because getActionProperties then
			// supplies an empty map.
			return this.getActionProperties().getProperty("actionListProviderClass");
		}

		[global::IKVM.Attributes.LineNumberTable(54)]
		public virtual string getCustomId()
		{
			return this.customId;
		}

		[global::IKVM.Attributes.LineNumberTable(62)]
		public virtual char getKey()
		{
			return this.key;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 125, 129, 67,
			104
		})]
		public virtual void setKey(char key)
		{
			this.key = key;
		}
	}
}
