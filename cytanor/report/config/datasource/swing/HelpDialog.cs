/*
 * Shows a localized HTML help chapter in a modal Swing dialog. ShowHelp builds the dialog,
 * resolves the chapter to a classpath resource with locale fallbacks, and then either reports a
 * missing topic or passes the URL to showPage. During construction the dialog registers itself on
 * the editor's "page" property, so propertyChange sets the title once a page is loaded. Closing
 * the dialog, by button or window, disposes it.
 */
using System;

namespace cytanor.report.config.datasource.swing
{
	/// <summary>
	/// This class shows a specific help topic, specified by its chapter name,
	/// in the swing environment as a modal dialog. <br>
	/// The title of the dialog will also be taken from the html file by showing the title
	/// parameter of the AbstractDocument. For this to work, the file needs a &lt;title&gt;
	/// element in its &lt;head&gt; element.
	/// </summary>
	[Serializable]
	public class HelpDialog : global::javax.swing.JDialog, global::java.beans.PropertyChangeListener
	{
		private cytanor.report.config.datasource.swing.DialogUtils utils;

		private global::javax.swing.JEditorPane editorPane;

		private global::javax.swing.JButton closeButton;

		/// <summary>
		/// True makes the dialog modal over its owner; the fields are set before initComponents,
		/// which wires the editor pane and close button.
		/// </summary>
		public HelpDialog(javax.swing.JDialog jd) : base(jd, true)
		{
			this.utils = cytanor.report.config.datasource.swing.DialogUtils.getInstance(java.util.Locale.getDefault());
			this.editorPane = new global::javax.swing.JEditorPane();
			global::System.String text = this.utils.getMsg("close", new object[] { });
			this.closeButton = new global::javax.swing.JButton(text);
			this.initComponents();
		}

		/// <summary>
		/// Because the dialog is modal, setVisible blocks until it is disposed. If loading fails,
		/// the message is shown as an error (JOptionPane type 0) titled with the URL, and the
		/// dialog is disposed without ever being shown.
		/// </summary>
		private void showPage(global::java.net.URL url)
		{
			try
			{
				this.editorPane.setPage(url);
			}
			catch (global::java.io.IOException iex)
			{
				global::cytanor.report.BaseUtils.printStackTrace(iex);
				global::javax.swing.JOptionPane.showMessageDialog(this.getOwner(), iex.getMessage(), java.lang.String
					.valueOf(url), 0);
				this.dispose();
				return;
			}
			this.setVisible(true);
		}

		private void initComponents()
		{
			this.editorPane.setEditable(false);
			global::javax.swing.JScrollPane cenScpanel = new global::javax.swing.JScrollPane(this.editorPane);
			global::java.awt.Container aContainer2 = this.getContentPane();
			global::System.String text = "Center";
			aContainer2.@add(cenScpanel, text);
			// Alignment 2 is FlowLayout.RIGHT, so the close button sits at the panel's right edge
			// with 10-pixel gaps.
			int alignment = 2;
			int hgapIn = 10;
			int vgapIn = 10;
			global::System.Object context = new global::java.awt.FlowLayout(alignment, hgapIn, vgapIn);
			global::System.Object buttonsPanel = new global::javax.swing.JPanel((global::java.awt.LayoutManager)context);
			cytanor.report.config.datasource.swing.HelpDialog.CloseActionListener aListener = new cytanor.report.config.datasource.swing.HelpDialog.CloseActionListener(this);
			this.closeButton.addActionListener(aListener);
			global::java.awt.Component comp = (global::java.awt.Component)buttonsPanel;
			((javax.swing.JPanel)comp).add(this.closeButton);
			global::java.awt.Container aContainer = this.getContentPane();
			global::System.Object constraints = "South";
			((global::java.awt.Container)aContainer).add((global::java.awt.Component)buttonsPanel, (global::System.Object
				)constraints);
			// Closing the window disposes the dialog, just like the close button; ShowHelp builds
			// a new dialog on each call.
			this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
			global::javax.swing.JEditorPane comp2 = this.editorPane;
			global::java.awt.Dimension dimensionIn = new global::java.awt.Dimension(600, 500);
			comp2.setPreferredSize(dimensionIn);
			cytanor.lib.swing.LaF.center((global::java.awt.Window)(object)this);
			this.editorPane.addPropertyChangeListener("page", this);
		}

		/// <summary>
		/// Tries three resource names with Class.getResource on this class, most specific first:
		/// for chapter "setup" under a de_DE locale, setup_de_DE.html, then setup_de.html, then
		/// setup.html. If none exists, an info message names the topic and the unused dialog is
		/// disposed.
		/// </summary>
		public static void ShowHelp(javax.swing.JDialog jd, global::System.String chapter)
		{
			global::cytanor.report.config.datasource.swing.HelpDialog cclHelpDialog = new global::cytanor.report.config.datasource.swing.HelpDialog(jd);
			global::java.lang.Class class2 = global::java.lang.Object.instancehelper_getClass(cclHelpDialog);
			global::java.util.Locale locale = global::java.util.Locale.getDefault();
			global::System.String url = new global::java.lang.StringBuilder().append(chapter).append("_").append(locale.getLanguage
				()).append("_").append(locale.getCountry()).append(".html").toString();
			global::java.net.URL page = class2.getResource(url);
			if (null == page)
			{
				url = new global::java.lang.StringBuilder().append(chapter).append("_").append(locale.getLanguage
					()).append(".html").toString();
				page = class2.getResource(url);
			}
			if (null == page)
			{
				url = new global::java.lang.StringBuilder().append(chapter).append(".html").toString
					();
				page = class2.getResource(url);
			}
			if (null == page)
			{
				cytanor.report.config.datasource.swing.DialogUtils.getInstance(java.util.Locale.getDefault()).showInfo
					(jd, new global::java.lang.StringBuilder().append("Topic '"
					).append(chapter).append("' not found.").toString(), new object[0]);
				cclHelpDialog.dispose();
			}
			else
			{
				cclHelpDialog.showPage(page);
			}
		}

		/// <summary>
		/// Ignores every property except "page"; reads the HTML title stored on the loaded document
		/// and prefixes it with the localized "help" text and ": ".
		/// </summary>
		public virtual void propertyChange(global::java.beans.PropertyChangeEvent e)
		{
			if ("page".Equals(e.getPropertyName()))
			{
				javax.swing.text.Document aDocument = this.editorPane.getDocument();
				global::System.Object str = ((javax.swing.text.AbstractDocument)aDocument).getProperty("title");
				global::System.String value = new global::java.lang.StringBuilder().append(this.utils
					.getMsg("help", new object[] { })).append(": ").append(str).toString();
				this.setTitle(value);
			}
		}

		/// <summary>
		/// Disposes its dialog on click, which also ends the blocking setVisible call in showPage.
		/// </summary>
		internal class CloseActionListener : global::java.lang.Object, global::java.awt.@event.ActionListener
		{
			internal global::cytanor.report.config.datasource.swing.HelpDialog dialog;

			internal CloseActionListener(cytanor.report.config.datasource.swing.HelpDialog dialog)
			{
				this.dialog = dialog;
			}

			public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
			{
				this.dialog.dispose();
			}
		}
	}
}
