/*
 * Shows an error as a modal Swing dialog with an icon, an optional error number, a message pane
 * and a details panel holding the stack trace, which starts hidden. The static showError overloads
 * pick a ViewerContext and an owner window, then call a private constructor, which calls one of
 * the InitDialog overloads. The exception overload of InitDialog pulls the code, message, trace
 * and server facts out of the throwable, then calls the string overload, which builds the layout.
 * The string overload also fills errorProperties, the store that the support-mail and more-info
 * actions later read from in actionPerformed.
 */
using System;
using cytanor.error;
using java.awt;
using java.awt.@event;
using java.io;
using java.net;
using java.util;
using javax.swing;
using javax.swing.@event;
using javax.swing.text;

namespace cytanor.viewer
{
    /// <summary>
    /// The dialog is its own ActionListener: OK, the details toggle and both clickable labels all
    /// route into actionPerformed, which tells them apart by event source.
    /// </summary>
    public sealed class JErrorDialog : JDialog, ActionListener
    {
        #region Fields

        private JButton ok;
        private JButton detailsButton;
        private JPanel detailsPanel;
        /// <summary>
        /// Keys written here include message, stacktrace, errnumber and, for a ViewerException,
        /// server details; the support mail and the more-info request both read from it.
        /// </summary>
        private Properties errorProperties;
        private Component parentComponent;
        /// <summary>
        /// Kept so the details toggle can change this pane's GridBag weight and the scroll reset
        /// can move it back to the top.
        /// </summary>
        private JScrollPane messageScrollPane;
        private ViewerContext viewerContext;
        /// <summary>
        /// Set only on the exception path, and before the layout is built, because InitDialog
        /// checks it to decide whether to add the support link; on the plain-string path it stays
        /// null.
        /// </summary>
        private string supportEmail;
        private ClickableLabel supportLink;
        private ClickableLabel moreInfoLink;

        #endregion Fields

        #region Methods

        #region showError

        /// <summary>
        /// Uses the localized generic error title, then takes the exception path.
        /// </summary>
        public static void showError(Component parent, Exception th)
        {

            JErrorDialog.showError(parent, cytanor.viewer.i18n.Messages.getMsg("errordialog.error"), th);
            return;
        }

        /// <summary>
        /// A SwingReportViewer parent lends its own viewer context; any other parent gets a new
        /// SwingViewerContext wrapped around it.
        /// </summary>
        public static void showError(Component parent, string title, string message, string detailData)
        {
            ViewerContext context;
            if (parent is SwingReportViewer)
            {
                context = ((SwingReportViewer)parent).getViewerContext();
            }
            else
            {
                context = new SwingViewerContext(parent);
            }

            // The owner window is cast to Frame when it is one and otherwise to Dialog, because
            // the two JDialog base constructors take different owner types.
            Window ownerWindow = ViewerHelpers.GetOwnerWindow(parent);
            if (ownerWindow is Frame)
            {
                new JErrorDialog(context, parent, (Frame)ownerWindow, title, message, detailData).setVisible(true);
            }
            else
            {
                new JErrorDialog(context, parent, (Dialog)ownerWindow, title, message, detailData).setVisible(true);
            }
        }

        /// <summary>
        /// Same context and owner choice as the string overload, but the dialog takes its text from
        /// the exception.
        /// </summary>
        public static void showError(Component parent, string title, Exception th)
        {
            ViewerContext context;
            if (parent is SwingReportViewer)
            {
                context = ((SwingReportViewer)parent).getViewerContext();
            }
            else
            {
                context = new SwingViewerContext(parent);
            }

            Window ownerWindow = ViewerHelpers.GetOwnerWindow(parent);
            if (ownerWindow is Frame)
            {
                new JErrorDialog(context, parent, (Frame)ownerWindow, title, th).setVisible(true);
            }
            else
            {
                new JErrorDialog(context, parent, (Dialog)ownerWindow, title, th).setVisible(true);
            }
        }

        /// <summary>
        /// Supplies the localized generic error title and forwards to the four-argument overload.
        /// </summary>
        public static void showError(Component parent, string message, string detailData)
        {

            JErrorDialog.showError(parent, cytanor.viewer.i18n.Messages.getMsg("errordialog.error"), message, detailData);
            return;
        }

