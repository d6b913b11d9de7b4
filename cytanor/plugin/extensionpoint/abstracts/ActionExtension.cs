/*
 * Describes an action that an extension contributes. The action class name, text and icon path are
 * fixed at construction. A tooltip, an action command, a selectable flag and free-form string
 * properties are set afterwards through setters. The properties map is created only when the first
 * property is added. The menu and toolbar subclasses build on these fields.
 */
namespace cytanor.plugin.extensionpoint.abstracts
{
	[global::cytanor.annotations.JsonData]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"cytanor.plugin.extensionpoint.abstracts.IconExtension"
	})]
	public abstract class ActionExtension : global::cytanor.plugin.extensionpoint.abstracts.AbstractExtension, global::cytanor.plugin.extensionpoint.abstracts.IconExtension
	{
		public const string KEY_SELECTABLE = "selectableAction";

		private string actionClass;

		private string text;

		private string iconPath;

		private string toolTipMessage;

		private string actionCommand;

		// Stays false until setSelectable is called, so isSelectable reports false for a freshly
		// constructed action.
		private bool selectable;

		// Null until addActionProperty first runs; getActionProperties keeps that null from ever
		// reaching callers.
		private global::java.util.Properties actionProperties;

		// Private no-argument constructor that leaves every field at its default, including a null
		// extension ID.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 130, 106
		})]
		private ActionExtension()
			: base(null)
		{
		}

		// Only the ID, action class, text and icon path are fixed here. The tooltip, action
		// command, selectability and properties start unset and are filled in later through the
		// setters.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 132, 98, 106,
			104, 104, 105
		})]
		public ActionExtension(string extensionID, string actionClass, string text, string iconPath)
			: base(extensionID)
		{
			this.actionClass = actionClass;
			this.text = text;
			this.iconPath = iconPath;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 66, 104
		})]
		public virtual void setToolTip(string toolTipMessage)
		{
			this.toolTipMessage = toolTipMessage;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 127, 66, 104
		})]
		public virtual void setActionCommand(string actionCommand)
		{
			this.actionCommand = actionCommand;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 125, 97, 67,
			104
		})]
		public virtual void setSelectable(bool selectable)
		{
			this.selectable = selectable;
		}

		[global::IKVM.Attributes.LineNumberTable(77)]
		public virtual string getActionClass()
		{
			return this.actionClass;
		}

		[global::IKVM.Attributes.LineNumberTable(85)]
		public virtual string getText()
		{
			return this.text;
		}

		[global::IKVM.Attributes.LineNumberTable(93)]
		public virtual string getIconPath()
		{
			return this.iconPath;
		}

		[global::IKVM.Attributes.LineNumberTable(101)]
		public virtual string getToolTipMessage()
		{
			return this.toolTipMessage;
		}

		[global::IKVM.Attributes.LineNumberTable(109)]
		public virtual string getActionCommand()
		{
			return this.actionCommand;
		}

		[global::IKVM.Attributes.LineNumberTable(117)]
		public virtual bool isSelectable()
		{
			return this.selectable;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 111, 162, 105,
			140, 111
		})]
		public virtual void addActionProperty(string key, string value)
		{
			// The map is created lazily on the first call, so an extension with no properties
			// holds no map at all.
			if (this.actionProperties == null)
			{
				this.actionProperties = new global::java.util.Properties();
			}
			// A repeated key overwrites the earlier value. java.util.Properties rejects a null key
			// or a null value with a NullPointerException.
			this.actionProperties.setProperty(key, value);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(138)]
		public virtual global::java.util.Properties getActionProperties()
		{
			// Before any property is added, each call returns a new empty Properties, so writes to
			// it are lost. Once a property exists, the stored map itself is returned, and changes
			// a caller makes to it persist.
			return (this.actionProperties != null) ? this.actionProperties : new global::java.util.Properties();
		}
	}
}
