/*
 * Asks the user, in a modal dialog, what to do about a configuration name that is already taken,
 * and reports the answer as an int code plus a remember flag. The constructor stores its arguments
 * and calls CreateDialog, which builds the window and shows it. Because the dialog is modal,
 * setVisible blocks, so GetResult and GetRememberDecision can be read once the constructor has
 * returned. The three buttons go through actionPerformed, while Escape goes through the nested
 * DismissAction, which reaches the private fields via the static accessors. Codes are 0 for
 * ignore, 1 for overwrite and 2 for rename.
 */
#pragma warning disable CS1591
#pragma warning disable CS1950

namespace cytanor.report.config.datasource.swing
{
    [global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.awt.event.ActionListener" })]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class ConfigExistsDialog : global::java.lang.Object, global::java.awt.@event.ActionListener
    {
        // Message lookup for the default locale, set in the constructor before CreateDialog, which
        // needs it for the title and every label.
        private global::cytanor.report.config.datasource.swing.DialogUtils dialogUtils;
        private global::java.awt.Component parentComponent;
        private string configName;
        private global::javax.swing.JDialog dialog;
        private global::javax.swing.JButton ignoreButton;
        private global::javax.swing.JButton renameButton;
        private global::javax.swing.JButton overwriteButton;
        // Choice code: 0 for ignore, which is also the starting value and what Escape and the
        // window's close button leave; 1 for overwrite; 2 for rename.
        private int result;
        // Copied from the checkbox only when a button or Escape ends the dialog, so it stays false
        // if the window is closed through the title bar.
        private bool rememberDecision;
        // Created even when it is not shown, so actionPerformed and DismissAction can always read
        // it; when hidden it stays unchecked and the remember flag comes out false.
        private global::javax.swing.JCheckBox rememberCheckBox;
        // Decides only whether the checkbox is added to the layout, not whether it exists.
        private bool showRememberOption;
        // Builds the modal dialog, owned by the parent's window, and shows it; the call returns
        // only after the user has closed it, because setVisible blocks on a modal dialog.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 66, 109, 105, 104, 141, 105, 104, 141, 105, 130, 109, 109, 159, 3, 114, 108, 144, 114, 106, 159, 23, 114, 155, 127, 8, 105, 179, 117, 127, 8, 109, 111, 127, 8, 109, 111, 127, 8, 109, 143, 143, 110, 142, 106, 137, 117, 243, 75, 151, 108, 114, 111 })]
        private void CreateDialog()
        {
            global::javax.swing.JDialog jDialog = null;
            global::javax.swing.JFrame jFrame = null;
            // The owner must be a JDialog or JFrame; if the parent has neither as its window, or
            // no window at all, dialog stays null and the method returns without showing anything,
            // leaving result 0 and rememberDecision false.
            global::java.awt.Window window = global::javax.swing.SwingUtilities.getWindowAncestor(parentComponent);
            if (window is global::javax.swing.JDialog)
            {
                jDialog = (global::javax.swing.JDialog)window;
                dialog = new global::javax.swing.JDialog(jDialog);
            }
            if (window is global::javax.swing.JFrame)
            {
                jFrame = (global::javax.swing.JFrame)window;
                dialog = new global::javax.swing.JDialog(jFrame);
            }
            if (dialog == null)
            {
                return;
            }
            dialog.setModal(true);
            // Closing through the title bar disposes without touching result, so it reads as
            // ignore (0).
            dialog.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
            dialog.setTitle(dialogUtils.getMsg("dsc.configAlreadyExistsTitle"));
            global::javax.swing.JPanel jPanel = (global::javax.swing.JPanel)dialog.getContentPane();
            jPanel.setLayout(new global::java.awt.BorderLayout());
            global::javax.swing.border.Border border = global::javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10);
            global::javax.swing.JPanel jPanel2 = new global::javax.swing.JPanel(new global::java.awt.BorderLayout());
            jPanel2.setBorder(border);
            global::javax.swing.JPanel jPanel3 = jPanel2;
            // The configuration name is passed as the argument of the message.
            global::javax.swing.JLabel jLabel = new global::javax.swing.JLabel(dialogUtils.getMsg("dsc.configAlreadyExists", new object[] { configName }));
            jPanel3.add(jLabel, "Center");
            global::javax.swing.JPanel jPanel4 = new global::javax.swing.JPanel(new global::java.awt.BorderLayout());
            jPanel4.setBorder(global::cytanor.lib.swing.LaF.getBorder(1, new global::java.awt.Insets(10, 10, 10, 10)));
            rememberCheckBox = new global::javax.swing.JCheckBox(dialogUtils.getMsg("dsc.rememberDecision"));
            if (showRememberOption)
            {
                jPanel4.add(rememberCheckBox, "West");
            }
            // Right-aligned button row with 5 pixels between buttons and no vertical gap.
            global::javax.swing.JPanel jPanel5 = new global::javax.swing.JPanel(new global::java.awt.FlowLayout(2, 5, 0));
            ignoreButton = new global::javax.swing.JButton(dialogUtils.getMsg("dsc.ignore"));
            ignoreButton.addActionListener(this);
            jPanel5.add(ignoreButton);
            renameButton = new global::javax.swing.JButton(dialogUtils.getMsg("dsc.rename"));
            renameButton.addActionListener(this);
            jPanel5.add(renameButton);
            overwriteButton = new global::javax.swing.JButton(dialogUtils.getMsg("dsc.overwrite"));
            overwriteButton.addActionListener(this);
            jPanel5.add(overwriteButton);
            jPanel4.add(jPanel5, "East");
            jPanel.add(jPanel2, "Center");
            jPanel.add(jPanel4, "South");
            // Condition 2 is WHEN_IN_FOCUSED_WINDOW, so Escape works wherever focus is inside the
            // dialog.
            global::javax.swing.InputMap inputMap = jPanel.getInputMap(2);
            global::javax.swing.ActionMap actionMap = jPanel.getActionMap();
            // Key code 27 is Escape, with no modifiers.
            inputMap.put(global::javax.swing.KeyStroke.getKeyStroke(27, 0), "escape");
            actionMap.put("escape", new DismissAction(this));
            // Enter presses Rename, so the default answer is result 2.
            dialog.getRootPane().setDefaultButton(renameButton);
            // Packing before positioning lets setLocationRelativeTo center the final size over the
            // parent.
            dialog.pack();
            dialog.setLocationRelativeTo(parentComponent);
            // Blocks here until actionPerformed, DismissAction or the close button disposes the
            // dialog.
            dialog.setVisible(true);
        }

        // Every field must be set before CreateDialog, which reads dialogUtils, parentComponent,
        // configName and showRememberOption and does not return until the user has answered; the
        // third argument turns on the remember checkbox.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 127, 65, 67, 233, 40, 241, 72, 232, 69, 104, 232, 75, 104, 104, 104, 105 })]
        public ConfigExistsDialog(global::java.awt.Component c, string str, bool b)
        {
            // The bool goes through an int and back, so showRememberOption ends up equal to b.
            int num = (b ? 1 : 0);
            dialogUtils = global::cytanor.report.config.datasource.swing.DialogUtils.getInstance(global::java.util.Locale.getDefault());
            dialog = null;
            result = 0;
            rememberDecision = false;
            parentComponent = c;
            configName = str;
            showRememberOption = ((num == 1) ? 1 : 0) != 0;
            CreateDialog();
        }

        // Meaningful once the constructor has returned: 0 ignore, 1 overwrite, 2 rename.
        [global::IKVM.Attributes.LineNumberTable(152)]
        public virtual int GetResult()
        {
            return result;
        }

        // True only if the remember box was shown and checked and the dialog ended through a
        // button or Escape.
        [global::IKVM.Attributes.LineNumberTable(160)]
        public virtual bool GetRememberDecision()
        {
            return rememberDecision;
        }

        // Maps the clicked button to its code, then records the checkbox and disposes, which
        // releases the blocked setVisible in CreateDialog. A source other than the three buttons
        // keeps the previous result but still records the checkbox and closes the dialog.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 100, 66, 116, 106, 116, 106, 116, 136, 114, 110 })]
        public virtual void actionPerformed(global::java.awt.@event.ActionEvent e)
        {
            if (global::java.lang.Object.instancehelper_equals(e.getSource(), ignoreButton))
            {
                result = 0;
            }
            else
            {
                if (global::java.lang.Object.instancehelper_equals(e.getSource(), overwriteButton))
                {
                    result = 1;
                }
                else
                {
                    if (global::java.lang.Object.instancehelper_equals(e.getSource(), renameButton))
                    {
                        result = 2;
                    }
                }
            }
            rememberDecision = rememberCheckBox.isSelected();
            dialog.dispose();
        }

        // Static accessors through which DismissAction writes and reads the private state; each
        // returns the value it stored or read.
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.LineNumberTable(35)]
        internal static int SetResult(ConfigExistsDialog l, int i)
        {
            l.result = i;
            return i;
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 161, 67 })]
        internal static bool SetRememberDecision(ConfigExistsDialog l, bool b)
        {
            bool result = (l.rememberDecision = ((b ? 1 : 0) != 0 ? true : false));
            return result;
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.LineNumberTable(35)]
        internal static global::javax.swing.JCheckBox GetRememberCheckBox(ConfigExistsDialog l)
        {
            return l.rememberCheckBox;
        }

        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.LineNumberTable(35)]
        internal static global::javax.swing.JDialog GetDialog(ConfigExistsDialog l)
        {
            return l.dialog;
        }

        // Escape handler that acts like Ignore: it sets result 0, keeps the checkbox value and
        // disposes the dialog.
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super)]
        [global::IKVM.Attributes.EnclosingMethod(null, "CreateDialog", "()V")]
        internal class DismissAction : global::javax.swing.AbstractAction
        {
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
            internal global::cytanor.report.config.datasource.swing.ConfigExistsDialog owner;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(124)]
            internal DismissAction(ConfigExistsDialog owner)
            {
                this.owner = owner;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 110, 98, 110, 125, 115 })]
            public override void actionPerformed(global::java.awt.@event.ActionEvent e)
            {
                ConfigExistsDialog.SetResult(owner, 0);
                ConfigExistsDialog.SetRememberDecision(owner, global::cytanor.report.config.datasource.swing.ConfigExistsDialog.GetRememberCheckBox(owner).isSelected());
                global::cytanor.report.config.datasource.swing.ConfigExistsDialog.GetDialog(owner).dispose();
            }

            [global::IKVM.Attributes.HideFromJava]
            protected DismissAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
                :
                base(info, context)
            {
            }
        }
    }
}

#pragma warning restore CS1591
