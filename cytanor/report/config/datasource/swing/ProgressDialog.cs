/*
 * Runs a ProgressThread behind a modal progress dialog and polls the thread for its state. Show
 * picks a constructor by the owner window's type, then start launches a Swing timer and the worker
 * thread before showing the dialog. Each timer tick calls UpdateProgress, which copies the
 * thread's value and message into the bar and label. The dialog closes itself once the value
 * reaches the thread's maximum. The cancel button, closing the window and Escape all go through
 * cancel, which stops polling, interrupts the thread and disposes the dialog.
 */
namespace cytanor.report.config.datasource.swing
{
    using System;
    using System.Runtime.Serialization;
    using global::cytanor.report;
    using global::java.awt;
    using global::java.awt.@event;
    using global::java.util;
    using global::javax.swing;

    [Serializable]
    public class ProgressDialog : JDialog, ActionListener
    {
        private ProgressThread progressThread;
        private javax.swing.Timer timer;
        private JLabel messageLabel;
        private JProgressBar progressBar;
        private JButton cancelButton;

        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// Runs both when the user cancels and when progress completes, so a finished thread is
        /// also interrupted. The timer stops first so that no further tick updates a dialog that is
        /// being disposed.
        /// </summary>
        internal virtual void cancel()
        {
            this.timer.stop();
            this.progressThread.interrupt();
            base.setVisible(false);
            base.dispose();
        }

        /// <summary>
        /// thread.getTitle() runs in the base call, so a null thread throws before the body runs.
        /// The field is cleared and then assigned before initComponents, which reads the thread's
        /// range.
        /// </summary>
        private ProgressDialog(Dialog d, ProgressThread thread) : base(d, thread.getTitle(), true)
        {
            this.progressThread = null;
            this.messageLabel = new JLabel();
            this.progressBar = new JProgressBar();
            this.cancelButton = new JButton(DialogUtils.getInstance(Locale.getDefault()).getMsg("cancel", new object[0]));
            this.progressThread = thread;
            this.initComponents();
        }

        private ProgressDialog(Frame f, ProgressThread thread) : base(f, thread.getTitle(), true)
        {
            this.progressThread = null;
            this.messageLabel = new JLabel();
            this.progressBar = new JProgressBar();
            this.cancelButton = new JButton(DialogUtils.getInstance(Locale.getDefault()).getMsg("cancel", new object[0]));
            this.progressThread = thread;
            this.initComponents();
        }

        private void start()
        {
            // Polls the worker every 0x1f4 milliseconds on the Swing event thread rather than
            // having the worker touch the components itself.
            this.timer = new javax.swing.Timer(0x1f4, new TimerListener(this));
            this.timer.start();
            // Java's lowest thread priority, so the worker yields to the UI.
            this.progressThread.setPriority(1);
            this.progressThread.start();
            // The dialog is modal, so this call blocks until cancel hides it. That is why the
            // timer and the thread are started before this line.
            base.setVisible(true);
        }

        private void initComponents()
        {
            // The bar takes the thread's range, so the bar and the completion check in
            // UpdateProgress use the same maximum.
            this.progressBar.setMinimum(this.progressThread.getMinimum());
            this.progressBar.setMaximum(this.progressThread.getMaximum());
            base.getContentPane().setLayout(new GridBagLayout());
            base.getContentPane().add(this.messageLabel, new GridBagConstraints(0, 0, 1, 1, 1.0, 0.0, 10, 2, new Insets(10, 10, 0, 10), 0, 0));
            base.getContentPane().add(this.progressBar, new GridBagConstraints(0, 1, 1, 1, 1.0, 0.0, 10, 2, new Insets(10, 10, 5, 10), 0, 0));
            base.getContentPane().add(this.cancelButton, new GridBagConstraints(0, 2, 1, 1, 0.0, 0.0, 10, 0, new Insets(5, 10, 10, 10), 0, 0));
            this.setSize(400, 200);
            this.addWindowListener(new WindowCloseListener(this));
            this.cancelButton.addActionListener(new CancelButtonListener(this));
            // Binds the keystroke to the "escape" command, which is delivered to this dialog's
            // actionPerformed.
            this.progressBar.registerKeyboardAction(this, "escape", KeyStroke.getKeyStroke(0x1b, 0), 2);
            base.setLocationRelativeTo(null);
        }

        public static void Show(Window w, ProgressThread thread)
        {
            ProgressDialog dialog;
            // Any owner that is not a Frame is cast to Dialog, so other Window types throw an
            // InvalidCastException here.
            if (w is Frame)
            {
                dialog = new ProgressDialog((Frame) w, thread);
            }
            else
            {
                dialog = new ProgressDialog((Dialog) w, thread);
            }
            dialog.start();
        }

        internal virtual void UpdateProgress()
        {
            int num = this.progressThread.getValue();
            this.messageLabel.setText(this.progressThread.getMessage());
            this.progressBar.setValue(num);
            // With a maximum of 100, a value of 100 closes the dialog. A value that overshoots to
            // 120 also closes it because the test is >=.
            if (num >= this.progressThread.getMaximum())
            {
                this.cancel();
            }
        }

        public virtual void actionPerformed(ActionEvent e)
        {
            // Only the Escape binding sends this command. Any other command is ignored.
            if ("escape".Equals(e.getActionCommand()))
            {
                this.cancel();
            }
        }

        protected ProgressDialog(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Routes a button press to the owner's cancel.
        /// </summary>
        internal class CancelButtonListener : java.lang.Object, ActionListener
        {
            internal ProgressDialog owner;

            internal CancelButtonListener(ProgressDialog dialog)
            {
                this.owner = dialog;
            }

            public virtual void actionPerformed(ActionEvent arg0)
            {
                this.owner.cancel();
            }
        }

        internal class WindowCloseListener : WindowAdapter
        {
            internal ProgressDialog owner;

            internal WindowCloseListener(ProgressDialog dialog)
            {
                this.owner = dialog;
            }

            public override void windowClosing(WindowEvent arg0)
            {
                this.owner.cancel();
            }
        }

        internal class TimerListener : java.lang.Object, ActionListener
        {
            internal ProgressDialog owner;

            internal TimerListener(ProgressDialog dialog)
            {
                this.owner = dialog;
            }

            public virtual void actionPerformed(ActionEvent arg0)
            {
                this.owner.UpdateProgress();
            }
        }
    }
}
