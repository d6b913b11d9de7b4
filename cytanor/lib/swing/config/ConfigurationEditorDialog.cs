/*
 * Shows a CompositeConfigurationEditor inside a simple dialog and keeps the dialog's OK button,
 * help button and description header in step with that editor. Every public constructor passes the
 * title, the owner (a Frame or a Dialog), an optional property key and an icon to the base. It
 * then calls init before setEditor. init creates the EditorListener and setEditor registers that
 * listener on the editor, so the reverse order would register null. After that, validation events
 * decide whether OK is enabled, and property events refresh the header from the editor's large
 * icon, name and description.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.swing.api;
using cytanor.lib.swing.@event;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.beans;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.config
{
	[SourceFile("ConfigurationEditorDialog.java")]
	[Serializable]
	public class ConfigurationEditorDialog : cytanor.lib.swing.dialog.SimpleDialog
	{
		[HideFromJava]
		protected ConfigurationEditorDialog(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 110
		})]
		private void init()
		{
			// One listener object serves both event kinds and keeps the dialog, so through it the
			// listener reaches the editor field.
			this.listener = new ConfigurationEditorDialog.EditorListener(this);
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 98, 136, 156, 109, 147, 148
		})]
		private void setEditor(CompositeConfigurationEditor cce)
		{
			// Stored before the listener is registered or called, because propertyChange reads the
			// editor through dialog.editor.
			this.editor = cce;
			// The editor's component goes into the controls panel under the "Center" constraint.
			base.getControlsPanel().add(this.editor.getComponent(), "Center");
			// The first OK state comes from the editor's own input check, since no validation
			// event has fired yet; later validationChanged events take over.
			this.setOkEnabled(cce.isValidInput());
			// Help stays disabled when the editor offers no help (null).
			this.setHelpEnabled(cce.getHelp() != null);
			this.editor.addValidationListener(this.listener);
			this.editor.addPropertyChangeListener(this.listener);
			// Calling the handler with null fills the header at once; propertyChange never reads
			// its event, so null is accepted.
			this.listener.propertyChange(null);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 108, 103, 106
		})]
		public ConfigurationEditorDialog(string title, Frame frame, CompositeConfigurationEditor editor)
			: base(title, frame, null)
		{
			this.init();
			this.setEditor(editor);
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 98, 108, 103, 107
		})]
		public ConfigurationEditorDialog(string title, Frame frame, Icon icon, CompositeConfigurationEditor editor)
			: base(title, frame, icon)
		{
			this.init();
			this.setEditor(editor);
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 98, 110, 103, 107
		})]
		public ConfigurationEditorDialog(string title, Frame frame, string propkey, Icon icon, CompositeConfigurationEditor editor)
			: base(title, frame, propkey, icon)
		{
			this.init();
			this.setEditor(editor);
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 162, 108, 103, 106
		})]
		public ConfigurationEditorDialog(string title, Dialog dialog, CompositeConfigurationEditor editor)
			: base(title, dialog, null)
		{
			this.init();
			this.setEditor(editor);
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 130, 108, 103, 107
		})]
		public ConfigurationEditorDialog(string title, Dialog dialog, Icon icon, CompositeConfigurationEditor editor)
			: base(title, dialog, icon)
		{
			this.init();
			this.setEditor(editor);
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 130, 110, 103, 107
		})]
		public ConfigurationEditorDialog(string title, Dialog dialog, string propkey, Icon icon, CompositeConfigurationEditor editor)
			: base(title, dialog, propkey, icon)
		{
			this.init();
			this.setEditor(editor);
		}

		private ConfigurationEditorDialog.EditorListener listener;

		private CompositeConfigurationEditor editor;

		[Implements(new string[]
		{
			"cytanor.lib.swing.event.ValidationListener",
			"java.beans.PropertyChangeListener"
		})]
		[InnerClass(null, Modifiers.Private)]
		internal class EditorListener : java.lang.Object, ValidationListener, EventListener, PropertyChangeListener
		{
			[LineNumberTable(151)]
			internal EditorListener(ConfigurationEditorDialog dialog)
			{
				this.dialog = dialog;
			}

			[LineNumberTable(new byte[]
			{
				159, 103, 130, 122
			})]
			public virtual void validationChanged(ValidationEvent evt)
			{
				// A null message counts as valid input: OK is enabled exactly when the event
				// carries no message.
				this.dialog.setOkEnabled(evt.getMessage() == null);
			}

			[LineNumberTable(new byte[]
			{
				159, 101, 130, 109, 113, 113, 235, 61,
				232, 69
			})]
			public virtual void propertyChange(PropertyChangeEvent evt)
			{
				// Ignores which property changed and rebuilds the whole header, so every property
				// event from the editor, and the null call in setEditor, give the same result.
				this.dialog.setDescription(this.dialog.editor.getLargeIcon(), this.dialog.editor.getEditorName(), this.dialog.editor.getDescription());
			}

			internal ConfigurationEditorDialog dialog;
		}
	}
}