        #endregion

        /// <summary>
        /// The third argument makes the dialog modal. An error number of 0 means the dialog shows
        /// no number row.
        /// </summary>
        private JErrorDialog(ViewerContext localViewerContext, Component paramComponent, Dialog paramDialog, string paramString1, string paramString2, string paramString3)
            : base(paramDialog, paramString1, true)
        {
            this.viewerContext = localViewerContext;
            this.parentComponent = paramComponent;
            this.InitDialog(0, paramString2, paramString3);
            return;
        }

        private JErrorDialog(ViewerContext localViewerContext, Component paramComponent, Dialog paramDialog, string paramString, Exception paramThrowable)
            : base(paramDialog, paramString, true)
        {
            this.viewerContext = localViewerContext;
            this.parentComponent = paramComponent;
            this.InitDialog(paramThrowable);
            return;
        }

        /// <summary>
        /// Unlike the Dialog-owned constructors, the Frame-owned ones also give the dialog the
        /// component name "errordialog".
        /// </summary>
        private JErrorDialog(ViewerContext localViewerContext, Component paramComponent, Frame paramFrame, string paramString1, string paramString2, string paramString3)
            : base(paramFrame, paramString1, true)
        {
            this.viewerContext = localViewerContext;
            this.parentComponent = paramComponent;
            this.setName("errordialog");
            this.InitDialog(0, paramString2, paramString3);
            return;
        }

        private JErrorDialog(ViewerContext localViewerContext, Component paramComponent, Frame paramFrame, string paramString, Exception paramThrowable)
            : base(paramFrame, paramString, true)
        {
            this.viewerContext = localViewerContext;
            this.parentComponent = paramComponent;
            this.setName("errordialog");
            this.InitDialog(paramThrowable);
            return;
        }

        /// <summary>
        /// Builds the whole layout in a GridBagLayout. The icon spans rows 1 to 3 in column 1, the
        /// error number sits in row 1, the description label in row 3, the message in row 4, the
        /// buttons in row 5 and the hidden details panel in row 6.
        /// </summary>
        private void InitDialog(int paramInt, string paramString1, string paramString2)
        {
            this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
            // Input map 2 is WHEN_IN_FOCUSED_WINDOW, so Escape closes the
            // dialog whichever child has focus.
            javax.swing.KeyStroke localKeyStroke1 = javax.swing.KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0);
            this.getRootPane().getInputMap(2).put(localKeyStroke1, "escape");
            this.getRootPane().getActionMap().put("escape", new JErrorDialog.CloseAction(this));
            Container localContainer = this.getContentPane();
            localContainer.setLayout(new GridBagLayout());
            Insets localInsets = new Insets(8, 8, 0, 8);
            // Only non-null values are stored, so readers of these properties fall back to their
            // defaults when a value is absent.
            this.errorProperties = new Properties();
            if (paramString1 != null)
            {
                this.errorProperties.setProperty("message", paramString1);
            }

            if (paramString2 != null)
            {
                this.errorProperties.setProperty("stacktrace", paramString2);
            }

            // Null text becomes empty from here on, so the html check and the details-button test
            // below never see null.
            string str1 = this.NullToEmpty(paramString1);
            string str2 = this.NullToEmpty(paramString2);
            JLabel localJLabel = new JLabel();
            Icon localIcon = UIManager.getIcon("OptionPane.errorIcon");
            // The icon label is added only if the look and feel supplies a nonzero-sized error
            // icon; the plain label made above still acts as the colour source for the text area.
            if ((localIcon != null) && (localIcon.getIconHeight() > 0) && (localIcon.getIconWidth() > 0))
            {
                localJLabel = new JLabel(localIcon);
                localContainer.add(localJLabel, new GridBagConstraints(1, 1, 1, 3, 0.0D, 0.0D, 11, 0, localInsets, 0, 0));
            }

