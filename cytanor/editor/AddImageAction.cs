/*
 * A Swing action lets the user pick an image file and hands it to the editor's transfer handler,
 * which imports it over the current selection. When invoked, it finds the target text component,
 * either through the inherited getHtmlEditor lookup or by climbing parents and popup invokers. It
 * gives error feedback unless that component's transfer handler is a SolrivikHtmlTransferHandler.
 * The static lastDir carries the chooser's folder from one successful import to the next, across
 * all instances, and the nested filter limits the chooser to the extensions in IMAGE_TYPES.
 */
using System;
using cytanor.html;
using cytanor.html.actions;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.filechooser;
using javax.swing.text;
using File = java.io.File;

namespace cytanor.editor
{
	[Serializable]
	public class AddImageAction : SolrivikHtmlAction
	{
		private const long serialVersionUID = 1L;

		/// <summary>
		/// Shared by every instance, and updated only after a readable regular file has been
		/// imported, so the next dialog opens in that file's folder.
		/// </summary>
		private static File lastDir;

		public AddImageAction()
			: base("addimage")
		{
			putValue("ShortDescription", HtmlEditorUtils.getTranslation("addimage"));
			putValue("Name", HtmlEditorUtils.getTranslation("addimage"));
			putValue("SmallIcon", HtmlEditorUtils.getResourceImage("addimage.gif"));
			putValue("AcceleratorKey", KeyStroke.getKeyStroke(KeyEvent.VK_G, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK));
		}

		public override bool isEnabled()
		{
			// When a security manager exists and refuses read access to user.home, the action
			// reports itself disabled whatever the base state is.
			if (java.lang.System.getSecurityManager() != null)
			{
				try
				{
					java.lang.System.getSecurityManager().checkPropertyAccess("user.home");
					return base.isEnabled();
				}
				catch (java.lang.Exception)
				{
					return false;
				}
			}
			return base.isEnabled();
		}

		public override void setEnabled(bool newValue)
		{
			// Only a SecurityException forces the disabled state here; any other exception from
			// the check propagates, unlike isEnabled, which catches every java.lang.Exception.
			try
			{
				if (java.lang.System.getSecurityManager() != null)
				{
					java.lang.System.getSecurityManager().checkPropertyAccess("user.home");
				}
				base.setEnabled(newValue);
			}
			catch (java.lang.SecurityException)
			{
				base.setEnabled(false);
			}
		}

		public override void actionPerformed(ActionEvent e)
		{
			object source = e.getSource();
			if (source is Component)
			{
				Component component = (Component)source;
				JTextComponent jTextComponent = getHtmlEditor(e);
				if (jTextComponent == null && component is Container)
				{
					Container container = (Container)component;
					// A popup menu's parent is not the component that opened it, so the climb
					// jumps to the invoker instead. It stops at a BaseEditor or JTextComponent, at
					// the top of the hierarchy, or when an invoker is not a Container.
					while (container != null && !(container is BaseEditor) && !(container is JTextComponent))
					{
						if (container is JPopupMenu)
						{
							Component invoker = ((JPopupMenu)container).getInvoker();
							if (invoker is Container)
							{
								container = (Container)invoker;
							}
							else
							{
								container = null;
							}
						}
						else
						{
							if (container.getParent() == null)
							{
								break;
							}
							container = container.getParent();
						}
					}
					// If the climb ended on some other top-level container, neither branch matches
					// and jTextComponent stays null, which leads to the error feedback below.
					if (container != null && container is BaseEditor)
					{
						jTextComponent = ((BaseEditor)container).getEditor();
					}
					if (container != null && container is JTextComponent)
					{
						jTextComponent = (JTextComponent)container;
					}
				}
				if (jTextComponent == null || !(jTextComponent.getTransferHandler() is SolrivikHtmlTransferHandler))
				{
					UIManager.getLookAndFeel().provideErrorFeedback(null);
					return;
				}
				JFileChooser jFileChooser = new JFileChooser();
				if (lastDir != null)
				{
					jFileChooser.setCurrentDirectory(lastDir);
				}
				jFileChooser.setAcceptAllFileFilterUsed(false);
				jFileChooser.setDialogTitle(HtmlEditorUtils.getTranslation("addimage"));
				// Dialog type 0 is OPEN_DIALOG and selection mode 2 is FILES_AND_DIRECTORIES;
				// directories can be chosen, but the check after approval imports only regular
				// files.
				jFileChooser.setDialogType(0);
				jFileChooser.setMultiSelectionEnabled(false);
				jFileChooser.setFileSelectionMode(2);
				jFileChooser.setFileFilter(new ImageFileFilter());
				// The dialog is centred on the nearest enclosing JScrollPane, or on the topmost
				// ancestor if there is none.
				Container container2 = jTextComponent;
				while (container2 != null && !(container2 is JScrollPane) && container2.getParent() != null)
				{
					container2 = container2.getParent();
				}
				int num = jFileChooser.showOpenDialog(container2);
				SolrivikHtmlTransferHandler solrivikHtmlTransferHandler = (SolrivikHtmlTransferHandler)jTextComponent.getTransferHandler();
				// 0 is APPROVE_OPTION; cancelling or an error leaves the document and lastDir
				// untouched.
				if (num == 0)
				{
					File selectedFile = jFileChooser.getSelectedFile();
					if (selectedFile != null && selectedFile.exists() && selectedFile.canRead() && selectedFile.isFile())
					{
						Caret caret = jTextComponent.getCaret();
						// Mark and dot are ordered so the range runs low to high whichever way the
						// selection was made: dot 10 with mark 4 imports over 4..10, and with no
						// selection both are equal.
						int num2 = Math.Max(caret.getMark(), caret.getDot());
						int num3 = Math.Min(caret.getMark(), caret.getDot());
						solrivikHtmlTransferHandler.importFile(selectedFile, jTextComponent.getDocument(), num3, num2, false, true);
						File parentFile = selectedFile.getParentFile();
						if (parentFile != null)
						{
							lastDir = parentFile;
						}
					}
				}
			}
		}

		/// <summary>
		/// Directories always pass so the user can navigate. A file passes only if the text after
		/// its last dot, lowercased, is in IMAGE_TYPES, so "photo.PNG" passes when the set holds
		/// "png", while "png" or ".png" fail because there is no dot past index 0.
		/// </summary>
		private class ImageFileFilter : FileFilter
		{
			public override string getDescription()
			{
				// The TreeSet sorts the types, which are then upper-cased and joined with commas;
				// types {jpg, gif} give the translation followed by " (GIF, JPG)".
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(HtmlEditorUtils.getTranslation("imagefiles"));
				stringBuffer.append(" (");
				int num = 0;
				TreeSet treeSet = new TreeSet();
				treeSet.addAll(SolrivikHtmlTransferHandler.IMAGE_TYPES);
				Iterator iterator = treeSet.iterator();
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					if (num > 0)
					{
						stringBuffer.append(", ");
					}
					stringBuffer.append(text.ToUpperInvariant());
					num++;
				}
				stringBuffer.append(")");
				return stringBuffer.toString();
			}

			public override bool accept(File f)
			{
				if (f.isDirectory())
				{
					return true;
				}
				if (f.isFile())
				{
					string text = f.getName();
					int num = text.LastIndexOf('.');
					if (num > 0)
					{
						string text2 = text.Substring(num + 1);
						if (SolrivikHtmlTransferHandler.IMAGE_TYPES.contains(text2.ToLower()))
						{
							return true;
						}
					}
				}
				return false;
			}
		}
	}
}
