/*
 * Shows a modal dialog that asks for a link's display text and URL, and reports whether OK, Cancel
 * or Remove Link closed it. showDialog builds the window and wires Enter, Escape and the three
 * buttons to nested actions. It then blocks in setVisible until one of those actions disposes the
 * dialog. The actions write the chosen option back into the owning instance, and OK also writes
 * the edited field texts, so showDialog can return the option and callers then read getUrl and
 * getDisplaytext. Cancel and Remove leave the constructor's URL and display text untouched.
 */
using cytanor.html;
using cytanor.html.utils;
using ikvm.@internal;
using IKVM.Attributes;
using java.awt;
using java.awt.@event;
using java.util;
using javax.swing;
using javax.swing.border;
using javax.swing.text;
using javax.swing.text.html;
using System.Runtime.CompilerServices;
using System.Runtime.CompilerServices;
using Runnable = java.lang.Runnable;

namespace cytanor.editor
{
  public class HyperlinkInputDialog : java.lang.Object
  {
    private string url;
    private string displaytext;
    /// <summary>
    /// This is the result returned by showDialog. It starts at CANCEL_OPTION, so closing the window
    /// through its frame counts as cancel.
    /// </summary>
    private int selectedOption;
    private JTextField tfName;
    private JTextField tfUrl;
    public const int CANCEL_OPTION = 0;
    public const int OK_OPTION = 1;
    public const int REMOVE_LINK_OPTION = 2;

    [LineNumberTable(new byte[] {159, 127, 98, 233, 50, 232, 79, 104, 104})]
    public HyperlinkInputDialog(string url, string displaytext)
    {
      this.selectedOption = 0;
      this.url = url;
      this.displaytext = displaytext;
    }