            // A code of 0 counts as no code, so neither the label pair nor the errnumber property
            // is added. For example, a code of 42 adds "Error:" and "42" to row 1 and stores
            // errnumber=42.
            if (paramInt != 0)
            {
                this.errorProperties.setProperty("errnumber", java.lang.String.valueOf(paramInt));
                localContainer.add(new JLabel(cytanor.viewer.i18n.Messages.getMsg("errordialog.error") + ":"), new GridBagConstraints(2, 1, 1, 1, 0.0D, 0.0D, 17, 0, localInsets, 0, 0));
                localContainer.add(new JLabel(java.lang.String.valueOf(paramInt)), new GridBagConstraints(3, 1, 1, 1, 0.0D, 0.0D, 17, 0, localInsets, 0, 0));
            }

            localContainer.add(new JLabel(cytanor.viewer.i18n.Messages.getMsg("description") + ":"), new GridBagConstraints(2, 3, 2, 1, 0.0D, 0.0D, 17, 0, localInsets, 0, 0));
            // Messages that start with "<html>" are rendered as HTML in a fixed 500x180 pane with
            // clickable links; all other text goes into a word-wrapping plain text area.
            if (str1.StartsWith("<html>"))
            {
                JEditorPane localJEditorPane = new JEditorPane();
                localJEditorPane.setEditable(false);
                localJEditorPane.setContentType("text/html");
                localJEditorPane.setPreferredSize(new Dimension(500, 180));
                localJEditorPane.addHyperlinkListener(new JErrorDialog.HyperlinkHandler(this));
                // Tells the HTML kit to ignore any charset meta tag in the message, so the text
                // set just below is shown as is rather than causing the document to be reloaded.
                localJEditorPane.getDocument().putProperty("IgnoreCharsetDirective", java.lang.Boolean.TRUE);
                localJEditorPane.setText(str1);
                // Long lines wrap or are clipped instead of scrolling sideways.
                this.messageScrollPane = new JScrollPane(localJEditorPane, ScrollPaneConstants.__Fields.VERTICAL_SCROLLBAR_AS_NEEDED, ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_NEVER);
            }
            else
            {
                JTextArea localJTextArea = new JTextArea();
                localJTextArea.setLineWrap(true);
                localJTextArea.setWrapStyleWord(true);
                localJTextArea.setText(str1);
                localJTextArea.setEditable(false);
                // Giving the text area a label's background makes the message look like a label
                // instead of an input field.
                localJTextArea.setBackground(localJLabel.getBackground());
                localJTextArea.setRows(5);
                localJTextArea.setColumns(45);
                localJTextArea.setFont(UIManager.getFont("OptionPane.messageFont"));
                this.messageScrollPane = new JScrollPane(localJTextArea, ScrollPaneConstants.__Fields.VERTICAL_SCROLLBAR_AS_NEEDED, ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_NEVER);
                this.messageScrollPane.setBorder(null);
            }

            // The message pane has weight 1 in both directions, so it takes extra space while the
            // details panel is hidden; the details toggle changes this.
            localContainer.add(this.messageScrollPane, new GridBagConstraints(1, 4, 3, 1, 1.0D, 1.0D, 10, 1, localInsets, 0, 0));

            JPanel localJPanel1 = new JPanel();
            localJPanel1.setLayout(new FlowLayout(FlowLayout.RIGHT, 8, 8));
            // The 80-pixel left inset keeps the right-aligned button row clear of the icon column.
            localContainer.add(localJPanel1, new GridBagConstraints(1, 5, 3, 1, 0.0D, 0.0D, 13, 0, new Insets(0, 80, 0, 0), 0, 0));

            this.ok = new JButton(cytanor.viewer.i18n.Messages.getMsg("ok"));
            this.ok.addActionListener(this);
            this.ok.setRequestFocusEnabled(true);
            this.ok.setName("lib.solrivik.ok");
            localJPanel1.add(this.ok);
            // As the root pane's default button, OK is fired by Enter.
            this.getRootPane().setDefaultButton(this.ok);

