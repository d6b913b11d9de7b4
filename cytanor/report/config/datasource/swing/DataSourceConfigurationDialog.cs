/*
 * Shows a modal window in which the user picks a data source configuration, and returns that
 * choice or null. execute builds the dialog, whose constructor calls InitComponents; there the
 * incoming configuration preselects the editor and the field is then cleared, so afterwards it
 * holds only what actionPerformed or CancelAction stores. setVisible blocks until one of them
 * disposes the dialog, after which execute returns the field. Confirming may first ask for a
 * password when the chosen configuration needs one and holds none.
 */
#pragma warning disable CS1591
#pragma warning disable CS1950

namespace cytanor.report.config.datasource.swing
{
    [global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.awt.event.ActionListener" })]
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    [global::System.Serializable]
    public class DataSourceConfigurationDialog : global::javax.swing.JDialog, global::java.awt.@event.ActionListener
    {
        private global::javax.swing.JButton okButton;
        private global::javax.swing.JButton cancelButton;
        private global::cytanor.report.config.datasource.swing.DataSourceEditor editor;
        // Input on entry, used only to preselect the editor, and output on exit; null means
        // cancelled, closed, nothing selected, or the password prompt was cancelled.
        private global::cytanor.report.config.datasource.DataSourceConfiguration configuration;
        // Appended straight to the localized title when not null, with no separator in between.
        private string titleSuffix;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void EnsureTypeInitialized()
        {
        }

        // Lets CancelAction clear the private configuration field; returns the value it stored.
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.LineNumberTable(31)]
        internal static global::cytanor.report.config.datasource.DataSourceConfiguration SetConfiguration(global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog dscd, global::cytanor.report.config.datasource.DataSourceConfiguration dsc)
        {
            dscd.configuration = dsc;
            return dsc;
        }

        // Modal because of the true passed to the base constructor; configuration and titleSuffix
        // must be set before InitComponents reads them. Only execute creates instances.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 130, 139, 104, 104, 105 })]
        private DataSourceConfigurationDialog(global::java.awt.Frame owner, global::cytanor.report.config.datasource.DataSourceConfiguration dsc, string suffix)
            :
            base(owner, true)
        {
            configuration = dsc;
            titleSuffix = suffix;
            InitComponents();
        }

        // Lays out a title panel on top, the editor in the middle and the button row at the
        // bottom, then wires the listeners, the Escape key and the default button.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 124, 162, 104, 108, 140, 115, 105, 189, 136, 177, 110, 127, 13, 174, 109, 105, 147, 121, 178, 104, 110, 178, 127, 2, 151, 127, 3, 113, 127, 3, 101, 111, 145, 111, 143, 142, 173, 109, 109, 173, 107, 106, 111, 247, 72, 114, 136, 105 })]
        private void InitComponents()
        {
            global::java.awt.Container contentPane = getContentPane();
            contentPane.setLayout(new global::java.awt.BorderLayout());
            global::cytanor.report.config.datasource.swing.DialogUtils instance = global::cytanor.report.config.datasource.swing.DialogUtils.getInstance(global::java.util.Locale.getDefault());
            string text = instance.getMsg("dscd.title");
            if (titleSuffix != null)
            {
                text = text + titleSuffix;
            }
            this.setTitle(text);
            global::javax.swing.JPanel jPanel = new global::javax.swing.JPanel(new global::java.awt.BorderLayout());
            global::javax.swing.Icon icon = instance.getIcon("defaultDriver.png");
            global::cytanor.lib.swing.SolrivikTitlePanel solrivikTitlePanel = global::cytanor.lib.swing.LaF.createNorthPanel(instance.getMsg("dscd.subtitle"), instance.getMsg("dscd.description"), icon);
            jPanel.add(solrivikTitlePanel, "North");
            editor = new global::cytanor.report.config.datasource.swing.DataSourceEditor(true);
            // Preselects the caller's configuration before the field is cleared at the end of this
            // method.
            if (configuration != null)
            {
                editor.selectConfiguration(configuration);
            }
            editor.setBorder(global::javax.swing.BorderFactory.createEmptyBorder(10, 10, 10, 10));
            jPanel.add(editor, "Center");
            global::javax.swing.JPanel jPanel2 = new global::javax.swing.JPanel();
            jPanel2.setBorder(global::cytanor.lib.swing.LaF.getBorder(1));
            // Right-aligned button row with 10-pixel gaps.
            jPanel2.setLayout(new global::java.awt.FlowLayout(2, 10, 10));
            // Button order follows the platform: when os.name starts with mac, ignoring case, or
            // the look and feel sets OptionPane.isYesLast, Cancel comes first and OK last;
            // otherwise OK comes first. For example "Mac OS X" lowercases to "mac os x" and gives
            // Cancel, OK.
            int num = (global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.System.getProperty("os.name", "")), "mac") ? 1 : 0);
            int num2 = ((num != 0 || global::javax.swing.UIManager.getBoolean("OptionPane.isYesLast")) ? 1 : 0);
            okButton = new global::javax.swing.JButton(instance.getMsg("ok"));
            okButton.setName("config.datasource.ok");
            cancelButton = new global::javax.swing.JButton(instance.getMsg("cancel"));
            if (num2 != 0)
            {
                jPanel2.add(cancelButton);
                jPanel2.add(okButton);
            }
            else
            {
                jPanel2.add(okButton);
                jPanel2.add(cancelButton);
            }
            jPanel.add(jPanel2, "South");
            contentPane.add(jPanel, "Center");
            okButton.addActionListener(this);
            cancelButton.addActionListener(this);
            // Action events from the editor are handled exactly like a click on OK.
            editor.addActionListener(this);
            // Key code 27 is Escape, with no modifiers.
            global::javax.swing.KeyStroke keyStroke = global::javax.swing.KeyStroke.getKeyStroke(27, 0);
            // Condition 1 is WHEN_ANCESTOR_OF_FOCUSED_COMPONENT, so Escape reaches CancelAction
            // only while focus is inside this panel.
            global::javax.swing.InputMap inputMap = jPanel.getInputMap(1);
            inputMap.put(keyStroke, "escape");
            jPanel.getActionMap().put("escape", new CancelAction(this));
            // Enter confirms through OK.
            this.getRootPane().setDefaultButton(okButton);
            this.setDefaultCloseOperation(javax.swing.WindowConstants.DISPOSE_ON_CLOSE);
            // Closing the window without OK returns null, as Cancel does.
            configuration = null;
            global::cytanor.lib.swing.LaF.center(this);
        }

        // Blocks in setVisible because the dialog is modal, then reads whatever the closing
        // handler left in the field. Cancel, Escape or the close button give null; OK gives the
        // editor's selection, possibly with a password just entered.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 126, 98, 138, 104 })]
        public static global::cytanor.report.config.datasource.DataSourceConfiguration execute(global::java.awt.Frame owner, global::cytanor.report.config.datasource.DataSourceConfiguration dsc, string suffix)
        {
            global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog dataSourceConfigurationDialog = new global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog(owner, dsc, suffix);
            dataSourceConfigurationDialog.setVisible(true);
            return dataSourceConfigurationDialog.configuration;
        }

        // OK and editor events take the editor's current selection, and Cancel stores null; both
        // dispose, which releases execute. Any other source is ignored and leaves the dialog open.
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 104, 130, 104, 118, 109, 103, 104, 127, 2, 110, 100, 133, 200, 104, 103, 99, 106, 104, 137 })]
        public virtual void actionPerformed(global::java.awt.@event.ActionEvent @event)
        {
            object source = @event.getSource();
            if (source == okButton || source == editor)
            {
                global::cytanor.report.config.datasource.DataSourceConfiguration selectedConfiguration = editor.getSelectedConfiguration();
                // A null selection skips the password check and is returned as null.
                if (selectedConfiguration != null)
                {
                    string password = selectedConfiguration.getPassword();
                    // Prompts only when no password is held (null or empty), the configuration
                    // does not save it, and it needs one. For example password "", savePassword
                    // false and needPassword true prompts; the same with savePassword true skips
                    // the prompt and returns the empty password.
                    if ((password == null || global::java.lang.String.instancehelper_equals(password, "")) && (!selectedConfiguration.isSavePassword() && selectedConfiguration.isNeedPassword()))
                    {
                        string text = global::cytanor.report.config.datasource.swing.PasswordDialog.execute(this, selectedConfiguration.getConfigurationName());
                        // Cancelling the prompt turns the whole confirmation into a null result,
                        // yet the dialog still closes.
                        if (text == null)
                        {
                            selectedConfiguration = null;
                        }
                        else
                        {
                            // The password is written into the selected configuration object
                            // itself, which is the object execute returns.
                            selectedConfiguration.setPassword(text);
                        }
                    }
                }
                configuration = selectedConfiguration;
                this.dispose();
            }
            else
            {
                if (source == cancelButton)
                {
                    configuration = null;
                    this.dispose();
                }
            }
        }

        [global::IKVM.Attributes.HideFromJava]
        protected DataSourceConfigurationDialog(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            :
            base(info, context)
        {
        }

        // Escape handler that stores null, as Cancel does, and disposes the owning dialog.
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super)]
        [global::IKVM.Attributes.EnclosingMethod(null, "InitComponents", "()V")]
        internal class CancelAction : global::javax.swing.AbstractAction
        {
            [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
            internal global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog owner;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(133)]
            internal CancelAction(global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog owner)
            {
                this.owner = owner;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 108, 66, 110, 110 })]
            public override void actionPerformed(global::java.awt.@event.ActionEvent e)
            {
                global::cytanor.report.config.datasource.swing.DataSourceConfigurationDialog.SetConfiguration(owner, null);
                owner.dispose();
            }

            [global::IKVM.Attributes.HideFromJava]
            protected CancelAction(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
                :
                base(info, context)
            {
            }
        }
    }
}

#pragma warning restore CS1591