    [LineNumberTable(new byte[] {159, 124, 162, 136, 100, 168, 105, 104, 104, 107, 104, 104, 99, 135, 104, 104, 145, 239, 78, 239, 76, 239, 76, 110, 113, 141, 107, 138, 117, 121, 149, 111, 111, 143, 117, 143, 138, 121, 138, 121, 138, 127, 18, 106, 111, 111, 108, 106, 138, 127, 14, 139, 107, 139, 114, 143, 141, 106, 159, 12, 119, 127, 12, 119, 159, 13, 121, 119, 141, 159, 16, 121, 159, 17, 142, 135, 108, 105, 106, 106, 106, 119, 119, 127, 3, 111, 127, 28, 99, 168, 236, 74, 238, 73, 136})]
    public virtual int showDialog(java.awt.Component caller)
    {
      // The caller's enclosing window becomes the dialog's owner when there is one. The JDialog
      // constructor used has to match the owner's type, Frame or Dialog, and with no window at all
      // the dialog is ownerless.
      Window window = SwingUtilities.getWindowAncestor(caller);
      if (window == null)
        window = SwingUtilities.windowForComponent(caller);
      JDialog jdialog;
      
      if (window is Frame)
      {
        Frame frame = (Frame) window;
        jdialog = new JDialog(frame);
      }
      else if (window is Dialog)
      {
        Dialog dialog = (Dialog) window;
        jdialog = new JDialog(dialog);
      }
      else
        jdialog = new JDialog();
      // 2 is DISPOSE_ON_CLOSE. Closing through the window frame disposes the dialog without
      // running any action, so showDialog returns whatever selectedOption already holds.
      jdialog.setDefaultCloseOperation(2);
      jdialog.setModal(true);
      jdialog.setTitle(HtmlEditorUtils.getTranslation("HyperlinkInputDialog.Title"));
      HyperlinkInputDialog.OkAction okAction = new HyperlinkInputDialog.OkAction(this, "okAction", jdialog);
      HyperlinkInputDialog.CancelAction cancelAction = new HyperlinkInputDialog.CancelAction(this, "cancelAction", jdialog);
      HyperlinkInputDialog.RemoveLinkAction removeLinkAction = new HyperlinkInputDialog.RemoveLinkAction(this, "removeLinkAction", jdialog);
      JPanel contentPane = (JPanel) jdialog.getContentPane();
      contentPane.setBorder(new EmptyBorder(5, 5, 5, 5));
      contentPane.setLayout(new BorderLayout());
      // Mode 2 is WHEN_IN_FOCUSED_WINDOW, so Enter and Escape fire no matter which field has
      // focus.
      InputMap inputMap = contentPane.getInputMap(2);
      ActionMap actionMap = contentPane.getActionMap();
      // Enter together with the menu shortcut mask also
      // confirms.
      inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, 0), "okAction");
      inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_ENTER, SolrivikHtmlEditorKit.SHORTCUT_KEY_MASK), "okAction");
      inputMap.put(KeyStroke.getKeyStroke(KeyEvent.VK_ESCAPE, 0), "cancelAction");
      actionMap.put("okAction", okAction);
      actionMap.put("cancelAction", cancelAction);
      actionMap.put("removeLinkAction", removeLinkAction);
      JPanel buttonPanel = new JPanel(new FlowLayout(FlowLayout.RIGHT, 5, 0));
      contentPane.add((java.awt.Component) buttonPanel, (object) "South");
      Locale locale = buttonPanel.getLocale();
      JButton okButton = new JButton(UIManager.getString("OptionPane.okButtonText", locale));
      okButton.addActionListener(okAction);
      JButton cancelButton = new JButton(UIManager.getString("OptionPane.cancelButtonText", locale));
      cancelButton.addActionListener(cancelAction);
      JButton removeLinkButton = new JButton(HtmlEditorUtils.getTranslation("HyperlinkInputDialog.remLink"), new ImageIcon(java.lang.Object.instancehelper_getClass(this).getResource("/com/solrivik/editor/images/delete_16.gif")));
      removeLinkButton.addActionListener(removeLinkAction);
      // The remove button takes the cancel button's height and its own width, so its icon cannot
      // make it taller than its neighbours in the row.
      int height = cancelButton.getMinimumSize().height;
      int width = removeLinkButton.getMinimumSize().width;
      Dimension dimension = new Dimension(width, height);
      removeLinkButton.setMinimumSize(dimension);
      removeLinkButton.setPreferredSize(dimension);
      if (this.url != null && !"".Equals((object) this.url) && !string.Equals("http://", this.url, System.StringComparison.OrdinalIgnoreCase))
        buttonPanel.add((java.awt.Component) removeLinkButton);
      buttonPanel.add((java.awt.Component) okButton);
      buttonPanel.add((java.awt.Component) cancelButton);
      JPanel fieldPanel = new JPanel(new GridBagLayout());
      contentPane.add((java.awt.Component) fieldPanel, (object) "Center");
      Icon icon = UIManager.getIcon("OptionPane.questionIcon");
      JLabel jlabel1 = new JLabel(icon);
      // Anchor 18 is NORTHWEST and fill 1 is BOTH. The icon spans both rows in column 0, the
      // labels sit in column 1, and the text fields in column 2 take all extra width through
      // weightx 1.0.
      fieldPanel.add((java.awt.Component) jlabel1, (object) new GridBagConstraints(0, 0, 1, 2, 0.0, 0.0, 18, 1, new Insets(5, 5, 5, 5), 0, 0));
      JLabel jlabel2 = new JLabel(HtmlEditorUtils.getTranslation("HyperlinkInputDialog.Name"));
      fieldPanel.add((java.awt.Component) jlabel2, (object) new GridBagConstraints(1, 0, 1, 1, 0.0, 0.0, 18, 1, new Insets(5, 5, 5, 5), 0, 0));
      JLabel jlabel3 = new JLabel(HtmlEditorUtils.getTranslation("HyperlinkInputDialog.Link"));
      fieldPanel.add((java.awt.Component) jlabel3, (object) new GridBagConstraints(1, 1, 1, 1, 0.0, 0.0, 18, 1, new Insets(5, 5, 10, 5), 0, 0));
      this.tfName = new JTextField(this.displaytext, 20);
      // A non-empty display text locks the name field, so only the URL can be changed for text
      // that already exists. A null or empty text leaves the field editable.
      if (this.displaytext != null)
      {
        if (this.displaytext.Length > 0)
          this.tfName.setEditable(false);
      }
      fieldPanel.add((java.awt.Component) this.tfName, (object) new GridBagConstraints(2, 0, 1, 1, 1.0, 0.0, 18, 1, new Insets(5, 0, 5, 5), 0, 0));
      this.tfUrl = new JTextField(this.url, 20);
      fieldPanel.add((java.awt.Component) this.tfUrl, (object) new GridBagConstraints(2, 1, 1, 1, 1.0, 0.0, 18, 1, new Insets(5, 0, 10, 5), 0, 0));
      jdialog.getRootPane().setDefaultButton(okButton);
      jdialog.pack();
      // For a JComponent caller the dialog is centred on the caller's visible area rather than its
      // full bounds. For example, a caller at screen (100,200) with visible rect (0,50,400,300)
      // and a 200x100 dialog lands at (200,350). A visible width of zero or less falls back to the
      // full width, but the height always comes from the visible rect.
      if (caller is JComponent)
      {
        JComponent jcomponent = (JComponent) caller;
        java.awt.Point point = jcomponent.getLocationOnScreen();
        java.awt.Rectangle bounds = jcomponent.getBounds();
        java.awt.Rectangle visibleRect = jcomponent.getVisibleRect();
        point.x += visibleRect.x;
        point.y += visibleRect.y;
        bounds.width = visibleRect.width <= 0 ? bounds.width : visibleRect.width;
        bounds.height = visibleRect.height;
        jdialog.setLocation(point.x + bounds.width / 2 - jdialog.getWidth() / 2, point.y + bounds.height / 2 - jdialog.getHeight() / 2);
      }
      else
        jdialog.setLocationRelativeTo(caller);
      // This is queued before the blocking setVisible call. The modal loop still dispatches
      // events, so the focus request runs once the dialog is on screen.
      SwingUtilities.invokeLater(new HyperlinkInputDialog.FocusTextFieldRunnable(this));
      jdialog.addWindowListener(new HyperlinkInputDialog.DialogFocusListener(this, jdialog));
      // Execution blocks here until an action disposes the dialog or the window is closed, after
      // which selectedOption holds the result.
      jdialog.setVisible(true);
      return this.selectedOption;
    }

    [LineNumberTable(241)]
    public virtual string getUrl()
    {
      // Returns the constructor's value until OK is pressed, and the URL field's text after that.
      return this.url;
    }

    [LineNumberTable(249)]
    public virtual string getDisplaytext()
    {
      // Like getUrl, this changes only when OK copies the name field's text back.
      return this.displaytext;
    }

    [SpecialName]
    [EnclosingMethod(null, "showDialog", "(Ljava.awt.Component;)I")]
    internal class FocusTextFieldRunnable : java.lang.Object, Runnable
    {
      internal HyperlinkInputDialog owner;

      [LineNumberTable(212)]
      internal FocusTextFieldRunnable(HyperlinkInputDialog a)
      {
        this.owner = a;
      }

      [LineNumberTable(new byte[] {159, 89, 162, 121, 148, 146})]
      public virtual void run()
      {
        // Focus goes to the URL field when a name is already filled in, and otherwise to the name
        // field.
        if (this.owner.tfName.getText().Length > 0)
          this.owner.tfUrl.requestFocusInWindow();
        else
          this.owner.tfName.requestFocusInWindow();
      }
    }

    [System.Serializable]
    [SpecialName]
    [EnclosingMethod(null, "showDialog", "(Ljava.awt.Component;)I")]
    internal class OkAction : AbstractAction
    {
      internal JDialog dialog;
      internal HyperlinkInputDialog owner;
      [HideFromJava]
      private const long serialVersionUID = 1;

      [LineNumberTable(94)]
      internal OkAction(HyperlinkInputDialog owner, string name, JDialog dialog)
        : base(name)
      {
        this.owner = owner;
        this.dialog = dialog;
      }

      [LineNumberTable(new byte[] {159, 117, 66, 110, 125, 125, 110})]
      public override void actionPerformed(ActionEvent e)
      {
        // Only OK copies the field contents back, so a cancelled or removed dialog keeps the
        // values passed to the constructor.
        this.owner.selectedOption = 1;
        this.owner.url = this.owner.tfUrl.getText();
        this.owner.displaytext = this.owner.tfName.getText();
        this.dialog.dispose();
      }
    }

    [SpecialName]
    [EnclosingMethod(null, "showDialog", "(Ljava.awt.Component;)I")]
    internal class DialogFocusListener : WindowAdapter
    {
      internal JDialog dialog;
      internal HyperlinkInputDialog owner;

      [LineNumberTable(222)]
      internal DialogFocusListener(HyperlinkInputDialog owner, JDialog dialog)
      {
        this.owner = owner;
        this.dialog = dialog;
      }

      [LineNumberTable(new byte[] {159, 86, 98, 110, 142})]
      public override void windowLostFocus(WindowEvent e)
      {
        // Pulls the dialog back to the front whenever it loses focus while still visible. The
        // isShowing check keeps a disposed dialog from being raised again.
        if (!this.dialog.isShowing())
          return;
        this.dialog.toFront();
      }
    }

    [System.Serializable]
    [SpecialName]
    [EnclosingMethod(null, "showDialog", "(Ljava.awt.Component;)I")]
    internal class RemoveLinkAction : AbstractAction
    {
      internal JDialog dialog;
      internal HyperlinkInputDialog owner;
      [HideFromJava]
      private const long serialVersionUID = 1;

      [LineNumberTable(120)]
      internal RemoveLinkAction(HyperlinkInputDialog owner, string name, JDialog dialog)
        : base(name)
      {
        this.owner = owner;
        this.dialog = dialog;
      }

      [LineNumberTable(new byte[] {159, 111, 130, 110, 110})]
      public override void actionPerformed(ActionEvent e)
      {
        // The URL and display text stay as given, so the caller still knows which link to remove.
        this.owner.selectedOption = 2;
        this.dialog.dispose();
      }
    }

    [System.Serializable]
    [SpecialName]
    [EnclosingMethod(null, "showDialog", "(Ljava.awt.Component;)I")]
    internal class CancelAction : AbstractAction
    {
      internal JDialog dialog;
      internal HyperlinkInputDialog owner;
      [HideFromJava]
      private const long serialVersionUID = 1;

      [LineNumberTable(108)]
      internal CancelAction(HyperlinkInputDialog owner, string name, JDialog dialog)
        : base(name)
      {
        this.owner = owner;
        this.dialog = dialog;
      }

      [LineNumberTable(new byte[] {159, 114, 130, 110, 110})]
      public override void actionPerformed(ActionEvent e)
      {
        // This gives the same result as closing the window through its frame.
        this.owner.selectedOption = 0;
        this.dialog.dispose();
      }
    }
  }
}