            this.detailsButton = new JButton(cytanor.viewer.i18n.Messages.getMsg("errordialog.details") + " >>");
            this.detailsButton.addActionListener(this);
            // Details can only be opened when there is non-blank trace text.
            this.detailsButton.setEnabled(str2.Trim().Length > 0);
            localJPanel1.add(this.detailsButton);
            JTextArea localJTextArea1 = new JTextArea();
            // The stack trace uses a monospaced font two points smaller than the text area's
            // default size.
            localJTextArea1.setFont(new Font("MONOSPACED", Font.PLAIN, localJTextArea1.getFont().getSize() - 2));
            localJTextArea1.setText(str2);
            localJTextArea1.setEditable(false);
            localJTextArea1.setBackground(null);
            localJTextArea1.setRows(7);
            localJTextArea1.setColumns(45);
            this.detailsPanel = new JPanel();
            this.detailsPanel.setLayout(new GridBagLayout());
            // The panel starts hidden; the details button flips its visibility in actionPerformed.
            this.detailsPanel.setVisible(false);
            localContainer.add(this.detailsPanel, new GridBagConstraints(1, 6, 3, 1, 1.0D, 1.0D, 10, 1, new Insets(0, 8, 8, 8), 0, 0));

            // Unlike the message pane, horizontal scrolling is allowed here,
            // because stack trace lines are not wrapped.
            JScrollPane localJScrollPane = new JScrollPane(localJTextArea1, ScrollPaneConstants.__Fields.VERTICAL_SCROLLBAR_AS_NEEDED, ScrollPaneConstants.__Fields.HORIZONTAL_SCROLLBAR_AS_NEEDED);
            this.detailsPanel.add(localJScrollPane, new GridBagConstraints(1, 1, 2, 1, 1.0D, 1.0D, 10, 1, new Insets(0, 0, 8, 0), 0, 0));
            // The support link exists only when the exception path set a non-empty support address
            // before this method ran.
            if ((this.supportEmail != null) && (this.supportEmail.Length > 0))
            {
                this.supportLink = new ClickableLabel(cytanor.viewer.i18n.Messages.getMsg("errordialog.support"));
                this.supportLink.addActionListener(this);
                this.detailsPanel.add(this.supportLink, new GridBagConstraints(1, 2, 1, 1, 0.0D, 0.0D, 17, 0, new Insets(0, 0, 0, 0), 0, 0));
            }

            // The more-info link is added in every case and leads to the confirm-and-send step in
            // actionPerformed.
            this.moreInfoLink = new ClickableLabel(cytanor.viewer.i18n.Messages.getMsg("errordialog.more_info"));
            this.moreInfoLink.addActionListener(this);
            this.detailsPanel.add(this.moreInfoLink, new GridBagConstraints(2, 2, 1, 1, 0.0D, 0.0D, 13, 0, new Insets(0, 0, 0, 0), 0, 0));

            this.pack();
            this.setLocationRelativeTo(this.parentComponent);
            // Queued rather than run now, so the focus and scroll reset happen after the pending
            // layout work; this sends both panes back to the top and gives OK the focus.
            SwingUtilities.invokeLater(new JErrorDialog.ScrollResetTask(this, localJScrollPane));
        }

        /// <summary>
        /// The error code is read from the throwable as passed in, before any unwrapping, and a
        /// throwable without HasErrorCode gets 0, which hides the number row.
        /// </summary>
        private void InitDialog(Exception paramThrowable)
        {
            this.setFocusable(true);
            int i;
            if ((paramThrowable is HasErrorCode))
            {
                i = ((HasErrorCode)paramThrowable).getErrorCode();
            }
            else
            {
                i = 0;
            }

            // For a ViewerException, the message comes from the wrapper, while the cause, when
            // present, replaces the throwable for any computed stack trace and for the final log
            // call.
            if ((paramThrowable is ViewerException))
            {
                ViewerException localViewerException = (ViewerException)paramThrowable;
                if (localViewerException.getCause() != null)
                {
                    paramThrowable = localViewerException.getCause();
                }

                // A stack trace stored on the exception takes precedence; one is printed from the
                // throwable only when none is stored.
                string str = localViewerException.stacktrace;
                if (str == null)
                {
                    str = JErrorDialog.GetStackTrace(paramThrowable);
                }

                // Must run before the nested InitDialog call, since the layout reads supportEmail
                // to decide whether to add the support link.
                this.supportEmail = this.NullToEmpty(localViewerException.getSupportEmail());
                this.InitDialog(i, ViewerException.getErrorMessage(localViewerException), str);
                // These writes must come after InitDialog, because that call creates a new
                // errorProperties and would drop anything stored earlier.
                this.errorProperties.setProperty("version", this.NullToEmpty(localViewerException.srvVersion));
                this.errorProperties.setProperty("format", this.NullToEmpty(localViewerException.format));
                this.errorProperties.setProperty("server_java_version", this.NullToEmpty(localViewerException.srvJVM));
                this.errorProperties.setProperty("os", this.NullToEmpty(localViewerException.srvOS));
                this.errorProperties.setProperty("cache", java.lang.String.valueOf(localViewerException.srvCache));
            }
            else
            {
                this.InitDialog(i, ViewerException.getErrorMessage(paramThrowable), JErrorDialog.GetStackTrace(paramThrowable));
            }

            // Logs the throwable that was shown, which for a ViewerException with a cause is the
            // cause.
            ViewerUtils.printStackTrace(paramThrowable);
            return;
        }

