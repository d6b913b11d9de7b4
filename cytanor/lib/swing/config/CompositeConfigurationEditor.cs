/*
 * Combines several configuration editors into one card-layout panel that shows one of them at a
 * time, while validation and commit cover all of them. Editors go into editorList and their names
 * into nameList at the same positions, so an index found in one list also selects the matching
 * entry in the other. currentIndex picks the shown editor, and the name, description, help and
 * icon getters all forward to that editor. Validation listeners are held by a shared mediator that
 * every added editor also joins. Each editor must also be a JComponent, because it is cast and
 * added as a card under its editor name.
 */
using System;
using System.Runtime.Serialization;
using cytanor.lib.swing.api;
using cytanor.lib.swing.@event;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using javax.swing;

namespace cytanor.lib.swing.config
{
	[Implements(new string[]
	{
		"cytanor.lib.swing.config.ConfigurationEditor"
	})]
	[SourceFile("CompositeConfigurationEditor.java")]
	[Serializable]
	public class CompositeConfigurationEditor : JPanel, ConfigurationEditor, cytanor.lib.swing.api.ValidatingEditor
	{
		[HideFromJava]
		protected CompositeConfigurationEditor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			87,
			130,
			111
		})]
		public virtual void addValidationListener(ValidationListener l)
		{
			this.mediator.addValidationListener(l);
		}

		[LineNumberTable(174)]
		public virtual JComponent getComponent()
		{
			return this;
		}

		[LineNumberTable(198)]
		public virtual string getHelp()
		{
			return this.getCurrentEditor().getHelp();
		}

		[LineNumberTable(new byte[]
		{
			159, 83, 130, 113, 115, 105, 227, 61,
			231, 70
		})]
		public virtual bool isValidInput()
		{
			// Stops at the first editor that reports invalid input; with no editors the loop is
			// skipped and the result is true.
			for (int i = 0; i < this.editorList.size(); i++)
			{
				if (!((ConfigurationEditor)this.editorList.get(i)).isValidInput())
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 110, 103, 106
		})]
		public CompositeConfigurationEditor(ConfigurationEditor[] editors) : base(new CardLayout())
		{
			// init must run first, because addConfigurationEditor relies on the lists and the
			// mediator that init creates.
			this.init();
			this.initEditors(editors);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 98, 104, 109, 108, 108
		})]
		private void init()
		{
			this.currentIndex = 0;
			this.mediator = new CompositeValidatingMediator(this);
			this.editorList = new ArrayList();
			this.nameList = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 114, 104, 42, 167, 124
		})]
		private void initEditors(ConfigurationEditor[] editors)
		{
			// The cast works because the base constructor was given a CardLayout and nothing
			// replaces it.
			this.cardLayout = (CardLayout)this.getLayout();
			for (int i = 0; i < editors.Length; i++)
			{
				this.addConfigurationEditor(editors[i]);
			}
			// Shows the first card, since currentIndex is 0 here; an empty array fails at this
			// index.
			this.cardLayout.show(this, editors[this.currentIndex].getEditorName());
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 110, 109, 115, 115
		})]
		public virtual void addConfigurationEditor(ConfigurationEditor editor)
		{
			// Appending to both lists in the same call keeps their positions aligned, which
			// showEditor depends on when it turns a name into an editor index.
			this.editorList.add(editor);
			this.mediator.addValidatingEditor(editor);
			this.add((JComponent)editor, editor.getEditorName());
			this.nameList.add(editor.getEditorName());
		}

		[LineNumberTable(98)]
		private ConfigurationEditor getCurrentEditor()
		{
			// Fails when no editors remain, so every forwarding getter needs at least one editor.
			return (ConfigurationEditor)this.editorList.get(this.currentIndex);
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 130, 115
		})]
		public CompositeConfigurationEditor(ConfigurationEditor editor) : this(new ConfigurationEditor[]
		{
			editor
		})
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			162,
			114,
			110
		})]
		public virtual string[] getEditorNames()
		{
			// The caller gets a fresh array, so changing it leaves nameList untouched.
			string[] result = new string[this.nameList.size()];
			this.nameList.toArray(result);
			return result;
		}

		[LineNumberTable(107)]
		public virtual int getEditorCount()
		{
			return this.editorList.size();
		}

		[LineNumberTable(118)]
		public virtual ConfigurationEditor getEditor(int idx)
		{
			return (ConfigurationEditor)this.editorList.get(idx);
		}

		[LineNumberTable(new byte[]
		{
			159, 108, 162, 109, 109, 110, 115
		})]
		public virtual void remConfigurationEditor(ConfigurationEditor editor)
		{
			// The position is read before removal so that currentIndex can be shifted afterwards.
			int index = this.editorList.indexOf(editor);
			this.remove((JComponent)editor);
			this.mediator.remValidatingEditor(editor);
			this.editorList.remove(editor);
			this.nameList.remove(editor.getEditorName());
			// Example: with editors A, B, C and currentIndex 2 (C), removing A at index 0 moves C
			// to index 1, so currentIndex drops to 1. Removing C instead leaves currentIndex 2
			// past the new size 2, so it falls back to 0.
			if (index != -1 && index < this.currentIndex)
			{
				this.currentIndex--;
			}
			else if (this.currentIndex >= this.editorList.size())
			{
				this.currentIndex = 0;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			105,
			162,
			109,
			115,
			106,
			110,
			144
		})]
		public virtual void showEditor(string editorname)
		{
			// The old name is read before the index changes, because the event reports it; with no
			// editors this call fails.
			string oldName = this.getCurrentEditor().getEditorName();
			int index = this.nameList.indexOf(editorname);
			// An unknown name leaves the shown card, currentIndex and listeners untouched.
			if (index != -1)
			{
				this.currentIndex = index;
				this.cardLayout.show(this, editorname);
				this.firePropertyChange("compositeconfigurationeditor.editorchange", oldName, editorname);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 66, 113, 55, 167
		})]
		public virtual void commit()
		{
			// Commits every editor in list order, not only the one on screen.
			for (int i = 0; i < this.editorList.size(); i++)
			{
				((ConfigurationEditor)this.editorList.get(i)).commit();
			}
		}

		[LineNumberTable(182)]
		public virtual string getDescription()
		{
			return this.getCurrentEditor().getDescription();
		}

		[LineNumberTable(190)]
		public virtual string getEditorName()
		{
			return this.getCurrentEditor().getEditorName();
		}

		[LineNumberTable(206)]
		public virtual Icon getLargeIcon()
		{
			return this.getCurrentEditor().getLargeIcon();
		}

		[LineNumberTable(214)]
		public virtual Icon getSmallIcon()
		{
			return this.getCurrentEditor().getSmallIcon();
		}

		[LineNumberTable(new byte[]
		{
			159, 85, 130, 111
		})]
		public virtual void remValidationListener(ValidationListener l)
		{
			this.mediator.remValidationListener(l);
		}

		private CompositeValidatingMediator mediator;

		private CardLayout cardLayout;

		// Property name that showEditor fires, with the previous and new editor names as the old
		// and new values.
		public const string PROP_EDITORCHANGE = "compositeconfigurationeditor.editorchange";

		private List editorList;

		private List nameList;

		private int currentIndex;
	}
}
