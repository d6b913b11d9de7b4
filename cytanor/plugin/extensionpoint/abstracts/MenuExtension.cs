/*
 * Action extension placed in a menu. Besides the action fields inherited from ActionExtension, it
 * records a group name and a menu path, both of which stay null until their setters are called.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	public abstract class MenuExtension : global::cytanor.plugin.extensionpoint.abstracts.ActionExtension
	{
		private string group;

		private string[] menuPath;

		/// <summary>
		/// Private constructor that leaves every inherited and own field at its default, including
		/// a null extension ID.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 109
		})]
		private MenuExtension()
			: base(null, null, null, null)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 162, 110
		})]
		public MenuExtension(string extensionID, string actionClass, string text, string iconPath)
			: base(extensionID, actionClass, text, iconPath)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 162, 104
		})]
		public virtual void setGroup(string group)
		{
			this.group = group;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 131, 162, 104
		})]
		public virtual void setMenuPath(string[] menuPath)
		{
			// Keeps the caller's array itself rather than a copy, so later changes to its elements
			// show through getMenuPath.
			this.menuPath = menuPath;
		}

		[global::IKVM.Attributes.LineNumberTable(55)]
		public virtual string getGroup()
		{
			return this.group;
		}

		[global::IKVM.Attributes.LineNumberTable(63)]
		public virtual string[] getMenuPath()
		{
			// Returns the stored array directly, so a caller that edits it also changes this
			// extension's menu path.
			return this.menuPath;
		}
	}
}