        /// <summary>
        /// Prints the full trace into an in-memory writer and returns it as one string.
        /// </summary>
        private static string GetStackTrace(Exception paramThrowable)
        {
            StringWriter localStringWriter = new StringWriter();
            PrintWriter localPrintWriter = new PrintWriter(localStringWriter);
            java.lang.Throwable.instancehelper_printStackTrace(paramThrowable, localPrintWriter);
            return localStringWriter.toString();
        }

        private string NullToEmpty(string paramString)
        {
            return paramString != null ? paramString : "";
        }

        /// <summary>
        /// Any failure inside a handler is caught and shown in a new error dialog owned by the same
        /// parent component.
        /// </summary>
        public void actionPerformed(java.awt.@event.ActionEvent paramActionEvent)
        {
            try
            {
                object localObject1 = paramActionEvent.getSource();
                if (localObject1 == this.ok)
                {
                    this.dispose();
                }
                else if (localObject1 == this.supportLink)
                {
                    // Builds a mailto address whose subject is the message and whose body is a
                    // fill-in template followed by the stored stack trace.
                    java.lang.StringBuilder mailto = new java.lang.StringBuilder("mailto:" + this.supportEmail + "?subject=");
                    string str1 = this.errorProperties.getProperty("message", "");
                    // Caps the subject at 60 characters: an 80-character message keeps its first
                    // 57 characters and gains "...", giving 60.
                    if (str1.Length > 60)
                    {
                        str1 = str1.Substring(0, 57) + "...";
                    }

                    // A throwaway-scheme URI is used only to percent-encode the text; its raw
                    // scheme-specific part is the encoded subject.
                    mailto.append(new URI("bla", str1, null).getRawSchemeSpecificPart());
                    mailto.append("&body=");
                    string str2 = "<Your description>\r\n<Steps to reproduce error>\r\n\r\nThe following error occurred while running a report in the Viewer:\r\n" + this.errorProperties.getProperty("stacktrace", "");
                    mailto.append(new URI("bla", str2, null).getRawSchemeSpecificPart());
                    this.viewerContext.showUrl(mailto.toString(), null);
                    this.dispose();
                }
                else if (localObject1 == this.moreInfoLink)
                {
                    // Asks yes or no first; only a result of 0, the Yes option, continues and
                    // sends anything.
                    int i = JOptionPane.showConfirmDialog(this, cytanor.viewer.i18n.Messages.getMsg("errordialog.confirm"), cytanor.viewer.i18n.Messages.getMsg("errordialog.error"), 0);

                    if (i == 0)
                    {
                        // Client Java and OS details are added only after the user agrees, next to
                        // the server facts gathered earlier.
                        this.errorProperties.setProperty("client_java_version", global::java.lang.System.getProperty("java.version") + "; " + global::java.lang.System.getProperty("java.vm.name", "") + "; " + global::java.lang.System.getProperty("java.vendor"));
                        this.errorProperties.setProperty("client_os", global::java.lang.System.getProperty("os.name", "") + " " + global::java.lang.System.getProperty("os.version", ""));
                        // The dialog is disposed before the properties are handed to showUrl.
                        this.dispose();
                        this.viewerContext.showUrl("https://errors.reportvendor.example/external-services/error", this.errorProperties);
                    }

                }
                else if (localObject1 == this.detailsButton)
                {
                    // Toggles the details panel and gives vertical stretch to exactly one area:
                    // the message pane while details are hidden, the details panel while they are
                    // shown.
                    GridBagLayout localGridBagLayout = (GridBagLayout)this.getContentPane().getLayout();
                    GridBagConstraints localGridBagConstraints = localGridBagLayout.getConstraints(this.messageScrollPane);
                    if (this.detailsPanel.isVisible())
                    {
                        this.detailsButton.setText(cytanor.viewer.i18n.Messages.getMsg("errordialog.details") + " >>");
                        localGridBagConstraints.weighty = 1.0D;
                        this.detailsPanel.setVisible(false);
                    }
                    else
                    {
                        this.detailsButton.setText(cytanor.viewer.i18n.Messages.getMsg("errordialog.details") + " <<");
                        localGridBagConstraints.weighty = 0.0D;
                        this.detailsPanel.setVisible(true);
                    }

                    localGridBagLayout.setConstraints(this.messageScrollPane, localGridBagConstraints);
                    // Re-packs so the window grows or shrinks to fit the panel's new visibility.
                    this.pack();
                }

            }
            catch (Exception localException)
            {
                showError(this.parentComponent, localException);
            }
        }

        /// <summary>
        /// Static accessors that let the nested helper classes reach the dialog's private fields.
        /// </summary>
        internal static JButton GetOkButton(JErrorDialog paramJErrorDialog)
        {
            return paramJErrorDialog.ok;
        }

        internal static JScrollPane GetMessageScroll(JErrorDialog paramJErrorDialog)
        {
            return paramJErrorDialog.messageScrollPane;
        }

        internal static ViewerContext GetContext(JErrorDialog paramJErrorDialog)
        {
            return paramJErrorDialog.viewerContext;
        }

        #endregion Methods

        /// <summary>
        /// Opens links clicked in an HTML message through the dialog's viewer context.
        /// </summary>
        internal class HyperlinkHandler : java.lang.Object, HyperlinkListener
        {
            internal JErrorDialog owner;

            internal HyperlinkHandler(JErrorDialog paramJErrorDialog)
            {
                this.owner = paramJErrorDialog;
                return;
            }

            public virtual void hyperlinkUpdate(javax.swing.@event.HyperlinkEvent paramHyperlinkEvent)
            {
                // Only activation (a click) is handled; hover entered and exited events are
                // ignored.
                if ((paramHyperlinkEvent.getEventType() == javax.swing.@event.HyperlinkEvent.EventType.ACTIVATED))
                {
                    try
                    {
                        JErrorDialog.GetContext(this.owner).showUrl(paramHyperlinkEvent.getURL().toString(), null);
                    }
                    catch (MalformedURLException localMalformedURLException)
                    {
                        // A malformed link is only logged; the dialog stays open.
                        ViewerUtils.printStackTrace(localMalformedURLException);
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Runs once on the event thread to give OK the focus and scroll both the message pane and
        /// the details pane to the top.
        /// </summary>
        internal class ScrollResetTask : java.lang.Object, java.lang.Runnable
        {
            internal JScrollPane scrollPane;
            internal JErrorDialog owner;

            internal ScrollResetTask(JErrorDialog paramJErrorDialog, JScrollPane paramJScrollPane)
            {
                this.owner = paramJErrorDialog;
                this.scrollPane = paramJScrollPane;
                return;
            }

            public virtual void run()
            {
                JErrorDialog.GetOkButton(this.owner).requestFocusInWindow();
                JErrorDialog.GetMessageScroll(this.owner).getVerticalScrollBar().setValue(0);
                this.scrollPane.getVerticalScrollBar().setValue(0);
                return;
            }
        }

        /// <summary>
        /// Bound to Escape in InitDialog; closes the dialog the same way OK does.
        /// </summary>
        internal class CloseAction : AbstractAction
        {
            internal JErrorDialog owner;

            internal CloseAction(JErrorDialog paramJErrorDialog)
            {
                this.owner = paramJErrorDialog;
                return;
            }

            public override void actionPerformed(java.awt.@event.ActionEvent paramActionEvent)
            {
                this.owner.dispose();
                return;
            }
        }
    }
}
